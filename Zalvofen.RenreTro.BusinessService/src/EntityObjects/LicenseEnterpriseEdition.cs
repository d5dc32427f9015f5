/*
 * Tier within an enterprise license, with Unknown at 0 and then Bronze 1, Silver 2, Gold 3 and
 * Platinum 4, so numeric order matches declaration order.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public enum LicenseEnterpriseEdition
    {
        [EnumMember]
        Unknown,

        [EnumMember]
        Bronze,

        [EnumMember]
        Silver,

        [EnumMember]
        Gold,

        [EnumMember]
        Platinum
    }
}
