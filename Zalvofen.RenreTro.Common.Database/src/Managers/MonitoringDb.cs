/*
 * Reads and writes rows of an alert monitor table, identified by alarm id, environment id, monitor
 * group type, group name and monitor name, and reads a polling interval per environment and
 * monitoring module. Reads go through DatabaseAccessManager.ExecuteScalar using one connection
 * string taken from configuration. The string-id public overloads parse the alarm id into a Guid
 * and delegate to Guid-based overloads. ManageAlertMonitorConfig first counts matching rows, then
 * inserts or updates inside a TransactionScope, and reports which branch ran through an out flag.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Text;
using System.Transactions;

namespace Zalvofen.RenreTro.Common.Database.Managers
{
    public class MonitoringDb
    {
        /// <summary>
        /// Read once when the class is first used; if the named entry is missing from
        /// configuration, the indexer yields null and the property access throws, which surfaces as
        /// a TypeInitializationException on any later use of the class.
        /// </summary>
        private static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        /// <summary>
        /// A null or empty alarmId is rejected with ArgumentOutOfRangeException; any other non-GUID
        /// text still fails, with a FormatException from the Guid constructor. The Guid overload
        /// takes alarmId as its last argument, so argument order differs between the two overloads.
        /// </summary>
        public static string GetAlertMonitorSerializedConfig(string environmentId, string alarmId, string monitorGroupType, string monitorGroupName, string monitorName)
        {
            if (string.IsNullOrEmpty(alarmId))
            {
                throw new ArgumentOutOfRangeException("alarmId", alarmId + " is not a valid alarm id.");
            }

            return GetAlertMonitorSerializedConfig(environmentId, monitorGroupType, monitorGroupName, monitorName, new Guid(alarmId));
        }

        /// <summary>
        /// Looks up the serialized config of the one monitor row matching all five key columns;
        /// environmentId is parsed by the SqlGuid constructor, so text that is not a GUID throws
        /// before any query runs.
        /// </summary>
        public static string GetAlertMonitorSerializedConfig(string environmentId, string monitorGroupType, string monitorGroupName, string monitorName, Guid alarmId)
        {
            // Only the table name is spliced into the SQL text; every value is bound as a typed
            // parameter below.
            SqlCommand command = new SqlCommand(string.Format("SELECT SerializedMonitorConfig FROM {0} WHERE [AlarmId] = @alarmId AND [EnvironmentId] = @environmentId AND [MonitorGroupType] = @monitorGroupType AND [MonitorGroupName] = @monitorGroupName AND [MonitorName] = @monitorName", SqlTableNames.selvetro_alert_Monitor));

            command.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
            command.Parameters["@alarmId"].Value = new SqlGuid(alarmId);

            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            command.Parameters["@environmentId"].Value = new SqlGuid(environmentId);

            command.Parameters.Add("@monitorGroupType", SqlDbType.NVarChar);
            command.Parameters["@monitorGroupType"].Value = monitorGroupType;

            command.Parameters.Add("@monitorGroupName", SqlDbType.NVarChar);
            command.Parameters["@monitorGroupName"].Value = monitorGroupName;

            command.Parameters.Add("@monitorName", SqlDbType.NVarChar);
            command.Parameters["@monitorName"].Value = monitorName;

            DatabaseAccessManager manager = new DatabaseAccessManager();
            object result = manager.ExecuteScalar(RenreTroConnectionString, command);

            // A missing row and a NULL config column both come back as an empty string, so callers
            // cannot tell the two apart.
            if (result is DBNull || result == null)
            {
                return string.Empty;
            }

            // The direct cast assumes the column yields a string; any other type throws
            // InvalidCastException.
            return (string)result;
        }

        /// <summary>
        /// Resolves an alarm's Id from its name within one environment and throws a plain
        /// Exception, not a typed one, when nothing matches.
        /// </summary>
        private static Guid GetAlarmId(string alarmName, string environmentId)
        {
            SqlCommand command = new SqlCommand(string.Format("SELECT [Id] FROM {0} WHERE Name = @name AND [EnvironmentId] = @environmentId ", SqlTableNames.selvetro_alert_Alarm));

            command.Parameters.Add("@name", SqlDbType.NVarChar);
            command.Parameters["@name"].Value = alarmName;

            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            command.Parameters["@environmentId"].Value = new SqlGuid(environmentId);

            DatabaseAccessManager manager = new DatabaseAccessManager();
            object result = manager.ExecuteScalar(RenreTroConnectionString, command);

            if (result is DBNull || result == null)
            {
                throw new Exception(string.Format("Alert with name {0} cannot be found in the database", alarmName));
            }

            // Unboxes the scalar, so the Id column must come back as a Guid or this throws
            // InvalidCastException.
            return (Guid)result;
        }

        /// <summary>
        /// Unlike GetAlertMonitorSerializedConfig there is no empty check here: a null alarmId
        /// throws ArgumentNullException and malformed text throws FormatException, both from the
        /// Guid constructor. The out flag is copied straight from the private overload.
        /// </summary>
        public static bool ManageAlertMonitorConfig(string environmentId, string alarmId, string monitorGroupType, string monitorGroupName, string monitorName, string serializedMonitorConfig, out bool isNewMap)
        {
            bool isNewRecord;

            bool returnValue = ManageAlertMonitorConfig(environmentId, monitorGroupType, monitorGroupName, monitorName, serializedMonitorConfig, new Guid(alarmId), out isNewRecord);
            isNewMap = isNewRecord;

            return returnValue;
        }

        /// <summary>
        /// Upserts one monitor row: a count of matching rows decides between INSERT and UPDATE, and
        /// isNewRecord reports true for the insert path.
        /// </summary>
        private static bool ManageAlertMonitorConfig(string environmentId, string monitorGroupType, string monitorGroupName, string monitorName, string serializedMonitorConfig, Guid alarmId, out bool isNewRecord)
        {
            DatabaseAccessManager manager = new DatabaseAccessManager();
            // Both the count and the write run inside this scope; if an exception skips
            // scope.Complete, disposing the scope rolls the ambient transaction back. The
            // SqlConnections opened below enlist in it by default.
            using (TransactionScope scope = DatabaseAccessManager.CreateTransactionScope())
            {
                SqlCommand command = new SqlCommand(string.Format("SELECT count(*) FROM {0} WHERE [AlarmId] = @alarmId AND [EnvironmentId] = @environmentId AND [MonitorGroupType] = @monitorGroupType AND [MonitorGroupName] = @monitorGroupName AND [MonitorName] = @monitorName", SqlTableNames.selvetro_alert_Monitor));

                command.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
                command.Parameters["@alarmId"].Value = new SqlGuid(alarmId);

                command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                command.Parameters["@environmentId"].Value = new SqlGuid(environmentId);

                command.Parameters.Add("@monitorGroupType", SqlDbType.NVarChar);
                command.Parameters["@monitorGroupType"].Value = monitorGroupType;

                command.Parameters.Add("@monitorGroupName", SqlDbType.NVarChar);
                command.Parameters["@monitorGroupName"].Value = monitorGroupName;

                command.Parameters.Add("@monitorName", SqlDbType.NVarChar);
                command.Parameters["@monitorName"].Value = monitorName;

                int rowsCount = Convert.ToInt32(manager.ExecuteScalar(RenreTroConnectionString, command));
                // Zero matches means insert; any other count, including several duplicate rows,
                // takes the update path, which rewrites every matching row.
                if (rowsCount == 0)
                {
                    isNewRecord = true;
                    StringBuilder insertCommand = new StringBuilder();
                    // The {0} placeholder is filled by string.Format below, so any literal brace
                    // added to this text would break that call.
                    insertCommand.Append("INSERT INTO {0} ([Id],[AlarmId],[EnvironmentId],[MonitorGroupType],[MonitorGroupName],[MonitorName],[SerializedMonitorConfig],[LastModifiedByDomainName],[LastModifiedByUserName],[LastModifiedDateTime]) VALUES ");
                    insertCommand.Append("(@id,@alarmId,@environmentId,@monitorGroupType,@monitorGroupName, @monitorName,@serializedMonitorConfig, @lastModifiedByDomainName,@lastModifiedByUserName,@lastModifiedDateTime)");

                    string sqlExecute = string.Format(insertCommand.ToString(), SqlTableNames.selvetro_alert_Monitor);

                    using (SqlConnection conn = new SqlConnection(RenreTroConnectionString))
                    {
                        conn.Open();
                        using (SqlCommand sqlCmd = new SqlCommand(sqlExecute))
                        {
                            sqlCmd.CommandType = CommandType.Text;
                            sqlCmd.Connection = conn;

                            sqlCmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                            // A fresh Id is generated for each inserted row, so identity is not
                            // derived from the five key columns.
                            sqlCmd.Parameters["@id"].Value = Guid.NewGuid();

                            sqlCmd.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
                            sqlCmd.Parameters["@alarmId"].Value = alarmId;

                            sqlCmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                            // environmentId is parsed again here with new Guid; a malformed value
                            // throws inside the scope and rolls back.
                            sqlCmd.Parameters["@environmentId"].Value = new Guid(environmentId);

                            sqlCmd.Parameters.Add("@monitorGroupType", SqlDbType.NVarChar);
                            sqlCmd.Parameters["@monitorGroupType"].Value = monitorGroupType;

                            sqlCmd.Parameters.Add("@monitorGroupName", SqlDbType.NVarChar);
                            sqlCmd.Parameters["@monitorGroupName"].Value = monitorGroupName;

                            sqlCmd.Parameters.Add("@monitorName", SqlDbType.NVarChar);
                            sqlCmd.Parameters["@monitorName"].Value = monitorName;

                            sqlCmd.Parameters.Add("@serializedMonitorConfig", SqlDbType.NVarChar);
                            sqlCmd.Parameters["@serializedMonitorConfig"].Value = serializedMonitorConfig;

                            sqlCmd.Parameters.Add("@lastModifiedByDomainName", SqlDbType.NVarChar);
                            // The audit columns record the Windows identity of the running
                            // process, not any caller argument, and the timestamp is taken in UTC.
                            sqlCmd.Parameters["@lastModifiedByDomainName"].Value = Environment.UserDomainName;

                            sqlCmd.Parameters.Add("@lastModifiedByUserName", SqlDbType.NVarChar);
                            sqlCmd.Parameters["@lastModifiedByUserName"].Value = Environment.UserName;

                            sqlCmd.Parameters.Add("@lastModifiedDateTime", SqlDbType.DateTime);
                            sqlCmd.Parameters["@lastModifiedDateTime"].Value = DateTime.UtcNow;

                            sqlCmd.ExecuteNonQuery();
                        }
                    }
                }
                else
                {
                    isNewRecord = false;
                    StringBuilder updateCommand = new StringBuilder();
                    // Only SerializedMonitorConfig changes on update; the LastModified audit
                    // columns keep their values from the insert.
                    updateCommand.Append("UPDATE {0} SET [SerializedMonitorConfig]=@serializedMonitorConfig ");
                    updateCommand.Append("WHERE [AlarmId] = @alarmId AND [EnvironmentId] = @environmentId AND [MonitorGroupType] = @monitorGroupType AND [MonitorGroupName] = @monitorGroupName AND [MonitorName] = @monitorName ");

                    string sqlExecute = string.Format(updateCommand.ToString(), SqlTableNames.selvetro_alert_Monitor);

                    using (SqlConnection conn = new SqlConnection(RenreTroConnectionString))
                    {
                        conn.Open();
                        using (SqlCommand sqlCmd = new SqlCommand(sqlExecute))
                        {
                            sqlCmd.CommandType = CommandType.Text;
                            sqlCmd.Connection = conn;

                            sqlCmd.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
                            sqlCmd.Parameters["@alarmId"].Value = new SqlGuid(alarmId);

                            sqlCmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                            sqlCmd.Parameters["@environmentId"].Value = new SqlGuid(environmentId);

                            sqlCmd.Parameters.Add("@monitorGroupType", SqlDbType.NVarChar);
                            sqlCmd.Parameters["@monitorGroupType"].Value = monitorGroupType;

                            sqlCmd.Parameters.Add("@monitorGroupName", SqlDbType.NVarChar);
                            sqlCmd.Parameters["@monitorGroupName"].Value = monitorGroupName;

                            sqlCmd.Parameters.Add("@monitorName", SqlDbType.NVarChar);
                            sqlCmd.Parameters["@monitorName"].Value = monitorName;

                            sqlCmd.Parameters.Add("@serializedMonitorConfig", SqlDbType.NVarChar);
                            sqlCmd.Parameters["@serializedMonitorConfig"].Value = serializedMonitorConfig;

                            sqlCmd.ExecuteNonQuery();
                        }
                    }
                }

                // Marks the transaction for commit; without this call the insert or update is
                // rolled back when the scope is disposed.
                scope.Complete();
            }

            // Every path that reaches here returns true; failures surface only as exceptions,
            // never as false.
            return true;
        }

        /// <summary>
        /// Returns the polling interval configured for an environment and module.
        /// </summary>
        public static int GetPollingInterval(string environmentId, string monitoringModule)
        {
            SqlCommand command = new SqlCommand(string.Format("SELECT [PollingInterval] FROM {0} Where [EnvironmentId] = @environmentId AND [MonitoringModule] = @monitoringModule", SqlTableNames.selvetro_admin_PollingInterval));

            // Unlike the other queries, environmentId is bound as NVarChar text and upper-cased,
            // so a lowercase GUID string such as one ending in "ab" is sent ending in "AB".
            // Convert.ToString passes a null string through unchanged, so a null environmentId
            // throws NullReferenceException at ToUpper.
            command.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            command.Parameters["@environmentId"].Value = Convert.ToString(environmentId).ToUpper();
            command.Parameters.Add("@monitoringModule", SqlDbType.NVarChar);
            command.Parameters["@monitoringModule"].Value = Convert.ToString(monitoringModule);

            DatabaseAccessManager manager = new DatabaseAccessManager();
            // Convert.ToInt32 turns a null scalar into 0, but a DBNull value throws
            // InvalidCastException.
            return Convert.ToInt32(manager.ExecuteScalar(RenreTroConnectionString, command));
        }

    }
}
