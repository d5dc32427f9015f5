/*
 * Counter names passed to PerformanceCounter by the throttling collector. Each string has to match
 * the counter name as registered in the category it is read from, or the read fails and -1 is
 * stored.
 */
namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.Throttling
{
    /// <summary>
    /// The first group is read for publishing; the memory, size, session and thread names are also
    /// used for delivery.
    /// </summary>
    internal class ThrottlingPerfCounter
    {
        //Message publishing
        internal static string MessagePublishingThrottlingState = "Message publishing throttling state";
        internal static string MessagePublishingThrottlingStateDuration = "Message publishing throttling state duration";
        internal static string MessagePublishingIncomingRate = "Message publishing incoming rate";
        internal static string MessagePublishingOutgoingRate = "Message publishing outgoing rate";
        /// <summary>
        /// The "(MB)" suffix is part of the registered counter name, not a unit added by this code.
        /// </summary>
        internal static string ProcessMemoryUsage = "Process memory usage (MB)";
        internal static string ProcessMemoryUsageThreshold = "Process memory usage threshold (MB)";
        internal static string PhysicalMemoryUsage = "Physical memory usage (MB)";
        internal static string PhysicalMemoryUsageThreshold = "Physical memory usage threshold (MB)";
        internal static string DatabaseSize = "Database size";
        internal static string SpoolSize = "Spool size";
        internal static string TrackingDataSize = "Tracking data size";
        /// <summary>
        /// This name and the next contain en dash characters, and the next also has a plain hyphen;
        /// typing them with hyphens alone would change the name looked up.
        /// </summary>
        internal static string HostQueueLength = "Host queue – length";
        internal static string HostQueueSuspendedMsgsLength = "Host queue - suspended msgs – length";
        internal static string DatabaseSession = "Database session";
        internal static string ThreadCount = "Thread count";
        internal static string ThreadCountThreshold = "Thread count threshold";

        //Message delivery
        internal static string MessageDeliveryThrottlingState = "Message delivery throttling state";
        /// <summary>
        /// Delivery has its own state, duration and rate counters, but shares the memory and thread
        /// names from the group above.
        /// </summary>
        internal static string MessageDeliveryThrottlingStateDuration = "Message delivery throttling state duration";
        internal static string MessageDeliveryIncomingRate = "Message delivery incoming rate";
        internal static string MessageDeliveryOutgoingRate = "Message delivery outgoing rate";
        internal static string InProcessMessageCount = "In-process message count";
        internal static string InProcessMessageCountThreshold = "In-process message count threshold";
    }
}
