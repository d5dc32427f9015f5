namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0", Name="SetMonitoringSql" +
        "JobExpectedStateRequest")]
    [DebuggerStepThroughAttribute()]
    public class SetMonitoringSqlJobExpectedStateRequest : BaseRequest {
        private string sqlInstanceNameField;
        
        private UserAlarm userAlarmField;
        
        private ExpectedSqlJobState expectedStateField;
        
        private MonitoringSqlJobs monitoringSqlJobsField;
        
        public SetMonitoringSqlJobExpectedStateRequest() {
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string sqlInstanceName {
            get {
                return this.sqlInstanceNameField;
            }
            set {
                this.sqlInstanceNameField = value;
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
        public ExpectedSqlJobState expectedState {
            get {
                return this.expectedStateField;
            }
            set {
                this.expectedStateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public MonitoringSqlJobs monitoringSqlJobs {
            get {
                return this.monitoringSqlJobsField;
            }
            set {
                this.monitoringSqlJobsField = value;
            }
        }
    }
}
