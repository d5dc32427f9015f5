/*
 * Reads and writes performance counter and Dta counter tables through one connection string loaded
 * from configuration. Query methods build a SqlCommand with typed parameters, pass it to
 * DatabaseManager with that connection string, and map each returned DataRow into an in_ data
 * object. Insert and update methods open their own connection and reuse one parameterized command,
 * rebinding its values for each item. Master lists describe which counters exist, expanded lists
 * hold one row per environment and server or instance, and readings refer to an expanded row
 * through its Id.
 */
using Zalvofen.RenreTro.Analytics.Utility.Common;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;

namespace Zalvofen.RenreTro.Analytics.Utility.Database.B360Database
{
    class PerfDataDB
    {
        /// <summary>
        /// Read once when PerfDataDB is first touched; a missing entry throws during type
        /// initialization, after which every method of this class fails.
        /// </summary>
        static string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        /// <summary>
        /// Returns the master counter definitions whose Type equals the given value; when no row
        /// matches, the list is empty.
        /// </summary>
        internal static List<in_PerfCounterMaster> GetPerfCounterMasterList(string type)
        {
            DatabaseManager dbManager = new DatabaseManager();
            var sqlCommand = new System.Data.SqlClient.SqlCommand("SELECT [CategoryName],[InstanceName],[CounterName],[Type],[CollectAvg] FROM [dbo].[selvetro_perf_PerfCounter] WHERE [Type]=@type");
            sqlCommand.Parameters.Add("@type", System.Data.SqlDbType.NVarChar);
            sqlCommand.Parameters["@type"].Value = type;
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);

            List<in_PerfCounterMaster> retPerfMasterList = new List<in_PerfCounterMaster>();

            if (dt.Rows == null)
                return retPerfMasterList;

            // Each row becomes one master entry; a database null in a text column becomes an empty
            // string, because Convert.ToString of DBNull.Value returns string.Empty.
            retPerfMasterList.AddRange(dt.Rows.Cast<DataRow>().Select(dr => new in_PerfCounterMaster()
            {
                CategoryName = Convert.ToString(dr["CategoryName"]),
                InstanceName = Convert.ToString(dr["InstanceName"]),
                CounterName = Convert.ToString(dr["CounterName"]),
                CounterType = Convert.ToString(dr["Type"]),
                CollectAvg = dr["CollectAvg"] != null ? Convert.ToBoolean(dr["CollectAvg"]) : false
            }));

            return retPerfMasterList;
        }

        /// <summary>
        /// Lists every expanded counter, or only one environment's counters when environmentId is
        /// non-empty. The LEFT OUTER JOIN keeps counters that have no friendly-name row, and their
        /// Unit then maps to an empty string.
        /// </summary>
        internal static List<in_PerfCounterExpanded> GetPerfCounterExpandedList(string environmentId = null)
        {
            string sqlQuery = @"SELECT [Id],[EnvironmentId],[ServerName],[CategoryName],[InstanceName],[CounterName],CE.[Type],[CollectAvg],[IsEnabled],[IsLocked],[CFN].[Unit]
                                    FROM [dbo].[selvetro_perf_PerfCounter_Expanded] CE
                                    LEFT OUTER JOIN [dbo].[selvetro_perf_CounterFriendlyNames] CFN 
                                    on [CFN].[Category] = [CE].[CategoryName] and [CFN].[Counter] = [CE].[CounterName]";

            // The WHERE text here and the parameter below are added under the same condition, so
            // the query never refers to @EnvironmentId without supplying it.
            if(!string.IsNullOrEmpty(environmentId))
            {
                sqlQuery += " WHERE [EnvironmentId] = @EnvironmentId";
            }


            DatabaseManager dbManager = new DatabaseManager();
            var sqlCommand = new System.Data.SqlClient.SqlCommand(sqlQuery);
            if (!string.IsNullOrEmpty(environmentId))
            {
                sqlCommand.Parameters.Add("@EnvironmentId", System.Data.SqlDbType.UniqueIdentifier);
                // SqlGuid.Parse throws on text that is not a GUID, before any query is sent.
                sqlCommand.Parameters["@EnvironmentId"].Value = System.Data.SqlTypes.SqlGuid.Parse(environmentId);
            }
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);

            List<in_PerfCounterExpanded> counterExpandedList = new List<in_PerfCounterExpanded>();

