/*
 * Reads and writes performance-counter definitions and collected samples in a SQL Server database,
 * using a connection string taken from application configuration. Master definitions are read
 * filtered by type, and per-server expanded rows are read with an optional environment filter.
 * Expanded rows are inserted in bulk and locked or unlocked one at a time, and sample values are
 * stored against an expanded row's Id. Reads go through DatabaseManager.ExecuteSQLQuery and map
 * each DataRow into the holder classes at the bottom. Writes open their own SqlConnection and
 * reuse one parameterized command, changing only the parameter values for each item.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System.Configuration;

namespace Zalvofen.RenreTro.Analytics.Utility.Database
{
    class DatabaseHelper
    {
        /// <summary>
        /// Read once, when the class is first used. If the named entry is missing, the
        /// ConnectionStrings indexer returns null and reading ConnectionString throws, so the first
        /// call into the class fails with a TypeInitializationException.
        /// </summary>
        private static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        /// <summary>
        /// Returns every master definition whose Type column equals the argument. A type with no
        /// matching rows yields an empty list.
        /// </summary>
        internal static List<in_PerfCounterMaster> GetPerfCounterMasterList(string type)
        {
            const string sQuery = @"SELECT [CategoryName],[InstanceName],[CounterName],[Type],[CollectAvg] FROM [dbo].[selvetro_perf_PerfCounter] WHERE [Type]=@type";

            var oDatabaseManager = new DatabaseManager();
            var sqlCommand = new SqlCommand(sQuery);
            sqlCommand.Parameters.Add("@type", SqlDbType.NVarChar);
            sqlCommand.Parameters["@type"].Value = type;

            var dataTable = oDatabaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);

            var counterList = new List<in_PerfCounterMaster>();

            if (dataTable.Rows == null)
            {
                return counterList;
            }
            // Columns are read by name, so renaming a column in the SELECT list means changing the
            // matching indexer here too.
            counterList.AddRange(from DataRow dr in dataTable.Rows
                              select new in_PerfCounterMaster
                              {
                                  CategoryName = Convert.ToString(dr["CategoryName"]),
                                  InstanceName = Convert.ToString(dr["InstanceName"]),
                                  CounterName = Convert.ToString(dr["CounterName"]),
                                  CounterType = Convert.ToString(dr["Type"]),
                                  CollectAvg = dr["CollectAvg"] != null && Convert.ToBoolean(dr["CollectAvg"]),
                              });

            return counterList;
        }

        /// <summary>
        /// A null or empty environmentId returns rows for all environments. Any other value must be
        /// GUID text, because SqlGuid.Parse throws a FormatException otherwise.
        /// </summary>
        internal static List<in_PerfCounterExpanded> GetPerfCounterExpandedList(string environmentId)
        {
            string sQuery = @"SELECT [Id],[EnvironmentId],[ServerName],[CategoryName],[InstanceName],[CounterName],[Type],[CollectAvg],[IsEnabled],[IsLocked] FROM [dbo].[selvetro_perf_PerfCounter_Expanded] ";

            if (!string.IsNullOrEmpty(environmentId))
            {
                // The WHERE clause and the @EnvironmentId parameter are added under the same
                // condition, so the query text never names a parameter the command lacks.
                sQuery += " WHERE [EnvironmentId] = @EnvironmentId"; 
            }

            var oDatabaseManager = new DatabaseManager();
            var sqlCommand = new SqlCommand(sQuery);

            if (!string.IsNullOrEmpty(environmentId))
            {
                sqlCommand.Parameters.Add("@EnvironmentId", SqlDbType.UniqueIdentifier);
                sqlCommand.Parameters["@EnvironmentId"].Value = SqlGuid.Parse(environmentId);
            }

            var dataTable = oDatabaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);

            var counterList = new List<in_PerfCounterExpanded>();

            if (dataTable.Rows == null)
            {
                return counterList;
            }
            counterList.AddRange(from DataRow dr in dataTable.Rows
                              select new in_PerfCounterExpanded
                              {
                                  // EnvironmentId comes back through Convert.ToString as GUID
                                  // text, which is the form InsertExpandedCounters later passes to
                                  // SqlGuid.Parse.
                                  PerfCounterExpandedId = Convert.ToInt32(dr["Id"]),
                                  EnvironmentId = Convert.ToString(dr["EnvironmentId"]),
                                  ServerName = Convert.ToString(dr["ServerName"]),
                                  CategoryName = Convert.ToString(dr["CategoryName"]),
                                  InstanceName = Convert.ToString(dr["InstanceName"]),
                                  CounterName = Convert.ToString(dr["CounterName"]),
                                  CounterType = Convert.ToString(dr["Type"]),
                                  CollectAvg = dr["CollectAvg"] != null && Convert.ToBoolean(dr["CollectAvg"]),
                                  IsEnabled = dr["IsEnabled"] != null && Convert.ToBoolean(dr["IsEnabled"]),
                                  IsLocked = dr["IsLocked"] != null && Convert.ToBoolean(dr["IsLocked"])
                              });

            return counterList;
        }

        /// <summary>
        /// Inserts one expanded row per list item. Every row is stored with IsEnabled 1 and
        /// IsLocked 0 whatever the object's IsEnabled and IsLocked hold, and the object's
        /// PerfCounterExpandedId is not used. Each row runs as its own statement with no explicit
        /// transaction, so an exception on the third of five items leaves the first two rows
        /// stored.
        /// </summary>
        internal static void InsertExpandedCounters(List<in_PerfCounterExpanded> counters)
        {
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();

                const string sQuery = @"INSERT INTO [dbo].[selvetro_perf_PerfCounter_Expanded]
           ([EnvironmentId]
           ,[ServerName]
           ,[CategoryName]
           ,[InstanceName]
           ,[CounterName]
           ,[Type]
           ,[CollectAvg]
           ,[IsEnabled]
           ,[IsLocked])
     VALUES
           (@environmentId,
           @serverName
           ,@categoryName
           ,@instanceName
           ,@counterName
           ,@type 
           ,@collectAvg 
           ,1
           ,0)";

                using (SqlCommand sqlCommand = new SqlCommand(sQuery))
                {
                    sqlCommand.CommandType = CommandType.Text;
                    sqlCommand.Connection = sqlConnection;
                    // Parameters are declared once, before the loop. Each iteration only replaces
                    // their values and executes the same command again on the open connection.
                    sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters.Add("@serverName", SqlDbType.NVarChar);
                    sqlCommand.Parameters.Add("@categoryName", SqlDbType.NVarChar);
                    sqlCommand.Parameters.Add("@instanceName", SqlDbType.NVarChar);
                    sqlCommand.Parameters.Add("@counterName", SqlDbType.NVarChar);
                    sqlCommand.Parameters.Add("@type", SqlDbType.NVarChar);
                    sqlCommand.Parameters.Add("@collectAvg", SqlDbType.Bit);

                    foreach (in_PerfCounterExpanded oCounter in counters)
                    {
                        // The whole list is processed in order. A non-GUID EnvironmentId throws at
                        // this point and stops the loop before that item is inserted.
                        sqlCommand.Parameters["@environmentId"].Value = SqlGuid.Parse(oCounter.EnvironmentId);
                        sqlCommand.Parameters["@serverName"].Value = oCounter.ServerName;
                        sqlCommand.Parameters["@categoryName"].Value = oCounter.CategoryName;
                        sqlCommand.Parameters["@instanceName"].Value = oCounter.InstanceName;
                        sqlCommand.Parameters["@counterName"].Value = oCounter.CounterName;
                        sqlCommand.Parameters["@type"].Value = oCounter.CounterType;
                        sqlCommand.Parameters["@collectAvg"].Value = oCounter.CollectAvg;

                        sqlCommand.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Stores one sample per item. PerfCounterExpandedId should be the Id of an expanded row,
        /// such as one returned by GetPerfCounterExpandedList.
        /// </summary>
        internal static void InsertPerfCounterData(List<in_PerfCounterData> counterValues)
        {
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();

                const string sQuery = @"INSERT INTO [dbo].[selvetro_perf_PerfCounter_Data]
           ([PerfCounterExpandedId],[CollectedDateTime],[Value])
     VALUES
           (@perfCounterExpandedId,@collectedDateTime,@value)";

                using (SqlCommand sqlCommand = new SqlCommand(sQuery))
                {
                    sqlCommand.CommandType = CommandType.Text;
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.Parameters.Add("@perfCounterExpandedId", SqlDbType.Int);
                    // DateTime2 keeps the full 100-nanosecond precision of a .NET DateTime,
                    // whereas SQL DateTime would round to about 3.33 ms.
                    sqlCommand.Parameters.Add("@collectedDateTime", SqlDbType.DateTime2);
                    sqlCommand.Parameters.Add("@value", SqlDbType.Decimal);

                    foreach (in_PerfCounterData oCounterValue in counterValues)
                    {
                        sqlCommand.Parameters["@perfCounterExpandedId"].Value = oCounterValue.PerfCounterExpandedId;
                        sqlCommand.Parameters["@collectedDateTime"].Value = oCounterValue.CollectedDateTime;
                        sqlCommand.Parameters["@value"].Value = oCounterValue.Value;

                        sqlCommand.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Updates the single expanded row whose Id matches. LockedTime is set to the server's UTC
        /// time whether isLocked is true or false, so unlocking also overwrites it. An Id that
        /// matches no row changes nothing and raises no error.
        /// </summary>
        internal static void MarkCounterLockStatus(int PerfCounterExpandedId, string lockReason, bool isLocked)
        {
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();

                // getutcdate() takes the time on the database server, not the calling machine, so
                // the clocks of collecting hosts do not affect LockedTime.
                const string sQuery = @"UPDATE [dbo].[selvetro_perf_PerfCounter_Expanded] 
                                            SET [isLocked] = @isLocked, [LockedReason] = @lockedReason, [LockedTime] = getutcdate() WHERE Id = @perfCounterExpandedId";

                using (SqlCommand sqlCommand = new SqlCommand(sQuery))
                {
                    sqlCommand.CommandType = CommandType.Text;
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.Parameters.Add("@isLocked", SqlDbType.Bit);
                    sqlCommand.Parameters["@isLocked"].Value = isLocked;
                    sqlCommand.Parameters.Add("@lockedReason", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@lockedReason"].Value = lockReason;
                    sqlCommand.Parameters.Add("@perfCounterExpandedId", SqlDbType.Int);
                    sqlCommand.Parameters["@perfCounterExpandedId"].Value = PerfCounterExpandedId;

                    sqlCommand.ExecuteNonQuery();
                }
            }
        }
    }

    /// <summary>
    /// Holds a counter's identity (category, instance, counter name, type) and whether values
    /// should be averaged, as read from the master table.
    /// </summary>
    class in_PerfCounterMaster
    {
        internal string CategoryName { get; set; }
        internal string InstanceName { get; set; }
        internal string CounterName { get; set; }
        internal string CounterType { get; set; }
        internal bool CollectAvg{ get; set; }
    }

    /// <summary>
    /// Extends the master fields with the database Id, the environment and server the counter
    /// applies to, and its enabled and locked state. The inherited fields keep the same counter
    /// identity across both tables.
    /// </summary>
    class in_PerfCounterExpanded : in_PerfCounterMaster
    {
        /// <summary>
        /// This Id is the key that InsertPerfCounterData and MarkCounterLockStatus use to refer to
        /// the row.
        /// </summary>
        internal int PerfCounterExpandedId { get; set; }
        /// <summary>
        /// Kept as text and converted to and from uniqueidentifier at the database boundary with
        /// SqlGuid.Parse.
        /// </summary>
        internal string EnvironmentId { get; set; }
        internal string ServerName { get; set; }
        internal bool IsEnabled { get; set; }
        internal bool IsLocked { get; set; }
    }

    /// <summary>
    /// One collected sample: the expanded counter it belongs to, the time it was collected and its
    /// decimal value.
    /// </summary>
    class in_PerfCounterData
    {
        internal int PerfCounterExpandedId { get; set; }
        internal DateTime CollectedDateTime { get; set; }
        internal decimal Value { get; set; }
    }
}
