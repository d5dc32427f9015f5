/*
 * Gives the product's database table names as public static strings, grouped under comments by
 * database. Each value is a bare table name with no schema or database qualifier. It is built from
 * selvetro_, then an area segment such as admin, alert, governance, ev, kb, td or perf, then the
 * table part. Because these are static fields rather than constants, they are read at run time,
 * cannot appear where a constant expression is required, and can be reassigned by code that has
 * access to them.
 */
namespace Zalvofen.RenreTro.BusinessService.Utility
{
    public struct SqlTableNames
    {
        //Admin

        public static string selvetro_admin_BizTalkEnvironment = "selvetro_admin_BizTalkEnvironment";
        /// <summary>
        /// This admin group covers configuration, user profile, licensing, email template and
        /// service bus tables.
        /// </summary>
        public static string selvetro_admin_PurgePolicies = "selvetro_admin_PurgePolicies";
        public static string selvetro_admin_SupportedBizTalkVersion = "selvetro_admin_SupportedBizTalkVersion";
        public static string selvetro_admin_UserAccessPolicy = "selvetro_admin_UserAccessPolicy";
        public static string selvetro_admin_UserProfile = "selvetro_admin_UserProfile";
        /// <summary>
        /// StoredUserAccessPolicyProfiles is a separate table from UserAccessPolicy on the line
        /// above.
        /// </summary>
        public static string selvetro_admin_StoredUserAccessPolicyProfiles = "selvetro_admin_StoredUserAccessPolicyProfiles";
        /// <summary>
        /// Not the same table as selvetro_report_Dashboards under Reporting, which uses the report
        /// area.
        /// </summary>
        public static string selvetro_admin_UserProfile_Dashboards = "selvetro_admin_UserProfile_Dashboards";
        public static string selvetro_admin_AdminUserOrRole = "selvetro_admin_AdminUserOrRole";
        public static string selvetro_admin_GlobalProperties = "selvetro_admin_GlobalProperties";
        public static string selvetro_admin_DBVersion = "selvetro_admin_DBVersion";
        /// <summary>
        /// The version table and its _History table are separate names; both carry the DBVersion
        /// part.
        /// </summary>
        public static string selvetro_admin_DBVersion_History = "selvetro_admin_DBVersion_History";
        public static string selvetro_admin_DRConfiguration = "selvetro_admin_DRConfiguration";
        public static string selvetro_admin_EsbExceptionDb = "selvetro_admin_EsbExceptionDb";
        public static string selvetro_admin_MonitoringServerHA = "selvetro_admin_MonitoringServerHA";
        public static string selvetro_admin_BizTalkRelease = "selvetro_admin_BizTalkRelease";
        public static string selvetro_admin_ServiceBusRegistration = "selvetro_admin_ServiceBusRegistration";
        /// <summary>
        /// Registration and Registry differ only in their endings, and each names its own table.
        /// </summary>
        public static string selvetro_admin_ServiceBusRegistry = "selvetro_admin_ServiceBusRegistry";
        public static string selvetro_admin_SystemProfile = "selvetro_admin_SystemProfile";
        public static string selvetro_admin_LicenseActivation = "selvetro_admin_LicenseActivation";
        public static string selvetro_admin_AzureSubscription = "selvetro_admin_AzureSubscription";
        public static string selvetro_admin_EmailTemplate = "selvetro_admin_EmailTemplate";
        public static string selvetro_admin_ManageDependencies = "selvetro_admin_ManageDependencies";
        public static string selvetro_admin_PollingInterval = "selvetro_admin_PollingInterval";
        /// <summary>
        /// All four of these names contain a double underscore after Portal; it is part of the
        /// table name and must be kept.
        /// </summary>
        public static string selvetro_admin_ServiceBus_Portal__Partners = "selvetro_admin_ServiceBus_Portal__Partners";
        public static string selvetro_admin_ServiceBus_Portal__Sites = "selvetro_admin_ServiceBus_Portal__Sites";
        public static string selvetro_admin_ServiceBus_Portal__Users = "selvetro_admin_ServiceBus_Portal__Users";
        public static string selvetro_admin_ServiceBus_Portal__UserSites = "selvetro_admin_ServiceBus_Portal__UserSites";

        //Monitoring Database
        public static string selvetro_mon_Service = "selvetro_mon_Service";

