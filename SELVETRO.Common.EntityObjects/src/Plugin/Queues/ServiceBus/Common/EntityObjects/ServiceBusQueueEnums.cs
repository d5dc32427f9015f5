using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace SELVETRO.Plugin.Queues.ServiceBus.Common.EntityObjects
{
    /// <summary>
    /// Service Bus Queue Size Suffix
    /// </summary>
    [DataContract(Name = "QueueSizeSuffix", Namespace = "http://www.vendor.example/renretro/schemas/plugin")]
    public enum QueueSizeSuffix
    {       
        /// <summary>
        /// Member names are the wire values of the QueueSizeSuffix contract, including the
        /// lowercase bytes. Renaming or changing the case of any member breaks deserialization of
        /// data already written.
        /// </summary>
        [EnumMember]
        bytes,
        /// <summary>
        /// KB is numbered 1 by declaration order. Inserting a member above it would shift every
        /// later value.
        /// </summary>
        [EnumMember]
        KB,
        /// <summary>
        /// MB holds the value 2. Stored integer values depend on this order remaining fixed.
        /// </summary>
        [EnumMember]
        MB,
        /// <summary>
        /// GB holds the value 3 and is the last unit; a number beyond it is not a member of this
        /// contract.
        /// </summary>
        [EnumMember]
        GB
    }

    /// <summary>
    /// Threshold metric for Service Bus
    /// </summary>
    [DataContract(Name = "ThresholdMetric", Namespace = "http://www.vendor.example/renretro/schemas/plugin")]
    public enum ThresholdMetric
    {
        /// <summary>
        /// Queue Status
        /// </summary>
        [EnumMember]
        [Description("Queue Status")]
        QueueStatus,
        /// <summary>
        /// Queue Size
        /// </summary>
        [EnumMember]
        [Description("Queue Size")]
        QueueSize,
        /// <summary>
        /// Messages Count
        /// </summary>
        [EnumMember]
        [Description("Messages Count")]
        MessagesCount,
        /// <summary>
        /// Active Messages
        /// </summary>
        [EnumMember]
        [Description("Active Messages Count")]
        ActiveCount,
        /// <summary>
        /// Scheduled Messages
        /// </summary>
        [EnumMember]
        [Description("Scheduled Messages Count")]
        ScheduledCount,
        /// <summary>
        /// DeadLetter Messages
        /// </summary>
        [EnumMember]
        [Description("DeadLetter Messages Count")]
        DeadLetterCount,
        /// <summary>
        /// Transfer Messages
        /// </summary>
        [EnumMember]
        [Description("Transfer Messages Count")]
        TransferCount,
        /// <summary>
        /// Transfer DeadLetter Messages
        /// </summary>
        [EnumMember]
        [Description("Transfer DeadLetter Messages Count")]
        TransferDeadLetterCount,
        /// <summary>
        /// Message Age
        /// </summary>
        [EnumMember]
        [Description("Message Age")]
        MessageAge

    }

    /// <summary>
    /// Represents the Service Bus Queue Time Unit
    /// </summary>
    [DataContract(Name = "QueueTimeSuffix", Namespace = "http://www.vendor.example/renretro/schemas/plugin")]
    public enum QueueTimeSuffix
    {
        /// <summary>
        /// Queue Time Unit in Day
        /// </summary>
        [EnumMember]
        Day,
        /// <summary>
        /// Queue Time Unit in Hour
        /// </summary>
        [EnumMember]
        Hour,
        /// <summary>
        /// Queue Time Unit in Minute
        /// </summary>
        [EnumMember]
        Minute,
        /// <summary>
        /// Queue Time Unit in Second
        /// </summary>
        [EnumMember]
        Second,
        /// <summary>
        /// Undefined Queue Time Unit
        /// </summary>
        [EnumMember]
        Unknown = 99
    }

    /// <summary>
    /// Threshold Operator
    /// </summary>
    [DataContract(Name = "ThresholdOperator", Namespace = "http://www.vendor.example/renretro/schemas/plugin")]
    public enum ThresholdOperator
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
    /// Threshold operation
    /// </summary>
    [DataContract(Name = "ThresholdOperation", Namespace = "http://www.vendor.example/renretro/schemas/plugin")]
    public enum ThresholdOperation
    {
        /// <summary>
        /// UnKnown is value 0 and therefore the default for any field of this type that was never
        /// assigned. Code that reads an unset operation sees UnKnown rather than either AND or OR.
        /// </summary>
        [EnumMember]
        UnKnown,
        /// <summary>
        /// AND and OR travel by name under the ThresholdOperation contract, so renaming either
        /// breaks existing payloads.
        /// </summary>
        [EnumMember]
        AND,
        /// <summary>
        /// New operations must be added after OR so the existing values stay stable.
        /// </summary>
        [EnumMember]
        OR
    }


}
