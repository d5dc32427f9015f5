/*
 * Runs WQL queries against a local or remote WMI namespace and returns the raw
 * ManagementObjectCollection. The credentials and timeout set by the constructor are shared by
 * both query methods, which differ mainly in authentication level. The two static helpers create a
 * credential-less instance per call and reduce one query's rows to a flag or a host name.
 */
using System;
using System.Management;

namespace Zalvofen.RenreTro.Common.WMI
{
    public class WMIManager
    {
        /// <summary>
        /// These stay null with the parameterless constructor, so queries then run under the
        /// calling process's identity.
        /// </summary>
        private string _userName;
        private string _password;
        /// <summary>
        /// Fixed at construction from Constants.TIMEOUT_IN_SECONDS, so 7 gives 00:00:07, and used
        /// for both connecting and enumerating.
        /// </summary>
        private TimeSpan _timeout;

        public WMIManager()
        {
            _timeout = new TimeSpan(0, 0, Constants.TIMEOUT_IN_SECONDS);
        }

        /// <summary>
        /// Credentials are applied only if both are non-empty, so a user name with an empty
        /// password falls back to the caller's identity.
        /// </summary>
        public WMIManager(string userName, string password)
        {
            _userName = userName;
            _password = password;
            _timeout = new TimeSpan(0, 0, Constants.TIMEOUT_IN_SECONDS);
        }

        /// <summary>
        /// Builds the connection options, scope and searcher, then runs the query with Default
        /// authentication. With ReturnImmediately set, rows are fetched as the caller enumerates
        /// the returned collection.
        /// </summary>
        public System.Management.ManagementObjectCollection ExecuteQuery(string wmiNameSpace, string server, string query)
        {
            System.Management.ConnectionOptions connection = new System.Management.ConnectionOptions
            {
                Impersonation = ImpersonationLevel.Impersonate,
                Authentication = AuthenticationLevel.Default,
                EnablePrivileges = true
            };

            if (!string.IsNullOrEmpty(_userName) && !string.IsNullOrEmpty(_password))
            {
                connection.Username = _userName;
                connection.Password = _password;
            }

            connection.Timeout = _timeout;

            System.Management.ManagementScope scope = new System.Management.ManagementScope { Options = connection, Path = new ManagementPath() };

            // Only an exactly empty string means local. With wmiNameSpace "cimv2", "" gives
            // \root\cimv2 and "NODE1" gives \\NODE1\root\cimv2.
            if (server == "")
            {
                scope.Path.Path = @"\root\" + wmiNameSpace;
            }
            else
            {
                scope.Path.Path = @"\\" + server + @"\root\" + wmiNameSpace;
            }

            System.Management.EnumerationOptions cimomOptions = new System.Management.EnumerationOptions
            {
                ReturnImmediately = true,
                Timeout = _timeout
            };

            System.Management.ObjectQuery Query = new System.Management.ObjectQuery(query);

            // Sets ReturnImmediately again on the searcher's own options, matching cimomOptions.
            System.Management.ManagementObjectSearcher queryProcess = new System.Management.ManagementObjectSearcher(scope, Query, cimomOptions)
            {
                Options =
                {
                    ReturnImmediately = true
                }
            };

            ManagementObjectCollection WMIQueryResult = queryProcess.Get();
            return WMIQueryResult;
        }
        /// <summary>
        /// Follows the same steps as ExecuteQuery but requests PacketPrivacy authentication, the
        /// level the mscluster caller below relies on, and passes cimomOptions unchanged.
        /// </summary>
        public System.Management.ManagementObjectCollection ExecuteQueryCluster(string wmiNameSpace, string server, string query)
        {
            System.Management.ConnectionOptions connection = new System.Management.ConnectionOptions
            {
                Impersonation = ImpersonationLevel.Impersonate,
                Authentication = AuthenticationLevel.PacketPrivacy,
                EnablePrivileges = true
            };

            if (!string.IsNullOrEmpty(_userName) && !string.IsNullOrEmpty(_password))
            {
                connection.Username = _userName;
                connection.Password = _password;
            }

            connection.Timeout = _timeout;

            System.Management.ManagementScope scope = new System.Management.ManagementScope { Options = connection, Path = new ManagementPath() };

            if (server == "")
            {
                scope.Path.Path = @"\root\" + wmiNameSpace;
            }
            else
            {
                scope.Path.Path = @"\\" + server + @"\root\" + wmiNameSpace;
            }

            System.Management.EnumerationOptions cimomOptions = new System.Management.EnumerationOptions
            {
                ReturnImmediately = true,
                Timeout = _timeout
            };

            System.Management.ObjectQuery Query = new System.Management.ObjectQuery(query);

            System.Management.ManagementObjectSearcher queryProcess = new System.Management.ManagementObjectSearcher(scope, Query, cimomOptions);

            ManagementObjectCollection WMIQueryResult = queryProcess.Get();
            return WMIQueryResult;
        }
        /// <summary>
        /// Returns true if any Win32_SystemServices link mentions ClusSvc; the loop keeps going
        /// after a match.
        /// </summary>
        public static bool GetMonitoringServerState(string serverName)
        {
            bool isClusterEnabled = false;
            WMIManager managementclass = new WMIManager();
            var collection = managementclass.ExecuteQuery("cimv2", serverName, "SELECT PartComponent FROM Win32_SystemServices");
            foreach (var item in collection)
            {
                if (item["PartComponent"].ToString().Contains("ClusSvc"))
                {
                    isClusterEnabled = true;
                }

            }

            return isClusterEnabled;
        }
        public static string GetClusteredServerOwnerNode(string serverName)
        {
            // Stays empty when the query returns no resource groups.
            string monitoringServerName = string.Empty;
            WMIManager managementclass = new WMIManager();
            var collectionResult = managementclass.ExecuteQueryCluster("mscluster", serverName, "SELECT * FROM MSCluster_ResourceGroup");
            foreach (var item in collectionResult)
            {
                // Each row overwrites the value, so the __SERVER system property of the last group
                // is returned.
                monitoringServerName = Convert.ToString(item["__SERVER"]);
            }
            return monitoringServerName;
        }
    }
}
