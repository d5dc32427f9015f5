/*
 * Names operations for service and message instance queries, tracked data, message flow,
 * subscriptions and message downloads. Values are implicit, counting from 0 in declaration order,
 * so GetServiceInstanceKBArticles, the last member, is 27. Adding members at the end leaves
 * earlier numbers unchanged.
 */
namespace Zalvofen.RenreTro.BusinessService.Utility
{
  public enum BizTalkQueryServiceOperation
  {
    GetServiceInstanceAuditData,
    ExecuteServiceInstanceQuery,
    ExecuteServiceInstanceOperation,
    ExecuteMessageInstanceQuery,
    GetServiceInstance,
    GetMessageInstancesForServiceInstanceID,
    GetContextProperties,
    GetMessagePart,
    ExecuteTrackingServiceInstanceQuery,
    ExecuteTrackingMessageEventQuery,
    GetTrackedContextProperties,
    GetTrackedMessagePart,
    GetServiceInstanceActivityIds,
    GetMessageFlow,
    sys_tracking_GetTrackingQueryDefinitionList,
    sys_tracking_GetPropertyListForQuery,
    sys_tracking_GetValueListForProperty,
    sys_tracking_GetSchemaPromotedPropertyList,
    sys_df_GetQueryList,
    sys_df_GetPropertyListForQuery,
    sys_df_GetValueListForProperty,
    DownloadMessageInstanceMessages,
    DownloadServiceInstanceMessages,
    DownloadTrackedMessageInstanceMessages,
    GetSubscriptions,
    GetSubscriptionFilterExpression,
    DownloadSubscriptionMessages,
    GetServiceInstanceKBArticles,
  }
}
