/*
 * Reads server, SQL Agent job and database-file facts from a SQL Server instance and maps them
 * into entity objects. Each static method creates its own DatabaseManager, runs one query or
 * stored procedure, and converts the result columns with System.Convert; no state is shared
 * between calls. The job methods all query msdb. Job history pairs job-level rows (step 0) with
 * their step rows, and numeric run outcome codes go through GetSqlJobLastRunOutcome.
 * Collection-returning methods give null rather than an empty collection, and several probe
 * methods fall back to UNKNOWN, -1 or the text "UNKNOWN" when their query throws.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database
{
    public class Environment
    {
        /// <summary>
        /// Runs one SERVERPROPERTY query and builds a ProductInfo from the first row; the result is
        /// null only when ExecuteSQLQuery gives back no table.
        /// </summary>
        internal static ProductInfo GetSqlServerProductInfo(string sqlServerInstanceName, string dbName)
        {
            DatabaseManager dbManager = new DatabaseManager();
            // The three properties come back as one row with the aliased columns Version,
            // ServicePack and Edition, which are read by name below.
            DataTable dt = dbManager.ExecuteSQLQuery(sqlServerInstanceName, dbName, "SELECT SERVERPROPERTY('productversion') as Version, SERVERPROPERTY ('productlevel') as ServicePack, SERVERPROPERTY ('edition') as Edition");

            ProductInfo product = null;
            if (dt != null && dt.Rows != null )
            {
                DataRow row = dt.Rows[0];
                // Getting the friendly version like 2008 or 2005.
                string version = System.Convert.ToString(row["Version"]);
                // Stays empty for any version not matched below, so the name is then just
                // "Microsoft SQL Server"; the leading space in each suffix separates it from that
                // prefix.
                string friendlyVersionName = string.Empty;
                // The prefix checks run in order, and "10.50" must be tested before "10." because
                // a 10.50.x string also starts with "10." and would otherwise be named 2008
                // instead of 2008 R2.
                if (version.StartsWith("9."))
                {
                    friendlyVersionName = " 2005";
                }
                else if (version.StartsWith("10.50"))
                {
                    friendlyVersionName = " 2008 R2";
                }
                else if (version.StartsWith("10."))
                {
                    friendlyVersionName = " 2008";
                }
                product = new ProductInfo()
                {
                    name = "Microsoft SQL Server" + friendlyVersionName,
                    version = version,
                    edition = System.Convert.ToString(row["Edition"]),
                    servicePack = System.Convert.ToString(row["ServicePack"])
                };
            }

            return product;
        }

        /// <summary>
        /// Converts SERVERPROPERTY('IsClustered') with Convert.ToBoolean, so 1 gives YES and 0
        /// gives NO; this method never returns UNKNOWN.
        /// </summary>
        internal static ChoiceYesNoUnknown GetIsClustered(string sqlServerInstanceName, string dbName)
        {
            DatabaseManager dbManager = new DatabaseManager();
            DataTable dt = dbManager.ExecuteSQLQuery(sqlServerInstanceName, dbName, "SELECT SERVERPROPERTY('IsClustered') as IsClustered");
            bool isClusteredInDb = System.Convert.ToBoolean(dt.Rows[0]["IsClustered"]);
            if (isClusteredInDb == false)
            {
                return ChoiceYesNoUnknown.NO;
            }
            else
            {
                return ChoiceYesNoUnknown.YES;
            }
        }
        /// <summary>
        /// Lists SQL Agent jobs through msdb's sp_help_job stored procedure and builds one SqlJob
        /// per result row, with last_run_outcome mapped by GetSqlJobLastRunOutcome.
        /// </summary>
        internal static SqlJobs GetSqlJobs(string sqlServerInstanceName)
        {
            DatabaseManager dbManager = new DatabaseManager();
            SqlCommand command = new SqlCommand("sp_help_job");
            command.CommandType = CommandType.StoredProcedure;
            DataTable dt = dbManager.ExecuteSQLQuery(sqlServerInstanceName, "msdb", command);
            SqlJobs sqlJobs = new SqlJobs();
            if ( dt != null && dt.Rows != null )
            {
                foreach ( DataRow row in dt.Rows)
                {
                    SqlJob sqlJob = new SqlJob()
                    {
                        name = System.Convert.ToString(row["name"]),
                        description = System.Convert.ToString(row["description"]),
                        owner = System.Convert.ToString(row["owner"]),
                        enabled = System.Convert.ToBoolean(row["enabled"]),
                        lastRunOutcome = GetSqlJobLastRunOutcome(System.Convert.ToInt32(row["last_run_outcome"])),
                        jobId = System.Convert.ToString(row["job_id"])
                    };
                    sqlJobs.Add(sqlJob);
                }
            }
            // Callers get null, not an empty SqlJobs, when no jobs come back.
            return sqlJobs.Count > 0 ? sqlJobs : null;
        }

        /// <summary>
        /// The SQL returns job-level rows and step rows together; each job-level row becomes a
        /// SqlJobHistory that collects its step rows by job id and time window. maxMatches caps
        /// only the number of job-level entries, and jobId, when given, narrows the query to that
        /// one job.
        /// </summary>
        internal static SqlJobsHistoryList GetSqlJobsHistory(string sqlServerInstanceName, int maxMatches, [Optional] string jobId)
        {
            DatabaseManager dbManager = new DatabaseManager();

            string inAndClauses = string.Empty;
            if (!string.IsNullOrEmpty(jobId))
            {
                // This clause is appended after the always-true "where 1 = 1" so it can be added
                // or left out without changing the rest of the WHERE text; its value is bound as a
                // parameter below.
                inAndClauses = "AND history.job_id = @jobId";
            }

            // run_duration is an HHMMSS integer. For example, 10230 means 1h 02m 30s, so
            // RunDurationSeconds is 3600 + 120 + 30 = 3750, and RunDuration is (3750 + 31) / 60 =
            // 63 minutes with integer division.
            string query = "SELECT jobs.name AS 'JobName', "+
                            "history.server AS 'OwnerName',"+
                            "history.step_id AS 'StepId', " +
                            "history.step_name AS 'StepName', " +
                            "history.job_id AS JobId, "+
                            "history.run_status AS 'RunStatus',"+
                            "msdb.dbo.agent_datetime(run_date, run_time) AS 'RunDateTime', " + //converting to actual date time (typically as agent datetime is in yyyyMMdd and hhmmss format).
                            " DATEADD(SECOND, 3,  msdb.dbo.agent_datetime(run_date, run_time))  AS  'RunDateTimeAddedSeconds'," +
                            "((run_duration / 10000 * 3600 + (run_duration / 100) % 100 * 60 + run_duration % 100 + 31) / 60) AS 'RunDuration', " + // duration (HHMMSS) converted to minutes, rounded.
                            "(run_duration / 10000 * 3600 + (run_duration / 100) % 100 * 60 + run_duration % 100) AS 'RunDurationSeconds', " + // duration (HHMMSS) converted to seconds.
                            "history.message AS 'Description' , "+
                            "jobs.category_id AS CategoryId , "+
                            "jobs.date_created AS CreatedDate , "+
                            "jobs.date_modified AS ModifiedDate " +
                            "From msdb.dbo.sysjobs jobs "+
                            "INNER JOIN msdb.dbo.sysjobhistory history ON jobs.job_id = history.job_id "+
                            "where 1 = 1 "+ inAndClauses + "  order by RunDateTime desc"; //This is needed as some dates are null and does not show correct order.

            SqlCommand command = new SqlCommand(query);
            if (!string.IsNullOrEmpty(jobId))
            {
                command.Parameters.AddWithValue("@jobId", jobId);
            }
            // All matching history rows are loaded in one query and then split into job rows and
            // step rows in memory with DataTable.Select.
            DataTable dt = dbManager.ExecuteSQLQuery(sqlServerInstanceName, "msdb", command);
            SqlJobsHistoryList sqlJobsHistorys = new SqlJobsHistoryList();
            
            if (dt != null && dt.Rows != null)
            {
                // Take(maxMatches) limits only the job-level rows. Each of them still scans the
                // whole table for its own steps.
                foreach (DataRow row in dt.Select("StepId = 0").Take(maxMatches)) //The step_id is zero for a row that refers to the job itself rather than any particular step. 
                {
                    // DataRow lookups by column name fall back to a case-insensitive match, so
                    // "jobName", "runDuration" and "description" resolve to the aliased columns.
                    // runDuration keeps the whole-minute value, or an empty string when it is
                    // null.
                    SqlJobHistory sqlJobHistory = new SqlJobHistory()
                    {
                        jobName = System.Convert.ToString(row["jobName"]),
                        owner = System.Convert.ToString(row["OwnerName"]),
                        runDuration = row["runDuration"] == DBNull.Value ? string.Empty : System.Convert.ToString(row["runDuration"]), 
                        description = System.Convert.ToString(row["description"]),
                        jobId = System.Convert.ToString(row["JobId"]),
                        categoryId = System.Convert.ToInt32(row["CategoryId"])

                    };

                    // If any one of these four columns has a value, all four are converted. Only
                    // when every one is null do the three dates take
                    // Helper.GetBaseUTCDateTimeString, and in that case runStatus is not set.
                    if (row["RunDateTime"] != DBNull.Value || row["CreatedDate"] != DBNull.Value || row["ModifiedDate"] != DBNull.Value || row["runStatus"] != DBNull.Value)
                    {
                        sqlJobHistory.runStatus = GetSqlJobLastRunOutcome(System.Convert.ToInt32(row["runStatus"]));
                        sqlJobHistory.runDateTime = Helper.ConvertToUTCDateTimeString(row["RunDateTime"]);
                        sqlJobHistory.createdDateTime = Helper.ConvertToUTCDateTimeString(row["CreatedDate"]);
                        sqlJobHistory.modifiedDateTime = Helper.ConvertToUTCDateTimeString(row["ModifiedDate"]);
                    }
                    else
                    {
                        sqlJobHistory.runDateTime = Helper.GetBaseUTCDateTimeString();
                        sqlJobHistory.createdDateTime = Helper.GetBaseUTCDateTimeString();
                        sqlJobHistory.modifiedDateTime = Helper.GetBaseUTCDateTimeString();
                    }

                    // Step rows are matched to their job run by time: any step of the same job
                    // whose RunDateTime falls between the job-level row's time and the end of that
                    // run (its duration plus 3 seconds) is treated as part of that run.
                    DateTime start = Convert.ToDateTime(row["RunDateTime"]);
                    // A null duration counts as 0 seconds, which leaves only the 3-second margin.
                    // Example: a start of 10:00:00 with 3750 seconds gives to = 11:02:33.
                    int runSeconds = row["RunDurationSeconds"] == DBNull.Value ? 0 : System.Convert.ToInt32(row["RunDurationSeconds"]);
                    DateTime to = start.AddSeconds(3 + runSeconds);

                    sqlJobHistory.sqlJobsHistoryJobStepList = new SqlJobsHistoryJobStepList();
                    // Selects this run's step rows: StepId is non-zero, JobId is the same, and
                    // RunDateTime lies within [start, to] with both ends included. The two
                    // DateTime bounds are written into the filter text in their default string
                    // form.
                    string filterClauses = string.Format("StepId <> 0 AND JobId = '{0}' AND (RunDateTime >= '{1}' AND RunDateTime <= '{2}')", sqlJobHistory.jobId, start, to);

                    foreach (DataRow histroryJobStepRow in dt.Select(filterClauses))
                    {
                        SqlJobHistoryJobStep sqlJobHistoryJobStep = new SqlJobHistoryJobStep()
                        {

                            stepId = System.Convert.ToInt32(histroryJobStepRow["StepId"]),
                            stepName = System.Convert.ToString(histroryJobStepRow["StepName"]),
                            runStatus = GetSqlJobLastRunOutcome(System.Convert.ToInt32(histroryJobStepRow["runStatus"])),
                            runDuration = System.Convert.ToString(histroryJobStepRow["runDuration"]),
                            description = System.Convert.ToString(histroryJobStepRow["description"]),
                            jobId = System.Convert.ToString(histroryJobStepRow["JobId"]),
                            runDateTime = Helper.ConvertToUTCDateTimeString(histroryJobStepRow["RunDateTime"])
                        };

                        sqlJobHistory.sqlJobsHistoryJobStepList.Add(sqlJobHistoryJobStep);
                    }
                    sqlJobsHistorys.Add(sqlJobHistory);
                }
            }

            // Null again means that no job-level rows were found.
            return sqlJobsHistorys.Count > 0 ? sqlJobsHistorys : null;
        }


        /// <summary>
        /// Returns the instance's physical NetBIOS computer name and falls back to the servername
        /// property when that is empty. Any exception from either query returns the literal
        /// "UNKNOWN".
        /// </summary>
        internal static string GetPhysicalServerName(string sqlInstanceName, string dbName)
        {
            try
            {
                
                string result;

                DatabaseManager dbManager = new DatabaseManager();
                string query = "SELECT SERVERPROPERTY('ComputerNamePhysicalNetBIOS') as PhyicalServerName";
                object obj = dbManager.ExecuteScalar(sqlInstanceName, dbName, query);
                // A DBNull result and a null scalar both end up as an empty string, because
                // Convert.ToString(null) returns empty; either one triggers the fallback query
                // below.
                if (obj is DBNull)
                {
                    result = string.Empty;
                }
                else
                {
                    result = Convert.ToString(obj);
                }

                //Workaround: on network load balancing the 1st query may return no name, so the 2nd query is used to get the server name.
                if (string.IsNullOrEmpty(result))
                {
                    query = "SELECT SERVERPROPERTY('servername') as PhyicalServerName";
                    obj = dbManager.ExecuteScalar(sqlInstanceName, dbName, query);

                    if (obj is DBNull)
                    {
                        result = string.Empty;
                    }
                    else
                    {
                        result = Convert.ToString(obj);
                    }
                }

                return result;
            }
            catch (Exception)
            {
                return "UNKNOWN";
            }
        }

        /// <summary>
        /// Reports the sizes and autogrowth settings of the database's files through out
        /// parameters. The outputs start as UNKNOWN and -1, so a failed query, a swallowed
        /// exception or a missing file type leaves those markers in place.
        /// </summary>
        public static void GetDatabaseFileSizes(string sqlServerInstanceName, string dbName, out ChoiceYesNoUnknown datafileIsAutogrowthEnabled,
            out ChoiceYesNoUnknown logfileIsAutogrowthEnabled, out int datafileSizeInMB, out int logfileSizeInMB)
        {
            logfileIsAutogrowthEnabled = ChoiceYesNoUnknown.UNKNOWN;
            datafileIsAutogrowthEnabled = ChoiceYesNoUnknown.UNKNOWN;
            datafileSizeInMB = -1;
            logfileSizeInMB = -1;
            try
            {
                DatabaseManager dbManager = new DatabaseManager();
                // Database file Type Id should not change in most cases.
                const string query = "SELECT [type], growth, is_percent_growth, (size*8)/1024 SizeMB FROM sys.database_files";
                // size is counted in 8 KB pages, so (size*8)/1024 gives whole megabytes by integer
                // division: 1280 pages give 10 MB, and 1000 pages give 7 MB.
                DataTable dt = dbManager.ExecuteSQLQuery(sqlServerInstanceName, dbName, query);
                if (dt != null && dt.Rows != null)
                {
                    // Type 0 rows set the data-file outputs and type 1 rows set the log outputs;
                    // other types are ignored. When several files share a type, the last row read
                    // wins. A growth of 0 means NO autogrowth, and any other value means YES.
                    foreach (DataRow row in dt.Rows)
                    {
                        switch (Convert.ToInt32(row["type"]))
                        {
                            case 0:
                                datafileIsAutogrowthEnabled = Convert.ToInt32(row["growth"]) == 0
                                    ? ChoiceYesNoUnknown.NO
                                    : ChoiceYesNoUnknown.YES;
                                datafileSizeInMB = Convert.ToInt32(row["SizeMB"]);
                                break;
                            case 1:
                                logfileIsAutogrowthEnabled = Convert.ToInt32(row["growth"]) == 0
                                    ? ChoiceYesNoUnknown.NO
                                    : ChoiceYesNoUnknown.YES;
                                logfileSizeInMB = Convert.ToInt32(row["SizeMB"]);
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the newest recordsCount job-level runs (step 0) of one named job; the SQL CASE
        /// has already turned run_status into text.
        /// </summary>
        internal static SQLJobHistoryRecords GetSQLJobHistoryRecords(string sqlServerInstanceName, string jobName, int recordsCount)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("select TOP({0}) ");
            sb.AppendLine("j.name as job_name ");
            sb.AppendLine(", h.message as message ");
            // Builds the run time from the integer run_date (yyyyMMdd) and run_time (HHMMSS). The
            // run_time arithmetic equals 90000*H + 1500*M + 25*S, and dividing by 2160000 gives
            // the fraction of a day. Example: 133005 gives (1170000 + 45000 + 125) / 2160000,
            // about 0.5625579, which is 13:30:05.
            sb.AppendLine(", run_datetime = CONVERT(DATETIME, RTRIM(run_date)) +  (run_time * 9 + run_time % 10000 * 6 + run_time % 100 * 10) / 216e4 ");
            sb.AppendLine(", run_status = ");
            sb.AppendLine("      CASE h.run_status ");
            sb.AppendLine("         WHEN 0 THEN 'Failed' ");
            sb.AppendLine("         WHEN 1 THEN 'Succeeded' ");
            sb.AppendLine("         WHEN 2 THEN 'Retry' ");
            sb.AppendLine("         WHEN 3 THEN 'Canceled' ");
            sb.AppendLine("         ELSE 'Unknown' ");
            sb.AppendLine("      END ");
            sb.AppendLine("from msdb..sysjobhistory h inner join msdb..sysjobs j on h.job_id = j.job_id ");
            sb.AppendLine("where j.name = @jobName and h.step_id = 0 ");
            sb.AppendLine("order by run_datetime desc ");

            // string.Format fills only the {0} TOP count with recordsCount. The text has no {1},
            // so jobName reaches the query only through the @jobName parameter.
            SqlCommand command = new SqlCommand(string.Format(sb.ToString(), recordsCount, jobName));
            command.Parameters.Add("@jobName", SqlDbType.NVarChar);
            command.Parameters["@jobName"].Value = jobName;

            DatabaseManager dbManager = new DatabaseManager();
            DataTable dt = dbManager.ExecuteSQLQuery(sqlServerInstanceName, "msdb", command);
            SQLJobHistoryRecords sqlJobHistorys = new SQLJobHistoryRecords();
            if (dt != null && dt.Rows != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    // Enum.Parse ignores case here, but each CASE text (Failed, Succeeded, Retry,
                    // Canceled, Unknown) must name a SQLJobStatus member, otherwise the call
                    // throws.
                    var jobstatus = (SQLJobStatus)Enum.Parse(typeof(SQLJobStatus), Convert.ToString(row["run_status"]), true);
                    SQLJobHistoryRecord sqlJobHistory = new SQLJobHistoryRecord()
                    {
                        jobName = Convert.ToString(row["job_name"]),
                        status = jobstatus,
                        executionTimestamp = Helper.ConvertToUTCDateTimeString(row["run_datetime"]),
                        message = Convert.ToString(row["message"])
                    };

                    sqlJobHistorys.Add(sqlJobHistory);
                }
            }
            return sqlJobHistorys.Count > 0 ? sqlJobHistorys : null;
        }

        /// <summary>
        /// Treats SQL Agent as running when master's sys.dm_exec_sessions holds a session whose
        /// program_name is 'SQLAgent - Generic Refresher'. A null or DBNull scalar gives NO, and
        /// any exception gives UNKNOWN.
        /// </summary>
        internal static ChoiceYesNoUnknown IsSQLAgentServiceRunning(string sqlServerInstanceName)
        {
            try
            {
                DatabaseManager dbManager = new DatabaseManager();
                object obj = dbManager.ExecuteScalar(sqlServerInstanceName, "Master", "SELECT 1 FROM MASTER.sys.dm_exec_sessions WHERE program_name = N'SQLAgent - Generic Refresher'");

                if (obj is DBNull || obj == null)
                {
                    return ChoiceYesNoUnknown.NO;
                }
                else
                {
                    return ChoiceYesNoUnknown.YES;
                }
            }
            catch (Exception)
            {
                return ChoiceYesNoUnknown.UNKNOWN;
            }
        }

        internal static SQLJobSteps GetSqlJobSteps(string sqlServerInstanceName, string jobName)
        {
            DatabaseManager dbManager = new DatabaseManager();
            SqlCommand command = new SqlCommand("sp_help_jobstep");
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@job_name", jobName);
            DataTable dt = dbManager.ExecuteSQLQuery(sqlServerInstanceName, "msdb", command);
            SQLJobSteps sqlJobSteps = new SQLJobSteps();
            if (dt != null && dt.Rows != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    int stepId = System.Convert.ToInt32(row["step_Id"]);
                    string stepName = System.Convert.ToString(row["step_name"]);
                    string command1 = System.Convert.ToString(row["command"]);
                    sqlJobSteps.Add(new SQLJobStep() { stepId = stepId, stepName = stepName, command = command1 });
                }
            }
            return sqlJobSteps.Count > 0 ? sqlJobSteps : null;
        }

        /// <summary>
        /// Accepts only one schedule shape: a single daily schedule (freq_type 4) that repeats
        /// every freq_subday_interval seconds, minutes or hours. Every other case throws, so
        /// callers must expect exceptions.
        /// </summary>
        internal static BackupJobSchedule GetBackupDRJobSchedule(string sqlServerInstanceName, string jobName)
        {
            StringBuilder query = new StringBuilder();
            query.AppendLine("SELECT job.name AS job_name, sch.freq_type, sch.freq_subday_type, sch.freq_subday_interval ");
            query.AppendLine("FROM msdb.dbo.sysjobs job INNER JOIN dbo.sysjobschedules jobsch ON job.job_id = jobsch.job_id ");
            query.AppendLine("INNER JOIN dbo.sysschedules sch ON jobsch.schedule_id = sch.schedule_id ");
            query.AppendLine("AND job.name = @jobName ");
            SqlCommand command = new SqlCommand(query.ToString());
            command.Parameters.Add("@jobName", SqlDbType.NVarChar);
            command.Parameters["@jobName"].Value = jobName;

            DatabaseManager dbManager = new DatabaseManager();
            DataTable dt = dbManager.ExecuteSQLQuery(sqlServerInstanceName, "msdb", command);
            if (dt == null || dt.Rows == null)
            {
                throw new Exception("Schedule detail cannot be retrieved for the job " + jobName);
            }
            // A job with more than one schedule produces several rows and is rejected here.
            if (dt.Rows.Count > 1)
            {
                throw new Exception("We are expecting only one return row for the query.");
            }
            DataRow row = dt.Rows[0];
            int freqType = System.Convert.ToInt32(row["freq_type"]);
            int freqSubdayType = System.Convert.ToInt32(row["freq_subday_type"]);
            int freqSubdayInterval = System.Convert.ToInt32(row["freq_subday_interval"]);
            if (freqType != 4) //Daily
            {
                throw new Exception("RenreTro can only show schedule frequency: Daily ");
            }

            // Example: freq_subday_type 8 with freq_subday_interval 6 returns timeLength 6 and
            // timeUnit hour, meaning every six hours. Any other subday type falls to the default
            // branch and throws.
            switch (freqSubdayType)
            {
                case 2: //Seconds
                case 4: //Minutes
                case 8: //Hours
                    BackupTimeUnit timeUnit = BackupTimeUnit.unknown;
                    switch (freqSubdayType)
                    {
                        case 2:
                            timeUnit = BackupTimeUnit.second;
                            break;
                        case 4:
                            timeUnit = BackupTimeUnit.minute;
                            break;
                        case 8:
                            timeUnit = BackupTimeUnit.hour;
                            break;
                    }
                    return new BackupJobSchedule() { timeLength = freqSubdayInterval, timeUnit = timeUnit };

                default:
                    throw new Exception("RenreTro can only show schedule frequency (Occurance): Seconds, Minutes, Hours");
            }
        }

        /// <summary>
        /// Returns true only when exactly one table with that name exists in the dbo schema; tables
        /// in other schemas are not counted. The cast expects the scalar to be a boxed int, which
        /// is what count(*) returns.
        /// </summary>
        internal static bool IsTableExists(string sqlServerInstanceName, string dbName, string tableName)
        {
            DatabaseManager dbManager = new DatabaseManager();
            SqlCommand command = new SqlCommand(string.Format("SELECT count(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = 'dbo' AND  TABLE_NAME = @tableName"));
            command.Parameters.Add("@tableName", SqlDbType.NVarChar);
            command.Parameters["@tableName"].Value = tableName;

            return (int)dbManager.ExecuteScalar(sqlServerInstanceName, dbName, command) == 1;
        }

        #region Private Methods
        /// <summary>
        /// Maps the msdb run codes 0, 1 and 3 to Failed, Succeeded and Canceled. Every other value,
        /// including 2 (shown as Retry in the query above) and 5, becomes Unknown.
        /// </summary>
        private static SqlJobLastRunOutcome GetSqlJobLastRunOutcome(int outcome)
        {
            switch (outcome)
            {
                case 0: return SqlJobLastRunOutcome.Failed;
                case 1: return SqlJobLastRunOutcome.Succeeded;
                case 3: return SqlJobLastRunOutcome.Canceled;
                case 5: return SqlJobLastRunOutcome.Unknown;
                default: return SqlJobLastRunOutcome.Unknown;
            }
        }
        #endregion
    }
}
