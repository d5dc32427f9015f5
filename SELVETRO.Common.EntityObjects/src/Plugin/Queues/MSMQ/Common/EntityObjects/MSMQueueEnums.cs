using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace SELVETRO.Plugin.Queues.MSMQ.Common.EntityObjects
{
    /// <summary>
    /// MSQM Queue Types that is monitored
    /// </summary>
    [DataContract(Name = "MSMQueueType", Namespace = "http://www.vendor.example/renretro/schemas/plugin")]
    public enum MSMQueueType
    {
        /// <summary>
        /// Local Queue
        /// </summary>
        [EnumMember]Local,
        /// <summary>
        /// Remote Queue
        /// </summary>
        [EnumMember]Remote
    }


    /// <summary>
    /// Threshold Metric for MSMQ
    /// </summary>
    [DataContract(Name = "MSMQueueThresholdMetric", Namespace = "http://www.vendor.example/renretro/schemas/plugin")]
    public enum MSMQueueThresholdMetric
    {
        /// <summary>
        /// Queue Size
        /// </summary>
        [EnumMember]
        [Description("Queue Size")]
        QueueSize,
        /// <summary>
        /// DeadLetter Messages
        /// </summary>
        [EnumMember]
        [Description("Dead Letter Messages Count")]
        DeadLetterCount,
        /// <summary>
        /// Active Messages
        /// </summary>
        [EnumMember]
        [Description("Active Messages Count")]
        ActiveCount,
        /// <summary>
        /// Journal Messages
        /// </summary>
        [EnumMember]
        [Description("Journal Messages Count")]
        JournalCount,
        /// <summary>
        /// Message Age
        /// </summary>
        [EnumMember]
        [Description("Message Age")]
        MessageAge
    }

    /// <summary>
    /// MSMQ Size Suffix
    /// </summary>
    [DataContract(Name = "MSMQueueSizeSuffix", Namespace = "http://www.vendor.example/renretro/schemas/plugin")]
    public enum MSMQueueSizeSuffix
    {
        /// <summary>
        /// Each member is serialized under its own name, so renaming bytes, KB, MB or GB changes
        /// the contract value and breaks payloads already stored or sent by other add-ons. The
        /// member order also fixes the underlying numbers, starting at zero for bytes, so appending
        /// new units is the only change that keeps existing numeric values stable.
        /// </summary>
        [EnumMember]bytes,
        /// <summary>
        /// KB keeps the underlying value 1 and MB the value 2, because enum members without
        /// explicit values are numbered in declaration order.
        /// </summary>
        [EnumMember]KB,
        /// <summary>
        /// Reordering these members would silently remap any value persisted as an integer rather
        /// than as a name.
        /// </summary>
        [EnumMember]MB,
        /// <summary>
        /// GB is the largest unit accepted here; a value outside 0 to 3 has no member name and
        /// cannot be serialized as this contract.
        /// </summary>
        [EnumMember]GB
    }

    /// <summary>
    /// Represents the unit of MSMQ Queue-Times
    /// </summary>
    public enum MSMQueueTimeSuffix
    {
        /// <summary>
        /// Queue-Times in Day
        /// </summary>
        [EnumMember]Day,
        /// <summary>
        /// Queue-Times in Hour
        /// </summary>
        [EnumMember]Hour,
        /// <summary>
        /// Queue-Times in Minute
        /// </summary>
        [EnumMember]Minute,

    }

    /// <summary>
    /// MSMQ Threshold Operator
    /// </summary>
    [DataContract(Name = "MSMQueueThresholdOperator", Namespace = "http://www.vendor.example/renretro/schemas/plugin")]
    public enum MSMQueueThresholdOperator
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

    /// <summary>
    /// MSMQ threshold operation
    /// </summary>
    [DataContract(Name = "MSMQueueThresholdOperation", Namespace = "http://www.vendor.example/renretro/schemas/plugin")]
    public enum MSMQueueThresholdOperation
    {
        /// <summary>
        /// UnKnown is the first member and so carries the value 0, which is also the default for an
        /// unset field of this type. A threshold that was never given an operation therefore reads
        /// as UnKnown rather than AND or OR.
        /// </summary>
        [EnumMember]
        UnKnown,
        /// <summary>
        /// AND and OR are sent by name, so their spelling and casing are part of the contract.
        /// </summary>
        [EnumMember]
        AND,
        /// <summary>
        /// Any new operation belongs after OR, so that the existing numeric values stay unchanged.
        /// </summary>
        [EnumMember]
        OR
    }
}
