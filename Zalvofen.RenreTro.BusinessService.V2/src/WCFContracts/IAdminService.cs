/*
 * Declares the WCF contract for the administration service, exposed over HTTP with JSON responses.
 * Reads use WebGet, and their UriTemplate query values bind by name to string parameters. Writes
 * use POST through WebInvoke, and each one takes a single JSON body that is deserialized into one
 * parameter. The request-binder operations answer a GET with a request type itself, such as
 * AdminServiceRequest, PurgePolicies or UserProfile. Those are the same types the matching POST
 * operations accept. Each operation's UriTemplate is its public route, so renaming one changes the
 * address clients call.
 */
namespace Zalvofen.RenreTro.BusinessService.V2.WCFContracts
{
    using Zalvofen.RenreTro.BusinessService.EntityObjects;
    using System.ServiceModel;
    using System.ServiceModel.Web;
    /// <summary>
    /// The contract namespace goes into the service metadata and the message names, so changing it
    /// breaks clients built against the current value. Each {placeholder} in a UriTemplate must
    /// match a parameter name. The template's other parameters are string, so those values arrive
    /// as text, and a query value that is absent binds as null. The POST operations use the default
    /// bare body style, which allows exactly one body parameter. A bare body can also be a plain
    /// JSON array, as with the string[] keys. Adding a second body parameter needs the wrapped body
    /// style instead.
    /// </summary>
    [ServiceContract(Namespace = "http://www.vendor.example/renretro/services/1.0")]
    public interface IAdminService
    {
        #region Service Default Services

        /// <summary>
        /// Gets the environments.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetAllConfiguredEnvironments", ResponseFormat = WebMessageFormat.Json)]
        GetAllConfiguredEnvironmentsResponse GetAllConfiguredEnvironments();

        /// <summary>
        /// Creates the environment.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/AddEnvironment", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse AddEnvironment(AdminServiceRequest request);

        /// <summary>
        /// Updates the environment.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateEnvironment", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse UpdateEnvironment(AdminServiceRequest request);

        /// <summary>
        /// Updates the environment sequence.
        /// </summary>
        /// <param name="settings">The settings.</param>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateEnvironmentSequence", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse UpdateEnvironmentSequence(BizTalkEnvironmentSettings settings);

        /// <summary>
        /// Removes the environment.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteEnvironment", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse DeleteEnvironment(AdminServiceRequest request);

        /// <summary>
        /// Disables the environment.
        /// </summary>
        /// <param name="environmentId">The environment identifier.</param>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/DisableEnvironment?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse DisableEnvironment(string environmentId);

        /// <summary>
        /// Test EnvironmentConnection.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/TestEnvironmentConnection", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse TestEnvironmentConnection(AdminServiceRequest request);

        /// <summary>
        /// Gets the monitoring plugins.
        /// </summary>
        /// <exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetMonitoringPlugins", ResponseFormat = WebMessageFormat.Json)]
        GetMonitoringPluginsResponse GetMonitoringPlugins();

        /// <summary>
        /// Sets the purging policy.
        /// </summary>
        /// <param name="purgePolicies">The purge policies.</param>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/SetPurgingPolicy", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse SetPurgingPolicy(PurgePolicies purgePolicies);

        /// <summary>
        /// Gets the purging policy.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetPurgingPolicy", ResponseFormat = WebMessageFormat.Json)]
        GetPurgingPolicyResponse GetPurgingPolicy();

        /// <summary>
        /// Gets the renretro information.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetRenreTroInfo", ResponseFormat = WebMessageFormat.Json)]
        GetRenreTroInfoResponse GetRenreTroInfo();

        /// <summary>
        /// Gets to do list.
        /// </summary>
        /// <exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetRenreTroToDoList?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetRenreTroToDoListResponse GetRenreTroToDoList(string environmentId);

        /// <summary>
        /// Generates the request file.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GenerateLicenseRequest", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GenerateLicenseRequestResponse GenerateLicenseRequest(GenerateLicenseRequestRequest request);

        /// <summary>
        /// Gets the database compatibility information.
        /// </summary>
        /// <exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetDbCompatibilityInfo", ResponseFormat = WebMessageFormat.Json)]
        GetDbCompatibilityInfoResponse GetDbCompatibilityInfo();

