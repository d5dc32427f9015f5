namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EDIDetailsCount", Namespace="http://schemas.example/renretro/schemas/entity/ediManagement/1.0")]
    public class EDIDetailsCount : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string partiesCountField;
        
        private string x12AgreementCountField;
        
        private string as2AgreementCountField;
        
        private string edifactAgreementCountField;
        
        private string totalAgreementCountField;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="Needed for XML Serialization")]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string partiesCount
        {
            get
            {
                return this.partiesCountField;
            }
            set
            {
                this.partiesCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string x12AgreementCount
        {
            get
            {
                return this.x12AgreementCountField;
            }
            set
            {
                this.x12AgreementCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string as2AgreementCount
        {
            get
            {
                return this.as2AgreementCountField;
            }
            set
            {
                this.as2AgreementCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string edifactAgreementCount
        {
            get
            {
                return this.edifactAgreementCountField;
            }
            set
            {
                this.edifactAgreementCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string totalAgreementCount
        {
            get
            {
                return this.totalAgreementCountField;
            }
            set
            {
                this.totalAgreementCountField = value;
            }
        }
    }
}
