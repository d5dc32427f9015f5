namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BizTalkApplicationsStatistics", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public class BizTalkApplicationsStatistics : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private long startedField;
        
        private long stoppedField;
        
        private long partiallyStartedField;
        
        private long notApplicableField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public long partiallyStarted {
            get {
                return this.partiallyStartedField;
            }
            set {
                this.partiallyStartedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public long notApplicable {
            get {
                return this.notApplicableField;
            }
            set {
                this.notApplicableField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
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
