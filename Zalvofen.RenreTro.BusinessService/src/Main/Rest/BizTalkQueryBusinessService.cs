/*
 * Exposes BizTalk query, tracking, data-monitoring and download operations as static calls for the
 * REST layer. Every method follows the same path: it resolves a stored environment setting through
 * RestHelper, either from an id string or from the id inside a passed setting, builds a new
 * Main.BizTalkQueryBusinessService or BizTalkTrackingQueryBusinessService with it, and returns
 * that object's response unchanged. No state is kept between calls, because each call creates its
 * own service object, so the calls need no particular order. Where the inner method needs a Guid,
 * the string id is converted here, and a malformed string throws before the inner method runs.
 */
using System;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main;
using PostSharp.Patterns.Diagnostics;
using PostSharp.Aspects;
using Zalvofen.RenreTro.BusinessService.License;
using System.ComponentModel;

namespace Zalvofen.RenreTro.BusinessService.Main.Rest
{
    /// <summary>
    /// PostSharp weaves the Log aspect into the methods of this class. LicenseProvider only names
    /// RenreTroLicenseProvider, and System.ComponentModel consults that provider when
    /// LicenseManager.Validate is called for this type.
    /// </summary>
    [Log]
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class BizTalkQueryBusinessService
    {
        #region #  Executing Queries  #
        /// <summary>
        /// Runs a service instance query against the stored environment. maxMatches is passed
        /// through unchanged and is not range-checked here.
        /// </summary>
        public static ExecuteServiceInstanceQueryResponse ExecuteServiceInstanceQuery(BizTalkEnvironmentSetting setting, QueryRequest query,
            int maxMatches)
        {
            // Only setting.id is read, and the caller's other fields are replaced by the stored
            // configuration, so connection details a client puts in the request have no effect. A
            // null setting throws NullReferenceException inside RestHelper.
            setting   = RestHelper.EnrichBizTalkEnvironmentSetting(setting);

            // The full namespace is required because inside this class the simple name
            // BizTalkQueryBusinessService binds to this static facade, not to the instance service
            // in Main.
            Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService instance   = new Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService(setting);
            var                              response = instance.ExecuteServiceInstanceQuery(query, maxMatches);

            return response;
        }

        /// <summary>
        /// The environment comes from a bare id here. instanceId is already a Guid, so no parsing
        /// happens, and hostName is forwarded as given.
        /// </summary>
        public static GetMessageInstancesForServiceInstanceIDResponse GetMessageInstancesForServiceInstanceID(string environmentId,Guid instanceId, string hostName)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);

            Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService instance = new Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService(bizTalkEnvironmentSetting);
            var response = instance.GetMessageInstancesForServiceInstanceID(instanceId, hostName);

