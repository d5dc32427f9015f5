/*
 * Reads throttling history for one monitored environment out of SQL Server tables and turns the
 * rows into entity objects for graphs, error lists and per-event detail views. Every method is
 * static and self-contained. Each builds a parameterized SqlCommand, runs it through a new
 * DatabaseManager against the connection string in RenreTroConnectionString, and maps the returned
 * DataTable or scalar. Queries filter on the environment id, and most also filter on server, host,
 * throttling type and a timestamp range that includes both ends. The detail getters take an id
 * from the main throttling table, fetch that event's duration with GetThrottlingDuration, then
 * read the matching row from a table for that kind of throttling. Calls share no state apart from
 * the connection string, so they can run in any order.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.Linq;
using System.Configuration;
using System.Collections.Generic;
using Environment = System.Environment;

namespace Zalvofen.RenreTro.BusinessService.Managers.B360Database
{
    /// <summary>
    /// Holds only static query helpers and no per-call state. Table names come from SqlTableNames
    /// and are joined into the SQL text, while every value supplied by a caller is sent as a typed
    /// parameter.
    /// </summary>
    class ThrottlingDb
    {
        /// <summary>
        /// Read once when the type is first used. A missing "RenreTroConnectionString" entry
        /// fails that first use with a TypeInitializationException, and every later call fails the
        /// same way.
        /// </summary>
        static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        #region getters
        /// <summary>
        /// Builds the time series for one server, host and throttling type. Each throttling row
        /// becomes a point: Id goes to i, TimeStamp passed through Helper.GetMilliSeconds goes to
        /// x, and State goes to y. When nothing matches it returns null rather than an empty
        /// collection, so callers must null-check before plotting.
        /// </summary>
        internal static GraphPoints GetThrottlingDataNew(BizTalkEnvironmentSetting environment, string serverName, string hostName, ThrottlingType throttlingType, DateTime startUTCTime, DateTime endUTCTime)
        {
            // Rows come back oldest first and capped at 41000. If a range holds 50000 rows, the
            // earliest 41000 are kept and the newest 9000 are cut off. Both bounds are inclusive,
            // so a row stamped exactly at endUTCTime is returned.
            SqlCommand objSqlCommand = new SqlCommand("SELECT TOP(41000) [Id],[State],[TimeStamp] FROM " + SqlTableNames.selvetro_td_Throttling + " WHERE ThrottlingType=@throttlingType AND ServerName = @serverName AND HostName=@hostName AND EnvironmentId=@environmentId AND [TimeStamp] >= @startTime AND [TimeStamp]<= @endTime ORDER BY [TimeStamp] ASC")
            {
                CommandType = CommandType.Text
            };
            objSqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            // environment.id is wrapped in SqlGuid to match the UniqueIdentifier parameter type.
            objSqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            objSqlCommand.Parameters.Add("@throttlingType", SqlDbType.NVarChar);
            // The enum value is bound to an NVarChar parameter and compared with the stored
            // ThrottlingType text. GetThrottlingErrorsNew reads that same column back with
            // Enum.Parse.
            objSqlCommand.Parameters["@throttlingType"].Value = throttlingType;
            objSqlCommand.Parameters.Add("@serverName", SqlDbType.NVarChar);
            objSqlCommand.Parameters["@serverName"].Value = serverName;
            objSqlCommand.Parameters.Add("@hostName", SqlDbType.NVarChar);
            objSqlCommand.Parameters["@hostName"].Value = hostName;
            objSqlCommand.Parameters.Add("@startTime", SqlDbType.DateTime);
            // The bounds are bound unchanged, with no Helper.ConvertToUTCTime step as in
            // GetThrottlingErrors, so they are compared to TimeStamp exactly as passed in.
            objSqlCommand.Parameters["@startTime"].Value = startUTCTime;
            objSqlCommand.Parameters.Add("@endTime", SqlDbType.DateTime);
            objSqlCommand.Parameters["@endTime"].Value = endUTCTime;
            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, objSqlCommand);
            // A null table, a null row collection and an empty result all end the same way, in a
            // null return.
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            GraphPoints graphPoints = new GraphPoints();
            // Convert.ToInt32 and Convert.ToDateTime throw InvalidCastException on DBNull, so
            // every matched row needs non-NULL State and TimeStamp values. A NULL Id, by contrast,
            // becomes an empty string.
            graphPoints.AddRange(dt.Rows.Cast<DataRow>().Select(dr => new GraphPoint
            {
                i = Convert.ToString(dr["Id"]),
                x = Helper.GetMilliSeconds(Convert.ToDateTime(dr["TimeStamp"])),
                y = Convert.ToInt32(dr["State"])
            }));
            return graphPoints;
        }

        /// <summary>
        /// Returns up to the 20 newest collection errors for one server and host within an
        /// inclusive time range. Each becomes a ThrottlingError carrying text, code, category,
        /// counter, the stored throttling type and a formatted timestamp. Returns null when none
        /// match.
        /// </summary>
        internal static ThrottlingErrors GetThrottlingErrorsNew(BizTalkEnvironmentSetting environment, string serverName, string hostName, ThrottlingType throttlingType, DateTime startUTCTime, DateTime endUTCTime)
        {
            // Rows are sorted newest first and cut at 20. With 35 matching errors, only the 20
            // latest come back and the 15 oldest are dropped.
            SqlCommand objSqlCommand = new SqlCommand("SELECT TOP(20) [ErrorText], [ErrorCode],[ThrottlingType],[Category],[Counter],[TimeStamp] FROM " + SqlTableNames.selvetro_td_ThrottlingDataCollectionError + " WHERE ServerName = @serverName AND HostName=@hostName AND EnvironmentId=@environmentId AND [TimeStamp] >= @startTime AND [TimeStamp]<= @endTime ORDER BY [TimeStamp] DESC")
            {
                CommandType = CommandType.Text
            };
            objSqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            objSqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            objSqlCommand.Parameters.Add("@serverName", SqlDbType.NVarChar);
            objSqlCommand.Parameters["@serverName"].Value = serverName;
            objSqlCommand.Parameters.Add("@hostName", SqlDbType.NVarChar);
            objSqlCommand.Parameters["@hostName"].Value = hostName;
            objSqlCommand.Parameters.Add("@startTime", SqlDbType.DateTime);
            objSqlCommand.Parameters["@startTime"].Value = startUTCTime;
            objSqlCommand.Parameters.Add("@endTime", SqlDbType.DateTime);
            objSqlCommand.Parameters["@endTime"].Value = endUTCTime;
            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, objSqlCommand);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }

            StringList errors = new StringList();
            errors.AddRange(dt.Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr["ErrorText"])));

            ThrottlingErrors throttlingErrors = new ThrottlingErrors();
            // Server and host on each result are copied from the arguments rather than read from
            // the row, so they match the filter exactly as the caller wrote it.
            foreach (DataRow dr in dt.Rows)
            {
                // TimeStamp must be non-NULL, because Convert.ToDateTime throws on DBNull and one
                // bad row aborts the whole list.
                DateTime utcTime = Convert.ToDateTime(dr["TimeStamp"]);
                // A NULL ThrottlingType column yields NotPresent.
                ThrottlingType storedType = ThrottlingType.NotPresent;
                if (dr["ThrottlingType"] != DBNull.Value)
                {
                    // Enum.Parse is case-sensitive here. It accepts a member name or a numeric
                    // string and throws ArgumentException for any other text, which ends the
                    // method without a result.
                    storedType = (ThrottlingType)Enum.Parse(typeof(ThrottlingType), Convert.ToString(dr["ThrottlingType"]));
                }
                // Convert.ToString turns NULL ErrorText, ErrorCode, Category or Counter columns
                // into empty strings, never null.
                throttlingErrors.Add(new ThrottlingError
                {
                    errorText = Convert.ToString(dr["ErrorText"]),
                    errorCode = Convert.ToString(dr["ErrorCode"]),
                    category = Convert.ToString(dr["Category"]),
                    counter = Convert.ToString(dr["Counter"]),
                    hostName = hostName,
                    serverName = serverName,
                    throttlingType = storedType,
                    timestamp = Helper.ConvertToUTCDateTimeString(utcTime)
                });
            }
            return throttlingErrors;
        }

        // all collection errors of the server and host, not limited to a time range
        internal static ThrottlingErrors GetThrottlingErrorsNew(BizTalkEnvironmentSetting environment, string serverName, string hostName)
        {
            // This query has no TOP either, so the result grows with the stored history for the
            // server and host. Rows come back newest first, and only the columns mapped below are
            // used. CommandType is left at its default, which is Text.
            SqlCommand objSqlCommand = new SqlCommand("SELECT [ThrottlingId],[EnvironmentId],[ServerName],[HostName],[ErrorText],[ErrorCode],[ThrottlingType],[Category],[Counter],[TimeStamp] FROM " + SqlTableNames.selvetro_td_ThrottlingDataCollectionError + " WHERE ServerName = @serverName AND HostName=@hostName AND EnvironmentId=@environmentId ORDER BY [TimeStamp] DESC");
            objSqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            objSqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            objSqlCommand.Parameters.Add("@serverName", SqlDbType.NVarChar);
            objSqlCommand.Parameters["@serverName"].Value = serverName;
            objSqlCommand.Parameters.Add("@hostName", SqlDbType.NVarChar);
            objSqlCommand.Parameters["@hostName"].Value = hostName;
            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, objSqlCommand);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }

            StringList errors = new StringList();
            errors.AddRange(dt.Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr["ErrorText"])));

            ThrottlingErrors throttlingErrors = new ThrottlingErrors();
            // The mapping matches the ranged overload: server and host come from the arguments, a
            // NULL type becomes NotPresent, and an unparsable type text throws.
            foreach (DataRow dr in dt.Rows)
            {
                DateTime utcTime = Convert.ToDateTime(dr["TimeStamp"]);
                ThrottlingType throttlingType = ThrottlingType.NotPresent;
                if (dr["ThrottlingType"] != DBNull.Value)
                {
                    throttlingType = (ThrottlingType)Enum.Parse(typeof(ThrottlingType), Convert.ToString(dr["ThrottlingType"]));
                }
                throttlingErrors.Add(new ThrottlingError
                {
                    errorText = Convert.ToString(dr["ErrorText"]),
                    errorCode = Convert.ToString(dr["ErrorCode"]),
                    category = Convert.ToString(dr["Category"]),
                    counter = Convert.ToString(dr["Counter"]),
                    hostName = hostName,
                    serverName = serverName,
                    throttlingType = throttlingType,
                    timestamp = Helper.ConvertToUTCDateTimeString(utcTime)
                });
            }
            return throttlingErrors;
        }

        /// <summary>
        /// Returns up to the 20 newest collection errors for a server and host as
        /// ThrottlingCollectionError items that carry only the error text and a formatted
        /// timestamp. Returns null when none match.
        /// </summary>
        internal static ThrottlingCollectionErrors GetThrottlingErrors(BizTalkEnvironmentSetting environment, string serverName, string hostName, DateTime startTime, DateTime endTime)
        {
            SqlCommand objSqlCommand = new SqlCommand("SELECT TOP(20) [ErrorText],[TimeStamp] FROM " + SqlTableNames.selvetro_td_ThrottlingDataCollectionError + " WHERE ServerName = @serverName AND HostName=@hostName AND EnvironmentId=@environmentId AND [TimeStamp] >= @startTime AND [TimeStamp]<= @endTime ORDER BY [TimeStamp] DESC")
            {
                CommandType = CommandType.Text
            };
            objSqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            objSqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            objSqlCommand.Parameters.Add("@serverName", SqlDbType.NVarChar);
            objSqlCommand.Parameters["@serverName"].Value = serverName;
            objSqlCommand.Parameters.Add("@hostName", SqlDbType.NVarChar);
            objSqlCommand.Parameters["@hostName"].Value = hostName;
            objSqlCommand.Parameters.Add("@startTime", SqlDbType.DateTime);
            // Here both bounds go through Helper.ConvertToUTCTime before binding, whereas the
            // GetThrottlingErrorsNew overload binds its bounds unchanged. Moving a caller between
            // the two means passing times in the form each one expects.
            objSqlCommand.Parameters["@startTime"].Value = Helper.ConvertToUTCTime(startTime);
            objSqlCommand.Parameters.Add("@endTime", SqlDbType.DateTime);
            objSqlCommand.Parameters["@endTime"].Value = Helper.ConvertToUTCTime(endTime);
            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, objSqlCommand);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }

            StringList errors = new StringList();
            errors.AddRange(dt.Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr["ErrorText"])));

            ThrottlingCollectionErrors throttlingErrors = new ThrottlingCollectionErrors();
            foreach (DataRow dr in dt.Rows)
            {
                // TimeStamp is handed to Helper.ConvertToUTCDateTimeString as the raw column
                // object, not first converted to DateTime as in GetThrottlingErrorsNew. A NULL
                // ErrorText becomes an empty string.
                throttlingErrors.Add(new ThrottlingCollectionError
                {
                    error = Convert.ToString(dr["ErrorText"]),
                    timestamp = Helper.ConvertToUTCDateTimeString(dr["TimeStamp"])
                });
            }
            return throttlingErrors;
        }

        /// <summary>
        /// Lists each server and host pair with at least one collection error in the last five
        /// minutes. Each pair becomes a NameValue with the server name as PropKey and the host name
        /// as PropValue. Returns null when no pair qualifies.
        /// </summary>
        internal static global::Zalvofen.RenreTro.BusinessService.EntityObjects.NameValueList GetAggregatedThrottlingErrors(BizTalkEnvironmentSetting environment)
        {
            // The five-minute window is measured from GETUTCDATE() on the database server, not
            // from the application clock, and stored TimeStamp values are compared against it as
            // UTC. The boundary is exclusive: a row exactly five minutes old is left out.
            SqlCommand objSqlCommand = new SqlCommand(string.Concat
                                        (
                                              "SELECT COUNT(*), ", Environment.NewLine,
                                              "       ServerName, ", Environment.NewLine,
                                              "       HostName ", Environment.NewLine,
                                              "       FROM ", SqlTableNames.selvetro_td_ThrottlingDataCollectionError, Environment.NewLine,
                                              "       WHERE EnvironmentId=@environmentId", Environment.NewLine,
                                              "       AND [TimeStamp] > DATEADD(MINUTE,-5, GETUTCDATE())", Environment.NewLine,
                                              "       GROUP BY ServerName,HostName HAVING COUNT(*) > 0"
                                        ));
            objSqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            objSqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, objSqlCommand);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            NameValueList nameValues = new NameValueList();
            // GROUP BY yields one row per distinct server and host, so a pair with 12 errors still
            // produces a single NameValue. Without ORDER BY, the order of pairs is up to the
            // database.
            foreach (DataRow dr in dt.Rows)
            {
                nameValues.Add(new NameValue
                {
                    PropKey = Convert.ToString(dr["ServerName"]),
                    PropValue = Convert.ToString(dr["HostName"])
                });
            }
            return nameValues;
        }

        /// <summary>
        /// Counts the collection errors for one server and host in an inclusive range. It converts
        /// the bounds with Helper.ConvertToUTCTime in the same way as GetThrottlingErrors.
        /// </summary>
        internal static int GetThrottlingErrorsCount(BizTalkEnvironmentSetting environment, string serverName, string hostName, DateTime startTime, DateTime endTime)
        {
            SqlCommand objSqlCommand = new SqlCommand("SELECT count(*) FROM " + SqlTableNames.selvetro_td_ThrottlingDataCollectionError + " WHERE ServerName = @serverName AND HostName=@hostName AND EnvironmentId=@environmentId AND [TimeStamp] >= @startTime AND [TimeStamp]<= @endTime")
            {
                CommandType = CommandType.Text
            };
            objSqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            objSqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            objSqlCommand.Parameters.Add("@serverName", SqlDbType.NVarChar);
            objSqlCommand.Parameters["@serverName"].Value = serverName;
            objSqlCommand.Parameters.Add("@hostName", SqlDbType.NVarChar);
            objSqlCommand.Parameters["@hostName"].Value = hostName;
            objSqlCommand.Parameters.Add("@startTime", SqlDbType.DateTime);
            objSqlCommand.Parameters["@startTime"].Value = Helper.ConvertToUTCTime(startTime);
            objSqlCommand.Parameters.Add("@endTime", SqlDbType.DateTime);
            objSqlCommand.Parameters["@endTime"].Value = Helper.ConvertToUTCTime(endTime);
            DatabaseManager databaseManager = new DatabaseManager();
            // SQL Server returns COUNT(*) as int, so the direct unboxing cast holds. No matches
            // gives 0 rather than a null result.
            return (int)databaseManager.ExecuteScalar(RenreTroConnectionString, objSqlCommand);
        }


        /// <summary>
        /// Builds the rate-throttling detail for one throttling event in two round trips. The
        /// duration is read first from the main throttling table, then the row with the same id is
        /// read from the rate table. If that detail row is missing the method returns null and the
        /// duration already fetched is discarded.
        /// </summary>
        internal static RateThrottling GetRateThrottling(string throttlingId)
        {
            string sqlQuery = "SELECT IncomingRate, OutgoingRate, RateOverdrive, [TimeStamp] FROM " + SqlTableNames.selvetro_td_RateThrottling + " WHERE ThrottlingId = @throttlingId";
            var duration = GetThrottlingDuration(throttlingId);
            SqlCommand objSqlCommand = new SqlCommand(sqlQuery);
            // The parameter is NChar with size 10, so a longer id is truncated to ten characters
            // before it is sent. SQL Server ignores trailing spaces when comparing fixed-length
            // text, so a shorter id still matches its padded column value.
            objSqlCommand.Parameters.Add("@throttlingId", SqlDbType.NChar, 10);
            objSqlCommand.Parameters["@throttlingId"].Value = throttlingId;
            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, objSqlCommand);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            // Only the first row is used. With no ORDER BY, if several detail rows share the id,
            // which one comes first is up to the server.
            DataRow dr = dt.Rows[0];
            // duration is -1 when the throttling row or its Duration is absent. The title is fixed
            // for each detail type, and the rates are passed on as strings, with NULL columns
            // becoming empty strings.
            return new RateThrottling
            {
                title = "Rate Throttling",
                duration = duration,
                incomingRate = Convert.ToString(dr["IncomingRate"]),
                outgoingRate = Convert.ToString(dr["OutgoingRate"]),
                rateOverdrive = Convert.ToString(dr["RateOverdrive"]),
                timestamp = Helper.ConvertToUTCDateTimeString(dr["TimeStamp"])
            };
        }

        /// <summary>
        /// Follows the same two-step pattern as GetRateThrottling: duration first, then process
        /// memory usage and its threshold in MB from the process memory table, keyed by the same
        /// ten-character id.
        /// </summary>
        internal static ProcessMemoryThrottling GetProcessMemoryThrottling(string throttlingId)
        {
            string sqlQuery = "SELECT ProcessMemoryUsageInMB, ProcessMemoryUsageThresholdInMB, [TimeStamp] FROM " + SqlTableNames.selvetro_td_ProcessMemoryThrottling + " WHERE ThrottlingId = @throttlingId";
            var duration = GetThrottlingDuration(throttlingId);
            SqlCommand objSqlCommand = new SqlCommand(sqlQuery);
            objSqlCommand.Parameters.Add("@throttlingId", SqlDbType.NChar, 10);
            objSqlCommand.Parameters["@throttlingId"].Value = throttlingId;
            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, objSqlCommand);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            // Returns the first matching row as a ProcessMemoryThrottling. A NULL usage or
            // threshold becomes an empty string, and TimeStamp is formatted by
            // Helper.ConvertToUTCDateTimeString.
            DataRow dr = dt.Rows[0];
            return new ProcessMemoryThrottling
            {
                title = "Process Memory Throttling",
                duration = duration,
                processMemoryUsageInMB = Convert.ToString(dr["ProcessMemoryUsageInMB"]),
                processMemoryThresholdInMB = Convert.ToString(dr["ProcessMemoryUsageThresholdInMB"]),
                timestamp = Helper.ConvertToUTCDateTimeString(dr["TimeStamp"])
            };
        }

        /// <summary>
        /// Follows the same two-step pattern, reading physical memory usage and its MB threshold
        /// from the system memory table. The PhysicalMemoryUsage column feeds
        /// physicalMemoryUsageInMB.
        /// </summary>
        internal static SystemMemoryThrottling GetSystemMemoryThrottling(string throttlingId)
        {
            string sqlQuery = "SELECT PhysicalMemoryUsage, PhysicalMemoryUsageThresholdInMB, [TimeStamp] FROM " + SqlTableNames.selvetro_td_SystemMemoryThrottling + " WHERE ThrottlingId = @throttlingId";
            var duration = GetThrottlingDuration(throttlingId);
            SqlCommand objSqlCommand = new SqlCommand(sqlQuery);
            objSqlCommand.Parameters.Add("@throttlingId", SqlDbType.NChar, 10);
            objSqlCommand.Parameters["@throttlingId"].Value = throttlingId;
            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, objSqlCommand);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = dt.Rows[0];
            return new SystemMemoryThrottling
            {
                title = "System Memory Throttling",
                duration = duration,
                physicalMemoryUsageInMB = Convert.ToString(dr["PhysicalMemoryUsage"]),
                physicalMemoryThresholdInMB = Convert.ToString(dr["PhysicalMemoryUsageThresholdInMB"]),
                timestamp = Helper.ConvertToUTCDateTimeString(dr["TimeStamp"])
            };
        }

        /// <summary>
        /// Follows the same two-step pattern, reading the single DatabaseSession value for the
        /// event. Returns null when the session table has no row for the id.
        /// </summary>
        internal static DatabaseSessionThrottling GetDatabaseSessionThrottling(string throttlingId)
        {
            string sqlQuery = "SELECT DatabaseSession, [TimeStamp] FROM " + SqlTableNames.selvetro_td_DatabaseSessionThrottling + " WHERE ThrottlingId = @throttlingId";
            var duration = GetThrottlingDuration(throttlingId);
            SqlCommand objSqlCommand = new SqlCommand(sqlQuery);
            objSqlCommand.Parameters.Add("@throttlingId", SqlDbType.NChar, 10);
            objSqlCommand.Parameters["@throttlingId"].Value = throttlingId;
            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, objSqlCommand);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = dt.Rows[0];
            return new DatabaseSessionThrottling
            {
                title = "Database Session Throttling",
                duration = duration,
                databaseSession = Convert.ToString(dr["DatabaseSession"]),
                timestamp = Helper.ConvertToUTCDateTimeString(dr["TimeStamp"])
            };
        }

        /// <summary>
        /// Follows the same two-step pattern for database size throttling. It reads five size and
        /// queue-length columns at once, each passed on as a string. HostQueueSuspendedMsgsLength
        /// feeds hostQueueSuspendedMessagesLength.
        /// </summary>
        internal static DatabaseSizeThrottling GetDatabaseSizeThrottling(string throttlingId)
        {
            string sqlQuery = "SELECT SpoolSize, TrackingDataSize, HostQueueLength,HostQueueSuspendedMsgsLength,DatabaseSize, [TimeStamp] FROM " + SqlTableNames.selvetro_td_DatabaseSizeThrottling + " WHERE ThrottlingId = @throttlingId";
            var duration = GetThrottlingDuration(throttlingId);
            SqlCommand objSqlCommand = new SqlCommand(sqlQuery);
            objSqlCommand.Parameters.Add("@throttlingId", SqlDbType.NChar, 10);
            objSqlCommand.Parameters["@throttlingId"].Value = throttlingId;
            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, objSqlCommand);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = dt.Rows[0];
            return new DatabaseSizeThrottling
            {
                title = "Database Size Throttling",
                duration = duration,
                spoolSize = Convert.ToString(dr["SpoolSize"]),
                trackingDataSize = Convert.ToString(dr["TrackingDataSize"]),
                hostQueueLength = Convert.ToString(dr["HostQueueLength"]),
                hostQueueSuspendedMessagesLength = Convert.ToString(dr["HostQueueSuspendedMsgsLength"]),
                databaseSize = Convert.ToString(dr["DatabaseSize"]),
                timestamp = Helper.ConvertToUTCDateTimeString(dr["TimeStamp"])
            };
        }

        /// <summary>
        /// Follows the same two-step pattern, reading the thread count and its threshold for the
        /// event.
        /// </summary>
        internal static ThreadCountThrottling GetThreadCountThrottling(string throttlingId)
        {
            string sqlQuery = "SELECT ThreadCount, ThreadCountThreshold, [TimeStamp] FROM " + SqlTableNames.selvetro_td_ThreadCountThrottling + " WHERE ThrottlingId = @throttlingId";
            var duration = GetThrottlingDuration(throttlingId);
            SqlCommand objSqlCommand = new SqlCommand(sqlQuery);
            objSqlCommand.Parameters.Add("@throttlingId", SqlDbType.NChar, 10);
            objSqlCommand.Parameters["@throttlingId"].Value = throttlingId;
            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, objSqlCommand);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = dt.Rows[0];
            return new ThreadCountThrottling
            {
                title = "Thread Count Throttling",
                duration = duration,
                threadCount = Convert.ToString(dr["ThreadCount"]),
                threadCountThreshold = Convert.ToString(dr["ThreadCountThreshold"]),
                timestamp = Helper.ConvertToUTCDateTimeString(dr["TimeStamp"])
            };
        }

        /// <summary>
        /// Follows the same two-step pattern against the unprocessed message table. It reads the
        /// in-process message count and its threshold into the inprocess fields, under the title
        /// "Unprocessed Messages Throttling".
        /// </summary>
        internal static UnprocessedMessageThrottling GetUnprocessedMessageThrottling(string throttlingId)
        {
            string sqlQuery = "SELECT InProcessMessageCount, InProcessMessageCountThreshold, [TimeStamp] FROM " + SqlTableNames.selvetro_td_UnprocessedMessage + " WHERE ThrottlingId = @throttlingId";
            var duration = GetThrottlingDuration(throttlingId);
            SqlCommand objSqlCommand = new SqlCommand(sqlQuery);
            objSqlCommand.Parameters.Add("@throttlingId", SqlDbType.NChar, 10);
            objSqlCommand.Parameters["@throttlingId"].Value = throttlingId;
            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, objSqlCommand);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = dt.Rows[0];
            return new UnprocessedMessageThrottling
            {
                title = "Unprocessed Messages Throttling",
                duration = duration,
                inprocessMessageCount = Convert.ToString(dr["InProcessMessageCount"]),
                inprocessMessageCountThreshold = Convert.ToString(dr["InProcessMessageCountThreshold"]),
                timestamp = Helper.ConvertToUTCDateTimeString(dr["TimeStamp"])
            };
        }

        /// <summary>
        /// Returns the distinct host names that have throttling rows of the given type in an
        /// inclusive range for the environment. When there are none it returns an empty list rather
        /// than null, so callers can iterate directly. The times come before throttlingType in this
        /// signature.
        /// </summary>
        internal static List<string> GetHostsWithThrottlingData(BizTalkEnvironmentSetting environment, DateTime startUTCTime, DateTime endUTCTime, ThrottlingType throttlingType)
        {
            SqlCommand objSqlCommand = new SqlCommand("SELECT DISTINCT([HostName]) FROM " + SqlTableNames.selvetro_td_Throttling + " WHERE EnvironmentId=@environmentId AND ThrottlingType=@throttlingType AND [TimeStamp] >= @startTime AND [TimeStamp]<= @endTime");
            objSqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            objSqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            objSqlCommand.Parameters.Add("@throttlingType", SqlDbType.NVarChar);
            objSqlCommand.Parameters["@throttlingType"].Value = throttlingType;
            objSqlCommand.Parameters.Add("@startTime", SqlDbType.DateTime);
            objSqlCommand.Parameters["@startTime"].Value = startUTCTime;
            objSqlCommand.Parameters.Add("@endTime", SqlDbType.DateTime);
            objSqlCommand.Parameters["@endTime"].Value = endUTCTime;
            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, objSqlCommand);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return new List<string>();
            }
            // DISTINCT also merges hosts across servers, so a host seen on two servers appears
            // once. Order is unspecified because there is no ORDER BY.
            return dt.Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr["HostName"])).ToList();
        }

        /// <summary>
        /// Returns the distinct server names that have throttling rows of the given type in the
        /// range, returning an empty list when there are none, just as GetHostsWithThrottlingData
        /// does for hosts.
        /// </summary>
        internal static List<string> GetServersWithThrottlingData(BizTalkEnvironmentSetting environment, DateTime startUTCTime, DateTime endUTCTime, ThrottlingType throttlingType)
        {
            SqlCommand objSqlCommand = new SqlCommand("SELECT DISTINCT([ServerName]) FROM " + SqlTableNames.selvetro_td_Throttling + " WHERE EnvironmentId=@environmentId AND ThrottlingType=@throttlingType AND [TimeStamp] >= @startTime AND [TimeStamp]<= @endTime");
            objSqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            objSqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            objSqlCommand.Parameters.Add("@throttlingType", SqlDbType.NVarChar);
            objSqlCommand.Parameters["@throttlingType"].Value = throttlingType;
            objSqlCommand.Parameters.Add("@startTime", SqlDbType.DateTime);
            objSqlCommand.Parameters["@startTime"].Value = startUTCTime;
            objSqlCommand.Parameters.Add("@endTime", SqlDbType.DateTime);
            objSqlCommand.Parameters["@endTime"].Value = endUTCTime;
            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, objSqlCommand);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return new List<string>();
            }
            // Each server name appears once however many hosts or rows it has in the range, and a
            // NULL name would become an empty string.
            return dt.Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr["ServerName"])).ToList();
        }

        /// <summary>
        /// Reports whether any throttling row exists for the given type, server and host in the
        /// inclusive range. hostName comes before serverName in this signature, the reverse of the
        /// other methods. Arguments passed server first would filter each column on the other's
        /// value.
        /// </summary>
        internal static bool IsThrottlindDataAvailable(BizTalkEnvironmentSetting environment, string hostName, string serverName, DateTime startUTCTime, DateTime endUTCTime, ThrottlingType throttlingType)
        {
            SqlCommand objSqlCommand = new SqlCommand("SELECT count(*) FROM " + SqlTableNames.selvetro_td_Throttling + " WHERE ThrottlingType=@throttlingType AND [ServerName] = @serverName AND [HostName]=@hostName AND [EnvironmentId]=@environmentId AND [TimeStamp] >= @startTime AND [TimeStamp]<= @endTime")
            {
                CommandType = CommandType.Text
            };
            objSqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            objSqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            objSqlCommand.Parameters.Add("@throttlingType", SqlDbType.NVarChar);
            objSqlCommand.Parameters["@throttlingType"].Value = throttlingType;
            objSqlCommand.Parameters.Add("@serverName", SqlDbType.NVarChar);
            objSqlCommand.Parameters["@serverName"].Value = serverName;
            objSqlCommand.Parameters.Add("@hostName", SqlDbType.NVarChar);
            objSqlCommand.Parameters["@hostName"].Value = hostName;
            objSqlCommand.Parameters.Add("@startTime", SqlDbType.DateTime);
            objSqlCommand.Parameters["@startTime"].Value = startUTCTime;
            objSqlCommand.Parameters.Add("@endTime", SqlDbType.DateTime);
            objSqlCommand.Parameters["@endTime"].Value = endUTCTime;
            DatabaseManager databaseManager = new DatabaseManager();
            // Any count above zero, such as 1 or 500, gives true. A count of zero gives false.
            return (int)databaseManager.ExecuteScalar(RenreTroConnectionString, objSqlCommand) != 0;
        }

        /// <summary>
        /// Reads the Duration of one throttling row by its Id, for use by every detail getter. It
        /// returns -1 when the row does not exist or its Duration is NULL, so -1 means the duration
        /// is unknown to those callers.
        /// </summary>
        private static double GetThrottlingDuration(string throttlingId)
        {
            string sqlQuery = "SELECT [Duration] FROM " + SqlTableNames.selvetro_td_Throttling + " WHERE Id = @throttlingId";
            SqlCommand objSqlCommand = new SqlCommand(sqlQuery);
            objSqlCommand.Parameters.Add("@throttlingId", SqlDbType.NChar, 10);
            objSqlCommand.Parameters["@throttlingId"].Value = throttlingId;
            DatabaseManager databaseManager = new DatabaseManager();
            object durationObject = databaseManager.ExecuteScalar(RenreTroConnectionString, objSqlCommand);
            // Both a null result and DBNull are treated as absent. The check runs before the cast,
            // because unboxing either value would throw.
            if (durationObject is DBNull || durationObject == null)
            {
                return -1;
            }
            // The unboxing cast needs the column to arrive as a SQL float, which maps to double. A
            // decimal or int column would throw InvalidCastException here.
            return (double)durationObject;
        }
        #endregion
    }
}
