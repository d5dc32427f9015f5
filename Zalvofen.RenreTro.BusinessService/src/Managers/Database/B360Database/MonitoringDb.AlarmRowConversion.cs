/*
 * Maps alarm rows and serialized monitor configs into alert objects, and runs small lookups
 * against two kinds of database. CreateUserAlarm turns one alarm row into a UserAlarm. It decodes
 * day and hour flags through DbMethodsHelper and fetches the email template name from AdminDb when
 * a template id is set. GetAlarmId and GetAlarmName resolve an alarm's id and name against each
 * other within one environment over the shared RenreTroConnectionString, while
 * getSendPortTransportType queries the environment's own management database instead.
 * GetArtificatCount and GetMappedArtifactsByType deserialize lists of monitor configs and merge
 * their artifacts per kind, and WriteDBSafe and ReadDBSafe double and undouble single quotes in
 * description text.
 */
using SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects;
using SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects;
using SELVETRO.Plugin.App.SendPorts.Common.EntityObjects;
using SELVETRO.Plugin.Common;
using BizTalkEnvironmentSetting = Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkEnvironmentSetting;
using SELVETRO.Plugin.WebEndpoints.Common.EntityObjects;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using SqlTableNames = Zalvofen.RenreTro.BusinessService.Utility.SqlTableNames;
using OrchestrationCollection = SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects.OrchestrationCollection;
using ReceiveLocationCollection = SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.ReceiveLocationCollection;
using SendPortCollection = SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.SendPortCollection;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    public partial class MonitoringDb
    {
        /// <summary>
        /// Read once, when the class is first used. The config file must have a
        /// "RenreTroConnectionString" entry: a missing entry makes the indexer return null, the
        /// .ConnectionString access then fails during type initialization, and every later use of
        /// MonitoringDb fails with it.
        /// </summary>
        static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        /// <summary>
        /// Builds a UserAlarm from one alarm row, giving each optional column a fallback and
        /// deriving the schedule flags. The result's isAlertHealthMonitoring depends on both the
        /// day and the hour flags decoded here.
        /// </summary>
        private static UserAlarm CreateUserAlarm(DataRow dr)
        {
            // Defaults used when the matching nullable column is DBNull. Further down, eventId
            // receives the AlertASAPErrorDetectionCount column and eventDescription receives the
            // EventId column.
            var eventId = 0;
            var isAlertHPOMEnabled = false;
            var isAlertRestEndpointEnabled = false;
            var isAlertDisabled = false;
            var isAlertEventVwrEnabled = false;
            var isHighImportanceEmail = false;
            var eventDescription = string.Empty;

            // Convert.ToString turns DBNull into an empty string, so these four values and the two
            // schedule strings below never come out null.
            string alarmId = Convert.ToString(dr["Id"]);
            string name = Convert.ToString(dr["Name"]);
            string commaSeparatedEmails = Convert.ToString(dr["CommaSeparatedEmails"]);
            string commaSeparatedSMSNumbers = Convert.ToString(dr["CommaSeparatedSMSNumbers"]);


            string daysOfWeek = Convert.ToString(dr["DaysOfWeek"]);
            string timesOfDay = Convert.ToString(dr["TimesOfDay"]);
            string _createdby = Convert.ToString(dr["DomainName"]) + "\\" + Convert.ToString(dr["CreatedByUserName"]);
            // These columns go through string parsing, so they accept a bool or "True"/"False"
            // text. A DBNull becomes an empty string, which Convert.ToBoolean rejects with a
            // FormatException.
            bool isTestMode = Convert.ToBoolean(Convert.ToString(dr["IsTestMode"]));
            bool isAlertASAP = Convert.ToBoolean(Convert.ToString(dr["IsAlertASAP"]));
            // Field<int> and Field<bool> throw when the column is DBNull, so these unguarded
            // columns must always hold a value.
            int alertASAPWaitDurationInMinutes = dr.Field<int>("AlertASAPWaitDurationInMinutes");
            bool isContinuousErrorRestricted = dr.Field<bool>("IsContinuousErrorRestricted");
            int continuousErrorMaxCount = dr.Field<int>("ContinuousErrorMaxCount");
            var alertResetDurationInMinutes = dr.Field<int>("AlertResetDurationInMinutes");
            bool isAlertOnCorrection = dr.Field<bool>("IsAlertOnCorrection");
            // Stays 0 when the column is DBNull, which later also skips the template name lookup.
            int emailTemplateId = 0;
            if (dr["IsAlertHPOMEnabled"] != DBNull.Value)
            {
                isAlertHPOMEnabled = dr.Field<bool>("IsAlertHPOMEnabled");
            }
            if (dr["IsAlertRestEndpointEnabled"] != DBNull.Value)
            {
                isAlertRestEndpointEnabled = dr.Field<bool>("IsAlertRestEndpointEnabled");
            }
            if (dr["IsAlertDisabled"] != DBNull.Value)
            {
                isAlertDisabled = dr.Field<bool>("IsAlertDisabled");
            }
            if (dr["IsAlertEventVwrEnabled"] != DBNull.Value)
            {
                isAlertEventVwrEnabled = dr.Field<bool>("IsAlertEventVwrEnabled");
            }
            if (dr["IsHighImportanceEmail"] != DBNull.Value)
            {
                isHighImportanceEmail = dr.Field<bool>("IsHighImportanceEmail");
            }
            // The EventId column is read as text into eventDescription, which ends up in the
            // alarm's eventId property.
            if (dr["EventId"] != DBNull.Value)
            {
                eventDescription = dr.Field<string>("EventId");
            }
            // The stored count goes into eventId and is reduced by one when the alarm is built.
            if (dr["AlertASAPErrorDetectionCount"] != DBNull.Value)
            {
                eventId = dr.Field<int>("AlertASAPErrorDetectionCount");
            }
            if (dr["EmailTemplateId"] != DBNull.Value)
            {
                emailTemplateId = dr.Field<int>("EmailTemplateId");
            }
            // Unguarded like the columns above, so a DBNull here also throws.
            bool isAlertProcessMonitoring = dr.Field<bool>("IsAlertProcessMonitoring");
            bool isAlertProcessMonitoringOnSuccess = dr.Field<bool>("IsAlertProcessMonitoringOnSuccess");
            // Each flag is DbMethodsHelper's answer on whether the DaysOfWeek text holds that
            // day's three-letter token.
            DaysOfWeek _daysOfWeek = new DaysOfWeek()
            {
                Mon = DbMethodsHelper.IsDayOfWeekChecked(daysOfWeek, "Mon"),
                Tue = DbMethodsHelper.IsDayOfWeekChecked(daysOfWeek, "Tue"),
                Wed = DbMethodsHelper.IsDayOfWeekChecked(daysOfWeek, "Wed"),
                Thu = DbMethodsHelper.IsDayOfWeekChecked(daysOfWeek, "Thu"),
                Fri = DbMethodsHelper.IsDayOfWeekChecked(daysOfWeek, "Fri"),
                Sat = DbMethodsHelper.IsDayOfWeekChecked(daysOfWeek, "Sat"),
                Sun = DbMethodsHelper.IsDayOfWeekChecked(daysOfWeek, "Sun"),
            };
            // Same check for the hours 0 through 23, each tested against the TimesOfDay text.
            TimeOfDays _timeOfDays = new TimeOfDays()
            {
                Zero = DbMethodsHelper.IsTimeOfDayChecked(timesOfDay, 0),
                One = DbMethodsHelper.IsTimeOfDayChecked(timesOfDay, 1),
                Two = DbMethodsHelper.IsTimeOfDayChecked(timesOfDay, 2),
                Three = DbMethodsHelper.IsTimeOfDayChecked(timesOfDay, 3),
                Four = DbMethodsHelper.IsTimeOfDayChecked(timesOfDay, 4),
                Five = DbMethodsHelper.IsTimeOfDayChecked(timesOfDay, 5),
                Six = DbMethodsHelper.IsTimeOfDayChecked(timesOfDay, 6),
                Seven = DbMethodsHelper.IsTimeOfDayChecked(timesOfDay, 7),
                Eight = DbMethodsHelper.IsTimeOfDayChecked(timesOfDay, 8),
                Nine = DbMethodsHelper.IsTimeOfDayChecked(timesOfDay, 9),
                Ten = DbMethodsHelper.IsTimeOfDayChecked(timesOfDay, 10),
                Eleven = DbMethodsHelper.IsTimeOfDayChecked(timesOfDay, 11),
                Twelve = DbMethodsHelper.IsTimeOfDayChecked(timesOfDay, 12),
                Thirteen = DbMethodsHelper.IsTimeOfDayChecked(timesOfDay, 13),
                Fourteen = DbMethodsHelper.IsTimeOfDayChecked(timesOfDay, 14),
                Fifteen = DbMethodsHelper.IsTimeOfDayChecked(timesOfDay, 15),
                Sixteen = DbMethodsHelper.IsTimeOfDayChecked(timesOfDay, 16),
                Seventeen = DbMethodsHelper.IsTimeOfDayChecked(timesOfDay, 17),
                Eighteen = DbMethodsHelper.IsTimeOfDayChecked(timesOfDay, 18),
                Nineteen = DbMethodsHelper.IsTimeOfDayChecked(timesOfDay, 19),
                Twenty = DbMethodsHelper.IsTimeOfDayChecked(timesOfDay, 20),
                TwentyOne = DbMethodsHelper.IsTimeOfDayChecked(timesOfDay, 21),
                TwentyTwo = DbMethodsHelper.IsTimeOfDayChecked(timesOfDay, 22),
                TwentyThree = DbMethodsHelper.IsTimeOfDayChecked(timesOfDay, 23)
            };
            // alertASAPErrorDetectionCount is the stored count minus one unless the count is 0;
            // for example 3 becomes 2, while 0 or DBNull stays 0. emailTemplateName costs an extra
            // AdminDb lookup for this row only when emailTemplateId is above 0; otherwise it is
            // empty.
            var _alarm = new UserAlarm()
            {
                alarmId = alarmId,
                name = name,
                commaSeparatedEmails = commaSeparatedEmails,
                commaSeparatedSMSNumbers = commaSeparatedSMSNumbers,
                daysOfWeek = _daysOfWeek,
                timeOfDays = _timeOfDays,
                isTestMode = isTestMode,
                isAlertASAP = isAlertASAP,
                alertASAPWaitDurationInMinutes = alertASAPWaitDurationInMinutes,
                alertASAPErrorDetectionCount = eventId == 0 ? 0 : eventId - 1,
                isAlertOnCorrection = isAlertOnCorrection,
                isContinuousErrorRestricted = isContinuousErrorRestricted,
                continuousErrorMaxCount = continuousErrorMaxCount,
                isAlertHPOMEnabled = isAlertHPOMEnabled,
                isAlertRestEndpointEnabled = isAlertRestEndpointEnabled,
                isAlertEventVwrEnabled = isAlertEventVwrEnabled,
                eventId = eventDescription,
                isAlertDisabled = isAlertDisabled,
                isAlertProcessMonitoring = isAlertProcessMonitoring,
                isAlertProcessMonitoringOnSuccess = isAlertProcessMonitoringOnSuccess,
                emailTemplateId = emailTemplateId,
                emailTemplateName = emailTemplateId > 0 ? AdminDb.GetEmailTemplate(Convert.ToString(emailTemplateId)).templateName : string.Empty,
                isHighImportanceEmail = isHighImportanceEmail,
                createdBy = _createdby,
                alertResetDurationInMinutes = alertResetDurationInMinutes
            };
            // ReadDBSafe undoes quote doubling, so stored text "it''s" comes back as "it's". A
            // DBNull description becomes an empty string.
            _alarm.description = dr["Description"] != DBNull.Value ? ReadDBSafe(dr.Field<string>("Description")) : string.Empty;
            // When this column is DBNull, isThresholdRestricted is not assigned here.
            if (dr["IsThresholdRestricted"] != DBNull.Value)
            {
                _alarm.isThresholdRestricted = dr.Field<bool>("IsThresholdRestricted");
            }

            // A missing start or end time is replaced by Helper.DateTimeMinimumValue(), so both
            // threshold times are assigned on every path.
            if (dr["ThresholdRestrictStartTime"] != DBNull.Value)
            {
                // Convert.ToDateTime accepts either a stored DateTime or parseable text.
                DateTime thresholdRestrictStartTime = Convert.ToDateTime(dr["ThresholdRestrictStartTime"]);
                _alarm.thresholdRestrictStartTime = thresholdRestrictStartTime;
            }
            else
            {
                _alarm.thresholdRestrictStartTime = Helper.DateTimeMinimumValue();
            }
            if (dr["ThresholdRestrictEndTime"] != DBNull.Value)
            {
                DateTime thresholdRestrictEndTime = Convert.ToDateTime(dr["ThresholdRestrictEndTime"]);
                _alarm.thresholdRestrictEndTime = thresholdRestrictEndTime;
            }
            else
            {
                _alarm.thresholdRestrictEndTime = Helper.DateTimeMinimumValue();
            }
            // Unlike the main schedule, thresholdDaysOfWeek is left unassigned when the column is
            // DBNull.
            if (dr["ThresholdDaysOfWeek"] != DBNull.Value)
            {

                string ThresholdDaysOfWeek = dr.Field<string>("ThresholdDaysOfWeek");
                DaysOfWeek _thresholdDaysOfWeek = new DaysOfWeek()
                {
                    Mon = DbMethodsHelper.IsDayOfWeekChecked(ThresholdDaysOfWeek, "Mon"),
                    Tue = DbMethodsHelper.IsDayOfWeekChecked(ThresholdDaysOfWeek, "Tue"),
                    Wed = DbMethodsHelper.IsDayOfWeekChecked(ThresholdDaysOfWeek, "Wed"),
                    Thu = DbMethodsHelper.IsDayOfWeekChecked(ThresholdDaysOfWeek, "Thu"),
                    Fri = DbMethodsHelper.IsDayOfWeekChecked(ThresholdDaysOfWeek, "Fri"),
                    Sat = DbMethodsHelper.IsDayOfWeekChecked(ThresholdDaysOfWeek, "Sat"),
                    Sun = DbMethodsHelper.IsDayOfWeekChecked(ThresholdDaysOfWeek, "Sun"),
                };
                _alarm.thresholdDaysOfWeek = _thresholdDaysOfWeek;
            }
            // Health monitoring counts as on only when at least one weekday and at least one hour
            // are flagged. For example, a schedule with "Mon" but no hours gives false.
            bool IsAlertHealthMonitoring = _daysOfWeek.Mon || _daysOfWeek.Tue || _daysOfWeek.Wed || _daysOfWeek.Thu || _daysOfWeek.Fri || _daysOfWeek.Sat || _daysOfWeek.Sun;
            bool IsTimeOfDay = _timeOfDays.Zero || _timeOfDays.One || _timeOfDays.Two || _timeOfDays.Three || _timeOfDays.Four || _timeOfDays.Five || _timeOfDays.Six || _timeOfDays.Seven || _timeOfDays.Eight || _timeOfDays.Nine || _timeOfDays.Ten || _timeOfDays.Eleven || _timeOfDays.Twelve || _timeOfDays.Thirteen || _timeOfDays.Fourteen || _timeOfDays.Fifteen || _timeOfDays.Sixteen || _timeOfDays.Seventeen || _timeOfDays.Eighteen || _timeOfDays.Nineteen || _timeOfDays.Twenty || _timeOfDays.TwentyOne || _timeOfDays.TwentyTwo || _timeOfDays.TwentyThree;
            var IsAlertHealthMonitoring_t = IsAlertHealthMonitoring && IsTimeOfDay;
            _alarm.isAlertHealthMonitoring = IsAlertHealthMonitoring_t;
            return _alarm;
        }

        /// <summary>
        /// Finds the Id of the alarm with this exact name in the given environment through
        /// DatabaseManager.ExecuteScalar. A null or DBNull result throws a plain Exception naming
        /// the alarm. Any other result is cast straight to Guid, so the Id column must be a
        /// uniqueidentifier.
        /// </summary>
        private static Guid GetAlarmId(string alarmName, BizTalkEnvironmentSetting environment)
        {
            // The table name comes from SqlTableNames and is formatted into the text; the name and
            // environment are passed as parameters.
            SqlCommand cmd = new SqlCommand(string.Format(@"SELECT [Id] FROM {0} WHERE Name = @name AND [EnvironmentId] = @environmentId ", SqlTableNames.selvetro_alert_Alarm));
            cmd.Parameters.Add("@name", SqlDbType.NVarChar);
            cmd.Parameters["@name"].Value = alarmName;
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            // environment.id is wrapped in SqlGuid to match the UniqueIdentifier parameter type.
            cmd.Parameters["@environmentId"].Value = new System.Data.SqlTypes.SqlGuid(environment.id);
            DatabaseManager dbms = new DatabaseManager();
            var alarmId = dbms.ExecuteScalar(RenreTroConnectionString, cmd);
            if (alarmId is System.DBNull || alarmId == null)
            {
                throw new Exception(string.Format("Alert with name {0} cannot be found in the database", alarmName));
            }
            return (Guid)alarmId;
        }

        /// <summary>
        /// Reverse of GetAlarmId: returns the Name of an alarm id within one environment and throws
        /// when nothing is found. The id is sent as NVarChar text, so SQL Server converts it to
        /// compare with the uniqueidentifier Id column. A string that is not a valid GUID makes
        /// that conversion fail in the database.
        /// </summary>
        public static string GetAlarmName(string alarmId, BizTalkEnvironmentSetting environment)
        {
            SqlCommand cmd = new SqlCommand(string.Format(@"SELECT [Name] FROM {0} WHERE Id = @id AND [EnvironmentId] = @environmentId ", SqlTableNames.selvetro_alert_Alarm));
            cmd.Parameters.Add("@id", SqlDbType.NVarChar);
            cmd.Parameters["@id"].Value = alarmId;
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new System.Data.SqlTypes.SqlGuid(environment.id);
            DatabaseManager dbms = new DatabaseManager();
            var alarmName = dbms.ExecuteScalar(RenreTroConnectionString, cmd);
            if (alarmName is System.DBNull || alarmName == null)
            {
                throw new Exception(string.Format("Alert with Id {0} cannot be found in the database", alarmId));
            }
            return (string)alarmName;

        }

        /// <summary>
        /// Counts web endpoints across all the serialized configs, deserializing each into one
        /// shared WebEndpoints list. Only the monitor name "WebEndPoints", in exactly that case, is
        /// counted. Any other name, or an empty list, returns 0 without deserializing anything. For
        /// example, two configs holding 2 and 3 endpoints give 5.
        /// </summary>
        private static int GetArtificatCount(List<string> serializedMonitorConfigs, string monitorName)
        {
            int count = 0;
            WebEndpoints _webEndpoints = new WebEndpoints();

            foreach (string serializedMonitorConfig in serializedMonitorConfigs)
            {
                if (monitorName == "WebEndPoints")
                {
                    _webEndpoints.AddRange(MonitorConfigSerializer
                    .Deserialize<WebEndpoints>
                    (serializedMonitorConfig));
                }

            }
            if (monitorName == "WebEndPoints")
            {
                count = _webEndpoints.Count;
            }
            return count;
        }

        /// <summary>
        /// For one artifact kind, merges the artifacts from every serialized config and keeps only
        /// those whose expected state differs from expectedState. It then drops repeated names,
        /// keeping the first one seen in config order. The result is a List of that kind's element
        /// type returned as object, so callers must cast it. A monitorName that matches no case
        /// returns null.
        /// </summary>
        private static object GetMappedArtifactsByType(List<string> serializedMonitorConfigs, string monitorName, string expectedState)
        {
            switch (monitorName)
            {
                case "Orchestrations":
                    OrchestrationCollection _orchestrations = new OrchestrationCollection();
                    foreach (string serializedMonitorConfig in serializedMonitorConfigs)
                    {
                        MonitoringOrchestrationCollection _monitoringOrchestrations = null;
                        // Null or empty config strings are skipped rather than deserialized, and a
                        // null deserializer result is skipped as well.
                        if (!string.IsNullOrEmpty(serializedMonitorConfig))
                        {
                            _monitoringOrchestrations = MonitorConfigSerializer.Deserialize<MonitoringOrchestrationCollection>(serializedMonitorConfig);
                        }
                        if (_monitoringOrchestrations == null) continue;

                        // Both sides are lowercased, so "started" and "Started" count as the same
                        // state and the item is dropped.
                        List<MonitoringOrchestration> getOrchestration = _monitoringOrchestrations.Where(configuredOrchestration => configuredOrchestration.expectedState.ToString().ToLower() != expectedState.ToLower()).ToList();
                        _orchestrations.AddRange(getOrchestration);
                    }
                    // For example, with expectedState "Started", the first config holds X
                    // (Started) and Y (Stopped) and the second holds X (Stopped). Y is kept from
                    // the first config and X from the second, giving Y then X.
                    return _orchestrations.GroupBy(orchestration => orchestration.name).Select(groupBy => groupBy.First()).ToList();

                // The remaining kinds repeat the orchestration steps, each with its own collection
                // and element types.
                case "ReceiveLocations":
                    ReceiveLocationCollection _receiveLocations = new ReceiveLocationCollection();
                    foreach (string serializedMonitorConfig in serializedMonitorConfigs)
                    {
                        MonitoringReceiveLocationCollection _monitoringReceiveLocations = null;
                        if (!string.IsNullOrEmpty(serializedMonitorConfig))
                        {
                            _monitoringReceiveLocations = MonitorConfigSerializer.Deserialize<MonitoringReceiveLocationCollection>(serializedMonitorConfig);
                        }
                        if (_monitoringReceiveLocations == null) continue;

                        List<MonitoringReceiveLocation> getReceiveLocation = _monitoringReceiveLocations.Where(configuredReceiveLocation => configuredReceiveLocation.expectedState.ToString().ToLower() != expectedState.ToLower()).ToList();
                        _receiveLocations.AddRange(getReceiveLocation);
                    }
                    return _receiveLocations.GroupBy(receiveLocation => receiveLocation.name).Select(groupBy => groupBy.First()).ToList();

                case "SendPorts":
                    SendPortCollection _sendPorts = new SendPortCollection();
                    foreach (string serializedMonitorConfig in serializedMonitorConfigs)
                    {
                        MonitoringSendPortCollection _monitoringSendPorts = null;
                        if (!string.IsNullOrEmpty(serializedMonitorConfig))
                        {
                            _monitoringSendPorts = MonitorConfigSerializer.Deserialize<MonitoringSendPortCollection>(serializedMonitorConfig);
                        }
                        if (_monitoringSendPorts == null) continue;

                        List<MonitoringSendPort> getSendPort = _monitoringSendPorts.Where(configuredSendPort => configuredSendPort.expectedState.ToString().ToLower() != expectedState.ToLower()).ToList();
                        _sendPorts.AddRange(getSendPort);
                    }
                    return _sendPorts.GroupBy(sendPort => sendPort.name).Select(groupBy => groupBy.First()).ToList();

                // Send port group types are written with full namespaces, since no using directive
                // or alias covers them.
                case "SendPortGroups":
                    SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects.SendPortGroupCollection _sendPortGroups = new SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects.SendPortGroupCollection();
                    foreach (string serializedMonitorConfig in serializedMonitorConfigs)
                    {
                        SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects.MonitoringSendPortGroupCollection _monitoringSendPortGroups = null;
                        if (!string.IsNullOrEmpty(serializedMonitorConfig))
                        {
                            _monitoringSendPortGroups = MonitorConfigSerializer.Deserialize<SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects.MonitoringSendPortGroupCollection>(serializedMonitorConfig);
                        }
                        if (_monitoringSendPortGroups == null) continue;

                        List<SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects.MonitoringSendPortGroup> getSendPortGroup = _monitoringSendPortGroups.Where(configuredSendPortGroup => configuredSendPortGroup.expectedState.ToString().ToLower() != expectedState.ToLower()).ToList();
                        _sendPortGroups.AddRange(getSendPortGroup);
                    }
                    return _sendPortGroups.GroupBy(sendPortGroup => sendPortGroup.name).Select(groupBy => groupBy.First()).ToList();
            }
            // Reached only when monitorName matches none of the four case labels; the match is
            // exact and case-sensitive.
            return null;
        }
        /// <summary>
        /// Returns the adapter name of the named send port's transport, read from the environment's
        /// BizTalk management database. That database is located by
        /// environment.mgmtDbSqlInstanceName and mgmtDbName instead of the RenreTro connection
        /// string.
        /// </summary>
        internal static string getSendPortTransportType(BizTalkEnvironmentSetting environment, string sendPortName)
        {
            // The inner join keeps only send ports that belong to an application. The left joins
            // let a port with no transport, handler or adapter still return a row with a NULL
            // Transport, and only transport rows with a non-null transport type are joined.
            var query = @"SELECT adp.Name as [Transport]" +
                        @"FROM [dbo].[bts_sendport] sp" +
                        @"                                        JOIN [dbo].[bts_application] app ON app.nID = sp.nApplicationID" +
                        @"                                        LEFT JOIN [dbo].[bts_sendport_transport] pt ON pt.nTransportTypeId IS NOT NULL AND pt.nSendPortID = sp.nID " +
                        @"                                        LEFT JOIN [dbo].[adm_SendHandler] sh ON sh.Id = pt.nSendHandlerID" +
                        @"                                        LEFT JOIN [dbo].[adm_Adapter] adp ON adp.Id = sh.AdapterId" +
                        @"                                WHERE sp.nvcName = @sendPortName";
            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@sendPortName", SqlDbType.NVarChar);
            cmd.Parameters["@sendPortName"].Value = sendPortName;
            DatabaseManager dbms = new DatabaseManager();
            var transportValue = dbms.ExecuteScalar(environment.mgmtDbSqlInstanceName, environment.mgmtDbName, cmd);
            // Both a missing row and a NULL adapter name end up as an empty string, so callers
            // cannot tell the two apart.
            if (transportValue is System.DBNull || transportValue == null)
            {
                return string.Empty;
            }
            return (string)transportValue;
        }

        /// <summary>
        /// Doubles every single quote, so "it's" becomes "it''s". A null argument throws from
        /// Replace.
        /// </summary>
        static string WriteDBSafe(string descriptionText)
        {
            descriptionText = descriptionText.Replace("'", "''");
            return descriptionText;
        }
        /// <summary>
        /// Reverse of WriteDBSafe: each pair of single quotes becomes one. CreateUserAlarm calls it
        /// only when the description is not DBNull.
        /// </summary>
        static string ReadDBSafe(string descriptionText)
        {
            descriptionText = descriptionText.Replace("''", "'");
            return descriptionText;
        }
    }
}
