namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Subscription", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/querybasetypes/1.0")]
    public class Subscription : object, System.Runtime.Serialization.IExtensibleDataObject {
        /// <summary>
        /// ExtensionData Field
        /// </summary>
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        /// <summary>
        /// Name Field
        /// </summary>
        private string NameField;

        /// <summary>
        /// ServiceName Field
        /// </summary>
        private string ServiceNameField;

        /// <summary>
        /// State Field
        /// </summary>
        private string StateField;

        /// <summary>
        /// SubscriptionType Field
        /// </summary>
        private string SubscriptionTypeField;

        /// <summary>
        /// ServiceInstanceID Field
        /// </summary>
        private string ServiceInstanceIDField;

        /// <summary>
        /// ServiceClass Field
        /// </summary>
        private string ServiceClassField;

        /// <summary>
        /// CreationTime Field
        /// </summary>
        private string CreationTimeField;

        /// <summary>
        /// SubscriptionID Field
        /// </summary>
        private string SubscriptionIDField;

        /// <summary>
        /// HostName Field
        /// </summary>
        private string HostNameField;

        /// <summary>
        /// StartWindow Field
        /// </summary>
        private string StartWindowField;

        /// <summary>
        /// EndWindow Field
        /// </summary>
        private string EndWindowField;

        /// <summary>
        /// ValidTime Field
        /// </summary>
        private string ValidTimeField;

        /// <summary>
        /// OrderedDelivery Field
        /// </summary>
        private string OrderedDeliveryField;

        /// <summary>
        /// RequestResponse Field
        /// </summary>
        private string RequestResponseField;

        /// <summary>
        /// Priority Field
        /// </summary>
        private string PriorityField;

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
        /// Name Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }

        /// <summary>
        /// ServiceName Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string ServiceName {
            get {
                return this.ServiceNameField;
            }
            set {
                this.ServiceNameField = value;
            }
        }

        /// <summary>
        /// State Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string State {
            get {
                return this.StateField;
            }
            set {
                this.StateField = value;
            }
        }

        /// <summary>
        /// SubscriptionType Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string SubscriptionType {
            get {
                return this.SubscriptionTypeField;
            }
            set {
                this.SubscriptionTypeField = value;
            }
        }

        /// <summary>
        /// ServiceInstanceID Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=4)]
        public string ServiceInstanceID {
            get {
                return this.ServiceInstanceIDField;
            }
            set {
                this.ServiceInstanceIDField = value;
            }
        }

        /// <summary>
        /// ServiceClass Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=5)]
        public string ServiceClass {
            get {
                return this.ServiceClassField;
            }
            set {
                this.ServiceClassField = value;
            }
        }

        /// <summary>
        /// CreationTime Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=6)]
        public string CreationTime {
            get {
                return this.CreationTimeField;
            }
            set {
                this.CreationTimeField = value;
            }
        }

        /// <summary>
        /// SubscriptionID Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=7)]
        public string SubscriptionID {
            get {
                return this.SubscriptionIDField;
            }
            set {
                this.SubscriptionIDField = value;
            }
        }

        /// <summary>
        /// HostName Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=8)]
        public string HostName {
            get {
                return this.HostNameField;
            }
            set {
                this.HostNameField = value;
            }
        }

        /// <summary>
        /// StartWindow Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=9)]
        public string StartWindow {
            get {
                return this.StartWindowField;
            }
            set {
                this.StartWindowField = value;
            }
        }

        /// <summary>
        /// EndWindow Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=10)]
        public string EndWindow {
            get {
                return this.EndWindowField;
            }
            set {
                this.EndWindowField = value;
            }
        }

        /// <summary>
        /// ValidTime Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=11)]
        public string ValidTime {
            get {
                return this.ValidTimeField;
            }
            set {
                this.ValidTimeField = value;
            }
        }

        /// <summary>
        /// OrderedDelivery Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=12)]
        public string OrderedDelivery {
            get {
                return this.OrderedDeliveryField;
            }
            set {
                this.OrderedDeliveryField = value;
            }
        }

        /// <summary>
        /// RequestResponse Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=13)]
        public string RequestResponse {
            get {
                return this.RequestResponseField;
            }
            set {
                this.RequestResponseField = value;
            }
        }

        /// <summary>
        /// Priority Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=14)]
        public string Priority {
            get {
                return this.PriorityField;
            }
            set {
                this.PriorityField = value;
            }
        }
    }
}
