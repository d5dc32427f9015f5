/*
 * Runs one WQL query against a WMI namespace on a local or remote machine and returns the result
 * collection. Each call builds fresh connection options, scope and searcher. An instance holds
 * only optional credentials and a timeout taken from Constants.TIMEOUT_IN_SECONDS.
 */
#region using directives

using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Management;

#endregion

namespace Zalvofen.RenreTro.BusinessService.Managers.Wmi
{
    internal class WmiManager
    {
        private String _userName;
        private String _password;
        private TimeSpan _timeout;
        
        internal WmiManager()
        {
            _timeout = new TimeSpan(0, 0, Constants.TIMEOUT_IN_SECONDS);               
        }

        internal WmiManager(String userName, String password)
        {
            _userName = userName;
            _password = password;
            _timeout = new TimeSpan(0, 0, Constants.TIMEOUT_IN_SECONDS);
        }

        /// <summary>
        /// ReturnImmediately lets the search return before results arrive, so errors can appear
        /// later while the caller enumerates the collection.
        /// </summary>
        internal ManagementObjectCollection ExecuteQuery(String wmiNameSpace, String server, String query)
        {
            ConnectionOptions options = new ConnectionOptions
            {
                Impersonation = ImpersonationLevel.Impersonate,
                Authentication = AuthenticationLevel.Default,
                EnablePrivileges = true
            };

            // Credentials are set only when both user name and password are non-empty. The
            // parameterless constructor leaves both unset, so it never supplies credentials.
            if (!String.IsNullOrEmpty(_userName) && !String.IsNullOrEmpty(_password))
            {
                options.Username = _userName;
                options.Password = _password;
            }
            options.Timeout = _timeout;

            ManagementScope scope = new ManagementScope
            {
                Options = options,
                Path = new ManagementPath()
            };

            // Only an exact empty string selects the local path \root\namespace; other values
            // produce \\server\root\namespace.
            if (server == string.Empty)
            {
                scope.Path.Path = "\\root\\" + wmiNameSpace;
            }
            else
            {
                scope.Path.Path = "\\\\" + server + "\\root\\" + wmiNameSpace;                
            }

            EnumerationOptions enumOptions = new EnumerationOptions
            {
                ReturnImmediately = true,
                Timeout = _timeout
            };

            ObjectQuery objectQuery = new ObjectQuery(query);

            ManagementObjectSearcher mos = new ManagementObjectSearcher(scope, objectQuery, enumOptions);

            return mos.Get();
        }        
    }    
}
