/*
 * Lists the Windows services on a server over WMI and hands the list to a routine that checks
 * monitored services and starts or stops them. The flag from GetMonitoringServerState picks one of
 * two paths. On the cluster path it reads every 'Generic Service' cluster resource, looks up the
 * preferred nodes of each resource group, and queries matching services on those other nodes. It
 * then merges them with all services of the queried node and marks which ones count as clustered.
 * ExecuteNTServiceOperation matches each monitored service against this list and drives it toward
 * its expected state through ServiceController.
 */
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.NTServices.Common.EntityObjects;
using Zalvofen.RenreTro.Common.WMI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Text.RegularExpressions;

namespace SELVETRO.Plugin.NTServices
{
    /// <summary>
    /// Has no fields and only static members, so nothing is shared between calls except what WMI
    /// and the service control manager return.
    /// </summary>
    class Helper
    {
        #region NTServices

        /// <summary>
        /// Builds the service list for serverName. The result is always a fresh collection sorted
        /// by displayName; on the cluster path it can hold entries for several nodes, each carrying
        /// its own serverName.
        /// </summary>
        internal static Common.EntityObjects.NTServices GetNTServices(string serverName)
        {
            // If the owner-node lookup below throws, the flag is cleared and the server is treated
            // as standalone rather than failing the whole call.
            var isServerInCluster = WMIManager.GetMonitoringServerState(serverName);

            if (isServerInCluster)
            {
                try
                {
                    // From here on serverName is the owner node, so the cluster queries, the local
                    // service query and the serverName stored on local services all use that node.
                    serverName = WMIManager.GetClusteredServerOwnerNode(serverName);
                }
                catch (Exception)
                {
                    isServerInCluster = false;
                }
            }

            // Services of the queried node go here; services found on other preferred nodes are
            // collected in the next list and merged in later.
            var returnNTServices = new Common.EntityObjects.NTServices();
            var returnClusteredSpecificNTServices = new Common.EntityObjects.NTServices();

            var wMIManagerInstance = new WMIManager();

            if (isServerInCluster)
            {
                // Each resource row becomes one ClusteredNTService that is used only for matching
                // and is never returned.
                var clusterResources = wMIManagerInstance.ExecuteQueryCluster(@"mscluster", serverName, @"Select * from MSCluster_Resource where Type = 'Generic Service'");
                var clusteredNTServices = new ClusteredNTServices();
                foreach (ManagementObject clusterResource in clusterResources)
                {
                    // The underlying service name of a Generic Service resource is read from the
                    // ServiceName value inside this embedded PrivateProperties object.
                    ManagementBaseObject mngClusterBaseobject = (ManagementBaseObject)clusterResource.Properties["PrivateProperties"].Value;
                    clusteredNTServices.AddRange(new ClusteredNTServices()
                    {
                        new ClusteredNTService()
                        {
                            // name holds the owner group name, not a service name; the
                            // preferred-node query below uses it as the resource group key. State
                            // becomes Running whenever Convert.ToBoolean treats the raw value as
                            // true, for example any nonzero number.
                            name = Convert.ToString(clusterResource["OwnerGroup"]).Trim(),
                            serverName = Convert.ToString(clusterResource["OwnerNode"]).Trim(),
                            displayName = Convert.ToString(clusterResource["Name"]).Trim(),
                            serviceName = Convert.ToString(mngClusterBaseobject.Properties["ServiceName"].Value),
                            clusterType = ClusterType.Cluster,
                            state = (Convert.ToBoolean(clusterResource["State"]) ? NTServiceState.Running : NTServiceState.Stopped),
                        }
                    });
                }
                // Remembers only the most recent node whose query threw a COMException. A later
                // preferred node with that same name is skipped, so the same failing node is not
                // queried again right after it failed.
                string lastOwnerNodeName = string.Empty;
                foreach (var clusterService in clusteredNTServices)
                {
                    // The group name is escaped so a quote or backslash in it cannot end the WQL
                    // string literal early.
                    string qery = "select * from MSCluster_ResourceGroupToPreferredNode where GroupComponent='MSCluster_ResourceGroup.Name=\"" + EscapeWqlValue(clusterService.name) + "\"'";
                    var ownedNodes = wMIManagerInstance.ExecuteQueryCluster(@"mscluster", serverName, qery);

                    foreach (var objItem in ownedNodes)
                    {
                        var mngClusterBaseobject = (ManagementObject)objItem;
                        MatchCollection ownedNode = Regex.Matches(mngClusterBaseobject.Properties["PartComponent"].Value.ToString(), "\"([^\"]*)\"", RegexOptions.IgnoreCase);

                        foreach (var ownedNodeName in ownedNode)
                        {
                            var nodeName = ownedNodeName.ToString().Replace("\"", "");
                            if (nodeName.Trim().ToUpperInvariant() != serverName.Trim().ToUpperInvariant())
                            {
                                if ((lastOwnerNodeName == string.Empty) || (lastOwnerNodeName.Trim().ToUpperInvariant() != nodeName.Trim().ToUpperInvariant()))
                                {
                                    try
                                    {
                                        // Matches a service when its display name contains the
                                        // resource name (LIKE with % on both sides) or its Name
                                        // equals the resource's ServiceName exactly. Example:
                                        // resource name "Print" would match any service whose
                                        // display name contains "Print".
                                        string query = @"Select Name,DisplayName, ProcessId,StartMode, State, StartName FROM Win32_Service where DisplayName Like'%" + EscapeWqlValue(clusterService.displayName) + "%'OR Name = '" + EscapeWqlValue(clusterService.serviceName) + @"'";
                                        var queryCollection = wMIManagerInstance.ExecuteQuery("CIMV2", nodeName, query);

                                        returnClusteredSpecificNTServices.AddRange(
                                            from ManagementObject queryObj in queryCollection
                                            select new NTService()
                                            {
                                                // Services found on another node keep that node as
                                                // serverName and are flagged Cluster from the start.
                                                name = Convert.ToString(queryObj["Name"]).Trim(),
                                                serverName = nodeName,
                                                displayName = Convert.ToString(queryObj["DisplayName"]).Trim(),
                                                processId = Convert.ToInt32(queryObj["ProcessId"]),
                                                state = Helper.ConvertToNTServiceState(queryObj["State"]),
                                                startMode = Helper.ConvertToNTServiceStartMode(queryObj["StartMode"]),
                                                clusterType = ClusterType.Cluster,
                                                logOnAs = queryObj["StartName"] != null ? Convert.ToString(queryObj["StartName"]).Trim() : Constants.DefaultNTServiceLogOnAs
                                            });
                                    }
                                    catch (COMException)
                                    {
                                        // Only COMException is caught; any other failure here
                                        // leaves GetNTServices and reaches the caller.
                                        lastOwnerNodeName = nodeName;
                                    }

                                }
                            }
                        }
                    }
                }

                // Reads every service on the queried node and flags each one NonCluster; the
                // passes below upgrade some of them to Cluster.
                var queryCollectionNodeOwn = wMIManagerInstance.ExecuteQuery("CIMV2", serverName, "SELECT Name,DisplayName, ProcessId,StartMode, State, StartName FROM Win32_Service");

                var ownedNTServices = new Common.EntityObjects.NTServices();
                returnNTServices.AddRange(
                    from ManagementObject queryObj in queryCollectionNodeOwn
                    select new NTService()
                    {
                        name = Convert.ToString(queryObj["Name"]).Trim(),
                        serverName = serverName,
                        displayName = Convert.ToString(queryObj["DisplayName"]).Trim(),
                        processId = Convert.ToInt32(queryObj["ProcessId"]),
                        state = Helper.ConvertToNTServiceState(queryObj["State"]),
                        startMode = Helper.ConvertToNTServiceStartMode(queryObj["StartMode"]),
                        clusterType = ClusterType.NonCluster,
                        logOnAs = queryObj["StartName"] != null ? Convert.ToString(queryObj["StartName"]).Trim() : Constants.DefaultNTServiceLogOnAs
                    }
                    );

                // Reclassification happens only when at least one Generic Service resource was
                // found. Without one, the node's services stay NonCluster even on the cluster
                // path.
                if (clusteredNTServices.Any())
                {
                    if (returnClusteredSpecificNTServices != null && returnClusteredSpecificNTServices.Any())
                    {
                        foreach (var ntService in returnClusteredSpecificNTServices)
                        {
                            // Local entries always carry serverName and remote ones carry another
                            // node name, so the server test always passes. In effect, any local
                            // service that shares a name with one found on another preferred node
                            // is marked Cluster.
                            var configuredNTServices = returnNTServices.Where(configuredNTService =>
                                                       configuredNTService.name.Trim().ToUpper() == ntService.name.Trim().ToUpper() &&
                                                       configuredNTService.serverName.Trim().ToUpperInvariant() != ntService.serverName.Trim().ToUpperInvariant()).ToList();

                            if (configuredNTServices.Any())
                            {
                                foreach (var configNTService in configuredNTServices)
                                {
                                    configNTService.clusterType = ClusterType.Cluster;
                                }
                            }
                        }
                        // Remote entries are appended only after the pass above, so that pass
                        // compares only local entries against them.
                        returnNTServices.AddRange(returnClusteredSpecificNTServices);
                    }

                    // Second pass over the merged list. A service is marked Cluster when its name
                    // equals a resource's ServiceName or its displayName equals the resource Name,
                    // compared without case after trimming.
                    foreach (var ntService in returnNTServices)
                    {
                        var configuredNTServices = clusteredNTServices.Where(configuredNTService =>
                                   (configuredNTService.serviceName.ToUpper().Trim() == ntService.name.ToUpper().Trim() ||
                                   configuredNTService.displayName.ToUpper().Trim() == ntService.displayName.ToUpper().Trim())).ToList();
                        if (configuredNTServices.Any())
                        {
                            foreach (var configNTService in configuredNTServices)
                            {
                                ntService.clusterType = ClusterType.Cluster;
                            }
                        }
                    }
                }

                // Sorted with the default string comparer on displayName, so entries with the same
                // display name on different nodes end up next to each other.
                ownedNTServices.AddRange(returnNTServices.OrderBy(objNTServices => objNTServices.displayName).ToArray());
                return ownedNTServices;
            }
            else
            {
                // Standalone path: the same full service query with no cluster lookups, and every
                // entry flagged NonCluster.
                var queryCollectionNodeOwn = wMIManagerInstance.ExecuteQuery(@"CIMV2", serverName, @"SELECT Name,DisplayName, ProcessId,StartMode, State, StartName FROM Win32_Service");

                var ownedNTServices = new Common.EntityObjects.NTServices();
                returnNTServices.AddRange(
                    from ManagementObject queryObj in queryCollectionNodeOwn
                    select new NTService()
                    {
                        name = Convert.ToString(queryObj["Name"]).Trim(),
                        serverName = serverName,
                        displayName = Convert.ToString(queryObj["DisplayName"]).Trim(),
                        processId = Convert.ToInt32(queryObj["ProcessId"]),
                        state = Helper.ConvertToNTServiceState(queryObj["State"]),
                        startMode = Helper.ConvertToNTServiceStartMode(queryObj["StartMode"]),
                        clusterType = ClusterType.NonCluster,
                        logOnAs = queryObj["StartName"] != null ? Convert.ToString(queryObj["StartName"]).Trim() : Constants.DefaultNTServiceLogOnAs
                    }
                    );
                ownedNTServices.AddRange(returnNTServices.OrderBy(objNTServices => objNTServices.displayName).ToArray());
                return ownedNTServices;
            }
        }

