namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0", Name="GetMonitoringSys" +
        "temResourceResponse")]
    [DebuggerStepThroughAttribute()]
    public class GetMonitoringSystemResourceResponse : BaseResponse {
        private MonitoringMemoryUsage memoryUsageField;
        
        private MonitoringCPUUsage cpuUsageField;
        
        public GetMonitoringSystemResourceResponse() {
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public MonitoringMemoryUsage memoryUsage {
            get {
                return this.memoryUsageField;
            }
            set {
                this.memoryUsageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public MonitoringCPUUsage cpuUsage {
            get {
                return this.cpuUsageField;
            }
            set {
                this.cpuUsageField = value;
            }
        }
    }
}
