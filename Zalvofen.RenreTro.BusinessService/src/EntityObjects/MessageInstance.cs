namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MessageInstance", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/querybasetypes/1.0")]
    public class MessageInstance : object, System.Runtime.Serialization.IExtensibleDataObject {
        /// <summary>
        /// ExtensionData Field
        /// </summary>
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        /// <summary>
        /// MessageID Field
        /// </summary>
        private string MessageIDField;

        /// <summary>
        /// ArticleIds Field
        /// </summary>
        private Zalvofen.RenreTro.BusinessService.EntityObjects.ArticleIds ArticleIdsField;

        /// <summary>
        /// MessageType Field
        /// </summary>
        private string MessageTypeField;

        /// <summary>
        /// MessageStatus Field
        /// </summary>
        private Zalvofen.RenreTro.BusinessService.EntityObjects.MessageStatusDisplayEnum MessageStatusField;

        /// <summary>
        /// MessageStatusDisplayText Field
        /// </summary>
        private string MessageStatusDisplayTextField;

        /// <summary>
        /// ServiceStatus Field
        /// </summary>
        private Zalvofen.RenreTro.BusinessService.EntityObjects.ServiceInstanceStatusDisplayEnum ServiceStatusField;

        /// <summary>
        /// ServiceStatusDisplayText Field
        /// </summary>
        private string ServiceStatusDisplayTextField;

        /// <summary>
        /// PartCount Field
        /// </summary>
        private string PartCountField;

        /// <summary>
        /// BodyPartName Field
        /// </summary>
        private string BodyPartNameField;

        /// <summary>
        /// HostName Field
        /// </summary>
        private string HostNameField;

        /// <summary>
        /// Adapter Field
        /// </summary>
        private string AdapterField;

        /// <summary>
        /// URI Field
        /// </summary>
        private string URIField;

        /// <summary>
        /// ErrorCode Field
        /// </summary>
        private string ErrorCodeField;

        /// <summary>
        /// ErrorDescription Field
        /// </summary>
        private string ErrorDescriptionField;

        /// <summary>
        /// RetryCount Field
        /// </summary>
        private string RetryCountField;

        /// <summary>
        /// CreationTime Field
        /// </summary>
        private string CreationTimeField;

        /// <summary>
        /// Submitter Field
        /// </summary>
        private string SubmitterField;

        /// <summary>
        /// OriginatorSecurityID Field
        /// </summary>
        private string OriginatorSecurityIDField;

        /// <summary>
        /// OriginatorPartyID Field
        /// </summary>
        private string OriginatorPartyIDField;

        /// <summary>
        /// ServiceTypeID Field
        /// </summary>
        private string ServiceTypeIDField;

        /// <summary>
        /// ServiceClassID Field
        /// </summary>
        private string ServiceClassIDField;

        /// <summary>
        /// ServiceName Field
        /// </summary>
        private string ServiceNameField;

        /// <summary>
        /// ServiceClass Field
        /// </summary>
        private string ServiceClassField;

        /// <summary>
        /// ServiceInstanceID Field
        /// </summary>
        private string ServiceInstanceIDField;

        /// <summary>
        /// MsgBoxServer Field
        /// </summary>
        private string MsgBoxServerField;

        /// <summary>
        /// MsgBoxDB Field
        /// </summary>
        private string MsgBoxDBField;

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
        /// MessageID Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string MessageID {
            get {
                return this.MessageIDField;
            }
            set {
                this.MessageIDField = value;
            }
        }

        /// <summary>
        /// ArticleIds Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.ArticleIds ArticleIds {
            get {
                return this.ArticleIdsField;
            }
            set {
                this.ArticleIdsField = value;
            }
        }

        /// <summary>
        /// MessageType Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string MessageType {
            get {
                return this.MessageTypeField;
            }
            set {
                this.MessageTypeField = value;
            }
        }

        /// <summary>
        /// MessageStatus Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.MessageStatusDisplayEnum MessageStatus {
            get {
                return this.MessageStatusField;
            }
            set {
                this.MessageStatusField = value;
            }
        }

        /// <summary>
        /// MessageStatusDisplayText Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string MessageStatusDisplayText {
            get {
                return this.MessageStatusDisplayTextField;
            }
            set {
                this.MessageStatusDisplayTextField = value;
            }
        }

        /// <summary>
        /// ServiceStatus Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.ServiceInstanceStatusDisplayEnum ServiceStatus {
            get {
                return this.ServiceStatusField;
            }
            set {
                this.ServiceStatusField = value;
            }
        }

        /// <summary>
        /// ServiceStatusDisplayText Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string ServiceStatusDisplayText {
            get {
                return this.ServiceStatusDisplayTextField;
            }
            set {
                this.ServiceStatusDisplayTextField = value;
            }
        }

        /// <summary>
        /// PartCount Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string PartCount {
            get {
                return this.PartCountField;
            }
            set {
                this.PartCountField = value;
            }
        }

        /// <summary>
        /// BodyPartName Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string BodyPartName {
            get {
                return this.BodyPartNameField;
            }
            set {
                this.BodyPartNameField = value;
            }
        }

        /// <summary>
        /// HostName Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string HostName {
            get {
                return this.HostNameField;
            }
            set {
                this.HostNameField = value;
            }
        }

        /// <summary>
        /// Adapter Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string Adapter {
            get {
                return this.AdapterField;
            }
            set {
                this.AdapterField = value;
            }
        }

        /// <summary>
        /// URI Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string URI {
            get {
                return this.URIField;
            }
            set {
                this.URIField = value;
            }
        }

        /// <summary>
        /// ErrorCode Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string ErrorCode {
            get {
                return this.ErrorCodeField;
            }
            set {
                this.ErrorCodeField = value;
            }
        }

        /// <summary>
        /// ErrorDescription Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string ErrorDescription {
            get {
                return this.ErrorDescriptionField;
            }
            set {
                this.ErrorDescriptionField = value;
            }
        }

        /// <summary>
        /// RetryCount Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string RetryCount {
            get {
                return this.RetryCountField;
            }
            set {
                this.RetryCountField = value;
            }
        }

        /// <summary>
        /// CreationTime Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string CreationTime {
            get {
                return this.CreationTimeField;
            }
            set {
                this.CreationTimeField = value;
            }
        }

        /// <summary>
        /// Submitter Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string Submitter {
            get {
                return this.SubmitterField;
            }
            set {
                this.SubmitterField = value;
            }
        }

        /// <summary>
        /// OriginatorSecurityID Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public string OriginatorSecurityID {
            get {
                return this.OriginatorSecurityIDField;
            }
            set {
                this.OriginatorSecurityIDField = value;
            }
        }

        /// <summary>
        /// OriginatorPartyID Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public string OriginatorPartyID {
            get {
                return this.OriginatorPartyIDField;
            }
            set {
                this.OriginatorPartyIDField = value;
            }
        }

        /// <summary>
        /// ServiceTypeID Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=19)]
        public string ServiceTypeID {
            get {
                return this.ServiceTypeIDField;
            }
            set {
                this.ServiceTypeIDField = value;
            }
        }

        /// <summary>
        /// ServiceClassID Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
        public string ServiceClassID {
            get {
                return this.ServiceClassIDField;
            }
            set {
                this.ServiceClassIDField = value;
            }
        }

        /// <summary>
        /// ServiceName Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
        public string ServiceName {
            get {
                return this.ServiceNameField;
            }
            set {
                this.ServiceNameField = value;
            }
        }

        /// <summary>
        /// ServiceClass Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=22)]
        public string ServiceClass {
            get {
                return this.ServiceClassField;
            }
            set {
                this.ServiceClassField = value;
            }
        }

        /// <summary>
        /// ServiceInstanceID Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=23)]
        public string ServiceInstanceID {
            get {
                return this.ServiceInstanceIDField;
            }
            set {
                this.ServiceInstanceIDField = value;
            }
        }

        /// <summary>
        /// MsgBoxServer Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=24)]
        public string MsgBoxServer {
            get {
                return this.MsgBoxServerField;
            }
            set {
                this.MsgBoxServerField = value;
            }
        }

        /// <summary>
        /// MsgBoxDB Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=25)]
        public string MsgBoxDB {
            get {
                return this.MsgBoxDBField;
            }
            set {
                this.MsgBoxDBField = value;
            }
        }
    }
}
