/*
 * Reads and writes per-environment admin settings in the RenreTro database reached through
 * RenreTroConnectionString. It covers the list of monitored SQL Server names, the event-log
 * collection configuration, the system profile and the shared email templates. Structured values
 * are stored as XML text: XmlSerializerHelper serializes them before writing and deserializes them
 * after reading. The SQL Server readers that feed alerting also enforce a server-count limit,
 * taken from GetSQLServersCount or from the license tier. Email template writes keep at most one
 * default template. Deleting a template first moves the alarms that use it onto another default
 * template.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using XmlSerializerHelper = SELVETRO.Plugin.Common.XmlSerializerHelper;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    public partial class AdminDb
    {
        #region SQL Server

        /// <summary>
        /// Returns the server names stored as XML under the SQL Server setting key for one
        /// environment, or null when nothing is stored. It throws when the stored count exceeds the
        /// allowed limit, so alert code never works with more servers than the license permits.
        /// </summary>
        public static StringList GetAlertConfiguredSQLServerName(BizTalkEnvironmentSetting environment)
        {
            var cmd = new SqlCommand($@"SELECT TOP(1) [SettingValue] FROM {SqlTableNames.selvetro_alert_AdditionalMonitoringSections} WHERE SettingKey = '{AdditionalMonitoringSections.COMMA_SEPARATED_SQL_SERVERS}' and EnvironmentId=@environmentId");
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new System.Data.SqlTypes.SqlGuid(environment.id);
            DatabaseManager databaseManager = new DatabaseManager();
            var value = databaseManager.ExecuteScalar(RenreTroConnectionString, cmd);
            // A null scalar means the environment has no SQL Server setting row, so there is
            // nothing to deserialize.
            if (value == null) return null;
            var sqlServerNames = XmlSerializerHelper.Deserialize<SQLServerNodeNames>((string)value);
            // A saved list holding one node with an empty name counts as "no servers configured".
            // The method returns null here rather than a one-item list containing an empty string,
            // which also keeps that placeholder out of the limit checks.
            if (sqlServerNames.Count == 1 && sqlServerNames[0].serverName == string.Empty)
            {
                return null;
            }
            var sqlServers = new StringList();
            foreach (var node in sqlServerNames)
            {
                sqlServers.Add(node.serverName);
            }
            // The tier description read here decides which of the two tier limits below applies
            // when no explicit count is set.
            var featureAccess = Zalvofen.RenreTro.BusinessService.License.LicenseChecks.GetFeaturesAccessForEnvironment(environment);
            var countOfServers = GetSQLServersCount();
            // A nonzero GetSQLServersCount is an explicit cap and is checked first. For example, a
            // cap of 3 with 4 stored names throws here. A value of 0 means there is no explicit
            // cap, and only then do the tier limits below apply.
            if (sqlServers.Count > countOfServers && countOfServers != 0)
            {
                throw new Exception(string.Format("Only maximum of '{0}' SQL Server allowed. There are more values identified in the database.", countOfServers));
            }
            if (sqlServers.Count > Constants.NORMAL_TIER_COUNT)
            {
                // Any tier other than platinum, including a null description, falls under
                // NORMAL_TIER_COUNT. The inner test on countOfServers makes the explicit cap take
                // precedence over this tier limit.
                if (featureAccess.tierDescription != Constants.PlatinumLicense || featureAccess.tierDescription == null)
                {
                    if (countOfServers == 0)
                    {
                        throw new Exception(string.Format("Only maximum of {0} SQL Server allowed. There are more values identified in the database.", Constants.NORMAL_TIER_COUNT));
                    }
                }
            }
            // Platinum environments are limited by PLATINUM_TIER_COUNT instead, again only when
            // GetSQLServersCount returned 0.
            if (sqlServers.Count > Constants.PLATINUM_TIER_COUNT && featureAccess.tierDescription == Constants.PlatinumLicense)
            {
                if (countOfServers == 0)
                {
                    throw new Exception(string.Format("Only maximum of {0} SQL Server allowed. There are more values identified in the database.", Constants.PLATINUM_TIER_COUNT));
                }
            }
            return sqlServers;

        }
        /// <summary>
        /// Runs the same query and the same limit checks as GetAlertConfiguredSQLServerName, but
        /// returns the deserialized node collection instead of plain names. There is no
        /// single-empty-name test, so a placeholder node is returned as is and counts toward the
        /// limits.
        /// </summary>
        public static SQLServerNodeNames GetAlertConfiguredSQLServerNameForMontioring(BizTalkEnvironmentSetting environment)
        {
            var cmd = new SqlCommand($@"SELECT TOP(1) [SettingValue] FROM {SqlTableNames.selvetro_alert_AdditionalMonitoringSections} WHERE SettingKey = '{AdditionalMonitoringSections.COMMA_SEPARATED_SQL_SERVERS}' and EnvironmentId=@environmentId");
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new System.Data.SqlTypes.SqlGuid(environment.id);
            DatabaseManager databaseManager = new DatabaseManager();
            var value = databaseManager.ExecuteScalar(RenreTroConnectionString, cmd);
            if (value == null) return null;
            var sqlServerNames = XmlSerializerHelper.Deserialize<SQLServerNodeNames>((string)value);
            // This name list exists only to count servers for the limit checks. The caller
            // receives sqlServerNames, not this list.
            var sqlServers = new StringList();
            foreach (var node in sqlServerNames)
            {
                sqlServers.Add(node.serverName);
            }
            var featureAccess = Zalvofen.RenreTro.BusinessService.License.LicenseChecks.GetFeaturesAccessForEnvironment(environment);
            var countOfServers = GetSQLServersCount();
            if (sqlServers.Count > countOfServers && countOfServers != 0)
            {
                throw new Exception(string.Format("Only maximum of '{0}' SQL Server allowed. There are more values identified in the database.", countOfServers));
            }
            if (sqlServers.Count > Constants.NORMAL_TIER_COUNT)
            {
                if (featureAccess.tierDescription != Constants.PlatinumLicense || featureAccess.tierDescription == null)
                {
                    if (countOfServers == 0)
                    {
                        throw new Exception(string.Format("Only maximum of {0} SQL Server allowed. There are more values identified in the database.", Constants.NORMAL_TIER_COUNT));
                    }
                }
            }
            if (sqlServers.Count > Constants.PLATINUM_TIER_COUNT && featureAccess.tierDescription == Constants.PlatinumLicense)
            {
                if (countOfServers == 0)
                {
                    throw new Exception(string.Format("Only maximum of {0} SQL Server allowed. There are more values identified in the database.", Constants.PLATINUM_TIER_COUNT));
                }
            }
            return sqlServerNames;

        }
        /// <summary>
        /// Lists the SQL Server setting of every environment, one entry per matching row, with the
        /// environment id as text. No license or count checks are applied, and the result is an
        /// empty list when no rows exist.
        /// </summary>
        public static List<SQLServerNames> GetAllConfiguredSQLServers()
        {
            var sqlServerNamesList = new List<SQLServerNames>();
            // The setting key comes from a constant and no caller data enters the text, so this
            // query takes no parameters.
            var cmd = new SqlCommand("SELECT [EnvironmentId], [SettingValue] FROM " + SqlTableNames.selvetro_alert_AdditionalMonitoringSections + " WHERE SettingKey = '" + AdditionalMonitoringSections.COMMA_SEPARATED_SQL_SERVERS + "'");
            DatabaseManager databaseManager = new DatabaseManager();
            var result = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            foreach (DataRow row in result.Rows)
            {
                var sqlServerNames = new SQLServerNames
                {
                    environmentId = Convert.ToString(row["EnvironmentId"]),
                    sqlServerNodeNames = XmlSerializerHelper.Deserialize<SQLServerNodeNames>(Convert.ToString(row["SettingValue"]))
                };

                sqlServerNamesList.Add(sqlServerNames);
            }
            return sqlServerNamesList;
        }

        /// <summary>
        /// Reads the stored server names for one environment without any license or count checks.
        /// UpdateConfiguredSQLServerNames relies on that, so an over-limit row already in the table
        /// does not stop it from being rewritten. Returns null when no row exists.
        /// </summary>
        public static StringList GetConfiguredSQLServerName(BizTalkEnvironmentSetting environment)
        {
            var cmd = new SqlCommand($@"SELECT TOP(1) [SettingValue] FROM {SqlTableNames.selvetro_alert_AdditionalMonitoringSections} WHERE SettingKey = '{AdditionalMonitoringSections.COMMA_SEPARATED_SQL_SERVERS}' and EnvironmentId=@environmentId");
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new System.Data.SqlTypes.SqlGuid(environment.id);
            DatabaseManager databaseManager = new DatabaseManager();
            var value = databaseManager.ExecuteScalar(RenreTroConnectionString, cmd);
            if (value == null) return null;
            var sqlServerNames = XmlSerializerHelper.Deserialize<SQLServerNodeNames>((string)value);
            var sqlServers = new StringList();
            foreach (var node in sqlServerNames)
            {
                sqlServers.Add(node.serverName);
            }

            return sqlServers;
        }

        /// <summary>
        /// Saves the node list for an environment. A non-empty list becomes an INSERT or an UPDATE
        /// depending on the current value; an empty list becomes a DELETE.
        /// </summary>
        internal static void UpdateConfiguredSQLServerNames(BizTalkEnvironmentSetting environment
            , SQLServerNodeNames sqlServerNodeNames)
        {

            // The list is serialized before branching because the same parameter value is bound
            // whatever statement is chosen.
            var commaSeparatedSqlServersList = XmlSerializerHelper
                .Serialize<SQLServerNodeNames>(sqlServerNodeNames).OuterXml;

            var currentSetting = GetConfiguredSQLServerName(environment);
            var queryString = string.Empty;
            if (sqlServerNodeNames.Count > 0)
            {
                // The current value is null when no row exists, and an INSERT then creates the row
                // with a new Guid id. Otherwise the single existing key row is updated in place.
                if (currentSetting == null || currentSetting.Count == 0)
                    queryString =
                        $@"INSERT INTO {SqlTableNames.selvetro_alert_AdditionalMonitoringSections} ([Id],[EnvironmentId],[SettingKey],[SettingValue]) VALUES
                        ('{Guid.NewGuid()}', @environmentId,'{AdditionalMonitoringSections.COMMA_SEPARATED_SQL_SERVERS}', @commaSeparatedServerNames)";
                else
                    queryString =
                        $@"UPDATE {SqlTableNames.selvetro_alert_AdditionalMonitoringSections} SET  SettingValue=@commaSeparatedServerNames WHERE [SettingKey] = '{AdditionalMonitoringSections.COMMA_SEPARATED_SQL_SERVERS}' AND [EnvironmentId] = @environmentId";
            }
            else
            {
                // An empty list deletes only the SQL Server key row of this table for the environment.
                queryString = $@"DELETE FROM {SqlTableNames.selvetro_alert_AdditionalMonitoringSections} WHERE [SettingKey] = '{AdditionalMonitoringSections.COMMA_SEPARATED_SQL_SERVERS}' AND [EnvironmentId] = @environmentId";
            }

            // Both parameters are bound on every branch. The DELETE text refers only to
            // @environmentId.
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (SqlCommand sqlCmd = sqlConnection.CreateCommand())
                {
                    sqlCmd.CommandText = queryString;
                    sqlCmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    sqlCmd.Parameters["@environmentId"].Value = new System.Data.SqlTypes.SqlGuid(environment.id);
                    sqlCmd.Parameters.Add("@commaSeparatedServerNames", SqlDbType.VarChar);
                    sqlCmd.Parameters["@commaSeparatedServerNames"].Value = commaSeparatedSqlServersList;
                    sqlCmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Stores an event-log filter configuration only when the environment has none yet. The
        /// INSERT…SELECT…WHERE NOT EXISTS form makes a second call for the same environment a
        /// no-op, so an existing configuration is never overwritten by this method.
        /// </summary>
        public static void UpdateEventLogMonitoringFilters(string environmentId
            , string logFilters)
        {
            // Guid.Parse runs while the string is built, so a non-GUID environmentId throws
            // FormatException before any connection opens. Only normalized GUID text is placed
            // inline in the SQL.
            var queryString =
                $@"INSERT INTO {SqlTableNames.selvetro_ev_DataCollectionConfiguration}
                        ([Id],[EnvironmentId],[SerializedConfiguration]) 
                        SELECT '{Guid.NewGuid()}','{Guid.Parse(environmentId)}',@configuration 
                        WHERE NOT EXISTS(SELECT [EnvironmentId] FROM {SqlTableNames.selvetro_ev_DataCollectionConfiguration}
                                            WHERE EnvironmentId = '{Guid.Parse(environmentId)}')";
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (SqlCommand sqlCmd = sqlConnection.CreateCommand())
                {
                    sqlCmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    sqlCmd.Parameters["@environmentId"].Value = Guid.Parse(environmentId);
                    sqlCmd.Parameters.Add("@configuration", SqlDbType.VarChar);
                    sqlCmd.Parameters["@configuration"].Value = logFilters;
                    sqlCmd.CommandText = queryString;
                    sqlCmd.ExecuteNonQuery();
                }
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Round-trips an HTML color string through System.Drawing.ColorTranslator. ToHtml writes a
        /// known color name or #RRGGBB from the red, green and blue channels only, so any alpha
        /// component of the input is not kept.
        /// </summary>
        private static string ConvertArgbToRgb(string colorCode)
        {
           return System.Drawing.ColorTranslator.ToHtml(System.Drawing.ColorTranslator.FromHtml(colorCode));
        }

        /// <summary>
        /// Computes when a maintenance window ends by adding its length, in its unit, to the parsed
        /// start time. For example, a start of 10:00 with length 90 and unit Minute gives 11:30;
        /// with unit Hour the same length gives a time 90 hours later. Any other unit throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static DateTime CreateExpiryDateTime(AlertMaintenance alertMaintenance)
        {
            var startTime = Helper.ConvertToDateTime(alertMaintenance.maintenanceStartTime);
            switch (alertMaintenance.maintenanceTimeUnit)
            {
                case MaintenanceTimeUnit.Minute:
                    return startTime.AddMinutes(alertMaintenance.maintenanceTimeLength);
                case MaintenanceTimeUnit.Hour:
                    return startTime.AddHours(alertMaintenance.maintenanceTimeLength);
                case MaintenanceTimeUnit.Day:
                    return startTime.AddDays(alertMaintenance.maintenanceTimeLength);
                default:
                    throw new ArgumentOutOfRangeException(nameof(alertMaintenance), "Unknown Maintenance Time Unit");
            }
        }

        /// <summary>
        /// Returns the environment's system profile deserialized from its XML column, or null when
        /// no row exists. The id is bound as a Guid, so an environment id that is not a GUID makes
        /// the Guid constructor throw before the query runs.
        /// </summary>
        public static SystemProfile GetSystemProfile(BizTalkEnvironmentSetting environment)
        {
            var cmd = new SqlCommand($@"SELECT SerializedSystemProfile FROM {SqlTableNames.selvetro_admin_SystemProfile} WHERE EnvironmentId = @environmentId");
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new Guid(environment.id);
            var databaseManager = new DatabaseManager();
            var value = databaseManager.ExecuteScalar(RenreTroConnectionString, cmd);
            if (value == null) return null;
            return XmlSerializerHelper.Deserialize<SystemProfile>((string)value);
        }

        /// <summary>
        /// Creates or replaces the environment's serialized system profile. A COUNT query decides
        /// between the INSERT and UPDATE paths, and each path opens its own connection.
        /// </summary>
        internal static void ManageSystemProfile(BizTalkEnvironmentSetting environment, SystemProfile systemProfile
            , string domainName, string createdUser)
        {
            //Check is the Profile is Already Exist against this environment
            var cmd = new SqlCommand($@"SELECT COUNT(*) FROM {SqlTableNames.selvetro_admin_SystemProfile} WHERE [EnvironmentId]=@environmentId");
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new System.Data.SqlTypes.SqlGuid(environment.id);
            DatabaseManager databaseManager = new DatabaseManager();
            // COUNT(*) comes back as an int, which is why the direct cast is used. Zero means no
            // profile row exists yet for the environment.
            var recordCount = (int)databaseManager.ExecuteScalar(RenreTroConnectionString, cmd);

            var serializedSystemProfile = XmlSerializerHelper.Serialize<SystemProfile>(systemProfile).OuterXml;
            if (recordCount == 0)
            {
                var queryString =
                    $@"INSERT INTO {SqlTableNames.selvetro_admin_SystemProfile} 
                        ([EnvironmentId],[SerializedSystemProfile],[CreatedBy],[CreatedDate])
                        VALUES (@environmentId, @serializedSystemProfile, @createdBy, @createdDate)";

                using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
                {
                    sqlConnection.Open();
                    using (SqlCommand sqlCmd = new SqlCommand(queryString))
                    {
                        sqlCmd.CommandType = CommandType.Text;
                        sqlCmd.Connection = sqlConnection;
                        sqlCmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                        sqlCmd.Parameters["@environmentId"].Value = new Guid(environment.id);
                        sqlCmd.Parameters.Add("@serializedSystemProfile", SqlDbType.VarChar);
                        sqlCmd.Parameters["@serializedSystemProfile"].Value = serializedSystemProfile;
                        sqlCmd.Parameters.Add("@createdBy", SqlDbType.VarChar);
                        sqlCmd.Parameters["@createdBy"].Value = $@"{domainName}\{createdUser}";
                        sqlCmd.Parameters.Add("@createdDate", SqlDbType.DateTime);
                       sqlCmd.Parameters["@createdDate"].Value = Helper.GetTimeStamp();

                        sqlCmd.ExecuteNonQuery();
                    }
                }
            }
            else
            {
                // The update path replaces only the serialized profile. CreatedBy and CreatedDate
                // keep the values written by the original INSERT.
                var queryString = $@"UPDATE {SqlTableNames.selvetro_admin_SystemProfile} SET  SerializedSystemProfile=@serializedSystemProfile WHERE EnvironmentId=@environmentId ";

                using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
                {
                    sqlConnection.Open();
                    using (SqlCommand sqlCmd = sqlConnection.CreateCommand())
                    {
                        sqlCmd.CommandText = queryString;
                        sqlCmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                        sqlCmd.Parameters["@environmentId"].Value = new System.Data.SqlTypes.SqlGuid(environment.id);
                        sqlCmd.Parameters.Add("@serializedSystemProfile", SqlDbType.VarChar);
                        sqlCmd.Parameters["@serializedSystemProfile"].Value = serializedSystemProfile;
                        sqlCmd.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Removes every system profile row for the environment. Running it when no row exists
        /// changes nothing.
        /// </summary>
        internal static void DeleteSystemProfile(BizTalkEnvironmentSetting environment)
        {
            var queryString = $@"DELETE FROM {SqlTableNames.selvetro_admin_SystemProfile} WHERE [EnvironmentId] = @environmentId";

            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (SqlCommand sqlCmd = new SqlCommand(queryString))
                {
                    sqlCmd.CommandType = CommandType.Text;
                    sqlCmd.Connection = sqlConnection;
                    sqlCmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    sqlCmd.Parameters["@environmentId"].Value = new System.Data.SqlTypes.SqlGuid(environment.id);
                    sqlCmd.ExecuteNonQuery();
                }
            }
        }

        #endregion

        #region Manage Email Template

        /// <summary>
        /// Saves an email template, inserting it when its id is not positive and otherwise updating
        /// the row with that id. Both paths stamp CreatedBy and CreatedDate with the caller and the
        /// current time, so an update overwrites those values too.
        /// </summary>
        internal static void MaintainEmailTemplate(EmailTemplate emailTemplate
            , string domainName, string userName)
        {

            string username = $@"{domainName}\{userName}";
            var queryString = $@"INSERT INTO {SqlTableNames.selvetro_admin_EmailTemplate} ([TemplateName],[Description],[TemplateContent],[EmailFormat],[IsDefault],[CreatedBy],[CreatedDate])
                                        VALUES (@templateName,@description,@templateContent, @emailFormat, @isDefault, @createdBy, @createdDate)";

            var updateString = $@"UPDATE {SqlTableNames.selvetro_admin_EmailTemplate} SET  TemplateName=@templateName, Description=@description, TemplateContent=@templateContent, EmailFormat=@emailFormat, IsDefault=@isDefault, CreatedBy = @createdBy, CreatedDate=@createdDate WHERE Id=@emailTemplateId";

            // For example, id 0 takes the INSERT path and the database assigns the Id, while id 12
            // rewrites the row with Id 12.
            var finalQueryString = emailTemplate.id > 0 ? updateString : queryString;
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                // When the template being saved is the default, every row currently marked default
                // is cleared first and stamped with the caller and time. The template's own
                // statement then runs and sets IsDefault on it, leaving it as the only default.
                // The order matters: clearing after the save would clear the new default as well.
                if (emailTemplate.isDefaultTemplate)
                {
                    using (SqlCommand sqlCmd = new SqlCommand($@"UPDATE {SqlTableNames.selvetro_admin_EmailTemplate} SET  IsDefault= @isDefault,CreatedBy = @createdBy, CreatedDate=@createdDate where IsDefault=1"))
                    {
                        sqlCmd.CommandType = CommandType.Text;
                        sqlCmd.Connection = sqlConnection;
                        sqlCmd.Parameters.Add("@isDefault", SqlDbType.Bit);
                        sqlCmd.Parameters["@isDefault"].Value = false;
                        sqlCmd.Parameters.Add("@createdBy", SqlDbType.NVarChar);
                        sqlCmd.Parameters["@createdBy"].Value = username;
                        sqlCmd.Parameters.Add("@createdDate", SqlDbType.DateTime);
                        sqlCmd.Parameters["@createdDate"].Value = Helper.GetTimeStamp();
                        sqlCmd.ExecuteNonQuery();
                    }
                }

                using (SqlCommand sqlCmd = new SqlCommand(finalQueryString))
                {
                    sqlCmd.CommandType = CommandType.Text;
                    sqlCmd.Connection = sqlConnection;

                    sqlCmd.Parameters.Add("@templateName", SqlDbType.NVarChar);
                    sqlCmd.Parameters["@templateName"].Value = emailTemplate.templateName;

                    sqlCmd.Parameters.Add("@description", SqlDbType.NVarChar);
                    sqlCmd.Parameters["@description"].Value = emailTemplate.description;

                    sqlCmd.Parameters.Add("@templateContent", SqlDbType.NText);
                    sqlCmd.Parameters["@templateContent"].Value = emailTemplate.templateContent;

                    sqlCmd.Parameters.Add("@emailFormat", SqlDbType.NText);
                    // EmailFormat is stored as serialized XML; GetEmailTemplateRecord reads it
                    // back with DeserializeUTF32.
                    sqlCmd.Parameters["@emailFormat"].Value = XmlSerializerHelper
                        .Serialize<EmailFormat>(emailTemplate.emailFormat).OuterXml;

                    sqlCmd.Parameters.Add("@isDefault", SqlDbType.Bit);
                    sqlCmd.Parameters["@isDefault"].Value = emailTemplate.isDefaultTemplate;

                    sqlCmd.Parameters.Add("@createdBy", SqlDbType.NVarChar);
                    sqlCmd.Parameters["@createdBy"].Value = username;

                    sqlCmd.Parameters.Add("@createdDate", SqlDbType.DateTime);
                    sqlCmd.Parameters["@createdDate"].Value = Helper.GetTimeStamp();

                    // Only the UPDATE text references @emailTemplateId, so the parameter is bound
                    // only on that path.
                    if (emailTemplate.id > 0)
                    {
                        sqlCmd.Parameters.Add("@emailTemplateId", SqlDbType.Int);
                        sqlCmd.Parameters["@emailTemplateId"].Value = emailTemplate.id;
                    }

                    sqlCmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Loads all templates through GetEmailTemplateRecord in the order the query returns them.
        /// Returns null rather than an empty list when the table has no rows.
        /// </summary>
        public static EmailTemplateList GetEmailTemplates()
        {
            var queryString = $@"SELECT [Id],[TemplateName],[Description],[TemplateContent],[EmailFormat],[IsDefault] FROM {SqlTableNames.selvetro_admin_EmailTemplate}";
            DatabaseManager databaseManager = new DatabaseManager();
            var result = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, queryString);
            if (result.Rows == null || result.Rows.Count == 0)
                return null;

            var list = new EmailTemplateList();
            foreach (var item in result.Rows)
            {
                EmailTemplate emailTemplate = GetEmailTemplateRecord((DataRow)item);
                list.Add(emailTemplate);
            }
            return list;
        }

        /// <summary>
        /// Returns the first row flagged IsDefault=1, or null when none is flagged.
        /// MaintainEmailTemplate normally leaves at most one such row.
        /// </summary>
        public static EmailTemplate GetDefaultEmailTemplate()
        {
            var queryString = $@"SELECT [Id],[TemplateName],[Description],[TemplateContent],[EmailFormat],[IsDefault] FROM {SqlTableNames.selvetro_admin_EmailTemplate} where IsDefault=1";
            DatabaseManager databaseManager = new DatabaseManager();
            var result = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, queryString);
            if (result.Rows == null || result.Rows.Count == 0) return null;
            return GetEmailTemplateRecord(result.Rows[0]);
        }

        /// <summary>
        /// The string id is bound to an Int parameter, so it is converted when the command runs,
        /// and non-numeric text fails at that point. Returns null when no template has that Id.
        /// </summary>
        public static EmailTemplate GetEmailTemplate(string templateId)
        {
            var cmd = new SqlCommand($@"SELECT [Id],[TemplateName],[Description],[TemplateContent],[EmailFormat],[IsDefault] FROM {SqlTableNames.selvetro_admin_EmailTemplate} where Id=@templateId");
            cmd.Parameters.Add("@templateId", SqlDbType.Int);
            cmd.Parameters["@templateId"].Value = templateId;
            DatabaseManager databaseManager = new DatabaseManager();
            var result = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            if (result.Rows == null || result.Rows.Count == 0)
                return null;

            return GetEmailTemplateRecord(result.Rows[0]);
        }

        /// <summary>
        /// Maps one template row to an EmailTemplate. A database NULL in Description becomes an
        /// empty string. The other text columns go through Convert.ToString, which also turns
        /// DBNull into an empty string. Id and IsDefault must be non-null for their conversions to
        /// succeed.
        /// </summary>
        private static EmailTemplate GetEmailTemplateRecord(DataRow rowTemplate)
        {
            EmailTemplate emailTemplate = new EmailTemplate
            {
                id = Convert.ToInt32(rowTemplate["Id"]),
                description = rowTemplate["Description"] != DBNull.Value ? Convert.ToString(rowTemplate["Description"]) : string.Empty,
                templateName = Convert.ToString(rowTemplate["TemplateName"]),
                templateContent = Convert.ToString(rowTemplate["TemplateContent"]),
                emailFormat = XmlSerializerHelper.DeserializeUTF32<EmailFormat>(Convert.ToString(rowTemplate["EmailFormat"])),
                isDefaultTemplate = Convert.ToBoolean(rowTemplate["IsDefault"])
            };

            return emailTemplate;
        }
        public static void DeleteEmailTemplate(string templateId)
        {
            // If no other default template exists, the subquery yields NULL, and affected alarms end up
            // with a NULL EmailTemplateId.
            var queryString = $@"UPDATE "+ SqlTableNames.selvetro_alert_Alarm +" SET EmailTemplateId=(Select Id from "+ SqlTableNames.selvetro_admin_EmailTemplate + " where IsDefault=1 and Id<>@emailTemplateId) Where EmailTemplateId=@emailTemplateId";

            // The delete runs second, so the alarm update above can still see the template's Id
            // while it excludes it from the subquery.
            var updateString = $@"DELETE FROM " + SqlTableNames.selvetro_admin_EmailTemplate + " where Id=@emailTemplateId";
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (SqlCommand sqlCmd = new SqlCommand(queryString))
                {
                    sqlCmd.CommandType = CommandType.Text;
                    sqlCmd.Connection = sqlConnection;
                    sqlCmd.Parameters.Add("@emailTemplateId", SqlDbType.Int);
                    sqlCmd.Parameters["@emailTemplateId"].Value = templateId;
                    sqlCmd.ExecuteNonQuery();
                }
                using (SqlCommand sqlCmd = new SqlCommand(updateString))
                {
                    sqlCmd.CommandType = CommandType.Text;
                    sqlCmd.Connection = sqlConnection;
                    sqlCmd.Parameters.Add("@emailTemplateId", SqlDbType.Int);
                    sqlCmd.Parameters["@emailTemplateId"].Value = templateId;
                    sqlCmd.ExecuteNonQuery();
                }
            }
        }

        public static void RestoreSystemXSLTTemplate(string templateIds)
        {
            var ids = (templateIds ?? string.Empty).Split(',');
            var parameterNames = new List<string>();
            for (int i = 0; i < ids.Length; i++)
                parameterNames.Add("@templateId" + i);
            // The subquery reads the default template text from the global properties setting. If
            // that setting is missing, the matched templates get NULL content.
            var updateString = $@"UPDATE " + SqlTableNames.selvetro_admin_EmailTemplate + " SET TemplateContent = (select SettingValue from " + SqlTableNames.selvetro_admin_GlobalProperties + " where SettingKey = '" + GlobalProperties.DEFAULT_EMAIL_TEMPLATE + "') Where Id in  (" + string.Join(",", parameterNames) + ")";
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (SqlCommand sqlCmd = new SqlCommand(updateString))
                {
                    sqlCmd.CommandType = CommandType.Text;
                    sqlCmd.Connection = sqlConnection;
                    for (int i = 0; i < ids.Length; i++)
                    {
                        sqlCmd.Parameters.Add(parameterNames[i], SqlDbType.Int);
                        // Trimming lets ids be written with spaces after the commas.
                        sqlCmd.Parameters[parameterNames[i]].Value = ids[i].Trim();
                    }
                    sqlCmd.ExecuteNonQuery();
                }
            }

        }
        #endregion
    }
}
