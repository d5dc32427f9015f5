/*
 * Holds what was gathered about the analytics service: its install folder, service account,
 * database setting, version, the NT groups of its identity and any exceptions met along the way.
 * Each property reads and writes its public field directly, so using the field or the property has
 * the same effect.
 */
namespace Zalvofen.RenreTro.TroubleshooterWindows.Entities
{
    #region Namespace
    using System.Collections.Generic;
    #endregion

    public class AnalyticsConfiguration
    {
        #region Private Variables
        public string installationFolder;    
        /// <summary>
        /// ValidateEnviroment skips the directory and group checks when this name contains
        /// LocalSystem in any letter case. It dereferences the name to test this, so it must not be
        /// null whenever this object is present.
        /// </summary>
        public string serviceAccount;
        public string databaseConfiguration;   
        public string analyticsVersion;
        public List<string> analyticsServiceIdentityNTGroups;  
        public ExceptionDetailCollection exceptionDetails;
        #endregion

        #region Public Properties
        public string InstallationFolder
        {
            get { return installationFolder; }
            set { installationFolder = value; }
        }
        public string ServiceAccount
        {
            get { return serviceAccount; }
            set { serviceAccount = value; }
        }
        public string DatabaseConfiguration
        {
            get { return databaseConfiguration; }
            set { databaseConfiguration = value; }
        }
        public string AnalyticsVersion
        {
            get { return analyticsVersion; }
            set { analyticsVersion = value; }
        }
        public List<string> AnalyticsServiceIdentityNTGroups
        {
            get { return analyticsServiceIdentityNTGroups; }
            set { analyticsServiceIdentityNTGroups = value; }
        }
        internal ExceptionDetailCollection ExceptionDetails
        {
            get { return exceptionDetails; }
            set { exceptionDetails = value; }
        }
        #endregion
    }
}
