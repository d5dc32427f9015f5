using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Create;
using Zalvofen.RenreTro.InfoTrack.DataStructure;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using Zalvofen.RenreTro.InfoTrack.Utility.DataStructures;
using Zalvofen.RenreTro.InfoTrack.Utility.Logging;
using Newtonsoft.Json;
using XmlSerializerHelper = SELVETRO.Notifier.Common.XmlSerializerHelper;
using SqlTypes = System.Data.SqlTypes;
using EventLogData = Zalvofen.RenreTro.InfoTrack.DataStructure.EventLogData;
using SqlTableNames = Zalvofen.RenreTro.InfoTrack.Utility.Common.SqlTableNames;
using SqlStoredProcedureNames = Zalvofen.RenreTro.InfoTrack.Utility.Common.SqlStoredProcedureNames;
using GlobalProperties = Zalvofen.RenreTro.BusinessService.Utility.GlobalProperties;
using Constants = Zalvofen.RenreTro.InfoTrack.Utility.Common.Constants;
using ServiceBusRegistration = Zalvofen.RenreTro.InfoTrack.Utility.DataStructures.ServiceBusRegistration;

namespace Zalvofen.RenreTro.InfoTrack.Utility.Database
{
    /// <summary>
    /// Holds only static members and no fields, so nothing is cached between calls. Each call reads
    /// or writes the database afresh, and separate callers see each other's work only through the
    /// rows they change.
    /// </summary>
    internal class DatabaseHelper
    {

        #region SQL database connection check

