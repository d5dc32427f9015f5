/*
 * GlobalProperties holds the key names of global settings, each value identical to its field name.
 * The keys are grouped under comments for product features, BizTalk details and notifier settings,
 * followed by an ungrouped list. GlobalPropertiesDefault holds typed default values, and most of
 * them share the field name of the key they pair with, so MAX_MATCHES_LIST appears in both. Both
 * structs use static fields that are read at run time rather than compiled into callers.
 */
namespace Zalvofen.RenreTro.BusinessService.Utility
{
    public struct GlobalProperties
    {
        //SELVETRO product features
        public static string SYSTEM_PROFILE_POLICY = "SYSTEM_PROFILE_POLICY";
        public static string DEFAULT_USER_ACCESS_POLICY = "DEFAULT_USER_ACCESS_POLICY";
        public static string DEFAULT_LICENSE = "DEFAULT_LICENSE";

        //BizTalk properties
        public static string MS_BIZTALK_VERSION = "MS_BIZTALK_VERSION";
        public static string MS_BIZTALK_EDITION = "MS_BIZTALK_EDITION";
        public static string MS_BIZTALK_INSTALL_LOCATION = "MS_BIZTALK_INSTALL_LOCATION";

        //Notifier setting properties
        public static string SMTP_SETTING = "SMTP_SETTING";
        public static string GATEWAY_SETTING = "GATEWAY_SETTING";
        public static string EMAIL_FORMAT = "EMAIL_FORMAT";

