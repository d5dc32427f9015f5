using System;
using Zalvofen.RenreTro.Common.Database;

namespace Zalvofen.RenreTro.BusinessService.Query
{
    // Represents the grouping criteria.
    [Flags]
    internal enum GroupingCriteria
    {
        /// <summary>
        /// These bit values line up with SuspendedGroupingCriteria (Name 1, ApplicationName 16,
        /// ClassID 32, ServiceID 64, State 256), and the bits 2, 4, 8 and 128 are left unused here.
        /// </summary>
        Name = 1,
        ApplicationName = 16,
        ClassID = 32,
        ServiceID = 64,
        State = 256,
        PendingOperation = 512
    }

    // Represents the results grouping with service instance.
    [Flags]
    internal enum ServiceInstanceGroupByResult
    {
        /// <summary>
        /// Each bit mirrors the bit at the same position in GroupingCriteria, so a value can be
        /// moved between the two by casting.
        /// </summary>
        Application = 1,
        HostName = 16,
        ServiceClass = 32,
        ServiceName = 64,
        ServiceInstanceStatus = 256,
        PendingOperationType = 512
    }

    // Represents the grouping criteria for suspended service instances.
    [Flags]
    internal enum SuspendedGroupingCriteria
    {
        Name = 1,
        ErrorID = 2,
        ErrorDescription = 4,
        URI = 8,
        ApplicationName = 16,
        ClassID = 32,
        ServiceID = 64,
        Adapter = 128,
        State = 256
    }

    // Represents the results grouping with suspended service instance.
    [Flags]
    internal enum SuspendedServiceInstanceGroupByResult
    {
        /// <summary>
        /// Each bit mirrors the bit at the same position in SuspendedGroupingCriteria; for example
        /// ErrorCode 2 maps to ErrorID 2.
        /// </summary>
        Application = 1,
        ErrorCode = 2,
        ErrorDescription = 4,
        URI = 8,
        HostName = 16,
        ServiceClass = 32,
        ServiceName = 64,
        Adapter = 128,
        ServiceInstanceStatus = 256
    }

    // Represents the Subscription State value.
    [Flags]
    internal enum SubscriptionState
    {
        /// <summary>
        /// Disabled is zero, so a HasFlag(Disabled) test is always true; check it with equality
        /// instead.
        /// </summary>
        Disabled = 0,
        Started = 1,
        Stopped = 2
    }

    // Represents the Subscription type value.
    [Flags]
    internal enum SubscriptionsType
    {
        ActivationSubscription = 1,
        InstanceSubscription = 2
    }

    // Represents the query operator, used in select statement for filtering data.
    [Flags]
    internal enum Operator
    {
        /// <summary>
        /// These are sequential codes rather than single bits, so combining them gives meaningless
        /// values; for example Equals | NotEquals = 3, which reads as Like.
        /// </summary>
        Unused = 0,
        Equals = 1,
        NotEquals = 2,
        Like = 3,
        IsNull = 4,
        NotNull = 5,
        GreaterThanOrEquals = 6,
        LessThanOrEquals = 7,
        BitWiseAND = 8
    }

    // Represents the pending operation that will be applied to the service instance.
    [Flags]
    internal enum PendingOperation
    {
        /// <summary>
        /// None has the nonzero bit 1 here, so "no pending operation" is a bit that has to be set,
        /// not zero.
        /// </summary>
        None = 1,
        Suspend = 2,
        Terminate = 4,
        Resume = 8,
    }

    // Represents the status of the service instance in BizTalk.
    [Flags]
    internal enum ServiceInstanceStatus
    {
        /// <summary>
        /// The bits match MessageStatus positions only by chance, so cast only between enums whose
        /// values are shown to line up.
        /// </summary>
        ReadToRun = 1,
        Active = 2,
        SuspendedResumable = 4,
        Dehydrated = 8,
        CompletedWithDiscardedMessages = 16,
        SuspendedNonResumable = 32,
        InBreakPoint = 64,
        Something2 = 128,
        Scheduled = 256
    }

    // Represents the service class of the service instance in BizTalk.
    [Flags]
    internal enum ServiceClass
    {
        Orchestration = 1,
        Tracking = 2,
        Messaging = 4,
        MSMQT = 8,
        Other = 16,
        Isolated = 32,
        RoutingFailure = 64
    }

    //  Represent the message status.
    [Flags]
    internal enum MessageStatus
    {

        Inprocess = 0x00000001,
        Consumed = 0x00000002,
        SuspendedResumable = 0x00000004,
        SuspendedNotResumable = 0x00000008,
        QueuedAwaitingProcessing = 0x00000010,
        QueuedWaitToRetry = 0x00000020,
        QueuedSceheduledForLaterDelivery = 0x00000040,
        /// <summary>
        /// Each No* value is 0x7f, the seven single-status bits combined, with one bit cleared; for
        /// example NoInProcess = 0x7f &amp; ~0x01 = 0x7e.
        /// </summary>
        NoInProcess = 0x0000007e,
        NoConsumed = 0x0000007d,
        NoSuspendedResumable = 0x0000007b,
        NoSuspendedNotResumable = 0x00000077,
        NoQueuedAwaitingProcessing = 0x0000006f,
        NoQueuedWaitToRetry = 0x0000005f,
        NoQueuedSceheduledForLaterDelivery = 0x0000003f,
        /// <summary>
        /// NoQueued clears the three queued bits from 0x7f (0x7f &amp; ~0x70 = 0x0f); NoSuspended
        /// clears the two suspended bits (0x7f &amp; ~0x0c = 0x73).
        /// </summary>
        NoQueued = 0x0000000f,
        NoSuspended = 0x00000073
    }

    // Represent all the months used in day selection.
    [Flags]
    internal enum MonthDay
    {
        None = 0,
        /// <summary>
        /// Day n is bit n-1, so Day31 = 1 &lt;&lt; 30; all 31 days together are 0x7FFFFFFF, which
        /// still fits in a signed int.
        /// </summary>
        Day01 = 1,
        Day02 = 2,
        Day03 = 4,
        Day04 = 8,
        Day05 = 16,
        Day06 = 32,
        Day07 = 64,
        Day08 = 128,
        Day09 = 256,
        Day10 = 512,
        Day11 = 1024,
        Day12 = 2048,
        Day13 = 4096,
        Day14 = 8192,
        Day15 = 16384,
        Day16 = 32768,
        Day17 = 65536,
        Day18 = 131072,
        Day19 = 262144,
        Day20 = 524288,
        Day21 = 1048576,
        Day22 = 2097152,
        Day23 = 4194304,
        Day24 = 8388608,
        Day25 = 16777216,
        Day26 = 33554432,
        Day27 = 67108864,
        Day28 = 134217728,
        Day29 = 268435456,
        Day30 = 536870912,
        Day31 = 1073741824
    }

    /// <summary>
    /// Bit 16 is skipped, so SecondLast is 32 and Last is 64; combinations such as First | Last =
    /// 65 stay unambiguous.
    /// </summary>
    [Flags]
    public enum OrdinalType
    {
        None = 0,
        First = 1,
        Second = 2,
        Third = 4,
        Fourth = 8,
        SecondLast = 32,
        Last = 64
    }
}
