/*
 * Groups shared string constants and operation enums: monitor plugin names, dashboard types,
 * default BizTalk database names, migration feature keys, and the operation, logging-area and user
 * enums. Only declarations live here. The public constants are compile-time values, so code in
 * other assemblies keeps its own copies and must be rebuilt when a value changes. Enums without
 * explicit values number their members from 0 in declaration order.
 */
namespace Zalvofen.RenreTro.BusinessService.Utility
{
  /// <summary>
  /// A member's value, not its name, is the string that callers receive. Four values contain a
  /// space: SystemResources is "System Resources", and DatabaseQuery, DatabaseSize and
  /// ServiceInstances follow the same pattern. Every other value equals its member name.
  /// </summary>
  public struct MonitorPluginNames
  {
    public const string Disks = "Disks";
    public const string NTService = "NTService";
    public const string EventLogs = "EventLogs";
    public const string SystemResources = "System Resources";
    public const string LogicApps = "LogicApps";
    public const string ApiApps = "ApiApps";
    public const string AzureServiceBusTopics = "AzureServiceBusTopics";
    public const string HostInstances = "HostInstances";
    public const string HostThrottling = "HostThrottling";
    public const string BizTalkHealthMonitor = "BizTalkHealthMonitor";
    public const string WebEndpoints = "WebEndpoints";
    public const string DatabaseQuery = "Database Query";
    public const string DatabaseSize = "Database Size";
    public const string ServiceInstances = "Service Instances";
    public const string Orchestrations = "Orchestrations";
    public const string ReceiveLocations = "ReceiveLocations";
    public const string SendPorts = "SendPorts";
    public const string SendPortGroups = "SendPortGroups";
    public const string BizTalkServerAvailability = "BizTalkServerAvailability";
    public const string SqlServerAvailability = "SqlServerAvailability";
    public const string BizTalkServers = "BizTalkServers";
    public const string SqlServers = "SqlServers";
    public const string File = "File";
    public const string SFTP = "SFTP";
    public const string FTP = "FTP";
    public const string MSMQ = "MSMQ";
    public const string AzureServiceBusQueue = "AzureServiceBusQueue";
    public const string IBMMQ = "IBMMQ";
    public const string SqlJobs = "SqlJobs";
  }

  /// <summary>
  /// Each value spells its member name exactly.
  /// </summary>
  public struct DashboardTypes
  {
    public const string Administration = "Administration";
    public const string Analytics = "Analytics";
    public const string ESB = "ESB";
    public const string EDI = "EDI";
  }

  /// <summary>
  /// These are the standard names BizTalk Server gives its management, MessageBox and tracking
  /// databases, and each value equals its member name.
  /// </summary>
  public struct DefaultBizTalkDatabaseNames
  {
    public const string BizTalkMgmtDb = "BizTalkMgmtDb";
    public const string BizTalkMsgBoxDb = "BizTalkMsgBoxDb";
    public const string BizTalkDTADb = "BizTalkDTADb";
  }

