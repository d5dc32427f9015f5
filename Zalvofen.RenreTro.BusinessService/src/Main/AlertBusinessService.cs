/*
 * Serves the alert and monitoring operations as static calls. Each public method authorizes its
 * operation through ApiSecurityHelper, either directly or through the overload it forwards to. It
 * then reads or writes through B360Database's admin, monitoring or monitoring-service stores, and
 * most wrap the outcome in a response with a success flag. SMTP, gateway and HPOM settings are
 * decrypted from the client's form and encrypted in server form on write, and converted the other
 * way on read. Alarm and maintenance changes carry the executing user's domain and name into
 * storage, audit and history, and alarm arguments may be ids or names resolved by GetAlarmId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using Zalvofen.RenreTro.BusinessService.Admin;
using Zalvofen.RenreTro.BusinessService.Alert;
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.Utility.HPOM;
using ActionType = Zalvofen.RenreTro.BusinessService.EntityObjects.ActionType;
using RenreTroAuditOperation = Zalvofen.RenreTro.BusinessService.Utility.RenreTroAuditOperation;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using PluginDataFormat = SELVETRO.Plugin.Common.PluginDataFormat;
using XmlSerializerHelper = SELVETRO.Plugin.Common.XmlSerializerHelper;
using ApplicationUnMappedArtifacts = SELVETRO.Plugin.BizTalkArtifacts.Common.EntityObjects.ApplicationUnMappedArtifacts;
using ApplicationUnMappedArtifact = SELVETRO.Plugin.BizTalkArtifacts.Common.EntityObjects.ApplicationUnMappedArtifact;

namespace Zalvofen.RenreTro.BusinessService.Main
{
    /// <summary>
    /// Alarms, alert history, SMTP/SMS/HPOM/gateway settings, maintenance windows and holiday calendars.
    /// Called through the static façade Main.Rest.AlertBusinessService and 040's AlertService.
    /// </summary>
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class AlertBusinessService
    {
        /// <summary>
        /// The monitor name whose artifacts GetWebEndPointCount counts. It is passed as the monitor
        /// argument to the monitoring store's artifact count.
        /// </summary>
        private const string WebEndpointsMonitor = "WebEndpoints";

        #region SMTP Setting

        /// <summary>
        /// Stores the SMTP setting. Authorization comes before any conversion, so an unauthorized
        /// call touches nothing. No try block surrounds the work, so failures in conversion or
        /// storage reach the caller as exceptions instead of an unsuccessful response.
        /// </summary>
        public static AlertServiceResponse UpdateSMTPSetting(SMTPSetting smtpSetting)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.UpdateSMTPSetting);
            // The parameter is replaced by its decrypted form, so the next line encrypts the plain
            // setting for storage rather than the client's form. GetSMTPSetting applies the
            // reverse pair, so the two conversions must stay matched.
            smtpSetting = (SMTPSetting)RenreTroCryptoGraphyHandler.DecryptClientObject(smtpSetting);
            B360Database.AdminDb.UpdateSMTPSetting((SMTPSetting)RenreTroCryptoGraphyHandler.EncryptServerObject(smtpSetting));
            return new AlertServiceResponse { success = true };
        }

        /// <summary>
        /// Returns the stored SMTP setting. It is converted from server form with
        /// DecryptServerObject and then into client form with EncryptClientObject, mirroring
        /// UpdateSMTPSetting.
        /// </summary>
        public static GetSMTPSettingResponse GetSMTPSetting()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.GetSMTPSetting);
            var smtpSetting = (SMTPSetting)RenreTroCryptoGraphyHandler.DecryptServerObject(B360Database.AdminDb.GetSMTPSetting());
            return new GetSMTPSettingResponse { success = true, smtpSetting = (SMTPSetting)RenreTroCryptoGraphyHandler.EncryptClientObject(smtpSetting) };
        }

        /// <summary>
        /// Sends a test mail to the admin address through the given server; nothing is saved.
        /// </summary>
        public static AlertServiceResponse VerifySMTPSetting(SMTPSetting smtpSetting)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.VerifySMTPSetting);
            // The server name, port, credentials and admin address are only usable after the
            // client form is decrypted; CreateSmtpClient reads them directly.
            smtpSetting = (SMTPSetting)RenreTroCryptoGraphyHandler.DecryptClientObject(smtpSetting);
            // Authorization stays outside the try, so an unauthorized call still throws. Any later
            // exception becomes an unsuccessful response carrying the error: a port that int.Parse
            // rejects, a refused connection or a rejected sender.
            try
            {
                // The client and the message are both disposed when the block ends. The test mail
                // goes from the admin address to itself, so one configured address is enough.
                using (var client = CreateSmtpClient(smtpSetting))
                using (var message = new MailMessage(smtpSetting.adminEmailAddress, smtpSetting.adminEmailAddress,
                    "RenreTro SMTP setting verification", "This mail verifies the SMTP setting of RenreTro."))
                {
                    // Send is synchronous, so success is returned only after the server has
                    // accepted the message. Otherwise Send throws into the catch below.
                    client.Send(message);
                }
                return new AlertServiceResponse { success = true };
            }
            catch (Exception ex)
            {
                return new AlertServiceResponse { success = false, errors = ErrorsWarningsHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Here success means "configured", not that the call worked. It is true only when a
        /// setting is stored, it is not disabled, and both the server name and the admin address
        /// are non-empty. For example, a stored setting with a server name but isDisabled set gives
        /// false.
        /// </summary>
        public static AlertServiceResponse IsSMTPConfigured()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.IsSMTPConfigured);
            // The stored setting is checked as read, without DecryptServerObject. Only its
            // disabled flag and whether the two fields are empty matter, never their values.
            var smtpSetting = B360Database.AdminDb.GetSMTPSetting();
            return new AlertServiceResponse
            {
                success = smtpSetting != null && !smtpSetting.isDisabled && !string.IsNullOrEmpty(smtpSetting.serverName) && !string.IsNullOrEmpty(smtpSetting.adminEmailAddress)
            };
        }

        /// <summary>
        /// Same rule as IsSMTPConfigured, applied to the gateway: a stored, enabled setting with
        /// both a url and a userKey counts as configured, and anything else gives false.
        /// </summary>
        public static AlertServiceResponse IsSMSConfigured()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.IsSMSConfigured);
            var gatewaySetting = B360Database.AdminDb.GetGatewaySetting();
            return new AlertServiceResponse
            {
                success = gatewaySetting != null && !gatewaySetting.isDisabled && !string.IsNullOrEmpty(gatewaySetting.url) && !string.IsNullOrEmpty(gatewaySetting.userKey)
            };
        }

        #endregion

        #region Gateway Setting

        /// <summary>
        /// Same flow as UpdateSMTPSetting: decrypt the client form, encrypt in server form, store,
        /// and report success when nothing threw.
        /// </summary>
        public static AlertServiceResponse UpdateGatewaySetting(GatewaySetting gatewaySetting)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.UpdateGatewaySetting);
            gatewaySetting = (GatewaySetting)RenreTroCryptoGraphyHandler.DecryptClientObject(gatewaySetting);
            B360Database.AdminDb.UpdateGatewaySetting((GatewaySetting)RenreTroCryptoGraphyHandler.EncryptServerObject(gatewaySetting));
            return new AlertServiceResponse { success = true };
        }

        /// <summary>
        /// The stored setting, with the daily limit and counters read live from the gateway when it answers.
        /// </summary>
        public static GetGatewaySettingResponse GetGatewaySetting()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.GetGatewaySetting);
            var gatewaySetting = (GatewaySetting)RenreTroCryptoGraphyHandler.DecryptServerObject(B360Database.AdminDb.GetGatewaySetting());
            // With nothing stored, the response succeeds with no setting. No gateway call or
            // client encryption happens.
            if (gatewaySetting == null)
                return new GetGatewaySettingResponse { success = true };
            var response = new GetGatewaySettingResponse { success = true, gatewaySetting = gatewaySetting };
            // The gateway is contacted only for an enabled setting that GatewayApiHelper reports
            // as reachable. The helper's response then replaces the prepared one entirely, so its
            // success and errors are what the client receives.
            if (!gatewaySetting.isDisabled && GatewayApiHelper.IsGatwayAccessible(gatewaySetting))
                response = GatewayApiHelper.GetLiveGatewaySetting(gatewaySetting);
            // When the live response carries no setting, the stored one is used instead. Either
            // way the setting is converted to client form here, the only place it is encrypted for
            // the client.
            response.gatewaySetting = (GatewaySetting)RenreTroCryptoGraphyHandler.EncryptClientObject(response.gatewaySetting ?? gatewaySetting);
            return response;
        }

        /// <summary>
        /// Sets the daily limit on the gateway with the given keys, which confirms them; nothing is saved.
        /// </summary>
        public static AlertServiceResponse VerifyGatewaySetting(GatewaySetting gatewaySetting)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.VerifyGatewaySetting);
            gatewaySetting = (GatewaySetting)RenreTroCryptoGraphyHandler.DecryptClientObject(gatewaySetting);
            // The helper's response is returned unchanged, so its success flag and errors decide
            // the outcome.
            return GatewayApiHelper.UpdateDailyLimitAndConfirm(gatewaySetting);
        }

        #endregion

        #region Alert Maintenance

        public static GetAlertMaintenanceResponse GetAlertMaintenance(BizTalkEnvironmentSetting setting)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, AlertServiceOperation.GetAlertMaintenance);
            // Finished windows move to the history first (the insert also deletes them), so the active list holds only running or coming ones.
            B360Database.AdminDb.InsertCompletedRecordsInHistoricalMaintenanceTable(setting.id);
            // Both lists are read after the move above, so the active list and the history reflect
            // the same cut-off.
            return new GetAlertMaintenanceResponse
            {
                success = true,
                alertMaintenances = B360Database.AdminDb.GetAlertMaintenances(setting),
                historicMaintenances = B360Database.AdminDb.GetHistoricalAlertMaintenances(setting)
            };
        }

        public static SetAlertMaintenanceResponse SetAlertMaintenance(SetAlertMaintenanceRequest request)
        {
            // The context must be present here; unlike RemoveAlertMaintenances, no null check is
            // made on request.context.
            var environment = request.context.environmentSettings;
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.SetAlertMaintenance);
            string executingUser = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(executingUser);
            string userName = IdentityHelper.GetUserName(executingUser);
            var maintenance = request.alertMaintenance;
            // An empty maintenanceId marks a new window. This only chooses between the Created and
            // Updated history actions; SetAlertMaintenance handles the save either way.
            bool isNew = string.IsNullOrEmpty(maintenance.maintenanceId);
            // The window's first start and expiry follow from its schedule (system regional time); they are stored in UTC.
            var scheduleData = MaintenanceHelper.CalculateMaintenanceDate(MaintenanceHelper.MapSchedule(maintenance, false));
            // ToUniversalTime treats a value of unspecified kind as local time, so the computed
            // regional times are shifted by the server's offset before being formatted as UTC
            // strings.
            maintenance.maintenanceStartTime = Helper.ConvertToUTCDateTimeString(scheduleData.maintenanceStartTime.ToUniversalTime());
            maintenance.expiryDateTime = Helper.ConvertToUTCDateTimeString(scheduleData.expiryDateTime.ToUniversalTime());
            // The schedule configuration is stored as JSON text next to the window, so its shape
            // must stay serializable by Json.NET.
            string serializedScheduleConfiguration = JsonConvert.SerializeObject(maintenance.scheduleConfiguration);
            // The id returned by storage is the one sent back to the client, which for a new
            // window is how the caller learns it.
            string maintenanceId = B360Database.AdminDb.SetAlertMaintenance(environment, maintenance, serializedScheduleConfiguration, domainName, userName);
            // The history entry is written after the save, with the window as updated above, so it
            // records the newly computed start and expiry.
            B360Database.AdminDb.UpdateActionsInHistoricalMaintenance(environment.id, maintenance, domainName, userName, maintenance.comment,
                isNew ? ActionType.Created : ActionType.Updated);
            return new SetAlertMaintenanceResponse { success = true, maintenanceId = maintenanceId };
        }

        /// <summary>
        /// Ends a running window: it is recorded as stopped in the history and removed from the active list.
        /// </summary>
        public static StopAlertMaintenanceResponse StopAlertMaintenance(StopAlertMaintenanceRequest request)
        {
            var environment = request.context.environmentSettings;
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.StopAlertMaintenance);
            string executingUser = IdentityHelper.GetExecutingUser();
            // The window is found by id alone. The environment from the context is used for
            // authorization and for the history entry.
            var maintenance = B360Database.AdminDb.GetAlertMaintenance(request.maintenanceId);
            if (maintenance == null)
                return new StopAlertMaintenanceResponse { success = false, errors = ErrorsWarningsHelper.CreateBaseErrors("Maintenance " + request.maintenanceId + " does not exist.") };
            // The expiry is overwritten with the current UTC time, so the history records when the
            // window was stopped rather than when it would have ended.
            maintenance.expiryDateTime = Helper.ConvertToUTCDateTimeString(DateTime.UtcNow);
            // History is written before the active row is removed, using the window already
            // loaded. If the removal then throws, the stop is still recorded.
            B360Database.AdminDb.UpdateActionsInHistoricalMaintenance(environment.id, maintenance, IdentityHelper.GetDomainName(executingUser),
                IdentityHelper.GetUserName(executingUser), request.comment, ActionType.Stopped);
            B360Database.AdminDb.RemoveAlertMaintenances(new List<string> { request.maintenanceId });
            return new StopAlertMaintenanceResponse { success = true };
        }

        public static AlertServiceResponse RemoveAlertMaintenances(RemoveAlertMaintenanceRequest removeAlertMaintenanceRequest)
        {
            // The context is optional. Without an environment, no history is written, but the
            // windows are still removed below.
            var environment = removeAlertMaintenanceRequest.context?.environmentSettings;
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.RemoveAlertMaintenances);
            // A missing id list becomes an empty one, so the removal call still runs and deletes
            // nothing.
            var maintenanceIds = removeAlertMaintenanceRequest.maintenanceIds ?? new StringList();
            if (environment != null)
            {
                string executingUser = IdentityHelper.GetExecutingUser();
                // Each window is loaded before anything is deleted, because its history entry
                // needs the stored data and comment. Ids that match no window are skipped for
                // history.
                foreach (var maintenanceId in maintenanceIds)
                {
                    var maintenance = B360Database.AdminDb.GetAlertMaintenance(maintenanceId);
                    if (maintenance != null)
                        B360Database.AdminDb.UpdateActionsInHistoricalMaintenance(environment.id, maintenance, IdentityHelper.GetDomainName(executingUser),
                            IdentityHelper.GetUserName(executingUser), maintenance.comment, ActionType.Deleted);
                }
            }
            // All windows are removed in one call after the loop, so every history entry is
            // written before any deletion.
            B360Database.AdminDb.RemoveAlertMaintenances(maintenanceIds);
            return new AlertServiceResponse { success = true };
        }

        public static CheckAlertMaintenanceIsOnResponse CheckAlertMaintenanceIsOn(string environmentId)
        {
            // The environment object is built from the id for authorization and passed to the
            // maintenance check.
            var environment = Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.CheckAlertMaintenanceIsOn);
            var maintenance = B360Database.AdminDb.CheckAlertMaintenanceIsOn(environment);
            // isMaintenanceOn is just whether storage returned a window, and that window is
            // returned with it; with none running, alertMaintenance is null.
            return new CheckAlertMaintenanceIsOnResponse { success = true, isMaintenanceOn = maintenance != null, alertMaintenance = maintenance };
        }

        public static CheckBusinessHolidayIsOnResponse CheckBusinessHolidayIsOn(string environmentId)
        {
            var environment = Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.CheckBusinessHolidayIsOn);
            // The enriched environment serves only authorization. Storage is queried with the raw
            // environment id.
            return new CheckBusinessHolidayIsOnResponse { success = true, isBusinessHolidayOn = B360Database.AdminDb.CheckIsBusinessHolidayOn(environmentId) };
        }

        public static GetEmailFormatResponse GetEmailFormat()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.GetEmailFormat);
            return new GetEmailFormatResponse { success = true, emailFormat = B360Database.AdminDb.GetEmailFormat() };
        }

        public static AlertServiceResponse SetEmailFormat(EmailFormat emailFormat)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.SetEmailFormat);
            // The format is stored as given; nothing is checked here.
            B360Database.AdminDb.UpdateEmailFormat(emailFormat);
            return new AlertServiceResponse { success = true };
        }

        #endregion

        #region Admin Notification and DataMonitoring Settings

        public static AlertServiceResponse ManageAdminNotificationChannels(AdminNotificationChannels adminNotificationChannels)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.ManageAdminNotificationChannels);
            // The channels are stored as JSON text, so the shape of AdminNotificationChannels must
            // stay serializable by Json.NET.
            B360Database.AdminDb.UpdateAdminNotificationChannels(JsonConvert.SerializeObject(adminNotificationChannels));
            return new AlertServiceResponse { success = true };
        }

        public static GetAdminNotificationChannelsResponse GetAdminNotificationChannels()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.GetAdminNotificationChannels);
            return new GetAdminNotificationChannelsResponse { success = true, adminNotificationChannels = B360Database.AdminDb.GetAdminNotificationChannels() };
        }

        public static AlertServiceResponse ManageDataMonitoringDashboardFilters(ManageDataMonitoringDashboardFiltersRequest request)
        {
            // The environment from the optional context is used only for authorization. The
            // filters are stored without it.
            ApiSecurityHelper.ValidateApiOperationAuthorization(request.context?.environmentSettings, AlertServiceOperation.ManageDataMonitoringDashboardFilters);
            B360Database.AdminDb.ManageDataMonitoringDashboardFilters(request.dataMonitoringDashboardFilters);
            return new AlertServiceResponse { success = true };
        }

        public static GetDataMonitoringDashboardFiltersResponse GetDataMonitoringDashboardFilters(string environmentId)
        {
            // The environment built from the id is used only for authorization; the filters are
            // read without any environment.
            ApiSecurityHelper.ValidateApiOperationAuthorization(Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), AlertServiceOperation.GetDataMonitoringDashboardFilters);
            return new GetDataMonitoringDashboardFiltersResponse { success = true, dataMonitoringDashboardFilters = B360Database.AdminDb.GetDataMonitoringDashboardFilters() };
        }

        #endregion

        #region UserAlarm

        public static AlertServiceResponse CreateUserAlarm(BizTalkEnvironmentSetting environment, UserAlarm alarm)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.CreateUserAlarm);
            // Names must be unique within the environment. A duplicate returns an unsuccessful
            // response before anything is created or audited.
            if (B360Database.MonitoringDb.IsAlarmExists(alarm.name, environment.id))
                return new AlertServiceResponse { success = false, errors = ErrorsWarningsHelper.CreateBaseErrors("An alarm named " + alarm.name + " already exists.") };
            string executingUser = IdentityHelper.GetExecutingUser();
            // The id is made here; the alarm table takes it as given.
            alarm.alarmId = Guid.NewGuid().ToString();
            B360Database.MonitoringDb.CreateUserAlarm(environment, IdentityHelper.GetDomainName(executingUser), IdentityHelper.GetUserName(executingUser), alarm);
            // The audit entry is written only after the alarm is stored, so a failed insert leaves
            // no audit record.
            new AuditHelper(environment).AuditCreateAlarm(alarm, RenreTroAuditOperation.Create);
            return new AlertServiceResponse { success = true };
        }

        public static AlertServiceResponse UpdateUserAlarm(BizTalkEnvironmentSetting environment, UserAlarm alarm, string comment)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.UpdateUserAlarm);
            string executingUser = IdentityHelper.GetExecutingUser();
            // No existence or name check is made here; the alarm is passed to storage as it
            // arrived and then audited as an update.
            B360Database.MonitoringDb.UpdateUserAlarm(environment, IdentityHelper.GetDomainName(executingUser), IdentityHelper.GetUserName(executingUser), alarm);
            new AuditHelper(environment).AuditCreateAlarm(alarm, RenreTroAuditOperation.Update);
            return new AlertServiceResponse { success = true };
        }

        /// <summary>
        /// Checks that the query only reads, then runs it once against its instance and database: a query that runs is
        /// valid, whatever it returns; the error is its failure.
        /// </summary>
        public static AlertServiceResponse ValidateDatabaseQuery(DatabaseQuery databaseQuery)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.ValidateDatabaseQuery);
            // The monitoring store checks the query text first and returns an error message, empty
            // when the query is accepted.
            string errorMessage = B360Database.MonitoringDb.CustomSQLQueryValidation(databaseQuery.sqlQuery);
            // The query runs only when the check found nothing wrong, so a rejected query is never
            // sent to the server.
            if (string.IsNullOrEmpty(errorMessage))
                try
                {
                    B360Database.MonitoringDb.ExecuteSQLQuery(databaseQuery.sqlInstanceName, databaseQuery.sqlDatabaseName,
                        databaseQuery.authenticationMode, databaseQuery.userName, databaseQuery.password, databaseQuery.sqlQuery);
                }
                catch (SqlException ex)
                {
                    errorMessage = ex.Message;
                }
            // One exit handles both sources of error, so the caller sees the same shape whether
            // the check or the execution failed.
            if (!string.IsNullOrEmpty(errorMessage))
                return new AlertServiceResponse { success = false, errors = ErrorsWarningsHelper.CreateBaseErrors(errorMessage) };
            return new AlertServiceResponse { success = true };
        }

        /// <summary>
        /// Creates a copy of an alarm under a new name, and with its artifact mappings when asked.
        /// </summary>
        public static AlertServiceResponse CloneUserAlarm(BizTalkEnvironmentSetting environment, CloneUserAlarmRequest cloneUserAlarmRequest)
        {
            // Cloning is authorized as the CreateUserAlarm operation, since it creates a new
            // alarm.
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.CreateUserAlarm);
            var sourceAlarm = B360Database.MonitoringDb.GetUserAlarm(environment, cloneUserAlarmRequest.alarmId);
            // A missing source alarm gives an unsuccessful response before the new name is
            // checked.
            if (sourceAlarm == null)
                return new AlertServiceResponse { success = false, errors = ErrorsWarningsHelper.CreateBaseErrors("Alarm " + cloneUserAlarmRequest.alarmId + " does not exist.") };
            // As in CreateUserAlarm, a name already used in the environment stops the clone before
            // anything is written.
            if (B360Database.MonitoringDb.IsAlarmExists(cloneUserAlarmRequest.newAlarmName, environment.id))
                return new AlertServiceResponse { success = false, errors = ErrorsWarningsHelper.CreateBaseErrors("An alarm named " + cloneUserAlarmRequest.newAlarmName + " already exists.") };

            string executingUser = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(executingUser);
            string userName = IdentityHelper.GetUserName(executingUser);
            var cloneMappings = new CloneAlarmMappings(environment);
            // The mappings are read from the source alarm before the copy exists. They stay null
            // when the request does not ask for them.
            AlarmConfigurationList mappings = cloneUserAlarmRequest.cloneArtifactsMappings ? cloneMappings.GetArtifactsMapping(environment, sourceAlarm) : null;

            // The JSON round trip gives an independent copy, so renaming it and giving it a new id
            // leaves sourceAlarm untouched. Members that Json.NET does not serialize come back
            // with their defaults.
            var newAlarm = JsonConvert.DeserializeObject<UserAlarm>(JsonConvert.SerializeObject(sourceAlarm));
            newAlarm.name = cloneUserAlarmRequest.newAlarmName;
            // A clone is never global, whatever the source was.
            newAlarm.isGlobalAlarm = false;
            newAlarm.alarmId = Guid.NewGuid().ToString();
            B360Database.MonitoringDb.CreateUserAlarm(environment, domainName, userName, newAlarm);
            new AuditHelper(environment).AuditCreateAlarm(newAlarm, RenreTroAuditOperation.Clone);

            // Mappings are attached only after the new alarm is stored, because they are linked to
            // its new id.
            if (mappings != null)
                cloneMappings.MappingArtifactsWithNewAlarm(environment, domainName, userName, newAlarm, mappings);
            return new AlertServiceResponse { success = true };
        }

        public static AlertServiceResponse DeleteUserAlarm(BizTalkEnvironmentSetting environment, string alarmId, string comment)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.DeleteUserAlarm);
            // The alarm is read before deletion so the audit entry can describe it.
            var alarm = B360Database.MonitoringDb.GetUserAlarm(environment, alarmId);
            // Deletion runs even when no alarm was found; only the audit is skipped in that case.
            B360Database.MonitoringDb.DeleteUserAlarm(environment, alarmId);
            if (alarm != null)
                new AuditHelper(environment).AuditCreateAlarm(alarm, RenreTroAuditOperation.Delete);
            return new AlertServiceResponse { success = true };
        }

        public static GetUserAlarmsResponse GetUserAlarms(BizTalkEnvironmentSetting environment)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.GetUserAlarms);
            // Returns all alarms of the environment as storage yields them.
            return new GetUserAlarmsResponse { success = true, userAlarms = B360Database.MonitoringDb.GetUserAlarms(environment) };
        }

        /// <summary>
        /// The alarm is looked up by id, or by name when the value given is not an id.
        /// </summary>
        public static GetUserAlarmResponse GetUserAlarm(BizTalkEnvironmentSetting environment, string alarmName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.GetUserAlarm);
            // The value may be an id or a name. A name that matches nothing resolves to whatever
            // the lookup returns, and empty means no alarm.
            string alarmId = GetAlarmId(environment, alarmName);
            // An empty id skips the query entirely and falls into the not-found response.
            var alarm = string.IsNullOrEmpty(alarmId) ? null : B360Database.MonitoringDb.GetUserAlarm(environment, alarmId);
            if (alarm == null)
                return new GetUserAlarmResponse { success = false, errors = ErrorsWarningsHelper.CreateBaseErrors("Alarm " + alarmName + " does not exist.") };
            return new GetUserAlarmResponse { success = true, userAlarm = alarm };
        }

        /// <summary>
        /// Resets, enables/disables or deletes each alarm of the list.
        /// </summary>
        public static AlertServiceResponse ManageUserAlarmOperations(BizTalkEnvironmentSetting environment, AlarmOperationType alarmOperation, StringList alarmList, bool? isAlarmDisabled, string comment)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.ManageUserAlarmOperations);
            string executingUser = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(executingUser);
            string userName = IdentityHelper.GetUserName(executingUser);
            var auditHelper = new AuditHelper(environment);
            // A missing list becomes an empty one, so the call succeeds without doing anything.
            foreach (var alarmId in alarmList ?? new StringList())
            {
                var alarm = B360Database.MonitoringDb.GetUserAlarm(environment, alarmId);
                // Ids that match no alarm are skipped silently, and the response still reports
                // success.
                if (alarm == null)
                    continue;
                // Any operation value other than Reset, Status and Delete leaves the alarm
                // untouched and unaudited.
                switch (alarmOperation)
                {
                    case AlarmOperationType.Reset:
                        B360Database.MonitoringDb.ResetUserAlarm(environment, domainName, userName, alarmId);
                        auditHelper.AuditCreateAlarm(alarm, RenreTroAuditOperation.Reset);
                        break;
                    case AlarmOperationType.Status:
                        // A null isAlarmDisabled keeps the current state, yet the alarm is still
                        // saved and audited. For example, a disabled alarm with null stays
                        // disabled and is audited as Disable.
                        alarm.isAlertDisabled = isAlarmDisabled ?? alarm.isAlertDisabled;
                        B360Database.MonitoringDb.UpdateUserAlarm(environment, domainName, userName, alarm);
                        auditHelper.AuditCreateAlarm(alarm, alarm.isAlertDisabled ? RenreTroAuditOperation.Disable : RenreTroAuditOperation.Enable);
                        break;
                    case AlarmOperationType.Delete:
                        B360Database.MonitoringDb.DeleteUserAlarm(environment, alarmId);
                        auditHelper.AuditCreateAlarm(alarm, RenreTroAuditOperation.Delete);
                        break;
                }
            }
            return new AlertServiceResponse { success = true };
        }

        public static GetUserAlarmMappingsResponse GetUserAlarmMappings(BizTalkEnvironmentSetting environment, string alarmId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.GetUserAlarmMappings);
            // The alarmId argument may also be a name; GetAlarmId resolves it first.
            return new GetUserAlarmMappingsResponse { success = true, alarmMappings = B360Database.MonitoringDb.GetUserAlarmMappings(environment, GetAlarmId(environment, alarmId)) };
        }

        #endregion

        #region Alert History

        public static GetAlertHistoryByEmailResponse GetAlertHistoryByEmail(BizTalkEnvironmentSetting setting, CompositeFilter filter, int maxMatches)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, AlertServiceOperation.GetAlertHistoryByEmail);
            return new GetAlertHistoryByEmailResponse
            {
                success = true,
                alertHistoryByEmailCollection = B360Database.MonitoringDb.GetAlertHistoryByEmail(setting, CompositeFilter.GetWhereClauseString(filter), maxMatches)
            };
        }

        public static GetAlertHistoryBySMSResponse GetAlertHistoryBySMS(BizTalkEnvironmentSetting setting, CompositeFilter filter, int maxMatches)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, AlertServiceOperation.GetAlertHistoryBySMS);
            return new GetAlertHistoryBySMSResponse
            {
                success = true,
                alertHistoryBySMSCollection = B360Database.MonitoringDb.GetAlertHistoryBySMS(setting, CompositeFilter.GetWhereClauseString(filter), maxMatches)
            };
        }

        public static GetAlertHistoryByNCResponse GetAlertHistoryByNC(BizTalkEnvironmentSetting setting, CompositeFilter filter, int maxMatches)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, AlertServiceOperation.GetAlertHistoryByNC);
            return new GetAlertHistoryByNCResponse
            {
                success = true,
                alertHistoryByNCCollection = B360Database.MonitoringDb.GetAlertHistoryByNC(setting, CompositeFilter.GetWhereClauseString(filter), maxMatches)
            };
        }

        public static GetSystemAlertHistoryResponse GetSystemAlertHistory(BizTalkEnvironmentSetting setting)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, AlertServiceOperation.GetSystemAlertHistory);
            // System alert history takes no filter or match limit.
            return new GetSystemAlertHistoryResponse { success = true, systemAlertHistoryCollection = B360Database.MonitoringDb.GetSystemAlertHistory(setting) };
        }

        #endregion

        #region Alert MonitorConfig

        public static GetConfiguredAlarmsForMonitorResponse GetConfiguredAlarmsForMonitor(string environmentId, string monitorName)
        {
            // This read is authorized under the GetAlertMonitorSerializedConfig operation. The raw
            // environment id is what storage receives.
            ApiSecurityHelper.ValidateApiOperationAuthorization(Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), AlertServiceOperation.GetAlertMonitorSerializedConfig);
            return new GetConfiguredAlarmsForMonitorResponse { success = true, configuredAlarms = B360Database.MonitoringDb.GetConfiguredAlarmsForMonitor(environmentId, monitorName) };
        }

        /// <summary>
        /// Update stores the monitor configuration of one alarm and monitor (the plug-ins read either format);
        /// Remove drops it; Refresh returns the stored one.
        /// </summary>
        public static ManageAlertMonitorConfigResponse ManageAlertMonitorConfig(BizTalkEnvironmentSetting environment, string alarmId, ManageOperation operation, string serializedMonitorConfig,
            string monitorGroupType, string monitorGroupName, string monitorName, PluginDataFormat format, string comment)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.ManageAlertMonitorConfig);
            // From here on alarmId is an id. A name is resolved, and a name that matches nothing
            // yields whatever the lookup returns.
            alarmId = GetAlarmId(environment, alarmId);
            var auditHelper = new AuditHelper(environment);
            var response = new ManageAlertMonitorConfigResponse { success = true, operation = operation };
            switch (operation)
            {
                case ManageOperation.Update:
                    string executingUser = IdentityHelper.GetExecutingUser();
                    // The previous configuration is read before the write, so the audit entry can
                    // show old and new side by side.
                    string previousConfig = B360Database.MonitoringDb.GetAlertMonitorSerializedConfig(environment, alarmId, monitorGroupType, monitorGroupName, monitorName);
                    bool isNewMap;
                    // isNewMap tells whether storage created a new mapping or replaced one, and so
                    // chooses between the Map and Update audit operations.
                    response.success = B360Database.MonitoringDb.ManageAlertMonitorConfig(IdentityHelper.GetDomainName(executingUser), IdentityHelper.GetUserName(executingUser),
                        environment, alarmId, monitorGroupType, monitorGroupName, monitorName, serializedMonitorConfig, out isNewMap);
                    // A missing previous configuration is audited as an empty string, which is the
                    // case for a new mapping.
                    auditHelper.AuditMappingArtifactsActivities(alarmId, monitorGroupName, monitorGroupType, monitorName, serializedMonitorConfig,
                        isNewMap ? RenreTroAuditOperation.Map : RenreTroAuditOperation.Update, previousConfig ?? string.Empty);
                    response.serializedMonitorConfig = serializedMonitorConfig;
                    break;
                case ManageOperation.Remove:
                    // The configuration is read before removal so the audit entry can record what
                    // was dropped.
                    string removedConfig = B360Database.MonitoringDb.GetAlertMonitorSerializedConfig(environment, alarmId, monitorGroupType, monitorGroupName, monitorName);
                    response.success = B360Database.MonitoringDb.RemoveAlertMonitorSerializedConfig(environment, alarmId, monitorGroupType, monitorGroupName, monitorName);
                    auditHelper.AuditMappingArtifactsActivities(alarmId, monitorGroupName, monitorGroupType, monitorName, string.Empty, RenreTroAuditOperation.Unmap, removedConfig ?? string.Empty);
                    break;
                // Refresh only reads: nothing is written or audited.
                case ManageOperation.Refresh:
                    response.serializedMonitorConfig = B360Database.MonitoringDb.GetAlertMonitorSerializedConfig(environment, alarmId, monitorGroupType, monitorGroupName, monitorName);
                    break;
            }
            // The status depends only on whether the response carries a configuration. After
            // Remove the field is never set, so the status is NotConfigured; an Update with an
            // empty configuration also gives NotConfigured; any non-empty one gives Unknown.
            response.monitorStatus = string.IsNullOrEmpty(response.serializedMonitorConfig) ? MonitorStatus.NotConfigured : MonitorStatus.Unknown;
            return response;
        }

        /// <summary>
        /// The SOAP form: the alarm comes as an object, the configuration as the plug-in's XML.
        /// </summary>
        public static ManageAlertMonitorConfigResponse ManageAlertMonitorConfig(ManageAlertMonitorConfigRequest request)
        {
            var environment = request.context.environmentSettings;
            // The alarm id is preferred. Without it the name is passed, and GetAlarmId in the main
            // overload resolves it.
            return ManageAlertMonitorConfig(environment, request.userAlarm.alarmId ?? request.userAlarm.name, request.operation, request.serializedMonitorConfig,
                request.monitorGroupType, request.monitorGroupName, request.monitorName, PluginDataFormat.Xml, request.comment);
        }

        public static GetAlertMonitorConfigResponse GetAlertMonitorSerializedConfig(BizTalkEnvironmentSetting environment, string alarmId, string monitorGroupType, string monitorGroupName, string monitorName, PluginDataFormat format)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.GetAlertMonitorSerializedConfig);
            // The alarm argument may be a name; it is resolved before the read. The status follows
            // the same rule as in ManageAlertMonitorConfig.
            string serializedMonitorConfig = B360Database.MonitoringDb.GetAlertMonitorSerializedConfig(environment, GetAlarmId(environment, alarmId), monitorGroupType, monitorGroupName, monitorName);
            return new GetAlertMonitorConfigResponse
            {
                success = true,
                serializedMonitorConfig = serializedMonitorConfig,
                monitorStatus = string.IsNullOrEmpty(serializedMonitorConfig) ? MonitorStatus.NotConfigured : MonitorStatus.Unknown
            };
        }

        public static GetAlertMonitorConfigResponse GetAlertMonitorSerializedConfig(GetAlertMonitorConfigRequest request)
        {
            // Like the SOAP form of ManageAlertMonitorConfig, this uses the id when present,
            // otherwise the name, with the XML format.
            return GetAlertMonitorSerializedConfig(request.context.environmentSettings, request.userAlarm.alarmId ?? request.userAlarm.name,
                request.monitorGroupType, request.monitorGroupName, request.monitorName, PluginDataFormat.Xml);
        }

        #endregion

        #region Invoke Alert Monitor

        public static GetLatestMonitoringDataResponse GetLatestMonitoringData(BizTalkEnvironmentSetting environment, string alarmId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.GetLatestMonitoringData);
            return new GetLatestMonitoringDataResponse
            {
                success = true,
                monitoringDataList = B360Database.MonitoringDb.GetLatestMonitoringData(environment, GetAlarmId(environment, alarmId)),
                monitoringServiceHealth = B360Database.MonitoringServiceDb.GetMonitoringServiceHealth()
            };
        }

        public static GetLatestMonitoringDataResponse GetLatestMonitoringData(BizTalkEnvironmentSetting environment, UserAlarm alarm)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.GetLatestMonitoringData);
            return new GetLatestMonitoringDataResponse
            {
                success = true,
                monitoringDataList = B360Database.MonitoringDb.GetLatestMonitoringData(environment, alarm),
                monitoringServiceHealth = B360Database.MonitoringServiceDb.GetMonitoringServiceHealth()
            };
        }

        /// <summary>
        /// The latest monitoring data (errors and warnings) of every named alarm, in one list.
        /// </summary>
        public static GetAllErrorsAndWarningsForAlarmsResponse GetAllErrorsAndWarningsForAlarms(BizTalkEnvironmentSetting setting, StringList alarmNames)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, AlertServiceOperation.GetAllErrorsAndWarningsForAlarms);
            var monitoringDataList = new MonitoringDataList();
            // A missing list becomes empty, which gives an empty, successful result.
            foreach (var alarmName in alarmNames ?? new StringList())
            {
                // Each entry is looked up as a name. Unlike GetAlarmId, a GUID-shaped value is not
                // passed through as an id.
                string alarmId = B360Database.MonitoringDb.CheckAlarmExistorNot(alarmName, setting.id);
                // Names that match no alarm are skipped without an error.
                if (string.IsNullOrEmpty(alarmId))
                    continue;
                var alarmData = B360Database.MonitoringDb.GetLatestMonitoringData(setting, alarmId);
                // Data from all alarms is concatenated in the order of the names given.
                if (alarmData != null)
                    monitoringDataList.AddRange(alarmData);
            }
            return new GetAllErrorsAndWarningsForAlarmsResponse { success = true, monitoringDataList = monitoringDataList };
        }

        #endregion

        #region Web Endpoints and Unmapped Artifacts

        public static GetWebEndPointCountResponse GetWebEndPointCount(BizTalkEnvironmentSetting environment)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.GetWebEndPointCount);
            // Counts the artifacts under the WebEndpoints monitor for this environment.
            return new GetWebEndPointCountResponse { success = true, count = B360Database.MonitoringDb.GetMonitoringArtificatCount(environment, WebEndpointsMonitor) };
        }

        /// <summary>
        /// Orchestrations, send ports and receive locations of the applications that no alarm monitors,
        /// less the artifacts set to be ignored by monitoring.
        /// </summary>
        public static GetApplicationUnMappedArtifactsResponse GetApplicationUnMappedArtifacts(BizTalkEnvironmentSetting environment)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.GetApplicationUnMappedArtifacts);
            // Applications that already have monitoring are excluded from the search below by
            // exact name match.
            var monitoredApplications = B360Database.MonitoringDb.GetApplicationsWithMonitoring(environment);
            // The ignore list is read once and applied to every application's artifacts.
            var ignored = Zalvofen.RenreTro.Common.Database.BizTalkArtifactHelper.GetArtifactsIgnoreMonitoring(environment.id);
            var mgmtDb = new BizTalkMgmtDb(environment);
            var unMappedArtifacts = new ApplicationUnMappedArtifacts();
            // Each application is searched separately. For every unmonitored application,
            // orchestrations, send ports and receive locations are gathered and then filtered.
            foreach (var applicationName in mgmtDb.GetApplicationNames().Where(a => !monitoredApplications.Contains(a)))
            {
                var artifacts = new List<ApplicationUnMappedArtifact>();
                artifacts.AddRange(mgmtDb.SearchOrchestrations(null, applicationName, null, null, int.MaxValue)
                    .Select(o => new ApplicationUnMappedArtifact { artifactType = "Orchestrations", artifactName = o.name, applicationName = applicationName, artifactStatus = o.status.ToString() }));
                artifacts.AddRange(mgmtDb.SearchSendPorts(null, applicationName, null, null, null, null, int.MaxValue)
                    .Select(s => new ApplicationUnMappedArtifact { artifactType = "SendPorts", artifactName = s.name, applicationName = applicationName, artifactStatus = s.status.ToString() }));
                // Receive locations report enabled state rather than a status, so isEnabled
                // becomes Enabled or Disabled, while the other two types use status.ToString().
                artifacts.AddRange(mgmtDb.SearchReceiveLocations(null, applicationName, null, null, null, null, null, int.MaxValue)
                    .Select(r => new ApplicationUnMappedArtifact { artifactType = "ReceiveLocations", artifactName = r.name, applicationName = applicationName, artifactStatus = r.isEnabled ? "Enabled" : "Disabled" }));
                // An artifact is dropped only when an ignore entry matches its application name,
                // artifact name and artifact type exactly. For example, send port SP1 of App is
                // dropped only by an entry with App, SP1 and SendPorts, so these type strings must
                // match the stored ones.
                unMappedArtifacts.AddRange(artifacts.Where(a => !ignored.Any(i => i.applicationName == a.applicationName && i.artifactName == a.artifactName && i.artifactType == a.artifactType)));
            }
            return new GetApplicationUnMappedArtifactsResponse { success = true, applicationUnMappedArtifacts = unMappedArtifacts };
        }

        public static GetArtifactsIgnoreMonitoringResponse GetArtifactsIgnoreMonitoring(BizTalkEnvironmentSetting environment)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.GetArtifactsIgnoreMonitoring);
            return new GetArtifactsIgnoreMonitoringResponse
            {
                success = true,
                applicationUnMappedArtifacts = Zalvofen.RenreTro.Common.Database.BizTalkArtifactHelper.GetArtifactsIgnoreMonitoring(environment.id)
            };
        }

        public static GetUserAlarmArtifactsMappingsResponse GetUserAlarmArtifactsMappings(BizTalkEnvironmentSetting environment, string alarmId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.GetUserAlarmArtifactsMappings);
            return new GetUserAlarmArtifactsMappingsResponse
            {
                success = true,
                userAlarmArtifactsMappings = AlarmMappingsHelper.GetUserAlarmArtifactsMapping(environment, GetAlarmId(environment, alarmId))
            };
        }

        #endregion

        #region HPOM Setting

        /// <summary>
        /// Same store flow as the SMTP and gateway settings: decrypt the client form, encrypt in
        /// server form, store.
        /// </summary>
        public static UpdateHPOMSettingResponse UpdateHPOMSetting(HPOMSetting hpomSetting)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.UpdateHPOMSetting);
            hpomSetting = (HPOMSetting)RenreTroCryptoGraphyHandler.DecryptClientObject(hpomSetting);
            B360Database.AdminDb.UpdateHPOMSetting((HPOMSetting)RenreTroCryptoGraphyHandler.EncryptServerObject(hpomSetting));
            return new UpdateHPOMSettingResponse { success = true };
        }

        public static GetHPOMSettingResponse GetHPOMSetting()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.GetHPOMSetting);
            // The reverse of UpdateHPOMSetting: server form decrypted, then encrypted for the
            // client.
            var hpomSetting = (HPOMSetting)RenreTroCryptoGraphyHandler.DecryptServerObject(B360Database.AdminDb.GetHPOMSetting());
            return new GetHPOMSettingResponse { success = true, hpomSetting = (HPOMSetting)RenreTroCryptoGraphyHandler.EncryptClientObject(hpomSetting) };
        }

        /// <summary>
        /// Raises a test incident on the HPOM web service named by the setting; nothing is saved.
        /// </summary>
        public static VerifyHPOMSettingResponse VerifyHPOMSetting(HPOMSetting hpomSetting)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.VerifyHPOMSetting);
            // The decrypted setting is kept in a separate variable, so both responses below echo
            // the client's original object unchanged.
            var setting = (HPOMSetting)RenreTroCryptoGraphyHandler.DecryptClientObject(hpomSetting);
            try
            {
                // A malformed URL throws here and ends in the unsuccessful response below.
                var serviceUri = new Uri(setting.serviceURL);
                // Only the host and port of the URL reach the proxy. Without an explicit port, Uri
                // supplies the scheme's default, for example 80 for an http URL.
                var proxy = OMIncidentWsClient.getProxy(serviceUri.Host, serviceUri.Port.ToString(), setting.userName, setting.password);
                // The test incident names this machine as its source and the setting's
                // application, so it can be found on the HPOM side.
                var incident = new Incident
                {
                    Severity = "Normal",
                    Title = "RenreTro HPOM setting verification",
                    EmittingNode = new NodeReferenceType { NodeProperties = new NodePropertiesType { DnsName = System.Environment.MachineName } },
                    Extensions = new IncidentExtensionsType { OperationsExtension = new OperationsExtension { Application = setting.applicationName } }
                };
                // The incident id from HPOM goes back to the client along with the host it was
                // sent to.
                string incidentId = new OMIncidentWsClient().doCreate(incident, proxy);
                return new VerifyHPOMSettingResponse { success = true, hostName = serviceUri.Host, incidentID = incidentId, hpomSetting = hpomSetting };
            }
            catch (Exception ex)
            {
                return new VerifyHPOMSettingResponse { success = false, hpomSetting = hpomSetting, errors = ErrorsWarningsHelper.CreateBaseErrors(ex) };
            }
        }

        public static AlertServiceResponse IsHPOMConfigured()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.IsHPOMConfigured);
            var hpomSetting = B360Database.AdminDb.GetHPOMSetting();
            // Configured means stored, not disabled and with a service URL. No credentials are
            // checked, and no decryption happens here.
            return new AlertServiceResponse { success = hpomSetting != null && !hpomSetting.isDisabled && !string.IsNullOrEmpty(hpomSetting.serviceURL) };
        }

        #endregion

        #region System Monitor

        public static AlertServiceResponse UpdateSystemAlertSchedule(UpdateSystemAlertScheduleRequest updateSystemAlertScheduleRequest)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.UpdateSystemAlertSchedule);
            // The schedule is stored as given.
            B360Database.AdminDb.UpdateSystemSchedule(updateSystemAlertScheduleRequest.systemAlertSchedule);
            return new AlertServiceResponse { success = true };
        }

        public static GetSystemAlertScheduleResponse GetSystemAlertSchedule()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.GetSystemAlertSchedule);
            return new GetSystemAlertScheduleResponse { success = true, systemAlertSchedule = B360Database.AdminDb.GetSystemAlertSchedule() };
        }

        #endregion

        #region SQL Monitoring

        public static GetConfiguredSQLServerNamesResponse GetConfiguredSQLServerNames(BizTalkEnvironmentSetting setting)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, AlertServiceOperation.GetConfiguredSQLServerNames);
            // A null list from storage becomes an empty one, so callers always receive a list.
            return new GetConfiguredSQLServerNamesResponse { success = true, sqlServerNames = B360Database.AdminDb.GetAlertConfiguredSQLServerName(setting) ?? new StringList() };
        }

        public static GetSQLServerNamesForMonitoringResponse GetConfiguredSQLServerNamesForMonitoring(BizTalkEnvironmentSetting setting)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, AlertServiceOperation.GetConfiguredSQLServerNamesForMonitoring);
            // As above, a null result becomes an empty node-name collection.
            return new GetSQLServerNamesForMonitoringResponse { success = true, sqlServerNodeNames = B360Database.AdminDb.GetAlertConfiguredSQLServerNameForMontioring(setting) ?? new SQLServerNodeNames() };
        }

        public static GetConfiguredSQLServerNamesResponse GetConfiguredSQLServerNamesInSettings(BizTalkEnvironmentSetting setting)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, AlertServiceOperation.GetConfiguredSQLServerNamesInSettings);
            // Reads through a different store method than GetConfiguredSQLServerNames, with the
            // same null-to-empty rule.
            return new GetConfiguredSQLServerNamesResponse { success = true, sqlServerNames = B360Database.AdminDb.GetConfiguredSQLServerName(setting) ?? new StringList() };
        }

        /// <summary>
        /// Stores the SQL servers to monitor. With isPingEnabled, a server that does not answer a ping is
        /// reported and nothing is stored.
        /// </summary>
        public static UpdateConfiguredSQLServerNamesResponse UpdateConfiguredSQLServerNames(BizTalkEnvironmentSetting setting, StringList serverNames, bool isPingEnabled)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, AlertServiceOperation.UpdateConfiguredSQLServerNames);
            // A missing list becomes empty, which stores an empty set of servers.
            serverNames = serverNames ?? new StringList();
            if (isPingEnabled)
            {
                // Every server is pinged, not just until the first failure, so the error lists all
                // unreachable names at once.
                var unreachable = serverNames.Where(serverName => !IsServerReachable(serverName)).ToList();
                // One unreachable server is enough to store nothing.
                if (unreachable.Any())
                    return new UpdateConfiguredSQLServerNamesResponse { success = false, errors = ErrorsWarningsHelper.CreateBaseErrors("SQL server(s) not reachable: " + string.Join(", ", unreachable)) };
            }
            var nodeNames = new SQLServerNodeNames();
            // Each name becomes a node entry with only its server name set.
            nodeNames.AddRange(serverNames.Select(serverName => new SQLServerNodeName { serverName = serverName }));
            B360Database.AdminDb.UpdateConfiguredSQLServerNames(setting, nodeNames);
            return new UpdateConfiguredSQLServerNamesResponse { success = true };
        }

        #endregion

        #region Orphaned Applications Removal

        public static AlertServiceResponse RemoveOrphanedApplication(BizTalkEnvironmentSetting setting, StringList applicationNames)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, AlertServiceOperation.RemoveOrphanedApplication);
            // The environment serves only authorization; storage receives just the names, with
            // null turned into an empty list.
            B360Database.MonitoringDb.RemoveOrphanedApplications(applicationNames ?? new StringList());
            return new AlertServiceResponse { success = true };
        }

        #endregion

        #region Alert Business Holiday Calendar

        public static GetAlertBusinessHolidayCalendarResponse GetAlertBusinessHolidayCalendar(string environmentId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), AlertServiceOperation.GetAlertBusinessHolidayCalendar);
            // Authorized with the enriched environment; the calendar is read by the raw id.
            return new GetAlertBusinessHolidayCalendarResponse { success = true, environmentBusinessHolidayCalendar = B360Database.MonitoringDb.GetEnvironmentBusinessHolidayCalendar(environmentId) };
        }

        public static ManageAlertBusinessHolidayCalendarResponse ManageAlertBusinessHolidayCalendar(ManageAlertBusinessHolidayCalendarRequest request)
        {
            var calendar = request.environmentBusinessHolidayCalendar;
            // The environment comes from the calendar itself, so the calendar's environmentId
            // decides which environment is authorized.
            ApiSecurityHelper.ValidateApiOperationAuthorization(Rest.RestHelper.EnrichBizTalkEnvironmentSetting(calendar.environmentId), AlertServiceOperation.ManageAlertBusinessHolidayCalendar);
            // Success is whatever storage reports, not a fixed true.
            return new ManageAlertBusinessHolidayCalendarResponse { success = B360Database.MonitoringDb.ManageAlertBusinessHolidayCalendar(calendar) };
        }

        public static DeleteAlertBusinessHolidayCalendarResponse DeleteAlertBusinessHolidayCalendar(DeleteAlertBusinessHolidayCalendarRequest request)
        {
            // The explicit environment id is preferred, with the context's environment as the
            // fallback.
            string environmentId = request.environmentId ?? request.context?.environmentSettings?.id;
            ApiSecurityHelper.ValidateApiOperationAuthorization(Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), AlertServiceOperation.DeleteAlertBusinessHolidayCalendar);
            // As with the save, success is storage's answer.
            return new DeleteAlertBusinessHolidayCalendarResponse { success = B360Database.MonitoringDb.DeleteAlertBusinessHolidayCalendar(environmentId) };
        }

        #endregion

        #region DownAlert and EventLog Monitor

        public static DownAlertsCountResponse GetDownAlertTriggeredCount(DownAlertsCountRequest downAlertsCountRequest)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(Rest.RestHelper.EnrichBizTalkEnvironmentSetting(downAlertsCountRequest.environmentId), AlertServiceOperation.GetDownAlertTriggeredCount);
            // The whole request is passed to storage, which builds the counts.
            return new DownAlertsCountResponse { success = true, alarmCountList = B360Database.MonitoringDb.GetAlertEmailTriggeredCount(downAlertsCountRequest) };
        }

        public static GetMoniteredServersResponse GetMoniteredEventLogServers(string environmentId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), AlertServiceOperation.GetMoniteredEventLogServers);
            // The environment id alone selects the servers.
            return new GetMoniteredServersResponse { success = true, data = B360Database.MonitoringDb.GetMonitoredEventLogServers(environmentId) };
        }

        #endregion

        #region BizTalkGroup Dashboard

        public static GetGlobalAlarmStatusResponse GetGlobalAlarmStatus(string environmentId)
        {
            var environment = Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.GetGlobalAlarmStatus);
            // The group's latest data is returned together with the monitoring service's health.
            return new GetGlobalAlarmStatusResponse
            {
                success = true,
                monitoringDataList = new BizTalkGroupConfigurationManagement(environment).GetBizTalkGroupLatestData(),
                monitoringServiceHealth = B360Database.MonitoringServiceDb.GetMonitoringServiceHealth()
            };
        }

        public static GetBizTalkGroupDashboardConfigurationResponse GetBizTalkGroupDashboardConfiguration(string environmentId)
        {
            var environment = Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.GetBizTalkGroupDashboardConfiguration);
            // The dashboard settings are stored as XML text.
            string serializedSettings = B360Database.MonitoringDb.GetBizTalkGroupDashboardConfiguration(environment);
            return new GetBizTalkGroupDashboardConfigurationResponse
            {
                success = true,
                bizTalkGroupDashboardSettings = string.IsNullOrEmpty(serializedSettings) ? null : XmlSerializerHelper.Deserialize<BizTalkGroupDashboardSettings>(serializedSettings)
            };
        }

        /// <summary>
        /// Saves the dashboard settings; when the dashboard is on, the group's latest data comes back with them.
        /// </summary>
        public static ManageBizTalkGroupDashboardConfigResponse ManageBizTalkGroupDashboardConfiguration(BizTalkGroupDashboardSettings bizTalkGroupDashboardSettings)
        {
            var environment = Rest.RestHelper.EnrichBizTalkEnvironmentSetting(bizTalkGroupDashboardSettings.environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.ManageBizTalkGroupDashboardConfiguration);
            // The settings are saved before anything else, so they are stored even when reading
            // the dashboard data below throws.
            B360Database.MonitoringDb.ManageBizTalkGroupDashboardConfiguration(bizTalkGroupDashboardSettings);
            var response = new ManageBizTalkGroupDashboardConfigResponse { success = true, isDashboardEnabled = bizTalkGroupDashboardSettings.isDashboardEnabled };
            // Data and health are fetched only when the dashboard is on; otherwise those fields
            // stay unset.
            if (bizTalkGroupDashboardSettings.isDashboardEnabled)
            {
                response.monitoringDataList = new BizTalkGroupConfigurationManagement(environment).GetBizTalkGroupLatestData();
                response.monitoringServiceHealth = B360Database.MonitoringServiceDb.GetMonitoringServiceHealth();
            }
            return response;
        }

        #endregion

        #region Notification Channel

        public static GetNotificationChannelsResponse GetNotificationChannels()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.GetNotificationChannels);
            // Channel reading, checking and saving are all delegated to AlertServiceManagement;
            // these methods only authorize and wrap.
            return new GetNotificationChannelsResponse { success = true, notificationChannels = AlertServiceManagement.GetNotificationChannels() };
        }

        public static ValidateNotificationChannelResponse ValidateNotificationChannel(ValidateNotificationChannelRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.ValidateNotificationChannel);
            // The checked channel comes back inside the response; success here is set regardless
            // of what the check found.
            return new ValidateNotificationChannelResponse { success = true, notificationChannel = AlertServiceManagement.ValidateNotificationChannel(request) };
        }

        public static AlertServiceResponse ManageNotificationChannel(ManageNotificationChannelRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.ManageNotificationChannel);
            // The save is delegated; any exception it throws reaches the caller.
            AlertServiceManagement.ManageNotificationChannel(request);
            return new AlertServiceResponse { success = true };
        }

        #endregion

        #region QuickAlarm

        public static CreateQuickAlarmConfigurationResponse CreateQuickAlarmConfiguration(CreateQuickAlarmConfigurationRequest request)
        {
            // The environment comes from the request context, which must be present.
            var environment = Rest.RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.CreateQuickAlarmConfiguration);
            // The quick-alarm manager's response is returned as is, so its success flag and errors
            // decide the outcome.
            return new QuickAlarmConfigurationManagement().QuickAlarmConfiguration(environment, request.emailId, request.alarmName,
                request.applicationArtifactList, request.selectAllArtifacts);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// A client for the setting's server, with its SSL mode and authentication.
        /// </summary>
        internal static SmtpClient CreateSmtpClient(SMTPSetting smtpSetting)
        {
            // The port is stored as text. int.Parse throws on a null, non-numeric or out-of-range
            // value, which VerifySMTPSetting turns into an unsuccessful response. The caller owns
            // the client and must dispose it.
            var client = new SmtpClient(smtpSetting.serverName, int.Parse(smtpSetting.port));
            // SSL is enabled for the Auto and DedicatedSSLPort modes; any other mode leaves it
            // off.
            client.EnableSsl = smtpSetting.sslMode == SMTPSSLMode.Auto || smtpSetting.sslMode == SMTPSSLMode.DedicatedSSLPort;
            // Any authentication value other than these two sets no credentials, so the client
            // connects without signing in.
            switch (smtpSetting.authentication)
            {
                case SMTPAuthentication.UsernamePassword:
                    client.Credentials = new NetworkCredential(smtpSetting.userName, smtpSetting.password);
                    break;
                case SMTPAuthentication.IntegratedWindowsAuthOverNtlm:
                    // The process's own Windows identity is used instead of the setting's user
                    // name and password.
                    client.UseDefaultCredentials = true;
                    break;
            }
            return client;
        }

        /// <summary>
        /// An alarm id is passed on as it is; any other value is taken as the alarm's name and looked up.
        /// </summary>
        private static string GetAlarmId(BizTalkEnvironmentSetting environment, string alarmIdOrName)
        {
            Guid id;
            // An empty value passes through as it is. A GUID-shaped value is returned without
            // checking that such an alarm exists. For example, a value in the form
            // 3f2504e0-4f89-11d3-9a0c-0305e82c3301 comes back unchanged, so an alarm whose name
            // has that shape cannot be found by name.
            if (string.IsNullOrEmpty(alarmIdOrName) || Guid.TryParse(alarmIdOrName, out id))
                return alarmIdOrName;
            // Any other value is treated as a name in this environment, and the lookup's answer is
            // returned.
            return B360Database.MonitoringDb.CheckAlarmExistorNot(alarmIdOrName, environment.id);
        }

        private static bool IsServerReachable(string serverName)
        {
            // The host is cut at the first backslash or comma, dropping an instance name or port.
            // For example, DB01\SQLEXPRESS and DB01,1433 both ping DB01.
            string host = serverName.Split('\\', ',')[0];
            try
            {
                using (var ping = new Ping())
                    return ping.Send(host, 5000).Status == IPStatus.Success;
            }
            catch (PingException)
            {
                return false;
            }
        }

        #endregion
    }
}
