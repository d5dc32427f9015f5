/*
 * Kind of environment a license covers: Unknown 0, Production 1, NonProduction 2 and DRorStaging
 * 3, each serialized by these names.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public enum LicenseEnvironmentType
    {
        [EnumMember]
        Unknown,

        [EnumMember]
        Production,

        [EnumMember]
        NonProduction,

        [EnumMember]
        DRorStaging
    }
}
