/*
 * Exposes administration operations over REST and hands each one to the admin business class,
 * which the alias at the top binds to the Main namespace. Every operation opens an impersonation
 * scope from the identity helper and forwards its input, either whole or unpacked from a request
 * wrapper. It then returns the business layer's response object unchanged. Failures are caught in
 * each method and turned into a new response of that operation's own type, with success false and
 * errors built by the exception helper; a few operations translate the exception first, and the
 * cache clear keeps no error text. The user-maintenance operations also resolve the executing user
 * inside the scope and pass it on. A second group of public methods builds sample request bodies
 * from fixed literals, new Guids, random numbers and the current time, and the class keeps no
 * fields, so no state is shared between calls.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Zalvofen.RenreTro.BusinessService;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.WCFContracts;
using System.ServiceModel.Web;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.WCFService.Utility;
using AdminBusinessService = Zalvofen.RenreTro.BusinessService.Main.AdminBusinessService;
using IdentityHelper = Zalvofen.RenreTro.WCFService.Utility.IdentityHelper;

namespace Zalvofen.RenreTro.WCFService.REST
{
    #region Service Admin

    /// <summary>
    /// REST admin endpoint. Each operation forwards to the business layer under the caller's
    /// impersonated identity. Any exception is turned into a response with success false, so no
    /// operation lets an exception reach the caller. Many operations share AdminServiceResponse as
    /// their reply.
    /// </summary>
    [ServiceBehavior(Namespace = "http://www.zalvofen.example/renretro/services/1.0")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class AdminService : IAdminService
    {  
        /// <summary>
        /// Returns the list of configured environments. If the call fails, the error text comes
        /// from the translation helper rather than the raw exception.
        /// </summary>
        public GetAllConfiguredEnvironmentsResponse GetAllConfiguredEnvironments()
        {
            try
            {
                // Every operation follows the same pattern. The business call runs inside the
                // impersonation scope, and disposing the context reverts the identity even when
                // the call throws. Because the using block sits inside the try, the catch always
                // runs under the service's own identity.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Returning from inside the using block still disposes the impersonation
                    // context before control leaves the method. The response object is therefore
                    // handed back after the identity has reverted, and nothing in it is changed at
                    // this layer.
                    return AdminBusinessService.GetAllConfiguredEnvironments();
                }
            }
            catch (Exception exp)
            {
                // The failure response carries only success false and the errors list. It has no
                // partial data.
                GetAllConfiguredEnvironmentsResponse response = new GetAllConfiguredEnvironmentsResponse { success = false };
                // Only the environment list and the environment add, update and sequence calls
                // pass the exception through this translation before building errors. The other
                // operations build errors straight from the raw exception.
                var e = Utility.ExceptionHelper.GetSqlLoginErrorDescription(exp);
                // CreateBaseErrors receives the translated value rather than exp itself, so the
                // errors list the caller sees holds whatever description the translation step
                // picked.
                response.errors = Utility.ExceptionHelper.CreateBaseErrors(e);
                // A failed call still returns a normal response object. Only the success flag and
                // the errors list tell the client that the environment list could not be read.
                return response;
            }
        }

        /// <summary>
        /// Adds an environment from the settings carried in the request context. The request is
        /// passed on whole and unchecked, so a null request or missing field is left to the
        /// business layer, and any exception it throws comes back as a failure response.
        /// </summary>
        public AdminServiceResponse AddEnvironment(AdminServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The business layer builds the success flag and errors of a normal reply, and
                    // they reach the caller untouched.
                    return AdminBusinessService.AddEnvironment(request);
                }
            }
            catch (Exception exp)
            {
                // A fresh response is created because the business call threw before it returned
                // one, so no partial result of the add is available to copy.
                AdminServiceResponse response = new AdminServiceResponse { success = false };
                // Same translation step as the environment list, so add failures are described
                // through GetSqlLoginErrorDescription before the errors are built.
                var e = Utility.ExceptionHelper.GetSqlLoginErrorDescription(exp);
                response.errors = Utility.ExceptionHelper.CreateBaseErrors(e);
                return response;
            }
        }

        /// <summary>
        /// Updates an existing environment from the request context. Like add, it forwards the
        /// request whole and reports failures through the translated error path rather than the raw
        /// exception.
        /// </summary>
        public AdminServiceResponse UpdateEnvironment(AdminServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The update runs inside the impersonation scope, so any resource the business
                    // layer touches is reached as the calling user rather than as the service's
                    // own identity.
                    return AdminBusinessService.UpdateEnvironment(request);
                }
            }
            catch (Exception exp)
            {
                // The failure reply is the shared AdminServiceResponse, the same type used by add,
                // delete and test, so clients read all four outcomes the same way.
                AdminServiceResponse response = new AdminServiceResponse { success = false };
                var e = Utility.ExceptionHelper.GetSqlLoginErrorDescription(exp);
                response.errors = Utility.ExceptionHelper.CreateBaseErrors(e);
                return response;
            }
        }

        /// <summary>
        /// Takes a BizTalkEnvironmentSettings collection instead of a request wrapper, and hands
        /// that collection to the business layer as is.
        /// </summary>
        public AdminServiceResponse UpdateEnvironmentSequence(BizTalkEnvironmentSettings settings)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // No context or caller reference travels with this call, because the settings
                    // collection is the only argument.
                    return AdminBusinessService.UpdateEnvironmentSequence(settings);
                }
            }
            catch (Exception exp)
            {
                AdminServiceResponse response = new AdminServiceResponse { success = false };
                // Sequence failures also pass through the translation step, which puts this
                // operation with the environment list, add and update.
                var e = Utility.ExceptionHelper.GetSqlLoginErrorDescription(exp);
                response.errors = Utility.ExceptionHelper.CreateBaseErrors(e);
                return response;
            }
        }

        /// <summary>
        /// Deletes the environment named in the request context. DeleteEnvironmentRequestSample
        /// shows that a body with only the id set is the expected shape.
        /// </summary>
        public AdminServiceResponse DeleteEnvironment(AdminServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The whole request goes through, so the business layer decides which fields
                    // of the context it needs for the delete.
                    return AdminBusinessService.DeleteEnvironment(request);
                }
            }
            catch (Exception exp)
            {
                // Delete builds its errors from the exception as thrown, without the translation
                // used by add and update.
                return new AdminServiceResponse { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Tests the connection for the environment in the request. A failed test that the business
        /// layer reports inside its response is returned as is; only a thrown exception reaches the
        /// catch below.
        /// </summary>
        public AdminServiceResponse TestEnvironmentConnection(AdminServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The test runs under the impersonated caller, so the connection attempt is
                    // made with that caller's identity, not the service account.
                    return AdminBusinessService.TestEnvironmentConnection(request);
                }
            }
            catch (Exception exp)
            {
                // Thrown failures here build errors from the raw exception, unlike add and update,
                // so the text may differ for the same underlying fault.
                return new AdminServiceResponse { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Takes a bare environment id string rather than a request object, so no context, name or
        /// caller reference is available to the business call.
        /// </summary>
        public AdminServiceResponse DisableEnvironment(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // This call goes through the fully qualified Main namespace, not the Rest
                    // AdminBusinessService that the other operations use.
                    return BusinessService.Main.AdminBusinessService.DisableEnvironment(environmentId);
                }
            }
            catch (Exception exp)
            {
                // The reply type is the shared AdminServiceResponse, so a disable failure looks
                // the same to a client as a delete or update failure.
                return new AdminServiceResponse { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Returns statistics for all environments at once; there is no id parameter, so the
        /// business layer decides which environments are included.
        /// </summary>
        public GetAllEnvironmentStatisticsInfoListResponse GetAllEnvironmentStatisticsInfoList()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The list response built by the business layer is returned untouched,
                    // including any per-environment content it chooses to fill.
                    return AdminBusinessService.GetAllEnvironmentStatisticsInfoList();
                }
            }
            catch (Exception exp)
            {
                // On failure the response carries no list at all, only success false and the
                // errors built from the exception.
                return new GetAllEnvironmentStatisticsInfoListResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Reports whether the managed services link is connected, using a value taken from the
        /// request headers rather than from the body.
        /// </summary>
        public IsManagedServicesConnectedResponse IsManagedServicesConnected()
        {
            // The header is read from the incoming request before impersonation begins, so it is
            // read under the service's own identity. A request without the header passes null on
            // to the business call.
            var sbConnection = WebOperationContext.Current.IncomingRequest.Headers["Service-Bus-Identity"];
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The header value is the only argument passed to the business layer, which
                    // receives null when the header is absent.
                    return AdminBusinessService.IsManagedServicesConnected(sbConnection);
                }
            }
            catch (Exception exp)
            {
                // A missing WebOperationContext would throw before the try, so only failures after
                // the header read are turned into this response.
                return new IsManagedServicesConnectedResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Lists the monitoring plugins the business layer knows about. The operation takes no
        /// input.
        /// </summary>
        public GetMonitoringPluginsResponse GetMonitoringPlugins()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The plugin list is produced entirely by the business layer under the
                    // caller's identity.
                    return AdminBusinessService.GetMonitoringPlugins();
                }
            }
            catch (Exception exp)
            {
                return new GetMonitoringPluginsResponse { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Stores the purge policies given in the collection. SetPurgingPolicyRequestSample shows
        /// one policy per monitoring module, each with a time unit and a length.
        /// </summary>
        public AdminServiceResponse SetPurgingPolicy(PurgePolicies purgePolicies)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The collection is passed on unchanged, so duplicate modules or empty
                    // collections are left to the business layer to handle.
                    return AdminBusinessService.SetPurgingPolicy(purgePolicies);
                }
            }
            catch (Exception exp)
            {
                return new AdminServiceResponse { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Reads back the stored purge policies; the operation takes no environment id.
        /// </summary>
        public GetPurgingPolicyResponse GetPurgingPolicy()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetPurgingPolicy();
                }
            }
            catch (Exception exp)
            {
                return new GetPurgingPolicyResponse { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Changes a polling interval from the request object, which is forwarded whole without
        /// reading any of its fields here.
        /// </summary>
        public AdminServiceResponse ManagePollingInterval(ManagePollingIntervalRequest pollingIntervalRequest)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.ManagePollingInterval(pollingIntervalRequest);
                }
            }
            catch (Exception exp)
            {
                return new AdminServiceResponse { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// The environment id arrives as a plain string and is forwarded without parsing, so an
        /// empty or unknown id is handled, if at all, by the business layer.
        /// </summary>
        public GetPollingIntervalResponse GetPollingInterval(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetPollingInterval(environmentId);
                }
            }
            catch (Exception exp)
            {
                return new GetPollingIntervalResponse { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// The operation name and the business method name differ: this operation calls
        /// GetRenreTroInfoResponse on the business class.
        /// </summary>
        public GetRenreTroInfoResponse GetRenreTroInfo()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetRenreTroInfoResponse();
                }
            }
            catch (Exception exp)
            {
                return new GetRenreTroInfoResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Reads the latest version information through the business layer; no input is needed.
        /// </summary>
        public GetRenreTroLatestVersionInfoResponse GetRenreTroLatestVersionInfo()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetRenreTroLatestVersionInfo();
                }
            }
            catch (Exception exp)
            {
                return new GetRenreTroLatestVersionInfoResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Fetches the to-do list for one environment, identified by the id string passed through
        /// unchanged.
        /// </summary>
        public GetRenreTroToDoListResponse GetRenreTroToDoList(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetRenreTroToDoList(environmentId);
                }
            }
            catch (Exception exp)
            {
                return new GetRenreTroToDoListResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Produces a licence request from the given details. GenerateLicenseRequestSample shows a
        /// non-production body with a generated environment id.
        /// </summary>
        public GenerateLicenseRequestResponse GenerateLicenseRequest(GenerateLicenseRequestRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The request object is forwarded whole, including its context, company and
                    // environment type.
                    return AdminBusinessService.GenerateLicenseRequest(request);
                }
            }
            catch (Exception exp)
            {
                return new GenerateLicenseRequestResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Reads the database compatibility information; the operation has no parameters.
        /// </summary>
        public GetDbCompatibilityInfoResponse GetDbCompatibilityInfo()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetDbCompatibilityInfo();
                }
            }
            catch (Exception exp)
            {
                return new GetDbCompatibilityInfoResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Returns the time zones and date-time formats offered by the business layer; nothing is
        /// filtered here.
        /// </summary>
        public GetTimeZonesAndDateTimeFormatsResponse GetTimeZonesAndDateTimeFormats()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetTimeZonesAndDateTimeFormats();
                }
            }
            catch (Exception exp)
            {
                return new GetTimeZonesAndDateTimeFormatsResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Reads the configured system regional setting, without an environment id.
        /// </summary>
        public GetConfiguredSystemRegionalSettingResponse GetConfiguredSystemRegionalSetting()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetConfiguredSystemRegionalSetting();
                }
            }
            catch (Exception exp)
            {
                return new GetConfiguredSystemRegionalSettingResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) }; 
            }
        }

        /// <summary>
        /// Reads the system-wide global properties. ManageGlobalProperties is the matching write
        /// operation.
        /// </summary>
        public GetSystemGlobalPropertiesResponse GetSystemGlobalProperties()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetSystemGlobalProperties();
                }
            }
            catch (Exception exp)
            {
                return new GetSystemGlobalPropertiesResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Writes global properties from a name-value list. NameValueListSample shows the shape of
        /// such a list.
        /// </summary>
        public ManageGlobalPropertiesResponse ManageGlobalProperties(NameValueList nameValueList)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The list is passed on whole, so its order and any repeated names reach the
                    // business layer unchanged.
                    return AdminBusinessService.ManageGlobalProperties(nameValueList);
                }
            }
            catch (Exception exp)
            {
                return new ManageGlobalPropertiesResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Runs the initial onboarding step through the business layer. It takes no input.
        /// </summary>
        public InitialOnboardingResponse InitialOnboarding()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.InitialOnboarding();
                }
            }
            catch (Exception exp)
            {
                return new InitialOnboardingResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Returns the API authentication documentation built by the business layer.
        /// </summary>
        public GetApiAuthDocumentationResponse GetApiAuthDocumentation()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetApiAuthDocumentation();
                }
            }
            catch (Exception exp)
            {
                return new GetApiAuthDocumentationResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Clears the cache through the business layer and returns the shared AdminServiceResponse.
        /// </summary>
        public AdminServiceResponse ClearCache()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // A response built by the business call is returned as is; only a thrown
                    // exception leads to the bare failure response below.
                    return AdminBusinessService.ClearCache();
                }
            }
            catch (Exception)
            {
                // The exception is swallowed here. The caller gets success false and an empty
                // errors list, so it cannot tell why the cache clear failed.
                return new AdminServiceResponse() { success = false };
            }
        }

        /// <summary>
        /// Calculates licence figures for one environment, given as an id string.
        /// </summary>
        public BizTalkLicenseCalculationResponse CalculateBizTalkLicense(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.CalculateBizTalkLicense(environmentId);
                }
            }
            catch (Exception exp)
            {
                return new BizTalkLicenseCalculationResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Reads the profile for one environment, identified by its id.
        /// </summary>
        public GetProfileResponse GetProfile(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetProfile(environmentId);
                }
            }
            catch (Exception exp)
            {
                return new GetProfileResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Takes no id, so which user's profile comes back is left to the business layer running
        /// under the impersonated caller.
        /// </summary>
        public GetUserProfileResponse GetUserProfile()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetUserProfile();
                }
            }
            catch (Exception exp)
            {
                return new GetUserProfileResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Writes the given user profile. UserProfileSample shows a filled-in body with names,
        /// formats and a time zone.
        /// </summary>
        public UpdateUserProfileResponse UpdateUserProfile(UserProfile userProfile)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.UpdateUserProfile(userProfile);
                }
            }
            catch (Exception exp)
            {
                return new UpdateUserProfileResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Reads the system profile for one environment by id.
        /// </summary>
        public GetSystemProfileResponse GetSystemProfile(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetSystemProfile(environmentId);
                }
            }
            catch (Exception exp)
            {
                return new GetSystemProfileResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Changes the system profile from the request. MaintainSystemProfileRequestSample shows an
        /// Update body with every access flag set.
        /// </summary>
        public MaintainSystemProfileResponse MaintainSystemProfile(MaintainSystemProfileRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.MaintainSystemProfile(request);
                }
            }
            catch (Exception exp)
            {
                return new MaintainSystemProfileResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Lists the users for one environment, identified by id.
        /// </summary>
        public GetUserListResponse GetUserList(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetUserList(environmentId);
                }
            }
            catch (Exception exp)
            {
                return new GetUserListResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Shares GetUserListResponse with GetUserList, so clients can parse the super user list
        /// with the same type.
        /// </summary>
        public GetUserListResponse GetSuperUserList()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetSuperUserList();
                }
            }
            catch (Exception exp)
            {
                return new GetUserListResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Asks whether the calling user is a super user. The answer is worked out by the business
        /// layer under the impersonated identity.
        /// </summary>
        public IsSuperUserResponse IsSuperUser()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.IsSuperUser();
                }
            }
            catch (Exception exp)
            {
                return new IsSuperUserResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Returns the current user as seen by the business layer inside the impersonation scope.
        /// </summary>
        public GetCurrentUserResponse GetCurrentUser()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetCurrentUser();
                }
            }
            catch (Exception exp)
            {
                return new GetCurrentUserResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Reads the default user access policy; no input is needed.
        /// </summary>
        public GetDefaultUserAccessPolicyResponse GetDefaultUserAccessPolicy()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetDefaultUserAccessPolicy();
                }
            }
            catch (Exception exp)
            {
                return new GetDefaultUserAccessPolicyResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Adds or changes a user access policy. MaintainUserAccessPolicyRequestSample shows an Add
        /// for a single user.
        /// </summary>
        public AdminServiceResponse MaintainUserAccessPolicy(MaintainUserAccessPolicyRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    #region User Executing operation
                    // The executing user is resolved inside the impersonated scope and passed
                    // explicitly, so the business layer can record or check who made the change.
                    string executingUser = IdentityHelper.GetExecutingUser();
                    #endregion User Executing operation

                    // The request and the executing user travel as two separate arguments into the
                    // business call.
                    return AdminBusinessService.MaintainUserAccessPolicy(request, executingUser);
                }
            }
            catch (Exception exp)
            {
                return new AdminServiceResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Adds or changes an admin user. MaintainAdminUserRequestSample shows an Add with a
        /// domain, user name and identity.
        /// </summary>
        public AdminServiceResponse MaintainAdminUser(MaintainAdminUserRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    #region User Executing operation
                    // The executing user is passed along with the request. The business layer
                    // receives it as a separate argument, not inside the request.
                    string executingUser = IdentityHelper.GetExecutingUser();
                    #endregion User Executing operation

                    // As with the access policy call, the executing user resolved above goes along
                    // with the request.
                    return AdminBusinessService.MaintainAdminUser(request, executingUser);
                }
            }
            catch (Exception exp)
            {
                return new AdminServiceResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }

        }

        /// <summary>
        /// Switches the role of a user from the request, together with the executing user.
        /// </summary>
        public AdminServiceResponse SwitchUserRole(SwitchUserRoleRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    #region User Executing operation
                    // Role switches carry the executing user in the same way as the other
                    // user-maintenance calls.
                    string executingUser = IdentityHelper.GetExecutingUser();
                    #endregion User Executing operation

                    // The switch runs inside the impersonation scope, so both the lookup of the
                    // executing user and the business call see the caller's identity.
                    return AdminBusinessService.SwitchUserRole(request, executingUser);
                }
            }
            catch (Exception exp)
            {
                return new AdminServiceResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Replaces the default access policy with the given one.
        /// UpdateDefaultUserAccessPolicyRequestSample returns the same sample policy used by the
        /// maintain request.
        /// </summary>
        public AdminServiceResponse UpdateDefaultUserAccessPolicy(UserAccessPolicy userAccessPolicy)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.UpdateDefaultUserAccessPolicy(userAccessPolicy);
                }
            }
            catch (Exception exp)
            {
                return new AdminServiceResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Lists the stored user access policies; the operation takes no input.
        /// </summary>
        public GetStoredUserAccessPoliciesResponse GetStoredUserAccessPolicies()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetStoredUserAccessPolicies();
                }
            }
            catch (Exception exp)
            {
                return new GetStoredUserAccessPoliciesResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }


        /// <summary>
        /// Creates or changes a custom user template from the request and returns the business
        /// layer's ManageCustomUserTemplateResponse.
        /// </summary>
        public ManageCustomUserTemplateResponse ManageCustomUserTemplate(ManageCustomUserTemplateRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    #region User Executing operation
                    string executingUser = IdentityHelper.GetExecutingUser();
                    #endregion User Executing operation

                    return AdminBusinessService.ManageCustomUserTemplate(request);
                }
            }
            catch (Exception exp)
            {
                return new ManageCustomUserTemplateResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }

        }

        /// <summary>
        /// Deletes a custom user template named by the request and returns
        /// DeleteCustomUserTemplateResponse.
        /// </summary>
        public DeleteCustomUserTemplateResponse DeleteCustomUserTemplate(DeleteCustomUserTemplateRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    #region User Executing operation
                    string executingUser = IdentityHelper.GetExecutingUser();
                    #endregion User Executing operation

                    return AdminBusinessService.DeleteCustomUserTemplate(request);
                }
            }
            catch (Exception exp)
            {
                return new DeleteCustomUserTemplateResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }

        }

        /// <summary>
        /// Reads the health monitor schedule for one environment by id.
        /// </summary>
        public GetBHMScheduleResponse GetBHMSchedule(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetBHMSchedule(environmentId);
                }
            }
            catch (Exception exp)
            {
                return new GetBHMScheduleResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Stores a health monitor schedule. UpdateBHMScheduleRequestSample builds a body with
        /// days, hours and a tool directory.
        /// </summary>
        public AdminServiceResponse UpdateBHMSchedule(UpdateBHMScheduleRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.UpdateBHMSchedule(request);
                }
            }
            catch (Exception exp)
            {
                return new AdminServiceResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Removes the schedule described by the request. Like the update, failures use the shared
        /// AdminServiceResponse.
        /// </summary>
        public AdminServiceResponse RemoveBHMSchedule(RemoveBHMScheduleRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.RemoveBHMSchedule(request);
                }
            }
            catch (Exception exp)
            {
                return new AdminServiceResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Lists the monitoring services; no input is needed.
        /// </summary>
        public GetMonitoringServicesResponse GetMonitoringServices()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The service list comes straight from the business layer under the caller's
                    // identity.
                    return AdminBusinessService.GetMonitoringServices();
                }
            }
            catch (Exception exp)
            {
                return new GetMonitoringServicesResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Applies one operation to a set of monitoring services.
        /// ManageMonitoringServicesRequestSample shows a Stop on a single service.
        /// </summary>
        public ManageMonitoringServicesResponse ManageMonitoringServices(ManageMonitoringServicesRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The request is dereferenced inside the try. A null request raises a
                    // NullReferenceException that the catch turns into an error response.
                    return AdminBusinessService.ManageMonitoringServices(request.services, request.operation);
                }
            }
            catch (Exception exp)
            {
                return new ManageMonitoringServicesResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Returns GetMonitoringServersHAResponse; the operation name and the response name differ.
        /// </summary>
        public GetMonitoringServersHAResponse GetMonitoringServers()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetMonitoringServers();
                }
            }
            catch (Exception exp)
            {
                return new GetMonitoringServersHAResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Takes the server object directly, not the BringMonitoringServerActiveRequest wrapper.
        /// BringMonitoringServerActiveRequestSample returns the same shape with only an id set.
        /// </summary>
        public BringMonitoringServerActiveResponse BringMonitoringServerActive(MonitoringServer monitoringServer)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The server object is forwarded unchanged, so a missing id is left to the
                    // business layer.
                    return AdminBusinessService.BringMonitoringServerActive(monitoringServer);
                }
            }
            catch (Exception exp)
            {
                return new BringMonitoringServerActiveResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Reads the ESB exception database configuration for one environment by id.
        /// </summary>
        public GetEsbExceptionDbConfigResponse GetEsbExceptionDbConfig(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetEsbExceptionDbConfig(environmentId);
                }
            }
            catch (Exception exp)
            {
                return new GetEsbExceptionDbConfigResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Writes the ESB exception database configuration from the request.
        /// UpdateEsbExceptionDbConfigRequestSample shows a body with a connection string and two
        /// endpoint addresses.
        /// </summary>
        public AdminServiceResponse UpdateEsbExceptionDbConfig(UpdateEsbExceptionDbConfigRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.UpdateEsbExceptionDbConfig(request);
                }
            }
            catch (Exception exp)
            {
                return new AdminServiceResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Checks the ESB portal settings in the request and returns
        /// ValidateEsbPortalSettingResponse.
        /// </summary>
        public ValidateEsbPortalSettingResponse ValidateEsbPortalSetting(ValidateEsbPortalSettingRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.ValidateEsbPortalSetting(request);
                }
            }
            catch (Exception exp)
            {
                return new ValidateEsbPortalSettingResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Lists the ESB action types; no input is needed.
        /// </summary>
        public GetESBActionTypesResponse GetESBActionTypes()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetESBActionTypes();
                }
            }
            catch (Exception exp)
            {
                return new GetESBActionTypesResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Changes the ESB action types from the request, returning the shared
        /// AdminServiceResponse.
        /// </summary>
        public AdminServiceResponse ManageESBActionTypes(ManageESBActionTypesRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.ManageESBActionTypes(request);
                }
            }
            catch (Exception exp)
            {
                return new AdminServiceResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Changes the service bus registration. MaintainServiceBusRegistrationRequestSample shows
        /// an Update with the registration enabled.
        /// </summary>
        public AdminServiceResponse MaintainServiceBusRegistration(MaintainServiceBusRegistrationRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.MaintainServiceBusRegistration(request);
                }
            }
            catch (Exception exp)
            {
                return new AdminServiceResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Reads the current service bus registration; the operation takes no input.
        /// </summary>
        public GetServiceBusRegistrationResponse GetServiceBusRegistration()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetServiceBusRegistration();
                }
            }
            catch (Exception exp)
            {
                return new GetServiceBusRegistrationResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Lists the service bus listeners as the business layer reports them.
        /// </summary>
        public GetServiceBusListenersResponse GetServiceBusListeners()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetServiceBusListeners();
                }
            }
            catch (Exception exp)
            {
                return new GetServiceBusListenersResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Lists licence activations; no environment id is passed.
        /// </summary>
        public GetLicenseActivationsResponse GetLicenseActivations()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetLicenseActivations();
                }
            }
            catch (Exception exp)
            {
                return new GetLicenseActivationsResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Activates a licence from the request. LicenseActivationRequestSample shows an automatic
        /// activation body for one environment.
        /// </summary>
        public LicenseActivationResponse LicenseActivation(LicenseActivationRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The request goes through whole, so the choice between manual and automatic
                    // activation is read by the business layer from isManualActivation.
                    return AdminBusinessService.LicenseActivation(request);
                }
            }
            catch (Exception exp)
            {
                return new LicenseActivationResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Deactivates a licence from the request, returning LicenseDeactivationResponse.
        /// </summary>
        public LicenseDeactivationResponse LicenseDeactivation(LicenseDeactivationRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.LicenseDeactivation(request);
                }
            }
            catch (Exception exp)
            {
                return new LicenseDeactivationResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Removes a licence activation named by the request.
        /// </summary>
        public RemoveLicenseActivationResponse RemoveLicenseActivation(RemoveLicenseActivationRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.RemoveLicenseActivation(request);
                }
            }
            catch (Exception exp)
            {
                return new RemoveLicenseActivationResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Submits a manual licence activation from the request, returning
        /// SubmitManualLicenseActivationResponse.
        /// </summary>
        public SubmitManualLicenseActivationResponse SubmitManualLicenseActivation(SubmitManualLicenseActivationRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.SubmitManualLicenseActivation(request);
                }
            }
            catch (Exception exp)
            {
                return new SubmitManualLicenseActivationResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Lists the external integration widgets; no input is needed.
        /// </summary>
        public GetExternalIntegrationWidgetListResponse GetExternalIntegrationWidgetList()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetExternalIntegrationWidgetList();
                }
            }
            catch (Exception exp)
            {
                return new GetExternalIntegrationWidgetListResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Reads one widget by id. GetExternalIntegrationWidgetScript takes the same id to return
        /// the widget's script.
        /// </summary>
        public GetExternalIntegrationWidgetResponse GetExternalIntegrationWidget(string widgetId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetExternalIntegrationWidget(widgetId);
                }
            }
            catch (Exception exp)
            {
                return new GetExternalIntegrationWidgetResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Returns the script for the widget id given, through a separate business call from the
        /// widget read above.
        /// </summary>
        public GetExternalIntegrationWidgetScriptResponse GetExternalIntegrationWidgetScript(string widgetId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetExternalIntegrationWidgetScript(widgetId);
                }
            }
            catch (Exception exp)
            {
                return new GetExternalIntegrationWidgetScriptResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Creates a widget from SaveExternalWidgetRequest, the same request type the update
        /// operation uses.
        /// </summary>
        public CreateExternalIntegrationWidgetResponse CreateExternalIntegrationWidget(SaveExternalWidgetRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.CreateExternalIntegrationWidget(request);
                }
            }
            catch (Exception exp)
            {
                return new CreateExternalIntegrationWidgetResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Updates a widget from the same SaveExternalWidgetRequest shape as create, but returns
        /// UpdateExternalIntegrationWidgetResponse.
        /// </summary>
        public UpdateExternalIntegrationWidgetResponse UpdateExternalIntegrationWidget(SaveExternalWidgetRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.UpdateExternalIntegrationWidget(request);
                }
            }
            catch (Exception exp)
            {
                return new UpdateExternalIntegrationWidgetResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Deletes the widget passed as an object rather than by id.
        /// </summary>
        public DeleteExternalIntegrationWidgetResponse DeleteExternalIntegrationWidget(ExternalIntegrationWidget widget)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.DeleteExternalIntegrationWidget(widget);
                }
            }
            catch (Exception exp)
            {
                return new DeleteExternalIntegrationWidgetResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Lists all external integration placeholders; no input is needed.
        /// </summary>
        public GetExternalIntegrationPlaceHolderListResponse GetExternalIntegrationPlaceHolderList()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetExternalIntegrationPlaceHolderList();
                }
            }
            catch (Exception exp)
            {
                return new GetExternalIntegrationPlaceHolderListResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Returns placeholders for the given keys. The array is forwarded unchanged, so a null or
        /// empty array is handled by the business layer.
        /// </summary>
        public GetRequiredExternalIntegrationPlaceHolderListResponse GetRequiredExternalIntegrationPlaceHolderList(string[] keys)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetRequiredExternalIntegrationPlaceHolderList(keys);
                }
            }
            catch (Exception exp)
            {
                return new GetRequiredExternalIntegrationPlaceHolderListResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Creates a placeholder from the object given. Update and delete take the same
        /// ExternalIntegrationPlaceHolder type.
        /// </summary>
        public CreateExternalIntegrationPlaceHolderResponse CreateExternalIntegrationPlaceHolder(ExternalIntegrationPlaceHolder placeholder)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.CreateExternalIntegrationPlaceHolder(placeholder);
                }
            }
            catch (Exception exp)
            {
                return new CreateExternalIntegrationPlaceHolderResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Updates the placeholder passed in, returning
        /// UpdateExternalIntegrationPlaceHolderResponse.
        /// </summary>
        public UpdateExternalIntegrationPlaceHolderResponse UpdateExternalIntegrationPlaceHolder(ExternalIntegrationPlaceHolder placeholder)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.UpdateExternalIntegrationPlaceHolder(placeholder);
                }
            }
            catch (Exception exp)
            {
                return new UpdateExternalIntegrationPlaceHolderResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Deletes the placeholder passed in as an object, not by key.
        /// </summary>
        public DeleteExternalIntegrationPlaceHolderResponse DeleteExternalIntegrationPlaceHolder(ExternalIntegrationPlaceHolder placeholder)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.DeleteExternalIntegrationPlaceHolder(placeholder);
                }
            }
            catch (Exception exp)
            {
                return new DeleteExternalIntegrationPlaceHolderResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Creates a cloud subscription record from the object given. Update and delete share the
        /// AzureSubscriptionResponse reply type.
        /// </summary>
        public AzureSubscriptionResponse CreateAzureSubscription(AzureSubscription subscription)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.CreateAzureSubscription(subscription);
                }
            }
            catch (Exception exp)
            {
                return new AzureSubscriptionResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Updates the subscription passed in; the reply type is the same as for create.
        /// </summary>
        public AzureSubscriptionResponse UpdateAzureSubscription(AzureSubscription subscription)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.UpdateAzureSubscription(subscription);
                }
            }
            catch (Exception exp)
            {
                return new AzureSubscriptionResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Deletes the subscriptions held by the request wrapper, returning the same
        /// AzureSubscriptionResponse as create and update.
        /// </summary>
        public AzureSubscriptionResponse DeleteAzureSubscriptions(DeleteAzureSubscriptionRequest subscriptions)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Only the inner subscriptions collection goes to the business layer. A null
                    // wrapper becomes an error response through the catch.
                    return AdminBusinessService.DeleteAzureSubscriptions(subscriptions.subscriptions);
                }
            }
            catch (Exception exp)
            {
                return new AzureSubscriptionResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Lists subscriptions for one environment, identified by its id string.
        /// </summary>
        public GetAzureSubscriptionResponse GetAzureSubscriptionList(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetAzureSubscriptionList(environmentId);
                }
            }
            catch (Exception exp)
            {
                return new GetAzureSubscriptionResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Returns only the subscriptions enabled for monitoring, using the same
        /// GetAzureSubscriptionResponse as the full list.
        /// </summary>
        public GetAzureSubscriptionResponse GetAzureSubscriptionsEnabledForMonitoring(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetAzureSubscriptionsEnabledForMonitoring(environmentId);
                }
            }
            catch (Exception exp)
            {
                return new GetAzureSubscriptionResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        #region Request Sample Objects

        /// <summary>
        /// Builds the shared sample context. The caller reference is fixed, and the four arguments
        /// are copied unchanged into the environment settings.
        /// </summary>
        private static BaseRequestContext GetSampleBaseRequestContext(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName)
        {
            // Only the five members named here are set; any other member of the context or
            // settings keeps whatever its constructor gives it.
            return new BaseRequestContext
            {
                callerReference = "SAMPLE_REFERENCE",
                environmentSettings = new BizTalkEnvironmentSetting
                {
                    id = environmentId,
                    mgmtDbName = mgmtDbName,
                    mgmtDbSqlInstanceName = mgmtDbSqlInstanceName,
                    name = name
                }
            };

        }

        /// <summary>
        /// Add, test and update all use this same sample shape: a request whose only member is the
        /// sample context.
        /// </summary>
        private static AdminServiceRequest GetSampleAdminServiceRequest(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName)
        {
            // No operation or extra field is set, so the request differs between add, test and
            // update only in the arguments passed.
            return new AdminServiceRequest
            {
                context = GetSampleBaseRequestContext(environmentId, name, mgmtDbName, mgmtDbSqlInstanceName)
            };
        }

        /// <summary>
        /// Returns an add body that echoes the four arguments, for example an id of E1 and a name
        /// of Dev give a context whose settings carry E1 and Dev.
        /// </summary>
        public AdminServiceRequest AddEnvironmentRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName)
        {
            return GetSampleAdminServiceRequest(environmentId, name, mgmtDbName, mgmtDbSqlInstanceName);
        }

        /// <summary>
        /// Returns the same shape as the add sample, since a connection test reads the same
        /// environment settings.
        /// </summary>
        public AdminServiceRequest TestEnvironmentConnectionRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName)
        {
            return GetSampleAdminServiceRequest(environmentId, name, mgmtDbName, mgmtDbSqlInstanceName);
        }

        /// <summary>
        /// Returns the same shape as the add and test samples, built from the four arguments.
        /// </summary>
        public AdminServiceRequest UpdateEnvironmentRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName)
        {
            return GetSampleAdminServiceRequest(environmentId, name, mgmtDbName, mgmtDbSqlInstanceName);
        }

        /// <summary>
        /// A delete sample needs only the environment id. Name and database fields are left unset.
        /// </summary>
        public AdminServiceRequest DeleteEnvironmentRequestSample(string environmentId)
        {
            // Uses the caller reference REST-SAMPLE, which differs from the SAMPLE_REFERENCE set
            // by the shared context builder.
            AdminServiceRequest response = new AdminServiceRequest
            {
                context = new BaseRequestContext
                {
                    callerReference = "REST-SAMPLE",
                    environmentSettings = new BizTalkEnvironmentSetting()
                    {
                        id = environmentId
                    }
                }
            };
            // Only the id is set on the settings; name, database name and instance name stay at
            // their defaults.
            return response;
        }

        /// <summary>
        /// Builds a purge policy collection in code, with no environment context or input
        /// arguments.
        /// </summary>
        public PurgePolicies SetPurgingPolicyRequestSample()
        {
            // One policy per monitoring module. Each pairs a time unit with a length, so MonitoringLogState
            // at Week with 5 means data older than five weeks.
            PurgePolicy messageBoxPolicy = new PurgePolicy { monitoringModule = MonitoringModule.BizTalkHealthMonitor, timeUnit = TimeUnit.Week, timeLength = 1 };
            // Alert notification pairs Month with a length of 1.
            PurgePolicy alarmsPolicy = new PurgePolicy { monitoringModule = MonitoringModule.AlertNotification, timeUnit = TimeUnit.Month, timeLength = 1 };
            PurgePolicy logsPolicy = new PurgePolicy { monitoringModule = MonitoringModule.MonitoringLogState, timeUnit = TimeUnit.Week, timeLength = 5 };
            // Process monitoring uses the shortest unit in the sample, a single Day.
            PurgePolicy dataMonitoringPolicy = new PurgePolicy { monitoringModule = MonitoringModule.ProcessMonitoring, timeUnit = TimeUnit.Day, timeLength = 1 };
            // The policies are added in a fixed order, one per module, and no module appears
            // twice.
            PurgePolicies purgePolicies = new PurgePolicies();
            purgePolicies.Add(messageBoxPolicy);
            purgePolicies.Add(alarmsPolicy);
            purgePolicies.Add(logsPolicy);
            purgePolicies.Add(dataMonitoringPolicy);
            // The collection holds four policies, in the order they were added.
            return purgePolicies;
        }

        /// <summary>
        /// Builds a licence request body with a company name and a non-production environment type.
        /// </summary>
        public GenerateLicenseRequestRequest GenerateLicenseRequestSample()
        {
            // A new Guid is generated on every call, so the sample environment id differs each
            // time.
            GenerateLicenseRequestRequest request = new GenerateLicenseRequestRequest()
            {
                context = GetSampleBaseRequestContext(Guid.NewGuid().ToString(), "environment", "mgmtDb", "mgmtSql"),
                company = "Zalvofen",
                environmentType = LicenseRequestEnvrionmentType.NonProduction,
            };
            // The context names the environment, management database and SQL instance with the
            // literal strings environment, mgmtDb and mgmtSql.
            return request;
        }

        /// <summary>
        /// Each entry puts the setting name in PropValue and the setting value in PropKey, for
        /// example PropValue CUSTOM_SQL_MAX_ROW_COUNT with PropKey 300.
        /// </summary>
        public NameValueList NameValueListSample()
        {
            NameValueList nameValuelist = new NameValueList 
            { 
                new NameValue { PropValue = "CUSTOM_SQL_MAX_ROW_COUNT", PropKey = "300"}, 
                new NameValue { PropValue = "MAX_MATCHES_LIST", PropKey = "10,20,30"},
                new NameValue { PropValue = "SYSTEM_TIME_ZONE_ID", PropKey = "GMT Standard Time"},
                new NameValue { PropValue = "SYSTEM_DATE_TIME_FORMAT", PropKey = "dd MMMM yyyy HH:mm:ss"}
            };
            // Four entries are returned, in the order written.
            return nameValuelist;
        }

        /// <summary>
        /// The sample policy grants only two access rights, the message box viewer and the
        /// throttling analyser. Every other flag is false, and the list names two applications.
        /// </summary>
        private static UserAccessPolicy GetSampleUserAccessPolicy()
        {
            // Every flag is set explicitly, so the sample shows each member a client can send, not
            // only the two that are true.
            return new UserAccessPolicy
            {
                applicationList =
                    new uapApplicationList { "BizTalk Application 1", "BizTalk.System" },
                canAccessTopology = false,
                canAccessAEV = false,
                canAccessGlobalQuery = false,
                canAccessAuditData = false,
                canAccessBAM = false,
                canAccessPlatformSettings = false,
                canAccessMBV = true,
                canAccessSqlInstance = false,
                canOperateHostInstances = false,
                canOperateApplications = false,
                canOperateServiceInstances = false,
                canEditKnowledgebase = false,
                canViewMessageDetails = false,
                canViewTrackingData = false,
                canViewAlertHistory = false,
                canAccessCusomSQLQuery = false,
                canAccessMonitoringDashboard = false,
                canAccessESBPortal = false,
                canAccessThrottlingAnalyser = true,
                canAccessBackupDRVisualizer = false,
                canResubmitESBMessage = false,
                canAccessMonitoringSection = false,
                canAccessOperationSection = false,
                canAccessHosts = false,
                canAccessHostInstances = false,
                canAccessMessageBox = false,
                canAccessAdapters = false,
                canAccessBizTalkServers = false,
                canCreateMapMonitoringAlarms = false,
                canAccessDataMonitoring = false,
                canAccessDataMonitoringDashboard = false,
                canAccessAnalyticSection = false,
                canAccessAnalyticMessageFlow = false,
                canAccessRuleEngine = false,
                canAccessRulesEditor = false
            };
        }

        /// <summary>
        /// Builds an Add request for a single user, not a role, with a context carrying only the
        /// environment id.
        /// </summary>
        public MaintainUserAccessPolicyRequest MaintainUserAccessPolicyRequestSample(string environmentId)
        {
            // domain takes Environment.MachineName, so the sample body differs from one server to
            // another.
            MaintainUserAccessPolicyRequest request = new MaintainUserAccessPolicyRequest
            {
                context = new BaseRequestContext
                {
                    callerReference = "REST-SAMPLE",
                    environmentSettings = new BizTalkEnvironmentSetting()
                    {
                        id = environmentId
                    }
                },
                domain = Environment.MachineName,
                isRole = false,
                userName = "sample.user",
                operation = UserAccessPolicyOperation.Add,
                serviceBusIdentity = "sample.user@tenant.example",
                userAccessPolicy = GetSampleUserAccessPolicy()
            };
            // The policy comes from the shared sample builder, the same one used for the default
            // policy sample.
            return request;
        }

        /// <summary>
        /// Uses the same user name, identity and machine domain as the access policy sample, but
        /// has no environment context.
        /// </summary>
        public MaintainAdminUserRequest MaintainAdminUserRequestSample()
        {
            MaintainAdminUserRequest request = new MaintainAdminUserRequest()
            {
                domainName = Environment.MachineName,
                isRole = false,
                operation = AdminUserOperation.Add,
                userName = "sample.user",
                serviceBusIdentity = "sample.user@tenant.example"
            };
            // The request is an Add on a single user, since isRole is false.
            return request;
        }

        /// <summary>
        /// Returns the shared sample policy without a request wrapper, because the default policy
        /// operation takes the policy directly.
        /// </summary>
        public UserAccessPolicy UpdateDefaultUserAccessPolicyRequestSample()
        {
            return GetSampleUserAccessPolicy();
        }

        private static KnowledgebaseArticle GetSampleKBArticle()
        {
            // The modified timestamp is taken at call time and converted to a UTC string by the
            // extension method.
            return new KnowledgebaseArticle
            {
                title = "some title",
                article = "<html><body><b>This is a test</b> document</body></html>",
                lastModifiedDateTime = DateTime.Now.ConvertToUTCDateTimeString(),
                lastModifiedDomain = Environment.MachineName,
                lastModifiedUser = "sample.user"
            };
        }

        /// <summary>
        /// Unlike GetSampleKBArticle, this article has no title set.
        /// </summary>
        private static UpdateKnowledgebaseArticleRequest GetSampleUpdateKnowledgebaseArticleRequest()
        {
            KnowledgebaseArticle kbArticle = new KnowledgebaseArticle
            {
                article = "<html><body><b>This is a test</b> document</body></html>",
                lastModifiedDateTime = DateTime.Now.ConvertToUTCDateTimeString(),
                lastModifiedDomain = Environment.MachineName,
                lastModifiedUser = "sample.user"
            };
            // sourceId is a random number from 0 to 3999, because Random.Next(4000) excludes its
            // upper bound.
            UpdateKnowledgebaseArticleRequest result = new UpdateKnowledgebaseArticleRequest()
            {
                article = kbArticle,
                operation = KnowledgebaseOperation.Add,
                sourceType = KnowledgebaseSourceType.EventLog,
                sourceId = (new Random()).Next(4000).ToString()
            };
            // The request is an Add on the EventLog source type.
            return result;
        }

        /// <summary>
        /// Returns the update sample built above, so every call yields a new random source id and a
        /// fresh timestamp.
        /// </summary>
        public UpdateKnowledgebaseArticleRequest UpdateCentralKnowledgebaseArticleRequestSample()
        {
            return GetSampleUpdateKnowledgebaseArticleRequest();
        }

        /// <summary>
        /// Builds an add body with two tag pairs, ComputerName and Category, whose names sit in
        /// PropKey and values in PropValue.
        /// </summary>
        public AddKnowledgebaseArticleRequest AddKnowledgebaseArticleRequestSample()
        {
            // The source id is a random number from 0 to 3999, taken at call time.
            AddKnowledgebaseArticleRequest request = new AddKnowledgebaseArticleRequest()
            {
                sourceType = KnowledgebaseSourceType.EventLog,
                sourceId = (new Random()).Next(4000).ToString(),
                article = GetSampleKBArticle(),
                tagValues = (new NameValueList()
                { 
                    new NameValue(){PropKey = "ComputerName", PropValue = "SAMPLEPC"},
                    new NameValue(){PropKey = "Category", PropValue = "Test Category"}
                })
            };
            // The article comes from GetSampleKBArticle, so it carries a title and a timestamp
            // from the moment of the call.
            return request;
        }

        /// <summary>
        /// Builds an edit body; articleId is a new Guid, so it changes on every call.
        /// </summary>
        public EditKnowledgebaseArticleRequest EditKnowledgebaseArticleRequestSample()
        {
            // Tags and article match the add sample, with the article id as the only extra member.
            EditKnowledgebaseArticleRequest request = new EditKnowledgebaseArticleRequest()
            {
                article = GetSampleKBArticle(),
                sourceType = KnowledgebaseSourceType.EventLog,
                sourceId = (new Random()).Next(4000).ToString(),
                articleId = Guid.NewGuid().ToString(),
                tagValues = (new NameValueList()
                { 
                    new NameValue(){PropKey = "ComputerName", PropValue = "SAMPLEPC"},
                    new NameValue(){PropKey = "Category", PropValue = "Test Category"}
                })
            };
            return request;
        }

        /// <summary>
        /// Builds a delete body with a random source id and a new Guid as article id; no article
        /// content is needed.
        /// </summary>
        public DeleteKnowledgebaseArticleRequest DeleteKnowledgebaseArticleRequestSample()
        {
            DeleteKnowledgebaseArticleRequest request = new DeleteKnowledgebaseArticleRequest()
            {
                sourceType = KnowledgebaseSourceType.EventLog,
                sourceId = (new Random()).Next(4000).ToString(),
                articleId = Guid.NewGuid().ToString()
            };
            // Only the source type, source id and article id are set.
            return request;
        }

        public DeleteKnowledgebaseArticlesBulkRequest DeleteKnowledgebaseArticlesBulkRequestSample()
        {
            // Each pair uses a random number from 0 to 3999 as the key and a new Guid as the
            // value.
            DeleteKnowledgebaseArticlesBulkRequest request = new DeleteKnowledgebaseArticlesBulkRequest()
            {
                sourceType = KnowledgebaseSourceType.EventLog,
                sourceArticleIds = (new NameValueList()
                { 
                    new NameValue(){PropKey = (new Random()).Next(4000).ToString(), PropValue = Guid.NewGuid().ToString()},
                    new NameValue(){PropKey = (new Random()).Next(4000).ToString(), PropValue = Guid.NewGuid().ToString()},
                    new NameValue(){PropKey = (new Random()).Next(4000).ToString(), PropValue = Guid.NewGuid().ToString()}
                })
            };
            // The request holds three pairs, all under the EventLog source type.
            return request;
        }

        /// <summary>
        /// Builds a schedule update body for the environment described by the four arguments.
        /// </summary>
        public UpdateBHMScheduleRequest UpdateBHMScheduleRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName)
        {
            // The four arguments feed the shared context builder, so this request carries full
            // environment settings rather than just an id.
            BaseRequestContext contect = GetSampleBaseRequestContext(environmentId, name, mgmtDbName, mgmtDbSqlInstanceName);
            // The sample runs on Monday, Tuesday, Thursday, Saturday and Sunday. Only the
            // Seventeen and Eighteen hour slots are set.
            BHMSchedule schedule = new BHMSchedule()
            {
                daysOfWeek = new DaysOfWeek()
                {
                    Mon = true,
                    Tue = true,
                    Wed = false,
                    Thu = true,
                    Fri = false,
                    Sat = true,
                    Sun = true
                },
                lastModifiedDateTime = DateTime.Now.ConvertToUTCDateTimeString(),
                lastModifiedDomain = "SAMPLESERVER",
                lastModifiedUser = "sample.user",
                timeOfDays = new TimeOfDays()
                {
                    One = false,
                    Two = false,
                    Three = false,
                    Four = false,
                    Five = false,
                    Six = false,
                    Seven = false,
                    Eight = false,
                    Nine = false,
                    Ten = false,
                    Eleven = false,
                    Twelve = false,
                    Thirteen = false,
                    Fourteen = false,
                    Fifteen = false,
                    Sixteen = false,
                    Seventeen = true,
                    Eighteen = true,
                    Nineteen = false,
                    Twenty = false,
                    TwentyOne = false,
                    TwentyTwo = false,
                    TwentyThree = false
                }
            };
            // The context built above is attached together with a sample tool directory path.
            UpdateBHMScheduleRequest request = new UpdateBHMScheduleRequest()
            {
                context = contect,
                bhmToolDirecory = @"C:\Test\",
                schedule = schedule
            };
            // The tool directory is a fixed local path, and the schedule's timestamp is taken at
            // call time.
            return request;
        }

        /// <summary>
        /// Builds a manage request for monitoring services with one service in the collection.
        /// </summary>
        public ManageMonitoringServicesRequest ManageMonitoringServicesRequestSample()
        {
            // Only the name and friendly name of the service are set.
            MonitoringService service = new MonitoringService()
            {
                serviceName = "MBVActivity",
                serviceFriendlyName = "MBV Activity"
            };
            // The sample uses the Stop operation on a single service.
            ManageMonitoringServicesRequest message = new ManageMonitoringServicesRequest()
            {
                operation = MonitoringServiceOperation.Stop,
                services = new MonitoringServices()
                { 
                    service
                }
            };
            // The operation and the service collection are the two members read by
            // ManageMonitoringServices above.
            return message;
        }

        public MonitoringServer BringMonitoringServerActiveRequestSample()
        {
            // The wrapper request is built, but only its monitoringServer is returned, which
            // matches this method's return type.
            BringMonitoringServerActiveRequest request = new BringMonitoringServerActiveRequest()
            {
                monitoringServer = new MonitoringServer()
                {
                    id = "9532de53-c203-4a9b-86e4-6a4b0f0afe21"
                }
            };
            // The returned server has only its id set, which is a fixed Guid string.
            return request.monitoringServer;
        }

        /// <summary>
        /// Builds an ESB configuration update for the environment described by the four arguments.
        /// </summary>
        public UpdateEsbExceptionDbConfigRequest UpdateEsbExceptionDbConfigRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName)
        {
            // The connection string uses integrated security against a local instance, and both
            // endpoint addresses point at the local machine.
            UpdateEsbExceptionDbConfigRequest request = new UpdateEsbExceptionDbConfigRequest()
            {
                context = GetSampleBaseRequestContext(environmentId, name, mgmtDbName, mgmtDbSqlInstanceName),
                esbPortalSetting = new ESBPortalSetting()
                {
                    esbDBConnectionString = @"Data Source=(local)\SQL1;Initial Catalog=EsbExceptionDb;Integrated Security=True",
                    esbSoapUrl = @"http://localhost/ESB.ItineraryServices/ProcessItinerary.asmx",
                    esbWcfUrl = @"http://localhost/ESB.ItineraryServices.Generic.WCF/ProcessItinerary.svc"
                }
            };
            // The context comes from the shared builder, so it carries the full environment
            // settings.
            return request;
        }

        public SaveQueryRequest SaveQueryRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName)
        {
            try
            {
                // The sample is built under impersonation. Any exception returns null rather than
                // an error response, so callers must handle a null sample.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The sample filter matches Type equal to Error and is combined with logical
                    // OR.
                    FilterDescriptor fd = new FilterDescriptor() { member = "Type", memberType = FilterMemberType.String, filterOperator = FilterOperator.IsEqualTo, value = "Error" };
                    // The collection holds the single filter built above.
                    FilterDescriptorCollection fdStateCollection = new FilterDescriptorCollection() { fd };
                    // The composite combines its filters with Or, which with one filter has the
                    // same effect as that filter alone.
                    CompositeFilter composite = new CompositeFilter() { compositeFilterLogicalOperator = CompositeFilterLogicalOperator.Or, filterDescriptorCollection = fdStateCollection };
                    // The query gets a new Guid id, a MessageBoxServiceInstance type, a limit of
                    // 10 matches and is shown on the dashboard.
                    SaveQueryRequest request = new SaveQueryRequest()
                    {
                        context = GetSampleBaseRequestContext(environmentId, name, mgmtDbName, mgmtDbSqlInstanceName),
                        query = new SaveQuery()
                        {
                            id = Guid.NewGuid().ToString(),
                            name = "sample query",
                            queryType = SaveQueryType.MessageBoxServiceInstance,
                            querySubType = "All in-process service instance",
                            maxMatches = 10,
                            showInDashboard = true,
                            compositeFilter = composite
                        }
                    };
                    // Returning inside the using block reverts the identity before the sample
                    // reaches the caller.
                    return request;
                }
            }
            catch (Exception)
            {
                // The exception is discarded, so a caller gets null with no description of what
                // went wrong.
                return null;
            }
        }

        /// <summary>
        /// Builds a delete body for a saved query, with the query id taken from the last argument.
        /// </summary>
        public DeleteSavedQueryRequest DeleteSavedQueryRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName, string queryId)
        {
            try
            {
                // Failures here also return null, not an error response.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    FilterDescriptor fd = new FilterDescriptor() { member = "Type", memberType = FilterMemberType.String, filterOperator = FilterOperator.IsEqualTo, value = "Error" };
                    FilterDescriptorCollection fdStateCollection = new FilterDescriptorCollection();
                    fdStateCollection.Add(fd);
                    CompositeFilter composite = new CompositeFilter();
                    composite.compositeFilterLogicalOperator = CompositeFilterLogicalOperator.Or;
                    composite.filterDescriptorCollection = fdStateCollection;
                    // Only the context and the given query id go into the request.
                    DeleteSavedQueryRequest request = new DeleteSavedQueryRequest()
                    {
                        context = GetSampleBaseRequestContext(environmentId, name, mgmtDbName, mgmtDbSqlInstanceName),
                        queryId = queryId
                    };
                    // The context carries the full environment settings from the four arguments.
                    return request;
                }
            }
            catch (Exception)
            {
                // As with the save sample, any failure yields null rather than an error response.
                return null;
            }
        }

        public MaintainServiceBusRegistrationRequest MaintainServiceBusRegistrationRequestSample()
        {
            // The key text is a placeholder description, not a usable key.
            MaintainServiceBusRegistrationRequest request = new MaintainServiceBusRegistrationRequest()
            {
                isEnabled = true,
                serviceBusEncryptedKey = "encrypted key generated from portal",
                operation = ServiceBusRegistrationOperation.Update
            };
            // The request asks for an Update with the registration enabled.
            return request;
        }

        public MaintainSystemProfileRequest MaintainSystemProfileRequestSample(string environmentId)
        {
            // Every access flag in this sample profile is true. The max-matches list is a
            // comma-separated string of counts.
            SystemProfile sample = new SystemProfile()
            {
                canAccessAEV = true,
                canAccessBAM = true,
                canAccessMBV = true,
                canViewEDIData = true,
                canAccessMonitoringDashboard = true,
                canAccessESBPortal = true,
                canAccessThrottlingAnalyser = true,
                canAccessBackupDRVisualizer = true,
                canAccessRuleEngine = true,
                maxMatchesList = "10,25,50,100"
            };
            // The context is built inline with only the id and REST-SAMPLE, not through the shared
            // builder, so the name and database fields stay unset.
            MaintainSystemProfileRequest request = new MaintainSystemProfileRequest()
            {
                context = new BaseRequestContext()
                {
                    environmentSettings = new BizTalkEnvironmentSetting() { id = environmentId },
                    callerReference = "REST-SAMPLE"
                },
                operation = SystemProfileOperation.Update,
                systemProfile = sample
            };
            // The request asks for an Update of the system profile built above.
            return request;
        }

        public UserProfile UserProfileSample()
        {
            // All values are fixed literals, so the sample does not depend on the environment or
            // the calling user.
            return new UserProfile
            {
                firstName = "John",
                lastName = "Abraham",
                dateTimeFormat = "MM-DD-YYYY",
                domainName = "CORP",
                userName = "J.Abraham",
                email = "john.a@mail.example",
                imageUrl = "mypicture.jpg",
                timeZoneId = "(UTC) - Universal Time"
            };
        }

        public LicenseActivationRequest LicenseActivationRequestSample(string environmentId)
        {
            // The environment id is expanded into full settings, and those fields are then copied
            // into the sample context.
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);

            // The licence fields are fixed literals: a commercial, non-production licence with
            // terms agreed and auto renewal off.
            LicenseRequest licenseRequest = new LicenseRequest()
            {
                orderNumber = "OrderNumber",
                licenseCode = "License Code",
                renewedUserName = "Jane Doe",
                renewedUserEmail = "jane.doe@mail.example",
                agreeTerms = true,
                enableAutoRenewal = false,
                environmentType = LicenseEnvironmentType.NonProduction,
                productLicenseType = ProductLicenseType.Commercial
            };

            // The sample requests automatic activation, since isManualActivation is false.
            LicenseActivationRequest licenseActivationRequest = new LicenseActivationRequest
            {
                context = GetSampleBaseRequestContext(environmentSetting.id, environmentSetting.name, environmentSetting.mgmtDbName, environmentSetting.mgmtDbSqlInstanceName),
                licenseRequest = licenseRequest,
                isManualActivation = false
            };

            // The context is built from the enriched settings, so its name and database fields
            // come from the stored environment rather than from the caller.
            return licenseActivationRequest;
        }
        #endregion Request Sample Objects

        #region Mail Templates

        /// <summary>
        /// Adds or changes an email template from the request and returns the shared
        /// AdminServiceResponse.
        /// </summary>
        public AdminServiceResponse MaintainEmailTemplate(MaintainEmailTemplateRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.MaintainEmailTemplate(request);
                }
            }
            catch (Exception exp)
            {
                return new AdminServiceResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Lists the email templates; no input is needed.
        /// </summary>
        public GetEmailTemplatesResponse GetEmailTemplates()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetEmailTemplates();
                }
            }
            catch (Exception exp)
            {
                return new GetEmailTemplatesResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Reads the default email template, without an id.
        /// </summary>
        public GetDefaultEmailTemplateResponse GetDefaultEmailTemplate()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetDefaultEmailTemplate();
                }
            }
            catch (Exception exp)
            {
                return new GetDefaultEmailTemplateResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Reads one email template by its id string, passed through unchanged.
        /// </summary>
        public GetEmailTemplateResponse GetEmailTemplate(string templateId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetEmailTemplate(templateId);
                }
            }
            catch (Exception exp)
            {
                return new GetEmailTemplateResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Deletes the template named by the request, with the shared AdminServiceResponse as
        /// reply.
        /// </summary>
        public AdminServiceResponse DeleteEmailTemplate(DeleteEmailTemplateRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.DeleteEmailTemplate(request);
                }
            }
            catch (Exception exp)
            {
                return new AdminServiceResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Checks an XSLT template from the request and returns ValidateXSLTTemplateResponse; a
        /// template the business layer rejects comes back in that response rather than through the
        /// catch.
        /// </summary>
        public ValidateXSLTTemplateResponse ValidateXSLTTemplate(ValidateXSLTTemplateRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.ValidateXSLTTemplate(request);
                }
            }
            catch (Exception exp)
            {
                return new ValidateXSLTTemplateResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Restores a system XSLT template named by the request.
        /// </summary>
        public AdminServiceResponse RestoreSystemXSLTTemplate(RestoreSystemXSLTTemplateRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.RestoreSystemXSLTTemplate(request);
                }
            }
            catch (Exception exp)
            {
                return new AdminServiceResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        #endregion

        #region Manage Dependencies

        /// <summary>
        /// Adds or changes dependency entries from the request, returning the shared
        /// AdminServiceResponse.
        /// </summary>
        public AdminServiceResponse MaintainDependencies(MaintainDependenciesRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.MaintainDependencies(request);
                }
            }
            catch (Exception exp)
            {
                return new AdminServiceResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Lists the managed dependencies; no input is needed.
        /// </summary>
        public GetManageDependenciesResponse GetManageDependencies()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetManageDependencies();
                }
            }
            catch (Exception exp)
            {
                return new GetManageDependenciesResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Downloads a dependency file for a feature, taking both names from the request.
        /// </summary>
        public DownloadDependenciesResponse DownloadDependencies(DownloadDependenciesRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The file name and feature name are unpacked here. A null request is reported
                    // through the catch as an error response.
                    return AdminBusinessService.DownloadDependencies(request.fileName, request.featureName);
                }
            }
            catch (Exception exp)
            {
                return new DownloadDependenciesResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Copies a dependency file to a server for a feature, with all three values taken from the
        /// request.
        /// </summary>
        public CopyDependenciesResponse CopyDependencies(CopyDependenciesRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The file, server and feature are passed positionally, so their order must
                    // match the business method's signature.
                    return AdminBusinessService.CopyDependencies(request.fileName, request.serverName, request.featureName);
                }
            }
            catch (Exception exp)
            {
                return new CopyDependenciesResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Checks whether the dependency file for a feature exists; the feature name is passed as a
        /// plain string.
        /// </summary>
        public AdminServiceResponse CheckDependencyFileExists(string featureName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.CheckDependencyFileExists(featureName);
                }
            }
            catch (Exception exp)
            {
                return new AdminServiceResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        #endregion

        #region Business Holiday
        /// <summary>
        /// Adds or changes an application group from the request, returning the shared
        /// AdminServiceResponse.
        /// </summary>
        public AdminServiceResponse ManageApplicationGroup(ManageApplicationGroupRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.ManageApplicationGroup(request);
                }
            }
            catch (Exception exp)
            {
                return new AdminServiceResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Lists the application groups for one environment, identified by id.
        /// </summary>
        public GetApplicationGroupListResponse GetApplicationGroups(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetApplicationGroups(environmentId);
                }
            }
            catch (Exception exp)
            {
                return new GetApplicationGroupListResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Deletes the application group named by the request.
        /// </summary>
        public AdminServiceResponse DeleteApplicationGroup(DeleteApplicationGroupRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.DeleteApplicationGroup(request);
                }
            }
            catch (Exception exp)
            {
                return new AdminServiceResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Lists the business holiday calendars; no input is needed.
        /// </summary>
        public GetBusinessHolidayCalendarsResponse GetBusinessHolidayCalendars()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.GetBusinessHolidayCalendars();
                }
            }
            catch (Exception exp)
            {
                return new GetBusinessHolidayCalendarsResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Adds or changes a business holiday calendar from the request, returning
        /// ManageBusinessHolidayCalendarResponse.
        /// </summary>
        public ManageBusinessHolidayCalendarResponse ManageBusinessHolidayCalendar(ManageBusinessHolidayCalendarRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.ManageBusinessHolidayCalendar(request);
                }
            }
            catch (Exception exp)
            {
                return new ManageBusinessHolidayCalendarResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Updates holiday status for the calendars held in the request, unpacking them before the
        /// business call.
        /// </summary>
        public UpdateBusinessHolidayStatusResponse UpdateBusinessHolidayStatus(UpdateBusinessHolidayStatusRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Only the calendars list is forwarded. A null request surfaces as an error
                    // response.
                    return AdminBusinessService.UpdateBusinessHolidayStatus(request.businessHolidayCalendars);
                }
            }
            catch (Exception exp)
            {
                return new UpdateBusinessHolidayStatusResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }
        #endregion

        /// <summary>
        /// Deletes the business holiday calendar named by the request.
        /// </summary>
        public DeleteBusinessHolidayCalendarResponse DeleteBusinessHolidayCalendar(DeleteBusinessHolidayCalendarRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdminBusinessService.DeleteBusinessHolidayCalendar(request);
                }
            }
            catch (Exception exp)
            {
                return new DeleteBusinessHolidayCalendarResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }

        /// <summary>
        /// Lists the databases related to one environment, identified by its id string.
        /// </summary>
        public GetBizTalkRelatedDatabasesResponse GetBizTalkRelatedDatabases(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The list comes straight from the business layer under the caller's identity,
                    // and failures are reported like every other read above.
                    return AdminBusinessService.GetBizTalkRelatedDatabases(environmentId);
                }
            }
            catch (Exception exp)
            {
                return new GetBizTalkRelatedDatabasesResponse() { success = false, errors = Utility.ExceptionHelper.CreateBaseErrors(exp) };
            }
        }
    }

    #endregion

}
