/*
 * Reads and writes administrative configuration rows through ADO.NET. The data covers one service
 * bus registration and its listener registry, purge policies kept per monitoring module, an event
 * log filter stored as XML for each environment, and many keyed values in the global properties
 * table. Nearly every method builds SQL text from SqlTableNames constants, runs it through a new
 * DatabaseManager against RenreTroConnectionString, and maps the first row or scalar to a return
 * value. When a value is missing, readers differ: some return null, some an empty string, some a
 * GlobalPropertiesDefault constant, and two throw. The two writers, MaintainServiceBusRegistration
 * and SetPurgePolicy, read first to choose between INSERT and UPDATE, then open their own
 * SqlConnection for the write.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.Transactions;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using XmlSerializerHelper = SELVETRO.Plugin.Common.XmlSerializerHelper;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    public partial class AdminDb
    {
        #region Service Bus Registration

        /// <summary>
        /// Upserts the registration by calling GetServiceBusRegistration first: a null result
        /// selects the INSERT, and any row selects the UPDATE. The UPDATE has no WHERE clause, so
        /// it rewrites every row in the table. CreatedBy and CreatedDate are overwritten on each
        /// call, so after an update they hold the latest writer and time, not the first.
        /// </summary>
        internal static void MaintainServiceBusRegistration(string serviceBusEncryptedKey, bool isEnabled, string domainName, string userName)
        {
            // Joins domain and user with a single backslash, so domainName "D" and userName "U"
            // give "D\U", the same shape GetServiceBusMappedUser returns.
            var loginUser = string.Format("{0}\\{1}", domainName, userName);
            string insertQuery = string.Format("INSERT INTO {0} ([ServiceBusEncryptedKey],[IsEnabled],[CreatedBy],[CreatedDate]) " +
                                     "VALUES (@serviceBusEncryptedKey, @isEnabled, @createdBy, @createdDate)", SqlTableNames.selvetro_admin_ServiceBusRegistration);
            string updateQuery = string.Format("UPDATE {0} SET  ServiceBusEncryptedKey=@serviceBusEncryptedKey, " +
                                               "IsEnabled=@isEnabled, CreatedBy = @createdBy, CreatedDate=@createdDate",
                SqlTableNames.selvetro_admin_ServiceBusRegistration);


            // The existence check runs through DatabaseManager on its own connection before the
            // connection below is opened, so the INSERT or UPDATE choice is fixed at this point.
            string query = GetServiceBusRegistration() == null ? insertQuery : updateQuery;
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (SqlCommand cmd = new SqlCommand(query))
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.Connection = sqlConnection;
                    cmd.Parameters.Add("@serviceBusEncryptedKey", SqlDbType.NVarChar);
                    cmd.Parameters["@serviceBusEncryptedKey"].Value = serviceBusEncryptedKey;
                    cmd.Parameters.Add("@isEnabled", SqlDbType.Bit);
                    cmd.Parameters["@isEnabled"].Value = isEnabled;
                    cmd.Parameters.Add("@createdBy", SqlDbType.NVarChar);
                    cmd.Parameters["@createdBy"].Value = loginUser;
                    cmd.Parameters.Add("@createdDate", SqlDbType.DateTime);
                    // The stored timestamp is read back by GetServiceBusRegistration, which passes
                    // it through ConvertToLocalTime.
                    cmd.Parameters["@createdDate"].Value = Helper.GetTimeStamp();

                    cmd.ExecuteNonQuery(); 
                }
            }
        }

        /// <summary>
        /// Empties the registration table and then the listener registry table, with no filter on
        /// either DELETE. Both run inside one transaction scope, so an exception before Complete
        /// leaves the scope without committing either delete.
        /// </summary>
        internal static void DeleteServiceBusRegistration(string serviceBusEncryptedKey)
        {
            string deleteQueryRegistration = string.Format("DELETE FROM {0}", SqlTableNames.selvetro_admin_ServiceBusRegistration);
            string deleteQueryRegistry = string.Format("DELETE FROM {0}", SqlTableNames.selvetro_admin_ServiceBusRegistry);

            var dbManager = new DatabaseManager();

            // SqlConnection objects opened inside this scope, including any opened by the
            // DatabaseManager calls below, can enlist in the ambient transaction it creates.
            using (TransactionScope scope = DatabaseManager.CreateTransactionScope())
            {
                SqlCommand cmd = new SqlCommand(deleteQueryRegistration);
                dbManager.ExecuteNonQuery(RenreTroConnectionString, cmd);
                cmd = new SqlCommand(deleteQueryRegistry);
                dbManager.ExecuteNonQuery(RenreTroConnectionString, cmd);
                // Complete marks the scope to commit when it is disposed. If this line is skipped
                // or never reached, disposing the scope rolls the work back.
                scope.Complete();
            }
        }

        /// <summary>
        /// Returns the first registration row, or null when the table has no rows.
        /// MaintainServiceBusRegistration depends on that null to pick INSERT over UPDATE.
        /// </summary>
        internal static ServiceBusRegistration GetServiceBusRegistration()
        {
            string query = string.Format("SELECT TOP(1) [ServiceBusEncryptedKey],[IsEnabled],[CreatedBy],[CreatedDate] FROM {0}",
                                        SqlTableNames.selvetro_admin_ServiceBusRegistration);
            DatabaseManager dbManager = new DatabaseManager();
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, query);
            if (dt.Rows != null && dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                // IsEnabled is read as a SQL bit through Convert.ToBoolean, and CreatedDate is
                // passed through the ConvertToLocalTime extension before it is returned.
                return new ServiceBusRegistration
                {
                    serviceBusEncryptedKey = Convert.ToString(dr["ServiceBusEncryptedKey"]),
                    isEnabled = Convert.ToBoolean(dr["IsEnabled"]),
                    createdBy = Convert.ToString(dr["CreatedBy"]),
                    createdDate = Convert.ToDateTime(dr["CreatedDate"]).ConvertToLocalTime()
                };
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves a service bus identity to "domain\name" in two steps. It looks in the admin
        /// user-or-role table first, then in the user access policy table, and returns the first
        /// match. An identity present in both tables therefore resolves to the admin entry. If
        /// neither table has a row, the method throws instead of returning null.
        /// </summary>
        internal static string GetServiceBusMappedUser(string serviceBusIdentity)
        {
            string query = string.Format("SELECT TOP(1) DomainName, UserOrRoleName FROM {0} WHERE ServiceBusIdentity=@serviceBusIdentity",
                                        SqlTableNames.selvetro_admin_AdminUserOrRole);
            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@serviceBusIdentity", SqlDbType.NVarChar);
            cmd.Parameters["@serviceBusIdentity"].Value = serviceBusIdentity;
            DatabaseManager dbManager = new DatabaseManager();
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            if (dt.Rows != null && dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                return string.Format("{0}\\{1}", Convert.ToString(dr["DomainName"]), Convert.ToString(dr["UserOrRoleName"]));
            }

            // Reached only when the admin table returned no row. The same SELECT shape is reused
            // against the access policy table.
            query = string.Format("SELECT TOP(1) DomainName, UserOrRoleName FROM {0} WHERE ServiceBusIdentity=@serviceBusIdentity",
                                       SqlTableNames.selvetro_admin_UserAccessPolicy);
            SqlCommand policyCmd = new SqlCommand(query);
            policyCmd.Parameters.Add("@serviceBusIdentity", SqlDbType.NVarChar);
            // A null identity is sent as DBNull. Under default ANSI null handling, the equality
            // test then matches no row.
            policyCmd.Parameters["@serviceBusIdentity"].Value = (object)serviceBusIdentity ?? DBNull.Value;
            DatabaseManager dbManagerOne = new DatabaseManager();
            dt = dbManagerOne.ExecuteSQLQuery(RenreTroConnectionString, policyCmd);
            if (dt.Rows != null && dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                return string.Format("{0}\\{1}", Convert.ToString(dr["DomainName"]), Convert.ToString(dr["UserOrRoleName"]));
            }

            // The identity value is appended to the message, so the exception text shows which
            // identity had no mapping.
            throw new Exception("No mapping found for service bus identity" + serviceBusIdentity);

        }

        /// <summary>
        /// Lists registered listeners from the registry table. When the result table is null or has
        /// no rows, it returns null, not an empty collection, so callers must check for null before
        /// enumerating.
        /// </summary>
        internal static ServiceBusListeners GetServiceBusListeners()
        {
            string query = @"SELECT  [ServiceName],[ServiceUri],[RegistrationTime] FROM {0}";

            query = string.Format(query,
                                  SqlTableNames.selvetro_admin_ServiceBusRegistry);
            DatabaseManager dbManager = new DatabaseManager();
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, query);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }

            var serviceBusListeners = new ServiceBusListeners();
            // DataRowCollection is non-generic, so Cast<DataRow> is needed before LINQ Select.
            // Each row becomes one listener, and its RegistrationTime is converted to local time.
            serviceBusListeners.AddRange(dt.Rows.Cast<DataRow>().Select(dr => new ServiceBusListener
                {
                    serviceName = Convert.ToString(dr["ServiceName"]),
                    serviceUri = Convert.ToString(dr["ServiceUri"]),
                    registeredDateTime = Convert.ToDateTime(dr["RegistrationTime"]).ConvertToLocalTime()
                }));
            return serviceBusListeners;
        }


        #endregion

        #region Purge Polices

        /// <summary>
        /// Builds one PurgePolicy per row. Unlike GetServiceBusListeners, an empty table yields an
        /// empty collection, not null.
        /// </summary>
        internal static PurgePolicies GetPurgePolicies()
        {
            string query = string.Format(@"SELECT [MonitoringModule],[TimeLength],[TimeUnit] FROM {0}", SqlTableNames.selvetro_admin_PurgePolicies);
            DatabaseManager dbManager = new DatabaseManager();
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, query);

            PurgePolicies policies = new PurgePolicies();
            foreach (DataRow dr in dt.Rows)
            {
                // Enum.Parse turns the stored MonitoringModule and TimeUnit text into enum
                // members. It accepts a member name or a numeric string, is case-sensitive, and
                // throws ArgumentException for text that matches neither, which aborts the whole
                // read.
                PurgePolicy policy = new PurgePolicy
                {
                    monitoringModule =
                        (MonitoringModule)Enum.Parse(typeof(MonitoringModule), Convert.ToString(dr["MonitoringModule"])),
                    timeLength = Convert.ToInt32(dr["TimeLength"]),
                    timeUnit = (TimeUnit)Enum.Parse(typeof(TimeUnit), Convert.ToString(dr["TimeUnit"]))
                };

                policies.Add(policy);
            }

            return policies;
        }

        /// <summary>
        /// Writes one policy keyed by its monitoring module. A COUNT query decides the statement: a
        /// count of 0 selects INSERT, and any other count selects an UPDATE of every row for that
        /// module. The write then runs on a separate connection, after the count's connection is
        /// finished.
        /// </summary>
        internal static void SetPurgePolicy(PurgePolicy policy)
        {
            string query = string.Format(@"SELECT Count(*) FROM {0} WHERE MonitoringModule = @monitoringModule", SqlTableNames.selvetro_admin_PurgePolicies);
            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@monitoringModule", SqlDbType.NVarChar);
            cmd.Parameters["@monitoringModule"].Value = policy.monitoringModule;
            DatabaseManager dbManager = new DatabaseManager();
            // In SQL Server, COUNT(*) returns an int and never NULL, so the boxed scalar can be
            // cast straight to int.
            int count = (int)dbManager.ExecuteScalar(RenreTroConnectionString, cmd);

            if (count == 0)
            {
                // Inserts all three columns, so the module text written here becomes the key that
                // later SetPurgePolicy calls count against.
                query = string.Format(@"INSERT INTO {0} ([MonitoringModule],[TimeLength],[TimeUnit]) " +
                                       "VALUES (@monitoringModule,@timeLength,@timeUnit)", SqlTableNames.selvetro_admin_PurgePolicies);
            }
            else
            {
                // Only TimeLength and TimeUnit change; the MonitoringModule value is used purely
                // as the match key.
                query = string.Format(@"UPDATE {0} SET [TimeLength]= @timeLength, [TimeUnit]=@timeUnit " +
                                      "WHERE [MonitoringModule]=@monitoringModule", SqlTableNames.selvetro_admin_PurgePolicies);
            }

            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                // Despite its name, this command carries either the INSERT or the UPDATE chosen
                // above. It declares all three parameters, which both statements use.
                using (SqlCommand insertCmd = new SqlCommand(query))
                {
                    insertCmd.CommandType = CommandType.Text;
                    insertCmd.Connection = sqlConnection;
                    insertCmd.Parameters.Add("@monitoringModule", SqlDbType.NVarChar);
                    insertCmd.Parameters["@monitoringModule"].Value = policy.monitoringModule;
                    insertCmd.Parameters.Add("@timeLength", SqlDbType.Int);
                    insertCmd.Parameters["@timeLength"].Value = policy.timeLength;
                    insertCmd.Parameters.Add("@timeUnit", SqlDbType.NChar, 10);
                    insertCmd.Parameters["@timeUnit"].Value = policy.timeUnit;
                    insertCmd.ExecuteNonQuery();
                }
            }
        }


        #endregion Purge Polices

        #region EventLogMonitoringFilter
        /// <summary>
        /// Loads the XML configuration stored for one environment and deserializes it into an
        /// EventLogMonitoringFilter. It returns null when the scalar comes back null.
        /// </summary>
        internal static EventLogMonitoringFilter GetEventLogMonitoringFilter(string environmentId)
        {
            string query = string.Format(@"SELECT TOP(1) [SerializedConfiguration] FROM {0} WHERE [EnvironmentId] = @environmentId",
                                        SqlTableNames.selvetro_ev_DataCollectionConfiguration);
            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            // A null environmentId is sent as DBNull. Under default ANSI null handling, the
            // equality test then matches no row.
            cmd.Parameters["@environmentId"].Value = (object)environmentId ?? DBNull.Value;
            DatabaseManager dbManager = new DatabaseManager();
            object serializedData = dbManager.ExecuteScalar(RenreTroConnectionString, cmd);
            if (serializedData == null)
            {
                return null;
            }

            // The scalar is cast directly to string, so SerializedConfiguration must hold text for
            // the deserializer.
            return XmlSerializerHelper.Deserialize<EventLogMonitoringFilter>((string)serializedData);
        }
        #endregion

        /// <summary>
        /// Returns the version text stored under the MS_BIZTALK_VERSION key. If the row is missing
        /// or the value is NULL, it throws. It is the only global-property reader here that also
        /// tests for DBNull.
        /// </summary>
        internal static string GetSupportedBizTalkVersion()
        {
            // The key constant goes into the SQL text inside single quotes. Every global-property
            // reader below repeats this SELECT TOP(1) [SettingValue] shape and differs mainly in
            // the key and in what it returns when nothing is found.
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
                         SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.MS_BIZTALK_VERSION);

            DatabaseManager dbManager = new DatabaseManager();
            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result is DBNull || result == null)
            {
                // The message points to the installer as the place where this key is expected to
                // be written.
                throw new Exception("Supported BizTalk Version not correctly configured by the installer.");
            }

            return (string)result;
        }

        /// <summary>
        /// Parses the stored text as an int; for example, a stored "500" returns 500. A missing row
        /// returns GlobalPropertiesDefault.CUSTOM_SQL_MAX_ROW_COUNT. Text that is not an integer
        /// makes Convert.ToInt32 throw FormatException.
        /// </summary>
        internal static int GetCustomSqlMaxRowCount()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
                    SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.CUSTOM_SQL_MAX_ROW_COUNT);

            DatabaseManager dbManager = new DatabaseManager();
            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                //No value set for custom SQL row count. Set the default value
                return GlobalPropertiesDefault.CUSTOM_SQL_MAX_ROW_COUNT;
            }

            return Convert.ToInt32(result);
        }

        /// <summary>
        /// Returns the stored time zone id, or an empty string when the row is missing.
        /// Convert.ToString also turns a DBNull value into an empty string, so a NULL value and a
        /// missing row look the same to callers.
        /// </summary>
        internal static string GetSystemTimeZoneId()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
                    SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.SYSTEM_TIME_ZONE_ID);

            DatabaseManager dbManager = new DatabaseManager();
            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result != null)
            {
                return Convert.ToString(result);
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Same handling as GetSystemTimeZoneId: a missing row or a NULL value both come back as an
        /// empty string.
        /// </summary>
        internal static string GetSystemDateTimeFormat()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
                    SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.SYSTEM_DATE_TIME_FORMAT);

            DatabaseManager dbManager = new DatabaseManager();
            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result != null)
            {
                return Convert.ToString(result);
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Returns the raw stored text for MAX_MATCHES_LIST, or an empty string when absent; this
        /// method does no parsing. The direct string cast needs the column to hold text.
        /// </summary>
        internal static string GetMaxMatchesList()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
                   SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.MAX_MATCHES_LIST);

            DatabaseManager dbManager = new DatabaseManager();
            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                return string.Empty;
            }

            return (string)result;
        }

        /// <summary>
        /// Returns the directory text stored under BHM_TOOL_DIRECTORY, or "" when no row exists.
        /// </summary>
        internal static string GetMBVToolDirectory()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
                   SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.BHM_TOOL_DIRECTORY);

            DatabaseManager dbManager = new DatabaseManager();
            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                return "";
            }
            return (string)result;
        }
        /// <summary>
        /// Builds the same query shape by string concatenation instead of placeholders. It returns
        /// the stored URL text, or an empty string when absent.
        /// </summary>
        public static string GetRenreTroHostedURL()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM " + SqlTableNames.selvetro_admin_GlobalProperties + " WHERE SettingKey = '" + GlobalProperties.RENRETRO_HOSTED_URL + "'");

            DatabaseManager dbManager = new DatabaseManager();

            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                return string.Empty;
            }

            return (string)result;
        }

        /// <summary>
        /// Deserializes the default access policy from the XML stored under
        /// DEFAULT_USER_ACCESS_POLICY. It returns null when no row exists, so callers must handle a
        /// missing default.
        /// </summary>
        internal static UserAccessPolicy GetDefaultUserAccessPolicy()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
                   SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.DEFAULT_USER_ACCESS_POLICY);

            DatabaseManager dbManager = new DatabaseManager();
            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                return null;
            }

            return XmlSerializerHelper.Deserialize<UserAccessPolicy>((string)result);
        }

        /// <summary>
        /// Returns the custom directory path stored under AD_PATH, or "" when no row exists.
        /// </summary>
        internal static string GetActiveDirectoryCustomPath()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
                   SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.AD_PATH);

            DatabaseManager dbManager = new DatabaseManager();

            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                return "";
            }
            return (string)result;
        }

        /// <summary>
        /// Deserializes the mail settings from stored XML, or returns null when the key is absent.
        /// </summary>
        public static SMTPSetting GetSMTPSetting()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
                   SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.SMTP_SETTING);

            DatabaseManager dbManager = new DatabaseManager();
            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                return null;
            }

            return XmlSerializerHelper.Deserialize<SMTPSetting>((string)result);
        }

        /// <summary>
        /// Deserializes the HPOM_SETTING XML into an HPOMSetting, or returns null when the key is
        /// absent.
        /// </summary>
        internal static HPOMSetting GetHPOMSetting()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
                   SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.HPOM_SETTING);

            DatabaseManager dbManager = new DatabaseManager();
            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                return null;
            }

            return XmlSerializerHelper.Deserialize<HPOMSetting>((string)result);
        }

        /// <summary>
        /// Deserializes the GATEWAY_SETTING XML into a GatewaySetting, or returns null when the key
        /// is absent.
        /// </summary>
        public static GatewaySetting GetGatewaySetting()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
                   SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.GATEWAY_SETTING);

            DatabaseManager dbManager = new DatabaseManager();
            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                return null;
            }

            return XmlSerializerHelper.Deserialize<GatewaySetting>((string)result);
        }

        /// <summary>
        /// Returns the license text stored under NEWRELIC_LICENSE as is, or an empty string when
        /// absent.
        /// </summary>
        public static string GetNewRelicLicense()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
                   SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.NEWRELIC_LICENSE);

            DatabaseManager dbManager = new DatabaseManager();
            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                return string.Empty;
            }

            return (string)result;
        }

        /// <summary>
        /// Returns the URL text stored under ESB_EXCEPTION_URL, or an empty string when absent.
        /// </summary>
        public static string GetESBExceptionURL()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
                   SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.ESB_EXCEPTION_URL);

            DatabaseManager dbManager = new DatabaseManager();
            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                return string.Empty;
            }

            return (string)result;
        }

        /// <summary>
        /// Returns null when the key is absent, which is unlike the empty-string readers around it.
        /// </summary>
        public static StringList GetESBActionTypes()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
                  SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.ESB_EXCEPTION_ACTIONTYPES);

            DatabaseManager dbManager = new DatabaseManager();
            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                return null;
            }

            // Splits on commas without trimming. "A,B" gives "A" and "B", but "A, B" keeps the
            // leading space in " B", and an empty stored string gives a list with one empty entry.
            string[] list = ((string)result).Split(',');
            StringList actionTypes = new StringList();
            actionTypes.AddRange(list);
            return actionTypes;
        }

        /// <summary>
        /// Returns the stored download path text, or an empty string when absent.
        /// </summary>
        public static string GetServerDownloadPath()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
                  SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.SERVER_DOWNLOAD_PATH);

            DatabaseManager dbManager = new DatabaseManager();
            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                return string.Empty;
            }

            return (string)result;
        }

        /// <summary>
        /// Deserializes the EMAIL_FORMAT XML into an EmailFormat, or returns null when absent.
        /// </summary>
        internal static EmailFormat GetEmailFormat()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
                   SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.EMAIL_FORMAT);

            DatabaseManager dbManager = new DatabaseManager();
            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                return null;
            }

            return XmlSerializerHelper.Deserialize<EmailFormat>((string)result);
        }

        /// <summary>
        /// Parses the stored count as an int. A missing row returns
        /// GlobalPropertiesDefault.MAX_ATTACHMENT_COUNT, and non-numeric text throws
        /// FormatException.
        /// </summary>
        internal static int GetMaxAttachmentsCount()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
                  SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.MAX_ATTACHMENT_COUNT);

            DatabaseManager dbManager = new DatabaseManager();
            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                return GlobalPropertiesDefault.MAX_ATTACHMENT_COUNT;
            }

            return Convert.ToInt32(result);
        }

        /// <summary>
        /// Same as GetMaxAttachmentsCount, but for the size limit in megabytes; for example, a
        /// stored "10" returns 10. A missing row falls back to
        /// GlobalPropertiesDefault.MAX_ATTACHMENT_SIZE_IN_MB.
        /// </summary>
        internal static int GetMaxAttachmentSizeInMB()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
                  SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.MAX_ATTACHMENT_SIZE_IN_MB);

            DatabaseManager dbManager = new DatabaseManager();
            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                return GlobalPropertiesDefault.MAX_ATTACHMENT_SIZE_IN_MB;
            }

            return Convert.ToInt32(result);
        }

        /// <summary>
        /// Returns the stored archive location text, or an empty string when absent.
        /// </summary>
        internal static string GetArchiveLocation()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
                  SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.ARCHIVE_LOCATION);

            DatabaseManager dbManager = new DatabaseManager();
            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                return string.Empty;
            }

            return (string)result;
        }

        /// <summary>
        /// Returns the polling interval as stored text, not a number, so any parsing and unit
        /// handling happens in the caller. A missing row gives an empty string.
        /// </summary>
        public static string GetLiveFeedPollingInterval()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
               SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.LIVE_FEED_POLLING_INTERVAL);

            DatabaseManager dbManager = new DatabaseManager();
            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                return string.Empty;
            }

            return (string)result;
        }

        /// <summary>
        /// Returns the display count as stored text, with an empty string when absent; callers must
        /// parse it themselves.
        /// </summary>
        public static string GetLiveFeedDisplayCount()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
               SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.LIVE_FEED_DISPLAY_COUNT);

            DatabaseManager dbManager = new DatabaseManager();
            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                return string.Empty;
            }

            return (string)result;
        }

        /// <summary>
        /// Returns the flag as raw text, not a bool, so callers compare or parse it. An empty
        /// string means no row exists.
        /// </summary>
        public static string GetLiveFeedIsEnabled()
        {
            string query = @"SELECT TOP(1) [SettingValue] FROM " + SqlTableNames.selvetro_admin_GlobalProperties + " WHERE SettingKey = '" + GlobalProperties.IS_LIVE_FEED_ENABLED + "'";

            DatabaseManager dbManager = new DatabaseManager();

            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                return string.Empty;
            }

            return (string)result;
        }

        /// <summary>
        /// Returns the IS_GROUPBY_DESCRIPTION flag as raw text; an empty string means no row
        /// exists.
        /// </summary>
        public static string GetIsGroupByDescription()
        {
            string query = @"SELECT TOP(1) [SettingValue] FROM " + SqlTableNames.selvetro_admin_GlobalProperties + " WHERE SettingKey = '" + GlobalProperties.IS_GROUPBY_DESCRIPTION + "'";

            DatabaseManager dbManager = new DatabaseManager();

            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                return string.Empty;
            }

            return (string)result;
        }

        /// <summary>
        /// Returns the list count as unparsed text, or an empty string when absent.
        /// </summary>
        public static string GetEmailErrorListCount()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
             SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.EMAIL_ERROR_DESCRIPTION_LIST_COUNT);

            DatabaseManager dbManager = new DatabaseManager();

            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                return string.Empty;
            }

            return (string)result;
        }

        /// <summary>
        /// Returns the character count as unparsed text, or an empty string when absent.
        /// </summary>
        public static string GetEmailErrorDescriptionCharCount()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
             SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.EMAIL_ERROR_DESCRIPTION_CHAR_COUNT);

            DatabaseManager dbManager = new DatabaseManager();

            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                return string.Empty;
            }

            return (string)result;
        }

        /// <summary>
        /// Returns the cache flag as raw text, not a bool; an empty string means no row exists.
        /// </summary>
        public static string GetNTUserGroupCacheIsEnabled()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
              SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.IS_NTUSERGROUP_CACHE_ENABLED);

            DatabaseManager dbManager = new DatabaseManager();

            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                return string.Empty;
            }

            return (string)result;
        }

        /// <summary>
        /// Parses the stored interval as an int, or returns
        /// GlobalPropertiesDefault.AUTOCORRECT_RESET_INTERVAL when no row exists. Non-numeric text
        /// throws FormatException.
        /// </summary>
        public static int GetAutoCorrectResetInterval()
        {
            string query = string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
                  SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.AUTOCORRECT_RESET_INTERVAL);

            DatabaseManager dbManager = new DatabaseManager();
            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
            {
                return GlobalPropertiesDefault.AUTOCORRECT_RESET_INTERVAL;
            }

            return Convert.ToInt32(result);
        }

    }
}
