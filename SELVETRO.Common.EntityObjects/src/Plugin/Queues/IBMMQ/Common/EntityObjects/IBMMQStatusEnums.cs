using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace SELVETRO.Plugin.Queues.IBMMQ.Common.EntityObjects
{
    /// <summary>
    /// MQ queue types to be monitor.
    /// </summary>
    [DataContract(Name = "IBMMQueueType", Namespace = "http://www.vendor.example/renretro/schemas/plugin")]
    public enum IBMMQueueType
    {
        /// <summary>
        /// Local Queue
        /// </summary>
        [EnumMember]
        Local
    }

    /// <summary>
    /// Mq threshold operation
    /// </summary>
    [DataContract(Name = "IBMMQueueThresholdOperation", Namespace = "http://www.vendor.example/renretro/schemas/plugin")]
    public enum IBMMQueueThresholdOperation
    {
        /// <summary>
        /// Unknown
        /// </summary>
        [EnumMember]
        UnKnown,
        /// <summary>
        /// And
        /// </summary>
        [EnumMember]
        AND,
        /// <summary>
        /// Or
        /// </summary>
        [EnumMember]
        OR
    }

    /// <summary>
    /// MQ Threshod Metric
    /// </summary>
    [DataContract(Name = "IBMMQueueThresholdMetric", Namespace = "http://www.vendor.example/renretro/schemas/plugin")]
    public enum IBMMQueueThresholdMetric
    {
        /// <summary>
        /// Queue Depth
        /// </summary>
        [EnumMember]
        [Description("Queue Depth")]
        CurrentQueueDepth,
        /// <summary>
        /// Backout Queue Depth
        /// </summary>
        [EnumMember]
        [Description("Backout Queue Depth")]
        BackoutQueueDepth,
        /// <summary>
        /// Queue Usage in Percentage
        /// </summary>
        [EnumMember]
        [Description("Queue Usage %")]
        CurrentQueueUsage,
        /// <summary>
        /// Backout Queue Usage in Percentage
        /// </summary>
        [EnumMember]
        [Description("Backout Queue Usage %")]
        BackoutQueueUsage,
        /// <summary>
        /// Message Age
        /// </summary>
        [EnumMember]
        [Description("Message Age")]
        MessageAge
    }

    /// <summary>
    /// Time Types for IBM MQ
    /// </summary>
    [DataContract(Name = "IBMQueueTimesSuffix", Namespace = "http://www.vendor.example/renretro/schemas/plugin")]
    public enum IBMQueueTimeSuffix
    {
        /// <summary>
        /// Day
        /// </summary>
        [EnumMember]
        Day,
        /// <summary>
        /// Hour
        /// </summary>
        [EnumMember]
        Hour,
        /// <summary>
        /// Minute
        /// </summary>
        [EnumMember]
        Minute,
        /// <summary>
        /// Second
        /// </summary>
        [EnumMember]
        Second
    }

    /// <summary>
    /// MQ Threaod Operator
    /// </summary>
    [DataContract(Name = "IBMMQueueThresholdOperator", Namespace = "http://www.vendor.example/renretro/schemas/plugin")]
    public enum IBMMQueueThresholdOperator
    {
        /// <summary>
        /// Queue has equal to given value
        /// </summary>
        [EnumMember]
        [Description("equals")]
        IsEqual,
        /// <summary>
        /// Queue has not equal to given value
        /// </summary>
        [EnumMember]
        [Description("not-equals")]
        IsNotEqual,
        /// <summary>
        /// Queue has more than given value
        /// </summary>
        [EnumMember]
        [Description("greater-than")]
        IsGreaterThan,
        /// <summary>
        /// Queue has more than or equal to given value
        /// </summary>
        [EnumMember]
        [Description("greater-than-or-equals")]
        IsGreaterThanEqual,
        /// <summary>
        /// Queue has less than given value
        /// </summary>
        [EnumMember]
        [Description("less-than")]
        IsLessThan,
        /// <summary>
        /// Queue has less than or equal to given value
        /// </summary>
        [EnumMember]
        [Description("less-than-or-equals")]
        IsLessThanEqual,
        /// <summary>
        /// Queue size should in between given value
        /// </summary>
        [EnumMember]
        [Description("is-between")]
        IsBetween,
        /// <summary>
        /// Queue size should not in between given value
        /// </summary>
        [EnumMember]
        [Description("is-not-between")]
        IsNotBetween
    }
}
