/*
 * Stores and reads alert-monitoring data in the RenreTro database: the notification channels
 * attached to an alarm, the serialized monitor configurations keyed by environment, alarm, monitor
 * group and monitor name, each environment's business holiday calendar, and the group dashboard
 * setting. The public and internal overloads first turn an alarm name (through GetAlarmId) or an
 * alarm id string into a Guid, then hand off to the Guid overloads. Writes open their own
 * SqlConnection from RenreTroConnectionString inside using blocks. Reads build a parameterized
 * SqlCommand and pass it to a new DatabaseManager, which receives the same connection string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using XmlSerializerHelper = SELVETRO.Plugin.Common.XmlSerializerHelper;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    public partial class MonitoringDb

    {
        /// <summary>
        /// Adds one channel row for an alarm in an environment, storing the channel's serialized
        /// property values next to it. Every call writes a fresh Guid as the row Id and nothing
        /// checks for an existing alarm/channel pair, so calling it twice for the same channel
        /// leaves two rows.
        /// </summary>
        static void InsertAlarmNotificationChannel(string environmentId, Guid alarmId, NotificationChannelForAlarm channel)
        {
            string insertQuery = $"INSERT INTO {SqlTableNames.selvetro_alert_notify_AlarmNotificationChannel} ([Id],[EnvironmentId],[AlarmId],[AlarmPropertiesValues],[NotificationChannelId]) VALUES (@id,@environmentId,@alarmId,@alarmPropertiesValues,@notificationChannelId)";

            using (SqlConnection connection = new SqlConnection(RenreTroConnectionString))
            {
                connection.Open();

                using (SqlCommand command = new SqlCommand(insertQuery))
                {
                    command.CommandType = CommandType.Text;
                    command.Connection = connection;

                    command.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                    command.Parameters["@id"].Value = Guid.NewGuid();
                    command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    // SqlGuid.Parse throws FormatException when environmentId or channel.channelId
                    // is not in GUID format, and that happens before ExecuteNonQuery runs, so
                    // nothing is inserted.
                    command.Parameters["@environmentId"].Value = System.Data.SqlTypes.SqlGuid.Parse(environmentId);
                    command.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
                    command.Parameters["@alarmId"].Value = System.Data.SqlTypes.SqlGuid.Parse(alarmId.ToString());
                    command.Parameters.Add("@alarmPropertiesValues", SqlDbType.NVarChar);
                    command.Parameters["@alarmPropertiesValues"].Value = channel.serializedAlarmPropertyValue;
                    command.Parameters.Add("@notificationChannelId", SqlDbType.UniqueIdentifier);
                    command.Parameters["@notificationChannelId"].Value = System.Data.SqlTypes.SqlGuid.Parse(channel.channelId);

                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Reads the channels attached to one alarm in one environment and returns them as a
        /// NotificationChannelForAlarmList, each with the logo URL from the global channel table.
        /// It returns an empty list, never null, when no rows match.
        /// </summary>
        static NotificationChannelForAlarmList GetAlarmNotificationChannelForAlamList(string environmentId, string alarmId)
        {

            // The inner join drops any alarm channel row whose NotificationChannelId has no
            // matching ChannelId in the global channel table, so those channels are not returned.
            var command = new SqlCommand(
                $"select anc.NotificationChannelId, anc.AlarmPropertiesValues, gnc.LogoUrl from {SqlTableNames.selvetro_alert_notify_AlarmNotificationChannel} anc " +
                $"join {SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel} gnc on anc.NotificationChannelId = gnc.ChannelId " +
                $"where anc.EnvironmentId = @environmentId and anc.AlarmId=@alarmId");
            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            command.Parameters["@environmentId"].Value = System.Data.SqlTypes.SqlGuid.Parse(environmentId);
            command.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
            command.Parameters["@alarmId"].Value = System.Data.SqlTypes.SqlGuid.Parse(alarmId);

            DatabaseManager databaseManager = new DatabaseManager();
            var dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, command);

            NotificationChannelForAlarmList channelList = new NotificationChannelForAlarmList();

            if (dt.Rows != null && dt.Rows.Count > 0)
            {
                // Convert.ToString turns a DBNull column into an empty string, so a null LogoUrl
                // or AlarmPropertiesValues comes back as "" and not as null.
                channelList.AddRange(dt.Rows.Cast<DataRow>().Select(dr => new NotificationChannelForAlarm
                {
                    channelId = Convert.ToString(dr["NotificationChannelId"]),
                    serializedAlarmPropertyValue = Convert.ToString(dr["AlarmPropertiesValues"]),
                    logoUrl = Convert.ToString(dr["LogoUrl"]),
                }));
            }
            return channelList;
        }

        /// <summary>
        /// Looks up the alarm's Guid by its name within the environment, then forwards to the
        /// overload that takes the Guid.
        /// </summary>
        internal static string GetAlertMonitorSerializedConfig(BizTalkEnvironmentSetting environment, UserAlarm alarm, string monitorGroupType, string monitorGroupName, string monitorName)
        {
            Guid alarmId = GetAlarmId(alarm.name, environment);

            return GetAlertMonitorSerializedConfig(environment, monitorGroupType, monitorGroupName, monitorName,
                                        alarmId);
        }

        /// <summary>
        /// Accepts the alarm id as text. A null or empty string raises ArgumentOutOfRangeException.
        /// Any other text that is not a GUID raises FormatException from the Guid constructor.
        /// </summary>
        internal static string GetAlertMonitorSerializedConfig(BizTalkEnvironmentSetting environment, string alarmId, string monitorGroupType, string monitorGroupName, string monitorName)
        {
            if (string.IsNullOrEmpty(alarmId))
            {
                var message = alarmId + " is not a valid alarm id.";
                throw new ArgumentOutOfRangeException("alarmId", message);
            }
            return GetAlertMonitorSerializedConfig(environment, monitorGroupType, monitorGroupName, monitorName,
                                                   new Guid(alarmId));
        }


        /// <summary>
        /// Returns the serialized configurations that other alarms in the same environment hold for
        /// the same monitor, identified by group type, group name and monitor name. Rows for the
        /// given alarm are left out by the &lt;&gt; filter. The result is an empty list, not null,
        /// when no rows match.
        /// </summary>
        internal static List<string> GetAllAlertMonitorSerializedConfigsExceptThisAlarm(string alarmId,
                                                                                BizTalkEnvironmentSetting environment,
                                                                                string monitorGroupType,
                                                                                string monitorGroupName, string monitorName)
        {
            string selectQuery = $"SELECT SerializedMonitorConfig FROM " +
                               $"{ SqlTableNames.selvetro_alert_Monitor} WHERE [AlarmId] <> @alarmId AND [EnvironmentId]" +
                               $"= @environmentId AND [MonitorGroupType] = @monitorGroupType AND " +
                               $"[MonitorGroupName] = @monitorGroupName AND [MonitorName] = @monitorName";
            var command = new SqlCommand(selectQuery);
            command.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
            // The SqlGuid string constructor throws FormatException when alarmId is not a GUID, so
            // a bad id fails before any query is sent.
            command.Parameters["@alarmId"].Value = new System.Data.SqlTypes.SqlGuid(alarmId);
            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            command.Parameters["@environmentId"].Value = new System.Data.SqlTypes.SqlGuid(environment.id);
            command.Parameters.Add("@monitorGroupType", SqlDbType.NVarChar);
            command.Parameters["@monitorGroupType"].Value = monitorGroupType;
            command.Parameters.Add("@monitorGroupName", SqlDbType.NVarChar);
            command.Parameters["@monitorGroupName"].Value = monitorGroupName;
            command.Parameters.Add("@monitorName", SqlDbType.NVarChar);
            command.Parameters["@monitorName"].Value = monitorName;

            DatabaseManager databaseManager = new DatabaseManager();
            var result = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, command);
            var serConfigs = new List<string>();

            if (result.Rows != null && result.Rows.Count > 0)
            {
                serConfigs.AddRange(result.Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr["SerializedMonitorConfig"])));
            }
            return serConfigs;

        }

        /// <summary>
        /// Returns the holiday calendar setting for an environment, or null when the table has no
        /// row for it. Only the first returned row is read.
        /// </summary>
        public static EnvironmentBusinessHolidayCalendar GetEnvironmentBusinessHolidayCalendar(string environmentId)
        {
            EnvironmentBusinessHolidayCalendar environmentBusinessHolidayCalendar = null;

            string selectQuery = $"SELECT  CalendarId,ExcludedAlarms " +
                $"FROM {SqlTableNames.selvetro_alert_BusinessHolidayCalendar} " +
                $"WHERE [EnvironmentId] = @environmentId";
            var command = new SqlCommand(selectQuery);
            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            command.Parameters["@environmentId"].Value = new System.Data.SqlTypes.SqlGuid(environmentId);
            DatabaseManager databaseManager = new DatabaseManager();
            var result = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, command);

            if (result.Rows != null && result.Rows.Count > 0)
            {
                var dataRow = result.Rows[0];
                environmentBusinessHolidayCalendar = new EnvironmentBusinessHolidayCalendar();
                environmentBusinessHolidayCalendar.environmentId = environmentId;
                // ExcludedAlarms is read back with the UTF-32 XML deserializer into a StringList.
                // ManageAlertBusinessHolidayCalendar writes this column from
                // XmlSerializerHelper.Serialize(...).OuterXml.
                environmentBusinessHolidayCalendar.excludedAlarms = XmlSerializerHelper.DeserializeUTF32<StringList>(Convert.ToString(dataRow["ExcludedAlarms"]));
                // A NULL CalendarId leaves businessHolidayCalendarId unset on the returned object,
                // so callers have to handle a calendar record that has exclusions but no calendar.
                if (dataRow["CalendarId"] != DBNull.Value)
                {
                    environmentBusinessHolidayCalendar.businessHolidayCalendarId = Convert.ToInt32(dataRow["CalendarId"]);
                }

            }

            return environmentBusinessHolidayCalendar;


        }

        /// <summary>
        /// Saves an environment's holiday calendar as an upsert and returns true once the statement
        /// has run. Database errors are not caught here, so they reach the caller as exceptions and
        /// false is never returned.
        /// </summary>
        public static bool ManageAlertBusinessHolidayCalendar(EnvironmentBusinessHolidayCalendar environmentBusinessHolidayCalendar)
        {

            string insertQuery = $"INSERT INTO {SqlTableNames.selvetro_alert_BusinessHolidayCalendar } " +
                                $"([EnvironmentId],[CalendarId],[ExcludedAlarms]) VALUES (@environmentId,@calendarId,@excludedAlarms)";
            string updateQuery = $"UPDATE {SqlTableNames.selvetro_alert_BusinessHolidayCalendar } " +
                $"SET  CalendarId=@calendarId, ExcludedAlarms=@excludedAlarms " +
                $"WHERE EnvironmentId=@environmentId";

            // The existence check runs a separate query on its own connection before the write,
            // which decides between UPDATE and INSERT. The two steps do not share a transaction,
            // so two concurrent saves for a new environment can both pick INSERT.
            var query = GetEnvironmentBusinessHolidayCalendar(environmentBusinessHolidayCalendar.environmentId) != null ?
                        updateQuery : insertQuery;

            using (SqlConnection connection = new SqlConnection(RenreTroConnectionString))
            {
                connection.Open();
                using (SqlCommand command = new SqlCommand(query))
                {
                    command.CommandType = CommandType.Text;
                    command.Connection = connection;

                    command.Parameters.Add("@environmentId", SqlDbType.NVarChar);
                    command.Parameters["@environmentId"].Value = environmentBusinessHolidayCalendar.environmentId;
                    command.Parameters.Add("@calendarId", SqlDbType.Int);
                    // A null calendar id is written as DBNull, which clears CalendarId on update.
                    // GetEnvironmentBusinessHolidayCalendar then returns the record with no
                    // calendar id set.
                    if (environmentBusinessHolidayCalendar.businessHolidayCalendarId != null)
                    {

                        command.Parameters["@calendarId"].Value = environmentBusinessHolidayCalendar.businessHolidayCalendarId;
                    }
                    else
                    {
                        command.Parameters["@calendarId"].Value = DBNull.Value;
                    }

                    command.Parameters.Add("@excludedAlarms", SqlDbType.NText);
                    command.Parameters["@excludedAlarms"].Value = XmlSerializerHelper.Serialize(environmentBusinessHolidayCalendar.excludedAlarms).OuterXml;

                    command.ExecuteNonQuery();
                    return true;
                }
            }
        }

        /// <summary>
        /// Deletes the holiday calendar row for an environment. It returns true when the delete
        /// runs, even if no row matched. Any exception, including a failed connection, is caught
        /// and turned into false.
        /// </summary>
        public static bool DeleteAlertBusinessHolidayCalendar(string environmentId)
        {
            string query = $"DELETE FROM {SqlTableNames.selvetro_alert_BusinessHolidayCalendar} " +
                $"where EnvironmentId=@environmentId";

            try
            {
                using (SqlConnection connection = new SqlConnection(RenreTroConnectionString))
                {
                    connection.Open();
                    using (SqlCommand command = new SqlCommand(query))
                    {
                        command.CommandType = CommandType.Text;
                        command.Connection = connection;

                        command.Parameters.Add("@environmentId", SqlDbType.NVarChar);
                        // A null environmentId is sent as an empty string, not as NULL, so the
                        // WHERE clause matches no real environment row.
                        command.Parameters["@environmentId"].Value = (object)environmentId ?? string.Empty;

                        command.ExecuteNonQuery();
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Resolves the alarm Guid from its name, then forwards to the Guid overload. isNewMap is
        /// filled by that overload and passed back unchanged.
        /// </summary>
        public static bool ManageAlertMonitorConfig(string domainName, string userName, BizTalkEnvironmentSetting environment, UserAlarm alarm, string monitorGroupType, string monitorGroupName, string monitorName, string serializedMonitorConfig, out bool isNewMap)
        {
            Guid alarmId = GetAlarmId(alarm.name, environment);

            var res = ManageAlertMonitorConfig(domainName, userName, environment, monitorGroupType, monitorGroupName, monitorName, serializedMonitorConfig, alarmId, out isNewMap);
            return res;

        }

        /// <summary>
        /// Parses alarmId with the Guid constructor, which throws ArgumentNullException for null
        /// and FormatException for text that is not a GUID, then forwards with isNewMap passed
        /// through.
        /// </summary>
        public static bool ManageAlertMonitorConfig(string domainName, string userName, BizTalkEnvironmentSetting environment, string alarmId, string monitorGroupType, string monitorGroupName, string monitorName, string serializedMonitorConfig, out bool isNewMap)
        {
            var res = ManageAlertMonitorConfig(domainName, userName, environment, monitorGroupType, monitorGroupName, monitorName, serializedMonitorConfig, new Guid(alarmId), out isNewMap);
            return res;
        }

        /// <summary>
        /// Resolves the alarm Guid by name and forwards the removal to the Guid overload. The
        /// comment parameter is accepted but never passed on, and the result of the overload is
        /// discarded.
        /// </summary>
        internal static void RemoveAlertMonitorSerializedConfig(BizTalkEnvironmentSetting environment, UserAlarm alarm, string monitorGroupType, string monitorGroupName, string monitorName, string comment)
        {
            Guid alarmId = GetAlarmId(alarm.name, environment);

            RemoveAlertMonitorSerializedConfig(environment, monitorGroupType, monitorGroupName, monitorName, alarmId);
        }

        /// <summary>
        /// Parses the alarm id text into a Guid and returns the result of the Guid overload.
        /// </summary>
        public static bool RemoveAlertMonitorSerializedConfig(BizTalkEnvironmentSetting environment, string alarmId, string monitorGroupType, string monitorGroupName, string monitorName)
        {
            return RemoveAlertMonitorSerializedConfig(environment, monitorGroupType, monitorGroupName, monitorName, new Guid(alarmId));
        }

        /// <summary>
        /// Lists the distinct MonitorGroupName values of monitors whose group type is 'Application'
        /// in the given environment. A null environment id is sent as an empty string and matches
        /// no rows.
        /// </summary>
        internal static List<string> GetApplicationsWithMonitoring(BizTalkEnvironmentSetting environment)
        {
            string query = $"SELECT DISTINCT MonitorGroupName FROM {SqlTableNames.selvetro_alert_Monitor} WHERE MonitorGroupType = 'Application' AND [EnvironmentId] = @environmentId ";
            DatabaseManager databaseManager = new DatabaseManager();
            var command = new SqlCommand(query);
            command.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            command.Parameters["@environmentId"].Value = (object)environment.id ?? string.Empty;
            return databaseManager.ExecuteSQLQueryToList(RenreTroConnectionString, command, "MonitorGroupName");
        }
        /// <summary>
        /// Deletes every monitor row whose MonitorGroupName equals one of the given names. The
        /// delete is not limited by environment or by MonitorGroupType.
        /// </summary>
        internal static void RemoveOrphanedApplications(List<string> applicationNames)
        {
            // An empty list is replaced by a single empty-string name because SQL Server rejects
            // an empty IN (). For an empty input, the statement then only removes rows whose group
            // name is the empty string.
            var names = applicationNames.Count > 0 ? applicationNames : new List<string> { string.Empty };

            using (SqlConnection connection = new SqlConnection(RenreTroConnectionString))
            {
                connection.Open();
                using (SqlCommand command = connection.CreateCommand())
                {
                    var parameterNames = new List<string>();
                    // One parameter is made per name, so the values are never spliced into the
                    // SQL. For ["A", "B"], the IN list becomes
                    // (@applicationName0,@applicationName1). Null names are sent as empty strings.
                    for (int i = 0; i < names.Count; i++)
                    {
                        string parameterName = "@applicationName" + i;
                        parameterNames.Add(parameterName);
                        command.Parameters.Add(parameterName, SqlDbType.NVarChar);
                        command.Parameters[parameterName].Value = (object)names[i] ?? string.Empty;
                    }
                    string query = $"DELETE FROM {SqlTableNames.selvetro_alert_Monitor} WHERE MonitorGroupName in ({string.Join(",", parameterNames)})";
                    command.CommandText = query;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Loads all serialized configurations for this monitor name in the environment, across all
        /// alarms and groups, and lets GetArtificatCount turn that list into the returned count.
        /// </summary>
        internal static int GetMonitoringArtificatCount(BizTalkEnvironmentSetting environment, string monitorName)
        {
            string query = $"SELECT [SerializedMonitorConfig] FROM {SqlTableNames.selvetro_alert_Monitor} WHERE [MonitorName] = @monitorName AND [EnvironmentId] = @environmentId";
            DatabaseManager databaseManager = new DatabaseManager();
            var command = new SqlCommand(query);
            command.Parameters.Add("@monitorName", SqlDbType.NVarChar);
            command.Parameters["@monitorName"].Value = (object)monitorName ?? string.Empty;
            command.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            command.Parameters["@environmentId"].Value = (object)environment.id ?? string.Empty;
            var res = databaseManager.ExecuteSQLQueryToList(RenreTroConnectionString, command, "SerializedMonitorConfig");
            return GetArtificatCount(res, monitorName);
        }
        /// <summary>
        /// Runs the same query as GetMonitoringArtificatCount, then passes the configurations, the
        /// monitor name and expectedState to GetMappedArtifactsByType. Its result is returned as an
        /// untyped object.
        /// </summary>
        internal static object GetMonitoringArtifacts(BizTalkEnvironmentSetting environment, string monitorName, string expectedState)
        {
            string query = $"SELECT [SerializedMonitorConfig] FROM {SqlTableNames.selvetro_alert_Monitor} WHERE [MonitorName] = @monitorName AND [EnvironmentId] = @environmentId";
            DatabaseManager databaseManager = new DatabaseManager();
            var command = new SqlCommand(query);
            command.Parameters.Add("@monitorName", SqlDbType.NVarChar);
            command.Parameters["@monitorName"].Value = (object)monitorName ?? string.Empty;
            command.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            command.Parameters["@environmentId"].Value = (object)environment.id ?? string.Empty;
            var res = databaseManager.ExecuteSQLQueryToList(RenreTroConnectionString, command, "SerializedMonitorConfig");
            var artifacts = GetMappedArtifactsByType(res, monitorName, expectedState);
            return artifacts;
        }


        /// <summary>
        /// Returns the Id of the alarm with this name in the environment as text, or an empty
        /// string when no such alarm exists. Callers test for existence by checking for an empty
        /// result. TOP 1 keeps only one Id when names repeat.
        /// </summary>
        public static string CheckAlarmExistorNot(string alarmName, string environmentId)
        {
            string requiredAlarmId = string.Empty;
            string selectQuery = $"SELECT TOP 1 [Id] from {SqlTableNames.selvetro_alert_Alarm} " +
                                $"WHERE [Name] = @alarmName AND [EnvironmentId]=@environmentId";
            DatabaseManager databaseManager = new DatabaseManager();
            var command = new SqlCommand(selectQuery);
            command.Parameters.Add("@alarmName", SqlDbType.NVarChar);
            command.Parameters["@alarmName"].Value = (object)alarmName ?? string.Empty;
            command.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            command.Parameters["@environmentId"].Value = (object)environmentId ?? string.Empty;
            var result = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, command);

            if (result.Rows != null && result.Rows.Count > 0)
            {
                return requiredAlarmId = Convert.ToString(result.Rows[0]["Id"]);
            }
            return requiredAlarmId;
        }
        /// <summary>
        /// Reads the stored dashboard settings value for the environment and returns null when
        /// ExecuteScalar yields null.
        /// </summary>
        public static string GetBizTalkGroupDashboardConfiguration(BizTalkEnvironmentSetting environment)
        {
            // The setting key is a constant placed into the SQL text by string.Format, and only
            // the environment id is sent as a parameter. TOP(1) means at most one SettingValue is
            // read.
            SqlCommand command =
                new SqlCommand(
                    string.Format(
                        "SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}' and EnvironmentId=@environmentId",
                        SqlTableNames.selvetro_alert_AdditionalMonitoringSections,
                        AdditionalMonitoringSections.BIZTALK_GROUP_DASHBOARD_SETTINGS));

            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            command.Parameters["@environmentId"].Value = new System.Data.SqlTypes.SqlGuid(environment.id);

            DatabaseManager dbManager = new DatabaseManager();
            var res = dbManager.ExecuteScalar(RenreTroConnectionString, command);
            if (res == null) return null;
            // The direct cast assumes SettingValue comes back as a string, so a DBNull value would
            // throw InvalidCastException here instead of returning null.
            return (string)res;
        }
    }
}
