namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EDITransactionSetContentDetails", Namespace="http://schemas.example/renretro/schemas/entity/ediManagement/1.0")]
    public class EDITransactionSetContentDetails : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string messageTypeField;
        
        private string messageIDField;
        
        private string partCountField;
        
        private string bodyPartNameField;

        private MessagePart messagePartField;

        private MessageContextProperties messageContextPropertiesField;

        private MessagePartNames messagePartNamesField;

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
        public string messageType {
            get {
                return this.messageTypeField;
            }
            set {
                this.messageTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string messageID {
            get {
                return this.messageIDField;
            }
            set {
                this.messageIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string partCount {
            get {
                return this.partCountField;
            }
            set {
                this.partCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string bodyPartName {
            get {
                return this.bodyPartNameField;
            }
            set {
                this.bodyPartNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public MessagePart messagePart {
            get {
                return this.messagePartField;
            }
            set {
                this.messagePartField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public MessageContextProperties messageContextProperties {
            get {
                return this.messageContextPropertiesField;
            }
            set {
                this.messageContextPropertiesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public MessagePartNames messagePartNames {
            get {
                return this.messagePartNamesField;
            }
            set {
                this.messagePartNamesField = value;
            }
        }
    }
}
