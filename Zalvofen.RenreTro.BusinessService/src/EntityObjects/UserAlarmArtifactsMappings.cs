namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserAlarmArtifactsMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public class UserAlarmArtifactsMappings : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private ApplicationMappings applicationMappingsField;
        
        private AzureServicesMappings azureServicesMappingsField;
        
        private BizTalkEnvironmentMappings bizTalkEnvironmentMappingsField;
        
        private BizTalkServerMappings biztalkServerMappingsField;
        
        private ServerMappings serverMappingsField;
        
        private FileLocationMappings fileLocationMappingsField;
        
        private QueuesMappings queuesMappingsField;
        
        private SQLInstanceMappings sqlInstanceMappingsField;
        
        private SQLServersMappings sqlServersMappingsField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApplicationMappings applicationMappings
        {
            get
            {
                return this.applicationMappingsField;
            }
            set
            {
                this.applicationMappingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public AzureServicesMappings azureServicesMappings
        {
            get
            {
                return this.azureServicesMappingsField;
            }
            set
            {
                this.azureServicesMappingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public BizTalkEnvironmentMappings bizTalkEnvironmentMappings
        {
            get
            {
                return this.bizTalkEnvironmentMappingsField;
            }
            set
            {
                this.bizTalkEnvironmentMappingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public BizTalkServerMappings biztalkServerMappings
        {
            get
            {
                return this.biztalkServerMappingsField;
            }
            set
            {
                this.biztalkServerMappingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ServerMappings serverMappings
        {
            get
            {
                return this.serverMappingsField;
            }
            set
            {
                this.serverMappingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public FileLocationMappings fileLocationMappings
        {
            get
            {
                return this.fileLocationMappingsField;
            }
            set
            {
                this.fileLocationMappingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public QueuesMappings queuesMappings
        {
            get
            {
                return this.queuesMappingsField;
            }
            set
            {
                this.queuesMappingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public SQLInstanceMappings sqlInstanceMappings
        {
            get
            {
                return this.sqlInstanceMappingsField;
            }
            set
            {
                this.sqlInstanceMappingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public SQLServersMappings sqlServersMappings
        {
            get
            {
                return this.sqlServersMappingsField;
            }
            set
            {
                this.sqlServersMappingsField = value;
            }
        }
    }
}
