/*
 * Keeps the names of database tables, stored procedures and global property keys as static string
 * fields of three structs, so SQL text and lookups share one spelling. Each value must match the
 * name on the database or key side exactly. Every value repeats its field name except one table
 * field. No field is const or readonly, so an assignment anywhere in the process changes the name
 * every later reader sees.
 */
namespace Zalvofen.RenreTro.InfoTrack.Utility.Common
{
    #region SQL Constants

    /// <summary>
    /// The struct has no instance members and only holds static names, grouped below by the segment
    /// after the selvetro_ prefix.
    /// </summary>
    internal struct SqlTableNames
    {
        /// <summary>
        /// Renaming a field here does not rename the table, so each value must keep matching the
        /// database object.
        /// </summary>
        internal static string selvetro_ev_MonitoredServers = "selvetro_ev_MonitoredServers";
        internal static string selvetro_ev_EventLogData = "selvetro_ev_EventLogData";
        internal static string selvetro_ev_DataCollectionConfiguration = "selvetro_ev_DataCollectionConfiguration";

        /// <summary>
        /// Names with the admin segment; one more admin table, MonitoringServerHA, appears further
        /// down next to the mon name.
        /// </summary>
        internal static string selvetro_admin_GlobalProperties = "selvetro_admin_GlobalProperties";
        internal static string selvetro_admin_BizTalkEnvironment = "selvetro_admin_BizTalkEnvironment";
        internal static string selvetro_admin_ServiceBusRegistration = "selvetro_admin_ServiceBusRegistration";
        internal static string selvetro_admin_ServiceBusRegistry = "selvetro_admin_ServiceBusRegistry";

        /// <summary>
        /// The alert group runs to fourteen table names, from Alarm through AttachmentsToClear.
        /// </summary>
        internal static string selvetro_alert_Alarm = "selvetro_alert_Alarm";
        /// <summary>
        /// The field name ends in lower-case maintenance but the value ends in Maintenance; code
        /// uses the value, so a case-sensitive collation sees selvetro_alert_Maintenance.
        /// </summary>
        internal static string selvetro_alert_maintenance = "selvetro_alert_Maintenance";
        internal static string selvetro_historical_Alert_Maintenance = "selvetro_historical_Alert_Maintenance";
        /// <summary>
        /// The four History names differ only in their last segment: SMS, HPOM, Email and System.
        /// </summary>
        internal static string selvetro_alert_History_SMS = "selvetro_alert_History_SMS";
        internal static string selvetro_alert_History_HPOM = "selvetro_alert_History_HPOM";
        internal static string selvetro_alert_History_Email = "selvetro_alert_History_Email";
        internal static string selvetro_alert_History_System = "selvetro_alert_History_System";
        internal static string selvetro_alert_Monitor = "selvetro_alert_Monitor";
        internal static string selvetro_alert_MonitorMapping = "selvetro_alert_MonitorMapping";
        internal static string selvetro_alert_MonitorExecution = "selvetro_alert_MonitorExecution";
        internal static string selvetro_alert_notify_ToBeNotified = "selvetro_alert_notify_ToBeNotified";
        internal static string selvetro_alert_notify_AlarmNotificationChannel = "selvetro_alert_notify_AlarmNotificationChannel";
        internal static string selvetro_alert_notify_GlobalNotificationChannel = "selvetro_alert_notify_GlobalNotificationChannel";
        internal static string selvetro_alert_AttachmentsToClear = "selvetro_alert_AttachmentsToClear";

        internal static string selvetro_perf_PerfData = "selvetro_perf_PerfData";
        internal static string selvetro_perf_MonitoredServer = "selvetro_perf_MonitoredServer";
        internal static string selvetro_perf_PerfCounter = "selvetro_perf_PerfCounter";
        internal static string selvetro_perf_PerfCounterInstance = "selvetro_perf_PerfCounterInstance";
        internal static string selvetro_perf_ServerCounterMapping = "selvetro_perf_ServerCounterMapping";
        internal static string selvetro_perf_Exceptions = "selvetro_perf_Exceptions";

