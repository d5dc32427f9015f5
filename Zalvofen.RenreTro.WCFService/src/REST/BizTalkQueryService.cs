/*
 * Exposes service-instance, message, subscription, tracking and download operations as a service
 * endpoint, each of which forwards to the static BizTalkQueryBusinessService. Every operation in
 * the interface region follows the same steps. It opens an impersonation scope from
 * IdentityHelper.GetIdentity(), unpacks the request or takes identifiers as given, and returns the
 * business response unchanged. Any exception inside the try is caught and returned as a response
 * of the operation's own type, with success = false and errors from
 * ExceptionHelper.CreateBaseErrors, so callers get a failure result rather than a fault. The
 * sample methods build example request objects with fixed values and return null if building them
 * throws. The class has no fields, so no state is shared between calls.
 */
using Zalvofen.RenreTro.BusinessService;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.WCFContracts;
using Zalvofen.RenreTro.WCFService.Utility;
using System;
using System.ServiceModel;

namespace Zalvofen.RenreTro.WCFService.REST
{
    /// <summary>
    /// The Namespace setting gives the XML namespace used for the service's contract metadata.
    /// AspNetCompatibilityRequirementsMode.Allowed lets the service run whether or not the host
    /// turns ASP.NET compatibility mode on.
    /// </summary>
    [ServiceBehavior(Namespace = "http://www.vendor.example/renretro/services/1.0")]
    [System.ServiceModel.Activation.AspNetCompatibilityRequirements(RequirementsMode = System.ServiceModel.Activation.AspNetCompatibilityRequirementsMode.Allowed)]

    public class BizTalkQueryService : IBizTalkQueryService
    {
        #region "External methods from IBizTalkQueryService Interface"


        /// <summary>
        /// Forwards the caller's filter together with the paging values rowPerPage and pageNumber,
        /// unchanged. No range check is made on the paging values here, so zero or negative values
        /// reach the business layer as sent.
        /// </summary>
        public GetServiceInstanceAuditDataResponse GetServiceInstanceAuditData(GetServiceInstanceAuditDataRequest request)
        {
            // The try encloses the using statement, so a failure in GetIdentity or Impersonate is
            // also caught and returned as an error response rather than escaping.
            try
            {
                // The using disposes the impersonation context when the method returns or throws.
                // Because that disposal runs before the catch block, the error response is built
                // under the process's own identity, not the impersonated one.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // If request or request.context is null, the member access throws
                    // NullReferenceException inside the try, and the caller gets the error
                    // response below.
                    return BizTalkQueryBusinessService.GetServiceInstanceAuditData(request.context.environmentSettings,
                        request.filter, request.rowPerPage, request.pageNumber);
                }
            }
            catch (Exception e)
            {
                // The failed response carries only success and errors; every other member keeps
                // its default value.
                return new GetServiceInstanceAuditDataResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }

