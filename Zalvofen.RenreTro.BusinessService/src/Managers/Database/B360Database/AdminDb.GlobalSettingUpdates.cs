/*
 * Reads and writes rows of the admin global-properties table, where each setting is one
 * SettingValue string stored under a SettingKey, and also one per-environment row in the
 * data-collection configuration table. Getters fetch the first matching value and return it as a
 * string, as an int with a default, or as an object parsed from JSON or XML; when no row matches
 * they return an empty string or null. Most writers first call the matching getter and issue an
 * INSERT when it reports nothing stored, otherwise an UPDATE, so each getter's null-or-empty
 * result decides which statement runs. The writers that run SQL open a connection per call, bind
 * the value as a parameter and execute one statement.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Zalvofen.RenreTro.Common.Database;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System.Web.Configuration;
using Newtonsoft.Json;
using SqlTableNames = Zalvofen.RenreTro.BusinessService.Utility.SqlTableNames;
using XmlSerializerHelper = SELVETRO.Plugin.Common.XmlSerializerHelper;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
   public partial class AdminDb
    {
        /// <summary>
        /// Get the admin users email
        /// </summary>
        /// <returns></returns>
        public static string GetAdminUsersEmail()
        {
            // TOP(1) reads only the first matching row if the key appears more than once. A
            // missing key makes ExecuteScalar return null, which is turned into an empty string
            // below.
            string queryString = string.Format("SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.ADMIN_USERS_EMAIL);
            DatabaseManager dManager = new DatabaseManager();
            object recepientEmails = dManager.ExecuteScalar(AdminDb.RenreTroConnectionString, queryString);

            if (recepientEmails == null)
                return string.Empty;
            else
                return (string)recepientEmails;

        }


        /// <summary>
        /// Get the BAM Time Zone Id
        /// </summary>
        /// <returns></returns>
        public static string GetBAMTimeZoneId()
        {
            // This is the same single-value lookup as the admin email read, keyed by the BAM time
            // zone setting. UpdateBAMTimeZoneId relies on an empty result here to choose INSERT
            // over UPDATE.
            string queryString = string.Format("SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.BAM_TIME_ZONE_ID);
            DatabaseManager dManager = new DatabaseManager();
            object timeZoneId = dManager.ExecuteScalar(AdminDb.RenreTroConnectionString, queryString);

            if (timeZoneId == null)
                return string.Empty;
            else
                return (string)timeZoneId;

        }

        public static int GetQueryTimeOut()
        {
            string queryString = string.Format("SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.QUERY_TIMEOUT);
            DatabaseManager dManager = new DatabaseManager();
            object queryTimeout = dManager.ExecuteScalar(AdminDb.RenreTroConnectionString, queryString);

            // With no row, the method falls back to GlobalPropertiesDefault.QUERY_TIMEOUT. A
            // stored value is parsed with Convert.ToInt32, so the text "120" yields 120, while
            // non-numeric text throws a FormatException.
            if (queryTimeout == null)
                return GlobalPropertiesDefault.QUERY_TIMEOUT;
            else
                return Convert.ToInt32(queryTimeout);

        }

        public static AdminNotificationChannels GetAdminNotificationChannels()
        {
            // This setting is stored as JSON, not XML like the other object settings here.
            // UpdateAdminNotificationChannels takes a null return to mean no row exists, and
            // stored text that is not valid JSON makes DeserializeObject throw, which also stops
            // that update.
            string queryString = string.Format("SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
                SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.ADMIN_NOTIFICATION_CHANNELS);

            DatabaseManager dManager = new DatabaseManager();
            object value = dManager.ExecuteScalar(AdminDb.RenreTroConnectionString, queryString);

            if (value == null)
                return null;
            else
                return JsonConvert.DeserializeObject<AdminNotificationChannels>((string)value);

        }


        internal static DataMonitoringDashboardFilters GetDataMonitoringDashboardFilters()
        {
            // The filters are stored as XML text and read back with the shared XML helper.
            // ManageDataMonitoringDashboardFilters treats a null return as no row and inserts.
            string queryString = string.Format("SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.DATA_MONITORING_DASHBOARD_FILTERS);
            DatabaseManager dManager = new DatabaseManager();
            object xml = dManager.ExecuteScalar(AdminDb.RenreTroConnectionString, queryString);

            if (xml == null)
                return null;
            else
                return XmlSerializerHelper.Deserialize<DataMonitoringDashboardFilters>((string)xml);
        }


        /// <summary>
        /// Get the Is Alert On Monitor Error Enabled Or Not Information
        /// </summary>
        /// <returns></returns>
        public static string GetIsAlertOnMonitorErrorEnabled()
        {
            // Returns the raw setting text rather than a bool, and an empty string when the key is
            // absent, so callers interpret the value themselves.
            string queryString = "SELECT TOP(1) [SettingValue] FROM " + SqlTableNames.selvetro_admin_GlobalProperties + " WHERE SettingKey = '" + GlobalProperties.IS_ALERT_ON_MONITOR_ERROR + "'";
            DatabaseManager dManager = new DatabaseManager();
            object isEnabled = dManager.ExecuteScalar(AdminDb.RenreTroConnectionString, queryString);

            if (isEnabled == null)
                return string.Empty;
            else
                return (string)isEnabled;

        }

        public static SystemAlertSchedule GetSystemAlertSchedule()
        {
            // The schedule is XML-backed like the dashboard filters. UpdateSystemSchedule uses the
            // null return to pick INSERT.
            string queryString = string.Format("SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.SYSTEM_ALERT_SCHEDULE);
            DatabaseManager dManager = new DatabaseManager();
            object xml = dManager.ExecuteScalar(AdminDb.RenreTroConnectionString, queryString);

            if (xml == null)
                return null;
            else
                return XmlSerializerHelper.Deserialize<SystemAlertSchedule>((string)xml);
        }

        public static SystemAlertTriggerCollection GetSystemAlertTrigger()
        {
            // The trigger collection is stored as XML. Each entry carries a trigger key and its
            // own nested serialized configuration, which GetLicenseExpirationTriggerDetails
            // unpacks for a single key.
            string queryString = string.Format("SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.SYSTEM_ALERT_TRIGGER);
            DatabaseManager dManager = new DatabaseManager();
            object xml = dManager.ExecuteScalar(AdminDb.RenreTroConnectionString, queryString);

            if (xml == null)
                return null;
            else
                return XmlSerializerHelper.Deserialize<SystemAlertTriggerCollection>((string)xml);
        }

        public static LicenseExpirationTriggerCollection GetLicenseExpirationTriggerDetails()
        {
            var systemTriggers = AdminDb.GetSystemAlertTrigger();
            // Starting from a new empty collection means callers get an empty result instead of
            // null in three cases: no trigger collection is stored, no entry has the
            // license-expiration key, or that entry's configuration is null or empty.
            LicenseExpirationTriggerCollection licenseTriggerCollection = new LicenseExpirationTriggerCollection();

            if (systemTriggers != null)
            {
                // FirstOrDefault takes the first entry with the license-expiration key, so later
                // entries with the same key are ignored. The null-conditional after it yields null
                // when nothing matches.
                string serializedTriggerSetting = systemTriggers?.FirstOrDefault(triggerSetting => triggerSetting.triggerKey == SystemAlertTriggerKeys.LicenseExpirationTrigger)?.triggerSerializedConfig;

                if (!string.IsNullOrEmpty(serializedTriggerSetting))
                {
                    // The nested configuration is its own XML document, deserialized in a second
                    // step after the outer trigger collection.
                    licenseTriggerCollection = XmlSerializerHelper.Deserialize<LicenseExpirationTriggerCollection>(serializedTriggerSetting);
                }
            }

            return licenseTriggerCollection;
        }

        public static string GetGlobalPropertyValue(string propertyName)
        {
            // Unlike the fixed-key getters, the key comes from the caller and is bound as
            // @settingKey rather than formatted into the SQL text.
            string queryString = string.Format("SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = @settingKey", SqlTableNames.selvetro_admin_GlobalProperties);
            object value;
            using (var connection = new SqlConnection(AdminDb.RenreTroConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = queryString;
                    command.Parameters.Add("@settingKey", SqlDbType.VarChar);
                    // A null name is sent as an empty string, so the query looks for a row whose
                    // key is empty instead of failing on a null parameter value.
                    command.Parameters["@settingKey"].Value = propertyName ?? string.Empty;
                    value = command.ExecuteScalar();
                }
            }

            // ExecuteScalar returns null when no row matches and DBNull.Value when the row's value
            // column is NULL. Both become an empty string, so callers cannot tell a missing key
            // from an empty value.
            if (value == null || value == DBNull.Value)
                return string.Empty;
            else
                return (string)value;
        }



        public static void UpdateSMTPSetting(SMTPSetting smtpSetting)
        {
            // The object is serialized to XML first, and the OuterXml text is what gets stored,
            // whichever statement is chosen below.
            string smtpSerialized = XmlSerializerHelper.Serialize(smtpSetting).OuterXml;
            string queryString;
            // When GetSMTPSetting returns null there is no stored row, so an INSERT creates one
            // under the SMTP key; otherwise the existing row's value is replaced in place. Most
            // writers below follow the same read-then-choose pattern.
            if (GetSMTPSetting() == null)
                queryString = string.Format("INSERT INTO {0} ([SettingKey],[SettingValue]) VALUES ('{1}',@smtpSetting)", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.SMTP_SETTING);
            else
                queryString = string.Format("UPDATE {0} SET  SettingValue=@smtpSetting WHERE [SettingKey] = '{1}'", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.SMTP_SETTING);
            // The existence check above has already run its own query, so the check and this write
            // are separate round trips on separate connections.
            using (var connection = new SqlConnection(AdminDb.RenreTroConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = queryString;
                    // The XML is passed as a VarChar parameter, so quotes or angle brackets inside
                    // it never become part of the statement text.
                    command.Parameters.Add("@smtpSetting", SqlDbType.VarChar);
                    command.Parameters["@smtpSetting"].Value = smtpSerialized;
                    command.ExecuteNonQuery();
                }

            }
        }

        internal static void UpdateHPOMSetting(HPOMSetting hpomSetting)
        {
            string hpomSettingSerialized = XmlSerializerHelper.Serialize(hpomSetting).OuterXml;
            string queryString;
            // Uses the same insert-or-update choice as the SMTP writer, driven here by whether
            // GetHPOMSetting returns null.
            if (GetHPOMSetting() == null)
                queryString = string.Format("INSERT INTO {0} ([SettingKey],[SettingValue]) VALUES ('{1}',@hpomSetting)", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.HPOM_SETTING);
            else
                queryString = string.Format("UPDATE {0} SET  SettingValue=@hpomSetting WHERE [SettingKey] = '{1}'", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.HPOM_SETTING);
            using (var connection = new SqlConnection(AdminDb.RenreTroConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = queryString;
                    command.Parameters.Add("@hpomSetting", SqlDbType.VarChar);
                    command.Parameters["@hpomSetting"].Value = hpomSettingSerialized;
                    command.ExecuteNonQuery();
                }

            }
        }

        internal static void UpdateGatewaySetting(GatewaySetting gatewaySetting)
        {
            string gatewaySettingSerialized = XmlSerializerHelper.Serialize(gatewaySetting).OuterXml;
            string queryString;
            // Uses the same choice, driven by GetGatewaySetting. UpdateGatewaySettingUniqueKey
            // also calls this method, after it has already read a non-null gateway setting.
            if (GetGatewaySetting() == null)
                queryString = string.Format("INSERT INTO {0} ([SettingKey],[SettingValue]) VALUES ('{1}',@gatewaySetting)", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.GATEWAY_SETTING);
            else
                queryString = string.Format("UPDATE {0} SET  SettingValue=@gatewaySetting WHERE [SettingKey] = '{1}'", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.GATEWAY_SETTING);
            using (var connection = new SqlConnection(AdminDb.RenreTroConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = queryString;
                    command.Parameters.Add("@gatewaySetting", SqlDbType.VarChar);
                    command.Parameters["@gatewaySetting"].Value = gatewaySettingSerialized;
                    command.ExecuteNonQuery();
                }

            }
        }

        internal static void UpdateAdminNotificationChannels(string serializedNotificationChannels)
        {
            // Takes text the caller has already serialized and stores it unchanged; unlike the XML
            // settings, nothing is serialized here.
            string queryString;
            if (GetAdminNotificationChannels() == null)
                queryString = string.Format("INSERT INTO {0} ([SettingKey],[SettingValue]) VALUES ('{1}',@adminNotificationChannels)",
                    SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.ADMIN_NOTIFICATION_CHANNELS);
            else
                queryString = string.Format("UPDATE {0} SET  SettingValue=@adminNotificationChannels WHERE [SettingKey] = '{1}'",
                    SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.ADMIN_NOTIFICATION_CHANNELS);

            using (var connection = new SqlConnection(AdminDb.RenreTroConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = queryString;
                    command.Parameters.Add("@adminNotificationChannels", SqlDbType.VarChar);
                    command.Parameters["@adminNotificationChannels"].Value = serializedNotificationChannels;
                    command.ExecuteNonQuery();
                }
            }
        }

        public static void UpdateSystemSchedule(SystemAlertSchedule systemAlertSchedule)
        {
            string systemAlertScheduleSerialized = XmlSerializerHelper.Serialize(systemAlertSchedule).OuterXml;
            string queryString;
            // Whether a row exists is judged by GetSystemAlertSchedule returning null, which reads
            // and deserializes the stored XML before the write.
            if (GetSystemAlertSchedule() == null)
                queryString = string.Format("INSERT INTO {0} ([SettingKey],[SettingValue]) VALUES ('{1}',@systemAlertSchedule)", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.SYSTEM_ALERT_SCHEDULE);
            else
                queryString = string.Format("UPDATE {0} SET  SettingValue=@systemAlertSchedule WHERE [SettingKey] = '{1}'", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.SYSTEM_ALERT_SCHEDULE);
            using (var connection = new SqlConnection(AdminDb.RenreTroConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = queryString;
                    command.Parameters.Add("@systemAlertSchedule", SqlDbType.VarChar);
                    command.Parameters["@systemAlertSchedule"].Value = systemAlertScheduleSerialized;
                    command.ExecuteNonQuery();
                }

            }
        }

        public static void ManageESBActionTypes(StringList slESBActionTypes)
        {
            // The items are joined with commas and no escaping: the items "A" and "B" become
            // "A,B", and an empty list stores an empty string.
            string esbActionTypes = String.Join(",", slESBActionTypes.ToArray());
            string queryString;
            // A null result from GetESBActionTypes selects the INSERT branch; anything else
            // updates the existing row.
            if (GetESBActionTypes() == null)
                queryString = string.Format("INSERT INTO {0} ([SettingKey],[SettingValue]) VALUES ('{1}',@esbActionTypes)",
                    SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.ESB_EXCEPTION_ACTIONTYPES);
            else
                queryString = string.Format("UPDATE {0} SET  SettingValue=@esbActionTypes WHERE [SettingKey] = '{1}'",
                    SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.ESB_EXCEPTION_ACTIONTYPES);
            using (var connection = new SqlConnection(AdminDb.RenreTroConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = queryString;
                    command.Parameters.Add("@esbActionTypes", SqlDbType.VarChar);
                    command.Parameters["@esbActionTypes"].Value = esbActionTypes;
                    command.ExecuteNonQuery();
                }
                connection.Close();
            }
        }

        public static void UpdateSystemAlertTrigger(SystemAlertTriggerCollection systemAlertTriggerCollection)
        {
            string systemAlertTriggerCollectionSerialized = XmlSerializerHelper.Serialize(systemAlertTriggerCollection).OuterXml;
            string queryString;
            // Writes the whole trigger collection back, so the license-expiration entry read by
            // GetLicenseExpirationTriggerDetails is replaced along with every other entry in it.
            if (GetSystemAlertTrigger() == null)
                queryString = string.Format("INSERT INTO {0} ([SettingKey],[SettingValue]) VALUES ('{1}',@systemAlertTriggerCollection)", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.SYSTEM_ALERT_TRIGGER);
            else
                queryString = string.Format("UPDATE {0} SET  SettingValue=@systemAlertTriggerCollection WHERE [SettingKey] = '{1}'", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.SYSTEM_ALERT_TRIGGER);
            using (var connection = new SqlConnection(AdminDb.RenreTroConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = queryString;
                    command.Parameters.Add("@systemAlertTriggerCollection", SqlDbType.VarChar);
                    command.Parameters["@systemAlertTriggerCollection"].Value = systemAlertTriggerCollectionSerialized;
                    command.ExecuteNonQuery();
                }

            }
        }

        internal static void ManageDataMonitoringDashboardFilters(DataMonitoringDashboardFilters dataMonitoringFilters)
        {
            string dataMonitoringFiltersSerialized = XmlSerializerHelper.Serialize(dataMonitoringFilters).OuterXml;
            string queryString;
            if (GetDataMonitoringDashboardFilters() == null)
                queryString = string.Format("INSERT INTO {0} ([SettingKey],[SettingValue]) VALUES ('{1}',@dataMonitoringFilters)", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.DATA_MONITORING_DASHBOARD_FILTERS);
            else
                queryString = string.Format("UPDATE {0} SET  SettingValue=@dataMonitoringFilters WHERE [SettingKey] = '{1}'", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.DATA_MONITORING_DASHBOARD_FILTERS);
            using (var connection = new SqlConnection(AdminDb.RenreTroConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = queryString;
                    // NVarChar sends the XML as Unicode text, whereas every other writer in this
                    // class binds its value as VarChar.
                    command.Parameters.Add("@dataMonitoringFilters", SqlDbType.NVarChar);
                    command.Parameters["@dataMonitoringFilters"].Value = dataMonitoringFiltersSerialized;
                    command.ExecuteNonQuery();
                }

            }
        }

        internal static void UpdateGatewaySettingUniqueKey(string uniqueKey)
        {
            // The key is encrypted before it reaches the setting object, so the stored gateway
            // setting holds only the EncryptToServer output.
            uniqueKey = RenreTroCryptoGraphyHandler.EncryptToServer(uniqueKey);
            GatewaySetting gatewaySetting = AdminDb.GetGatewaySetting();
            // When no gateway setting is stored, nothing is written and the encrypted key is
            // discarded; this method does not create the setting.
            if (gatewaySetting != null)
            {
                gatewaySetting.uniqueKey = uniqueKey;

                // Re-serializes the whole gateway object, so the other fields read from the
                // database are written back as they were.
                AdminDb.UpdateGatewaySetting(gatewaySetting);
            }
        }

        internal static void UpdateMBVToolDirectory(string toolDirectory)
        {
            string queryString;
            // Absence is tested with IsNullOrEmpty on the stored text because this setting is a
            // plain path rather than an object. The row is keyed by
            // GlobalProperties.BHM_TOOL_DIRECTORY.
            if (string.IsNullOrEmpty(AdminDb.GetMBVToolDirectory()))
                queryString = string.Format("INSERT INTO {0} ([SettingKey],[SettingValue]) VALUES ('{1}',@mbvToolDir)", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.BHM_TOOL_DIRECTORY);
            else
                queryString = string.Format("UPDATE {0} SET  SettingValue=@mbvToolDir WHERE [SettingKey] = '{1}'", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.BHM_TOOL_DIRECTORY);
            using (var connection = new SqlConnection(AdminDb.RenreTroConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = queryString;
                    command.Parameters.Add("@mbvToolDir", SqlDbType.VarChar);
                    command.Parameters["@mbvToolDir"].Value = toolDirectory;
                    command.ExecuteNonQuery();
                }

            }
        }

        internal static void UpdateDefaultUserAccessPolicy(UserAccessPolicy uap)
        {
            // The policy is serialized to XML and written only over the existing row for the
            // default-policy key.
            string serialized = XmlSerializerHelper.Serialize(uap).OuterXml;
            string queryString;
            
            // There is no insert branch here: the product schema (034's RenreTro.sql) makes the
            // default access policy row.
            queryString = string.Format("UPDATE {0} SET  SettingValue=@serializedUserAccessPolicy WHERE [SettingKey] = '{1}'", 
                SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.DEFAULT_USER_ACCESS_POLICY);
            using (var connection = new SqlConnection(AdminDb.RenreTroConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = queryString;
                    command.Parameters.Add("@serializedUserAccessPolicy", SqlDbType.VarChar);
                    command.Parameters["@serializedUserAccessPolicy"].Value = serialized;
                    // The affected-row count from ExecuteNonQuery is not read, so an UPDATE that
                    // matches no row returns normally with nothing stored.
                    command.ExecuteNonQuery();
                }

            }
        }

        internal static void UpdateEventLogMonitoringFilter(EventLogMonitoringFilter eventLogMonitoringFilter, string environmentId)
        {
            // Unlike the other writers, this one targets the data-collection configuration table,
            // which keys rows by EnvironmentId and holds the XML in SerializedConfiguration.
            string eventLogMonitoringFilterSerialized = XmlSerializerHelper.Serialize(eventLogMonitoringFilter).OuterXml;
            string queryString;
            // Existence is checked per environment, so each environment id gets its own row,
            // inserted on first save and updated after that.
            if (GetEventLogMonitoringFilter(environmentId) == null)
                queryString = string.Format("INSERT INTO {0} ([EnvironmentId],[SerializedConfiguration]) VALUES (@environmentId,@eventLogFilter)", SqlTableNames.selvetro_ev_DataCollectionConfiguration);
            else
                queryString = string.Format("UPDATE {0} SET  [SerializedConfiguration]=@eventLogFilter WHERE [EnvironmentId] = @environmentId", SqlTableNames.selvetro_ev_DataCollectionConfiguration);
            using (var connection = new SqlConnection(AdminDb.RenreTroConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = queryString;
                    command.Parameters.Add("@environmentId", SqlDbType.VarChar);
                    // A null environment id is bound as an empty string, so the write addresses
                    // the row whose EnvironmentId is empty.
                    command.Parameters["@environmentId"].Value = environmentId ?? string.Empty;
                    command.Parameters.Add("@eventLogFilter", SqlDbType.VarChar);
                    command.Parameters["@eventLogFilter"].Value = eventLogMonitoringFilterSerialized;
                    command.ExecuteNonQuery();
                }

            }
        }

        internal static void UpdateSystemTimeZoneId(string timeZoneId)
        {
            string queryString;
            // This is a plain-text setting, so an empty stored value counts as absent and selects
            // INSERT, the same rule used for the date-time format and max-matches writers below.
            if (string.IsNullOrEmpty(GetSystemTimeZoneId()))
                queryString = string.Format("INSERT INTO {0} ([SettingKey],[SettingValue]) VALUES ('{1}',@timeZoneId)", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.SYSTEM_TIME_ZONE_ID);
            else
                queryString = string.Format("UPDATE {0} SET  SettingValue=@timeZoneId WHERE [SettingKey] = '{1}'", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.SYSTEM_TIME_ZONE_ID);
            using (var connection = new SqlConnection(AdminDb.RenreTroConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = queryString;
                    command.Parameters.Add("@timeZoneId", SqlDbType.VarChar);
                    command.Parameters["@timeZoneId"].Value = timeZoneId;
                    command.ExecuteNonQuery();
                }

            }
        }

        internal static void UpdateSystemDateTimeFormat(string dateTiemFormat)
        {
            string queryString;
            // Relies on GetSystemDateTimeFormat returning an empty string when no row exists, to
            // pick INSERT.
            if (string.IsNullOrEmpty(GetSystemDateTimeFormat()))
                queryString = string.Format("INSERT INTO {0} ([SettingKey],[SettingValue]) VALUES ('{1}',@dateTiemFormat)", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.SYSTEM_DATE_TIME_FORMAT);
            else
                queryString = string.Format("UPDATE {0} SET  SettingValue=@dateTiemFormat WHERE [SettingKey] = '{1}'", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.SYSTEM_DATE_TIME_FORMAT);
            using (var connection = new SqlConnection(AdminDb.RenreTroConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = queryString;
                    command.Parameters.Add("@dateTiemFormat", SqlDbType.VarChar);
                    command.Parameters["@dateTiemFormat"].Value = dateTiemFormat;
                    command.ExecuteNonQuery();
                }

            }
        }

        internal static void UpdateMaxMatchesList(string maxMatchesList)
        {
            string queryString;
            // Relies on GetMaxMatchesList returning an empty string when no row exists, to pick
            // INSERT; the list text is stored exactly as passed.
            if (string.IsNullOrEmpty(GetMaxMatchesList()))
                queryString = string.Format("INSERT INTO {0} ([SettingKey],[SettingValue]) VALUES ('{1}',@maxMatchesList)", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.MAX_MATCHES_LIST);
            else
                queryString = string.Format("UPDATE {0} SET  SettingValue=@maxMatchesList WHERE [SettingKey] = '{1}'", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.MAX_MATCHES_LIST);
            using (var connection = new SqlConnection(AdminDb.RenreTroConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = queryString;
                    command.Parameters.Add("@maxMatchesList", SqlDbType.VarChar);
                    command.Parameters["@maxMatchesList"].Value = maxMatchesList;
                    command.ExecuteNonQuery();
                }

            }
        }

        internal static void UpdateCustomSQLRowLimit(string rowLimit)
        {
            string queryString;
            // Only an UPDATE is issued, so the call changes nothing when no
            // CUSTOM_SQL_MAX_ROW_COUNT row exists. The limit arrives as a string and is stored
            // without any numeric check here.
            queryString = string.Format("UPDATE {0} SET  SettingValue=@rowLimit WHERE [SettingKey] = '{1}'",
                SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.CUSTOM_SQL_MAX_ROW_COUNT);

            using (var connection = new SqlConnection(AdminDb.RenreTroConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = queryString;
                    command.Parameters.Add("@rowLimit", SqlDbType.VarChar);
                    command.Parameters["@rowLimit"].Value = rowLimit;
                    command.ExecuteNonQuery();
                }
            }
        }

        internal static void UpdateGlobalPropertyValue(string propertyName, string propertyValue)
        {
            // GetGlobalPropertyValue maps a missing row and a NULL or empty value to the same
            // empty string, so an empty read cannot decide between INSERT and UPDATE. A plain
            // INSERT in that case could add a second row with the same key.
            string queryString;
            // Insert-or-update is chosen by reading the current value; when it is empty, the
            // statement itself updates an existing row and inserts only when no row exists.
            if (string.IsNullOrEmpty(GetGlobalPropertyValue(propertyName)))
                queryString = string.Format("IF EXISTS (SELECT 1 FROM {0} WHERE [SettingKey] = @settingKey) UPDATE {0} SET SettingValue=@propertyValue WHERE [SettingKey] = @settingKey ELSE INSERT INTO {0} ([SettingKey],[SettingValue]) VALUES (@settingKey,@propertyValue)", SqlTableNames.selvetro_admin_GlobalProperties);
            else
                queryString = string.Format("UPDATE {0} SET  SettingValue=@propertyValue WHERE [SettingKey] = @settingKey", SqlTableNames.selvetro_admin_GlobalProperties);
            using (var connection = new SqlConnection(AdminDb.RenreTroConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = queryString;
                    command.Parameters.Add("@settingKey", SqlDbType.VarChar);
                    // A null name becomes an empty key here, matching how GetGlobalPropertyValue
                    // binds it, so the check and the write address the same row.
                    command.Parameters["@settingKey"].Value = propertyName ?? string.Empty;
                    command.Parameters.Add("@propertyValue", SqlDbType.VarChar);
                    command.Parameters["@propertyValue"].Value = propertyValue;
                    command.ExecuteNonQuery();
                }

            }
        }

        internal static void UpdateGlobalPropertyLicense(BizTalkEnvironmentSetting environment)
        {
            // Each environment's license gets its own key built from the environment id: an id of
            // 7 gives the key "LI-7".
            string propertyName = $"LI-{environment.id}";
            string queryString;
            // An empty read selects a plain INSERT; otherwise the environment's licenseKey text
            // replaces the stored value for that key.
            if (string.IsNullOrEmpty(GetGlobalPropertyValue(propertyName)))
                queryString = string.Format("INSERT INTO {0} ([SettingKey],[SettingValue]) VALUES (@settingKey,@license)", SqlTableNames.selvetro_admin_GlobalProperties);
            else
                queryString = string.Format("UPDATE {0} SET  SettingValue=@license WHERE [SettingKey] = @settingKey", SqlTableNames.selvetro_admin_GlobalProperties);
            using (var connection = new SqlConnection(AdminDb.RenreTroConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = queryString;
                    command.Parameters.Add("@settingKey", SqlDbType.VarChar);
                    command.Parameters["@settingKey"].Value = propertyName;
                    command.Parameters.Add("@license", SqlDbType.VarChar);
                    command.Parameters["@license"].Value = environment.licenseKey;
                    command.ExecuteNonQuery();
                }

            }
        }

        internal static void DeleteGlobalPropertyLicense(BizTalkEnvironmentSetting environment)
        {
            // Builds the same key as UpdateGlobalPropertyLicense, so this removes that
            // environment's license row. Every row with the key is deleted, and no match deletes
            // nothing without an error.
            string propertyName = $"LI-{environment.id}";
            string queryString = $"DELETE FROM {SqlTableNames.selvetro_admin_GlobalProperties} WHERE [SettingKey] = @settingKey";

            using (var connection = new SqlConnection(AdminDb.RenreTroConnectionString))
            {
                connection.Open();
                // The command is created without a connection and is then given CommandType.Text
                // and the open connection; ExecuteNonQuery needs the connection set before it
                // runs.
                using (var command = new SqlCommand(queryString))
                {
                    command.CommandType = CommandType.Text;
                    command.Connection = connection;
                    command.Parameters.Add("@settingKey", SqlDbType.VarChar);
                    command.Parameters["@settingKey"].Value = propertyName;
                    command.ExecuteNonQuery();
                }

            }
        }

        internal static void UpdateBAMTimeZoneId(string timeZoneId)
        {
            string queryString;
            // Reads through GetBAMTimeZoneId, whose empty-string result for a missing key selects
            // INSERT; otherwise the stored time zone id is overwritten.
            if (string.IsNullOrEmpty(GetBAMTimeZoneId()))
                queryString = string.Format("INSERT INTO {0} ([SettingKey],[SettingValue]) VALUES ('{1}',@timeZoneId)", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.BAM_TIME_ZONE_ID);
            else
                queryString = string.Format("UPDATE {0} SET  SettingValue=@timeZoneId WHERE [SettingKey] = '{1}'", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.BAM_TIME_ZONE_ID);
            using (var connection = new SqlConnection(AdminDb.RenreTroConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = queryString;
                    command.Parameters.Add("@timeZoneId", SqlDbType.VarChar);
                    command.Parameters["@timeZoneId"].Value = timeZoneId;
                    command.ExecuteNonQuery();
                }

            }
        }

    }
}
