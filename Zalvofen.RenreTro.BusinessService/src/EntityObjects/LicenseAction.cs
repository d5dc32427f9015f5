/*
 * License activation state in the admin contract; Unknown is value 0, so a field never assigned
 * reads as Unknown.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public enum LicenseAction
    {
        [EnumMember]
        Unknown,

        [EnumMember]
        Activated,

        [EnumMember]
        Deactivated
    }
}
