/*
 * Picks publishing or delivery throttling; Publishing is value 0 and so the default.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.HostThrottling.Common
{
    [DataContract(Name = "ThrottlingType", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin")]
    public enum ThrottlingType
    {
        [EnumMember]
        Publishing,
        [EnumMember]
        Delivery
    }
}