        /// <summary>
        /// Gets the time zones and DateTime formats.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetTimeZonesAndDateTimeFormats", ResponseFormat = WebMessageFormat.Json)]
        GetTimeZonesAndDateTimeFormatsResponse GetTimeZonesAndDateTimeFormats();

        /// <summary>
        /// Gets the system regional settings.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetConfiguredSystemRegionalSetting", ResponseFormat = WebMessageFormat.Json)]
        GetConfiguredSystemRegionalSettingResponse GetConfiguredSystemRegionalSetting();

        /// <summary>
        /// Gets the global properties.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSystemGlobalProperties", ResponseFormat = WebMessageFormat.Json)]
        GetSystemGlobalPropertiesResponse GetSystemGlobalProperties();

        /// <summary>
        /// Manages the global properties.
        /// </summary>
        /// <param name="nameValueList">The name value list.</param>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ManageGlobalProperties", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ManageGlobalPropertiesResponse ManageGlobalProperties(NameValueList nameValueList);

        /// <summary>
        /// Initials the onboarding.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/InitialOnboarding", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        InitialOnboardingResponse InitialOnboarding(InitialOnboardingRequest request);

        /// <summary>
        /// Gets the API authentication documentation.
        /// </summary>
        /// <exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetApiAuthDocumentation", ResponseFormat = WebMessageFormat.Json)]
        GetApiAuthDocumentationResponse GetApiAuthDocumentation();

        /// <summary>
        /// Clear Configuration Cache.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/ClearCache", ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse ClearCache();


        /// <summary>
        /// Get BizTalkLicense Calculation
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/CalculateBizTalkLicense?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        BizTalkLicenseCalculationResponse CalculateBizTalkLicense(string environmentId);

        /// <summary>
        /// Update ESB Exception DB Config
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateEsbExceptionDbConfig", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse UpdateEsbExceptionDbConfig(UpdateEsbExceptionDbConfigRequest request);

        /// <summary>
        /// Gets the ESB Exception DB Config.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetEsbExceptionDbConfig?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetEsbExceptionDbConfigResponse GetEsbExceptionDbConfig(string environmentId);

        /// <summary>
        /// Validates ESB Portal setting.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ValidateEsbPortalSetting", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ValidateEsbPortalSettingResponse ValidateEsbPortalSetting(ValidateEsbPortalSettingRequest request);

        /// <summary>
        /// Manages the ESB action types.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ManageESBActionTypes", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse ManageESBActionTypes(ManageESBActionTypesRequest request);

        /// <summary>
        /// Gets the ESB action types.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetESBActionTypes", ResponseFormat = WebMessageFormat.Json)]
        GetESBActionTypesResponse GetESBActionTypes();

        #endregion     

        #region User Profile, User and Role management

        #region User Profile

        /// <summary>
        /// Gets the profile.
        /// </summary>
        /// <param name="environmentId">The environment identifier.</param>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetProfile?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetProfileResponse GetProfile(string environmentId);

        /// <summary>
        /// Gets the user profile.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetUserProfile", ResponseFormat = WebMessageFormat.Json)]
        GetUserProfileResponse GetUserProfile();

        /// <summary>
        /// Updates the user profile.
        /// </summary>
        /// <param name="userProfile">The user profile.</param>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateUserProfile", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateUserProfileResponse UpdateUserProfile(UserProfile userProfile);

        /// <summary>
        /// Gets the system profile.
        /// </summary>
        /// <param name="environmentId">The environment identifier.</param>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSystemProfile?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetSystemProfileResponse GetSystemProfile(string environmentId);

        /// <summary>
        /// Maintains the system profile.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/MaintainSystemProfile", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        MaintainSystemProfileResponse MaintainSystemProfile(MaintainSystemProfileRequest request);

        #endregion

        #region User

        /// <summary>
        /// Gets the user list.
        /// </summary>
        /// <param name="environmentId">The environment identifier.</param>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetUserList?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetUserListResponse GetUserList(string environmentId);

        /// <summary>
        /// Gets the super user list.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSuperUserList", ResponseFormat = WebMessageFormat.Json)]
        GetUserListResponse GetSuperUserList();

        /// <summary>
        /// Determines whether [is super user].
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/IsSuperUser", ResponseFormat = WebMessageFormat.Json)]
        IsSuperUserResponse IsSuperUser();

        /// <summary>
        /// Gets the current user.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetCurrentUser", ResponseFormat = WebMessageFormat.Json)]
        GetCurrentUserResponse GetCurrentUser();

