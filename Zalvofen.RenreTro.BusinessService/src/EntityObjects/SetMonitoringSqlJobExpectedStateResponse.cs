namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0", Name="SetMonitoringSql" +
        "JobExpectedStateResponse")]
    [DebuggerStepThroughAttribute()]
    public class SetMonitoringSqlJobExpectedStateResponse : BaseResponse {
        private ExpectedSqlJobState expectedStateField;
        
        private MonitoringSqlJobs monitoringSqlJobsField;
        
        public SetMonitoringSqlJobExpectedStateResponse() {
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ExpectedSqlJobState expectedState {
            get {
                return this.expectedStateField;
            }
            set {
                this.expectedStateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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
