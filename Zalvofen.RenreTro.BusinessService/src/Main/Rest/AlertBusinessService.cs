/*
 * A REST-facing static facade over the alerting core in
 * Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService: every public method forwards its
 * arguments to the core method of the same name and returns that method's response unchanged.
 * Before forwarding, many calls run the environment through
 * RestHelper.EnrichBizTalkEnvironmentSetting, either building a setting from a bare environment id
 * or enriching a setting the caller supplied. Other calls pass the raw id or request straight on.
 * The class holds no state of its own, so calls can come in any order. Validation, persistence and
 * error reporting all happen in the core or in RestHelper.
 */
using System.ComponentModel;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using PluginDataFormat = SELVETRO.Plugin.Common.PluginDataFormat;

namespace Zalvofen.RenreTro.BusinessService.Main.Rest
{
    /// <summary>
    /// The attribute registers RenreTroLicenseProvider as the System.ComponentModel license
    /// provider for this type, which LicenseManager consults when a license check is made against
    /// it.
    /// </summary>
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class AlertBusinessService
    {
        #region SMTP Setting

        /// <summary>
        /// Every core call in this class is written with a namespace-qualified name. This class has
        /// the same simple name, AlertBusinessService, as the core class, so an unqualified call
        /// would bind to this class's own static method and recurse until the stack overflows.
        /// </summary>
        public static AlertServiceResponse UpdateSMTPSetting(SMTPSetting smtpSetting)
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.UpdateSMTPSetting(smtpSetting);
        }

