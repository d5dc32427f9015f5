namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrchestrationsStatistics", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public class OrchestrationsStatistics : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private long startedField;
        
        private long stoppedField;
        
        private long unenlistedField;
        
        private long totalField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long started {
            get {
                return this.startedField;
            }
            set {
                this.startedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long stopped {
            get {
                return this.stoppedField;
            }
            set {
                this.stoppedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long unenlisted {
            get {
                return this.unenlistedField;
            }
            set {
                this.unenlistedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public long total {
            get {
                return this.totalField;
            }
            set {
                this.totalField = value;
            }
        }
    }
}
