namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AlarmMappings", Namespace="http://www.vendor.example/renretro/schemas/entity/alert/1.0")]
    public class AlarmMappings : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private MappingSections applicationAdvancedField;
        
        private MappingSections biztalkServerField;
        
        private MappingSections sqlServerField;
        
        private MappingSections sqlInstanceField;
        
        private MappingSections biztalkEnvironmentField;
        
        private MappingSections azureServicesField;
        
        private MappingSections queuesField;
        
        private MappingSections fileLocationField;
        
        private MappingSections messageBoxViewerField;
        
        private MappingSections serversField;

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
        public MappingSections applicationAdvanced
        {
            get
            {
                return this.applicationAdvancedField;
            }
            set
            {
                this.applicationAdvancedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public MappingSections biztalkServer
        {
            get
            {
                return this.biztalkServerField;
            }
            set
            {
                this.biztalkServerField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public MappingSections sqlServer
        {
            get
            {
                return this.sqlServerField;
            }
            set
            {
                this.sqlServerField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public MappingSections sqlInstance
        {
            get
            {
                return this.sqlInstanceField;
            }
            set
            {
                this.sqlInstanceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public MappingSections biztalkEnvironment
        {
            get
            {
                return this.biztalkEnvironmentField;
            }
            set
            {
                this.biztalkEnvironmentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public MappingSections azureServices
        {
            get
            {
                return this.azureServicesField;
            }
            set
            {
                this.azureServicesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public MappingSections queues
        {
            get
            {
                return this.queuesField;
            }
            set
            {
                this.queuesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public MappingSections fileLocation
        {
            get
            {
                return this.fileLocationField;
            }
            set
            {
                this.fileLocationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public MappingSections messageBoxViewer
        {
            get
            {
                return this.messageBoxViewerField;
            }
            set
            {
                this.messageBoxViewerField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public MappingSections servers
        {
            get
            {
                return this.serversField;
            }
            set
            {
                this.serversField = value;
            }
        }
    }
}
