/*
 * License edition, standard or enterprise; Unknown takes value 0 and is therefore what an
 * unassigned field holds.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public enum LicenseEdition
    {
        [EnumMember]
        Unknown,

        [EnumMember]
        Standard,

        [EnumMember]
        Enterprise
    }
}
