/*
 * Migrates stored configuration into newer formats: web endpoint monitor XML, message box profile
 * XML, gateway, mail and placeholder secrets, SQL server cluster and node names, maintenance
 * schedules, reporting widgets, notification channels and widget images. Each public method works
 * alone: it reads through B360Database or a direct SQL query, changes the objects in memory and
 * writes them back. The two XML migrations rename root elements and swap namespace declarations
 * with plain string replacement before deserializing, then apply the reverse replacements after
 * serializing so the stored text keeps its old shape. The notification channel steps share one
 * transaction, and icon migration runs after it.
 */
using SELVETRO.Plugin.WebEndpoints.Common.EntityObjects;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility.NotificationChannelMigration;
using Zalvofen.RenreTro.Common.WMI;
using Zalvofen.RenreTro.Common.WMI.Monitor;
using Zalvofen.RenreTro.Gateway.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using System.Transactions;
using System.Xml;
using BusinessServiceMigrationObjects = Zalvofen.RenreTro.BusinessService.MigrationObjects;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using XmlSerializerHelper = SELVETRO.Notifier.Common.XmlSerializerHelper;
using BaseResponse = Zalvofen.RenreTro.BusinessService.EntityObjects.BaseResponse;
using BaseError = Zalvofen.RenreTro.BusinessService.EntityObjects.BaseError;
using BaseErrors = Zalvofen.RenreTro.BusinessService.EntityObjects.BaseErrors;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    public partial class MigrationHelper
    {
        public const string Operations = "operations";
        public const string Administration = "administration";
        /// <summary>
        /// For every user alarm, loads its mappings and rewrites each mapping whose pluginName is
        /// exactly "WebEndpoints" through ProcessWebEndPointConfiguration, saving the result
        /// against the same alarm. Alarms whose mapping has a null biztalkEnvironment are skipped,
        /// and mappings for other plugins are left untouched.
        /// </summary>
        public static void WebEndpointMigration(BizTalkEnvironmentSetting environmentSetting)
        {
            // The executing identity is resolved once and split into domain and user name, which
            // are then reused for every write in the loops below.
            string user = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(user);
            string userName = IdentityHelper.GetUserName(user);
            foreach (var item in B360Database.MonitoringDb.GetUserAlarms(environmentSetting))
            {
                var alarmMapping = B360Database.MonitoringDb.GetUserAlarmMappings(environmentSetting, item.alarmId);
                if (alarmMapping.biztalkEnvironment != null)
                {
                    foreach (var mapping in alarmMapping.biztalkEnvironment.Where(objMapping => objMapping.pluginName == "WebEndpoints"))
                    {
                        var migratedMonitorConfiguration = ProcessWebEndPointConfiguration(mapping.serializedMonitorConfig);
                        bool output;
                        // The category key, display name and plugin name are fixed literals, so
                        // every migrated configuration is stored under the same category whatever
                        // the source mapping held.
                        B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSetting, item.alarmId, "BizTalkEnvironment", "BizTalk Environment", "WebEndpoints", migratedMonitorConfiguration, out output);
                    }
                }
            }
        }
        /// <summary>
        /// Turns one old serialized endpoint list into the new endpoint schema. The stored text has
        /// no XML declaration and uses different root and namespace text, so the string is first
        /// rewritten until the old migration type can deserialize it. Each old endpoint is then
        /// rebuilt with every new section filled with defaults. Only name, id, endPoint,
        /// credentials, proxy server, proxy port and expected return code are carried over. An old
        /// list with no endpoints yields a root element with no items.
        /// </summary>
        public static string ProcessWebEndPointConfiguration(string existingMonitorConfig)
        {
            string returnValue = string.Empty;
            string invalidxml = "<?xml version = \"1.0\"?>" + existingMonitorConfig;  //making the XML to proper format
            // Replace matches only the exact text with no attributes, so the open and close tags
            // are renamed wherever they occur in that literal form.
            invalidxml = invalidxml.Replace("<webEndpoints>", "<WebEndpoint>");
            invalidxml = invalidxml.Replace("</webEndpoints>", "</WebEndpoint>");
            invalidxml = invalidxml.Replace("xmlns=\"http://www.zalvofen.co.uk/renretro/schemas/plugin/WebEndpoint\"", "xmlns:xsi= \"http://www.w3.org/2001/XMLSchema-instance\"");
            XmlDocument existingMonitorConfigDoc = new XmlDocument();
            // LoadXml throws XmlException when the rewritten text is not well formed, so a damaged
            // configuration stops the migration here, before deserialization.
            existingMonitorConfigDoc.LoadXml(invalidxml);
            var oldWebEndPoints = XmlSerializerHelper.Deserialize<BusinessServiceMigrationObjects.WebEndpoints>(invalidxml);
            SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.WebEndpoints newWebEndPoints = new SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.WebEndpoints();
            // One encoder instance is reused to encrypt the password of every endpoint in the
            // loop.
            var encode = new RenreTroAES();
            foreach (var objWebEndpoint in oldWebEndPoints.ToList())
            {
                SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.WebEndpoint webEndpoint = new SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.WebEndpoint();
                // Credentials start disabled with empty strings, so an endpoint with no old
                // credential still gets a fully populated credential object.
                webEndpoint.credential = new SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.Credential();
                webEndpoint.credential.enabled = false;
                webEndpoint.credential.userName = string.Empty;
                webEndpoint.credential.domain = string.Empty;
                webEndpoint.credential.password = string.Empty;
                webEndpoint.credential.domain = string.Empty; ;
                if (objWebEndpoint.credential != null)
                {
                    // Credentials are enabled only when the old user name is non-empty. The
                    // password is stored as encrypted text, while user name and domain are copied
                    // unchanged.
                    if (!string.IsNullOrEmpty(objWebEndpoint.credential.userName))
                    {
                        webEndpoint.credential.enabled = true;
                        webEndpoint.credential.userName = objWebEndpoint.credential.userName;
                        webEndpoint.credential.password = encode.EncryptToString(objWebEndpoint.credential.password);
                        webEndpoint.credential.domain = objWebEndpoint.credential.domain;
                    }
                }
                // Proxy settings also start disabled with empty credentials. The new gateway proxy
                // option is always off for migrated endpoints.
                webEndpoint.proxySettings = new SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.ProxySettings();
                webEndpoint.proxySettings.enabled = false;
                webEndpoint.proxySettings.proxyUserName = string.Empty;
                webEndpoint.proxySettings.proxyPassword = string.Empty;
                webEndpoint.proxySettings.proxyDomain = string.Empty;
                webEndpoint.proxySettings.useGatewayProxy = false;
                webEndpoint.endPoint = objWebEndpoint.endPoint;
                webEndpoint.headerDetails = new SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.HeaderDetails();
                webEndpoint.headerDetails.enabled = false;
                webEndpoint.headerDetails.headers = new SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.Headers();
                // Every migrated endpoint gets httpVersion 1 and an Unknown issue state, since the
                // old format has neither value.
                webEndpoint.httpVersion = 1;
                webEndpoint.id = objWebEndpoint.id;
                webEndpoint.issue = new SELVETRO.Common.EntityObjects.Plugin.Issue();
                webEndpoint.issue.IssueType = SELVETRO.Common.EntityObjects.Plugin.IssueType.UnKnown;
                webEndpoint.name = objWebEndpoint.name;
                // A non-empty old proxy server name turns the proxy on and copies server and port.
                // Otherwise the proxy stays off with port 25 and an empty server name.
                if (!string.IsNullOrEmpty(objWebEndpoint.proxyServerName))
                {
                    webEndpoint.proxySettings.enabled = true;
                    webEndpoint.proxySettings.proxyPort = objWebEndpoint.proxyPort;
                    webEndpoint.proxySettings.proxyServerName = objWebEndpoint.proxyServerName;
                }
                else
                {
                    webEndpoint.proxySettings.proxyPort = 25;
                    webEndpoint.proxySettings.proxyServerName = string.Empty;
                }
                webEndpoint.responseDetails = new SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.ResponseDetails();
                // Response checks default to the "Plain Text" format, with one instance created
                // for each alert kind before any of them is configured.
                webEndpoint.responseDetails.format = "Plain Text";
                webEndpoint.responseDetails.jsonAlert = new SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.JsonAlert();
                webEndpoint.responseDetails.keywordAlert = new SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.KeywordAlert();
                webEndpoint.responseDetails.responseTimeAlert = new SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.ResponseTimeAlert();
                webEndpoint.responseDetails.xmlAlert = new SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.XmlAlert();
                webEndpoint.responseDetails.statusCodeAlert = new SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.StatusCodeAlert();
                // Only the status code check is enabled. It holds a single entry built from the
                // old expectedReturnCode, marked Normal with expectedState true, so an old
                // expected code of 200 becomes one alert expecting 200.
                webEndpoint.responseDetails.statusCodeAlert.enabled = true;
                SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.StatusAlertObject statusAlertObject = new SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.StatusAlertObject();
                webEndpoint.responseDetails.statusCodeAlert.statusCodeAlerts = new SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.StatusAlertObjects();
                statusAlertObject.alertType = SELVETRO.Common.EntityObjects.Plugin.IssueType.Normal;
                statusAlertObject.value = objWebEndpoint.expectedReturnCode;
                statusAlertObject.expectedState = true;
                webEndpoint.responseDetails.statusCodeAlert.statusCodeAlerts.Add(statusAlertObject);
                // The JSON, keyword, XML and response time checks are switched off but get empty
                // lists, so each alert kind is still present in the output.
                webEndpoint.responseDetails.jsonAlert.enabled = false;
                webEndpoint.responseDetails.jsonAlert.jsonAlerts = new SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.JsonAlertObjects();
                webEndpoint.responseDetails.keywordAlert.enabled = false;
                webEndpoint.responseDetails.keywordAlert.keywordAlerts = new SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.KeywordAlertObjects();
                webEndpoint.responseDetails.xmlAlert.enabled = false;
                webEndpoint.responseDetails.xmlAlert.xmlAlerts = new SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.XmlAlertObjects();
                webEndpoint.responseDetails.responseTimeAlert.enabled = false;
                webEndpoint.responseDetails.responseTimeAlert.responseTimeAlerts = new SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.ResponseAlertObjects();
                // No request payload is migrated. The payload section is disabled, with empty
                // payload and accept values and submission method 0.
                webEndpoint.payloadDetails = new SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.PayloadDetails();
                webEndpoint.payloadDetails.enabled = false;
                webEndpoint.payloadDetails.payload = string.Empty;
                webEndpoint.payloadDetails.addContentLength = false;
                webEndpoint.payloadDetails.submissionMethod = 0;
                webEndpoint.payloadDetails.accept = string.Empty;
                newWebEndPoints.Add(webEndpoint);
            }
            // The collection is serialized with root name "WebEndpoints". Each item element comes
            // out as WebEndpoint, which the replacements below rename.
            var xml = XmlSerializerHelper.Serialize(newWebEndPoints, "WebEndpoints");
            // Undoes the input rewrite: item tags go back to webEndpoints, the xsi declaration is
            // turned back into the plugin default namespace, the xsd declaration becomes an "i"
            // prefix, and the XML declaration is removed so the stored string again starts at the
            // root element.
            returnValue = xml.OuterXml.Replace("<WebEndpoint>", "<webEndpoints>").Replace("</WebEndpoint>", "</webEndpoints>").
                 Replace("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"", "xmlns=\"http://www.zalvofen.co.uk/renretro/schemas/plugin/WebEndpoint\"").
                 Replace("xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", "xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\"").
                Replace("<?xml version=\"1.0\"?>", string.Empty);
            return returnValue;
        }
        /// <summary>
        /// Rebuilds a message box viewer configuration for one environment. It returns an empty
        /// string when no "SYSTEM" profiles exist or none has a matching environmentId. Otherwise
        /// the deserialized report is stamped with the first matching profile's id and name, marked
        /// NotConfigured and not orphaned, given the current UTC time as lastRunTime, wrapped in a
        /// one-item collection and serialized back into the stored text form.
        /// </summary>
        public static string ProcessBHMMonitoringConfiguration(string environmentId, string existingMonitorConfig)
        {
            var processedneConfig = new BusinessServiceMigrationObjects.MonitoringBHMProfileCollection();
            string invalidxml = "<?xml version = \"1.0\"?>" + existingMonitorConfig;  //making the XML to proper format
            // Swaps the default alert namespace for an xsi declaration so the deserializer accepts
            // the old fragment.
            invalidxml = invalidxml.Replace("xmlns=\"http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0\"", "xmlns:xsi= \"http://www.w3.org/2001/XMLSchema-instance\"");
            // Profiles are fetched before the XML is parsed, and parsing happens only when at
            // least one profile exists. With no profiles, even a malformed configuration returns
            // an empty string without throwing.
            var existingMonitorConfigDoc = B360Database.BHMDb.GetServerBHMProfiles("SYSTEM");
            if (existingMonitorConfigDoc.Count > 0)
            {
                var xmlObject = XmlSerializerHelper.Deserialize<BusinessServiceMigrationObjects.MonitoringMessageBoxViewerReport>(invalidxml);
                var profiles = existingMonitorConfigDoc.Find(profile => profile.environmentId == environmentId);
                if (profiles != null)
                {
                    xmlObject.profileId = profiles.profileId;
                    xmlObject.profileName = profiles.profileName;
                    xmlObject.monitorStatus = BusinessServiceMigrationObjects.MonitorStatus.NotConfigured;
                    xmlObject.isOrphaned = false;
                    xmlObject.lastRunTime = DateTime.UtcNow;
                    processedneConfig.Add(xmlObject);
                    // Order matters: the ArrayOf name is replaced before the shorter item name. In
                    // the reverse order, "ArrayOfMonitoringMessageBoxViewerReport" would become
                    // "ArrayOfMonitoringBHMProfileCollection" and the first replacement would no
                    // longer match. The first replacement turns the escaped "&lt;" back into "<"
                    // in the serialized text.
                    invalidxml = XmlSerializerHelper.Serialize(processedneConfig).OuterXml.Replace("&lt;", "<")
                        .Replace("ArrayOfMonitoringMessageBoxViewerReport", "MonitoringBHMProfileCollection")
                        .Replace("MonitoringMessageBoxViewerReport", "MonitoringBHMProfileCollection")
                        .Replace("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"", "xmlns=\"http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0\"")
                        .Replace("xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", "xmlns:i= \"http://www.w3.org/2001/XMLSchema-instance\"")
                        .Replace("<?xml version=\"1.0\"?>", string.Empty);
                    return invalidxml;
                }
                return string.Empty;
            }
            return string.Empty;
        }
        /// <summary>
        /// Re-stores server secrets through RenreTroCryptoGraphyHandler.EncryptServerObject. The
        /// mail and second setting are encrypted and written only when the row exists and has a
        /// non-empty password. Each run encrypts the current stored values again, so it is meant to
        /// run once for each data set.
        /// </summary>
        public static void PasswordSecurityMigration()
        {

            // The gateway setting is read, encrypted and written back unconditionally, with no
            // null or empty-password check such as the two settings below have.
            B360Database.AdminDb.UpdateGatewaySetting((GatewaySetting)RenreTroCryptoGraphyHandler.EncryptServerObject(B360Database.AdminDb.GetGatewaySetting()));

            SMTPSetting smtpSetting = B360Database.AdminDb.GetSMTPSetting();
            if (smtpSetting != null && !string.IsNullOrEmpty(smtpSetting.password))
            {
                smtpSetting = (SMTPSetting)RenreTroCryptoGraphyHandler.EncryptServerObject(smtpSetting);
                B360Database.AdminDb.UpdateSMTPSetting(smtpSetting);
            }

            HPOMSetting hpomSetting = B360Database.AdminDb.GetHPOMSetting();
            if (hpomSetting != null && !string.IsNullOrEmpty(hpomSetting.password))
            {
                hpomSetting = (HPOMSetting)RenreTroCryptoGraphyHandler.EncryptServerObject(hpomSetting);
                B360Database.AdminDb.UpdateHPOMSetting(hpomSetting);
            }

        }
        /// <summary>
        /// Encrypts every external integration placeholder value that is not null or empty and
        /// updates each placeholder one at a time. Placeholders with no value are neither changed
        /// nor written. A second run would encrypt values that are already encrypted.
        /// </summary>
        public static void PlaceHolderValueEncryption()
        {
            RenreTroAES encode = new RenreTroAES();
            List<ExternalIntegrationPlaceHolder> placeHolders = B360Database.EnvironmentDb.GetExternalIntegrationPlaceHolderList();
            foreach (var placeHolder in placeHolders)
            {
                if (!String.IsNullOrEmpty(placeHolder.value))
                {
                    placeHolder.value = encode.EncryptToString(placeHolder.value);
                    B360Database.EnvironmentDb.UpdateExternalIntegrationPlaceHolder(placeHolder);
                }
            }

        }
        /// <summary>
        /// Records for each configured SQL server whether DiskMonitor reports it as clustered. A
        /// server whose check throws keeps isClustered false and is still added to the list. All
        /// names are written back in one update, and nothing is written when the configured list is
        /// null or empty.
        /// </summary>
        public static void SQLServerNameMigration(BizTalkEnvironmentSetting environmentSetting)
        {
            StringList sqlServerList = Managers.Database.B360Database.AdminDb.GetConfiguredSQLServerName(environmentSetting);
            SQLServerNodeNames sqlServerNodeNames = new SQLServerNodeNames();
            if (sqlServerList != null && sqlServerList.Count > 0)
            {
                foreach (var item in sqlServerList)
                {
                    bool isClustered = false;
                    try
                    {
                        isClustered = DiskMonitor.GetMonitoringServerState(item);
                    }
                    catch (Exception ex)
                    {
                        // The exception only ends the check for this server. The loop carries on
                        // with the next one, and this server is recorded as not clustered.
                        BaseResponse response = new BaseResponse();
                        BaseError baseError = new BaseError();
                        response.errors = new BaseErrors() { new BaseError { description = string.Format(ex.Message) } };
                    }
                    sqlServerNodeNames.Add(new SQLServerNodeName { serverName = item, isClustered = isClustered });
                }
                Managers.Database.B360Database.AdminDb.UpdateConfiguredSQLServerNames(environmentSetting, sqlServerNodeNames);
            }
        }
        /// <summary>
        /// Enables the group dashboard for the environment with the comma-separated artifact type
        /// list from AdditionalMonitoringSections, then hands it to the monitoring store in one
        /// call.
        /// </summary>
        public static void bizTalkGroupDashboardMigration(BizTalkEnvironmentSetting environmentSetting)
        {
            BizTalkGroupDashboardSettings bizTalkGroupDashboardSetting = new BizTalkGroupDashboardSettings();
            bizTalkGroupDashboardSetting.environmentId = environmentSetting.id;
            bizTalkGroupDashboardSetting.isDashboardEnabled = true;
            bizTalkGroupDashboardSetting.artifactTypes = AdditionalMonitoringSections.COMMA_SEPARATED_ARTIFACT_TYPES;
            Managers.Database.B360Database.MonitoringDb.ManageBizTalkGroupDashboardConfiguration(bizTalkGroupDashboardSetting);
        }
        /// <summary>
        /// Converts pre-migration maintenances (read with the flag set to true) into one-time
        /// schedules. Maintenance id, comment, user, start and expiry are kept. Start and expiry
        /// are converted with Helper.ConvertToLocalTime and split into yyyyMMdd date and HHmmss
        /// time strings, so a converted start at 09:30:00 gives recurrenceStartTime "093000". After
        /// all items are saved, completed records are copied to the historical table, but only when
        /// the read returned a non-null collection.
        /// </summary>
        public static void ScheduleMaintenanceMigration(BizTalkEnvironmentSetting environmentSetting)
        {
            AlertMaintenancesBeforeMigration maintenances = new AlertMaintenancesBeforeMigration();
            maintenances = Managers.Database.B360Database.AdminDb.GetAlertMaintenances(environmentSetting, true);
            if (maintenances != null)
            {
                foreach (AlertMaintenanceBeforeMigration oldMaintenance in maintenances)
                {
                    AlertMaintenance maintenance = new AlertMaintenance();
                    maintenance.comment = oldMaintenance.comment;
                    maintenance.domainName = oldMaintenance.domainName;
                    maintenance.expiryDateTime = oldMaintenance.expiryDateTime;
                    maintenance.isOneTimeSchedule = true;
                    maintenance.maintenanceId = oldMaintenance.maintenanceId;
                    maintenance.maintenanceStartTime = oldMaintenance.maintenanceStartTime;
                    // Both converted values feed all four recurrence strings below, so date and
                    // time come from the same converted instant.
                    var OldStartTMZ = Helper.ConvertToLocalTime(Convert.ToDateTime(maintenance.maintenanceStartTime));
                    var OldExpiryTMZ = Helper.ConvertToLocalTime(Convert.ToDateTime(maintenance.expiryDateTime));
                    maintenance.scheduleConfiguration = new AlertMaintenanceScheduleConfiguration()
                    {
                        isImmediate = false,
                        recurrenceStartDate = Convert.ToDateTime(OldStartTMZ).ToString("yyyyMMdd"),
                        recurrenceEndDate = Convert.ToDateTime(OldExpiryTMZ).ToString("yyyyMMdd"),
                        recurrenceStartTime = Convert.ToDateTime(OldStartTMZ).ToString("HHmmss"),
                        recurrenceEndTime = Convert.ToDateTime(OldExpiryTMZ).ToString("HHmmss")
                    };
                    // The summary embeds the converted times with their default ToString, so its
                    // wording depends on the current culture.
                    maintenance.summary = $"Occurs only once, Maintenance will be scheduled between {Helper.ConvertToLocalTime(Convert.ToDateTime(maintenance.maintenanceStartTime))} and {Helper.ConvertToLocalTime(Convert.ToDateTime(maintenance.expiryDateTime))}";
                    maintenance.userName = oldMaintenance.userName;
                    // The schedule configuration is also passed as JSON, next to the maintenance
                    // object, for storage.
                    string serializedScheduleConfiguration = JsonConvert.SerializeObject(maintenance.scheduleConfiguration);
                    Managers.Database.B360Database.AdminDb.SetAlertMaintenance(environmentSetting, maintenance, serializedScheduleConfiguration, maintenance.domainName, maintenance.userName);
                }
                Managers.Database.B360Database.AdminDb.InsertCompletedRecordsInHistoricalMaintenanceTable(environmentSetting.id);
            }
        }
        /// <summary>
        /// Fills active and passive node names for each clustered SQL server by querying cluster
        /// WMI on that server. The first preferred node found becomes active, and each later one
        /// overwrites passive, so preferred nodes A, B and C give active A and passive C. Servers
        /// that are not clustered, or whose lookup fails, get empty names. The whole list is
        /// written back in one update.
        /// </summary>
        public static void SQLActivePassiveNameMigration(BizTalkEnvironmentSetting environmentSetting)
        {
            SQLServerNodeNames sqlServerNodeNames = Managers.Database.B360Database.AdminDb.GetAlertConfiguredSQLServerNameForMontioring(environmentSetting);
            WMIManager manager = new WMIManager();
            if (sqlServerNodeNames != null && sqlServerNodeNames.Count > 0)
            {
                foreach (var item in sqlServerNodeNames)
                {
                    string activeSQLServerName = string.Empty;
                    string passiveSQLServerName = string.Empty;

                    if (item.isClustered)
                    {
                        try
                        {
                            // Finds Network Name resources whose name contains "SQL Network Name
                            // (server)". The server name is escaped first so that a quote or
                            // backslash cannot end the WQL string literal.
                            var query = "Select OwnerGroup FROM MSCluster_Resource where Type = 'Network Name'" +
                                                "AND(Name Like'%SQL Network Name (" + EscapeWqlString(item.serverName) + ")%')";
                            // Queries run against the "mscluster" WMI namespace on the server
                            // itself, so that host must be reachable over WMI.
                            var ResourceGRP = manager.ExecuteQueryCluster("mscluster", item.serverName, query);
                            if (ResourceGRP.Count != 0)
                            {
                                foreach (var oname in ResourceGRP)
                                {
                                    var ownerGrp = Convert.ToString(oname["OwnerGroup"]).Trim();
                                    // Looks up the preferred node associations of each owner
                                    // group, matching the group by name inside the quoted
                                    // GroupComponent reference.
                                    var queryServer = @"select * from MSCluster_ResourceGroupToPreferredNode where GroupComponent = 'MSCluster_ResourceGroup.Name=""" + EscapeWqlString(ownerGrp) + @"""'";
                                    var ServerResourceGRP = manager.ExecuteQueryCluster("mscluster", item.serverName, queryServer);

                                    foreach (var services in ServerResourceGRP)
                                    {
                                        // The regex collects every double-quoted part of the
                                        // PartComponent path, and mc[0] is the first one with its
                                        // quotes removed. If there is no quoted part, mc[0]
                                        // throws, the catch below ends this server's lookup, and
                                        // any names already found are kept.
                                        MatchCollection mc = Regex.Matches((services.Properties["PartComponent"].Value.ToString()), "\"([^\"]*)\"", RegexOptions.IgnoreCase);
                                        // Active is set only once per server, even across several
                                        // owner groups. Every later preferred node replaces the
                                        // passive name.
                                        if (activeSQLServerName == string.Empty)
                                        {
                                            activeSQLServerName = mc[0].ToString().Replace("\"", "");
                                        }
                                        else
                                        {
                                            passiveSQLServerName = mc[0].ToString().Replace("\"", "");
                                        }
                                    }
                                }
                            }
                        }

                        catch (Exception e)
                        {
                            BaseResponse response = new BaseResponse();
                            BaseError baseError = new BaseError();
                            response.errors = new BaseErrors() { new BaseError { description = string.Format(e.Message) } };

                        }
                    }
                    item.activeServerName = activeSQLServerName;
                    item.passiveServerName = passiveSQLServerName;
                }
                Managers.Database.B360Database.AdminDb.UpdateConfiguredSQLServerNames(environmentSetting, sqlServerNodeNames);
            }
        }
        /// <summary>
        /// Escapes text for a single-quoted WQL literal. Backslashes are doubled before quotes are
        /// escaped, so the backslash added for a quote is not doubled again: a\b'c becomes a\\b\'c.
        /// Null or empty input is returned unchanged.
        /// </summary>
        private static string EscapeWqlString(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }
        /// <summary>
        /// Makes SQL query widgets editable in every dashboard mapped to the environment's report
        /// schedules. A report whose widget JSON is null, empty or exactly "[]" is skipped. Every
        /// other report is saved again, even when it has no SQL query widget, using a new dashboard
        /// object that carries only name, environment id, schedule id and the reserialized widget
        /// list.
        /// </summary>
        public static void SQLQueryWidgetMigration(BizTalkEnvironmentSetting environmentSetting)
        {
            Reporting.ReportingDB reportingDB = new Reporting.ReportingDB();
            List<ReportingSchedule> reportSchedules = new List<ReportingSchedule>();
            reportSchedules = reportingDB.GetRPSchedules(environmentSetting.id).ToList();
            if (reportSchedules.Any())
            {
                foreach (ReportingSchedule schedule in reportSchedules)
                {
                    var upgradedScheduleReports = reportingDB.GetAllMappedReports(schedule.id);
                    foreach (ReportingDashboard report in upgradedScheduleReports)
                    {
                        if (!string.IsNullOrEmpty(report.widgetConfigs) && report.widgetConfigs != "[]")
                        {
                            // Json.NET deserializes the widgets and serializes them back, so any
                            // JSON property that Widget does not map is lost when the report is
                            // saved.
                            IList<Widget> widgets = JsonConvert.DeserializeObject<IList<Widget>>(report.widgetConfigs);
                            foreach (Widget widget in widgets)
                            {
                                if (widget.key == Constants.SQLQueryWidget)
                                {
                                    widget.editable = true;
                                }
                            }
                            var serializedConfig = JsonConvert.SerializeObject(widgets);
                            var reportingObj = new ReportingDashboard()
                            {
                                name = report.name,
                                environmentId = environmentSetting.id,
                                scheduleId = schedule.id,
                                widgetConfigs = serializedConfig
                            };
                            reportingDB.UpdateRPDashboard(reportingObj);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Gives each existing maintenance a sequential name in the order the store returns them,
        /// so the first three become Schedule1, Schedule2 and Schedule3, and refreshes the summary
        /// text. Numbering starts at 1 on each call. The existing schedule configuration is saved
        /// unchanged as JSON.
        /// </summary>
        public static void ScheduleMaintenanceMigrationV10(BizTalkEnvironmentSetting environmentSetting)
        {
            AlertMaintenances maintenances = new AlertMaintenances();
            maintenances = Managers.Database.B360Database.AdminDb.GetAlertMaintenances(environmentSetting);
            if (maintenances != null)
            {
                var i = 1;
                foreach(AlertMaintenance maintenance in maintenances)
                {
                    maintenance.name = $"Schedule{i}";
                    maintenance.summary = $"Occurs only once, Maintenance will be scheduled between {Helper.ConvertToLocalTime(Convert.ToDateTime(maintenance.maintenanceStartTime))} and {Helper.ConvertToLocalTime(Convert.ToDateTime(maintenance.expiryDateTime))}";
                    string serializedScheduleConfiguration = JsonConvert.SerializeObject(maintenance.scheduleConfiguration);
                    Managers.Database.B360Database.AdminDb.SetAlertMaintenance(environmentSetting, maintenance, serializedScheduleConfiguration, maintenance.domainName, maintenance.userName);
                    i++;
                }
            }
        }
        /// <summary>
        /// Runs global channel, alarm channel and system alert migrations in one transaction scope.
        /// Complete is called only when all three succeed, so any exception rolls back all three,
        /// is logged as serialized JSON and leaves the result false. Icon migration runs after the
        /// scope is disposed, outside the transaction and whatever the outcome, and it does not
        /// change the returned status.
        /// </summary>
        public static bool NotificationChannelsMigrationV10(BizTalkEnvironmentSettings bizTalkEnvironmentSettings)
        {
            bool status = false;
            using (TransactionScope transaction = DatabaseManager.CreateTransactionScope())
            {
                try
                {
                    GlobalNotificationChannelsMigration(bizTalkEnvironmentSettings);
                    AlarmNotificationChannelsMigration(bizTalkEnvironmentSettings);
                    SystemAlertsNotificationMigration();
                    transaction.Complete();
                    status = true;
                }
                catch (Exception e)
                {
                    LoggingHelper.Error(LoggingArea.General, JsonConvert.SerializeObject(e));
                }
            }
            NotificationChannelIconsMigration();
            return status;
        }
        /// <summary>
        /// Copies integration logos into the custom widget image folder. It searches the
        /// application base directory recursively for the first "custom-widgets" folder whose path
        /// contains "images" and the first "Logos" folder whose path contains "Integrations", using
        /// case-sensitive matching. If either folder is missing, nothing is copied but the method
        /// still returns true. It returns false only when an exception is logged.
        /// </summary>
        public static bool CustomWidgetsMigrationV10()
        {
            bool status = false;
            try
            {
                string targetDirectory = Directory.GetDirectories(AppDomain.CurrentDomain.BaseDirectory, "custom-widgets", SearchOption.AllDirectories).FirstOrDefault(x => x.Contains("images"));
                string sourceDirectory = Directory.GetDirectories(AppDomain.CurrentDomain.BaseDirectory, "Logos", SearchOption.AllDirectories).FirstOrDefault(x => x.Contains("Integrations"));
                if (!string.IsNullOrEmpty(sourceDirectory) && !string.IsNullOrEmpty(targetDirectory))
                {
                    DirectoryInfo source = new DirectoryInfo(sourceDirectory);
                    DirectoryInfo target = new DirectoryInfo(targetDirectory);
                    CopyFilesRecursively(source, target);
                }
                status = true;
            }
            catch (Exception e)
            {
                LoggingHelper.Error(LoggingArea.General, JsonConvert.SerializeObject(e));
            }
            return status;
        }
        #region Private methods of NotificationChannelsMigrationV10
        /// <summary>
        /// Reads every global notification channel row, ordered by name, and converts its XML
        /// columns to the JSON forms the new settings use. Schema and stored values are merged into
        /// one custom settings object, and the alarm properties schema is converted separately.
        /// Each row then gets two updates. This runs inside the caller's transaction, so a bad row
        /// rolls back the whole channel migration.
        /// </summary>
        private static void GlobalNotificationChannelsMigration(BizTalkEnvironmentSettings bizTalkEnvironmentSettings)
        {
            SqlCommand queryGlobalNotificationChannels = new SqlCommand($@"SELECT [ChannelId],[ChannelName],[IsEnabled],[LogoUrl],[GlobalPropertiesSchema],[GlobalPropertiesValues],[AlarmPropertiesSchema],[DLLName],[Version],[IsConfigured] FROM {SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel} ORDER BY [ChannelName]");
            DatabaseManager defaultDbManager = new DatabaseManager();
            DataTable dataTable = defaultDbManager.ExecuteSQLQuery(RenreTroConnectionString, queryGlobalNotificationChannels);
            NotificationChannelMigrationService notificationChannelMigrationService = new NotificationChannelMigrationService();
            if (dataTable.Rows != null && dataTable.Rows.Count > 0)
            {
                foreach (DataRow drv in dataTable.Rows)
                {
                    string serializedGlobalPropertiesSchema = Convert.ToString(drv["GlobalPropertiesSchema"]);
                    string serializedGlobalPropertiesValues = Convert.ToString(drv["GlobalPropertiesValues"]);
                    string serializedGlobalAlarmProperties = Convert.ToString(drv["AlarmPropertiesSchema"]);
                    XmlDocument gpsSchemaXmlDoc = new XmlDocument();
                    XmlDocument gpValueXmlDoc = new XmlDocument();
                    XmlDocument alarmPropertiesXmlDoc = new XmlDocument();
                    // The schema and alarm property columns must hold XML. An empty or null column
                    // becomes an empty string, LoadXml throws on it, and the transaction is
                    // aborted.
                    gpsSchemaXmlDoc.LoadXml(serializedGlobalPropertiesSchema);
                    // The values column may be blank. In that case its document stays empty and is
                    // serialized as such for the merge.
                    if (!string.IsNullOrWhiteSpace(serializedGlobalPropertiesValues))
                    {
                        gpValueXmlDoc.LoadXml(serializedGlobalPropertiesValues);
                    }
                    alarmPropertiesXmlDoc.LoadXml(serializedGlobalAlarmProperties);
                    var globalPropertiesSchema = notificationChannelMigrationService.GetSchemaWithValue(JsonConvert.SerializeXmlNode(gpsSchemaXmlDoc), JsonConvert.SerializeXmlNode(gpValueXmlDoc));
                    string serializedGlobalPropertySchema = JsonConvert.SerializeObject(notificationChannelMigrationService.GetCustomNotificationChannelSettings(globalPropertiesSchema));
                    string serializedAlarmProperties = JsonConvert.SerializeXmlNode(alarmPropertiesXmlDoc);
                    string serializedAlarmPropertiesSchema = JsonConvert.SerializeObject(notificationChannelMigrationService.GetAlarmPropertiesSchema(serializedAlarmProperties));
                    // serializedGlobalPropertyValue keeps the raw XML text of the values column,
                    // while both schema fields hold the converted JSON.
                    NotificationChannel notificationChannel = new NotificationChannel
                    {
                        channelId = Convert.ToString(drv["ChannelId"]),
                        channelName = Convert.ToString(drv["ChannelName"]),
                        isEnabled = Convert.ToBoolean(drv["IsEnabled"]),
                        logoUrl = Convert.ToString(drv["LogoUrl"]),
                        serializedAlarmPropertiesSchema = serializedAlarmPropertiesSchema,
                        serializedGlobalPropertySchema = serializedGlobalPropertySchema,
                        serializedGlobalPropertyValue = serializedGlobalPropertiesValues,
                        dllName = Convert.ToString(drv["DLLName"]),
                        version = Convert.ToString(drv["Version"])
                    };
                    // IsConfigured is only assigned when it is not DBNull, because
                    // Convert.ToBoolean throws on DBNull. Otherwise the property keeps its default
                    // value.
                    if (drv["IsConfigured"] != DBNull.Value)
                    {
                        bool isConfigured = Convert.ToBoolean(drv["IsConfigured"]);
                        notificationChannel.isConfigured = isConfigured;
                    }
                    // Property values and alarm properties are written by two separate calls for
                    // each channel. Both join the surrounding transaction scope.
                    B360Database.MonitoringDb.UpdateGlobalPropertyValues(notificationChannel);
                    B360Database.MonitoringDb.UpdateGlobalAlarmProperties(notificationChannel);
                }
            }
        }
        #endregion
    }
}
