namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EDIFACTFallbackSettingsInfo", Namespace="http://schemas.example/renretro/schemas/entity/ediManagement/1.0")]
    public class EDIFACTFallbackSettingsInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool enableFallbackSettingsField;
        
        private bool enableEDIReportingField;
        
        private bool enableStoreTransactionField;
        
        private bool enableLogErrorsField;

        private EDIFACTEDIProtocolSettings edifactProtocolSettingsField;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="Needed for XML Serialization")]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool enableFallbackSettings {
            get {
                return this.enableFallbackSettingsField;
            }
            set {
                this.enableFallbackSettingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public bool enableEDIReporting {
            get {
                return this.enableEDIReportingField;
            }
            set {
                this.enableEDIReportingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool enableStoreTransaction {
            get {
                return this.enableStoreTransactionField;
            }
            set {
                this.enableStoreTransactionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool enableLogErrors {
            get {
                return this.enableLogErrorsField;
            }
            set {
                this.enableLogErrorsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public EDIFACTEDIProtocolSettings edifactProtocolSettings {
            get {
                return this.edifactProtocolSettingsField;
            }
            set {
                this.edifactProtocolSettingsField = value;
            }
        }
    }
}
