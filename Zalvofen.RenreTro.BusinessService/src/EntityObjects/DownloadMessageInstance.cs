namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DownloadMessageInstance", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/querybasetypes/1.0")]
    public class DownloadMessageInstance : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        /// <summary>
        /// ExtensionData Field
        /// </summary>
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// messageInstanceId Field
        /// </summary>
        private string messageInstanceIdField;
        
        /// <summary>
        /// serviceInstanceId Field
        /// </summary>
        private string serviceInstanceIdField;
        
        /// <summary>
        /// description Field
        /// </summary>
        private string descriptionField;
        
        /// <summary>
        /// isDownloadSuccess Field
        /// </summary>
        private bool isDownloadSuccessField;

        /// <summary>
        /// ExtensionData Property
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// messageInstanceId Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string messageInstanceId {
            get {
                return this.messageInstanceIdField;
            }
            set {
                this.messageInstanceIdField = value;
            }
        }
        
        /// <summary>
        /// serviceInstanceId Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string serviceInstanceId {
            get {
                return this.serviceInstanceIdField;
            }
            set {
                this.serviceInstanceIdField = value;
            }
        }
        
        /// <summary>
        /// description Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <summary>
        /// isDownloadSuccess Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool isDownloadSuccess {
            get {
                return this.isDownloadSuccessField;
            }
            set {
                this.isDownloadSuccessField = value;
            }
        }
    }
}
