// The enums of the other copy of ApiSecurityResourceHandler (part 033) that this part's copy uses and lacks.
namespace Zalvofen.RenreTro.BusinessService.ApiSecurity
{
    /// <summary>
    /// Filters to be applied for api method for roles which can access
    /// </summary>
    internal enum ApiOperationCondition
    {
        /// <summary>Use AND operator.</summary>
        And,

        /// <summary>Use OR operator.</summary>
        Or
    }

    /// <summary>
    /// Name of the exposed service that can be accessible via API
    /// </summary>
    public enum ApiService
    {
        ActivityMonitoringService,

        AdminService,

        AdvancedEventViewerService,

        AlertService,

        AnalyticsDataService,

        BizTalkApplicationService,

        BizTalkGroupService,

        BizTalkQueryService,

        EDIManagementService,

        ESBManagementService,
        
        RulesEngineService,

        SchedulerService,

        EnvironmentMgmtService,

        AzureService
    }
}