        /// <summary>
        /// Backslashes are doubled before quotes are escaped; the other order would double the
        /// backslash added in front of each quote. Example: a'b\c becomes a\'b\\c. Null in gives
        /// null out.
        /// </summary>
        private static string EscapeWqlValue(string value)
        {
            return value?.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Compares the text in lower case. Any value other than running or stopped, including
        /// null, which Convert.ToString turns into an empty string, maps to Unknown.
        /// </summary>
        internal static NTServiceState ConvertToNTServiceState(object val)
        {
            var state = Convert.ToString(val);
            if (state.ToLower() == "running")
            {
                return NTServiceState.Running;
            }
            else if (state.ToLower() == "stopped")
            {
                return NTServiceState.Stopped;
            }
            else
            {
                return NTServiceState.Unknown;
            }
        }

        /// <summary>
        /// Same scheme for start mode: only Auto, Disabled and Manual are recognised. Other WMI
        /// values such as Boot or System map to Unknown.
        /// </summary>
        internal static NTServiceStartMode ConvertToNTServiceStartMode(object val)
        {
            var state = Convert.ToString(val);
            if (state.ToLower() == "auto")
            {
                return NTServiceStartMode.Auto;
            }
            else if (state.ToLower() == "disabled")
            {
                return NTServiceStartMode.Disabled;
            }
            else if (state.ToLower() == "manual")
            {
                return NTServiceStartMode.Manual;
            }
            else
            {
                return NTServiceStartMode.Unknown;
            }
        }

        /// <summary>
        /// Returns error issues first, then one issue per correction. isAutoCorrected is true when
        /// at least one start or stop was attempted, even if a later step threw.
        /// </summary>
        internal static List<Issue> ExecuteNTServiceOperation(Guid alarmId, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, BizTalkEnvironmentSetting settings, MonitoringNTServices ntServices, out bool isAutoCorrected)
        {
            var issueList = new List<Issue>();
            var warningList = new List<string>();
            isAutoCorrected = false;

            try
            {
                // The live list is fetched once and uses monitorGroupName as the server. For a
                // clustered group it can therefore also hold services from other preferred nodes.
                Common.EntityObjects.NTServices configuredNTServices = Helper.GetNTServices(monitorGroupName);
                foreach (MonitoringNTService ntService in ntServices)
                {
                    // A service counts as the same one only when both display name and server
                    // match, ignoring case. The first match in displayName order wins.
                    var matchedNTService = (from configuredNTService in configuredNTServices
                                            where string.Equals(configuredNTService.displayName, ntService.displayName, StringComparison.CurrentCultureIgnoreCase) &&
                                                  string.Equals(configuredNTService.serverName, ntService.serverName, StringComparison.CurrentCultureIgnoreCase)
                                            select configuredNTService).FirstOrDefault(configNTService => configNTService != null);

                    // A monitored service with no live match produces an error and gets no
                    // correction attempt.
                    if (matchedNTService == null)
                    {
                        issueList.Add(new Issue
                        {
                            IssueType = IssueType.Error,
                            IssueDescription =
                                $"Configured NT Service {ntService.name}. No longer exist in the Server {monitorGroupName}. So cannot change state."
                        });
                        continue;
                    }

                    if (ntService.setToExpectedState)
                    {
                        // Captured before any start or stop so the message reports the state the
                        // service had before it was changed.
                        NTServiceState matchedNTServiceState = matchedNTService.state;
                        if (ntService.expectedState == ExpectedMonitoringState.Running && matchedNTService.state != NTServiceState.Running)
                        {
                            // The auto-correct count is recorded before the start call, so it goes
                            // up even when starting then throws.
                            DatabaseManager.IncreaseAutoCorrectCount(alarmId, new Guid(settings.Id), monitorGroupType, monitorGroupName, monitorName, ntService.name, ntService.serverName);
                            // Running and Stopped act on monitorGroupName, while AtleastOneActive
                            // below acts on ntService.serverName. expectedState holds one value,
                            // so at most one of the three branches runs per service.
                            StartNTService(monitorGroupName, ntService.name);
                            warningList.Add(
                                $"{ntService.displayName} (on server: {monitorGroupName}). State changed from '{matchedNTServiceState}' to '{ntService.expectedState}' by monitoring service");
                            isAutoCorrected = true;
                        }

                        if (ntService.expectedState == ExpectedMonitoringState.Stopped && matchedNTService.state != NTServiceState.Stopped)
                        {
                            DatabaseManager.IncreaseAutoCorrectCount(alarmId, new Guid(settings.Id), monitorGroupType, monitorGroupName, monitorName, ntService.name, ntService.serverName);
                            StopNTService(monitorGroupName, ntService.name);
                            warningList.Add(
                                $"{ntService.displayName} (on server: {monitorGroupName}). State changed from '{matchedNTServiceState}' to '{ntService.expectedState}' by monitoring service");
                            isAutoCorrected = true;
                        }

                        // AtleastOneActive starts the service on the node stored with the
                        // monitored service.
                        if (ntService.expectedState == ExpectedMonitoringState.AtleastOneActive && matchedNTService.state != NTServiceState.Running)
                        {
                            DatabaseManager.IncreaseAutoCorrectCount(alarmId, new Guid(settings.Id), monitorGroupType, monitorGroupName, monitorName, ntService.name, ntService.serverName);
                            StartNTService(ntService.serverName, ntService.name);
                            warningList.Add(
                                $"{ntService.displayName} (on server: {ntService.serverName}). State changed from '{matchedNTServiceState}' to '{ExpectedMonitoringState.Running}' by monitoring service");
                            isAutoCorrected = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, from the service query or from a start or stop, ends the loop.
                // Services after it are not processed, but corrections already logged are still
                // reported below.
                issueList.Add(new Issue
                {
                    IssueType = IssueType.Error,
                    IssueDescription = $"Exception raised while trying to set SQL Job to expected state. Ex:{ex}"
                });
            }


            // Correction notices are reported with IssueType.Error and come after any real errors
            // in the list.
            issueList.AddRange(warningList.Select(warningString => new Issue { IssueType = IssueType.Error, IssueDescription = warningString }));

            return issueList;
        }

        /// <summary>
        /// Removes the last underscore-separated segment. Example: "svc_1a2b" gives "svc" and
        /// "a_b_c" gives "a_b"; a name with no underscore comes back unchanged.
        /// </summary>
        internal static string GetPerUserServiceName(string serviceName)
        {
            string[] serviceNameParts = serviceName.Split('_');
            if (serviceNameParts.Count() > 1)
            {
                serviceNameParts = serviceNameParts.Take(serviceNameParts.Count() - 1).ToArray();
            }

            return string.Join("_", serviceNameParts);
        }

        /// <summary>
        /// Uses a new ServiceController per call, aimed at the remote machine. If the wait times
        /// out it throws, and that exception reaches the catch in ExecuteNTServiceOperation.
        /// </summary>
        private static void StartNTService(string serverName, string serviceName)
        {
            ServiceController sc = new ServiceController();
            sc.MachineName = serverName;
            sc.ServiceName = serviceName;
            sc.Start();
            // Blocks until the service reports Running, for at most 20 seconds.
            sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromMilliseconds(20000));
        }

        /// <summary>
        /// Mirrors StartNTService. Stop and the timed wait throw on failure, so the caller's catch
        /// handles a service that will not stop.
        /// </summary>
        private static void StopNTService(string serverName, string serviceName)
        {
            ServiceController sc = new ServiceController();
            sc.MachineName = serverName;
            sc.ServiceName = serviceName;
            sc.Stop();
            // Blocks until the service reports Stopped, for at most 20 seconds.
            sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMilliseconds(20000));
        }

        #endregion
    }
}
