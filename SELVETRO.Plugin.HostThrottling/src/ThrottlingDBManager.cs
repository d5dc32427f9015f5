/*
 * Reads throttling samples and the collection job's state from the database named by the
 * configured connection string, and builds the list of in-process BizTalk hosts from WMI and the
 * management database. GetBizTalkHosts calls GetBizTalkHostInstances, which queries
 * MSBTS_HostInstance and maps the raw numbers through GetHostType, GetHostInstanceStatus and
 * GetHostInstanceClusterType into BizTalkHostInstance objects. Those objects are then grouped by
 * host name into BizTalkHost objects, and each host's handler and orchestration flags are looked
 * up by its adm_Host Id. GetThrottlingData and checkThrottlingDataCollectionIsRunning are separate
 * single queries that share the static connection string. GetBizTalkHosts turns any exception into
 * a null list, and GetThrottlingData returns null when no sample falls in the window.
 */
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.HostThrottling.Common;
using SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects;
using Microsoft.BizTalk.SnapIn.Framework;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;

namespace SELVETRO.Plugin.HostThrottling
{
    internal static class ThrottlingDBManager
    {
        /// <summary>
        /// Read once when the type is first used; a missing "RenreTroConnectionString" entry makes
        /// the type initializer fail on every later call.
        /// </summary>
        private static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;
        //Getting all the data necessary for doing threshold calculations
        internal static Tuple<int, double> GetThrottlingData(BizTalkEnvironmentSetting environment,
            string serverName,
            string hostName,
            ThrottlingType throttlingType,
            DateTime startUTCTime,
            DateTime endUTCTime
            )
        {
            // Picks the earliest sample in the window, because rows are sorted by TimeStamp
            // ascending and only one is taken. Both bounds are inclusive, so a row stamped exactly
            // at endUTCTime still qualifies.
            var cmd = new SqlCommand("SELECT TOP(1) [State],[ThrottlingType],[Duration] FROM " + SqlTableNames.selvetro_td_Throttling + " WHERE ThrottlingType=@throttlingType AND ServerName = @serverName AND HostName=@hostName AND EnvironmentId=@environmentId AND [TimeStamp] >= @startTime AND [TimeStamp] <= @endTime ORDER BY [TimeStamp] ASC")
            {
                CommandType = CommandType.Text
            };

            // Every filter value is bound as a parameter, and the environment Id is wrapped in
            // SqlGuid to match the UniqueIdentifier type.
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.Id);

            cmd.Parameters.Add("@throttlingType", SqlDbType.NVarChar);
            cmd.Parameters["@throttlingType"].Value = throttlingType;

            cmd.Parameters.Add("@serverName", SqlDbType.NVarChar);
            cmd.Parameters["@serverName"].Value = serverName;

            cmd.Parameters.Add("@hostName", SqlDbType.NVarChar);
            cmd.Parameters["@hostName"].Value = hostName;


            cmd.Parameters.Add("@startTime", SqlDbType.DateTime);
            cmd.Parameters["@startTime"].Value = startUTCTime;

            cmd.Parameters.Add("@endTime", SqlDbType.DateTime);
            cmd.Parameters["@endTime"].Value = endUTCTime;

            // A null table, a missing Rows collection or zero rows all mean there is no sample in
            // the window, and the caller gets null instead of a tuple.
            var resulTable = DatabaseManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            if (resulTable == null || resulTable.Rows == null || resulTable.Rows.Count == 0)
            {
                return null;
            }

            // Item1 is State and Item2 is Duration, both read from the single row. A DBNull in
            // either column makes Convert throw here.
            return Tuple.Create(Convert.ToInt32(resulTable.Rows[0]["State"]), Convert.ToDouble(resulTable.Rows[0]["Duration"]));

        }
        //Get all Biztalk Host Instances from the given Mgmt DB Name
        private static List<BizTalkHostInstance> GetBizTalkHostInstances(BizTalkEnvironmentSetting settings)
        {
            // The provider is built from the management database's SQL instance and name, and is
            // queried for MSBTS_HostInstance objects.
            var wmiBizTalk = new WmiProvider(settings.MgmtDbSqlInstanceName, settings.MgmtDbName);
            // String.Format gets no arguments here, so the filter is the literal text, which
            // admits cluster instance types 0 through 3.
            var wmiQuery = String.Format("ClusterInstanceType='0' or ClusterInstanceType='1' or ClusterInstanceType='2' or ClusterInstanceType='3'");

            var queryResult = wmiBizTalk.SelectRemote("MSBTS_HostInstance", wmiQuery);

            List<BizTalkHostInstance> hostInstLstObj = new List<BizTalkHostInstance>();

            foreach (System.Management.ManagementObject hostInstanceMgt in queryResult)
            {
                // GetHostType throws for any HostType other than 1 or 2, which stops the whole
                // loop. Through GetBizTalkHosts, that exception becomes a null host list.
                var hostType = GetHostType(Convert.ToInt32(hostInstanceMgt["HostType"]));
                var clusterType = Convert.ToInt32(hostInstanceMgt["ClusterInstanceType"]);

                var hostInstance = new BizTalkHostInstance
                {
                    hostName = Convert.ToString(hostInstanceMgt["HostName"]),
                    hostType = hostType,
                    isDisabled = Convert.ToBoolean(hostInstanceMgt["IsDisabled"]),
                    serverName = Convert.ToString(hostInstanceMgt["RunningServer"]),
                    status = GetHostInstanceStatus(Convert.ToInt32(hostInstanceMgt["ServiceState"]), hostType),
                    clusterType = GetHostInstanceClusterType(clusterType, hostType)
                };
                // Type 3 instances pass the WMI filter but are not added here, so only types 0, 1
                // and 2 reach the result, even though their clusterType was mapped above.
                if (clusterType == 0 || clusterType == 1 || clusterType == 2)
                {
                    hostInstLstObj.Add(hostInstance);
                }
            }
            return hostInstLstObj;
        }

