/*
 * Exposes BizTalk query, tracking-query, instance-operation and message-download calls as WCF
 * operations. Each one is a thin wrapper around BizTalkQueryBusinessService or
 * BizTalkTrackingQueryBusinessService. Every operation follows one pattern: impersonate the
 * identity from IdentityHelper.GetIdentity, build a fresh business service from the caller's
 * environment settings, and return its response unchanged. The impersonation context is disposed
 * when the using block ends. Any exception, including one caused by a null request or context, is
 * caught and turned into a response of the operation's own type with success false and errors from
 * ExceptionHelper.CreateBaseErrors, so callers get a failure object instead of a fault. The class
 * holds no fields, so calls share no state and need no particular order.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main;
using Zalvofen.RenreTro.WCFService.Utility;
using System.Security.Principal;

namespace Zalvofen.RenreTro.WCFService
{
    /// <summary>
    /// Contract and behavior share one XML namespace, so the messages of every operation below are
    /// qualified by it. RequirementsMode Allowed lets the service run whether or not the host
    /// enables ASP.NET compatibility mode.
    /// </summary>
    [ServiceContract(Namespace = "http://www.services-vendor.example/renretro/services/1.0")]
    [ServiceBehavior(Namespace = "http://www.services-vendor.example/renretro/services/1.0")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class BizTalkQueryService
    {
        #region BizTalk Query Services

        #region Service query operations

        /// <summary>
        /// Runs a live service-instance query and forwards query and maxMatches unchanged. No range
        /// check on maxMatches happens in this method, so any limit on it is applied by the
        /// business layer.
        /// </summary>
        [OperationContract]
        public ExecuteServiceInstanceQueryResponse ExecuteServiceInstanceQuery(BizTalkQueryServiceRequest request,
            QueryRequest query, int maxMatches)
        {
            // The try also covers obtaining and impersonating the identity, so a failure there
            // comes back as a failure response rather than a fault.
            try
            {
                // GetIdentity always yields the process identity, so the business call runs as the
                // host process account. Disposing the context at the end of the using reverts
                // impersonation even when the call throws.
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    // request.context.environmentSettings selects which BizTalk environment is
                    // queried. If request or context is null, the NullReferenceException lands in
                    // the catch below.
                    BizTalkQueryBusinessService service =
                        new BizTalkQueryBusinessService(request.context.environmentSettings);
                    return service.ExecuteServiceInstanceQuery(query, maxMatches);
                }
            }
            catch (Exception ex)
            {
                // The using block has already been disposed when this runs, so the error is logged
                // and built under the original thread identity. Only success and errors are set;
                // every other member of the response keeps its default.
                return new ExecuteServiceInstanceQueryResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        #endregion

        #region Message query operations

        /// <summary>
        /// Same flow as the service-instance query but for message instances. The business service
        /// is created per call, so nothing from an earlier query carries over.
        /// </summary>
        [OperationContract]
        public ExecuteMessageInstanceQueryResponse ExecuteMessageInstanceQuery(BizTalkQueryServiceRequest request,
            QueryRequest query, int maxMatches)
        {
            try
            {
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkQueryBusinessService service =
                        new BizTalkQueryBusinessService(request.context.environmentSettings);
                    return service.ExecuteMessageInstanceQuery(query, maxMatches);
                }
            }
            catch (Exception ex)
            {
                return new ExecuteMessageInstanceQueryResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        #endregion

        #region Service Instance Operations

        /// <summary>
        /// Hands the selected instances and the requested operation to the business layer, with a
        /// fixed third argument for every call from this endpoint.
        /// </summary>
        [OperationContract]
        public ExecuteServiceInstanceOperationResponse ExecuteServiceInstanceOperation(BizTalkQueryServiceRequest request, ServiceInstances serviceInstances, ServiceInstanceOperation operation)
        {
            try
            {
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkQueryBusinessService service = new BizTalkQueryBusinessService(request.context.environmentSettings);
                    return service.ExecuteServiceInstanceOperation(serviceInstances, operation, "");
                }
            }
            catch (Exception ex)
            {
                // On failure the response carries only the error list built from the exception,
                // with nothing else filled in.
                return new ExecuteServiceInstanceOperationResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };

            }
        }

        /// <summary>
        /// Unlike the request-based operations, this takes a BizTalkEnvironmentSetting directly, so
        /// callers supply the environment without a request context. rowPerPage and pageNumber are
        /// forwarded unchanged for paging in the business layer.
        /// </summary>
        [OperationContract]
        public GetServiceInstanceAuditDataResponse GetServiceInstanceAuditData(BizTalkEnvironmentSetting setting, CompositeFilter filter, int rowPerPage, int pageNumber)
        {
            try
            {
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkQueryBusinessService service = new BizTalkQueryBusinessService(setting);
                    return service.GetServiceInstanceAuditData(filter, rowPerPage, pageNumber);
                }
            }
            catch (Exception ex)
            {
                return new GetServiceInstanceAuditDataResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// The string id is not parsed or checked here, so a malformed value only fails inside the
        /// business layer and returns as a failure response.
        /// </summary>
        [OperationContract]
        public GetServiceInstanceResponse GetServiceInstance(BizTalkEnvironmentSetting setting, string serviceInstanceId)
        {
            try
            {
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkQueryBusinessService service = new BizTalkQueryBusinessService(setting);
                    return service.GetServiceInstance(serviceInstanceId);
                }
            }
            catch (Exception ex)
            {
                return new GetServiceInstanceResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };

            }
        }

        /// <summary>
        /// messageId is a Guid parameter, so a value that is not a Guid fails during WCF
        /// deserialization, before this try block can turn it into a failure response.
        /// </summary>
        [OperationContract]
        public GetContextPropertiesResponse GetContextProperties(BizTalkEnvironmentSetting setting, System.Guid messageId)
        {
            try
            {
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkQueryBusinessService service =
                        new BizTalkQueryBusinessService(setting);
                    return service.GetContextProperties(messageId);
                }
            }
            catch (Exception ex)
            {
                return new GetContextPropertiesResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Forwards auditData, messageId and partName together. GetTrackedMessagePart has the same
        /// parameter shape and differs only in going through the tracking business service.
        /// </summary>
        [OperationContract]
        public GetMessagePartResponse GetMessagePart(BizTalkEnvironmentSetting setting, MessageViewAuditData auditData, System.Guid messageId, string partName)
        {
            try
            {
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkQueryBusinessService service =
                        new BizTalkQueryBusinessService(setting);
                    return service.GetMessagePart(auditData, messageId, partName);
                }
            }
            catch (Exception ex)
            {
                return new GetMessagePartResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Both the environment and the target instance come from the one request object. A null
        /// request or context therefore fails before the business service is built.
        /// </summary>
        [OperationContract]
        public GetServiceInstanceKBArticlesResponse GetServiceInstanceKBArticles(GetServiceInstanceKBArticlesRequest serviceInstanceKbArticlesRequest)
        {
            try
            {
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkQueryBusinessService service = new BizTalkQueryBusinessService(serviceInstanceKbArticlesRequest.context.environmentSettings);

                    return service.GetServiceInstanceKBArticles(serviceInstanceKbArticlesRequest.serviceInstance);
                }
            }
            catch (Exception ex)
            {

                return new GetServiceInstanceKBArticlesResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        #endregion

        #region TRACKING QUERY Services

        #region Service query operations

        /// <summary>
        /// Tracking queries use BizTalkTrackingQueryBusinessService and a TrackingQueryRequest
        /// instead of a QueryRequest. They keep the same per-call construction and error wrapping
        /// as the live queries.
        /// </summary>
        [OperationContract]
        public ExecuteTrackingServiceInstanceQueryResponse ExecuteTrackingServiceInstanceQuery(
            BizTalkQueryServiceRequest request,
            TrackingQueryRequest query, int maxMatches)
        {
            try
            {
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkTrackingQueryBusinessService service =
                        new BizTalkTrackingQueryBusinessService(request.context.environmentSettings);
                    return service.ExecuteTrackingServiceInstanceQuery(query, maxMatches);
                }
            }
            catch (Exception ex)
            {
                return new ExecuteTrackingServiceInstanceQueryResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        #endregion

        #region Message query operations

        /// <summary>
        /// Message-event counterpart of the tracking service-instance query; maxMatches is passed
        /// through unchanged.
        /// </summary>
        [OperationContract]
        public ExecuteTrackingMessageEventQueryResponse ExecuteTrackingMessageEventQuery(
            BizTalkQueryServiceRequest request,
            TrackingQueryRequest query, int maxMatches)
        {
            try
            {
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkTrackingQueryBusinessService service =
                        new BizTalkTrackingQueryBusinessService(request.context.environmentSettings);
                    return service.ExecuteTrackingMessageEventQuery(query, maxMatches);
                }
            }
            catch (Exception ex)
            {
                return new ExecuteTrackingMessageEventQueryResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        #endregion

        #region Service Instance Operations


        /// <summary>
        /// Returns the same GetContextPropertiesResponse type as GetContextProperties, so a client
        /// can tell tracked from live results only by which operation it called.
        /// </summary>
        [OperationContract]
        public GetContextPropertiesResponse GetTrackedContextProperties(BizTalkEnvironmentSetting setting,
            System.Guid messageId)
        {
            try
            {
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkTrackingQueryBusinessService service =
                        new BizTalkTrackingQueryBusinessService(setting);
                    return service.GetTrackedContextProperties(messageId);
                }
            }
            catch (Exception ex)
            {
                return new GetContextPropertiesResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        [OperationContract]
        public GetMessagePartResponse GetTrackedMessagePart(BizTalkEnvironmentSetting setting,
            MessageViewAuditData auditData, System.Guid messageId, string partName)
        {
            try
            {
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkTrackingQueryBusinessService service =
                        new BizTalkTrackingQueryBusinessService(setting);
                    // Only the business service differs from GetMessagePart; the arguments reach
                    // it unchanged.
                    return service.GetTrackedMessagePart(auditData, messageId, partName);
                }
            }
            catch (Exception ex)
            {
                return new GetMessagePartResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// The instanceId Guid is forwarded as is to the tracking business service, which builds
        /// the whole response.
        /// </summary>
        [OperationContract]
        public GetServiceInstanceActivityIdsResponse GetServiceInstanceActivityIds(BizTalkEnvironmentSetting setting,
            System.Guid instanceId)
        {
            try
            {
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkTrackingQueryBusinessService service =
                        new BizTalkTrackingQueryBusinessService(setting);
                    return service.GetServiceInstanceActivityIds(instanceId);
                }
            }
            catch (Exception ex)
            {
                return new GetServiceInstanceActivityIdsResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Forwards both Guids as a pair to the tracking business service; no check on either
        /// happens in this method.
        /// </summary>
        [OperationContract]
        public GetMessageFlowResponse GetMessageFlow(BizTalkEnvironmentSetting setting, System.Guid instanceId,
            System.Guid activityId)
        {
            try
            {
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkTrackingQueryBusinessService service =
                        new BizTalkTrackingQueryBusinessService(setting);
                    return service.GetMessageFlow(instanceId, activityId);
                }
            }
            catch (Exception ex)
            {
                return new GetMessageFlowResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Has no input beyond the request context, so the list returned depends only on which
        /// BizTalk environment that context names.
        /// </summary>
        [OperationContract]
        public GetTrackingQueryDefinitionListResponse sys_tracking_GetTrackingQueryDefinitionList(
            BizTalkQueryServiceRequest request)
        {
            try
            {
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkTrackingQueryBusinessService service =
                        new BizTalkTrackingQueryBusinessService(request.context.environmentSettings);
                    return service.sys_tracking_GetTrackingQueryDefinitionList();
                }
            }
            catch (Exception ex)
            {
                return new GetTrackingQueryDefinitionListResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// TrackingQueryType selects the property list. It is a different type from the QueryType
        /// taken by sys_df_GetPropertyListForQuery, so values from the two families are not
        /// interchangeable.
        /// </summary>
        [OperationContract]
        public GetPropertyListForQueryResponse sys_tracking_GetPropertyListForQuery(
            BizTalkQueryServiceRequest request, TrackingQueryType queryType)
        {
            try
            {
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkTrackingQueryBusinessService service =
                        new BizTalkTrackingQueryBusinessService(request.context.environmentSettings);
                    return service.sys_tracking_GetPropertyListForQuery(queryType);
                }
            }
            catch (Exception ex)
            {
                return new GetPropertyListForQueryResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// queryType and propertyName are forwarded as given; propertyName is not checked for null
        /// or empty here.
        /// </summary>
        [OperationContract]
        public GetValueListForPropertyResponse sys_tracking_GetValueListForProperty(
            BizTalkQueryServiceRequest request, TrackingQueryType queryType, string propertyName)
        {
            try
            {
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkTrackingQueryBusinessService service =
                        new BizTalkTrackingQueryBusinessService(request.context.environmentSettings);
                    return service.sys_tracking_GetValueListForProperty(queryType, propertyName);
                }
            }
            catch (Exception ex)
            {
                return new GetValueListForPropertyResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        #endregion

        #region DF QUERY Services

        #region Service query operations

        /// <summary>
        /// The sys_df_ operations mirror the sys_tracking_ ones but go through
        /// BizTalkQueryBusinessService and QueryType.
        /// </summary>
        [OperationContract]
        public GetQueryDefinitionListResponse sys_df_GetQueryList(BizTalkQueryServiceRequest request)
        {
            try
            {
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkQueryBusinessService service =
                        new BizTalkQueryBusinessService(request.context.environmentSettings);
                    return service.sys_df_GetQueryList();
                }
            }
            catch (Exception ex)
            {
                return new GetQueryDefinitionListResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        #endregion

        #region Message query operations

        [OperationContract]
        public GetPropertyListForQueryResponse sys_df_GetPropertyListForQuery(
            BizTalkQueryServiceRequest request, QueryType queryType)
        {
            try
            {
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkQueryBusinessService service =
                        new BizTalkQueryBusinessService(request.context.environmentSettings);
                    return service.sys_df_GetPropertyListForQuery(queryType);
                }
            }
            catch (Exception ex)
            {
                return new GetPropertyListForQueryResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        [OperationContract]
        public GetValueListForPropertyResponse sys_df_GetValueListForProperty(
            BizTalkQueryServiceRequest request, QueryType queryType, string propertyName)
        {
            try
            {
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkQueryBusinessService service =
                        new BizTalkQueryBusinessService(request.context.environmentSettings);
                    // The business method's third argument is fixed to false for every call
                    // through this endpoint, so clients have no way to pass true.
                    return service.sys_df_GetValueListForProperty(queryType, propertyName, false);
                }
            }
            catch (Exception ex)
            {
                return new GetValueListForPropertyResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        #endregion

        #endregion

        #endregion

        #region download service and message instance messages

        /// <summary>
        /// Passes the whole download request to the business layer. Only
        /// context.environmentSettings is read here, to pick the environment.
        /// </summary>
        [OperationContract]
        public DownloadMessageInstanceMessagesResponse DownloadMessageInstanceMessages(DownloadMessageInstanceRequest request)
        {
            try
            {
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkQueryBusinessService service =
                        new BizTalkQueryBusinessService(request.context.environmentSettings);
                    return service.DownloadMessageInstanceMessages(request);
                }
            }
            catch (Exception ex)
            {
                return new DownloadMessageInstanceMessagesResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        /// <summary>
        /// Service-instance counterpart of the message download, with the same request-in,
        /// response-out handling.
        /// </summary>
        [OperationContract]
        public DownloadServiceInstanceMessagesResponse DownloadServiceInstanceMessages(DownloadServiceInstanceRequest request)
        {
            try
            {
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkQueryBusinessService service =
                        new BizTalkQueryBusinessService(request.context.environmentSettings);
                    return service.DownloadServiceInstanceMessages(request);
                }
            }
            catch (Exception ex)
            {
                return new DownloadServiceInstanceMessagesResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        #endregion

        #region download tracked message instance messages
        /// <summary>
        /// Tracked downloads use BizTalkQueryBusinessService and the same
        /// DownloadMessageInstanceRequest type as live message downloads. Only the business method
        /// and the response type differ.
        /// </summary>
        [OperationContract]
        public DownloadTrackedMessageInstanceMessagesResponse DownloadTrackedMessageInstanceMessages(DownloadMessageInstanceRequest request)
        {
            try
            {
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkQueryBusinessService service =
                        new BizTalkQueryBusinessService(request.context.environmentSettings);
                    return service.DownloadTrackedMessageInstanceMessages(request);
                }
            }
            catch (Exception ex)
            {
                return new DownloadTrackedMessageInstanceMessagesResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }
        #endregion
        #endregion
    }
}