        //Governance and Audit Database
        public static string selvetro_governance_Application = "selvetro_governance_Application";
        /// <summary>
        /// The endings Application, HostInstance, LogicApps, Server, ServiceInstance and
        /// TrackingManager match six BroadcastTypes values.
        /// </summary>
        public static string selvetro_governance_HostInstance = "selvetro_governance_HostInstance";
        public static string selvetro_governance_LogicApps = "selvetro_governance_LogicApps";
        public static string selvetro_governance_Server = "selvetro_governance_Server";
        public static string selvetro_governance_ServiceInstance = "selvetro_governance_ServiceInstance";
        /// <summary>
        /// The only governance name whose final part is lowercase.
        /// </summary>
        public static string selvetro_governance_rules = "selvetro_governance_rules";
        public static string selvetro_governance_ESBException = "selvetro_governance_ESBException";
        /// <summary>
        /// Listed under governance but built with the audit area segment instead.
        /// </summary>
        public static string selvetro_audit_History = "selvetro_audit_History";
        public static string selvetro_governance_TrackingManager = "selvetro_governance_TrackingManager";

        //Alert Database
        public static string selvetro_alert_maintenance = "selvetro_alert_Maintenance";
        /// <summary>
        /// The field just above is named with a lowercase m, while its value has a capital M; the
        /// value is the table name, so search by the value text.
        /// </summary>
        public static string selvetro_alert_Alarm = "selvetro_alert_Alarm";
        public static string selvetro_alert_Monitor = "selvetro_alert_Monitor";
        public static string selvetro_alert_MonitorExecution = "selvetro_alert_MonitorExecution";
        public static string selvetro_alert_MonitorMapping = "selvetro_alert_MonitorMapping";
        public static string selvetro_alert_Monitor_AutoCorrection = "selvetro_alert_Monitor_AutoCorrection";
        /// <summary>
        /// The notification tables add a notify segment after alert, which gives a four-part name.
        /// </summary>
        public static string selvetro_alert_notify_GlobalNotificationChannel = "selvetro_alert_notify_GlobalNotificationChannel";
        public static string selvetro_alert_notify_AlarmNotificationChannel = "selvetro_alert_notify_AlarmNotificationChannel";
        public static string selvetro_alert_notify_ToBeNotified = "selvetro_alert_notify_ToBeNotified";
        /// <summary>
        /// One history table per channel: Email, SMS and System, each under its own name.
        /// </summary>
        public static string selvetro_alert_History_Email = "selvetro_alert_History_Email";
        public static string selvetro_alert_History_SMS = "selvetro_alert_History_SMS";
        public static string selvetro_alert_History_System = "selvetro_alert_History_System";
        /// <summary>
        /// Separate from selvetro_admin_BusinessHolidayCalendar further down; the two names point at
        /// different tables.
        /// </summary>
        public static string selvetro_alert_BusinessHolidayCalendar = "selvetro_alert_BusinessHolidayCalendar";
        /// <summary>
        /// IgnoreMonitor is the last alert table in this group; the alert area appears again later
        /// for additional monitoring sections.
        /// </summary>
        public static string selvetro_alert_IgnoreMonitor = "selvetro_alert_IgnoreMonitor";

        //Event Viewer Database
        public static string selvetro_ev_MonitoredServers = "selvetro_ev_MonitoredServers";
        /// <summary>
        /// The event viewer tables use the ev area, the same area as the procedures in
        /// SqlStoredProcedureNames.
        /// </summary>
        public static string selvetro_ev_EventLogData = "selvetro_ev_EventLogData";
        public static string selvetro_ev_DataCollectionConfiguration = "selvetro_ev_DataCollectionConfiguration";

        //Knowledge Base Database
        public static string selvetro_kb_SourceMapping = "selvetro_kb_SourceMapping";
        /// <summary>
        /// Four of the knowledge base tables end in Tags: one each for service instances, event
        /// logs, the ESB portal and throttling.
        /// </summary>
        public static string selvetro_kb_Article = "selvetro_kb_Article";
        public static string selvetro_kb_ServiceInstanceTags = "selvetro_kb_ServiceInstanceTags";
        public static string selvetro_kb_EventLogTags = "selvetro_kb_EventLogTags";
        public static string selvetro_kb_ESBPortalTags = "selvetro_kb_ESBPortalTags";
        public static string selvetro_kb_ThrottlingTags = "selvetro_kb_ThrottlingTags";

        //Business Health monitoring database
        public static string selvetro_bhm_Executions = "selvetro_bhm_Executions";    
        /// <summary>
        /// The business health tables use the bhm area, with separate tables for executions,
        /// schedule and profiles.
        /// </summary>
        public static string selvetro_bhm_Schedule = "selvetro_bhm_Schedule";
        public static string selvetro_bhm_Profiles = "selvetro_bhm_Profiles";

