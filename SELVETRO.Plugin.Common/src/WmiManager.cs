/*
 * Runs WMI queries against the local machine or a named server, with impersonation and an optional
 * explicit user. Each manager keeps its credentials and one timeout. ExecuteQuery applies that
 * timeout both to connecting and to enumerating results.
 */
using System;
using System.Management;

namespace SELVETRO.Plugin.Common
{
    public class WmiManager
    {
        /// <summary>
        /// Stays empty unless the credential constructor is used; ExecuteQuery then connects as the
        /// current identity.
        /// </summary>
        private readonly string _userName = string.Empty;
        private readonly string _password = string.Empty;
        private readonly TimeSpan _timeout;

        /// <summary>
        /// Initialize WMI access with the current credentials and the default timeout.
        /// </summary>
        public WmiManager()
        {
            this._timeout = new TimeSpan(0, 0, Constants.TIMEOUT_IN_SECONDS);
        }

        /// <summary>
        /// Initialize WMI access with the current credentials and the given timeout in seconds.
        /// </summary>
        public WmiManager(int configTimeOut)
        {
            // The value counts whole seconds, so 90 becomes a timeout of 1 minute 30 seconds.
            this._timeout = new TimeSpan(0, 0, configTimeOut);
        }

        /// <summary>
        /// Initialize WMI access with the given Windows credentials and the default timeout.
        /// </summary>
        public WmiManager(string userName, string password)
        {
            _userName = userName;
            _password = password;

            this._timeout = new TimeSpan(0, 0, Constants.TIMEOUT_IN_SECONDS);
        }

        public ManagementObjectCollection ExecuteQuery(string wmiNameSpace, string server, string query)
        {
            ConnectionOptions connectionOptions = new System.Management.ConnectionOptions();

            connectionOptions.Impersonation = System.Management.ImpersonationLevel.Impersonate;
            connectionOptions.Authentication = System.Management.AuthenticationLevel.Default;
            connectionOptions.EnablePrivileges = true;

            // Credentials are applied only when both the user name and the password are non-empty.
            if (!string.IsNullOrEmpty(_userName) && !string.IsNullOrEmpty(_password))
            {
                connectionOptions.Username = this._userName;
                connectionOptions.Password = this._password;
            }

            connectionOptions.Timeout = this._timeout;
            ManagementScope managementScope = new System.Management.ManagementScope();
            managementScope.Options = connectionOptions;

            managementScope.Path = new System.Management.ManagementPath();
            // An empty server gives a local path such as '\root\cimv2'. Otherwise a server 'SRV1'
            // with namespace 'cimv2' gives '\\SRV1\root\cimv2'.
            if (server == "")
            {
                managementScope.Path.Path = "\\root\\" + wmiNameSpace;
            }
            else
            {
                managementScope.Path.Path = "\\\\" + server + "\\root\\" + wmiNameSpace;
            }

            EnumerationOptions enumerationOptions = new EnumerationOptions();
            // With ReturnImmediately set, Get returns before all results are fetched, so errors
            // may surface only when the caller enumerates the returned collection.
            enumerationOptions.ReturnImmediately = true;
            enumerationOptions.Timeout = this._timeout;
            ObjectQuery objectQuery = new ObjectQuery(query);

            ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(managementScope, objectQuery, enumerationOptions);
            ManagementObjectCollection managementObjectCollection = managementObjectSearcher.Get();
            return managementObjectCollection;
        }
    }
}
