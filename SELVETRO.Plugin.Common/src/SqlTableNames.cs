namespace SELVETRO.Plugin.Common
{
    /// <summary>
    /// Product database table names the plug-ins use (values as in the business service's list).
    /// </summary>
    public struct SqlTableNames
    {
        public static string selvetro_admin_BizTalkEnvironment = "selvetro_admin_BizTalkEnvironment";
        public static string selvetro_admin_GlobalProperties = "selvetro_admin_GlobalProperties";
        public static string selvetro_alert_Monitor_AutoCorrection = "selvetro_alert_Monitor_AutoCorrection";
        public static string selvetro_alert_AdditionalMonitoringSections = "selvetro_alert_AdditionalMonitoringSections";
        public static string selvetro_governance_Application = "selvetro_governance_Application";
        public static string selvetro_governance_HostInstance = "selvetro_governance_HostInstance";
        public static string selvetro_broadcast_Message = "selvetro_broadcast_Message";
        public static string selvetro_td_Throttling = "selvetro_td_Throttling";
        public static string selvetro_analytics_service = "selvetro_analytics_service";
    }

    /// <summary>
    /// Broadcast message types (values as in the business service's list).
    /// </summary>
    internal struct BroadcastTypes
    {
        public static string selvetro_broadcast_Application = "Application";
        public static string selvetro_broadcast_HostInstance = "HostInstance";
    }

    internal class Constants
    {
        /// <summary>
        /// WMI operation timeout.
        /// </summary>
        public static int TIMEOUT_IN_SECONDS = 7;
    }
}
