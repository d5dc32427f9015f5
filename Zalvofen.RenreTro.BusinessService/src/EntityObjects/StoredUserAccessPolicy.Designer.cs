namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StoredUserAccessPolicy", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
    public class StoredUserAccessPolicy : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string profileNameField;
        
        private bool isCustomField;
        
        private UserAccessPolicy uapField;
        
        private string descriptionField;
        
        private int idField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string profileName {
            get {
                return this.profileNameField;
            }
            set {
                this.profileNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public bool isCustom {
            get {
                return this.isCustomField;
            }
            set {
                this.isCustomField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=2)]
        public UserAccessPolicy uap {
            get {
                return this.uapField;
            }
            set {
                this.uapField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=3)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EnvironmentStatisticalInfo", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
    public class EnvironmentStatisticalInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string environmentIdField;
        
        private MonitoringStatusCount alarmsStatusField;
        
        private int unmappedArtifactsCountField;
        
        private int bizTalkServersCountField;
        
        private int sqlServersCountField;
        
        private StatusCount hostInstancesStatusField;
        
        private SuspendedServiceInstancesCount suspendedServiceInstancesCountField;
        
        private int licenseExpireInDaysField;
        
        private LicenseExpirtyStatus licenseExpiryStatusField;
        
        private LicenseAction licenseActionField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string environmentId {
            get {
                return this.environmentIdField;
            }
            set {
                this.environmentIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public MonitoringStatusCount alarmsStatus {
            get {
                return this.alarmsStatusField;
            }
            set {
                this.alarmsStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int unmappedArtifactsCount {
            get {
                return this.unmappedArtifactsCountField;
            }
            set {
                this.unmappedArtifactsCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public int bizTalkServersCount {
            get {
                return this.bizTalkServersCountField;
            }
            set {
                this.bizTalkServersCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public int sqlServersCount {
            get {
                return this.sqlServersCountField;
            }
            set {
                this.sqlServersCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public StatusCount hostInstancesStatus {
            get {
                return this.hostInstancesStatusField;
            }
            set {
                this.hostInstancesStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public SuspendedServiceInstancesCount suspendedServiceInstancesCount {
            get {
                return this.suspendedServiceInstancesCountField;
            }
            set {
                this.suspendedServiceInstancesCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public int licenseExpireInDays {
            get {
                return this.licenseExpireInDaysField;
            }
            set {
                this.licenseExpireInDaysField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public LicenseExpirtyStatus licenseExpiryStatus {
            get {
                return this.licenseExpiryStatusField;
            }
            set {
                this.licenseExpiryStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public LicenseAction licenseAction {
            get {
                return this.licenseActionField;
            }
            set {
                this.licenseActionField = value;
            }
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MonitoringStatusCount", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
    public class MonitoringStatusCount : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int totalField;
        
        private int healthyField;
        
        private int warningField;
        
        private int errorField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int total {
            get {
                return this.totalField;
            }
            set {
                this.totalField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int healthy {
            get {
                return this.healthyField;
            }
            set {
                this.healthyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int warning {
            get {
                return this.warningField;
            }
            set {
                this.warningField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public int error {
            get {
                return this.errorField;
            }
            set {
                this.errorField = value;
            }
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StatusCount", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
    public class StatusCount : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int totalField;
        
        private int enabledField;
        
        private int disabledField;
        
        private int unknownField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int total {
            get {
                return this.totalField;
            }
            set {
                this.totalField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int disabled {
            get {
                return this.disabledField;
            }
            set {
                this.disabledField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public int unknown {
            get {
                return this.unknownField;
            }
            set {
                this.unknownField = value;
            }
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SuspendedServiceInstancesCount", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
    public class SuspendedServiceInstancesCount : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int totalInstancesField;
        
        private int suspendedResumableField;
        
        private int suspendedNonResumableField;
        
        private int activeField;
        
        private int runningField;
        
        private int dehydratedField;
        
        private int readytoRunField;
        
        private int scheduledField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int totalInstances {
            get {
                return this.totalInstancesField;
            }
            set {
                this.totalInstancesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int suspendedResumable {
            get {
                return this.suspendedResumableField;
            }
            set {
                this.suspendedResumableField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int suspendedNonResumable {
            get {
                return this.suspendedNonResumableField;
            }
            set {
                this.suspendedNonResumableField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public int active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public int running {
            get {
                return this.runningField;
            }
            set {
                this.runningField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public int dehydrated {
            get {
                return this.dehydratedField;
            }
            set {
                this.dehydratedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public int readytoRun {
            get {
                return this.readytoRunField;
            }
            set {
                this.readytoRunField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public int scheduled {
            get {
                return this.scheduledField;
            }
            set {
                this.scheduledField = value;
            }
        }
    }
}
