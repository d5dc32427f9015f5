using System.Collections.Generic;

namespace Zalvofen.RenreTro.TroubleshooterWindows.Entities
{
    /// <summary>
    /// Holds the monitoring service's install folder, account, database settings, version and group
    /// memberships.
    /// </summary>
    public class MonitoringConfiguration
    {
        /// <summary>
        /// Holds the monitoring installation folder
        /// </summary>
        public string installationFolder;

        /// <summary>
        /// Holds the monitoring service account information
        /// </summary>
        public string serviceAccount;

        /// <summary>
        /// Holds the monitoring database configuration information
        /// </summary>
        public string databaseConfiguration;

        /// <summary>
        /// Holds the monitoring version
        /// </summary>
        public string monitoringVersion;

        /// <summary>
        /// Holds the collection of network group details
        /// </summary>
        public List<string> monitoringServiceIdentityNTGroups;

        /// <summary>
        /// Holds the collection of exception details
        /// </summary>
        public ExceptionDetailCollection exceptionDetails;

        /// <summary>
        /// Gets or sets the monitoring installation folder
        /// </summary>
        public string InstallationFolder
        {
            get { return installationFolder; }
            set { installationFolder = value; }
        }

        /// <summary>
        /// Gets or sets the monitoring service account
        /// </summary>
        public string ServiceAccount
        {
            get { return serviceAccount; }
            set { serviceAccount = value; }
        }

        /// <summary>
        /// Gets or sets the value of monitoring database configuration
        /// </summary>
        public string DatabaseConfiguration
        {
            get { return databaseConfiguration; }
            set { databaseConfiguration = value; }
        }

        /// <summary>
        /// Gets or sets the monitoring website version
        /// </summary>
        public string MonitoringVersion
        {
            get
            {
                // Stored as text, so versions are compared as strings, not as numbers.
                return monitoringVersion;
            }

            set
            {
                monitoringVersion = value;
            }
        }

        /// <summary>
        /// Gets or sets the NT groups of the monitoring service identity; null until assigned and
        /// shared by reference.
        /// </summary>
        public List<string> MonitoringServiceIdentityNTGroups
        {
            get
            {
                return monitoringServiceIdentityNTGroups;
            }

            set
            {
                monitoringServiceIdentityNTGroups = value;
            }
        }

        /// <summary>
        /// Gets or sets the collection of exception details
        /// </summary>
        internal ExceptionDetailCollection ExceptionDetails
        {
            get
            {
                // Null until assigned, so readers must check for null before enumerating.
                return exceptionDetails;
            }

            set
            {
                exceptionDetails = value;
            }
        }
    }
}
