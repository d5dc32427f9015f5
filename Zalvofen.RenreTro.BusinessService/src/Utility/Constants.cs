namespace Zalvofen.RenreTro.BusinessService.Utility
{
    /// <summary>
    /// Fixed names and limits of the business service. Values that the code base gives elsewhere
    /// (event log name, timeout, Topics group, LocalSystem, service exe names) are taken from there.
    /// </summary>
    internal struct Constants
    {
        internal const string EVENTLOG_SOURCE = "RenreTro Web";
        internal const string EVENTLOG_LOG = "Application";
        internal const int TIMEOUT_IN_SECONDS = 7;

        /// <summary>
        /// Environment id of entries that belong to no environment (the empty Guid, as the audit
        /// history uses).
        /// </summary>
        internal const string GlobalEnvironmentId = "00000000-0000-0000-0000-000000000000";

        internal const string RenreTroMonitoringService = "Zalvofen.RenreTro.InfoTrack.Service.exe";
        internal const string RenreTroAnalyticsService = "RenreTro.Analytics.exe";
        internal const string DefaultNTServiceLogOnAs = "LocalSystem";

        internal const string TopicsGroupName = "Topics";
        internal const string DefaultDashboardName = "Default";
        internal const string SQLQueryWidget = "SQLQueryWidget";
        internal const string Tracking = "Tracking";
        internal const string AS2 = "AS2";

        /// <summary>
        /// Description of the row in the DB version history that holds the installed version.
        /// </summary>
        internal const string InstalledVersion = "Installed";

        internal const string DefaultUserProfileAvatar = "images/profile/default-avatar.png";
        internal const string ProfileSettingsFilePath = @"images\profile";
        internal const string NotificationChannelsFilePath = "Notifier";
        internal const string NotificationChannelsLogoFilePath = @"images\notification-channels";
        internal const string CustomWidgetsLogoFilePath = @"images\custom-widgets";

        /// <summary>
        /// SQL servers allowed for monitoring when no explicit cap is stored: any tier, and the
        /// platinum tier.
        /// </summary>
        internal const int NORMAL_TIER_COUNT = 1;
        internal const int PLATINUM_TIER_COUNT = 5;
        internal const string PlatinumLicense = "Platinum";

        internal const string LicenseContactEmail = "licensing@vendor.example";

        /// <summary>
        /// Placeholder for the mail service key stored as the default SMTP password.
        /// </summary>
        internal const string SendGridAPIKey = "<SENDGRID_API_KEY>";
    }
}
