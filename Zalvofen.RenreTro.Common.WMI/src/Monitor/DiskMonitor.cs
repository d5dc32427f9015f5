/*
 * Asks a server over WMI whether the cluster service is among its system services and which host
 * answers for its cluster resource groups. Each method builds its own WMIManager under the
 * caller's identity and reads every result row.
 */
using System;

namespace Zalvofen.RenreTro.Common.WMI.Monitor
{
    public class DiskMonitor
    {
        public static bool GetMonitoringServerState(string serverName)
        {
            bool isClusterEnabled = false;
            WMIManager managementclass = new WMIManager();
            var collection = managementclass.ExecuteQuery("cimv2", serverName, "SELECT PartComponent FROM Win32_SystemServices");
            foreach (var item in collection)
            {
                // A match on any row sets the flag, and later rows cannot clear it.
                if (item["PartComponent"].ToString().Contains("ClusSvc"))
                {
                    isClusterEnabled = true;
                }

            }

            return isClusterEnabled;
        }
        public static string GetClusteredServerOwnerNode(string serverName)
        {
            string monitoringServerName = string.Empty;
            WMIManager managementclass = new WMIManager();
            var collectionResult = managementclass.ExecuteQueryCluster("mscluster", serverName, "SELECT * FROM MSCluster_ResourceGroup");
            foreach (var item in collectionResult)
            {
                // Each row overwrites the name, so the last group wins, and no groups leaves it
                // empty.
                monitoringServerName = Convert.ToString(item["__SERVER"]);
            }
            return monitoringServerName;
        }
    }
}
