/*
 * Exposes alert configuration and monitoring as a WCF service whose contract is declared directly
 * on the class. It covers SMTP, SMS, HPOM and gateway settings, admin notification channels,
 * dashboard filters, maintenance windows, email format, alert history, user-defined alarms and
 * monitored server lists. Every method has the same shape: inside a try, it impersonates the
 * identity from IdentityHelper.GetIdentity(), forwards its arguments to a static method on an
 * AlertBusinessService type, and returns that result unchanged. Any exception becomes a response
 * of the method's own return type with success false and errors from
 * ExceptionHelper.CreateBaseErrors. The class declares no fields, so calls share no state here and
 * need no order of calls.
 */
using System.ServiceModel;
using System.ServiceModel.Activation;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.WCFService.Utility;
using Zalvofen.RenreTro.BusinessService.Main.Rest;

namespace Zalvofen.RenreTro.WCFService
{
    /// <summary>
    /// Manages all operation related to Alerts
    /// </summary>
    [ServiceContract(Namespace = "http://services.example/renretro/services/1.0")]
    [ServiceBehavior(Namespace = "http://services.example/renretro/services/1.0")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class AlertService
    {
        #region "SMTP Setting and SMTP email operation"
        /// <summary>
        /// Update SMTP Setting
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        public AlertServiceResponse UpdateSMTPSetting(SMTPSetting smtpSetting)
        {
            // The try encloses the impersonation as well as the business call, so an exception
            // from GetIdentity or Impersonate is reported through the same failure response as one
            // raised by the business layer.
            try
            {
                // The impersonation context is disposed when the using block ends, and returning
                // from inside it still runs that disposal, so the caller's own identity is back in
                // place before the response leaves the method.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The business layer's response is passed back as is; this wrapper does no
                    // check on smtpSetting, so a null or incomplete setting is accepted or
                    // rejected only by the business service.
                    return AlertBusinessService.UpdateSMTPSetting(smtpSetting);
                }
            }
            catch (System.Exception e)
            {
                // Because the using block sits inside the try, its Dispose has already run when
                // control reaches this catch, so the error list is built under the original
                // identity rather than the impersonated one. The new object matches the declared
                // return type, so callers read success and errors the same way for business
                // results and for caught exceptions.
                return new AlertServiceResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }

        /// <summary>
        /// Get the SMTP settings
        /// </summary>
        [OperationContract]
        public GetSMTPSettingResponse GetSMTPSetting()
        {
            // Takes no input, so the only failures that can reach the catch come from the identity
            // step or from the business lookup itself.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.GetSMTPSetting();
                }
            }
            catch (System.Exception e)
            {
                // On failure only success and errors are set; the settings part of the new
                // response keeps its default value.
                return new GetSMTPSettingResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }
        /// <summary>
        /// Verify the SMTP settings
        /// </summary>
        [OperationContract]
        public AlertServiceResponse VerifySMTPSetting(SMTPSetting smtpSetting)
        {
            // Verification is a separate operation from UpdateSMTPSetting; this wrapper does not
            // call the update, and nothing in this class keeps the setting it was given.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.VerifySMTPSetting(smtpSetting);
                }
            }
            catch (System.Exception e)
            {
                return new AlertServiceResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }
        /// <summary>
        /// Check if SMTP is configured
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        public AlertServiceResponse IsSMTPConfigured()
        {
            // The answer comes back in the generic AlertServiceResponse rather than a dedicated
            // response type; how the configured state is carried in it is decided by the business
            // layer.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.IsSMTPConfigured();
                }
            }
            catch (System.Exception e)
            {
                return new AlertServiceResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }
        #endregion
        #region "SMS Setting and SMS Service Operation"
        /// <summary>
        /// Check if SMS is configured
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        public AlertServiceResponse IsSMSConfigured()
        {
            try
            {
                // Same impersonate-and-forward shape as the SMTP check, with no argument, so the
                // result depends only on what the business layer reads.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.IsSMSConfigured();
                }
            }
            catch (System.Exception e)
            {
                // A failure in the check returns success false, with the exception details in
                // errors.
                return new AlertServiceResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }
        #endregion
        #region "HPOM setting and alert"
        /// <summary>
        /// Update HPOM Setting
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        public UpdateHPOMSettingResponse UpdateHPOMSetting(HPOMSetting hpomSetting)
        {
            // Unlike the SMTP and gateway updates, this one returns the dedicated
            // UpdateHPOMSettingResponse, and the catch builds that same type so the declared
            // return type holds on failure as well.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.UpdateHPOMSetting(hpomSetting);
                }
            }
            catch (System.Exception e)
            {
                return new UpdateHPOMSettingResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }

        /// <summary>
        /// Get the HPOM settings
        /// </summary>
        [OperationContract]
        public GetHPOMSettingResponse GetHPOMSetting()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The HPOM settings object produced by the business layer is returned without
                    // change.
                    return AlertBusinessService.GetHPOMSetting();
                }
            }
            catch (System.Exception e)
            {
                // On failure an otherwise empty GetHPOMSettingResponse carries only success and
                // errors.
                return new GetHPOMSettingResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }
        /// <summary>
        /// Verify the HPOM settings
        /// </summary>
        [OperationContract]
        public VerifyHPOMSettingResponse VerifyHPOMSetting(HPOMSetting hpomSetting)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // hpomSetting is forwarded unchanged; any check of its fields happens in the
                    // business layer, and the result comes back as VerifyHPOMSettingResponse
                    // rather than the generic response.
                    return AlertBusinessService.VerifyHPOMSetting(hpomSetting);
                }
            }
            catch (System.Exception e)
            {
                return new VerifyHPOMSettingResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }
        /// <summary>
        /// Check if HPOM is configured
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        public AlertServiceResponse IsHPOMConfigured()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Status check with no input, parallel to IsSMTPConfigured and
                    // IsSMSConfigured, returning the generic AlertServiceResponse.
                    return AlertBusinessService.IsHPOMConfigured();
                }
            }
            catch (System.Exception e)
            {
                return new AlertServiceResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }
        #endregion
        #region "Gateway settings and Operation"
        /// <summary>
        /// Update Gateway Setting
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        public AlertServiceResponse UpdateGatewaySetting(GatewaySetting gatewaySetting)
        {
            // The gateway update sits in this region, while GetGatewaySetting and
            // VerifyGatewaySetting follow the admin notification region further down; their
            // placement has no effect on the contract.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.UpdateGatewaySetting(gatewaySetting);
                }
            }
            catch (System.Exception e)
            {
                return new AlertServiceResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }
        #endregion

        #region "Admin Notification Channels and Operation"

        /// <summary>
        /// Manage Admin Notification Channels options
        /// </summary>
        /// <param name="adminNotificationChannels"></param>
        /// <returns></returns>
        [OperationContract]
        public AlertServiceResponse ManageAdminNotificationChannels(AdminNotificationChannels adminNotificationChannels)
        {
            // The whole AdminNotificationChannels object goes to the business layer in a single
            // call, so all channel options are submitted together rather than one per channel.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.ManageAdminNotificationChannels(adminNotificationChannels);
                }
            }
            catch (System.Exception e)
            {
                return new AlertServiceResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }

        /// <summary>
        /// Counterpart of ManageAdminNotificationChannels: no argument, the result returned
        /// unchanged, and a GetAdminNotificationChannelsResponse with success false on any
        /// exception.
        /// </summary>
        [OperationContract]
        public GetAdminNotificationChannelsResponse GetAdminNotificationChannels()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.GetAdminNotificationChannels();
                }
            }
            catch (System.Exception e)
            {
                return new GetAdminNotificationChannelsResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }

        /// <summary>
        /// The request object is forwarded whole; nothing is read from it here, so unlike the
        /// methods that use request.context, a null request reaches the business layer instead of
        /// failing in this wrapper.
        /// </summary>
        [OperationContract]
        public AlertServiceResponse ManageDataMonitoringDashboardFilters(ManageDataMonitoringDashboardFiltersRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.ManageDataMonitoringDashboardFilters(request);
                }
            }
            catch (System.Exception e)
            {
                return new AlertServiceResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }

        /// <summary>
        /// Filters are fetched by an environment id given as a plain string; a null or unknown id
        /// is passed through for the business layer to handle.
        /// </summary>
        [OperationContract]
        public GetDataMonitoringDashboardFiltersResponse GetDataMonitoringDashboardFilters(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.GetDataMonitoringDashboardFilters(environmentId);
                }
            }
            catch (System.Exception e)
            {
                return new GetDataMonitoringDashboardFiltersResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }

        #endregion

        /// <summary>
        /// Get the Gateway settings
        /// </summary>
        [OperationContract]
        public GetGatewaySettingResponse GetGatewaySetting()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Reads the gateway settings that UpdateGatewaySetting sends through the same
                    // business type; this class keeps no copy of them.
                    return AlertBusinessService.GetGatewaySetting();
                }
            }
            catch (System.Exception e)
            {
                return new GetGatewaySettingResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }
        /// <summary>
        /// Verify Gateway Setting
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        public AlertServiceResponse VerifyGatewaySetting(GatewaySetting gatewaySetting)
        {
            // Takes the same GatewaySetting type as UpdateGatewaySetting, so one object can be
            // passed to both operations.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.VerifyGatewaySetting(gatewaySetting);
                }
            }
            catch (System.Exception e)
            {
                return new AlertServiceResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }
        #region "Maintenance"
        /// <summary>
        /// Get Alert Maintenance
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        public GetAlertMaintenanceResponse GetAlertMaintenance(BizTalkEnvironmentSetting setting)
        {
            // Takes a full BizTalkEnvironmentSetting, while CheckAlertMaintenanceIsOn below needs
            // only an environment id string.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // This call names Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService
                    // in full, while most methods use the short AlertBusinessService name resolved
                    // through the using directives; the two names need not reach the same type, so
                    // switching one form for the other can change which business method runs.
                    return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.GetAlertMaintenance(setting);
                }
            }
            catch (System.Exception e)
            {
                return new GetAlertMaintenanceResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }
        /// <summary>
        /// Check Alert Maintenance Is On
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        public CheckAlertMaintenanceIsOnResponse CheckAlertMaintenanceIsOn(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // environmentId is forwarded as given; the result comes back in
                    // CheckAlertMaintenanceIsOnResponse, whose contents are filled by the business
                    // layer.
                    return AlertBusinessService.CheckAlertMaintenanceIsOn(environmentId);
                }
            }
            catch (System.Exception e)
            {
                return new CheckAlertMaintenanceIsOnResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }
        /// <summary>
        /// The request carries everything the business layer needs, so it is forwarded whole;
        /// SetAlertMaintenanceResponse is built on failure to keep the declared return type.
        /// </summary>
        [OperationContract]
        public SetAlertMaintenanceResponse SetAlertMaintenance(SetAlertMaintenanceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.SetAlertMaintenance(request);
                }
            }
            catch (System.Exception e)
            {
                return new SetAlertMaintenanceResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }
        /// <summary>
        /// Removal reports through the generic AlertServiceResponse, unlike SetAlertMaintenance,
        /// which has its own response type.
        /// </summary>
        [OperationContract]
        public AlertServiceResponse RemoveAlertMaintenances(RemoveAlertMaintenanceRequest removeAlertMaintenanceRequest)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.RemoveAlertMaintenances(removeAlertMaintenanceRequest);
                }
            }
            catch (System.Exception e)
            {
                return new AlertServiceResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }

        #endregion
        #region "Alert Formmatting Operation"
        /// <summary>
        /// Reads the email format with no argument; the short AlertBusinessService name is used
        /// here, as in most methods.
        /// </summary>
        [OperationContract]
        public GetEmailFormatResponse GetEmailFormat()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.GetEmailFormat();
                }
            }
            catch (System.Exception e)
            {
                return new GetEmailFormatResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }
        /// <summary>
        /// The EmailFormat object is forwarded unchanged, and the outcome is reported through the
        /// generic AlertServiceResponse.
        /// </summary>
        [OperationContract]
        public AlertServiceResponse SetEmailFormat(EmailFormat emailFormat)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.SetEmailFormat(emailFormat);
                }
            }
            catch (System.Exception e)
            {
                return new AlertServiceResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }
        #endregion
        #region "Alert History Operation"

        /// <summary>
        /// The business method takes the environment settings first and filter and maxMatches
        /// after, and only request.context.environmentSettings is read from request. If request or
        /// its context is null, that dereference throws NullReferenceException inside the try, and
        /// the caller gets a failure response instead of a fault. maxMatches is forwarded as given,
        /// so what zero or a negative value means is set by the business layer.
        /// </summary>
        [OperationContract]
        public GetAlertHistoryByEmailResponse GetAlertHistoryByEmail(CompositeFilter filter, int maxMatches, AlertServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.GetAlertHistoryByEmail(request.context.environmentSettings, filter, maxMatches);
                }
            }
            catch (System.Exception e)
            {
                return new GetAlertHistoryByEmailResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }
        /// <summary>
        /// Mirrors GetAlertHistoryByEmail for SMS history, with the same argument order and the
        /// same behaviour when request or its context is null.
        /// </summary>
        [OperationContract]
        public GetAlertHistoryBySMSResponse GetAlertHistoryBySMS(CompositeFilter filter, int maxMatches, AlertServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.GetAlertHistoryBySMS(request.context.environmentSettings, filter, maxMatches);
                }
            }
            catch (System.Exception e)
            {
                return new GetAlertHistoryBySMSResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }
        #endregion
        #region "User-Defined Alarms"
        /// <summary>
        /// Create a user alarm
        /// </summary>
        /// <param name="alarm"></param>
        /// <returns></returns>
        [OperationContract]
        public AlertServiceResponse CreateUserAlarm(BizTalkEnvironmentSetting environment, UserAlarm alarm)
        {
            // Environment and alarm arrive as separate arguments here, whereas CloneUserAlarm
            // takes the environment from its request's context.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.CreateUserAlarm(environment, alarm);
                }
            }
            catch (System.Exception e)
            {
                return new AlertServiceResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }
        /// <summary>
        /// Update a user alarm
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="alarm"></param>
        /// <returns></returns>
        [OperationContract]
        public AlertServiceResponse UpdateUserAlarm(BizTalkEnvironmentSetting environment, UserAlarm alarm, string comment)
        {
            // comment is forwarded as a third argument with the alarm; this wrapper neither
            // requires nor checks it.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.UpdateUserAlarm(environment, alarm,comment);
                }
            }
            catch (System.Exception e)
            {
                return new AlertServiceResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }
        /// <summary>
        /// Without an [OperationContract] attribute this method is not exposed as an operation of
        /// the WCF contract; it runs only when called directly on the class. Its request supplies
        /// the environment settings through request.context and is also forwarded whole, and a null
        /// request or context throws inside the try and becomes a failure response.
        /// </summary>
        public AlertServiceResponse CloneUserAlarm(CloneUserAlarmRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.CloneUserAlarm(request.context.environmentSettings, request);
                }
            }
            catch (System.Exception e)
            {
                return new AlertServiceResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }

        /// <summary>
        /// Get user alarms
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        public GetUserAlarmsResponse GetUserAlarms(BizTalkEnvironmentSetting environment)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The null-conditional ?. sends a null id to the business layer when
                    // environment is null instead of throwing here; only the id is used, unlike
                    // CreateUserAlarm, which forwards the whole setting.
                    return AlertBusinessService.GetUserAlarms(environment?.id);
                }
            }
            catch (System.Exception e)
            {
                return new GetUserAlarmsResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }

        /// <summary>
        /// One operation covers several alarm actions: alarmOperation picks the action, alarmList
        /// names the alarms it applies to, and isAlarmDisabled and comment travel with them; which
        /// combinations are meaningful is decided by the business layer.
        /// </summary>
        [OperationContract]
        public AlertServiceResponse ManageUserAlarmOperations(BizTalkEnvironmentSetting environment, AlarmOperationType alarmOperation, StringList alarmList, bool isAlarmDisabled, string comment)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.ManageUserAlarmOperations(environment, alarmOperation, alarmList, isAlarmDisabled,comment);
                }
            }
            catch (System.Exception e)
            {
                return new AlertServiceResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }
        /// <summary>
        /// Both request.context.environmentSettings.id and request.alarmName are read here, so a
        /// null anywhere in that chain throws inside the try and returns a
        /// GetUserAlarmMappingsResponse with success false.
        /// </summary>
        [OperationContract]
        public GetUserAlarmMappingsResponse GetUserAlarmMappings(GetUserAlarmMappingsRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.GetUserAlarmMappings(request.context.environmentSettings.id, request.alarmName);
                }
            }
            catch (System.Exception e)
            {
                return new GetUserAlarmMappingsResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }

        #endregion

        #region "Alert Monitor"

        [OperationContract]
        public ManageAlertMonitorConfigResponse ManageAlertMonitorConfig(ManageAlertMonitorConfigRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Like GetAlertMaintenance, the alert monitor calls name the Main business
                    // type in full, so they do not rely on the using directives to pick the type.
                    return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.ManageAlertMonitorConfig(request);
                }
            }
            catch (System.Exception e)
            {
                return new ManageAlertMonitorConfigResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }
        /// <summary>
        /// The method name differs from its response type GetAlertMonitorConfigResponse; the
        /// serialized config is whatever the business layer places in that response.
        /// </summary>
        [OperationContract]
        public GetAlertMonitorConfigResponse GetAlertMonitorSerializedConfig(GetAlertMonitorConfigRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.GetAlertMonitorSerializedConfig(request);
                }
            }
            catch (System.Exception e)
            {
                return new GetAlertMonitorConfigResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }

        /// <summary>
        /// Takes the environment and a single alarm directly, like CreateUserAlarm, rather than a
        /// request object.
        /// </summary>
        [OperationContract]
        public GetLatestMonitoringDataResponse GetLatestMonitoringData(BizTalkEnvironmentSetting environment, UserAlarm alarm)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.GetLatestMonitoringData(environment, alarm);
                }
            }
            catch (System.Exception e)
            {
                return new GetLatestMonitoringDataResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }
        /// <summary>
        /// Get Down Alerts Triggered Count for Monitoring statistics
        /// </summary>
        /// <param name="downAlertsCountRequest"></param>
        /// <returns></returns>
        public DownAlertsCountResponse GetDownAlertTriggeredCount(DownAlertsCountRequest downAlertsCountRequest)
        {
            // Like CloneUserAlarm, this method has no [OperationContract], so WCF does not expose
            // it as part of the service contract.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.GetDownAlertTriggeredCount(downAlertsCountRequest);
                }
            }
            catch (System.Exception e)
            {
                return new DownAlertsCountResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }

        /// <summary>
        /// This method uses no instance state. The wrapper behaves the same way as
        /// in the other instance methods.
        /// </summary>
        [OperationContract]
        public GetAllErrorsAndWarningsForAlarmsResponse GetAllErrorsAndWarningsForAlarms(BizTalkEnvironmentSetting environment, StringList alarmNames)
        {
            // alarmNames is forwarded as a StringList; an empty or null list is passed through
            // unchanged, leaving its handling to the business layer.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.GetAllErrorsAndWarningsForAlarms(environment, alarmNames);
                }
            }
            catch (System.Exception e)
            {
                return new GetAllErrorsAndWarningsForAlarmsResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }

        /// <summary>
        /// Get the Moniteredserver response
        /// </summary>
        /// <param name="environmentId"></param>
        /// <returns></returns>
        public static GetMoniteredServersResponse GetMoniteredEventLogServers(string environmentId)
        {
            // Being static and without [OperationContract], this method is not a service operation
            // and is called on the class itself, yet it still impersonates and converts exceptions
            // like the instance methods.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.GetMoniteredEventLogServers(environmentId);
                }
            }
            catch (System.Exception e)
            {
                return new GetMoniteredServersResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }


        /// <summary>
        /// The three SQL server name lookups call different methods on the fully named Main
        /// business type; this one and GetConfiguredSQLServerNamesInSettings share a response type,
        /// while the monitoring variant has its own.
        /// </summary>
        [OperationContract]
        public GetConfiguredSQLServerNamesResponse GetConfiguredSQLServerNames(BizTalkEnvironmentSetting setting)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.GetConfiguredSQLServerNames(setting);
                }
            }
            catch (System.Exception e)
            {
                return new GetConfiguredSQLServerNamesResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }

        [OperationContract]
        public GetSQLServerNamesForMonitoringResponse GetConfiguredSQLServerNamesForMonitoring(BizTalkEnvironmentSetting setting)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Same input as GetConfiguredSQLServerNames, but the result comes back as
                    // GetSQLServerNamesForMonitoringResponse.
                    return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.GetConfiguredSQLServerNamesForMonitoring(setting);
                }
            }
            catch (System.Exception e)
            {
                return new GetSQLServerNamesForMonitoringResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }
        /// <summary>
        /// Get the Server Names from SQL Threshold Alert
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        [OperationContract]
        public GetConfiguredSQLServerNamesResponse GetConfiguredSQLServerNamesInSettings(BizTalkEnvironmentSetting setting)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The business method named InSettings is called here, distinct from the plain
                    // and monitoring lookups above, although the response type is the same as the
                    // plain lookup's.
                    return Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.GetConfiguredSQLServerNamesInSettings(setting);
                }
            }
            catch (System.Exception e)
            {
                return new GetConfiguredSQLServerNamesResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }

        /// <summary>
        /// The request is unpacked into environment settings, server names and the isPingEnabled
        /// flag; isPingEnabled is a bool and so always carries a value, while a null request or
        /// context throws inside the try and becomes a failure response.
        /// </summary>
        [OperationContract]
        public UpdateConfiguredSQLServerNamesResponse UpdateConfiguredSQLServerNames(UpdateConfiguredSQLServerNamesRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.UpdateConfiguredSQLServerNames(request.context.environmentSettings, request.serverNames, request.isPingEnabled);
                }
            }
            catch (System.Exception e)
            {
                return new UpdateConfiguredSQLServerNamesResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }

        /// <summary>
        /// Validate the Database Query
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public AlertServiceResponse ValidateDatabaseQuery(DatabaseQueryMonitoringRequest request)
        {
            // Also lacks [OperationContract]. Only request.context.environmentSettings and
            // request.databaseQuery are forwarded; the query text is checked by the business
            // layer, not here, and a null request or context becomes a failure response.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AlertBusinessService.ValidateDatabaseQuery(request.context.environmentSettings, request.databaseQuery);
                }
            }
            catch (System.Exception e)
            {
                return new AlertServiceResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(e) };
            }
        }
        #endregion



    }
}