        /// <summary>
        /// Probes the configured server by opening a real connection. Success means the server was
        /// reachable and accepted the login in the connection string at that moment; it says
        /// nothing about whether later calls will succeed.
        /// </summary>
        internal static bool IsSqlServerAvailable(out string errorMessage)
        {
            // An out parameter must be assigned on every path, so it is cleared first. On success
            // the caller gets an empty message rather than null.
            errorMessage = string.Empty;

            try
            {
                // The short connection timeout of 5 seconds keeps this availability probe from
                // waiting for the default timeout.
                using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING + ";Connection Timeout=5"))
                {
                    // Open is the whole test. No command is sent, so the probe does not depend on
                    // any table or procedure existing.
                    sqlConnection.Open();

                    // Returning inside the using block still disposes the connection, so it is
                    // closed before true reaches the caller.
                    return true;
                }
            }
            catch (Exception ex)
            {
                // No exception escapes. Any failure, including a malformed connection string,
                // returns false with the message.
                errorMessage = ex.Message;
                return false;
            }
        }

        #endregion

        #region Log Suspension

        /// <summary>
        /// Writes one suspension record for a server through a stored procedure. There is no try
        /// here, so a failed Open or insert throws to the caller, unlike the service-status updates
        /// further down, which swallow their errors.
        /// </summary>
        internal static void LogSuspendedServerDetails(Guid serverId, ErrorCodes errorCode, string description)
        {
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();
                using (SqlCommand sqlCommand = new SqlCommand("common_SuspendedServer_insert", sqlConnection))
                {
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Parameters.AddWithValue("@ServerId", serverId);
                    // The error code is stored as the enum member's name, which is what ToString
                    // returns, not as its numeric value. Anything reading that column must
                    // therefore parse names.
                    sqlCommand.Parameters.AddWithValue("@ErrorCode", errorCode.ToString());
                    sqlCommand.Parameters.AddWithValue("@Description", description);
                    // The suspension time comes from DateTime.UtcNow directly, while the
                    // service-status methods use Helper.GetTimeStamp. The two kinds of timestamps
                    // are comparable only if Helper.GetTimeStamp also returns UTC.
                    sqlCommand.Parameters.AddWithValue("@SuspendedTime", DateTime.UtcNow);
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        #endregion

        #region Service

        /// <summary>
        /// Loads every service's polling interval in one query and keys the result by the service
        /// type text. A Dictionary with default settings compares keys ordinally and with case, so
        /// a lookup must use the exact stored spelling.
        /// </summary>
        internal static Dictionary<string, int> GetPollingIntervals()
        {
            var query = $@"SELECT [InfotrackServiceType],[PollingInterval] FROM {SqlTableNames.selvetro_mon_Service}";

            var databaseManager = new DatabaseManager();
            // The rows come back as a DataTable, fully read into memory before the loop starts, so
            // the connection used by the manager is not held while the dictionary is filled.
            var datatable = databaseManager.ExecuteSQLQuery(Constants.DB_CONNECTION_STRING, query);

            var dictionary = new Dictionary<string, int>();
            // A NULL PollingInterval makes Convert.ToInt32 throw InvalidCastException. There is no
            // per-row fallback to the default here, unlike GetPollingInterval, so one such row
            // fails the whole call.
            foreach (DataRow row in datatable.Rows)
            {
                // Dictionary.Add throws if two rows have the same service type.
                dictionary.Add(Convert.ToString(row["InfotrackServiceType"]), Convert.ToInt32(row["PollingInterval"]));
            }

            // An empty service table gives an empty dictionary, not null.
            return dictionary;
        }

        /// <summary>
        /// Looks up one service's interval and falls back to
        /// Constants.ACTIVITY_DEFAULT_POLLING_TIME when nothing usable is stored, so the caller
        /// receives a number in both the found and not-found cases.
        /// </summary>
        internal static int GetPollingInterval(InfotrackServiceType service)
        {
            // The service name is the enum value's name embedded as text, so it must match the
            // InfotrackServiceType column exactly.
            var query = $@"SELECT TOP(1) [PollingInterval] FROM {SqlTableNames.selvetro_mon_Service} WHERE InfotrackServiceType= '{service}'";

            var databaseManager = new DatabaseManager();
            var result = databaseManager.ExecuteScalar(Constants.DB_CONNECTION_STRING, query);

            // A missing row makes ExecuteScalar return null, and a row with a NULL interval
            // returns DBNull; both use the default.
            if (result == null || result == DBNull.Value)
                return Constants.ACTIVITY_DEFAULT_POLLING_TIME;

            // Convert.ToInt32 accepts an integer column, a wider integer within range, or text
            // made of digits. For example a stored 60 returns 60, while text such as 'abc' throws
            // FormatException.
            var pollingInterval = Convert.ToInt32(result);
            return pollingInterval;
        }

        /// <summary>
        /// Reads a single flag for the named service, using the same enum-name-as-text filter as
        /// GetPollingInterval.
        /// </summary>
        internal static bool IsServicePaused(InfotrackServiceType service)
        {
            var query = $@"SELECT TOP(1) [IsPaused] FROM {SqlTableNames.selvetro_mon_Service} WHERE InfotrackServiceType= '{service}'";

            var databaseManager = new DatabaseManager();
            // A missing row or a NULL IsPaused both convert to false.
            return Convert.ToBoolean(databaseManager.ExecuteScalar(Constants.DB_CONNECTION_STRING, query));
        }

        /// <summary>
        /// Marks a run as started. One UPDATE sets StartedTime and IsRunning, and writes NULL to
        /// StoppedTime, LastExecutionTime, IsLastExecutionSuccess and LastException, which are
        /// exactly the columns the stop, run-time, status and exception updates below write.
        /// </summary>
        internal static void UpdateServiceStartedTime(InfotrackServiceType service)
        {
            // Every statement sits inside a try whose catch discards the exception, so a lost
            // connection leaves the status unchanged without the caller knowing. An UPDATE that
            // matches no row is not an error either and changes nothing.
            try
            {
                // Starting a run clears StoppedTime, LastExecutionTime, the last result and the
                // last exception, so values from an earlier run are not shown against the new one.
                string query = $@"UPDATE {SqlTableNames.selvetro_mon_Service} SET [StartedTime]=@startedTime, [IsRunning]=@isRunning, [StoppedTime]=@stoppedTime, [LastExecutionTime]=@lastExecutionTime, [IsLastExecutionSuccess] = @isLastExecutionSuccess, [LastException]=@lastException WHERE [InfotrackServiceType]='{service}'";

                // Each status update opens its own connection, so the five update methods can be
                // called independently and in any order.
                using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
                {
                    sqlConnection.Open();
                    // The command is built without a connection and attached a few lines later.
                    // ExecuteNonQuery needs a connection, so that assignment must stay before the
                    // call.
                    using (SqlCommand sqlCommand = new SqlCommand(query))
                    {
                        // Text is already the default CommandType; setting it makes the intent
                        // explicit without changing behavior.
                        sqlCommand.CommandType = CommandType.Text;
                        sqlCommand.Connection = sqlConnection;

                        // A single timestamp is read and used for StartedTime only; the cleared
                        // columns get NULL, not a time.
                        DateTime timeStamp = Helper.GetTimeStamp();
                        sqlCommand.Parameters.Add("@startedTime", SqlDbType.DateTime);
                        sqlCommand.Parameters["@startedTime"].Value = timeStamp;

                        sqlCommand.Parameters.Add("@isRunning", SqlDbType.Bit);
                        sqlCommand.Parameters["@isRunning"].Value = true;

                        sqlCommand.Parameters.Add("@stoppedTime", SqlDbType.DateTime);
                        // DBNull.Value is what writes SQL NULL. A C# null as Value would leave the
                        // parameter without a value and the statement would fail.
                        sqlCommand.Parameters["@stoppedTime"].Value = DBNull.Value;

                        sqlCommand.Parameters.Add("@lastExecutionTime", SqlDbType.DateTime);
                        sqlCommand.Parameters["@lastExecutionTime"].Value = DBNull.Value;

                        sqlCommand.Parameters.Add("@isLastExecutionSuccess", SqlDbType.Bit);
                        sqlCommand.Parameters["@isLastExecutionSuccess"].Value = DBNull.Value;

                        // NText matches a wide text column, so long exception text fits; in this
                        // method the value is NULL anyway.
                        sqlCommand.Parameters.Add("@lastException", SqlDbType.NText);
                        sqlCommand.Parameters["@lastException"].Value = DBNull.Value;

                        // The service name sits in the SQL text and the six values are parameters,
                        // so one round trip resets the whole row.
                        sqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Closes a run by writing a stopped time and setting IsRunning false. LastExecutionTime,
        /// the success flag and the exception text from the run are left alone, so they stay
        /// visible after the stop.
        /// </summary>
        internal static void UpdateServiceStoppedTime(InfotrackServiceType service)
        {
            try
            {
                string query = $@"UPDATE {SqlTableNames.selvetro_mon_Service} SET [StoppedTime]=@stoppedTime, [IsRunning]=@isRunning WHERE [InfotrackServiceType]='{service}'";

                using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
                {
                    sqlConnection.Open();
                    using (SqlCommand sqlCommand = new SqlCommand(query))
                    {
                        sqlCommand.CommandType = CommandType.Text;
                        sqlCommand.Connection = sqlConnection;

                        DateTime timeStamp = Helper.GetTimeStamp();
                        sqlCommand.Parameters.Add("@stoppedTime", SqlDbType.DateTime);
                        // The stop time comes from Helper.GetTimeStamp, the same source the start
                        // time uses, so the two can be subtracted to get a run length.
                        sqlCommand.Parameters["@stoppedTime"].Value = timeStamp;

                        sqlCommand.Parameters.Add("@isRunning", SqlDbType.Bit);
                        sqlCommand.Parameters["@isRunning"].Value = false;

                        sqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Records that an execution happened by writing only LastExecutionTime. The success flag
        /// is written separately by UpdateServiceLastRunStatus or UpdateServiceLastRunException.
        /// </summary>
        internal static void UpdateServiceLastRunTime(InfotrackServiceType service)
        {
            try
            {
                string query = $@"UPDATE {SqlTableNames.selvetro_mon_Service} SET [LastExecutionTime]=@lastExecutionTime WHERE [InfotrackServiceType]='{service}'";

                using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
                {
                    sqlConnection.Open();
                    using (SqlCommand sqlCommand = new SqlCommand(query))
                    {
                        sqlCommand.CommandType = CommandType.Text;
                        sqlCommand.Connection = sqlConnection;

                        // A new timestamp is taken on each call, so calling this at the end of
                        // every cycle moves the stored time forward every cycle.
                        DateTime timeStamp = Helper.GetTimeStamp();
                        sqlCommand.Parameters.Add("@lastExecutionTime", SqlDbType.DateTime);
                        sqlCommand.Parameters["@lastExecutionTime"].Value = timeStamp;

                        sqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes only the success flag. Both true and false are stored, so a later true after a
        /// failure overwrites the earlier false but leaves LastException as it was.
        /// </summary>
        internal static void UpdateServiceLastRunStatus(InfotrackServiceType service, bool status)
        {
            try
            {
                string query = $@"UPDATE {SqlTableNames.selvetro_mon_Service} SET [IsLastExecutionSuccess]=@isLastExecutionSuccess WHERE [InfotrackServiceType]='{service}'";

                using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
                {
                    sqlConnection.Open();
                    using (SqlCommand sqlCommand = new SqlCommand(query))
                    {
                        sqlCommand.CommandType = CommandType.Text;
                        sqlCommand.Connection = sqlConnection;

                        sqlCommand.Parameters.Add("@isLastExecutionSuccess", SqlDbType.Bit);
                        // The bool is bound to a Bit parameter, so true is stored as 1 and false
                        // as 0.
                        sqlCommand.Parameters["@isLastExecutionSuccess"].Value = status;

                        sqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stores the exception text and forces the success flag to false in one statement, so this
        /// call never leaves a stored exception next to a true flag from itself.
        /// </summary>
        internal static void UpdateServiceLastRunException(InfotrackServiceType service, string message)
        {
            try
            {
                string query = $@"UPDATE {SqlTableNames.selvetro_mon_Service} SET [LastException]=@lastException, [IsLastExecutionSuccess]=@isLastExecutionSuccess WHERE [InfotrackServiceType]='{service}'";

                using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
                {
                    sqlConnection.Open();
                    using (SqlCommand sqlCommand = new SqlCommand(query))
                    {
                        sqlCommand.CommandType = CommandType.Text;
                        sqlCommand.Connection = sqlConnection;

                        // Recording an exception also marks the last run as failed.
                        sqlCommand.Parameters.Add("@lastException", SqlDbType.NText);
                        // NText takes long text, so a full stack trace can be stored without being
                        // cut to a short length.
                        sqlCommand.Parameters["@lastException"].Value = message;

                        sqlCommand.Parameters.Add("@isLastExecutionSuccess", SqlDbType.Bit);
                        sqlCommand.Parameters["@isLastExecutionSuccess"].Value = false;

                        sqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the active BizTalk environments with their management database details. When
        /// none is active the result is an empty collection, not null.
        /// </summary>
        internal static BizTalkEnvironmentSettings GetConfiguredEnvironments()
        {
            // Only active environments are returned, in their Sequence order.
            var query = $@"SELECT [EnvironmentId],[Name],[BizTalkMgmtSqlInstance],[BizTalkMgmtDb],[ColorCode] FROM {SqlTableNames.selvetro_admin_BizTalkEnvironment} WHERE IsActive ='true' ORDER BY Sequence";

            var databaseManager = new DatabaseManager();
            // The query has no parameters; IsActive ='true' relies on SQL Server converting that
            // text to the bit value 1.
            var datatable = databaseManager.ExecuteSQLQuery(Constants.DB_CONNECTION_STRING, query);

            // The collection is created before the loop, so callers receive it even when the table
            // has no matching rows.
            BizTalkEnvironmentSettings environments = new BizTalkEnvironmentSettings();

            foreach (DataRow row in datatable.Rows)
            {
                // Each column is read with Convert.ToString, so NULL columns become empty strings
                // instead of throwing. The ids stay as text rather than Guid values.
                BizTalkEnvironmentSetting configuredEnvironment = new BizTalkEnvironmentSetting
                {
                    id = Convert.ToString(row["EnvironmentId"]),
                    name = Convert.ToString(row["Name"]),
                    mgmtDbName = Convert.ToString(row["BizTalkMgmtDb"]),
                    mgmtDbSqlInstanceName = Convert.ToString(row["BizTalkMgmtSqlInstance"]),
                    colorCode = Convert.ToString(row["ColorCode"])
                };

                // An empty or null colour falls back to the default colour.
                configuredEnvironment.colorCode = string.IsNullOrEmpty(configuredEnvironment.colorCode)
                    ? Constants.DefaultEnvironmentColorCode
                    : configuredEnvironment.colorCode;

                // Rows are added in the order returned, which the query fixes by Sequence.
                environments.Add(configuredEnvironment);
            }
            return environments;

        }

        #region HA

        /// <summary>
        /// Asks whether the given server name is registered as the currently active HA node by
        /// counting matching rows.
        /// </summary>
        internal static bool IsActiveServer(string serverName)
        {
            var query = new SqlCommand($@"SELECT count(*) FROM {SqlTableNames.selvetro_admin_MonitoringServerHA} WHERE CurrentlyActive='True' and RegisteredServer=@serverName");
            // A null name is bound as empty text, which matches only a row registered with an
            // empty name.
            query.Parameters.AddWithValue("@serverName", serverName ?? string.Empty);

            var databaseManager = new DatabaseManager();
            // The query goes to DatabaseManager as a SqlCommand with no connection of its own; the
            // connection string is passed next to it.
            var result = databaseManager.ExecuteScalar(Constants.DB_CONNECTION_STRING, query);

            // Any count above zero means this server is currently the active one.
            return Convert.ToBoolean(result);
        }
        /// <summary>
        /// Hands the HA decision to a stored procedure that receives only the server name. Which
        /// rows are changed is decided inside the database, not in this method.
        /// </summary>
        internal static void VerifyAndPromoteHAServer(string serverName)
        {
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();
                using (var sqlCommand = new SqlCommand(SqlStoredProcedureNames.sp_selvetro_admin_MonitoringServerHA_VerifyPromote, sqlConnection))
                {
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    // Unlike the other HA methods, the name is not replaced by empty text when
                    // null.
                    sqlCommand.Parameters.AddWithValue("@serverName", serverName);
                    // There is no try, so any error from the procedure throws to the caller.
                    sqlCommand.ExecuteNonQuery();
                }
            }

        }

        /// <summary>
        /// Removes every HA row for the server name, active or not, so a later IsActiveServer for
        /// that name returns false.
        /// </summary>
        internal static void UnregisterActiveServer(string serverName)
        {
            var query = $@"DELETE FROM {SqlTableNames.selvetro_admin_MonitoringServerHA} WHERE RegisteredServer=@serverName";

            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();
                using (SqlCommand sqlCommand = new SqlCommand(query, sqlConnection))
                {
                    sqlCommand.Parameters.AddWithValue("@serverName", serverName ?? string.Empty);
                    // Deleting a name that is not registered affects no rows and raises no error.
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        #endregion

        #endregion

        #region Event Log

        /// <summary>
        /// Stores a batch of event-log entries. The list is copied into an in-memory DataTable and
        /// sent in one SqlBulkCopy; if that throws, every entry is written again with one
        /// parameterised INSERT each.
        /// </summary>
        internal static void LogToDb(List<EventLogData> eventLogDataList)
        {
            // The DataTable column names are the names the bulk-copy mappings refer to. Renaming
            // one here without its mapping makes WriteToServer fail.
            DataTable datatable = new DataTable();
            datatable.Columns.Add(new DataColumn("Id", typeof(Guid)));
            datatable.Columns.Add(new DataColumn("ServerId", typeof(Guid)));
            datatable.Columns.Add(new DataColumn("EnvironmentId", typeof(Guid)));
            datatable.Columns.Add(new DataColumn("EventLog", typeof(string)));
            datatable.Columns.Add(new DataColumn("Type", typeof(string)));
            datatable.Columns.Add(new DataColumn("TimeStamp", typeof(DateTime)));
            datatable.Columns.Add(new DataColumn("Source", typeof(string)));
            datatable.Columns.Add(new DataColumn("Category", typeof(string)));
            datatable.Columns.Add(new DataColumn("EventId", typeof(string)));
            datatable.Columns.Add(new DataColumn("User", typeof(string)));
            datatable.Columns.Add(new DataColumn("Computer", typeof(string)));
            datatable.Columns.Add(new DataColumn("PhysicalServer", typeof(string)));
            datatable.Columns.Add(new DataColumn("Message", typeof(string)));
            // RecordNumber is held as an unsigned 32-bit value, the same type GetMaxRecordNumber
            // returns.
            datatable.Columns.Add(new DataColumn("RecordNumber", typeof(uint)));

            // An empty list produces a table with no rows, and the bulk copy then has nothing to
            // send.
            foreach (var eventLogData in eventLogDataList)
            {
                DataRow dataRow = datatable.NewRow();

                // Ids are made here, not in the database, so each entry gets a new Guid on every
                // call. Sending the same entries twice stores them twice under different ids.
                dataRow["Id"] = Guid.NewGuid();
                dataRow["ServerId"] = eventLogData.ServerId;
                dataRow["EnvironmentId"] = eventLogData.EnvironmentId;
                dataRow["EventLog"] = eventLogData.EventLog;
                dataRow["Type"] = eventLogData.Type;
                dataRow["TimeStamp"] = eventLogData.TimeStamp;
                dataRow["Source"] = eventLogData.Source;
                dataRow["Category"] = eventLogData.Category;
                dataRow["EventId"] = eventLogData.EventId;
                dataRow["User"] = eventLogData.User;
                dataRow["Computer"] = eventLogData.Computer;
                dataRow["PhysicalServer"] = eventLogData.PhysicalServer;
                dataRow["Message"] = eventLogData.Message;
                dataRow["RecordNumber"] = eventLogData.RecordNumber;

                // Rows are added in list order, and the bulk copy sends them in that order.
                datatable.Rows.Add(dataRow);
            }

            // The connection is opened before the bulk copy, so the fallback inserts can use it
            // straight away without another Open.
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();
                // SqlBulkCopy is given the connection string, so it opens a second connection of
                // its own. sqlConnection stays open only for the per-row fallback below.
                using (SqlBulkCopy sqlBulkCopy = new SqlBulkCopy(sqlConnection.ConnectionString))
                {
                    // Each mapping pairs a DataTable column with the destination column of the
                    // same name. With explicit mappings, columns match by name rather than by
                    // position, so column order in either table does not matter.
                    sqlBulkCopy.ColumnMappings.Add("Id", "Id");
                    sqlBulkCopy.ColumnMappings.Add("ServerId", "ServerId");
                    sqlBulkCopy.ColumnMappings.Add("EnvironmentId", "EnvironmentId");
                    sqlBulkCopy.ColumnMappings.Add("EventLog", "EventLog");
                    sqlBulkCopy.ColumnMappings.Add("Type", "Type");
                    sqlBulkCopy.ColumnMappings.Add("TimeStamp", "TimeStamp");
                    sqlBulkCopy.ColumnMappings.Add("Source", "Source");
                    sqlBulkCopy.ColumnMappings.Add("Category", "Category");
                    sqlBulkCopy.ColumnMappings.Add("EventId", "EventId");
                    sqlBulkCopy.ColumnMappings.Add("User", "User");
                    sqlBulkCopy.ColumnMappings.Add("Computer", "Computer");
                    sqlBulkCopy.ColumnMappings.Add("PhysicalServer", "PhysicalServer");
                    sqlBulkCopy.ColumnMappings.Add("Message", "Message");
                    sqlBulkCopy.ColumnMappings.Add("RecordNumber", "RecordNumber");

                    // A timeout of 0 lets the bulk copy run with no time limit.
                    sqlBulkCopy.BulkCopyTimeout = 0;
                    // The destination name comes from SqlTableNames, the same constant the
                    // fallback INSERT and both GetMaxRecordNumber overloads use.
                    sqlBulkCopy.DestinationTableName = SqlTableNames.selvetro_ev_EventLogData;

                    try
                    {
                        // WriteToServer sends the whole table in one operation and throws on
                        // failure, which switches to the per-row fallback.
                        sqlBulkCopy.WriteToServer(datatable);


                    }
                    catch (Exception)
                    {
                        // If the bulk copy throws, every row is inserted again one statement at a
                        // time. Rows the bulk copy had already committed before it failed can be
                        // written twice, each with a new Id.
                        string query =
                           $@"
                            INSERT INTO {SqlTableNames.selvetro_ev_EventLogData} ([Id], [ServerId],[EnvironmentId],[EventLog], [Type], [TimeStamp], [Source], [Category], [EventId], [User], [Computer], [PhysicalServer], [Message], [RecordNumber])
                            VALUES (@Id, @ServerId,@EnvironmentId, @EventLog, @Type, @TimeStamp, @Source, @Category, @EventId, @User, @Computer, @PhysicalServer, @Message, @RecordNumber)";


                        // The fallback loops over the original list, not the DataTable, so every
                        // value is read again from the entries.
                        foreach (var eventLogData in eventLogDataList)
                        {
                            // A new command per entry keeps parameters from carrying over between
                            // rows; all of them share the one open connection.
                            using (SqlCommand sqlCommand = new SqlCommand(query, sqlConnection))
                            {
                                sqlCommand.Parameters.Add("@Id", SqlDbType.UniqueIdentifier);
                                sqlCommand.Parameters.Add("@ServerId", SqlDbType.UniqueIdentifier);
                                sqlCommand.Parameters.Add("@EnvironmentId", SqlDbType.UniqueIdentifier);
                                // For NVarChar parameters with a size, the size is the most that
                                // is sent, for example 256 characters for EventLog and 64 for
                                // Category; longer values are cut to that length.
                                sqlCommand.Parameters.Add("@EventLog", SqlDbType.NVarChar, 256);
                                sqlCommand.Parameters.Add("@Type", SqlDbType.NVarChar, 256);
                                sqlCommand.Parameters.Add("@TimeStamp", SqlDbType.DateTime);
                                sqlCommand.Parameters.Add("@Source", SqlDbType.NVarChar, 256);
                                sqlCommand.Parameters.Add("@Category", SqlDbType.NVarChar, 64);
                                sqlCommand.Parameters.Add("@EventId", SqlDbType.NVarChar, 64);
                                sqlCommand.Parameters.Add("@User", SqlDbType.NVarChar, 256);
                                sqlCommand.Parameters.Add("@Computer", SqlDbType.NVarChar, 256);
                                sqlCommand.Parameters.Add("@PhysicalServer", SqlDbType.NVarChar, 256);
                                // Message has no size, so its length is taken from each value as
                                // it is bound.
                                sqlCommand.Parameters.Add("@Message", SqlDbType.NVarChar);
                                // RecordNumber is a uint in the DataTable but bound as a 32-bit
                                // Int here. A value above int.MaxValue cannot be bound to this
                                // parameter.
                                sqlCommand.Parameters.Add("@RecordNumber", SqlDbType.Int);

                                // A fresh Id is created again here, so a fallback row never
                                // carries the Id made for the bulk-copy row.
                                sqlCommand.Parameters["@Id"].Value = SqlTypes.SqlGuid.Parse(Guid.NewGuid().ToString());
                                // The Guid is turned into text and parsed back as SqlGuid; the
                                // bound value is the same identifier.
                                sqlCommand.Parameters["@ServerId"].Value = SqlTypes.SqlGuid.Parse(eventLogData.ServerId.ToString());
                                sqlCommand.Parameters["@EnvironmentId"].Value = SqlTypes.SqlGuid.Parse(eventLogData.EnvironmentId.ToString());
                                sqlCommand.Parameters["@EventLog"].Value = eventLogData.EventLog;
                                sqlCommand.Parameters["@Type"].Value = eventLogData.Type;
                                sqlCommand.Parameters["@TimeStamp"].Value = eventLogData.TimeStamp;
                                sqlCommand.Parameters["@Source"].Value = eventLogData.Source;
                                sqlCommand.Parameters["@Category"].Value = eventLogData.Category;
                                sqlCommand.Parameters["@EventId"].Value = eventLogData.EventId;
                                sqlCommand.Parameters["@User"].Value = eventLogData.User;
                                sqlCommand.Parameters["@Computer"].Value = eventLogData.Computer;
                                sqlCommand.Parameters["@PhysicalServer"].Value = eventLogData.PhysicalServer;
                                sqlCommand.Parameters["@Message"].Value = eventLogData.Message;
                                sqlCommand.Parameters["@RecordNumber"].Value = eventLogData.RecordNumber;

                                // There is no try inside the loop, so the first failing insert
                                // throws out of the method and the entries after it are not
                                // written.
                                sqlCommand.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the servers whose event logs are collected for one environment, read from a
        /// stored procedure and reduced to one entry per server name and type.
        /// </summary>
        internal static List<Server> GetEventLogMonitoredServers(string environmentId)
        {
            List<Server> serverList = new List<Server>();

            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();

                // The procedure must return id, name and type as its first three columns, in that
                // order, because the reader reads them by ordinal.
                using (var sqlCommand = new SqlCommand(SqlStoredProcedureNames.sp_selvetro_ev_GetMonitoringServers, sqlConnection))
                {
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    // SqlGuid.Parse throws FormatException on text that is not a GUID; at that
                    // point the connection is open but the procedure has not run.
                    sqlCommand.Parameters["@environmentId"].Value = SqlTypes.SqlGuid.Parse(environmentId);

                    // CloseConnection closes the connection when the reader is disposed, so it is
                    // already closed by the time the outer using disposes it.
                    using (var dataReader = sqlCommand.ExecuteReader(CommandBehavior.CloseConnection))
                    {
                        // The duplicate check scans the whole list for each row, so the work grows
                        // with the square of the number of rows returned.
                        while (dataReader.Read())
                        {
                            Guid serverId = dataReader.GetGuid(0);
                            // GetString throws on a NULL column, so every returned row needs a
                            // name and a type.
                            string serverName = dataReader.GetString(1);
                            string serverType = dataReader.GetString(2);

                            // Servers are made unique by name and type without regard to case;
                            // only the first id read for each pair is kept.
                            if (!serverList.Where(c => c.ServerName.ToUpperInvariant() == serverName.ToUpperInvariant() && c.ServerType.ToUpperInvariant() == serverType.ToUpperInvariant()).Any())
                                serverList.Add(new Server(serverId, serverName, serverType));
                        }
                    }
                }
            }

            // With no rows the result is an empty list.
            return serverList;
        }

        /// <summary>
        /// Finds the highest stored record number for one server and log, a point from which later
        /// reads can continue. 0 stands both for no stored entries and for any failure.
        /// </summary>
        internal static uint GetMaxRecordNumber(string serverName, string logName)
        {
            // Starting at 0 lets the empty path and the failure path return the same value without
            // extra code.
            uint recordNumber = 0;

            try
            {
                using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
                {
                    sqlConnection.Open();

                    // Both filters are parameters, so names containing quotes are matched exactly
                    // as given.
                    using (var sqlCommand = new SqlCommand($@"SELECT MAX(RecordNumber) FROM {SqlTableNames.selvetro_ev_EventLogData} WHERE Computer=@serverName AND EventLog = @logName", sqlConnection))
                    {
                        sqlCommand.Parameters.AddWithValue("@serverName", serverName ?? string.Empty);
                        // Null inputs become empty text, which matches only rows stored with empty
                        // Computer or EventLog values.
                        sqlCommand.Parameters.AddWithValue("@logName", logName ?? string.Empty);

                        object result = sqlCommand.ExecuteScalar();

                        // MAX over an empty set returns DBNull, which leaves the result at 0. The
                        // cast assumes the column comes back as bigint, and any error, including a
                        // failed cast, also returns 0.
                        if (result != DBNull.Value)
                            recordNumber = (uint)(long)result;
                    }
                }

                // Returning inside the using blocks closes the connection before the value leaves
                // the method.
                return recordNumber;
            }
            catch
            {
                return recordNumber;
            }
        }
        /// <summary>
        /// Works like the two-argument overload but is not limited to one log, so the result is the
        /// largest number among all the server's logs.
        /// </summary>
        internal static uint GetMaxRecordNumber(string serverName)
        {
            // This overload takes the highest record number across all logs of the server.
            uint recordNumber = 0;

            try
            {
                using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
                {
                    sqlConnection.Open();

                    // Only the Computer column filters here; entries from every log of the server
                    // take part in MAX.
                    using (var sqlCommand = new SqlCommand($@"SELECT MAX(RecordNumber) FROM {SqlTableNames.selvetro_ev_EventLogData} WHERE Computer=@serverName", sqlConnection))
                    {
                        sqlCommand.Parameters.AddWithValue("@serverName", serverName ?? string.Empty);

                        object result = sqlCommand.ExecuteScalar();

                        // The same DBNull test and bigint cast apply as in the other overload; any
                        // other result type lands in the catch and returns 0.
                        if (result != DBNull.Value)
                            recordNumber = (uint)(long)result;
                    }
                }

                return recordNumber;
            }
            catch
            {
                return recordNumber;
            }
        }

        /// <summary>
        /// Loads the stored event-log collection configuration for an environment and turns its XML
        /// back into an EventLogMonitoringFilter.
        /// </summary>
        internal static EventLogMonitoringFilter GetEventLogMonitoringFilter(string environmentId)
        {
            // Guid.Parse checks the text and writes it in the standard hyphenated form before it
            // is placed in the SQL, throwing FormatException on text that is not a GUID.
            var query = $@"SELECT TOP(1) [SerializedConfiguration] FROM {SqlTableNames.selvetro_ev_DataCollectionConfiguration} WHERE [EnvironmentId] = '{Guid.Parse(environmentId)}'";

            var databaseManager = new DatabaseManager();
            var result = databaseManager.ExecuteScalar(Constants.DB_CONNECTION_STRING, query);

            // ExecuteScalar returns null when there is no row. A row whose configuration is NULL
            // returns DBNull, and the cast to string below fails.
            if (result == null)
                return null;

            // The stored text must be XML that XmlSerializerHelper can read as
            // EventLogMonitoringFilter. TOP(1) without ORDER BY takes any one row if an
            // environment has more than one.
            return XmlSerializerHelper.Deserialize<EventLogMonitoringFilter>((string)result);
        }

        #endregion

        #region Purge Policy

        /// <summary>
        /// Runs the purge stored procedure that belongs to one policy. The switch only picks the
        /// procedure; what gets removed is decided inside the database.
        /// </summary>
        internal static void PurgeData(PurgePolicyEnum policy)
        {
            // storedProcedure is assigned in every case and the default throws, so the compiler
            // accepts it as set before use.
            string storedProcedure;

            switch (policy)
            {
                case PurgePolicyEnum.EventLog:
                    storedProcedure = SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_EventLog;
                    break;
                case PurgePolicyEnum.GovernanceAudit:
                    storedProcedure = SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_GovernanceAudit;
                    break;
                case PurgePolicyEnum.BizTalkHealthMonitor:
                    storedProcedure = SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_BHMReports;
                    break;
                case PurgePolicyEnum.AlertNotification:
                    storedProcedure = SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_AlertNotification;
                    break;
                case PurgePolicyEnum.Throttling:
                    storedProcedure = SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_Throttling;
                    break;
                case PurgePolicyEnum.MonitoringDashboard:
                    storedProcedure = SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_MonitoringDashboard;
                    break;
                default:
                    // Every policy needs its own stored procedure; an unlisted value throws before
                    // any connection is opened.
                    throw new ArgumentOutOfRangeException("policy");
            }

            // The connection is opened only after a procedure name was chosen, so an unknown
            // policy costs no database round trip.
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();

                using (var command = new SqlCommand(storedProcedure, sqlConnection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    // Purge procedures get 180 seconds instead of the default command timeout.
                    command.CommandTimeout = 180;
                    // There is no try, so a timeout after the 180 seconds or any procedure error
                    // throws to the caller.
                    command.ExecuteNonQuery();
                }
            }

        }

        #endregion

        #region Performance Monitoring

        /// <summary>
        /// Returns the servers whose performance counters are collected, one entry per server name
        /// regardless of case.
        /// </summary>
        internal static List<Server> GetPerfDataMonitoredServers()
        {
            List<Server> serverList = new List<Server>();

            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();

                // The procedure takes no parameters, so the list is not limited to one
                // environment.
                using (var sqlCommand = new SqlCommand(SqlStoredProcedureNames.sp_selvetro_perf_GetMonitoringServers, sqlConnection))
                {
                    sqlCommand.CommandType = CommandType.StoredProcedure;

                    using (var dataReader = sqlCommand.ExecuteReader(CommandBehavior.CloseConnection))
                    {
                        while (dataReader.Read())
                        {
                            // Only the first two columns are read: the id at ordinal 0 and the
                            // name at ordinal 1.
                            Guid serverId = dataReader.GetGuid(0);
                            string serverName = dataReader.GetString(1);

                            // Servers are made unique by name alone, without regard to case. The
                            // server type is left empty.
                            if (!serverList.Where(c => c.ServerName.ToUpperInvariant() == serverName.ToUpperInvariant()).Any())
                                serverList.Add(new Server(serverId, serverName, ""));
                        }
                    }
                }
            }

            // An empty result gives an empty list.
            return serverList;
        }

        /// <summary>
        /// Lists the enabled counters and their instances mapped to one enabled server, joining the
        /// counter, instance, server and mapping tables in the WHERE clause.
        /// </summary>
        internal static List<PerfCounter> GetPerfCounters(string serverName)
        {
            // In this interpolated verbatim string, {{0}} to {{3}} come out as the literal
            // placeholders {0} to {3}, which string.Format fills with table names below. For
            // example {{0}} becomes {0} and then the PerfCounter table name.
            string query =
            $@"SELECT c.Id, c.CategoryName,c.CounterName, i.InstanceName, i.Id 
                FROM {{0}} c 
                ,{{1}} i
                ,{{2}} s
                ,{{3}} scm 
                where 
                    scm.serverId = s.Id 
                and	scm.counterId = c.Id 
                and scm.instanceId = i.Id 
                and c.isEnabled = 'true' 
                and s.isEnabled = 'true' 
                and s.serverName = @serverName
            ";

            List<PerfCounter> perfCounterList = new List<PerfCounter>();

            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();

                // The four table names are passed in the order the placeholders expect: counter,
                // instance, monitored server, mapping.
                using (var sqlCommand = new SqlCommand(string.Format(query, SqlTableNames.selvetro_perf_PerfCounter, SqlTableNames.selvetro_perf_PerfCounterInstance, SqlTableNames.selvetro_perf_MonitoredServer, SqlTableNames.selvetro_perf_ServerCounterMapping), sqlConnection))
                {
                    // The name is trimmed, so a null serverName throws here.
                    sqlCommand.Parameters.AddWithValue("@serverName", serverName.Trim());

                    // CloseConnection closes the connection when the reader is disposed.
                    using (var dataReader = sqlCommand.ExecuteReader(CommandBehavior.CloseConnection))
                    {
                        while (dataReader.Read())
                        {
                            // Ordinals follow the SELECT list: 0 counter id, 1 category, 2 counter
                            // name, 3 instance name, 4 instance id. Only the instance name may be
                            // NULL; a NULL in any other column throws.
                            PerfCounter perfCounter = new PerfCounter
                            {
                                CounterId = dataReader.GetGuid(0),
                                CategoryName = dataReader.GetString(1),
                                CounterName = dataReader.GetString(2),
                                InstanceName = dataReader.IsDBNull(3) ? string.Empty : dataReader.GetString(3),
                                InstanceId = dataReader.GetGuid(4)
                            };

                            perfCounterList.Add(perfCounter);
                        }
                    }
                }
            }

            // A server with no enabled mappings, or a disabled server, gives an empty list.
            return perfCounterList;
        }

        /// <summary>
        /// Stores a single performance sample through a stored procedure rather than the bulk path
        /// below. There is no try, so errors reach the caller.
        /// </summary>
        internal static void LogToDb(PerfData perfData)
        {
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();
                using (var sqlCommand = new SqlCommand(SqlStoredProcedureNames.sp_selvetro_perf_perfdata_insert, sqlConnection))
                {
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Parameters.AddWithValue("@CounterId", perfData.CounterId);
                    sqlCommand.Parameters.AddWithValue("@InstanceId", perfData.InstanceId);
                    sqlCommand.Parameters.AddWithValue("@ServerId", perfData.ServerId);
                    sqlCommand.Parameters.AddWithValue("@Value", perfData.NextValue);
                    // AddWithValue infers each parameter type from the C# value, so the procedure
                    // receives the property types as they are.
                    sqlCommand.Parameters.AddWithValue("@CollectedTime", perfData.TimeStamp);
                    // The stored procedure receives a cap of 500000 history rows.
                    sqlCommand.Parameters.AddWithValue("@maxHistoryRecords", 500000);
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Stores a batch of samples with one SqlBulkCopy. Any failure is logged under the
        /// perf-data activity and swallowed.
        /// </summary>
        internal static void LogToDb(List<PerfData> perfDataList)
        {
            try
            {
                // Building the table is inside the try as well, so a bad value while filling rows
                // is logged instead of thrown.
                DataTable datatable = new DataTable();
                // The column types must match the PerfData table types, because SqlBulkCopy maps
                // only by name here.
                datatable.Columns.Add(new DataColumn("CounterId", System.Type.GetType("System.Guid")));
                datatable.Columns.Add(new DataColumn("InstanceId", System.Type.GetType("System.Guid")));
                datatable.Columns.Add(new DataColumn("ServerId", System.Type.GetType("System.Guid")));
                // Value is held as Single, so samples are stored with single precision.
                datatable.Columns.Add(new DataColumn("Value", System.Type.GetType("System.Single")));
                datatable.Columns.Add(new DataColumn("CollectedTime", System.Type.GetType("System.DateTime")));

                // An empty list gives an empty table and nothing is written.
                foreach (var perfData in perfDataList)
                {
                    DataRow dataRow = datatable.NewRow();
                    dataRow["CounterId"] = perfData.CounterId;
                    dataRow["InstanceId"] = perfData.InstanceId;
                    dataRow["ServerId"] = perfData.ServerId;
                    dataRow["Value"] = perfData.NextValue;
                    dataRow["CollectedTime"] = perfData.TimeStamp;

                    datatable.Rows.Add(dataRow);
                }

                using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
                {
                    sqlConnection.Open();
                    // The bulk copy receives the connection string and opens its own connection;
                    // the connection opened above is not handed to it.
                    using (SqlBulkCopy sqlBulkCopy = new SqlBulkCopy(sqlConnection.ConnectionString))
                    {
                        // CounterId in the DataTable is written to the PerfCounterId column; the
                        // other columns keep their names.
                        sqlBulkCopy.ColumnMappings.Add("CounterId", "PerfCounterId");
                        sqlBulkCopy.ColumnMappings.Add("ServerId", "ServerId");
                        sqlBulkCopy.ColumnMappings.Add("Value", "Value");
                        sqlBulkCopy.ColumnMappings.Add("CollectedTime", "CollectedTime");
                        sqlBulkCopy.ColumnMappings.Add("InstanceId", "InstanceId");
                        // There is no per-row fallback here, unlike the event-log batch, so a
                        // failed bulk copy writes none of the batch through this method.
                        sqlBulkCopy.DestinationTableName = SqlTableNames.selvetro_perf_PerfData;
                        sqlBulkCopy.WriteToServer(datatable);
                    }
                }
            }
            catch (Exception ex)
            {
                // Bulk-insert failures are logged and not rethrown, so the collected values of
                // this batch are lost.
                Logger.Error(InfotrackServiceType.PerfDataActivity, ex.ToString());
            }
        }

        #endregion

        #region Email Notification

        /// <summary>
        /// Records one mail-sending exception through a stored procedure that also receives a
        /// history limit. Failures are logged under the send-mail activity rather than thrown.
        /// </summary>
        internal static void LogToDb(RenreTroMailBeeException mailBeeException)
        {
            try
            {
                using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
                {
                    sqlConnection.Open();
                    using (SqlCommand sqlCommand = new SqlCommand(SqlStoredProcedureNames.sp_selvetro_alert_Exception_Insert, sqlConnection))
                    {
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.Parameters.AddWithValue("@reason", mailBeeException.Reason);
                        sqlCommand.Parameters.AddWithValue("@timeStamp", mailBeeException.TimeStamp);
                        sqlCommand.Parameters.AddWithValue("@message", mailBeeException.Message);
                        sqlCommand.Parameters.AddWithValue("@stacktrace", mailBeeException.StackTrace);
                        // MAX_EXCEPTION_RECORDS goes to the procedure, which decides how many
                        // older rows to keep.
                        sqlCommand.Parameters.AddWithValue("@maxHistoryRecords", Constants.MAX_EXCEPTION_RECORDS);
                        sqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(InfotrackServiceType.SendMailActivity, ex.ToString());
            }
        }

        /// <summary>
        /// Decides whether an environment is inside a maintenance window now. A pass over the
        /// started windows rolls expired recurring ones to their next occurrence and logs the
        /// finished one; the first row then sets the result, and finally expired windows are
        /// archived and deleted.
        /// </summary>
        internal static bool IsEnvironmentUnderMaintenance(string environmentId)
        {
            // The command carries only text and parameters; DatabaseManager runs it with the
            // connection string given on the call below.
            SqlCommand command = new SqlCommand($@"SELECT [Id], [DomainName],[UserName],[Comment],[ExpiryDateTime],[StartDateTime],[IsOneTimeSchedule],[Summary],[ScheduleConfiguration] FROM {SqlTableNames.selvetro_alert_maintenance} WHERE StartDateTime <= @currentDateTime AND [EnvironmentId] = @environmentId");

            // One timestamp is used for the query filter, the expiry tests and the final range
            // check, so all of them agree on what now means within this call.
            DateTime currentDateTime = Helper.GetTimeStamp();
            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            // new Guid throws FormatException on text that is not a GUID, before any query runs.
            command.Parameters["@environmentId"].Value = new Guid(environmentId);
            command.Parameters.Add("@currentDateTime", SqlDbType.DateTime);
            command.Parameters["@currentDateTime"].Value = currentDateTime;

            bool isUnderMaintenance = false;

            DatabaseManager databaseManager = new DatabaseManager();
            var datatable = databaseManager.ExecuteSQLQuery(Constants.DB_CONNECTION_STRING, command);
            // If datatable is null the first test is already true, so the second is never
            // evaluated against it. Either way no started window means not under maintenance.
            if (datatable?.Rows == null || datatable?.Rows.Count == 0)
            {
                isUnderMaintenance = false;
            }
            else
            {
                foreach (DataRow dr in datatable.Rows)
                {
                    var alertMaintenance = new AlertMaintenance();
                    // Convert.ToBoolean reads a bit column's 1 as true; a NULL throws
                    // InvalidCastException.
                    var isOneTimeSchedule = Convert.ToBoolean(dr["IsOneTimeSchedule"]);
                    // ExpiryDateTime is read for every row, so a NULL expiry throws here before
                    // any branch is chosen.
                    var expiryDateTimeString = Convert.ToDateTime(dr["ExpiryDateTime"]);

                    // For example a recurring window that expired at 09:00, checked at 09:30,
                    // enters this branch; a window expiring at 10:00, or any one-time window, does
                    // not.
                    if (expiryDateTimeString <= currentDateTime && !isOneTimeSchedule)
                    {
                        var alertMaintenanceScheduleData = new AlertMaintenanceScheduleData();
                        // The fields below are copied only for recurring windows whose current
                        // occurrence has already expired; one-time windows are left to expire and
                        // move to history at the end of this method.
                        alertMaintenance.maintenanceId = Convert.ToString(dr["Id"]);
                        alertMaintenance.comment = Convert.ToString(dr["Comment"]);
                        alertMaintenance.expiryDateTime = dr["ExpiryDateTime"].ToString();
                        alertMaintenance.maintenanceStartTime = dr["StartDateTime"].ToString();
                        alertMaintenance.summary = dr["Summary"].ToString();
                        // ScheduleConfiguration holds JSON, read with Json.NET into the schedule
                        // configuration type.
                        alertMaintenance.scheduleConfiguration = JsonConvert.DeserializeObject<AlertMaintenanceScheduleConfiguration>(Convert.ToString(dr["ScheduleConfiguration"]));
                        // MapSchedule combines the copied fields into schedule data whose end date
                        // and times drive the rest of this branch.
                        alertMaintenanceScheduleData = MaintenanceHelper.MapSchedule(alertMaintenance, true);

                        // The end date is compared as a yyyyMMdd integer, for example 20240315, so
                        // a window ending on any later calendar day still has occurrences to roll
                        // forward.
                        if (alertMaintenanceScheduleData.endDate > Convert.ToInt32(currentDateTime.ToString("yyyyMMdd")))
                        {
                            // CalculateNextMaintenanceTime works from the mapped schedule; its
                            // result supplies the next start and expiry written back to the row.
                            AlertMaintenanceScheduleData updatedAlertMaintenanceScheduleData =
                                MaintenanceHelper.CalculateNextMaintenanceTime(alertMaintenanceScheduleData);
                            // The next occurrence is applied only if its start day still falls on
                            // or before the schedule's end date; otherwise the row stays expired
                            // and is moved to history below.
                            if (Helper.GetDateFromString(updatedAlertMaintenanceScheduleData.maintenanceStartTime.ToString("yyyyMMdd"), true) <= alertMaintenanceScheduleData.endDate)
                            {
                                // Both times are converted to UTC before they are stored.
                                UpdateMaintenanceRecord(alertMaintenance.maintenanceId, Convert.ToDateTime(updatedAlertMaintenanceScheduleData.maintenanceStartTime).ToUniversalTime(), Convert.ToDateTime(updatedAlertMaintenanceScheduleData.expiryDateTime).ToUniversalTime());
                                // The occurrence that just finished is recorded in history as an
                                // expiry, using the old start and expiry strings kept on
                                // alertMaintenance.
                                UpdateCompletedActivityInHistoricalMaintenance(environmentId, alertMaintenance);
                            }
                        }
                    }
                }

                // Only the first returned row decides the result. Row order is not fixed by the
                // query, so when an environment has several started windows, any one of them may
                // be the one checked here.
                var alertMaintenanceData = datatable.Rows[0];
                // These values come from the table as it was read before the loop. A window rolled
                // forward above is still judged by its old times during this call.
                DateTime startDateTime = Convert.ToDateTime(alertMaintenanceData["StartDateTime"]);
                // Convert.ToDateTime reads the DATETIME values as stored, with no time-zone
                // change.
                DateTime expiryDateTime = Convert.ToDateTime(alertMaintenanceData["ExpiryDateTime"]);

                // This check never changes the result, because the query only returns rows whose
                // start time is not later than now.
                if (currentDateTime < startDateTime)
                {
                    isUnderMaintenance = false;
                }
                // Both ends are inclusive. Being exactly at the expiry time still counts as under
                // maintenance.
                if (currentDateTime >= startDateTime && currentDateTime <= expiryDateTime)
                {
                    // For example with start 08:00 and expiry 10:00, the result at 09:15 is true,
                    // and at 10:00 exactly it is still true.
                    isUnderMaintenance = true;
                }
            }
            // This runs on every call, including when no window was found. It copies every expired
            // row for the environment into history and then deletes those rows, so anything rolled
            // forward above must already have a future expiry or it is archived here too.
            InsertCompletedRecordsInHistoricalMaintenanceTable(environmentId);
            // The archive step has already run, so a window that expired during this call has left
            // the live table by the time the result is returned.
            return isUnderMaintenance;
        }

        /// <summary>
        /// This delete is the second half of the archive step; called on its own it would drop
        /// expired windows without writing a history row.
        /// </summary>
        internal static void DeleteCompletedRecordsFromAlertMaintenance(string environmentId)
        {
            // Removes every window of the environment whose expiry is at or before now. This runs
            // only after the same rows were copied to history.
            var query = $@"DELETE FROM {SqlTableNames.selvetro_alert_maintenance} WHERE [EnvironmentId] = @environmentId AND [ExpiryDateTime]<=@currentDateTime";
            // This timestamp is read separately from the one the copy used.
            DateTime currentDateTime = Helper.GetTimeStamp();
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();
                using (var sqlCommand = sqlConnection.CreateCommand())
                {
                    sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    // Guid.Parse throws FormatException on text that is not a GUID, before the
                    // delete is sent.
                    sqlCommand.Parameters["@environmentId"].Value = Guid.Parse(environmentId);
                    sqlCommand.Parameters.Add("@currentDateTime", SqlDbType.DateTime);
                    sqlCommand.Parameters["@currentDateTime"].Value = currentDateTime;
                    sqlCommand.CommandText = query;
                    sqlCommand.ExecuteNonQuery();
                }

                // Close is explicit; the using block would close the connection as well, so the
                // later Dispose has nothing left to do.
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Copies the environment's expired windows into the history table with one INSERT ...
        /// SELECT, then calls the delete to remove them from the live table.
        /// </summary>
        internal static void InsertCompletedRecordsInHistoricalMaintenanceTable(string environmentId)
        {
            // Expired windows are copied to history as expiry actions by the user "System". The
            // Comment text goes into ScheduleDescription.
            var query = $@"INSERT INTO {SqlTableNames.selvetro_historical_Alert_Maintenance}(EnvironmentId,Name,DomainName,UserName,ScheduleDescription,ActionType,StartDateTime,ExpiryDateTime,LastUpdatedTime) SELECT EnvironmentId,Name,@userName,@userName,Comment,@actionType,StartDateTime,ExpiryDateTime,@currentDateTime FROM {SqlTableNames.selvetro_alert_maintenance} WHERE EnvironmentId=@environmentId AND ExpiryDateTime<=@currentDateTime";
            // Rows count as expired when their ExpiryDateTime is at or before this timestamp.
            DateTime currentDateTime = Helper.GetTimeStamp();
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();
                using (var sqlCommand = sqlConnection.CreateCommand())
                {
                    sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@environmentId"].Value = Guid.Parse(environmentId);
                    sqlCommand.Parameters.Add("@actionType", SqlDbType.VarChar);
                    sqlCommand.Parameters["@actionType"].Value = ActionType.Expiry;
                    sqlCommand.Parameters.Add("@userName", SqlDbType.VarChar);
                    // @userName fills both DomainName and UserName, so both history columns read
                    // System.
                    sqlCommand.Parameters["@userName"].Value = "System";
                    sqlCommand.Parameters.Add("@currentDateTime", SqlDbType.DateTime);
                    sqlCommand.Parameters["@currentDateTime"].Value = currentDateTime;

                    sqlCommand.CommandText = query;
                    // One statement copies all expired rows, so a failure copies none; the
                    // exception then also skips the delete, leaving the live rows in place.
                    sqlCommand.ExecuteNonQuery();
                }

                sqlConnection.Close();
                // Delete is called after the copy, on its own connection, with a new timestamp.
                // The two statements are not in one transaction.
                DeleteCompletedRecordsFromAlertMaintenance(environmentId);
            }
        }

        /// <summary>
        /// Writes one history row for an occurrence that has ended. The caller passes the window as
        /// it was before it was rolled forward, so the row shows the finished times.
        /// </summary>
        internal static void UpdateCompletedActivityInHistoricalMaintenance(string environmentId, AlertMaintenance alertMaintenance)
        {
            var query = $@"INSERT INTO {SqlTableNames.selvetro_historical_Alert_Maintenance}(Id,EnvironmentId,DomainName,UserName,Comment,ScheduleDescription,ActionType,StartDateTime,ExpiryDateTime,LastUpdatedTime)  VALUES (@id,@environmentId, @userName, @userName, @comment,@scheduleDescription,@actionType,@startDateTime,@endDateTime,@lastUpdatedTime)";
            DateTime currentDateTime = Helper.GetTimeStamp();
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();
                using (var sqlCommand = sqlConnection.CreateCommand())
                {
                    sqlCommand.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                    // The Id is generated here, while the archive INSERT ... SELECT leaves Id to
                    // the table.
                    sqlCommand.Parameters["@id"].Value = Guid.NewGuid();
                    sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@environmentId"].Value = Guid.Parse(environmentId);
                    sqlCommand.Parameters.Add("@userName", SqlDbType.VarChar);
                    sqlCommand.Parameters["@userName"].Value = "System";
                    sqlCommand.Parameters.Add("@comment", SqlDbType.VarChar);
                    // Comment is stored empty and the window's comment goes into
                    // ScheduleDescription, the same placement the archive copy uses.
                    sqlCommand.Parameters["@comment"].Value = string.Empty;
                    sqlCommand.Parameters.Add("@scheduleDescription", SqlDbType.VarChar);
                    sqlCommand.Parameters["@scheduleDescription"].Value = alertMaintenance.comment;
                    sqlCommand.Parameters.Add("@actionType", SqlDbType.VarChar);
                    sqlCommand.Parameters["@actionType"].Value = ActionType.Expiry;
                    sqlCommand.Parameters.Add("@startDateTime", SqlDbType.DateTime);
                    // The start and expiry are the strings read from the row; the DateTime
                    // parameter type has the provider convert them back into dates.
                    sqlCommand.Parameters["@startDateTime"].Value = alertMaintenance.maintenanceStartTime;
                    sqlCommand.Parameters.Add("@endDateTime", SqlDbType.DateTime);
                    sqlCommand.Parameters["@endDateTime"].Value = alertMaintenance.expiryDateTime;
                    sqlCommand.Parameters.Add("@lastUpdatedTime", SqlDbType.DateTime);
                    sqlCommand.Parameters["@lastUpdatedTime"].Value = currentDateTime;
                    sqlCommand.CommandText = query;
                    // Unlike the archive copy, this row sets no Name.
                    sqlCommand.ExecuteNonQuery();
                }

                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Moves one window to new start and expiry times, matched by its Id.
        /// </summary>
        internal static void UpdateMaintenanceRecord(string maintenanceId, DateTime startDateTime, DateTime endDateTime)
        {
            var query = $@"UPDATE {SqlTableNames.selvetro_alert_maintenance} SET [StartDateTime]=@startDateTime, [ExpiryDateTime]=@endDateTime WHERE [Id]=@id";

            DateTime currentDateTime = Helper.GetTimeStamp();

            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();

                using (var sqlCommand = sqlConnection.CreateCommand())
                {
                    sqlCommand.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                    // Guid.Parse throws FormatException on text that is not a GUID.
                    sqlCommand.Parameters["@id"].Value = Guid.Parse(maintenanceId);
                    sqlCommand.Parameters.Add("@startDateTime", SqlDbType.DateTime);
                    sqlCommand.Parameters["@startDateTime"].Value = startDateTime;
                    sqlCommand.Parameters.Add("@endDateTime", SqlDbType.DateTime);
                    sqlCommand.Parameters["@endDateTime"].Value = endDateTime;
                    sqlCommand.CommandText = query;
                    // An Id that matches no row changes nothing and raises no error.
                    sqlCommand.ExecuteNonQuery();
                }

                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Reports whether the alarm has any monitor rows for the environment.
        /// </summary>
        internal static bool IsEnvironmentGotMappings(string alarmId, string environmentId)
        {
            var query = new SqlCommand($@"SELECT COUNT(*) FROM {SqlTableNames.selvetro_alert_Monitor} WHERE AlarmId=@alarmId AND EnvironmentId = @environmentId");
            query.Parameters.AddWithValue("@alarmId", alarmId ?? string.Empty);
            query.Parameters.AddWithValue("@environmentId", environmentId ?? string.Empty);

            var databaseManager = new DatabaseManager();
            // COUNT(*) returns one row even when nothing matches, with the value 0.
            var result = databaseManager.ExecuteScalar(Constants.DB_CONNECTION_STRING, query);
            var totalRowForMapping = Convert.ToInt32(result);

            // ExecuteScalar of COUNT(*) returns a number for any match, so result is not null
            // here. When the alarm has no monitors mapped for the environment, its stored monitor
            // executions are deleted as a side effect.
            if (result != null && totalRowForMapping > 0)
            {
                return true;
            }
            else
            {
                if (totalRowForMapping == 0)
                {
                    // The delete removes all MonitorExecution rows for this environment and alarm,
                    // so results logged earlier do not remain for an alarm with no monitors here.
                    DeleteMonitorExecution(environmentId, alarmId);
                }
                return false;
            }
        }

        /// <summary>
        /// Returns true when the alarm has process-monitor tasks or data-monitor tasks. The
        /// data-monitor table is queried only when there are no process-monitor tasks.
        /// </summary>
        internal static bool IsDataMonitoringTasksPresentForAlarm(string alarmId)
        {
            // Both commands are built up front, but the data-monitor count runs only when the
            // process-monitor count is zero.
            var Processquery = new SqlCommand($@"SELECT COUNT(*) FROM {SqlTableNames.selvetro_st_ProcessMonitorTasks} WHERE AlarmId=@alarmId");
            Processquery.Parameters.AddWithValue("@alarmId", alarmId ?? string.Empty);
            var Dataquery = new SqlCommand($@"SELECT COUNT(*) FROM {SqlTableNames.selvetro_st_DataMonitorTasks} WHERE AlarmId=@alarmId");
            Dataquery.Parameters.AddWithValue("@alarmId", alarmId ?? string.Empty);

            var databaseManager = new DatabaseManager();
            // Convert.ToInt32 reads the COUNT result; for example a count of 3 gives 3 and returns
            // true at once.
            var result = databaseManager.ExecuteScalar(Constants.DB_CONNECTION_STRING, Processquery);
            var totalRowsProcess = Convert.ToInt32(result);

            if (result != null && totalRowsProcess > 0)
            {
                return true;
            }
            result = databaseManager.ExecuteScalar(Constants.DB_CONNECTION_STRING, Dataquery);
            var totalRowsData = Convert.ToInt32(result);
            if (result != null && totalRowsData > 0)
            {
                return true;
            }

            // Zero rows in both tables returns false.
            return false;
        }

        /// <summary>
        /// Reads the disabled flag of one alarm by its id.
        /// </summary>
        internal static bool GetAlarmIsDisabled(string alarmId)
        {
            var query = new SqlCommand($@"SELECT IsAlertDisabled FROM {SqlTableNames.selvetro_alert_Alarm} WHERE Id=@alarmId");
            query.Parameters.AddWithValue("@alarmId", alarmId ?? string.Empty);

            var databaseManager = new DatabaseManager();
            // If the manager's result is null the method returns true; a NULL column returns
            // false; otherwise the stored bit is unboxed with a direct bool cast, which needs a
            // bit column.
            var result = databaseManager.ExecuteScalar(Constants.DB_CONNECTION_STRING, query);

            // IsAlertDisabled column may be null for records created in previous releases, assume that by default, the value is False
            return result == null || (result != DBNull.Value && (bool)result);
        }

        /// <summary>
        /// Builds the list of alarms to evaluate for an environment in this cycle, then marks the
        /// current day-and-hour slot as run for the scheduled ones, so a later call in the same
        /// hour returns only flag-selected alarms.
        /// </summary>
        internal static List<Alarm> GetAlarmsToBeTriggered(string environmentId)
        {
            // The clock used is the configured regional time, not UTC, so slots follow the day and
            // hour of that setting.
            DateTime currentDateTime = Helper.GetSystemDateTimeByRegionalSetting(Helper.GetConfiguredSystemRegionalSetting());
            // The day is reduced to the first three letters of the English DayOfWeek name, for
            // example "Mon" or "Thu". This matches the tokens stored in DaysOfWeek and LastRun.
            var day = currentDateTime.DayOfWeek.ToString().Substring(0, 3);
            // The hour is padded to two digits, for example 7 becomes "07". Without the padding,
            // "7" would also match "17" in the LIKE filter on TimesOfDay.
            string currentHour = currentDateTime.Hour.ToString();
            if (currentHour.Length == 1)
            {
                currentHour = "0" + currentHour;
            }

            // {0} is the table, {2} the day token and {3} the hour. {1} is passed to Format but
            // never appears in the template; the environment is bound as @environmentId instead.
            StringBuilder sb = new StringBuilder();
            // The column list must include every column read from dr below; reading a column that
            // was not selected throws ArgumentException.
            sb.AppendLine("SELECT Id, Name, CommaSeparatedEmails, CommaSeparatedSMSNumbers, IsTestMode, IsAlertASAP, AlertASAPWaitDurationInMinutes,IsContinuousErrorRestricted, ContinuousErrorMaxCount, IsAlertOnCorrection, DaysOfWeek,TimesOfDay, IsAlertHPOMEnabled, IsAlertRestEndpointEnabled, IsAlertEventVwrEnabled, [EventId], IsAlertDisabled, LastRun, [Description],[IsThresholdRestricted],[ThresholdRestrictStartTime],[ThresholdRestrictEndTime],[ThresholdDaysOfWeek], [IsAlertProcessMonitoring],[IsAlertProcessMonitoringOnSuccess],[EmailTemplateId],[IsHighImportanceEmail],[AlertASAPErrorDetectionTime],[AlertResetDurationInMinutes],[IsGlobalAlarm] FROM {0} ");
            // Because string.Format reads the whole template, a literal brace added to this SQL
            // must be written doubled.
            sb.AppendLine("WHERE ");
            // The opening bracket groups the OR alternatives so the environment filter applies to
            // all of them.
            sb.AppendLine(" EnvironmentId=@environmentId AND (");
            // A scheduled alarm fires once per day-and-hour slot. LastRun holds the last slot as
            // "Mon,07", so a second poll within the same hour skips the alarm unless one of the OR
            // flags below selects it.
            sb.AppendLine("(DaysOfWeek LIKE '%{2}%' AND TimesOfDay LIKE '%{3}%' AND (LastRun <> '{2},{3}' OR LastRun is null)) ");
            // IsTestMode='True' and the flags below use SQL Server's text-to-bit conversion and
            // match rows where the bit is 1.
            sb.AppendLine("OR IsTestMode='True' ");
            sb.AppendLine("OR IsAlertASAP='True' ");
            sb.AppendLine("OR IsAlertOnCorrection='True' ");
            sb.AppendLine("OR IsAlertProcessMonitoring='True' ");
            sb.AppendLine(")");


            // Day and hour are placed into the SQL text directly, while the environment id is
            // bound as a parameter.
            var queryCmd = new SqlCommand(string.Format(sb.ToString(), SqlTableNames.selvetro_alert_Alarm, environmentId, day, currentHour));
            queryCmd.Parameters.AddWithValue("@environmentId", environmentId ?? string.Empty);

            var databaseManager = new DatabaseManager();
            // All selected rows come back as one DataTable before any Alarm is built.
            var datatable = databaseManager.ExecuteSQLQuery(Constants.DB_CONNECTION_STRING, queryCmd);

            List<Alarm> alarms = new List<Alarm>();

            foreach (DataRow dr in datatable.Rows)
            {
                bool isRegularAlarmTiming = false;
                // Trim removes outer spaces only; Contains then matches anywhere, for example
                // 'Wed' inside 'Mon,Wed,Fri'.
                string alarmDays = Convert.ToString(dr["DaysOfWeek"]).Trim();
                string alarmTimes = Convert.ToString(dr["TimesOfDay"]).Trim();
                // A NULL LastRun becomes empty text, which never equals a slot such as 'Mon,07'.
                string lastRun = Convert.ToString(dr["LastRun"]).Trim();

                // This repeats the SQL slot test in C#. Rows brought in only by the test, ASAP,
                // correction or process-monitoring flags are still returned, but with
                // IsRegularAlarmTiming false.
                if (alarmDays.Contains(day) && alarmTimes.Contains(currentHour) && lastRun != $"{day},{currentHour}")
                {
                    isRegularAlarmTiming = true;
                }
                // A null IsThresholdRestricted counts as not restricted.
                bool thresholdRestriction = dr["IsThresholdRestricted"] != DBNull.Value && Convert.ToBoolean(dr["IsThresholdRestricted"]);
                if (thresholdRestriction)
                {
                    // ThresholdDaysOfWeek uses the same three-letter day tokens as DaysOfWeek.
                    string thresholdDays = Convert.ToString(dr["ThresholdDaysOfWeek"]).Trim();
                    var alarmNotificationStartTime = Convert.ToDateTime(dr["ThresholdRestrictStartTime"]);
                    // When the restriction is on, both times must be non-NULL; Convert.ToDateTime
                    // throws on DBNull.
                    var alarmNotificationEndTime = Convert.ToDateTime(dr["ThresholdRestrictEndTime"]);
                    // The restriction is lifted only when today is a listed day and the time of
                    // day is strictly between the start and end times. A window that wraps past
                    // midnight, with start later than end, can never be satisfied.
                    bool isDayConstraintSatisfied = thresholdDays.Contains(day);
                    bool isStartTimeConstraintSatisfied = currentDateTime.TimeOfDay > alarmNotificationStartTime.TimeOfDay;
                    // For example with start 08:00 and end 18:00, on a listed day at 12:30 the
                    // restriction is lifted, while at exactly 08:00 or 18:00 it stays on because
                    // both comparisons are strict.
                    bool isEndTimeConstraintSatisfied = currentDateTime.TimeOfDay < alarmNotificationEndTime.TimeOfDay;

                    if (isDayConstraintSatisfied && isStartTimeConstraintSatisfied && isEndTimeConstraintSatisfied)
                    {
                        // IsThresholdRestricted on the Alarm therefore means the restriction
                        // applies right now, not the stored setting.
                        thresholdRestriction = false;
                    }
                }

                // An empty column splits into a single empty entry, not an empty list.
                string[] commaSeparatedEmails = Convert.ToString(dr["CommaSeparatedEmails"]).Split(',');
                string[] commaSeparatedSMSNumbers = Convert.ToString(dr["CommaSeparatedSMSNumbers"]).Split(',');
                // Field<bool> throws on a null value, unlike the DBNull checks used for the other
                // flags.
                bool isProcessMonitoring = dr.Field<bool>("IsAlertProcessMonitoring");
                bool isProcessMonitoringForOnSuccess = dr.Field<bool>("IsAlertProcessMonitoringOnSuccess");
                // IsTestMode, IsAlertASAP and IsAlertOnCorrection go through text first, so a bit
                // reads as 'True' or 'False' and a NULL becomes empty text, which
                // Convert.ToBoolean rejects with FormatException. IsHighImportanceEmail defaults
                // to true when NULL, and EmailTemplateId and AlertResetDurationInMinutes default
                // to 0.
                Alarm alarm = new Alarm
                {
                    AlarmId = Convert.ToString(dr["Id"]),
                    Name = Convert.ToString(dr["Name"]),
                    IsTestMode = Convert.ToBoolean(Convert.ToString(dr["IsTestMode"])),
                    IsAlertASAP = Convert.ToBoolean(Convert.ToString(dr["IsAlertASAP"])),
                    AlertASAPWaitDurationInMinutes = Convert.ToInt32(dr["AlertASAPWaitDurationInMinutes"]),
                    IsContinuousErrorRestricted = Convert.ToBoolean(dr["IsContinuousErrorRestricted"]),
                    ContinuousErrorMaxCount = Convert.ToInt32(dr["ContinuousErrorMaxCount"]),
                    IsAlertOnCorrection = Convert.ToBoolean(Convert.ToString(dr["IsAlertOnCorrection"])),
                    IsRegularAlarmTiming = isRegularAlarmTiming,
                    Emails = commaSeparatedEmails.ToList(),
                    SMSNumbers = commaSeparatedSMSNumbers.ToList(),
                    IsAlertHPOMEnabled = false,
                    IsAlertRestEndpointEnabled = false,
                    IsAlertEventVwrEnabled = false,
                    EventId = string.Empty,
                    IsAlertDisabled = false,
                    Description = ReadDBSafe(Convert.ToString(dr["Description"])),
                    IsThresholdRestricted = thresholdRestriction,
                    IsAlertProcessMonitoring = isProcessMonitoring,
                    IsAlertProcessMonitoringOnSuccess = isProcessMonitoringForOnSuccess,
                    EmailTemplateId = dr["EmailTemplateId"] == DBNull.Value ? 0 : Convert.ToInt32(dr["EmailTemplateId"]),
                    IsHighImportanceEmail = dr["IsHighImportanceEmail"] == DBNull.Value || Convert.ToBoolean(dr["IsHighImportanceEmail"]),
                    AlertResetDurationInMinutes = dr["AlertResetDurationInMinutes"] == DBNull.Value ? 0 : Convert.ToInt32(dr["AlertResetDurationInMinutes"])
                };

                // These checks replace the initializer's false or empty values only when the
                // column is not NULL, so NULL channel flags mean disabled and a NULL EventId means
                // empty.
                if (dr["IsAlertHPOMEnabled"] != DBNull.Value)
                {
                    alarm.IsAlertHPOMEnabled = Convert.ToBoolean(dr["IsAlertHPOMEnabled"]);
                }

                if (dr["IsAlertRestEndpointEnabled"] != DBNull.Value)
                {
                    alarm.IsAlertRestEndpointEnabled = Convert.ToBoolean(dr["IsAlertRestEndpointEnabled"]);
                }

                if (dr["IsAlertEventVwrEnabled"] != DBNull.Value)
                {
                    alarm.IsAlertEventVwrEnabled = Convert.ToBoolean(dr["IsAlertEventVwrEnabled"]);
                }

                if (dr["EventId"] != DBNull.Value)
                {
                    alarm.EventId = Convert.ToString(dr["EventId"]);
                }

                if (dr["IsAlertDisabled"] != DBNull.Value)
                {
                    alarm.IsAlertDisabled = Convert.ToBoolean(dr["IsAlertDisabled"]);
                }


                if (dr["AlertASAPErrorDetectionTime"] != DBNull.Value)
                {
                    // With a NULL column, AlertASAPErrorDetectionTime keeps the Alarm type's
                    // default value.
                    alarm.AlertASAPErrorDetectionTime = Convert.ToDateTime(dr["AlertASAPErrorDetectionTime"]);
                }
                // Every selected row becomes an Alarm, whichever clause selected it.
                alarms.Add(alarm);
            }

            // The LastRun update is issued after the alarms have been read, and it marks every
            // alarm that matches the slot, including those the caller has not processed yet.
            // Calling this twice in one hour returns the scheduled alarms only the first time.
            var query = $@"UPDATE {SqlTableNames.selvetro_alert_Alarm} SET  LastRun='{day},{currentHour}' WHERE (DaysOfWeek LIKE '%{day}%' AND TimesOfDay LIKE '%{currentHour}%')  AND  EnvironmentId=@environmentId";
            // The UPDATE reuses day and currentHour from the top of the method, so the slot
            // written is the one that was read even if the hour changes while rows are processed.
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();
                using (SqlCommand sqlCommand = new SqlCommand(query, sqlConnection))
                {
                    sqlCommand.Parameters.AddWithValue("@environmentId", environmentId ?? string.Empty);
                    sqlCommand.ExecuteNonQuery();
                }
            }

            // The list keeps the row order from the DataTable; the query has no ORDER BY.
            return alarms;
        }

        /// <summary>
        /// Reads when ASAP error detection was last recorded for the alarm; NULL means none is
        /// recorded.
        /// </summary>
        internal static DateTime? GetAlertASAPErrorDetectionTime(string alarmId)
        {
            var query = new SqlCommand($@"SELECT [AlertASAPErrorDetectionTime] FROM {SqlTableNames.selvetro_alert_Alarm} WHERE Id= @alarmId");
            query.Parameters.AddWithValue("@alarmId", alarmId ?? string.Empty);

            var databaseManager = new DatabaseManager();
            var result = databaseManager.ExecuteScalar(Constants.DB_CONNECTION_STRING, query);
            if (result == DBNull.Value)
            {
                return null;
            }
            // If the manager's result is null, Convert.ToDateTime returns DateTime.MinValue rather
            // than null.
            return Convert.ToDateTime(result);
        }

        /// <summary>
        /// Reads how many ASAP error detections have been counted; NULL means counting has not
        /// started.
        /// </summary>
        internal static int? GetAlertASAPErrorDetectionCount(string alarmId)
        {
            var query = new SqlCommand($@"SELECT [AlertASAPErrorDetectionCount] FROM {SqlTableNames.selvetro_alert_Alarm} WHERE Id= @alarmId");
            query.Parameters.AddWithValue("@alarmId", alarmId ?? string.Empty);

            var databaseManager = new DatabaseManager();
            var result = databaseManager.ExecuteScalar(Constants.DB_CONNECTION_STRING, query);
            if (result == DBNull.Value)
            {
                return null;
            }
            // If the manager's result is null, Convert.ToInt32 returns 0 rather than null.
            return Convert.ToInt32(result);
        }

        internal static void UpdateAlertASAPErrorDetection(string alarmId)
        {
            // The current count is read first through GetAlertASAPErrorDetectionCount, on a
            // connection of its own.
            int? alertDetectionCount = GetAlertASAPErrorDetectionCount(alarmId);

            // The count is read and then written back in a separate statement, so two concurrent
            // callers can both write the same value. A null stored count starts again at 1.
            alertDetectionCount = alertDetectionCount.HasValue ? alertDetectionCount + 1 : 1;
            // For example a stored count of 2 writes 3, and a NULL count writes 1.
            var query = $@"UPDATE {SqlTableNames.selvetro_alert_Alarm} SET [AlertASAPErrorDetectionTime]=@alertASAPErrorDetectionTime,[AlertASAPErrorDetectionCount]=@alertASAPErrorDetectionCount  WHERE [Id]=@alarmId";

            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();
                using (SqlCommand sqlCommand = new SqlCommand(query))
                {
                    sqlCommand.CommandType = CommandType.Text;
                    sqlCommand.Connection = sqlConnection;
                    // Each call also moves the detection time to now, so the stored time reflects
                    // the latest detection, not the first.
                    DateTime timeStamp = Helper.GetTimeStamp();
                    sqlCommand.Parameters.Add("@alertASAPErrorDetectionTime", SqlDbType.DateTime);
                    sqlCommand.Parameters["@alertASAPErrorDetectionTime"].Value = timeStamp;
                    sqlCommand.Parameters.Add("@alertASAPErrorDetectionCount", SqlDbType.Int);
                    // The nullable int has a value at this point, so the parameter never receives
                    // null.
                    sqlCommand.Parameters["@alertASAPErrorDetectionCount"].Value = alertDetectionCount;
                    sqlCommand.Parameters.AddWithValue("@alarmId", alarmId ?? string.Empty);

                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Resets ASAP detection by writing NULL to both the time and the count, so the next
        /// UpdateAlertASAPErrorDetection starts again at 1.
        /// </summary>
        internal static void RemoveAlertASAPErrorDetection(string alarmId)
        {
            var query = $@"UPDATE {SqlTableNames.selvetro_alert_Alarm} SET [AlertASAPErrorDetectionTime]=@alertASAPErrorDetectionTime, [AlertASAPErrorDetectionCount]=@alertASAPErrorDetectionCount  WHERE [Id]=@alarmId";

            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();
                using (SqlCommand sqlCommand = new SqlCommand(query))
                {
                    sqlCommand.CommandType = CommandType.Text;
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.Parameters.Add("@alertASAPErrorDetectionTime", SqlDbType.DateTime);
                    sqlCommand.Parameters["@alertASAPErrorDetectionTime"].Value = DBNull.Value;
                    sqlCommand.Parameters.Add("@alertASAPErrorDetectionCount", SqlDbType.Int);
                    sqlCommand.Parameters["@alertASAPErrorDetectionCount"].Value = DBNull.Value;
                    sqlCommand.Parameters.AddWithValue("@alarmId", alarmId ?? string.Empty);

                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Reads the consecutive-error limit of an alarm; NULL gives null, and a null manager
        /// result gives 0 through Convert.ToInt32.
        /// </summary>
        internal static int? GetContinuousErrorMaxCount(string alarmId)
        {
            var query = new SqlCommand($@"SELECT [ContinuousErrorMaxCount] FROM {SqlTableNames.selvetro_alert_Alarm} WHERE Id= @alarmId");
            query.Parameters.AddWithValue("@alarmId", alarmId ?? string.Empty);

            var databaseManager = new DatabaseManager();
            var result = databaseManager.ExecuteScalar(Constants.DB_CONNECTION_STRING, query);
            if (result == DBNull.Value)
            {
                return null;
            }
            return Convert.ToInt32(result);
        }

        /// <summary>
        /// Adds one email history row when an alarm email is created; the send outcome is filled in
        /// later by UpdateEmailHistory, matched by file name.
        /// </summary>
        internal static void InsertEmailHistory(string environmentId, string alarmId, string alarmName, string emailFilename, string emailAddress, string emailSubject, string emailBody)
        {
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();
                StringBuilder queryCmd = new StringBuilder();
                queryCmd.Append("INSERT INTO {0}");
                queryCmd.Append("([Id],[AlarmId],[AlarmName],[EnvironmentId],[EmailFileName],[EmailAddress],[EmailSubject],[EmailBody],[CreatedDateTime])");
                queryCmd.Append("VALUES ");
                queryCmd.Append("(@Id,@AlarmId,@AlarmName,@EnvironmentId,@EmailFileName,@EmailAddress,@EmailSubject,@EmailBody, @CreatedDateTime)");

                // string.Format puts the table name into the {0} slot of the built INSERT.
                string query = string.Format(queryCmd.ToString(), SqlTableNames.selvetro_alert_History_Email);

                using (SqlCommand sqlCommand = new SqlCommand(query, sqlConnection))
                {
                    sqlCommand.Parameters.Add("@Id", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters.Add("@AlarmId", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters.Add("@AlarmName", SqlDbType.NVarChar, 140);
                    sqlCommand.Parameters.Add("@EnvironmentId", SqlDbType.UniqueIdentifier);
                    // EmailFileName is sent with a size of 50, so a longer name is cut to 50
                    // characters, and UpdateEmailHistory must then be given the stored, cut name
                    // to match it.
                    sqlCommand.Parameters.Add("@EmailFileName", SqlDbType.NVarChar, 50);
                    sqlCommand.Parameters.Add("@EmailAddress", SqlDbType.NVarChar, 256);
                    sqlCommand.Parameters.Add("@EmailSubject", SqlDbType.NVarChar, 256);
                    sqlCommand.Parameters.Add("@EmailBody", SqlDbType.NText);
                    sqlCommand.Parameters.Add("@CreatedDateTime", SqlDbType.DateTime);
                    // @IsTransmitted is bound but the INSERT does not name that column, so it is
                    // ignored here.
                    sqlCommand.Parameters.Add("@IsTransmitted", SqlDbType.Bit);

                    sqlCommand.Parameters["@Id"].Value = SqlTypes.SqlGuid.Parse(Guid.NewGuid().ToString());
                    // SqlGuid.Parse throws FormatException when alarmId or environmentId is not
                    // GUID text, before the insert runs.
                    sqlCommand.Parameters["@AlarmId"].Value = SqlTypes.SqlGuid.Parse(alarmId);
                    sqlCommand.Parameters["@AlarmName"].Value = alarmName;
                    sqlCommand.Parameters["@EnvironmentId"].Value = SqlTypes.SqlGuid.Parse(environmentId);
                    sqlCommand.Parameters["@EmailFileName"].Value = emailFilename;
                    sqlCommand.Parameters["@EmailAddress"].Value = emailAddress;
                    sqlCommand.Parameters["@EmailSubject"].Value = emailSubject;
                    sqlCommand.Parameters["@EmailBody"].Value = emailBody;
                    // CreatedDateTime is DateTime.UtcNow, not Helper.GetTimeStamp.
                    sqlCommand.Parameters["@CreatedDateTime"].Value = DateTime.UtcNow;
                    sqlCommand.Parameters["@IsTransmitted"].Value = false;
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Records the send outcome for every email history row with this file name and stamps
        /// SentDateTime with the current UTC time.
        /// </summary>
        internal static void UpdateEmailHistory(string emailFilename, bool isTransmitted)
        {
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();
                StringBuilder queryCmd = new StringBuilder();
                queryCmd.Append("UPDATE {0} SET SentDateTime = @SentDateTime, IsTransmitted = @IsTransmitted ");
                queryCmd.Append("WHERE EmailFileName = @EmailFileName");

                string query = string.Format(queryCmd.ToString(), SqlTableNames.selvetro_alert_History_Email);

                using (SqlCommand sqlCommand = new SqlCommand(query, sqlConnection))
                {
                    sqlCommand.Parameters.Add("@SentDateTime", SqlDbType.DateTime);
                    sqlCommand.Parameters.Add("@IsTransmitted", SqlDbType.Bit);
                    sqlCommand.Parameters["@SentDateTime"].Value = DateTime.UtcNow;
                    // Both true and false are stored, so a failed send is marked as attempted.
                    sqlCommand.Parameters["@IsTransmitted"].Value = isTransmitted;
                    // The file name is trimmed; a null name throws.
                    sqlCommand.Parameters.AddWithValue("@EmailFileName", emailFilename.Trim());

                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns SMS history rows still waiting to be sent, those whose IsTransmitted is NULL.
        /// UpdateSMSHistory writes true or false, so any updated row, sent or failed, drops out of
        /// this result.
        /// </summary>
        internal static List<SMSMessage> GetSMSMessagesToBeTransmitted()
        {
            var query = $@"SELECT Id, AlarmId, MessageText, ToNumber FROM {SqlTableNames.selvetro_alert_History_SMS} WHERE IsTransmitted IS NULL";

            var databaseManager = new DatabaseManager();
            var datatable = databaseManager.ExecuteSQLQuery(Constants.DB_CONNECTION_STRING, query);

            // An empty queue returns null rather than an empty list, so callers must check for
            // null.
            if (datatable == null || datatable.Rows == null || datatable.Rows.Count == 0)
                return null;

            // Each row is copied into an SMSMessage with Convert.ToString, so NULL text columns
            // become empty strings.
            return datatable.Rows.Cast<DataRow>().Select(dr => new SMSMessage
            {
                Id = Convert.ToString(dr["Id"]),
                AlarmId = Convert.ToString(dr["AlarmId"]),
                MessageText = Convert.ToString(dr["MessageText"]),
                ToNumber = Convert.ToString(dr["ToNumber"])
            }).ToList();
        }

        /// <summary>
        /// Queues one SMS by writing a history row without IsTransmitted;
        /// GetSMSMessagesToBeTransmitted later picks up rows left with NULL there.
        /// </summary>
        internal static void InsertSMSHistory(string environmentId, string alarmId, string alarmName, string to, string msgText)
        {
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();

                StringBuilder queryCmd = new StringBuilder();
                queryCmd.Append("INSERT INTO {0}");
                queryCmd.Append("([Id],[AlarmId],[AlarmName],[EnvironmentId],[MessageText],[ToNumber],[CreatedDateTime])");
                queryCmd.Append("VALUES ");
                queryCmd.Append("(@Id,@AlarmId,@AlarmName,@EnvironmentId,@MessageText,@ToNumber,@CreatedDateTime)");
                
                string query = string.Format(queryCmd.ToString(), SqlTableNames.selvetro_alert_History_SMS);

                using (SqlCommand sqlCommand = new SqlCommand(query, sqlConnection))
                {
                    sqlCommand.Parameters.Add("@Id", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters.Add("@AlarmId", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters.Add("@AlarmName", SqlDbType.NVarChar, 256);
                    sqlCommand.Parameters.Add("@EnvironmentId", SqlDbType.UniqueIdentifier);
                    // The message text is sent with a size of 140 and the number with 20, so
                    // longer values are cut to those lengths.
                    sqlCommand.Parameters.Add("@MessageText", SqlDbType.NVarChar, 140);
                    sqlCommand.Parameters.Add("@ToNumber", SqlDbType.NVarChar, 20);
                    sqlCommand.Parameters.Add("@CreatedDateTime", SqlDbType.DateTime);

                    sqlCommand.Parameters["@Id"].Value = SqlTypes.SqlGuid.Parse(Guid.NewGuid().ToString());
                    sqlCommand.Parameters["@AlarmId"].Value = SqlTypes.SqlGuid.Parse(alarmId);
                    sqlCommand.Parameters["@AlarmName"].Value = alarmName;
                    sqlCommand.Parameters["@EnvironmentId"].Value = SqlTypes.SqlGuid.Parse(environmentId);
                    sqlCommand.Parameters["@MessageText"].Value = msgText;
                    sqlCommand.Parameters["@ToNumber"].Value = to;
                    sqlCommand.Parameters["@CreatedDateTime"].Value = DateTime.UtcNow;
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Records the outcome of one SMS send by id, with the provider's response and any error
        /// text, each limited to 500 characters by the parameter sizes.
        /// </summary>
        internal static void UpdateSMSHistory(string id, bool isTransmitted, string apiResponse, string errroDescription)
        {
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();
                StringBuilder queryCmd = new StringBuilder();
                queryCmd.Append("UPDATE {0} SET SentDateTime = @SentDateTime, APIResponse = @ApiResponse , ErrorDescription=@errorDescription, IsTransmitted = @IsTransmitted ");
                queryCmd.Append("WHERE Id = @Id");

                string query = string.Format(queryCmd.ToString(), SqlTableNames.selvetro_alert_History_SMS);

                using (SqlCommand sqlCommand = new SqlCommand(query, sqlConnection))
                {
                    sqlCommand.Parameters.Add("@SentDateTime", SqlDbType.DateTime);
                    sqlCommand.Parameters.Add("@ApiResponse", SqlDbType.NVarChar, 500);
                    sqlCommand.Parameters.Add("@ErrorDescription", SqlDbType.NVarChar, 500);
                    sqlCommand.Parameters.Add("@IsTransmitted", SqlDbType.Bit);
                    // SentDateTime is set whether or not the send succeeded.
                    sqlCommand.Parameters["@SentDateTime"].Value = DateTime.UtcNow;
                    sqlCommand.Parameters["@ApiResponse"].Value = apiResponse;
                    sqlCommand.Parameters["@errorDescription"].Value = errroDescription;
                    sqlCommand.Parameters["@IsTransmitted"].Value = isTransmitted;
                    // The id is trimmed and compared as text against the Id column.
                    sqlCommand.Parameters.AddWithValue("@Id", id.Trim());

                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns HPOM history rows not yet sent, using the same NULL-IsTransmitted rule as the
        /// SMS queue.
        /// </summary>
        internal static List<HPOMMessage> GetHPOMMessagesToBeTransmitted()
        {
            var query = $@"SELECT [Id], [AlarmId],[AlarmName], [IsAlarmInTestMode], [MessageText],[MonitorStatus] FROM {SqlTableNames.selvetro_alert_History_HPOM} WHERE IsTransmitted IS NULL";

            var databaseManager = new DatabaseManager();
            var datatable = databaseManager.ExecuteSQLQuery(Constants.DB_CONNECTION_STRING, query);

            // As with SMS, an empty queue returns null. Enum.Parse throws if a stored status is
            // not a MonitorStatus name.
            if (datatable == null || datatable.Rows == null || datatable.Rows.Count == 0)
                return null;

            // IsAlarmInTestMode goes through Convert.ToBoolean, so a NULL there throws
            // InvalidCastException.
            return datatable.Rows.Cast<DataRow>().Select(dr => new HPOMMessage
            {
                Id = Convert.ToString(dr["Id"]),
                AlarmId = Convert.ToString(dr["AlarmId"]),
                AlarmName = Convert.ToString(dr["AlarmName"]),
                MessageText = Convert.ToString(dr["MessageText"]),
                IsAlarmInTestMode = Convert.ToBoolean(dr["IsAlarmInTestMode"]),
                MonitorStatus = (MonitorStatus)Enum.Parse(typeof(MonitorStatus), Convert.ToString(dr["MonitorStatus"]))
            }).ToList();
        }

        /// <summary>
        /// Adds one system alert email to its history table; AlertType is sent with a size of 20
        /// and is cut beyond that.
        /// </summary>
        internal static void InsertSystemAlertHistory(string environmentId, string alertType, string emailTo, string emailSubject, string emailBody)
        {
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();
                StringBuilder queryCmd = new StringBuilder();
                queryCmd.Append("INSERT INTO {0}");
                queryCmd.Append("([Id],[EnvironmentId],[AlertType],[EmailAddress],[EmailSubject],[EmailBody],[CreatedDateTime])");
                queryCmd.Append("VALUES ");
                queryCmd.Append("(@Id,@EnvironmentId,@AlertType,@EmailAddress,@EmailSubject,@EmailBody,@CreatedDateTime)");

                string query = string.Format(queryCmd.ToString(), SqlTableNames.selvetro_alert_History_System);

                using (SqlCommand sqlCommand = new SqlCommand(query, sqlConnection))
                {
                    sqlCommand.Parameters.Add("@Id", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters.Add("@EnvironmentId", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters.Add("@AlertType", SqlDbType.NVarChar, 20);
                    sqlCommand.Parameters.Add("@EmailAddress", SqlDbType.NVarChar, 256);
                    sqlCommand.Parameters.Add("@EmailSubject", SqlDbType.NVarChar, 256);
                    sqlCommand.Parameters.Add("@EmailBody", SqlDbType.NText);
                    sqlCommand.Parameters.Add("@CreatedDateTime", SqlDbType.DateTime);

                    sqlCommand.Parameters["@Id"].Value = SqlTypes.SqlGuid.Parse(Guid.NewGuid().ToString());
                    sqlCommand.Parameters["@EnvironmentId"].Value = SqlTypes.SqlGuid.Parse(environmentId);
                    sqlCommand.Parameters["@AlertType"].Value = alertType;
                    sqlCommand.Parameters["@EmailAddress"].Value = emailTo;
                    sqlCommand.Parameters["@EmailSubject"].Value = emailSubject;
                    sqlCommand.Parameters["@EmailBody"].Value = emailBody;
                    sqlCommand.Parameters["@CreatedDateTime"].Value = DateTime.UtcNow;
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Queues one HPOM message; the monitor status is stored as its enum name so
        /// GetHPOMMessagesToBeTransmitted can parse it back with Enum.Parse.
        /// </summary>
        internal static void InsertHPOMHistory(string environmentId, string alarmId, string alarmName, bool isAlarmInTestMode, MonitorStatus monitorStatus, string msgText)
        {
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();

                StringBuilder queryCmd = new StringBuilder();
                queryCmd.Append("INSERT INTO {0}");
                queryCmd.Append("([Id],[AlarmId],[AlarmName], [IsAlarmInTestMode],[EnvironmentId],[MessageText],[CreatedDateTime],[MonitorStatus])");
                queryCmd.Append("VALUES ");
                queryCmd.Append("(@Id,@AlarmId,@AlarmName,@IsAlarmInTestMode,@EnvironmentId,@MessageText,@CreatedDateTime,@MonitorStatus)");

                string query = string.Format(queryCmd.ToString(), SqlTableNames.selvetro_alert_History_HPOM);

                using (SqlCommand sqlCommand = new SqlCommand(query, sqlConnection))
                {
                    sqlCommand.Parameters.Add("@Id", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters.Add("@AlarmId", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters.Add("@AlarmName", SqlDbType.NVarChar, 256);
                    sqlCommand.Parameters.Add("@IsAlarmInTestMode", SqlDbType.Bit);
                    sqlCommand.Parameters.Add("@EnvironmentId", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters.Add("@MessageText", SqlDbType.NText);
                    sqlCommand.Parameters.Add("@CreatedDateTime", SqlDbType.DateTime);
                    sqlCommand.Parameters.Add("@MonitorStatus", SqlDbType.NVarChar, 50);

                    sqlCommand.Parameters["@Id"].Value = SqlTypes.SqlGuid.Parse(Guid.NewGuid().ToString());
                    sqlCommand.Parameters["@AlarmId"].Value = SqlTypes.SqlGuid.Parse(alarmId);
                    sqlCommand.Parameters["@AlarmName"].Value = alarmName;
                    sqlCommand.Parameters["@IsAlarmInTestMode"].Value = isAlarmInTestMode;
                    sqlCommand.Parameters["@EnvironmentId"].Value = SqlTypes.SqlGuid.Parse(environmentId);
                    sqlCommand.Parameters["@MessageText"].Value = msgText;
                    sqlCommand.Parameters["@CreatedDateTime"].Value = DateTime.UtcNow;
                    // Renaming a MonitorStatus member would leave older rows holding names that
                    // Enum.Parse no longer accepts.
                    sqlCommand.Parameters["@MonitorStatus"].Value = monitorStatus.ToString();

                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Records the outcome of one HPOM send by id, with the incident id returned and any error
        /// text.
        /// </summary>
        internal static void UpdateHPOMHistory(string id, bool isTransmitted, string incidentID, string errroDescription)
        {
            // The incident id is cut to its first 45 characters.
            if (!string.IsNullOrEmpty(incidentID) && incidentID.Length > 45)
            {
                // For example a 60-character incident id keeps characters 0 to 44; null, empty and
                // ids of 45 or fewer characters pass unchanged.
                incidentID = incidentID.Substring(0, 45);
            }
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();
                StringBuilder queryCmd = new StringBuilder();
                queryCmd.Append("UPDATE {0} SET SentDateTime = @SentDateTime, HPOMResponseIncidentID = @HPOMResponseIncidentID , ErrorDescription=@errorDescription, IsTransmitted = @IsTransmitted ");
                queryCmd.Append("WHERE Id = @Id");

                string query = string.Format(queryCmd.ToString(), SqlTableNames.selvetro_alert_History_HPOM);

                using (SqlCommand sqlCommand = new SqlCommand(query, sqlConnection))
                {
                    sqlCommand.Parameters.Add("@SentDateTime", SqlDbType.DateTime);
                    sqlCommand.Parameters.Add("@HPOMResponseIncidentID", SqlDbType.NVarChar, 500);
                    sqlCommand.Parameters.Add("@ErrorDescription", SqlDbType.NVarChar, 500);
                    sqlCommand.Parameters.Add("@IsTransmitted", SqlDbType.Bit);
                    sqlCommand.Parameters["@SentDateTime"].Value = DateTime.UtcNow;
                    sqlCommand.Parameters["@HPOMResponseIncidentID"].Value = incidentID;
                    sqlCommand.Parameters["@errorDescription"].Value = errroDescription;
                    sqlCommand.Parameters["@IsTransmitted"].Value = isTransmitted;
                    // id.Trim throws on a null id.
                    sqlCommand.Parameters.AddWithValue("@Id", id.Trim());

                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Lists the attachments recorded for one execution, each with its importance parsed from
        /// the stored name.
        /// </summary>
        internal static SELVETRO.Common.EntityObjects.Notifier.EmailAttachments GetAttachmentsList(string executionId)
        {
            var query = new SqlCommand($@"SELECT [AttachmentName], [AttachmentImportance] FROM {SqlTableNames.selvetro_alert_AttachmentsToClear} where [ExecutionId] = @executionId");
            query.Parameters.AddWithValue("@executionId", executionId ?? string.Empty);

            DatabaseManager databaseManager = new DatabaseManager();
            var datatable = databaseManager.ExecuteSQLQuery(Constants.DB_CONNECTION_STRING, query);

            SELVETRO.Common.EntityObjects.Notifier.EmailAttachments emailAttachments = new SELVETRO.Common.EntityObjects.Notifier.EmailAttachments();

            // An empty result returns an empty collection, not null.
            if (datatable == null || datatable.Rows == null || datatable.Rows.Count == 0)
                return emailAttachments;

            foreach (DataRow dr in datatable.Rows)
            {
                // Enum.Parse throws ArgumentException when the stored importance is not a member
                // name or number of AttachmentImportance.
                SELVETRO.Common.EntityObjects.Notifier.EmailAttachment emailAttachment = new SELVETRO.Common.EntityObjects.Notifier.EmailAttachment()
                {
                    name = Convert.ToString(dr["AttachmentName"]),
                    importance = (SELVETRO.Common.EntityObjects.Notifier.AttachmentImportance)Enum.Parse(typeof(SELVETRO.Common.EntityObjects.Notifier.AttachmentImportance), Convert.ToString(dr["AttachmentImportance"]))
                };

                emailAttachments.Add(emailAttachment);
            }

            return emailAttachments;
        }

        /// <summary>
        /// Adds one attachment name for an execution. The same name may be added for several
        /// executions, which GetAttachmentsToClear groups into one entry.
        /// </summary>
        internal static void InsertAttachmentsToClear(string attachmentName, Guid executionId, AttachmentImportance importance)
        {
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();
                using (SqlCommand sqlCommand = new SqlCommand($@"INSERT INTO {SqlTableNames.selvetro_alert_AttachmentsToClear} ([AttachmentName],[AddedDateTime],[ExecutionId],[AttachmentImportance]) VALUES (@AttachmentName,@AddedDateTime,@ExecutionId, @importance)", sqlConnection))
                {
                    sqlCommand.Parameters.Add("@AttachmentName", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@AttachmentName"].Value = attachmentName;
                    sqlCommand.Parameters.Add("@importance", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@importance"].Value = importance;
                    sqlCommand.Parameters.Add("@AddedDateTime", SqlDbType.DateTime);
                    // AddedDateTime is the current UTC time.
                    sqlCommand.Parameters["@AddedDateTime"].Value = DateTime.UtcNow;
                    sqlCommand.Parameters.Add("@ExecutionId", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@ExecutionId"].Value = executionId;

                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        internal static List<string> GetAttachmentsToClear()
        {
            // Names are grouped so each file name appears once; at most 50 are returned per call,
            // so a backlog takes several calls to drain.
            var query = $@"SELECT TOP(50) AttachmentName FROM {SqlTableNames.selvetro_alert_AttachmentsToClear} Group By AttachmentName ";

            var databaseManager = new DatabaseManager();
            // ExecuteSQLQueryToList returns the AttachmentName column as a list of strings.
            return databaseManager.ExecuteSQLQueryToList(Constants.DB_CONNECTION_STRING, query, "AttachmentName");
        }

        /// <summary>
        /// Deletes every row whose name is in the list, across all executions that added it; a null
        /// list throws at Count.
        /// </summary>
        internal static void DeleteClearedAttachment(List<string> attachmentNames)
        {
            // An empty IN () list would be invalid SQL, so an empty list returns early.
            if (attachmentNames.Count == 0)
                return;

            // One parameter is made per name, for example three names give
            // "@attachmentName0,@attachmentName1,@attachmentName2".
            var parameterNames = attachmentNames.Select((name, index) => $"@attachmentName{index}").ToList();
            var attachmentNamesForDbQuery = String.Join(",", parameterNames);

            //Delete from the database based on the names specified by method
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();

                using (SqlCommand sqlCommand = new SqlCommand($@"DELETE FROM {SqlTableNames.selvetro_alert_AttachmentsToClear} WHERE AttachmentName IN ({attachmentNamesForDbQuery})", sqlConnection))
                {
                    for (int i = 0; i < attachmentNames.Count; i++)
                    {
                        // Names and placeholders line up by index, so @attachmentName0 gets the
                        // first name; a null name is bound as empty text.
                        sqlCommand.Parameters.AddWithValue(parameterNames[i], attachmentNames[i] ?? string.Empty);
                    }

                    // Names with no stored row delete nothing and raise no error.
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Reads the email format setting, stored as XML under a fixed key, and deserializes it.
        /// </summary>
        internal static EmailFormat GetEmailFormat()
        {
            var query = $@"SELECT TOP(1) [SettingValue] FROM {SqlTableNames.selvetro_admin_GlobalProperties} WHERE SettingKey = '{GlobalProperties.EMAIL_FORMAT}'";

            DatabaseManager databaseManager = new DatabaseManager();
            var result = databaseManager.ExecuteScalar(Constants.DB_CONNECTION_STRING, query);

            if (result == null)
                return null;

            // The cast needs text; a NULL SettingValue passed back as DBNull makes the string cast
            // throw InvalidCastException.
            return XmlSerializerHelper.Deserialize<EmailFormat>((string)result);
        }

        /// <summary>
        /// Reads the SMTP setting's XML with a direct SqlCommand; SqlCommand.ExecuteScalar returns
        /// null when no row matches, which gives null here.
        /// </summary>
        internal static SMTPSetting GetSmtpSettings()
        {
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();

                using (var sqlCommand = new SqlCommand($@"SELECT TOP(1) [SettingValue] FROM {SqlTableNames.selvetro_admin_GlobalProperties} WHERE SettingKey = '{GlobalProperties.SMTP_SETTING}'", sqlConnection))
                {
                    object queryResult = sqlCommand.ExecuteScalar();

                    if (queryResult == null)
                        return null;

                    // A NULL SettingValue comes back as DBNull and the string cast throws
                    // InvalidCastException.
                    return XmlSerializerHelper.Deserialize<SMTPSetting>((string)queryResult);
                }
            }
        }

        /// <summary>
        /// Same pattern as GetSmtpSettings for the gateway setting: null when the key has no row,
        /// otherwise the XML deserialized.
        /// </summary>
        internal static GatewaySetting GetGatewaySetting()
        {
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();

                using (var sqlCommand = new SqlCommand($@"SELECT TOP(1) [SettingValue] FROM {SqlTableNames.selvetro_admin_GlobalProperties} WHERE SettingKey = '{GlobalProperties.GATEWAY_SETTING}'", sqlConnection))
                {
                    object queryResult = sqlCommand.ExecuteScalar();

                    if (queryResult == null)
                        return null;

                    return XmlSerializerHelper.Deserialize<GatewaySetting>((string)queryResult);
                }
            }
        }

        /// <summary>
        /// Same pattern for the HPOM setting: null when the key has no row, otherwise the XML
        /// deserialized.
        /// </summary>
        internal static HPOMSetting GetHPOMSetting()
        {
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();

                using (var sqlCommand = new SqlCommand($@"SELECT TOP(1) [SettingValue] FROM {SqlTableNames.selvetro_admin_GlobalProperties} WHERE SettingKey = '{GlobalProperties.HPOM_SETTING}'", sqlConnection))
                {
                    object queryResult = sqlCommand.ExecuteScalar();

                    if (queryResult == null)
                        return null;

                    return XmlSerializerHelper.Deserialize<HPOMSetting>((string)queryResult);
                }
            }
        }

        /// <summary>
        /// Returns the configured maximum number of attachments, using the default when no row
        /// exists and capping a stored value at the built-in limit.
        /// </summary>
        internal static int GetMaxAttachmentsCount()
        {
            var query = $@"SELECT TOP(1) [SettingValue] FROM {SqlTableNames.selvetro_admin_GlobalProperties} WHERE SettingKey = '{GlobalProperties.MAX_ATTACHMENT_COUNT}'";

            DatabaseManager databaseManager = new DatabaseManager();
            var result = databaseManager.ExecuteScalar(Constants.DB_CONNECTION_STRING, query);

            // Only a missing row uses the default; a NULL value converts to 0.
            if (result == null)
                return GlobalPropertiesDefault.MAX_ATTACHMENT_COUNT;

            // The setting is stored as text; Convert.ToInt32 parses it, and non-numeric text
            // throws FormatException.
            int attachmentCount = Convert.ToInt32(result);

            // The stored count is capped by the built-in limit, whatever the setting says.
            if (attachmentCount > Constants.MAX_HARD_CODED_ATTACHMENT_COUNT)
            {
                // For example, if the built-in limit were 10, a stored 25 would return 10 and a
                // stored 5 would return 5.
                attachmentCount = Constants.MAX_HARD_CODED_ATTACHMENT_COUNT;
            }

            return attachmentCount;
        }

        /// <summary>
        /// Same lookup and cap as GetMaxAttachmentsCount, for the size limit in megabytes.
        /// </summary>
        internal static int GetMaxAttachmentSizeInMB()
        {
            var query = $@"SELECT TOP(1) [SettingValue] FROM {SqlTableNames.selvetro_admin_GlobalProperties} WHERE SettingKey = '{GlobalProperties.MAX_ATTACHMENT_SIZE_IN_MB}'";

            DatabaseManager databaseManager = new DatabaseManager();
            var result = databaseManager.ExecuteScalar(Constants.DB_CONNECTION_STRING, query);

            if (result == null)
                return GlobalPropertiesDefault.MAX_ATTACHMENT_SIZE_IN_MB;

            int size = Convert.ToInt32(result);

            // The stored size is capped by the built-in limit in megabytes.
            if (size > Constants.MAX_HARD_CODED_ATTACHMENT_SIZE_LIMIT_IN_MB)
            {
                size = Constants.MAX_HARD_CODED_ATTACHMENT_SIZE_LIMIT_IN_MB;
            }

            return size;
        }

        /// <summary>
        /// Reads whether emails group errors by description; no row means false.
        /// </summary>
        internal static bool GetIsGroupByDescription()
        {
            var query = $@"SELECT TOP(1) [SettingValue] FROM {SqlTableNames.selvetro_admin_GlobalProperties} WHERE SettingKey = '{GlobalProperties.IS_GROUPBY_DESCRIPTION}'";

            DatabaseManager databaseManager = new DatabaseManager();
            var result = databaseManager.ExecuteScalar(Constants.DB_CONNECTION_STRING, query);

            if (result == null)
                return false;

            // Convert.ToBoolean parses text such as 'true' or 'False' in any case, while text such
            // as '1' throws FormatException.
            return Convert.ToBoolean(result);
        }

        /// <summary>
        /// Reads how many error descriptions to list in an email, with no upper cap, unlike the
        /// attachment limits.
        /// </summary>
        internal static int GetDescriptionListCount()
        {
            var query = $@"SELECT TOP(1) [SettingValue] FROM {SqlTableNames.selvetro_admin_GlobalProperties} WHERE SettingKey = '{GlobalProperties.EMAIL_ERROR_DESCRIPTION_LIST_COUNT}'";

            DatabaseManager databaseManager = new DatabaseManager();
            var result = databaseManager.ExecuteScalar(Constants.DB_CONNECTION_STRING, query);

            if (result == null)
                return GlobalPropertiesDefault.DESCRIPTION_LIST_COUNT;

            return Convert.ToInt32(result);
        }

        /// <summary>
        /// Reads how many characters of each description to show, also without a cap.
        /// </summary>
        internal static int GetDescriptionDisplayChars()
        {
            var query = $@"SELECT TOP(1) [SettingValue] FROM {SqlTableNames.selvetro_admin_GlobalProperties} WHERE SettingKey = '{GlobalProperties.EMAIL_ERROR_DESCRIPTION_CHAR_COUNT}'";

            DatabaseManager databaseManager = new DatabaseManager();
            var result = databaseManager.ExecuteScalar(Constants.DB_CONNECTION_STRING, query);

            if (result == null)
                return GlobalPropertiesDefault.DESCRIPTION_DISPLAY_CHARS;

            return Convert.ToInt32(result);
        }

        /// <summary>
        /// Reads any setting by key. Unlike the readers above, the key is a parameter, and a null
        /// manager result gives empty text.
        /// </summary>
        internal static string GetGlobalPropertyValue(string propertyName)
        {
            var query = new SqlCommand($@"SELECT TOP(1) [SettingValue] FROM {SqlTableNames.selvetro_admin_GlobalProperties} WHERE SettingKey = @propertyName");
            query.Parameters.AddWithValue("@propertyName", propertyName ?? string.Empty);

            DatabaseManager databaseManager = new DatabaseManager();
            var result = databaseManager.ExecuteScalar(Constants.DB_CONNECTION_STRING, query);

            if (result == null)
                return string.Empty;

            // A NULL SettingValue passed back as DBNull makes the string cast throw.
            return (string)result;
        }

        /// <summary>
        /// Finds the notification type recorded for one queued alarm, execution and channel.
        /// </summary>
        internal static IsNotificationRequiredType GetNotificationType(string Alarmid, string EnvironmentId, string executionId, string ChannelId)
        {
            // NOLOCK reads can see rows that other transactions have not committed.
            string selectQuery = $@"SELECT  [NotificationRequiredType] FROM {SqlTableNames.selvetro_alert_notify_ToBeNotified} WITH(NOLOCK) where [AlarmId] = @alarmId AND [EnvironmentId] = @environmentId AND ExecutionId = @executionId AND ChannelId = @channelId";

            // Regular is the fallback when no queue row matches.
            IsNotificationRequiredType notificationRequiredType = IsNotificationRequiredType.Regular;

            var query = new SqlCommand(selectQuery);
            query.Parameters.AddWithValue("@alarmId", Alarmid ?? string.Empty);
            query.Parameters.AddWithValue("@environmentId", EnvironmentId ?? string.Empty);
            query.Parameters.AddWithValue("@executionId", executionId ?? string.Empty);
            query.Parameters.AddWithValue("@channelId", ChannelId ?? string.Empty);

            DatabaseManager databaseManager = new DatabaseManager();
            // The four values are bound with AddWithValue as strings; null inputs become empty
            // text.
            var datatable = databaseManager.ExecuteSQLQuery(Constants.DB_CONNECTION_STRING, query);

            if (datatable != null && datatable.Rows != null && datatable.Rows.Count > 0)
            {
                // Only the first row is used. With no row the type stays Regular.
                notificationRequiredType = (IsNotificationRequiredType)Enum.Parse(typeof(IsNotificationRequiredType), Convert.ToString(datatable.Rows[0]["NotificationRequiredType"]));
            }
            return notificationRequiredType;
        }
        #endregion

        #region BizTalk Health Monitor (BHM)

        /// <summary>
        /// Retrives bhm tool directory.
        /// </summary>
        /// <returns></returns>
        internal static string GetBHMToolDirecotry()
        {
            // Opens a connection just to read one setting; SqlCommand.ExecuteScalar returns null
            // when the key has no row, which becomes empty text.
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();

                using (var sqlCommand = new SqlCommand($@"SELECT TOP(1) [SettingValue] FROM {SqlTableNames.selvetro_admin_GlobalProperties} WHERE SettingKey = '{GlobalProperties.BHM_TOOL_DIRECTORY}'", sqlConnection))
                {
                    object queryResult = sqlCommand.ExecuteScalar();

                    if (queryResult == null)
                        return string.Empty;

                    // A NULL value comes back as DBNull and fails the string cast.
                    return (string)queryResult;
                }
            }
        }

        /// <summary>
        /// Retrieves the Environments to scheduled to run today and now.
        /// </summary>
        /// <returns></returns>
        internal static BHMScheduledEnvironmentList GetBHMScheduledEnvironments()
        {
            // Finds the environments whose BHM schedule is due in the current day-and-hour slot or
            // marked to run now, with their management database details and selected profiles.
            var currentDateTime = Helper.GetSystemDateTimeByRegionalSetting(Helper.GetConfiguredSystemRegionalSetting());
            var day = currentDateTime.DayOfWeek.ToString().Substring(0, 3);
            var currentHour = currentDateTime.Hour.ToString();
            if (currentHour.Length == 1)
            {
                currentHour = "0" + currentHour;
            }

            // The day and hour tokens follow the same rules as in GetAlarmsToBeTriggered. RunNow
            // selects a schedule whatever its day and hour.
            var query = "SELECT e.EnvironmentId, e.BizTalkMgmtSqlInstance, e.BizTalkMgmtDb , s.SelectedProfiles "
                    + "FROM " + SqlTableNames.selvetro_admin_BizTalkEnvironment + " e,"
                    + SqlTableNames.selvetro_bhm_Schedule + " s "
                    + "WHERE e.EnvironmentId = s.EnvironmentId "
                    + "AND("
                    + "(DaysOfWeek LIKE '%" + day + "%' AND TimesOfDay LIKE '%" + currentHour + "%' AND(LastRun <> '" + day + "," + currentHour + "' OR LastRun is null)) "
                    + "OR RunNow = 'true')";

            // The day and hour are concatenated into the SQL text. This reader does not set
            // LastRun; UpdateMBVScheduleLastRunStatus writes it after the run.
            var databaseManager = new DatabaseManager();
            var datatable = databaseManager.ExecuteSQLQuery(Constants.DB_CONNECTION_STRING, query);

            BHMScheduledEnvironmentList environmentList = new BHMScheduledEnvironmentList();

            // One entry is made per matching schedule row, so an environment with two matching
            // schedules appears twice.
            foreach (DataRow dr in datatable.Rows)
            {
                var environment = new BHMScheduledEnvironmentSetting();
                environment.bizTalkEnvironmentSetting = new BizTalkEnvironmentSetting();
                environment.bizTalkEnvironmentSetting.id = Convert.ToString(dr["EnvironmentId"]);
                environment.bizTalkEnvironmentSetting.mgmtDbSqlInstanceName = Convert.ToString(dr["BizTalkMgmtSqlInstance"]);
                environment.bizTalkEnvironmentSetting.mgmtDbName = Convert.ToString(dr["BizTalkMgmtDb"]);
                // SelectedProfiles is copied as stored, without splitting.
                environment.profileIds = Convert.ToString(dr["SelectedProfiles"]);
                environmentList.Add(environment);
            }
            return environmentList;
        }

        /// <summary>
        /// Update's the schedule info (LastRun) after BHM execution.
        /// </summary>
        /// <param name="environment"></param>
        internal static void UpdateMBVScheduleLastRunStatus(BizTalkEnvironmentSetting environment)
        {
            // The slot is computed again from the clock, so a call in a later hour than the read
            // writes that later slot.
            var currentDateTime = Helper.GetSystemDateTimeByRegionalSetting(Helper.GetConfiguredSystemRegionalSetting());
            var day = currentDateTime.DayOfWeek.ToString().Substring(0, 3);
            var currentHour = currentDateTime.Hour.ToString();
            if (currentHour.Length == 1)
            {
                currentHour = "0" + currentHour;
            }
            // RunNow is cleared together with the slot marker, so a manual run is done only once.
            var queryCmd = string.Format("UPDATE {0} "
                                        + "SET  LastRun='{1},{2}', RunNow='false' "
                                        + "WHERE ((DaysOfWeek LIKE '%{1}%' AND TimesOfDay LIKE '%{2}%') " +
                                        "OR RunNow='true') " +
                                        "AND EnvironmentId = @environmentId",
                                        SqlTableNames.selvetro_bhm_Schedule,
                                        day, currentHour);

            // string.Format has placed the table, day and hour into the SQL; only the environment
            // id is a parameter.
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();
                using (SqlCommand sqlCommand = new SqlCommand(queryCmd, sqlConnection))
                {
                    // environment.id is the text id read by GetBHMScheduledEnvironments; a null id
                    // is bound as empty text.
                    sqlCommand.Parameters.AddWithValue("@environmentId", environment.id ?? string.Empty);
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Logs the BHM execution.
        /// </summary>
        /// <param name="environmentId"></param>
        /// <param name="xmlContent"></param>
        /// <param name="queryReport"></param>
        /// <param name="profileId"></param>
        /// <param name="htmlContent"></param>
        /// <param name="executionTimeInMilliseconds"></param>
        /// <param name="executionOutput"></param>
        /// <param name="executionResult"></param>
        internal static void LogBHMExecution(string environmentId, string xmlContent, string queryReport, string profileId, string htmlContent, long executionTimeInMilliseconds, string executionOutput, bool executionResult)
        {
            // Everything sits inside a try whose catch keeps only the message in a local, so a
            // failed insert, for example from a profileId that is not GUID text, is not reported
            // to the caller.
            try
            {
                string query = "INSERT INTO [" + SqlTableNames.selvetro_bhm_Executions + "]"
                                    + " ([Id],[EnvironmentId],[XmlContent],[HtmlContent],[CreatedDateTime],[ExecutionTimeInMilliSeconds],[ExecutionOutput],[ExecutionResult],[MonitoringServer],[QueryReportXmlContent],[BhmProfileId]) "
                                    + "VALUES(@Id, @EnvironmentId, @XmlContent, @HtmlContent, @CreatedDateTime, @ExecutionTimeInMilliSeconds, @ExecutionOutput, @ExecutionResult, @MonitoringServer, @QueryReportXmlContent, @BhmProfileId)";

                // With no active HA server this is null and the insert runs with a NULL monitoring
                // server.
                string monitoringServer = GetActiveMonitoringServer();

                using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
                {
                    sqlConnection.Open();
                    using (SqlCommand sqlCommand = new SqlCommand(query))
                    {
                        sqlCommand.CommandType = CommandType.Text;
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.Parameters.Add("@Id", SqlDbType.UniqueIdentifier);
                        // The Id is a fresh Guid per call, so every execution becomes a new row.
                        sqlCommand.Parameters["@Id"].Value = Guid.NewGuid();
                        sqlCommand.Parameters.Add("@EnvironmentId", SqlDbType.UniqueIdentifier);
                        sqlCommand.Parameters["@EnvironmentId"].Value = SqlTypes.SqlGuid.Parse(environmentId);
                        sqlCommand.Parameters.Add("@XmlContent", SqlDbType.NText);
                        sqlCommand.Parameters["@XmlContent"].Value = xmlContent;
                        sqlCommand.Parameters.Add("@QueryReportXmlContent", SqlDbType.NText);
                        sqlCommand.Parameters["@QueryReportXmlContent"].Value = queryReport;
                        sqlCommand.Parameters.Add("@HtmlContent", SqlDbType.NText);
                        sqlCommand.Parameters["@HtmlContent"].Value = htmlContent;
                        sqlCommand.Parameters.Add("@CreatedDateTime", SqlDbType.DateTime);
                        // CreatedDateTime comes from Helper.GetTimeStamp.
                        sqlCommand.Parameters["@CreatedDateTime"].Value = Helper.GetTimeStamp();
                        sqlCommand.Parameters.Add("@ExecutionTimeInMilliSeconds", SqlDbType.Int);
                        // The long is bound to an Int parameter, so durations above int.MaxValue
                        // milliseconds cannot be stored.
                        sqlCommand.Parameters["@ExecutionTimeInMilliSeconds"].Value = executionTimeInMilliseconds;
                        sqlCommand.Parameters.Add("@ExecutionOutput", SqlDbType.NText);
                        sqlCommand.Parameters["@ExecutionOutput"].Value = executionOutput;
                        sqlCommand.Parameters.Add("@ExecutionResult", SqlDbType.Bit);
                        sqlCommand.Parameters["@ExecutionResult"].Value = executionResult;
                        sqlCommand.Parameters.Add("@MonitoringServer", SqlDbType.NVarChar);
                        sqlCommand.Parameters["@MonitoringServer"].Value = monitoringServer;
                        sqlCommand.Parameters.Add("@BhmProfileId", SqlDbType.UniqueIdentifier);
                        sqlCommand.Parameters["@BhmProfileId"].Value = SqlTypes.SqlGuid.Parse(profileId);

                        sqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                string message = ex.Message;
            }
        }

        /// <summary>
        /// Gets the active monitoring server in HA.
        /// </summary>
        /// <returns></returns>
        internal static string GetActiveMonitoringServer()
        {
            // Reads the registered name of the active HA server; CurrentlyActive=1 matches the
            // same bit that IsActiveServer tests with 'True'.
            var query = new SqlCommand($@"SELECT [RegisteredServer] FROM {SqlTableNames.selvetro_admin_MonitoringServerHA} WHERE CurrentlyActive=1");

            var databaseManager = new DatabaseManager();
            // With several active rows any one may be returned; with none the result is null.
            return (string)databaseManager.ExecuteScalar(Constants.DB_CONNECTION_STRING, query);
        }

        /// <summary>
        /// Retrieves the profile config for a specified profile.
        /// </summary>
        /// <param name="environmentId"></param>
        /// <param name="profileId"></param>
        /// <returns></returns>
        internal static BHMProfile GetScheduledBHMProfile(string environmentId, string profileId)
        {
            // The domain comes from the account the service runs under, not from the profile row.
            var domainName = IdentityHelper.GetDomainName(IdentityHelper.GetExecutingUser());

            // SELECT * returns every profile column; only environmentId, ProfileName and
            // ProfileConfig are read below.
            var newQuery = "SELECT * FROM " + SqlTableNames.selvetro_bhm_Profiles + " WHERE EnvironmentId=@environmentId AND Id=@profileId";
            SqlCommand cmd = new SqlCommand(newQuery);
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            // new SqlGuid(string) throws FormatException on text that is not a GUID.
            cmd.Parameters["@environmentId"].Value = new SqlTypes.SqlGuid(environmentId);
            cmd.Parameters.Add("@profileId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@profileId"].Value = new SqlTypes.SqlGuid(profileId);

            var databaseManager = new DatabaseManager();
            var datatable = databaseManager.ExecuteSQLQuery(Constants.DB_CONNECTION_STRING, cmd);

            if (datatable == null || datatable.Rows == null || datatable.Rows.Count == 0)
                return null;

            // Only the first row is read if the filter matches more than one.
            DataRow dr = datatable.Rows[0];

            // DataRow column lookup falls back to a case-insensitive match, so environmentId finds
            // the EnvironmentId column.
            return new BHMProfile()
            {
                environmentId = Convert.ToString(dr["environmentId"]),
                profileName = Convert.ToString(dr["ProfileName"]),
                profileConfig = Convert.ToString(dr["ProfileConfig"]),
                domainName = domainName
            };
        }

        #endregion      

        #region Alerts

        /// <summary>
        /// Returns the monitor names mapped to one group type, as a list of strings.
        /// </summary>
        internal static List<string> GetMonitorGroupMapping(string monitorGroupType)
        {
            DatabaseManager databaseManager = new DatabaseManager();
            var query = new SqlCommand($@"SELECT MonitorName FROM {SqlTableNames.selvetro_alert_MonitorMapping} WHERE MonitorGroupType=@monitorGroupType");
            query.Parameters.AddWithValue("@monitorGroupType", monitorGroupType ?? string.Empty);

            return databaseManager.ExecuteSQLQueryToList(Constants.DB_CONNECTION_STRING, query, "MonitorName");
        }

        /// <summary>
        /// Builds the result for one group type of an alarm in an environment: one MonitorGroup per
        /// distinct group name, each listing the expected monitors in monitorNames order with their
        /// stored config, or Disabled where none is stored.
        /// </summary>
        internal static MonitorGroupData GetMonitorGroupData(List<string> monitorNames, string alarmId, string environmentId, string groupType)
        {
            DatabaseManager databaseManager = new DatabaseManager();
            SqlCommand query = new SqlCommand($@"SELECT DISTINCT MonitorGroupName FROM {SqlTableNames.selvetro_alert_Monitor} WHERE EnvironmentId = @environmentId AND AlarmId = @alarmId AND MonitorGroupType = @groupType");
            query.Parameters.AddWithValue("@environmentId", environmentId ?? string.Empty);
            query.Parameters.AddWithValue("@alarmId", alarmId ?? string.Empty);
            query.Parameters.AddWithValue("@groupType", groupType ?? string.Empty);

            // One query lists the group names, and each group then costs one more query below.
            List<string> monitorGroupNames = databaseManager.ExecuteSQLQueryToList(Constants.DB_CONNECTION_STRING, query, "MonitorGroupName");


            if (monitorGroupNames != null && monitorGroupNames.Any())
            {
                MonitorGroups monitorGroups = new MonitorGroups();
                foreach (string monitorGroupName in monitorGroupNames)
                {
                    query = new SqlCommand($@"SELECT MonitorName, SerializedMonitorConfig FROM {SqlTableNames.selvetro_alert_Monitor} WHERE EnvironmentId = @environmentId AND AlarmId = @alarmId AND MonitorGroupType = @groupType AND MonitorGroupName = @monitorGroupName ORDER BY MonitorName");
                    query.Parameters.AddWithValue("@environmentId", environmentId ?? string.Empty);
                    query.Parameters.AddWithValue("@alarmId", alarmId ?? string.Empty);
                    query.Parameters.AddWithValue("@groupType", groupType ?? string.Empty);
                    query.Parameters.AddWithValue("@monitorGroupName", monitorGroupName ?? string.Empty);

                    DataTable monitorDataTable = databaseManager.ExecuteSQLQuery(Constants.DB_CONNECTION_STRING, query);

                    // A group named by the first query but with no rows now, for example deleted
                    // in between, is skipped.
                    if (monitorDataTable == null || monitorDataTable.Rows == null || monitorDataTable.Rows.Count == 0)
                        continue;


                    var monitors = new Monitors();

                    // The output follows the order of monitorNames, not the ORDER BY of the query.
                    foreach (string name in monitorNames)
                    {
                        string monitorName = name;
                        // Monitor names are matched without regard to case using ToUpper. Single()
                        // below throws if a group holds two rows with the same name.
                        var monitorRows = monitorDataTable.AsEnumerable().Where(myRow => myRow.Field<string>("MonitorName").ToUpper() == monitorName.ToUpper());
                        if (monitorRows.Any())
                        {
                            var monitorRow = monitorRows.Single();
                            // The check against "WebEndpoints" uses the exact casing given by the
                            // caller, not the case-insensitive match above.
                            if (name == "WebEndpoints")
                            {
                                SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.WebEndpoints webEndpointConfig = SELVETRO.Plugin.Common.MonitorConfigSerializer.Deserialize<SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.WebEndpoints>(Convert.ToString(monitorRow["SerializedMonitorConfig"]), SELVETRO.Plugin.Common.PluginDataFormat.Xml);

                                //If all the end point check failed, show the webendpoint monitor as disabled
                                if (webEndpointConfig.All(endPoint => endPoint.lastRunState == SELVETRO.Common.EntityObjects.Plugin.MonitorStatus.Failed))
                                {
                                    monitors.Add(new Monitor()
                                    {
                                        name = name,
                                        monitorStatus = MonitorStatus.Disabled,
                                        serializedConfig = string.Empty
                                    });
                                }
                                else
                                {
                                    monitors.Add(new Monitor()
                                    {
                                        name = name,
                                        serializedConfig = Convert.ToString(monitorRow["SerializedMonitorConfig"])
                                    });
                                }
                            }
                            else if (groupType == "Servers")
                            {
                                var serverConfig = new Monitor()
                                {
                                    name = name,
                                    serializedConfig = Convert.ToString(monitorRow["SerializedMonitorConfig"])
                                };

                                // This condition always holds because name was just assigned.
                                if (serverConfig.name == name)
                                {
                                    monitors.Add(serverConfig);
                                }
                            }
                            else
                            {
                                monitors.Add(new Monitor()
                                {
                                    name = name,
                                    serializedConfig = Convert.ToString(monitorRow["SerializedMonitorConfig"])
                                });
                            }
                        }
                        else
                        {
                            if (groupType == "Servers")
                            {
                                // For server groups a missing monitor is reported only for the
                                // availability monitor that belongs to that group, for example
                                // SqlServerAvailability under SqlServers. Other missing server
                                // monitors are left out.
                                if ((monitorGroupName == "SqlServers" && name == "SqlServerAvailability") || (monitorGroupName == "BizTalkServers" && name == "BizTalkServerAvailability"))
                                {
                                    monitors.Add(new Monitor()
                                    {
                                        name = name,
                                        monitorStatus = MonitorStatus.Disabled,
                                        serializedConfig = string.Empty
                                    });
                                }
                            }
                            else
                            {
                                // Outside server groups every expected monitor that has no row is
                                // listed as Disabled, so the result always covers the full
                                // monitorNames list.
                                monitors.Add(new Monitor()
                                {
                                    name = name,
                                    monitorStatus = MonitorStatus.Disabled,
                                    serializedConfig = string.Empty
                                });
                            }
                        }
                    }

                    // Groups are added even when no monitor matched, so a server group can carry
                    // an empty monitors list.
                    MonitorGroup monitorGroup = new MonitorGroup
                    {
                        name = monitorGroupName,
                        monitors = monitors
                    };

                    monitorGroups.Add(monitorGroup);
                }

                // canShowDetails is false only when the single group is the topics group; any
                // other set of groups allows details.
                return new MonitorGroupData
                {
                    name = groupType,
                    monitorGroups = monitorGroups,
                    canShowDetails = !(monitorGroupNames.Count == 1 && monitorGroupNames[0] == Constants.TopicsGroupName)
                };
            }

            // When no groups are configured, monitorGroups is null rather than an empty
            // collection.
            return new MonitorGroupData
            {
                name = groupType,
                monitorGroups = null
            };
        }

        /// <summary>
        /// Stores the result of one monitor group type for an execution as a MonitorExecution row.
        /// </summary>
        internal static void LogMonitorExecution(Guid executionId, string environmentId, string alarmId, string monitorGroupType, MonitorGroupData monitorGroupData, DateTime lastExecutionTime)
        {
            // The whole group result is stored as XML in ExecutionResult.
            // GetAlertsToBeNotifiedExecutionResults later returns it keyed by group type.
            string serializedMonitorGroupData = XmlSerializerHelper.Serialize<MonitorGroupData>(monitorGroupData).OuterXml;

            var queryCmd = new StringBuilder();
            queryCmd.AppendLine("INSERT INTO [{0}] ");
            queryCmd.AppendLine("([Id],[ExecutionId],[EnvironmentId],[AlarmId],[MonitorGroupType],[MonitorStatus],[ExecutionResult],[LastExecutionTime]) ");
            queryCmd.AppendLine("VALUES ");
            queryCmd.AppendLine("(@id, @executionId, @environmentId,@alarmId,@monitorGroupType,@monitorStatus,@executionResult,@lastExecutionTime)");

            string queryObjSelect = string.Format(queryCmd.ToString(), SqlTableNames.selvetro_alert_MonitorExecution);

            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();
                using (SqlCommand sqlCommand = new SqlCommand(queryObjSelect))
                {
                    sqlCommand.CommandType = CommandType.Text;
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                    // A fresh Guid per row; several rows share the executionId.
                    sqlCommand.Parameters["@id"].Value = SqlTypes.SqlGuid.Parse(Guid.NewGuid().ToString());
                    sqlCommand.Parameters.Add("@executionId", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@executionId"].Value = SqlTypes.SqlGuid.Parse(executionId.ToString());
                    sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@environmentId"].Value = SqlTypes.SqlGuid.Parse(environmentId);
                    sqlCommand.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
                    // SqlGuid.Parse throws FormatException on text that is not a GUID.
                    sqlCommand.Parameters["@alarmId"].Value = SqlTypes.SqlGuid.Parse(alarmId);
                    sqlCommand.Parameters.Add("@monitorGroupType", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@monitorGroupType"].Value = monitorGroupType;
                    sqlCommand.Parameters.Add("@monitorStatus", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@monitorStatus"].Value = monitorGroupData.monitorStatus;
                    sqlCommand.Parameters.Add("@executionResult", SqlDbType.NText);
                    sqlCommand.Parameters["@executionResult"].Value = serializedMonitorGroupData;
                    sqlCommand.Parameters.Add("@lastExecutionTime", SqlDbType.DateTime);
                    // lastExecutionTime is stored as passed, not taken from the clock here.
                    sqlCommand.Parameters["@lastExecutionTime"].Value = lastExecutionTime;
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Removes every stored execution result for the environment and alarm;
        /// IsEnvironmentGotMappings calls it when no monitors are mapped.
        /// </summary>
        internal static void DeleteMonitorExecution(string environmentId, string alarmId)
        {
            var queryCmd = string.Format("DELETE FROM {0} WHERE [EnvironmentId]=@environmentId AND [AlarmId] = @alarmId", SqlTableNames.selvetro_alert_MonitorExecution);

            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();

                using (SqlCommand sqlCommand = new SqlCommand(queryCmd))
                {
                    sqlCommand.CommandType = CommandType.Text;
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.Parameters.AddWithValue("@environmentId", environmentId ?? string.Empty);
                    sqlCommand.Parameters.AddWithValue("@alarmId", alarmId ?? string.Empty);
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Queues an alert for sending: it collects the alarm's enabled channels, adds admin
        /// channels when asked, and inserts one pending row per channel.
        /// </summary>
        internal static void InsertAlertToBeNotified(Guid executionId, string environmentId, string alarmId, IsNotificationRequiredType notificationRequiredType, string detectionMessage, bool isSendAlerttoAdminUsers)
        {
            List<string> configuredNotificationChannels;
            var queryCmdChannelEnColumn = new StringBuilder();
            queryCmdChannelEnColumn.AppendLine("SELECT [NotificationChannelId] ");
            queryCmdChannelEnColumn.AppendLine("FROM [{0}] anc ");
            queryCmdChannelEnColumn.AppendLine("INNER JOIN [{1}] gnc ON gnc.ChannelId = anc.NotificationChannelId ");
            // Only channels enabled globally are picked, through the inner join on the global
            // channel table.
            queryCmdChannelEnColumn.AppendLine("WHERE anc.EnvironmentId = @environmentId AND anc.AlarmId = @alarmId AND gnc.IsEnabled = 'True'");
            
            var databaseManager = new DatabaseManager();
            // string.Format places the alarm-channel and global-channel table names into {0} and
            // {1}.
            string query = string.Format(queryCmdChannelEnColumn.ToString(), SqlTableNames.selvetro_alert_notify_AlarmNotificationChannel, SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel);

            // This connection is never opened or used. The query is run by DatabaseManager with
            // its own connection string, so the command's Connection property has no effect.
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                using (SqlCommand sqlCommand = new SqlCommand(query))
                {
                    sqlCommand.CommandType = CommandType.Text;
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@environmentId"].Value = SqlTypes.SqlGuid.Parse(environmentId);
                    sqlCommand.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@alarmId"].Value = SqlTypes.SqlGuid.Parse(alarmId);
                    // The list holds channel ids as text; each one is parsed as a GUID when it is
                    // queued below.
                    configuredNotificationChannels = databaseManager.ExecuteSQLQueryToList(Constants.DB_CONNECTION_STRING, sqlCommand, "NotificationChannelId");
                }
            }

            //Send alert to Admin Users
            if (isSendAlerttoAdminUsers)
            {
                // Admin channels are added only when not already configured for the alarm. The
                // comparison uses exact, case-sensitive string equality on the channel id text.
                var adminNotificationChannels = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.AdminDb.GetAdminNotificationChannels();
                if (adminNotificationChannels?.Count > 0)
                {
                    // AddRange adds items one at a time while the filter runs, so an admin channel
                    // id that appears twice in the admin list is added only once.
                    configuredNotificationChannels.AddRange(adminNotificationChannels.Where(
                        adminNotificationChannel => !configuredNotificationChannels.Any(alarmNC => alarmNC == adminNotificationChannel.notificationChannelId)).Select(nc => nc.notificationChannelId));
                }
            }

            // Each channel gets its own queue row with IsTransmitted 0 and TransmissionTries 0.
            // Rows that go over the retry limit are no longer picked up by
            // GetAlertsToBeNotifiedIds.
            foreach (var channelId in configuredNotificationChannels)
            {
                // Each channel row is written on its own connection with no transaction, so a
                // failure part way leaves the earlier channels queued.
                var queryCmd = new StringBuilder();
                queryCmd.AppendLine("INSERT INTO [{0}] ");
                queryCmd.AppendLine("([Id],[ExecutionId],[EnvironmentId],[AlarmId],[ChannelId],[NotificationRequiredType],[DetectionMessage],[CreatedDateTime],[IsTransmitted],[TransmissionTries]) ");
                queryCmd.AppendLine("VALUES ");
                queryCmd.AppendLine("(@id, @executionId, @environmentId, @alarmId, @channelid, @notificationRequiredType,@detectionMessage, @createdDateTime, @IsTransmitted, 0)");

                string queryObjSelect = string.Format(queryCmd.ToString(), SqlTableNames.selvetro_alert_notify_ToBeNotified);

                using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
                {
                    sqlConnection.Open();
                    using (SqlCommand sqlCommand = new SqlCommand(queryObjSelect))
                    {
                        sqlCommand.CommandType = CommandType.Text;
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                        sqlCommand.Parameters["@id"].Value = SqlTypes.SqlGuid.Parse(Guid.NewGuid().ToString());
                        sqlCommand.Parameters.Add("@executionId", SqlDbType.UniqueIdentifier);
                        sqlCommand.Parameters["@executionId"].Value = SqlTypes.SqlGuid.Parse(executionId.ToString());
                        sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                        sqlCommand.Parameters["@environmentId"].Value = SqlTypes.SqlGuid.Parse(environmentId);
                        sqlCommand.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
                        sqlCommand.Parameters["@alarmId"].Value = SqlTypes.SqlGuid.Parse(alarmId);
                        sqlCommand.Parameters.Add("@channelid", SqlDbType.UniqueIdentifier);
                        // SqlGuid.Parse throws when a channel id is not GUID text, stopping the
                        // loop at that channel.
                        sqlCommand.Parameters["@channelid"].Value = SqlTypes.SqlGuid.Parse(channelId);
                        sqlCommand.Parameters.Add("@notificationRequiredType", SqlDbType.NVarChar);
                        // The type is stored by its enum name, which GetNotificationType parses
                        // back with Enum.Parse.
                        sqlCommand.Parameters["@notificationRequiredType"].Value = notificationRequiredType.ToString();
                        sqlCommand.Parameters.Add("@detectionMessage", SqlDbType.NVarChar);
                        sqlCommand.Parameters["@detectionMessage"].Value = detectionMessage;
                        sqlCommand.Parameters.Add("@createdDateTime", SqlDbType.DateTime);
                        sqlCommand.Parameters["@createdDateTime"].Value = Helper.GetTimeStamp();
                        sqlCommand.Parameters.Add("@IsTransmitted", SqlDbType.Bit);
                        // 0 together with TransmissionTries 0 puts the row in the
                        // GetAlertsToBeNotifiedIds result.
                        sqlCommand.Parameters["@IsTransmitted"].Value = 0;
                        sqlCommand.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Records one send attempt for a queued row, matched by its id.
        /// </summary>
        internal static void UpdateAlertToBeNotified(string id, bool istransmitted, string ErrorDescription)
        {
            var queryCmd = new StringBuilder();
            // TransmissionTries goes up by one on every update, whether the send succeeded or not.
            queryCmd.AppendLine("UPDATE [{0}] SET [IsTransmitted] = @istransmitted, [TransmittedTime] = @transmittedtime, [ErrorDescription] = @ErrorDescription, TransmissionTries = TransmissionTries + 1 ");
            queryCmd.AppendLine("WHERE Id = @id");
            string queryObjSelect = string.Format(queryCmd.ToString(), SqlTableNames.selvetro_alert_notify_ToBeNotified);

            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();
                using (SqlCommand sqlCommand = new SqlCommand(queryObjSelect))
                {
                    sqlCommand.CommandType = CommandType.Text;
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                    // SqlGuid.Parse throws FormatException on text that is not a GUID.
                    sqlCommand.Parameters["@id"].Value = SqlTypes.SqlGuid.Parse(id);
                    sqlCommand.Parameters.Add("@istransmitted", SqlDbType.Bit);
                    sqlCommand.Parameters["@istransmitted"].Value = istransmitted;
                    sqlCommand.Parameters.Add("@transmittedtime", SqlDbType.DateTime);
                    // TransmittedTime is written on every attempt, failed or not.
                    sqlCommand.Parameters["@transmittedtime"].Value = Helper.GetTimeStamp();
                    //Restricting 500 characters for error description
                    if (!string.IsNullOrEmpty(ErrorDescription))
                    {
                        // The description is cut to its first 500 characters, for example a
                        // 620-character message keeps characters 0 to 499.
                        ErrorDescription = ErrorDescription.Length <= 500 ? ErrorDescription : ErrorDescription.Substring(0, 500);
                    }
                    sqlCommand.Parameters.Add("@ErrorDescription", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@ErrorDescription"].Value = ErrorDescription;
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns the ids of queued rows still to send, as text.
        /// </summary>
        internal static List<string> GetAlertsToBeNotifiedIds()
        {
            var databaseManager = new DatabaseManager();
            // A row is offered again until it is transmitted or has been tried 10 times, that is
            // tries 0 through 9.
            var query = $@"select [Id] from {SqlTableNames.selvetro_alert_notify_ToBeNotified} where IsTransmitted = 0 and TransmissionTries < 10";

            return databaseManager.ExecuteSQLQueryToList(Constants.DB_CONNECTION_STRING, query, "Id");
        }

        /// <summary>
        /// Resolves a queued row into the channel details needed to send it, joining the alarm's
        /// channel settings and the global channel entry.
        /// </summary>
        internal static DBNotificationExecutionDetail GetAlertsToBeNotifiedExecutionDetail(string id)
        {
            // The inner join on AlarmNotificationChannel means a row queued for a channel the
            // alarm itself does not list, such as an added admin channel, gives no row here;
            // GetNCAlertsToBeNotifiedExecutionDetail reads those.
            SqlCommand query = new SqlCommand($@"select tbn.[ExecutionId], tbn.[Id], tbn.[AlarmId], tbn.[EnvironmentId], anc.[NotificationChannelId], anc.[AlarmPropertiesValues], gnc.[GlobalPropertiesSchema], gnc.[DLLName] from {SqlTableNames.selvetro_alert_notify_ToBeNotified} tbn join {SqlTableNames.selvetro_alert_notify_AlarmNotificationChannel} anc on tbn.AlarmId = anc.AlarmId and tbn.ChannelId = anc.NotificationChannelId join {SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel} gnc on anc.NotificationChannelId = gnc.ChannelId where tbn.[Id] = @Id");
            query.Parameters.Add("@Id", SqlDbType.UniqueIdentifier);
            query.Parameters["@Id"].Value = SqlTypes.SqlGuid.Parse(id);

            DatabaseManager databaseManager = new DatabaseManager();
            var datatable = databaseManager.ExecuteSQLQuery(Constants.DB_CONNECTION_STRING, query);

            if (datatable == null || datatable.Rows == null || datatable.Rows.Count == 0)
                return null;

            // The joins on alarm channel and global channel are expected to produce exactly one
            // row per queued id; more than one is treated as an error instead of picking one.
            if (datatable.Rows.Count > 1)
                throw new Exception("Only one row expected for this query, but there are more results");

            DataRow dr = datatable.Rows[0];

            return new DBNotificationExecutionDetail()
            {
                id = Convert.ToString(dr["Id"]),
                executionId = Convert.ToString(dr["ExecutionId"]),
                alarmId = Convert.ToString(dr["AlarmId"]),
                environmentId = Convert.ToString(dr["EnvironmentId"]),
                channelId = Convert.ToString(dr["NotificationChannelId"]),
                alarmPropertiesValues = Convert.ToString(dr["AlarmPropertiesValues"]),
                globalPropertiesValues = Convert.ToString(dr["GlobalPropertiesSchema"]),
                dllName = Convert.ToString(dr["DLLName"]),
            };
        }

        /// <summary>
        /// Resolves a queued row for an admin channel: channel properties come from the admin
        /// channel list, global values and the DLL name from the global channel table.
        /// </summary>
        internal static DBNotificationExecutionDetail GetNCAlertsToBeNotifiedExecutionDetail(string id)
        {
            DBNotificationExecutionDetail dbNotificationExecutionDetail = null;
            SqlCommand query = new SqlCommand($@"select tbn.[ExecutionId], tbn.[Id], tbn.[AlarmId], tbn.[EnvironmentId], gnc.[ChannelId], gnc.[GlobalPropertiesValues], gnc.[DLLName] from  {SqlTableNames.selvetro_alert_notify_ToBeNotified} tbn Inner JOIN {SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel} gnc ON tbn.ChannelId = gnc.ChannelId where tbn.[Id] = @Id");
            query.Parameters.Add("@Id", SqlDbType.UniqueIdentifier);
            query.Parameters["@Id"].Value = SqlTypes.SqlGuid.Parse(id);
            DatabaseManager databaseManager = new DatabaseManager();
            var datatable = databaseManager.ExecuteSQLQuery(Constants.DB_CONNECTION_STRING, query);
            if (datatable == null || datatable.Rows == null || datatable.Rows.Count == 0)
                return null;
            DataRow dataRow = datatable.Rows[0];
            // The admin channel list is fetched on every call.
            AdminNotificationChannels adminNotificationChannels = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.AdminDb.GetAdminNotificationChannels();
            // A detail is returned only when the queued channel is one of the admin channels. The
            // channel id is matched without regard to case. Otherwise the method returns null even
            // though the queue row exists.
            if (adminNotificationChannels != null)
            {
                AdminNotificationChannel adminNotificationChannel = adminNotificationChannels.FirstOrDefault(adminNC => adminNC.notificationChannelId.Equals(Convert.ToString(dataRow["ChannelId"]), StringComparison.InvariantCultureIgnoreCase));
                if (adminNotificationChannel != null && !string.IsNullOrEmpty(adminNotificationChannel.notificationChannelId))
                {
                    dbNotificationExecutionDetail = new DBNotificationExecutionDetail()
                    {
                        id = Convert.ToString(dataRow["Id"]),
                        executionId = Convert.ToString(dataRow["ExecutionId"]),
                        alarmId = Convert.ToString(dataRow["AlarmId"]),
                        environmentId = Convert.ToString(dataRow["EnvironmentId"]),
                        channelId = Convert.ToString(dataRow["ChannelId"]),
                        alarmPropertiesValues = adminNotificationChannel.serializedChannelProperties,
                        globalPropertiesValues = Convert.ToString(dataRow["GlobalPropertiesValues"]),
                        dllName = Convert.ToString(dataRow["DLLName"]),
                    };
                }
            }
            // null is returned for no queue row, no admin channel list, or a channel that is not
            // an admin channel.
            return dbNotificationExecutionDetail;
        }

        /// <summary>
        /// Returns the stored group results of one execution, keyed by monitor group type, with the
        /// XML text written by LogMonitorExecution as values.
        /// </summary>
        internal static Dictionary<string, string> GetAlertsToBeNotifiedExecutionResults(string executionId)
        {
            SqlCommand query = new SqlCommand($@"select [MonitorGroupType],[ExecutionResult] from {SqlTableNames.selvetro_alert_MonitorExecution} where ExecutionId = @ExecutionId");
            query.Parameters.Add("@ExecutionId", SqlDbType.UniqueIdentifier);
            query.Parameters["@ExecutionId"].Value = SqlTypes.SqlGuid.Parse(executionId);

            DatabaseManager databaseManager = new DatabaseManager();
            var datatable = databaseManager.ExecuteSQLQuery(Constants.DB_CONNECTION_STRING, query);

            Dictionary<string, string> dic = new Dictionary<string, string>();

            // An unknown execution gives an empty dictionary, not null.
            if (datatable == null || datatable.Rows == null || datatable.Rows.Count == 0)
                return dic;

            foreach (DataRow dr in datatable.Rows)
            {
                // Dictionary.Add throws if one execution logged the same monitor group type twice.
                dic.Add(Convert.ToString(dr["MonitorGroupType"]), Convert.ToString(dr["ExecutionResult"]));
            }

            return dic;
        }

        /// <summary>
        /// Reads the process-monitoring results of one execution, with the schedule name joined in
        /// through the schedule activity.
        /// </summary>
        internal static ProcessMonitorResults GetProcessMonitoringAlertsToBeNotifiedExecutionResult(string executionId)
        {
            string query = $@"SELECT PMR.Id,SCH.Name,[ActivityId],[ProcessMonitorPortId] ,[FromDate],[ToDate],[ExpectedCount],[ActualCount], [MessageOperator], [PortName],[PortUrl],[PortType],[MonitorStatus],[MonitorResult],[Exception]  from {SqlTableNames.selvetro_st_ProcessMonitorResults} PMR  Inner Join {SqlTableNames.selvetro_st_ScheduleActivity} SA ON PMR.ActivityId = SA.Id Inner Join {SqlTableNames.selvetro_st_Schedules} SCH  ON SA.ScheduleId = SCH.Id Where ExecutionId = @ExecutionId";
            ProcessMonitorResults processMonitorResults = new ProcessMonitorResults();

            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();
                using (var sqlCommand = new SqlCommand(query, sqlConnection))
                {
                    sqlCommand.Parameters.Add("@ExecutionId", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@ExecutionId"].Value = SqlTypes.SqlGuid.Parse(executionId);

                    // Without CloseConnection here, the connection is closed by the outer using
                    // after the reader.
                    using (var dataReader = sqlCommand.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            // Direct casts such as (int) and (string) need the exact column types
                            // and non-NULL values; only Exception may be NULL here.
                            ProcessMonitorResult processMonitorResult = new ProcessMonitorResult()
                            {
                                id = (int)dataReader["Id"],
                                scheduleName = (string)dataReader["Name"],
                                scheduleActivityId = (int)dataReader["ActivityId"],
                                expectedCount = (int)dataReader["ExpectedCount"],
                                actualCount = (int)dataReader["ActualCount"],
                                condition = (MinMessagesOperator)Enum.Parse(typeof(MinMessagesOperator), Convert.ToString(dataReader["MessageOperator"])),
                                fromDate = Helper.ConvertToUTCDateTimeString(dataReader["FromDate"]),
                                toDate = Helper.ConvertToUTCDateTimeString(dataReader["ToDate"]),
                                exception = dataReader["Exception"] == DBNull.Value ? null : (string)dataReader["Exception"],
                                portName = (string)dataReader["PortName"],
                                portType = (ProcessMonitorPortType)Enum.Parse(typeof(ProcessMonitorPortType), Convert.ToString(dataReader["PortType"])),
                                portUrl = (string)dataReader["PortUrl"],
                                monitorResult = (string)dataReader["MonitorResult"],
                                monitorStatus = (ProcessMonitoringStatus)Enum.Parse(typeof(ProcessMonitoringStatus), Convert.ToString(dataReader["MonitorStatus"]))
                            };

                            processMonitorResults.Add(processMonitorResult);
                        }
                    }
                }
            }

            return processMonitorResults;
        }

        /// <summary>
        /// Gets the alarm data details need to be notified for data monitoring activity
        /// </summary>
        /// <param name="executionId"></param>
        /// <returns></returns>
        internal static DataMonitorResults GetDataMonitoringAlertsToBeNotifiedExecutionResults(string executionId)
        {
            // Reads the data-monitoring results of one execution joined to their task for name,
            // schedule and the detail flag; columns both tables share are qualified by table name.
            SqlCommand query = new SqlCommand($@"SELECT [DataMonitorTaskId],[FromDate],[ToDate],{SqlTableNames.selvetro_st_DataMonitorResults}.[QueryType],{SqlTableNames.selvetro_st_DataMonitorResults}.[ExecutionId],{SqlTableNames.selvetro_st_DataMonitorResults}.[ActivityId],{SqlTableNames.selvetro_st_DataMonitorResults}.[DateRangeColumnName],{SqlTableNames.selvetro_st_DataMonitorResults}.[QuerySubType],{SqlTableNames.selvetro_st_DataMonitorResults}.[SerializedCompositeFilter],{SqlTableNames.selvetro_st_DataMonitorResults}.[MonitorStatus],{SqlTableNames.selvetro_st_DataMonitorResults}.[MonitorResult],[Exception],{SqlTableNames.selvetro_st_DataMonitorTasks}.[SendDetailInNotification],{SqlTableNames.selvetro_st_DataMonitorTasks}.[Name],{SqlTableNames.selvetro_st_DataMonitorTasks}.[ScheduleId],{SqlTableNames.selvetro_st_DataMonitorResults}.ActualCount,{SqlTableNames.selvetro_st_DataMonitorResults}.ExpectedMessageWarningCount,{SqlTableNames.selvetro_st_DataMonitorResults}.ExpectedMessageErrorCount,{SqlTableNames.selvetro_st_DataMonitorResults}.ExpectedMessageWarningOperator,{SqlTableNames.selvetro_st_DataMonitorResults}.ExpectedMessageErrorOperator from {SqlTableNames.selvetro_st_DataMonitorResults} join {SqlTableNames.selvetro_st_DataMonitorTasks} on {SqlTableNames.selvetro_st_DataMonitorTasks}.Id = {SqlTableNames.selvetro_st_DataMonitorResults}.DataMonitorTaskId  where ExecutionId = @ExecutionId");
            query.Parameters.Add("@ExecutionId", SqlDbType.UniqueIdentifier);
            query.Parameters["@ExecutionId"].Value = SqlTypes.SqlGuid.Parse(executionId);

            DatabaseManager databaseManager = new DatabaseManager();
            var datatable = databaseManager.ExecuteSQLQuery(Constants.DB_CONNECTION_STRING, query);

            DataMonitorResults dataMonitorResults = new DataMonitorResults();

            if (datatable == null || datatable.Rows == null || datatable.Rows.Count == 0)
                return dataMonitorResults;

            CompositeFilter compositeFilter = new CompositeFilter();

            foreach (DataRow dr in datatable.Rows)
            {
                DataMonitorResult dataMonitorResult = new DataMonitorResult();

                dataMonitorResult.dateRangeColumnName = Convert.ToString(dr["DateRangeColumnName"]);
                dataMonitorResult.scheduleActivityId = Convert.ToInt32(dr["ActivityId"]);
                dataMonitorResult.scheduleId = Convert.ToInt32(dr["ScheduleId"]);
                dataMonitorResult.dataMonitorTaskId = Convert.ToInt32(dr["DataMonitorTaskId"]);
                dataMonitorResult.fromDate = Convert.ToString(dr["FromDate"]);
                dataMonitorResult.toDate = Convert.ToString(dr["ToDate"]);
                // Enum.Parse needs the stored text to be a member name, or a number, of the target
                // enum; anything else throws ArgumentException.
                dataMonitorResult.queryType = (DataMonitorQueryType)Enum.Parse(typeof(DataMonitorQueryType), Convert.ToString(dr["QueryType"]));
                dataMonitorResult.querySubType = Convert.ToString(dr["QuerySubType"]);
                dataMonitorResult.monitorStatus = (DataMonitoringStatus)Enum.Parse(typeof(DataMonitoringStatus), Convert.ToString(dr["MonitorStatus"]));
                dataMonitorResult.monitorResult = Convert.ToString(dr["MonitorResult"]);
                // A null Exception becomes an empty string here, unlike the process-monitoring
                // reader, which keeps null.
                dataMonitorResult.exception = Convert.ToString(dr["Exception"]);
                dataMonitorResult.scheduleName = Convert.ToString(dr["Name"]);
                // Convert.ToInt32 throws on a NULL count.
                dataMonitorResult.actualCount = Convert.ToInt32(dr["ActualCount"]);
                dataMonitorResult.messageWarningCount = Convert.ToInt32(dr["ExpectedMessageWarningCount"]);
                dataMonitorResult.messageWarningOperator = (MinMessagesOperator)Enum.Parse(typeof(MinMessagesOperator), Convert.ToString(dr["ExpectedMessageWarningOperator"]));
                dataMonitorResult.messageErrorCount = Convert.ToInt32(dr["ExpectedMessageErrorCount"]);
                dataMonitorResult.messageErrorOperator = (MinMessagesOperator)Enum.Parse(typeof(MinMessagesOperator), Convert.ToString(dr["ExpectedMessageErrorOperator"]));
                // Each row's composite filter is read from its own XML. The filter created before
                // the loop is not used.
                dataMonitorResult.compositeFilter = XmlSerializerHelper.Deserialize<CompositeFilter>(Convert.ToString(dr["SerializedCompositeFilter"]));
                dataMonitorResult.executionId = Convert.ToString(dr["ExecutionId"]);
                dataMonitorResult.sendDetailInNotification = Convert.ToBoolean(dr["SendDetailInNotification"]);

                dataMonitorResults.Add(dataMonitorResult);
            }

            return dataMonitorResults;
        }

        /// <summary>
        /// Lists every alarm with its basic contact details, ordered by name.
        /// </summary>
        internal static List<DBUserAlarm> GetBasicUserAlarms()
        {
            var query = $@"SELECT [Id],[Name],[Description],[CommaSeparatedEmails],[IsHighImportanceEmail]  FROM {SqlTableNames.selvetro_alert_Alarm} ORDER BY [Name]";

            var databaseManager = new DatabaseManager();
            var datatable = databaseManager.ExecuteSQLQuery(Constants.DB_CONNECTION_STRING, query);

            List<DBUserAlarm> alarms = new List<DBUserAlarm>();

            // datatable is used without a null check, unlike the other readers in this class.
            if (datatable.Rows != null && datatable.Rows.Count > 0)
            {
                alarms.AddRange(from DataRow dr in datatable.Rows
                                select new DBUserAlarm
                                {
                                    // EmailPriority gets the text form of the stored flag, for
                                    // example 'True', not a bool.
                                    alarmId = Convert.ToString(dr["Id"]),
                                    name = Convert.ToString(dr["Name"]),
                                    description = Convert.ToString(dr["Description"]),
                                    emails = Convert.ToString(dr["CommaSeparatedEmails"]),
                                    EmailPriority = Convert.ToString(dr["IsHighImportanceEmail"])
                                });
            }

            return alarms;

        }

        /// <summary>
        /// For example It''s becomes It's, and four quotes in a row become two. The caller passes
        /// Convert.ToString output, which is empty text rather than null for a NULL column.
        /// </summary>
        private static string ReadDBSafe(string descriptionText)
        {
            // Doubled single quotes stored in the description are turned back into single quotes.
            return descriptionText.Replace("''", "'");
        }

        #endregion

        #region WCF SenBus Subscription tables        
        /// <summary>
        /// Reads the service bus registration, decrypts its key and splits it into namespace, owner
        /// and access key.
        /// </summary>
        internal static ServiceBusRegistration GetServiceBusRegistration()
        {
            // TOP(1) without ORDER BY takes any one row if the table holds several.
            var query = $@"SELECT TOP(1) [Id],[ServiceBusEncryptedKey], [IsEnabled],[CreatedBy],[CreatedDate] FROM {SqlTableNames.selvetro_admin_ServiceBusRegistration}";

            var databaseManager = new DatabaseManager();
            var datatable = databaseManager.ExecuteSQLQuery(Constants.DB_CONNECTION_STRING, query);

            if (datatable == null || datatable.Rows == null || datatable.Rows.Count == 0)
                return null;

            DataRow dr = datatable.Rows[0];
            string encyptedServiceBusKey = Convert.ToString(dr["ServiceBusEncryptedKey"]);

            // A missing key is treated as an error rather than returning no registration.
            if (string.IsNullOrEmpty(encyptedServiceBusKey))
                throw new Exception("Encryption key is null");

            encyptedServiceBusKey = encyptedServiceBusKey.Trim();
            RenreTroAES DecryptValues = new RenreTroAES();


            // The decrypted text must hold exactly four parts separated by '|', in the order
            // customer, namespace, owner, access key. The customer part is read but not returned.
            string[] keys = DecryptValues.DecryptString(encyptedServiceBusKey).Split(new char[] { '|' });
            // For example decrypted text with three parts, or with a fifth part because the access
            // key itself holds a '|', fails this check.
            if (keys.Length != 4)
                throw new Exception("The Service Bus Encryption key is not in the correct order or length");

            string customer = keys[0];
            string @namespace = keys[1];
            string owner = keys[2];
            string accessKey = keys[3];

            // Id, CreatedDate and IsEnabled are converted directly, so NULL values in those
            // columns throw.
            return new ServiceBusRegistration()
            {
                Id = Convert.ToInt32(dr["Id"]),
                ServiceBusNamespace = @namespace,
                ServiceBusOwner = owner,
                ServiceBusAccessKey = accessKey,
                CreatedBy = Convert.ToString(dr["CreatedBy"]),
                CreatedDate = Convert.ToDateTime(dr["CreatedDate"]),
                IsEnabled = Convert.ToBoolean(dr["IsEnabled"])
            };
        }
        /// <summary>
        /// Adds one registry row for a service's URI with a new id and the current UTC time.
        /// </summary>
        internal static void LogServiceBusRegistrationUri(string serviceName, string serviceUri)
        {
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();
                StringBuilder queryCmd = new StringBuilder();
                queryCmd.Append("INSERT INTO {0}");
                queryCmd.Append("([Id],[ServiceName],[ServiceUri],[RegistrationTime])");
                queryCmd.Append("VALUES ");
                queryCmd.Append("(@Id,@ServiceName,@ServiceUri,@RegistrationTime)");

                string query = string.Format(queryCmd.ToString(), SqlTableNames.selvetro_admin_ServiceBusRegistry);

                using (SqlCommand sqlCommand = new SqlCommand(query, sqlConnection))
                {
                    sqlCommand.Parameters.Add("@Id", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters.Add("@ServiceName", SqlDbType.NVarChar);
                    sqlCommand.Parameters.Add("@ServiceUri", SqlDbType.NVarChar);
                    sqlCommand.Parameters.Add("@RegistrationTime", SqlDbType.DateTime);

                    sqlCommand.Parameters["@Id"].Value = SqlTypes.SqlGuid.Parse(Guid.NewGuid().ToString());
                    sqlCommand.Parameters["@ServiceName"].Value = serviceName;
                    sqlCommand.Parameters["@ServiceUri"].Value = serviceUri;
                    sqlCommand.Parameters["@RegistrationTime"].Value = DateTime.UtcNow;
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Deletes only rows whose name and URI both match exactly; null inputs become empty text.
        /// </summary>
        internal static void RemoveServiceBusRegistrationUri(string serviceName, string serviceUri)
        {
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();
                StringBuilder queryCmd = new StringBuilder();
                queryCmd.Append("DELETE FROM {0} ");
                queryCmd.Append("WHERE ServiceName = @ServiceName AND ServiceUri=@ServiceUri");

                string query = string.Format(queryCmd.ToString(), SqlTableNames.selvetro_admin_ServiceBusRegistry);

                using (SqlCommand sqlCommand = new SqlCommand(query, sqlConnection))
                {
                    sqlCommand.Parameters.AddWithValue("@ServiceName", serviceName ?? string.Empty);
                    sqlCommand.Parameters.AddWithValue("@ServiceUri", serviceUri ?? string.Empty);
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Removes all registrations in one statement; TRUNCATE needs ALTER permission on the table
        /// rather than DELETE permission.
        /// </summary>
        internal static void RemoveAllServiceBusRegistrationUri()
        {
            using (SqlConnection sqlConnection = new SqlConnection(Constants.DB_CONNECTION_STRING))
            {
                sqlConnection.Open();
                StringBuilder queryCmd = new StringBuilder();
                // TRUNCATE removes every registration row at once and cannot be limited by a WHERE
                // clause.
                queryCmd.Append("TRUNCATE TABLE {0}");
                string query = string.Format(queryCmd.ToString(), SqlTableNames.selvetro_admin_ServiceBusRegistry);
                using (SqlCommand sqlCommand = new SqlCommand(query, sqlConnection))
                {
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }
        #endregion
    }
}
