/*
 * Static helpers for the admin side of the RenreTro database: they read and write license,
 * version, install-location, user-profile, BizTalk release, event-viewer and ESB portal data. Most
 * methods create their own DatabaseManager or SqlConnection against RenreTroConnectionString and
 * fill table names from SqlTableNames through string.Format. Values either go in as typed
 * parameters or come from constants. No state is kept between calls apart from that connection
 * string. GetRenreTroToDoList calls several of these readers, plus methods of other Db classes, to
 * build a setup checklist. UpdateEsbExceptionDbConfig calls GetEsbExceptionDbConfig first to
 * decide between inserting and updating.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.Transactions;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    public partial class AdminDb
    {
        /// <summary>
        /// Returns the license key as three concatenated parts: the global property stored under
        /// "LI-" plus the environment id, then the environment row's LicenseKey, then the
        /// activation row's LicenseKey. For example, parts "A", "B" and "C" give "ABC".
        /// environmentId must parse as a GUID, because SqlGuid is built from it.
        /// </summary>
        public static string GetLicenseKey(string environmentId)
        {
            var databaseManager = new DatabaseManager();
            // The LEFT JOIN still returns the environment row when no activation row exists;
            // ThirdPart is then NULL, and Convert.ToString turns it into an empty string, so the
            // key is just the first two parts.
            const string sqlQuery = "SELECT BE.[LicenseKey] AS SecondPart, LA.[LicenseKey] AS ThirdPart FROM {0} BE " +
                                    " LEFT JOIN {1} LA ON BE.[EnvironmentId] = LA.[EnvironmentId] WHERE BE.[EnvironmentId]=@environmentId";
            // Placeholder {0} becomes the environment table and {1} the activation table, so they
            // match the BE and LA aliases in the query.
            var sqlCommand = new SqlCommand(string.Format(sqlQuery, SqlTableNames.selvetro_admin_BizTalkEnvironment, SqlTableNames.selvetro_admin_LicenseActivation));

            sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            // Typed as UniqueIdentifier so the comparison with the EnvironmentId column needs no
            // string conversion on the server.
            sqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environmentId);

            var dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);

            // No environment row means no license to assemble, so callers get an empty string
            // rather than an exception and must treat empty as "not licensed".
            if (dataTable == null || dataTable.Rows == null || dataTable.Rows.Count <= 0)
            {
                LoggingHelper.Warn(LoggingArea.General, "Valid license required, looks like the license is not activated. Please use Settings>License screen to activate your license. If in case you do not have a valid license please contact license@product.example");
                return string.Empty;
            }

            // Only the first row is read, so if the join yields several activation rows for one
            // environment, the extra rows are ignored.
            var dataRow = dataTable.Rows[0];
            string licenseKey = Convert.ToString(dataRow["SecondPart"]);
            string labelLicensePart = Convert.ToString(dataRow["ThirdPart"]);

            // The environment id in the property key is the caller's string exactly as passed, so
            // its casing and format must match how the property was stored.
            return GetGlobalPropertyValue(string.Format("LI-{0}", environmentId)) + licenseKey + labelLicensePart;
        }

        internal static string GetDBVersion()
        {
            const string sqlQuery = "SELECT TOP 1 [DatabaseMajor],[DatabaseMinor],[DatabaseBuildNumber],[DatabaseRevision] FROM {0}";
            var sqlQueryToExecute = String.Format((sqlQuery), SqlTableNames.selvetro_admin_DBVersion);

            var databaseManager = new DatabaseManager();
            var dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlQueryToExecute);
            string currentRenreTroVersion = string.Empty;
            if (dataTable.Rows != null && dataTable.Rows.Count > 0)
            {
                var dataRow = dataTable.Rows[0];
                // A NULL column becomes an empty segment, because Convert.ToString maps DBNull to
                // an empty string.
                currentRenreTroVersion = string.Format("{0}.{1}.{2}.{3}",
                    Convert.ToString(dataRow["DatabaseMajor"]),
                    Convert.ToString(dataRow["DatabaseMinor"]), Convert.ToString(dataRow["DatabaseBuildNumber"]),
                    Convert.ToString(dataRow["DatabaseRevision"]));
            }
            return currentRenreTroVersion;
        }

        /// <summary>
        /// Counts the rows in the version history table and reports a fresh installation unless
        /// there are more than one. So 0 or 1 rows return true, 2 or more return false, and a null
        /// scalar also counts as fresh.
        /// </summary>
        public static bool IsFreshInstallation()
        {
            string query = string.Format("SELECT COUNT(*) FROM {0}", SqlTableNames.selvetro_admin_DBVersion_History);
            var databaseManager = new DatabaseManager();

            var sqlCommand = new SqlCommand(query);
            object objectCount = databaseManager.ExecuteScalar(RenreTroConnectionString, sqlCommand);
            bool isFresh = true;
            if (objectCount != null && Convert.ToInt32(objectCount) > 1)
            {

                isFresh = false;
            }

            return isFresh;
        }
        /// <summary>
        /// Returns the "major.minor" version from the history row whose Description equals
        /// Constants.InstalledVersion. For example, 4 and 1 give "4.1". Returns null when no such
        /// row exists.
        /// </summary>
        public static string GetInstalledDBVersion()
        {
            // get installed version
            string currentRenreTroVersion = string.Empty;

            // Each part is converted to varchar(5) before concatenation, because adding a number
            // to '.' would otherwise attempt numeric conversion in SQL Server.
            string query = String.Format("SELECT CONVERT(varchar(5), DatabaseMajor) + '.' + CONVERT(varchar(5), DatabaseMinor)  as DBVersion FROM {0} Where Description = '{1}'", SqlTableNames.selvetro_admin_DBVersion_History, Constants.InstalledVersion);

            var databaseManager = new DatabaseManager();

            // ExecuteScalar takes the first column of the first row, so if several history rows
            // share the description, only one of them is used.
            object installedVersionObject = databaseManager.ExecuteScalar(RenreTroConnectionString, query);

            if (installedVersionObject == null)
            {
                return null;
            }
            else
            {
                return (string)installedVersionObject;
            }
        }

        /// <summary>
        /// Reads the BizTalk install location from the global properties table and returns null
        /// when the setting key has no row.
        /// </summary>
        public static string GetBizTalkInstallDirectory()
        {
            string strInstallDirectory = String.Format("SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.MS_BIZTALK_INSTALL_LOCATION);

            var databaseManager = new DatabaseManager();
            object installDirectoryObject = databaseManager.ExecuteScalar(RenreTroConnectionString, strInstallDirectory);

            if (installDirectoryObject == null)
            {
                return null;
            }
            else
            {
                return (string)installDirectoryObject;
            }
        }

        /// <summary>
        /// Builds a fixed ten-entry setup checklist in display order. Entries are tagged Basic
        /// (first four), Medium (next four) and Advanced (last two). Each isConfigured is the enum
        /// value 0 when the feature is set up and 1 when it is not. Each check runs its own
        /// database query, so one call makes at least ten round trips.
        /// </summary>
        internal static RenreTroToDoList GetRenreTroToDoList(BizTalkEnvironmentSetting environment)
        {
            var RenreTroToDoLists = new RenreTroToDoList();

            var modules = UserAccessPolicyDb.GetUserList(environment);
            // Counts as configured as soon as GetUserList returns any entry for the environment.
            RenreTroToDo RenreTroToDo1 = new RenreTroToDo
            {
                friendlyName = "Configure user access policy to take advantage of advanced authorization.",
                helpLink = "http://",
                isConfigured = (ChoiceYesNoUnknown)(modules.Any() ? 0 : 1),
                type = ToDoType.Basic
            };
            RenreTroToDoLists.Add(RenreTroToDo1);

            bool anyAlarmConfigured = MonitoringDb.IsAnyAlarmsConfigured();
            RenreTroToDo RenreTroToDo2 = new RenreTroToDo
            {
                friendlyName = "Create some alarms and map artifacts.",
                helpLink = "http://",
                isConfigured = (ChoiceYesNoUnknown)(anyAlarmConfigured ? 0 : 1),
                type = ToDoType.Basic
            };
            RenreTroToDoLists.Add(RenreTroToDo2);

            var knowledgebaseArticleConfigured = KnowledgebaseDb.IsAnyKnowledgebaseArticleConfigured();
            RenreTroToDo RenreTroToDo3 = new RenreTroToDo
            {
                friendlyName = "Create some knowledge base articles",
                helpLink = "http://",
                isConfigured = (ChoiceYesNoUnknown)(knowledgebaseArticleConfigured ? 0 : 1),
                type = ToDoType.Basic
            };
            RenreTroToDoLists.Add(RenreTroToDo3);

            var smtpSettingInfo = GetSMTPSetting();
            // SMTP counts as configured only when both the admin address and the server name are
            // non-empty; the ternary is 1 : 0 because this flag marks the missing case.
            bool anyOneOfSMTPSettingsValueIsEmpty = string.IsNullOrEmpty(smtpSettingInfo.adminEmailAddress) || string.IsNullOrEmpty(smtpSettingInfo.serverName);
            RenreTroToDo RenreTroToDo4 = new RenreTroToDo
            {
                friendlyName = "Configure SMTP settings, so you receive alerts.",
                helpLink = "http://",
                isConfigured = (ChoiceYesNoUnknown)(anyOneOfSMTPSettingsValueIsEmpty ? 1 : 0),
                type = ToDoType.Basic
            };
            RenreTroToDoLists.Add(RenreTroToDo4);

            var isEventViewerMonitoringEnabled = IsAdvancedEventViewerEnabled(environment);
            var RenreTroToDo5 = new RenreTroToDo
            {
                friendlyName = "Enable Advanced Event Viewer to increase diagnosing capabilities",
                helpLink = "http://",
                isConfigured = (ChoiceYesNoUnknown)(isEventViewerMonitoringEnabled ? 0 : 1),
                type = ToDoType.Medium
            };
            RenreTroToDoLists.Add(RenreTroToDo5);

            //check whether gateway setting mandatory values are empty
            var gatewaySettingInfo = GetGatewaySetting();
            // All four gateway values must be non-empty; any single missing value marks SMS as not
            // configured.
            bool isGatewaySettingMandatoryValueIsEmpty = string.IsNullOrEmpty(gatewaySettingInfo.adminNumber) ||
                                                         string.IsNullOrEmpty(gatewaySettingInfo.url) ||
                                                         string.IsNullOrEmpty(gatewaySettingInfo.userKey) ||
                                                         string.IsNullOrEmpty(gatewaySettingInfo.secretKey);

            RenreTroToDo RenreTroToDo6 = new RenreTroToDo
            {
                friendlyName = "Configure Gateway settings to take advantage of SMS functionality.",
                helpLink = "http://",
                isConfigured = (ChoiceYesNoUnknown)(isGatewaySettingMandatoryValueIsEmpty ? 1 : 0),
                type = ToDoType.Medium
            };
            RenreTroToDoLists.Add(RenreTroToDo6);

            // Only a null result marks SQL Server monitoring as not configured; any non-null
            // collection is taken as configured.
            var alertConfiguredSQLServerList = GetAlertConfiguredSQLServerName(environment);
            RenreTroToDo RenreTroToDo7 = new RenreTroToDo
            {
                friendlyName = "Configure SQL Servers for monitoring",
                helpLink = "http://",
                isConfigured = (ChoiceYesNoUnknown)(alertConfiguredSQLServerList == null ? 1 : 0),
                type = ToDoType.Medium
            };
            RenreTroToDoLists.Add(RenreTroToDo7);

            //check whether MBVToolLocation exist
            var mbvToolLocation = GetMBVToolDirectory();
            // An empty or null health-monitor directory marks this entry as not configured.
            RenreTroToDo RenreTroToDo8 = new RenreTroToDo
            {
                friendlyName = "Configure BizTalk Health Monitor location and schedule",
                helpLink = "http://",
                isConfigured = (ChoiceYesNoUnknown)(string.IsNullOrEmpty(mbvToolLocation) ? 1 : 0),
                type = ToDoType.Medium
            };
            RenreTroToDoLists.Add(RenreTroToDo8);

            // GetEsbExceptionDbConfig returns null when the environment has no ESB row, so any
            // saved row counts as configured.
            var portalSettings = GetEsbExceptionDbConfig(environment.id);
            RenreTroToDo RenreTroToDo9 = new RenreTroToDo
            {
                friendlyName = "Configure ESB exception management portal",
                helpLink = "http://",
                isConfigured = (ChoiceYesNoUnknown)(portalSettings != null ? 0 : 1),
                type = ToDoType.Advanced
            };
            RenreTroToDoLists.Add(RenreTroToDo9);


            // Configured when at least one monitored server comes back for the environment; Count
            // is read directly, so the call must return a collection.
            var eventViewerServers = EnvironmentDb.GetMoniteredServers(environment.id, string.Empty);
            RenreTroToDo RenreTroToDo10 = new RenreTroToDo
            {
                friendlyName = "Configure Analytics Service for collecting performance data",
                helpLink = "http://",
                isConfigured = (ChoiceYesNoUnknown)(eventViewerServers.Count != 0 ? 0 : 1),
                type = ToDoType.Advanced
            };
            RenreTroToDoLists.Add(RenreTroToDo10);
            return RenreTroToDoLists;
        }

        /// <summary>
        /// Loads every BizTalk release row, ordered by major version and then version, into a
        /// collection. Returns an empty collection when the table has no rows.
        /// </summary>
        internal static BizTalkReleaseCollection GetBizTalkReleases()
        {
            var databaseManager = new DatabaseManager();
            var query = string.Format("SELECT [Id],[BizTalkEdition],[BizTalkVersion],[ReleaseDate],[BizTalkMajor] FROM {0} order by [BizTalkMajor],[BizTalkVersion]", SqlTableNames.selvetro_admin_BizTalkRelease);
            var dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, query);

            var releaseDetails = new BizTalkReleaseCollection();
            if (dataTable.Rows != null && dataTable.Rows.Count > 0)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    var bizTalkRelease = new BizTalkRelease()
                    {
                        id = Convert.ToString(dataRow["Id"]),
                        biztalkMajor = Convert.ToString(dataRow["BizTalkMajor"]),
                        biztalkEdition = Convert.ToString(dataRow["BizTalkEdition"]),
                        releaseDate = Convert.ToDateTime(dataRow["ReleaseDate"]),
                        version = Convert.ToString(dataRow["BizTalkVersion"]),
                    };

                    releaseDetails.Add(bizTalkRelease);
                }
            }
            return releaseDetails;
        }


        /// <summary>
        /// Looks up a profile image URL by domain and user-or-role name. Returns an empty string
        /// both when no profile row matches and when the row's ImageUrl is NULL, so callers see
        /// only a value or an empty string.
        /// </summary>
        internal static string GetUserImageUrl(string domainName, string userName)
        {
            var query = string.Format("SELECT ImageUrl FROM {0} WHERE DomainName=@domainName and UserOrRoleName=@userOrRoleName", SqlTableNames.selvetro_admin_UserProfile);
            SqlCommand sqlCommand = new SqlCommand(query);
            sqlCommand.Parameters.Add("@domainName", SqlDbType.NVarChar);
            sqlCommand.Parameters["@domainName"].Value = domainName;
            sqlCommand.Parameters.Add("@userOrRoleName", SqlDbType.NVarChar);
            sqlCommand.Parameters["@userOrRoleName"].Value = userName;

            var databaseManager = new DatabaseManager();
            var imageObj = databaseManager.ExecuteScalar(RenreTroConnectionString, sqlCommand);

            // Both checks are needed: a missing row comes back as null, while a stored NULL column
            // comes back as DBNull.Value.
            if (imageObj == null || imageObj == DBNull.Value)
            {
                return string.Empty;
            }
            else
            {
                return Convert.ToString(imageObj);
            }
        }

        /// <summary>
        /// Reads the environment's event-viewer flag on a dedicated connection. A NULL column reads
        /// as disabled; otherwise the bit column is unboxed straight to bool.
        /// </summary>
        public static bool IsAdvancedEventViewerEnabled(BizTalkEnvironmentSetting environment)
        {
            var query = String.Format("SELECT IsEventViewerMonitoringEnabled FROM {0} WHERE EnvironmentId = @environmentId", SqlTableNames.selvetro_admin_BizTalkEnvironment);
            using (var sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (var command = new SqlCommand(query, sqlConnection))
                {
                    command.CommandType = CommandType.Text;
                    command.Connection = sqlConnection;
                    command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    command.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
                    var returnValue = command.ExecuteScalar();
                    if (returnValue is DBNull)
                    {
                        return false;
                    }
                    else
                    {
                        return (bool)returnValue;
                    }
                }
            }
        }

        /// <summary>
        /// EnableAdvancedEventViewer
        /// This method is used when customer registered the environment possibly without Advanced Event Viewer. 
        /// </summary>
        /// <param name="environment"></param>
        internal static void EnableAdvancedEventViewer(BizTalkEnvironmentSetting environment)
        {
            //update bit to '1' (true) in selvetro_admin_BizTalkEnvironment
            var query = String.Format("UPDATE {0} SET IsEventViewerMonitoringEnabled = 'True' WHERE EnvironmentId = @environmentId", SqlTableNames.selvetro_admin_BizTalkEnvironment);
            // The string 'True' in the query is converted by SQL Server to bit 1. An unknown
            // EnvironmentId updates no rows and raises no error.
            using (var sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (var command = new SqlCommand(query, sqlConnection))
                {
                    command.CommandType = CommandType.Text;
                    command.Connection = sqlConnection;
                    command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    command.Parameters["@environmentId"].Value =new SqlGuid(environment.id);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// EnableAdvancedEventViewer
        /// This method is used when customer registered the BizTalk server possibly without Advanced Event Viewer. 
        /// Enables Event Viewer monitoring for the given server.
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="serverName"></param>
        /// <param name="serverType"></param>
        internal static void EnableAdvancedEventViewer(BizTalkEnvironmentSetting environment, string serverName, AdvancedEventViewerMonitoringServerType serverType)
        {
            // Moving the Advanced event viewer server to monitoring
            using (var sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                // The stored procedure does the actual move of this server into monitoring; this
                // method only passes its three inputs.
                using (var command = new SqlCommand("sp_selvetro_ev_EnableMonitoringServer", sqlConnection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    // AddWithValue infers parameter types from the CLR values, so the environment
                    // id goes as a string and serverType as its enum member name.
                    command.Parameters.AddWithValue("@environmentId", environment.id);
                    command.Parameters.AddWithValue("@serverName", serverName);
                    command.Parameters.AddWithValue("@serverType", serverType.ToString());
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// DisableAdvancedEventViewer
        /// This method is used when customer registered the environment possibly with Advanced Event Viewer. 
        /// </summary>
        /// <param name="environment"></param>
        internal static void DisableAdvancedEventViewer(BizTalkEnvironmentSetting environment)
        {
            //update bit to '0' (false) in selvetro_admin_BizTalkEnvironment
            var query = String.Format("UPDATE {0} SET IsEventViewerMonitoringEnabled = 'False' WHERE EnvironmentId = @environmentId", SqlTableNames.selvetro_admin_BizTalkEnvironment);
            // Mirror of the enable query: 'False' becomes bit 0, and an unknown EnvironmentId
            // changes nothing.
            using (var sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (var command = new SqlCommand(query, sqlConnection))
                {
                    command.CommandType = CommandType.Text;
                    command.Connection = sqlConnection;
                    command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    command.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Counterpart of the server-level enable overload: it takes the same three inputs but
        /// calls the disable procedure to move the server out of monitoring.
        /// </summary>
        internal static void DisableAdvancedEventViewer(BizTalkEnvironmentSetting environment, string serverName, AdvancedEventViewerMonitoringServerType serverType)
        {
            // Moving the Advanced event viewer server to not monitoring
            using (var sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (var command = new SqlCommand("sp_selvetro_ev_DisableMonitoringServer", sqlConnection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@environmentId", environment.id);
                    command.Parameters.AddWithValue("@serverName", serverName);
                    command.Parameters.AddWithValue("@serverType", serverType.ToString());
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Removes the monitored-server rows that match the environment, server name and server
        /// type together; other servers and types in the same environment stay.
        /// </summary>
        internal static void DeleteAdvancedEventViewerFromMonitoring(BizTalkEnvironmentSetting environment, string serverName, AdvancedEventViewerMonitoringServerType serverType)
        {
            var query = string.Format("DELETE FROM {0} WHERE [EnvironmentId] = @environmentId AND [ServerName] = @serverName AND [ServerType] = @serverType", SqlTableNames.selvetro_ev_MonitoredServers);
            var sqlCommand = new SqlCommand()
            {
                CommandType = CommandType.Text
            };
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            sqlCommand.Parameters.Add("@serverName", SqlDbType.NVarChar);
            sqlCommand.Parameters["@serverName"].Value = serverName;
            sqlCommand.Parameters.Add("@serverType", SqlDbType.NVarChar);
            // Convert.ToString on the enum yields its member name, the same text the enable and
            // disable procedures receive through ToString, so rows written by them can be matched
            // here.
            sqlCommand.Parameters["@serverType"].Value = Convert.ToString(serverType);

            // The delete runs inside a transaction scope; if ExecuteNonQuery throws, Complete is
            // never reached and disposing the scope rolls the delete back.
            using (var scope = DatabaseManager.CreateTransactionScope())
            {
                var databaseManager = new DatabaseManager();
                sqlCommand.CommandText = query;
                databaseManager.ExecuteNonQuery(RenreTroConnectionString, sqlCommand);
                scope.Complete();
            }
        }

        /// <summary>
        /// Lists every monitored server of the environment with its type and enabled flag. Returns
        /// null rather than an empty collection when none exist, so callers must check for null.
        /// </summary>
        internal static EventViewerServers GetAdvancedEventViewerServers(BizTalkEnvironmentSetting environment)
        {
            var query = ("SELECT ServerName,ServerType,IsEnabled from " + SqlTableNames.selvetro_ev_MonitoredServers + " Where EnvironmentId = @environmentId");
            var sqlCommand = new SqlCommand(query);
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            // A null environment id is sent as an empty string, so the parameter always carries a
            // value.
            sqlCommand.Parameters["@environmentId"].Value = environment.id ?? string.Empty;

            var databaseManager = new DatabaseManager();
            var dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);

            if (dataTable.Rows == null || dataTable.Rows.Count == 0)
            {
                return null;
            }

            var enableMonitoringServers = new EventViewerServers();
            foreach (DataRow dataRow in dataTable.Rows)
            {
                var eventViewerServer = new EventViewerServer()
                {
                    serverName = Convert.ToString(dataRow["ServerName"]),
                    serverType = Convert.ToString(dataRow["ServerType"]),
                    isEnabled = Convert.ToBoolean(dataRow["IsEnabled"]),
                };
                enableMonitoringServers.Add(eventViewerServer);
            }
            return enableMonitoringServers;
        }

        /// <summary>
        /// Get Active Event viewer servers
        /// </summary>
        /// <param name="environmentId">EnvironmentId</param>
        /// <returns>List of active Event viewer servers</returns>
        public static List<String> GetActiveEventViewerServers(String environmentId)
        {
            List<String> evServers = new List<string>();
            // The table names are written here with the dbo schema instead of coming from
            // SqlTableNames.
            string query = @" SELECT Distinct s.ServerName 
                                FROM dbo.selvetro_ev_MonitoredServers s, dbo.selvetro_admin_BizTalkEnvironment g
                                WHERE
                                 s.EnvironmentId = g.EnvironmentId
                                AND g.IsEventViewerMonitoringEnabled = 1
                                AND s.IsEnabled = 1
                                AND s.EnvironmentId = @environmentId ";
            var sqlCommand = new SqlCommand(query);
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            sqlCommand.Parameters["@environmentId"].Value = environmentId ?? string.Empty;

            DatabaseManager databaseManager = new DatabaseManager();
            var evServerTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);
            // The list stays empty (not null) when the query returns nothing, so callers can
            // iterate over it directly.
            if (evServerTable != null && evServerTable.Rows.Count > 0)
            {
                evServers = evServerTable.AsEnumerable().Select(evServer => Convert.ToString(evServer["ServerName"])).ToList();
            }
            return evServers;
        }

        /// <summary>
        /// Loads the ESB exception portal settings for one environment from the first matching row.
        /// Returns null when the environment has no row, which is both the "not configured" signal
        /// and the insert-or-update test in UpdateEsbExceptionDbConfig.
        /// </summary>
        public static ESBPortalSetting GetEsbExceptionDbConfig(string environmentId)
        {
            var query = string.Format("SELECT EsbExceptionDbConnString,SOAPOnRampUrl,WCFOnRampUrl,ItinerarySOAPOnRampUrl,ItineraryWCFOnRampUrl,HTTPReceiveLocationUrl,ConfiguredHTTPReceiveLocations FROM {0} WHERE EnvironmentId = @environmentId", SqlTableNames.selvetro_admin_EsbExceptionDb);
            var sqlCommand = new SqlCommand(query);
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environmentId);

            var databaseManager = new DatabaseManager();
            var resultSet = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);

            if (resultSet.Rows == null || resultSet.Rows.Count == 0)
            {
                return null;
            }

            var dataRow = resultSet.Rows[0];
            var portalSetting = new ESBPortalSetting
            {
                esbDBConnectionString = Convert.ToString(dataRow["EsbExceptionDbConnString"]),

                esbSoapUrl = Convert.ToString(dataRow["SOAPOnRampUrl"]),
                esbWcfUrl = Convert.ToString(dataRow["WCFOnRampUrl"]),
                esbItinerarySoapUrl = Convert.ToString(dataRow["ItinerarySOAPOnRampUrl"]),
                esbItineraryWcfUrl = Convert.ToString(dataRow["ItineraryWCFOnRampUrl"]),
                esbHTTPReceiveLocationUrl = !string.IsNullOrEmpty(Convert.ToString(dataRow["HTTPReceiveLocationUrl"]))? Convert.ToString(dataRow["HTTPReceiveLocationUrl"]):string.Empty,
                esbConfiguredHTTPReceiveLocations= Convert.ToString(dataRow["ConfiguredHTTPReceiveLocations"]),
            };

            return portalSetting;
        }

        /// <summary>
        /// Saves the ESB settings as an upsert: it reads the current row, then runs an INSERT with
        /// a newly generated Id when none exists and an UPDATE keyed on EnvironmentId otherwise.
        /// For example, a first save inserts, and a later save rewrites all seven setting columns.
        /// </summary>
        internal static void UpdateEsbExceptionDbConfig(string environmentId, ESBPortalSetting portalSetting)
        {
            // Placeholder {0} is the table name and {1} the new Guid placed as a literal in the
            // INSERT; the UPDATE branch leaves the row's existing Id untouched.
            var query = string.Format((GetEsbExceptionDbConfig(environmentId) == null) ?
                "INSERT INTO {0} ([Id],[EnvironmentId],[EsbExceptionDbConnString],[SOAPOnRampUrl],[WCFOnRampUrl],[ItinerarySOAPOnRampUrl],[ItineraryWCFOnRampUrl],[HTTPReceiveLocationUrl],[ConfiguredHTTPReceiveLocations]) VALUES ('{1}', @environmentId,@esbDBConnectionString, @SOAPOnRampUrl, @WCFOnRampUrl,@ItinerarySOAPOnRampUrl,@ItineraryWCFOnRampUrl,@HTTPReceiveLocationUrl,@ConfiguredHTTPReceiveLocations)" :
                "UPDATE {0} SET  EsbExceptionDbConnString=@esbDBConnectionString, SOAPOnRampUrl = @SOAPOnRampUrl, WCFOnRampUrl = @WCFOnRampUrl,ItinerarySOAPOnRampUrl= @ItinerarySOAPOnRampUrl,ItineraryWCFOnRampUrl= @ItineraryWCFOnRampUrl,HTTPReceiveLocationUrl=@HTTPReceiveLocationUrl,ConfiguredHTTPReceiveLocations=@ConfiguredHTTPReceiveLocations WHERE [EnvironmentId] = @environmentId", SqlTableNames.selvetro_admin_EsbExceptionDb, Guid.NewGuid(), environmentId);
            // This write opens its own connection, separate from the read that chose INSERT or
            // UPDATE.
            using (SqlConnection cnn = new SqlConnection(RenreTroConnectionString))
            {
                cnn.Open();

                using (SqlCommand cmd = cnn.CreateCommand())
                {
                    cmd.CommandText = query;
                    cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    cmd.Parameters["@environmentId"].Value = new SqlGuid(environmentId);

                    cmd.Parameters.Add("@esbDBConnectionString", SqlDbType.VarChar);
                    // The cast to object lets ?? fall back to DBNull.Value, so a null property is
                    // stored as SQL NULL; ADO.NET treats a parameter whose Value is null as not
                    // supplied.
                    cmd.Parameters["@esbDBConnectionString"].Value = (object)portalSetting.esbDBConnectionString ?? DBNull.Value;

                    cmd.Parameters.Add("@SOAPOnRampUrl", SqlDbType.VarChar);
                    cmd.Parameters["@SOAPOnRampUrl"].Value = (object)portalSetting.esbSoapUrl ?? DBNull.Value;

                    cmd.Parameters.Add("@WCFOnRampUrl", SqlDbType.VarChar);
                    cmd.Parameters["@WCFOnRampUrl"].Value = (object)portalSetting.esbWcfUrl ?? DBNull.Value;

                    cmd.Parameters.Add("@ItinerarySOAPOnRampUrl", SqlDbType.VarChar);
                    cmd.Parameters["@ItinerarySOAPOnRampUrl"].Value = (object)portalSetting.esbItinerarySoapUrl ?? DBNull.Value;

                    cmd.Parameters.Add("@ItineraryWCFOnRampUrl", SqlDbType.VarChar);
                    cmd.Parameters["@ItineraryWCFOnRampUrl"].Value = (object)portalSetting.esbItineraryWcfUrl ?? DBNull.Value;

                    cmd.Parameters.Add("@HTTPReceiveLocationUrl", SqlDbType.VarChar);
                    cmd.Parameters["@HTTPReceiveLocationUrl"].Value = (object)portalSetting.esbHTTPReceiveLocationUrl ?? DBNull.Value;

                    cmd.Parameters.Add("@ConfiguredHTTPReceiveLocations", SqlDbType.VarChar);
                    // All nine parameters are added for both branches; the UPDATE does not use
                    // them all, because it has no Id column and takes the environment id only in
                    // its WHERE clause.
                    cmd.Parameters["@ConfiguredHTTPReceiveLocations"].Value = (object)portalSetting.esbConfiguredHTTPReceiveLocations ?? DBNull.Value;

                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