  /// <summary>
  /// Each value is an upper-case key ending in the number from the member name's suffix. Most
  /// entries write that number with a dot, so _101 becomes 10.1 and _80 becomes 8.0, but the three
  /// _903 entries keep 903 undotted. All values are distinct, so SQLServerClusteredValidation_903
  /// and SQLServerClusteredValidation_91 are separate keys. Any new entry needs a value unlike
  /// every existing one.
  /// </summary>
  public struct MigrationFeatures
  {
    public const string UserAccessPolicy_80 = "USER_ACCESS_POLICY_8.0";
    public const string WebEndpoint_81 = "WEB_ENDPOINT_8.1";
    public const string PasswordSecurity_81 = "PASSWORD_SECURITY_8.1";
    public const string UserAccessPolicy_81 = "USER_ACCESS_POLICY_8.1";
    public const string PlaceHolderEncryption_903 = "PLACEHOLDERENCRYPTION_903";
    public const string SQLServerClusteredValidation_903 = "SQL_SERVER_CLUSTER_903";
    public const string BizTalkGroupDashboardConfiguration_903 = "BIZTALK_GROUP_DASHBOARD_903";
    public const string ScheduleMaintenanceConfiguration_91 = "SCHEDULE_MAINTENANCE_9.1";
    public const string SQLServerClusteredValidation_91 = "SQL_SERVER_CLUSTER_9.1";
    public const string SQLQueryWidgetConfiguration_91 = "SQL_QUERY_WIDGET_9.1";
    public const string ScheduleMaintenanceConfiguration_100 = "SCHEDULE_MAINTENANCE_10.0";
    public const string NotificationChannelConfiguration_100 = "NOTIFICATION_CHANNEL_CONFIGURATION_10.0";
    public const string CustomWidgets_100 = "CUSTOM_WIDGETS_10.0";
    public const string DashboardsConfiguration_100 = "DASHBOARDS_CONFIGURATION_10.0";
    public const string AnalyticsReportDashboardConfiguration_100 = "ANALYTICS_REPORT_DASHBOARD_CONFIGURATION_10.0";
    public const string SqlServerForDataCollection_100 = "SQL_SERVER_FOR_DATA_COLLECTION_10.0";
    public const string PinToDashboardWidgetConfiguration_100 = "PIN_TO_DASHBOARD_WIDGET_CONFIGURATION_10.0";
    public const string PinToDashboardWidgetRoutingConfiguration_101 = "PIN_TO_DASHBOARD_WIDGET_ROUTING_CONFIGURATION_10.1";
    public const string BHMSystemProfileMonitoringConfiguration_101 = "BHM_SYSTEM_PROFILE_MONITORING_CONFIGURATION_10.1";
  }

  /// <summary>
  /// Values are implicit: ExportEnvironmentData is 0 and GetUserAccessPolicyAuditData, the last
  /// member, is 35. The two sys_governance_ members sit at 8 and 9, between ordinary names.
  /// </summary>
  public enum EnvironmentMgmtServiceOperation
  {
    ExportEnvironmentData,
    GetEnvironmentMetaDataForImport,
    ImportEnvironmentData,
    SaveQuery,
    DeleteSavedQuery,
    GetSavedQueryList,
    GetSavedQuery,
    GetAllSavedQueries,
    sys_governance_GetPropertyListForQuery,
    sys_governance_GetValueListForProperty,
    GetUserDashboards,
    GetUserDashboard,
    CreateUserDashboard,
    DeleteUserDashboard,
    UpdateUserDashboard,
    UpdateUserDashboardSettings,
    GetKnowledgebaseArticle,
    GetKnowledgebaseArticleBySource,
    GetKnowledgebaseSourceIds,
    UpdateKnowledgebaseArticle,
    GetKnowledgebaseListForESBFault,
    GetKnowledgebaseListForServiceInstance,
    GetKnowledgebaseListForEventLog,
    GetKnowledgebaseListForThrottling,
    GetKnowledgebaseArticleWithTags,
    AddKnowledgebaseArticle,
    EditKnowledgebaseArticle,
    DeleteKnowledgebaseArticle,
    DeleteKnowledgebaseArticlesBulk,
    GetUserProfileDashboards,
    CheckUserProfileDashboardsImport,
    GetAlarmAuditData,
    GetArtifactsMappingAuditData,
    GetSecureSQLQueryAuditData,
    GetLicenseAuditData,
    GetUserAccessPolicyAuditData
  }

  /// <summary>
  /// Values are implicit, from GetESBFaultFilterColumnValues at 0 up to DeleteESBFault at 23.
  /// </summary>
  public enum ESBManagmentServiceOperation
  {
    GetESBFaultFilterColumnValues,
    GetESBFaults,
    GetESBFaultException,
    GetESBFaultMessageInstances,
    GetESBFaultMessageContextProperties,
    GetESBFaultMessageContent,
    ResubmitSingleMessage,
    DownloadESBMessage,
    DownloadESBMessagesInFault,
    GetESBAuditData,
    GetFaultCountByApp,
    GetFaultCountByErrorType,
    GetFaultCountByAppError,
    GetFaultCountByService,
    GetFaultCountOverTimeByApp,
    GetFaultCountOverTimeByService,
    GetFaultCountOverTimeByAppService,
    GetResubmissionOverTimeByService,
    GetResubmissionOverTimeByApplication,
    GetItineraryExecutionTimes,
    GetRunningItineraries,
    GetRunningItineraryServices,
    GetProcessedItineraries,
    DeleteESBFault
  }

