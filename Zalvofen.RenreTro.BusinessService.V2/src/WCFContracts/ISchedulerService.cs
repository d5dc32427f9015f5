using System.ServiceModel;
using System.ServiceModel.Web;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
#pragma warning disable 1591
namespace Zalvofen.RenreTro.BusinessService.V2.WCFContracts
{
    /// <summary>
    /// This contract uses a different namespace from the ESB management contract, so its SOAP
    /// actions and WSDL names are qualified separately.
    /// </summary>
    [ServiceContract(Namespace = "http://contracts.example/services/2.0")]
    public interface ISchedulerService
    {
        /// <summary>
        /// environmentId is the only argument, so the list covers all process-monitor schedules of
        /// one environment.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetProcessMonitorScheduleList?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetProcessMonitorScheduleListResponse GetProcessMonitorScheduleList(string environmentId);

        /// <summary>
        /// This method has both WebGet and the OperationContract attribute, so the endpoint is
        /// exposed by this declaration.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetProcessMonitorSchedule?environmentId={environmentId}&scheduleId={scheduleId}", ResponseFormat = WebMessageFormat.Json)]
        GetProcessMonitorScheduleResponse GetProcessMonitorSchedule(string environmentId, string scheduleId);

        /// <summary>
        /// Managing a schedule is a POST taking a JSON ManageProcessMonitorScheduleRequest. The
        /// list and single-schedule reads above are GETs.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ManageProcessMonitorSchedule", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ManageProcessMonitorScheduleResponse ManageProcessMonitorSchedule(ManageProcessMonitorScheduleRequest request);

        /// <summary>
        /// Bulk deletion returns the base SchedulerServiceResponse instead of a deletion-specific
        /// type, and the data-monitor counterpart does the same.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteMultipleProcessMonitorSchedules", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SchedulerServiceResponse DeleteMultipleProcessMonitorSchedules(DeleteMultipleProcessMonitorSchedulesRequest request);

       
        /// <summary>
        /// month and year bind as strings, so the binding layer does no numeric or range check on
        /// them. A missing key binds as null.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetProcessMonitorStatus?environmentId={environmentId}&month={month}&year={year}", ResponseFormat = WebMessageFormat.Json)]
        GetProcessMonitorStatusResponse GetProcessMonitorStatus(string environmentId, string month, string year);

        /// <summary>
        /// The by-day variant adds a day string to the same month and year strings.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetProcessMonitorStatusByDay?environmentId={environmentId}&day={day}&month={month}&year={year}", ResponseFormat = WebMessageFormat.Json)]
        GetProcessMonitorStatusByDayResponse GetProcessMonitorStatusByDay(string environmentId, string day, string month, string year);

        /// <summary>
        /// activity is an int parsed from the query text. Non-numeric text is rejected before the
        /// method runs, and an absent key binds as 0.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetProcessMonitorExecutionResult?environmentId={environmentId}&activity={activity}", ResponseFormat = WebMessageFormat.Json)]
        GetProcessMonitorExecutionResultResponse GetProcessMonitorExecutionResult(string environmentId, int activity);

        /// <summary>
        /// queryType is the enum DataMonitorQueryType, parsed from the query text by name.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetDataMonitorScheduleList?environmentId={environmentId}&queryType={queryType}", ResponseFormat = WebMessageFormat.Json)]
        GetDataMonitorScheduleListResponse GetDataMonitorScheduleList(string environmentId, DataMonitorQueryType queryType);

        /// <summary>
        /// As with GetProcessMonitorSchedule, this method has the OperationContract attribute
        /// alongside its WebGet.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetDataMonitorSchedule?environmentId={environmentId}&scheduleId={scheduleId}", ResponseFormat = WebMessageFormat.Json)]
        GetDataMonitorScheduleResponse GetDataMonitorSchedule(string environmentId, string scheduleId);

        /// <summary>
        /// This mirrors ManageProcessMonitorSchedule for data monitors, with its own request and
        /// response types.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ManageDataMonitorSchedule", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ManageDataMonitorScheduleResponse ManageDataMonitorSchedule(ManageDataMonitorScheduleRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteMultipleDataMonitorSchedules", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SchedulerServiceResponse DeleteMultipleDataMonitorSchedules(DeleteMultipleDataMonitorSchedulesRequest request);

