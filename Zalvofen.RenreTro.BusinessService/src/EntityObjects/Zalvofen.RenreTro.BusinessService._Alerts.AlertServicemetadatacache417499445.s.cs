namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EventLogsMapping", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public class EventLogsMapping : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string alertNameField;
        
        private string logNameField;
        
        private string SourcesCommaSeparatedField;
        
        private string eventIdsCommaSeparatedField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string alertName {
            get {
                return this.alertNameField;
            }
            set {
                this.alertNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string logName {
            get {
                return this.logNameField;
            }
            set {
                this.logNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=2)]
        public string SourcesCommaSeparated {
            get {
                return this.SourcesCommaSeparatedField;
            }
            set {
                this.SourcesCommaSeparatedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=3)]
        public string eventIdsCommaSeparated {
            get {
                return this.eventIdsCommaSeparatedField;
            }
            set {
                this.eventIdsCommaSeparatedField = value;
            }
        }
    }
}
