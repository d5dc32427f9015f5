namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BizTalkServerProperties", Namespace="http://schemas.vendor.example/renretro/schemas/entity/platform/1.0")]
    public class BizTalkServerProperties : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private ChoiceYesNoUnknown isClusterNodeField;
        
        private ChoiceYesNoUnknown isProcessingNodeField;
        
        private ChoiceYesNoUnknown isReceivingNodeField;
        
        private ChoiceYesNoUnknown isSendingNodeField;
        
        private ChoiceYesNoUnknown isTrackingNodeField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ChoiceYesNoUnknown isClusterNode {
            get {
                return this.isClusterNodeField;
            }
            set {
                this.isClusterNodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ChoiceYesNoUnknown isProcessingNode {
            get {
                return this.isProcessingNodeField;
            }
            set {
                this.isProcessingNodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ChoiceYesNoUnknown isReceivingNode {
            get {
                return this.isReceivingNodeField;
            }
            set {
                this.isReceivingNodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ChoiceYesNoUnknown isSendingNode {
            get {
                return this.isSendingNodeField;
            }
            set {
                this.isSendingNodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ChoiceYesNoUnknown isTrackingNode {
            get {
                return this.isTrackingNodeField;
            }
            set {
                this.isTrackingNodeField = value;
            }
        }
    }
}
