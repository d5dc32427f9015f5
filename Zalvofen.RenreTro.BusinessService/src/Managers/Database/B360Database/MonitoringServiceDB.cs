/*
 * Reads and updates two monitoring tables behind the RenreTro connection string: a per-service
 * table and a high-availability server table. GetMonitoringServiceHealth combines both reads. It
 * takes the newest service execution time and queries the state of the monitoring service on the
 * chosen server through NTServicesHandler. BringMonitoringServerActive and
 * ManageMonitoringServices write back, each running its updates inside one transaction scope that
 * is completed only after every statement has run. All members are static and share only the
 * connection string read at type initialisation, so no call order is required.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.Transactions;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    public class MonitoringServiceDb
    {
        /// <summary>
        /// Read once when the type initialises; a missing "RenreTroConnectionString" entry makes
        /// the type unusable rather than failing per call.
        /// </summary>
        private static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        /// <summary>
        /// Builds a health summary from two checks: whether the newest LastExecutionTime across all
        /// services is more than five minutes old, and whether the monitoring service on the active
        /// server reports state 0. Returns null when the service query yields no rows, so callers
        /// must handle a null result.
        /// </summary>
        public static MonitoringServiceHealth GetMonitoringServiceHealth()
        {
            var isMonitoringServiceRunning = false;
            var isLastExecutionOver = false;

            var monitoringServices = GetMonitoringServices();
            var monitoringServers = new MonitoringServers();

            var monitoringServer = new MonitoringServer();
            var ntServicesMonitor = new NTServices();

            if (monitoringServices.Any())
            {
                // Rows with a NULL LastExecutionTime were given the base date string by
                // GetMonitoringServices, so they decide the maximum only when every row is NULL.
                var lastUpdatedMonitoringServiceDateTime = monitoringServices.Select(ms => Helper.ConvertToDateTime(ms.lastExecutiongDateTime)).Max();
                // The test is strictly greater than five minutes against DateTime.UtcNow. If the
                // newest execution was at 10:00, a check at 10:05 gives 5.0 and stays false, while
                // a check at 10:07 gives 7 and sets the flag.
                if (DateTime.UtcNow.Subtract(lastUpdatedMonitoringServiceDateTime).TotalMinutes > 5)
                {
                    isLastExecutionOver = true;
                }

                monitoringServers = GetMonitoringServers();
                if (monitoringServers.Count > 0)
                {
                    // Uses the row flagged CurrentlyActive, and if none is flagged falls back to
                    // the first row returned. The server query has no ORDER BY, so that first row
                    // is whichever one the database yields first.
                    var activeMonitoringServers =
                        (monitoringServers.FirstOrDefault(p => p.currentlyActive) ?? monitoringServers.First()).registeredServerName;
                    var monServices = NTServicesHandler.GetNTService(activeMonitoringServers,
                        Constants.RenreTroMonitoringService);


                    // Only the first entry returned for that server is inspected. The running flag
                    // is set only when its state casts to 0; any other value leaves it false.
                    if ((int)monServices[0].state == 0)
                    {
                        isMonitoringServiceRunning = true;
                    }

                }
                else
                {
                    // With no server rows the running flag stays false, while the execution-age
                    // result computed above still stands.
                    isMonitoringServiceRunning = false;
                }

                // lastExecutionTime is the same newest instant that the five-minute check used,
                // converted back to a UTC string.
                var monitoringServiceHealth = new MonitoringServiceHealth
                                              {
                                                  isLastExecutionOver5Minutes = isLastExecutionOver,
                                                  isMonitoringServiceRunning = isMonitoringServiceRunning,
                                                  lastExecutionTime = Helper.ConvertToUTCDateTimeString(lastUpdatedMonitoringServiceDateTime)
                                              };

                return monitoringServiceHealth;
            }

            return null;
        }

        internal static MonitoringServices GetMonitoringServices()
        {

            // Rows whose type is PerfDataActivity are left out, and the rest come back sorted by
            // ServiceFriendlyName.
            var selectQuery = string.Format(
                "SELECT [ServiceFriendlyName],[Description],[InfotrackServiceType],[PollingInterval],[IsPaused],[IsRunning],[StartedTime],[StoppedTime],[LastExecutionTime],[IsLastExecutionSuccess],[LastException] FROM {0} WHERE InfotrackServiceType <> 'PerfDataActivity' ORDER BY [ServiceFriendlyName]",
                SqlTableNames.selvetro_mon_Service);

            var manager = new DatabaseManager();
            var dataTable = manager.ExecuteSQLQuery(RenreTroConnectionString, selectQuery);
            var monitoringServices = new MonitoringServices();

            foreach (DataRow dr in dataTable.Rows)
            {
                // PollingInterval is divided by 1000 with integer division, so 30000 becomes 30
                // and 1500 becomes 1. A NULL Description is turned into an empty string
                // explicitly.
                var monitoringService = new MonitoringService
                {
                    serviceFriendlyName = Convert.ToString(dr["ServiceFriendlyName"]),
                    pollingInterval = Convert.ToInt32(dr["PollingInterval"]) / 1000,
                    serviceName = Convert.ToString(dr["InfotrackServiceType"]),
                    description = dr["Description"]!=DBNull.Value?Convert.ToString(dr["Description"]):string.Empty
                };


                // The three nullable flag columns map to a tri-state value: true gives YES, false
                // gives NO and NULL gives UNKNOWN. This lets callers tell an unset flag from a
                // cleared one.
                if (dr["IsPaused"] != DBNull.Value)
                {
                    monitoringService.isPaused = Convert.ToBoolean(dr["IsPaused"]) ? ChoiceYesNoUnknown.YES : ChoiceYesNoUnknown.NO;
                }
                else
                {
                    monitoringService.isPaused = ChoiceYesNoUnknown.UNKNOWN;
                }

                if (dr["IsRunning"] != DBNull.Value)
                {
                    monitoringService.isRunning = Convert.ToBoolean(dr["IsRunning"]) ? ChoiceYesNoUnknown.YES : ChoiceYesNoUnknown.NO;
                }
                else
                {
                    monitoringService.isRunning = ChoiceYesNoUnknown.UNKNOWN;
                }


                if (dr["IsLastExecutionSuccess"] != DBNull.Value)
                {
                    monitoringService.isLastExecutionSuccessful = Convert.ToBoolean(dr["IsLastExecutionSuccess"]) ? ChoiceYesNoUnknown.YES : ChoiceYesNoUnknown.NO;
                }
                else
                {
                    monitoringService.isLastExecutionSuccessful = ChoiceYesNoUnknown.UNKNOWN;
                }


                // When the column is NULL, lastException is left at its default, unlike the time
                // fields below, which get a fallback.
                if (dr["LastException"] != DBNull.Value)
                {
                    monitoringService.lastException = Convert.ToString(dr["LastException"]);
                }


                // Each NULL time column is replaced by the base UTC date string rather than left
                // empty, so every time field is always filled. The Max in
                // GetMonitoringServiceHealth depends on that.
                if (dr["LastExecutionTime"] != DBNull.Value)
                {
                    monitoringService.lastExecutiongDateTime = Helper.ConvertToUTCDateTimeString(dr["LastExecutionTime"]);
                }
                else
                {
                    monitoringService.lastExecutiongDateTime = Helper.GetBaseUTCDateTimeString();
                }


                if (dr["StartedTime"] != DBNull.Value)
                {
                    monitoringService.startedDateTime = Helper.ConvertToUTCDateTimeString(dr["StartedTime"]);
                }
                else
                {
                    monitoringService.startedDateTime = Helper.GetBaseUTCDateTimeString();
                }

                if (dr["StoppedTime"] != DBNull.Value)
                {
                    monitoringService.stoppedDateTime = Helper.ConvertToUTCDateTimeString(dr["StoppedTime"]);
                }
                else
                {
                    monitoringService.stoppedDateTime = Helper.GetBaseUTCDateTimeString();
                }

                monitoringServices.Add(monitoringService);
            }
            return monitoringServices;
        }

        /// <summary>
        /// Reads every HA row; a NULL CurrentlyActive is read as false,
        /// while LastLiveTiming NULL falls back to the base date.
        /// </summary>
        internal static MonitoringServers GetMonitoringServers()
        {
            var selectQuery = string.Format("SELECT [Id],[RegisteredServer],[CurrentlyActive],[LastLiveTiming] FROM {0}",
                                            SqlTableNames.selvetro_admin_MonitoringServerHA);

            var manager = new DatabaseManager();
            var dataTable = manager.ExecuteSQLQuery(RenreTroConnectionString, selectQuery);
            var monitoringServers = new MonitoringServers();
            foreach (DataRow dr in dataTable.Rows)
            {
                // A NULL Id or RegisteredServer becomes an empty string through Convert.ToString.
                // The && short-circuits, so Convert.ToBoolean is never called on a NULL
                // CurrentlyActive.
                var monitoringServer = new MonitoringServer()
                {
                    id = Convert.ToString(dr["Id"]),
                    registeredServerName = Convert.ToString(dr["RegisteredServer"]),
                    currentlyActive = dr["CurrentlyActive"] != DBNull.Value && Convert.ToBoolean(dr["CurrentlyActive"])
                };

                if (dr["LastLiveTiming"] != DBNull.Value)
                {
                    monitoringServer.lastLiveTime = Helper.ConvertToUTCDateTimeString(dr["LastLiveTiming"]);
                }
                else
                {
                    monitoringServer.lastLiveTime = Helper.GetBaseUTCDateTimeString();
                }

                monitoringServers.Add(monitoringServer);
            }

            return monitoringServers;
        }

        /// <summary>
        /// Makes the given server the only row flagged CurrentlyActive, using two updates inside
        /// one transaction scope.
        /// </summary>
        internal static void BringMonitoringServerActive(MonitoringServer monitoringServer)
        {
            using (var transactionScope = DatabaseManager.CreateTransactionScope())
            {
                var manager = new DatabaseManager();

                #region Set Inactive to all node

                // Clears the flag on every row first, the target included, so no earlier active
                // node survives. If the id then matches no row, every row ends inactive.
                var unsetActiveNodeSql = string.Format("UPDATE {0} SET CurrentlyActive='False'",
                                                     SqlTableNames.selvetro_admin_MonitoringServerHA);

                manager.ExecuteNonQuery(RenreTroConnectionString, unsetActiveNodeSql);

                #endregion


                #region Set Active to specific node
                var setcurrentActiveNodeSql = string.Format("UPDATE {0} SET  CurrentlyActive='True' WHERE [Id] = @id"
                                                     , SqlTableNames.selvetro_admin_MonitoringServerHA);

                var setcurrentActiveNodeCommand = new SqlCommand(setcurrentActiveNodeSql);

                setcurrentActiveNodeCommand.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                // SqlGuid parses the id string, so an id that is not a GUID throws here, before
                // the set runs and before Complete is reached.
                setcurrentActiveNodeCommand.Parameters["@id"].Value = new System.Data.SqlTypes.SqlGuid(monitoringServer.id);

                manager.ExecuteNonQuery(RenreTroConnectionString, setcurrentActiveNodeCommand);
                #endregion


                // Reached only when both updates ran without throwing, so the clear and the set
                // are completed as one unit of work.
                transactionScope.Complete();
            }
        }
        
        /// <summary>
        /// Sets IsPaused for each listed service: Start clears it and Stop sets it. Rows are
        /// matched by InfotrackServiceType, the column that GetMonitoringServices stored in
        /// serviceName.
        /// </summary>
        internal static void ManageMonitoringServices(MonitoringServices monitoringServices, MonitoringServiceOperation operation)
        {
            using (var transactionScope = DatabaseManager.CreateTransactionScope())
            {
                foreach (var monitoringService in monitoringServices)
                {
                    string updateQuery = string.Empty;

                    switch (operation)
                    {
                        case MonitoringServiceOperation.Start:
                            updateQuery = string.Format("UPDATE {0} SET  IsPaused='False' WHERE [InfotrackServiceType] = @serviceName",
                                SqlTableNames.selvetro_mon_Service);
                            break;
                        case MonitoringServiceOperation.Stop:
                            updateQuery = string.Format("UPDATE {0} SET  IsPaused='True' WHERE [InfotrackServiceType] = @serviceName",
                                SqlTableNames.selvetro_mon_Service);
                            break;
                    }

                    // One command is built and run per service. A service listed twice just
                    // repeats the same update, and an empty list runs nothing before the scope is
                    // completed.
                    var monitoringServiceSqlCommand = new SqlCommand(updateQuery);
                    monitoringServiceSqlCommand.Parameters.Add("@serviceName", SqlDbType.NVarChar);
                    monitoringServiceSqlCommand.Parameters["@serviceName"].Value = monitoringService.serviceName;
                    var manager = new DatabaseManager();
                    manager.ExecuteNonQuery(RenreTroConnectionString, monitoringServiceSqlCommand);

                }
                // Completed once, after the loop, so all per-service updates share the one scope
                // and are finished together.
                transactionScope.Complete();
            }
        }
    }
}
