namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PipelineTrackingTypes", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public class PipelineTrackingTypes : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private bool inboundMessageBodyField;

        private bool messageSendReceiveField;

        private bool noneField;

        private bool outboundMessageBodyField;

        private bool pipelineEventsField;

        private bool serviceStartEndField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool inboundMessageBody {
            get {
                return this.inboundMessageBodyField;
            }
            set {
                this.inboundMessageBodyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool messageSendReceive {
            get {
                return this.messageSendReceiveField;
            }
            set {
                this.messageSendReceiveField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool none {
            get {
                return this.noneField;
            }
            set {
                this.noneField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool outboundMessageBody {
            get {
                return this.outboundMessageBodyField;
            }
            set {
                this.outboundMessageBodyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool pipelineEvents {
            get {
                return this.pipelineEventsField;
            }
            set {
                this.pipelineEventsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool serviceStartEnd {
            get {
                return this.serviceStartEndField;
            }
            set {
                this.serviceStartEndField = value;
            }
        }
    }
}
