namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataMonitoringStatistics", Namespace="http://schemas.example/renretro/schemas/entity/scheduler/1.0")]
    public class DataMonitoringStatistics : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private long processCountField;
        
        private long messageBoxDataCountField;
        
        private long trackingDataCountField;
        
        private long bamCountField;
        
        private long ediCountField;
        
        private long esbCountField;
        
        private long totalField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long processCount {
            get {
                return this.processCountField;
            }
            set {
                this.processCountField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public long messageBoxDataCount {
            get {
                return this.messageBoxDataCountField;
            }
            set {
                this.messageBoxDataCountField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public long trackingDataCount {
            get {
                return this.trackingDataCountField;
            }
            set {
                this.trackingDataCountField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public long bamCount {
            get {
                return this.bamCountField;
            }
            set {
                this.bamCountField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public long ediCount {
            get {
                return this.ediCountField;
            }
            set {
                this.ediCountField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public long esbCount {
            get {
                return this.esbCountField;
            }
            set {
                this.esbCountField = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public long total {
            get {
                return this.totalField;
            }
            set {
                this.totalField = value;
            }
        }

        public DataMonitoringStatistics() {
        }
    }
}