        /// <summary>
        /// The keys from here down sit under no group comment, and the order of fields in this
        /// struct has no effect on their values.
        /// </summary>
        public static string BHM_TOOL_DIRECTORY = "BHM_TOOL_DIRECTORY";
        public static string EVENT_LOG_MON_FILTER = "EVENT_LOG_MON_FILTER";
        public static string HPOM_SETTING = "HPOM_SETTING";
        public static string AD_PATH = "AD_PATH";
        /// <summary>
        /// Its default further down is one comma-separated string of five sizes, not a number.
        /// </summary>
        public static string MAX_MATCHES_LIST = "MAX_MATCHES_LIST";
        public static string CUSTOM_SQL_MAX_ROW_COUNT = "CUSTOM_SQL_MAX_ROW_COUNT";
        public static string SYSTEM_TIME_ZONE_ID = "SYSTEM_TIME_ZONE_ID";
        public static string SYSTEM_DATE_TIME_FORMAT = "SYSTEM_DATE_TIME_FORMAT";
        public static string MAX_ATTACHMENT_COUNT = "MAX_ATTACHMENT_COUNT";
        public static string MAX_ATTACHMENT_SIZE_IN_MB = "MAX_ATTACHMENT_SIZE_IN_MB";
        public static string ARCHIVE_LOCATION = "ARCHIVE_LOCATION";
        public static string LIVE_FEED_POLLING_INTERVAL = "LIVE_FEED_POLLING_INTERVAL";
        public static string LIVE_FEED_DISPLAY_COUNT = "LIVE_FEED_DISPLAY_COUNT";
        public static string IS_LIVE_FEED_ENABLED = "IS_LIVE_FEED_ENABLED";
        public static string NEWRELIC_LICENSE = "NEWRELIC_LICENSE";
        public static string ESB_EXCEPTION_URL = "ESB_EXCEPTION_URL";
        public static string ESB_EXCEPTION_ACTIONTYPES = "ESB_EXCEPTION_ACTIONTYPES";
        public static string SERVER_DOWNLOAD_PATH = "SERVER_DOWNLOAD_PATH";
        public static string IS_GROUPBY_DESCRIPTION = "IS_GROUPBY_DESCRIPTION";
        public static string EMAIL_ERROR_DESCRIPTION_LIST_COUNT = "EMAIL_ERROR_DESCRIPTION_LIST_COUNT";
        public static string EMAIL_ERROR_DESCRIPTION_CHAR_COUNT = "EMAIL_ERROR_DESCRIPTION_CHAR_COUNT";
        public static string AUTOCORRECT_RESET_INTERVAL = "AUTOCORRECT_RESET_INTERVAL";
        public static string IS_NTUSERGROUP_CACHE_ENABLED = "IS_NTUSERGROUP_CACHE_ENABLED";
        public static string DEFAULT_EMAIL_TEMPLATE = "DEFAULT_EMAIL_TEMPLATE";
        public static string REPORTING_EMAIL_TEMPLATE = "REPORTING_EMAIL_TEMPLATE";
        public static string ADMIN_USERS_EMAIL = "ADMIN_USERS_EMAIL";
        public static string ADMIN_NOTIFICATION_CHANNELS = "ADMIN_NOTIFICATION_CHANNELS";
        public static string IS_ALERT_ON_MONITOR_ERROR = "IS_ALERT_ON_MONITOR_ERROR";
        public static string DATA_MONITORING_DASHBOARD_FILTERS = "DATA_MONITORING_DASHBOARD_FILTERS";
        public static string BAM_TIME_ZONE_ID = "BAM_TIME_ZONE_ID";
        public static string SERVICE_ACCOUNT_CREDENTIAL = "SERVICE_ACCOUNT_CREDENTIAL";
        public static string QUERY_TIMEOUT = "QUERY_TIMEOUT";
        public static string SYSTEM_ALERT_EMAIL_TEMPLATE = "SYSTEM_ALERT_EMAIL_TEMPLATE";
        public static string SYSTEM_ALERT_SCHEDULE = "SYSTEM_ALERT_SCHEDULE";
        public static string SYSTEM_ALERT_TRIGGER = "SYSTEM_ALERT_TRIGGER";
        public static string DYNATRACE_LICENSE = "DYNATRACE_LICENSE";
        public static string QUERY_MAX_COUNT = "QUERY_MAX_COUNT";
        public static string NO_OF_SQL_SERVERS = "NO_OF_SQL_SERVERS";
        public static string RENRETRO_HOSTED_URL = "RENRETRO_HOSTED_URL";
    }
    /// <summary>
    /// DESCRIPTION_LIST_COUNT, DESCRIPTION_DISPLAY_CHARS and MAX_MATCHES_COUNT have no key of the
    /// same name in GlobalProperties; the other nine defaults each have one.
    /// </summary>
    public struct GlobalPropertiesDefault
    {
        //Feature defaults
        public static string MAX_MATCHES_LIST = "10,25,50,100,200";
        /// <summary>
        /// The list on the line above splits on commas into 10, 25, 50, 100 and 200, in ascending
        /// order; the largest is far below MAX_MATCHES_COUNT of 5000.
        /// </summary>
        public static int CUSTOM_SQL_MAX_ROW_COUNT = 300;
        /// <summary>
        /// A Windows time zone id, the form that TimeZoneInfo.FindSystemTimeZoneById accepts on
        /// Windows.
        /// </summary>
        public static string SYSTEM_TIME_ZONE_ID = "GMT Standard Time";
        /// <summary>
        /// A .NET custom format: a two-digit day, the full month name from the formatting culture,
        /// a four-digit year, then 24-hour time with seconds.
        /// </summary>
        public static string SYSTEM_DATE_TIME_FORMAT = "dd MMMM yyyy HH:mm:ss";
        public static int MAX_ATTACHMENT_COUNT = 10;
        public static int MAX_ATTACHMENT_SIZE_IN_MB = 10;
        public static int DESCRIPTION_LIST_COUNT = 10;
        public static int DESCRIPTION_DISPLAY_CHARS = 2000;
        public static int QUERY_TIMEOUT = 30;
        public static int MAX_MATCHES_COUNT = 5000;
        public static int AUTOCORRECT_RESET_INTERVAL = 10;
        /// <summary>
        /// QUERY_MAX_COUNT is 100, far below the MAX_MATCHES_COUNT of 5000 two lines up; the two
        /// are separate values.
        /// </summary>
        public static int QUERY_MAX_COUNT = 100;
    }
}