        // Check if the ThrottlingdataCollection service is running in the Analytics service
        internal static bool checkThrottlingDataCollectionIsRunning()
        {
            // Both flags default to false, so a null column counts as not paused and not running.
            bool isRunning = false;
            bool isPaused = false;
            var cmd = new SqlCommand(@"SELECT 
                          [ServiceFriendlyName]
                         ,[ServiceType]
                         ,[Description]
                         ,[PollingInterval]
                         ,[IsPaused]
                         ,[IsRunning]
                         ,[StartedTime]
                         ,[StoppedTime]
                         ,[LastExecutionTime]
                         ,[IsLastExecutionSuccess]
                         ,[LastException]
                     FROM " + SqlTableNames.selvetro_analytics_service + @" WITH(NOLOCK)
                     where ServiceType = 'ThrottlingActivity'");

            var resultTable = DatabaseManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            // When no ThrottlingActivity row exists, the job is treated as not running.
            if (resultTable == null || resultTable.Rows.Count == 0)
            {
                return false;
            }

            // Only the first row is read when several match.
            if (resultTable.Rows[0]["IsPaused"] != DBNull.Value)
            {
                isPaused = Convert.ToBoolean(resultTable.Rows[0]["IsPaused"]);
            }
            if (resultTable.Rows[0]["IsRunning"] != DBNull.Value)
            {
                isRunning = Convert.ToBoolean(resultTable.Rows[0]["IsRunning"]);
            }

            // The job counts as running only when IsRunning is true and IsPaused is not true. For
            // example, IsRunning 1 with IsPaused 1 gives false, and IsRunning 1 with IsPaused NULL
            // gives true.
            return !isPaused && isRunning;

        }
        // Take only those BizTalk Hosts which are In-Process, aggregate them by host name and prepare the BizTalkHost List
        internal static List<BizTalkHost> GetBizTalkHosts(BizTalkEnvironmentSetting setting)
        {
              // Integrated-security connection to the management database, used for the per-host
              // Id and handler lookups below. The WMI query goes through its own provider.
              var connectionString = "Data Source=" + setting.MgmtDbSqlInstanceName + ";Database=" + setting.MgmtDbName + ";Connection Timeout=30;INTEGRATED SECURITY=sspi";
             var biztalkHostList = new List<BizTalkHost>();
            try
            {
                // Only in-process instances are kept, then grouped so that each host name yields
                // one BizTalkHost holding all of its instances from every server. Isolated hosts
                // never appear in the result.
                biztalkHostList = GetBizTalkHostInstances(setting)
                                .Where(hostInstances => hostInstances.hostType == BizTalkHostType.InProcess)
                                .GroupBy(host => host.hostName)
                                .Select(host => new BizTalkHost
                                {
                                    hostName = host.Key
                                    ,
                                    biztalkHostInstances = host.ToList()
                                }).ToList();
                biztalkHostList.ForEach(host =>
                {
                    // Each host opens its own connection for the Id lookup. Three more scalar
                    // queries then run through DatabaseManager with the same connection string.
                    int hostId;
                    using (var connection = new SqlConnection(connectionString))
                    using (var hostIdCommand = new SqlCommand("select Id from adm_Host where Name=@hostName", connection))
                    {
                        hostIdCommand.Parameters.Add("@hostName", SqlDbType.NVarChar).Value = (object)host.hostName ?? DBNull.Value;
                        connection.Open();
                        // The cast assumes the name exists in adm_Host. If no row is found,
                        // ExecuteScalar returns null and the cast throws, and the catch below
                        // discards the whole list, not just this host.
                        hostId = (int)hostIdCommand.ExecuteScalar();
                    }
                    // Each flag is true when at least one row references the host Id. For example,
                    // two send handlers give a count of 2, so isSendHandlersPresent is true.
                    host.isReceiveHandlersPresent = (int)DatabaseManager.ExecuteScalar(connectionString, string.Format("SELECT COUNT(*) FROM adm_ReceiveHandler WITH (NOLOCK) WHERE HostId='{0}'", hostId)) > 0;
                    host.isSendHandlersPresent = (int)DatabaseManager.ExecuteScalar(connectionString, string.Format("SELECT COUNT(*) FROM adm_SendHandler WITH (NOLOCK) WHERE HostId={0}", hostId)) > 0;
                    host.isOrchestrationsPresent = (int)DatabaseManager.ExecuteScalar(connectionString, string.Format("SELECT COUNT(*) FROM bts_orchestration WITH (NOLOCK) WHERE nAdminHostID={0}", hostId)) > 0;
                }
                );
            }
            catch (Exception)
            {
                // dont add anything if executing the query has any issues
                biztalkHostList = null;
            }
            // Null means some lookup threw an exception. An empty list means no in-process host
            // instance was found, and callers see these as two different results.
            return biztalkHostList;
        }
        //To Get the BizTalkHosType depending on hosttype value
        private static BizTalkHostType GetHostType(int hostType)
        {
            // 1 maps to InProcess and 2 maps to Isolated. There is no fallback value, so any other
            // number throws.
            if (hostType == 1)
            {
                return BizTalkHostType.InProcess;
            }
            else if (hostType == 2)
            {
                return BizTalkHostType.Isolated;
            }
            else
            {
                throw new Exception("Unknown host type");
            }
        }
        //To Get the BizTalkHostInstnaceStatus depending on hosttype and service state value
        private static BizTalkHostInstanceStatus GetHostInstanceStatus(int serviceState, BizTalkHostType hostType)
        {
            // Isolated hosts get NotApplicable whatever their service state is.
            if (hostType == BizTalkHostType.Isolated)
            {
                return BizTalkHostInstanceStatus.NotApplicable;
            }
            else
            {
                // Every pending state and state 8 count as Started, so only 1 gives Stopped and
                // only 7 gives Paused. Values outside 1 to 8 give Unknown.
                switch (serviceState)
                {
                    case 1:
                        return BizTalkHostInstanceStatus.Stopped;
                    case 2: //Start Pending
                        return BizTalkHostInstanceStatus.Started;
                    case 3: // Stop Pending
                        return BizTalkHostInstanceStatus.Started;
                    case 4:// Running
                        return BizTalkHostInstanceStatus.Started;
                    case 5:// Continue Pending
                      return BizTalkHostInstanceStatus.Started;
                    case 6:// Paused Pending
                        return BizTalkHostInstanceStatus.Started;
                    case 7: // Paused
                        return BizTalkHostInstanceStatus.Paused;
                    case 8:// UnknownHostInstanceStatus
                        return BizTalkHostInstanceStatus.Started;
                    default:
                        return BizTalkHostInstanceStatus.Unknown;
                }
            }
        }
        //To Get the BizTalkHostClusterType depending on clusterType and hostType value
        private static ClusterType GetHostInstanceClusterType(int clusterType, BizTalkHostType hostType)
        {
            // Isolated hosts are always reported as UnClustered, whatever the cluster value is.
            if (hostType == BizTalkHostType.Isolated)
            {
                return ClusterType.UnClustered;
            }
            else
            {
                // 0 gives UnClustered, and 1, 2 and 3 all give Clustered. Any other value gives
                // Unknown.
                switch (clusterType)
                {
                    case 0:
                        return ClusterType.UnClustered;
                    case 1:
                    case 2:
                    case 3:
                        return ClusterType.Clustered;
                    default:
                        return ClusterType.Unknown;
                }
            }
        }
    }
    /// <summary>
    /// One mapped WMI host instance; serverName is taken from RunningServer.
    /// </summary>
    internal class BizTalkHostInstance
    {
        public BizTalkHostType hostType { get; set; }
        public String serverName { get; set; }
        public String hostName { get; set; }
        public Boolean isDisabled { get; set; }
        public ClusterType clusterType { get; set; }
        public BizTalkHostInstanceStatus status { get; set; }
    }
    /// <summary>
    /// A host name with its in-process instances, plus whether any receive handler, send handler or
    /// orchestration references its Id.
    /// </summary>
    internal class BizTalkHost
    {
        public String hostName { get; set; }
        public Boolean isSendHandlersPresent { get; set; }
        public Boolean isReceiveHandlersPresent { get; set; }
        public Boolean isOrchestrationsPresent { get; set; }
        public List<BizTalkHostInstance> biztalkHostInstances { get; set; }
    }

}
