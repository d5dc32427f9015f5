namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrchestrationTrackingTypes", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public class OrchestrationTrackingTypes : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool inboundMessageBodyField;
        
        private bool messageSendReceiveField;
        
        private bool noneField;
        
        private bool orchestrationEventsField;
        
        private bool outboundMessageBodyField;
        
        private bool serviceStartEndField;
        
        private bool trackPropertiesForIncomingMessagesField;
        
        private bool trackPropertiesForOutgoingMessagesField;
        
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
        public bool orchestrationEvents {
            get {
                return this.orchestrationEventsField;
            }
            set {
                this.orchestrationEventsField = value;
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
        public bool serviceStartEnd {
            get {
                return this.serviceStartEndField;
            }
            set {
                this.serviceStartEndField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool trackPropertiesForIncomingMessages {
            get {
                return this.trackPropertiesForIncomingMessagesField;
            }
            set {
                this.trackPropertiesForIncomingMessagesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool trackPropertiesForOutgoingMessages {
            get {
                return this.trackPropertiesForOutgoingMessagesField;
            }
            set {
                this.trackPropertiesForOutgoingMessagesField = value;
            }
        }
    }
}