        /// <summary>
        /// Gets the default user access policy.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetDefaultUserAccessPolicy", ResponseFormat = WebMessageFormat.Json)]
        GetDefaultUserAccessPolicyResponse GetDefaultUserAccessPolicy();

        /// <summary>
        /// Maintains the user access policy.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/MaintainUserAccessPolicy", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse MaintainUserAccessPolicy(MaintainUserAccessPolicyRequest request);

        /// <summary>
        /// Maintains the admin user.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/MaintainAdminUser", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse MaintainAdminUser(MaintainAdminUserRequest request);

        /// <summary>
        /// Switches the user role.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/SwitchUserRole", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse SwitchUserRole(SwitchUserRoleRequest request);

        /// <summary>
        /// Update default User Access Policy
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateDefaultUserAccessPolicy", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse UpdateDefaultUserAccessPolicy(UserAccessPolicy userAccessPolicy);

        /// <summary>
        /// Gets the stored User Access Policies.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetStoredUserAccessPolicies", ResponseFormat = WebMessageFormat.Json)]
        GetStoredUserAccessPoliciesResponse GetStoredUserAccessPolicies();

        /// <summary>
        /// Manage custom user template
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ManageCustomUserTemplate", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ManageCustomUserTemplateResponse ManageCustomUserTemplate(ManageCustomUserTemplateRequest request);

        /// <summary>
        /// Delete custom user template
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteCustomUserTemplate", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteCustomUserTemplateResponse DeleteCustomUserTemplate(DeleteCustomUserTemplateRequest request);
        
        #endregion   

        #endregion

        #region Monitoring Services
        #region MBV

        /// <summary>
        /// Gets the MBV schedule.
        /// </summary>
        /// <param name="environmentId">The environment identifier.</param>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetMBVSchedule?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetMBVScheduleResponse GetMBVSchedule(string environmentId);

        /// <summary>
        /// Updates the MBV schedule.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateMBVSchedule", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse UpdateMBVSchedule(UpdateMBVScheduleRequest request);

        /// <summary>
        /// Gets the monitoring services.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetMonitoringServices", ResponseFormat = WebMessageFormat.Json)]
        GetMonitoringServicesResponse GetMonitoringServices();

        /// <summary>
        /// Manages the monitoring services.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ManageMonitoringServices", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ManageMonitoringServicesResponse ManageMonitoringServices(ManageMonitoringServicesRequest request);

        /// <summary>
        /// Gets the monitoring servers.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetMonitoringServers", ResponseFormat = WebMessageFormat.Json)]
        GetMonitoringServersHAResponse GetMonitoringServers();

        /// <summary>
        /// Brings the monitoring server active.
        /// </summary>
        /// <param name="monitoringServer">The monitoring server.</param>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/BringMonitoringServerActive", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        BringMonitoringServerActiveResponse BringMonitoringServerActive(MonitoringServer monitoringServer);
        #endregion

        #region External Messaging Notification

        /// <summary>
        /// Maintains the External Messaging details.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/MaintainServiceBusRegistration", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse MaintainServiceBusRegistration(MaintainServiceBusRegistrationRequest request);

        /// <summary>
        /// Gets the service bus registration.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetServiceBusRegistration", ResponseFormat = WebMessageFormat.Json)]
        GetServiceBusRegistrationResponse GetServiceBusRegistration();

        /// <summary>
        /// Gets the service bus listeners.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetServiceBusListeners", ResponseFormat = WebMessageFormat.Json)]
        GetServiceBusListenersResponse GetServiceBusListeners();

        #endregion External Messaging Notification

        #endregion  

        #region Landing Page

        /// <summary>
        /// Determines whether [is managed services connected].
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/IsManagedServicesConnected", ResponseFormat = WebMessageFormat.Json)]
        IsManagedServicesConnectedResponse IsManagedServicesConnected();

        /// <summary>
        /// Gets the license activations.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetLicenseActivations", ResponseFormat = WebMessageFormat.Json)]
        GetLicenseActivationsResponse GetLicenseActivations();

        /// <summary>
        /// License the activation.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/LicenseActivation", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        LicenseActivationResponse LicenseActivation(LicenseActivationRequest request);

        /// <summary>
        /// License the deactivation.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/LicenseDeactivation", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        LicenseDeactivationResponse LicenseDeactivation(LicenseDeactivationRequest request);

