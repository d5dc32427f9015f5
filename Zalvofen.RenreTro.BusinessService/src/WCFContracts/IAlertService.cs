/*
 * Declares the JSON-over-HTTP interface of an alerting service. Each operation is bound to a fixed
 * URL path under the endpoint's base address. Reads use HTTP GET and take their inputs from the
 * query string, often just an environmentId. Updates, verifications and reads that need structured
 * filters use POST with a single body object. The operations fall into settings, maintenance
 * windows, holiday calendars, alert history and alarms, admin channels, downtime counts, and
 * parameterless sample endpoints that return settings or request objects. The interface holds no
 * state; the implementing class and the hosting endpoint supply behaviour and binding.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.WCFContracts
{
    /// <summary>
    /// The contract namespace qualifies the operation and message names in SOAP metadata and
    /// generated proxies. Changing it breaks existing clients that were built against it, even if
    /// every method stays the same.
    /// </summary>
    [ServiceContract(Namespace = "http://www.vendor.example/renretro/services/1.0")]
    public interface IAlertService
    {
        #region Setting Operations

        /// <summary>
        /// With WebInvoke's default Bare body style, the JSON body is deserialized straight into
        /// the single SMTPSetting parameter, with no wrapper object. Adding a second body parameter
        /// would require switching to a Wrapped body style.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/UpdateSMTPSetting", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AlertServiceResponse UpdateSMTPSetting(SMTPSetting smtpSetting);

        /// <summary>
        /// GET carries no request body, so this read takes no arguments. The response is a
        /// dedicated type rather than the shared AlertServiceResponse.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetSMTPSetting", ResponseFormat = WebMessageFormat.Json)]
        GetSMTPSettingResponse GetSMTPSetting();

        /// <summary>
        /// This takes the same SMTPSetting type as UpdateSMTPSetting, so a client can send one JSON
        /// payload first here and then to the update path. Nothing in this contract makes that
        /// order compulsory.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/VerifySMTPSetting", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AlertServiceResponse VerifySMTPSetting(SMTPSetting smtpSetting);

        /// <summary>
        /// Returns the shared AlertServiceResponse type, so the yes-or-no result must come through
        /// whatever fields that common type provides.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/IsSMTPConfigured", ResponseFormat = WebMessageFormat.Json)]
        AlertServiceResponse IsSMTPConfigured();

        /// <summary>
        /// Same shape as IsSMTPConfigured: no inputs and the shared response type. Its path differs
        /// only in the channel name.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/IsSMSConfigured", ResponseFormat = WebMessageFormat.Json)]
        AlertServiceResponse IsSMSConfigured();

        /// <summary>
        /// Unlike the SMTP and gateway updates, which return the shared type, the HPOM update
        /// returns its own response type.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/UpdateHPOMSetting", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateHPOMSettingResponse UpdateHPOMSetting(HPOMSetting hpomSetting);

        /// <summary>
        /// A parameterless GET whose result type is specific to HPOM, matching GetSMTPSetting and
        /// GetGatewaySetting.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetHPOMSetting", ResponseFormat = WebMessageFormat.Json)]
        GetHPOMSettingResponse GetHPOMSetting();

        /// <summary>
        /// The schedule is wrapped in a request object rather than passed as a settings object. The
        /// JSON body must therefore match UpdateSystemAlertScheduleRequest, not the type that
        /// GetSystemAlertSchedule returns.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/UpdateSystemAlertSchedule", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AlertServiceResponse UpdateSystemAlertSchedule(UpdateSystemAlertScheduleRequest updateSystemAlertScheduleRequest);

        /// <summary>
        /// This has no environmentId, unlike the dashboard-filter and maintenance reads, so the
        /// schedule is read with no per-environment key.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetSystemAlertSchedule", ResponseFormat = WebMessageFormat.Json)]
        GetSystemAlertScheduleResponse GetSystemAlertSchedule();

        /// <summary>
        /// A single POST with one request object covers managing the filters. Any per-environment
        /// key must travel inside the body, because the path has no query variables.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/ManageDataMonitoringDashboardFilters", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AlertServiceResponse ManageDataMonitoringDashboardFilters(ManageDataMonitoringDashboardFiltersRequest dashboardFiltersRequest);

        /// <summary>
        /// UriTemplate binds the environmentId query value to the parameter of the same name. A
        /// caller who omits it gets a null string, so the implementation must handle that case.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetDataMonitoringDashboardFilters?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetDataMonitoringDashboardFiltersResponse GetDataMonitoringDashboardFilters(string environmentId);


        /// <summary>
        /// Takes the same HPOMSetting type as UpdateHPOMSetting but returns its own verification
        /// response type instead of the shared one.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/VerifyHPOMSetting", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        VerifyHPOMSettingResponse VerifyHPOMSetting(HPOMSetting hpomSetting);


        /// <summary>
        /// Part of the same probe family as IsSMTPConfigured and IsSMSConfigured: GET, no
        /// arguments, and the shared response type.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/IsHPOMConfigured", ResponseFormat = WebMessageFormat.Json)]
        AlertServiceResponse IsHPOMConfigured();

        /// <summary>
        /// Gateway updates follow the SMTP pattern: a bare settings object goes in and the shared
        /// AlertServiceResponse comes out.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/UpdateGatewaySetting", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AlertServiceResponse UpdateGatewaySetting(GatewaySetting gatewaySetting);

        /// <summary>
        /// Renaming this path, or any other UriTemplate here, changes the URL that clients call.
        /// Renaming the method alone does not.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetGatewaySetting", ResponseFormat = WebMessageFormat.Json)]
        GetGatewaySettingResponse GetGatewaySetting();

        /// <summary>
        /// Takes the same GatewaySetting type as UpdateGatewaySetting, so one JSON shape serves
        /// both verify and update.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/VerifyGatewaySetting", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AlertServiceResponse VerifyGatewaySetting(GatewaySetting gatewaySetting);

        #endregion

        #region Alert Maintenance

        /// <summary>
        /// Query variable names in UriTemplate must match parameter names. If a parameter is
        /// renamed without updating its template, WCF rejects the contract when the service opens.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetAlertMaintenance?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetAlertMaintenanceResponse GetAlertMaintenance(string environmentId);

        /// <summary>
        /// Setting and stopping maintenance each take and return their own request and response
        /// types, unlike RemoveAlertMaintenances, which returns the shared type.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/SetAlertMaintenance", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SetAlertMaintenanceResponse SetAlertMaintenance(SetAlertMaintenanceRequest request);

        /// <summary>
        /// Stopping is a POST carrying a request object, so any environment or window identifiers
        /// travel in the JSON body rather than in the URL.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/StopAlertMaintenance", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        StopAlertMaintenanceResponse StopAlertMaintenance(StopAlertMaintenanceRequest request);

        /// <summary>
        /// The plural name and request object suggest that several entries are removed per call.
        /// The exact semantics are defined by RemoveAlertMaintenanceRequest and the implementation.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/RemoveAlertMaintenances", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AlertServiceResponse RemoveAlertMaintenances(RemoveAlertMaintenanceRequest removeAlertMaintenanceRequest);

        /// <summary>
        /// A read-only status probe keyed only by environmentId. It is GET, so repeated polling
        /// carries no request body.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/CheckAlertMaintenanceIsOn?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        CheckAlertMaintenanceIsOnResponse CheckAlertMaintenanceIsOn(string environmentId);

        #endregion

        #region Alert Business Holiday Calendar

        /// <summary>
        /// This check mirrors CheckAlertMaintenanceIsOn in shape: an environmentId query and a
        /// dedicated response type.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/CheckBusinessHolidayIsOn?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        CheckBusinessHolidayIsOnResponse CheckBusinessHolidayIsOn(string environmentId);

        /// <summary>
        /// Reads the calendar through GET with environmentId in the query string. Changes go
        /// through the POST operations that follow.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetAlertBusinessHolidayCalendar?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetAlertBusinessHolidayCalendarResponse GetAlertBusinessHolidayCalendar(string environmentId);

        /// <summary>
        /// Create and update are folded into one "Manage" POST. Which action applies is determined
        /// by the request object, not by the URL.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/ManageAlertBusinessHolidayCalendar", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ManageAlertBusinessHolidayCalendarResponse ManageAlertBusinessHolidayCalendar(ManageAlertBusinessHolidayCalendarRequest request);

        /// <summary>
        /// Deletion uses POST with a body rather than HTTP DELETE, so clients call it like the
        /// other POST operations.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/DeleteAlertBusinessHolidayCalendar", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteAlertBusinessHolidayCalendarResponse DeleteAlertBusinessHolidayCalendar(DeleteAlertBusinessHolidayCalendarRequest request);


        #endregion

        #region Alert History

        #region Email Formatting

        /// <summary>
        /// The email format is read with no environment key, so one format is exposed through this
        /// contract.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetEmailFormat", ResponseFormat = WebMessageFormat.Json)]
        GetEmailFormatResponse GetEmailFormat();

        /// <summary>
        /// The JSON body deserializes directly into EmailFormat, the same type that
        /// SetEmailFormatRequestSample returns.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/SetEmailFormat", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AlertServiceResponse SetEmailFormat(EmailFormat emailFormat);
        #endregion

        #region AlertsHistoryBySource
        /// <summary>
        /// This history read uses POST because its filter is a request object, and GET requests
        /// carry no body that WCF would bind to a parameter.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/GetAlertHistoryByEmail", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetAlertHistoryByEmailResponse GetAlertHistoryByEmail(GetAlertHistoryByEmailRequest request);

        /// <summary>
        /// Same POST-for-read pattern as GetAlertHistoryByEmail, with its own request and response
        /// types.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/GetAlertHistoryBySMS", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetAlertHistoryBySMSResponse GetAlertHistoryBySMS(GetAlertHistoryBySMSRequest request);

        /// <summary>
        /// Completes the three per-channel history reads. Each one takes its own request type, so
        /// filters can differ between channels.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/GetAlertHistoryByNC", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetAlertHistoryByNCResponse GetAlertHistoryByNC(GetAlertHistoryByNCRequest request);
        #endregion

        #region AlertsHistoryByAlarms
        /// <summary>
        /// Unlike the per-channel history reads, this history read is a GET keyed only by
        /// environmentId, with no filter body.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetSystemAlertHistory?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetSystemAlertHistoryResponse GetSystemAlertHistory(string environmentId);

        /// <summary>
        /// Lists alarms for one environment. Use GetUserAlarm for a single alarm.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetUserAlarms?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetUserAlarmsResponse GetUserAlarms(string environmentId);

        /// <summary>
        /// Two query variables are bound by name, and their order in the query string does not
        /// matter. Both arrive as strings, so any numeric or GUID parsing of alarmId happens in the
        /// implementation.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetUserAlarm?environmentId={environmentId}&alarmId={alarmId}", ResponseFormat = WebMessageFormat.Json)]
        GetUserAlarmResponse GetUserAlarm(string environmentId, string alarmId);

        /// <summary>
        /// Takes the same two-key query as GetUserAlarm, returning the mappings rather than the
        /// alarm itself.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetUserAlarmMappings?environmentId={environmentId}&alarmId={alarmId}", ResponseFormat = WebMessageFormat.Json)]
        GetUserAlarmMappingsResponse GetUserAlarmMappings(string environmentId, string alarmId);

        /// <summary>
        /// Creation returns only the shared AlertServiceResponse. Any new alarm identifier must
        /// therefore come back through that common type, if at all.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/CreateUserAlarm", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AlertServiceResponse CreateUserAlarm(CreateUserAlarmRequest request);

        /// <summary>
        /// Update has its own request type, separate from CreateUserAlarmRequest, and each has a
        /// matching sample endpoint further down.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/UpdateUserAlarm", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AlertServiceResponse UpdateUserAlarm(UpdateUserAlarmRequest request);

        /// <summary>
        /// Cloning is a POST whose source and target details are carried in CloneUserAlarmRequest.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/CloneUserAlarm", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AlertServiceResponse CloneUserAlarm(CloneUserAlarmRequest request);

        /// <summary>
        /// The parameter type name is spelled MangeAlarmOperationRequest, and that spelling must
        /// match the data contract class exactly.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/ManageUserAlarmOperations", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AlertServiceResponse ManageUserAlarmOperations(MangeAlarmOperationRequest request);

        /// <summary>
        /// The request type here is ManageAlertMonitorConfigRestRequest. The sample endpoint
        /// returns ManageAlertMonitorConfigRequest, a different type.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/ManageAlertMonitorConfig", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ManageAlertMonitorConfigResponse ManageAlertMonitorConfig(ManageAlertMonitorConfigRestRequest request);

        /// <summary>
        /// Five query variables map by name onto five string parameters, including
        /// monitorGroupType. Any conversion of that value to an enum or number happens in the
        /// implementation. An omitted variable reaches the method as null.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetAlertMonitorSerializedConfig?environmentId={environmentId}&alarmId={alarmId}&monitorGroupType={monitorGroupType}&monitorGroupName={monitorGroupName}&monitorName={monitorName}", ResponseFormat = WebMessageFormat.Json)]
        GetAlertMonitorConfigResponse GetAlertMonitorSerializedConfig(string environmentId, string alarmId, string monitorGroupType, string monitorGroupName, string monitorName);

        /// <summary>
        /// Keyed by environment and alarm in the query string, returning the newest data rather
        /// than a history.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetLatestMonitoringData?environmentId={environmentId}&alarmId={alarmId}", ResponseFormat = WebMessageFormat.Json)]
        GetLatestMonitoringDataResponse GetLatestMonitoringData(string environmentId, string alarmId);

        /// <summary>
        /// Uses POST because the request is an object, which may name several alarms, and GET
        /// cannot carry a body.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/GetAllErrorsAndWarningsForAlarms", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetAllErrorsAndWarningsForAlarmsResponse GetAllErrorsAndWarningsForAlarms(GetAllErrorsAndWarningsForAlarmsRequest request);

        /// <summary>
        /// Three GET operations return SQL server names for an environment. This one and
        /// GetConfiguredSQLServerNamesInSettings share a response type, while the monitoring
        /// variant has its own.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetConfiguredSQLServerNames?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetConfiguredSQLServerNamesResponse GetConfiguredSQLServerNames(string environmentId);

        /// <summary>
        /// Differs from the other two SQL-server reads only in path and response type; the input is
        /// still just environmentId.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetConfiguredSQLServerNamesForMonitoring?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetSQLServerNamesForMonitoringResponse GetConfiguredSQLServerNamesForMonitoring(string environmentId);

        /// <summary>
        /// Shares GetConfiguredSQLServerNamesResponse with GetConfiguredSQLServerNames. Clients
        /// cannot tell the two results apart by type alone.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetConfiguredSQLServerNamesInSettings?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetConfiguredSQLServerNamesResponse GetConfiguredSQLServerNamesInSettings(string environmentId);

        /// <summary>
        /// The list is written back as one request object, so the body replaces whatever subset of
        /// fields UpdateConfiguredSQLServerNamesRequest carries.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/UpdateConfiguredSQLServerNames", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateConfiguredSQLServerNamesResponse UpdateConfiguredSQLServerNames(UpdateConfiguredSQLServerNamesRequest request);

        /// <summary>
        /// Validation goes through POST because the query to test arrives in a
        /// DatabaseQueryMonitoringRequest body.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/ValidateDatabaseQuery", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AlertServiceResponse ValidateDatabaseQuery(DatabaseQueryMonitoringRequest request);

        /// <summary>
        /// Removal is expressed as a POST with a request object, returning the shared response
        /// type.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/RemoveOrphanedApplication", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AlertServiceResponse RemoveOrphanedApplication(RemoveOrphanedApplicationRequest request);

        /// <summary>
        /// This read is a POST because its criteria arrive as a request object rather than as query
        /// variables.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/GetConfiguredAlarmsForMonitor", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetConfiguredAlarmsForMonitorResponse GetConfiguredAlarmsForMonitor(GetConfiguredAlarmsForMonitorRequest request);

        /// <summary>
        /// The name is spelled "Monitered" in both the path and the method. Clients must call it
        /// with that exact spelling.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetMoniteredEventLogServers?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetMoniteredServersResponse GetMoniteredEventLogServers(string environmentId);

        /// <summary>
        /// Both artifact reads take only environmentId and return their own response types.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetApplicationUnMappedArtifacts?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetApplicationUnMappedArtifactsResponse GetApplicationUnMappedArtifacts(string environmentId);

        /// <summary>
        /// Like GetApplicationUnMappedArtifacts, this is a GET keyed by environment with no filter
        /// body.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetArtifactsIgnoreMonitoring?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetArtifactsIgnoreMonitoringResponse GetArtifactsIgnoreMonitoring(string environmentId);

        /// <summary>
        /// This uses the same environmentId-and-alarmId query pair as GetUserAlarmMappings, but
        /// returns the artifact mappings.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetUserAlarmArtifactsMappings?environmentId={environmentId}&alarmId={alarmId}", ResponseFormat = WebMessageFormat.Json)]
        GetUserAlarmArtifactsMappingsResponse GetUserAlarmArtifactsMappings(string environmentId, string alarmId);

        /// <summary>
        /// One of the few POST operations here that returns a dedicated response type rather than
        /// AlertServiceResponse.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/CreateQuickAlarmConfiguration", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        CreateQuickAlarmConfigurationResponse CreateQuickAlarmConfiguration(CreateQuickAlarmConfigurationRequest request);

        /// <summary>
        /// A single status read per environment, polled through GET with no body.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetGlobalAlarmStatus?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetGlobalAlarmStatusResponse GetGlobalAlarmStatus(string environmentId);

        /// <summary>
        /// No Method is set, so WebInvoke's default of POST applies. No RequestFormat is set
        /// either, so this attribute does not fix the request body to JSON as its neighbours do.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/ManageBizTalkGroupDashboardConfiguration", ResponseFormat = WebMessageFormat.Json)]
        ManageBizTalkGroupDashboardConfigResponse ManageBizTalkGroupDashboardConfiguration(ManageBizTalkGroupDashboardConfigRequest bizTalkGroupDashboardSettingsRequest);

        /// <summary>
        /// The read side of the BizTalk group dashboard configuration, keyed by environmentId in
        /// the query string.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetBizTalkGroupDashboardConfiguration?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkGroupDashboardConfigurationResponse GetBizTalkGroupDashboardConfiguration(string environmentId);

        /// <summary>
        /// Channels are listed with no environment key, like the SMTP and gateway settings reads.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetNotificationChannels", ResponseFormat = WebMessageFormat.Json)]
        GetNotificationChannelsResponse GetNotificationChannels();

        /// <summary>
        /// Validation returns a dedicated response type, unlike VerifySMTPSetting and
        /// VerifyGatewaySetting, which return the shared type.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/ValidateNotificationChannel", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ValidateNotificationChannelResponse ValidateNotificationChannel(ValidateNotificationChannelRequest request);

        /// <summary>
        /// A single "Manage" POST covers channel changes. The action is determined by
        /// ManageNotificationChannelRequest.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/ManageNotificationChannel", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AlertServiceResponse ManageNotificationChannel(ManageNotificationChannelRequest request);

        /// <summary>
        /// Returns a count through its own response type, keyed by environmentId.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetWebEndPointCount?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetWebEndPointCountResponse GetWebEndPointCount(string environmentId);

        #endregion

        #endregion

        #region Admin Management

        /// <summary>
        /// Admin channels are posted as an AdminNotificationChannels object directly, not wrapped
        /// in a request type.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/ManageAdminNotificationChannels", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AlertServiceResponse ManageAdminNotificationChannels(AdminNotificationChannels adminNotificationChannels);

        /// <summary>
        /// Reads the admin channels with no arguments, matching ManageAdminNotificationChannels,
        /// which takes no environment key.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetAdminNotificationChannels", ResponseFormat = WebMessageFormat.Json)]
        GetAdminNotificationChannelsResponse GetAdminNotificationChannels();

        #endregion

        #region Downtime Alert

        /// <summary>
        /// A count read uses POST because its criteria arrive in a DownAlertsCountRequest body.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = @"/GetDownAlertTriggeredCount", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DownAlertsCountResponse GetDownAlertTriggeredCount(DownAlertsCountRequest downAlertsCountRequest);
        #endregion

        #region Samples

        /// <summary>
        /// Each sample is a parameterless GET that returns an object serialized as JSON. This one
        /// returns SMTPSetting, the type UpdateSMTPSetting accepts.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/UpdateSMTPSettingRequestSample", ResponseFormat = WebMessageFormat.Json)]
        SMTPSetting UpdateSMTPSettingRequestSample();

        /// <summary>
        /// Returns the same SMTPSetting type as the update sample, because VerifySMTPSetting takes
        /// that type too.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/VerifySMTPSettingRequestSample", ResponseFormat = WebMessageFormat.Json)]
        SMTPSetting VerifySMTPSettingRequestSample();

        /// <summary>
        /// Returns HPOMSetting, the body type of both UpdateHPOMSetting and VerifyHPOMSetting.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/UpdateHPOMSettingRequestSample", ResponseFormat = WebMessageFormat.Json)]
        HPOMSetting UpdateHPOMSettingRequestSample();

        /// <summary>
        /// Same return type as UpdateHPOMSettingRequestSample, under a separate path.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/VerifyHPOMSettingRequestSample", ResponseFormat = WebMessageFormat.Json)]
        HPOMSetting VerifyHPOMSettingRequestSample();

        /// <summary>
        /// Returns GatewaySetting, the body type of UpdateGatewaySetting.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/UpdateGatewaySettingRequestSample", ResponseFormat = WebMessageFormat.Json)]
        GatewaySetting UpdateGatewaySettingRequestSample();

        /// <summary>
        /// GatewaySetting is also what VerifyGatewaySetting accepts.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/VerifyGatewaySettingRequestSample", ResponseFormat = WebMessageFormat.Json)]
        GatewaySetting VerifyGatewaySettingRequestSample();

        /// <summary>
        /// This sample returns BizTalkEnvironmentSetting.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/RemoveAlertMaintenanceRequestSample", ResponseFormat = WebMessageFormat.Json)]
        BizTalkEnvironmentSetting RemoveAlertMaintenanceRequestSample();

        /// <summary>
        /// Returns EmailFormat, the body type of SetEmailFormat.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/SetEmailFormatRequestSample", ResponseFormat = WebMessageFormat.Json)]
        EmailFormat SetEmailFormatRequestSample();

        /// <summary>
        /// Returns CreateUserAlarmRequest, the body type of CreateUserAlarm.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/CreateUserAlarmRequestSample", ResponseFormat = WebMessageFormat.Json)]
        CreateUserAlarmRequest CreateUserAlarmRequestSample();

        /// <summary>
        /// Returns UpdateUserAlarmRequest, the body type of UpdateUserAlarm.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/UpdateUserAlarmRequestSample", ResponseFormat = WebMessageFormat.Json)]
        UpdateUserAlarmRequest UpdateUserAlarmRequestSample();

        /// <summary>
        /// These four application-mapping samples return request types that no operation in this
        /// contract takes as a parameter.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/CreateApplicationsAlarmMappingRequestSample", ResponseFormat = WebMessageFormat.Json)]
        CreateApplicationsAlarmMappingRequest CreateApplicationsAlarmMappingRequestSample();

        /// <summary>
        /// Returns GetApplicationsAlarmMappingRequest as JSON.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetApplicationsAlarmMappingRequestSample", ResponseFormat = WebMessageFormat.Json)]
        GetApplicationsAlarmMappingRequest GetApplicationsAlarmMappingRequestSample();

        /// <summary>
        /// The path says "Mapping" while the return type says "Mappings"; both names must be kept
        /// as written.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/DeleteUserAlarmApplicationNamesMappingRequestSample", ResponseFormat = WebMessageFormat.Json)]
        DeleteUserAlarmApplicationNamesMappingsRequest DeleteUserAlarmApplicationNamesMappingRequestSample();

        /// <summary>
        /// Returns RemoveAllApplicationsAlarmMappingRequest as JSON.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/RemoveAllApplicationsAlarmMappingRequestSample", ResponseFormat = WebMessageFormat.Json)]
        RemoveAllApplicationsAlarmMappingRequest RemoveAllApplicationsAlarmMappingRequestSample();

        /// <summary>
        /// Returns UpdateMBVThresholdRequest; the two threshold samples share the same shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/UpdateMBVThresholdRequestSample", ResponseFormat = WebMessageFormat.Json)]
        UpdateMBVThresholdRequest UpdateMBVThresholdRequestSample();

        /// <summary>
        /// Returns DeleteMBVThresholdRequest as JSON.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/DeleteMBVThresholdRequestSample", ResponseFormat = WebMessageFormat.Json)]
        DeleteMBVThresholdRequest DeleteMBVThresholdRequestSample();

        /// <summary>
        /// Returns ManageAlertMonitorConfigRequest, not the ManageAlertMonitorConfigRestRequest
        /// that ManageAlertMonitorConfig takes.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/ManageAlertMonitorConfigRequestSample", ResponseFormat = WebMessageFormat.Json)]
        ManageAlertMonitorConfigRequest ManageAlertMonitorConfigRequestSample();

        /// <summary>
        /// GetAlertMonitorSerializedConfig takes query strings, while this sample returns a
        /// GetAlertMonitorConfigRequest object.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetAlertMonitorSerializedConfigRequestSample", ResponseFormat = WebMessageFormat.Json)]
        GetAlertMonitorConfigRequest GetAlertMonitorSerializedConfigRequestSample();

        /// <summary>
        /// Returns a GetLatestMonitoringDataRequest object, whereas the real read takes
        /// environmentId and alarmId as query variables.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetLatestMonitoringDataRequestSample", ResponseFormat = WebMessageFormat.Json)]
        GetLatestMonitoringDataRequest GetLatestMonitoringDataRequestSample();

        /// <summary>
        /// Returns GetAllErrorsAndWarningsForAlarmsRequest, the body type of
        /// GetAllErrorsAndWarningsForAlarms.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/GetAllErrorsAndWarningsForAlarmsRequestSample", ResponseFormat = WebMessageFormat.Json)]
        GetAllErrorsAndWarningsForAlarmsRequest GetAllErrorsAndWarningsForAlarmsRequestSample();

        /// <summary>
        /// Returns UpdateConfiguredSQLServerNamesRequest, the body type of
        /// UpdateConfiguredSQLServerNames.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/UpdateConfiguredSQLServerNamesRequestSample", ResponseFormat = WebMessageFormat.Json)]
        UpdateConfiguredSQLServerNamesRequest UpdateConfiguredSQLServerNamesRequestSample();

        /// <summary>
        /// Returns RemoveOrphanedApplicationRequest, the body type of RemoveOrphanedApplication.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = @"/RemoveOrphanedApplicationRequestSample", ResponseFormat = WebMessageFormat.Json)]
        RemoveOrphanedApplicationRequest RemoveOrphanedApplicationRequestSample();
        #endregion
    }
}