        /// <summary>
        /// The bhm Schedule table and the st Schedules table near the end are distinct names, one
        /// singular and one plural, so the two must not be swapped.
        /// </summary>
        internal static string selvetro_bhm_Executions = "selvetro_bhm_Executions";
        internal static string selvetro_bhm_Schedule = "selvetro_bhm_Schedule";
        internal static string selvetro_bhm_Profiles = "selvetro_bhm_Profiles";

        internal static string selvetro_mon_Service = "selvetro_mon_Service";
        internal static string selvetro_admin_MonitoringServerHA = "selvetro_admin_MonitoringServerHA";

        /// <summary>
        /// The seven td tables pair with the td procedures further down, but not one to one by
        /// name. The table is ThreadCountThreshold while the procedure is ThreadCountThrottling,
        /// and only the procedures include UnprocessedMessage.
        /// </summary>
        internal static string selvetro_td_DatabaseSessionThrottling = "selvetro_td_DatabaseSessionThrottling";
        internal static string selvetro_td_DatabaseSizeThrottling = "selvetro_td_DatabaseSizeThrottling";
        internal static string selvetro_td_ProcessMemoryThrottling = "selvetro_td_ProcessMemoryThrottling";
        internal static string selvetro_td_RateThrottling = "selvetro_td_RateThrottling";
        internal static string selvetro_td_SystemMemoryThrottling = "selvetro_td_SystemMemoryThrottling";
        internal static string selvetro_td_ThreadCountThreshold = "selvetro_td_ThreadCountThreshold";
        internal static string selvetro_td_Throttling = "selvetro_td_Throttling";

        /// <summary>
        /// The st group holds eight names covering schedules and the tasks, results, ports and
        /// action results of the process and data monitors.
        /// </summary>
        internal static string selvetro_st_Schedules = "selvetro_st_Schedules";
        internal static string selvetro_st_ScheduleActivity = "selvetro_st_ScheduleActivity";
        internal static string selvetro_st_ProcessMonitorTasks = "selvetro_st_ProcessMonitorTasks";
        internal static string selvetro_st_ProcessMonitorResults = "selvetro_st_ProcessMonitorResults";
        internal static string selvetro_st_ProcessMonitorPorts = "selvetro_st_ProcessMonitorPorts";
        internal static string selvetro_st_DataMonitorTasks = "selvetro_st_DataMonitorTasks";
        internal static string selvetro_st_DataMonitorResults = "selvetro_st_DataMonitorResults";
        internal static string selvetro_st_DataMonitorTaskActionResults = "selvetro_st_DataMonitorTaskActionResults";
    }

    /// <summary>
    /// Stored procedure names; each value repeats its field name and starts with sp_ before the
    /// selvetro segment.
    /// </summary>
    internal struct SqlStoredProcedureNames
    {
        /// <summary>
        /// The spelling evenglogdata belongs to the procedure name and must stay exactly as written
        /// to match the database.
        /// </summary>
        internal static string sp_selvetro_ev_evenglogdata_insert = "sp_selvetro_ev_evenglogdata_insert";
        internal static string sp_selvetro_ev_GetMonitoringServers = "sp_selvetro_ev_GetMonitoringServers";
        internal static string sp_selvetro_admin_MonitoringServerHA_VerifyPromote = "sp_selvetro_admin_MonitoringServerHA_VerifyPromote";

