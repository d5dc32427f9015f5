/*
 * Groups the string values the business service shares: embedded template resource names,
 * additional-monitoring section keys, broadcast type names, module names, removed-widget messages
 * keyed by widget id, archived route keys, an icon class and the front-end route paths. Each route
 * path starts with a segment that matches a Modules value. The archived route keys are the member
 * names of ApplicationRoutes, not paths. Some holders use const, whose values the compiler copies
 * into calling code, while others use static fields that are read at run time.
 */
namespace Zalvofen.RenreTro.BusinessService.Utility
{   
    /// <summary>
    /// Resource names of template files embedded with the selvetro prefix.
    /// </summary>
    struct PulseMonitoringTemplateFiles
    {
        /// <summary>
        /// Each name keeps the selvetro. prefix and its file extension: two .btt tracking profiles,
        /// one inbound and one outbound, plus one .xml observation model.
        /// </summary>
        internal static string bamDefFile = "selvetro.BamObservationModel.xml";
        internal static string inboundTP = "selvetro.InboundTrackingProfile.btt";
        internal static string outboundTP = "selvetro.OutboundTrackingProfile.btt";
    }
    struct AdditionalMonitoringSections
    {
        /// <summary>
        /// This value and the next equal their field names; the third value below is a ready-made
        /// list rather than a key.
        /// </summary>
        internal static string COMMA_SEPARATED_SQL_SERVERS = "COMMA_SEPARATED_SQL_SERVERS";
        internal static string BIZTALK_GROUP_DASHBOARD_SETTINGS = "BIZTALK_GROUP_DASHBOARD_SETTINGS";
        /// <summary>
        /// Holds nine names, each in single quotes and joined by commas with no spaces, so it can
        /// be inserted into text as is; SqlServerInstance and SQLServer are separate entries.
        /// </summary>
        internal static string COMMA_SEPARATED_ARTIFACT_TYPES = "'Application','AzureServices','BizTalkEnvironment','BizTalk','FileLocation','Queues','SqlServerInstance','SQLServer','Servers'";
    }
    public struct BroadcastTypes
    {
        /// <summary>
        /// Each value is the field name with the selvetro_broadcast_ prefix removed; for example,
        /// selvetro_broadcast_HostInstance holds HostInstance.
        /// </summary>
        public static string selvetro_broadcast_Application = "Application";
        public static string selvetro_broadcast_HostInstance = "HostInstance";
        public static string selvetro_broadcast_ServiceInstance = "ServiceInstance";
        public static string selvetro_broadcast_ESB = "ESB";
        public static string selvetro_broadcast_BusinessRules = "BusinessRules";
        public static string selvetro_broadcast_Server = "Server";
        public static string selvetro_broadcast_Alarm = "Alarm";
        public static string selvetro_broadcast_SecureSQLQuery = "SecureSQLQuery";
        public static string selvetro_broadcast_ArtifactsMapping = "ArtifactsMapping";
        public static string selvetro_broadcast_License = "License";
        public static string selvetro_broadcast_UserAccessPolicy = "UserAccessPolicy";
        public static string selvetro_broadcast_LogicApps = "LogicApps";
        public static string selvetro_broadcast_TrackingManager = "TrackingManager";
    }

    /// <summary>
    /// These are the type names for the "Modules" option
    /// </summary>
    public class Modules
    {
        /// <summary>
        /// These lowercase values match the first path segment of every route in ApplicationRoutes;
        /// for example, /operations/applications begins with operations.
        /// </summary>
        public const string Operations = "operations";
        public const string Monitoring = "monitoring";
        public const string Analytics = "analytics";
    }
         
    public class OrphanedWidgetsRemovedMessage
    {
        /// <summary>
        /// Two of the widget ids in OrphanedWidgetDetails share this first message.
        /// </summary>
        public static string GovernanceAuditWidget = "Governance & Audit Pinned Widgets Removed successfully";
        public static string AzureIntegrationAccountsWidget = "Azure Services Integration Accounts Widget Removed successfully";
    }
    public class OrphanedWidgetDetails
    {
        /// <summary>
        /// Three ids, each with a leading #. The fields below are named after each id without the
        /// #, so #integrationAccounts pairs with integrationAccounts.
        /// </summary>
        public static string[] orphanedWidgetsId = new string[] { "#governanceaudit", "#renretroAudit", "#integrationAccounts" };
        /// <summary>
        /// These fields copy the message string when the type is initialised, so reassigning the
        /// source field later leaves them unchanged.
        /// </summary>
        public static string governanceaudit = OrphanedWidgetsRemovedMessage.GovernanceAuditWidget;
        /// <summary>
        /// Reuses the Governance &amp; Audit message instead of having its own, so two ids report
        /// the same text.
        /// </summary>
        public static string renretroAudit = OrphanedWidgetsRemovedMessage.GovernanceAuditWidget;
        public static string integrationAccounts = OrphanedWidgetsRemovedMessage.AzureIntegrationAccountsWidget;
    }

    /// <summary>
    /// These are the Application routes, which has been archived with 2.11 version in RenreTro. 
    /// Need to exclude these routes, when comparing with customuserPolicy
    /// </summary>
    public class OldVersionsApplicationRoutes
    {
        /// <summary>
        /// Each value here is the name of a member of ApplicationRoutes, not a path; for example,
        /// parties names the field that holds /operations/parties-agreements.
        /// </summary>
        public const string PartiesAndAgreements = "parties";

        public const string MessagingPatterns = "messagingPatterns";

        public const string Adapters = "adapters";

        public const string ManageProcessMonitoring = "ManageProcessMonitoring"; 

        public const string ManageDataMonitoring = "ManageDataMonitoring";

        public const string AlarmApplications = "alrmapplications";