        //Throttling Detection database       
        public static string selvetro_td_DatabaseSessionThrottling = "selvetro_td_DatabaseSessionThrottling";
        /// <summary>
        /// The td area holds six kind-specific throttling tables, a general Throttling table, an
        /// unprocessed message table and a collection error table.
        /// </summary>
        public static string selvetro_td_DatabaseSizeThrottling = "selvetro_td_DatabaseSizeThrottling";
        public static string selvetro_td_ProcessMemoryThrottling = "selvetro_td_ProcessMemoryThrottling";
        public static string selvetro_td_RateThrottling = "selvetro_td_RateThrottling";
        public static string selvetro_td_SystemMemoryThrottling = "selvetro_td_SystemMemoryThrottling";
        public static string selvetro_td_ThreadCountThrottling = "selvetro_td_ThreadCountThrottling";
        public static string selvetro_td_Throttling = "selvetro_td_Throttling";
        public static string selvetro_td_UnprocessedMessage = "selvetro_td_UnprocessedMessage";
        public static string selvetro_td_ThrottlingDataCollectionError = "selvetro_td_ThrottlingDataCollectionError";

        //Secure SQL query
        public static string selvetro_data_CustomSQLQuery = "selvetro_data_CustomSQLQuery";

        //Additional monitoring database
        public static string selvetro_alert_AdditionalMonitoringSections = "selvetro_alert_AdditionalMonitoringSections";

        //Saved Queries database
        public static string selvetro_admin_SavedQueries = "selvetro_admin_SavedQueries";

        //ManageProcessMonitor database
        public static string selvetro_st_ProcessMonitorResults = "selvetro_st_ProcessMonitorResults";
        /// <summary>
        /// Every process monitor table uses the st area. The groups just above likewise use the
        /// data, alert and admin areas rather than names taken from their comments.
        /// </summary>
        public static string selvetro_st_ProcessMonitorPorts = "selvetro_st_ProcessMonitorPorts";
        public static string selvetro_st_ProcessMonitorTasks = "selvetro_st_ProcessMonitorTasks";
        public static string selvetro_st_ScheduleActivity = "selvetro_st_ScheduleActivity";
        public static string selvetro_st_Schedules = "selvetro_st_Schedules";

        //Analytics database
        public static string selvetro_analytics_service = "selvetro_analytics_service";

        /// <summary>
        /// The service table's part is lowercase, unlike MessagePattern here.
        /// </summary>
        public static string selvetro_analytics_MessagePattern = "selvetro_analytics_MessagePattern";

        //Broadcast
        public static string selvetro_broadcast_Message = "selvetro_broadcast_Message";
        /// <summary>
        /// Broadcast messages and user connections are kept in two tables under the broadcast area.
        /// </summary>
        public static string selvetro_broadcast_UserConnection = "selvetro_broadcast_UserConnection";

        //Reporting Database
        public static string selvetro_report_Dashboards = "selvetro_report_Dashboards";

        /// <summary>
        /// The report area holds the dashboards table and the report archive table.
        /// </summary>
        public static string selvetro_report_ReportArchive = "selvetro_report_ReportArchive";

        //Admin Database
        public static string selvetro_admin_Cache = "selvetro_admin_Cache";

        /// <summary>
        /// Admin tables are split between this group and the Admin group at the top of the struct.
        /// </summary>
        public static string selvetro_admin_ApplicationGroup = "selvetro_admin_ApplicationGroup";

        public static string selvetro_admin_BusinessHolidayCalendar = "selvetro_admin_BusinessHolidayCalendar";

        //Performance Analysis database
        public static string selvetro_perf_PerfCounter = "selvetro_perf_PerfCounter";
        /// <summary>
        /// The perf tables cover counters, monitored servers and an expanded counter table.
        /// </summary>
        public static string selvetro_perf_MonitoredServer = "selvetro_perf_MonitoredServer";
        public static string selvetro_perf_PerfCounter_Expanded = "selvetro_perf_PerfCounter_Expanded";
        /// <summary>
        /// Listed with the perf tables but uses the dta area; the historical group follows it.
        /// </summary>
        public static string selvetro_dta_Counters_Expanded = "selvetro_dta_Counters_Expanded";

        //Historical Database
        public static string selvetro_historical_Alert_Maintenance = "selvetro_historical_Alert_Maintenance";
    }
}
