/*
 * Names operations on process and data monitor schedules: listing, managing, deleting, status,
 * results, archive download, statistics and reset. Values run implicitly from 0, so
 * ResetDataMonitorSchedules is 17.
 */
namespace Zalvofen.RenreTro.BusinessService.Utility
{
  public enum SchedulerServiceOperation
  {
    GetProcessMonitorScheduleList,
    GetProcessMonitorSchedule,
    ManageProcessMonitorSchedule,
    DeleteMultipleProcessMonitorSchedules,
    GetProcessMonitorStatus,
    GetProcessMonitorStatusByDay,
    GetProcessMonitorExecutionResult,
    GetDataMonitorScheduleList,
    GetDataMonitorSchedule,
    ManageDataMonitorSchedule,
    DeleteMultipleDataMonitorSchedules,
    GetDataMonitorStatus,
    GetDataMonitorStatusByDay,
    GetConsolidatedDataMonitorResults,
    GetDataMonitorExecutionResult,
    DownloadArchiveFile,
    GetDataMonitoringStatistics,
    ResetDataMonitorSchedules
  }
}
