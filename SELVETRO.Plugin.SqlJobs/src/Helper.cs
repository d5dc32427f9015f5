/*
 * Reads SQL Server Agent jobs from an instance's msdb database and brings configured monitored
 * jobs to their expected enabled state. ExecuteSqlJobsOperation fetches the server's job list
 * through GetSqlJobs, matches each configured job by name, and switches its enabled flag with
 * StartJob or StopJob when setToExpectedState asks for it, reporting each outcome as an Issue.
 * Every database call opens its own connection with Windows authentication, built by
 * ConstructConnectionString, and the methods share no state.
 */
using System.Collections.Generic;
using System;
using SELVETRO.Plugin.Common;
using System.Data.SqlClient;
using System.Data;
using System.Linq;
using SELVETRO.Plugin.SqlJobs.Common.EntityObjects;
using SELVETRO.Common.EntityObjects.Plugin;
using System.ComponentModel.Composition;
using System.Threading;

namespace SELVETRO.Plugin.SqlJobs
{
    internal class Helper
    {
        #region plugin methods implementation

        internal static Common.EntityObjects.SqlJobs GetSqlJobs(string sqlServerInstanceName)
        {
            // sp_help_job runs as the text of the command; called with no parameters, it returns
            // one row per job on the instance.
            DataTable sqlJobsDataTable = ExecuteSQLQuery(sqlServerInstanceName, "msdb", "sp_help_job");
            Common.EntityObjects.SqlJobs result = new Common.EntityObjects.SqlJobs();

            if (sqlJobsDataTable != null && sqlJobsDataTable.Rows != null)
            {
                SqlJob sqlJob;

                foreach (DataRow row in sqlJobsDataTable.Rows)
                {
                    // Only name, description, owner, enabled and last run outcome are filled, so
                    // lastDuration and isOrphaned keep their defaults. Convert.ToString turns a
                    // DBNull description into an empty string.
                    sqlJob = new SqlJob()
                    {
                        name = Convert.ToString(row["name"]),
                        description = Convert.ToString(row["description"]),
                        owner = Convert.ToString(row["owner"]),
                        enabled = Convert.ToBoolean(row["enabled"]),
                        lastRunOutcome = GetSqlJobLastRunOutcome(Convert.ToInt32(row["last_run_outcome"]))
                    };

                    result.Add(sqlJob);
                }
            }

            // An empty result comes back as null rather than as an empty list, so callers must
            // handle null, as ExecuteSqlJobsOperation does with ??.
            return result.Count <= 0 ? null : result;
        }

