/*
 * Holds the database work behind tracking-data collection: building the expanded counter list and
 * gathering counter values for one environment's time window. MaintainDtaCounters pairs each
 * master counter with every artifact of its instance type in each admin-table environment, inserts
 * combinations not yet stored, and returns the list read back from the database. Process runs a
 * generated query per monitored counter against the environment's tracking database and turns each
 * value column into a data row. It resolves each row to an expanded counter id from that list, and
 * rows with no matching entry are dropped. Failures are logged per counter, and the gathered rows
 * are inserted in one call.
 */
using Zalvofen.RenreTro.Analytics.Utility.Common;
using Zalvofen.RenreTro.Analytics.Utility.Database;
using System;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System.Collections.Generic;
using Zalvofen.RenreTro.Analytics.Database;
using System.Data.SqlClient;
using Zalvofen.RenreTro.Analytics.Utility.Logging;

using B360Database = Zalvofen.RenreTro.Analytics.Utility.Database.B360Database;

using Databases = Zalvofen.RenreTro.Analytics.Utility.Database.Databases;
namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.TrackingDataFunctions
{
    static class TrackingFunctions
    {
        static string className = "TrackingFunctions";
        /// <summary>
        /// Logs and returns without collecting when the environment id is null or empty; the window
        /// bounds are passed unchanged to the query builder.
        /// </summary>
        internal static void Process(BizTalkEnvironmentSetting environment, List<in_DtaCounters_Expanded> expandedCountersList,DateTime previousRunTime, DateTime currentRunTime)
        {
            var environmentId = environment.id;
            if (string.IsNullOrEmpty(environmentId))
            {
                LogError("Process", string.Format("Could not get environment Id", environmentId));
                return;
            }

            LogInfo("Process", String.Format("Collecting tracking data from {0} environment", environment.id.ToString()));
            try
            {
                //Get all monitored DTA Counters
                List<in_DtaCounterMaster> dtaCountersMonitoredList = B360Database.PerfDataDB.GetMonitoredDtaCounterList(environmentId);
                // The tracking database's instance and name are looked up through the
                // environment's management database, and the connection uses Windows integrated
                // security.
                var trackingDbDetails = Databases.BizTalkDTADb.GetTrackingDbDetails(environment.mgmtDbSqlInstanceName, environment.mgmtDbName);
                var connectioString = string.Format("Data Source={0};Initial Catalog={1};Integrated Security=True;Persist Security Info=False", trackingDbDetails.SqlInstanceName, trackingDbDetails.DatabaseName);

                // Collects rows from all counters so they are written in a single insert after the
                // loop.
                List<in_DtaCounterData> trackings = new List<in_DtaCounterData>();

                foreach(in_DtaCounterMaster counter in dtaCountersMonitoredList)
                {
                    // Any error for one counter, including an empty query, is logged by the inner
                    // catch and the loop continues with the next counter.
                    try
                    {
                        string query = string.Empty;
                        query = Analytics.ActivitiesImpl.TrackingData.TrackingQueryBuilder.GetTrackingQuery(counter.CategoryName, counter.CounterFriendlyName, counter.InstanceType, previousRunTime, currentRunTime);
                        if(!string.IsNullOrEmpty(query))
                        {
                            // A new connection is opened for each counter and is disposed by the
                            // using block even if the query throws.
                            using (SqlConnection connection = new SqlConnection(connectioString))
                            {
                                SqlCommand cmd = new SqlCommand();
                                cmd.CommandText = query;
                                cmd.Connection = connection;
                                // Allows up to 120 seconds per query instead of the SqlCommand
                                // default of 30.
                                cmd.CommandTimeout = 120;
                                connection.Open();
                                SqlDataReader sr = cmd.ExecuteReader();

                                while (sr.Read())
                                {
                                    // Column 0 holds the sample time and column 1 the instance id;
                                    // every later column is one counter value, named by its
                                    // column. With FieldCount 5, i runs 5, 4, 3 and reads columns
                                    // 4, 3 and 2, giving three rows per record; with fewer than
                                    // three columns nothing is added.
                                    for (int i = sr.FieldCount; i >= 3; i--)
                                    {
                                        in_DtaCounterData data = new in_DtaCounterData();
                                        data.CollectedDateTime = sr.GetDateTime(0);
                                        var instanceId = sr[1].ToString();
                                        // Parses the cell's text form, so a NULL or non-numeric
                                        // cell throws and ends this counter's reading; rows
                                        // already added from earlier records stay in the batch.
                                        data.Value = decimal.Parse(sr[i - 1].ToString());
                                        var counterName = sr.GetName(i - 1);
                                        // A result of -1 means no cached expanded counter matches,
                                        // so the value is not kept.
                                        data.PerfCounterExpandedId = GetExpandedCounterId(counter.CategoryName, counter.CounterFriendlyName, counterName, counter.InstanceType, instanceId, environmentId, expandedCountersList);
                                        if (data.PerfCounterExpandedId >= 0)
                                        {
                                            trackings.Add(data);
                                        }
                                    }
                                }                                                               
                                connection.Close();
                            }
                        }
                        else
                        {
                            throw new Exception("Could not find query string");
                        }
                    }
                    catch(Exception ex)
                    {
                        LogError(string.Format("Tracking Data collection Failure for Category: {0}, Counter: {1}, Instance: {2}", counter.CategoryName, counter.CounterFriendlyName, counter.InstanceType),
                            string.Format("Exception: {0}", ex));
                    }
                }
                // Runs even when every counter failed, in which case an empty list is passed.
                B360Database.PerfDataDB.InsertDtaCounterData(trackings);
            }
            catch (Exception ex)
            {
                // Catches failures outside the per-counter loop, such as reading the monitored
                // list, resolving the tracking database or the final insert, so no exception
                // reaches the caller.
                LogError("Tracking Data collection Failure", string.Format("Exception: {0}", ex));
            }           
        }

        /// <summary>
        /// Reads the stored expanded and master lists once up front. Each new combination is
        /// checked against both the stored list and the entries already queued in this run.
        /// </summary>
        internal static List<in_DtaCounters_Expanded> MaintainDtaCounters()
        {
            LogInfo("MaintainDtaCounters", "Stated DTA Counter List Maintainance");
            var existingExpandedCounters = B360Database.PerfDataDB.GetDtaCounterExpandedList();
            var counterMasters = B360Database.PerfDataDB.GetDtaCounterMasterList();
            List<in_DtaCounters_Expanded> newCounters = new List<in_DtaCounters_Expanded>();
            using (var context = new AnalyticsDatabaseDataContext(Constants.RENRETROCONNECTIONSTRING))
            {
                // Environments come from the admin table without the license filtering Execute
                // applies, so counters are expanded for every listed environment.
                foreach (var environment in context.selvetro_admin_BizTalkEnvironments)
                {
                    // All seven artifact lists are fetched for each environment, whether or not
                    // any master counter uses that instance type.
                    List<in_ArtifactName> ports = new List<in_ArtifactName>();
                    ports = Databases.BizTalkDTADb.GetDtaPorts(environment);

                    List<in_ArtifactName> schemas = new List<in_ArtifactName>();
                    schemas = Databases.BizTalkDTADb.GetDtaSchemas(environment);

                    List<in_ArtifactName> adapters = new List<in_ArtifactName>();
                    adapters = Databases.BizTalkDTADb.GetAdapters(environment);

                    List<in_ArtifactName> hosts = new List<in_ArtifactName>();
                    hosts = Databases.BizTalkDTADb.GetHosts(environment);

                    List<in_ArtifactName> msgBoxNames = new List<in_ArtifactName>();
                    msgBoxNames = Databases.BizTalkDTADb.GetMsgBoxes(environment);

                    List<in_ArtifactName> pipelines = new List<in_ArtifactName>();
                    pipelines = Databases.BizTalkDTADb.GetPipelines(environment);

                    List<in_ArtifactName> orch = new List<in_ArtifactName>();
                    orch = Databases.BizTalkDTADb.GetOrchestrations(environment);

                    foreach (var counter in counterMasters)
                    {
                        // Matching is exact and case-sensitive, and a master counter with any
                        // other InstanceType value produces no expanded entries.
                        switch (counter.InstanceType)
                        {
                            case "Port":
                                AddNewCounter(counter, ports, environment.EnvironmentId, existingExpandedCounters, newCounters);
                                break;

                            case "Schema":
                                AddNewCounter(counter, schemas, environment.EnvironmentId, existingExpandedCounters, newCounters);
                                break;

                            case "Adapter":
                                AddNewCounter(counter, adapters, environment.EnvironmentId, existingExpandedCounters, newCounters);
                                break;

                            case "Host":
                                AddNewCounter(counter, hosts, environment.EnvironmentId, existingExpandedCounters, newCounters);
                                break;

                            case "MsgBox":
                                AddNewCounter(counter, msgBoxNames, environment.EnvironmentId, existingExpandedCounters, newCounters);
                                break;

                            case "Pipeline":
                                AddNewCounter(counter, pipelines, environment.EnvironmentId, existingExpandedCounters, newCounters);
                                break;

                            case "Orchestration":
                                AddNewCounter(counter, orch, environment.EnvironmentId, existingExpandedCounters, newCounters);
                                break;
                        }
                    }
                }
                // The insert happens only when something is new. The list is read back either way,
                // so the returned entries carry DtaCounterExpandedId values, which the entries
                // built here never set.
                if (newCounters.Count > 0)
                {
                    B360Database.PerfDataDB.InsertExpandedDtaCounters(newCounters);
                    LogInfo("maintainExpandedList", string.Format("Added {0} DTA Counters", newCounters.Count));
                }
            }
            return B360Database.PerfDataDB.GetDtaCounterExpandedList();
        }

        /// <summary>
        /// Builds one candidate per artifact; every artifact kind supplies its PortName and PortId,
        /// which become InstanceName and InstanceId.
        /// </summary>
        private static void AddNewCounter(in_DtaCounterMaster counter, List<in_ArtifactName> instances, Guid environmentId, List<in_DtaCounters_Expanded> existingExpandedCounters, List<in_DtaCounters_Expanded> countersToAdd)
        {
            foreach (in_ArtifactName instance in instances)
            {
                in_DtaCounters_Expanded newCounter = new in_DtaCounters_Expanded()
                {
                    CategoryName = counter.CategoryName,
                    CounterFriendlyName = counter.CounterFriendlyName,
                    CounterName = counter.CounterName,
                    InstanceName = instance.PortName,
                    InstanceId = instance.PortId,
                    InstanceType = counter.InstanceType,
                    EnvironmentId = environmentId
                };
                // True means the candidate matches nothing stored or queued, so a repeated
                // artifact within the same run is queued only once.
                if (CheckCounterExists(newCounter, environmentId, existingExpandedCounters, countersToAdd))
                {
                    countersToAdd.Add(newCounter);
                }
            }
        }

        /// <summary>
        /// Finds the first cached entry matching on six fields by linear search; InstanceName is
        /// not compared. The environment string is parsed to a Guid only for entries whose other
        /// five fields match. A malformed string makes new Guid throw FormatException, which
        /// Process's per-counter catch logs.
        /// </summary>
        private static int GetExpandedCounterId(string categoryName, string counterFriendlyName, string counterName, string InstanceType, string InstanceId, string environmentId, List<in_DtaCounters_Expanded> expandedCountersList)
        {
            var returnValue = expandedCountersList.Find(c => c.CategoryName == categoryName && c.CounterName == counterName && c.CounterFriendlyName == counterFriendlyName && c.InstanceType == InstanceType && c.InstanceId == InstanceId && c.EnvironmentId == new Guid(environmentId));
            if(returnValue == null)
            {
                return -1;
            }
            else
            {
                return returnValue.DtaCounterExpandedId;
            }
        }

        /// <summary>
        /// Returns true only when no entry in either list matches on all compared fields, meaning
        /// the candidate should be added.
        /// </summary>
        private static bool CheckCounterExists(in_DtaCounters_Expanded newCounter, Guid EnvironmentId, List<in_DtaCounters_Expanded> existingExpandedCounters, List<in_DtaCounters_Expanded> countersToAdd)
        {
            var exists = false;
            if (existingExpandedCounters.Find(c => c.EnvironmentId == EnvironmentId && c.CounterName == newCounter.CounterName && c.CounterFriendlyName == newCounter.CounterFriendlyName && c.CategoryName == newCounter.CategoryName && c.EnvironmentId == newCounter.EnvironmentId && c.InstanceName == newCounter.InstanceName && c.InstanceType == newCounter.InstanceType && c.InstanceId == newCounter.InstanceId) == null)
            {
                if (countersToAdd.Exists(c => c.EnvironmentId == EnvironmentId && c.CounterName == newCounter.CounterName && c.CounterFriendlyName == newCounter.CounterFriendlyName && c.CategoryName == newCounter.CategoryName && c.EnvironmentId == newCounter.EnvironmentId && c.InstanceName == newCounter.InstanceName && c.InstanceType == newCounter.InstanceType && c.InstanceId == newCounter.InstanceId) == false)
                {
                    exists = true;
                }
            }
            return exists;
        }
        /// <summary>
        /// Each helper logs under the tracking-data service type with the prefix
        /// "TrackingFunctions:method." before the message.
        /// </summary>
        private static void LogInfo(string methodName, string message)
        {
            Logger.Info(AnalyticsServiceType.TrackingDataActivity, string.Format("{0}:{1}. {2}", className, methodName, message));
        }

        private static void LogWarning(string methodName, string message)
        {
            Logger.Warn(AnalyticsServiceType.TrackingDataActivity, string.Format("{0}:{1}. {2}", className, methodName, message));
        }

        private static void LogError(string methodName, string message)
        {
            Logger.Error(AnalyticsServiceType.TrackingDataActivity, string.Format("{0}:{1}. {2}", className, methodName, message));
        }
    }
}
