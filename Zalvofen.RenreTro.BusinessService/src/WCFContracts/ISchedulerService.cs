using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Zalvofen.RenreTro.BusinessService.WCFContracts
{
    /// <summary>
    /// This interface has all the methods which manage the schedules in mgmtDB
    /// </summary>
    [ServiceContract(Namespace = "http://services.example/renretro/services/2.0")]
    public interface ISchedulerService
    {
        #region ProcessMonitor

        /// <summary>
        /// To get the list of process monitor schedules
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetProcessMonitorScheduleList?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetProcessMonitorScheduleListResponse GetProcessMonitorScheduleList(string environmentId);

        /// <summary>
        /// To get the details of a process monitor schedule
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetProcessMonitorSchedule?environmentId={environmentId}&scheduleId={scheduleId}", ResponseFormat = WebMessageFormat.Json)]
        GetProcessMonitorScheduleResponse GetProcessMonitorSchedule(string environmentId, string scheduleId);

        /// <summary>
        /// To add, update, enable or disable a schedule
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ManageProcessMonitorSchedule", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ManageProcessMonitorScheduleResponse ManageProcessMonitorSchedule(ManageProcessMonitorScheduleRequest request);

        /// <summary>
        /// To delete multiple process monitor schedules.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteMultipleProcessMonitorSchedules", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SchedulerServiceResponse DeleteMultipleProcessMonitorSchedules(DeleteMultipleProcessMonitorSchedulesRequest request);

        /// <summary>
        /// To get the monthly process monitor status in a calendar month
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetProcessMonitorStatus?environmentId={environmentId}&month={month}&year={year}", ResponseFormat = WebMessageFormat.Json)]
        GetProcessMonitorStatusResponse GetProcessMonitorStatus(string environmentId, string month, string year);

        /// <summary>
        /// To get the day wise process monitor status in a calendar month
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetProcessMonitorStatusByDay?environmentId={environmentId}&day={day}&month={month}&year={year}", ResponseFormat = WebMessageFormat.Json)]
        GetProcessMonitorStatusByDayResponse GetProcessMonitorStatusByDay(string environmentId, string day, string month, string year);

        /// <summary>
        /// To get the result of single process monitor activity execution
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetProcessMonitorExecutionResult?environmentId={environmentId}&activity={activity}", ResponseFormat = WebMessageFormat.Json)]
        GetProcessMonitorExecutionResultResponse GetProcessMonitorExecutionResult(string environmentId, int activity);

        #endregion

        #region DataMonitor

        /// <summary>
        /// To get the list of data monitor schedules
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetDataMonitorScheduleList?environmentId={environmentId}&queryType={queryType}", ResponseFormat = WebMessageFormat.Json)]
        GetDataMonitorScheduleListResponse GetDataMonitorScheduleList(string environmentId, DataMonitorQueryType queryType);

        /// <summary>
        /// To get the details of a data monitor schedule
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetDataMonitorSchedule?environmentId={environmentId}&scheduleId={scheduleId}", ResponseFormat = WebMessageFormat.Json)]
        GetDataMonitorScheduleResponse GetDataMonitorSchedule(string environmentId, string scheduleId);

        /// <summary>
        /// To add, update, enable or disable a data monitor schedule
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ManageDataMonitorSchedule", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ManageDataMonitorScheduleResponse ManageDataMonitorSchedule(ManageDataMonitorScheduleRequest request);

        /// <summary>
        /// To delete multiple data monitor schedules
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteMultipleDataMonitorSchedules", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SchedulerServiceResponse DeleteMultipleDataMonitorSchedules(DeleteMultipleDataMonitorSchedulesRequest request);

        /// <summary>
        /// To reset multiple data monitor schedules
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ResetDataMonitoringSchedules", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SchedulerServiceResponse ResetDataMonitoringSchedules(ResetDataMonitorSchedulesRequest request);

        /// <summary>
        /// To get the monthly data monitor status in a calendar month
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetDataMonitorStatus?environmentId={environmentId}&month={month}&year={year}", ResponseFormat = WebMessageFormat.Json)]
        GetDataMonitorStatusResponse GetDataMonitorStatus(string environmentId, string month, string year);

        /// <summary>
        /// To get the day wise data monitor status in a calendar month
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetDataMonitorStatusByDay?environmentId={environmentId}&day={day}&month={month}&year={year}", ResponseFormat = WebMessageFormat.Json)]
        GetDataMonitorStatusByDayResponse GetDataMonitorStatusByDay(string environmentId, string day, string month, string year);

        /// <summary>
        /// To get the consolidated data monitor execution results
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetConsolidatedDataMonitorResults", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetConsolidatedDataMonitorResponse GetConsolidatedDataMonitorResults(GetConsolidatedDataMonitorRequest request);

        /// <summary>
        /// To get the result of single data monitor activity execution
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetDataMonitorExecutionResult?environmentId={environmentId}&activity={activity}", ResponseFormat = WebMessageFormat.Json)]
        GetDataMonitorExecutionResultResponse GetDataMonitorExecutionResult(string environmentId, int activity);

        /// <summary>
        /// To download a file which has been moved to the SELVETRO virtual directory from the data monitor location
        /// or blob container from where the data monitor has moved the files.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/DownloadArchiveFile?environmentId={environmentId}&taskActionId={taskActionId}", ResponseFormat = WebMessageFormat.Json)]
        DownloadArchiveFileResponse DownloadArchiveFile(string environmentId, string taskActionId);

        /// <summary>
        /// To download all fils which has been moved to the SELVETRO virtual directory TempData folder from the data monitor location
        /// or blob container from where the data monitor has moved the files.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/DownloadAllInstances?environmentId={environmentId}&activityId={activityId}", ResponseFormat = WebMessageFormat.Json)]
        DownloadArchiveFileResponse DownloadAllInstances(string environmentId, int activityId);

        /// <summary>
        /// To get the details of archive statistics
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetDataMonitoringStatistics?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetDataMonitoringStatisticsResponse GetDataMonitoringStatistics(string environmentId);

        #endregion

        #region SamepleRequest

        /// <summary>
        /// To get the sample request for ManageProcessMonitorSchedule method
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/ManageProcessMonitorScheduleRequestSample?environmentId={environmentId}&name={name}&mgmtDbName={mgmtDbName}&mgmtDbSqlInstanceName={mgmtDbSqlInstanceName}", ResponseFormat = WebMessageFormat.Json)]
        ManageProcessMonitorScheduleRequest ManageProcessMonitorScheduleRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName);

        /// <summary>
        /// To get the sample request for DeleteMultipleProcessMonitorSchedules method
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/DeleteMultipleProcessMonitorSchedulesRequestSample?environmentId={environmentId}&name={name}&mgmtDbName={mgmtDbName}&mgmtDbSqlInstanceName={mgmtDbSqlInstanceName}", ResponseFormat = WebMessageFormat.Json)]
        DeleteMultipleProcessMonitorSchedulesRequest DeleteMultipleProcessMonitorSchedulesRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName);

        /// <summary>
        /// To get the sample request for ManageDataMonitorSchedule method
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/ManageDataMonitorScheduleRequestSample?environmentId={environmentId}&name={name}&mgmtDbName={mgmtDbName}&mgmtDbSqlInstanceName={mgmtDbSqlInstanceName}", ResponseFormat = WebMessageFormat.Json)]
        ManageDataMonitorScheduleRequest ManageDataMonitorScheduleRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName);

        /// <summary>
        /// To get the sample request for DeleteMultipleDataMonitorSchedules method
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/DeleteMultipleDataMonitorSchedulesRequestSample?environmentId={environmentId}&name={name}&mgmtDbName={mgmtDbName}&mgmtDbSqlInstanceName={mgmtDbSqlInstanceName}", ResponseFormat = WebMessageFormat.Json)]
        DeleteMultipleDataMonitorSchedulesRequest DeleteMultipleDataMonitorSchedulesRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName);

        #endregion
    }
}
