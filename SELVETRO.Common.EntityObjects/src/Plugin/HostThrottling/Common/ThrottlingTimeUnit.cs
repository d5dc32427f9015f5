/*
 * Time unit for throttling settings, seconds, minutes or hours; Seconds is value 0 and so the
 * default.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.HostThrottling.Common
{
    [DataContract(Name = "ThrottlingTimeUnit", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin")]
    public enum ThrottlingTimeUnit
    {
        [EnumMember]
        Seconds,
        [EnumMember]
        Minutes,
        [EnumMember]
        Hours
    }
}
