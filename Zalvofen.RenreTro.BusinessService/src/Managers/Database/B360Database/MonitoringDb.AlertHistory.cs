/*
 * Reads and writes alert-related rows in the monitoring database, one environment at a time. The
 * history readers build a SELECT with a TOP limit and an optional caller-supplied filter, bind the
 * environment id as a uniqueidentifier parameter, run it through DatabaseManager and map each
 * DataRow to an entity, newest first. The latest monitoring results come from a stored procedure
 * whose XML payload is deserialized row by row, and the private error/warning counter walks that
 * result tree. The remaining methods count alarms, list alarm names, upsert the group dashboard
 * settings XML under a fixed key and toggle the disabled flag on global alarms. Every method
 * creates its own DatabaseManager or connection, so no state carries over between calls.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using XmlSerializerHelper = SELVETRO.Plugin.Common.XmlSerializerHelper;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    public partial class MonitoringDb
    {
        /// <summary>
        /// To find any alarms are configured
        /// </summary>
        /// <returns></returns>
        internal static bool IsAnyAlarmsConfigured()
        {
            // count(*) runs over the whole alarm table with no environment filter, so an alarm in
            // any environment makes this return true.
            string query = string.Format("SELECT count(*) FROM {0}", SqlTableNames.selvetro_alert_Alarm);

            DatabaseManager databaseManager = new DatabaseManager();
            // ExecuteScalar yields the first column of the first row, and for count(*) that value
            // is an int, which is why the cast below holds.
            var result = databaseManager.ExecuteScalar(RenreTroConnectionString, query);

            // A DBNull result returns false, and a count of zero also falls through to false; only
            // a positive count returns true.
            if (result is DBNull)
                return false;
            if ((int)result > 0)
                return true;
            return false;
        }

        #region Get the Alert History

        /// <summary>
        /// Get the Alert History By Email
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="whereClause"></param>
        /// <param name="maximumMatches"></param>
        /// <returns></returns>
        internal static AlertHistoryByEmailCollection GetAlertHistoryByEmail(BizTalkEnvironmentSetting setting, String whereClause, int maximumMatches)
        {
            // There are two query shapes. With no filter, only the environment condition applies.
            // Otherwise whereClause is inserted verbatim before the environment condition and
            // joined with AND, so it must be a complete SQL predicate over this table's columns.
            // For example, "IsTransmitted = 0" produces "WHERE IsTransmitted = 0 AND EnvironmentId
            // = @environmentId".
            string query;
            if (string.IsNullOrEmpty(whereClause))
            {
                // TOP(maximumMatches) is combined with ORDER BY CreatedDateTime DESC, so the
                // newest rows are kept. maximumMatches is formatted into the text, so 50 becomes
                // TOP(50).
                query = string.Format("SELECT TOP({0}) [AlarmName],[EmailAddress],[EmailSubject],[CreatedDateTime],[SentDateTime],[IsTransmitted] FROM {1} WHERE EnvironmentId=@environmentId ORDER BY [CreatedDateTime] DESC ", maximumMatches, SqlTableNames.selvetro_alert_History_Email);
            }
            else
            {
                query = string.Format("SELECT TOP({0}) [AlarmName],[EmailAddress],[EmailSubject],[CreatedDateTime],[SentDateTime],[IsTransmitted] FROM {1} WHERE {2} AND EnvironmentId = @environmentId ORDER BY [CreatedDateTime] DESC ", maximumMatches, SqlTableNames.selvetro_alert_History_Email, whereClause);
            }

            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            // The environment id is bound as a parameter rather than formatted into the text; only
            // the limit and the filter are part of the SQL string.
            cmd.Parameters["@environmentId"].Value = new SqlGuid(setting.id);
            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            AlertHistoryByEmailCollection alertHistoryByEmailObj = new AlertHistoryByEmailCollection();
            // When nothing matches, an empty collection is returned rather than null, so callers
            // can enumerate the result without a null check.
            if (dt.Rows != null && dt.Rows.Count > 0)
            {
                foreach (DataRow alertHistory in dt.Rows)
                {
                    // Convert.ToString turns DBNull into an empty string, so missing text columns
                    // become "" instead of throwing. CreatedDateTime is passed to the helper
                    // without a DBNull check.
                    AlertHistoryByEmail alertHistoryModel = new AlertHistoryByEmail
                    {
                        alertName = Convert.ToString(alertHistory["AlarmName"]),
                        emailAddress = Convert.ToString(alertHistory["EmailAddress"]),
                        emailSubject = Convert.ToString(alertHistory["EmailSubject"]),
                        createdTime = Helper.ConvertToUTCDateTimeString(alertHistory["CreatedDateTime"])
                    };

                    // An email that has not been sent has no SentDateTime. In that case Helper's
                    // base UTC string is used, so sendTime is always filled.
                    if (alertHistory["SentDateTime"] != DBNull.Value)
                    {
                        alertHistoryModel.sendTime = Helper.ConvertToUTCDateTimeString(alertHistory["SentDateTime"]);
                    }
                    else
                    {
                        alertHistoryModel.sendTime = Helper.GetBaseUTCDateTimeString();
                    }

                    // When IsTransmitted is DBNull, the property keeps its default value.
                    if (alertHistory["IsTransmitted"] != DBNull.Value)
                    {
                        alertHistoryModel.isTransmitted = Convert.ToBoolean(alertHistory["IsTransmitted"]);
                    }
                    alertHistoryByEmailObj.Add(alertHistoryModel);
                }
            }
            return alertHistoryByEmailObj;
        }


        /// <summary>
        /// Reads the notification-channel queue rows for the environment, joined to the
        /// environment, alarm and channel tables to pick up their names. The limit and filter
        /// follow the same rules as GetAlertHistoryByEmail. A column such as EnvironmentId exists
        /// in more than one joined table, so a filter that names it unqualified is ambiguous;
        /// filters need the aliases ANT, AB, AM and ANG.
        /// </summary>
        internal static AlertHistoryByNCCollection GetAlertHistoryByNC(BizTalkEnvironmentSetting setting, String whereClause, int maximumMatches)
        {
            string query;
            if (string.IsNullOrEmpty(whereClause))
            {
                // The INNER JOINs drop any ANT row whose environment, alarm or channel has no
                // matching row, so such entries never appear in this history.
                query = string.Format(@"SELECT TOP({0}) ANT.[Id], ANT.[AlarmId], AM.[Name] AS AlarmName, ANT.[EnvironmentId], AB.[Name] AS EnvironmentName, ANT.[ExecutionId], ANT.[ChannelId], ANG.[ChannelName], ANT.[CreatedDateTime], ANT.[NotificationRequiredType], ANT.[DetectionMessage], 
	   ANT.[IsTransmitted], ANT.[TransmittedTime], ANT.[TransmissionTries], ANT.[ErrorDescription] FROM {1} ANT 
	   INNER JOIN {2} AB ON AB.EnvironmentId = ANT.EnvironmentId
	   INNER JOIN {3} AM ON AM.Id = ANT.AlarmId
	   INNER JOIN {4} ANG ON ANG.ChannelId = ANT.ChannelId WHERE ANT.EnvironmentId=@environmentId ORDER BY ANT.[CreatedDateTime] DESC ",
                            maximumMatches, SqlTableNames.selvetro_alert_notify_ToBeNotified, SqlTableNames.selvetro_admin_BizTalkEnvironment, SqlTableNames.selvetro_alert_Alarm, SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel);
            }
            else
            {
                query = string.Format(@"SELECT TOP({0}) ANT.[Id], ANT.[AlarmId], AM.[Name] AS AlarmName, ANT.[EnvironmentId], AB.[Name] AS EnvironmentName, ANT.[ExecutionId], ANT.[ChannelId], ANG.[ChannelName], ANT.[CreatedDateTime], ANT.[NotificationRequiredType], ANT.[DetectionMessage], 
	   ANT.[IsTransmitted], ANT.[TransmittedTime], ANT.[TransmissionTries], ANT.[ErrorDescription] FROM {1} ANT 
	   INNER JOIN {2} AB ON AB.EnvironmentId = ANT.EnvironmentId
	   INNER JOIN {3} AM ON AM.Id = ANT.AlarmId
	   INNER JOIN {4} ANG ON ANG.ChannelId = ANT.ChannelId WHERE {5} AND ANT.EnvironmentId=@environmentId ORDER BY ANT.[CreatedDateTime] DESC ",
                     maximumMatches, SqlTableNames.selvetro_alert_notify_ToBeNotified, SqlTableNames.selvetro_admin_BizTalkEnvironment, SqlTableNames.selvetro_alert_Alarm, SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel, whereClause);
            }

            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(setting.id);
            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            AlertHistoryByNCCollection alertHistoryByNC = new AlertHistoryByNCCollection();
            if (dt.Rows != null && dt.Rows.Count > 0)
            {
                foreach (DataRow alertHistory in dt.Rows)
                {
                    // Identifier columns are returned as strings. Here CreatedDateTime is checked
                    // for DBNull and falls back to the base UTC string.
                    AlertHistoryByNC alertHistoryModel = new AlertHistoryByNC()
                    {
                        id = Convert.ToString(alertHistory["Id"]),
                        alarmId = Convert.ToString(alertHistory["AlarmId"]),
                        alarmName = Convert.ToString(alertHistory["AlarmName"]),
                        environmentId = Convert.ToString(alertHistory["EnvironmentId"]),
                        environmentName = Convert.ToString(alertHistory["EnvironmentName"]),
                        executionId = Convert.ToString(alertHistory["ExecutionId"]),
                        channelId = Convert.ToString(alertHistory["ChannelId"]),
                        channelName = Convert.ToString(alertHistory["ChannelName"]),
                        createdDateTime = alertHistory["CreatedDateTime"] != DBNull.Value ? Helper.ConvertToUTCDateTimeString(alertHistory["CreatedDateTime"]) : Helper.GetBaseUTCDateTimeString(),
                        notificationRequiredType = Convert.ToString(alertHistory["NotificationRequiredType"]),
                        detectionMessage = Convert.ToString(alertHistory["DetectionMessage"]),
                        errorDescription = Convert.ToString(alertHistory["ErrorDescription"])
                    };

                    // A row that was never transmitted gets the base UTC string, so
                    // transmittedTime is never null.
                    if (alertHistory["TransmittedTime"] != DBNull.Value)
                    {
                        alertHistoryModel.transmittedTime = Helper.ConvertToUTCDateTimeString(alertHistory["TransmittedTime"]);
                    }
                    else
                    {
                        alertHistoryModel.transmittedTime = Helper.GetBaseUTCDateTimeString();
                    }

                    if (alertHistory["IsTransmitted"] != DBNull.Value)
                    {
                        alertHistoryModel.isTransmitted = Convert.ToBoolean(alertHistory["IsTransmitted"]);
                    }
                    // When TransmissionTries is DBNull, transmissionTries keeps its default value.
                    if (alertHistory["TransmissionTries"] != DBNull.Value)
                    {
                        alertHistoryModel.transmissionTries = Convert.ToInt32(alertHistory["TransmissionTries"]);
                    }

                    alertHistoryByNC.Add(alertHistoryModel);
                }
            }
            return alertHistoryByNC;
        }


        /// <summary>
        /// Get the Alert History By SMS
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="whereClause"></param>
        /// <param name="maximumMatches"></param>
        /// <returns></returns>
        internal static AlertHistoryBySMSCollection GetAlertHistoryBySMS(BizTalkEnvironmentSetting setting, String whereClause, int maximumMatches)
        {
            string query;
            if (string.IsNullOrEmpty(whereClause))
            {
                // The TOP limit, optional filter and newest-first ordering work the same way as in
                // GetAlertHistoryByEmail, this time against the SMS history table.
                query = string.Format("SELECT TOP({0}) [AlarmName],[MessageText],[ToNumber],[CreatedDateTime],[SentDateTime],[IsTransmitted],[APIResponse],[ErrorDescription] FROM {1} WHERE EnvironmentId=@environmentId ORDER BY [CreatedDateTime] DESC ", maximumMatches, SqlTableNames.selvetro_alert_History_SMS);
            }
            else
            {
                query = string.Format("SELECT TOP({0}) [AlarmName],[MessageText],[ToNumber],[CreatedDateTime],[SentDateTime],[IsTransmitted],[APIResponse],[ErrorDescription] FROM {1} WHERE {2} AND EnvironmentId = @environmentId ORDER BY [CreatedDateTime] DESC ", maximumMatches, SqlTableNames.selvetro_alert_History_SMS, whereClause);
            }

            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(setting.id);
            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            AlertHistoryBySMSCollection alertHistoryBySMSObj = new AlertHistoryBySMSCollection();
            if (dt.Rows != null && dt.Rows.Count > 0)
            {
                foreach (DataRow alertHistory in dt.Rows)
                {
                    // errorDescription starts as an empty string, so rows without failure details
                    // carry "" rather than a missing value.
                    AlertHistoryBySMS alertHistoryModel = new AlertHistoryBySMS()
                    {
                        alertName = Convert.ToString(alertHistory["AlarmName"]),
                        toNumber = Convert.ToString(alertHistory["ToNumber"]),
                        messageText = Convert.ToString(alertHistory["MessageText"]),
                        createdTime = Helper.ConvertToUTCDateTimeString(alertHistory["CreatedDateTime"]),
                        errorDescription = string.Empty
                    };

                    if (alertHistory["SentDateTime"] != DBNull.Value)
                    {
                        alertHistoryModel.sendTime = Helper.ConvertToUTCDateTimeString(alertHistory["SentDateTime"]);
                    }
                    else
                    {
                        alertHistoryModel.sendTime = Helper.GetBaseUTCDateTimeString();
                    }

                    // Failure details are read only when IsTransmitted is present and false. A
                    // transmitted row, or one with a DBNull flag, leaves apiResponse at its
                    // default and errorDescription empty.
                    if (alertHistory["IsTransmitted"] != DBNull.Value)
                    {
                        bool isTransmitted = Convert.ToBoolean(alertHistory["IsTransmitted"]);
                        alertHistoryModel.isTransmitted = isTransmitted;
                        if (!isTransmitted)
                        {
                            alertHistoryModel.apiResponse = Convert.ToString(alertHistory["APIResponse"]);
                            alertHistoryModel.errorDescription = Convert.ToString(alertHistory["ErrorDescription"]);
                        }
                    }
                    alertHistoryBySMSObj.Add(alertHistoryModel);
                }
            }
            return alertHistoryBySMSObj;
        }


        /// <summary>
        /// Get the System Alert History 
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        internal static SystemAlertHistoryCollection GetSystemAlertHistory(BizTalkEnvironmentSetting setting)
        {
            // This query has no TOP limit and no caller filter, so every system alert row for the
            // environment is returned, newest first.
            string query = string.Format("SELECT [AlertType],[EmailAddress],[EmailSubject],[EmailBody],[Description],[CreatedDateTime] FROM {0} WHERE EnvironmentId=@environmentId ORDER BY [CreatedDateTime] DESC ", SqlTableNames.selvetro_alert_History_System);

            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(setting.id);
            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            SystemAlertHistoryCollection systemAlertHistoryObj = new SystemAlertHistoryCollection();
            if (dt.Rows != null && dt.Rows.Count > 0)
            {
                foreach (DataRow alertHistory in dt.Rows)
                {
                    SystemAlertHistory alertHistoryModel = new SystemAlertHistory()
                    {
                        alertType = alertHistory["AlertType"] != DBNull.Value ? Convert.ToString(alertHistory["AlertType"]) : string.Empty,
                        emailAddress = alertHistory["EmailAddress"] != DBNull.Value ? Convert.ToString(alertHistory["EmailAddress"]) : string.Empty,
                        emailSubject = alertHistory["EmailSubject"] != DBNull.Value ? Convert.ToString(alertHistory["EmailSubject"]) : string.Empty,
                        emailBody = alertHistory["EmailBody"] != DBNull.Value ? Convert.ToString(alertHistory["EmailBody"]) : string.Empty,
                        sendTime = Helper.ConvertToUTCDateTimeString(alertHistory["CreatedDateTime"]),
                        description = alertHistory["Description"] != DBNull.Value ? Convert.ToString(alertHistory["Description"]) : string.Empty,
                    };
                    systemAlertHistoryObj.Add(alertHistoryModel);
                }
            }
            return systemAlertHistoryObj;
        }
        #endregion

        /// <summary>
        /// Get monitoring data for a particular alarm
        /// </summary>
        /// <returns></returns>
        public static MonitoringDataList GetLatestMonitoringData(BizTalkEnvironmentSetting environment, string alarmId)
        {
            // The string is parsed with new Guid. A malformed id throws FormatException and a null
            // id throws ArgumentNullException before any database call is made.
            return GetLatestMonitoringData(environment, new Guid(alarmId));
        }

        /// <summary>
        /// Get monitoring data for a particular alarm
        /// </summary>
        /// <returns></returns>
        internal static MonitoringDataList GetLatestMonitoringData(BizTalkEnvironmentSetting environment, UserAlarm alarm)
        {
            // Uses the alarm's alarmId string, which is parsed the same way and has the same
            // exceptions on malformed or null input.
            return GetLatestMonitoringData(environment, new Guid(alarm.alarmId));
        }

        /// <summary>
        /// Opens a dedicated connection and loads the stored procedure's result into a DataTable.
        /// The connection is disposed before mapping, so the rows are processed disconnected.
        /// </summary>
        private static MonitoringDataList GetLatestMonitoringData(BizTalkEnvironmentSetting environment, Guid alarmId)
        {
            DataTable dt = new DataTable();

            using (SqlConnection conn = new SqlConnection(RenreTroConnectionString))
            {
                //Open new connection object
                conn.Open();
                using (SqlCommand cmd = new SqlCommand("sp_selvetro_alert_GetLatestMonitoringData", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // AddWithValue infers each parameter's SQL type from the .NET value passed in.
                    cmd.Parameters.AddWithValue("@environmentId", environment.id);
                    cmd.Parameters.AddWithValue("@alarmId", alarmId);
                    using (SqlDataReader sqlDataReader = cmd.ExecuteReader())
                    {
                        dt.Load(sqlDataReader);
                    }
                }
            }

            // An empty result set returns a new empty list, never null.
            if (dt.Rows == null || dt.Rows.Count == 0)
                return new MonitoringDataList();

            MonitoringDataList monitoringErrorInfoObj = new MonitoringDataList();
            foreach (DataRow monitorGroupResult in dt.Rows)
            {
                // ExecutionResult holds a serialized MonitorGroupData document, which is read back
                // with the helper's UTF-32 deserializer.
                string monitorGroupData = Convert.ToString(monitorGroupResult["ExecutionResult"]);
                string lastExecutionTime = Helper.ConvertToUTCDateTimeString(monitorGroupResult["LastExecutionTime"]);
                string monitorGroupType = Convert.ToString(monitorGroupResult["MonitorGroupType"]);
                // Enum.Parse accepts a member name or a numeric string and matches names
                // case-sensitively. Text that matches no MonitorStatus member throws
                // ArgumentException, which aborts the whole call.
                MonitorStatus monitorStatus = (MonitorStatus)Enum.Parse(typeof(MonitorStatus), Convert.ToString(monitorGroupResult["MonitorStatus"]));

                MonitorGroupData monitorGroupDataObj = XmlSerializerHelper.DeserializeUTF32<MonitorGroupData>(monitorGroupData);
                monitoringErrorInfoObj.Add(new MonitoringData() { monitorGroupType = monitorGroupType, monitorGroupData = monitorGroupDataObj, monitorStatus = monitorStatus, lastExecutionTime = lastExecutionTime });
            }

            return monitoringErrorInfoObj;
        }

        /// <summary>
        /// Get all alarms id and name
        /// </summary>
        /// <param name="environment"></param>
        /// <returns></returns>
        public static AlarmCountList GetAllAlarmNames(BizTalkEnvironmentSetting environment)
        {
            // Returns the id, name and disabled flag of every alarm in the environment. There is
            // no ORDER BY, so rows come back in whatever order the database returns them.
            AlarmCountList alarmCountListObj = new AlarmCountList();

            string query = "SELECT Id, Name, IsAlertDisabled FROM " + SqlTableNames.selvetro_alert_Alarm +
                " WHERE EnvironmentId=@environmentId";

            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            if (dt.Rows != null && dt.Rows.Count > 0)
            {
                foreach (DataRow alarmName in dt.Rows)
                {
                    string alarmId = Convert.ToString(alarmName["Id"]);
                    string alarmname = Convert.ToString(alarmName["Name"]);
                    // IsAlertDisabled is converted without a DBNull check, and Convert.ToBoolean
                    // throws InvalidCastException on DBNull.
                    bool isAlertDisabled = Convert.ToBoolean(alarmName["IsAlertDisabled"]);

                    alarmCountListObj.Add(new AlarmCount() { alarmName = alarmname, alarmId = alarmId, isAlertDisabled = isAlertDisabled });
                }
            }
            return alarmCountListObj;
        }

        /// <summary>
        /// Get Errors and Warning Count for an alarm
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="alarmId"></param>
        /// <param name="errorsCount"></param>
        /// <param name="warningsCount"></param>
        private static void GetErrorWarningsCountForAlarm(BizTalkEnvironmentSetting environment, Guid alarmId, out int errorsCount, out int warningsCount)
        {
            // Both out values are zeroed first, so any early return still leaves them at 0 and 0.
            errorsCount = 0;
            warningsCount = 0;

            // One stored procedure call supplies all the data; the counts are derived in memory
            // from the deserialized tree.
            MonitoringDataList lastMonitoringListObj = GetLatestMonitoringData(environment, alarmId);


            if (lastMonitoringListObj == null) return;

            // Walks each result's groups, then their monitors, then each monitor's issues,
            // counting Error and Warning issues separately and ignoring other types. For example,
            // two monitors with issues [Error, Warning, Error] and [Warning] give errorsCount 2
            // and warningsCount 2.
            foreach (MonitoringData monitoringDataObj in lastMonitoringListObj)
            {
                foreach (MonitorGroup monitorGroupObj in monitoringDataObj.monitorGroupData.monitorGroups)
                {
                    foreach (Monitor monitorObj in monitorGroupObj.monitors)
                    {
                        var errors = monitorObj.issues.Where(c => c.type == IssueType.Error).Count();
                        var warnings = monitorObj.issues.Where(c => c.type == IssueType.Warning).Count();
                        errorsCount += errors;
                        warningsCount += warnings;
                    }
                }
            }
        }

        /// <summary>
        /// Upserts the dashboard settings in two steps. It first reads the existing SettingValue
        /// for the environment under the fixed BIZTALK_GROUP_DASHBOARD_SETTINGS key, then runs
        /// either an INSERT or an UPDATE on a second connection.
        /// </summary>
        public static bool ManageBizTalkGroupDashboardConfiguration(BizTalkGroupDashboardSettings bizTalkGroupDashboardSettings)
        {
            string query = string.Empty;
            string settingValue = string.Empty;
            string selectQuery = "SELECT [SettingValue] FROM " + SqlTableNames.selvetro_alert_AdditionalMonitoringSections + " " +
                "WHERE EnvironmentId = @environmentId AND SettingKey=@settingKey";

            // This read uses the same key and environment id as the write below, so both
            // statements address the same row.
            SqlCommand cmd = new SqlCommand(selectQuery);
            cmd.Parameters.Add("@settingKey", SqlDbType.VarChar);
            cmd.Parameters["@settingKey"].Value = AdditionalMonitoringSections.BIZTALK_GROUP_DASHBOARD_SETTINGS;
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(bizTalkGroupDashboardSettings.environmentId);
            DatabaseManager databaseManager = new DatabaseManager();
            object settingValueObj = databaseManager.ExecuteScalar(RenreTroConnectionString, cmd);

            // A null result means no row exists, and DBNull means the row's SettingValue is NULL;
            // either case chooses the INSERT. Any other value chooses the UPDATE.
            if (settingValueObj is DBNull || settingValueObj == null)
            {
                // The whole settings object is serialized to XML and its OuterXml is stored as the
                // setting value.
                settingValue = XmlSerializerHelper.Serialize<BizTalkGroupDashboardSettings>(bizTalkGroupDashboardSettings).OuterXml;
                query = string.Format(@"INSERT INTO {0} ([Id],[EnvironmentId],[SettingKey],[SettingValue]) VALUES (@id,@environmentId,@settingKey,@settingValue)", SqlTableNames.selvetro_alert_AdditionalMonitoringSections);
            }
            else
            {
                settingValue = XmlSerializerHelper.Serialize<BizTalkGroupDashboardSettings>(bizTalkGroupDashboardSettings).OuterXml;
                query = string.Format(@"UPDATE {0} SET [SettingValue] = @settingValue WHERE [EnvironmentId]=@environmentId AND [SettingKey]=@settingKey"
                    , SqlTableNames.selvetro_alert_AdditionalMonitoringSections);
            }

            // One parameter set is bound for both statement shapes. @id is referenced only by the
            // INSERT and receives a fresh Guid on every call.
            using (SqlConnection objConn = new SqlConnection(RenreTroConnectionString))
            {
                objConn.Open();
                using (SqlCommand objCmd = new SqlCommand(query))
                {
                    objCmd.CommandType = CommandType.Text;
                    objCmd.Connection = objConn;
                    objCmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                    objCmd.Parameters["@id"].Value = Guid.NewGuid();
                    objCmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    // SqlGuid.Parse converts the environment id string and throws on a malformed
                    // value.
                    objCmd.Parameters["@environmentId"].Value = SqlGuid.Parse(bizTalkGroupDashboardSettings.environmentId);
                    objCmd.Parameters.Add("@settingKey", SqlDbType.VarChar);
                    objCmd.Parameters["@settingKey"].Value = AdditionalMonitoringSections.BIZTALK_GROUP_DASHBOARD_SETTINGS;
                    objCmd.Parameters.Add("@settingValue", SqlDbType.VarChar);
                    objCmd.Parameters["@settingValue"].Value = settingValue;

                    objCmd.ExecuteNonQuery();
                }
                objConn.Close();
            }
            // Returns true whenever no exception occurs; database and parse failures surface as
            // exceptions, not as false.
            return true;
        }

        /// <summary>
        /// Sets IsAlertDisabled to alarmStatus on every global alarm (IsGlobalAlarm = 1) in the
        /// environment, so passing true disables them and false enables them. Non-global alarms are
        /// left unchanged.
        /// </summary>
        public static bool UpdateGroupAlarmStatus(string environmentId, bool alarmStatus)
        {
            string query = "UPDATE " + SqlTableNames.selvetro_alert_Alarm + " SET [IsAlertDisabled]=@alarmStatus WHERE EnvironmentId = @environmentId AND IsGlobalAlarm=@isGloabalAlarm";
            using (SqlConnection objConn = new SqlConnection(RenreTroConnectionString))
            {
                objConn.Open();
                using (SqlCommand objCmd = new SqlCommand(query))
                {
                    objCmd.CommandType = CommandType.Text;
                    objCmd.Connection = objConn;
                    objCmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    // A malformed environmentId throws here, before the statement runs.
                    objCmd.Parameters["@environmentId"].Value = SqlGuid.Parse(environmentId);
                    objCmd.Parameters.Add("@isGloabalAlarm", SqlDbType.Bit);
                    objCmd.Parameters["@isGloabalAlarm"].Value = true;
                    objCmd.Parameters.Add("@alarmStatus", SqlDbType.Bit);
                    objCmd.Parameters["@alarmStatus"].Value = alarmStatus;
                    objCmd.ExecuteNonQuery();
                }
                objConn.Close();
            }
            // Returns true regardless of how many rows were updated, including zero.
            return true;
        }
    }
}