        public const string AzureServicesMonitoring = "azureServicesMonitoring";

        public const string BizTalkEnvironment = "biztalkenvironment";

        public const string BizTalkServers = "biztalkservers";

        public const string FileLocation = "fileLocation";

        public const string Queues = "queues";

        public const string SqlServerInstance = "sqlserverinstance";

        public const string SqlServers = "sqlservers";

        /// <summary>
        /// Repeats the thirteen constants above as literals rather than references to them, and
        /// lists ManageDataMonitoring before ManageProcessMonitoring. A change to one constant must
        /// be repeated here by hand.
        /// </summary>
        public static string[] routeSections = new string[] { "parties", "messagingPatterns", "adapters", "ManageDataMonitoring", "ManageProcessMonitoring", "alrmapplications", "azureServicesMonitoring", "biztalkenvironment", "biztalkservers", "fileLocation", "queues", "sqlserverinstance", "sqlservers" };

        /// <summary>
        /// Seven type names; ESB and LogicApps also appear as BroadcastTypes values.
        /// </summary>
        public static string[] dataMonitoringType = new string[] { "MessageBox", "Tracking", "BAM", "ESB", "EDI", "LogicApps", "EventLog" };
    }
     
    public class WidgetIconName
    {

        /// <summary>
        /// Two CSS class names separated by a space, in Font Awesome form.
        /// </summary>
        public const string redirectionIcon = "fad fa-share-square";
    }
	//DEVOPS-5198
	public class ApplicationRoutes
    {
          /* Operations Departments */
        public const string search = "/operations/search-artifacts";

        /// <summary>
        /// Every path starts with a slash and then a module segment; the field names mix camel case
        /// and lowercase.
        /// </summary>
        public const string applications = "/operations/applications";

        public const string businessRulesComposer = "/operations/business-rule-composer";

        ///Operations → Message Box Queries
        public const string messageboxqueries = "/operations/message-box-queries";

        ///Operations → Tracking Database Queries
        public const string trackingdataqueries = "/operations/tracking-queries";

        public const string secureSQLQueries = "/operations/secure-sql-queries";

        public const string businessactivitymonitoring = "/operations/business-activity-monitoring";

        public const string advancedeventviewer = "/operations/advanced-event-viewer";

        public const string ESBDashboard = "/operations/esb-dashboard";

        public const string esbexceptionmanagement = "/operations/esb-exception-management";

        public const string azureServicesOperations = "/operations/logic-apps";

        public const string integrationAccounts = "/operations/integration-accounts";

        public const string statusreports = "/operations/reports";

        public const string reportingmanager  = "/operations/reporting-manager";

        public const string parties = "/operations/parties-agreements";

        public const string backupdrmonitor = "/operations/backup-dr-visualizer";

        public const string biztalkHealthMonitor = "/operations/biztalk-health-monitor";

        public const string topology = "/operations/topology";

        public const string hosts = "/operations/hosts";

        public const string hostinstances = "/operations/host-instances";

        public const string msgdb = "/operations/message-boxes";

        public const string biztalkServerslist = "/operations/biztalk-servers";

        public const string sqlServerslist = "/operations/sql-servers";

        public const string trackingmanager = "/operations/tracking-manager";


        public const string adapters = "/operations/adapters";

        /// <summary>
        /// Differs from sqlserverinstance further down by its trailing s and by its module segment.
        /// </summary>
        public const string sqlserverinstances = "/operations/sql-server-instances";

        /* Monitoring Departments */

        public const string graph = "/monitoring/monitoring-dashboard";

        public const string managebiztalkgroup = "/monitoring/biztalkGroup-dashboard";

        public const string manage = "/monitoring/manage-alarms";

        /// <summary>
        /// Has the same ending as applications but sits under monitoring; this field name is the
        /// one listed in OldVersionsApplicationRoutes.
        /// </summary>
        public const string alrmapplications = "/monitoring/applications";

        public const string azureServicesMonitoring = "/monitoring/azure-services";

        public const string biztalkenvironment = "/monitoring/bizTalk-environment";

        public const string biztalkservers = "/monitoring/bizTalk-servers";

        public const string fileLocation = "/monitoring/file-locations";

        public const string queues = "/monitoring/queues";

        public const string sqlserverinstance = "/monitoring/sql-server-instances";

        public const string sqlservers = "/monitoring/sql-servers";

        /// <summary>
        /// This path and the next are identical, so a lookup from a path back to a field cannot
        /// tell data monitoring and process monitoring apart.
        /// </summary>
        public const string ManageDataMonitoring = "/monitoring/manage-schedule";

        public const string ManageProcessMonitoring = "/monitoring/manage-schedule";

        /// <summary>
        /// Distinct from graph, whose path ends in monitoring-dashboard.
        /// </summary>
        public const string DataMonitoringDashboard = "/monitoring/dashboard";

        public const string errors = "/monitoring/errors-warnings";

        public const string alerthistory = "/monitoring/alert-history";


        /*Analytics Departments */

        public const string performancedashboard = "/analytics/analytics-dashboard";

        /// <summary>
        /// Plural manage-schedules under analytics, unlike the singular manage-schedule under
        /// monitoring.
        /// </summary>
        public const string reportingSchedules = "/analytics/manage-schedules";

        public const string reports = "/analytics/manage-reports";

        public const string reportNotificationHistory = "/analytics/report-history";

        /// <summary>
        /// Holds the path for the messagingPatterns key that is archived in
        /// OldVersionsApplicationRoutes.
        /// </summary>
        public const string messagingPatterns = "/analytics/message-patterns";
      //DEVOPS-4640
        public const string throttlingAnalyser = "/analytics/throttling-analyser";

    }
}
