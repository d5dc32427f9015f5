/*
 * Exposes BizTalk application data and administration as WCF operations, each of which hands the
 * work to a business-layer service and returns that service's response object unchanged. Every
 * operation follows the same sequence: obtain an identity from IdentityHelper, call Impersonate on
 * it in a using block, build a new BizTalkApplicationBusinessService or
 * SearchArtifactBusinessService, and call one method on it. The class has no fields, so no state
 * is shared between calls, and each call gets its own business-service instance. An exception
 * inside an operation body does not reach the caller as a fault. The operation instead returns a
 * response with success set to false and errors built by ExceptionHelper.CreateBaseErrors.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main;
using Zalvofen.RenreTro.WCFService.Utility;
using System;
using System.ServiceModel;
using System.Web;

namespace Zalvofen.RenreTro.WCFService
{
    /// <summary>
    /// Both the contract and the behaviour use the same XML namespace, so message elements and
    /// published metadata share it; clients generated against it depend on this exact string.
    /// AspNetCompatibilityRequirements set to Allowed lets the service be hosted with ASP.NET
    /// compatibility mode either on or off.
    /// </summary>
    [ServiceContract(Namespace = "http://www.zalvofen.co.uk/renretro/services/1.0")]
    [ServiceBehavior(Namespace = "http://www.zalvofen.co.uk/renretro/services/1.0")]
    [System.ServiceModel.Activation.AspNetCompatibilityRequirements(RequirementsMode = System.ServiceModel.Activation.AspNetCompatibilityRequirementsMode.Allowed)]
    public class BizTalkApplicationService
    {
        #region Configuration View

        /// <summary>
        /// Returns the application selected by the request. The whole request, not just its
        /// environment settings, goes to the business-service constructor, so the business layer
        /// decides which parts of it to read.
        /// </summary>
        [OperationContract]
        public GetBizTalkApplicationResponse GetBizTalkApplication(BizTalkApplicationServiceRequest request)
        {
            // The try begins before GetIdentity is called, so a failure to obtain or impersonate
            // the identity also ends up in the error response rather than escaping the operation.
            try
            {
                // The using block disposes the object returned by Impersonate on every exit path,
                // including return and exception. Because the block sits inside the try, that
                // disposal runs before the catch body builds the error response.
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    // A new business service is created for each call from the incoming request,
                    // so settings from one call are never carried into the next.
                    BizTalkApplicationBusinessService service = new BizTalkApplicationBusinessService(request);
                    return service.GetBizTalkApplication();
                }
            }
            catch (Exception ex)
            {
                // Every failure is reported through the same response type as a success, with
                // success false and errors filled from the exception. Callers must therefore check
                // success rather than rely on a fault being thrown.
                return new GetBizTalkApplicationResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Returns the send ports for the application named in the request, using the same
        /// impersonate-then-delegate sequence as GetBizTalkApplication.
        /// </summary>
        [OperationContract]
        public GetSendPortsResponse GetSendPorts(BizTalkApplicationServiceRequest request)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkApplicationBusinessService service = new BizTalkApplicationBusinessService(request);
                    return service.GetSendPorts();
                }
            }
            catch (Exception ex)
            {
                return new GetSendPortsResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Returns send port groups; the request is passed whole to the business service, and any
        /// exception becomes a GetSendPortGroupsResponse with success false.
        /// </summary>
        [OperationContract]
        public GetSendPortGroupsResponse GetSendPortGroups(BizTalkApplicationServiceRequest request)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkApplicationBusinessService service = new BizTalkApplicationBusinessService(request);
                    return service.GetSendPortGroups();
                }
            }
            catch (Exception ex)
            {
                return new GetSendPortGroupsResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Returns orchestrations for the application in the request, wrapped in the same
        /// impersonation and error-to-response handling as the other configuration reads.
        /// </summary>
        [OperationContract]
        public GetOrchestrationsResponse GetOrchestrations(BizTalkApplicationServiceRequest request)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    System.Threading.Thread.Sleep(30000);
                    BizTalkApplicationBusinessService service = new BizTalkApplicationBusinessService(request);
                    return service.GetOrchestrations();
                }
            }
            catch (Exception ex)
            {
                return new GetOrchestrationsResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }

        }

        /// <summary>
        /// Returns receive ports for the application in the request; errors are reported in
        /// GetReceivePortsResponse rather than as a fault.
        /// </summary>
        [OperationContract]
        public GetReceivePortsResponse GetReceivePorts(BizTalkApplicationServiceRequest request)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkApplicationBusinessService service = new BizTalkApplicationBusinessService(request);
                    return service.GetReceivePorts();
                }
            }
            catch (Exception ex)
            {
                return new GetReceivePortsResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }

        }

        /// <summary>
        /// Returns schemas for the application in the request. The business service produces the
        /// list, and this operation only adds impersonation and error wrapping.
        /// </summary>
        [OperationContract]
        public GetSchemasResponse GetSchemas(BizTalkApplicationServiceRequest request)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkApplicationBusinessService service = new BizTalkApplicationBusinessService(request);
                    return service.GetSchemas();
                }
            }
            catch (Exception ex)
            {
                return new GetSchemasResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }

        }


        /// <summary>
        /// Takes a schema name and an assembly full name in addition to the request and forwards
        /// both unchanged. No check is made here on null or empty values; anything the business
        /// layer throws for them becomes an error response.
        /// </summary>
        [OperationContract]
        public GetSchemaXmlContentResponse GetSchemaXmlContent(BizTalkApplicationServiceRequest request, string schemaName, string schemaAssemblyFullName)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkApplicationBusinessService service = new BizTalkApplicationBusinessService(request);
                    return service.GetSchemaXmlContent(schemaName, schemaAssemblyFullName);
                }
            }
            catch (Exception ex)
            {
                return new GetSchemaXmlContentResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }

        }

        /// <summary>
        /// Returns the transforms of the application in the request, using the same pattern as the
        /// other configuration reads.
        /// </summary>
        [OperationContract]
        public GetTransformsResponse GetTransforms(BizTalkApplicationServiceRequest request)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkApplicationBusinessService service = new BizTalkApplicationBusinessService(request);
                    return service.GetTransforms();
                }
            }
            catch (Exception ex)
            {
                return new GetTransformsResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }

        }

        /// <summary>
        /// Returns the pipelines of the application in the request; failures are reported in
        /// GetPipelinesResponse with success false.
        /// </summary>
        [OperationContract]
        public GetPipelinesResponse GetPipelines(BizTalkApplicationServiceRequest request)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkApplicationBusinessService service = new BizTalkApplicationBusinessService(request);
                    return service.GetPipelines();
                }
            }
            catch (Exception ex)
            {
                return new GetPipelinesResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }

        }

        /// <summary>
        /// Returns host instances through the business service built from the request, under the
        /// same impersonation scope.
        /// </summary>
        [OperationContract]
        public GetHostInstancesResponse GetHostInstances(BizTalkApplicationServiceRequest request)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkApplicationBusinessService service = new BizTalkApplicationBusinessService(request);
                    return service.GetHostInstances();
                }
            }
            catch (Exception ex)
            {
                return new GetHostInstancesResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }

        }

        /// <summary>
        /// Forwards the port name, port type, pipeline data type and fully qualified pipeline name
        /// to the business service in that order. The two enum values arrive as deserialized by WCF
        /// and are not range-checked here.
        /// </summary>
        [OperationContract]
        public GetPipelineComponentStagesResponse GetPipelineComponentStages(BizTalkApplicationServiceRequest request, string portName, PipelinePortType portType, PipelineDataType pipelineDataType, string fullyQualifiedPipelineName)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkApplicationBusinessService service = new BizTalkApplicationBusinessService(request);
                    return service.GetPipelineComponentStages(portName, portType, pipelineDataType, fullyQualifiedPipelineName);
                }
            }
            catch (Exception ex)
            {
                return new GetPipelineComponentStagesResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }

        }

        /// <summary>
        /// Passes the send port name and its transport type to the business service to read that
        /// port's adapter properties; nothing is validated before the call.
        /// </summary>
        [OperationContract]
        public GetSendAdapterPropertiesResponse GetSendAdapterProperties(BizTalkApplicationServiceRequest request, string sendPortName, SendPortTransportType sendPortTransport)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkApplicationBusinessService service = new BizTalkApplicationBusinessService(request);
                    return service.GetSendAdapterProperties(sendPortName, sendPortTransport);
                }
            }
            catch (Exception ex)
            {
                return new GetSendAdapterPropertiesResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }

        }

        /// <summary>
        /// Returns the resources of the application in the request, wrapped in the same
        /// impersonation and error handling.
        /// </summary>
        [OperationContract]
        public GetBizTalkApplicationResourcesResponse GetBizTalkApplicationResources(BizTalkApplicationServiceRequest request)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkApplicationBusinessService service = new BizTalkApplicationBusinessService(request);
                    return service.GetBizTalkApplicationResources();
                }
            }
            catch (Exception ex)
            {
                return new GetBizTalkApplicationResourcesResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }

        }

        /// <summary>
        /// Although the operation is named GetResources, it calls
        /// GetReceiveLocationAdapterProperties and returns that response type. Clients address it
        /// by this operation name, so renaming it changes the contract.
        /// </summary>
        [OperationContract]
        public GetReceiveLocationAdapterPropertiesResponse GetResources(BizTalkApplicationServiceRequest request, string receivePortName, string receiveLocationName)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkApplicationBusinessService service = new BizTalkApplicationBusinessService(request);
                    return service.GetReceiveLocationAdapterProperties(receivePortName, receiveLocationName);
                }
            }
            catch (Exception ex)
            {
                return new GetReceiveLocationAdapterPropertiesResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }

        }

        /// <summary>
        /// Returns rule policies through the business service built from the request; exceptions
        /// become a GetRulePoliciesResponse with success false.
        /// </summary>
        [OperationContract]
        public GetRulePoliciesResponse GetRulePolicies(BizTalkApplicationServiceRequest request)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkApplicationBusinessService service = new BizTalkApplicationBusinessService(request);
                    return service.GetRulePolicies();
                }
            }
            catch (Exception ex)
            {
                return new GetRulePoliciesResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }

        }
        #endregion

        #region Application Administration View

        /// <summary>
        /// Changes send port status. The collection of ports and the requested operation go to the
        /// business service unchanged, and this layer applies no filtering, de-duplication or
        /// empty-collection check.
        /// </summary>
        [OperationContract]
        public ChangeSendPortStatusResponse ChangeSendPortStatus(BizTalkApplicationServiceRequest request, SendPortCollection sendPorts, SendPortOperation operation)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkApplicationBusinessService service = new BizTalkApplicationBusinessService(request);
                    return service.ChangeSendPortStatus(sendPorts, operation);
                }
            }
            catch (Exception ex)
            {
                return new ChangeSendPortStatusResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }

        }

        /// <summary>
        /// Applies the requested operation to every orchestration in the collection by delegating
        /// to the business service. The outcome, including partial success, is whatever that
        /// service's response reports.
        /// </summary>
        [OperationContract]
        public ChangeOrchestrationStatusResponse ChangeOrchestrationStatus(BizTalkApplicationServiceRequest request,OrchestrationCollection orchestrations, OrchestrationOperation operation)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkApplicationBusinessService service = new BizTalkApplicationBusinessService(request);
                    return service.ChangeOrchestrationStatus(orchestrations, operation);
                }
            }
            catch (Exception ex)
            {
                return new ChangeOrchestrationStatusResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }

        }

        /// <summary>
        /// Changes receive location status by passing the collection and operation straight
        /// through. An empty or null collection reaches the business layer as is.
        /// </summary>
        [OperationContract]
        public ChangeReceiveLocationStatusResponse ChangeReceiveLocationStatus(BizTalkApplicationServiceRequest request, ReceiveLocationCollection receiveLocations, ReceiveLocationOperation operation)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkApplicationBusinessService service = new BizTalkApplicationBusinessService(request);
                    return service.ChangeReceiveLocationStatus(receiveLocations, operation);
                }
            }
            catch (Exception ex)
            {
                return new ChangeReceiveLocationStatusResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }

        }

        /// <summary>
        /// Changes send port group status with the same pass-through of collection and operation
        /// used for send ports and receive locations.
        /// </summary>
        [OperationContract]
        public ChangeSendPortGroupStatusResponse ChangeSendPortGroupStatus(BizTalkApplicationServiceRequest request, SendPortGroupCollection sendPortGroups, SendPortGroupOperation operation)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    BizTalkApplicationBusinessService service = new BizTalkApplicationBusinessService(request);
                    return service.ChangeSendPortGroupStatus(sendPortGroups, operation);
                }
            }
            catch (Exception ex)
            {
                return new ChangeSendPortGroupStatusResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }

        }

        #endregion

        #region SearchArtifact
        /// <summary>
        /// The search business service is built from request.context.environmentSettings only, not
        /// from the whole request as the configuration operations do.
        /// </summary>
        [OperationContract]
        public GetSearchArtifactQueryDefinitionListResponse sys_SearchArtifact_GetSearchArtifactQueryDefinitionList(BizTalkApplicationServiceRequest request)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    // If request or its context is null, this dereference throws inside the try,
                    // so the caller receives a failure response rather than a fault.
                    SearchArtifactBusinessService service = new SearchArtifactBusinessService(request.context.environmentSettings);

                    return service.sys_SearchArtifact_GetSearchArtifactQueryDefinitionList();
                }
            }
            catch (Exception H)
            {
                return new GetSearchArtifactQueryDefinitionListResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(H)
                };
            }



        }

        /// <summary>
        /// Returns the properties available for the given query type, using the same environment
        /// settings taken from the request.
        /// </summary>
        [OperationContract]
        public GetPropertyListForQueryResponse sys_SearchArtifact_GetPropertyListForQuery(BizTalkApplicationServiceRequest request, SearchArtifactQueryType queryType)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    SearchArtifactBusinessService service = new SearchArtifactBusinessService(request.context.environmentSettings);

                    return service.sys_SearchArtifact_GetPropertyListForQuery(queryType);
                }
            }
            catch (Exception H)
            {
                return new GetPropertyListForQueryResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(H)
                };
            }



        }

        /// <summary>
        /// Returns the known values of one property for the given query type. Both arguments are
        /// forwarded unchanged, and a null or unknown property name is left for the business layer
        /// to handle.
        /// </summary>
        [OperationContract]
        public GetValueListForPropertyResponse sys_SearchArtifact_GetValueListForProperty(BizTalkApplicationServiceRequest request, SearchArtifactQueryType queryType, string propertyName)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    SearchArtifactBusinessService service = new SearchArtifactBusinessService(request.context.environmentSettings);

                    return service.sys_SearchArtifact_GetValueListForProperty(queryType, propertyName);
                }
            }
            catch (Exception H)
            {
                return new GetValueListForPropertyResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(H)
                };
            }



        }

        /// <summary>
        /// The search operations from here on take a BizTalkEnvironmentSetting directly instead of
        /// a request, so the search service is built from the setting the caller supplies.
        /// </summary>
        [OperationContract]
        public SearchOrchestrationsResponse SearchOrchestrations(BizTalkEnvironmentSetting setting, SearchArtifactQueryRequest query)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    SearchArtifactBusinessService service = new SearchArtifactBusinessService(setting);

                    // maxMatches is read from the query and passed as a separate argument along
                    // with the query itself. A null query throws at this read inside the try and
                    // returns a failure response.
                    return service.SearchOrchestrations(query, query.maxMatches);
                }
            }
            catch (Exception H)
            {
                return new SearchOrchestrationsResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(H)
                };
            }
        }

        /// <summary>
        /// Searches send ports with the caller's setting, capped by the query's maxMatches and
        /// wrapped like the other searches.
        /// </summary>
        [OperationContract]
        public SearchSendPortsResponse SearchSendPorts(BizTalkEnvironmentSetting setting, SearchArtifactQueryRequest query)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    SearchArtifactBusinessService service = new SearchArtifactBusinessService(setting);

                    return service.SearchSendPorts(query, query.maxMatches);
                }
            }
            catch (Exception H)
            {
                return new SearchSendPortsResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(H)
                };
            }
        }

        /// <summary>
        /// Searches send port groups, passing the query and its maxMatches separately.
        /// </summary>
        [OperationContract]
        public SearchSendPortGroupsResponse SearchSendPortGroups(BizTalkEnvironmentSetting setting, SearchArtifactQueryRequest query)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    SearchArtifactBusinessService service = new SearchArtifactBusinessService(setting);

                    return service.SearchSendPortGroups(query, query.maxMatches);
                }
            }
            catch (Exception H)
            {
                return new SearchSendPortGroupsResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(H)
                };
            }
        }

        /// <summary>
        /// Searches receive ports, passing the query and its maxMatches separately; errors become a
        /// SearchReceivePortsResponse with success false.
        /// </summary>
        [OperationContract]
        public SearchReceivePortsResponse SearchReceivePorts(BizTalkEnvironmentSetting setting, SearchArtifactQueryRequest query)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    SearchArtifactBusinessService service = new SearchArtifactBusinessService(setting);

                    return service.SearchReceivePorts(query, query.maxMatches);
                }
            }
            catch (Exception H)
            {
                return new SearchReceivePortsResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(H)
                };
            }
        }

        /// <summary>
        /// Searches receive locations using the setting and query supplied by the caller.
        /// </summary>
        [OperationContract]
        public SearchReceiveLocationsResponse SearchReceiveLocations(BizTalkEnvironmentSetting setting, SearchArtifactQueryRequest query)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    SearchArtifactBusinessService service = new SearchArtifactBusinessService(setting);

                    return service.SearchReceiveLocations(query, query.maxMatches);
                }
            }
            catch (Exception H)
            {
                return new SearchReceiveLocationsResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(H)
                };
            }
        }

        /// <summary>
        /// Searches pipelines; the result size limit comes from query.maxMatches.
        /// </summary>
        [OperationContract]
        public SearchPipelinesResponse SearchPipelines(BizTalkEnvironmentSetting setting, SearchArtifactQueryRequest query)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    SearchArtifactBusinessService service = new SearchArtifactBusinessService(setting);

                    return service.SearchPipelines(query, query.maxMatches);
                }
            }
            catch (Exception H)
            {
                return new SearchPipelinesResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(H)
                };
            }
        }

        /// <summary>
        /// Searches schemas with the same setting-and-query pattern as the other searches.
        /// </summary>
        [OperationContract]
        public SearchSchemasResponse SearchSchemas(BizTalkEnvironmentSetting setting, SearchArtifactQueryRequest query)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    SearchArtifactBusinessService service = new SearchArtifactBusinessService(setting);

                    return service.SearchSchemas(query, query.maxMatches);
                }
            }
            catch (Exception H)
            {
                return new SearchSchemasResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(H)
                };
            }
        }

        /// <summary>
        /// Searches transforms; any exception becomes a SearchTransformsResponse with success
        /// false.
        /// </summary>
        [OperationContract]
        public SearchTransformsResponse SearchTransforms(BizTalkEnvironmentSetting setting, SearchArtifactQueryRequest query)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    SearchArtifactBusinessService service = new SearchArtifactBusinessService(setting);

                    return service.SearchTransforms(query, query.maxMatches);
                }
            }
            catch (Exception H)
            {
                return new SearchTransformsResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(H)
                };
            }
        }

        /// <summary>
        /// Searches BizTalk applications with the caller's environment setting and the query's
        /// maxMatches limit.
        /// </summary>
        [OperationContract]
        public SearchBizTalkApplicationsResponse SearchBizTalkApplications(BizTalkEnvironmentSetting setting, SearchArtifactQueryRequest query)
        {
            try
            {
                using (var i = IdentityHelper.GetIdentity().Impersonate())
                {
                    SearchArtifactBusinessService service = new SearchArtifactBusinessService(setting);

                    return service.SearchBizTalkApplications(query, query.maxMatches);
                }
            }
            catch (Exception H)
            {
                return new SearchBizTalkApplicationsResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(H)
                };
            }
        }
        #endregion

    }
}
