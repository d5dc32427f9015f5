/*
 * Whether monitoring is configured: Unknown 0, No 1, Yes 2 or Orphaned 3, each written on the wire
 * by name.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/application/1.0")]
    public enum MonitoringConfiguredStatus
    {
        [EnumMember]
        Unknown,

        [EnumMember]
        No,

        [EnumMember]
        Yes,

        [EnumMember]
        Orphaned
    }
}
