/*
 * State of a Windows service, including NotFound 6; Unknown is 2 rather than 0, so a field never
 * assigned reads as Running.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/platform/1.0")]
    public enum NTServiceState
    {
        [EnumMember]
        Running,

        [EnumMember]
        Stopped,

        [EnumMember]
        Unknown,

        [EnumMember]
        Paused,

        [EnumMember]
        Resume,

        [EnumMember]
        Restart,

        [EnumMember]
        NotFound
    }
}
