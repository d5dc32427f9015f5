/*
 * Start or stop a monitoring service; Start is value 0, so an unassigned operation field means
 * Start.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public enum MonitoringServiceOperation
    {
        [EnumMember]
        Start,

        [EnumMember]
        Stop
    }
}
