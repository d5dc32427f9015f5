namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough()]
    [DataContractAttribute(Name="GetMonitoringServicesResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public class GetMonitoringServicesResponse : BaseResponse {
        
        private MonitoringServices monitoringServicesField;
        
        private MonitoringServiceHealth monitoringServiceHealthField;
        
        [DataMemberAttribute(EmitDefaultValue=false)]
        public MonitoringServices monitoringServices {
            get {
                return this.monitoringServicesField;
            }
            set {
                this.monitoringServicesField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public MonitoringServiceHealth monitoringServiceHealth {
            get {
                return this.monitoringServiceHealthField;
            }
            set {
                this.monitoringServiceHealthField = value;
            }
        }
    }
}
