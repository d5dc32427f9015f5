/*
 * Names the topic metrics a threshold can test, each with a readable Description; TopicSize is 0
 * and ScheduledCount is 1 by declaration order.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace SELVETRO.Plugin.Azure.ServiceBus.Topics.Common.EntityObjects
{
    [DataContract(Name = "TopicThresholdMetric", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Topics/ServiceBusTopic/1.0")]
    public enum TopicThresholdMetric
    {
        [EnumMember]
        [Description("Topic Size")]
        TopicSize,
        [EnumMember]
        [Description("Scheduled Messages Count")]
        ScheduledCount,
    }
}
