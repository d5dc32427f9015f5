namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DownloadSubscription", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/querybasetypes/1.0")]
    public class DownloadSubscription : object, System.Runtime.Serialization.IExtensibleDataObject {
        /// <summary>
        /// ExtensionData Field
        /// </summary>
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        /// <summary>
        /// serviceInstanceId Field
        /// </summary>
        private string serviceInstanceIdField;

        /// <summary>
        /// hostName Field
        /// </summary>
        private string hostNameField;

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
        /// serviceInstanceId Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string serviceInstanceId {
            get {
                return this.serviceInstanceIdField;
            }
            set {
                this.serviceInstanceIdField = value;
            }
        }

        /// <summary>
        /// hostName Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string hostName {
            get {
                return this.hostNameField;
            }
            set {
                this.hostNameField = value;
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
