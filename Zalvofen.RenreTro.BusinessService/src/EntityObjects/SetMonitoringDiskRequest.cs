namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using MonitoringDisks = SELVETRO.Plugin.Disks.Common.EntityObjects.MonitoringDisks;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0", Name="SetMonitoringDis" +
        "kRequest")]
    [DebuggerStepThroughAttribute()]
    public class SetMonitoringDiskRequest : BaseRequest {
        private string serverNameField;
        
        private UserAlarm userAlarmField;
        
        private MonitoringDisks monitoringDisksField;
        
        public SetMonitoringDiskRequest() {
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string serverName {
            get {
                return this.serverNameField;
            }
            set {
                this.serverNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public UserAlarm userAlarm {
            get {
                return this.userAlarmField;
            }
            set {
                this.userAlarmField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public MonitoringDisks monitoringDisks {
            get {
                return this.monitoringDisksField;
            }
            set {
                this.monitoringDisksField = value;
            }
        }
    }
}
