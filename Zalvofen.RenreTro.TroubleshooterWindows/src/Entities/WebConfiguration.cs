namespace Zalvofen.RenreTro.TroubleshooterWindows.Entities
{
    /// <summary>
    /// Holds the website's install folder, account, database, version, site, application pool and
    /// feature flags.
    /// </summary>
    public class WebConfiguration
    {
        /// <summary>
        /// Holds the site installation folder
        /// </summary>
        public string installationFolder;

        /// <summary>
        /// Holds the website service account
        /// </summary>
        public string serviceAccount;

        /// <summary>
        /// Holds the website database configuration
        /// </summary>
        public string databaseConfiguration;

        /// <summary>
        /// Holds the Website version
        /// </summary>
        public string webVersion;

        /// <summary>
        /// Holds the site details
        /// </summary>
        public SiteDetails site;

        /// <summary>
        /// Holds the site application pool details
        /// </summary>
        public ApplicationPoolConfiguration applicationPoolConfig;

        /// <summary>
        /// Holds the value whether asp.NET framework is installed or not
        /// </summary>
        public bool aspNETInstalled;

        /// <summary>
        /// Holds the value whether windows authentication is enabled or not
        /// </summary>
        public bool windowsAuthEnabled;

        /// <summary>
        /// Holds the value indicating whether WCF HTTP activation is enabled or not
        /// </summary>
        public bool wcfHTTPActivation;

        /// <summary>
        /// Holds the value whether web static content is enabled or not
        /// </summary>
        public bool staticContentEnabled;

        /// <summary>
        /// Holds the collection of exception details
        /// </summary>
        public ExceptionDetailCollection exceptionDetails;

        /// <summary>
        /// Gets or sets the site installation folder
        /// </summary>
        public string InstallationFolder
        {
            get { return installationFolder; }
            set { installationFolder = value; }
        }

        /// <summary>
        /// Gets or sets the website service account
        /// </summary>
        public string ServiceAccount
        {
            get { return serviceAccount; }
            set { serviceAccount = value; }
        }

        /// <summary>
        /// Gets or sets the value of website database configuration
        /// </summary>
        public string DatabaseConfiguration
        {
            get { return databaseConfiguration; }
            set { databaseConfiguration = value; }
        }

        /// <summary>
        /// Gets or sets the website version
        /// </summary>
        public string WebVersion
        {
            get
            {
                // Stored as text, so two versions are compared as strings.
                return webVersion;
            }

            set
            {
                webVersion = value;
            }
        }

        /// <summary>
        /// Gets or sets the site details
        /// </summary>
        public SiteDetails Site
        {
            get
            {
                // Shares the SiteDetails object by reference; null until assigned.
                return site;
            }

            set
            {
                site = value;
            }
        }

        /// <summary>
        /// Gets or sets the site application pool details
        /// </summary>
        public ApplicationPoolConfiguration ApplicationPoolConfig
        {
            get
            {
                // Shares the application pool object by reference; null until set.
                return applicationPoolConfig;
            }

            set
            {
                applicationPoolConfig = value;
            }
        }

        /// <summary>
        /// Gets or sets the value indicating whether .NET framework is enabled or not
        /// </summary>
        public bool ASPNETInstalled
        {
            get
            {
                // False by default, so unset reads the same as not installed.
                return aspNETInstalled;
            }

            set
            {
                aspNETInstalled = value;
            }
        }

        /// <summary>
        /// Gets or sets the value indicating whether windows authentication is enabled or not
        /// </summary>
        public bool WindowsAuthEnabled
        {
            get
            {
                // False by default, so unset reads the same as disabled.
                return windowsAuthEnabled;
            }

            set
            {
                windowsAuthEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets the value indication if WCF HTTP Activation is enabled or not
        /// </summary>
        public bool WCFHTTPActivation
        {
            get
            {
                // False by default until the check has run.
                return wcfHTTPActivation;
            }

            set
            {
                wcfHTTPActivation = value;
            }
        }

        /// <summary>
        /// Gets or sets the property indicating whether static content is enabled or not for site
        /// </summary>
        public bool StaticContentEnabled
        {
            get
            {
                // False by default, so an unchecked site reads as not enabled.
                return staticContentEnabled;
            }

            set
            {
                staticContentEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets the collection of exception details
        /// </summary>
        public ExceptionDetailCollection ExceptionDetails
        {
            get
            {
                // Public here, unlike the internal ExceptionDetails on the other classes.
                return exceptionDetails;
            }

            set
            {
                exceptionDetails = value;
            }
        }
    }
}
