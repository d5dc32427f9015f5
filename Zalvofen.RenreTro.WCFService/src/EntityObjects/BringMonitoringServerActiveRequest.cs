// Data contract of the business service (REST AdminService's BringMonitoringServerActiveRequestSample).

using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public class BringMonitoringServerActiveRequest : BaseRequest
    {
        [DataMember(EmitDefaultValue = false)]
        public MonitoringServer monitoringServer { get; set; }
    }
}
