namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0", Name="GetMonitoringSql" +
        "JobsResponse")]
    [DebuggerStepThroughAttribute()]
    public class GetMonitoringSqlJobsResponse : BaseResponse {
        private MonitoringSqlJobs monitoringSqlJobsField;
        
        public GetMonitoringSqlJobsResponse() {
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
