namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    #pragma warning disable 1591

    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EnvironmentInfo", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/troubleshooter/1.0")]
    public class EnvironmentInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private IISCheck iisCheckField;
        
        private ActiveDirectoryCheck iisAppPoolIdentityCheckField;
        
        private ActiveDirectoryCheck monitoringServiceIdentityCheckField;
        
        private ActiveDirectoryCheck analyticsServiceIdentityCheckField;
        
        private SQLInstanceCheck sqlInstanceCheckField;
        
        private ConfigFileCheck configFileCheckField;
        
        private HotFixCheck hotFixCheckField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public IISCheck iisCheck {
            get {
                return this.iisCheckField;
            }
            set {
                this.iisCheckField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public ActiveDirectoryCheck iisAppPoolIdentityCheck {
            get {
                return this.iisAppPoolIdentityCheckField;
            }
            set {
                this.iisAppPoolIdentityCheckField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public ActiveDirectoryCheck monitoringServiceIdentityCheck {
            get {
                return this.monitoringServiceIdentityCheckField;
            }
            set {
                this.monitoringServiceIdentityCheckField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public ActiveDirectoryCheck analyticsServiceIdentityCheck {
            get {
                return this.analyticsServiceIdentityCheckField;
            }
            set {
                this.analyticsServiceIdentityCheckField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public SQLInstanceCheck sqlInstanceCheck {
            get {
                return this.sqlInstanceCheckField;
            }
            set {
                this.sqlInstanceCheckField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public ConfigFileCheck configFileCheck {
            get {
                return this.configFileCheckField;
            }
            set {
                this.configFileCheckField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public HotFixCheck hotFixCheck {
            get {
                return this.hotFixCheckField;
            }
            set {
                this.hotFixCheckField = value;
            }
        }
    }

    #pragma warning restore 1591
}