        /// <summary>
        /// The status operations take the same month and year strings as their process-monitor
        /// counterparts, with the same lack of binding-level checks.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetDataMonitorStatus?environmentId={environmentId}&month={month}&year={year}", ResponseFormat = WebMessageFormat.Json)]
        GetDataMonitorStatusResponse GetDataMonitorStatus(string environmentId, string month, string year);

        [OperationContract]
        [WebGet(UriTemplate = "/GetDataMonitorStatusByDay?environmentId={environmentId}&day={day}&month={month}&year={year}", ResponseFormat = WebMessageFormat.Json)]
        GetDataMonitorStatusByDayResponse GetDataMonitorStatusByDay(string environmentId, string day, string month, string year);

        /// <summary>
        /// activity follows the same int binding as in GetProcessMonitorExecutionResult.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetDataMonitorExecutionResult?environmentId={environmentId}&activity={activity}", ResponseFormat = WebMessageFormat.Json)]
        GetDataMonitorExecutionResultResponse GetDataMonitorExecutionResult(string environmentId, int activity);

        /// <summary>
        /// DownloadArchiveFile takes taskActionId as a string, while DownloadAllInstances below
        /// takes an int activityId. Both return DownloadArchiveFileResponse.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/DownloadArchiveFile?environmentId={environmentId}&taskActionId={taskActionId}", ResponseFormat = WebMessageFormat.Json)]
        DownloadArchiveFileResponse DownloadArchiveFile(string environmentId, string taskActionId);

        /// <summary>
        /// Because activityId is an int, an absent key binds as 0 rather than null.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/DownloadAllInstances?environmentId={environmentId}&activityId={activityId}", ResponseFormat = WebMessageFormat.Json)]
        DownloadArchiveFileResponse DownloadAllInstances(string environmentId, int activityId);

        /// <summary>
        /// The only argument is environmentId, so the statistics are scoped to one environment.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetDataMonitoringStatistics?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetDataMonitoringStatisticsResponse GetDataMonitoringStatistics(string environmentId);

        /// <summary>
        /// The method is a GET that returns the ManageProcessMonitorScheduleRequest type as JSON.
        /// Its four query values all bind as strings and bind as null when omitted.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/ManageProcessMonitorScheduleRequestSample?environmentId={environmentId}&name={name}&mgmtDbName={mgmtDbName}&mgmtDbSqlInstanceName={mgmtDbSqlInstanceName}", ResponseFormat = WebMessageFormat.Json)]
        ManageProcessMonitorScheduleRequest ManageProcessMonitorScheduleRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName);

        /// <summary>
        /// It takes the same four query values as the sample above but returns the bulk-delete
        /// request type.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/DeleteMultipleProcessMonitorSchedulesRequestSample?environmentId={environmentId}&name={name}&mgmtDbName={mgmtDbName}&mgmtDbSqlInstanceName={mgmtDbSqlInstanceName}", ResponseFormat = WebMessageFormat.Json)]
        DeleteMultipleProcessMonitorSchedulesRequest DeleteMultipleProcessMonitorSchedulesRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName);

        /// <summary>
        /// This is the data-monitor counterpart of ManageProcessMonitorScheduleRequestSample, with
        /// identical query parameters.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/ManageDataMonitorScheduleRequestSample?environmentId={environmentId}&name={name}&mgmtDbName={mgmtDbName}&mgmtDbSqlInstanceName={mgmtDbSqlInstanceName}", ResponseFormat = WebMessageFormat.Json)]
        ManageDataMonitorScheduleRequest ManageDataMonitorScheduleRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName);

        /// <summary>
        /// This is the data-monitor counterpart of the bulk-delete sample. It returns
        /// DeleteMultipleDataMonitorSchedulesRequest as JSON.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/DeleteMultipleDataMonitorSchedulesRequestSample?environmentId={environmentId}&name={name}&mgmtDbName={mgmtDbName}&mgmtDbSqlInstanceName={mgmtDbSqlInstanceName}", ResponseFormat = WebMessageFormat.Json)]
        DeleteMultipleDataMonitorSchedulesRequest DeleteMultipleDataMonitorSchedulesRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName);
    }
}
