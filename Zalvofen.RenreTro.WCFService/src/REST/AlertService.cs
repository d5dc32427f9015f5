/*
 * Exposes the alert operations as a WCF service. Each operation opens an impersonation scope from
 * IdentityHelper, forwards its arguments to the method of the same name on
 * Main.Rest.AlertBusinessService, and returns that result unchanged; a few of them first take
 * values out of the request. The dashboard filter update is the one exception to the naming:
 * UpdateDataMonitoringDashboardFilters calls ManageDataMonitoringDashboardFilters. Any exception
 * becomes a new response of the method's declared type, with success false and errors built by
 * ExceptionHelper.CreateBaseErrors. The sample methods build example payloads from fixed values
 * with the shared context and alarm builders, and return null if anything throws. The class
 * declares no fields, so calls share no state here and may come in any order.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Zalvofen.RenreTro.BusinessService;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.WCFContracts;
using Zalvofen.RenreTro.WCFService.Utility;
using Main = Zalvofen.RenreTro.BusinessService.Main;

namespace Zalvofen.RenreTro.WCFService.REST
{
    /// <summary>
    /// The namespace set here is the XML namespace WCF puts on this service's metadata and
    /// messages. Changing it changes the contract namespace that existing clients were built
    /// against.
    /// </summary>
    [ServiceBehavior(Namespace = "http://www.vendor.example/renretro/services/1.0")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]

    public class AlertService : Zalvofen.RenreTro.BusinessService.WCFContracts.IAlertService
    {
        #region Application Settings
        /// <summary>
        /// Takes an SMTPSetting and returns whatever AlertServiceResponse the business service
        /// builds for it. No member of smtpSetting is read in this method, so a null or partly
        /// filled setting is passed on as it is and fails only if something further down throws.
        /// VerifySMTPSetting takes the same type and differs from this method only in the business
        /// method it calls, so a client can send one payload to both.
        /// </summary>
        public AlertServiceResponse UpdateSMTPSetting(SMTPSetting smtpSetting)
        {
            try
            {
                // The using block disposes the impersonation context even when the call throws.
                // The identity is therefore reverted before the catch below runs, so error
                // responses are built under the original identity. An exception thrown by
                // GetIdentity or Impersonate itself is also caught and returned as an error
                // response.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The business service builds the whole response on the success path. This
                    // layer adds no fields, so success and errors come only from that call unless
                    // an exception reaches the catch.
                    return Main.Rest.AlertBusinessService.UpdateSMTPSetting(smtpSetting);
                }
            }
            catch (Exception exception)
            {
                // The catch takes every exception type, so a null argument, a failed connection
                // and a validation error all look the same to the caller: success false plus the
                // error list.
                return new AlertServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Reads the SMTP settings without any argument, so no environment id or other key narrows
        /// the read at this layer. The business result is returned as it comes back. If that call
        /// returned null, the client would receive null rather than an error response, because only
        /// a thrown exception reaches the catch below.
        /// </summary>
        public GetSMTPSettingResponse GetSMTPSetting()
        {
            try
            {
                // The return inside the using block runs the business call first and then disposes
                // the impersonation scope as control leaves the block. The response object is
                // therefore built while impersonating, but handed to WCF after the original
                // identity is restored.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.GetSMTPSetting();
                }
            }
            catch (Exception exception)
            {
                // The error response sets only success and errors through the object initializer.
                // Every other member keeps whatever the GetSMTPSettingResponse constructor leaves
                // in it, so a client must check success before reading any settings from the
                // result.
                return new GetSMTPSettingResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// This shares the request type with UpdateSMTPSetting. Which operation is called decides
        /// whether the setting is stored or only checked.
        /// </summary>
        public AlertServiceResponse VerifySMTPSetting(SMTPSetting smtpSetting)
        {
            // Nothing is kept between an update and a verify. Each call opens its own
            // impersonation scope and sends its own copy of the setting, so a client that verifies
            // before saving must send the same SMTPSetting to both operations.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.VerifySMTPSetting(smtpSetting);
                }
            }
            catch (Exception exception)
            {
                // A verification that throws yields the same AlertServiceResponse shape as a
                // failed update: success false plus the errors list. The failure response alone
                // therefore does not show which of the two operations produced it.
                return new AlertServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// The answer comes back in the AlertServiceResponse the business service builds,
        /// unchanged. When anything throws, the same type comes back with success false and an
        /// errors list, so a caller should look at errors as well as success before treating the
        /// result as the configuration answer.
        /// </summary>
        public AlertServiceResponse IsSMTPConfigured()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.IsSMTPConfigured();
                }
            }
            catch (Exception exception)
            {
                return new AlertServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Asks the business service's IsSMSConfigured, with no arguments. Like IsSMTPConfigured
        /// and IsHPOMConfigured, it returns the shared AlertServiceResponse rather than a dedicated
        /// type, so the same client code can read all three configured checks.
        /// </summary>
        public AlertServiceResponse IsSMSConfigured()
        {
            try
            {
                // IdentityHelper.GetIdentity is called again on every request. The class has no
                // field that could cache an identity, so each call impersonates whatever identity
                // GetIdentity returns at that moment.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.IsSMSConfigured();
                }
            }
            catch (Exception exception)
            {
                // Every exception type lands here, including one thrown while getting or
                // impersonating the identity. The client sees success false in each failure case
                // and has to read errors to learn the cause.
                return new AlertServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// The HPOM operations each return their own response type, unlike the SMTP ones, which
        /// return AlertServiceResponse. The error response built in the catch has to match the
        /// declared return type, or the method will not compile.
        /// </summary>
        public UpdateHPOMSettingResponse UpdateHPOMSetting(HPOMSetting hpomSetting)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // hpomSetting is forwarded without being read, so this layer makes no check on
                    // any of its fields, such as serviceURL or customAttributes. Any validation of
                    // those values happens in the business service.
                    return Main.Rest.AlertBusinessService.UpdateHPOMSetting(hpomSetting);
                }
            }
            catch (Exception exception)
            {
                return new UpdateHPOMSettingResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Works like GetSMTPSetting. It takes no argument and returns a dedicated response type on
        /// success, and in the catch it returns a new instance of that same type with success
        /// false.
        /// </summary>
        public GetHPOMSettingResponse GetHPOMSetting()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.GetHPOMSetting();
                }
            }
            catch (Exception exception)
            {
                // If ExceptionHelper.CreateBaseErrors itself throws, that exception is not caught,
                // because nothing wraps the catch body. It leaves the method and reaches WCF. The
                // same holds for every catch in this class that calls CreateBaseErrors.
                return new GetHPOMSettingResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// The request type is the same HPOMSetting used by UpdateHPOMSetting.
        /// </summary>
        public VerifyHPOMSettingResponse VerifyHPOMSetting(HPOMSetting hpomSetting)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The verify call returns VerifyHPOMSettingResponse, a type distinct from the
                    // update's UpdateHPOMSettingResponse. A client that calls both must therefore
                    // handle two response shapes, even though it sends the same request type to
                    // each.
                    return Main.Rest.AlertBusinessService.VerifyHPOMSetting(hpomSetting);
                }
            }
            catch (Exception exception)
            {
                return new VerifyHPOMSettingResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Unlike the other operations in its group, this configured check returns the shared
        /// AlertServiceResponse. That matches IsSMTPConfigured and IsSMSConfigured rather than
        /// giving it a dedicated response type.
        /// </summary>
        public AlertServiceResponse IsHPOMConfigured()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.IsHPOMConfigured();
                }
            }
            catch (Exception exception)
            {
                return new AlertServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Gateway settings share GatewaySetting with VerifyGatewaySetting further down.
        /// </summary>
        public AlertServiceResponse UpdateGatewaySetting(GatewaySetting gatewaySetting)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // gatewaySetting is forwarded whole, including its nested proxy object. No
                    // member is read in this method, so a null setting or a null proxy is not
                    // rejected here and reaches the business service as sent.
                    return Main.Rest.AlertBusinessService.UpdateGatewaySetting(gatewaySetting);
                }
            }
            catch (Exception exception)
            {
                return new AlertServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Reads the gateway settings with no argument. The success path returns the business
        /// service's GetGatewaySettingResponse unchanged. The catch returns a new one with only
        /// success and errors set, so it carries no gateway data.
        /// </summary>
        public GetGatewaySettingResponse GetGatewaySetting()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.GetGatewaySetting();
                }
            }
            catch (Exception exception)
            {
                return new GetGatewaySettingResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// The schedule request is passed on whole. Unlike the history and alarm operations further
        /// down, nothing is taken out of it here, so a null request reaches the business service
        /// instead of failing in this method.
        /// </summary>
        public AlertServiceResponse UpdateSystemAlertSchedule(UpdateSystemAlertScheduleRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.UpdateSystemAlertSchedule(request);
                }
            }
            catch (Exception exception)
            {
                return new AlertServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// A read with no arguments that returns GetSystemAlertScheduleResponse.
        /// UpdateSystemAlertSchedule above writes through a different business method and returns
        /// only AlertServiceResponse, so the schedule data comes back only through this read.
        /// </summary>
        public GetSystemAlertScheduleResponse GetSystemAlertSchedule()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.GetSystemAlertSchedule();
                }
            }
            catch (Exception exception)
            {
                return new GetSystemAlertScheduleResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// The channel object is forwarded as received. This layer neither adds nor removes
        /// channels, so which channels are kept or dropped depends wholly on the business call.
        /// </summary>
        public AlertServiceResponse ManageAdminNotificationChannels(AdminNotificationChannels adminNotificationChannels)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.ManageAdminNotificationChannels(adminNotificationChannels);
                }
            }
            catch (Exception exception)
            {
                return new AlertServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Reads the admin notification channels with no arguments, so no environment id scopes the
        /// read here. The result goes back in its own response type, not in the
        /// AlertServiceResponse that ManageAdminNotificationChannels returns.
        /// </summary>
        public GetAdminNotificationChannelsResponse GetAdminNotificationChannels()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.GetAdminNotificationChannels();
                }
            }
            catch (Exception exception)
            {
                return new GetAdminNotificationChannelsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// This operation and UpdateDataMonitoringDashboardFilters both end in the same business
        /// call, ManageDataMonitoringDashboardFilters. A change to that call affects both
        /// endpoints.
        /// </summary>
        public AlertServiceResponse ManageDataMonitoringDashboardFilters(ManageDataMonitoringDashboardFiltersRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The request is not opened in this method, so neither its context nor any
                    // filter data inside it is checked before the business call. A null request
                    // does not throw here and is handed on as it is.
                    return Main.Rest.AlertBusinessService.ManageDataMonitoringDashboardFilters(request);
                }
            }
            catch (Exception exception)
            {
                return new AlertServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// The environment id is passed through as a raw string. It is neither parsed nor checked
        /// here, so a null or malformed id reaches the business layer as given.
        /// </summary>
        public GetDataMonitoringDashboardFiltersResponse GetDataMonitoringDashboardFilters(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.GetDataMonitoringDashboardFilters(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new GetDataMonitoringDashboardFiltersResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Pairs with UpdateGatewaySetting: the same GatewaySetting type, a different business
        /// method, and both return AlertServiceResponse. The two gateway request samples further
        /// down build equal payloads for these two operations.
        /// </summary>
        public AlertServiceResponse VerifyGatewaySetting(GatewaySetting gatewaySetting)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.VerifyGatewaySetting(gatewaySetting);
                }
            }
            catch (Exception exception)
            {
                return new AlertServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Like the other environment-scoped reads, this method leaves any check of the id to the
        /// business layer.
        /// </summary>
        public GetAlertMaintenanceResponse GetAlertMaintenance(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.GetAlertMaintenance(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new GetAlertMaintenanceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Setting, stopping and removing maintenance are three business calls with three request
        /// types. Set and stop return their own response types, while RemoveAlertMaintenances
        /// returns the shared AlertServiceResponse, so clients read results from the three in
        /// different shapes.
        /// </summary>
        public SetAlertMaintenanceResponse SetAlertMaintenance(SetAlertMaintenanceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.SetAlertMaintenance(request);
                }
            }
            catch (Exception exception)
            {
                return new SetAlertMaintenanceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Stopping a maintenance window and removing maintenance entries are separate operations,
        /// with separate request and response types.
        /// </summary>
        public StopAlertMaintenanceResponse StopAlertMaintenance(StopAlertMaintenanceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The stop request is forwarded unread. Whatever identifies the maintenance
                    // window inside it is checked, if at all, by the business service, not by this
                    // method.
                    return Main.Rest.AlertBusinessService.StopAlertMaintenance(request);
                }
            }
            catch (Exception exception)
            {
                return new StopAlertMaintenanceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Forwards the removal request whole under impersonation. As with set and stop, no member
        /// of it is read in this method, so the business service decides what an empty or null
        /// request means.
        /// </summary>
        public AlertServiceResponse RemoveAlertMaintenances(RemoveAlertMaintenanceRequest removeAlertMaintenanceRequest)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.RemoveAlertMaintenances(removeAlertMaintenanceRequest);
                }
            }
            catch (Exception exception)
            {
                return new AlertServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Checks by environment id whether maintenance is on. The id string goes through
        /// untouched, so an empty string and null are each sent as they are, and the business
        /// service alone decides how to answer them.
        /// </summary>
        public CheckAlertMaintenanceIsOnResponse CheckAlertMaintenanceIsOn(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.CheckAlertMaintenanceIsOn(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new CheckAlertMaintenanceIsOnResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// This holiday check sits with the alert operations, apart from the business holiday
        /// calendar methods near the end of the class. Both take the environment id as a plain
        /// string and pass it through unchecked.
        /// </summary>
        public CheckBusinessHolidayIsOnResponse CheckBusinessHolidayIsOn(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.CheckBusinessHolidayIsOn(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new CheckBusinessHolidayIsOnResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Reads the email format with no arguments. SetEmailFormatRequestSample further down shows
        /// the EmailFormat shape that this read and SetEmailFormat share.
        /// </summary>
        public GetEmailFormatResponse GetEmailFormat()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.GetEmailFormat();
                }
            }
            catch (Exception exception)
            {
                return new GetEmailFormatResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// emailFormat is sent to the business service unread, so this layer does not check colour
        /// strings such as #00526C, or any other field, for format or length.
        /// </summary>
        public AlertServiceResponse SetEmailFormat(EmailFormat emailFormat)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.SetEmailFormat(emailFormat);
                }
            }
            catch (Exception exception)
            {
                return new AlertServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Although this is named Update, it calls ManageDataMonitoringDashboardFilters, the same
        /// business method as ManageDataMonitoringDashboardFilters above, with the same request
        /// type.
        /// </summary>
        public AlertServiceResponse UpdateDataMonitoringDashboardFilters(ManageDataMonitoringDashboardFiltersRequest dashboardFiltersRequest)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.ManageDataMonitoringDashboardFilters(dashboardFiltersRequest);
                }
            }
            catch (Exception exception)
            {
                return new AlertServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// maxMatches goes through without a range check, so the business service, not this method,
        /// interprets zero, a negative value or a very large count. The same holds for the SMS and
        /// NC history calls below.
        /// </summary>
        public GetAlertHistoryByEmailResponse GetAlertHistoryByEmail(GetAlertHistoryByEmailRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The request is unpacked into environment settings, filter and maxMatches. A
                    // null request or null context throws NullReferenceException on this line,
                    // which the catch returns as an error response.
                    return Main.Rest.AlertBusinessService.GetAlertHistoryByEmail(request.context.environmentSettings,
                    request.filter, request.maxMatches);
                }
            }
            catch (Exception exception)
            {
                return new GetAlertHistoryByEmailResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        public GetAlertHistoryBySMSResponse GetAlertHistoryBySMS(GetAlertHistoryBySMSRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The SMS history call unpacks the request the same way as the email history
                    // call. A null request or context ends in the catch.
                    return Main.Rest.AlertBusinessService.GetAlertHistoryBySMS(request.context.environmentSettings,
                        request.filter, request.maxMatches);
                }
            }
            catch (Exception exception)
            {
                return new GetAlertHistoryBySMSResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        public GetAlertHistoryByNCResponse GetAlertHistoryByNC(GetAlertHistoryByNCRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The NC history call follows the same unpacking and null handling as the
                    // email and SMS history calls.
                    return Main.Rest.AlertBusinessService.GetAlertHistoryByNC(request.context.environmentSettings,
                    request.filter, request.maxMatches);
                }
            }
            catch (Exception exception)
            {
                return new GetAlertHistoryByNCResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// System alert history takes only the environment id, with no filter and no maxMatches.
        /// The email, SMS and NC history calls above take both out of their requests.
        /// </summary>
        public GetSystemAlertHistoryResponse GetSystemAlertHistory(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.GetSystemAlertHistory(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new GetSystemAlertHistoryResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Lists the user alarms for one environment id. GetUserAlarm below narrows the read to a
        /// single alarm by name, while the mapping reads identify the alarm by id.
        /// </summary>
        public GetUserAlarmsResponse GetUserAlarms(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.GetUserAlarms(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new GetUserAlarmsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// The alarm is looked up by name here, while the mapping lookups below take an alarm id.
        /// </summary>
        public GetUserAlarmResponse GetUserAlarm(string environmentId,string alarmName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.GetUserAlarm(environmentId, alarmName);
                }
            }
            catch (Exception exception)
            {
                return new GetUserAlarmResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// environmentId and alarmId are two strings passed in that order. Swapping them at a call
        /// site still compiles and is not detected here, so the business service receives them
        /// swapped.
        /// </summary>
        public GetUserAlarmMappingsResponse GetUserAlarmMappings(string environmentId, string alarmId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.GetUserAlarmMappings(environmentId, alarmId);
                }
            }
            catch (Exception exception)
            {
                return new GetUserAlarmMappingsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Only request.context.environmentSettings and request.alarm are read. A request whose
        /// context is null throws NullReferenceException while the arguments are being built,
        /// before the business call runs, and comes back through the catch as success false.
        /// </summary>
        public AlertServiceResponse CreateUserAlarm(CreateUserAlarmRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Only the environment settings and the alarm are forwarded. Any other request
                    // fields are not passed on by this call.
                    return Main.Rest.AlertBusinessService.CreateUserAlarm(request.context.environmentSettings,
                     request.alarm);
                }
            }
            catch (Exception exception)
            {
                return new AlertServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        public AlertServiceResponse UpdateUserAlarm(UpdateUserAlarmRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The update forwards a comment as well as the alarm. A null comment is passed
                    // through unchanged here, unlike ManageUserAlarmOperations, which replaces a
                    // null comment with an empty string.
                    return Main.Rest.AlertBusinessService.UpdateUserAlarm(request.context.environmentSettings,
                    request.alarm, request.comment);
                }
            }
            catch (Exception exception)
            {
                return new AlertServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// request.context is dereferenced before the call, so a clone request without a context
        /// fails in this method rather than in the business service, even though the whole request
        /// is forwarded as well.
        /// </summary>
        public AlertServiceResponse CloneUserAlarm(CloneUserAlarmRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The whole clone request is forwarded, together with the environment settings
                    // pulled out of it.
                    return Main.Rest.AlertBusinessService.CloneUserAlarm(request.context.environmentSettings,
                      request);
                }
            }
            catch (Exception exception)
            {
                return new AlertServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// For example, a request with comment null and isAlarmDisabled unset reaches the business
        /// call with string.Empty as the comment and the unset isAlarmDisabled value. Because
        /// request.context has already been read by then, the null-conditional operators on request
        /// never see a null request.
        /// </summary>
        public AlertServiceResponse ManageUserAlarmOperations(MangeAlarmOperationRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // request.context is dereferenced before the null-conditional accesses run. A
                    // null comment is sent as string.Empty, and isAlarmDisabled is forwarded as a
                    // nullable value.
                    return Main.Rest.AlertBusinessService.ManageUserAlarmOperations(request.context.environmentSettings,
                    request.alarmOperation, request.alarmList, request?.isAlarmDisabled , request?.comment ?? string.Empty);
                }
            }
            catch (Exception exception)
            {
                return new AlertServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Only the environment id and monitorName are taken from the request, and any other member
        /// it has is not forwarded. When context is present but environmentSettings is null, the
        /// business service receives a null id together with the monitor name.
        /// </summary>
        public GetConfiguredAlarmsForMonitorResponse GetConfiguredAlarmsForMonitor(GetConfiguredAlarmsForMonitorRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The null-conditional chain means a missing context or environment settings
                    // sends a null environment id to the business layer instead of throwing here.
                    // A null request still throws, because request.context is read directly.
                    return Main.Rest.AlertBusinessService.GetConfiguredAlarmsForMonitor(request.context?.environmentSettings?.id,
                    request.monitorName);
                }
            }
            catch (Exception exception)
            {
                return new GetConfiguredAlarmsForMonitorResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Uses the same two-string key as GetUserAlarmMappings, environment first and alarm id
        /// second. It calls a separate business method and returns its own response type for
        /// artifact mappings.
        /// </summary>
        public GetUserAlarmArtifactsMappingsResponse GetUserAlarmArtifactsMappings(string environmentId, string alarmId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.GetUserAlarmArtifactsMappings(environmentId, alarmId);
                }
            }
            catch (Exception exception)
            {
                return new GetUserAlarmArtifactsMappingsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        public DownAlertsCountResponse GetDownAlertTriggeredCount(DownAlertsCountRequest DownAlertsCountRequest)
        {
            // The response is created before the try, but it is used only on the failure path. On
            // success the business service's own response is returned instead.
            DownAlertsCountResponse response = new DownAlertsCountResponse();
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // DownAlertsCountRequest is the name of both the parameter and its type. In
                    // this argument position the name binds to the parameter, so the caller's
                    // request object is what gets forwarded.
                    return Main.Rest.AlertBusinessService.GetDownAlertTriggeredCount(DownAlertsCountRequest);
                }
            }
            catch (Exception exception)
            {
                // On failure, the error fields are set on the object created before the try rather
                // than on a new one. The caller sees the same result either way.
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        /// <summary>
        /// Forwards the environment id for the unmapped artifacts read. As in the other reads that
        /// take only an id, an empty id is not turned into an error here, and any refusal comes
        /// from the business service.
        /// </summary>
        public GetApplicationUnMappedArtifactsResponse GetApplicationUnMappedArtifacts(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.GetApplicationUnMappedArtifacts(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new GetApplicationUnMappedArtifactsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Another read that takes only an id. The environment id goes through untouched, and the
        /// catch builds GetArtifactsIgnoreMonitoringResponse so that a failure still matches the
        /// declared return type.
        /// </summary>
        public GetArtifactsIgnoreMonitoringResponse GetArtifactsIgnoreMonitoring(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.GetArtifactsIgnoreMonitoring(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new GetArtifactsIgnoreMonitoringResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// This takes the REST request type, ManageAlertMonitorConfigRestRequest, not
        /// ManageAlertMonitorConfigRequest, which is the type the sample method below builds.
        /// </summary>
        public ManageAlertMonitorConfigResponse ManageAlertMonitorConfig(ManageAlertMonitorConfigRestRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The REST request is forwarded whole, so this method performs no conversion
                    // from the REST request type to any other request shape before the business
                    // call.
                    return Main.Rest.AlertBusinessService.ManageAlertMonitorConfig(request);
                }
            }
            catch (Exception exception)
            {
                return new ManageAlertMonitorConfigResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// The monitor is identified by five strings: environment, alarm name, group type, group
        /// name and monitor name. All are passed straight through in that order, so swapping
        /// arguments at a call site is not caught here.
        /// </summary>
        public GetAlertMonitorConfigResponse GetAlertMonitorSerializedConfig(string environmentId, string alarmName, string monitorGroupType, string monitorGroupName, string monitorName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.GetAlertMonitorSerializedConfig(environmentId, alarmName,
                    monitorGroupType, monitorGroupName, monitorName);
                }
            }
            catch (Exception exception)
            {
                return new GetAlertMonitorConfigResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// The alarm is identified by name, as in GetUserAlarm. Both strings go through in the
        /// order environment id, then alarm name, and a mix-up between them is not detected here.
        /// </summary>
        public GetLatestMonitoringDataResponse GetLatestMonitoringData(string environmentId, string alarmName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.GetLatestMonitoringData(environmentId, alarmName);
                }
            }
            catch (Exception exception)
            {
                return new GetLatestMonitoringDataResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// GetAllErrorsAndWarningsForAlarmsRequestSample below shows this request with a StringList
        /// of two alarm names, which is the list the business call receives unchanged.
        /// </summary>
        public GetAllErrorsAndWarningsForAlarmsResponse GetAllErrorsAndWarningsForAlarms(GetAllErrorsAndWarningsForAlarmsRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The alarm names come from the request list unchanged. Whether an empty or
                    // null list is accepted is left to the business layer.
                    return Main.Rest.AlertBusinessService.GetAllErrorsAndWarningsForAlarms(request.context.environmentSettings,
                    request.alarmNames);
                }
            }
            catch (Exception exception)
            {
                return new GetAllErrorsAndWarningsForAlarmsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Passes the environment id on and returns the count inside GetWebEndPointCountResponse,
        /// exactly as the business service set it. On failure the count is whatever the new
        /// response's constructor leaves.
        /// </summary>
        public GetWebEndPointCountResponse GetWebEndPointCount(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.GetWebEndPointCount(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new GetWebEndPointCountResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Three operations read configured SQL server names: the plain list, the list for
        /// monitoring, and the list in settings. Each calls its own business method, and the
        /// monitoring variant returns its own response type.
        /// </summary>
        public GetConfiguredSQLServerNamesResponse GetConfiguredSQLServerNames(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.GetConfiguredSQLServerNames(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new GetConfiguredSQLServerNamesResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Its response type, GetSQLServerNamesForMonitoringResponse, differs from that of the
        /// other two server-name reads, so the catch has to build that type as well.
        /// </summary>
        public GetSQLServerNamesForMonitoringResponse GetConfiguredSQLServerNamesForMonitoring(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.GetConfiguredSQLServerNamesForMonitoring(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new GetSQLServerNamesForMonitoringResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Shares GetConfiguredSQLServerNamesResponse with GetConfiguredSQLServerNames but calls
        /// its own business method. The same response type does not mean the two return the same
        /// data.
        /// </summary>
        public GetConfiguredSQLServerNamesResponse GetConfiguredSQLServerNamesInSettings(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.GetConfiguredSQLServerNamesInSettings(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new GetConfiguredSQLServerNamesResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        public UpdateConfiguredSQLServerNamesResponse UpdateConfiguredSQLServerNames(UpdateConfiguredSQLServerNamesRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // isPingEnabled is forwarded alongside the server names. When a request omits
                    // it, the field's default value is sent.
                    return Main.Rest.AlertBusinessService.UpdateConfiguredSQLServerNames(request.context.environmentSettings,
                    request.serverNames, request.isPingEnabled);
                }
            }
            catch (Exception exception)
            {
                return new UpdateConfiguredSQLServerNamesResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// The business service's AlertServiceResponse is returned unchanged. When the call throws
        /// instead, the errors list is built from the exception by
        /// ExceptionHelper.CreateBaseErrors, and success is false.
        /// </summary>
        public AlertServiceResponse ValidateDatabaseQuery(DatabaseQueryMonitoringRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The database query is forwarded for validation only. This layer neither runs
                    // nor inspects it.
                    return Main.Rest.AlertBusinessService.ValidateDatabaseQuery(request.context.environmentSettings,
                    request.databaseQuery);
                }
            }
            catch (Exception exception)
            {
                return new AlertServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Only the environment settings and applicationNames are read from the request. No count
        /// is checked here, so an empty list is forwarded like any other and its handling is left
        /// to the business service.
        /// </summary>
        public AlertServiceResponse RemoveOrphanedApplication(RemoveOrphanedApplicationRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The application names to remove come from the request list unchanged.
                    return Main.Rest.AlertBusinessService.RemoveOrphanedApplication(request.context.environmentSettings,
                    request.applicationNames);
                }
            }
            catch (Exception exception)
            {
                return new AlertServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Forwards the environment id to the business method of the same name and returns its
        /// GetMoniteredServersResponse, or a new one with success false if anything throws.
        /// </summary>
        public GetMoniteredServersResponse GetMoniteredEventLogServers(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.GetMoniteredEventLogServers(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new GetMoniteredServersResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        /// <summary>
        /// Reads the notification channels with no arguments. ValidateNotificationChannel and
        /// ManageNotificationChannel below take whole request objects and read nothing from them
        /// here.
        /// </summary>
        public GetNotificationChannelsResponse GetNotificationChannels()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.GetNotificationChannels();
                }
            }
            catch (Exception exception)
            {
                return new GetNotificationChannelsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }

        public ValidateNotificationChannelResponse ValidateNotificationChannel(ValidateNotificationChannelRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.ValidateNotificationChannel(request);
                }
            }
            catch (Exception exception)
            {
                // The error response here is the same as elsewhere, only laid out over several
                // lines.
                return new ValidateNotificationChannelResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Validate and manage use separate request types. Validation returns its own response
        /// type, while manage returns the shared AlertServiceResponse, so a client reads their
        /// results differently.
        /// </summary>
        public AlertServiceResponse ManageNotificationChannel(ManageNotificationChannelRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.ManageNotificationChannel(request);
                }
            }
            catch (Exception exception)
            {
                // This is the last operation of the settings region. The sample methods that
                // follow return null on failure, unlike this error response.
                return new AlertServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(exception) };
            }
        }
        #endregion
        #region Sample Requests

        /// <summary>
        /// Every sample request shares this context. It has a fixed caller reference and a fixed
        /// environment id, so the samples always carry the same id, not one from a real
        /// environment.
        /// </summary>
        private static BaseRequestContext GetSampleRequestContext()
        {
            // Only id is set on the environment settings, so name and the database fields stay at
            // their defaults in every sample that uses this context. Each call builds a new
            // context, so editing one returned sample does not change another.
            return new BaseRequestContext
            {
                callerReference = "REST-SAMPLE",
                environmentSettings = new BizTalkEnvironmentSetting
                {
                    id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460"
                }
            };
        }

        /// <summary>
        /// The sample methods return example payloads for callers to copy. Unlike the operations
        /// above, they return null on failure instead of an error response, so a caller cannot tell
        /// why a sample is missing.
        /// </summary>
        public SMTPSetting UpdateSMTPSettingRequestSample()
        {
            // Impersonation wraps even this construction from literal values. A failure to get or
            // to impersonate the identity therefore makes the sample come back null, although no
            // business call is made.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Placeholder text fills the server, user and password fields. The port is a
                    // string here, not a number.
                    return
                    new SMTPSetting
                    {
                        adminEmailAddress = "testemail@yourdomain.com",
                        authentication = SMTPAuthentication.UsernamePassword,
                        isDisabled = false,
                        userName = "your username",
                        password = "your password",
                        serverName = "smtp server name. ex:smtp.gmail.com",
                        port = "25",
                        sslMode = SMTPSSLMode.None
                    };
                }
            }
            catch (Exception exception)
            {
                return null;
            }
        }

        /// <summary>
        /// This sample is a separate copy of the SMTP sample above. Editing one does not change the
        /// other.
        /// </summary>
        public SMTPSetting VerifySMTPSettingRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The values match UpdateSMTPSettingRequestSample field for field: username
                    // and password authentication, isDisabled false, port "25" and
                    // SMTPSSLMode.None.
                    return
                    new SMTPSetting
                    {
                        adminEmailAddress = "testemail@yourdomain.com",
                        authentication = SMTPAuthentication.UsernamePassword,
                        isDisabled = false,
                        userName = "your username",
                        password = "your password",
                        serverName = "smtp server name. ex:smtp.gmail.com",
                        port = "25",
                        sslMode = SMTPSSLMode.None
                    };
                }
            }
            catch (Exception exception)
            {
                return null;
            }
        }

        public HPOMSetting UpdateHPOMSettingRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // customAttributes follows the form name:value pairs joined by a vertical bar,
                    // as in the two pairs shown.
                    return
                    new HPOMSetting
                    {
                        applicationName = "RenreTro",
                        serviceURL = "https://server/opr-webservice/incident.svc",
                        userName = "your username",
                        password = "your password",
                        isDisabled = false,
                        verified = false,
                        customAttributes = "custattr1:value|custattr2:value"
                    };
                }
            }
            catch (Exception exception)
            {
                return null;
            }
        }

        /// <summary>
        /// This duplicates the HPOM update sample field for field. Both need editing if the example
        /// changes.
        /// </summary>
        public HPOMSetting VerifyHPOMSettingRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // verified and isDisabled are both sent as false. A payload copied from this
                    // sample therefore describes an enabled setting that is marked as not
                    // verified, whatever the business service later does with those flags.
                    return
                    new HPOMSetting
                    {
                        applicationName = "RenreTro",
                        serviceURL = "https://server/opr-webservice/incident.svc",
                        userName = "your username",
                        password = "your password",
                        isDisabled = false,
                        verified = false,
                        customAttributes = "custattr1:value|custattr2:value"
                    };
                }
            }
            catch (Exception exception)
            {
                return null;
            }
        }

        /// <summary>
        /// dailyLimit is 10, while messagesSentToday and remainingCredit are 0. These counters are
        /// written as numbers, unlike the SMTP sample's port, which is a string.
        /// </summary>
        public GatewaySetting UpdateGatewaySettingRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The proxy block is filled in even though useProxy is false. The sample shows
                    // every field a caller may send, not only those in use.
                    return
                    new GatewaySetting
                    {
                        adminNumber = "447700900000",
                        url = "https://api.vendor.example",
                        userKey = "<your-user-key>",
                        secretKey = "<your-secret-key>",
                        uniqueKey = "<your-unique-key>",
                        from = "RenreTro",
                        dailyLimit = 10,
                        messagesSentToday = 0,
                        remainingCredit = 0,
                        useProxy = false,
                        isTrialAccount = false,
                        isDisabled = false,
                        proxy = new GatewayProxy()
                        {
                            useDefaultCredential = true,
                            server = "your server",
                            port = 90,
                            domain = "domain",
                            userName = "username",
                            password = "password"

                        }
                    };
                }
            }
            catch (Exception exception)
            {
                return null;
            }
        }

        /// <summary>
        /// This is a separate copy of the gateway update sample. Keep the two in step by hand.
        /// </summary>
        public GatewaySetting VerifyGatewaySettingRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The proxy values match the update sample: port 90, useDefaultCredential
                    // true, and server, domain and user name as text. useProxy is false in both
                    // samples.
                    return
                    new GatewaySetting
                    {
                        adminNumber = "447700900000",
                        url = "https://api.vendor.example",
                        userKey = "<your-user-key>",
                        secretKey = "<your-secret-key>",
                        uniqueKey = "<your-unique-key>",
                        from = "RenreTro",
                        dailyLimit = 10,
                        messagesSentToday = 0,
                        remainingCredit = 0,
                        useProxy = false,
                        isTrialAccount = false,
                        isDisabled = false,
                        proxy = new GatewayProxy()
                        {
                            useDefaultCredential = true,
                            server = "your server",
                            port = 90,
                            domain = "domain",
                            userName = "username",
                            password = "password"

                        }
                    };
                }
            }
            catch (Exception exception)
            {
                return null;
            }
        }

        /// <summary>
        /// A new Guid is generated on every call, so this sample's id changes on each request. This
        /// differs from the fixed id in GetSampleRequestContext.
        /// </summary>
        public BizTalkEnvironmentSetting RemoveAlertMaintenanceRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Guid.NewGuid().ToString() uses the default format, 32 hex digits in groups
                    // of 8-4-4-4-12 joined by hyphens, 36 characters in all. Apart from id, only
                    // the three name fields are set.
                    return
                    new BizTalkEnvironmentSetting
                    {
                        id = Guid.NewGuid().ToString(),
                        mgmtDbName = "mgmt db name",
                        mgmtDbSqlInstanceName = "mgmt Db SqlInstance Name",
                        name = "environment name"
                    };
                }
            }
            catch (Exception exception)
            {
                return null;
            }
        }

        /// <summary>
        /// To read one colour: #00526C splits into red 00, green 52 and blue 6C, which are 0, 82
        /// and 108 in decimal. #FFFFFF is 255 in each channel.
        /// </summary>
        public EmailFormat SetEmailFormatRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The colours are hex strings of the form #RRGGBB. The sample mixes upper and
                    // lower case hex digits, such as #00526C and #f1f1f1.
                    return
                    new EmailFormat
                    {
                        fromDisplayName = "BizTalk 360 System",
                        fromEmailAddress = "no-reply@system.com",
                        subjectPrefix = "RenreTro Monitoring - ",
                        logoText = "BizTalk 360",
                        footerLine1 = "If you do not want this notification anymore, please access RenreTro, go to Alert Settings and change your settings.",
                        footerLine2 = "This email is autogenerated by BizTalk 360.",
                        logoBackgroundColor = "#00526C",
                        logoFontColor = "#FFFFFF",
                        bodyBackgroundColor = "#086983",
                        bodyFontColor = "#34627D",
                        overallBodyBG = "#F9461D",
                        tableHeaderBG = "#f1f1f1",
                        tableHeaderFontColor = "#8a8a8a",
                        sectionHeaderFontColor = "#FFFFFF",
                        footerBackgroundColor = "#00526C",
                        footerFontColor = "#F2F2F2"
                    };
                }
            }
            catch (Exception exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Several samples call this method, and each call builds a new alarm instance, so changes
        /// to one returned sample do not affect another.
        /// </summary>
        private static UserAlarm GetSampleUserAlarm()
        {
            // daysOfWeek turns on all seven days, while thresholdDaysOfWeek turns on none. In
            // timeOfDays, eight of the twenty-four flags are true: One, Two, Six through Nine,
            // Fourteen and Sixteen. thresholdRestrictStartTime and thresholdRestrictEndTime come
            // from two separate reads of DateTime.Now, so they change on every call and may differ
            // by a few ticks.
            return new UserAlarm
            {
                name = "Test Alarm",
                commaSeparatedEmails = "test@abc.com",
                commaSeparatedSMSNumbers = "447700900001",
                isTestMode = false,
                isAlertASAP = true,
                alertASAPWaitDurationInMinutes = 10,
                alertASAPErrorDetectionCount = 0,
                isContinuousErrorRestricted = true,
                daysOfWeek = new DaysOfWeek
                {
                    Mon = true,
                    Thu = true,
                    Wed = true,
                    Tue = true,
                    Fri = true,
                    Sat = true,
                    Sun = true
                },
                timeOfDays = new TimeOfDays
                {
                    Zero = false,
                    One = true,
                    Two = true,
                    Three = false,
                    Four = false,
                    Five = false,
                    Six = true,
                    Seven = true,
                    Eight = true,
                    Nine = true,
                    Ten = false,
                    Eleven = false,
                    Twelve = false,
                    Thirteen = false,
                    Fourteen = true,
                    Fifteen = false,
                    Sixteen = true,
                    Seventeen = false,
                    Eighteen = false,
                    Nineteen = false,
                    Twenty = false,
                    TwentyOne = false,
                    TwentyTwo = false,
                    TwentyThree = false
                },
                isAlertHPOMEnabled = false,
                isAlertRestEndpointEnabled = false,
                isAlertEventVwrEnabled = false,
                eventId = string.Empty,
                isAlertDisabled = false,
                createdBy = string.Empty,
                description = "some description",
                isThresholdRestricted = false,
                thresholdRestrictStartTime = DateTime.Now,
                thresholdRestrictEndTime = DateTime.Now,
                thresholdDaysOfWeek =
           new DaysOfWeek { Mon = false, Tue = false, Wed = false, Thu = false, Fri = false, Sat = false, Sun = false }
            };
        }

        /// <summary>
        /// The create and update samples carry the same alarm and context. The update sample leaves
        /// comment unset, so it is sent with its default value.
        /// </summary>
        public CreateUserAlarmRequest CreateUserAlarmRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return
                    new CreateUserAlarmRequest
                    {
                        context = GetSampleRequestContext(),
                        alarm = GetSampleUserAlarm()
                    };
                }
            }
            catch (Exception exception)
            {
                return null;
            }
        }

        public UpdateUserAlarmRequest UpdateUserAlarmRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return
                    new UpdateUserAlarmRequest
                    {
                        context = GetSampleRequestContext(),
                        alarm = GetSampleUserAlarm()
                    };
                }
            }
            catch (Exception exception)
            {
                return null;
            }
        }

        public CreateApplicationsAlarmMappingRequest CreateApplicationsAlarmMappingRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The list mixes selected and unselected applications to show that isSelected
                    // is set for each entry.
                    var applicationList = new ApplicationNames()
                {
                    new ApplicationName() { name = "Application 1", isSelected = true },
                    new ApplicationName() { name = "Application 2", isSelected = true },
                    new ApplicationName() { name = "Application 3", isSelected = false },
                    new ApplicationName() { name = "Application 4", isSelected = true },
                };
                    // The threshold values are example numbers only: 50 for maxSuspendInstCount
                    // and 5 for maxSuspendInstCountDuration.
                    return
                    new CreateApplicationsAlarmMappingRequest
                    {
                        context = GetSampleRequestContext(),
                        applicationNames = applicationList,
                        userAlarm = GetSampleUserAlarm(),
                        threshold = new ApplicationThreshold
                        {
                            maxSuspendInstCount = 50,
                            maxSuspendInstCountDuration = 5
                        }
                    };
                }
            }
            catch (Exception exception)
            {
                return null;
            }
        }

        public GetApplicationsAlarmMappingRequest GetApplicationsAlarmMappingRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Only context and userAlarm are set. Unlike the create and delete mapping
                    // samples around it, this request includes no application list.
                    return
                    new GetApplicationsAlarmMappingRequest
                    {
                        context = GetSampleRequestContext(),
                        userAlarm = GetSampleUserAlarm()
                    };
                }
            }
            catch (Exception exception)
            {
                return null;
            }
        }

        public DeleteUserAlarmApplicationNamesMappingsRequest DeleteUserAlarmApplicationNamesMappingRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // This builds the same four-entry application list as the create-mapping
                    // sample, as a separate copy.
                    var applicationList = new ApplicationNames()
                {
                    new ApplicationName() { name = "Application 1", isSelected = true },
                    new ApplicationName() { name = "Application 2", isSelected = true },
                    new ApplicationName() { name = "Application 3", isSelected = false },
                    new ApplicationName() { name = "Application 4", isSelected = true },
                };
                    // Here the list and the alarm sit inside a nested mapping object, while the
                    // create-mapping sample puts applicationNames and userAlarm directly on its
                    // request.
                    return
                    new DeleteUserAlarmApplicationNamesMappingsRequest
                    {
                        context = GetSampleRequestContext(),
                        mapping = new UserAlarmApplicationNamesMapping
                        {
                            applicationNames = applicationList,
                            userAlarm = GetSampleUserAlarm(),
                        }
                    };
                }
            }
            catch (Exception exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The alarm is named by the alarmName string alone. Unlike the other mapping samples, no
        /// alarm object and no application list are sent.
        /// </summary>
        public RemoveAllApplicationsAlarmMappingRequest RemoveAllApplicationsAlarmMappingRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The sample alarm name is kept exactly as written, including its non-ASCII
                    // first character.
                    return
                    new RemoveAllApplicationsAlarmMappingRequest
                    {
                        context = GetSampleRequestContext(),
                        alarmName = "älarm name",
                    };
                }
            }
            catch (Exception exception)
            {
                return null;
            }
        }

        public UpdateMBVThresholdRequest UpdateMBVThresholdRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The sample MBV threshold is 5 critical and 10 non-critical errors.
                    return
                    new UpdateMBVThresholdRequest
                    {
                        context = GetSampleRequestContext(),
                        alarmName = "alarm name",
                        mbvThreshold = new MBVThreshold
                        {
                            maxCriticalErrors = 5,
                            maxNonCriticalErrors = 10,
                        }
                    };
                }
            }
            catch (Exception exception)
            {
                return null;
            }
        }

        public DeleteMBVThresholdRequest DeleteMBVThresholdRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The delete sample carries only the context and the alarm name. Unlike the
                    // update sample above, it has no mbvThreshold values.
                    return
                    new DeleteMBVThresholdRequest
                    {
                        context = GetSampleRequestContext(),
                        alarmName = "alarm name",
                    };
                }
            }
            catch (Exception exception)
            {
                return null;
            }
        }

        public ManageAlertMonitorConfigRequest ManageAlertMonitorConfigRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The string fields in this sample describe the allowed values in prose, not
                    // real values. serializedMonitorConfig holds XML with its angle brackets
                    // escaped as entities.
                    return
                    new ManageAlertMonitorConfigRequest
                    {
                        context = GetSampleRequestContext(),
                        userAlarm = GetSampleUserAlarm(),
                        monitorGroupName = "SAMPLESERVER (BizTalk Server name for BizTalk, SQL Instance name for SqlServerInstance, Application name for Application",
                        monitorGroupType = "Possible Values: BizTalk, Application, BizTalkEnvironment, SqlServerInstance",
                        monitorName = "NTService Plugin name. Possible Values: Application(Orchestrations, SendPorts,ReceiveLocations, Service Instances), BizTalk (EventLogs, System Resources, Disks, NTService), SQLServerInstance(SqlJobs), BizTalkEnvironment(Database Query, WebEndpoints, HostInstances)",
                        serializedMonitorConfig = @"serialized UI in xml format Ex: (&lt;MonitoringNTServices xmlns:i='http://www.w3.org/2001/XMLSchema-instance' xmlns:d1p2='http://www.vendor.example/renretro/schemas/plugin/NTService' xmlns='http://www.vendor.example/renretro/schemas/entity/alert/1.0'&gt;&lt;service&gt;&lt;d1p2:name&gt;AdobeFlashPlayerUpdateSvc&lt;/d1p2:name&gt;&lt;d1p2:displayName&gt;Adobe Flash Player Update Service&lt;/d1p2:displayName&gt;&lt;d1p2:serverName&gt;SAMPLESERVER&lt;/d1p2:serverName&gt;&lt;d1p2:processId&gt;0&lt;/d1p2:processId&gt;&lt;d1p2:state&gt;Stopped&lt;/d1p2:state&gt;&lt;d1p2:startMode&gt;Manual&lt;/d1p2:startMode&gt;&lt;d1p2:logOnAs&gt;LocalSystem&lt;/d1p2:logOnAs&gt;&lt;d1p2:expectedState&gt;Running&lt;/d1p2:expectedState&gt;&lt;/service&gt;&lt;service&gt;&lt;d1p2:name&gt;AeLookupSvc&lt;/d1p2:name&gt;&lt;d1p2:displayName&gt;Application Experience&lt;/d1p2:displayName&gt;&lt;d1p2:serverName&gt;SAMPLESERVER&lt;/d1p2:serverName&gt;&lt;d1p2:processId&gt;0&lt;/d1p2:processId&gt;&lt;d1p2:state&gt;Stopped&lt;/d1p2:state&gt;&lt;d1p2:startMode&gt;Manual&lt;/d1p2:startMode&gt;&lt;d1p2:logOnAs&gt;localSystem&lt;/d1p2:logOnAs&gt;&lt;d1p2:expectedState&gt;Running&lt;/d1p2:expectedState&gt;&lt;/service&gt;&lt;/MonitoringNTServices&gt;)",
                        operation = ManageOperation.Update
                    };
                }
            }
            catch (Exception exception)
            {
                return null;
            }
        }

        /// <summary>
        /// This reuses the descriptive monitor strings from the configuration sample above, without
        /// the serialized config or an operation.
        /// </summary>
        public GetAlertMonitorConfigRequest GetAlertMonitorSerializedConfigRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return
                    new GetAlertMonitorConfigRequest
                    {
                        context = GetSampleRequestContext(),
                        userAlarm = GetSampleUserAlarm(),
                        monitorGroupName = "SAMPLESERVER (BizTalk Server name for BizTalk, SQL Instance name for SqlServerInstance, Application name for Application",
                        monitorGroupType = "Possible Values: BizTalk, Application, BizTalkEnvironment, SqlServerInstance",
                        monitorName = "NTService Plugin name. Possible Values: Application(Orchestrations, SendPorts,ReceiveLocations, Service Instances), BizTalk (EventLogs, System Resources, Disks, NTService), SQLServerInstance(SqlJobs), BizTalkEnvironment(Database Query, WebEndpoints, HostInstances)",
                    };
                }
            }
            catch (Exception exception)
            {
                return null;
            }
        }

        public GetLatestMonitoringDataRequest GetLatestMonitoringDataRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Only context and alarm are set. The alarm is a new instance from
                    // GetSampleUserAlarm, as in the other samples built around an alarm.
                    return
                    new GetLatestMonitoringDataRequest
                    {
                        context = GetSampleRequestContext(),
                        alarm = GetSampleUserAlarm(),
                    };
                }
            }
            catch (Exception exception)
            {
                return null;
            }
        }

        public GetAllErrorsAndWarningsForAlarmsRequest GetAllErrorsAndWarningsForAlarmsRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // A StringList of two names shows that one request can ask about several
                    // alarms at once.
                    return
                    new GetAllErrorsAndWarningsForAlarmsRequest
                    {
                        context = GetSampleRequestContext(),
                        alarmNames = new StringList()
                    {
                        "alarm1",
                        "alarm2"
                    }
                    };
                }
            }
            catch (Exception exception)
            {
                return null;
            }
        }

        public UpdateConfiguredSQLServerNamesRequest UpdateConfiguredSQLServerNamesRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // This sample does not set isPingEnabled, so the payload carries that field's
                    // default value.
                    return
                    new UpdateConfiguredSQLServerNamesRequest
                    {
                        context = GetSampleRequestContext(),
                        serverNames = new StringList()
                    {
                        "Server1",
                        "Server2"
                    }
                    };
                }
            }
            catch (Exception exception)
            {
                return null;
            }
        }

        public RemoveOrphanedApplicationRequest RemoveOrphanedApplicationRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The entries in this sample list are labelled as server names, although the
                    // field holds application names.
                    return
                    new RemoveOrphanedApplicationRequest
                    {
                        context = GetSampleRequestContext(),
                        applicationNames = new StringList()
                    {
                        "Server1",
                        "Server2"
                    }
                    };
                }
            }
            catch (Exception exception)
            {
                return null;
            }
        }
        #endregion

        #region BusinessHolidays

        /// <summary>
        /// The business holiday operations follow the same impersonate-and-catch shape as the alert
        /// settings. The error responses are written over several lines.
        /// </summary>
        public GetAlertBusinessHolidayCalendarResponse GetAlertBusinessHolidayCalendar(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The calendar read is scoped by environment id, which is passed through as a
                    // string without any check in this method.
                    return Main.Rest.AlertBusinessService.GetAlertBusinessHolidayCalendar(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new GetAlertBusinessHolidayCalendarResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        public ManageAlertBusinessHolidayCalendarResponse ManageAlertBusinessHolidayCalendar(ManageAlertBusinessHolidayCalendarRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The whole request is forwarded. Create and update are not split apart in
                    // this layer.
                    return Main.Rest.AlertBusinessService.ManageAlertBusinessHolidayCalendar(request);
                }
            }
            catch (Exception exception)
            {
                return new ManageAlertBusinessHolidayCalendarResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Delete takes its own request type rather than a bare environment id, unlike
        /// GetAlertBusinessHolidayCalendar, and forwards that request unread.
        /// </summary>
        public DeleteAlertBusinessHolidayCalendarResponse DeleteAlertBusinessHolidayCalendar(DeleteAlertBusinessHolidayCalendarRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.DeleteAlertBusinessHolidayCalendar(request);
                }
            }
            catch (Exception exception)
            {
                return new DeleteAlertBusinessHolidayCalendarResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }
        #endregion

        #region Quick Alarm Configuration
        /// <summary>
        /// The quick alarm request is forwarded whole, and any exception becomes an error response
        /// with success false.
        /// </summary>
        public CreateQuickAlarmConfigurationResponse CreateQuickAlarmConfiguration(CreateQuickAlarmConfigurationRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.CreateQuickAlarmConfiguration(request);
                }
            }
            catch (Exception exception)
            {
                return new CreateQuickAlarmConfigurationResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        public GetGlobalAlarmStatusResponse GetGlobalAlarmStatus(string environmentId)
        {
            // This instance is never returned. Both the success and the failure path return other
            // objects.
            var response = new GetGlobalAlarmStatusResponse();
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The global alarm status is read by environment id and returned exactly as
                    // the business service built it.
                    return Main.Rest.AlertBusinessService.GetGlobalAlarmStatus(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new GetGlobalAlarmStatusResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }
        #endregion

        #region BizTalk Group Dashboard configuration
        /// <summary>
        /// The dashboard configuration is read for each environment id and passed through
        /// unchanged.
        /// </summary>
        public GetBizTalkGroupDashboardConfigurationResponse GetBizTalkGroupDashboardConfiguration(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return Main.Rest.AlertBusinessService.GetBizTalkGroupDashboardConfiguration(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new GetBizTalkGroupDashboardConfigurationResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        public ManageBizTalkGroupDashboardConfigResponse ManageBizTalkGroupDashboardConfiguration(ManageBizTalkGroupDashboardConfigRequest manageBizTalkGroupDashboardConfigRequest)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The manage request is forwarded unchanged. Whether it saves or removes
                    // configuration is decided by the business layer.
                    return Main.Rest.AlertBusinessService.ManageBizTalkGroupDashboardConfiguration(manageBizTalkGroupDashboardConfigRequest);
                }
            }
            catch (Exception exception)
            {
                // Only success and errors are filled on failure, so no configuration data is
                // returned together with an error.
                return new ManageBizTalkGroupDashboardConfigResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }
        #endregion
    }
}
