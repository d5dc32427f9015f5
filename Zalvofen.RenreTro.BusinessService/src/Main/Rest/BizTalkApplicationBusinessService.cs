using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.Main.Rest
{

    /// <summary>
    /// The license provider attribute ties this REST facade to RenreTroLicenseProvider. Every
    /// member is static and builds a fresh service per call, so no state is shared between requests
    /// in this class.
    /// </summary>
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class BizTalkApplicationBusinessService
    {
        #region Artifacts

        /// <summary>
        /// This method returns all the send ports. This is the Rest equivalent of SOAP GetSendPorts method
        /// </summary>
        public static GetSendPortsResponse GetSendPorts(string environmentId, string applicationName)
        {
            // Like every id-based method here, this builds a new service per call; nothing is
            // cached at this layer. An unknown environment id throws before the server is queried.
            return GetBizTalkApplicationService(environmentId, applicationName).GetSendPorts();
        }

        /// <summary>
        /// This method returns an BizTalkApplication. This is the Rest equivalent of SOAP GetBizTalkApplication method
        /// </summary>
        public static GetBizTalkApplicationResponse GetBizTalkApplication(string environmentId, string applicationName)
        {
            return GetBizTalkApplicationService(environmentId, applicationName).GetBizTalkApplication();
        }

        /// <summary>
        /// This method returns all the send port groups. This is the Rest equivalent of SOAP GetSendPortGroups method
        /// </summary>
        public static GetSendPortGroupsResponse GetSendPortGroups(string environmentId, string applicationName)
        {
            return GetBizTalkApplicationService(environmentId, applicationName).GetSendPortGroups();
        }

        /// <summary>
        /// This method returns all the orchestrations. This is the Rest equivalent of SOAP GetOrchestrations method
        /// </summary>
        public static GetOrchestrationsResponse GetOrchestrations(string environmentId, string applicationName)
        {
            return GetBizTalkApplicationService(environmentId, applicationName).GetOrchestrations();
        }

        /// <summary>
        /// This method returns all the receive ports(inbound). This is the Rest equivalent of SOAP GetReceivePorts method
        /// </summary>
        public static GetReceivePortsResponse GetReceivePorts(string environmentId, string applicationName)
        {
            return GetBizTalkApplicationService(environmentId, applicationName).GetReceivePorts();
        }

        /// <summary>
        /// This method returns all the schemas. This is the Rest equivalent of SOAP GetSchemas method
        /// </summary>
        public static GetSchemasResponse GetSchemas(string environmentId, string applicationName)
        {
            return GetBizTalkApplicationService(environmentId, applicationName).GetSchemas();
        }

        /// <summary>
        /// This method returns the xml content of the schema. This is the Rest equivalent of SOAP GetSchemaXmlContent method
        /// </summary>
        public static GetSchemaXmlContentResponse GetSchemaXmlContent(string environmentId, string applicationName, string schemaName, string schemaAssemblyFullName)
        {
            // The schema is identified by its name together with the assembly full name, so the
            // same schema name in two assemblies resolves separately.
            return GetBizTalkApplicationService(environmentId, applicationName).GetSchemaXmlContent(schemaName, schemaAssemblyFullName);
        }

        /// <summary>
        /// This method returns all the transforms. This is the Rest equivalent of SOAP GetTransforms method
        /// </summary>
        public static GetTransformsResponse GetTransforms(string environmentId, string applicationName)
        {
            return GetBizTalkApplicationService(environmentId, applicationName).GetTransforms();
        }

        /// <summary>
        /// This method returns all the pipelines. This is the Rest equivalent of SOAP GetPipelines method
        /// </summary>
        public static GetPipelinesResponse GetPipelines(string environmentId, string applicationName)
        {
            return GetBizTalkApplicationService(environmentId, applicationName).GetPipelines();
        }

        /// <summary>
        /// This method returns all the host instances. This is the Rest equivalent of SOAP GetHostInstances method
        /// </summary>
        public static GetHostInstancesResponse GetHostInstances(string environmentId, string applicationName)
        {
            return GetBizTalkApplicationService(environmentId, applicationName).GetHostInstances();
        }

        /// <summary>
        /// This method returns all the pipeline component stages. This is the Rest equivalent of SOAP GetPipelineComponentStages method
        /// </summary>
        public static GetPipelineComponentStagesResponse GetPipelineComponentStages(string environmentId, string applicationName, string portName, PipelinePortType portType, PipelineDataType pipelineDataType, string fullyQualifiedPipelineName)
        {
            // Port name, port type, data type and the fully qualified pipeline name are all passed
            // through unchanged to pick the stage list.
            return GetBizTalkApplicationService(environmentId, applicationName).GetPipelineComponentStages(portName, portType, pipelineDataType, fullyQualifiedPipelineName);
        }

        /// <summary>
        /// This method returns the send adapter properties. This is the Rest equivalent of SOAP GetSendAdapterProperties method
        /// </summary>
        public static GetSendAdapterPropertiesResponse GetSendAdapterProperties(string environmentId, string applicationName, string sendPortName, SendPortTransportType sendPortTransport)
        {
            // This goes through the helper with the cache flag off, because the caller name is
            // GetSendAdapterProperties. The "All" variant below takes the same arguments but turns
            // the flag on.
            return GetBizTalkApplicationService(environmentId, applicationName).GetSendAdapterProperties(sendPortName, sendPortTransport);
        }

        /// <summary>
        /// This method returns all the send adapter properties. This is the Rest equivalent of SOAP GetAllSendAdapterProperties method
        /// </summary>
        public static GetSendAdapterPropertiesResponse GetAllSendAdapterProperties(string environmentId, string applicationName, string sendPortName, SendPortTransportType sendPortTransport)
        {
            // This method's name is one of the two that turns on the cache flag in
            // GetBizTalkApplicationService. Keep the name in step with that string check.
            return GetBizTalkApplicationService(environmentId, applicationName).GetAllSendAdapterProperties(sendPortName, sendPortTransport);
        }

        /// <summary>
        /// This method returns the receive location adapter properties. This is the Rest equivalent of SOAP GetReceiveLocationAdapterProperties method
        /// </summary>
        public static GetReceiveLocationAdapterPropertiesResponse GetReceiveLocationAdapterProperties(string environmentId, string applicationName, string receivePortName, string receiveLocationName)
        {
            // The cache flag is off here. Only the "All" variant below turns it on.
            return GetBizTalkApplicationService(environmentId, applicationName).GetReceiveLocationAdapterProperties(receivePortName, receiveLocationName);
        }

        /// <summary>
        /// This method returns all the receive location adapter properties. This is the Rest equivalent of SOAP GetAllReceiveLocationAdapterProperties method
        /// </summary>
        public static GetReceiveLocationAdapterPropertiesResponse GetAllReceiveLocationAdapterProperties(string environmentId, string applicationName, string receivePortName, string receiveLocationName)
        {
            // This method's name is one of the two that turns on the cache flag in
            // GetBizTalkApplicationService. Keep the name in step with that string check.
            return GetBizTalkApplicationService(environmentId, applicationName).GetAllReceiveLocationAdapterProperties(receivePortName, receiveLocationName);
        }

        /// <summary>
        /// This method returns all the application resources. This is the Rest equivalent of SOAP GetBizTalkApplicationResources method
        /// </summary>
        public static GetBizTalkApplicationResourcesResponse GetBizTalkApplicationResources(string environmentId, string applicationName)
        {
            return GetBizTalkApplicationService(environmentId, applicationName).GetBizTalkApplicationResources();
        }

        /// <summary>
        /// This method returns all the rule polcies. This is the Rest equivalent of SOAP GetRulePolicies method
        /// </summary>
        public static GetRulePoliciesResponse GetRulePolicies(string environmentId, string applicationName)
        {
            return GetBizTalkApplicationService(environmentId, applicationName).GetRulePolicies();
        }

        /// <summary>
        /// Builds the per-call application service from an environment id. Every id-based REST
        /// method funnels through here, so environment lookup, the "REST_CALL" caller reference and
        /// the cache flag are set in one place. Do not pass callerMethod explicitly; leaving it to
        /// the compiler is what makes the cache-flag check below work.
        /// </summary>
        private static Main.BizTalkApplicationBusinessService GetBizTalkApplicationService(string environmentId, string appName, [CallerMemberName] string callerMethod = null)
        {
            BizTalkEnvironmentSetting environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            // An unknown or unresolvable environment id is turned into a plain Exception that
            // carries the id. This happens before any service is built, so no call goes to the
            // integration server for a bad id.
            if (environmentSettings == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            }
            // The caller reference marks this request as coming through the REST layer rather than
            // SOAP. The settings object passed in is the enriched one just returned, not the raw
            // id.
            BizTalkApplicationServiceRequest serviceRequest = new BizTalkApplicationServiceRequest()
            {
                applicationName = appName,
                context = new BaseRequestContext()
                {
                    callerReference = "REST_CALL",
                    environmentSettings = environmentSettings
                }
            };

            bool isCacheType = false;
            // callerMethod is filled in by the compiler through CallerMemberName with the name of
            // the public method that called this helper. Only GetAllSendAdapterProperties and
            // GetAllReceiveLocationAdapterProperties turn on the cache flag. Renaming either of
            // those methods, or reaching this helper through another wrapper, silently turns the
            // flag off again, because the match is on exact method-name strings.
            if (callerMethod == "GetAllSendAdapterProperties" || callerMethod == "GetAllReceiveLocationAdapterProperties")
            {
                isCacheType = true;
            }

            return new Main.BizTalkApplicationBusinessService(serviceRequest, isCacheType);
        }

        /// <summary>
        /// Overload for callers that already hold a settings object, used by the status-change
        /// operations. It always passes null in the position where the id-based overload passes the
        /// cache flag. It also has no null check after enrichment, unlike the id-based overload.
        /// </summary>
        private static Main.BizTalkApplicationBusinessService GetBizTalkApplicationService(BizTalkEnvironmentSetting environment, string appName)
        {
            // The parameter is reassigned with the enriched result, so the service below sees the
            // enriched settings, not the object the caller passed.
            environment = RestHelper.EnrichBizTalkEnvironmentSetting(environment);
            return new Main.BizTalkApplicationBusinessService(new BizTalkApplicationServiceRequest()
            {
                applicationName = appName,
                context = new BaseRequestContext
                {
                    callerReference = "REST_CALL",
                    environmentSettings = environment
                }
            }, null);
        }

        /// <summary>
        /// This method returns an sendport. This is the Rest equivalent of SOAP GetSendPort method
        /// </summary>
        /// <param name="applicationName">Name of BizTalk application</param>
        /// <param name="sendPortName">Name of the BizTalk sendport</param>
        /// <returns></returns>
        public static GetSendPortResponse GetSendPort(string environmentId, string applicationName, string sendPortName)
        {
            return GetBizTalkApplicationService(environmentId, applicationName).GetSendPort(sendPortName);
        }

        /// <summary>
        /// This method returns an sendport group. This is the Rest equivalent of SOAP GetSendPortGroup method
        /// </summary>
        /// <param name="applicationName">Name of BizTalk application</param>
        /// <param name="sendportGroupName">Name of the BizTalk sendport group</param>
        /// <returns></returns>
        public static GetSendPortGroupResponse GetSendPortGroup(string environmentId, string applicationName, string sendportGroupName)
        {

            return GetBizTalkApplicationService(environmentId, applicationName).GetSendPortGroup(sendportGroupName);
        }

        /// <summary>
        /// This method returns an orchestration. This is the Rest equivalent of SOAP GetOrchestration method
        /// </summary>
        /// <param name="applicationName">Name of BizTalk application</param>
        /// <param name="orchestrationName">Name of the BizTalk orchestration</param>
        /// <returns></returns>
        public static GetOrchestrationResponse GetOrchestration(string environmentId, string applicationName, string orchestrationName)
        {
            return GetBizTalkApplicationService(environmentId, applicationName).GetOrchestration(orchestrationName);
        }

        /// <summary>
        /// This method returns a receive port. This is the Rest equivalent of SOAP GetReceivePort method
        /// </summary>
        /// <param name="applicationName">Name of BizTalk application</param>
        /// <param name="receivePortName">Name of the BizTalk receive port</param>
        /// <returns></returns>
        public static GetReceivePortResponse GetReceivePort(string environmentId, string applicationName, string receivePortName)
        {
            return GetBizTalkApplicationService(environmentId, applicationName).GetReceivePort(receivePortName);
        }

        /// <summary>
        /// This method returns a receive location. This is the Rest equivalent of SOAP GetReceiveLocation method
        /// </summary>
        /// <param name="applicationName">Name of BizTalk application</param>
        /// <param name="receivePortName">Name of the BizTalk receive port</param>
        /// <param name="receiveLocationName">Name of the BizTalk receive location</param>
        /// <returns></returns>
        public static GetReceiveLocationResponse GetReceiveLocation(string environmentId, string applicationName, string receivePortName, string receiveLocationName)
        {
            return GetBizTalkApplicationService(environmentId, applicationName).GetReceiveLocation(receivePortName, receiveLocationName);
        }

        /// <summary>
        /// This method returns a schema. This is the Rest equivalent of SOAP GetSchema method
        /// </summary>
        /// <param name="applicationName">Name of BizTalk application</param>
        /// <param name="schemaName">Name of the BizTalk schema</param>
        /// <param name="assemblyName">Name of the assembly holding the schema</param>
        /// <returns></returns>
        public static GetSchemaResponse GetSchema(string environmentId, string applicationName, string schemaName, string assemblyName)
        {
            return GetBizTalkApplicationService(environmentId, applicationName).GetSchema(schemaName, assemblyName);
        }

        /// <summary>
        /// This method returns a transform. This is the Rest equivalent of SOAP GetTransform method
        /// </summary>
        /// <param name="applicationName">Name of BizTalk application</param>
        /// <param name="transformName">Name of the BizTalk transform</param>
        /// <param name="assemblyName">Name of the assembly holding the transform</param>
        /// <returns></returns>
        public static GetTransformResponse GetTransform(string environmentId, string applicationName, string transformName, string assemblyName)
        {
            return GetBizTalkApplicationService(environmentId, applicationName).GetTransform(transformName, assemblyName);
        }

        /// <summary>
        /// This method returns a pipeline. This is the Rest equivalent of SOAP GetPipeline method
        /// </summary>
        /// <param name="applicationName">Name of BizTalk application</param>
        /// <param name="pipelineName">Name of the BizTalk pipeline</param>
        /// <param name="assemblyName">Name of the assembly holding the pipeline</param>
        /// <returns></returns>
        public static GetPipelineResponse GetPipeline(string environmentId, string applicationName, string pipelineName, string assemblyName)
        {
            return GetBizTalkApplicationService(environmentId, applicationName).GetPipeline(pipelineName, assemblyName);
        }

        #endregion

        #region Operations

        /// <summary>
        /// This method is used to Bind, Start, Stop and EnlistOrchestration for the given sendports. This is the Rest equivalent of SOAP ChangeSendPortStatus method
        /// </summary>
        public static ChangeSendPortStatusResponse ChangeSendPortStatus(BizTalkEnvironmentSetting environment, string applicationName, SendPortCollection sendPorts, SendPortOperation operation)
        {
            // Enrichment runs before any branch, so both the single-application path and the
            // per-item path use the same enriched settings.
            environment = RestHelper.EnrichBizTalkEnvironmentSetting(environment);
            Main.BizTalkApplicationBusinessService applicationService = null;
            // A non-empty applicationName takes priority. When it is given, the applicationName on
            // each send port is not consulted.
            if (!string.IsNullOrEmpty(applicationName))
            {
                applicationService = GetBizTalkApplicationService(environment, applicationName);
            }
            else
            {
                // With no application name, a service is built for each item in turn, but each one
                // replaces the last. Only the service for the final item's application runs the
                // operation on the whole collection. For example, ports from apps A, B and C are
                // all handled by C's service. If the collection is empty, applicationService stays
                // null and the call below throws.
                foreach (SendPort sendPort in sendPorts)
                {
                    applicationService = GetBizTalkApplicationService(environment, sendPort.applicationName);
                }
            }

            // applicationService is null here when applicationName is null or empty and sendPorts
            // has no items, so this dereference throws NullReferenceException.
            return applicationService.ChangeSendPortStatus(sendPorts, operation);
        }

        /// <summary>
        /// This method is used to Bind, Start, Stop, Enlist and UnEnlist orchestration for the given orchestrations. This is the Rest equivalent of SOAP ChangeOrchestrationStatus method
        /// </summary>
        public static ChangeOrchestrationStatusResponse ChangeOrchestrationStatus(BizTalkEnvironmentSetting environment, string applicationName, OrchestrationCollection orchestrations, OrchestrationOperation operation)
        {
            // Enrichment runs before any branch, so both paths share the same settings.
            environment = RestHelper.EnrichBizTalkEnvironmentSetting(environment);
            Main.BizTalkApplicationBusinessService applicationService = null;

            // A non-empty applicationName wins over the applicationName stored on each
            // orchestration.
            if (!string.IsNullOrEmpty(applicationName))
            {
                applicationService = GetBizTalkApplicationService(environment, applicationName);
            }
            else
            {
                // Same pattern as for send ports: the loop keeps only the service built for the
                // last orchestration's application, and that service then gets every
                // orchestration. An empty collection with no application name leaves
                // applicationService null.
                foreach (BizTalkOrchestration orchestration in orchestrations)
                {
                    applicationService = GetBizTalkApplicationService(environment, orchestration.applicationName);
                }
            }

            return applicationService.ChangeOrchestrationStatus(orchestrations, operation);
        }

        /// <summary>
        /// This method is used to Bind, Start, Stop, Enlist and UnEnlist receive locations for the given receive ports.
        /// This is the Rest equivalent of SOAP ChangeReceiveLocationStatus method
        /// </summary>
        public static ChangeReceiveLocationStatusResponse ChangeReceiveLocationStatus(BizTalkEnvironmentSetting environment, string applicationName, ReceiveLocationCollection receiveLocations, ReceiveLocationOperation operation)
        {
            // Enrichment runs first so both paths share the same settings.
            environment = RestHelper.EnrichBizTalkEnvironmentSetting(environment);
            Main.BizTalkApplicationBusinessService applicationService = null;

            // A non-empty applicationName wins over the applicationName stored on each receive
            // location.
            if (!string.IsNullOrEmpty(applicationName))
            {
                applicationService = GetBizTalkApplicationService(environment, applicationName);
            }
            else
            {
                // Only the service for the last receive location's application survives the loop
                // and handles every location. An empty collection with no application name leaves
                // applicationService null.
                foreach (ReceiveLocation receiveLocation in receiveLocations)
                {
                    applicationService = GetBizTalkApplicationService(environment, receiveLocation.applicationName);
                }
            }

            return applicationService.ChangeReceiveLocationStatus(receiveLocations, operation);
        }

        /// <summary>
        /// This method is used to change the status of the given send port groups. This is the Rest equivalent of SOAP ChangeSendPortGroupStatus method
        /// </summary>
        public static ChangeSendPortGroupStatusResponse ChangeSendPortGroupStatus(BizTalkEnvironmentSetting environment, string applicationName, SendPortGroupCollection sendPortGroups, SendPortGroupOperation operation)
        {
            // Enrichment runs first so both paths share the same settings.
            environment = RestHelper.EnrichBizTalkEnvironmentSetting(environment);
            Main.BizTalkApplicationBusinessService applicationService = null;

            // A non-empty applicationName wins over the applicationName stored on each send port
            // group.
            if (!string.IsNullOrEmpty(applicationName))
            {
                applicationService = GetBizTalkApplicationService(environment, applicationName);
            }
            else
            {
                // Only the service for the last send port group's application survives the loop
                // and handles every group. An empty collection with no application name leaves
                // applicationService null.
                foreach (SendPortGroup sendPortGroup in sendPortGroups)
                {
                    applicationService = GetBizTalkApplicationService(environment, sendPortGroup.applicationName);
                }
            }

            return applicationService.ChangeSendPortGroupStatus(sendPortGroups, operation);
        }

        #endregion

        #region SearchArtifact

        /// <summary>
        /// This method is used to get all the queries available in search artifact page 
        /// This is the Rest equivalent of SOAP GetSearchArtifactQueryDefinitionList method
        /// </summary>
        public static GetSearchArtifactQueryDefinitionListResponse sys_SearchArtifact_GetSearchArtifactQueryDefinitionList(string environmentId)
        {
            // The search service is built straight from the enriched id. Unlike
            // GetBizTalkApplicationService, there is no null check here, so a bad id is handled
            // only by whatever SearchArtifactBusinessService does with a null setting.
            SearchArtifactBusinessService asb = new SearchArtifactBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId));
            return asb.sys_SearchArtifact_GetSearchArtifactQueryDefinitionList();
        }

        /// <summary>
        /// This method is used to get the names of all properties that can used for the query passed.
        /// This is the Rest equivalent of SOAP GetPropertyListForQuery method
        /// </summary>
        public static GetPropertyListForQueryResponse sys_SearchArtifact_GetPropertyListForQuery(string environmentId, SearchArtifactQueryType queryType)
        {
            // Same construction as the query-list method: enriched settings from the id, with no
            // null check in this layer.
            SearchArtifactBusinessService asb = new SearchArtifactBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId));
            return asb.sys_SearchArtifact_GetPropertyListForQuery(queryType);
        }

        /// <summary>
        /// This method is used to get the possible values for a property name passed.
        /// This is the Rest equivalent of SOAP GetValueListForProperty method
        /// </summary>
        public static GetValueListForPropertyResponse sys_SearchArtifact_GetValueListForProperty(string environmentId, SearchArtifactQueryType queryType, string propertyName)
        {
            // Same construction: enriched settings from the id, with no null check in this layer.
            SearchArtifactBusinessService asb = new SearchArtifactBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId));
            return asb.sys_SearchArtifact_GetValueListForProperty(queryType, propertyName);
        }

        /// <summary>
        /// This method is used to search for orchestrations.
        /// This is the Rest equivalent of SOAP SearchOrchestrations method
        /// </summary>
        public static SearchOrchestrationsResponse SearchOrchestrations(BizTalkEnvironmentSetting setting, SearchArtifactQueryRequest query)
        {
            // The setting parameter is replaced by its enriched form before the search service is
            // built.
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);
            SearchArtifactBusinessService asb = new SearchArtifactBusinessService(setting);
            // maxMatches is read from the query and passed again as its own argument. A null query
            // therefore throws here, before any search runs.
            return asb.SearchOrchestrations(query, query.maxMatches);
        }

        /// <summary>
        /// This method is used to search for send ports
        /// This is the Rest equivalent of SOAP SearchSendPorts method
        /// </summary>
        public static SearchSendPortsResponse SearchSendPorts(BizTalkEnvironmentSetting setting, SearchArtifactQueryRequest query)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);
            SearchArtifactBusinessService asb = new SearchArtifactBusinessService(setting);
            // A null query throws on query.maxMatches before the search service is called.
            return asb.SearchSendPorts(query, query.maxMatches);
        }

        /// <summary>
        /// This method is used to search for all send ports
        /// This is the Rest equivalent of SOAP SearchAllSendPorts method
        /// </summary>
        public static SearchSendPortsResponse SearchAllSendPorts(BizTalkEnvironmentSetting setting, SearchArtifactQueryRequest query)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);
            SearchArtifactBusinessService asb = new SearchArtifactBusinessService(setting);
            // Same call shape as SearchSendPorts; the match limit comes from query.maxMatches, so
            // query must not be null.
            return asb.SearchAllSendPorts(query, query.maxMatches);
        }

        /// <summary>
        /// This method is used to search for send port Groups
        /// This is the Rest equivalent of SOAP SearchSendPortGroups method
        /// </summary>
        public static SearchSendPortGroupsResponse SearchSendPortGroups(BizTalkEnvironmentSetting setting, SearchArtifactQueryRequest query)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);
            SearchArtifactBusinessService asb = new SearchArtifactBusinessService(setting);
            // A null query throws on query.maxMatches.
            return asb.SearchSendPortGroups(query, query.maxMatches);
        }

        /// <summary>
        /// This method is used to search for receive ports
        /// This is the Rest equivalent of SOAP SearchReceivePorts method
        /// </summary>
        public static SearchReceivePortsResponse SearchReceivePorts(BizTalkEnvironmentSetting setting, SearchArtifactQueryRequest query)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);
            SearchArtifactBusinessService asb = new SearchArtifactBusinessService(setting);
            // A null query throws on query.maxMatches.
            return asb.SearchReceivePorts(query, query.maxMatches);
        }

        /// <summary>
        /// This method is used to search for receive locations
        /// This is the Rest equivalent of SOAP SearchReceiveLocations method
        /// </summary>
        public static SearchReceiveLocationsResponse SearchReceiveLocations(BizTalkEnvironmentSetting setting, SearchArtifactQueryRequest query)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);
            SearchArtifactBusinessService asb = new SearchArtifactBusinessService(setting);
            // A null query throws on query.maxMatches.
            return asb.SearchReceiveLocations(query, query.maxMatches);
        }

        /// <summary>
        /// This method is used to search for all receive locations
        /// This is the Rest equivalent of SOAP SearchAllReceiveLocations method
        /// </summary>
        public static SearchReceiveLocationsResponse SearchAllReceiveLocations(BizTalkEnvironmentSetting setting, SearchArtifactQueryRequest query)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);
            SearchArtifactBusinessService asb = new SearchArtifactBusinessService(setting);
            // Same call shape as SearchReceiveLocations; query must not be null because maxMatches
            // is read from it.
            return asb.SearchAllReceiveLocations(query, query.maxMatches);
        }

        /// <summary>
        /// This method is used to search for pipelines
        /// This is the Rest equivalent of SOAP SearchPipelines method
        /// </summary>
        public static SearchPipelinesResponse SearchPipelines(BizTalkEnvironmentSetting setting, SearchArtifactQueryRequest query)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);
            SearchArtifactBusinessService asb = new SearchArtifactBusinessService(setting);
            // A null query throws on query.maxMatches.
            return asb.SearchPipelines(query, query.maxMatches);
        }

        /// <summary>
        /// This method is used to search for schemas
        /// This is the Rest equivalent of SOAP SearchSchemas method
        /// </summary>
        public static SearchSchemasResponse SearchSchemas(BizTalkEnvironmentSetting setting, SearchArtifactQueryRequest query)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);
            SearchArtifactBusinessService asb = new SearchArtifactBusinessService(setting);
            // A null query throws on query.maxMatches.
            return asb.SearchSchemas(query, query.maxMatches);
        }

        /// <summary>
        /// This method is used to search for transforms
        /// This is the Rest equivalent of SOAP SearchTransforms method
        /// </summary>
        public static SearchTransformsResponse SearchTransforms(BizTalkEnvironmentSetting setting, SearchArtifactQueryRequest query)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);
            SearchArtifactBusinessService asb = new SearchArtifactBusinessService(setting);
            // A null query throws on query.maxMatches.
            return asb.SearchTransforms(query, query.maxMatches);
        }

        /// <summary>
        /// This method is used to search for Applications
        /// This is the Rest equivalent of SOAP SearchBizTalkApplications method
        /// </summary>
        public static SearchBizTalkApplicationsResponse SearchBizTalkApplications(BizTalkEnvironmentSetting setting, SearchArtifactQueryRequest query)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);
            SearchArtifactBusinessService asb = new SearchArtifactBusinessService(setting);
            // A null query throws on query.maxMatches.
            return asb.SearchBizTalkApplications(query, query.maxMatches);
        }

        #endregion

        #region Statistics

        /// <summary>
        /// This method returns SendPorts Statistics like receive pipeline, transform utilized, worklow statistics etc... This is the Rest equivalent of SOAP GetSendPortsStatistics method
        /// </summary>
        public static GetSendPortsStatisticsResponse GetSendPortsStatistics(string environmentId, string applicationName)
        {
            return GetBizTalkApplicationService(environmentId, applicationName).GetSendPortsStatistics();
        }

        /// <summary>
        /// This method returns ReceiveLocations Statistics like receive pipeline, transform utilized, worklow statistics etc... This is the Rest equivalent of SOAP GetReceiveLocationsStatistics method
        /// </summary>
        public static GetReceiveLocationsStatisticsResponse GetReceiveLocationsStatistics(string environmentId, string applicationName)
        {
            return GetBizTalkApplicationService(environmentId, applicationName).GetReceiveLocationsStatistics();
        }

        /// <summary>
        /// This method returns orchestraitons Statistics like binded disabled sendports, binded stopped ports etc... This is the Rest equivalent of SOAP GetOrchestrationsStatistics
        /// </summary>
        public static GetOrchestrationsStatisticsResponse GetOrchestrationsStatistics(string environmentId, string applicationName)
        {
            return GetBizTalkApplicationService(environmentId, applicationName).GetOrchestrationsStatistics();
        }

        /// <summary>
        /// This method returns SendPortGroups Statistics. This is the Rest equivalent of SOAP GetSendPortGroupsStatistics
        /// </summary>
        public static GetSendPortGroupsStatisticsResponse GetSendPortGroupsStatistics(string environmentId, string applicationName)
        {
            return GetBizTalkApplicationService(environmentId, applicationName).GetSendPortGroupsStatistics();
        }
        #endregion
    }
}
