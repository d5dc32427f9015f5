/*
 * Declares a void delegate type for one data-monitoring task action; the query result is passed
 * untyped as object.
 */
namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.ScheduledTask.DataMonitoring
{
    using Zalvofen.RenreTro.BusinessService.EntityObjects;

    internal delegate void AsyncExecuteTaskActionOperation(BizTalkEnvironmentSetting environment, int activityId, int dataMonitorTaskId, DataMonitoringStatus dataMonitorStatus, DataMonitorQuery dataMonitorQuery, object queryResult);
}