        internal static List<Issue> ExecuteSqlJobsOperation(Guid alarmId, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, BizTalkEnvironmentSetting settings, MonitoringSqlJobs sqlJobs, out bool isAutoCorrected)
        {
            List<Issue> result = new List<Issue>();
            List<string> warningsStrings = new List<string>();
            isAutoCorrected = false;
            try
            {
                // The monitor group name serves as the SQL Server instance name for every query
                // and update below.
                Common.EntityObjects.SqlJobs sqlJobsFromServer = GetSqlJobs(monitorGroupName) ?? new Common.EntityObjects.SqlJobs();
                SqlJob sqlJobFromServer;

                foreach (MonitoringSqlJob sqlJob in sqlJobs)
                {
                    // Matching ignores case under the current culture and takes the first server
                    // job with that name, so a configured MyJob matches a server job named myjob.
                    sqlJobFromServer = sqlJobsFromServer.Where(
                            c => string.Equals(c.name, sqlJob.name, StringComparison.CurrentCultureIgnoreCase)
                        ).FirstOrDefault(hi => hi != null);

                    // A configured job that is missing on the server yields a warning and is
                    // skipped, and no state change is tried for it.
                    if (sqlJobFromServer == null)
                    {
                        result.Add(new Issue
                        {
                            IssueType = IssueType.Warning,
                            IssueDescription = string.Format("Configured SQL Job {0}. No longer exist in the SQL Instance {1}. So cannot change state.", sqlJob.name, monitorGroupName)
                        });
                        continue;
                    }

                    if (sqlJob.setToExpectedState == true)
                    {
                        // The two checks exclude each other, because expectedState holds one value
                        // and the server flag is read once, so at most one change is made per job.
                        if (sqlJob.expectedState == ExpectedSqlJobState.Enabled && sqlJobFromServer.enabled == false)
                        {
                            StartJob(monitorGroupName, sqlJob.name);
                            warningsStrings.Add(string.Format("{0} (on instance : {1}). State changed from '{2}' to '{3}' by monitoring service",
                                sqlJob.name, monitorGroupName, "Disabled", sqlJob.expectedState.ToString()));
                            isAutoCorrected = true;
                            // The warning is queued before this call, so if new Guid(settings.Id)
                            // or the counter update throws, the change already made is still
                            // reported along with the error.
                            DatabaseManager.IncreaseAutoCorrectCount(alarmId, new Guid(settings.Id), monitorGroupType, monitorGroupName, monitorName, sqlJob.name, string.Empty);
                        }
                        if (sqlJob.expectedState == ExpectedSqlJobState.Disabled && sqlJobFromServer.enabled == true)
                        {
                            StopJob(monitorGroupName, sqlJob.name);
                            warningsStrings.Add(string.Format("{0} (on instance : {1}). State changed from '{2}' to '{3}' by monitoring service",
                                sqlJob.name, monitorGroupName, "Enabled", sqlJob.expectedState.ToString()));
                            isAutoCorrected = true;
                            DatabaseManager.IncreaseAutoCorrectCount(alarmId, new Guid(settings.Id), monitorGroupType, monitorGroupName, monitorName, sqlJob.name, string.Empty);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the loop for the remaining jobs, but the issues and warnings
                // gathered so far are kept.
                result.Add(new Issue
                {
                    IssueType = IssueType.Error,
                    IssueDescription = string.Format("Exception raised while trying to set SQL Job to expected state. Ex:{0}", ex)
                });
            }
            // State-change warnings are appended after missing-job warnings and any error, so the
            // order of the list does not follow the order of the jobs.
            result.AddRange(warningsStrings.Select((warningString) =>
            {
                return new Issue
                {
                    IssueType = IssueType.Warning,
                    IssueDescription = warningString
                };
            }));

            return result;
        }

        private static System.Data.DataTable ExecuteSQLQuery(string dbServer, string db, string queryString)
        {
            // The command keeps its default text type, so queryString can be a bare procedure name
            // or any statement batch.
            string connectionString = ConstructConnectionString(dbServer, db);

            System.Data.DataTable dataTable = new System.Data.DataTable();
            using (System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection(connectionString))
            {
                connection.Open();
                using (System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand(queryString,connection))
                {
                    using (System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                    {
                        // Load reads every row before the reader and the connection are disposed,
                        // so the returned table can still be used once the connection is closed.
                        dataTable.Load(sqlDataReader);
                    }
                }
            }

            return dataTable;
        }

        private static string ConstructConnectionString(string dbServer, string db)
        {
            // The timeout is in seconds. For server SRV01 and database msdb, the result is Data
            // Source=SRV01;Database=msdb;Connection Timeout=10;INTEGRATED SECURITY=sspi.
            int connectionTimeOut = 10;

            string query = string.Format(
                "Data Source={0};Database={1};Connection Timeout={2};INTEGRATED SECURITY=sspi",
                dbServer, db, connectionTimeOut);
            
            return query;
        }

        private static SqlJobLastRunOutcome GetSqlJobLastRunOutcome(int outcome)
        {
            // Codes follow sp_help_job's last_run_outcome: 0 is failed, 1 is succeeded and 3 is
            // canceled, while 5 and any other value map to Unknown.
            switch (outcome)
            {
                case 0:
                    return SqlJobLastRunOutcome.Failed;
                case 1:
                    return SqlJobLastRunOutcome.Succeeded;
                case 3:
                    return SqlJobLastRunOutcome.Canceled;
                case 5:
                default:
                    return SqlJobLastRunOutcome.Unknown;
            }
        }

        /// <summary>
        /// Sets the job's enabled flag to 1 through msdb's sp_update_job; this changes only the
        /// flag and does not run the job.
        /// </summary>
        private static void StartJob(string sqlServerInstanceName, string jobName)
        {
            string connectionString = ConstructConnectionString(sqlServerInstanceName, "msdb");
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                using (SqlCommand command = new System.Data.SqlClient.SqlCommand("sp_update_job", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;

                    command.Parameters.AddWithValue("@job_name", jobName);
                    command.Parameters.AddWithValue("@enabled ", 1);
                    command.ExecuteNonQuery();
                }
            }
        }
        
        /// <summary>
        /// Mirror of StartJob that sets the enabled flag to 0, which keeps the job defined but
        /// disabled.
        /// </summary>
        private static void StopJob(string sqlServerInstanceName, string jobName)
        {
            string connectionString = ConstructConnectionString(sqlServerInstanceName, "msdb");
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                using (SqlCommand command = new System.Data.SqlClient.SqlCommand("sp_update_job", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;

                    command.Parameters.AddWithValue("@job_name", jobName);
                    command.Parameters.AddWithValue("@enabled ", 0);
                    command.ExecuteNonQuery();
                }
            }
        }
        #endregion
    }
}
