/*
 * Enumerates named operations over BizTalk application artifacts: reads of applications, ports,
 * port groups, orchestrations, schemas, maps, pipelines and host instances, status changes,
 * artifact searches and statistics. The type only names operations and carries no behaviour.
 */
namespace Zalvofen.RenreTro.BusinessService.Utility
{
  /// <summary>
  /// No member sets a value, so GetBizTalkApplication is 0 and each later member is one more than
  /// the one before it. Inserting a member in the middle shifts every number after it; today
  /// GetSendPortsStatistics is 43.
  /// </summary>
  public enum BizTalkApplicationServiceOperation
  {
    GetBizTalkApplication,
    GetSendPorts,
    GetSendPortGroups,
    GetOrchestrations,
    GetReceivePorts,
    GetSchemas,
    GetSchemaXmlContent,
    GetTransforms,
    GetPipelines,
    GetHostInstances,
    GetReceiveLocationAdapterProperties,
    GetAllReceiveLocationAdapterProperties,
    GetSendAdapterProperties,
    GetAllSendAdapterProperties,
    GetPipelineComponentStages,
    GetSendPort,
    GetSendPortGroup,
    GetReceivePort,
    GetReceiveLocation,
    GetSchema,
    GetTransform,
    GetPipeline,
    GetOrchestration,
    GetBizTalkApplicationResources,
    GetRulePolicies,
    ChangeSendPortStatus,
    ChangeOrchestrationStatus,
    ChangeReceiveLocationStatus,
    ChangeSendPortGroupStatus,
    sys_SearchArtifact_GetSearchArtifactQueryDefinitionList,
    sys_SearchArtifact_GetPropertyListForQuery,
    sys_SearchArtifact_GetValueListForProperty,
    SearchOrchestrations,
    SearchSendPorts,
    SearchAllSendPorts,
    SearchSendPortGroups,
    SearchReceivePorts,
    SearchReceiveLocations,
    SearchAllReceiveLocations,
    SearchPipelines,
    SearchSchemas,
    SearchTransforms,
    SearchBizTalkApplications,
    GetSendPortsStatistics,
    GetReceiveLocationsStatistics,
    GetOrchestrationsStatistics,
    GetSendPortGroupsStatistics,
  }
}
