/*
 * GovernanceAudit holds internal key strings: three alarm category names, several camel-case
 * property names, ExtensionData and a spaced User Access Policy label. SystemAlertTriggerKeys
 * holds two public trigger keys whose values equal their field names. The GovernanceAudit fields
 * are internal inside a public struct, so other assemblies can see the type but not its values.
 */
namespace Zalvofen.RenreTro.BusinessService.Utility
{ 
    public struct GovernanceAudit
    {
        internal static string Alarm_Threshold = "ThresholdMonitoring";
        internal static string Alarm_DataMonitor = "DataMonitoring";
        internal static string Alarm_HealthMonitor = "HealthMonitoring";
        internal static string DaysOfWeek = "daysOfWeek";
        internal static string ThresholdDaysOfWeek = "thresholdDaysOfWeek";
        internal static string TimeOfDays = "timeOfDays";
        internal static string ThresholdRestrictEndTime = "thresholdRestrictEndTime";
        internal static string ThresholdRestrictStartTime = "thresholdRestrictStartTime";
        internal static string NotificationChannels = "notificationChannels";
        internal static string ExtensionData = "ExtensionData";
        internal static string ApplicationList = "applicationList";
        internal static string UserAccessPolicy = "User Access Policy";
    }
    public struct SystemAlertTriggerKeys
    {
        public static string LicenseExpirationTrigger = "LicenseExpirationTrigger";
        public static string DatabaseSizeTrigger = "DatabaseSizeTrigger";
    }
}
