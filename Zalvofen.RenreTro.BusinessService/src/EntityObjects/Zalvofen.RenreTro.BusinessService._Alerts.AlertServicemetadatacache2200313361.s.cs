namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BizTalkEnvironmentMapping", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public class BizTalkEnvironmentMapping : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string groupNameField;
        
        private string pluginNameField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.HostInstanceArtifactsMappings hostInstanceArtifactsMappingsField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.HostThrottlingArtifactsMappings hostThrottlingArtifactsMappingsField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.WebEndpointsArtifactsMappings webEndpointsArtifactsMappingsField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.DatabaseQueryArtifactsMappings databaseQueryArtifactsMappingsField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.DatabaseSizeArtifactsMappings databaseSizeArtifactsMappingsField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkHealthMonitorArtifactsMappings bizTalkHealthMonitorArtifactsMappingsField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string groupName {
            get {
                return this.groupNameField;
            }
            set {
                this.groupNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string pluginName {
            get {
                return this.pluginNameField;
            }
            set {
                this.pluginNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.HostInstanceArtifactsMappings hostInstanceArtifactsMappings {
            get {
                return this.hostInstanceArtifactsMappingsField;
            }
            set {
                this.hostInstanceArtifactsMappingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.HostThrottlingArtifactsMappings hostThrottlingArtifactsMappings {
            get {
                return this.hostThrottlingArtifactsMappingsField;
            }
            set {
                this.hostThrottlingArtifactsMappingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.WebEndpointsArtifactsMappings webEndpointsArtifactsMappings {
            get {
                return this.webEndpointsArtifactsMappingsField;
            }
            set {
                this.webEndpointsArtifactsMappingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.DatabaseQueryArtifactsMappings databaseQueryArtifactsMappings {
            get {
                return this.databaseQueryArtifactsMappingsField;
            }
            set {
                this.databaseQueryArtifactsMappingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.DatabaseSizeArtifactsMappings databaseSizeArtifactsMappings {
            get {
                return this.databaseSizeArtifactsMappingsField;
            }
            set {
                this.databaseSizeArtifactsMappingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkHealthMonitorArtifactsMappings bizTalkHealthMonitorArtifactsMappings {
            get {
                return this.bizTalkHealthMonitorArtifactsMappingsField;
            }
            set {
                this.bizTalkHealthMonitorArtifactsMappingsField = value;
            }
        }
    }
}
