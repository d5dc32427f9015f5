namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AzureServicesMapping", Namespace="http://www.vendor.example/renretro/schemas/entity/alert/1.0")]
    public class AzureServicesMapping : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string groupNameField;
        
        private string pluginNameField;
        
        private LogicAppsArtifactsMappings logicAppsArtifactsMappingsField;
        
        private ApiAppsArtifactsMappings apiAppsArtifactsMappingsField;
        
        private ServiceBusTopicsMappings serviceBusTopicsMappingsField;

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
        public LogicAppsArtifactsMappings logicAppsArtifactsMappings
        {
            get
            {
                return this.logicAppsArtifactsMappingsField;
            }
            set
            {
                this.logicAppsArtifactsMappingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public ApiAppsArtifactsMappings apiAppsArtifactsMappings
        {
            get
            {
                return this.apiAppsArtifactsMappingsField;
            }
            set
            {
                this.apiAppsArtifactsMappingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public ServiceBusTopicsMappings serviceBusTopicsMappings
        {
            get
            {
                return this.serviceBusTopicsMappingsField;
            }
            set
            {
                this.serviceBusTopicsMappingsField = value;
            }
        }
    }
}
