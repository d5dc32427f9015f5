/*
 * Whether a license is active or expired; Unknown is value 0, the state of any field never
 * assigned.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public enum LicenseExpirtyStatus
    {
        [EnumMember]
        Unknown,

        [EnumMember]
        Active,

        [EnumMember]
        Expired
    }
}