        /// <summary>
        /// The query object and a separate maxMatches are both forwarded. The query object has a
        /// maxMatches of its own (the sample further down sets both to 10), and this layer does not
        /// reconcile the two values.
        /// </summary>
        public ExecuteServiceInstanceQueryResponse ExecuteServiceInstanceQuery(ExecuteServiceInstanceQueryRequest request)
        {
            try
            {
                // Each operation opens its own impersonation scope, so no impersonated identity
                // carries over from one call to the next.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return BizTalkQueryBusinessService.ExecuteServiceInstanceQuery(request.context.environmentSettings,
                                                                                 request.query, request.maxMatches);
                }
            }
            catch (Exception e)
            {
                return new ExecuteServiceInstanceQueryResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }

        }

        /// <summary>
        /// Forwards a single serviceInstance from the request, together with the full environment
        /// settings, rather than an identifier string.
        /// </summary>
        public GetServiceInstanceKBArticlesResponse GetServiceInstanceKBArticles(GetServiceInstanceKBArticlesRequest serviceInstanceKbArticlesRequest)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The full environmentSettings object is passed, not just its id, so the
                    // business layer receives every setting the caller supplied.
                    return BizTalkQueryBusinessService.GetServiceInstanceKBArticles(serviceInstanceKbArticlesRequest.context.environmentSettings, serviceInstanceKbArticlesRequest.serviceInstance);
                }
            }
            catch (Exception e)
            {
                return new GetServiceInstanceKBArticlesResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }

        /// <summary>
        /// Forwards the whole collection of service instances, the chosen operation and the
        /// free-text comment in one call, so a single request can act on several instances.
        /// </summary>
        public ExecuteServiceInstanceOperationResponse ExecuteServiceInstanceOperation(
            ExecuteServiceInstanceOperationRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Whatever the business call returns is passed back as is. If it throws, only
                    // the generic error response is produced here, with no per-instance detail
                    // added at this layer.
                    return BizTalkQueryBusinessService.ExecuteServiceInstanceOperation(request.context.environmentSettings, request.serviceInstances, request.operation, request.comment);
                }
            }
            catch (Exception e)
            {
                return new ExecuteServiceInstanceOperationResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }

        /// <summary>
        /// Method to execute Query 
        /// </summary>
        public ExecuteMessageInstanceQueryResponse ExecuteMessageInstanceQuery(ExecuteMessageInstanceQueryRequest request)
        {
            // Maps the singular operation name onto the business method
            // ExecuteMessageInstancesQuery (plural); keep the two aligned when either signature
            // changes.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The same query and maxMatches pair is forwarded as for service-instance
                    // queries; the message-instance sample below shows how the query object is
                    // built.
                    return BizTalkQueryBusinessService.ExecuteMessageInstancesQuery(request.context.environmentSettings, request.query, request.maxMatches);
                }
            }
            catch (Exception e)
            {
                return new ExecuteMessageInstanceQueryResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }

        /// <summary>
        /// Method to execute Query 
        /// </summary>
        public GetSubscriptionsResponse GetSubscriptions(GetSubscriptionsRequest request)
        {
            // Uses the same query and maxMatches shape as the instance queries, but returns
            // subscriptions.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The limit comes from request.maxMatches, not from request.query.maxMatches.
                    return BizTalkQueryBusinessService.GetSubscriptions(request.context.environmentSettings, request.query, request.maxMatches);
                }
            }
            catch (Exception e)
            {
                return new GetSubscriptionsResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }

        /// <summary>
        /// Method to Get Subscription filter xml string
        /// </summary>
        public GetSubscriptionFilterExpressionResponse GetSubscriptionFilterExpression(
            GetSubscriptionFilterExpressionRequest request)
        {
            // Unlike most request-based operations here, this one forwards only the environment
            // id, not the full settings object.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The message box server and database names come straight from the request, so
                    // the caller names the database location rather than having it derived from
                    // the environment settings. A null context or environmentSettings throws
                    // inside the try and becomes an error response.
                    return BizTalkQueryBusinessService.GetSubscriptionFilterExpression(request.context.environmentSettings.id, request.msgBoxServer, request.msgBoxDb, request.subscriptionId);
                }
            }
            catch (Exception e)
            {
                return new GetSubscriptionFilterExpressionResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }

        /// <summary>
        /// Method to get Service Instance
        /// </summary>
        public GetServiceInstanceResponse GetServiceInstance(string environmentId, string serviceInstanceId)
        {
            // Takes identifiers as plain strings instead of a request object, so there is no
            // request context to dereference.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Both ids are forwarded unparsed; any checking of their format is left to the
                    // business layer.
                    return BizTalkQueryBusinessService.GetServiceInstance(environmentId, serviceInstanceId);
                }
            }
            catch (Exception e)
            {
                return new GetServiceInstanceResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }
        /// <summary>
        /// Method to get message instances based on Service Instance Id
        /// </summary>
        public GetMessageInstancesForServiceInstanceIDResponse GetMessageInstancesForServiceInstanceID(
            string environmentId, string instanceId, string hostName)
        {
            // This is the only operation here that converts an id before forwarding it.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // new Guid(instanceId) accepts 32 hex digits, with or without hyphens and with
                    // optional braces or parentheses. For "abc" it throws FormatException, and for
                    // null it throws ArgumentNullException. Both are caught and returned as an
                    // error response. hostName is passed through as given, including null.
                    return BizTalkQueryBusinessService.GetMessageInstancesForServiceInstanceID(environmentId, new Guid(instanceId), hostName);
                }
            }
            catch (Exception e)
            {
                return new GetMessageInstancesForServiceInstanceIDResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }

        /// <summary>
        /// Reads context properties for a message by environment id and message id; the tracked
        /// variant further down has the same shape and the same response type.
        /// </summary>
        public GetContextPropertiesResponse GetContextProperties(string environmentId, string messageId)
        {
            try
            {

                // The impersonation scope covers only the business call; the blank line above it
                // changes nothing.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return BizTalkQueryBusinessService.GetContextProperties(environmentId, messageId);
                }
            }
            catch (Exception e)
            {
                // The object initializer omits the empty parentheses; it still calls the
                // parameterless constructor, as in the other failure branches.
                return new GetContextPropertiesResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }

        /// <summary>
        /// Passes the full environment settings, the audit data for the message view, the message
        /// id and the part name in this order.
        /// </summary>
        public GetMessagePartResponse GetMessagePart(GetMessagePartRequest messagePartRequest)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // A null messagePartRequest or null context throws inside the try, so the
                    // caller gets the error response rather than a fault.
                    return BizTalkQueryBusinessService.GetMessagePart(messagePartRequest.context.environmentSettings, messagePartRequest.messageViewAuditData, messagePartRequest.messageId, messagePartRequest.partName);
                }
            }
            catch (Exception e)
            {
                return new GetMessagePartResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }

        /// <summary>
        /// Method to execute Tracking query
        /// </summary>
        public ExecuteTrackingServiceInstanceQueryResponse ExecuteTrackingServiceInstanceQuery(ExecuteTrackingServiceInstanceQueryRequest request)
        {
            // Runs a tracking query. The query type comes from inside request.query, and the limit
            // comes from request.maxMatches.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Forwards the same three values as the other query operations, but to the
                    // tracking method on the business service.
                    return BizTalkQueryBusinessService.ExecuteTrackingServiceInstanceQuery(request.context.environmentSettings, request.query, request.maxMatches);
                }
            }
            catch (Exception e)
            {
                return new ExecuteTrackingServiceInstanceQueryResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }

        /// <summary>
        /// Method to execute Tracking message event query
        /// </summary>
        public ExecuteTrackingMessageEventQueryResponse ExecuteTrackingMessageEventQuery(ExecuteTrackingMessageEventQueryRequest request)
        {
            // Same pattern as the tracking service-instance query, but routed to the message-event
            // query on the business service.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The sample for this operation adds three filter descriptors under one And
                    // filter.
                    return BizTalkQueryBusinessService.ExecuteTrackingMessageEventQuery(request.context.environmentSettings, request.query, request.maxMatches);
                }
            }
            catch (Exception e)
            {
                return new ExecuteTrackingMessageEventQueryResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }
        /// <summary>
        /// Returns GetContextPropertiesResponse, the same type as GetContextProperties, so clients
        /// can handle live and tracked properties with one response shape.
        /// </summary>
        public GetContextPropertiesResponse GetTrackedContextProperties(string environmentId, string messageId)
        {
            try
            {

                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Only the business method differs from GetContextProperties; the ids are
                    // forwarded unparsed.
                    return BizTalkQueryBusinessService.GetTrackedContextProperties(environmentId, messageId);
                }
            }
            catch (Exception e)
            {
                return new GetContextPropertiesResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }

        /// <summary>
        /// Takes the same GetMessagePartRequest type as GetMessagePart but reads the tracked copy
        /// of the message part.
        /// </summary>
        public GetMessagePartResponse GetTrackedMessagePart(GetMessagePartRequest messagePartRequest)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The argument order differs from GetMessagePart: audit data comes first, and
                    // only environmentSettings.id is sent rather than the whole settings object.
                    // Keep it matched to the business method's parameter order, because the string
                    // arguments could be swapped without a compile error.
                    return BizTalkQueryBusinessService.GetTrackedMessagePart(messagePartRequest.messageViewAuditData, messagePartRequest.context.environmentSettings.id, messagePartRequest.messageId, messagePartRequest.partName);
                }
            }
            catch (Exception e)
            {
                return new GetMessagePartResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }



        /// <summary>
        /// Method to get Service Instance Activity Ids based on service instance id
        /// </summary>
        public GetServiceInstanceActivityIdsResponse GetServiceInstanceActivityIds(string environmentId,
            string instanceId)
        {
            // Returns the activity ids recorded for one service instance; instanceId stays a
            // string here rather than being parsed as a Guid.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Both strings are forwarded without any checking at this layer.
                    return BizTalkQueryBusinessService.GetServiceInstanceActivityIds(environmentId, instanceId);
                }
            }
            catch (Exception e)
            {
                return new GetServiceInstanceActivityIdsResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }

        /// <summary>
        /// Method to message instances based on activity id
        /// </summary>
        public GetMessageFlowResponse GetMessageFlow(string environmentId, string instanceId, string activityId)
        {
            // Takes an environment id, an instance id and an activity id, all as strings, and
            // forwards them unchanged.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // No conversion happens here, so a malformed id never throws in this method;
                    // it fails, if at all, in the business call.
                    return BizTalkQueryBusinessService.GetMessageFlow(environmentId, instanceId, activityId);
                }
            }
            catch (Exception e)
            {
                return new GetMessageFlowResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }

        /// <summary>
        /// Method to get saved queries for Tracking
        /// </summary>
        public GetTrackingQueryDefinitionListResponse sys_tracking_GetTrackingQueryDefinitionList(string environmentId)
        {
            // Lists saved tracking query definitions for one environment.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The sys_tracking_ prefix is kept from the business method name, and the name
                    // itself forms part of the service contract.
                    return BizTalkQueryBusinessService.sys_tracking_GetTrackingQueryDefinitionList(environmentId);
                }
            }
            catch (Exception e)
            {
                return new GetTrackingQueryDefinitionListResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }

        /// <summary>
        /// Returns the properties that can be queried for the given TrackingQueryType; queryType is
        /// forwarded as received.
        /// </summary>
        public GetPropertyListForQueryResponse sys_tracking_GetPropertyListForQuery(string environmentId, TrackingQueryType queryType)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The enum value is not range-checked here; a value outside the defined
                    // members still reaches the business call.
                    return BizTalkQueryBusinessService.sys_tracking_GetPropertyListForQuery(environmentId, queryType);
                }
            }
            catch (Exception e)
            {
                return new GetPropertyListForQueryResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }

        /// <summary>
        /// Returns the candidate values for one property under a tracking query type; propertyName
        /// is passed as given, including null.
        /// </summary>
        public GetValueListForPropertyResponse sys_tracking_GetValueListForProperty(string environmentId, TrackingQueryType queryType, string propertyName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Forwards the same query-type and property pair that
                    // sys_tracking_GetPropertyListForQuery works with.
                    return BizTalkQueryBusinessService.sys_tracking_GetValueListForProperty(environmentId, queryType, propertyName);
                }
            }
            catch (Exception e)
            {
                return new GetValueListForPropertyResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }

        /// <summary>
        /// Looks up promoted properties by schema name; the name is not checked or normalised here.
        /// </summary>
        public GetSchemaPromotedPropertyListResponse sys_tracking_GetSchemaPromotedPropertyList(string environmentId, string schemaName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Returns the business response without changes.
                    return BizTalkQueryBusinessService.sys_tracking_GetSchemaPromotedPropertyList(environmentId, schemaName);
                }
            }
            catch (Exception e)
            {
                return new GetSchemaPromotedPropertyListResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }

        /// <summary>
        /// Method to get saved queries for the given environment id
        /// </summary>
        public GetQueryDefinitionListResponse sys_df_GetQueryList(string environmentId)
        {
            // Lists saved queries for the environment from the sys_df_ group, as distinct from the
            // tracking query list above.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The environment id is the only input, forwarded unchanged.
                    return BizTalkQueryBusinessService.sys_df_GetQueryList(environmentId);
                }
            }
            catch (Exception e)
            {
                return new GetQueryDefinitionListResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }

        /// <summary>
        /// Takes QueryType, not TrackingQueryType, yet returns the same
        /// GetPropertyListForQueryResponse type as the tracking variant.
        /// </summary>
        public GetPropertyListForQueryResponse sys_df_GetPropertyListForQuery(string environmentId, QueryType queryType)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // queryType is forwarded without validation.
                    return BizTalkQueryBusinessService.sys_df_GetPropertyListForQuery(environmentId, queryType);
                }
            }
            catch (Exception e)
            {
                return new GetPropertyListForQueryResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }

        /// <summary>
        /// Matches the tracking variant except for QueryType and the extra isDataMonitoring flag,
        /// which is passed through unchanged.
        /// </summary>
        public GetValueListForPropertyResponse sys_df_GetValueListForProperty(string environmentId, QueryType queryType, string propertyName, bool isDataMonitoring)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // All four arguments are forwarded in declaration order.
                    return BizTalkQueryBusinessService.sys_df_GetValueListForProperty(environmentId, queryType, propertyName, isDataMonitoring);
                }
            }
            catch (Exception e)
            {
                return new GetValueListForPropertyResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }

        /// <summary>
        /// Passes the whole request object through, so the business layer reads the context and
        /// message selection itself, and a null request is not dereferenced here.
        /// </summary>
        public DownloadMessageInstanceMessagesResponse DownloadMessageInstanceMessages(DownloadMessageInstanceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Any exception from the business call, including one caused by a null
                    // request, is caught below.
                    return BizTalkQueryBusinessService.DownloadMessageInstanceMessages(request);
                }
            }
            catch (Exception e)
            {
                return new DownloadMessageInstanceMessagesResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }
        
        /// <summary>
        /// Same pass-through shape as the message-instance download, but for service instances.
        /// </summary>
        public DownloadServiceInstanceMessagesResponse DownloadServiceInstanceMessages(DownloadServiceInstanceRequest request)
        {         
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The request is forwarded unchanged.
                    return BizTalkQueryBusinessService.DownloadServiceInstanceMessages(request);
                }
            }
            catch (Exception e)
            {
                return new DownloadServiceInstanceMessagesResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }

        /// <summary>
        /// Forwards the subscription download request unchanged; the response type name is
        /// singular, unlike the other download responses.
        /// </summary>
        public DownloadSubscriptionMessageResponse DownloadSubscriptionMessages(DownloadSubscriptionRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Any failure is caught below and returned as an error response.
                    return BizTalkQueryBusinessService.DownloadSubscriptionMessages(request);
                }
            }
            catch (Exception e)
            {
                return new DownloadSubscriptionMessageResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }

        /// <summary>
        /// Uses the same DownloadMessageInstanceRequest type as DownloadMessageInstanceMessages but
        /// returns the tracked response type, so one request shape serves both live and tracked
        /// downloads.
        /// </summary>
        public DownloadTrackedMessageInstanceMessagesResponse DownloadTrackedMessageInstanceMessages(DownloadMessageInstanceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Routes to the tracked download method on the business service.
                    return BizTalkQueryBusinessService.DownloadTrackedMessageInstanceMessages(request);
                }
            }
            catch (Exception e)
            {
                return new DownloadTrackedMessageInstanceMessagesResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(e)
                };
            }
        }
        #endregion

        private static BaseRequestContext GetSampleBaseRequestContext(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName)
        {
            return new BaseRequestContext()
            {
                environmentSettings = new BizTalkEnvironmentSetting()
                {
                    id = environmentId,
                    mgmtDbName = mgmtDbName,
                    mgmtDbSqlInstanceName = mgmtDbSqlInstanceName,
                    name = name
                },
                callerReference = "SAMPLE_REFERENCE"
            };
        }

        #region Request Sample 

        /// <summary>
        /// Builds a filled-in example request for ExecuteServiceInstanceQuery. Unlike the
        /// operations above, a failure here returns null rather than an error response, so null is
        /// the only sign that something went wrong.
        /// </summary>
        public ExecuteServiceInstanceQueryRequest ExecuteServiceInstanceQueryRequestSample()
        {
            try
            {
                // Impersonation wraps only the construction of plain in-memory objects; no
                // business call is made in any sample method.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The context sets only the environment id and a callerReference; every other
                    // setting keeps its default.
                    var context = new BaseRequestContext()
                    {
                        environmentSettings = new BizTalkEnvironmentSetting()
                        {
                            id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460"
                        },
                        callerReference = "REST-SAMPLE"
                    };

                    // A single string-typed condition: the member Type must equal "Error".
                    FilterDescriptor sampleDescriptor = new FilterDescriptor()
                    {
                        member = "Type",
                        memberType = FilterMemberType.String,
                        filterOperator = FilterOperator.IsEqualTo,
                        value = "Error"
                    };

                    // The collection is filled through Add before it is assigned to the composite
                    // filter.
                    FilterDescriptorCollection sampleDescriptorCollection = new FilterDescriptorCollection();
                    sampleDescriptorCollection.Add(sampleDescriptor);

                    // The And operator joins the descriptors in the collection; with one
                    // descriptor, the single condition decides the match.
                    CompositeFilter sampleCompositeFilter = new CompositeFilter
                    {
                        compositeFilterLogicalOperator = CompositeFilterLogicalOperator.And,
                        filterDescriptorCollection = sampleDescriptorCollection
                    };

                    // The limit is set inside the query object, and the query type selects
                    // in-progress service instances.
                    QueryRequest querySample = new QueryRequest()
                    {
                        maxMatches = 10,
                        compositeFilter = sampleCompositeFilter,
                        queryType = QueryType.AllInProgressServiceInstances
                    };

                    // maxMatches is also set to 10 on the request itself, so both the query-level
                    // and request-level limits carry the same value.
                    ExecuteServiceInstanceQueryRequest request = new ExecuteServiceInstanceQueryRequest()
                    {
                        context = context,
                        maxMatches = 10,
                        query = querySample
                    };

                    return request;
                }
            }
            catch (Exception)
            {
                // Any exception during construction is discarded, and null is returned.
                return null;
            }
        }

        /// <summary>
        /// Builds an example request for ExecuteServiceInstanceOperation that applies one operation
        /// to two service instances.
        /// </summary>
        public ExecuteServiceInstanceOperationRequest ExecuteServiceInstanceOperationRequestSample()
        {
            try
            {
                // The context is built the same way as in the other samples.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var context = new BaseRequestContext()
                    {
                        environmentSettings = new BizTalkEnvironmentSetting()
                        {
                            id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460"
                        },
                        callerReference = "REST-SAMPLE"
                    };

                    // StatusDisplayText and ServiceInstanceStatus describe the same state, once as
                    // text and once as an enum value; keep them in step when editing the sample.
                    var serviceInstance1 = new ServiceInstance()
                    {
                        ServiceInstanceID = new Guid().ToString(),
                        ServiceName = "Service Name 1",
                        ServiceClass = "Service Class",
                        StatusDisplayText = "Suspended (Resumable)",
                        ServiceInstanceStatus = ServiceInstanceStatusDisplayEnum.SuspendedResumable,
                        Application = "BizTalk Application 1"
                    };

                    // The second instance uses the non-resumable suspended state, so the sample
                    // covers both suspended variants.
                    var serviceInstance2 = new ServiceInstance()
                    {
                        ServiceInstanceID = new Guid().ToString(),
                        ServiceName = "Service Name 2",
                        ServiceClass = "Service Class",
                        StatusDisplayText = "Suspended (Non-Resumable)",
                        ServiceInstanceStatus = ServiceInstanceStatusDisplayEnum.SuspendedNonResumable,
                        Application = "BizTalk Application 1"
                    };

                    // The collection initializer calls Add once for each instance listed.
                    var serviceInstanceCollection = new ServiceInstances()
                    {
                        serviceInstance1,
                        serviceInstance2
                    };

                    // The operation is Terminate for the whole collection; comment is not set and
                    // keeps its default.
                    ExecuteServiceInstanceOperationRequest request = new ExecuteServiceInstanceOperationRequest()
                    {
                        context = context,
                        serviceInstances = serviceInstanceCollection,
                        operation = ServiceInstanceOperation.Terminate
                    };

                    return request;
                }
            }
            catch (Exception)
            {
                // null is returned on any construction failure, as in the other samples.
                return null;
            }
        }

        /// <summary>
        /// Builds an example request for ExecuteMessageInstanceQuery using the same single
        /// Type-equals-Error filter as the service-instance sample.
        /// </summary>
        public ExecuteMessageInstanceQueryRequest ExecuteMessageInstanceQueryRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The environment id and caller reference match the other samples.
                    var context = new BaseRequestContext()
                    {
                        environmentSettings = new BizTalkEnvironmentSetting()
                        {
                            id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460"
                        },
                        callerReference = "REST-SAMPLE"
                    };
                    // A string comparison for equality against "Error" on the member Type.
                    FilterDescriptor sampleDescriptor = new FilterDescriptor()
                    {
                        member = "Type",
                        memberType = FilterMemberType.String,
                        filterOperator = FilterOperator.IsEqualTo,
                        value = "Error"
                    };

                    // The collection holds this single descriptor.
                    FilterDescriptorCollection sampleDescriptorCollection = new FilterDescriptorCollection();
                    sampleDescriptorCollection.Add(sampleDescriptor);

                    // The And operator is used again, so adding more descriptors would narrow the
                    // match.
                    CompositeFilter sampleCompositeFilter = new CompositeFilter
                    {
                        compositeFilterLogicalOperator = CompositeFilterLogicalOperator.And,
                        filterDescriptorCollection = sampleDescriptorCollection
                    };

                    // The limit of 10 is set only on the query object, and the query type is
                    // AllInProgressServiceInstances.
                    QueryRequest querySample = new QueryRequest()
                    {
                        maxMatches = 10,
                        compositeFilter = sampleCompositeFilter,
                        queryType = QueryType.AllInProgressServiceInstances
                    };

                    // Only context and query are assigned; the request's own maxMatches, which
                    // ExecuteMessageInstanceQuery forwards, keeps its default value.
                    ExecuteMessageInstanceQueryRequest request = new ExecuteMessageInstanceQueryRequest()
                    {
                        context = context,
                        query = querySample
                    };

                    return request;
                }
            }
            catch (Exception)
            {
                // Construction failure yields null.
                return null;
            }
        }

        /// <summary>
        /// Builds an example tracking request for service instances, using TrackingQueryRequest in
        /// place of QueryRequest.
        /// </summary>
        public ExecuteTrackingServiceInstanceQueryRequest ExecuteTrackingServiceInstanceQueryRequestSample()
        {
            try
            {
                // The scope is the same as in the other samples.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Uses the same fixed context values as the other samples.
                    var context = new BaseRequestContext()
                    {
                        environmentSettings = new BizTalkEnvironmentSetting()
                        {
                            id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460"
                        },
                        callerReference = "REST-SAMPLE"
                    };

                    // Same single-condition filter as the non-tracking samples.
                    FilterDescriptor sampleDescriptor = new FilterDescriptor()
                    {
                        member = "Type",
                        memberType = FilterMemberType.String,
                        filterOperator = FilterOperator.IsEqualTo,
                        value = "Error"
                    };

                    // One descriptor is added.
                    FilterDescriptorCollection sampleDescriptorCollection = new FilterDescriptorCollection();
                    sampleDescriptorCollection.Add(sampleDescriptor);

                    // The composite filter wraps that one condition.
                    CompositeFilter sampleCompositeFilter = new CompositeFilter
                    {
                        compositeFilterLogicalOperator = CompositeFilterLogicalOperator.And,
                        filterDescriptorCollection = sampleDescriptorCollection
                    };

                    // The tracking query type GetServiceInstances selects service instances from
                    // tracked data; the limit is 10 inside the query.
                    TrackingQueryRequest querySample = new TrackingQueryRequest()
                    {
                        maxMatches = 10,
                        compositeFilter = sampleCompositeFilter,
                        queryType = TrackingQueryType.GetServiceInstances
                    };

                    // Only context and query are assigned; request-level maxMatches is left at its
                    // default.
                    ExecuteTrackingServiceInstanceQueryRequest request = new ExecuteTrackingServiceInstanceQueryRequest()
                    {
                        context = context,
                        query = querySample
                    };

                    return request;
                }
            }
            catch (Exception)
            {
                // null is returned if anything above throws.
                return null;
            }
        }

        /// <summary>
        /// Builds an example message-event tracking request that combines three conditions, showing
        /// a filter with more than one descriptor.
        /// </summary>
        public ExecuteTrackingMessageEventQueryRequest ExecuteTrackingMessageEventQueryRequestSample()
        {
            try
            {
                // The context and scope follow the other samples.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Uses the fixed environment id and caller reference again.
                    var context = new BaseRequestContext()
                    {
                        environmentSettings = new BizTalkEnvironmentSetting()
                        {
                            id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460"
                        },
                        callerReference = "REST-SAMPLE"
                    };

                    // First condition: Type equals "Error".
                    FilterDescriptor sampleDescriptor = new FilterDescriptor()
                    {
                        member = "Type",
                        memberType = FilterMemberType.String,
                        filterOperator = FilterOperator.IsEqualTo,
                        value = "Error"
                    };

                    // Second condition: an equality match on the Schema Name member against the
                    // fixed schema string.
                    FilterDescriptor sampleDescriptor1 = new FilterDescriptor()
                    {
                        member = "Schema Name",
                        memberType = FilterMemberType.String,
                        filterOperator = FilterOperator.IsEqualTo,
                        value = "http://HelloWorld.InvoiceSchema#Invoice"
                    };

                    // Third condition: the InvoiceNumber member is compared with Contains rather
                    // than IsEqualTo, against "1234".
                    FilterDescriptor sampleDescriptor2 = new FilterDescriptor()
                    {
                        member = "InvoiceNumber",
                        memberType = FilterMemberType.String,
                        filterOperator = FilterOperator.Contains,
                        value = "1234"
                    };

                    // All three descriptors are added to one collection in order.
                    FilterDescriptorCollection sampleDescriptorCollection = new FilterDescriptorCollection();
                    sampleDescriptorCollection.Add(sampleDescriptor);
                    sampleDescriptorCollection.Add(sampleDescriptor1);
                    sampleDescriptorCollection.Add(sampleDescriptor2);

                    // With And, an event must satisfy all three conditions to match, so each added
                    // descriptor can only narrow the result.
                    CompositeFilter sampleCompositeFilter = new CompositeFilter
                    {
                        compositeFilterLogicalOperator = CompositeFilterLogicalOperator.And,
                        filterDescriptorCollection = sampleDescriptorCollection
                    };

                    // The tracking query type GetMessageEvents targets message events rather than
                    // service instances; the limit is 10.
                    TrackingQueryRequest querySample = new TrackingQueryRequest()
                    {
                        maxMatches = 10,
                        compositeFilter = sampleCompositeFilter,
                        queryType = TrackingQueryType.GetMessageEvents
                    };

                    // As in the other tracking samples, the request carries only context and
                    // query.
                    ExecuteTrackingMessageEventQueryRequest request = new ExecuteTrackingMessageEventQueryRequest()
                    {
                        context = context,
                        query = querySample
                    };

                    return request;
                }
            }
            catch (Exception)
            {
                // null signals that construction failed.
                return null;
            }
        }
        #endregion
    }
}
