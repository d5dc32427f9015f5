using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="AS2messagesByPartnerAndMDNStatus", Namespace="http://www.zalvofen.example/renretro/schemas/entity/ediManagement/1.0")]
    public class AS2messagesByPartnerAndMDNStatus : object, IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private string partnerNameField;
        
        private string mdnStatusField;
        
        private int messagesReceivedField;
        
        private int messagesSentField;
        
        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [DataMemberAttribute(EmitDefaultValue=false)]
        public string partnerName {
            get {
                return this.partnerNameField;
            }
            set {
                this.partnerNameField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string mdnStatus {
            get {
                return this.mdnStatusField;
            }
            set {
                this.mdnStatusField = value;
            }
        }
        
        [DataMemberAttribute(Order=2)]
        public int messagesReceived {
            get {
                return this.messagesReceivedField;
            }
            set {
                this.messagesReceivedField = value;
            }
        }
        
        [DataMemberAttribute(Order=3)]
        public int messagesSent {
            get {
                return this.messagesSentField;
            }
            set {
                this.messagesSentField = value;
            }
        }
    }
}
