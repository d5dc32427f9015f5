/*
 * Declares the HTTP/JSON service contract for analytics data: flows and their links and nodes,
 * dynamic message patterns, performance metrics and widgets, throttling figures, analytics server
 * and sub-service control, tracking counters, report dashboards and schedules, database reports
 * and monitoring-tool configuration. Operations whose inputs are a few scalars, or none, are bound
 * to GET, with every input taken from the query string, including some that set or delete data.
 * Operations that take one object are bound to POST, and that object is read from the request
 * body. Every response is written as JSON. The contract itself declares no shared state and no
 * required order of calls; a class implementing this interface supplies the behaviour.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Zalvofen.RenreTro.BusinessService.V2.WCFContracts
{
    /// <summary>
    /// The contract namespace qualifies the contract and its operation names in generated metadata.
    /// JSON callers of the web endpoints are routed by each operation's UriTemplate instead, so
    /// changing the namespace changes metadata but not the REST paths.
    /// </summary>
    [ServiceContract(Namespace = "http://www.vendor.example/renretro/services/1.0")]
    public interface IAnalyticsDataService
    {
        /// <summary>
        /// The query keys environmentId and analyticsId fill template variables that WCF binds to
        /// method parameters by name, ignoring case. That is why the variable environmentId reaches
        /// the parameter environmentid. If the two names come to differ in more than case, the
        /// template no longer maps.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetFlowLinks?environmentId={environmentId}&analyticsId={analyticsId}", ResponseFormat = WebMessageFormat.Json)]
        GetFlowLinksResponse GetFlowLinks(string environmentid, string analyticsId);

        /// <summary>
        /// The URI carries a single query key, for example /GetFlowList?environmentId=E. It binds
        /// to environmentid in the same case-insensitive way as GetFlowLinks.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetFlowList?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetFlowListResponse GetFlowList(string environmentid);

        /// <summary>
        /// This takes the same two query keys as GetFlowLinks, so a client can send the same pair
        /// of values to both URIs.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetFlowNodes?environmentId={environmentId}&analyticsId={analyticsId}", ResponseFormat = WebMessageFormat.Json)]
        GetFlowNodeResponse GetFlowNodes(string environmentid, string analyticsId);

        /// <summary>
        /// Although it stores a name and description, it is bound to GET, so every value travels
        /// URL-encoded in the query string and the JSON request format has no body to act on. For
        /// example, name=a%20b is decoded to "a b" before the call.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/SetFlowList?environmentId={environmentId}&analyticsId={analyticsId}&name={name}&description={description}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetFlowModifyResponse SetFlowList(string environmentid, string analyticsId, string name, string description);

        /// <summary>
        /// Query values are matched by variable name, not by position. Clients may therefore send
        /// name and environmentId in either order, even though the parameters list name first.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetFlowUid?name={name}&environmentId={environmentId}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetFlowUidResponse GetFlowUid(string name, string environmentId);

        /// <summary>
        /// Only the environment is sent, and the yes/no answer is carried inside the response
        /// object rather than returned as a bare value.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/IsDynamicMessagePattern?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        IsDynamicMessagePatternResponse IsDynamicMessagePattern(string environmentId);

        /// <summary>
        /// With the default Bare body style, the JSON body is the request object itself, not
        /// wrapped in a property named after the parameter. A wrapped body would not fill the
        /// request's members.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ManageDynamicMessagePattern", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ManageDynamicMessagePatternResponse ManageDynamicMessagePattern(ManageDynamicMessagePatternRequest manageDynamicMessagePatternRequest);

        /// <summary>
        /// The body is the ManageFlowRequest itself, posted as JSON in the same bare form as
        /// ManageDynamicMessagePattern.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ManageFlow", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ManageFlowResponse ManageFlow(ManageFlowRequest manageFlowRequest);

        /// <summary>
        /// Deletion goes through POST with a request object, unlike the report deletions further
        /// down, which use GET with query keys.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteFlow", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteFlowResponse DeleteFlow(DeleteFlowRequest deleteFlowRequest);

        /// <summary>
        /// StaticWidgetRequest is shared by this operation, the two failure-rate operations below
        /// and GetBizTalkMessagingPerformance. A change to that type alters the accepted body of
        /// all four.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetMessageVolumeBySchema", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetMessageVolumeBySchemaResponse GetMessageVolumeBySchema(StaticWidgetRequest reqObject);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetFailureRateByPort", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetFailureRateByPortResponse GetFailureRateByPort(StaticWidgetRequest reqObject);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetFailureRateBySchema", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetFailureRateBySchemaResponse GetFailureRateBySchema(StaticWidgetRequest reqObject);

        /// <summary>
        /// Server performance uses its own PerformanceDataRequest rather than the
        /// StaticWidgetRequest shared by the widget calls around it.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetBizTalkServersPerformance", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkServersPerformanceResponse GetBizTalkServersPerformance(PerformanceDataRequest reqObject);

        /// <summary>
        /// The request type here differs from the BizTalkHostsReportRequest taken by the host
        /// report operations below. Both groups still return GetBizTalkHostsPerformanceResponse, so
        /// changing that response type affects all of them.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetBizTalkHostsPerformance", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkHostsPerformanceResponse GetBizTalkHostsPerformance(BizTalkHostsPerformanceRequest reqObject);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetBizTalkMessagingPerformance", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkMessagingPerformanceResponse GetBizTalkMessagingPerformance(StaticWidgetRequest reqObject);

        /// <summary>
        /// The metric list is fetched by environment through a query key. Reading a metric's data
        /// goes through the POST below with a request body.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetPerformanceMetrics?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetPerformanceMetricsResponse GetPerformanceMetrics(string environmentId);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetPerformanceMetricData", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetPerformanceMetricDataResponse GetPerformanceMetricData(PerformanceMetricDataRequest reqObject);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetMoniteredServers", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetMoniteredServersResponse GetMoniteredServers(MoniteredServerRequest reqObject);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetMessageBoxKPI", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetMessageBoxKPIResponse GetMessageBoxKPI(GetMessageBoxKPIRequest reqObject);

        /// <summary>
        /// Reads the configuration for one server in one environment, with both taken from query
        /// keys. Writes go through ManagePerformanceMetricsConfiguration below with a JSON body.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetPerformanceMetricsConfiguration?environmentId={environmentId}&serverName={serverName}", ResponseFormat = WebMessageFormat.Json)]
        GetPerformanceMetricsConfigurationResponse GetPerformanceMetricsConfiguration(string environmentId, string serverName);

        [OperationContract]
        [WebInvoke(UriTemplate = "/ManagePerformanceMetricsConfiguration", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ManagePerformanceMetricsConfigurationResponse ManagePerformanceMetricsConfiguration(ManagePerformanceMetricsConfigurationRequest request);

        /// <summary>
        /// With a Stream parameter and Bare body style, WCF passes the raw request body to the
        /// method as a stream, without parsing it as JSON. A Stream must be the only body
        /// parameter, so fileName and filePath must come from the query string. DataContractFormat
        /// selects the data contract serializer for the operation's non-stream parts.
        /// </summary>
        [OperationContract]
        [DataContractFormat]
        [WebInvoke(Method = "POST", UriTemplate = "/UploadFile?fileName={fileName}&filePath={filePath}",
            BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        FileUploadResponse UploadFile(Stream fileStream, string fileName, string filePath);

        /// <summary>
        /// The DateTime and ThrottlingType values arrive as query text and are converted by WCF's
        /// query string converter. An enum can be given by member name. Text that cannot be
        /// converted fails the request before the method runs.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetThrottlingData?environmentId={environmentId}&serverName={serverName}&hostName={hostName}&startUTCDateTime={startUTCDateTime}&endUTCDateTime={endUTCDateTime}&throttlingType={throttlingType}", ResponseFormat = WebMessageFormat.Json)]
        GetThrottlingDataResponse GetThrottlingData(string environmentId, string serverName, string hostName, DateTime startUTCDateTime, DateTime endUTCDateTime, ThrottlingType throttlingType);

        /// <summary>
        /// The query keys fromDate and toDate fill the template variables from and to, which bind
        /// to the parameters of those names. A URL therefore says fromDate= while the method
        /// receives from. Here hostName comes before serverName, the reverse of GetThrottlingData;
        /// this is harmless because binding is by name.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetThrottlingErrors?environmentId={environmentId}&hostName={hostName}&serverName={serverName}&fromDate={from}&toDate={to}", ResponseFormat = WebMessageFormat.Json)]
        GetThrottlingErrorsResponse GetThrottlingErrors(string environmentId, string hostName, string serverName, DateTime from, DateTime to);

        /// <summary>
        /// This and the six throttling lookups after it take the same two query keys. throttlingId
        /// is a string, so it gets no numeric conversion or range check at the contract layer.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetRateThrottling?environmentId={environmentId}&throttlingId={throttlingId}", ResponseFormat = WebMessageFormat.Json)]
        GetRateThrottlingResponse GetRateThrottling(string environmentId, string throttlingId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetProcessMemoryThrottling?environmentId={environmentId}&throttlingId={throttlingId}", ResponseFormat = WebMessageFormat.Json)]
        GetProcessMemoryThrottlingResponse GetProcessMemoryThrottling(string environmentId, string throttlingId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetSystemMemoryThrottling?environmentId={environmentId}&throttlingId={throttlingId}", ResponseFormat = WebMessageFormat.Json)]
        GetSystemMemoryThrottlingResponse GetSystemMemoryThrottling(string environmentId, string throttlingId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetDatabaseSessionThrottling?environmentId={environmentId}&throttlingId={throttlingId}", ResponseFormat = WebMessageFormat.Json)]
        GetDatabaseSessionThrottlingResponse GetDatabaseSessionThrottling(string environmentId, string throttlingId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetDatabaseSizeThrottling?environmentId={environmentId}&throttlingId={throttlingId}", ResponseFormat = WebMessageFormat.Json)]
        GetDatabaseSizeThrottlingResponse GetDatabaseSizeThrottling(string environmentId, string throttlingId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetThreadCountThrottling?environmentId={environmentId}&throttlingId={throttlingId}", ResponseFormat = WebMessageFormat.Json)]
        GetThreadCountThrottlingResponse GetThreadCountThrottling(string environmentId, string throttlingId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetUnprocessedMessageThrottling?environmentId={environmentId}&throttlingId={throttlingId}", ResponseFormat = WebMessageFormat.Json)]
        GetUnprocessedMessageThrottlingResponse GetUnprocessedMessageThrottling(string environmentId, string throttlingId);

        /// <summary>
        /// Takes the same time range and throttling type as GetThrottlingData but no server or host
        /// keys. DateTime and enum query text is converted the same way.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetThrottlingEnvironmentMatrix?environmentId={environmentId}&startUTCDateTime={startUTCDateTime}&endUTCDateTime={endUTCDateTime}&throttlingType={throttlingType}", ResponseFormat = WebMessageFormat.Json)]
        GetThrottlingEnvironmentMatrixResponse GetThrottlingEnvironmentMatrix(string environmentId, DateTime startUTCDateTime, DateTime endUTCDateTime, ThrottlingType throttlingType);

        /// <summary>
        /// The template has no query part, so the URI is just /GetAnalyticsServices and there is no
        /// input to bind.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetAnalyticsServices", ResponseFormat = WebMessageFormat.Json)]
        GetAnalyticsServicesResponse GetAnalyticsServices();

        /// <summary>
        /// Writes the monitored-server list from a JSON body. The matching read,
        /// GetMoniteredServers above, also uses POST with a body.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/SetMoniteredServers", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SetMoniteredServersResponse SetMoniteredServers(SetMoniteredServersRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/SetAnalyticsSubServiceStatus", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SetAnalyticsSubServiceResponse SetAnalyticsSubServiceStatus(SetAnalyticsSubServiceRequest request);

        /// <summary>
        /// A parameterless GET. The response type name carries HA, unlike the operation name.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetAnalyticsServers", ResponseFormat = WebMessageFormat.Json)]
        GetAnalyticsServersHAResponse GetAnalyticsServers();

        /// <summary>
        /// serviceName is taken from the query string as text and passed on without conversion.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetNTServiceStatus?serviceName={serviceName}", ResponseFormat = WebMessageFormat.Json)]
        GetNTServiceStatusResponse GetNTServiceStatus(string serviceName);

        /// <summary>
        /// The body is an AnalyticsServer entity posted directly, not a request wrapper type like
        /// most POST operations here.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/BringAnalyticsServerActive", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        BringAnalyticsServerActiveResponse BringAnalyticsServerActive(AnalyticsServer analyticsServer);

        [OperationContract]
        [WebInvoke(UriTemplate = "/ManageAnalyticsServices", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ManageAnalyticsServicesResponse ManageAnalyticsServices(ManageAnalyticsServicesRequest requestObject);

        #region Dta Constants
        /// <summary>
        /// This region pairs a GET read of the monitored counters for one environment with a POST
        /// update that takes a request body, plus a parameterless master list.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetMonitoredDtaCounters?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetMonitoredDtaCounterResponse GetMonitoredDtaCounters(string environmentId);

        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateMonitoredDtaCounters", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateMonitoredDtaCountersResponse UpdateMonitoredDtaCounters(UpdateMonitoredDtaCountersRequest requestObject);

        [OperationContract]
        [WebGet(UriTemplate = "/GetDtaMasterList", ResponseFormat = WebMessageFormat.Json)]
        GetDtaMasterListResponse GetDtaMasterList();
        #endregion

        /// <summary>
        /// Like GetFlowList, the query key environmentId binds to the lower-case parameter
        /// environmentid because name matching ignores case.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetTrackingDatabaseSize?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetTrackingDatabaseSizeResponse GetTrackingDatabaseSize(string environmentid);

        #region Reports Methods
        /// <summary>
        /// Report dashboards are addressed by environmentId, and on the lookups below also by
        /// dashboardName, both sent as query keys.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetRPDashboards?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetRPDashboardsResponse GetRPDashboards(string environmentId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetRPDashboardData?environmentId={environmentId}&dashboardName={dashboardName}", ResponseFormat = WebMessageFormat.Json)]
        GetRPDashboardDataResponse GetRPDashboardData(string environmentId, string dashboardName);

        [OperationContract]
        [WebInvoke(UriTemplate = "/CreateRPDashboard", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        CreateRPDashboardResponse CreateRPDashboard(RPDashboardRequest rpDashboardRequest);

        /// <summary>
        /// UpdateRPDashboard and UpdateRPDashboardSchedule accept the same request type and return
        /// the same response type. Only the URI decides which one the service runs.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateRPDashboard", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateRPDashboardResponse UpdateRPDashboard(RPDashboardRequest rpDashboardRequest);

        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateRPDashboardSchedule", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateRPDashboardResponse UpdateRPDashboardSchedule(RPDashboardRequest rpDashboardRequest);

        /// <summary>
        /// Deletion is bound to GET, so both identifying values travel in the query string and no
        /// body is read.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/DeleteRPDashboard?environmentId={environmentId}&dashboardName={dashboardName}", ResponseFormat = WebMessageFormat.Json)]
        DeleteRPDashboardResponse DeleteRPDashboard(string environmentId, string dashboardName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetRPSchedules?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetRPSchedulesResponse GetRPSchedules(string environmentId);

        /// <summary>
        /// Creating and updating a schedule both post an RPScheduleRequest, while deleting one uses
        /// a GET with the schedule id as a query key.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/CreateRPSchedule", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        CreateRPScheduleResponse CreateRPSchedule(RPScheduleRequest rpScheduleRequest);

        /// <summary>
        /// rpScheduleId is a string in the query, so any text reaches the method unconverted.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/DeleteRPSchedule?environmentId={environmentId}&rpScheduleId={rpScheduleId}", ResponseFormat = WebMessageFormat.Json)]
        DeleteRPScheduleResponse DeleteRPSchedule(string environmentId, string rpScheduleId);

        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateRPSchedule", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateRPScheduleResponse UpdateRPSchedule(RPScheduleRequest rpScheduleRequest);

        [OperationContract]
        [WebGet(UriTemplate = "/GetReportHistory?environmentId={environmentId}&dashboardName={dashboardName}", ResponseFormat = WebMessageFormat.Json)]
        GetReportHistoryResponse GetReportHistory(string environmentId, string dashboardName);

        /// <summary>
        /// maxMatches is converted from query text to int before the call. Text such as
        /// maxMatches=ten fails conversion, and the method is not invoked.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetReportNotificationHistory?environmentId={environmentId}&maxMatches={maxMatches}", ResponseFormat = WebMessageFormat.Json)]
        GetReportNotificationHistoryResponse GetReportNotificationHistory(string environmentId, int maxMatches);

        #endregion

        /// <summary>
        /// This and the next three operations all take BizTalkHostsReportRequest and return
        /// GetBizTalkHostsPerformanceResponse, so one response shape carries the CPU, memory, SQL
        /// server and IIS server figures.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetBizTalkHostsReportByCPU", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkHostsPerformanceResponse GetBizTalkHostsReportByCPU(BizTalkHostsReportRequest reqObject);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetBizTalkHostsReportByMemory", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkHostsPerformanceResponse GetBizTalkHostsReportByMemory(BizTalkHostsReportRequest reqObject);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetSQLServersPerformance", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkHostsPerformanceResponse GetSQLServersPerformance(BizTalkHostsReportRequest reqObject);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetIISServersPerformance", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkHostsPerformanceResponse GetIISServersPerformance(BizTalkHostsReportRequest reqObject);

        /// <summary>
        /// Message and tracking database disk usage share both request and response types and
        /// differ only by URI.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetMessageDatabaseDiskUsages", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkDataBaseDiskUsageResponse GetMessageDatabaseDiskUsages(BizTalkHostsReportRequest reqObject);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetTrackingDatabaseDiskUsages", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkDataBaseDiskUsageResponse GetTrackingDatabaseDiskUsages(BizTalkHostsReportRequest reqObject);

        /// <summary>
        /// Top-table reports for the message and tracking databases share one response type, as the
        /// disk usage pair above does.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetMessageDatabaseTopTables", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkDataBaseTopTablesResponse GetMessageDatabaseTopTables(BizTalkHostsReportRequest reqObject);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetTrackingDatabaseTopTables", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkDataBaseTopTablesResponse GetTrackingDatabaseTopTables(BizTalkHostsReportRequest reqObject);

        /// <summary>
        /// The event log count uses the same report request type as the host and database reports
        /// above.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetEventLogsDataCount", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetEventLogsCountResponse GetEventLogsDataCount(BizTalkHostsReportRequest reqObject);

        /// <summary>
        /// The response type is ExecuteCustomSQLQueryResponse, which does not follow the
        /// operation's name, so a search by the operation name alone will not find its result type.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetSecureSQLQueryResult", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ExecuteCustomSQLQueryResponse GetSecureSQLQueryResult(GetSQLQueryResultRequest reqObject);

        #region Dynatrace

        /// <summary>
        /// A parameterless GET that returns the configuration in the same response type that the
        /// update below returns.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetDynatraceConfiguration", ResponseFormat = WebMessageFormat.Json)]
        DynatraceConfigurationResponse GetDynatraceConfiguration();

        /// <summary>
        /// The update posts a DynatraceConfigurationRequest body and gets back the same response
        /// type as the read, so callers handle one shape for both.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateDynatraceConfiguration", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DynatraceConfigurationResponse UpdateDynatraceConfiguration(DynatraceConfigurationRequest request);

        #endregion
    }
}
