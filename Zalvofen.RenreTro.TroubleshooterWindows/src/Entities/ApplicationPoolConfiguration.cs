/*
 * Describes the IIS application pool behind the web site: 32-bit support, the virtual directory's
 * handler mappings, the pool identity and its NT groups, the pool name and its .NET version.
 * GetIISCheck turns these values into IIS statuses, and Validate checks the identity and fills in
 * its groups.
 */
namespace Zalvofen.RenreTro.TroubleshooterWindows.Entities
{
    #region Namespace
    using System.Collections.Generic;
    #endregion

    public class ApplicationPoolConfiguration
    {
        #region Private Variables       
        public bool enabled32BitApplications;
        /// <summary>
        /// GetIISCheck needs two or more entries here for a Good handler status. An empty list that
        /// is not null makes the pool status Warning.
        /// </summary>
        public List<IISHandlerMapping> virtualDirectorySvcHandleMappings;
        public string appPoolIdentity;
        public List<string> appPoolIdentityNTGroups;
        public string appPoolName;
        /// <summary>
        /// GetIISCheck searches for this text, ignoring case, inside each mapping's
        /// scriptProcessor, so it must not be null when mappings exist.
        /// </summary>
        public string appPoolNETVersion;
        #endregion

        #region Public Properties       
        public bool Enabled32BitApplications
        {
            get { return enabled32BitApplications; }
            set { enabled32BitApplications = value; }
        }
        public List<IISHandlerMapping> VirtualDirectorySvcHandleMappings
        {
            get { return virtualDirectorySvcHandleMappings; }
            set { virtualDirectorySvcHandleMappings = value; }
        }
        public string AppPoolIdentity
        {
            get { return appPoolIdentity; }
            set { appPoolIdentity = value; }
        }
        public List<string> AppPoolIdentityNTGroups
        {
            get { return appPoolIdentityNTGroups; }
            set { appPoolIdentityNTGroups = value; }
        }
        public string AppPoolName
        {
            get { return appPoolName; }
            set { appPoolName = value; }
        }
        public string AppPoolNETVersion
        {
            get { return appPoolNETVersion; }
            set { appPoolNETVersion = value; }
        }
        #endregion
    }
}
