/*
 * Declares a void delegate type for fetching event log data, given one Server and the
 * BizTalkEnvironmentSetting it belongs to.
 */
namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.EventLogSvc
{
    using Zalvofen.RenreTro.BusinessService.EntityObjects;
    using Zalvofen.RenreTro.InfoTrack.Utility.DataStructures;

    internal delegate void GetEventLogDataOp(Server server, BizTalkEnvironmentSetting environment);
}
