using System.ServiceModel;
using System.ServiceModel.Web;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.WCFContracts
{
    /// <summary>
    /// Contract namespace for SOAP bindings: it is part of every message and action name, so
    /// changing it breaks existing SOAP clients even when the operations stay the same. Each method
    /// name also becomes an operation name, and every UriTemplate path here must stay unique within
    /// the interface. WCF rejects duplicate templates when the service host opens.
    /// </summary>
    [ServiceContract(Namespace = "http://www.zalvofen.example/renretro/services/1.0")]
    public interface IAdminService
    {
        /// <summary>
        /// This method will give us the list of environments configured so far.
        /// </summary>
        /// <returns> List of available environments configured in RenreTro. </returns>
        [OperationContract]
        [WebGet(UriTemplate = "/GetAllConfiguredEnvironments", ResponseFormat = WebMessageFormat.Json)]
        GetAllConfiguredEnvironmentsResponse GetAllConfiguredEnvironments();

        /// <summary>
        /// This method will help you to add an environment to the RenreTro application. For each environment, you would
        /// need one dedicated RenreTro management database along with this.
        /// 
        /// </summary>
        /// <param name="request">
        /// You will have to provide the following input in the AdminServiceRequest,
        /// EnvironmentID has to be 0,
        /// Name of the environment name which has to be unique,
        /// MgmtDbName of the RenreTro management database name which has to be unique,
        /// And also MgmtDbSqlInstanceName as the SQL instance name.
        /// </param>
        /// <returns> The response will have the success or failure status of the corresponding request. </returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/AddEnvironment",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse AddEnvironment(AdminServiceRequest request);

        /// <summary>
        /// You have to set the corresponding values accordingly for the environment to get updated
        /// </summary>
        /// <param name="request">
        /// You will have to provide the following input in the AdminServiceRequest,
        /// EnvironmentID has to be provided with the environment we needs modification,
        /// Name of the environment name which has to be unique,
        /// MgmtDbName of the RenreTro management database name which has to be unique,
        /// And also MgmtDbSqlInstanceName as the SQL instance name.
        /// </param>
        /// <returns> The response will have the success or failure status of the corresponding request. </returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateEnvironment",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse UpdateEnvironment(AdminServiceRequest request);

        /// <summary>
        /// You have to set the corresponding values accordingly for the environment to get updated
        /// </summary>
        /// <param name="settings">
        /// You will have to provide the following input in the class BizTalkEnvironmentSettings,
        /// EnvironmentSequence and ReportPageSize based on their order.
        /// </param>
        /// <returns> The response will have the success or failure status of the corresponding request. </returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateEnvironmentSequence",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse UpdateEnvironmentSequence(BizTalkEnvironmentSettings settings);

        /// <summary>
        /// This method helps to delete an environment from the RenreTro application
        /// </summary>
        /// <param name="request">
        /// You will have to provide the following input in the AdminServiceRequest,
        /// EnvironmentID which we needs modification.
        /// </param>
        /// <returns> The response will have the success or failure status of the corresponding request. </returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteEnvironment",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse DeleteEnvironment(AdminServiceRequest request);

        /// <summary>
        /// This method helps to Disable and enable an environment from the RenreTro application
        /// </summary>
        /// <param name="environmentId">The corresponding environment Id of the BizTalk Environment</param>
        /// <returns> The response will have the success or failure status of the corresponding request. </returns>
        [OperationContract]
        [WebGet(UriTemplate = "/DisableEnvironment?environmentId={environmentId}",
            ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse DisableEnvironment(string environmentId);

        /// <summary>
        /// This method helps to Test Connections to the Management Database
        /// </summary>
        /// <param name="request">
        /// You will have to provide the following input in the AdminServiceRequest,
        /// EnvironmentID which we needs modification,
        /// Name of the environment name which has to be unique,
        /// MgmtDbName of the RenreTro management database name which has to be unique,
        /// And also MgmtDbSqlInstanceName as the SQL instance name.
        /// </param>
        /// <returns> The response will have the success or failure status of the corresponding request. </returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/TestEnvironmentConnection",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse TestEnvironmentConnection(AdminServiceRequest request);

        /// <summary>
        /// This method will give us the list of databases of a particular SQL instance
        /// </summary>
        /// <param name="environmentId">The corresponding environment Id of the BizTalk Environment</param>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBizTalkRelatedDatabases?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkRelatedDatabasesResponse GetBizTalkRelatedDatabases(string environmentId);

        /// <summary>
        /// This method will give us all the environment statistics information
        /// </summary>
        /// <returns>The response will contain the CPU Usage and Memory details of different environments with the Current Time</returns>
        [OperationContract]
        [WebGet(UriTemplate = "/GetAllEnvironmentStatisticsInfoList", ResponseFormat = WebMessageFormat.Json)]
        GetAllEnvironmentStatisticsInfoListResponse GetAllEnvironmentStatisticsInfoList();

        /// <summary>
        /// This method will help you to get the list of Monitoring plugins available to you
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetMonitoringPlugins", ResponseFormat = WebMessageFormat.Json)]
        GetMonitoringPluginsResponse GetMonitoringPlugins();

        /// <summary>
        /// This method will set the purging policy
        /// </summary>
        /// <param name="purgePolicies">The corresponding purging policy details to save</param>
        /// <returns>The response will have the success or failure status of the corresponding request</returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/SetPurgingPolicy",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse SetPurgingPolicy(PurgePolicies purgePolicies);

        /// <summary>
        /// This method will get the purging policy
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetPurgingPolicy", ResponseFormat = WebMessageFormat.Json)]
        GetPurgingPolicyResponse GetPurgingPolicy();

        /// <summary>
        /// This method will help you to set the polling interval for each environments.
        /// RenreTro will polls each environment in a given interval time to the SQL management database for various details.
        /// 
        /// At first, you will have to set the PollingIntervalType either "General" or "Individual"
        /// If you had chosen General, Bulk update of all polling will be preformed and fields "BulkPollingMinutes" need to be set
        /// If you had chosen Individual, you will have to set the values "PollingIntervalLight" and "PollingIntervalHeavy" with the PollingIntervalType="Individual"
        /// </summary>
        /// <param name="pollingIntervalRequest">This will help you to set the polling interval request</param>
        /// <returns>The response will have the success or failure status of the corresponding request</returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ManagePollingInterval",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse ManagePollingInterval(ManagePollingIntervalRequest pollingIntervalRequest);

        /// <summary>
        /// This method gives the various polling interval details
        /// </summary>
        /// <param name="environmentId">The corresponding environment Id of the BizTalk Environment</param>
        /// <returns>This response will be having polling interval for the corresponding environment Id</returns>
        [OperationContract]
        [WebGet(UriTemplate = "/GetPollingInterval?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetPollingIntervalResponse GetPollingInterval(string environmentId);

        /// <summary>
        /// This method gives the RenreTro information such as version etc.
        /// </summary>
        /// <returns>The response will have the RenreTro related information</returns>
        [OperationContract]
        [WebGet(UriTemplate = "/GetRenreTroInfo", ResponseFormat = WebMessageFormat.Json)]
        GetRenreTroInfoResponse GetRenreTroInfo();

        /// <summary>
        /// This method gives us the latest information regarding the RenreTro application, sales website contacted to get the latest information
        /// </summary>
        /// <returns>The response corresponding will have the details of the latest version available</returns>
        [OperationContract]
        [WebGet(UriTemplate = "/GetRenreTroLatestVersionInfo", ResponseFormat = WebMessageFormat.Json)]
        GetRenreTroLatestVersionInfoResponse GetRenreTroLatestVersionInfo();

        /// <summary>
        /// This method will get all the tasks and to-do list which are not yet completed from the RenreTro application
        /// </summary>
        /// <param name="environmentId">The corresponding environment Id of the BizTalk Environment</param>
        /// <returns>The response will have the corresponding task and to do list details</returns>
        [OperationContract]
        [WebGet(UriTemplate = "/GetRenreTroToDoList?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetRenreTroToDoListResponse GetRenreTroToDoList(string environmentId);

        /// <summary>
        /// This method will help you to generate the license request, invoking this will generate a code
        /// </summary>
        /// <param name="request">Global administrator permission</param>
        /// <returns>The response will have the success or failure status of the corresponding request</returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GenerateLicenseRequest",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        GenerateLicenseRequestResponse GenerateLicenseRequest(GenerateLicenseRequestRequest request);

        /// <summary>
        /// Gets the db compatibility information for RenreTro
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetDbCompatibilityInfo", ResponseFormat = WebMessageFormat.Json)]
        GetDbCompatibilityInfoResponse GetDbCompatibilityInfo();

        /// <summary>
        /// Get the list of timezones and Date Time formats of RenreTro
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetTimeZonesAndDateTimeFormats", ResponseFormat = WebMessageFormat.Json)]
        GetTimeZonesAndDateTimeFormatsResponse GetTimeZonesAndDateTimeFormats();

        /// <summary>
        /// Get the configured system time format and zone of RenreTro
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetConfiguredSystemRegionalSetting", ResponseFormat = WebMessageFormat.Json)]
        GetConfiguredSystemRegionalSettingResponse GetConfiguredSystemRegionalSetting();

        /// <summary>
        /// Gets the system global properties 
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSystemGlobalProperties", ResponseFormat = WebMessageFormat.Json)]
        GetSystemGlobalPropertiesResponse GetSystemGlobalProperties();

        /// <summary>
        /// Manage system global properties (Create, Update, Delete)
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ManageGlobalProperties",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        ManageGlobalPropertiesResponse ManageGlobalProperties(NameValueList nameValueList);

        /// <summary>
        /// This method is used by the onboarding page
        /// </summary>

        [OperationContract]
        [WebInvoke(UriTemplate = "/InitialOnboarding",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        InitialOnboardingResponse InitialOnboarding();

        /// <summary>
        /// Get the authentication documentation for the RenreTro client API's
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetApiAuthDocumentation", ResponseFormat = WebMessageFormat.Json)]
        GetApiAuthDocumentationResponse GetApiAuthDocumentation();

        /// <summary>
        /// Clears the cache entries from the RenreTro application.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/ClearCache", ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse ClearCache();

        /// <summary>
        /// Calculate the BizTalk Server licence count based on Options and AutoInstrumentation settings.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/CalculateBizTalkLicense?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        BizTalkLicenseCalculationResponse CalculateBizTalkLicense(string environmentId);

        /// <summary>
        /// Saves the exception database settings for one environment. Like every POST here, it uses
        /// the default bare body style, so the single request parameter is the entire JSON body.
        /// Adding a second parameter would need a wrapped body style, or WCF will refuse to load
        /// the contract.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateEsbExceptionDbConfig",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse UpdateEsbExceptionDbConfig(UpdateEsbExceptionDbConfigRequest request);

        /// <summary>
        /// The environment id arrives as a query string value bound by name to the parameter, which
        /// is why it is a string rather than a number. If the query value is absent, the parameter
        /// is null.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetEsbExceptionDbConfig?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetEsbExceptionDbConfigResponse GetEsbExceptionDbConfig(string environmentId);

        /// <summary>
        /// Validates the ESB portal settings in the request and reports the outcome in a dedicated
        /// response type rather than AdminServiceResponse.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ValidateEsbPortalSetting",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        ValidateEsbPortalSettingResponse ValidateEsbPortalSetting(ValidateEsbPortalSettingRequest request);

        /// <summary>
        /// Creates or changes ESB action types. The request type carries the whole change, since
        /// bare POST bodies allow only one parameter.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ManageESBActionTypes",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse ManageESBActionTypes(ManageESBActionTypesRequest request);

        /// <summary>
        /// Returns the stored ESB action types. It takes no input, so the template has no query
        /// variables.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetESBActionTypes", ResponseFormat = WebMessageFormat.Json)]
        GetESBActionTypesResponse GetESBActionTypes();

        /// <summary>
        /// Profile data scoped to one environment. The template variable name must match the
        /// parameter name, or the contract fails to load.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetProfile?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetProfileResponse GetProfile(string environmentId);

        /// <summary>
        /// This takes no environment id, unlike GetProfile and GetSystemProfile, so the result
        /// depends only on the calling context.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetUserProfile", ResponseFormat = WebMessageFormat.Json)]
        GetUserProfileResponse GetUserProfile();

        /// <summary>
        /// The UserProfile object is posted directly as the JSON body, not wrapped in a request
        /// type. Its JSON shape therefore has to match UserProfile exactly. UserProfileSample
        /// returns an instance of that shape.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateUserProfile",
           Method = "POST",
           RequestFormat = WebMessageFormat.Json,
           ResponseFormat = WebMessageFormat.Json)]
        UpdateUserProfileResponse UpdateUserProfile(UserProfile userProfile);

        /// <summary>
        /// System profile for one environment, identified by the query string value.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSystemProfile?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetSystemProfileResponse GetSystemProfile(string environmentId);

        /// <summary>
        /// Counterpart of GetSystemProfile. MaintainSystemProfileRequestSample shows the expected
        /// body.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/MaintainSystemProfile",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        MaintainSystemProfileResponse MaintainSystemProfile(MaintainSystemProfileRequest request);

        /// <summary>
        /// Users for one environment. It shares its response type with GetSuperUserList, so
        /// changing GetUserListResponse affects both operations.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetUserList?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetUserListResponse GetUserList(string environmentId);

        /// <summary>
        /// No environment id is taken here, unlike GetUserList, even though the response type is
        /// the same.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSuperUserList", ResponseFormat = WebMessageFormat.Json)]
        GetUserListResponse GetSuperUserList();

        /// <summary>
        /// A GET with no parameters. The answer depends only on the calling context.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/IsSuperUser", ResponseFormat = WebMessageFormat.Json)]
        IsSuperUserResponse IsSuperUser();

        /// <summary>
        /// Describes the caller. Nothing in the contract identifies the user, so the answer comes
        /// from the calling context.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetCurrentUser", ResponseFormat = WebMessageFormat.Json)]
        GetCurrentUserResponse GetCurrentUser();

        /// <summary>
        /// Reads the default access policy. It is paired with UpdateDefaultUserAccessPolicy, which
        /// posts a UserAccessPolicy directly.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetDefaultUserAccessPolicy", ResponseFormat = WebMessageFormat.Json)]
        GetDefaultUserAccessPolicyResponse GetDefaultUserAccessPolicy();

        /// <summary>
        /// Maintains access policies through a request type. MaintainUserAccessPolicyRequestSample
        /// builds an example body for a given environment.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/MaintainUserAccessPolicy",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse MaintainUserAccessPolicy(MaintainUserAccessPolicyRequest request);

        /// <summary>
        /// Adds or changes an admin user. MaintainAdminUserRequestSample returns the expected body
        /// shape.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/MaintainAdminUser",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse MaintainAdminUser(MaintainAdminUserRequest request);

        /// <summary>
        /// Role switching is sent as a POST with a request object. It returns only a success or
        /// failure status.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/SwitchUserRole",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse SwitchUserRole(SwitchUserRoleRequest request);

        /// <summary>
        /// The UserAccessPolicy itself is the JSON body, not wrapped in a request. Its shape is
        /// shown by UpdateDefaultUserAccessPolicyRequestSample.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateDefaultUserAccessPolicy",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse UpdateDefaultUserAccessPolicy(UserAccessPolicy userAccessPolicy);

        /// <summary>
        /// Lists stored user access policies without any environment filter.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetStoredUserAccessPolicies", ResponseFormat = WebMessageFormat.Json)]
        GetStoredUserAccessPoliciesResponse GetStoredUserAccessPolicies();



        /// <summary>
        /// Creates or updates a custom user template. Deletion goes through the separate
        /// DeleteCustomUserTemplate operation.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ManageCustomUserTemplate",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        ManageCustomUserTemplateResponse ManageCustomUserTemplate(ManageCustomUserTemplateRequest request);

        /// <summary>
        /// Delete is sent as a POST with a request body, as with other deletes in this contract.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteCustomUserTemplate",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        DeleteCustomUserTemplateResponse DeleteCustomUserTemplate(DeleteCustomUserTemplateRequest request);

        /// <summary>
        /// Schedules are read per environment, using the query string id.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBHMSchedule?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetBHMScheduleResponse GetBHMSchedule(string environmentId);

        /// <summary>
        /// Changes a schedule. UpdateBHMScheduleRequestSample shows the body shape, although it
        /// takes the same four environment query values as the environment samples.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateBHMSchedule",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse UpdateBHMSchedule(UpdateBHMScheduleRequest request);

        /// <summary>
        /// Removes a schedule. It is a separate operation from UpdateBHMSchedule, with its own
        /// request type.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/RemoveBHMSchedule",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse RemoveBHMSchedule(RemoveBHMScheduleRequest request);

        /// <summary>
        /// Lists monitoring services. The changes go through ManageMonitoringServices.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetMonitoringServices", ResponseFormat = WebMessageFormat.Json)]
        GetMonitoringServicesResponse GetMonitoringServices();

        /// <summary>
        /// ManageMonitoringServicesRequestSample returns an example of this request body.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ManageMonitoringServices",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        ManageMonitoringServicesResponse ManageMonitoringServices(ManageMonitoringServicesRequest request);

        /// <summary>
        /// Returns server state in a response type named for HA. Use it together with
        /// BringMonitoringServerActive.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetMonitoringServers", ResponseFormat = WebMessageFormat.Json)]
        GetMonitoringServersHAResponse GetMonitoringServers();

        /// <summary>
        /// The MonitoringServer entity is posted directly as the body.
        /// BringMonitoringServerActiveRequestSample shows its shape.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/BringMonitoringServerActive",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        BringMonitoringServerActiveResponse BringMonitoringServerActive(MonitoringServer monitoringServer);

        /// <summary>
        /// Saves the service bus registration. GetServiceBusRegistration reads it back.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/MaintainServiceBusRegistration",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse MaintainServiceBusRegistration(MaintainServiceBusRegistrationRequest request);

        /// <summary>
        /// Returns the stored registration without parameters.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetServiceBusRegistration", ResponseFormat = WebMessageFormat.Json)]
        GetServiceBusRegistrationResponse GetServiceBusRegistration();

        /// <summary>
        /// Lists listeners without parameters. It has its own response type.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetServiceBusListeners", ResponseFormat = WebMessageFormat.Json)]
        GetServiceBusListenersResponse GetServiceBusListeners();

        /// <summary>
        /// Only reports a connection state. It takes no input.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/IsManagedServicesConnected", ResponseFormat = WebMessageFormat.Json)]
        IsManagedServicesConnectedResponse IsManagedServicesConnected();

        /// <summary>
        /// Lists license activations. Activation, deactivation and removal each have their own POST
        /// operation below.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetLicenseActivations", ResponseFormat = WebMessageFormat.Json)]
        GetLicenseActivationsResponse GetLicenseActivations();

        /// <summary>
        /// LicenseActivationRequestSample builds an example body for a given environment id.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/LicenseActivation",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        LicenseActivationResponse LicenseActivation(LicenseActivationRequest request);

        /// <summary>
        /// Deactivation has its own request and response types, separate from
        /// RemoveLicenseActivation.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/LicenseDeactivation",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        LicenseDeactivationResponse LicenseDeactivation(LicenseDeactivationRequest request);

        /// <summary>
        /// Removes an activation record. This is a different operation from LicenseDeactivation.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/RemoveLicenseActivation",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        RemoveLicenseActivationResponse RemoveLicenseActivation(RemoveLicenseActivationRequest request);

        /// <summary>
        /// A manual counterpart to LicenseActivation, with its own request type.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/SubmitManualLicenseActivation",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        SubmitManualLicenseActivationResponse SubmitManualLicenseActivation(SubmitManualLicenseActivationRequest request);

        //External Integration API's

        [OperationContract]
        [WebGet(UriTemplate = "/GetExternalIntegrationWidgetList", ResponseFormat = WebMessageFormat.Json)]
        GetExternalIntegrationWidgetListResponse GetExternalIntegrationWidgetList();

        /// <summary>
        /// The widget id comes from the query string as a string. A missing value binds as null.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetExternalIntegrationWidget?widgetId={widgetId}", ResponseFormat = WebMessageFormat.Json)]
        GetExternalIntegrationWidgetResponse GetExternalIntegrationWidget(string widgetId);

        /// <summary>
        /// Returns a widget's script separately from its other details, which come from
        /// GetExternalIntegrationWidget.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetExternalIntegrationWidgetScript?widgetId={widgetId}", ResponseFormat = WebMessageFormat.Json)]
        GetExternalIntegrationWidgetScriptResponse GetExternalIntegrationWidgetScript(string widgetId);

        /// <summary>
        /// Create and update share SaveExternalWidgetRequest. Only the operation decides whether a
        /// new widget is made.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/CreateExternalIntegrationWidget",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        CreateExternalIntegrationWidgetResponse CreateExternalIntegrationWidget(SaveExternalWidgetRequest request);

        /// <summary>
        /// Uses the same request type as create. See CreateExternalIntegrationWidget.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateExternalIntegrationWidget",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        UpdateExternalIntegrationWidgetResponse UpdateExternalIntegrationWidget(SaveExternalWidgetRequest request);

        /// <summary>
        /// Delete takes the full widget entity as its body, not just an id.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteExternalIntegrationWidget",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        DeleteExternalIntegrationWidgetResponse DeleteExternalIntegrationWidget(ExternalIntegrationWidget widget);

        //Place Holder APIs

        [OperationContract]
        [WebGet(UriTemplate = "/GetExternalIntegrationPlaceHolderList", ResponseFormat = WebMessageFormat.Json)]
        GetExternalIntegrationPlaceHolderListResponse GetExternalIntegrationPlaceHolderList();

        /// <summary>
        /// A POST even though it only reads: the keys travel as a bare JSON array body, for example
        /// ["a","b"], which a GET template cannot carry.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetRequiredExternalIntegrationPlaceHolderList",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        GetRequiredExternalIntegrationPlaceHolderListResponse GetRequiredExternalIntegrationPlaceHolderList(string[] keys);

        /// <summary>
        /// Create, update and delete all take the same placeholder entity as the JSON body.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/CreateExternalIntegrationPlaceHolder",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        CreateExternalIntegrationPlaceHolderResponse CreateExternalIntegrationPlaceHolder(ExternalIntegrationPlaceHolder placeholder);

        /// <summary>
        /// Same body type as create and delete. Note that this attribute is indented differently
        /// from the rest.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateExternalIntegrationPlaceHolder",
        Method = "POST",
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        UpdateExternalIntegrationPlaceHolderResponse UpdateExternalIntegrationPlaceHolder(ExternalIntegrationPlaceHolder placeholder);

        /// <summary>
        /// Delete takes the full placeholder entity, not only its key.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteExternalIntegrationPlaceHolder",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        DeleteExternalIntegrationPlaceHolderResponse DeleteExternalIntegrationPlaceHolder(ExternalIntegrationPlaceHolder placeholder);

        //Azure Subscription API's

        [OperationContract]
        [WebInvoke(UriTemplate = "/CreateAzureSubscription",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        AzureSubscriptionResponse CreateAzureSubscription(AzureSubscription subscription);

        /// <summary>
        /// Create and update both post the AzureSubscription entity directly and share
        /// AzureSubscriptionResponse.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateAzureSubscription",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        AzureSubscriptionResponse UpdateAzureSubscription(AzureSubscription subscription);

        /// <summary>
        /// The plural name and the request type allow several subscriptions to be removed in one
        /// call.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteAzureSubscriptions",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        AzureSubscriptionResponse DeleteAzureSubscriptions(DeleteAzureSubscriptionRequest subscriptions);

        /// <summary>
        /// Returns every subscription for the environment.
        /// GetAzureSubscriptionsEnabledForMonitoring returns only those enabled for monitoring.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetAzureSubscriptionList?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetAzureSubscriptionResponse GetAzureSubscriptionList(string environmentId);

        /// <summary>
        /// Filtered counterpart of GetAzureSubscriptionList. It shares the same response type.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetAzureSubscriptionsEnabledForMonitoring?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetAzureSubscriptionResponse GetAzureSubscriptionsEnabledForMonitoring(string environmentId);

        /// <summary>
        /// The Sample operations are GETs that return a request object as JSON, so a client can see
        /// the body to post. Each of the four query variables binds by name to the matching
        /// parameter. The template is split with + only for length, and the concatenated string
        /// must stay a valid template.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/AddEnvironmentRequestSample?environmentId={environmentId}&name={name}&" +
                              "mgmtDbName={mgmtDbName}&mgmtDbSqlInstanceName={mgmtDbSqlInstanceName}",
                              ResponseFormat = WebMessageFormat.Json)]
        AdminServiceRequest AddEnvironmentRequestSample(string environmentId, string name,
            string mgmtDbName, string mgmtDbSqlInstanceName);

        /// <summary>
        /// Same query shape as AddEnvironmentRequestSample. It returns the body for
        /// TestEnvironmentConnection.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/TestEnvironmentConnectionRequestSample?environmentId={environmentId}&name={name}&" +
                              "mgmtDbName={mgmtDbName}&mgmtDbSqlInstanceName={mgmtDbSqlInstanceName}",
                              ResponseFormat = WebMessageFormat.Json)]
        AdminServiceRequest TestEnvironmentConnectionRequestSample(string environmentId, string name,
            string mgmtDbName, string mgmtDbSqlInstanceName);

        /// <summary>
        /// Returns an example body for UpdateEnvironment from the same four query values.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/UpdateEnvironmentRequestSample?environmentId={environmentId}&name={name}&" +
                              "mgmtDbName={mgmtDbName}&mgmtDbSqlInstanceName={mgmtDbSqlInstanceName}",
                              ResponseFormat = WebMessageFormat.Json)]
        AdminServiceRequest UpdateEnvironmentRequestSample(string environmentId, string name,
            string mgmtDbName, string mgmtDbSqlInstanceName);

        /// <summary>
        /// Needs only the environment id, because DeleteEnvironment takes only EnvironmentID.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/DeleteEnvironmentRequestSample?environmentId={environmentId}",
                              ResponseFormat = WebMessageFormat.Json)]
        AdminServiceRequest DeleteEnvironmentRequestSample(string environmentId);

        /// <summary>
        /// Returns an example PurgePolicies body for SetPurgingPolicy.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/SetPurgingPolicyRequestSample",
                              ResponseFormat = WebMessageFormat.Json)]
        PurgePolicies SetPurgingPolicyRequestSample();

        /// <summary>
        /// A comma would be optional before ResponseFormat here. Attribute arguments keep their
        /// meaning without the space.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/MaintainUserAccessPolicyRequestSample?environmentId={environmentId}",ResponseFormat = WebMessageFormat.Json)]
        MaintainUserAccessPolicyRequest MaintainUserAccessPolicyRequestSample(string environmentId);

        /// <summary>
        /// Returns an example body for MaintainAdminUser.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/MaintainAdminUserRequestSample",ResponseFormat = WebMessageFormat.Json)]
        MaintainAdminUserRequest MaintainAdminUserRequestSample();

        /// <summary>
        /// Returns an example UserAccessPolicy for UpdateDefaultUserAccessPolicy.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/UpdateDefaultUserAccessPolicyRequestSample",ResponseFormat = WebMessageFormat.Json)]
        UserAccessPolicy UpdateDefaultUserAccessPolicyRequestSample();

        /// <summary>
        /// Returns an example knowledge base update request. No update operation for it appears in
        /// this interface.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/UpdateCentralKnowledgebaseArticleRequestSample",ResponseFormat = WebMessageFormat.Json)]
        UpdateKnowledgebaseArticleRequest UpdateCentralKnowledgebaseArticleRequestSample();

        /// <summary>
        /// Takes the same environment query values as the environment samples, but returns a BHM
        /// schedule request.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/UpdateBHMScheduleRequestSample?environmentId={environmentId}&name={name}&" +
                              "mgmtDbName={mgmtDbName}&mgmtDbSqlInstanceName={mgmtDbSqlInstanceName}",
                              ResponseFormat = WebMessageFormat.Json)]
        UpdateBHMScheduleRequest UpdateBHMScheduleRequestSample(string environmentId, string name,
            string mgmtDbName, string mgmtDbSqlInstanceName);

        /// <summary>
        /// Returns an example body for ManageMonitoringServices.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/ManageMonitoringServicesRequestSample",ResponseFormat = WebMessageFormat.Json)]
        ManageMonitoringServicesRequest ManageMonitoringServicesRequestSample();

        /// <summary>
        /// Returns an example MonitoringServer body for BringMonitoringServerActive.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/BringMonitoringServerActiveRequestSample",ResponseFormat = WebMessageFormat.Json)]
        MonitoringServer BringMonitoringServerActiveRequestSample();

        /// <summary>
        /// Returns an example body for UpdateEsbExceptionDbConfig from the four environment query
        /// values.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/UpdateEsbExceptionDbConfigRequestSample?environmentId={environmentId}&name={name}&" +
                              "mgmtDbName={mgmtDbName}&mgmtDbSqlInstanceName={mgmtDbSqlInstanceName}",
                              ResponseFormat = WebMessageFormat.Json)]
        UpdateEsbExceptionDbConfigRequest UpdateEsbExceptionDbConfigRequestSample(string environmentId, string name,
            string mgmtDbName, string mgmtDbSqlInstanceName);

        /// <summary>
        /// Returns an example SaveQueryRequest. No save query operation appears in this interface.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/SaveQueryRequestSample?environmentId={environmentId}&name={name}&" +
                              "mgmtDbName={mgmtDbName}&mgmtDbSqlInstanceName={mgmtDbSqlInstanceName}",
                              ResponseFormat = WebMessageFormat.Json)]
        SaveQueryRequest SaveQueryRequestSample(string environmentId, string name,
            string mgmtDbName, string mgmtDbSqlInstanceName);

        /// <summary>
        /// Adds queryId as a fifth query variable. Like the others, it must match its parameter
        /// name.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/DeleteSavedQueryRequestSample?environmentId={environmentId}&name={name}&" +
                              "mgmtDbName={mgmtDbName}&mgmtDbSqlInstanceName={mgmtDbSqlInstanceName}&queryId={queryId}",
                              ResponseFormat = WebMessageFormat.Json)]
        DeleteSavedQueryRequest DeleteSavedQueryRequestSample(string environmentId, string name,
            string mgmtDbName, string mgmtDbSqlInstanceName, string queryId);

        /// <summary>
        /// Returns an example body for MaintainServiceBusRegistration.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/MaintainServiceBusRegistrationRequestSample",ResponseFormat = WebMessageFormat.Json)]
        MaintainServiceBusRegistrationRequest MaintainServiceBusRegistrationRequestSample();

        /// <summary>
        /// Returns an example body for GenerateLicenseRequest.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GenerateLicenseRequestSample",ResponseFormat = WebMessageFormat.Json)]
        GenerateLicenseRequestRequest GenerateLicenseRequestSample();

        /// <summary>
        /// Returns an example request for adding a knowledge base article.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/AddKnowledgebaseArticleRequestSample",ResponseFormat = WebMessageFormat.Json)]
        AddKnowledgebaseArticleRequest AddKnowledgebaseArticleRequestSample();

        /// <summary>
        /// Returns an example request for editing a knowledge base article.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/EditKnowledgebaseArticleRequestSample",ResponseFormat = WebMessageFormat.Json)]
        EditKnowledgebaseArticleRequest EditKnowledgebaseArticleRequestSample();

        /// <summary>
        /// Returns an example bulk delete request for knowledge base articles.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/DeleteKnowledgebaseArticlesBulkRequestSample",ResponseFormat = WebMessageFormat.Json)]
        DeleteKnowledgebaseArticlesBulkRequest DeleteKnowledgebaseArticlesBulkRequestSample();

        /// <summary>
        /// Returns an example body for MaintainSystemProfile, scoped to the given environment.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/MaintainSystemProfileRequestSample?environmentId={environmentId}",ResponseFormat = WebMessageFormat.Json)]
        MaintainSystemProfileRequest MaintainSystemProfileRequestSample(string environmentId);

        /// <summary>
        /// Returns an example UserProfile, the body UpdateUserProfile expects.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/UserProfileSample",ResponseFormat = WebMessageFormat.Json)]
        UserProfile UserProfileSample();

        /// <summary>
        /// Returns an example NameValueList, the body ManageGlobalProperties expects.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/NameValueListSample",ResponseFormat = WebMessageFormat.Json)]
        NameValueList NameValueListSample();

        /// <summary>
        /// Returns an example body for LicenseActivation.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/LicenseActivationRequestSample?environmentId={environmentId}",ResponseFormat = WebMessageFormat.Json)]
        LicenseActivationRequest LicenseActivationRequestSample(string environmentId);

        /// <summary>
        /// Creates or updates email templates. Deletion uses DeleteEmailTemplate.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/MaintainEmailTemplate",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse MaintainEmailTemplate(MaintainEmailTemplateRequest request);

        /// <summary>
        /// Lists all templates. GetEmailTemplate reads one template by id.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetEmailTemplates", ResponseFormat = WebMessageFormat.Json)]
        GetEmailTemplatesResponse GetEmailTemplates();

        /// <summary>
        /// Returns the default template without any parameters.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetDefaultEmailTemplate", ResponseFormat = WebMessageFormat.Json)]
        GetDefaultEmailTemplateResponse GetDefaultEmailTemplate();

        /// <summary>
        /// The template id is a query string value. A missing value binds as null.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetEmailTemplate?templateId={templateId}", ResponseFormat = WebMessageFormat.Json)]
        GetEmailTemplateResponse GetEmailTemplate(string templateId);

        /// <summary>
        /// Delete is sent as a POST with a request body.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteEmailTemplate",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse DeleteEmailTemplate(DeleteEmailTemplateRequest request);

        /// <summary>
        /// Validates an XSLT template sent in the request body and returns the result in its own
        /// response type.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ValidateXSLTTemplate",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        ValidateXSLTTemplateResponse ValidateXSLTTemplate(ValidateXSLTTemplateRequest request);

        /// <summary>
        /// Restores a system XSLT template identified by the request.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/RestoreSystemXSLTTemplate",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse RestoreSystemXSLTTemplate(RestoreSystemXSLTTemplateRequest request);

        /// <summary>
        /// Saves dependency settings. They are read back by GetManageDependencies.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/MaintainDependencies",
           Method = "POST",
           RequestFormat = WebMessageFormat.Json,
           ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse MaintainDependencies(MaintainDependenciesRequest request);

        /// <summary>
        /// Returns the dependency settings without parameters.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetManageDependencies", ResponseFormat = WebMessageFormat.Json)]
        GetManageDependenciesResponse GetManageDependencies();

        /// <summary>
        /// A POST that returns a dedicated response type describing the download.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DownloadDependencies",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        DownloadDependenciesResponse DownloadDependencies(DownloadDependenciesRequest request);

        /// <summary>
        /// Copies dependencies as described by the request and returns its own response type.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/CopyDependencies",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        CopyDependenciesResponse CopyDependencies(CopyDependenciesRequest request);

        /// <summary>
        /// Looks up by feature name from the query string. The result comes back in
        /// AdminServiceResponse.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/CheckDependencyFileExists?featureName={featureName}", ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse CheckDependencyFileExists(string featureName);

        /// <summary>
        /// Application groups are listed per environment.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetApplicationGroups?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetApplicationGroupListResponse GetApplicationGroups(string environmentId);

        /// <summary>
        /// Creates or updates an application group. Deletion uses DeleteApplicationGroup.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ManageApplicationGroup",
           Method = "POST",
           RequestFormat = WebMessageFormat.Json,
           ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse ManageApplicationGroup(ManageApplicationGroupRequest request);

        /// <summary>
        /// Delete is sent as a POST with a request body.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteApplicationGroup",
          Method = "POST",
          RequestFormat = WebMessageFormat.Json,
          ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse DeleteApplicationGroup(DeleteApplicationGroupRequest request);

        /// <summary>
        /// Lists holiday calendars without an environment filter.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBusinessHolidayCalendars", ResponseFormat = WebMessageFormat.Json)]
        GetBusinessHolidayCalendarsResponse GetBusinessHolidayCalendars();

        /// <summary>
        /// Creates or updates a calendar. Status changes go through UpdateBusinessHolidayStatus
        /// instead.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ManageBusinessHolidayCalendar",
           Method = "POST",
           RequestFormat = WebMessageFormat.Json,
           ResponseFormat = WebMessageFormat.Json)]
        ManageBusinessHolidayCalendarResponse ManageBusinessHolidayCalendar(ManageBusinessHolidayCalendarRequest request);

        /// <summary>
        /// Changes only the holiday status, separately from ManageBusinessHolidayCalendar.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateBusinessHolidayStatus",
           Method = "POST",
           RequestFormat = WebMessageFormat.Json,
           ResponseFormat = WebMessageFormat.Json)]
        UpdateBusinessHolidayStatusResponse UpdateBusinessHolidayStatus(UpdateBusinessHolidayStatusRequest request);

        /// <summary>
        /// Delete is sent as a POST with its own request and response types.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteBusinessHolidayCalendar",
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        DeleteBusinessHolidayCalendarResponse DeleteBusinessHolidayCalendar(DeleteBusinessHolidayCalendarRequest request);
    }
}
