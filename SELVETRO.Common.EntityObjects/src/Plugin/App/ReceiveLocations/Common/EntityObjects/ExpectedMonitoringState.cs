/*
 * Expected receive location states, numbered Enabled 0 to Remove 4, so Enabled is the default. The
 * receive locations namespace keeps this contract apart from the other enums of the same name.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects
{
    [DataContract(Name = "ExpectedMonitoringState", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/ReceiveLocations/1.0")]
    public enum ExpectedMonitoringState
    {
        [EnumMember]
        Enabled,
        [EnumMember]
        Disabled,
        [EnumMember]
        Ignore,
        [EnumMember]
        UnMapped,
        [EnumMember]
        Remove
    }
}