        /// <summary>
        /// Removes the license activation.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/RemoveLicenseActivation", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        RemoveLicenseActivationResponse RemoveLicenseActivation(RemoveLicenseActivationRequest request);

        /// <summary>
        /// Manually license the activation.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/SubmitManualLicenseActivation", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SubmitManualLicenseActivationResponse SubmitManualLicenseActivation(SubmitManualLicenseActivationRequest request);

        #endregion Landing Page

        #region External Integration

        #region Widget Management

        /// <summary>
        /// Gets the list of widgets created by user
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetExternalIntegrationWidgetList", ResponseFormat = WebMessageFormat.Json)]
        GetExternalIntegrationWidgetListResponse GetExternalIntegrationWidgetList();

        /// <summary>
        /// To get a Widget by Id
        /// </summary>
        /// <param name="widgetId">The widget id.</param>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetExternalIntegrationWidget?widgetId={widgetId}", ResponseFormat = WebMessageFormat.Json)]
        GetExternalIntegrationWidgetResponse GetExternalIntegrationWidget(string widgetId);

        /// <summary>
        /// Gets the external integration widget script.
        /// </summary>
        /// <param name="widgetId">The widget id.</param>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetExternalIntegrationWidgetScript?widgetId={widgetId}", ResponseFormat = WebMessageFormat.Json)]
        GetExternalIntegrationWidgetScriptResponse GetExternalIntegrationWidgetScript(string widgetId);

        /// <summary>
        /// Creates the external integration widget.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/CreateExternalIntegrationWidget", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        CreateExternalIntegrationWidgetResponse CreateExternalIntegrationWidget(SaveExternalWidgetRequest request);

        /// <summary>
        /// Updates the external integration widget.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateExternalIntegrationWidget", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateExternalIntegrationWidgetResponse UpdateExternalIntegrationWidget(SaveExternalWidgetRequest request);

        /// <summary>
        /// Deletes the external integration widget.
        /// </summary>
        /// <param name="widget">The widget.</param>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteExternalIntegrationWidget", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteExternalIntegrationWidgetResponse DeleteExternalIntegrationWidget(ExternalIntegrationWidget widget);

        #endregion Widget Management

        #region External Integration - Placeholder

        /// <summary>
        /// Gets the list of placeholder
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetExternalIntegrationPlaceHolderList", ResponseFormat = WebMessageFormat.Json)]
        GetExternalIntegrationPlaceHolderListResponse GetExternalIntegrationPlaceHolderList();
                
        /// <summary>
        /// Get required placeholder by the list of keys
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetRequiredExternalIntegrationPlaceHolderList", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetRequiredExternalIntegrationPlaceHolderListResponse GetRequiredExternalIntegrationPlaceHolderList(string[] keys);

        /// <summary>
        /// Creates the placeholder.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/CreateExternalIntegrationPlaceHolder", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        CreateExternalIntegrationPlaceHolderResponse CreateExternalIntegrationPlaceHolder(ExternalIntegrationPlaceHolder placeholder);

        /// <summary>
        /// Updates the placeholder.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateExternalIntegrationPlaceHolder", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateExternalIntegrationPlaceHolderResponse UpdateExternalIntegrationPlaceHolder(ExternalIntegrationPlaceHolder placeholder);

        /// <summary>
        /// Deletes the placeholder.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteExternalIntegrationPlaceHolder", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteExternalIntegrationPlaceHolderResponse DeleteExternalIntegrationPlaceHolder(ExternalIntegrationPlaceHolder placeholder);

        #endregion External Integration - Placeholder

        #endregion External Integration

        #region Azure Resource Management

        #region Azure Subscription Management

        /// <summary>
        /// Creates the Azure subscription.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/CreateAzureSubscription", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AzureSubscriptionResponse CreateAzureSubscription(AzureSubscription subscription);

        /// <summary>
        /// Updates the exiting Azure subscription.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateAzureSubscription", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AzureSubscriptionResponse UpdateAzureSubscription(AzureSubscription subscription);

        /// <summary>
        /// Deletes the Azure subscription.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteAzureSubscription", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AzureSubscriptionResponse DeleteAzureSubscription(AzureSubscription subscription);

        /// <summary>
        /// Gets the Azure subscription list.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetAzureSubscriptionList", ResponseFormat = WebMessageFormat.Json)]
        GetAzureSubscriptionResponse GetAzureSubscriptionList();

