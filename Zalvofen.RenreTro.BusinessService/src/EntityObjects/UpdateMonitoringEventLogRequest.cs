namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0", Name="UpdateMonitoringE" +
        "ventLogRequest")]
    [DebuggerStepThroughAttribute()]
    public class UpdateMonitoringEventLogRequest : BaseRequest {
        private string serverNameField;
        
        private UserAlarm userAlarmField;
        
        private MonitoringEventLogOperation operationField;
        
        private MonitoringEventLog monitoringEventLogField;
        
        public UpdateMonitoringEventLogRequest() {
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
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public MonitoringEventLogOperation operation {
            get {
                return this.operationField;
            }
            set {
                this.operationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public MonitoringEventLog monitoringEventLog {
            get {
                return this.monitoringEventLogField;
            }
            set {
                this.monitoringEventLogField = value;
            }
        }
    }
}
