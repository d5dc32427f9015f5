/*
 * States a host instance can be expected to be in, plus Ignore, AtleastOneActive and Remove;
 * Started is value 0, the default for an unset field.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects
{
    [DataContract(Name = "ExpectedMonitoringState", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Environment/HostInstances/1.0")]
    public enum ExpectedMonitoringState
    {
        [EnumMember]
        Started,
        [EnumMember]
        Stopped,
        [EnumMember]
        Disabled,
        [EnumMember]
        Ignore,
        [EnumMember]
        AtleastOneActive,
        [EnumMember]
        Remove
    }
}
