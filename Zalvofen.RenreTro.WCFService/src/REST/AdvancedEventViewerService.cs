/*
 * Exposes the event-log viewer operations as a WCF service that is a thin pass-through to the
 * static AdvancedEventViewerBusinessService. Each operation runs the business call inside an
 * impersonation scope from IdentityHelper and returns the business response unchanged. Any
 * exception becomes a response object with success set to false and errors built by
 * ExceptionHelper.CreateBaseErrors, so callers receive failures as data rather than as service
 * faults. Operations that take a request object pull the environment id out of
 * request.context.environmentSettings.id before forwarding. The class holds no fields, so calls
 * share no state and need no particular order. Two sample methods build example payloads without
 * touching the business service.
 */
namespace Zalvofen.RenreTro.WCFService.REST
{
    using Zalvofen.RenreTro.BusinessService.EntityObjects;
    using Zalvofen.RenreTro.BusinessService.Main.Rest;
    using Zalvofen.RenreTro.BusinessService.WCFContracts;
    using Zalvofen.RenreTro.WCFService.Utility;
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Activation;

    /// <summary>
    /// The ServiceBehavior namespace sets the XML namespace used in the service metadata, and the
    /// Allowed compatibility mode lets the service run whether or not the host turns on ASP.NET
    /// compatibility.
    /// </summary>
    [ServiceBehavior(Namespace = "http://www.vendor.example/renretro/services/1.0"),
    AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class AdvancedEventViewerService : IAdvancedEventViewerService
    {
        #region Advanced Event Viewer [ Public ]

        /// <summary>
        /// Gets the eventlog filter column values.
        /// </summary>
        /// <param name="environmentId">The EnvironmentId</param>
        /// <param name="column">The Column</param>
        /// <returns></returns>
        public GetEventLogFilterColumnValuesResponse GetEventLogFilterColumnValues(string environmentId, EventLogFilterColumn column)
        {
            // The try encloses the impersonation as well as the call, so a failure while getting
            // or applying the identity is also reported as an error response instead of escaping.
            try
            {
                // The using block disposes the object returned by Impersonate when the block
                // exits, normally or through an exception, so the impersonation scope covers only
                // the business call.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The business response is returned as is; this layer adds no validation or
                    // mapping of its own.
                    return AdvancedEventViewerBusinessService.GetEventLogFilterColumnValues(environmentId, column);
                }
            }
            catch (Exception exception)
            {
                // Only success and errors are set on the failure response, so every other field
                // keeps its default value.
                return new GetEventLogFilterColumnValuesResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Gets EventLogData message
        /// </summary>
        /// <param name="environmentId">The environment id.</param>
        /// <param name="eventLogDataId">The event log data id</param>
        /// <returns></returns>
        public GetEventLogDataMessageResponse GetEventLogDataMessage(string environmentId, string eventLogDataId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Both ids are forwarded as the raw strings received, with no parsing or
                    // format check here.
                    return AdvancedEventViewerBusinessService.GetEventLogDataMessage(environmentId, eventLogDataId);
                }
            }
            catch (Exception exception)
            {
                return new GetEventLogDataMessageResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Gets EventLogMonitoringFilter.
        /// </summary>
        /// <param name="environmentId">The environment id.</param>
        /// <returns></returns>
        public GetEventLogMonitoringFilterResponse GetEventLogMonitoringFilter(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The filter is looked up by environment id alone; the shape of the returned
                    // filter is decided by the business service.
                    return AdvancedEventViewerBusinessService.GetEventLogMonitoringFilter(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new GetEventLogMonitoringFilterResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Gets EventLog data.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        public GetEventLogDataResponse GetEventLogData(GetEventLogDataRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // A null request, context or environmentSettings throws a
                    // NullReferenceException at this point, and the catch below turns it into an
                    // error response. The composite filter and maxMatches are forwarded without
                    // change, so any limit on the result count is applied downstream.
                    return AdvancedEventViewerBusinessService.GetEventLogData(request.context.environmentSettings.id, request.compositeFilter, request.maxMatches);
                }
            }
            catch (Exception exception)
            {
                return new GetEventLogDataResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Gets EventLog KBArticle
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        public GetEventLogKBArticleResponse GetEventLogKBArticle(GetEventLogKBArticleRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The whole eventLogData object from the request is passed on, so the business
                    // service decides which of its fields identify the article.
                    return AdvancedEventViewerBusinessService.GetEventLogKBArticle(request.context.environmentSettings.id, request.eventLogData);
                }
            }
            catch (Exception exception)
            {
                return new GetEventLogKBArticleResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Updates the event log monitoring filter.
        /// </summary>
        /// <param name="eventLogMonitoringFilter">The event log monitoring filter.</param>
        /// <returns></returns>
        public AdvancedEventViewerServiceResponse UpdateEventLogMonitoringFilter(EventLogMonitoringFilterRequest eventLogMonitoringFilter)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The argument order here is filter first and environment id second, unlike
                    // the other forwarding calls in this class, which pass the environment id
                    // first.
                    return AdvancedEventViewerBusinessService.UpdateEventLogMonitoringFilter(eventLogMonitoringFilter.eventLogMonitoringFilter, eventLogMonitoringFilter.context.environmentSettings.id);
                }
            }
            catch (Exception exception)
            {
                return new AdvancedEventViewerServiceResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Gets Advanced EventViewer Servers.
        /// </summary>
        /// <param name="environmentId">The environment id.</param>
        /// <returns></returns>
        public GetAdvancedEventViewerServersResponse GetAdvancedEventViewerServers(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The server list is scoped to the given environment id.
                    return AdvancedEventViewerBusinessService.GetAdvancedEventViewerServers(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new GetAdvancedEventViewerServersResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Enables Advanced EventViewer. This should be called for each BizTalk group based on WhatToMonitor setting
        /// </summary>
        /// <param name="environmentId">The environment id.</param>
        /// <returns></returns>
        public EnableAdvancedEventViewerResponse EnableAdvancedEventViewer(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Enabling takes only the environment id, so a caller covering several groups
                    // must call this once per environment.
                    return AdvancedEventViewerBusinessService.EnableAdvancedEventViewer(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new EnableAdvancedEventViewerResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Disables Advanced EventViewer
        /// </summary>
        /// <param name="environmentId">The environment id.</param>
        /// <returns></returns>
        public DisableAdvancedEventViewerResponse DisableAdvancedEventViewer(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Disabling mirrors enabling and also takes only the environment id.
                    return AdvancedEventViewerBusinessService.DisableAdvancedEventViewer(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new DisableAdvancedEventViewerResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Add/remove the Advanced Eventviewer server
        /// </summary>
        /// <returns></returns>
        public AdvancedEventViewerServiceResponse ManageAdvancedEventViewerServer(ManageAdvancedEventViewerServerRequest manageAdvancedEventViewerServerRequest)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Whether the server is added or removed is not decided here; the
                    // eventViewerServer object is forwarded together with the environment id from
                    // the request context.
                    return AdvancedEventViewerBusinessService.ManageAdvancedEventViewerServer(manageAdvancedEventViewerServerRequest.context.environmentSettings.id, manageAdvancedEventViewerServerRequest.eventViewerServer);
                }
            }
            catch (Exception exception)
            {
                return new AdvancedEventViewerServiceResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Check whether event viewer server is enabled in db.
        /// </summary>
        /// <returns></returns>
        public IsAdvancedEventViewerEnabledResponse IsAdvancedEventViewerEnabled(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The enabled flag comes back inside the response object rather than as a bare
                    // boolean, so a failure can still be reported through success and errors.
                    return AdvancedEventViewerBusinessService.IsAdvancedEventViewerEnabled(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new IsAdvancedEventViewerEnabledResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Checks GetEventLogDataRequestSample.
        /// </summary>
        /// <returns><see cref="GetEventLogDataRequest"/></returns>
        public GetEventLogDataRequest GetEventLogDataRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The sample context uses a fixed environment id string and a caller reference
                    // that marks the request as a sample, so clients can see where the environment
                    // id sits in the payload.
                    BaseRequestContext requestContext = new BaseRequestContext
                    {
                        environmentSettings = new BizTalkEnvironmentSetting() { id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460" },
                        callerReference = "REST-SAMPLE"
                    };

                    // The sample filter joins its descriptors with And and holds a single
                    // descriptor, and maxMatches is 10, so the example request asks for at most 10
                    // entries of type Error. The nested braces are collection initializers that
                    // add that one descriptor to the collection.
                    GetEventLogDataRequest request = new GetEventLogDataRequest()
                    {
                        context = requestContext,
                        compositeFilter = new CompositeFilter
                        {
                            compositeFilterLogicalOperator = CompositeFilterLogicalOperator.And,
                            filterDescriptorCollection = new FilterDescriptorCollection() { 
                        {
                            new FilterDescriptor()
                            {
                                // member names the field to test as a string, memberType String
                                // tells the filter to compare it as text, and IsEqualTo with value
                                // Error keeps only entries whose Type equals Error.
                                member = "Type",
                                memberType = FilterMemberType.String,
                                filterOperator = FilterOperator.IsEqualTo,
                                value = "Error"
                            }    
                        }}
                        },
                        maxMatches = 10
                    };

                    // The request is built and returned without calling the business service, so
                    // the impersonation here covers only object construction.
                    return request;
                }
            }
            catch (Exception)
            {
                // Because the return type is a request rather than a response, there is no errors
                // field to fill, and a failure is signalled by returning null.
                return null;
            }
        }

        /// <summary>
        /// Returns an example body for UpdateEventLogMonitoringFilter. Logs and BizTalkSources are
        /// single strings whose placeholder text shows that each holds comma-separated names, so a
        /// client knows to send one delimited string per field rather than a list.
        /// </summary>
        public EventLogMonitoringFilter UpdateEventLogMonitoringFilterRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return new EventLogMonitoringFilter
                    {
                        Logs = "comma, separated, log, names",
                        BizTalkSources = "comma, separated, event, sources"
                    };
                }
            }
            catch (Exception)
            {
                // As in the other sample method, a failure yields null instead of an error
                // response.
                return null;
            }
        }
        #endregion
    }
}
