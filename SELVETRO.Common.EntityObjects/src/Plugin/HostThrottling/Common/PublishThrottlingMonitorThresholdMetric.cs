/*
 * Publishing throttling conditions a monitor can test, with Any at 0 and a readable Description on
 * each member.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace SELVETRO.Plugin.HostThrottling.Common
{
    [DataContract(Name = "PublishThrottlingMonitorThresholdMetric", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin")]
    public enum PublishThrottlingMonitorThresholdMetric
    {
        [EnumMember]
        [Description("Any")]
        Any = 0,
        /// <summary>
        /// Numbers are explicit and not contiguous; shared names such as ProcessMemory and
        /// ThreadCount hold the same values as in the delivery list, while UserOverride does not
        /// (11 here, 10 there).
        /// </summary>
        [EnumMember]
        [Description("Rate Throttling")]
        RateThrottling = 2,
        [EnumMember]
        [Description("Process Memory")]
        ProcessMemory = 4,
        [EnumMember]
        [Description("System Memory")]
        SystemMemory = 5,
        [EnumMember]
        [Description("Database Size")]
        DatabaseSize = 6,
        [EnumMember]
        [Description("Database Session")]
        DatabaseSession = 8,
        [EnumMember]
        [Description("Thread Count")]
        ThreadCount = 9,
        [EnumMember]
        [Description("User Override")]
        UserOverride = 11
    }
}
