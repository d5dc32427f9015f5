/*
 * Declares the JSON-over-HTTP surface of a service that reads and changes BizTalk application
 * artifacts one environment at a time. Read operations are GETs whose arguments come from the
 * query string; most take an environmentId and usually an applicationName, which scopes each call
 * to one application in one environment. Status changes, tracking settings and searches are POSTs
 * that each take a single JSON request object as the body. A last group of mostly parameterless
 * GETs returns instances of those request types, so callers can see a body's shape before posting
 * it. The contract imposes no shared state or call order, and all behaviour comes from the
 * implementing class.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.WCFContracts
{
    /// <summary>
    /// The Namespace set here becomes part of the contract's identity in generated metadata.
    /// Changing it alters the names that metadata-based clients bind to. The JSON endpoints below
    /// are reached only through their UriTemplate paths.
    /// </summary>
    [ServiceContract(Namespace = "http://services.example/renretro/services/1.0")]
    public interface IBizTalkApplicationService
    {
        /// <summary>
        /// Each query-string variable in a UriTemplate is bound to the method parameter of the same
        /// name. A template variable and its parameter must therefore be renamed together, or the
        /// value stops reaching the method. When a caller omits a query value, a string parameter
        /// arrives as null, so implementations must expect a null environmentId or applicationName.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBizTalkApplication?environmentId={environmentId}&applicationName={applicationName}", ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkApplicationResponse GetBizTalkApplication(string environmentId, string applicationName);

        /// <summary>
        /// The collection reads from here down to GetHostInstances share one pattern: an
        /// environment plus an application in, and an artifact-specific response wrapper out.
        /// Adding a new artifact list means a new response type and a template with the same two
        /// query keys.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSendPorts?environmentId={environmentId}&applicationName={applicationName}", ResponseFormat = WebMessageFormat.Json)]
        GetSendPortsResponse GetSendPorts(string environmentId, string applicationName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetSendPortGroups?environmentId={environmentId}&applicationName={applicationName}", ResponseFormat = WebMessageFormat.Json)]
        GetSendPortGroupsResponse GetSendPortGroups(string environmentId, string applicationName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetOrchestrations?environmentId={environmentId}&applicationName={applicationName}", ResponseFormat = WebMessageFormat.Json)]
        GetOrchestrationsResponse GetOrchestrations(string environmentId, string applicationName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetReceivePorts?environmentId={environmentId}&applicationName={applicationName}", ResponseFormat = WebMessageFormat.Json)]
        GetReceivePortsResponse GetReceivePorts(string environmentId, string applicationName);

        /// <summary>
        /// GetSchemas lists an application's schemas, while GetSchemaXmlContent and GetSchema below
        /// pick out one schema. That is why the single-schema calls take more query keys than the
        /// list call.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSchemas?environmentId={environmentId}&applicationName={applicationName}", ResponseFormat = WebMessageFormat.Json)]
        GetSchemasResponse GetSchemas(string environmentId, string applicationName);

        /// <summary>
        /// A schema is picked out by its name together with the full name of the assembly that
        /// contains it. This template names that key schemaAssemblyFullName, while GetSchema,
        /// GetTransform and GetPipeline use assemblyName, so clients must send the exact key each
        /// template declares.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSchemaXmlContent?environmentId={environmentId}&applicationName={applicationName}&schemaName={schemaName}&schemaAssemblyFullName={schemaAssemblyFullName}", ResponseFormat = WebMessageFormat.Json)]
        GetSchemaXmlContentResponse GetSchemaXmlContent(string environmentId, string applicationName, string schemaName, string schemaAssemblyFullName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetTransforms?environmentId={environmentId}&applicationName={applicationName}", ResponseFormat = WebMessageFormat.Json)]
        GetTransformsResponse GetTransforms(string environmentId, string applicationName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetPipelines?environmentId={environmentId}&applicationName={applicationName}", ResponseFormat = WebMessageFormat.Json)]
        GetPipelinesResponse GetPipelines(string environmentId, string applicationName);

        /// <summary>
        /// Host instances are requested through the same environment and application pair as the
        /// artifact lists, so even this call needs an application name on the query string.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetHostInstances?environmentId={environmentId}&applicationName={applicationName}", ResponseFormat = WebMessageFormat.Json)]
        GetHostInstancesResponse GetHostInstances(string environmentId, string applicationName);

        /// <summary>
        /// A receive location is addressed through its receive port, so both names are needed
        /// alongside the environment and application.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetReceiveLocationAdapterProperties?environmentId={environmentId}&applicationName={applicationName}&receivePortName={receivePortName}&receiveLocationName={receiveLocationName}", ResponseFormat = WebMessageFormat.Json)]
        GetReceiveLocationAdapterPropertiesResponse GetReceiveLocationAdapterProperties(string environmentId, string applicationName, string receivePortName, string receiveLocationName);

        /// <summary>
        /// Uses the same query keys and response type as GetReceiveLocationAdapterProperties, and
        /// differs only in its path. Clients choose between the two by URL alone.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetAllReceiveLocationAdapterProperties?environmentId={environmentId}&applicationName={applicationName}&receivePortName={receivePortName}&receiveLocationName={receiveLocationName}", ResponseFormat = WebMessageFormat.Json)]
        GetReceiveLocationAdapterPropertiesResponse GetAllReceiveLocationAdapterProperties(string environmentId, string applicationName, string receivePortName, string receiveLocationName);
   
        /// <summary>
        /// sendPortTransport is an enum taken from the query string. WCF's query-string conversion
        /// parses the text into SendPortTransportType, so text that does not convert fails the
        /// request before the operation body runs.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSendAdapterProperties?environmentId={environmentId}&applicationName={applicationName}&sendPortName={sendPortName}&sendPortTransport={sendPortTransport}", ResponseFormat = WebMessageFormat.Json)]
        GetSendAdapterPropertiesResponse GetSendAdapterProperties(string environmentId, string applicationName, string sendPortName, SendPortTransportType sendPortTransport);
        
        /// <summary>
        /// Mirrors GetSendAdapterProperties with identical parameters and response type, in the
        /// same way that the receive-location pair above mirror each other.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetAllSendAdapterProperties?environmentId={environmentId}&applicationName={applicationName}&sendPortName={sendPortName}&sendPortTransport={sendPortTransport}", ResponseFormat = WebMessageFormat.Json)]
        GetSendAdapterPropertiesResponse GetAllSendAdapterProperties(string environmentId, string applicationName, string sendPortName, SendPortTransportType sendPortTransport);
       
        /// <summary>
        /// Mixes plain strings with two enum parameters, PipelinePortType and PipelineDataType. All
        /// six query keys, including both enums, must be supplied in a form that converts, and
        /// fullyQualifiedPipelineName is passed through as text.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetPipelineComponentStages?environmentId={environmentId}&applicationName={applicationName}&portName={portName}&portType={portType}&pipelineDataType={pipelineDataType}&fullyQualifiedPipelineName={fullyQualifiedPipelineName}", ResponseFormat = WebMessageFormat.Json)]
        GetPipelineComponentStagesResponse GetPipelineComponentStages(string environmentId, string applicationName,string portName,PipelinePortType portType, PipelineDataType pipelineDataType, string fullyQualifiedPipelineName);

        /// <summary>
        /// The query key here is sendportName, spelled as declared, while the adapter-property
        /// calls use sendPortName. A client building URLs must copy each template's key exactly.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSendPort?environmentId={environmentId}&applicationName={applicationName}&sendportName={sendportName}", ResponseFormat = WebMessageFormat.Json)]
        GetSendPortResponse GetSendPort(string environmentId, string applicationName, string sendportName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetSendPortGroup?environmentId={environmentId}&applicationName={applicationName}&sendportGroupName={sendportGroupName}", ResponseFormat = WebMessageFormat.Json)]
        GetSendPortGroupResponse GetSendPortGroup(string environmentId, string applicationName, string sendportGroupName);

        /// <summary>
        /// Single-item lookups from here to GetOrchestration return one artifact's response wrapper
        /// rather than a list. Each one adds the item's identifying names to the environment and
        /// application keys.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetReceivePort?environmentId={environmentId}&applicationName={applicationName}&receivePortName={receivePortName}", ResponseFormat = WebMessageFormat.Json)]
        GetReceivePortResponse GetReceivePort(string environmentId, string applicationName, string receivePortName);

        /// <summary>
        /// Like the adapter-property calls, a single receive location needs its receive port name
        /// as well as its own name.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetReceiveLocation?environmentId={environmentId}&applicationName={applicationName}&receivePortName={receivePortName}&receiveLocationName={receiveLocationName}", ResponseFormat = WebMessageFormat.Json)]
        GetReceiveLocationResponse GetReceiveLocation(string environmentId, string applicationName, string receivePortName, string receiveLocationName);

        /// <summary>
        /// Schemas, transforms and pipelines are each identified by a name plus an assemblyName
        /// key, whereas ports and orchestrations are identified by name alone.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSchema?environmentId={environmentId}&applicationName={applicationName}&schemaName={schemaName}&assemblyName={assemblyName}", ResponseFormat = WebMessageFormat.Json)]
        GetSchemaResponse GetSchema(string environmentId, string applicationName, string schemaName, string assemblyName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetTransform?environmentId={environmentId}&applicationName={applicationName}&transformName={transformName}&assemblyName={assemblyName}", ResponseFormat = WebMessageFormat.Json)]
        GetTransformResponse GetTransform(string environmentId, string applicationName, string transformName, string assemblyName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetPipeline?environmentId={environmentId}&applicationName={applicationName}&pipelineName={pipelineName}&assemblyName={assemblyName}", ResponseFormat = WebMessageFormat.Json)]
        GetPipelineResponse GetPipeline(string environmentId, string applicationName, string pipelineName, string assemblyName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetOrchestration?environmentId={environmentId}&applicationName={applicationName}&orchestrationName={orchestrationName}", ResponseFormat = WebMessageFormat.Json)]
        GetOrchestrationResponse GetOrchestration(string environmentId, string applicationName, string orchestrationName);

        /// <summary>
        /// Returns the application's resources in one response type, separate from the per-artifact
        /// list calls above.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBizTalkApplicationResources?environmentId={environmentId}&applicationName={applicationName}", ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkApplicationResourcesResponse GetBizTalkApplicationResources(string environmentId, string applicationName);

        /// <summary>
        /// Rule policies are requested with the same environment and application keys as the other
        /// artifact reads.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetRulePolicies?environmentId={environmentId}&applicationName={applicationName}", ResponseFormat = WebMessageFormat.Json)]
        GetRulePoliciesResponse GetRulePolicies(string environmentId, string applicationName);

        /// <summary>
        /// From here on, most operations are POSTs whose template carries no query variables. The
        /// JSON body is deserialized straight into the single request parameter, so whatever
        /// identifies the environment and the target must travel inside that request object. The
        /// response is also JSON.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ChangeSendPortStatus", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ChangeSendPortStatusResponse ChangeSendPortStatus(ChangeSendPortStatusRequest request);

        /// <summary>
        /// The status-change operations each have their own request and response pair, one per
        /// artifact kind: send port, orchestration, receive location and send port group.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ChangeOrchestrationStatus", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ChangeOrchestrationStatusResponse ChangeOrchestrationStatus(ChangeOrchestrationStatusRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/ChangeReceiveLocationStatus", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ChangeReceiveLocationStatusResponse ChangeReceiveLocationStatus(ChangeReceiveLocationStatusRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/ChangeSendPortGroupStatus", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ChangeSendPortGroupStatusResponse ChangeSendPortGroupStatus(ChangeSendPortGroupStatusRequest request);

        /// <summary>
        /// The sys_ search helpers are discovery reads that take only query values. The property
        /// list is keyed by a SearchArtifactQueryType, and the value list needs that same query
        /// type plus a property name, so a client has to supply a property name that is valid for
        /// the chosen query type.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/sys_SearchArtifact_GetSearchArtifactQueryDefinitionList?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetSearchArtifactQueryDefinitionListResponse sys_SearchArtifact_GetSearchArtifactQueryDefinitionList(string environmentId);

        /// <summary>
        /// queryType is an enum parsed from the query string, so text that does not convert to
        /// SearchArtifactQueryType is rejected before the operation runs.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/sys_SearchArtifact_GetPropertyListForQuery?environmentId={environmentId}&queryType={queryType}", ResponseFormat = WebMessageFormat.Json)]
        GetPropertyListForQueryResponse sys_SearchArtifact_GetPropertyListForQuery(string environmentId, SearchArtifactQueryType queryType);

        [OperationContract]
        [WebGet(UriTemplate = "/sys_SearchArtifact_GetValueListForProperty?environmentId={environmentId}&queryType={queryType}&propertyName={propertyName}", ResponseFormat = WebMessageFormat.Json)]
        GetValueListForPropertyResponse sys_SearchArtifact_GetValueListForProperty(string environmentId, SearchArtifactQueryType queryType, string propertyName);

        /// <summary>
        /// Every search operation takes the same SearchArtifactsRequest body and differs only in
        /// path and response type. One request shape therefore serves all artifact kinds.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/SearchOrchestrations", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SearchOrchestrationsResponse SearchOrchestrations(SearchArtifactsRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/SearchSendPorts", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SearchSendPortsResponse SearchSendPorts(SearchArtifactsRequest request);

        /// <summary>
        /// Returns the same SearchSendPortsResponse type as SearchSendPorts, so clients can handle
        /// both paths with one response model.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/SearchAllSendPorts", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SearchSendPortsResponse SearchAllSendPorts(SearchArtifactsRequest request);
       
        [OperationContract]
        [WebInvoke(UriTemplate = "/SearchSendPortGroups", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SearchSendPortGroupsResponse SearchSendPortGroups(SearchArtifactsRequest request);
 
        [OperationContract]
        [WebInvoke(UriTemplate = "/SearchReceivePorts", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SearchReceivePortsResponse SearchReceivePorts(SearchArtifactsRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/SearchReceiveLocations", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SearchReceiveLocationsResponse SearchReceiveLocations(SearchArtifactsRequest request);

        /// <summary>
        /// Shares its request and response types with SearchReceiveLocations, mirroring the
        /// SearchAllSendPorts pairing above.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/SearchAllReceiveLocations", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SearchReceiveLocationsResponse SearchAllReceiveLocations(SearchArtifactsRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/SearchPipelines", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SearchPipelinesResponse SearchPipelines(SearchArtifactsRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/SearchSchemas", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SearchSchemasResponse SearchSchemas(SearchArtifactsRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/SearchTransforms", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SearchTransformsResponse SearchTransforms(SearchArtifactsRequest request);

        /// <summary>
        /// Applications themselves are also searchable through the shared request type, alongside
        /// the artifact kinds above.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/SearchBizTalkApplications", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SearchBizTalkApplicationsResponse SearchBizTalkApplications(SearchArtifactsRequest request);

        /// <summary>
        /// The URL path is GetSendPortStatistics while the method is GetSendPortsStatistics.
        /// Clients call the path, so renaming the method leaves the URL unchanged, and changing the
        /// template breaks existing callers.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSendPortStatistics?environmentId={environmentId}&applicationName={applicationName}", ResponseFormat = WebMessageFormat.Json)]
        GetSendPortsStatisticsResponse GetSendPortsStatistics(string environmentId, string applicationName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetReceiveLocationsStatistics?environmentId={environmentId}&applicationName={applicationName}", ResponseFormat = WebMessageFormat.Json)]
        GetReceiveLocationsStatisticsResponse GetReceiveLocationsStatistics(string environmentId, string applicationName);

        /// <summary>
        /// The statistics reads return one response type per artifact kind and take only the
        /// environment and application keys.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetOrchestrationsStatistics?environmentId={environmentId}&applicationName={applicationName}", ResponseFormat = WebMessageFormat.Json)]
        GetOrchestrationsStatisticsResponse GetOrchestrationsStatistics(string environmentId, string applicationName);

        /// <summary>
        /// As with send ports, the path GetSendPortGroupStatistics differs from the method name
        /// GetSendPortGroupsStatistics, and only the path is visible to HTTP clients.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSendPortGroupStatistics?environmentId={environmentId}&applicationName={applicationName}", ResponseFormat = WebMessageFormat.Json)]
        GetSendPortGroupsStatisticsResponse GetSendPortGroupsStatistics(string environmentId, string applicationName);

        /// <summary>
        /// Tracking setters come in three scopes for orchestrations, receive ports, send ports,
        /// pipelines and schemas: a single item, several items, and whole applications. Each scope
        /// has its own request and response types, so the scopes cannot be swapped for one another
        /// on the wire.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/SetOrchestrationTracking", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SetOrchestrationTrackingResponse SetOrchestrationTracking(SetOrchestrationTrackingRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/SetOrchestrationsTracking", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SetOrchestrationsTrackingResponse SetOrchestrationsTracking(SetOrchestrationsTrackingRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/SetOrchestrationTrackingForApplications", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SetOrchestrationTrackingForApplicationsResponse SetOrchestrationTrackingForApplications(SetOrchestrationTrackingForApplicationsRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/SetReceivePortTracking", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SetReceivePortTrackingResponse SetReceivePortTracking(SetReceivePortTrackingRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/SetReceivePortsTracking", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SetReceivePortsTrackingResponse SetReceivePortsTracking(SetReceivePortsTrackingRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/SetReceivePortTrackingForApplications", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SetReceivePortTrackingForApplicationsResponse SetReceivePortTrackingForApplications(SetReceivePortTrackingForApplicationsRequest request);

        /// <summary>
        /// Send port tracking follows the same single, plural and ForApplications pattern as
        /// orchestrations and receive ports.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/SetSendPortTracking", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SetSendPortTrackingResponse SetSendPortTracking(SetSendPortTrackingRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/SetSendPortsTracking", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SetSendPortsTrackingResponse SetSendPortsTracking(SetSendPortsTrackingRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/SetSendPortTrackingForApplications", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SetSendPortTrackingForApplicationsResponse SetSendPortTrackingForApplications(SetSendPortTrackingForApplicationsRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/SetPipelineTracking", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SetPipelineTrackingResponse SetPipelineTracking(SetPipelineTrackingRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/SetPipelinesTracking", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SetPipelinesTrackingResponse SetPipelinesTracking(SetPipelinesTrackingRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/SetPipelineTrackingForApplications", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SetPipelineTrackingForApplicationsResponse SetPipelineTrackingForApplications(SetPipelineTrackingForApplicationsRequest request);

        /// <summary>
        /// For schemas, the plural operation is declared before the singular one. Declaration order
        /// has no effect on routing, which matches on the path alone.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/SetSchemasTracking", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SetSchemasTrackingResponse SetSchemasTracking(SetSchemasTrackingRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/SetSchemaTracking", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SetSchemaTrackingResponse SetSchemaTracking(SetSchemaTrackingRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/SetSchemaTrackingForApplications", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SetSchemaTrackingForApplicationsResponse SetSchemaTrackingForApplications(SetSchemaTrackingForApplicationsRequest request);

        /// <summary>
        /// Application-level tracking has only single and plural forms, with no ForApplications
        /// variant.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/SetApplicationTracking", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SetApplicationTrackingResponse SetApplicationTracking(SetApplicationTrackingRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/SetApplicationsTracking", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SetApplicationsTrackingResponse SetApplicationsTracking(SetApplicationsTrackingRequest request);

        /// <summary>
        /// Global and rules tracking take only a request body, with no per-application scope in
        /// their templates.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/SetGlobalTracking", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SetGlobalTrackingResponse SetGlobalTracking(SetGlobalTrackingRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/SetRulesTracking", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SetRulesTrackingResponse SetRulesTracking(SetRulesTrackingRequest request);

        /// <summary>
        /// The tracking-list reads mirror some of the setters. The application and rules lists need
        /// only environmentId, while the schema and pipeline lists also take applicationName.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetApplicationTrackingList?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetApplicationTrackingListResponse GetApplicationTrackingList(string environmentId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetRulesTrackingList?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetRulesTrackingListResponse GetRulesTrackingList(string environmentId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetSchemasTrackingList?environmentId={environmentId}&applicationName={applicationName}", ResponseFormat = WebMessageFormat.Json)]
        GetSchemasTrackingListResponse GetSchemasTrackingList(string environmentId, string applicationName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetPipelinesTrackingList?environmentId={environmentId}&applicationName={applicationName}", ResponseFormat = WebMessageFormat.Json)]
        GetPipelinesTrackingListResponse GetPipelinesTrackingList(string environmentId, string applicationName);

        /// <summary>
        /// The sample operations take no body and return a value of the request type accepted by
        /// the matching POST operation, so the returned JSON shows the shape a client should post.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/ChangeSendPortStatusRequestSample", ResponseFormat = WebMessageFormat.Json)]
        ChangeSendPortStatusRequest ChangeSendPortStatusRequestSample();

        [OperationContract]
        [WebGet(UriTemplate = "/ChangeOrchestrationStatusRequestSample", ResponseFormat = WebMessageFormat.Json)]
        ChangeOrchestrationStatusRequest ChangeOrchestrationStatusRequestSample();

        [OperationContract]
        [WebGet(UriTemplate = "/ChangeReceiveLocationStatusRequestSample", ResponseFormat = WebMessageFormat.Json)]
        ChangeReceiveLocationStatusRequest ChangeReceiveLocationStatusRequestSample();

        [OperationContract]
        [WebGet(UriTemplate = "/ChangeSendPortGroupStatusRequestSample", ResponseFormat = WebMessageFormat.Json)]
        ChangeSendPortGroupStatusRequest ChangeSendPortGroupStatusRequestSample();

        /// <summary>
        /// This is the only sample that takes a query value, format. Like the other string
        /// parameters, format arrives as null when omitted.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/SearchOrchestrationsRequestSample?format={format}", ResponseFormat = WebMessageFormat.Json)]
        SearchArtifactsRequest SearchOrchestrationsRequestSample(string format);

        /// <summary>
        /// Every search sample from here returns a SearchArtifactsRequest, the same type that each
        /// search POST accepts.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/SearchSendPortsRequestSample", ResponseFormat = WebMessageFormat.Json)]
        SearchArtifactsRequest SearchSendPortsRequestSample();

        [OperationContract]
        [WebGet(UriTemplate = "/SearchSendPortGroupsRequestSample", ResponseFormat = WebMessageFormat.Json)]
        SearchArtifactsRequest SearchSendPortGroupsRequestSample();

        [OperationContract]
        [WebGet(UriTemplate = "/SearchReceivePortsRequestSample", ResponseFormat = WebMessageFormat.Json)]
        SearchArtifactsRequest SearchReceivePortsRequestSample();

        [OperationContract]
        [WebGet(UriTemplate = "/SearchReceiveLocationsRequestSample", ResponseFormat = WebMessageFormat.Json)]
        SearchArtifactsRequest SearchReceiveLocationsRequestSample();

        [OperationContract]
        [WebGet(UriTemplate = "/SearchPipelinesRequestSample", ResponseFormat = WebMessageFormat.Json)]
        SearchArtifactsRequest SearchPipelinesRequestSample();

        [OperationContract]
        [WebGet(UriTemplate = "/SearchSchemasRequestSample", ResponseFormat = WebMessageFormat.Json)]
        SearchArtifactsRequest SearchSchemasRequestSample();

        [OperationContract]
        [WebGet(UriTemplate = "/SearchTransformsRequestSample", ResponseFormat = WebMessageFormat.Json)]
        SearchArtifactsRequest SearchTransformsRequestSample();

        /// <summary>
        /// The application search sample also returns SearchArtifactsRequest, consistent with
        /// SearchBizTalkApplications taking the shared search request.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/SearchBizTalkApplicationsRequestSample", ResponseFormat = WebMessageFormat.Json)]
        SearchArtifactsRequest SearchBizTalkApplicationsRequestSample();
    }
}
