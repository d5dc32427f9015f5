namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0", Name="GetMonitoringEve" +
        "ntLogsResponse")]
    [DebuggerStepThroughAttribute()]
    public class GetMonitoringEventLogsResponse : BaseResponse {
        private MonitoringEventLogs monitoringEventLogsField;
        
        public GetMonitoringEventLogsResponse() {
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public MonitoringEventLogs monitoringEventLogs {
            get {
                return this.monitoringEventLogsField;
            }
            set {
                this.monitoringEventLogsField = value;
            }
        }
    }
}
