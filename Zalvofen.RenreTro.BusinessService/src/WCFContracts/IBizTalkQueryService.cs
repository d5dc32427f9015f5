/*
 * Declares the HTTP/JSON operations a WCF service exposes for reading and acting on service
 * instances, message instances, subscriptions and tracked data. Operations that take a structured
 * request use POST with one JSON body mapped to an EntityObjects request type. Lookups by
 * identifier use GET, with their values bound from the query string, and most of them take an
 * environmentId. Several tracked operations reuse the request or response types of their live
 * counterparts, and the Sample operations at the end return request objects rather than responses.
 * The Web attributes take effect only on an endpoint using the WCF web HTTP behavior; otherwise
 * only OperationContract applies.
 */
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Zalvofen.RenreTro.BusinessService.WCFContracts
{
    /// <summary>
    /// The contract Namespace becomes part of the qualified names in generated metadata and SOAP
    /// messages, so changing it breaks clients built against the existing value.
    /// </summary>
    [ServiceContract(Namespace = "http://www.vendor.example/monitoring/services/1.0")]
    public interface IBizTalkQueryService
    {
        /// <summary>
        /// No BodyStyle is set, so the default Bare style applies: the POST body is the JSON of the
        /// request object itself, not wrapped in a property named after the parameter, and the
        /// response is likewise unwrapped. Bare style allows only one body parameter, which is why
        /// each POST operation takes a single request object.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetServiceInstanceAuditData", Method = "POST",
            RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.GetServiceInstanceAuditDataResponse GetServiceInstanceAuditData
            (EntityObjects.GetServiceInstanceAuditDataRequest request);

        /// <summary>
        /// Querying service instances and acting on them (the next operation) are separate routes
        /// with separate request types; ExecuteServiceInstanceQueryRequestSample and
        /// ExecuteServiceInstanceOperationRequestSample return an instance of each.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ExecuteServiceInstanceQuery", Method = "POST",
            RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.ExecuteServiceInstanceQueryResponse ExecuteServiceInstanceQuery
            (EntityObjects.ExecuteServiceInstanceQueryRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/ExecuteServiceInstanceOperation", Method = "POST",
            RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.ExecuteServiceInstanceOperationResponse ExecuteServiceInstanceOperation
            (EntityObjects.ExecuteServiceInstanceOperationRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/ExecuteMessageInstanceQuery", Method = "POST",
            RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.ExecuteMessageInstanceQueryResponse ExecuteMessageInstanceQuery
            (EntityObjects.ExecuteMessageInstanceQueryRequest request);

        /// <summary>
        /// Subscriptions and their filter expressions are fetched by two separate POST calls, each
        /// with its own request and response type.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetSubscriptions", Method = "POST",
            RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.GetSubscriptionsResponse GetSubscriptions
            (EntityObjects.GetSubscriptionsRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetSubscriptionFilterExpression", Method = "POST",
            RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.GetSubscriptionFilterExpressionResponse GetSubscriptionFilterExpression
            (EntityObjects.GetSubscriptionFilterExpressionRequest request);

        /// <summary>
        /// WebGet binds each {name} in the template's query string to the method parameter of the
        /// same name, so renaming a parameter without changing the template, or the reverse, makes
        /// WCF reject the contract when the service opens.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetServiceInstance?environmentId={environmentId}&serviceInstanceId={serviceInstanceId}",
            RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.GetServiceInstanceResponse GetServiceInstance(
            string environmentId, string serviceInstanceId);

        /// <summary>
        /// Takes hostName in addition to the two ids that GetServiceInstance uses, so all three
        /// must appear as query keys named exactly as in the template.
        /// </summary>
        [OperationContract]
        [WebGet(
            UriTemplate = "/GetMessageInstancesForServiceInstanceID?environmentId={environmentId}&instanceId={instanceId}&hostName={hostName}",
            RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.GetMessageInstancesForServiceInstanceIDResponse GetMessageInstancesForServiceInstanceID( string environmentId, string instanceId, string hostName);

        /// <summary>
        /// No RequestFormat is given because a GET carries no body; only ResponseFormat affects the
        /// output. The response type is shared with GetTrackedContextProperties.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetContextProperties?environmentId={environmentId}&messageId={messageId}",
            ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.GetContextPropertiesResponse GetContextProperties
            (string environmentId, string messageId);

        /// <summary>
        /// GetTrackedMessagePart uses the same request and response types, so a change to either
        /// type affects both the live and the tracked lookups.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetMessagePart", Method = "POST",
            RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.GetMessagePartResponse GetMessagePart
            (EntityObjects.GetMessagePartRequest messagePartRequest);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetServiceInstanceKBArticles", Method = "POST",
            RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.GetServiceInstanceKBArticlesResponse GetServiceInstanceKBArticles
            (EntityObjects.GetServiceInstanceKBArticlesRequest serviceInstanceKbArticlesRequest);

        /// <summary>
        /// Tracking queries have their own request and response types, separate from the live
        /// ExecuteServiceInstanceQuery pair.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ExecuteTrackingServiceInstanceQuery", Method = "POST",
            RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.ExecuteTrackingServiceInstanceQueryResponse ExecuteTrackingServiceInstanceQuery
            (EntityObjects.ExecuteTrackingServiceInstanceQueryRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/ExecuteTrackingMessageEventQuery", Method = "POST",
            RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.ExecuteTrackingMessageEventQueryResponse ExecuteTrackingMessageEventQuery
            (EntityObjects.ExecuteTrackingMessageEventQueryRequest request);

        /// <summary>
        /// Same route shape and response type as GetContextProperties; only the path differs, so
        /// the URL a caller uses decides whether live or tracked properties are returned.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetTrackedContextProperties?environmentId={environmentId}&messageId={messageId}",
            ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.GetContextPropertiesResponse GetTrackedContextProperties
            (string environmentId, string messageId);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetTrackedMessagePart", Method = "POST",
            RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.GetMessagePartResponse GetTrackedMessagePart(
            EntityObjects.GetMessagePartRequest messagePartRequest);

        /// <summary>
        /// Takes an instanceId only, while GetMessageFlow below takes the same instanceId plus an
        /// activityId.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetServiceInstanceActivityIds?environmentId={environmentId}&instanceId={instanceId}",
            ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.GetServiceInstanceActivityIdsResponse GetServiceInstanceActivityIds(
            string environmentId, string instanceId);

        [OperationContract]
        [WebGet(
            UriTemplate = "/GetMessageFlow?environmentId={environmentId}&instanceId={instanceId}&activityId={activityId}",
            ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.GetMessageFlowResponse GetMessageFlow(
            string environmentId, string instanceId, string activityId);

        [OperationContract]
        [WebGet(UriTemplate = "/sys_tracking_GetTrackingQueryDefinitionList?environmentId={environmentId}",
            ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.GetTrackingQueryDefinitionListResponse sys_tracking_GetTrackingQueryDefinitionList
            (string environmentId);

        /// <summary>
        /// queryType is an enum received as query-string text; WCF's query-string converter turns
        /// it into EntityObjects.TrackingQueryType, and text that does not convert fails the
        /// request before the method runs.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/sys_tracking_GetPropertyListForQuery?environmentId={environmentId}&queryType={queryType}",
            ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.GetPropertyListForQueryResponse sys_tracking_GetPropertyListForQuery
            (string environmentId, EntityObjects.TrackingQueryType queryType);

        /// <summary>
        /// Combines the enum conversion described above with a free-text propertyName, so three
        /// query keys are required.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/sys_tracking_GetValueListForProperty?environmentId={environmentId}&queryType={queryType}&propertyName={propertyName}",
            ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.GetValueListForPropertyResponse sys_tracking_GetValueListForProperty
            (string environmentId,EntityObjects.TrackingQueryType queryType, string propertyName);

        [OperationContract]
        [WebGet(UriTemplate = "/sys_tracking_GetSchemaPromotedPropertyList?environmentId={environmentId}&schemaName={schemaName}",
            ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.GetSchemaPromotedPropertyListResponse sys_tracking_GetSchemaPromotedPropertyList
            (string environmentId, string schemaName);

        [OperationContract]
        [WebGet(UriTemplate = "/sys_df_GetQueryList?environmentId={environmentId}",
            ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.GetQueryDefinitionListResponse sys_df_GetQueryList
            (string environmentId);

        /// <summary>
        /// Uses EntityObjects.QueryType instead of TrackingQueryType, yet returns the same
        /// GetPropertyListForQueryResponse as sys_tracking_GetPropertyListForQuery, so the two
        /// lists share one response shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/sys_df_GetPropertyListForQuery?environmentId={environmentId}&queryType={queryType}",
            ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.GetPropertyListForQueryResponse sys_df_GetPropertyListForQuery
            (string environmentId, EntityObjects.QueryType queryType);

        /// <summary>
        /// isDataMonitoring is converted from query-string text to bool, so callers must pass text
        /// that converts to a Boolean, such as true or false. Unlike the sys_tracking version, this
        /// call returns the same GetValueListForPropertyResponse with this extra flag.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/sys_df_GetValueListForProperty?environmentId={environmentId}&queryType={queryType}&propertyName={propertyName}&isDataMonitoring={isDataMonitoring}",
            ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.GetValueListForPropertyResponse sys_df_GetValueListForProperty
            (string environmentId,EntityObjects.QueryType queryType, string propertyName, bool isDataMonitoring);

        /// <summary>
        /// DownloadMessageInstanceRequest is also the input of
        /// DownloadTrackedMessageInstanceMessages, so both download routes accept identical bodies
        /// but return different response types.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DownloadMessageInstanceMessages", Method = "POST",
                  RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.DownloadMessageInstanceMessagesResponse DownloadMessageInstanceMessages
                (EntityObjects.DownloadMessageInstanceRequest request);


        /// <summary>
        /// Takes its own DownloadServiceInstanceRequest; the response type is also separate from
        /// the message-instance download.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DownloadServiceInstanceMessages", Method = "POST",
                  RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.DownloadServiceInstanceMessagesResponse DownloadServiceInstanceMessages
               (EntityObjects.DownloadServiceInstanceRequest request);

        /// <summary>
        /// The response type name is singular (DownloadSubscriptionMessageResponse) while the
        /// operation name is plural; the name stands as declared and must be used exactly in client
        /// code.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DownloadSubscriptionMessages", Method = "POST",
                  RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.DownloadSubscriptionMessageResponse DownloadSubscriptionMessages
               (EntityObjects.DownloadSubscriptionRequest request);

        /// <summary>
        /// Shares its request type with DownloadMessageInstanceMessages; only the route and the
        /// response type mark the data as tracked.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DownloadTrackedMessageInstanceMessages", Method = "POST",
                  RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.DownloadTrackedMessageInstanceMessagesResponse DownloadTrackedMessageInstanceMessages
                (EntityObjects.DownloadMessageInstanceRequest request);

        /// <summary>
        /// A parameterless GET whose return type is a request type, not a response; the object is
        /// serialized as JSON in the same shape the ExecuteServiceInstanceQuery POST body takes.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/ExecuteServiceInstanceQueryRequestSample",
          ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.ExecuteServiceInstanceQueryRequest ExecuteServiceInstanceQueryRequestSample();
        [OperationContract]
        [WebGet(UriTemplate = "/ExecuteServiceInstanceOperationRequestSample",
      ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.ExecuteServiceInstanceOperationRequest ExecuteServiceInstanceOperationRequestSample();
        [OperationContract]
        [WebGet(UriTemplate = "/ExecuteMessageInstanceQueryRequestSample",
      ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.ExecuteMessageInstanceQueryRequest ExecuteMessageInstanceQueryRequestSample();
        [OperationContract]
        [WebGet(UriTemplate = "/ExecuteTrackingServiceInstanceQueryRequestSample",
      ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.ExecuteTrackingServiceInstanceQueryRequest ExecuteTrackingServiceInstanceQueryRequestSample();
        /// <summary>
        /// The last of the five Sample operations; each pairs with one POST query or operation
        /// above by request type, so adding members to those request types also changes what these
        /// GETs return.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/ExecuteTrackingMessageEventQueryRequestSample",
      ResponseFormat = WebMessageFormat.Json)]
        EntityObjects.ExecuteTrackingMessageEventQueryRequest ExecuteTrackingMessageEventQueryRequestSample();
    }
}