        /// <summary>
        /// Gets the subscriptions enabled for monitoring.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetAzureSubscriptionsEnabledForMonitoring", ResponseFormat = WebMessageFormat.Json)]
        GetAzureSubscriptionResponse GetAzureSubscriptionsEnabledForMonitoring();

        /// <summary>
        /// Validates the Azure subscription.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ValidateAzureSubscription", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ValidateAzureSubscriptionResponse ValidateAzureSubscription(AzureSubscription subscription);

        #endregion

        #endregion Azure Resource Management

        #region request binders

        /// <summary>
        /// Adds the environment request sample.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="mgmtDbName">Name of the MGMT database.</param>
        /// <param name="mgmtDbSqlInstanceName">Name of the MGMT database SQL instance.</param>
        /// <exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/AddEnvironmentRequestSample?environmentId={environmentId}&name={name}&mgmtDbName={mgmtDbName}&mgmtDbSqlInstanceName={mgmtDbSqlInstanceName}", ResponseFormat = WebMessageFormat.Json)]
        AdminServiceRequest AddEnvironmentRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName);

        /// <summary>
        /// Tests the environment connection request sample.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="mgmtDbName">Name of the MGMT database.</param>
        /// <param name="mgmtDbSqlInstanceName">Name of the MGMT database SQL instance.</param>
        /// <exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/TestEnvironmentConnectionRequestSample?environmentId={environmentId}&name={name}&mgmtDbName={mgmtDbName}&mgmtDbSqlInstanceName={mgmtDbSqlInstanceName}", ResponseFormat = WebMessageFormat.Json)]
        AdminServiceRequest TestEnvironmentConnectionRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName);

        /// <summary>
        /// Updates the environment request sample.
        /// </summary>
        /// <param name="name">Name of the Environment</param>
        /// <param name="mgmtDbName">MGMTDB Name of the Environment</param>
        /// <param name="mgmtDbSqlInstanceName">MGMTDB SQL Instance Name of the Environment</param>
        /// <exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/UpdateEnvironmentRequestSample?environmentId={environmentId}&name={name}&mgmtDbName={mgmtDbName}&mgmtDbSqlInstanceName={mgmtDbSqlInstanceName}", ResponseFormat = WebMessageFormat.Json)]
        AdminServiceRequest UpdateEnvironmentRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName);

        /// <summary>
        /// Deletes the environment request sample.
        /// </summary>
        /// <exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/DeleteEnvironmentRequestSample?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        AdminServiceRequest DeleteEnvironmentRequestSample(string environmentId);

        /// <summary>
        /// Sets the purging policy request sample.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/SetPurgingPolicyRequestSample", ResponseFormat = WebMessageFormat.Json)]
        PurgePolicies SetPurgingPolicyRequestSample();

        /// <summary>
        /// Maintains the user access policy request sample.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/MaintainUserAccessPolicyRequestSample?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        MaintainUserAccessPolicyRequest MaintainUserAccessPolicyRequestSample(string environmentId);

        /// <summary>
        /// Maintains the admin user request sample.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/MaintainAdminUserRequestSample", ResponseFormat = WebMessageFormat.Json)]
        MaintainAdminUserRequest MaintainAdminUserRequestSample();

        /// <summary>
        /// Updates the default user access policy request sample.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/UpdateDefaultUserAccessPolicyRequestSample", ResponseFormat = WebMessageFormat.Json)]
        UserAccessPolicy UpdateDefaultUserAccessPolicyRequestSample();

        /// <summary>
        /// Updates the central knowledgebase article request sample.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/UpdateCentralKnowledgebaseArticleRequestSample", ResponseFormat = WebMessageFormat.Json)]
        UpdateKnowledgebaseArticleRequest UpdateCentralKnowledgebaseArticleRequestSample();

        /// <summary>
        /// Updates the MBV schedule request sample.
        /// </summary>
        /// <param name="name">Name of the Environment</param>
        /// <param name="mgmtDbName">MGMTDB Name of the Environment</param>
        /// <param name="mgmtDbSqlInstanceName">MGMTDB SQL Instance Name of the Environment</param>
        [OperationContract]
        [WebGet(UriTemplate = "/UpdateMBVScheduleRequestSample?environmentId={environmentId}&name={name}&mgmtDbName={mgmtDbName}&mgmtDbSqlInstanceName={mgmtDbSqlInstanceName}", ResponseFormat = WebMessageFormat.Json)]
        UpdateMBVScheduleRequest UpdateMBVScheduleRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName);

        /// <summary>
        /// Manages the monitoring services request sample.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/ManageMonitoringServicesRequestSample", ResponseFormat = WebMessageFormat.Json)]
        ManageMonitoringServicesRequest ManageMonitoringServicesRequestSample();

        /// <summary>
        /// Brings the monitoring server active request sample.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/BringMonitoringServerActiveRequestSample", ResponseFormat = WebMessageFormat.Json)]
        MonitoringServer BringMonitoringServerActiveRequestSample();

        /// <summary>
        /// Update ESB Exception DB Config request sample
        /// </summary>
        /// <param name="name">Name of the Environment</param>
        /// <param name="mgmtDbName">MGMTDB Name of the Environment</param>
        /// <param name="mgmtDbSqlInstanceName">MGMTDB SQL Instance Name of the Environment</param>
        [OperationContract]
        [WebGet(UriTemplate = "/UpdateEsbExceptionDbConfigRequestSample?environmentId={environmentId}&name={name}&mgmtDbName={mgmtDbName}&mgmtDbSqlInstanceName={mgmtDbSqlInstanceName}", ResponseFormat = WebMessageFormat.Json)]
        UpdateEsbExceptionDbConfigRequest UpdateEsbExceptionDbConfigRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName);

        /// <summary>
        /// Saves the query request sample.
        /// </summary>
        /// <param name="name">Name of the Environment</param>
        /// <param name="mgmtDbName">MGMTDB Name of the Environment</param>
        /// <param name="mgmtDbSqlInstanceName">MGMTDB SQL Instance Name of the Environment</param>
        [OperationContract]
        [WebGet(UriTemplate = "/SaveQueryRequestSample?environmentId={environmentId}&name={name}&mgmtDbName={mgmtDbName}&mgmtDbSqlInstanceName={mgmtDbSqlInstanceName}", ResponseFormat = WebMessageFormat.Json)]
        SaveQueryRequest SaveQueryRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName);

        /// <summary>
        /// Deletes the saved query request sample.
        /// </summary>
        /// <param name="environmentId">The environment identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="mgmtDbName">Name of the MGMT database.</param>
        /// <param name="mgmtDbSqlInstanceName">Name of the MGMT database SQL instance.</param>
        /// <param name="queryId">The query id.</param>
        [OperationContract]
        [WebGet(UriTemplate = "/DeleteSavedQueryRequestSample?environmentId={environmentId}&name={name}&mgmtDbName={mgmtDbName}&mgmtDbSqlInstanceName={mgmtDbSqlInstanceName}&queryId={queryId}", ResponseFormat = WebMessageFormat.Json)]
        DeleteSavedQueryRequest DeleteSavedQueryRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName, string queryId);

        /// <summary>
        /// Maintains the External Messaging Registration request sample
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/MaintainServiceBusRegistrationRequestSample", ResponseFormat = WebMessageFormat.Json)]
        MaintainServiceBusRegistrationRequest MaintainServiceBusRegistrationRequestSample();

        /// <summary>
        /// Generates the license request sample.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GenerateLicenseRequestSample", ResponseFormat = WebMessageFormat.Json)]
        GenerateLicenseRequestRequest GenerateLicenseRequestSample();

        /// <summary>
        /// Adds the knowledgebase article request sample.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/AddKnowledgebaseArticleRequestSample", ResponseFormat = WebMessageFormat.Json)]
        AddKnowledgebaseArticleRequest AddKnowledgebaseArticleRequestSample();

        /// <summary>
        /// Edits the knowledgebase article request sample.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/EditKnowledgebaseArticleRequestSample", ResponseFormat = WebMessageFormat.Json)]
        EditKnowledgebaseArticleRequest EditKnowledgebaseArticleRequestSample();

        /// <summary>
        /// Deletes the knowledgebase articles bulk request sample.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/DeleteKnowledgebaseArticlesBulkRequestSample", ResponseFormat = WebMessageFormat.Json)]
        DeleteKnowledgebaseArticlesBulkRequest DeleteKnowledgebaseArticlesBulkRequestSample();

        /// <summary>
        /// Maintains the system profile request sample.
        /// </summary>
        /// <param name="environmentId">The environment identifier.</param>
        [OperationContract]
        [WebGet(UriTemplate = "/MaintainSystemProfileRequestSample?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        MaintainSystemProfileRequest MaintainSystemProfileRequestSample(string environmentId);

        /// <summary>
        /// User profile sample.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/UserProfileSample", ResponseFormat = WebMessageFormat.Json)]
        UserProfile UserProfileSample();

        /// <summary>
        /// NameValueLists the sample.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/NameValueListSample", ResponseFormat = WebMessageFormat.Json)]
        NameValueList NameValueListSample();

        /// <summary>
        /// Maintains the license activation request sample.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/LicenseActivationRequestSample?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        LicenseActivationRequest LicenseActivationRequestSample(string environmentId);

        #endregion request binders
              

        #region Email Template

        /// <summary>
        /// Add or Update Email Template
        /// </summary>
        /// <param name="request">Request</param>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/MaintainEmailTemplate", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse MaintainEmailTemplate(MaintainEmailTemplateRequest request);

        /// <summary>
        /// Get Stored Email template
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetEmailTemplates", ResponseFormat = WebMessageFormat.Json)]
        GetEmailTemplatesResponse GetEmailTemplates();

        /// <summary>
        /// Get System default email template name
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetDefaultEmailTemplate", ResponseFormat = WebMessageFormat.Json)]
        GetDefaultEmailTemplateResponse GetDefaultEmailTemplate();

        /// <summary>
        /// Get stored email template by Id
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetEmailTemplate?templateId={templateId}", ResponseFormat = WebMessageFormat.Json)]
        GetEmailTemplateResponse GetEmailTemplate(string templateId);

        /// <summary>
        /// Delete Email Template based on the service request
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteEmailTemplate", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse DeleteEmailTemplate(DeleteEmailTemplateRequest request);

        /// <summary>
        /// Validate XSLT Template
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ValidateXSLTTemplate", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ValidateXSLTTemplateResponse ValidateXSLTTemplate(ValidateXSLTTemplateRequest request);

        /// <summary>
        /// Restore system XSLT Template
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/RestoreSystemXSLTTemplate", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse RestoreSystemXSLTTemplate(RestoreSystemXSLTTemplateRequest request);

        #endregion

        #region Dependency

        /// <summary>
        /// Maintain Dependency
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/MaintainDependencies", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse MaintainDependencies(MaintainDependenciesRequest request);

        /// <summary>
        /// Get maintain dependency
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetManageDependencies", ResponseFormat = WebMessageFormat.Json)]
        GetManageDependenciesResponse GetManageDependencies();

        /// <summary>
        /// Download Dependencies from store
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DownloadDependencies", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DownloadDependenciesResponse DownloadDependencies(DownloadDependenciesRequest request);

        /// <summary>
        /// Copy Dependencies
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/CopyDependencies", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        CopyDependenciesResponse CopyDependencies(CopyDependenciesRequest request);

        /// <summary>
        /// Check Dependency File Exists
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/CheckDependencyFileExists?featureName={featureName}", ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse CheckDependencyFileExists(string featureName);

        #endregion

        #region Application Group
        /// <summary>
        /// Get Application Group List
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetApplicationGroups?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetApplicationGroupListResponse GetApplicationGroups(string environmentId);

        /// <summary>
        /// Create new application group / update existing one
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ManageApplicationGroup", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse ManageApplicationGroup(ManageApplicationGroupRequest request);

        /// <summary>
        /// Delete application group
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteApplicationGroup", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse DeleteApplicationGroup(DeleteApplicationGroupRequest request);


        #endregion

        #region BusinessCalendar

        /// <summary>
        /// Gets the business holiday calendars.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBusinessHolidayCalendars", ResponseFormat = WebMessageFormat.Json)]
        GetBusinessHolidayCalendarsResponse GetBusinessHolidayCalendars();

        /// <summary>
        /// Maintains the business holiday calendar.
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ManageBusinessHolidayCalendar", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ManageBusinessHolidayCalendarResponse ManageBusinessHolidayCalendar(ManageBusinessHolidayCalendarRequest request);

        /// <summary>
        /// Delete business holiday calendar
        /// </summary>
        ///<exclude/>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteBusinessHolidayCalendar", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteBusinessHolidayCalendarResponse DeleteBusinessHolidayCalendar(DeleteBusinessHolidayCalendarRequest request);

        #endregion
    }
}
