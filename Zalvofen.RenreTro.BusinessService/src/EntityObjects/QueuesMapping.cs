namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="QueuesMapping", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public class QueuesMapping : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string groupNameField;
        
        private string pluginNameField;
        
        private MSMQMappings msmqMappingsField;
        
        private AzureServiceBusMappings azureServiceBusMappingsField;
        
        private IBMMQMappings ibmmqMappingsField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string groupName
        {
            get
            {
                return this.groupNameField;
            }
            set
            {
                this.groupNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string pluginName
        {
            get
            {
                return this.pluginNameField;
            }
            set
            {
                this.pluginNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public MSMQMappings msmqMappings
        {
            get
            {
                return this.msmqMappingsField;
            }
            set
            {
                this.msmqMappingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public AzureServiceBusMappings azureServiceBusMappings
        {
            get
            {
                return this.azureServiceBusMappingsField;
            }
            set
            {
                this.azureServiceBusMappingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public IBMMQMappings ibmmqMappings
        {
            get
            {
                return this.ibmmqMappingsField;
            }
            set
            {
                this.ibmmqMappingsField = value;
            }
        }
    }
}
