/*
 * Environment named in a license request; unlike LicenseEnvironmentType it has no Unknown member,
 * so its default value 0 is Production.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public enum LicenseRequestEnvrionmentType
    {
        [EnumMember]
        Production,

        [EnumMember]
        Staging,

        [EnumMember]
        DisasterRecovery,

        [EnumMember]
        NonProduction
    }
}