            if (dt.Rows == null)
                return counterExpandedList;

            counterExpandedList.AddRange(dt.Rows.Cast<DataRow>().Select(dr => new in_PerfCounterExpanded()
            {
                PerfCounterExpandedId = Convert.ToInt32(dr["Id"]),
                EnvironmentId = Convert.ToString(dr["EnvironmentId"]),
                ServerName = Convert.ToString(dr["ServerName"]),
                CategoryName = Convert.ToString(dr["CategoryName"]),
                InstanceName = Convert.ToString(dr["InstanceName"]),
                CounterName = Convert.ToString(dr["CounterName"]),
                CounterType = Convert.ToString(dr["Type"]),
                CollectAvg = dr["CollectAvg"] != null ? Convert.ToBoolean(dr["CollectAvg"]) : false,
                IsEnabled = dr["IsEnabled"] != null ? Convert.ToBoolean(dr["IsEnabled"]) : false,
                IsLocked = dr["IsLocked"] != null ? Convert.ToBoolean(dr["IsLocked"]) : false,
                Unit = Convert.ToString(dr["Unit"]).Trim()
            }));

            return counterExpandedList;
        }

        /// <summary>
        /// Inserts one expanded row per item over a single open connection, running the same
        /// command text once per counter. Every row is inserted with IsLocked 0, and Unit is not
        /// written. No transaction wraps the loop, so rows sent before a failing item stay in the
        /// table.
        /// </summary>
        internal static void InsertExpandedCounters(List<in_PerfCounterExpanded> counters)
        {
            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(RenreTroConnectionString))
            {
                conn.Open();

                using (var command = new System.Data.SqlClient.SqlCommand(@"INSERT INTO [dbo].[selvetro_perf_PerfCounter_Expanded] ([EnvironmentId],[ServerName],[CategoryName],[InstanceName],[CounterName],[Type],[CollectAvg],[IsEnabled],[IsLocked]) VALUES (@environmentId, @serverName, @categoryName, @instanceName, @counterName, @type, @collectAvg, @isEnabled, 0)"))
                {
                    command.CommandType = System.Data.CommandType.Text;
                    command.Connection = conn;
                    command.Parameters.Add("@environmentId", System.Data.SqlDbType.UniqueIdentifier);
                    command.Parameters.Add("@serverName", System.Data.SqlDbType.NVarChar);
                    command.Parameters.Add("@categoryName", System.Data.SqlDbType.NVarChar);
                    command.Parameters.Add("@instanceName", System.Data.SqlDbType.NVarChar);
                    command.Parameters.Add("@counterName", System.Data.SqlDbType.NVarChar);
                    command.Parameters.Add("@type", System.Data.SqlDbType.NVarChar);
                    command.Parameters.Add("@collectAvg", System.Data.SqlDbType.Bit);
                    command.Parameters.Add("@isEnabled", System.Data.SqlDbType.Bit);

                    // An empty list opens and closes the connection without writing anything.
                    foreach (var counter in counters)
                    {
                        // EnvironmentId is text on this type and is parsed here, so an invalid
                        // value throws and ends the loop at that item.
                        command.Parameters["@environmentId"].Value = System.Data.SqlTypes.SqlGuid.Parse(counter.EnvironmentId);
                        command.Parameters["@serverName"].Value = counter.ServerName;
                        command.Parameters["@categoryName"].Value = counter.CategoryName;
                        command.Parameters["@instanceName"].Value = counter.InstanceName;
                        command.Parameters["@counterName"].Value = counter.CounterName;
                        command.Parameters["@type"].Value = counter.CounterType;
                        command.Parameters["@collectAvg"].Value = counter.CollectAvg;
                        command.Parameters["@isEnabled"].Value = counter.IsEnabled;
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when at least one enabled expanded row matches the environment, server
        /// and type. The IF EXISTS batch always returns a single 'True' or 'False' value, which
        /// Boolean.TryParse turns into the result.
        /// </summary>
        internal static bool IsServerTypeEnabled(string environmentId, string serverName, string type)
        {
            bool isServerTypeEnabled = false;
            // Only the table name is concatenated into the text, and it comes from SqlTableNames;
            // all caller values travel as parameters.
            string sqlQuery = " IF EXISTS(SELECT * FROM " + SqlTableNames.selvetro_perf_PerfCounter_Expanded + " WHERE EnvironmentId=@environmentId AND " +
                              " ServerName = @serverName AND Type=@type AND isEnabled = 'True' )" +
                              " SELECT  'True' as ServerTypeEnabled ELSE " +
                              " SELECT 'False' as ServerTypeEnabled";
            DatabaseManager dbManager = new DatabaseManager();
            var sqlCommand = new System.Data.SqlClient.SqlCommand(sqlQuery);
            sqlCommand.Parameters.Add("@environmentId", System.Data.SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters.Add("@serverName", System.Data.SqlDbType.NVarChar);
            sqlCommand.Parameters.Add("@type", System.Data.SqlDbType.NVarChar);

            if (!string.IsNullOrEmpty(environmentId))
            {
                sqlCommand.Parameters["@environmentId"].Value = System.Data.SqlTypes.SqlGuid.Parse(environmentId);
            }
            sqlCommand.Parameters["@serverName"].Value = serverName;
            sqlCommand.Parameters["@type"].Value = type;
            object serverTypeValue = dbManager.ExecuteScalar(RenreTroConnectionString, sqlCommand);
            // TryParse leaves the result false for any text other than a boolean literal, so false
            // is the fallback.
            Boolean.TryParse(serverTypeValue.ToString(), out isServerTypeEnabled);

            return isServerTypeEnabled;
        }

        /// <summary>
        /// Counts the enabled expanded rows that match all five keys and reports whether the count
        /// exceeds zero. Every exception from the query or the cast is swallowed, leaving the count
        /// at 0 and the result false.
        /// </summary>
        internal static bool IsServerMetricCounterEnabled(string environmentId, string serverName, string type, string categoryName, string counterName)
        {
            int existsCounterCount = 0;
            string sqlQuery = " SELECT Count(*) as ExistsCounterCount FROM " + SqlTableNames.selvetro_perf_PerfCounter_Expanded + " WHERE ServerName = @serverName" +
                              " AND [Type]=@type AND [CategoryName] = @categoryName " +
                              " AND [CounterName] = @counterName AND [isEnabled] = 'True'" +
                              " AND [EnvironmentId] = @environmentId";
            DatabaseManager dbManager = new DatabaseManager();
            var sqlCommand = new System.Data.SqlClient.SqlCommand(sqlQuery);
            sqlCommand.Parameters.Add("@environmentId", System.Data.SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters.Add("@serverName", System.Data.SqlDbType.NVarChar);
            sqlCommand.Parameters.Add("@categoryName", System.Data.SqlDbType.NVarChar);
            sqlCommand.Parameters.Add("@counterName", System.Data.SqlDbType.NVarChar);
            sqlCommand.Parameters.Add("@type", System.Data.SqlDbType.NVarChar);

            if (!string.IsNullOrEmpty(environmentId))
            {
                sqlCommand.Parameters["@environmentId"].Value = System.Data.SqlTypes.SqlGuid.Parse(environmentId);
            }
            sqlCommand.Parameters["@serverName"].Value = serverName;
            sqlCommand.Parameters["@categoryName"].Value = categoryName;
            sqlCommand.Parameters["@counterName"].Value = counterName;
            sqlCommand.Parameters["@type"].Value = type;
            try
            {
                // COUNT(*) comes back as a boxed int, so the cast unboxes to Int32; a null result
                // throws inside the try and is absorbed.
                existsCounterCount = (Int32)dbManager.ExecuteScalar(RenreTroConnectionString, sqlCommand);
            }
            catch (Exception)
            {
            }
            if (existsCounterCount > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Writes readings over one connection with one INSERT per item. Only
        /// PerfCounterExpandedId, CollectedDateTime and Value are stored, and the reading's server,
        /// category, counter and unit fields are ignored.
        /// </summary>
        internal static void InsertPerfCounterData(List<in_PerfCounterData> counterValues)
        {
            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(RenreTroConnectionString))
            {
                conn.Open();

                using (var command = new System.Data.SqlClient.SqlCommand(@"INSERT INTO [dbo].[selvetro_perf_PerfCounter_Data] ([PerfCounterExpandedId],[CollectedDateTime],[Value]) VALUES (@perfCounterExpandedId, @collectedDateTime, @value)"))
                {
                    command.CommandType = System.Data.CommandType.Text;
                    command.Connection = conn;
                    command.Parameters.Add("@perfCounterExpandedId", System.Data.SqlDbType.Int);
                    // DateTime2 accepts the full .NET DateTime range and precision, whereas SQL
                    // DateTime starts in 1753 and rounds fractions of a second.
                    command.Parameters.Add("@collectedDateTime", System.Data.SqlDbType.DateTime2);
                    command.Parameters.Add("@value", System.Data.SqlDbType.Decimal);

                    foreach (var counter in counterValues)
                    {
                        command.Parameters["@perfCounterExpandedId"].Value = counter.PerfCounterExpandedId;
                        command.Parameters["@collectedDateTime"].Value = counter.CollectedDateTime;
                        command.Parameters["@value"].Value = counter.Value;
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Sets or clears the lock on one expanded counter by Id and stores the reason. LockedTime
        /// is stamped with the server's UTC time on every call, unlocking included. An Id with no
        /// matching row updates nothing and raises no error.
        /// </summary>
        internal static void MarkCounterLockStatus(int PerfCounterExpandedId, string lockReason, bool isLocked)
        {
            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(RenreTroConnectionString))
            {
                conn.Open();

                using (var command = new System.Data.SqlClient.SqlCommand(@"UPDATE [dbo].[selvetro_perf_PerfCounter_Expanded] SET [IsLocked] = @isLocked, [LockedReason] = @lockedReason, [LockedTime] = getutcdate() WHERE Id = @perfCounterExpandedId"))
                {
                    command.CommandType = System.Data.CommandType.Text;
                    command.Connection = conn;
                    command.Parameters.Add("@isLocked", System.Data.SqlDbType.Bit);
                    command.Parameters["@isLocked"].Value = isLocked;
                    command.Parameters.Add("@lockedReason", System.Data.SqlDbType.NVarChar);
                    command.Parameters["@lockedReason"].Value = lockReason;
                    command.Parameters.Add("@perfCounterExpandedId", System.Data.SqlDbType.Int);
                    command.Parameters["@perfCounterExpandedId"].Value = PerfCounterExpandedId;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Runs the same master query as GetPerfCounterMasterList, but across every Type and
        /// without CollectAvg, so CollectAvg stays false on each entry.
        /// </summary>
        internal static List<in_PerfCounterMaster> GetPerfCountersCategoryList()
        {
            DatabaseManager dbManager = new DatabaseManager();
            var sqlCommand = new System.Data.SqlClient.SqlCommand("SELECT[CategoryName],[InstanceName],[CounterName],[Type] FROM[dbo].[selvetro_perf_PerfCounter]");
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);

            List<in_PerfCounterMaster> retPerfMasterList = new List<in_PerfCounterMaster>();

            if (dt.Rows == null)
                return retPerfMasterList;

            retPerfMasterList.AddRange(dt.Rows.Cast<DataRow>().Select(dr => new in_PerfCounterMaster()
            {
                CategoryName = Convert.ToString(dr["CategoryName"]),
                InstanceName = Convert.ToString(dr["InstanceName"]),
                CounterName = Convert.ToString(dr["CounterName"]),
                CounterType = Convert.ToString(dr["Type"]),
            }));

            return retPerfMasterList;
        }

        /// <summary>
        /// Maps category, instance type, counter name and friendly name from every Dta master row,
        /// with no filter applied.
        /// </summary>
        internal static List<in_DtaCounterMaster> GetDtaCounterMasterList()
        {

            List<in_DtaCounterMaster> counterMasterList = new List<in_DtaCounterMaster>();

            DatabaseManager dbManager = new DatabaseManager();
            var sqlCommand = new System.Data.SqlClient.SqlCommand("SELECT [CategoryName], [InstanceType], [CounterFriendlyName], [CounterName], [Description] FROM [dbo].[selvetro_dta_Counter_MasterList]");
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);

            if (dt.Rows == null)
                return counterMasterList;

            counterMasterList.AddRange(dt.Rows.Cast<DataRow>().Select(dr => new in_DtaCounterMaster()
            {
                CategoryName = Convert.ToString(dr["CategoryName"]),
                InstanceType = Convert.ToString(dr["InstanceType"]),
                CounterName = Convert.ToString(dr["CounterName"]),
                CounterFriendlyName = Convert.ToString(dr["CounterFriendlyName"])
            }));

            return counterMasterList;
        }

        /// <summary>
        /// Returns the Dta categories, friendly names and instance types monitored for one
        /// environment; CounterName is not selected and stays null. new Guid throws on null or
        /// non-GUID text before the query runs.
        /// </summary>
        internal static List<in_DtaCounterMaster> GetMonitoredDtaCounterList(string environmentId)
        {
            string sqlQuery = "SELECT [CategoryName], [CounterFriendlyName], [InstanceType] FROM [dbo].[selvetro_dta_Monitored_Environments] where EnvironmentId = @environmentId";

            List<in_DtaCounterMaster> counterMasterList = new List<in_DtaCounterMaster>();

            DatabaseManager dbManager = new DatabaseManager();
            var sqlCommand = new System.Data.SqlClient.SqlCommand(sqlQuery);
            sqlCommand.Parameters.Add("@environmentId", System.Data.SqlDbType.UniqueIdentifier).Value = new Guid(environmentId);
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);

            if (dt.Rows == null)
                return counterMasterList;

            counterMasterList.AddRange(dt.Rows.Cast<DataRow>().Select(dr => new in_DtaCounterMaster()
            {
                CategoryName = Convert.ToString(dr["CategoryName"]),
                InstanceType = Convert.ToString(dr["InstanceType"]),
                CounterFriendlyName = Convert.ToString(dr["CounterFriendlyName"]),
            }));

            return counterMasterList;
        }

        internal static List<in_DtaCounters_Expanded> GetDtaCounterExpandedList(string environmentId = null, string categoryName = null, string counterFriendlyName = null, string counterName = null)
        {
            string sqlQuery = @"SELECT [Id]
                                 ,[EnvironmentId]
                                 ,[CategoryName]
                                 ,[CounterFriendlyName]
                                 ,[InstanceName]
                                 ,[InstanceId]
                                 ,[CounterName]
                                 ,[InstanceType]
                           FROM [dbo].[selvetro_dta_Counters_Expanded]";

            // The command is created before its text so that parameters can be attached while the
            // filter is assembled.
            System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();

            List<string> whereExpressions = new List<string>();

            if (!string.IsNullOrEmpty(environmentId))
            {
                string whereStatement = string.Format($"EnvironmentId = @environmentId");
                whereExpressions.Add(whereStatement);
                sqlCommand.Parameters.Add("@environmentId", System.Data.SqlDbType.UniqueIdentifier).Value = new Guid(environmentId);
            }
            if (!string.IsNullOrEmpty(categoryName))
            {
                string whereStatement = string.Format($"CategoryName = @categoryName");
                whereExpressions.Add(whereStatement);
                sqlCommand.Parameters.Add("@categoryName", System.Data.SqlDbType.NVarChar).Value = categoryName;
            }
            if (!string.IsNullOrEmpty(counterFriendlyName))
            {
                string whereStatement = string.Format($"CounterFriendlyName = @counterFriendlyName");
                whereExpressions.Add(whereStatement);
                sqlCommand.Parameters.Add("@counterFriendlyName", System.Data.SqlDbType.NVarChar).Value = counterFriendlyName;
            }
            if (!string.IsNullOrEmpty(counterName))
            {
                string whereStatement = string.Format($"CounterName = @counterName", counterName);
                whereExpressions.Add(whereStatement);
                sqlCommand.Parameters.Add("@counterName", System.Data.SqlDbType.NVarChar).Value = counterName;
            }

            if (whereExpressions.Count > 0)
            {
                string wherePart = string.Join(" AND ", whereExpressions);
                sqlQuery = $"{sqlQuery} where {wherePart}";
            }

            DatabaseManager dbManager = new DatabaseManager();

            // The text is assigned only after the WHERE part has been appended, because sqlQuery
            // is rebuilt above.
            sqlCommand.CommandText = sqlQuery;

            List<in_DtaCounters_Expanded> counterExpandedList = new List<in_DtaCounters_Expanded>();
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);

            if (dt.Rows == null)
                return counterExpandedList;

            counterExpandedList.AddRange(dt.Rows.Cast<DataRow>().Select(dr => new in_DtaCounters_Expanded()
            {
                DtaCounterExpandedId = Convert.ToInt32(dr["Id"]),
                EnvironmentId = new Guid(Convert.ToString(dr["EnvironmentId"])),
                CategoryName = Convert.ToString(dr["CategoryName"]),
                InstanceName = Convert.ToString(dr["InstanceName"]),
                InstanceType = Convert.ToString(dr["InstanceType"]),
                InstanceId = Convert.ToString(dr["InstanceId"]),
                CounterName = Convert.ToString(dr["CounterName"]),
                CounterFriendlyName = Convert.ToString(dr["CounterFriendlyName"])
            }));
            return counterExpandedList;
        }

        /// <summary>
        /// Stores Dta readings the same way as InsertPerfCounterData, one INSERT per item on one
        /// connection. The DtaCounterExpandedId column is filled from each item's
        /// PerfCounterExpandedId.
        /// </summary>
        internal static void InsertDtaCounterData(List<in_DtaCounterData> counterValues)
        {
            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(RenreTroConnectionString))
            {
                conn.Open();

                using (var command = new System.Data.SqlClient.SqlCommand(@"INSERT INTO [dbo].[selvetro_dta_Counter_Data] ([DtaCounterExpandedId], [CollectedDateTime], [Value]) VALUES (@dtaCounterExpandedId, @collectedDateTime, @value)"))
                {
                    command.CommandType = System.Data.CommandType.Text;
                    command.Connection = conn;
                    command.Parameters.Add("@dtaCounterExpandedId", System.Data.SqlDbType.Int);
                    command.Parameters.Add("@collectedDateTime", System.Data.SqlDbType.DateTime2);
                    command.Parameters.Add("@value", System.Data.SqlDbType.Decimal);

                    foreach (var counter in counterValues)
                    {
                        command.Parameters["@dtaCounterExpandedId"].Value = counter.PerfCounterExpandedId;
                        command.Parameters["@collectedDateTime"].Value = counter.CollectedDateTime;
                        command.Parameters["@value"].Value = counter.Value;
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Inserts one expanded Dta row per item over one connection. EnvironmentId is already a
        /// Guid on this type and is bound directly, with no parsing step as in
        /// InsertExpandedCounters.
        /// </summary>
        internal static void InsertExpandedDtaCounters(List<in_DtaCounters_Expanded> counters)
        {
            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(RenreTroConnectionString))
            {
                conn.Open();

                using (var command = new System.Data.SqlClient.SqlCommand(@"INSERT INTO [dbo].[selvetro_dta_Counters_Expanded] ([EnvironmentId], [CategoryName], [InstanceName],[InstanceType],[InstanceId],[CounterName],[CounterFriendlyName]) VALUES (@environmentId, @categoryName, @instanceName,@instanceType,@instanceId, @counterName, @counterFriendlyName)"))
                {
                    command.CommandType = System.Data.CommandType.Text;
                    command.Connection = conn;
                    command.Parameters.Add("@environmentId", System.Data.SqlDbType.UniqueIdentifier);
                    command.Parameters.Add("@categoryName", System.Data.SqlDbType.NVarChar);
                    command.Parameters.Add("@instanceName", System.Data.SqlDbType.NVarChar);
                    command.Parameters.Add("@instanceType", System.Data.SqlDbType.NVarChar);
                    command.Parameters.Add("@instanceId", System.Data.SqlDbType.NVarChar);
                    command.Parameters.Add("@counterName", System.Data.SqlDbType.NVarChar);
                    command.Parameters.Add("@counterFriendlyName", System.Data.SqlDbType.NVarChar);

                    // An empty list writes nothing; the rows already sent stay if a later insert
                    // throws.
                    foreach (var counter in counters)
                    {
                        command.Parameters["@environmentId"].Value = counter.EnvironmentId;
                        command.Parameters["@categoryName"].Value = counter.CategoryName;
                        command.Parameters["@instanceName"].Value = counter.InstanceName;
                        command.Parameters["@instanceType"].Value = counter.InstanceType;
                        command.Parameters["@instanceId"].Value = counter.InstanceId;
                        command.Parameters["@counterName"].Value = counter.CounterName;
                        command.Parameters["@counterFriendlyName"].Value = counter.CounterFriendlyName;
                        command.ExecuteNonQuery();
                    }
                }
            }
        }
    }
}