  /// <summary>
  /// Four categories numbered 0 to 3. General is 0, so it is also the value of an unset
  /// LoggingArea.
  /// </summary>
  public enum LoggingArea
  {
    General,
    Database,
    Wmi,
    ExplorerOM
  }

  /// <summary>
  /// Values are implicit, running from GetAllPolicies at 0 to AddVocabulary at 23.
  /// </summary>
  public enum RuleEngineServiceOperation
  {
    GetAllPolicies,
    GetAllVocabularies,
    DownloadBREData,
    GetPolicies,
    GetPoliciesFromDb,
    GetVocab,
    SavePolicy,
    CheckType,
    IsCompatible,
    IsValidValue,
    CanConvert,
    DeployPolicy,
    UndeployPolicy,
    RemovePolicy,
    PublishPolicy,
    GetFactList,
    IsValidDataConnection,
    GetAssemblyList,
    GetAssemblyTypes,
    TestPolicy,
    GetRulesAuditData,
    GetSpecificPolicy,
    GetPolicyRule,
    AddVocabulary
  }

  /// <summary>
  /// SuperUser is 0, so an uninitialised UserType field or default(UserType) reads as SuperUser
  /// rather than NormalUser.
  /// </summary>
  public enum UserType
  {
    SuperUser,
    NormalUser
  }

  /// <summary>
  /// ManageUsers is 0 and therefore the default value, and ManageCustomProfiles is 2.
  /// </summary>
  public enum UserAccessPolicyType
  {
    ManageUsers,
    ManageApplicationGroups,
    ManageCustomProfiles
  }

  /// <summary>
  /// The three sys_edi_ members come first, at 0 to 2. The remaining members continue up to
  /// GetAS2MDNMessageDetails at 40.
  /// </summary>
  public enum EDIManagementServiceOperation
  {
    sys_edi_GetEdiQueryDefinitionList,
    sys_edi_GetPropertyListForQuery,
    sys_edi_GetValueListForProperty,
    GetInterchangeStatus,
    GetBatchStatus,
    GetInterchangeAggregateDetails,
    GetTransactionSetAggregateDetails,
    GetAS2Status,
    GetTransactionSetDetail,
    GetInterchangeAckDetails,
    GetInterchangeFunctionalAckDetails,
    GetTransactionSetContentDetails,
    GetPartyInformationList,
    GetPartyInformation,
    GetProfileInformation,
    GetAgreementInformationList,
    GetAgreementInformation,
    IsEDIConfiguredByEnvironment,
    GetX12FallbackSettings,
    GetEDIFACTFallbackSettings,
    GetEDIDetailsCount,
    GetEDIReportingConfiguration,
    SetEDIReportingConfiguration,
    GetFunctionalAckStatusDetails,
    GetAllPartnerIdentifiers,
    SetNRRConfiguration,
    GetNRRConfiguration,
    GetHostPartners,
    AddHostPartners,
    DeleteHostPartners,
    GetNumberOfInterchangesByPartnerName,
    GetNumberOfInterchangesByAgreement,
    GetNumberOfInterchangesByEdiEncoding,
    GetNumberOfInterchangesByPartnerId,
    GetNumberOfTransactionsByPartnerId,
    GetNumberOfTransactionsByTransactionTypeId,
    GetNumberOfTransactionsByAckStatus,
    GetNumberOfAs2MessagesByPartner,
    GetAs2messagesByPartnerAndMDNStatus,
    GetNumberOfMessagesByMDNStatus,
    GetAS2MDNMessageDetails
  }
}
