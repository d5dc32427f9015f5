namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServiceInstance", Namespace="http://schemas.example/renretro/schemas/entity/querybasetypes/1.0")]
    public class ServiceInstance : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private ArticleIds ArticleIdsField;
        
        private string ServiceNameField;
        
        private string ApplicationField;
        
        private string ServiceClassField;
        
        private string StatusDisplayTextField;
        
        private ServiceInstanceStatusDisplayEnum ServiceInstanceStatusField;
        
        private string CreationTimeField;
        
        private string SuspendedTimeField;
        
        private string PendingJobSubmitTimeField;
        
        private string ErrorCodeField;
        
        private string ErrorDescriptionField;
        
        private string ErrorProcessingServerField;
        
        private string PendingJobField;
        
        private string MsgBoxServerField;
        
        private string MsgBoxDBField;
        
        private string HostNameField;
        
        private string ProcessingServerField;
        
        private string AdapterField;
        
        private string URIField;
        
        private string ServiceInstanceIDField;
        
        private string ServiceTypeIDField;
        
        private string ServiceClassIDField;
        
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
        public ArticleIds ArticleIds
        {
            get
            {
                return this.ArticleIdsField;
            }
            set
            {
                this.ArticleIdsField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string Application
        {
            get
            {
                return this.ApplicationField;
            }
            set
            {
                this.ApplicationField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string StatusDisplayText
        {
            get
            {
                return this.StatusDisplayTextField;
            }
            set
            {
                this.StatusDisplayTextField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public ServiceInstanceStatusDisplayEnum ServiceInstanceStatus
        {
            get
            {
                return this.ServiceInstanceStatusField;
            }
            set
            {
                this.ServiceInstanceStatusField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string SuspendedTime
        {
            get
            {
                return this.SuspendedTimeField;
            }
            set
            {
                this.SuspendedTimeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string PendingJobSubmitTime
        {
            get
            {
                return this.PendingJobSubmitTimeField;
            }
            set
            {
                this.PendingJobSubmitTimeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string ErrorCode
        {
            get
            {
                return this.ErrorCodeField;
            }
            set
            {
                this.ErrorCodeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string ErrorDescription
        {
            get
            {
                return this.ErrorDescriptionField;
            }
            set
            {
                this.ErrorDescriptionField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string ErrorProcessingServer
        {
            get
            {
                return this.ErrorProcessingServerField;
            }
            set
            {
                this.ErrorProcessingServerField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string PendingJob
        {
            get
            {
                return this.PendingJobField;
            }
            set
            {
                this.PendingJobField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string ProcessingServer
        {
            get
            {
                return this.ProcessingServerField;
            }
            set
            {
                this.ProcessingServerField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public string Adapter
        {
            get
            {
                return this.AdapterField;
            }
            set
            {
                this.AdapterField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public string URI
        {
            get
            {
                return this.URIField;
            }
            set
            {
                this.URIField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=19)]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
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
    }
}
