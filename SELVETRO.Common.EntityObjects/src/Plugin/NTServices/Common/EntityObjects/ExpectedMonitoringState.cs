/*
 * Expected state of an NT service, from Running to Remove; unlike the host-instance version it has
 * no Disabled member, and Running is the default.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.NTServices.Common.EntityObjects
{
    [DataContract(Name = "ExpectedMonitoringState", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/NTService")]
    public enum ExpectedMonitoringState
    {
        [EnumMember]
        Running,
        [EnumMember]
        Stopped,
        [EnumMember]
        Ignore,
        [EnumMember]
        AtleastOneActive,
        [EnumMember]
        Remove
    }

}
