/*
 * Category names opened by the throttling collector; Message Agent counters are read per host
 * instance, Message Box counters without an instance name.
 */
namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.Throttling
{
    internal class ThrottlingPerformanceCategory
    {
        internal static string MessagingAgentCounter = "BizTalk:Message Agent";
        internal static string BizTalkMessageBoxGeneralCounters = "BizTalk:Message Box:General Counters";
        internal static string BizTalkMessageBoxHostCounters = "BizTalk:Message Box:Host Counters";
    }
}
