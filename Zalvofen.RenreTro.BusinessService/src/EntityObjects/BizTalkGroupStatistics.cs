namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BizTalkGroupStatistics", Namespace="http://schemas.vendor.example/renretro/schemas/entity/platform/1.0")]
    public class BizTalkGroupStatistics : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int numberOfBizTalkApplicationsField;
        
        private bool overallBizTalkApplicationsStatusField;
        
        private int numberOfSuspendedInstancesField;
        
        private string timeLastInstanceSuspendedField;
        
        private PlatformSettingsStatistics platformSettingsStatisticsField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int numberOfBizTalkApplications {
            get {
                return this.numberOfBizTalkApplicationsField;
            }
            set {
                this.numberOfBizTalkApplicationsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool overallBizTalkApplicationsStatus {
            get {
                return this.overallBizTalkApplicationsStatusField;
            }
            set {
                this.overallBizTalkApplicationsStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int numberOfSuspendedInstances {
            get {
                return this.numberOfSuspendedInstancesField;
            }
            set {
                this.numberOfSuspendedInstancesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string timeLastInstanceSuspended {
            get {
                return this.timeLastInstanceSuspendedField;
            }
            set {
                this.timeLastInstanceSuspendedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public PlatformSettingsStatistics platformSettingsStatistics {
            get {
                return this.platformSettingsStatisticsField;
            }
            set {
                this.platformSettingsStatisticsField = value;
            }
        }
    }
}
