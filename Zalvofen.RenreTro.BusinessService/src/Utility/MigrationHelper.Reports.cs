/*
 * Holds one-off data migrations against the database behind the configured connection string. The
 * two report routines read every row of a report table, parse its JSON column, remove the row,
 * col, width and height properties from each array element, and write the record back through
 * ReportingDB. The SQL server routine merges each environment's monitored SQL servers into that
 * environment's configured SQL server names. The health monitor routine overwrites the stored
 * configuration of a single BizTalkHealthMonitor row.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.Managers;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Reporting;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    /// <summary>
    /// This class used for all database migration script executed in this class also.
    /// </summary>
    public partial class MigrationHelper
    {
        /// <summary>
        /// Read once, when the class is first used; if the configuration has no entry with this
        /// name, the property access throws and the type fails to initialize.
        /// </summary>
        private readonly static string RenreTroConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        #region reporting
        public static void ReportDashboardMigration()
        {
            var sslhp = new ReportingDB();

            // Every dashboard except the one named Overview is rewritten.
            var cmd = new SqlCommand("SELECT * FROM " + SqlTableNames.selvetro_report_Dashboards + " WHERE Name<>'Overview'");
            var dm = new Managers.Database.DatabaseManager();
            var dt = dm.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            if (dt.Rows != null && dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    // An empty or NULL WidgetConfigs column deserializes to null, so that row is
                    // skipped by the next check. Removing a property that an element lacks does
                    // nothing, so rows that were already migrated pass through unchanged.
                    dynamic jsonDataArray = JsonConvert.DeserializeObject(Convert.ToString(row["WidgetConfigs"]));
                    if (jsonDataArray != null)
                    {
                        foreach (dynamic obj in jsonDataArray)
                        {
                            obj.Remove("row");
                            obj.Remove("col");
                            obj.Remove("width");
                            obj.Remove("height");
                        }
                        // ScheduleId goes through ToString before parsing, so a NULL column
                        // becomes an empty string and Convert.ToInt32 throws a FormatException,
                        // ending the loop.
                        ReportingDashboard dashboard = new ReportingDashboard()
                        {
                            environmentId = Convert.ToString(row["EnvironmentId"]),
                            name = Convert.ToString(row["Name"]),
                            widgetConfigs = JsonConvert.SerializeObject(jsonDataArray),
                            scheduleId = Convert.ToInt32(row["ScheduleId"].ToString())
                        };
                        // Rows are saved one at a time inside the loop, so by the time a later row
                        // fails, the update calls for the earlier rows have already run.
                        sslhp.UpdateRPDashboard(dashboard);
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same steps as ReportDashboardMigration, but over every archived report with
        /// no name filter.
        /// </summary>
        public static void ReportArchiveMigration()
        {
            var sslhp = new ReportingDB();

            var cmd = new SqlCommand("SELECT * FROM " + SqlTableNames.selvetro_report_ReportArchive);
            var dm = new Managers.Database.DatabaseManager();
            var dt = dm.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            if (dt.Rows != null && dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    // The stored report is treated as a JSON array of objects, and each object
                    // loses the same four layout properties.
                    dynamic jsonDataArray = JsonConvert.DeserializeObject(Convert.ToString(row["Report"]));
                    if (jsonDataArray != null)
                    {
                        foreach (dynamic obj in jsonDataArray)
                        {
                            obj.Remove("row");
                            obj.Remove("col");
                            obj.Remove("width");
                            obj.Remove("height");
                        }
                        // Id and GeneratedDate are copied as strings. ReportID and SchedulerType
                        // are parsed as integers, so a NULL in either column throws.
                        ReportingHistory report = new ReportingHistory()
                        {
                            id = Convert.ToString(row["Id"]),
                            environmentId = Convert.ToString(row["EnvironmentId"]),
                            reportID = Convert.ToInt32(row["ReportID"].ToString()),
                            report = JsonConvert.SerializeObject(jsonDataArray),
                            generatedDate = Convert.ToString(row["GeneratedDate"]),
                            schedulerType = Convert.ToInt32(row["SchedulerType"].ToString())
                        };
                        sslhp.UpdateReport(report);
                    }
                }
            }
        }

        #endregion reporting

        

        #region New Features

        /// <summary>
        /// Adds the monitored SQL servers saved for each environment to the configured SQL server names of that environment.
        /// </summary>
        public static void AddSqlServerForDataCollectionMigration()
        {
            // This value is replaced for each environment further down.
            var moniteredServerNames = new StringList();
            var configuredSqlServers = B360Database.AdminDb.GetAllConfiguredSQLServers();
            // The database is queried once per configured environment, and all results go into one
            // flat list; each entry keeps its environmentId so the loop below can match it to its
            // environment.
            var monitoredSqlServersForMigration = configuredSqlServers.SelectMany(environment => B360Database.EnvironmentDb.GetMoniteredServers(environment.environmentId, "SQL")).ToList();

            // When no environment has a monitored SQL server, no environment is updated.
            if (monitoredSqlServersForMigration.Count > 0)
            {
                foreach (var environmentSqlServer in configuredSqlServers) //Environments from admin db
                {
                    // A fresh list is built for each environment. Example: configured {S1, S2} and
                    // monitored {S2, S3} give [S1, S2, S3].
                    moniteredServerNames = new StringList();
                    // The configured names are added only once, and only when the environment has
                    // at least one matching monitored SQL server.
                    bool configuredNamesAdded = false;
                    foreach (var savedSqlServer in monitoredSqlServersForMigration) //Monitored environment from SELVETRO data store
                    {
                        if (environmentSqlServer.environmentId == savedSqlServer.environmentId && string.Equals(savedSqlServer.type, "SQL", StringComparison.OrdinalIgnoreCase))
                        {
                            if (!configuredNamesAdded)
                            {
                                foreach (var sqlName in environmentSqlServer.sqlServerNodeNames)
                                {
                                    moniteredServerNames.Add(sqlName.serverName);
                                }
                                configuredNamesAdded = true;
                            }
                            // Add the monitored server when it is not configured yet
                            if (!environmentSqlServer.sqlServerNodeNames.Any(sql => sql.serverName == savedSqlServer.serverName))
                            {
                                moniteredServerNames.Add(savedSqlServer.serverName);
                            }
                        }
                    }
                    // This runs for every configured environment. One with no matching monitored
                    // servers is sent an empty list.
                    AlertBusinessService.UpdateConfiguredSQLServerNames(RestHelper.EnrichBizTalkEnvironmentSetting(environmentSqlServer.environmentId), moniteredServerNames, true);
                }
            }
        }

        /// <summary>
        /// Mirgration script to modifing the BHM configured sql server.
        /// </summary>
        /// <param name="environmentId"></param>
        /// <param name="alarmId"></param>
        /// <param name="serializedModifiedData"></param>
        public static void BHMMonitorMigration(string environmentId, string alarmId, string serializedModifiedData)
        {
            // The update touches only the BizTalkHealthMonitor row of the given environment and
            // alarm; the group type, group name and monitor name are fixed literals.
            string cmdText = "UPDATE " + SqlTableNames.selvetro_alert_Monitor + " " +
                            "SET [SerializedMonitorConfig] = @serializedModifiedData " +
                            "WHERE [EnvironmentId]=@environmentId " +
                            "AND [AlarmId] = @alarmId " +
                            "AND [MonitorGroupType] = 'BizTalkEnvironment' " +
                            "AND [MonitorGroupName] = 'BizTalk Environment' " +
                            "AND [MonitorName] = 'BizTalkHealthMonitor'";

            try
            {
                using (SqlConnection conn = new SqlConnection(RenreTroConnectionString))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand(cmdText))
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.Connection = conn;
                        // Each id must be a GUID string; otherwise the SqlGuid constructor throws,
                        // after the connection is already open but before the update runs.
                        cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new System.Data.SqlTypes.SqlGuid(environmentId);
                        cmd.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier).Value = new System.Data.SqlTypes.SqlGuid(alarmId);
                        cmd.Parameters.Add("@serializedModifiedData", SqlDbType.NText).Value = serializedModifiedData;
                        // The affected-row count is ignored, so when no row matches, the method
                        // returns without any sign that nothing changed.
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        #endregion
    }
}