        public static GetSMTPSettingResponse GetSMTPSetting()
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.GetSMTPSetting();
        }

        public static AlertServiceResponse VerifySMTPSetting(SMTPSetting smtpSetting)
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.VerifySMTPSetting(smtpSetting);
        }

        public static AlertServiceResponse IsSMTPConfigured()
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.IsSMTPConfigured();
        }

        /// <summary>
        /// Sits in the SMTP region but asks the core about SMS configuration. No setting is passed,
        /// so the core decides on its own stored configuration.
        /// </summary>
        public static AlertServiceResponse IsSMSConfigured()
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.IsSMSConfigured();
        }
        #endregion

        #region Gateway Setting
        /// <summary>
        /// Gateway settings follow the same update, get and verify trio as SMTP, with no enrichment
        /// because none of these calls takes an environment.
        /// </summary>
        public static AlertServiceResponse UpdateGatewaySetting(GatewaySetting gatewaySetting)
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.UpdateGatewaySetting(gatewaySetting);
        }

        public static GetGatewaySettingResponse GetGatewaySetting()
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.GetGatewaySetting();
        }

        public static AlertServiceResponse VerifyGatewaySetting(GatewaySetting gatewaySetting)
        {

            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.VerifyGatewaySetting(gatewaySetting);
        }
        #endregion

        #region Alert Maintenance
        /// <summary>
        /// The bare environment id is turned into an enriched environment setting by RestHelper
        /// first, so the core receives a setting object rather than a string.
        /// </summary>
        public static GetAlertMaintenanceResponse GetAlertMaintenance(string environmentId)
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.GetAlertMaintenance(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId));
        }

        /// <summary>
        /// The caller's request object is changed in place: its context.environmentSettings is
        /// replaced by the enriched setting before the same request is forwarded. A null request or
        /// null context throws NullReferenceException here, before the core is reached.
        /// </summary>
        public static SetAlertMaintenanceResponse SetAlertMaintenance(SetAlertMaintenanceRequest request)
        {
            request.context.environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.SetAlertMaintenance(request);
        }

        /// <summary>
        /// Same in-place enrichment of request.context as SetAlertMaintenance, so a caller that
        /// reuses the request object afterwards sees the enriched settings.
        /// </summary>
        public static StopAlertMaintenanceResponse StopAlertMaintenance(StopAlertMaintenanceRequest request)
        {
            request.context.environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.StopAlertMaintenance(request);
        }

        /// <summary>
        /// Forwarded as-is, with no environment enrichment, unlike the set and stop maintenance
        /// calls above.
        /// </summary>
        public static AlertServiceResponse RemoveAlertMaintenances(RemoveAlertMaintenanceRequest removeAlertMaintenanceRequest)
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.RemoveAlertMaintenances(removeAlertMaintenanceRequest);
        }

        /// <summary>
        /// The raw environment id goes to the core unchanged. Any lookup of that environment
        /// happens there, not through RestHelper.
        /// </summary>
        public static CheckAlertMaintenanceIsOnResponse CheckAlertMaintenanceIsOn(string environmentId)
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.CheckAlertMaintenanceIsOn(environmentId);
        }
        /// <summary>
        /// Like CheckAlertMaintenanceIsOn, this passes the raw id with no enrichment.
        /// </summary>
        public static CheckBusinessHolidayIsOnResponse CheckBusinessHolidayIsOn(string environmentId)
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.CheckBusinessHolidayIsOn(environmentId);
        }

        /// <summary>
        /// Email format is global here: neither the get nor the set call takes an environment.
        /// </summary>
        public static GetEmailFormatResponse GetEmailFormat()
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.GetEmailFormat();
        }

        public static AlertServiceResponse SetEmailFormat(EmailFormat emailFormat)
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.SetEmailFormat(emailFormat);
        }
        #endregion

        #region Admin Notification Settings

        /// <summary>
        /// Admin notification channels are managed without an environment argument, so they apply
        /// across environments as far as this layer is concerned.
        /// </summary>
        public static AlertServiceResponse ManageAdminNotificationChannels(AdminNotificationChannels adminNotificationChannels)
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.ManageAdminNotificationChannels(adminNotificationChannels);
        }
        public static GetAdminNotificationChannelsResponse GetAdminNotificationChannels()
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.GetAdminNotificationChannels();
        }

        #endregion

        #region DataMonitoring Settings
        /// <summary>
        /// The request goes through untouched. Any environment information it carries is not
        /// enriched at this layer.
        /// </summary>
        public static AlertServiceResponse ManageDataMonitoringDashboardFilters(ManageDataMonitoringDashboardFiltersRequest request)
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.ManageDataMonitoringDashboardFilters(request);
        }
        /// <summary>
        /// Takes the raw environment id with no RestHelper call.
        /// </summary>
        public static GetDataMonitoringDashboardFiltersResponse GetDataMonitoringDashboardFilters(string environmentId)
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.GetDataMonitoringDashboardFilters(environmentId);
        }
        #endregion

        #region UserAlarm
        /// <summary>
        /// Reassigning the environment parameter only changes this method's local reference. The
        /// caller's variable still points at what it passed, though RestHelper may or may not
        /// modify that object itself.
        /// </summary>
        public static AlertServiceResponse CreateUserAlarm(BizTalkEnvironmentSetting environment, UserAlarm alarm)
        {
            environment = RestHelper.EnrichBizTalkEnvironmentSetting(environment);
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.CreateUserAlarm(environment, alarm);
        }
        /// <summary>
        /// The comment string is forwarded with the alarm, together with the enriched environment.
        /// </summary>
        public static AlertServiceResponse UpdateUserAlarm(BizTalkEnvironmentSetting environment, UserAlarm alarm, string comment)
        {
            environment = RestHelper.EnrichBizTalkEnvironmentSetting(environment);
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.UpdateUserAlarm(environment, alarm, comment);
        }
        /// <summary>
        /// The environment is enriched, but only databaseQuery is forwarded to the core.
        /// </summary>
        public static AlertServiceResponse ValidateDatabaseQuery(BizTalkEnvironmentSetting environment, DatabaseQuery databaseQuery)
        {
            environment = RestHelper.EnrichBizTalkEnvironmentSetting(environment);
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.ValidateDatabaseQuery(databaseQuery);
        }

        /// <summary>
        /// Cloning works from the enriched environment plus the clone request, which the core
        /// interprets.
        /// </summary>
        public static AlertServiceResponse CloneUserAlarm(BizTalkEnvironmentSetting environment, CloneUserAlarmRequest cloneUserAlarmRequest)
        {
            environment = RestHelper.EnrichBizTalkEnvironmentSetting(environment);
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.CloneUserAlarm(environment, cloneUserAlarmRequest);
        }

        /// <summary>
        /// Alarms are deleted by id, and the comment travels with the delete.
        /// </summary>
        public static AlertServiceResponse DeleteUserAlarm(BizTalkEnvironmentSetting environment, string alarmId, string comment)
        {
            environment = RestHelper.EnrichBizTalkEnvironmentSetting(environment);
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.DeleteUserAlarm(environment, alarmId, comment);
        }
        
        /// <summary>
        /// The enriched setting is built straight from the id, inline in the call.
        /// </summary>
        public static GetUserAlarmsResponse GetUserAlarms(string environmentId)
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.GetUserAlarms(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId));
        }

        /// <summary>
        /// The alarm is looked up by name within the environment built from the id. Whatever the
        /// name does not match is decided by the core, not here.
        /// </summary>
        public static GetUserAlarmResponse GetUserAlarm(string environmentId, string alarmName)
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.GetUserAlarm(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), alarmName);
        }
      
        /// <summary>
        /// One entry point for batch alarm operations: the operation type, the list of alarm names
        /// and the nullable disabled flag are all handed on as received. A null isAlarmDisabled is
        /// passed through as null, with no default chosen at this layer.
        /// </summary>
        public static AlertServiceResponse ManageUserAlarmOperations(BizTalkEnvironmentSetting environment,AlarmOperationType alarmOperation, StringList alarmList, bool? isAlarmDisabled, string comment)
        {
            environment = RestHelper.EnrichBizTalkEnvironmentSetting(environment);
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.ManageUserAlarmOperations(environment, alarmOperation, alarmList, isAlarmDisabled, comment);
        }

        /// <summary>
        /// The shorter BusinessService.Main qualifier resolves, from inside this namespace, to
        /// Zalvofen.RenreTro.BusinessService.Main, so it reaches the same core class as the fully
        /// written calls.
        /// </summary>
        public static GetUserAlarmMappingsResponse GetUserAlarmMappings(string environmentId, string alarmId)
        {
            return BusinessService.Main.AlertBusinessService.GetUserAlarmMappings(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), alarmId);
        }

        #endregion

        #region Alert History

        /// <summary>
        /// The filter and maxMatches go to the core without any check on range or null. For
        /// example, a maxMatches of 0 or a negative value reaches the core as given.
        /// </summary>
        public static GetAlertHistoryByEmailResponse GetAlertHistoryByEmail(BizTalkEnvironmentSetting setting, CompositeFilter filter, int maxMatches)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.GetAlertHistoryByEmail(setting, filter, maxMatches);
        }

        /// <summary>
        /// Same shape as the email history query, but it reads the SMS channel's history.
        /// </summary>
        public static GetAlertHistoryBySMSResponse GetAlertHistoryBySMS(BizTalkEnvironmentSetting setting, CompositeFilter filter, int maxMatches)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.GetAlertHistoryBySMS(setting, filter, maxMatches);
        }

        /// <summary>
        /// System alert history takes only an environment id, which is enriched inline.
        /// </summary>
        public static GetSystemAlertHistoryResponse GetSystemAlertHistory(string environmentId)
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.GetSystemAlertHistory(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId));
        }


        /// <summary>
        /// Same shape as the email and SMS history queries, for the channel the core names NC.
        /// </summary>
        public static GetAlertHistoryByNCResponse GetAlertHistoryByNC(BizTalkEnvironmentSetting setting, CompositeFilter filter, int maxMatches)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.GetAlertHistoryByNC(setting, filter, maxMatches);
        }
        #endregion

        #region Alert MonitorConfig

        /// <summary>
        /// Passes the raw environment id and the monitor name with no enrichment, unlike the other
        /// monitor-config calls in this region.
        /// </summary>
        public static GetConfiguredAlarmsForMonitorResponse GetConfiguredAlarmsForMonitor(string environmentId, string monitorName)
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.GetConfiguredAlarmsForMonitor(environmentId, monitorName);
        }

        /// <summary>
        /// The REST request is enriched in place and then unpacked into the core's positional
        /// arguments. The data format is fixed to Json, so serializedJsonMonitorConfig must hold
        /// JSON, whatever format the core's other callers may use.
        /// </summary>
        public static ManageAlertMonitorConfigResponse ManageAlertMonitorConfig(ManageAlertMonitorConfigRestRequest request)
        {
            request.context.environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            return BusinessService.Main.AlertBusinessService.ManageAlertMonitorConfig(request.context.environmentSettings, request.alarmId, request.operation, request.serializedJsonMonitorConfig, request.monitorGroupType, request.monitorGroupName, request.monitorName,PluginDataFormat.Json, request.comment);
        }

        /// <summary>
        /// The serialized config is requested in Json, matching the format ManageAlertMonitorConfig
        /// writes from this facade.
        /// </summary>
        public static GetAlertMonitorConfigResponse GetAlertMonitorSerializedConfig(string environmentId, string alarmId, string monitorGroupType, string monitorGroupName, string monitorName)
        {
            return BusinessService.Main.AlertBusinessService.GetAlertMonitorSerializedConfig(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), alarmId, monitorGroupType, monitorGroupName, monitorName, PluginDataFormat.Json);
        }
        #endregion

        #region Invoke Alert Monitor
        /// <summary>
        /// Returns the latest monitoring data for one alarm in the environment built from the id.
        /// </summary>
        public static GetLatestMonitoringDataResponse GetLatestMonitoringData(string environmentId, string alarmId)
        {
            return BusinessService.Main.AlertBusinessService.GetLatestMonitoringData(RestHelper.EnrichBizTalkEnvironmentSetting(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)), alarmId);
        }
        #endregion

        #region Aggregated Error and Warning
        /// <summary>
        /// alarmNames is a StringList forwarded as given. How an empty or null list is treated is
        /// up to the core.
        /// </summary>
        public static GetAllErrorsAndWarningsForAlarmsResponse GetAllErrorsAndWarningsForAlarms(BizTalkEnvironmentSetting setting, StringList alarmNames)
        {
            return BusinessService.Main.AlertBusinessService.GetAllErrorsAndWarningsForAlarms(RestHelper.EnrichBizTalkEnvironmentSetting(setting), alarmNames);
        }
        #endregion

        #region Web Endpoints
        /// <summary>
        /// Web endpoint counting takes only the environment, built from the id through RestHelper.
        /// </summary>
        public static GetWebEndPointCountResponse GetWebEndPointCount(string environmentId)
        {
            return BusinessService.Main.AlertBusinessService.GetWebEndPointCount(RestHelper.EnrichBizTalkEnvironmentSetting(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)));
        }
        #endregion

        #region Unmapped Artifacts
        /// <summary>
        /// Both this and the next two methods resolve the environment from the id through
        /// RestHelper before asking the core about artifact mappings.
        /// </summary>
        public static GetApplicationUnMappedArtifactsResponse GetApplicationUnMappedArtifacts(string environmentId)
        {
            return BusinessService.Main.AlertBusinessService.GetApplicationUnMappedArtifacts(RestHelper.EnrichBizTalkEnvironmentSetting(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)));
        }
        public static GetArtifactsIgnoreMonitoringResponse GetArtifactsIgnoreMonitoring(string environmentId)
        {
            return BusinessService.Main.AlertBusinessService.GetArtifactsIgnoreMonitoring(RestHelper.EnrichBizTalkEnvironmentSetting(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)));
        }
        /// <summary>
        /// Artifact mappings are scoped by alarm id within the resolved environment.
        /// </summary>
        public static GetUserAlarmArtifactsMappingsResponse GetUserAlarmArtifactsMappings(string environmentId, string alarmId)
        {
            return BusinessService.Main.AlertBusinessService.GetUserAlarmArtifactsMappings(RestHelper.EnrichBizTalkEnvironmentSetting(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)), alarmId);
        }
        #endregion

        #region HPOM Setting
        /// <summary>
        /// HPOM settings are global: update, get and verify take no environment.
        /// </summary>
        public static UpdateHPOMSettingResponse UpdateHPOMSetting(HPOMSetting hpomSetting)
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.UpdateHPOMSetting(hpomSetting);
        }

        public static GetHPOMSettingResponse GetHPOMSetting()
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.GetHPOMSetting();
        }
        public static VerifyHPOMSettingResponse VerifyHPOMSetting(HPOMSetting hpomSetting)
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.VerifyHPOMSetting(hpomSetting);
        }
        #endregion

        #region System Monitor
        /// <summary>
        /// The HPOM configuration check sits under System Monitor but forwards just like the other
        /// configuration checks.
        /// </summary>
        public static AlertServiceResponse IsHPOMConfigured()
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.IsHPOMConfigured();
        }
        /// <summary>
        /// System alert schedules carry no environment at this layer, and the request is passed on
        /// untouched.
        /// </summary>
        public static AlertServiceResponse UpdateSystemAlertSchedule(UpdateSystemAlertScheduleRequest updateSystemAlertScheduleRequest)
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.UpdateSystemAlertSchedule(updateSystemAlertScheduleRequest);
        }

        public static GetSystemAlertScheduleResponse GetSystemAlertSchedule()
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.GetSystemAlertSchedule();
        }

        #endregion

        #region SQL Monitoring

        /// <summary>
        /// This method and the three after it all route the environment through RestHelper.
        /// UpdateConfiguredSQLServerNames also forwards the server list and the isPingEnabled flag
        /// as received.
        /// </summary>
        public static GetConfiguredSQLServerNamesResponse GetConfiguredSQLServerNames(string environmentId)
        {
            return BusinessService.Main.AlertBusinessService.GetConfiguredSQLServerNames(RestHelper.EnrichBizTalkEnvironmentSetting(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)));
        }

        public static GetSQLServerNamesForMonitoringResponse GetConfiguredSQLServerNamesForMonitoring(string environmentId)
        {
            return BusinessService.Main.AlertBusinessService.GetConfiguredSQLServerNamesForMonitoring(RestHelper.EnrichBizTalkEnvironmentSetting(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)));
        }

        public static GetConfiguredSQLServerNamesResponse GetConfiguredSQLServerNamesInSettings(string environmentId)
        {
            return BusinessService.Main.AlertBusinessService.GetConfiguredSQLServerNamesInSettings(RestHelper.EnrichBizTalkEnvironmentSetting(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)));
        }

        public static UpdateConfiguredSQLServerNamesResponse UpdateConfiguredSQLServerNames(BizTalkEnvironmentSetting setting, StringList serverNames, bool isPingEnabled)
        {
            return BusinessService.Main.AlertBusinessService.UpdateConfiguredSQLServerNames(RestHelper.EnrichBizTalkEnvironmentSetting(setting), serverNames, isPingEnabled);
        }

        #endregion

        #region Orphane Applications Removal

        /// <summary>
        /// Applications listed by name are removed through the core using the enriched environment.
        /// No filtering of the list happens here.
        /// </summary>
        public static AlertServiceResponse RemoveOrphanedApplication(BizTalkEnvironmentSetting setting, StringList applicationNames)
        {
            return BusinessService.Main.AlertBusinessService.RemoveOrphanedApplication(RestHelper.EnrichBizTalkEnvironmentSetting(setting), applicationNames);
        }
        #endregion

        #region Alert Business Holiday Calendar

        /// <summary>
        /// The holiday calendar calls take a raw id or request with no RestHelper enrichment.
        /// </summary>
        public static GetAlertBusinessHolidayCalendarResponse GetAlertBusinessHolidayCalendar(string environmentId)
        {
            return BusinessService.Main.AlertBusinessService.GetAlertBusinessHolidayCalendar(environmentId);
        }

        public static ManageAlertBusinessHolidayCalendarResponse ManageAlertBusinessHolidayCalendar(ManageAlertBusinessHolidayCalendarRequest request)
        {
            return BusinessService.Main.AlertBusinessService.ManageAlertBusinessHolidayCalendar(request);
        }

        public static DeleteAlertBusinessHolidayCalendarResponse DeleteAlertBusinessHolidayCalendar(DeleteAlertBusinessHolidayCalendarRequest request)
        {
            return BusinessService.Main.AlertBusinessService.DeleteAlertBusinessHolidayCalendar(request);
        }

       #endregion

        #region DownAlert
        /// <summary>
        /// The down-alert count request is forwarded as received.
        /// </summary>
        public static DownAlertsCountResponse GetDownAlertTriggeredCount(DownAlertsCountRequest downAlertsCountRequest)
        {
            return BusinessService.Main.AlertBusinessService.GetDownAlertTriggeredCount(downAlertsCountRequest);
        }
          #endregion

        #region EventLog Monitor
        /// <summary>
        /// Takes the raw environment id.
        /// </summary>
        public static GetMoniteredServersResponse GetMoniteredEventLogServers(string environmentId)
        {
            return BusinessService.Main.AlertBusinessService.GetMoniteredEventLogServers(environmentId);
        }
        #endregion

        #region Notification Channel
        /// <summary>
        /// The notification channel list, validation and management are forwarded without
        /// environment enrichment.
        /// </summary>
        public static GetNotificationChannelsResponse GetNotificationChannels()
        {
            return BusinessService.Main.AlertBusinessService.GetNotificationChannels();
        }
        public static ValidateNotificationChannelResponse ValidateNotificationChannel(ValidateNotificationChannelRequest request)
        {
            return BusinessService.Main.AlertBusinessService.ValidateNotificationChannel(request);
        }

        public static AlertServiceResponse ManageNotificationChannel(ManageNotificationChannelRequest request)
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.ManageNotificationChannel(request);
        }

        #endregion

        #region QuickAlarm
        /// <summary>
        /// Quick alarm creation hands the whole request to the core as received.
        /// </summary>
        public static CreateQuickAlarmConfigurationResponse CreateQuickAlarmConfiguration(CreateQuickAlarmConfigurationRequest request)
        {
            return BusinessService.Main.AlertBusinessService.CreateQuickAlarmConfiguration(request);
        }
        #endregion
        /// <summary>
        /// This sits outside any region and takes the raw environment id, like the other status
        /// checks.
        /// </summary>
        public static GetGlobalAlarmStatusResponse GetGlobalAlarmStatus(string environmentId)
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.GetGlobalAlarmStatus(environmentId);
        }

        #region BizTalkGroup Dashboard
        public static GetBizTalkGroupDashboardConfigurationResponse GetBizTalkGroupDashboardConfiguration(string environmentId)
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.GetBizTalkGroupDashboardConfiguration(environmentId);
        }

        /// <summary>
        /// Only the bizTalkGroupDashboardSettings property of the request is forwarded. The
        /// null-conditional means a null request reaches the core as a null settings argument
        /// instead of throwing here.
        /// </summary>
        public static ManageBizTalkGroupDashboardConfigResponse ManageBizTalkGroupDashboardConfiguration(ManageBizTalkGroupDashboardConfigRequest manageBizTalkGroupDashboardConfigRequest)
        {
            return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.ManageBizTalkGroupDashboardConfiguration(manageBizTalkGroupDashboardConfigRequest?.bizTalkGroupDashboardSettings);
        }
        #endregion
    }
}
