/*
 * Reads and writes notification-channel definitions, per-alarm channel settings, monitor-to-alarm
 * mappings, monitored event-log servers and counts of sent alert emails in the SQL Server database
 * named by the RenreTroConnectionString entry. Table names come from SqlTableNames and are spliced
 * in with string.Format, while every caller-supplied value is bound as a typed SqlParameter. Three
 * reads go through DatabaseManager.ExecuteSQLQuery and walk the returned DataTable, and three open
 * their own connection and walk a SqlDataReader. Every write opens its connection inside a scope
 * from DatabaseManager.CreateTransactionScope and commits only when Complete runs. Channel
 * property sets are stored as XML; the list read turns them into JSON strings and
 * UpdateGlobalPropertyValues turns JSON back into XML, and the methods share no state beyond the
 * connection string.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Transactions;
using Newtonsoft.Json;
using System.Xml.Linq;
using System.Xml;
using System.Linq;

namespace Zalvofen.RenreTro.BusinessService.V2.Managers.B360Database
{
    /// <summary>
    /// Stateless static helper; every method builds its own command and connection, so calls need
    /// no particular order and share nothing but the connection string.
    /// </summary>
    public class MonitoringDb
    {
        /// <summary>
        /// Read once when the type is first used; if the configuration entry is absent the indexer
        /// yields null and the initializer throws, so every member of this class then fails with a
        /// TypeInitializationException.
        /// </summary>
        private static readonly string RenreTroConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        /// <summary>
        /// Returns every global notification channel sorted by name, with an empty list rather than
        /// null when the table has no rows.
        /// </summary>
        public static NotificationChannelList GetNotificationChannelList()
        {
            string sqlQuery = string.Format("SELECT [ChannelId],[ChannelName],[IsEnabled],[LogoUrl],[GlobalPropertiesSchema],[GlobalPropertiesValues],[AlarmPropertiesSchema],[DLLName],[Version],[IsConfigured] FROM {0} ORDER BY [ChannelName]", SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel);

            var sqlCommand = new SqlCommand(sqlQuery);
            var dbManager = new DatabaseManager();
            var dataTable = dbManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);
            var notificationChannelList = new NotificationChannelList();

            if (dataTable.Rows != null && dataTable.Rows.Count > 0)
            {
                foreach (DataRow dr in dataTable.Rows)
                {
                    // Convert.ToString maps a DBNull column to an empty string, which the
                    // IsNullOrEmpty checks below turn into an empty JSON field instead of parsing.
                    string globalPropertySchema = Convert.ToString(dr["GlobalPropertiesSchema"]);
                    string globalPropertValues = Convert.ToString(dr["GlobalPropertiesValues"]);
                    string alarmPropertiesSchema = Convert.ToString(dr["AlarmPropertiesSchema"]);

                    // Each non-empty XML column is parsed and re-serialized as JSON text with
                    // SerializeXNode; malformed XML makes XDocument.Parse throw, which aborts the
                    // whole list rather than skipping the row.
                    var notificationChannel = new NotificationChannel
                    {
                        channelId = Convert.ToString(dr["ChannelId"]),
                        channelName = Convert.ToString(dr["ChannelName"]),
                        isEnabled = Convert.ToBoolean(dr["IsEnabled"]),
                        logoUrl = Convert.ToString(dr["LogoUrl"]),
                        serializedGlobalPropertySchema = string.IsNullOrEmpty(globalPropertySchema) ? string.Empty : JsonConvert.SerializeXNode(XDocument.Parse(globalPropertySchema)),
                        serializedGlobalPropertyValue = string.IsNullOrEmpty(globalPropertValues) ? string.Empty : JsonConvert.SerializeXNode(XDocument.Parse(globalPropertValues)),
                        serializedAlarmPropertiesSchema = string.IsNullOrEmpty(alarmPropertiesSchema) ? string.Empty : JsonConvert.SerializeXNode(XDocument.Parse(alarmPropertiesSchema)),
                        dllName = Convert.ToString(dr["DLLName"]),
                        version = Convert.ToString(dr["Version"])
                    };
                    // A NULL IsConfigured reads as false, whereas IsEnabled above is converted
                    // directly.
                    notificationChannel.isConfigured = (dr["IsConfigured"] == DBNull.Value) ? false : Convert.ToBoolean(dr["IsConfigured"]);

                    notificationChannelList.Add(notificationChannel);
                }
            }

            return notificationChannelList;
        }

        /// <summary>
        /// Fetches the stored assembly bytes for one channel; returns null unless exactly one row
        /// matches.
        /// </summary>
        public static byte[] GetNotificationChannelDll(string channelId)
        {
            string sqlQuery = string.Format("SELECT [ChannelId],[DllFileStream] FROM {0} WHERE [ChannelId] = @ChannelId", SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel, channelId);

            var sqlCommand = new SqlCommand(sqlQuery);
            // Guid.Parse throws FormatException for a non-GUID id before any database call is
            // made.
            sqlCommand.Parameters.Add("@ChannelId", SqlDbType.UniqueIdentifier).Value = Guid.Parse(channelId);

            var dbManager = new DatabaseManager();
            var dataTable = dbManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);
            byte[] file = null;
            // Zero or several matching rows both leave file null, so the loop body only ever runs
            // once.
            if (dataTable.Rows != null && dataTable.Rows.Count == 1)
            {
                foreach (DataRow dr in dataTable.Rows)
                {
                    // Direct cast of the binary column to a byte array.
                    file = (byte[])dr["DllFileStream"];
                }
            }

            return file;
        }

        /// <summary>
        /// Inserts a complete channel row, including the assembly bytes, inside a transaction
        /// scope.
        /// </summary>
        internal static void InsertNotificationChannel(NotificationChannel notificationChannel, byte[] file)
        {
            // The SqlConnection opened inside this scope enlists in its ambient transaction, so
            // the insert is committed only when Complete is reached and rolled back if anything
            // throws first.
            using (TransactionScope ts = DatabaseManager.CreateTransactionScope())
            {
                string query = string.Format("INSERT INTO {0} ([ChannelId],[ChannelName],[IsEnabled],[LogoUrl],[GlobalPropertiesSchema],[GlobalPropertiesValues],[AlarmPropertiesSchema],[DLLName],[Version],[DllFileStream],[IsConfigured]) " +
                                                                              " VALUES(@ChannelId, @ChannelName, @IsEnabled, @LogoUrl, @GlobalPropertiesSchema, @GlobalPropertiesValues, @AlarmPropertiesSchema, @DLLName, @Version, @DllFileStream, @IsConfigured)", SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel);
                using (SqlConnection sqlcon = new SqlConnection(RenreTroConnectionString))
                {
                    sqlcon.Open();
                    using (SqlCommand sqlCommand = new SqlCommand(query, sqlcon))
                    {
                        // new Guid throws FormatException when channelId is not a valid GUID
                        // string, before the command runs.
                        sqlCommand.Parameters.Add("@ChannelId", SqlDbType.UniqueIdentifier).Value = new Guid(notificationChannel.channelId);
                        sqlCommand.Parameters.Add("@ChannelName", SqlDbType.NVarChar).Value = notificationChannel.channelName;
                        sqlCommand.Parameters.Add("@IsEnabled", SqlDbType.Bit).Value = notificationChannel.isEnabled;
                        sqlCommand.Parameters.Add("@LogoUrl", SqlDbType.NVarChar).Value = notificationChannel.logoUrl;
                        // The three serialized property fields are stored exactly as the caller
                        // supplies them; no JSON-to-XML conversion happens here.
                        sqlCommand.Parameters.Add("@GlobalPropertiesSchema", SqlDbType.NVarChar).Value = notificationChannel.serializedGlobalPropertySchema;
                        sqlCommand.Parameters.Add("@GlobalPropertiesValues", SqlDbType.NVarChar).Value = notificationChannel.serializedGlobalPropertyValue;
                        sqlCommand.Parameters.Add("@AlarmPropertiesSchema", SqlDbType.NVarChar).Value = notificationChannel.serializedAlarmPropertiesSchema;
                        sqlCommand.Parameters.Add("@DLLName", SqlDbType.NVarChar).Value = notificationChannel.dllName;
                        sqlCommand.Parameters.Add("@Version", SqlDbType.NVarChar).Value = notificationChannel.version;
                        // file.Length is read while building the parameter, so file must be
                        // non-null; its length sets the declared parameter size.
                        sqlCommand.Parameters.Add("@DllFileStream", SqlDbType.VarBinary, file.Length).Value = file;
                        sqlCommand.Parameters.Add("@IsConfigured", SqlDbType.Bit).Value = notificationChannel.isConfigured;
                        sqlCommand.ExecuteNonQuery();
                    }
                }

                ts.Complete();
            }
        }

        /// <summary>
        /// Updates only name, enabled flag, logo, DLL name and version; schemas, property values,
        /// assembly bytes and IsConfigured are left untouched.
        /// </summary>
        internal static void UpdateNotificationChannel(NotificationChannel notificationChannel)
        {
            using (TransactionScope ts = DatabaseManager.CreateTransactionScope())
            {
                // An unknown ChannelId matches no rows and the update completes without error,
                // since rowsAffected is never inspected.
                string query = string.Format("UPDATE {0} SET [ChannelName] = @ChannelName, [IsEnabled] = @IsEnabled, [LogoUrl] = @LogoUrl, [DLLName] = @DLLName, [Version] = @Version WHERE [ChannelId] = @ChannelId", SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel);
                using (SqlConnection sqlcon = new SqlConnection(RenreTroConnectionString))
                {
                    sqlcon.Open();
                    using (SqlCommand sqlCommand = new SqlCommand(query, sqlcon))
                    {
                        sqlCommand.Parameters.Add("@ChannelId", SqlDbType.UniqueIdentifier).Value = Guid.Parse(notificationChannel.channelId);
                        // Explicit sizes of 50 and 256 are declared for these string parameters,
                        // unlike the insert, which leaves sizes unspecified.
                        sqlCommand.Parameters.Add("@ChannelName", SqlDbType.NVarChar, 50).Value = notificationChannel.channelName;
                        sqlCommand.Parameters.Add("@IsEnabled", SqlDbType.Bit).Value = notificationChannel.isEnabled;
                        sqlCommand.Parameters.Add("@LogoUrl", SqlDbType.NVarChar, 256).Value = notificationChannel.logoUrl;
                        sqlCommand.Parameters.Add("@DLLName", SqlDbType.NVarChar, 256).Value = notificationChannel.dllName;
                        sqlCommand.Parameters.Add("@Version", SqlDbType.NVarChar, 50).Value = notificationChannel.version;
                        int rowsAffected = sqlCommand.ExecuteNonQuery();
                    }
                }

                ts.Complete();
            }
        }

        /// <summary>
        /// Saves a channel's global property values and marks the channel as configured in the same
        /// statement.
        /// </summary>
        internal static void UpdateGlobalPropertyValues(NotificationChannel notificationChannel)
        {
            using (TransactionScope ts = DatabaseManager.CreateTransactionScope())
            {
                string query = string.Format("UPDATE {0} SET [GlobalPropertiesValues] = @GlobalPropertiesValues, [IsConfigured] = @IsConfigured WHERE [ChannelId] = @ChannelId", SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel);
                using (SqlConnection sqlcon = new SqlConnection(RenreTroConnectionString))
                {
                    sqlcon.Open();
                    using (SqlCommand sqlCommand = new SqlCommand(query, sqlcon))
                    {
                        sqlCommand.Parameters.Add("@ChannelId", SqlDbType.UniqueIdentifier).Value = Guid.Parse(notificationChannel.channelId);
                        // Reverses the XML-to-JSON conversion done when reading: the JSON in
                        // serializedGlobalPropertyValue must have a single root property for
                        // Newtonsoft to build an XmlDocument, otherwise it throws and nothing is
                        // written.
                        XmlDocument xmlDoc = JsonConvert.DeserializeXmlNode(notificationChannel.serializedGlobalPropertyValue);
                        sqlCommand.Parameters.Add("@GlobalPropertiesValues", SqlDbType.NVarChar).Value = xmlDoc.InnerXml;
                        // Saving values always flags the channel as configured; no path here sets
                        // it back to false.
                        sqlCommand.Parameters.Add("@IsConfigured", SqlDbType.Bit).Value = true;

                        int rowsAffected = sqlCommand.ExecuteNonQuery();
                    }
                }

                ts.Complete();
            }
        }

        /// <summary>
        /// Replaces a channel's metadata, assembly bytes and both schemas, leaving
        /// GlobalPropertiesValues and IsConfigured as they were.
        /// </summary>
        internal static bool ReconfigureNotificationChannel(NotificationChannel notificationChannel, byte[] file)
        {
            using (TransactionScope ts = DatabaseManager.CreateTransactionScope())
            {
                string query = string.Format(string.Format("UPDATE {0} SET [ChannelName] = @ChannelName, [IsEnabled] = @IsEnabled, [LogoUrl] = @LogoUrl, " +
                                                                       " [DLLName] = @DLLName, [Version] = @Version, [DllFileStream]= @DllFileStream, " +
                                                                       " [GlobalPropertiesSchema]= @GlobalPropertiesSchema, [AlarmPropertiesSchema]= @AlarmPropertiesSchema " +
                                                    "WHERE [ChannelId] = @ChannelId", SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel));
                using (SqlConnection sqlcon = new SqlConnection(RenreTroConnectionString))
                {
                    sqlcon.Open();
                    using (SqlCommand sqlCommand = new SqlCommand(query, sqlcon))
                    {
                        sqlCommand.Parameters.Add("@ChannelId", SqlDbType.UniqueIdentifier).Value = Guid.Parse(notificationChannel.channelId);
                        sqlCommand.Parameters.Add("@ChannelName", SqlDbType.NVarChar, 50).Value = notificationChannel.channelName;
                        sqlCommand.Parameters.Add("@IsEnabled", SqlDbType.Bit).Value = notificationChannel.isEnabled;
                        sqlCommand.Parameters.Add("@LogoUrl", SqlDbType.NVarChar, 256).Value = notificationChannel.logoUrl;
                        sqlCommand.Parameters.Add("@DLLName", SqlDbType.NVarChar, 256).Value = notificationChannel.dllName;
                        sqlCommand.Parameters.Add("@Version", SqlDbType.NVarChar, 50).Value = notificationChannel.version;
                        // As in the insert, file must be non-null because its Length sizes the
                        // parameter.
                        sqlCommand.Parameters.Add("@DllFileStream", SqlDbType.VarBinary, file.Length).Value = file;
                        // Schemas are written as supplied by the caller, without conversion.
                        sqlCommand.Parameters.Add("@GlobalPropertiesSchema", SqlDbType.NVarChar).Value = notificationChannel.serializedGlobalPropertySchema;
                        sqlCommand.Parameters.Add("@AlarmPropertiesSchema", SqlDbType.NVarChar).Value = notificationChannel.serializedAlarmPropertiesSchema;

                        int rowsAffected = sqlCommand.ExecuteNonQuery();
                    }
                }

                // Only Complete is guarded: if it throws, the method reports false and the scope
                // rolls back on dispose, while exceptions from opening the connection or executing
                // the update propagate to the caller.
                try
                {
                    ts.Complete();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Loads every per-alarm settings row attached to one channel; an empty list is returned
        /// when none match.
        /// </summary>
        internal static NotificationChannelForAlarmList GetAlarmPropertiesValues(string channelId)
        {
            // SELECT * is used, but only the Id, NotificationChannelId and AlarmPropertiesValues
            // columns are read below.
            string sqlQuery = string.Format("SELECT * FROM {0} WHERE [NotificationChannelId]=@ChannelId", SqlTableNames.selvetro_alert_notify_AlarmNotificationChannel);

            var sqlCommand = new SqlCommand(sqlQuery);
            sqlCommand.Parameters.Add("@ChannelId", SqlDbType.UniqueIdentifier).Value = Guid.Parse(channelId);

            var dbManager = new DatabaseManager();
            var dataTable = dbManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);
            var notificationChannelList = new NotificationChannelForAlarmList();

            if (dataTable.Rows != null && dataTable.Rows.Count > 0)
            {
                // Each row becomes one NotificationChannelForAlarm; a NULL column becomes an empty
                // string through Convert.ToString, and the alarm property values are passed on as
                // raw text without conversion.
                notificationChannelList.AddRange((from DataRow dr in dataTable.Rows
                                                  select
                                                    new NotificationChannelForAlarm
                                                    {
                                                        Id = Convert.ToString(dr["Id"]),
                                                        channelId = Convert.ToString(dr["NotificationChannelId"]),
                                                        serializedAlarmPropertyValue = Convert.ToString(dr["AlarmPropertiesValues"])
                                                    }));
            }

            return notificationChannelList;
        }

        /// <summary>
        /// Overwrites the stored property values of one alarm-channel row, located by its own Id
        /// rather than by channel.
        /// </summary>
        internal static void UpdateAlarmPropertiesValues(NotificationChannelForAlarm notificationChannelForAlarm)
        {
            using (TransactionScope ts = DatabaseManager.CreateTransactionScope())
            {
                // The bound value comes from serializedAlarmPropertyValue and lands in the
                // AlarmPropertiesValues column, although the parameter is named
                // @AlarmPropertiesSchema.
                string query = string.Format("UPDATE {0} SET [AlarmPropertiesValues] = @AlarmPropertiesSchema WHERE [Id] = @Id", SqlTableNames.selvetro_alert_notify_AlarmNotificationChannel);
                using (SqlConnection sqlcon = new SqlConnection(RenreTroConnectionString))
                {
                    sqlcon.Open();
                    using (SqlCommand sqlCommand = new SqlCommand(query, sqlcon))
                    {
                        sqlCommand.Parameters.Add("@Id", SqlDbType.UniqueIdentifier).Value = Guid.Parse(notificationChannelForAlarm.Id);
                        sqlCommand.Parameters.Add("@AlarmPropertiesSchema", SqlDbType.NVarChar).Value = notificationChannelForAlarm.serializedAlarmPropertyValue;
                        int rowsAffected = sqlCommand.ExecuteNonQuery();
                    }
                }

                ts.Complete();
            }
        }

        /// <summary>
        /// Removes a channel together with its ToBeNotified rows.
        /// </summary>
        internal static void DeleteNotificationChannel(string channelId)
        {
            using (TransactionScope ts = DatabaseManager.CreateTransactionScope())
            {
                // Both DELETE statements are concatenated into one batch sharing the single
                // @ChannelId parameter; the ToBeNotified rows go first, and because the batch runs
                // inside the scope either both deletions commit or neither does.
                string query = string.Format(" DELETE FROM {0} WHERE [ChannelId] = @ChannelId ", SqlTableNames.selvetro_alert_notify_ToBeNotified);
                query += string.Format(" DELETE FROM {0} WHERE [ChannelId] = @ChannelId ", SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel);

                using (SqlConnection sqlcon = new SqlConnection(RenreTroConnectionString))
                {
                    sqlcon.Open();
                    using (SqlCommand sqlCommand = new SqlCommand(query, sqlcon))
                    {
                        sqlCommand.Parameters.Add("@ChannelId", SqlDbType.UniqueIdentifier).Value = Guid.Parse(channelId);
                        sqlCommand.ExecuteNonQuery();
                    }
                }

                ts.Complete();
            }
        }

        /// <summary>
        /// Looks up the alarm mapped to a named monitor in one environment; TOP 1 means the
        /// returned list holds at most one entry.
        /// </summary>
        internal static ConfiguredAlarms GetConfiguredAlarmsForMonitor(string environmentId, string monitorName)
        {
            ConfiguredAlarms configuredAlarms = new ConfiguredAlarms();
            // The join requires the monitor and alarm to share the environment as well as the
            // alarm id, so a monitor pointing at an alarm from another environment yields nothing.
            string sqlQuery = "SELECT TOP 1 alarm.Id,alarm.Name,monitor.MonitorGroupName from " +
                                string.Format("{0} monitor JOIN {1} alarm ", SqlTableNames.selvetro_alert_Monitor, SqlTableNames.selvetro_alert_Alarm) +
                                "ON monitor.EnvironmentId = alarm.EnvironmentId AND monitor.AlarmId = alarm.Id WHERE monitor.EnvironmentId = @EnvironmentId And monitor.MonitorName = @MonitorName";


            using (SqlConnection sqlcon = new SqlConnection(RenreTroConnectionString))
            {
                sqlcon.Open();
                using (SqlCommand sqlCommand = new SqlCommand(sqlQuery, sqlcon))
                {
                    sqlCommand.Parameters.Add("@EnvironmentId", SqlDbType.NVarChar).Value = environmentId;
                    sqlCommand.Parameters.Add("@MonitorName", SqlDbType.NVarChar).Value = monitorName;
                    SqlDataReader reader = sqlCommand.ExecuteReader();

                    if (reader != null || reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // The hard casts expect a uniqueidentifier Id and non-NULL Name and
                            // MonitorGroupName; a NULL in any of them makes the cast throw.
                            var alarmId = (Guid)reader["Id"];

                            var configuredAlarm = new ConfiguredAlarm()
                            {
                                alarmId = alarmId.ToString(),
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
        /// Deletes every monitor row of the given group type and group name, across all
        /// environments, and returns true whenever no exception is thrown.
        /// </summary>
        internal static bool RemoveMonitorMapping(SupportedMonitorGroup supportedMonitorGroup, string monitorGroupName)
        {
            using (TransactionScope ts = DatabaseManager.CreateTransactionScope())
            {
                string query = string.Format(" DELETE FROM {0} WHERE [MonitorGroupType] = @MonitorGroupType and MonitorGroupName = @MonitorGroupName ", SqlTableNames.selvetro_alert_Monitor);

                using (SqlConnection sqlcon = new SqlConnection(RenreTroConnectionString))
                {
                    sqlcon.Open();
                    using (SqlCommand sqlCommand = new SqlCommand(query, sqlcon))
                    {
                        // The group type is matched by the ToString text of supportedMonitorGroup,
                        // so stored values must use exactly that text.
                        sqlCommand.Parameters.Add("@MonitorGroupType", SqlDbType.NVarChar).Value = supportedMonitorGroup.ToString();
                        sqlCommand.Parameters.Add("@MonitorGroupName", SqlDbType.NVarChar).Value = monitorGroupName;
                        sqlCommand.ExecuteNonQuery();
                    }
                }

                ts.Complete();
            }

            return true;
        }

        /// <summary>
        /// Lists the enabled event-log servers for an environment; disabled servers are filtered
        /// out in SQL.
        /// </summary>
        public static MoniteredServersList GetMonitoredEventLogServers(string environmentId)
        {
            string sqlQuery = string.Format("select [ServerName],[ServerType] from {0} where [IsEnabled]=1 And [EnvironmentId]=@EnvironmentId", SqlTableNames.selvetro_ev_MonitoredServers);

            var monitoredServersList = new MoniteredServersList();
            using (SqlConnection sqlcon = new SqlConnection(RenreTroConnectionString))
            {
                sqlcon.Open();
                using (SqlCommand sqlCommand = new SqlCommand(sqlQuery, sqlcon))
                {
                    sqlCommand.Parameters.Add("@EnvironmentId", SqlDbType.NVarChar).Value = environmentId;
                    SqlDataReader reader = sqlCommand.ExecuteReader();

                    if (reader != null || reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // Casts require non-NULL ServerName and ServerType; a NULL in either
                            // column throws.
                            monitoredServersList.Add(new MoniteredServer
                            {
                                serverName = (string)reader["ServerName"],
                                type = (string)reader["ServerType"]
                            });
                        }
                    }
                }
            }

            return monitoredServersList;
        }

        /// <summary>
        /// Counts transmitted alert emails per alarm name within a requested window, with the
        /// window shifted back by the range length.
        /// </summary>
        public static AlarmCountList GetAlertEmailTriggeredCount(DownAlertsCountRequest DownAlertsCountRequest)
        {
            // Remains 0 for any range other than "day", "week" or "month", in which case the
            // window below is used unshifted.
            int timespan = 0;

            // Despite its name, this variable holds the result list that is returned.
            var query = new AlarmCountList();

            switch (DownAlertsCountRequest.dateTimeRange.range)
            {
                case "day":
                    timespan = 1;
                    break;
                case "week":
                    timespan = 7;
                    break;
                case "month":
                    timespan = 30;
                    break;
            }

            // Both bounds move back by the same number of days, so the window keeps its width.
            // Example: range "week" with from and to ten and three days ago queries from seventeen
            // to ten days ago; Convert.ToDateTime throws if either string is not a parseable date.
            DateTime dateTimeRangeFrom = Convert.ToDateTime(DownAlertsCountRequest.dateTimeRange.from).AddDays(-1 * timespan);
            DateTime dateTimeRangeTo = Convert.ToDateTime(DownAlertsCountRequest.dateTimeRange.to).AddDays(-1 * timespan);
            // count(*) is grouped by alarm name, and both bounds are inclusive because of the <=
            // and >= comparisons on SentDateTime.
            string sqlQuery = "SELECT count(*) as TriggerCount,alarmhistory.AlarmName from " +
                                string.Format("{0} alarmhistory JOIN {1} alarm ", SqlTableNames.selvetro_alert_History_Email, SqlTableNames.selvetro_alert_Alarm) +
                                "ON alarmhistory.EnvironmentId = alarm.EnvironmentId AND alarmhistory.AlarmId = alarm.Id " +
                                "WHERE alarmhistory.EnvironmentId = @EnvironmentId AND SentDateTime <= @dateTimeRangeTo AND SentDateTime >= @dateTimeRangeFrom " +
                                "AND IsTransmitted = '1' group by alarmhistory.AlarmName";

            using (SqlConnection sqlcon = new SqlConnection(RenreTroConnectionString))
            {
                sqlcon.Open();
                using (SqlCommand sqlCommand = new SqlCommand(sqlQuery, sqlcon))
                {
                    sqlCommand.Parameters.Add("@EnvironmentId", SqlDbType.NVarChar).Value = DownAlertsCountRequest.environmentId;
                    sqlCommand.Parameters.Add("@dateTimeRangeTo", SqlDbType.DateTime).Value = dateTimeRangeTo;
                    sqlCommand.Parameters.Add("@dateTimeRangeFrom", SqlDbType.DateTime).Value = dateTimeRangeFrom;
                    SqlDataReader reader = sqlCommand.ExecuteReader();

                    if (reader != null || reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // count(*) comes back as an int, so the direct cast holds;
                            // isTransmitted is set to true because the query only counts rows with
                            // IsTransmitted = '1'.
                            query.Add(new AlarmCount
                            {
                                alertCount = (int)reader["TriggerCount"],
                                alarmName = (string)reader["AlarmName"],
                                isTransmitted = true
                            });
                        }
                    }
                }
            }

            return query;
        }
    }
}
