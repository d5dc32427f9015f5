using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main;

namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.Throttling
{
    /// <summary>
    /// Host lookup for the throttling job:
    /// the environment's BizTalk hosts with their instances and details, through 032's
    /// BizTalkGroupBusinessService.
    /// </summary>
    internal static class InfoTrackBusinessService
    {
        internal static BizTalkHosts GetBizTalkHosts(BizTalkEnvironmentSetting environment)
        {
            return new BizTalkGroupBusinessService(environment).GetBizTalkHostsResponse(true).biztalkHosts;
        }
    }
}
