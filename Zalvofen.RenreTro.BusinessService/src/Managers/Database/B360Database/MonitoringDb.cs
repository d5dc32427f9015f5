/*
 * Reads alarm and monitor-mapping records for one BizTalk environment from the application
 * database, and checks and runs ad hoc SQL text. Each read method builds a parameterized
 * SqlCommand against a table named by SqlTableNames, runs it through a new DatabaseManager on the
 * shared connection string, and turns the DataRows into entity objects. GetUserAlarms and
 * GetUserAlarm both build alarms from rows and then enrich them with a has-monitors flag and their
 * notification channels, and the single-alarm path also adds error and warning counts. The methods
 * keep no state between calls and need no particular call order.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using Microsoft.BizTalk.Operations;
using Microsoft.BizTalk.Operations.Instance;
using Microsoft.BizTalk.Operations.Instance.Filter;
using Microsoft.BizTalk.Operations.Service;
using Microsoft.BizTalk.Operations.Specification;
using System.Text.RegularExpressions;
using System.Transactions;
using AuthenticationMode = SELVETRO.Plugin.DatabaseQuery.Common.EntityObjects.AuthenticationMode;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    public partial class MonitoringDb
    {
        /// <summary>
        /// Returns the environment's non-global alarms, sorted by Name, using three queries: the
        /// alarms, the alarm ids that have monitor rows, and every notification channel of the
        /// environment. When the first query returns no rows, the other two are never run and an
        /// empty collection is returned.
        /// </summary>
        public static UserAlarms GetUserAlarms(BizTalkEnvironmentSetting environment)
        {
            // In SQL a NULL IsGlobalAlarm compares as unknown, so rows with a NULL flag are left
            // out along with the global ones.
            SqlCommand command = new SqlCommand(string.Format("SELECT * FROM {0} WHERE [EnvironmentId]=@environmentId and [IsGlobalAlarm]<>'true' ORDER BY [Name]", SqlTableNames.selvetro_alert_Alarm));
            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            command.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, command);
            UserAlarms userAlarms = new UserAlarms();
            if (dataTable.Rows != null && dataTable.Rows.Count > 0)
            {
                // resultAlarms and the returned userAlarms hold the same alarm objects in the same
                // order. The channel loop further down updates resultAlarms, and those changes
                // show in the returned list because the objects are shared.
                var resultAlarms = new UserAlarms();
                resultAlarms.AddRange(dataTable.Rows.Cast<DataRow>().Select(dr => CreateUserAlarm(dr)));

                // Lists every AlarmId that has at least one monitor row. count(AlarmId) skips
                // NULLs, so the HAVING clause drops the group of rows whose AlarmId is NULL.
                var getAlertHasMappings = string.Format("select count(*), AlarmId from {0} group by AlarmId having count(AlarmId) > 0", SqlTableNames.selvetro_alert_Monitor);
                List<string> alarmIdList = databaseManager.ExecuteSQLQueryToList(RenreTroConnectionString, getAlertHasMappings, "AlarmId");

                foreach (var alarm in resultAlarms)
                {
                    // This is an ordinal string comparison, so the flag is set only when the alarm
                    // id text and the AlarmId text read back from the monitor table are formatted
                    // the same way.
                    if (alarmIdList.Contains(alarm.alarmId))
                    {
                        alarm.isAlertHasMappings = true;
                    }
                    userAlarms.Add(alarm);
                }

                // Fetches all channel links of the environment in one query instead of one query
                // per alarm. The inner join drops any link whose NotificationChannelId has no
                // matching ChannelId in the global channel table, so such links never reach an
                // alarm.
                var getNotificationChannels = new SqlCommand(string.Format("select anc.EnvironmentId, anc.AlarmId, anc.Id,anc.NotificationChannelId, anc.AlarmPropertiesValues, gnc.LogoUrl from {0} anc join {1} gnc on anc.NotificationChannelId = gnc.ChannelId where anc.EnvironmentId = @environmentId ",
                    SqlTableNames.selvetro_alert_notify_AlarmNotificationChannel,
                    SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel));
                getNotificationChannels.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                getNotificationChannels.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
                var notificationChannels = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, getNotificationChannels);
                foreach (var alarm in resultAlarms)
                {
                    // Each alarm rescans the whole channel table in memory, so the cost grows with
                    // alarms times channels. Guid.Parse throws FormatException if an alarm id is
                    // not a GUID, and Field<Guid> throws on a NULL AlarmId.
                    var alarmChannels = notificationChannels.AsEnumerable().Where(c => c.Field<Guid>("AlarmId") == Guid.Parse(alarm.alarmId));
                    // Alarms with no channel rows keep whatever notificationChannels value they
                    // already had, because this method assigns nothing to them.
                    if (alarmChannels.Any())
                    {
                        var channels = new NotificationChannelForAlarmList();
                        foreach (var channel in alarmChannels)
                        {
                            // Convert.ToString turns DBNull into an empty string, so a NULL
                            // AlarmPropertiesValues ends up as string.Empty.
                            var serializedAlarmPropertyValue = Convert.ToString(channel["AlarmPropertiesValues"]);
                            channels.Add(new NotificationChannelForAlarm
                            {
                                Id = Convert.ToString(channel["Id"]),
                                channelId = Convert.ToString(channel["NotificationChannelId"]),
                                serializedAlarmPropertyValue = string.IsNullOrEmpty(serializedAlarmPropertyValue) ? string.Empty : serializedAlarmPropertyValue,
                                logoUrl = Convert.ToString(channel["LogoUrl"])
                            });
                        }
                        alarm.notificationChannels = channels;
                    }
                }
            }
            return userAlarms;
        }

        /// <summary>
        /// Loads one alarm by id within the environment. Unlike the list method it applies no
        /// IsGlobalAlarm filter, so global alarms are returned as well. Returns null when no row
        /// matches. When a row is found it adds the mapping flag, the error and warning counts, and
        /// the channels.
        /// </summary>
        public static UserAlarm GetUserAlarm(BizTalkEnvironmentSetting environment, string id)
        {
            SqlCommand sqlCommand =
                  new SqlCommand(string.Format("SELECT * FROM {0} WHERE [Id]=@alarmId and [EnvironmentId]=@environmentId ORDER BY [Name]", SqlTableNames.selvetro_alert_Alarm));
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            sqlCommand.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
            // SqlGuid parses the id text, so an id that is not a GUID throws FormatException
            // before any query runs.
            sqlCommand.Parameters["@alarmId"].Value = new SqlGuid(id);

            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);
            if (dataTable.Rows != null && dataTable.Rows.Count > 0)
            {
                // Only the first row is used. Filtering on Id is expected to match at most one
                // row.
                var userAlarm = CreateUserAlarm(dataTable.Rows[0]);

                Guid alarmId = new Guid(id);
                // Grouping by AlarmId and then keeping only @alarmId gives one row holding the
                // count, or no row at all when the alarm has no monitors. This count is taken over
                // the whole monitor table, with no environment filter.
                var getAlertHasMappings = new SqlCommand(string.Format("select count(*) from {0} group by [AlarmId] having AlarmId = @alarmId", SqlTableNames.selvetro_alert_Monitor));
                getAlertHasMappings.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
                getAlertHasMappings.Parameters["@alarmId"].Value = new SqlGuid(alarmId);
                // If the scalar comes back as null because no row was returned, Convert.ToInt32
                // gives 0 and the flag becomes false.
                var alertHasMappingsCount = Convert.ToInt32(databaseManager.ExecuteScalar(RenreTroConnectionString, getAlertHasMappings));
                userAlarm.isAlertHasMappings = alertHasMappingsCount > 0;
                int errorsCount, warningsCount;
                // The counts come back through out parameters and are copied onto the alarm. The
                // alarm id is passed in its parsed Guid form.
                GetErrorWarningsCountForAlarm(environment ,alarmId, out errorsCount, out warningsCount);
                userAlarm.errorsCount = errorsCount;
                userAlarm.warningsCount = warningsCount;
                // Channels are loaded by a separate helper using the environment id and the alarm
                // id as text, not from the joined query that GetUserAlarms uses.
                userAlarm.notificationChannels = GetAlarmNotificationChannelForAlamList(environment.id, alarmId.ToString());
                return userAlarm;
            }
            return null;
        }

        /// <summary>
        /// Splits the alarm's monitor rows in this environment into sections by MonitorGroupType,
        /// one property for each of the nine supported group types. Rows whose type text matches
        /// none of them are dropped. A type with no rows leaves its property at the value the new
        /// AlarmMappings already holds.
        /// </summary>
        public static AlarmMappings GetUserAlarmMappings(BizTalkEnvironmentSetting environment, string alarmId)
        {
            SqlCommand sqlCommand = new SqlCommand(string.Format("SELECT MonitorGroupType,MonitorGroupName,MonitorName,SerializedMonitorConfig FROM {0} WHERE AlarmId = @alarmId and EnvironmentId=@environmentId", SqlTableNames.selvetro_alert_Monitor));
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            sqlCommand.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@alarmId"].Value = new SqlGuid(alarmId);

            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);
            AlarmMappings alarmMappings = new AlarmMappings();
            // A table with zero rows passes this check, but every filter then finds nothing, so an
            // AlarmMappings with no sections set is returned.
            if (dataTable != null && dataTable.Rows != null)
            {
                // Rows are matched by exact, case-sensitive equality with the enum member name. A
                // row whose MonitorGroupType is "Application" goes into applicationAdvanced, while
                // "application" matches no section. Field<string> returns null for a NULL type,
                // and null matches no section.
                var dataRowApplication = dataTable.AsEnumerable().Where(rows => rows.Field<string>("MonitorGroupType") == SupportedMonitorGroup.Application.ToString()).ToList();
                if (dataRowApplication.Any())
                {
                    var mappingSections = new MappingSections();
                    mappingSections.AddRange(dataRowApplication.Select(dr => new MappingSection
                    {
                        groupName = Convert.ToString(dr["MonitorGroupName"]),
                        pluginName = Convert.ToString(dr["MonitorName"]),
                        serializedMonitorConfig = Convert.ToString(dr["SerializedMonitorConfig"])
                    }));
                    alarmMappings.applicationAdvanced = mappingSections;
                }

                // Each section rescans the whole table, so the nine blocks make nine passes over
                // the same rows. Because matching is by equality, "BizTalk" rows never fall into
                // the BizTalkEnvironment section.
                var dataRowBiztalk = dataTable.AsEnumerable().Where(rows => rows.Field<string>("MonitorGroupType") == SupportedMonitorGroup.BizTalk.ToString()).ToList();
                if (dataRowBiztalk.Any())
                {
                    var mappingSections = new MappingSections();
                    mappingSections.AddRange(dataRowBiztalk.Select(dr => new MappingSection
                    {
                        groupName = Convert.ToString(dr["MonitorGroupName"]),
                        pluginName = Convert.ToString(dr["MonitorName"]),
                        serializedMonitorConfig = Convert.ToString(dr["SerializedMonitorConfig"])
                    }));
                    alarmMappings.biztalkServer = mappingSections;
                }

                // SQLServer and SqlServerInstance are separate names, so these rows go to
                // sqlServer and sqlInstance respectively and never to both.
                var dataRowSql = dataTable.AsEnumerable().Where(rows => rows.Field<string>("MonitorGroupType") == SupportedMonitorGroup.SQLServer.ToString()).ToList();
                if (dataRowSql.Any())
                {
                    var mappingSections = new MappingSections();
                    mappingSections.AddRange(dataRowSql.Select(dr => new MappingSection
                    {
                        groupName = Convert.ToString(dr["MonitorGroupName"]),
                        pluginName = Convert.ToString(dr["MonitorName"]),
                        serializedMonitorConfig = Convert.ToString(dr["SerializedMonitorConfig"])
                    }));
                    alarmMappings.sqlServer = mappingSections;
                }

                var dataRowSqlInstance = dataTable.AsEnumerable().Where(rows => rows.Field<string>("MonitorGroupType") == SupportedMonitorGroup.SqlServerInstance.ToString()).ToList();
                if (dataRowSqlInstance.Any())
                {
                    var mappingSections = new MappingSections();
                    mappingSections.AddRange(dataRowSqlInstance.Select(dr => new MappingSection
                    {
                        groupName = Convert.ToString(dr["MonitorGroupName"]),
                        pluginName = Convert.ToString(dr["MonitorName"]),
                        serializedMonitorConfig = Convert.ToString(dr["SerializedMonitorConfig"])
                    }));
                    alarmMappings.sqlInstance = mappingSections;
                }

                var dataRowBiztalkEnv = dataTable.AsEnumerable().Where(rows => rows.Field<string>("MonitorGroupType") == SupportedMonitorGroup.BizTalkEnvironment.ToString()).ToList();
                if (dataRowBiztalkEnv.Any())
                {
                    var mappingSections = new MappingSections();
                    mappingSections.AddRange(dataRowBiztalkEnv.Select(dr => new MappingSection
                    {
                        groupName = Convert.ToString(dr["MonitorGroupName"]),
                        pluginName = Convert.ToString(dr["MonitorName"]),
                        serializedMonitorConfig = Convert.ToString(dr["SerializedMonitorConfig"])
                    }));
                    alarmMappings.biztalkEnvironment = mappingSections;
                }

                var dataRowAzureServices = dataTable.AsEnumerable().Where(rows => rows.Field<string>("MonitorGroupType") == SupportedMonitorGroup.AzureServices.ToString()).ToList();
                if (dataRowAzureServices.Any())
                {
                    var mappingSections = new MappingSections();
                    mappingSections.AddRange(dataRowAzureServices.Select(dr => new MappingSection
                    {
                        groupName = Convert.ToString(dr["MonitorGroupName"]),
                        pluginName = Convert.ToString(dr["MonitorName"]),
                        serializedMonitorConfig = Convert.ToString(dr["SerializedMonitorConfig"])
                    }));
                    alarmMappings.azureServices = mappingSections;
                }

                // Queue monitors, file-location monitors and server monitors each get their own
                // section, built the same way as the ones above.
                var dataRowQueue = dataTable.AsEnumerable().Where(rows => rows.Field<string>("MonitorGroupType") == SupportedMonitorGroup.Queues.ToString()).ToList();
                if (dataRowQueue.Any())
                {
                    var mappingSections = new MappingSections();
                    mappingSections.AddRange(dataRowQueue.Select(dr => new MappingSection
                    {
                        groupName = Convert.ToString(dr["MonitorGroupName"]),
                        pluginName = Convert.ToString(dr["MonitorName"]),
                        serializedMonitorConfig = Convert.ToString(dr["SerializedMonitorConfig"])
                    }));
                    alarmMappings.queues = mappingSections;
                }

                var dataRowFileLocation = dataTable.AsEnumerable().Where(rows => rows.Field<string>("MonitorGroupType") == SupportedMonitorGroup.FileLocation.ToString()).ToList();
                if (dataRowFileLocation.Any())
                {
                    var mappingSections = new MappingSections();
                    mappingSections.AddRange(dataRowFileLocation.Select(dr => new MappingSection
                    {
                        groupName = Convert.ToString(dr["MonitorGroupName"]),
                        pluginName = Convert.ToString(dr["MonitorName"]),
                        serializedMonitorConfig = Convert.ToString(dr["SerializedMonitorConfig"])
                    }));
                    alarmMappings.fileLocation = mappingSections;
                }

                var dataRowServers = dataTable.AsEnumerable().Where(rows => rows.Field<string>("MonitorGroupType") == SupportedMonitorGroup.Servers.ToString()).ToList();
                if (dataRowServers.Any())
                {
                    var mappingSections = new MappingSections();
                    mappingSections.AddRange(dataRowServers.Select(dr => new MappingSection
                    {
                        groupName = Convert.ToString(dr["MonitorGroupName"]),
                        pluginName = Convert.ToString(dr["MonitorName"]),
                        serializedMonitorConfig = Convert.ToString(dr["SerializedMonitorConfig"])
                    }));
                    alarmMappings.servers = mappingSections;
                }
            }
            // The result is never null, even when the alarm has no monitors.
            return alarmMappings;
        }




        /// <summary>
        /// Returns SQLServer monitor rows in the environment whose group name differs from
        /// configServerName, across all alarms, together with each row's AlarmId. For example, with
        /// configServerName "A" and rows grouped under "A" and "B", only the "B" rows come back.
        /// </summary>
        public static SQLServerMappings GetNotConfiguredSQLServerInMapping(BizTalkEnvironmentSetting environment, string configServerName)
        {
            SqlCommand sqlCommand = new SqlCommand(string.Format("SELECT AlarmId,MonitorGroupType,MonitorGroupName,MonitorName,SerializedMonitorConfig FROM {0} WHERE [MonitorGroupType] = @monitorGroupType AND [MonitorGroupName] <> @monitorGroupName AND [EnvironmentId] = @environmentId", SqlTableNames.selvetro_alert_Monitor));
            sqlCommand.Parameters.Add("@monitorGroupType", SqlDbType.NVarChar);
            // This literal must equal the SQLServer enum name, because the in-memory filter below
            // compares against that name.
            sqlCommand.Parameters["@monitorGroupType"].Value = Convert.ToString("SQLServer");
            sqlCommand.Parameters.Add("@monitorGroupName", SqlDbType.NVarChar);
            sqlCommand.Parameters["@monitorGroupName"].Value = configServerName;
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            var databaseManager = new DatabaseManager();
            DataTable dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);
            var sqlServerMapping = new SQLServerMappings();
            if (dataTable.Rows != null && dataTable.Rows.Count > 0)
            {
                // The query matches the type under the database collation, while this check is
                // exact ordinal equality, so only rows whose stored text equals the enum name
                // exactly are kept.
                var dataRowApplication = dataTable.AsEnumerable().Where(rows => rows.Field<string>("MonitorGroupType") == SupportedMonitorGroup.SQLServer.ToString()).ToList();
                if (dataRowApplication.Any())
                {
                    sqlServerMapping.AddRange(dataRowApplication.Select(dr => new SQLServerMapping
                    {
                        alarmId = Convert.ToString(dr["AlarmId"]),
                        groupName = Convert.ToString(dr["MonitorGroupName"]),
                        monitorName = Convert.ToString(dr["MonitorName"]),
                        monitorGroupType = Convert.ToString(dr["MonitorGroupType"]),
                        serializedMonitorConfig = Convert.ToString(dr["SerializedMonitorConfig"])
                    }));
                }
            }
            return sqlServerMapping;
        }

        /// <summary>
        /// Returns an empty string when the query passes the checks, otherwise an error message.
        /// The text is upper-cased and stripped of comments first, so keywords inside comments are
        /// ignored. A null query throws at ToUpperInvariant.
        /// </summary>
        public static string CustomSQLQueryValidation(string query)
        {
            string queryString = DbMethodsHelper.StripComments(query.ToUpperInvariant());
            const string forbiddenKeywordsPattern = @"\b(ALTER|CREATE|DELETE|DROP|INSERT( +INTO){0,1}|INTO|MERGE|TRUNCATE|UPDATE|SET|DBCC)\b";
            BaseResponse result = new BaseResponse();
            string errorMessage = String.Empty;
            // This is a plain substring test, so any occurrence of SELECT or EXEC anywhere in the
            // text satisfies it, including inside a longer word.
            if (!(queryString.Contains("SELECT") || queryString.Contains("EXEC") || queryString.Contains("EXECUTE")))
            {
                errorMessage = "Invalid SQL query, missing either 'SELECT' or 'EXEC(UTE)' in sql statement";
            }
            else
            {

                // Word boundaries keep keywords inside identifiers from matching. LASTUPDATE and
                // LAST_UPDATE pass, because letters and the underscore are word characters.
                // "SELECT * INTO X FROM T" fails on INTO, and "SET NOCOUNT ON" fails on SET.
                Match match = Regex.Match(queryString, forbiddenKeywordsPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                if (match.Success)
                {
                    // Only the first forbidden keyword found is reported. The message quotes the
                    // caller's original query, not the stripped, upper-cased text.
                    errorMessage = "Found the match of database reserved keyword: " + match.Value + " which concerns the SQL injection in the query " + query;

                }
            }
            return errorMessage;
        }

        /// <summary>
        /// Runs queryString against the given server and database and returns the first column of
        /// the first row as text. With Windows authentication the user name and password are
        /// ignored. A null or DBNull result becomes an empty string through Convert.ToString.
        /// </summary>
        public static string ExecuteSQLQuery(string dbServer, string db, AuthenticationMode authenticationMode, string userName, string password, string queryString)
        {
            string constring = string.Empty;
            DatabaseManager dbm = new DatabaseManager();
            if (authenticationMode.Equals(AuthenticationMode.WindowsAuthentication))
            {
                constring = dbm.ConstructConnectionString(dbServer, db);
            }
            else
            {
                constring = dbm.ConstructConnectionString(dbServer, db, userName, password);
            }
            var result = dbm.ExecuteScalar(constring, queryString);
            return Convert.ToString(result);
        }

        /// <summary>
        /// Lists every monitor mapped to the alarm in the environment as group name, group type and
        /// monitor name. A NULL column is returned as an empty string, and an alarm with no
        /// monitors gives an empty list.
        /// </summary>
        public static List<AuditHelper.AlertMonitoringData> GetAlertMonitoringData(BizTalkEnvironmentSetting environment, string alarmId)
        {
            var sqlCommandGetMappings = new SqlCommand(string.Format("SELECT MonitorGroupType,MonitorGroupName,MonitorName FROM {0} WHERE AlarmId = @alarmId and EnvironmentId=@environmentId", SqlTableNames.selvetro_alert_Monitor));
            sqlCommandGetMappings.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            sqlCommandGetMappings.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            sqlCommandGetMappings.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
            sqlCommandGetMappings.Parameters["@alarmId"].Value = new SqlGuid(alarmId);

            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dataTableGetMappingDetails = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommandGetMappings);
            var monitoringDatas = new List<AuditHelper.AlertMonitoringData>();
            foreach (DataRow dr in dataTableGetMappingDetails.Rows)
            {
                var monitoringData = new AuditHelper.AlertMonitoringData
                {
                    MonitorGroupName = string.IsNullOrEmpty(Convert.ToString(dr["MonitorGroupName"])) ? string.Empty : Convert.ToString(dr["MonitorGroupName"]),
                    MonitorGroupType = string.IsNullOrEmpty(Convert.ToString(dr["MonitorGroupType"])) ? string.Empty : Convert.ToString(dr["MonitorGroupType"]),
                    MonitorName = string.IsNullOrEmpty(Convert.ToString(dr["MonitorName"])) ? string.Empty : Convert.ToString(dr["MonitorName"])
                };
                monitoringDatas.Add(monitoringData);
            }
            return monitoringDatas;
        }

        /// <summary>
        /// Checks whether an alarm with this name exists in the environment, including global
        /// alarms. ExecuteScalar reads the first row's Id. No row gives null and a NULL Id gives
        /// DBNull, and both count as not found. The name comparison follows the database collation.
        /// </summary>
        public static bool IsAlarmExists(string alarmName, string environmentId)
        {
            SqlCommand sqlCommand = new SqlCommand(string.Format("SELECT [Id] FROM {0} WHERE Name = @name and EnvironmentId = @environmentId", SqlTableNames.selvetro_alert_Alarm));
            sqlCommand.Parameters.Add("@name", SqlDbType.NVarChar);
            sqlCommand.Parameters["@name"].Value = alarmName;
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environmentId);
            DatabaseManager databaseManager = new DatabaseManager();
            object id = databaseManager.ExecuteScalar(RenreTroConnectionString, sqlCommand);
            if (id is DBNull || id == null)
            {
                return false;
            }
            return true;
        }

    }
}
