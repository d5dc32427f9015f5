/*
 * Delivery throttling conditions a monitor can test, with Any at 0 and a readable Description
 * label on each member.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace SELVETRO.Plugin.HostThrottling.Common
{
    [DataContract(Name = "DeliveryThrottlingMonitorThresholdMetric", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin")]
    public enum DeliveryThrottlingMonitorThresholdMetric
    {
        [EnumMember]
        [Description("Any")]
        Any = 0,
        [EnumMember]
        [Description("Rate Throttling")]
        RateThrottling = 1,
        /// <summary>
        /// Values are set explicitly and skip some integers, so casting a number such as 2 to this
        /// type gives a value with no named member.
        /// </summary>
        [EnumMember]
        [Description("Unprocessed Message")]
        UnprocessedMessage = 3,
        [EnumMember]
        [Description("Process Memory")]
        ProcessMemory = 4,
        [EnumMember]
        [Description("System Memory")]
        SystemMemory = 5,
        [EnumMember]
        [Description("Thread Count")]
        ThreadCount = 9,
        [EnumMember]
        [Description("User Override")]
        UserOverride = 10
    }
}
