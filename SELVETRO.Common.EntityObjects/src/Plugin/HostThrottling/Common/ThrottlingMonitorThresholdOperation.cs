/*
 * Tells how throttling threshold conditions combine, by AND or OR; UnKnown is value 0, so an unset
 * field holds it.
 */
using System.Runtime.Serialization;
namespace SELVETRO.Plugin.HostThrottling.Common
{
    [DataContract(Name = "ThrottlingMonitorThresholdOperation", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin")]
    public enum ThrottlingMonitorThresholdOperation
    {
        [EnumMember]
        UnKnown = 0,
        [EnumMember]
        AND = 1,
        [EnumMember]
        OR = 2
    }
}
