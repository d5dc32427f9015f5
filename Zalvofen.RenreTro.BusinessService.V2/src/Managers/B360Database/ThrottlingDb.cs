/*
 * Reads throttling history, data-collection errors and per-kind throttling detail from SQL tables
 * named in SqlTableNames, returning them as graph points, error lists, name lists, counts or
 * single detail objects. Every method builds its own parameterized text SqlCommand and a fresh
 * DatabaseManager, and runs it against the one connection string held in a static field, so no
 * other state is shared between calls. Each detail getter first fetches the Duration of its
 * throttling record through GetThrottlingDuration, then reads the first matching row of its own
 * table. When nothing matches, most methods return null, the host and server lookups return an
 * empty list, and the count methods return a number.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;

namespace Zalvofen.RenreTro.BusinessService.V2.Managers.B360Database
{
    /// <summary>
    /// Manager class to perform Throttling related DB operations
    /// </summary>
    internal class ThrottlingDb
    {
        /// <summary>
        /// Read once, when the class is first used. If the "RenreTroConnectionString" entry is
        /// missing from configuration, the indexer yields null and the property access throws, so
        /// every method in the class fails at type initialization rather than when its query runs.
        /// </summary>
        private static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        /// <summary>
        /// Returns up to 41000 state points for one throttling type, server, host and environment,
        /// in ascending time order, or null when none match. Both bounds are inclusive and are
        /// bound unchanged, so callers must pass values that are already UTC. This differs from
        /// GetThrottlingErrors and GetThrottlingErrorsCount, which convert their bounds first.
        /// </summary>
        internal static GraphPoints GetThrottlingDataNew(BizTalkEnvironmentSetting environment, string serverName, string hostName, ThrottlingType throttlingType, DateTime startUTCTime, DateTime endUTCTime)
        {
            // The value is formatted into the FROM clause, so it names the table to read. Only the
            // filter values travel as parameters.
            string storedprocedureName = SqlTableNames.selvetro_td_Throttling;

            // TOP with ORDER BY ASC keeps the oldest rows. If a range holds 41500 matching rows,
            // the 500 newest are dropped, so the end of a long range can be missing from the graph
            // rather than its start.
            string query = string.Format("SELECT TOP(41000) [Id],[State],[TimeStamp] FROM {0} WHERE ThrottlingType=@throttlingType AND ServerName = @serverName AND HostName=@hostName AND EnvironmentId=@environmentId AND [TimeStamp] >= @startTime AND [TimeStamp]<= @endTime ORDER BY [TimeStamp] ASC", storedprocedureName);
            var cmd = new SqlCommand(query) { CommandType = CommandType.Text };
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            // environment.id is wrapped in SqlGuid to match the UniqueIdentifier parameter. A null
            // environment throws NullReferenceException here, before any query runs.
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            cmd.Parameters.Add("@throttlingType", SqlDbType.NVarChar);
            cmd.Parameters["@throttlingType"].Value = throttlingType;

            cmd.Parameters.Add("@serverName", SqlDbType.NVarChar);
            cmd.Parameters["@serverName"].Value = serverName;

            cmd.Parameters.Add("@hostName", SqlDbType.NVarChar);
            cmd.Parameters["@hostName"].Value = hostName;

            cmd.Parameters.Add("@startTime", SqlDbType.DateTime);
            // SqlDbType.DateTime maps to SQL datetime, whose range begins in 1753. A bound such as
            // DateTime.MinValue falls outside it and makes the command fail instead of meaning an
            // open range.
            cmd.Parameters["@startTime"].Value = startUTCTime;

            cmd.Parameters.Add("@endTime", SqlDbType.DateTime);
            cmd.Parameters["@endTime"].Value = endUTCTime;
            var datamanager = new DatabaseManager();
            // Nothing is cached between calls. Every read goes back to the database through a new
            // DatabaseManager.
            var dt = datamanager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            //Checks whether data present in the table.
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                return null;

            GraphPoints graphPoints = new GraphPoints();
            // Row order is kept from the query, so points stay ascending by time. For each row, i
            // is the Id as text, x is the TimeStamp converted to milliseconds by
            // Helper.GetMilliSeconds, and y is State as an integer. A NULL State or TimeStamp
            // makes Convert throw InvalidCastException and aborts the whole read.
            graphPoints.AddRange(from DataRow dr in dt.Rows
                                 select new GraphPoint
                                 {
                                     i = Convert.ToString(dr["Id"]),
                                     x = Helper.GetMilliSeconds(Convert.ToDateTime(dr["TimeStamp"])),
                                     y = Convert.ToInt32(dr["State"])
                                 });
            return graphPoints;

        }

        /// <summary>
        /// Returns at most the 20 newest collection errors inside the UTC range. The query does not
        /// filter on throttlingType. Every returned error carries its stored throttling type and the
        /// caller's hostName and serverName. Returns
        /// null when nothing matches.
        /// </summary>
        internal static ThrottlingErrors GetThrottlingErrorsNew(BizTalkEnvironmentSetting environment, string serverName, string hostName, ThrottlingType throttlingType, DateTime startUTCTime, DateTime endUTCTime)
        {

            string storedprocedureName = SqlTableNames.selvetro_td_ThrottlingDataCollectionError;
            // TOP(20) with ORDER BY DESC keeps the newest errors. With 35 errors in the range, the
            // 15 oldest are left out. Both bounds are inclusive and are bound unchanged, so they
            // must already be UTC.
            string query = string.Format("SELECT TOP(20) [ErrorText], [ErrorCode],[ThrottlingType],[Category],[Counter],[TimeStamp] FROM {0} WHERE ServerName = @serverName AND HostName=@hostName AND EnvironmentId=@environmentId AND [TimeStamp] >= @startTime AND [TimeStamp]<= @endTime ORDER BY [TimeStamp] DESC", storedprocedureName);
            var cmd = new SqlCommand(query) { CommandType = CommandType.Text };
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            cmd.Parameters.Add("@serverName", SqlDbType.NVarChar);
            cmd.Parameters["@serverName"].Value = serverName;

            cmd.Parameters.Add("@hostName", SqlDbType.NVarChar);
            cmd.Parameters["@hostName"].Value = hostName;

            cmd.Parameters.Add("@startTime", SqlDbType.DateTime);
            cmd.Parameters["@startTime"].Value = startUTCTime;

            cmd.Parameters.Add("@endTime", SqlDbType.DateTime);
            cmd.Parameters["@endTime"].Value = endUTCTime;
            var datamanager = new DatabaseManager();
            var dt = datamanager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            //Checks whether data present in the table.
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                return null;

            StringList errors = new StringList();
            errors.AddRange(from DataRow dr in dt.Rows
                            select Convert.ToString(dr["ErrorText"]));

            ThrottlingErrors throttlingErrors = new ThrottlingErrors();

            // Rows are visited newest first, so the returned list keeps that order.
            foreach (DataRow thrRow in dt.Rows)
            {
                // Convert.ToDateTime throws on a NULL TimeStamp, which stops the loop and returns
                // nothing for the call.
                var occuredTime = Convert.ToDateTime(thrRow["TimeStamp"]);
                ThrottlingType storedType = ThrottlingType.NotPresent;
                if (thrRow["ThrottlingType"] != DBNull.Value)
                {
                    // Enum.Parse here is case-sensitive and accepts either an enum name or numeric
                    // text. Any other stored text throws ArgumentException, and no partial list is
                    // returned.
                    storedType = (ThrottlingType)Enum.Parse(typeof(ThrottlingType), Convert.ToString(thrRow["ThrottlingType"]));
                }
                // Convert.ToString turns NULL text, code, category or counter columns into empty
                // strings rather than null, so consumers never see null in these fields.
                throttlingErrors.Add(new ThrottlingError
                {
                    errorText = Convert.ToString(thrRow["ErrorText"]),
                    errorCode = Convert.ToString(thrRow["ErrorCode"]),
                    category = Convert.ToString(thrRow["Category"]),
                    counter = Convert.ToString(thrRow["Counter"]),
                    hostName = hostName,
                    serverName = serverName,
                    throttlingType = storedType,
                    timestamp = Helper.ConvertToUTCDateTimeString(occuredTime)
                });

            }
            return throttlingErrors;
        }

        /// <summary>
        /// Returns every stored error for the server, host and environment, newest first, with no
        /// time bound and no row limit, or null when none exist. The result therefore grows with
        /// the table, and each call reads all matching history.
        /// </summary>
        internal static ThrottlingErrors GetThrottlingErrorsNew(BizTalkEnvironmentSetting environment, string serverName, string hostName)
        {
            string storedprocedureName = SqlTableNames.selvetro_td_ThrottlingDataCollectionError;

            string query = string.Format("SELECT [ThrottlingId],[EnvironmentId],[ServerName],[HostName],[ErrorText],[ErrorCode],[ThrottlingType],[Category],[Counter],[TimeStamp] FROM {0} WHERE ServerName = @serverName AND HostName=@hostName AND EnvironmentId=@environmentId ORDER BY [TimeStamp] DESC", storedprocedureName);
            // CommandType is left at its default, which for SqlCommand is Text, so this behaves
            // like the methods that set it explicitly.
            var cmd = new SqlCommand(query);
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            cmd.Parameters.Add("@serverName", SqlDbType.NVarChar);
            cmd.Parameters["@serverName"].Value = serverName;

            cmd.Parameters.Add("@hostName", SqlDbType.NVarChar);
            cmd.Parameters["@hostName"].Value = hostName;
            var datamanager = new DatabaseManager();
            var dt = datamanager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            //Checks whether data present in the table.
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                return null;

            StringList errors = new StringList();
            errors.AddRange(from DataRow dr in dt.Rows
                            select Convert.ToString(dr["ErrorText"]));

            ThrottlingErrors throttlingErrors = new ThrottlingErrors();

            foreach (DataRow thrRow in dt.Rows)
            {
                // A NULL TimeStamp throws here, as in the range overload, and ends the read for
                // the whole call.
                var occuredTime = Convert.ToDateTime(thrRow["TimeStamp"]);
                // A NULL ThrottlingType column maps to NotPresent. Any non-null text that is not an enum
                // name or number makes Enum.Parse throw, and that aborts the whole read.
                ThrottlingType throttlingType = ThrottlingType.NotPresent;
                if (thrRow["ThrottlingType"] != DBNull.Value)
                    throttlingType = (ThrottlingType)Enum.Parse(typeof(ThrottlingType), Convert.ToString(thrRow["ThrottlingType"]));

                // Host and server are copied from the arguments, not from the ServerName and
                // HostName columns the query also returns. Because the WHERE clause filters on
                // both arguments, the two agree for every row.
                throttlingErrors.Add(new ThrottlingError
                {
                    errorText = Convert.ToString(thrRow["ErrorText"]),
                    errorCode = Convert.ToString(thrRow["ErrorCode"]),
                    category = Convert.ToString(thrRow["Category"]),
                    counter = Convert.ToString(thrRow["Counter"]),
                    hostName = hostName,
                    serverName = serverName,
                    throttlingType = throttlingType,
                    timestamp = Helper.ConvertToUTCDateTimeString(occuredTime)
                });

            }
            return throttlingErrors;
        }
        /// <summary>
        /// Returns up to 20 of the newest error texts with their timestamps in the range, or null.
        /// Unlike the GetThrottlingErrorsNew overloads, it fills the lighter
        /// ThrottlingCollectionError, which carries no code, category, counter or type.
        /// </summary>
        internal static ThrottlingCollectionErrors GetThrottlingErrors(BizTalkEnvironmentSetting environment, string serverName, string hostName, DateTime startTime, DateTime endTime)
        {
            string storedprocedureName = SqlTableNames.selvetro_td_ThrottlingDataCollectionError;
            string query = string.Format("SELECT TOP(20) [ErrorText],[TimeStamp] FROM {0} WHERE ServerName = @serverName AND HostName=@hostName AND EnvironmentId=@environmentId AND [TimeStamp] >= @startTime AND [TimeStamp]<= @endTime ORDER BY [TimeStamp] DESC", storedprocedureName);
            var cmd = new SqlCommand(query) { CommandType = CommandType.Text };
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            cmd.Parameters.Add("@serverName", SqlDbType.NVarChar);
            cmd.Parameters["@serverName"].Value = serverName;

            cmd.Parameters.Add("@hostName", SqlDbType.NVarChar);
            cmd.Parameters["@hostName"].Value = hostName;

            cmd.Parameters.Add("@startTime", SqlDbType.DateTime);
            // Both bounds pass through Helper.ConvertToUTCTime before binding. The methods taking
            // startUTCTime and endUTCTime bind theirs unchanged, so callers must match each method
            // to the kind of time it expects.
            cmd.Parameters["@startTime"].Value = Helper.ConvertToUTCTime(startTime);

            cmd.Parameters.Add("@endTime", SqlDbType.DateTime);
            cmd.Parameters["@endTime"].Value = Helper.ConvertToUTCTime(endTime);
            var datamanager = new DatabaseManager();
            var dt = datamanager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            //Checks whether data present in the table.
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                return null;

            StringList errors = new StringList();
            errors.AddRange(from DataRow dr in dt.Rows
                            select Convert.ToString(dr["ErrorText"]));

            // Entries are added in the query's newest-first order.
            ThrottlingCollectionErrors throttlingErrors = new ThrottlingCollectionErrors();
            foreach (DataRow thrRow in dt.Rows)
            {
                // The raw TimeStamp object goes straight to Helper.ConvertToUTCDateTimeString,
                // whereas GetThrottlingErrorsNew converts it with Convert.ToDateTime first.
                // ErrorText that is NULL becomes an empty string.
                throttlingErrors.Add(new ThrottlingCollectionError { error = Convert.ToString(thrRow["ErrorText"]), timestamp = Helper.ConvertToUTCDateTimeString(thrRow["TimeStamp"]) });

            }
            return throttlingErrors;
        }

        /// <summary>
        /// For one environment, lists every server and host pair that logged at least one
        /// collection error in the last five minutes. Returns null when no pair qualifies.
        /// </summary>
        internal static NameValueList GetAggregatedThrottlingErrors(BizTalkEnvironmentSetting environment)
        {
            string storedprocedureName = SqlTableNames.selvetro_td_ThrottlingDataCollectionError;
            // The five-minute window is measured against the database server's clock through
            // GETUTCDATE(), not against this process's clock, and the lower edge is strict. At
            // 12:00:00 UTC, a row stamped 11:55:00 is excluded and one stamped 11:55:01 is
            // included.
            string query = string.Format(@"SELECT COUNT(*), 
                             ServerName, 
                             HostName 
                             FROM {0} 
                             WHERE EnvironmentId=@environmentId
                             AND [TimeStamp] > DATEADD(MINUTE,-5, GETUTCDATE())
                             GROUP BY ServerName,HostName HAVING COUNT(*) > 0", storedprocedureName);
            var cmd = new SqlCommand(query);
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            var datamanager = new DatabaseManager();
            var dt = datamanager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            //Checks whether data present in the table.
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                return null;

            NameValueList throttlingErrors = new NameValueList();
            foreach (DataRow thrRow in dt.Rows)
            {
                // PropKey holds the server and PropValue the host. The error count is not carried
                // into the result. A server with errors on two hosts yields two entries, one per
                // pair.
                throttlingErrors.Add(new NameValue { PropKey = Convert.ToString(thrRow["ServerName"]), PropValue = Convert.ToString(thrRow["HostName"]) });

            }
            return throttlingErrors;
        }

        /// <summary>
        /// Counts collection errors for the server, host and environment in an inclusive range. The
        /// bounds go through Helper.ConvertToUTCTime, as in GetThrottlingErrors, so both methods
        /// see the same window.
        /// </summary>
        internal static int GetThrottlingErrorsCount(BizTalkEnvironmentSetting environment, string serverName, string hostName, DateTime startTime, DateTime endTime)
        {
            string storedprocedureName = SqlTableNames.selvetro_td_ThrottlingDataCollectionError;

            string query = string.Format("SELECT count(*) FROM {0} WHERE ServerName = @serverName AND HostName=@hostName AND EnvironmentId=@environmentId AND [TimeStamp] >= @startTime AND [TimeStamp]<= @endTime", storedprocedureName);
            var cmd = new SqlCommand(query) { CommandType = CommandType.Text };
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            cmd.Parameters.Add("@serverName", SqlDbType.NVarChar);
            cmd.Parameters["@serverName"].Value = serverName;

            cmd.Parameters.Add("@hostName", SqlDbType.NVarChar);
            cmd.Parameters["@hostName"].Value = hostName;

            cmd.Parameters.Add("@startTime", SqlDbType.DateTime);
            cmd.Parameters["@startTime"].Value = Helper.ConvertToUTCTime(startTime);

            cmd.Parameters.Add("@endTime", SqlDbType.DateTime);
            cmd.Parameters["@endTime"].Value = Helper.ConvertToUTCTime(endTime);
            var datamanager = new DatabaseManager();
            var scalar = datamanager.ExecuteScalar(RenreTroConnectionString, cmd);
            // COUNT(*) always returns exactly one row, with 0 when nothing matched. It arrives as
            // a SQL int, so unboxing it to int matches the returned type.
            return (int)scalar;
        }

        /// <summary>
        /// Returns the rate-throttling detail for one throttling record, or null when the rate
        /// table has no row for that id. The duration lookup has already run by then.
        /// </summary>
        internal static RateThrottling GetRateThrottling(string throttlingId)
        {
            string storedprocedureName = SqlTableNames.selvetro_td_RateThrottling;

            string query = string.Format("SELECT IncomingRate, OutgoingRate, RateOverdrive, [TimeStamp] FROM {0} WHERE ThrottlingId = @throttlingId", storedprocedureName);

            // This is a separate round trip to the main throttling table, made before the detail
            // query. It yields -1 when the record or its Duration is absent, and that value is
            // stored in the result unchanged.
            double duration = GetThrottlingDuration(throttlingId);

            var cmd = new SqlCommand(query);
            // The id is sent as fixed-width NChar of size 10, and each detail query and
            // GetThrottlingDuration bind it the same way, so both lookups see the same key.
            cmd.Parameters.Add("@throttlingId", SqlDbType.NChar, 10);
            cmd.Parameters["@throttlingId"].Value = throttlingId;
            var datamanager = new DatabaseManager();
            var dt = datamanager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            //Checks whether data present in the table.
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                return null;

            // Only the first row is read. Without an ORDER BY, if several rows share one
            // ThrottlingId, which one comes first is up to the database.
            DataRow rateThrottlingDataRow = dt.Rows[0];
            // The title is fixed text, and each numeric column is passed on as a string. A NULL
            // column becomes an empty string, while a NULL TimeStamp is handed to
            // Helper.ConvertToUTCDateTimeString as is.
            RateThrottling rateThrottling = new RateThrottling
            {
                title = "Rate Throttling",
                duration = duration,
                incomingRate = Convert.ToString(rateThrottlingDataRow["IncomingRate"]),
                outgoingRate = Convert.ToString(rateThrottlingDataRow["OutgoingRate"]),
                rateOverdrive = Convert.ToString(rateThrottlingDataRow["RateOverdrive"]),
                timestamp = Helper.ConvertToUTCDateTimeString(rateThrottlingDataRow["TimeStamp"])
            };
            return rateThrottling;
        }

        /// <summary>
        /// Returns process-memory detail for one throttling record, with the duration read first,
        /// or null when the detail table has no row for the id.
        /// </summary>
        internal static ProcessMemoryThrottling GetProcessMemoryThrottling(string throttlingId)
        {
            string storedprocedureName = SqlTableNames.selvetro_td_ProcessMemoryThrottling;

            string query = string.Format("SELECT ProcessMemoryUsageInMB, ProcessMemoryUsageThresholdInMB, [TimeStamp] FROM {0} WHERE ThrottlingId = @throttlingId", storedprocedureName);

            double duration = GetThrottlingDuration(throttlingId);

            var cmd = new SqlCommand(query);
            cmd.Parameters.Add("@throttlingId", SqlDbType.NChar, 10);
            cmd.Parameters["@throttlingId"].Value = throttlingId;
            var datamanager = new DatabaseManager();
            var dt = datamanager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            //Checks whether data present in the table.
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                return null;

            DataRow processMemoryThrottlingDataRow = dt.Rows[0];
            ProcessMemoryThrottling processMemoryThrottling = new ProcessMemoryThrottling
            {
                title = "Process Memory Throttling",
                duration = duration,
                processMemoryUsageInMB = Convert.ToString(processMemoryThrottlingDataRow["ProcessMemoryUsageInMB"]),
                processMemoryThresholdInMB = Convert.ToString(processMemoryThrottlingDataRow["ProcessMemoryUsageThresholdInMB"]),
                timestamp = Helper.ConvertToUTCDateTimeString(processMemoryThrottlingDataRow["TimeStamp"])
            };
            return processMemoryThrottling;
        }

        /// <summary>
        /// Returns system-memory detail for one throttling record, with the duration read first, or
        /// null when no detail row exists.
        /// </summary>
        internal static SystemMemoryThrottling GetSystemMemoryThrottling(string throttlingId)
        {
            string storedprocedureName = SqlTableNames.selvetro_td_SystemMemoryThrottling;

            string query = string.Format("SELECT PhysicalMemoryUsage, PhysicalMemoryUsageThresholdInMB, [TimeStamp] FROM {0} WHERE ThrottlingId = @throttlingId", storedprocedureName);

            double duration = GetThrottlingDuration(throttlingId);

            var cmd = new SqlCommand(query);
            cmd.Parameters.Add("@throttlingId", SqlDbType.NChar, 10);
            cmd.Parameters["@throttlingId"].Value = throttlingId;
            var datamanager = new DatabaseManager();
            var dt = datamanager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            //Checks whether data present in the table.
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                return null;

            DataRow systemMemoryThrottlingDataRow = dt.Rows[0];
            SystemMemoryThrottling systemMemoryThrottling = new SystemMemoryThrottling
            {
                title = "System Memory Throttling",
                duration = duration,
                physicalMemoryUsageInMB = Convert.ToString(systemMemoryThrottlingDataRow["PhysicalMemoryUsage"]),
                physicalMemoryThresholdInMB = Convert.ToString(systemMemoryThrottlingDataRow["PhysicalMemoryUsageThresholdInMB"]),
                timestamp = Helper.ConvertToUTCDateTimeString(systemMemoryThrottlingDataRow["TimeStamp"])
            };
            return systemMemoryThrottling;
        }

        /// <summary>
        /// Returns database-session detail for one throttling record, or null. It is the only
        /// detail getter that reads a single measured value with no threshold.
        /// </summary>
        internal static DatabaseSessionThrottling GetDatabaseSessionThrottling(string throttlingId)
        {

            string storedprocedureName = SqlTableNames.selvetro_td_DatabaseSessionThrottling;

            string query = string.Format("SELECT DatabaseSession, [TimeStamp] FROM {0} WHERE ThrottlingId = @throttlingId", storedprocedureName);

            double duration = GetThrottlingDuration(throttlingId);

            var cmd = new SqlCommand(query);
            cmd.Parameters.Add("@throttlingId", SqlDbType.NChar, 10);
            cmd.Parameters["@throttlingId"].Value = throttlingId;
            var datamanager = new DatabaseManager();
            var dt = datamanager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            //Checks whether data present in the table.
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                return null;

            DataRow databaseSessionThrottlingDataRow = dt.Rows[0];
            DatabaseSessionThrottling databaseSessionThrottling = new DatabaseSessionThrottling
            {
                title = "Database Session Throttling",
                duration = duration,
                databaseSession = Convert.ToString(databaseSessionThrottlingDataRow["DatabaseSession"]),
                timestamp = Helper.ConvertToUTCDateTimeString(databaseSessionThrottlingDataRow["TimeStamp"])
            };
            return databaseSessionThrottling;
        }

        /// <summary>
        /// Returns database-size detail for one throttling record, or null. It combines five size
        /// and queue-length measures from one row.
        /// </summary>
        internal static DatabaseSizeThrottling GetDatabaseSizeThrottling(string throttlingId)
        {
            string storedprocedureName = SqlTableNames.selvetro_td_DatabaseSizeThrottling;

            string query = string.Format("SELECT SpoolSize, TrackingDataSize, HostQueueLength,HostQueueSuspendedMsgsLength,DatabaseSize, [TimeStamp] FROM {0} WHERE ThrottlingId = @throttlingId", storedprocedureName);

            double duration = GetThrottlingDuration(throttlingId);

            var cmd = new SqlCommand(query);
            cmd.Parameters.Add("@throttlingId", SqlDbType.NChar, 10);
            cmd.Parameters["@throttlingId"].Value = throttlingId;
            var datamanager = new DatabaseManager();
            var dt = datamanager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            //Checks whether data present in the table.
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                return null;

            DataRow databaseSizeThrottlingDataRow = dt.Rows[0];
            DatabaseSizeThrottling databaseSizeThrottling = new DatabaseSizeThrottling
            {
                title = "Database Size Throttling",
                duration = duration,
                spoolSize = Convert.ToString(databaseSizeThrottlingDataRow["SpoolSize"]),
                trackingDataSize = Convert.ToString(databaseSizeThrottlingDataRow["TrackingDataSize"]),
                hostQueueLength = Convert.ToString(databaseSizeThrottlingDataRow["HostQueueLength"]),
                hostQueueSuspendedMessagesLength = Convert.ToString(databaseSizeThrottlingDataRow["HostQueueSuspendedMsgsLength"]),
                databaseSize = Convert.ToString(databaseSizeThrottlingDataRow["DatabaseSize"]),
                timestamp = Helper.ConvertToUTCDateTimeString(databaseSizeThrottlingDataRow["TimeStamp"])
            };
            return databaseSizeThrottling;
        }

        /// <summary>
        /// Returns thread-count detail with its threshold for one throttling record, or null when
        /// no detail row exists.
        /// </summary>
        internal static ThreadCountThrottling GetThreadCountThrottling(string throttlingId)
        {
            string storedprocedureName = SqlTableNames.selvetro_td_ThreadCountThrottling;

            string query = string.Format("SELECT ThreadCount, ThreadCountThreshold, [TimeStamp] FROM {0} WHERE ThrottlingId = @throttlingId", storedprocedureName);

            double duration = GetThrottlingDuration(throttlingId);

            var cmd = new SqlCommand(query);
            cmd.Parameters.Add("@throttlingId", SqlDbType.NChar, 10);
            cmd.Parameters["@throttlingId"].Value = throttlingId;
            var datamanager = new DatabaseManager();
            var dt = datamanager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            //Checks whether data present in the table.
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                return null;

            DataRow threadCountThrottlingDataRow = dt.Rows[0];
            ThreadCountThrottling threadCountThrottling = new ThreadCountThrottling
            {
                title = "Thread Count Throttling",
                duration = duration,
                threadCount = Convert.ToString(threadCountThrottlingDataRow["ThreadCount"]),
                threadCountThreshold = Convert.ToString(threadCountThrottlingDataRow["ThreadCountThreshold"]),
                timestamp = Helper.ConvertToUTCDateTimeString(threadCountThrottlingDataRow["TimeStamp"])
            };
            return threadCountThrottling;
        }

        /// <summary>
        /// Returns in-process message detail for one throttling record, read from the
        /// UnprocessedMessage table, or null when no detail row exists.
        /// </summary>
        internal static UnprocessedMessageThrottling GetUnprocessedMessageThrottling(string throttlingId)
        {
            string storedprocedureName = SqlTableNames.selvetro_td_UnprocessedMessage;

            string query = string.Format("SELECT InProcessMessageCount, InProcessMessageCountThreshold, [TimeStamp] FROM {0} WHERE ThrottlingId = @throttlingId", storedprocedureName);

            double duration = GetThrottlingDuration(throttlingId);

            var cmd = new SqlCommand(query);
            cmd.Parameters.Add("@throttlingId", SqlDbType.NChar, 10);
            cmd.Parameters["@throttlingId"].Value = throttlingId;
            var datamanager = new DatabaseManager();
            var dt = datamanager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            //Checks whether data present in the table.
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                return null;

            DataRow unprocessedMessageThrottlingDataRow = dt.Rows[0];
            UnprocessedMessageThrottling unprocessedMessageThrottling = new UnprocessedMessageThrottling
            {
                title = "Unprocessed Messages Throttling",
                duration = duration,
                inprocessMessageCount = Convert.ToString(unprocessedMessageThrottlingDataRow["InProcessMessageCount"]),
                inprocessMessageCountThreshold = Convert.ToString(unprocessedMessageThrottlingDataRow["InProcessMessageCountThreshold"]),
                timestamp = Helper.ConvertToUTCDateTimeString(unprocessedMessageThrottlingDataRow["TimeStamp"])
            };
            return unprocessedMessageThrottling;
        }

        /// <summary>
        /// Returns the distinct host names that have throttling rows of the given type in the
        /// environment and inclusive UTC range, across all servers. When none match it returns an
        /// empty list rather than null, so callers can iterate without a null check.
        /// </summary>
        internal static List<string> GetHostsWithThrottlingData(BizTalkEnvironmentSetting environment, DateTime startUTCTime, DateTime endUTCTime, ThrottlingType throttlingType)
        {
            string storedprocedureName = SqlTableNames.selvetro_td_Throttling;

            // DISTINCT removes repeats, but with no ORDER BY the order of names is not fixed
            // between calls.
            string query = string.Format("SELECT DISTINCT([HostName]) FROM {0} WHERE EnvironmentId=@environmentId AND ThrottlingType=@throttlingType AND [TimeStamp] >= @startTime AND [TimeStamp]<= @endTime", storedprocedureName);
            var cmd = new SqlCommand(query);
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            cmd.Parameters.Add("@throttlingType", SqlDbType.NVarChar);
            cmd.Parameters["@throttlingType"].Value = throttlingType;

            cmd.Parameters.Add("@startTime", SqlDbType.DateTime);
            cmd.Parameters["@startTime"].Value = startUTCTime;

            cmd.Parameters.Add("@endTime", SqlDbType.DateTime);
            cmd.Parameters["@endTime"].Value = endUTCTime;
            var datamanager = new DatabaseManager();
            var dt = datamanager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            //Checks whether data present in the table.
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                return new List<string>();

            // DataRowCollection is non-generic, so Cast<DataRow> is needed before LINQ can project
            // each row to its name. A NULL HostName becomes an empty string.
            return dt.Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr["HostName"])).ToList();
        }

        /// <summary>
        /// Returns the distinct server names that have throttling rows of the given type in the
        /// environment and inclusive UTC range, across all hosts, or an empty list when none match.
        /// </summary>
        internal static List<string> GetServersWithThrottlingData(BizTalkEnvironmentSetting environment, DateTime startUTCTime, DateTime endUTCTime, ThrottlingType throttlingType)
        {
            string storedprocedureName = SqlTableNames.selvetro_td_Throttling;

            string query = string.Format("SELECT DISTINCT([ServerName]) FROM {0} WHERE EnvironmentId=@environmentId AND ThrottlingType=@throttlingType AND [TimeStamp] >= @startTime AND [TimeStamp]<= @endTime", storedprocedureName);
            var cmd = new SqlCommand(query);
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            cmd.Parameters.Add("@throttlingType", SqlDbType.NVarChar);
            cmd.Parameters["@throttlingType"].Value = throttlingType;

            cmd.Parameters.Add("@startTime", SqlDbType.DateTime);
            cmd.Parameters["@startTime"].Value = startUTCTime;

            cmd.Parameters.Add("@endTime", SqlDbType.DateTime);
            cmd.Parameters["@endTime"].Value = endUTCTime;
            var datamanager = new DatabaseManager();
            var dt = datamanager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            //Checks whether data present in the table.
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                return new List<string>();

            return dt.Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr["ServerName"])).ToList();
        }

        /// <summary>
        /// Reports whether any throttling row of the type exists for the host, server and
        /// environment in the inclusive UTC range. The parameters take hostName before serverName,
        /// the opposite of GetThrottlingDataNew. Both are strings, so swapped arguments compile and
        /// simply match nothing.
        /// </summary>
        internal static bool IsThrottlindDataAvailable(BizTalkEnvironmentSetting environment, string hostName, string serverName, DateTime startUTCTime, DateTime endUTCTime, ThrottlingType throttlingType)
        {
            string storedprocedureName = SqlTableNames.selvetro_td_Throttling;

            string query = string.Format("SELECT count(*) FROM {0} WHERE ThrottlingType=@throttlingType AND [ServerName] = @serverName AND [HostName]=@hostName AND [EnvironmentId]=@environmentId AND [TimeStamp] >= @startTime AND [TimeStamp]<= @endTime", storedprocedureName);
            var cmd = new SqlCommand(query) { CommandType = CommandType.Text };
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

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
            var datamanager = new DatabaseManager();
            // COUNT(*) returns a single int row, so any count of one or more gives true and 0
            // gives false.
            int count = (int)datamanager.ExecuteScalar(RenreTroConnectionString, cmd);
            return count != 0;
        }

        /// <summary>
        /// Reads the Duration of one row in the main throttling table by Id. Every detail getter
        /// uses it to fill its duration field.
        /// </summary>
        private static double GetThrottlingDuration(string throttlingId)
        {
            string storedprocedureName = SqlTableNames.selvetro_td_Throttling;

            string query = string.Format("SELECT [Duration] FROM {0} WHERE Id = @throttlingId", storedprocedureName);

            var cmd = new SqlCommand(query);
            cmd.Parameters.Add("@throttlingId", SqlDbType.NChar, 10);
            cmd.Parameters["@throttlingId"].Value = throttlingId;
            var datamanager = new DatabaseManager();
            object durationObj = datamanager.ExecuteScalar(RenreTroConnectionString, cmd);
            // The check covers both an absent result and a row whose Duration is NULL. Either case
            // yields -1, which callers receive as the duration rather than an error.
            if (durationObj is DBNull || durationObj == null)
                return -1;
            else
                return (double)durationObj;
        }
    }
}
