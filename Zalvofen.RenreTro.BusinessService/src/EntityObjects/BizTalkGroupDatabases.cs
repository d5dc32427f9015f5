namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BizTalkGroupDatabases", Namespace="http://schemas.vendor.example/renretro/schemas/entity/platform/1.0")]
    public class BizTalkGroupDatabases : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string masterMessageBoxField;
        
        private string bamPrimaryImportField;
        
        private string rulesEngineField;
        
        private string trackingField;
        
        private string ssoField;
        
        private string managementField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string masterMessageBox {
            get {
                return this.masterMessageBoxField;
            }
            set {
                this.masterMessageBoxField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string bamPrimaryImport {
            get {
                return this.bamPrimaryImportField;
            }
            set {
                this.bamPrimaryImportField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string rulesEngine {
            get {
                return this.rulesEngineField;
            }
            set {
                this.rulesEngineField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string tracking {
            get {
                return this.trackingField;
            }
            set {
                this.trackingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string sso {
            get {
                return this.ssoField;
            }
            set {
                this.ssoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string management {
            get {
                return this.managementField;
            }
            set {
                this.managementField = value;
            }
        }
    }
}
