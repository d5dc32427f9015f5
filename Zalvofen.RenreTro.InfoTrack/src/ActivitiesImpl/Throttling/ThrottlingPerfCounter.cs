/*
 * Holds the counter names that ThrottlingActivityImpl passes to PerformanceCounter, grouped by
 * use: state and duration, incoming and outgoing rates, memory, database, thread and in-process
 * message counters. Lookups are by exact name, so each string must match the counter name on the
 * target server. Each publishing name has a delivery counterpart, and LogRateThrottling chooses
 * between them by throttling type.
 */
namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Throttling
{
    internal class ThrottlingPerfCounter
    {
        internal static string MessagePublishingThrottlingState = "Message publishing throttling state";
        internal static string MessagePublishingThrottlingStateDuration = "Message publishing throttling state duration";

        internal static string MessagePublishingIncomingRate = "Message publishing incoming rate";
        internal static string MessagePublishingOutgoingRate = "Message publishing outgoing rate";

        internal static string ProcessMemoryUsage = "Process memory usage (MB)";
        internal static string ProcessMemoryUsageThreshold = "Process memory usage threshold (MB)";

        internal static string PhysicalMemoryUsage = "Physical memory usage (MB)";
        internal static string PhysicalMemoryUsageThreshold = "Physical memory usage threshold (MB)";

        /// <summary>
        /// Database size is read from the message agent category per host instance. Spool size,
        /// tracking data size and the host queue counters are read from Message Box categories.
        /// </summary>
        internal static string DatabaseSize = "Database size";

        internal static string SpoolSize = "Spool size";

        internal static string TrackingDataSize = "Tracking data size";

        /// <summary>
        /// These two names mix different dash characters. Keep them exactly as written, since they
        /// are compared as counter names.
        /// </summary>
        internal static string HostQueueLength = "Host queue – length";
        internal static string HostQueueSuspendedMsgsLength = "Host queue - suspended msgs – length";

        internal static string DatabaseSession = "Database session";

        internal static string ThreadCount = "Thread count";
        internal static string ThreadCountThreshold = "Thread count threshold";

        internal static string MessageDeliveryThrottlingState = "Message delivery throttling state";
        internal static string MessageDeliveryThrottlingStateDuration = "Message delivery throttling state duration";

        internal static string MessageDeliveryIncomingRate = "Message delivery incoming rate";
        internal static string MessageDeliveryOutgoingRate = "Message delivery outgoing rate";

        internal static string InProcessMessageCount = "In-process message count";
        internal static string InProcessMessageCountThreshold = "In-process message count threshold";

    }

}
