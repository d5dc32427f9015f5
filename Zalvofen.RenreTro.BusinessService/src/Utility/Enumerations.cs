/*
 * Defines plain enums that name the operations of activity monitoring, administration and the
 * advanced event viewer, along with the two kinds of server the event viewer tells apart. None of
 * them carries serialization attributes, and each value is its implicit position counting up from
 * zero. Inserting or reordering members renumbers every later member, which matters wherever the
 * integer rather than the name is stored or compared.
 */
namespace Zalvofen.RenreTro.BusinessService.Utility
{
    // All the service operations performed on activity monitoring.
    public enum ActivityMonitoringServiceOperation
    {
        /// <summary>
        /// The fourteen members run from 0 (GetAuthorizedAccountsForView) to 13
        /// (DownloadRelatedDocuments).
        /// </summary>
        GetAuthorizedAccountsForView,
        GetActivityTimeWindowsForView,
        GetBamDatabases,
        GetViews,
        GetActivityNamesForView,
        GetActivityInfo,
        GetActivityColumnValues,
        CheckActivityInstance,
        GetReferenceDocuments,
        GetRelatedActivityInstances,
        GetActivityInstancesForRelatedActivity,
        GetRelatedActivityStatus,
        ExecuteQuery,
        DownloadRelatedDocuments
    }

    // All the service operations performed on administration.
    public enum AdminServiceOperation
    {
        /// <summary>
        /// The ninety-seven members run from 0 (GetAllConfiguredEnvironments) to 96
        /// (GetAllEnvironmentStatisticsInfoList). Entries are grouped by topic rather than sorted,
        /// so a new operation placed inside a group shifts the values of everything after it.
        /// </summary>
        GetAllConfiguredEnvironments,
        AddEnvironment,
        UpdateEnvironment,
        UpdateEnvironmentSequence,
        DeleteEnvironment,
        DisableEnvironment,
        TestEnvironmentConnection,
        GetMonitoringPlugins,
        SetPurgingPolicy,
        GetPurgingPolicy,
        ManagePollingInterval,
        GetPollingInterval,
        GetRenreTroInfo,
        GetRenreTroLatestVersionInfo,
        GetRenreTroToDoList,
        GenerateLicenseRequest,
        GetDbCompatibilityInfo,
        GetTimeZonesAndDateTimeFormats,
        GetConfiguredSystemRegionalSetting,
        GetSystemGlobalProperties,
        ManageGlobalProperties,
        InitialOnboarding,
        GetApiAuthDocumentation,
        UpdateEsbExceptionDbConfig,
        GetEsbExceptionDbConfig,
        ValidateEsbPortalSetting,
        GetProfile,
        GetUserProfile,
        UpdateUserProfile,
        GetSystemProfile,
        MaintainSystemProfile,
        GetUserList,
        GetSuperUserList,
        IsSuperUser,
        GetCurrentUser,
        GetDefaultUserAccessPolicy,
        MaintainUserAccessPolicy,
        MaintainAdminUser,
        UpdateDefaultUserAccessPolicy,
        GetStoredUserAccessPolicies,
        GetBHMSchedule,
        UpdateBHMSchedule,
        RemoveBHMSchedule,
        GetMonitoringServices,
        ManageMonitoringServices,
        GetMonitoringServers,
        BringMonitoringServerActive,
        MaintainServiceBusRegistration,
        GetServiceBusRegistration,
        GetServiceBusListeners,
        GetLicenseActivations,
        LicenseActivation,
        LicenseDeactivation,
        RemoveLicenseActivation,
        SubmitManualLicenseActivation,
        GetExternalIntegrationWidgetList,
        GetExternalIntegrationWidget,
        GetExternalIntegrationWidgetScript,
        CreateExternalIntegrationWidget,
        UpdateExternalIntegrationWidget,
        DeleteExternalIntegrationWidget,
        GetExternalIntegrationPlaceHolderList,
        GetRequiredExternalIntegrationPlaceHolderList,
        CreateExternalIntegrationPlaceHolder,
        UpdateExternalIntegrationPlaceHolder,
        DeleteExternalIntegrationPlaceHolder,
        CreateAzureSubscription,
        UpdateAzureSubscription,
        DeleteAzureSubscriptions,
        GetAzureSubscriptionList,
        GetAzureSubscriptionsEnabledForMonitoring,
        ClearCache,
        GetAzureLogicApps,
        CalculateBizTalkLicense,
        MaintainEmailTemplate,
        GetEmailTemplates,
        GetDefaultEmailTemplate,
        GetEmailTemplate,
        DeleteEmailTemplate,
        ValidateXSLTTemplate,
        MaintainDependencies,
        GetManageDependencies,
        RestoreSystemXSLTTemplate,
        GetApplicationGroups,
        ManageApplicationGroup,
        DeleteApplicationGroup,
        GetBusinessHolidayCalendars,
        ManageBusinessHolidayCalendar,
        UpdateBusinessHolidayStatus,
        DeleteBusinessHolidayCalendar,
        ManageCustomUserTemplate,
        DeleteCustomUserTemplate,
        SwitchUserRole,
        GetESBActionTypes,
        ManageESBActionTypes,
        GetBizTalkRelatedDatabases,
        GetAllEnvironmentStatisticsInfoList
    }

    // Enum that represents type of Advanced EventViewer Monitoring Server.
    public enum AdvancedEventViewerMonitoringServerType
    {
        /// <summary>
        /// BizTalk is 0 and SQL is 1, so an unset value reads as BizTalk.
        /// </summary>
        BizTalk,
        SQL
    }

    // Summary:
    //     All the service operations performed on Advanced EventViewer.
    public enum AdvancedEventViewerOperation
    {
        /// <summary>
        /// The eleven members run from 0 (GetEventLogFilterColumnValues) to 10
        /// (GetEventLogKBArticle).
        /// </summary>
        GetEventLogFilterColumnValues,
        GetEventLogDataMessage,
        GetEventLogMonitoringFilter,
        GetEventLogData,
        UpdateEventLogMonitoringFilter,
        EnableAdvancedEventViewer,
        DisableAdvancedEventViewer,
        IsAdvancedEventViewerEnabled,
        GetAdvancedEventViewerServers,
        ManageAdvancedEventViewerServer,
        GetEventLogKBArticle
    }
}
