namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SubscriptionDetail", Namespace="http://schemas.example/renretro/schemas/entity/querybasetypes/1.0")]
    public class SubscriptionDetail : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string IdField;
        
        private string ServiceClassIDField;
        
        private string NameField;
        
        private string ServiceNameField;
        
        private string ServiceTypeIDField;
        
        private string StateField;
        
        private string ServiceClassField;
        
        private string SubscriptionTypeField;
        
        private string ServiceInstanceIDField;
        
        private string CreationTimeField;
        
        private string SubscriptionIdField;
        
        private string HostNameField;
        
        private string MsgBoxServerField;
        
        private string MsgBoxDBField;
        
        private string StartWindowField;
        
        private string EndWindowField;
        
        private string ValidTimeField;
        
        private bool OrderedDeliveryField;
        
        private bool RequestResponseField;
        
        private string PriorityField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Id
        {
            get
            {
                return this.IdField;
            }
            set
            {
                this.IdField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ServiceClassID
        {
            get
            {
                return this.ServiceClassIDField;
            }
            set
            {
                this.ServiceClassIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string Name
        {
            get
            {
                return this.NameField;
            }
            set
            {
                this.NameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string ServiceName
        {
            get
            {
                return this.ServiceNameField;
            }
            set
            {
                this.ServiceNameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string ServiceTypeID
        {
            get
            {
                return this.ServiceTypeIDField;
            }
            set
            {
                this.ServiceTypeIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string State
        {
            get
            {
                return this.StateField;
            }
            set
            {
                this.StateField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string ServiceClass
        {
            get
            {
                return this.ServiceClassField;
            }
            set
            {
                this.ServiceClassField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string SubscriptionType
        {
            get
            {
                return this.SubscriptionTypeField;
            }
            set
            {
                this.SubscriptionTypeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string ServiceInstanceID
        {
            get
            {
                return this.ServiceInstanceIDField;
            }
            set
            {
                this.ServiceInstanceIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string CreationTime
        {
            get
            {
                return this.CreationTimeField;
            }
            set
            {
                this.CreationTimeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string SubscriptionId
        {
            get
            {
                return this.SubscriptionIdField;
            }
            set
            {
                this.SubscriptionIdField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string HostName
        {
            get
            {
                return this.HostNameField;
            }
            set
            {
                this.HostNameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string MsgBoxServer
        {
            get
            {
                return this.MsgBoxServerField;
            }
            set
            {
                this.MsgBoxServerField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string MsgBoxDB
        {
            get
            {
                return this.MsgBoxDBField;
            }
            set
            {
                this.MsgBoxDBField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string StartWindow
        {
            get
            {
                return this.StartWindowField;
            }
            set
            {
                this.StartWindowField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string EndWindow
        {
            get
            {
                return this.EndWindowField;
            }
            set
            {
                this.EndWindowField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string ValidTime
        {
            get
            {
                return this.ValidTimeField;
            }
            set
            {
                this.ValidTimeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=17)]
        public bool OrderedDelivery
        {
            get
            {
                return this.OrderedDeliveryField;
            }
            set
            {
                this.OrderedDeliveryField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=18)]
        public bool RequestResponse
        {
            get
            {
                return this.RequestResponseField;
            }
            set
            {
                this.RequestResponseField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=19)]
        public string Priority
        {
            get
            {
                return this.PriorityField;
            }
            set
            {
                this.PriorityField = value;
            }
        }
    }
}
