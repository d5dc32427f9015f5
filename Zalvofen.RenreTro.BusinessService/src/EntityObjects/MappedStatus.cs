/*
 * Whether an item is mapped: Unknown 0, Mapped 1, NotMapped 2, each serialized by its member name.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public enum MappedStatus
    {
        [EnumMember]
        Unknown,

        [EnumMember]
        Mapped,

        [EnumMember]
        NotMapped       
    }
}
