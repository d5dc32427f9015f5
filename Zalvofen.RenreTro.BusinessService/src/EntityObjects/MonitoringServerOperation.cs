/*
 * Operations on a monitoring server; BringActive is the only member and so also the default value.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public enum MonitoringServerOperation
    {
        [EnumMember]
        BringActive
    }
}
