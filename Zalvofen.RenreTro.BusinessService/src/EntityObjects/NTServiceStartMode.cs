/*
 * Start mode of a Windows service; Unknown comes last at 3, so the default value 0 is Auto.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/platform/1.0")]
    public enum NTServiceStartMode
    {
        [EnumMember]
        Auto,

        [EnumMember]
        Manual,

        [EnumMember]
        Disabled,

        [EnumMember]
        Unknown
    }
}
