namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EDIReportingConfiguration", Namespace="http://schemas.example/renretro/schemas/entity/ediManagement/1.0")]
    public class EDIReportingConfiguration : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string agreementNameField;
        
        private string hostPartyField;
        
        private string guestPartyField;
        
        private string protocolTypeField;
        
        private bool enableEDIReportingField;
        
        private bool storeMessagePayloadField;
        
        private bool logErrorsToEventLogField;

        private bool logWarningsToEventLogField;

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
        public string agreementName {
            get {
                return this.agreementNameField;
            }
            set {
                this.agreementNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string hostParty {
            get {
                return this.hostPartyField;
            }
            set {
                this.hostPartyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string guestParty {
            get {
                return this.guestPartyField;
            }
            set {
                this.guestPartyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string protocolType {
            get {
                return this.protocolTypeField;
            }
            set {
                this.protocolTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public bool enableEDIReporting {
            get {
                return this.enableEDIReportingField;
            }
            set {
                this.enableEDIReportingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public bool storeMessagePayload {
            get {
                return this.storeMessagePayloadField;
            }
            set {
                this.storeMessagePayloadField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public bool logErrorsToEventLog {
            get {
                return this.logErrorsToEventLogField;
            }
            set {
                this.logErrorsToEventLogField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public bool logWarningsToEventLog {
            get {
                return this.logWarningsToEventLogField;
            }
            set {
                this.logWarningsToEventLogField = value;
            }
        }
    }
}
