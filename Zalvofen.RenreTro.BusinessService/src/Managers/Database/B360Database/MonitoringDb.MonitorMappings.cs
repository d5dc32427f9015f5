/*
 * Reads and writes database rows for alert notification channels, per-alarm channel property
 * values, monitor-to-alarm mappings, monitored event log servers and sent alert e-mail history,
 * all through RenreTroConnectionString. Each method builds its SQL from table names held in
 * SqlTableNames. It then either opens its own SqlConnection or hands a prepared SqlCommand to a
 * DatabaseManager instance. Writes run inside a TransactionScope from
 * DatabaseManager.CreateTransactionScope and are committed only if scope.Complete is reached, so
 * an earlier exception leaves the scope uncommitted. The private helpers share one filter of alarm
 * id, environment id, monitor group type, group name and monitor name, and look up, upsert and
 * delete the same monitor row by that five-part key.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System.Text;
using System.Transactions;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    public partial class MonitoringDb
    {
        /// <summary>
        /// Overwrites every editable column of one global notification channel row, matched by
        /// channelId, and reports whether the transaction was marked complete. Guid.Parse throws on
        /// a malformed or null channelId before any SQL runs. Errors from opening the connection or
        /// running the update are not caught here and reach the caller, so false comes back only
        /// when scope.Complete itself throws.
        /// </summary>
        internal static bool ReconfigureNotificationChannelWithoutDll(NotificationChannel notificationChannel)
        {
            using (TransactionScope scope = DatabaseManager.CreateTransactionScope())
            {
                // Only the table name is concatenated into the text, and every value goes through
                // a typed parameter. The SET list must stay in step with the parameters added
                // below, because a placeholder with no matching parameter makes ExecuteNonQuery
                // fail.
                string updatequery = string.Format("UPDATE " + SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel + " SET [ChannelName] = @ChannelName, [IsEnabled] = @IsEnabled, [LogoUrl] = @LogoUrl, [Version] = @Version, [GlobalPropertiesSchema]= @GlobalPropertiesSchema, [AlarmPropertiesSchema]= @AlarmPropertiesSchema, [IsConfigured]= @IsConfigured WHERE [ChannelId] = @ChannelId"); using (var connection = new SqlConnection(RenreTroConnectionString))
                {
                    connection.Open();
                    using (SqlCommand cmd = new SqlCommand(updatequery, connection))
                    {
                        cmd.Parameters.Add("@ChannelId", SqlDbType.UniqueIdentifier).Value = Guid.Parse(notificationChannel.channelId);
                        // With Size 50, SqlClient sends at most 50 characters of an input string,
                        // so a longer channel name is cut to fit rather than rejected. The same
                        // holds for the 256-character logo URL and the 50-character version.
                        cmd.Parameters.Add("@ChannelName", SqlDbType.NVarChar, 50).Value = notificationChannel.channelName;
                        cmd.Parameters.Add("@IsEnabled", SqlDbType.Bit).Value = notificationChannel.isEnabled;
                        cmd.Parameters.Add("@IsConfigured", SqlDbType.Bit).Value = notificationChannel.isConfigured;
                        cmd.Parameters.Add("@LogoUrl", SqlDbType.NVarChar, 256).Value = notificationChannel.logoUrl;
                        cmd.Parameters.Add("@Version", SqlDbType.NVarChar, 50).Value = notificationChannel.version;
                        // Unsized NVarChar parameters take their length from the value, so the
                        // serialized schemas are sent whole whatever their length.
                        cmd.Parameters.Add("@GlobalPropertiesSchema", SqlDbType.NVarChar).Value = notificationChannel.serializedGlobalPropertySchema;
                        cmd.Parameters.Add("@AlarmPropertiesSchema", SqlDbType.NVarChar).Value = notificationChannel.serializedAlarmPropertiesSchema;
                        cmd.ExecuteNonQuery();
                    }
                }
                try
                {
                    // Complete only votes to commit; the commit itself happens when the using
                    // block disposes the scope.
                    scope.Complete();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Loads every per-alarm property row attached to one notification channel. SqlGuid.Parse
        /// throws on text that is not a GUID, and otherwise turns channelId into canonical GUID
        /// text before it is placed in the WHERE clause. The result is never null: a channel with
        /// no rows yields an empty list.
        /// </summary>
        internal static NotificationChannelForAlarmList GetAlarmPropertiesValues(string channelId)
        {
            SqlCommand sqlSelectCommand = new SqlCommand("SELECT * FROM " + SqlTableNames.selvetro_alert_notify_AlarmNotificationChannel + " WHERE [NotificationChannelId]='" + SqlGuid.Parse(channelId) + "'");
            DatabaseManager databaseManager = new DatabaseManager();
            DataTable results = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlSelectCommand);
            NotificationChannelForAlarmList notificationChannelForAlarmList = new NotificationChannelForAlarmList();
            if (results.Rows != null && results.Rows.Count > 0)
            {
                // Each DataRow becomes one entry. Convert.ToString turns a DBNull column into an
                // empty string instead of throwing, so rows with no stored property values still
                // map.
                notificationChannelForAlarmList.AddRange(from DataRow dr in results.Rows select new NotificationChannelForAlarm { Id = Convert.ToString(dr["Id"]), channelId = Convert.ToString(dr["NotificationChannelId"]), serializedAlarmPropertyValue = Convert.ToString(dr["AlarmPropertiesValues"]) });
            }
            return notificationChannelForAlarmList;
        }

        internal static void UpdateAlarmPropertiesValues(NotificationChannelForAlarm notificationChannelForAlarm)
        {
            using (TransactionScope scope = DatabaseManager.CreateTransactionScope())
            {
                string updatequery = "UPDATE " + SqlTableNames.selvetro_alert_notify_AlarmNotificationChannel + " SET [AlarmPropertiesValues] = @AlarmPropertiesSchema WHERE [Id] = @Id"; using (var connection = new SqlConnection(RenreTroConnectionString))
                {
                    connection.Open();
                    using (SqlCommand cmd = new SqlCommand(updatequery, connection))
                    {
                        cmd.Parameters.Add("@Id", SqlDbType.UniqueIdentifier).Value = Guid.Parse(notificationChannelForAlarm.Id);
                        cmd.Parameters.Add("@AlarmPropertiesSchema", SqlDbType.NVarChar).Value = notificationChannelForAlarm.serializedAlarmPropertyValue;
                        cmd.ExecuteNonQuery();
                    }
                }
                scope.Complete();
            }
        }

        internal static void DeleteNotificationChannel(string channelId)
        {
            using (TransactionScope scope = DatabaseManager.CreateTransactionScope())
            {
                // The leading and trailing spaces keep the two concatenated statements apart in
                // the batch text.
                string deleteQuery = string.Format(" DELETE FROM {0} WHERE [ChannelId] = @ChannelId ", SqlTableNames.selvetro_alert_notify_ToBeNotified);
                deleteQuery += string.Format(" DELETE FROM {0} WHERE [ChannelId] = @ChannelId ", SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel);

                using (var connection = new SqlConnection(RenreTroConnectionString))
                {
                    connection.Open();
                    using (SqlCommand cmd = new SqlCommand(deleteQuery, connection))
                    {
                        cmd.Parameters.Add("@ChannelId", SqlDbType.UniqueIdentifier).Value = Guid.Parse(channelId);
                        cmd.ExecuteNonQuery();
                    }
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Finds the alarm bound to a named monitor in one environment, joining monitor to alarm on
        /// both environment id and alarm id. TOP 1 limits the result to at most one ConfiguredAlarm
        /// even when several monitor rows share the name. With no ORDER BY, which row is picked is
        /// not fixed. No match gives an empty collection.
        /// </summary>
        internal static ConfiguredAlarms GetConfiguredAlarmsForMonitor(string environmentId, string monitorName)
        {
            ConfiguredAlarms configuredAlarms = new ConfiguredAlarms();
            string selectQuery = "SELECT TOP 1 alarm.Id,alarm.Name,monitor.MonitorGroupName from " + SqlTableNames.selvetro_alert_Monitor + " monitor " +
                     "JOIN " + SqlTableNames.selvetro_alert_Alarm + " alarm ON monitor.EnvironmentId = alarm.EnvironmentId AND monitor.AlarmId = alarm.Id " +
                     "WHERE monitor.EnvironmentId = @EnvironmentId And monitor.MonitorName = @MonitorName";

            using (var connection = new SqlConnection(RenreTroConnectionString))
            {
                connection.Open();
                using (SqlCommand cmd = new SqlCommand(selectQuery, connection))
                {
                    cmd.Parameters.Add("@EnvironmentId", SqlDbType.NVarChar).Value = environmentId;
                    cmd.Parameters.Add("@MonitorName", SqlDbType.NVarChar).Value = monitorName;
                    // The casts below expect Id to be a uniqueidentifier and Name and
                    // MonitorGroupName to be non-NULL strings; a DBNull in any of them throws
                    // InvalidCastException.
                    SqlDataReader reader = cmd.ExecuteReader();
                    if (reader != null && reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // Unboxing gives a Guid, and ToString renders it as lowercase
                            // hyphenated text for alarmId.
                            Guid guid = (Guid)reader["Id"];
                            ConfiguredAlarm configuredAlarm = new ConfiguredAlarm()
                            {
                                alarmId = guid.ToString(),
                                alarmName = (string)reader["Name"],
                                monitoredGroupName = (string)reader["MonitorGroupName"]
                            };
                            configuredAlarms.Add(configuredAlarm);
                        }
                    }
                }
            }
            return configuredAlarms;
        }

        /// <summary>
        /// Deletes every monitor row whose group type and group name match, across all environments
        /// and alarms, so a whole group's mappings go at once. The enum value is matched by its
        /// name through ToString, so renaming an enum member would stop rows written under the old
        /// name from matching. Returns true whenever nothing throws, including when no row was
        /// deleted.
        /// </summary>
        internal static bool RemoveMonitorMapping(SupportedMonitorGroup supportedMonitorGroup, string monitorGroupName)
        {
            using (TransactionScope scope = DatabaseManager.CreateTransactionScope())
            {
                string deleteQuery = string.Format("DELETE FROM {0} WHERE [MonitorGroupType] = @monitorGroupType and [MonitorGroupName] = @monitorGroupName", SqlTableNames.selvetro_alert_Monitor);
                using (var connection = new SqlConnection(RenreTroConnectionString))
                {
                    connection.Open();
                    using (SqlCommand cmd = new SqlCommand(deleteQuery, connection))
                    {
                        cmd.Parameters.Add("@monitorGroupType", SqlDbType.NVarChar).Value = supportedMonitorGroup.ToString();
                        cmd.Parameters.Add("@monitorGroupName", SqlDbType.NVarChar).Value = monitorGroupName;
                        cmd.ExecuteNonQuery();
                    }
                }
                scope.Complete();
            }
            return true;
        }

        /// <summary>
        /// Lists the enabled monitored servers of one environment. Rows with IsEnabled other than 1
        /// are filtered out in SQL, and only name and type are read. An environment with no enabled
        /// servers yields an empty list.
        /// </summary>
        public static MoniteredServersList GetMonitoredEventLogServers(string environmentId)
        {
            MoniteredServersList moniteredServersList = new MoniteredServersList();
            string selectQuery = "select [ServerName],[ServerType] from " + SqlTableNames.selvetro_ev_MonitoredServers + " where [IsEnabled]=1 And [EnvironmentId]=@EnvironmentId";

            using (var connection = new SqlConnection(RenreTroConnectionString))
            {
                connection.Open();
                using (SqlCommand cmd = new SqlCommand(selectQuery, connection))
                {
                    cmd.Parameters.Add("@EnvironmentId", SqlDbType.NVarChar).Value = environmentId;
                    SqlDataReader reader = cmd.ExecuteReader();
                    if (reader != null && reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            moniteredServersList.Add(new MoniteredServer()
                            {
                                serverName = (string)reader["ServerName"],
                                type = (string)reader["ServerType"],
                            });
                        }
                    }
                }
            }
            return moniteredServersList;
        }

        /// <summary>
        /// Counts transmitted alert e-mails per alarm name for one environment within a date
        /// window. The range keyword picks a shift in days: day gives 1, week gives 7, month gives
        /// 30. Any other value, including null, matches no case and leaves the shift at 0.
        /// </summary>
        public static AlarmCountList GetAlertEmailTriggeredCount(DownAlertsCountRequest DownAlertsCountRequest)
        {
            int duration = 0;
            AlarmCountList alarmCountList = new AlarmCountList();
            switch (DownAlertsCountRequest.dateTimeRange.range)
            {
                case "day":
                    duration = 1;
                    break;
                case "week":
                    duration = 7;
                    break;
                case "month":
                    duration = 30;
                    break;
            }
            // Both ends of the requested window move back by the same shift. With range week, from
            // F and to T, the query covers F minus 7 days through T minus 7 days, both bounds
            // inclusive. Convert.ToDateTime returns DateTime.MinValue for a null string, and
            // AddDays with a negative shift on that value throws ArgumentOutOfRangeException.
            DateTime dateTimeRangeFrom = (Convert.ToDateTime(DownAlertsCountRequest.dateTimeRange.from).AddDays(-1 * duration));
            DateTime dateTimeRangeTo = (Convert.ToDateTime(DownAlertsCountRequest.dateTimeRange.to).AddDays(-1 * duration));

            // Grouping by AlarmName yields one row per alarm with its count. The inner join leaves
            // out history rows that have no matching alarm row in the same environment.
            string selectQuery = "SELECT count(*) as TriggerCount,alarmhistory.AlarmName from " + SqlTableNames.selvetro_alert_History_Email + " alarmhistory " +
                     "JOIN " + SqlTableNames.selvetro_alert_Alarm + " alarm ON alarmhistory.EnvironmentId = alarm.EnvironmentId AND alarmhistory.AlarmId = alarm.Id " +
                     "WHERE alarmhistory.EnvironmentId = @EnvironmentId AND SentDateTime <= @dateTimeRangeTo AND SentDateTime >= @dateTimeRangeFrom AND IsTransmitted = '1' group by alarmhistory.AlarmName";

            using (var connection = new SqlConnection(RenreTroConnectionString))
            {
                connection.Open();
                using (SqlCommand cmd = new SqlCommand(selectQuery, connection))
                {
                    cmd.Parameters.Add("@EnvironmentId", SqlDbType.NVarChar).Value = DownAlertsCountRequest.environmentId;
                    cmd.Parameters.Add("@dateTimeRangeTo", SqlDbType.DateTime).Value = dateTimeRangeTo;
                    cmd.Parameters.Add("@dateTimeRangeFrom", SqlDbType.DateTime).Value = dateTimeRangeFrom;
                    SqlDataReader reader = cmd.ExecuteReader();
                    if (reader != null && reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // count(*) arrives as a SQL int, so the cast to int holds.
                            // isTransmitted is fixed to true because the query counts only rows
                            // with IsTransmitted = '1'.
                            alarmCountList.Add(new AlarmCount()
                            {
                                alertCount = (int)reader["TriggerCount"],
                                alarmName = (string)reader["AlarmName"],
                                isTransmitted = true
                            });
                        }
                    }
                }
            }
            return alarmCountList;
        }
        #region Private Method(s)

        /// <summary>
        /// Returns the serialized config of the monitor row named by the five-part key. The command
        /// carries no connection; DatabaseManager.ExecuteScalar receives the connection string to
        /// run it. A null result and a DBNull result both become string.Empty, so callers cannot
        /// tell an absent value from an empty config.
        /// </summary>
        private static string GetAlertMonitorSerializedConfig(BizTalkEnvironmentSetting environment, string monitorGroupType, string monitorGroupName, string monitorName, Guid alarmId)
        {
            SqlCommand cmd = new SqlCommand(string.Format("SELECT SerializedMonitorConfig FROM {0} WHERE [AlarmId] = @alarmId AND [EnvironmentId] = @environmentId AND [MonitorGroupType] = @monitorGroupType AND [MonitorGroupName] = @monitorGroupName AND [MonitorName] = @monitorName", SqlTableNames.selvetro_alert_Monitor));
            cmd.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@alarmId"].Value = new SqlGuid(alarmId);
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            cmd.Parameters.Add("@monitorGroupType", SqlDbType.NVarChar);
            cmd.Parameters["@monitorGroupType"].Value = monitorGroupType;
            cmd.Parameters.Add("@monitorGroupName", SqlDbType.NVarChar);
            cmd.Parameters["@monitorGroupName"].Value = monitorGroupName;
            cmd.Parameters.Add("@monitorName", SqlDbType.NVarChar);
            cmd.Parameters["@monitorName"].Value = monitorName;
            DatabaseManager dbManager = new DatabaseManager();
            object result = dbManager.ExecuteScalar(RenreTroConnectionString, cmd);
            if (result is DBNull || null == result)
            {
                return string.Empty;
            }
            return (string)result;
        }

        /// <summary>
        /// Upserts a monitor row. It counts the rows matching the five-part key and inserts a new
        /// row when the count is 0. Otherwise it updates the config and last-modified audit columns
        /// of every matching row. isNewRecord tells the caller which branch ran, and every path
        /// that does not throw returns true.
        /// </summary>
        private static bool ManageAlertMonitorConfig(string domainName, string userName, BizTalkEnvironmentSetting environment, string monitorGroupType, string monitorGroupName, string monitorName, string serializedMonitorConfig, Guid alarmId, out bool isNewRecord)
        {
            DatabaseManager dbManager = new DatabaseManager();
            using (TransactionScope scope = DatabaseManager.CreateTransactionScope())
            {
                SqlCommand cmd = new SqlCommand(string.Format("SELECT count(*) FROM {0} WHERE [AlarmId] = @alarmId AND [EnvironmentId] = @environmentId AND [MonitorGroupType] = @monitorGroupType AND [MonitorGroupName] = @monitorGroupName AND [MonitorName] = @monitorName", SqlTableNames.selvetro_alert_Monitor));
                cmd.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
                cmd.Parameters["@alarmId"].Value = new SqlGuid(alarmId);
                cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
                cmd.Parameters.Add("@monitorGroupType", SqlDbType.NVarChar);
                cmd.Parameters["@monitorGroupType"].Value = monitorGroupType;
                cmd.Parameters.Add("@monitorGroupName", SqlDbType.NVarChar);
                cmd.Parameters["@monitorGroupName"].Value = monitorGroupName;
                cmd.Parameters.Add("@monitorName", SqlDbType.NVarChar);
                cmd.Parameters["@monitorName"].Value = monitorName;
                // The count and the write that follows both run inside the same scope. Any count
                // above 0 takes the update branch, so existing duplicates of the key are all
                // updated together.
                int aggregateCount = Convert.ToInt32(dbManager.ExecuteScalar(RenreTroConnectionString, cmd));
                if (aggregateCount == 0)
                {

                    isNewRecord = true;
                    StringBuilder sb = new StringBuilder();
                    // string.Format fills {0} with the table name below. The column list and the
                    // VALUES placeholders must stay in the same order, ten entries each.
                    sb.Append("INSERT INTO {0} ([Id],[AlarmId],[EnvironmentId],[MonitorGroupType],[MonitorGroupName],[MonitorName],[SerializedMonitorConfig],[LastModifiedByDomainName],[LastModifiedByUserName],[LastModifiedDateTime]) VALUES ");
                    sb.Append("(@id,@alarmId,@environmentId,@monitorGroupType,@monitorGroupName, @monitorName,@serializedMonitorConfig, @lastModifiedByDomainName,@lastModifiedByUserName,@lastModifiedDateTime)");

                    string sql = string.Format(sb.ToString(), SqlTableNames.selvetro_alert_Monitor);
                    using (var connection = new SqlConnection(RenreTroConnectionString))
                    {
                        connection.Open();
                        using (SqlCommand command = new SqlCommand(sql))
                        {
                            command.CommandType = CommandType.Text;
                            command.Connection = connection;
                            command.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                            // Each insert gets a freshly generated Guid as its row Id; the caller
                            // never supplies the key.
                            command.Parameters["@id"].Value = Guid.NewGuid();
                            command.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
                            command.Parameters["@alarmId"].Value = alarmId;
                            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                            command.Parameters["@environmentId"].Value = new Guid(environment.id);
                            command.Parameters.Add("@monitorGroupType", SqlDbType.NVarChar);
                            command.Parameters["@monitorGroupType"].Value = monitorGroupType;
                            command.Parameters.Add("@monitorGroupName", SqlDbType.NVarChar);
                            command.Parameters["@monitorGroupName"].Value = monitorGroupName;
                            command.Parameters.Add("@monitorName", SqlDbType.NVarChar);
                            command.Parameters["@monitorName"].Value = monitorName;
                            command.Parameters.Add("@serializedMonitorConfig", SqlDbType.NVarChar);
                            command.Parameters["@serializedMonitorConfig"].Value = serializedMonitorConfig;
                            command.Parameters.Add("@lastModifiedByDomainName", SqlDbType.VarChar);
                            command.Parameters["@lastModifiedByDomainName"].Value = domainName;
                            command.Parameters.Add("@lastModifiedByUserName", SqlDbType.VarChar);
                            command.Parameters["@lastModifiedByUserName"].Value = userName;
                            command.Parameters.Add("@lastModifiedDateTime", SqlDbType.DateTime);
                            // Helper.GetTimeStamp supplies LastModifiedDateTime in both the insert
                            // and the update branch.
                            command.Parameters["@lastModifiedDateTime"].Value = Helper.GetTimeStamp();

                            command.ExecuteNonQuery();
                        }
                    }
                }
                else
                {
                    isNewRecord = false;
                    StringBuilder sb = new StringBuilder();
                    // Only the config and the three audit columns change; the key columns in the
                    // WHERE clause are left as they are.
                    sb.Append("UPDATE {0} SET [SerializedMonitorConfig]=@serializedMonitorConfig,[LastModifiedByDomainName]=@lastModifiedByDomainName,[LastModifiedByUserName]=@lastModifiedByUserName,[LastModifiedDateTime]=@lastModifiedDateTime ");
                    sb.Append("WHERE [AlarmId] = @alarmId AND [EnvironmentId] = @environmentId AND [MonitorGroupType] = @monitorGroupType AND [MonitorGroupName] = @monitorGroupName AND [MonitorName] = @monitorName ");
                    string sql = string.Format(sb.ToString(), SqlTableNames.selvetro_alert_Monitor);
                    using (var connection = new SqlConnection(RenreTroConnectionString))
                    {
                        connection.Open();
                        using (SqlCommand command = new SqlCommand(sql))
                        {
                            command.CommandType = CommandType.Text;
                            command.Connection = connection;
                            command.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
                            command.Parameters["@alarmId"].Value = new SqlGuid(alarmId);
                            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                            command.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
                            command.Parameters.Add("@monitorGroupType", SqlDbType.NVarChar);
                            command.Parameters["@monitorGroupType"].Value = monitorGroupType;
                            command.Parameters.Add("@monitorGroupName", SqlDbType.NVarChar);
                            command.Parameters["@monitorGroupName"].Value = monitorGroupName;
                            command.Parameters.Add("@monitorName", SqlDbType.NVarChar);
                            command.Parameters["@monitorName"].Value = monitorName;
                            command.Parameters.Add("@serializedMonitorConfig", SqlDbType.NVarChar);
                            command.Parameters["@serializedMonitorConfig"].Value = serializedMonitorConfig;
                            command.Parameters.Add("@lastModifiedByDomainName", SqlDbType.VarChar);
                            command.Parameters["@lastModifiedByDomainName"].Value = domainName;
                            command.Parameters.Add("@lastModifiedByUserName", SqlDbType.VarChar);
                            command.Parameters["@lastModifiedByUserName"].Value = userName;
                            command.Parameters.Add("@lastModifiedDateTime", SqlDbType.DateTime);
                            command.Parameters["@lastModifiedDateTime"].Value = Helper.GetTimeStamp();

                            command.ExecuteNonQuery();
                        }
                    }
                }
                scope.Complete();
            }
            return true;
        }

        /// <summary>
        /// Deletes the monitor row for the five-part key, then the matching row in the
        /// auto-correction table. Both deletes run inside one scope, so they commit together or not
        /// at all. Returns true whenever nothing throws, even if no row existed in either table.
        /// </summary>
        private static bool RemoveAlertMonitorSerializedConfig(BizTalkEnvironmentSetting environment, string monitorGroupType, string monitorGroupName, string monitorName, Guid alarmId)
        {
            string deleteQueryForNotification = string.Format("DELETE FROM {0} WHERE [AlarmId] = @alarmId AND [EnvironmentId] = @environmentId AND [MonitorGroupType] = @monitorGroupType AND [MonitorGroupName] = @monitorGroupName AND [MonitorName] = @monitorName", SqlTableNames.selvetro_alert_Monitor);
            // This table name is written literally rather than taken from SqlTableNames.
            // string.Format gets no arguments here and the text has no braces, so the text is used
            // as is.
            string deleteQueryForAutoCorrection = string.Format("DELETE FROM [selvetro_alert_Monitor_AutoCorrection] WHERE [AlarmId] = @alarmId AND [EnvironmentId] = @environmentId AND [MonitorGroupType] = @monitorGroupType AND [MonitorGroupName] = @monitorGroupName AND [MonitorName] = @monitorName");

            // One command and one parameter set serve both deletes; only CommandText changes
            // between them, which works because both statements use the same five parameter names.
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@alarmId"].Value = new SqlGuid(alarmId);
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            cmd.Parameters.Add("@monitorGroupType", SqlDbType.NVarChar);
            cmd.Parameters["@monitorGroupType"].Value = monitorGroupType;
            cmd.Parameters.Add("@monitorGroupName", SqlDbType.NVarChar);
            cmd.Parameters["@monitorGroupName"].Value = monitorGroupName;
            cmd.Parameters.Add("@monitorName", SqlDbType.NVarChar);
            cmd.Parameters["@monitorName"].Value = monitorName;

            // The command is built before the scope opens; only the two executions inside it
            // belong to the transaction.
            using (TransactionScope scope = DatabaseManager.CreateTransactionScope())
            {
                DatabaseManager dbManager = new DatabaseManager();
                cmd.CommandText = deleteQueryForNotification;
                dbManager.ExecuteNonQuery(RenreTroConnectionString, cmd);
                cmd.CommandText = deleteQueryForAutoCorrection;
                dbManager.ExecuteNonQuery(RenreTroConnectionString, cmd);
                scope.Complete();
            }

            return true;
        }

        #endregion
    }
}