            return response;
        }
        /// <summary>
        /// serviceInstanceId stays a string and, unlike GetContextProperties, is not converted to a
        /// Guid, so any format handling is left to the inner GetServiceInstance.
        /// </summary>
        public static GetServiceInstanceResponse GetServiceInstance(string environmentId, string serviceInstanceId)
        {

            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);

            Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService instance = new Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService(bizTalkEnvironmentSetting);
            return instance.GetServiceInstance(serviceInstanceId);
        }

        /// <summary>
        /// The facade name is plural while the forwarded method is ExecuteMessageInstanceQuery, so
        /// the two names differ when searching for callers.
        /// </summary>
        public static ExecuteMessageInstanceQueryResponse ExecuteMessageInstancesQuery(BizTalkEnvironmentSetting setting, QueryRequest query,
            int maxMatches)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);

            Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService instance = new Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService(setting);
            return instance.ExecuteMessageInstanceQuery(query, maxMatches);
        }

        #region # Service Instance Operations  #
        /// <summary>
        /// The selected instances, the operation to apply and a free-text comment go through in one
        /// call, so the whole batch is handled by a single service object built for one
        /// environment.
        /// </summary>
        public static ExecuteServiceInstanceOperationResponse ExecuteServiceInstanceOperation(BizTalkEnvironmentSetting setting,
           ServiceInstances serviceInstances, ServiceInstanceOperation operation, string comment)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);

            Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService instance = new Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService(setting);
            var response = instance.ExecuteServiceInstanceOperation(serviceInstances, operation, comment);

            return response;
        }
        #endregion

        #region # Executing Tracking Queries  #
        /// <summary>
        /// rowPerPage and pageNumber pass through unchanged, so whether pages start at zero or one
        /// is decided by the inner GetServiceInstanceAuditData, not here.
        /// </summary>
        public static GetServiceInstanceAuditDataResponse GetServiceInstanceAuditData(BizTalkEnvironmentSetting setting,
            CompositeFilter filter, int rowPerPage, int pageNumber)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);
            Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService instance = new Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService(setting);
            return instance.GetServiceInstanceAuditData(filter, rowPerPage, pageNumber);
        }

        public static GetContextPropertiesResponse GetContextProperties(string environmentId, string messageId)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);

            Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService instance = new Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService(bizTalkEnvironmentSetting);
            // The lookup and construction above have already run, so a malformed messageId costs
            // the environment query before new Guid throws FormatException. A null id throws
            // ArgumentNullException.
            Guid id = new Guid(messageId);
            return instance.GetContextProperties(id);
        }

        /// <summary>
        /// This overload takes the full setting first and auditData second, while
        /// GetTrackedMessagePart below takes auditData first and then a bare environment id.
        /// </summary>
        public static GetMessagePartResponse GetMessagePart(BizTalkEnvironmentSetting setting, MessageViewAuditData auditData, string messageId, string partName)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);
            Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService instance = new Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService(setting);
            // Guid.Parse fails in the same way as the new Guid(string) used elsewhere here:
            // FormatException on a malformed id and ArgumentNullException on null.
            var messageGuid = System.Guid.Parse(messageId);
            return instance.GetMessagePart(auditData, messageGuid, partName);
        }

        /// <summary>
        /// Subscription queries use the same QueryRequest and maxMatches pair as the instance
        /// queries above and run through the same instance service.
        /// </summary>
        public static GetSubscriptionsResponse GetSubscriptions(BizTalkEnvironmentSetting setting, QueryRequest query, int maxMatches)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);

            Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService instance = new Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService(setting);
            return instance.GetSubscriptions(query, maxMatches);
        }

        /// <summary>
        /// The message box server, database name and predicate id are forwarded as strings, and
        /// predicateID is not converted to a Guid here.
        /// </summary>
        public static GetSubscriptionFilterExpressionResponse GetSubscriptionFilterExpression(string environmentId,
            string msgBoxServer, string msgBoxDB, string predicateID)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);

            Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService instance = new Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService(bizTalkEnvironmentSetting);
            return instance.GetSubscriptionFilterExpression(msgBoxServer, msgBoxDB, predicateID);
        }

        /// <summary>
        /// The whole ServiceInstance object is handed on, so the inner service sees exactly the
        /// fields the caller filled in.
        /// </summary>
        public static GetServiceInstanceKBArticlesResponse GetServiceInstanceKBArticles(BizTalkEnvironmentSetting setting, ServiceInstance serviceInstance)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);

            Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService instance = new Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService(setting);
            return instance.GetServiceInstanceKBArticles(serviceInstance);
        }
        #endregion 

        #region # Tracking API  #
        /// <summary>
        /// Tracking calls switch to BizTalkTrackingQueryBusinessService, built from the same
        /// resolved setting, and take a TrackingQueryRequest instead of a QueryRequest.
        /// </summary>
        public static ExecuteTrackingServiceInstanceQueryResponse ExecuteTrackingServiceInstanceQuery(BizTalkEnvironmentSetting setting, TrackingQueryRequest query,
            int maxMatches)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);

            BizTalkTrackingQueryBusinessService instance = new BizTalkTrackingQueryBusinessService(setting);
            return instance.ExecuteTrackingServiceInstanceQuery(query, maxMatches);
        }

        /// <summary>
        /// This follows the same flow as the tracking service instance query above but returns
        /// message events.
        /// </summary>
        public static ExecuteTrackingMessageEventQueryResponse ExecuteTrackingMessageEventQuery(BizTalkEnvironmentSetting setting, TrackingQueryRequest query,
            int maxMatches)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);

            BizTalkTrackingQueryBusinessService instance = new BizTalkTrackingQueryBusinessService(setting);
            return instance.ExecuteTrackingMessageEventQuery(query, maxMatches);
        }

        public static GetContextPropertiesResponse GetTrackedContextProperties(string environmentId, string messageId)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);

            BizTalkTrackingQueryBusinessService instance = new BizTalkTrackingQueryBusinessService(bizTalkEnvironmentSetting);
            // As in GetContextProperties, the Guid is parsed after the tracking service object
            // exists, so a bad id still triggers the environment lookup first.
            Guid id = new Guid(messageId);
            return instance.GetTrackedContextProperties(id);
        }

        /// <summary>
        /// The parameter order differs from GetMessagePart: auditData comes first, followed by a
        /// bare environmentId instead of a setting object.
        /// </summary>
        public static GetMessagePartResponse GetTrackedMessagePart(MessageViewAuditData auditData, string environmentId, string messageId, string partName)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            BizTalkTrackingQueryBusinessService instance = new BizTalkTrackingQueryBusinessService(bizTalkEnvironmentSetting);

            Guid id = new Guid(messageId);
            return instance.GetTrackedMessagePart(auditData, id, partName);
        }

        public static GetServiceInstanceActivityIdsResponse GetServiceInstanceActivityIds(string environmentId, string instanceId)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);

            BizTalkTrackingQueryBusinessService instance = new BizTalkTrackingQueryBusinessService(bizTalkEnvironmentSetting);
            // instanceId follows the same string-to-Guid rules as messageId above.
            Guid id = new Guid(instanceId);
            return instance.GetServiceInstanceActivityIds(id);
        }

        public static GetMessageFlowResponse GetMessageFlow(string environmentId, string instanceId, string activityId)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);

            BizTalkTrackingQueryBusinessService instance = new BizTalkTrackingQueryBusinessService(bizTalkEnvironmentSetting);

            // The ids are parsed in order, so when both are malformed the FormatException comes
            // from instanceId and activityId is never examined.
            Guid instanceGuid = new Guid(instanceId);
            Guid activityGuid = new Guid(activityId);
            return instance.GetMessageFlow(instanceGuid, activityGuid);
        }

        /// <summary>
        /// Like the other sys_tracking_ calls, this needs only an environment id and forwards to
        /// the tracking service.
        /// </summary>
        public static GetTrackingQueryDefinitionListResponse sys_tracking_GetTrackingQueryDefinitionList(string environmentId)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);

            BizTalkTrackingQueryBusinessService instance = new BizTalkTrackingQueryBusinessService(bizTalkEnvironmentSetting);
            return instance.sys_tracking_GetTrackingQueryDefinitionList();
        }

        /// <summary>
        /// This method takes TrackingQueryType, whereas sys_df_GetPropertyListForQuery below takes
        /// QueryType. Both return GetPropertyListForQueryResponse but come from different service
        /// classes.
        /// </summary>
        public static GetPropertyListForQueryResponse sys_tracking_GetPropertyListForQuery(string environmentId, TrackingQueryType queryType)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);

            BizTalkTrackingQueryBusinessService instance = new BizTalkTrackingQueryBusinessService(bizTalkEnvironmentSetting);
            return instance.sys_tracking_GetPropertyListForQuery(queryType);
        }

        /// <summary>
        /// queryType and propertyName go through unchanged. Unlike the sys_df_ variant, this call
        /// has no isDataMonitoring flag.
        /// </summary>
        public static GetValueListForPropertyResponse sys_tracking_GetValueListForProperty(string environmentId, TrackingQueryType queryType, string propertyName)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);

            BizTalkTrackingQueryBusinessService instance = new BizTalkTrackingQueryBusinessService(bizTalkEnvironmentSetting);
            return instance.sys_tracking_GetValueListForProperty(queryType, propertyName);
        }

        /// <summary>
        /// schemaName is forwarded as given, with no null or empty check here.
        /// </summary>
        public static GetSchemaPromotedPropertyListResponse sys_tracking_GetSchemaPromotedPropertyList(string environmentId, string schemaName)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);

            BizTalkTrackingQueryBusinessService instance = new BizTalkTrackingQueryBusinessService(bizTalkEnvironmentSetting);
            return instance.sys_tracking_GetSchemaPromotedPropertyList(schemaName);
        }
        #endregion

        #region # Data Monitoring  #
        /// <summary>
        /// The sys_df_ methods use the instance query service, not the tracking one, for their list
        /// lookups.
        /// </summary>
        public static GetQueryDefinitionListResponse sys_df_GetQueryList(string environmentId)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);

            Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService instance = new Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService(bizTalkEnvironmentSetting);
            return instance.sys_df_GetQueryList();
        }

        public static GetPropertyListForQueryResponse sys_df_GetPropertyListForQuery(string environmentId, QueryType queryType)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);

            Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService instance = new Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService(bizTalkEnvironmentSetting);
            return instance.sys_df_GetPropertyListForQuery(queryType);
        }

        /// <summary>
        /// isDataMonitoring is handed to the inner service as is, and this facade does not branch
        /// on it.
        /// </summary>
        public static GetValueListForPropertyResponse sys_df_GetValueListForProperty(string environmentId, QueryType queryType, string propertyName, bool isDataMonitoring)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);

            Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService instance = new Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService(bizTalkEnvironmentSetting);

            return instance.sys_df_GetValueListForProperty(queryType, propertyName, isDataMonitoring);
        }

        #endregion

        #region # Export Message Instance #
        public static DownloadMessageInstanceMessagesResponse DownloadMessageInstanceMessages(DownloadMessageInstanceRequest request)
        {
            // The environment id is read through request.context.environmentSettings.id, so a null
            // request, context or environmentSettings throws NullReferenceException before any
            // lookup.
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService instance = new Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService(bizTalkEnvironmentSetting);
            // The whole request is forwarded, including its context, while the service object
            // itself was built from the stored setting.
            return instance.DownloadMessageInstanceMessages(request);
        }
        #endregion

        #region # Service Instance log message download #
        /// <summary>
        /// This follows the same flow as DownloadMessageInstanceMessages but returns service
        /// instance messages.
        /// </summary>
        public static DownloadServiceInstanceMessagesResponse DownloadServiceInstanceMessages(DownloadServiceInstanceRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService instance = new Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService(bizTalkEnvironmentSetting);
            return instance.DownloadServiceInstanceMessages(request);
        }
        #endregion

        #region # Subscription Message Download  #
        /// <summary>
        /// The subscription download resolves the environment from the request context in the same
        /// way and forwards the request unchanged.
        /// </summary>
        public static DownloadSubscriptionMessageResponse DownloadSubscriptionMessages(DownloadSubscriptionRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService instance = new Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService(bizTalkEnvironmentSetting);
            return instance.DownloadSubscriptionMessages(request);
        }
        #endregion

        #region # Download Tracked Messages  #
        /// <summary>
        /// Tracked message downloads take the same DownloadMessageInstanceRequest type as live ones
        /// and are served by the Main instance service, not the tracking service.
        /// </summary>
        public static DownloadTrackedMessageInstanceMessagesResponse DownloadTrackedMessageInstanceMessages(DownloadMessageInstanceRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService instance = new Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService(bizTalkEnvironmentSetting);
            return instance.DownloadTrackedMessageInstanceMessages(request);
        }
        #endregion
        #endregion
    }
}
