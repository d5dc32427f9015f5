/*
 * Names eight BizTalk group settings as public static strings, each value spelled exactly like its
 * field name, so the field name shows the text a caller gets.
 */
namespace Zalvofen.RenreTro.BusinessService.Utility
{
    public struct BizTalkAdminGroupSettings
    {
        /// <summary>
        /// These are static fields rather than constants, so they are read at run time and cannot
        /// be used as switch case labels.
        /// </summary>
        public static string AllowTrackingSettingsImport = "AllowTrackingSettingsImport";
        public static string AnalyticsEnabled = "AnalyticsEnabled";
        public static string AuditingEnabled = "AuditingEnabled";
        public static string MaxAuditEntries = "MaxAuditEntries";
        public static string PerfCounterCacheRefreshInterval = "PerfCounterCacheRefreshInterval";
        public static string ReceiverFaultToleranceEnabled = "ReceiverFaultToleranceEnabled";
        public static string ReceiverFaultToleranceRetryInterval = "ReceiverFaultToleranceRetryInterval";
        public static string AnalyticsTargetProviderId = "AnalyticsTargetProviderId";
    }
}
