namespace Zalvofen.RenreTro.TroubleshooterWindows.Entities
{
    /// <summary>
    /// Holds a site's virtual directory, name, URLs and any errors met while reading them.
    /// </summary>
    public class SiteDetails
    {
        /// <summary>
        /// Holds the virtual directory name
        /// </summary>
        public string virtualDirectory;
        /// <summary>
        /// Holds the name of the site
        /// </summary>
        public string siteName;

        /// <summary>
        /// Hold the site url
        /// </summary>
        public string siteURL;

        /// <summary>
        /// Holds the admin service url
        /// </summary>
        public string adminServiceURL;

        /// <summary>
        /// Holds the collection of exception details
        /// </summary>
        public ExceptionDetailCollection exceptionDetails;

        /// <summary>
        /// Gets or sets the virtual directory name.
        /// </summary>
        public string VirtualDirectory
        {
            get
            {
                return virtualDirectory;
            }

            set
            {
                // No check is made on the value; null and empty are kept as given.
                virtualDirectory = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the site
        /// </summary>
        public string SiteName
        {
            get
            {
                return siteName;
            }

            set
            {
                siteName = value;
            }
        }

        /// <summary>
        /// Gets or sets the site url
        /// </summary>
        public string SiteURL
        {
            get
            {
                // Stored as text; nothing here checks that it is a well-formed URL.
                return siteURL;
            }

            set
            {
                siteURL = value;
            }
        }

        /// <summary>
        /// Gets or sets the admin service url
        /// </summary>
        public string AdminServiceURL
        {
            get
            {
                return adminServiceURL;
            }

            set
            {
                adminServiceURL = value;
            }
        }

        /// <summary>
        /// Gets or sets the collection of exception detail values
        /// </summary>
        internal ExceptionDetailCollection ExceptionDetails
        {
            get
            {
                // Internal, yet the same collection is reachable through the public field.
                return exceptionDetails;
            }

            set
            {
                exceptionDetails = value;
            }
        }
    }
}
