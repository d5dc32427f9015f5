/*
 * Names the three counter categories that ThrottlingActivityImpl reads: the message agent category
 * for host-level counters and two Message Box categories.
 */
namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Throttling
{
    internal class ThrottlingPerformanceCategory
    {
        internal static string MessagingAgentCounter = "BizTalk:Message Agent";
        internal static string BizTalkMessageBoxGeneralCounters = "BizTalk:Message Box:General Counters";
        internal static string BizTalkMessageBoxHostCounters = "BizTalk:Message Box:Host Counters";
    }

}
