/*
 * Gathers everything found about the local installation: BizTalk details, local server
 * information, the troubleshooter version and the web, monitoring, analytics and database
 * configurations. On every run ValidateRenreTroHealth overwrites the BizTalk, web, monitoring,
 * analytics and database entries. It also copies them into its static fields for Validate.
 */
namespace Zalvofen.RenreTro.TroubleshooterWindows.Entities
{
    public class Dependencies
    {
        #region Private Variables
        public BizTalkInfo bizTalkServer;
        /// <summary>
        /// ValidateRenreTroHealth does not fill this in. It must already be set whenever a web
        /// configuration is found, because both ValidateRenreTroHealth and GetIISCheck then read
        /// windowsVersion from it.
        /// </summary>
        public LocalServerInformation localServerInfo;
        public string troubleshooterVersion;
        /// <summary>
        /// Holds the IIS details that GetIISCheck and Validate later read through the shared static
        /// state.
        /// </summary>
        public WebConfiguration bt360WebConfiguration;
        public MonitoringConfiguration bt360MonitoringConfiguration;
        public AnalyticsConfiguration bt360AnalyticsConfiguration;
        public DatabaseConfiguration bt360DatabaseConfiguration;
        #endregion

        #region Public Properties
        public BizTalkInfo BizTalkServer
        {
            get { return bizTalkServer; }
            set { bizTalkServer = value; }
        }
        public LocalServerInformation LocalServerInfo
        {
            get { return localServerInfo; }
            set { localServerInfo = value; }
        }
        public string TroubleshooterVersion
        {
            get { return troubleshooterVersion; }
            set { troubleshooterVersion = value; }
        }
        public WebConfiguration Bt360WebConfiguration
        {
            get { return bt360WebConfiguration; }
            set { bt360WebConfiguration = value; }
        }
        public MonitoringConfiguration Bt360MonitoringConfiguration
        {
            get { return bt360MonitoringConfiguration; }
            set { bt360MonitoringConfiguration = value; }
        }
        public AnalyticsConfiguration Bt360AnalyticsConfiguration
        {
            get { return bt360AnalyticsConfiguration; }
            set { bt360AnalyticsConfiguration = value; }
        }
        public DatabaseConfiguration Bt360DatabaseConfiguration
        {
            get { return bt360DatabaseConfiguration; }
            set { bt360DatabaseConfiguration = value; }
        }
        #endregion
    }
}
