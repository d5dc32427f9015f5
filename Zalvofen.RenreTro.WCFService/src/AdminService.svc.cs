/*
 * Exposes administrative operations as a WCF service, and nearly every operation is a thin
 * pass-through to the matching AdminBusinessService method. Each one follows the same shape: get
 * an identity from IdentityHelper, call Impersonate on it inside a using block, forward the
 * arguments to the business method, and return that method's response unchanged. Any exception
 * raised while getting the identity, impersonating, running the business call or disposing the
 * scope is caught. It comes back as an instance of the operation's own response type, with success
 * set to false and errors built by ExceptionHelper.CreateBaseErrors, so clients see failures in
 * the response body and not as a fault. The environment list, add, update and sequence operations
 * first pass the exception through ExceptionHelper.GetSqlLoginErrorDescription. The class declares
 * no fields, so separate calls share no state here.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using Zalvofen.RenreTro.WCFService.Utility;
using Zalvofen.RenreTro.BusinessService.Main;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.WCFService
{
    /// <summary>
    /// The ServiceContract Namespace sets the XML namespace of the contract's messages and port
    /// type, and the ServiceBehavior Namespace sets the namespace of the service element in the
    /// metadata. Keeping both the same puts the generated WSDL in one namespace, and changing
    /// either one changes the wire contract that existing clients were built against. Allowed
    /// compatibility mode lets the host run the service with or without ASP.NET compatibility,
    /// whereas Required or NotAllowed would make activation fail when the host setting disagrees.
    /// </summary>
    [ServiceContract(Namespace = "http://www.vendor.example/renretro/services/1.0")]
    [ServiceBehavior(Namespace = "http://www.vendor.example/renretro/services/1.0")]
    [AspNetCompatibilityRequirementsAttribute(
     RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class AdminService
    {

        /// <summary>
        /// Takes no input and returns whatever plugin response the business layer builds. Its
        /// structure is the template every other operation repeats, so a change to the error or
        /// impersonation handling has to be made in each method separately.
        /// </summary>
        [OperationContract]
        public GetMonitoringPluginsResponse GetMonitoringPlugins()
        {
            // The try encloses the GetIdentity and Impersonate calls as well as the business call,
            // so a failure to obtain or assume the identity also comes back as a failure response
            // instead of escaping as an unhandled exception.
            try
            {
                // The using block disposes the object returned by Impersonate whether the business
                // call returns or throws. The return value is computed inside the scope and leaves
                // the method only after disposal, and an exception thrown by Dispose itself still
                // lands in the catch below.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The response is passed through as is, so the success flag and errors on the
                    // success path are whatever AdminBusinessService set.
                    return AdminBusinessService.GetMonitoringPlugins();
                }
            }
            catch (Exception ex)
            {
                // Only success and errors are set here and every other member keeps its default,
                // so a client must check success before reading any data from the response.
                return new GetMonitoringPluginsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }

        }

        /// <summary>
        /// Returns every environment the business layer reports as configured. This is one of the
        /// operations whose failure path translates SQL login problems before reporting them.
        /// </summary>
        [OperationContract]
        public GetAllConfiguredEnvironmentsResponse GetAllConfiguredEnvironments()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetAllConfiguredEnvironments();
                }
            }
            catch (Exception ex)
            {
                var response = new GetAllConfiguredEnvironmentsResponse { success = false };
                // The exception returned by GetSqlLoginErrorDescription, not the raw ex, is what
                // reaches CreateBaseErrors, so the client sees only what that helper chooses to
                // keep or replace.
                Exception exception = ExceptionHelper.GetSqlLoginErrorDescription(ex);
                // Errors are assigned after construction because they depend on the translated
                // exception computed on the line above.
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        /// <summary>
        /// Adds an environment described by the request. Its failure path is identical to
        /// GetAllConfiguredEnvironments: translate the exception first, then build the errors from
        /// the translated result.
        /// </summary>
        [OperationContract]
        public AdminServiceResponse AddEnvironment(AdminServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.AddEnvironment(request);
                }
            }
            catch (Exception ex)
            {
                var response = new AdminServiceResponse { success = false };
                Exception exception = ExceptionHelper.GetSqlLoginErrorDescription(ex);
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        /// <summary>
        /// Add, Update, Delete, TestEnvironmentConnection and GetProfile all take
        /// AdminServiceRequest, so the action taken is decided only by which operation the client
        /// calls, not by anything in the request.
        /// </summary>
        [OperationContract]
        public AdminServiceResponse UpdateEnvironment(AdminServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.UpdateEnvironment(request);
                }
            }
            catch (Exception ex)
            {
                var response = new AdminServiceResponse { success = false };
                Exception exception = ExceptionHelper.GetSqlLoginErrorDescription(ex);
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        /// <summary>
        /// Takes BizTalkEnvironmentSettings, a different type from the BizTalkEnvironmentSetting
        /// accepted by the per-environment getters, and passes it unchanged to the business layer.
        /// </summary>
        [OperationContract]
        public AdminServiceResponse UpdateEnvironmentSequence(BizTalkEnvironmentSettings settings)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.UpdateEnvironmentSequence(settings);
                }
            }
            catch (Exception ex)
            {
                var response = new AdminServiceResponse { success = false };
                Exception exception = ExceptionHelper.GetSqlLoginErrorDescription(ex);
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        /// <summary>
        /// Unlike Add and Update, the failure path here builds errors straight from the caught
        /// exception without the SQL login translation.
        /// </summary>
        [OperationContract]
        public AdminServiceResponse DeleteEnvironment(AdminServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.DeleteEnvironment(request);
                }
            }
            catch (Exception ex)
            {
                return new AdminServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Like DeleteEnvironment, errors are built from the raw exception. The outcome of the
        /// connection test on the success path is whatever AdminBusinessService puts into the
        /// AdminServiceResponse.
        /// </summary>
        [OperationContract]
        public AdminServiceResponse TestEnvironmentConnection(AdminServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.TestEnvironmentConnection(request);
                }
            }
            catch (Exception ex)
            {
                return new AdminServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Writes service bus registration from the request and returns only the base
        /// AdminServiceResponse, while GetServiceBusRegistration below takes no input and returns a
        /// typed response.
        /// </summary>
        [OperationContract]
        public AdminServiceResponse MaintainServiceBusRegistration(MaintainServiceBusRegistrationRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.MaintainServiceBusRegistration(request);
                }
            }
            catch (Exception ex)
            {
                return new AdminServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        [OperationContract]
        public GetServiceBusRegistrationResponse GetServiceBusRegistration()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetServiceBusRegistration();
                }
            }
            catch (Exception ex)
            {
                return new GetServiceBusRegistrationResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Takes no input, so which listeners are returned is decided entirely inside
        /// AdminBusinessService.
        /// </summary>
        [OperationContract]
        public GetServiceBusListenersResponse GetServiceBusListeners()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetServiceBusListeners();
                }
            }
            catch (Exception ex)
            {
                return new GetServiceBusListenersResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Receives the PurgePolicies object directly rather than wrapped in a request, and
        /// GetPurgingPolicy takes no environment argument, unlike GetPollingInterval.
        /// </summary>
        [OperationContract]
        public AdminServiceResponse SetPurgingPolicy(PurgePolicies purgePolicies)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.SetPurgingPolicy(purgePolicies);
                }
            }
            catch (Exception ex)
            {
                return new AdminServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        [OperationContract]
        public GetPurgingPolicyResponse GetPurgingPolicy()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetPurgingPolicy();
                }
            }
            catch (Exception ex)
            {
                return new GetPurgingPolicyResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Forwards the polling interval request unchanged. Its counterpart GetPollingInterval is
        /// scoped by a BizTalkEnvironmentSetting instead.
        /// </summary>
        [OperationContract]
        public AdminServiceResponse ManagePollingInterval(ManagePollingIntervalRequest pollingIntervalRequest)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.ManagePollingInterval(pollingIntervalRequest);
                }
            }
            catch (Exception ex)
            {
                return new AdminServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The setting is passed through untouched, so any validation of it happens in the business
        /// layer or surfaces here as a caught exception.
        /// </summary>
        [OperationContract]
        public GetPollingIntervalResponse GetPollingInterval(BizTalkEnvironmentSetting setting)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetPollingInterval(setting);
                }
            }
            catch (Exception ex)
            {
                return new GetPollingIntervalResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The contract name is GetRenreTroInfo, but it calls the business method
        /// GetRenreTroInfoResponse, so renaming either side means updating this call.
        /// </summary>
        [OperationContract]
        public GetRenreTroInfoResponse GetRenreTroInfo()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetRenreTroInfoResponse();
                }
            }
            catch (Exception ex)
            {
                return new GetRenreTroInfoResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        [OperationContract]
        public GetRenreTroLatestVersionInfoResponse GetRenreTroLatestVersionInfo()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Same naming split as GetRenreTroInfo. The contract exposes
                    // GetRenreTroLatestVersionInfo.
                    return AdminBusinessService.GetRenreTroLatestVersionInfoResponse();
                }
            }
            catch (Exception ex)
            {
                return new GetRenreTroLatestVersionInfoResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Only request.context.environmentSettings reaches the business layer, and the rest of the
        /// request is ignored.
        /// </summary>
        [OperationContract]
        public GetProfileResponse GetProfile(AdminServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // If request or its context is null, the dereference throws a
                    // NullReferenceException inside the try, and the caller receives a
                    // GetProfileResponse with success false rather than a fault.
                    return AdminBusinessService.GetProfile(request.context.environmentSettings);
                }
            }
            catch (Exception ex)
            {
                return new GetProfileResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Forwards the environment setting and returns the to-do list response built by the
        /// business layer.
        /// </summary>
        [OperationContract]
        public GetRenreTroToDoListResponse GetRenreTroToDoList(BizTalkEnvironmentSetting setting)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetRenreTroToDoList(setting);
                }
            }
            catch (Exception ex)
            {
                return new GetRenreTroToDoListResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Passes the request unchanged to AdminBusinessService.GenerateLicenseRequest and returns
        /// its response.
        /// </summary>
        [OperationContract]
        public GenerateLicenseRequestResponse GenerateLicenseRequest(GenerateLicenseRequestRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GenerateLicenseRequest(request);
                }
            }
            catch (Exception ex)
            {
                return new GenerateLicenseRequestResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Takes no input. The blank line before the catch has no effect, and the handling matches
        /// the other operations.
        /// </summary>
        [OperationContract]
        public GetDbCompatibilityInfoResponse GetDbCompatibilityInfo()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetDbCompatibilityInfo();
                }
            }

            catch (Exception ex)
            {
                return new GetDbCompatibilityInfoResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        [OperationContract]
        public BizTalkLicenseCalculationResponse CalculateBizTalkLicense(string environmentId, string server)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return new BizTalkLicenseCalculationResponse();
                }
            }
            catch (Exception ex)
            {
                return new BizTalkLicenseCalculationResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The executing user is read inside the using block, after Impersonate has run, and is
        /// handed to the business layer as a separate argument next to the request.
        /// </summary>
        [OperationContract]
        public AdminServiceResponse MaintainUserAccessPolicy(MaintainUserAccessPolicyRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Any exception from GetExecutingUser is caught like one from the business
                    // call, so a failure to read the user also yields a failed
                    // AdminServiceResponse.
                    string executingUser = IdentityHelper.GetExecutingUser();
                    return AdminBusinessService.MaintainUserAccessPolicy(request, executingUser);
                }
            }
            catch (Exception ex)
            {
                return new AdminServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Both GetUserList and GetSuperUserList return GetUserListResponse, so a client cannot
        /// tell from the response type which list it got; this one is scoped by the given
        /// environment setting.
        /// </summary>
        [OperationContract]
        public GetUserListResponse GetUserList(BizTalkEnvironmentSetting setting)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetUserList(setting);
                }
            }
            catch (Exception ex)
            {
                return new GetUserListResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Takes no environment setting, unlike GetUserList.
        /// </summary>
        [OperationContract]
        public GetUserListResponse GetSuperUserList()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetSuperUserList();
                }
            }
            catch (Exception ex)
            {
                return new GetUserListResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// No user is passed in, so which user is checked is decided inside AdminBusinessService
        /// under the impersonation scope.
        /// </summary>
        [OperationContract]
        public IsSuperUserResponse IsSuperUser()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.IsSuperUser();
                }
            }
            catch (Exception ex)
            {
                return new IsSuperUserResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// As with IsSuperUser, the identity reported comes from the business layer's own lookup,
        /// because the method passes it nothing.
        /// </summary>
        [OperationContract]
        public GetCurrentUserResponse GetCurrentUser()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetCurrentUser();
                }
            }
            catch (Exception ex)
            {
                return new GetCurrentUserResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The contract operation is MaintainAdminUser, but the business method it calls is
        /// MaintainSuperUser.
        /// </summary>
        [OperationContract]
        public AdminServiceResponse MaintainAdminUser(MaintainAdminUserRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The executing user is read the same way and in the same order as in
                    // MaintainUserAccessPolicy: after impersonation starts and before the business
                    // call.
                    string executingUser = IdentityHelper.GetExecutingUser();
                    return AdminBusinessService.MaintainSuperUser(request, executingUser);
                }
            }
            catch (Exception ex)
            {
                return new AdminServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Reads the default access policy with no environment argument. Its counterpart
        /// UpdateDefaultUserAccessPolicy takes the UserAccessPolicy object directly.
        /// </summary>
        [OperationContract]
        public GetDefaultUserAccessPolicyResponse GetDefaultUserAccessPolicy()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetDefaultUserAccessPolicy();
                }
            }
            catch (Exception ex)
            {
                return new GetDefaultUserAccessPolicyResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        [OperationContract]
        public AdminServiceResponse UpdateDefaultUserAccessPolicy(UserAccessPolicy userAccessPolicy)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.UpdateDefaultUserAccessPolicy(userAccessPolicy);
                }
            }
            catch (Exception ex)
            {
                return new AdminServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Reads the BHM schedule for one environment. Update and Remove below take their own
        /// request types, and each returns only the base AdminServiceResponse.
        /// </summary>
        [OperationContract]
        public GetBHMScheduleResponse GetBHMSchedule(BizTalkEnvironmentSetting setting)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetBHMSchedule(setting);
                }
            }
            catch (Exception ex)
            {
                return new GetBHMScheduleResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        [OperationContract]
        public AdminServiceResponse UpdateBHMSchedule(UpdateBHMScheduleRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.UpdateBHMSchedule(request);
                }
            }
            catch (Exception ex)
            {
                return new AdminServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Passes the removal request unchanged to the business layer. Any exception it throws
        /// becomes a failed AdminServiceResponse.
        /// </summary>
        [OperationContract]
        public AdminServiceResponse RemoveBHMSchedule(RemoveBHMScheduleRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.RemoveBHMSchedule(request);
                }
            }
            catch (Exception ex)
            {
                return new AdminServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Takes no input and returns the monitoring services response built by the business layer.
        /// </summary>
        [OperationContract]
        public GetMonitoringServicesResponse GetMonitoringServices()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetMonitoringServices();
                }
            }
            catch (Exception ex)
            {
                return new GetMonitoringServicesResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// With two parameters, WCF's default wrapped style carries both monitoringServices and
        /// operation as elements of a single request message. They are forwarded together, so the
        /// business layer decides what each operation value does.
        /// </summary>
        [OperationContract]
        public ManageMonitoringServicesResponse ManageMonitoringServices(MonitoringServices monitoringServices, MonitoringServiceOperation operation)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.ManageMonitoringServices(monitoringServices, operation);
                }
            }
            catch (Exception ex)
            {
                return new ManageMonitoringServicesResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The contract name GetMonitoringServers returns a GetMonitoringServersHAResponse, so
        /// clients bind to that response type rather than one named after the operation.
        /// </summary>
        [OperationContract]
        public GetMonitoringServersHAResponse GetMonitoringServers()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetMonitoringServers();
                }
            }
            catch (Exception ex)
            {
                return new GetMonitoringServersHAResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Forwards the chosen MonitoringServer. The failure response uses the same type as the
        /// success response, so clients read both the same way.
        /// </summary>
        [OperationContract]
        public BringMonitoringServerActiveResponse BringMonitoringServerActive(MonitoringServer monitoringServer)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.BringMonitoringServerActive(monitoringServer);
                }
            }
            catch (Exception ex)
            {
                return new BringMonitoringServerActiveResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Reads the ESB exception database configuration for one environment.
        /// UpdateEsbExceptionDbConfig below writes it from its own request type.
        /// </summary>
        [OperationContract]
        public GetEsbExceptionDbConfigResponse GetEsbExceptionDbConfig(BizTalkEnvironmentSetting setting)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetEsbExceptionDbConfig(setting);
                }
            }
            catch (Exception ex)
            {
                return new GetEsbExceptionDbConfigResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        [OperationContract]
        public AdminServiceResponse UpdateEsbExceptionDbConfig(UpdateEsbExceptionDbConfigRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.UpdateEsbExceptionDbConfig(request);
                }
            }
            catch (Exception ex)
            {
                return new AdminServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Takes no input. ManageESBActionTypes below changes the same data through a request and
        /// returns only the base response.
        /// </summary>
        [OperationContract]
        public GetESBActionTypesResponse GetESBActionTypes()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetESBActionTypes();
                }
            }
            catch (Exception ex)
            {
                return new GetESBActionTypesResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        [OperationContract]
        public AdminServiceResponse ManageESBActionTypes(ManageESBActionTypesRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.ManageESBActionTypes(request);
                }
            }
            catch (Exception ex)
            {
                return new AdminServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
    }
}
