namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using ExpectedMonitoringState = SELVETRO.Plugin.NTServices.Common.EntityObjects.ExpectedMonitoringState;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0", Name="SetMonitoringNTSer" +
        "viceExpectedStateRequest")]
    [DebuggerStepThroughAttribute()]
    public class SetMonitoringNTServiceExpectedStateRequest : BaseRequest {
        private string serverNameField;
        
        private UserAlarm userAlarmField;
        
        private ExpectedMonitoringState expectedStateField;
        
        private MonitoringNTServices monitoringNTServicesField;
        
        public SetMonitoringNTServiceExpectedStateRequest() {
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
        public ExpectedMonitoringState expectedState {
            get {
                return this.expectedStateField;
            }
            set {
                this.expectedStateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public MonitoringNTServices monitoringNTServices {
            get {
                return this.monitoringNTServicesField;
            }
            set {
                this.monitoringNTServicesField = value;
            }
        }
    }
}