        /// <summary>
        /// The unsuffixed PurgePolicies name is followed by fourteen variants, each with its own
        /// suffix.
        /// </summary>
        internal static string sp_selvetro_admin_PurgePolicies = "sp_selvetro_admin_PurgePolicies";
        internal static string sp_selvetro_admin_PurgePolicies_AlertNotification = "sp_selvetro_admin_PurgePolicies_AlertNotification";
        internal static string sp_selvetro_admin_PurgePolicies_EventLog = "sp_selvetro_admin_PurgePolicies_EventLog";
        internal static string sp_selvetro_admin_PurgePolicies_GovernanceAudit = "sp_selvetro_admin_PurgePolicies_GovernanceAudit";
        internal static string sp_selvetro_admin_PurgePolicies_BHMReports = "sp_selvetro_admin_PurgePolicies_BHMReports";
        internal static string sp_selvetro_admin_PurgePolicies_MonitoringDashboard = "sp_selvetro_admin_PurgePolicies_MonitoringDashboard";
        internal static string sp_selvetro_admin_PurgePolicies_Throttling = "sp_selvetro_admin_PurgePolicies_Throttling";
        internal static string sp_selvetro_admin_PurgePolicies_MonitoringLogState = "sp_selvetro_admin_PurgePolicies_MonitoringLogState";
        internal static string sp_selvetro_admin_PurgePolicies_MonitoringLogThreshold = "sp_selvetro_admin_PurgePolicies_MonitoringLogThreshold";
        internal static string sp_selvetro_admin_PurgePolicies_ProcessMonitoring = "sp_selvetro_admin_PurgePolicies_ProcessMonitoring";
        internal static string sp_selvetro_admin_PurgePolicies_PerformanceAnalyzer = "sp_selvetro_admin_PurgePolicies_PerformanceAnalyzer";
        internal static string sp_selvetro_admin_PurgePolicies_LiveFeed = "sp_selvetro_admin_PurgePolicies_LiveFeed";
        internal static string sp_selvetro_admin_PurgePolicies_TrackingData = "sp_selvetro_admin_PurgePolicies_TrackingData";
        internal static string sp_selvetro_admin_PurgePolicies_DBCache = "sp_selvetro_admin_PurgePolicies_DBCache";
        internal static string sp_selvetro_admin_PurgePolicies_BizTalkReporting = "sp_selvetro_admin_PurgePolicies_BizTalkReporting";

        /// <summary>
        /// This exception insert is the only alert procedure listed here.
        /// </summary>
        internal static string sp_selvetro_alert_Exception_Insert = "sp_selvetro_alert_Exception_Insert";

        /// <summary>
        /// Both the ev and perf groups have a GetMonitoringServers procedure; the segment after
        /// selvetro_ decides which one a caller runs.
        /// </summary>
        internal static string sp_selvetro_perf_GetMonitoringServers = "sp_selvetro_perf_GetMonitoringServers";
        internal static string sp_selvetro_perf_perfdata_insert = "sp_selvetro_perf_perfdata_insert";

        /// <summary>
        /// Nine td procedures follow: two inserts, six named per throttling kind, and
        /// UnprocessedMessage.
        /// </summary>
        internal static string sp_selvetro_td_Throttling_Insert = "sp_selvetro_td_Throttling_Insert";
        internal static string sp_selvetro_td_ThrottlingDataCollectionError_Insert = "sp_selvetro_td_ThrottlingDataCollectionError_Insert";
        internal static string sp_selvetro_td_DatabaseSessionThrottling = "sp_selvetro_td_DatabaseSessionThrottling";
        internal static string sp_selvetro_td_DatabaseSizeThrottling = "sp_selvetro_td_DatabaseSizeThrottling";
        internal static string sp_selvetro_td_ProcessMemoryThrottling = "sp_selvetro_td_ProcessMemoryThrottling";
        internal static string sp_selvetro_td_RateThrottling = "sp_selvetro_td_RateThrottling";
        internal static string sp_selvetro_td_SystemMemoryThrottling = "sp_selvetro_td_SystemMemoryThrottling";
        internal static string sp_selvetro_td_ThreadCountThrottling = "sp_selvetro_td_ThreadCountThrottling";
        internal static string sp_selvetro_td_UnprocessedMessage = "sp_selvetro_td_UnprocessedMessage";
    }

    #endregion SQL Constants

    #region Global Propegation - Enum Types

    /// <summary>
    /// Six string keys whose values equal their field names; being plain strings rather than enum
    /// members, nothing at compile time ties a stored key to this list.
    /// </summary>
    internal struct GlobalProperties
    {
        internal static string SMTP_SETTING = "SMTP_SETTING";
        internal static string EMAIL_FORMAT = "EMAIL_FORMAT";
        internal static string GATEWAY_SETTING = "GATEWAY_SETTING";
        internal static string BHM_TOOL_DIRECTORY = "BHM_TOOL_DIRECTORY";
        internal static string EVENT_LOG_MON_FILTER = "EVENT_LOG_MON_FILTER";
        internal static string HPOM_SETTING = "HPOM_SETTING";
    }

    #endregion Global Propegation - Enum Types
}
