/*
 * Serves the read, status-change and statistics calls for one BizTalk application, or for the
 * whole group when no application name is given, on behalf of a REST facade. Each public method
 * runs the authorization check for its own operation before any catalog or database access, then
 * delegates. Catalog objects come from ExplorerOMManager, status changes go through
 * ArtifactsOperation and are audited with GovernanceHelper, and pipeline and adapter configuration
 * is read as XML straight from the management database with DatabaseManager. The three fields set
 * in the constructor are the only shared state. The one cross-call state is the process-wide
 * MemoryCache, which holds adapter property lists when the cache flag is on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Caching;
using System.Xml.Linq;
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Managers.ExplorerOM;
using Zalvofen.RenreTro.BusinessService.Managers.Wmi;
using Zalvofen.RenreTro.BusinessService.Utility;
using OrchestrationStatus = Zalvofen.RenreTro.BusinessService.EntityObjects.OrchestrationStatus;
using PortStatus = Zalvofen.RenreTro.BusinessService.EntityObjects.PortStatus;

namespace Zalvofen.RenreTro.BusinessService.Main
{
    /// <summary>
    /// One BizTalk application of one environment: its ports, orchestrations, schemas, maps,
    /// pipelines, resources and rule policies, the status changes of its artifacts, and their
    /// statistics. Every operation checks the caller's roles and licence first (ApiSecurityHelper)
    /// and then reads the catalog through ExplorerOM (ExplorerOMManager, ArtifactsOperation) or the
    /// management database.
    /// </summary>
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class BizTalkApplicationBusinessService
    {
        /// <summary>
        /// Absolute lifetime of a cached adapter property list: an entry stored at 10:00 is served
        /// until 10:05 even if the database changes in between.
        /// </summary>
        private const int CacheMinutes = 5;

        /// <summary>
        /// Supplies the management database instance and name used by every query and cache key,
        /// and is handed to every manager and helper this class creates.
        /// </summary>
        private readonly BizTalkEnvironmentSetting settings;
        /// <summary>
        /// Null or empty makes the ReadSendPorts, ReadReceivePorts and ReadOrchestrations helpers
        /// read the whole group, while the other calls pass it on unchanged.
        /// </summary>
        private readonly string applicationName;
        /// <summary>
        /// When false, the memory cache is neither read nor written, so every adapter property
        /// request queries the database.
        /// </summary>
        private readonly bool isCacheType;

        /// <summary>
        /// The environment comes from the request context. isCacheType (set by the REST facade for
        /// the GetAll*AdapterProperties calls) lets the adapter properties be served from the memory
        /// cache.
        /// </summary>
        public BizTalkApplicationBusinessService(BizTalkApplicationServiceRequest request, bool? isCacheType = null)
        {
            // The request and its context must both be non-null, or construction fails with a
            // NullReferenceException before any operation can run.
            this.settings = request.context.environmentSettings;
            this.applicationName = request.applicationName;
            // An omitted or null flag means no caching.
            this.isCacheType = isCacheType ?? false;
        }

        #region Artifacts

        public GetBizTalkApplicationResponse GetBizTalkApplication()
        {
            // The check comes before the manager is created, so a refused caller causes no catalog
            // access.
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetBizTalkApplication);
            return new GetBizTalkApplicationResponse { success = true, application = new ExplorerOMManager(settings).GetBizTalkApplication(applicationName) };
        }

        public GetSendPortsResponse GetSendPorts()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetSendPorts);
            // Goes through ReadSendPorts, so an empty application name returns every send port in
            // the group.
            return new GetSendPortsResponse { success = true, sendPorts = ReadSendPorts() };
        }

        public GetSendPortGroupsResponse GetSendPortGroups()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetSendPortGroups);
            // Unlike send ports, receive ports and orchestrations, the application name is passed
            // as is, with no group-wide fallback for an empty name.
            return new GetSendPortGroupsResponse { success = true, sendPortGroups = new ExplorerOMManager(settings).GetSendPortGroups(applicationName) };
        }

        public GetOrchestrationsResponse GetOrchestrations()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetOrchestrations);
            return new GetOrchestrationsResponse { success = true, orchestrations = ReadOrchestrations() };
        }

        public GetReceivePortsResponse GetReceivePorts()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetReceivePorts);
            return new GetReceivePortsResponse { success = true, receivePorts = ReadReceivePorts() };
        }

        public GetSchemasResponse GetSchemas()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetSchemas);
            return new GetSchemasResponse { success = true, schemas = new ExplorerOMManager(settings).GetSchemas(applicationName) };
        }

        public GetSchemaXmlContentResponse GetSchemaXmlContent(string schemaName, string schemaAssemblyFullName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetSchemaXmlContent);
            // Neither the application name nor any other field of the service is used here. The
            // schema is located only by its name and assembly full name.
            return new GetSchemaXmlContentResponse { success = true, schemaXmlContent = new ExplorerOMManager(settings).GetSchemaXmlContent(schemaName, schemaAssemblyFullName) };
        }

        public GetTransformsResponse GetTransforms()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetTransforms);
            return new GetTransformsResponse { success = true, transforms = new ExplorerOMManager(settings).GetTransorms(applicationName) };
        }

        public GetPipelinesResponse GetPipelines()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetPipelines);
            return new GetPipelinesResponse { success = true, pipelines = new ExplorerOMManager(settings).GetPipelines(applicationName) };
        }

        /// <summary>
        /// The host instances (WMI) of the hosts that the application's orchestrations, send
        /// handlers and receive handlers run in.
        /// </summary>
        public GetHostInstancesResponse GetHostInstances()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetHostInstances);
            // The host names used by the application come from the catalog, and the host instances
            // come from WMI. The two are joined in the next steps.
            var hostNames = new ExplorerOMManager(settings).GetHostNames(applicationName);
            var hostInstances = new BizTalkHostInstances();
            // Names are compared case-insensitively. For example, a WMI instance of host "btshost"
            // matches a catalog name "BTSHost". Instances of hosts the application does not use
            // are dropped.
            hostInstances.AddRange(BizTalkGeneral.GetBizTalkHostInstances(settings).Where(h => hostNames.Contains(h.hostName, StringComparer.OrdinalIgnoreCase)));
            return new GetHostInstancesResponse { success = true, hostInstances = hostInstances };
        }

        /// <summary>
        /// The stages and components of the per-instance pipeline configuration of a send port or
        /// a receive location (management database), for the pipeline named.
        /// </summary>
        public GetPipelineComponentStagesResponse GetPipelineComponentStages(string portName, PipelinePortType portType, PipelineDataType pipelineDataType, string fullyQualifiedPipelineName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetPipelineComponentStages);
            // Only the port name and the two enums reach the query. The pipeline name parameter
            // does not take part in selecting the data.
            return new GetPipelineComponentStagesResponse { success = true, pipelineComponentStages = ReadPipelineComponentStages(portName, portType, pipelineDataType) };
        }

        private PipelineComponentStages ReadPipelineComponentStages(string portName, PipelinePortType portType, PipelineDataType pipelineDataType)
        {
            // The two enums name the artifact kind (send port or receive location) and which of its
            // two pipelines (send or receive) is read.
            bool isReceiveLocation = portType == PipelinePortType.ReceiveLocation;
            // PipelineDataType.Send selects the send pipeline column. Any other value selects the
            // receive pipeline column.
            bool isSendPipeline = pipelineDataType == PipelineDataType.Send;
            // Only the column name is spliced into the text, and it always comes from one of four
            // fixed literals. The port name is bound as a parameter. NOLOCK reads without taking
            // shared locks, so uncommitted data can be seen.
            var command = new SqlCommand(isReceiveLocation
                ? "SELECT " + (isSendPipeline ? "l.SendPipelineData" : "l.ReceivePipelineData") + " FROM adm_ReceiveLocation l WITH (NOLOCK) WHERE l.Name = @portName"
                : "SELECT " + (isSendPipeline ? "p.nvcSendPipelineData" : "p.nvcReceivePipelineData") + " FROM bts_sendport p WITH (NOLOCK) WHERE p.nvcName = @portName");
            // The artifact is matched by name alone, without the application name.
            command.Parameters.AddWithValue("@portName", portName);
            // A missing row or a NULL column converts to an empty string, which the check below
            // turns into an empty result.
            string pipelineData = Convert.ToString(new DatabaseManager().ExecuteScalar(settings.mgmtDbSqlInstanceName, settings.mgmtDbName, command));

            var stages = new PipelineComponentStages();
            // No stored configuration gives an empty collection, not an exception. Text that is
            // not well-formed XML makes XElement.Parse throw.
            if (!string.IsNullOrWhiteSpace(pipelineData))
            {
                // Sequences are 1-based. Stages are numbered in document order and components
                // restart at 1 within each stage.
                long stageSequence = 0;
                // Matching is on the local name, so "Stage" elements are found at any depth and in
                // any XML namespace.
                foreach (var stage in XElement.Parse(pipelineData).Descendants().Where(e => e.Name.LocalName == "Stage"))
                {
                    stageSequence++;
                    long componentSequence = 0;
                    // Components are also taken from any depth below the stage, not only from its
                    // direct children.
                    foreach (var component in stage.Descendants().Where(e => e.Name.LocalName == "Component"))
                    {
                        componentSequence++;
                        // One row is added per component, not per stage. For example, stages A
                        // (two components) and B (one) give (A,1,c1,1), (A,1,c2,2), (B,2,c3,1). A
                        // stage without components adds no row but still advances stageSequence.
                        stages.Add(new PipelineComponentStage
                        {
                            stageName = (string)stage.Attribute("CategoryId"),
                            stageSequence = stageSequence,
                            componentName = (string)component.Attribute("Name"),
                            componentSequence = componentSequence
                        });
                    }
                }
            }
            return stages;
        }

        public GetSendAdapterPropertiesResponse GetSendAdapterProperties(string sendPortName, SendPortTransportType sendPortTransport)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetSendAdapterProperties);
            // Returns the same data as GetAllSendAdapterProperties. The two differ only in the
            // operation authorized. Whether the cache is used depends on the constructor flag, not
            // on which method is called.
            return new GetSendAdapterPropertiesResponse { success = true, adapterProperties = ReadSendAdapterProperties(sendPortName, sendPortTransport) };
        }

        public GetSendAdapterPropertiesResponse GetAllSendAdapterProperties(string sendPortName, SendPortTransportType sendPortTransport)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetAllSendAdapterProperties);
            // Same read as GetSendAdapterProperties, checked against its own operation.
            return new GetSendAdapterPropertiesResponse { success = true, adapterProperties = ReadSendAdapterProperties(sendPortName, sendPortTransport) };
        }

        public GetReceiveLocationAdapterPropertiesResponse GetReceiveLocationAdapterProperties(string receivePortName, string receiveLocationName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetReceiveLocationAdapterProperties);
            // Returns the same data as GetAllReceiveLocationAdapterProperties. The two differ only
            // in the operation that is authorized.
            return new GetReceiveLocationAdapterPropertiesResponse { success = true, adapterProperties = ReadReceiveLocationAdapterProperties(receivePortName, receiveLocationName) };
        }

        public GetReceiveLocationAdapterPropertiesResponse GetAllReceiveLocationAdapterProperties(string receivePortName, string receiveLocationName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetAllReceiveLocationAdapterProperties);
            return new GetReceiveLocationAdapterPropertiesResponse { success = true, adapterProperties = ReadReceiveLocationAdapterProperties(receivePortName, receiveLocationName) };
        }

        /// <summary>
        /// The BizTalk assemblies deployed in the application, as ExplorerOM lists them.
        /// </summary>
        public GetBizTalkApplicationResourcesResponse GetBizTalkApplicationResources()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetBizTalkApplicationResources);
            // Opens its own catalog explorer on the management database named in the settings
            // instead of going through ExplorerOMManager.
            var catalog = new Microsoft.BizTalk.ExplorerOM.BtsCatalogExplorer
            {
                ConnectionString = new DatabaseManager().ConstructConnectionString(settings.mgmtDbSqlInstanceName, settings.mgmtDbName)
            };
            // The application is looked up by name. A name that is not found gives null, which is
            // reported as an exception rather than an empty list.
            var application = catalog.Applications[applicationName];
            if (application == null)
            {
                throw new Exception(string.Format("Cannot retrieve BizTalk Application detail for application {0} via ExplorerOM.", applicationName));
            }

            var resources = new BizTalkApplicationResources();
            // Only BizTalk assemblies are listed. Other resource kinds of the application do not
            // appear in the result.
            foreach (Microsoft.BizTalk.ExplorerOM.BtsAssembly assembly in application.Assemblies)
            {
                // luid holds the assembly display name and name holds its short name. The file
                // type is the same fixed string for every entry.
                resources.Add(new BizTalkApplicationResource
                {
                    luid = assembly.DisplayName,
                    name = assembly.Name,
                    fileType = "System.BizTalk:BizTalkAssembly"
                });
            }
            return new GetBizTalkApplicationResourcesResponse { success = true, resources = resources };
        }

        public GetRulePoliciesResponse GetRulePolicies()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetRulePolicies);
            return new GetRulePoliciesResponse { success = true, rulePolicies = new ExplorerOMManager(settings).GetRulePolicies(applicationName) };
        }

        public GetSendPortResponse GetSendPort(string sendPortName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetSendPort);
            return new GetSendPortResponse { success = true, sendPort = new ExplorerOMManager(settings).GetSendPort(applicationName, sendPortName) };
        }

        public GetSendPortGroupResponse GetSendPortGroup(string sendPortGroupName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetSendPortGroup);
            return new GetSendPortGroupResponse { success = true, sendPortGroup = new ExplorerOMManager(settings).GetSendPortGroup(applicationName, sendPortGroupName) };
        }

        public GetOrchestrationResponse GetOrchestration(string orchestrationName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetOrchestration);
            return new GetOrchestrationResponse { success = true, orchestration = new ExplorerOMManager(settings).GetOrchestration(applicationName, orchestrationName) };
        }

        public GetReceivePortResponse GetReceivePort(string receivePortName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetReceivePort);
            return new GetReceivePortResponse { success = true, receivePort = new ExplorerOMManager(settings).GetReceivePort(applicationName, receivePortName) };
        }

        public GetReceiveLocationResponse GetReceiveLocation(string receivePortName, string receiveLocationName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetReceiveLocation);
            return new GetReceiveLocationResponse { success = true, receiveLocation = new ExplorerOMManager(settings).GetReceiveLocation(applicationName, receivePortName, receiveLocationName) };
        }

        public GetSchemaResponse GetSchema(string schemaName, string assemblyName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetSchema);
            return new GetSchemaResponse { success = true, schema = new ExplorerOMManager(settings).GetSchema(applicationName, schemaName, assemblyName) };
        }

        public GetTransformResponse GetTransform(string transformName, string assemblyName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetTransform);
            return new GetTransformResponse { success = true, transform = new ExplorerOMManager(settings).GetTransform(applicationName, transformName, assemblyName) };
        }

        public GetPipelineResponse GetPipeline(string pipelineName, string assemblyName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetPipeline);
            return new GetPipelineResponse { success = true, pipeline = new ExplorerOMManager(settings).GetPipeline(applicationName, pipelineName, assemblyName) };
        }

        #endregion

        #region Operations

        /// <summary>
        /// Start, Stop, Enlist and Unenlist change the ports in the catalog; SetIgnoreMonitoring and
        /// ReleaseIgnoreMonitoring change only the monitoring flag. Each port changed is audited.
        /// </summary>
        public ChangeSendPortStatusResponse ChangeSendPortStatus(SendPortCollection sendPorts, SendPortOperation operation)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.ChangeSendPortStatus);
            // The batch is handed over whole. The returned collection, not the input, drives the
            // auditing below.
            var artifactsOperation = new ArtifactsOperation(settings);
            // The two monitoring operations only toggle the monitoring flag, while every other
            // value changes the artifact's state in the catalog.
            var result = operation == SendPortOperation.SetIgnoreMonitoring || operation == SendPortOperation.ReleaseIgnoreMonitoring
                ? artifactsOperation.ChangeSendPortIgnoreMonitoring(sendPorts, operation)
                : artifactsOperation.ChangeSendPortStatus(sendPorts, operation);

            var governanceHelper = new GovernanceHelper(settings);
            // Auditing starts only after the whole batch has been changed. If the change throws,
            // nothing is audited.
            foreach (var sendPort in result)
            {
                // An artifact that carries no application name is audited under this service's
                // application name, which may itself be empty.
                governanceHelper.AuditApplicationOperation(sendPort.applicationName ?? applicationName, sendPort.name, operation);
            }
            return new ChangeSendPortStatusResponse { success = true, sendPorts = result };
        }

        public ChangeOrchestrationStatusResponse ChangeOrchestrationStatus(OrchestrationCollection orchestrations, OrchestrationOperation operation)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.ChangeOrchestrationStatus);
            // Same pattern as ChangeSendPortStatus: dispatch on the monitoring operations, then
            // one audit entry per returned orchestration.
            var artifactsOperation = new ArtifactsOperation(settings);
            var result = operation == OrchestrationOperation.SetIgnoreMonitoring || operation == OrchestrationOperation.ReleaseIgnoreMonitoring
                ? artifactsOperation.ChangeOrchestrationIgnoreMonitoring(orchestrations, operation)
                : artifactsOperation.ChangeOrchestrationStatus(orchestrations, operation);

            var governanceHelper = new GovernanceHelper(settings);
            foreach (var orchestration in result)
            {
                // Falls back to the service's application name when the orchestration has none.
                governanceHelper.AuditApplicationOperation(orchestration.applicationName ?? applicationName, orchestration.name, operation);
            }
            return new ChangeOrchestrationStatusResponse { success = true, orchestrations = result };
        }

        public ChangeReceiveLocationStatusResponse ChangeReceiveLocationStatus(ReceiveLocationCollection receiveLocations, ReceiveLocationOperation operation)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.ChangeReceiveLocationStatus);
            // Same dispatch and audit pattern as the send port and orchestration changes.
            var artifactsOperation = new ArtifactsOperation(settings);
            var result = operation == ReceiveLocationOperation.SetIgnoreMonitoring || operation == ReceiveLocationOperation.ReleaseIgnoreMonitoring
                ? artifactsOperation.ChangeReceiveLocationIgnoreMonitoring(receiveLocations, operation)
                : artifactsOperation.ChangeReceiveLocationStatus(receiveLocations, operation);

            var governanceHelper = new GovernanceHelper(settings);
            foreach (var receiveLocation in result)
            {
                governanceHelper.AuditApplicationOperation(receiveLocation.applicationName ?? applicationName, receiveLocation.name, operation);
            }
            return new ChangeReceiveLocationStatusResponse { success = true, receiveLocations = result };
        }

        public ChangeSendPortGroupStatusResponse ChangeSendPortGroupStatus(SendPortGroupCollection sendPortGroups, SendPortGroupOperation operation)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.ChangeSendPortGroupStatus);
            // Same dispatch and audit pattern, applied to send port groups.
            var artifactsOperation = new ArtifactsOperation(settings);
            var result = operation == SendPortGroupOperation.SetIgnoreMonitoring || operation == SendPortGroupOperation.ReleaseIgnoreMonitoring
                ? artifactsOperation.ChangeSendPortGroupIgnoreMonitoring(sendPortGroups, operation)
                : artifactsOperation.ChangeSendPortGroupStatus(sendPortGroups, operation);

            var governanceHelper = new GovernanceHelper(settings);
            foreach (var sendPortGroup in result)
            {
                governanceHelper.AuditApplicationOperation(sendPortGroup.applicationName ?? applicationName, sendPortGroup.name, operation);
            }
            return new ChangeSendPortGroupStatusResponse { success = true, sendPortGroups = result };
        }

        #endregion

        #region Statistics

        /// <summary>
        /// Bound (unenlisted) ports count as unenlisted.
        /// </summary>
        public GetSendPortsStatisticsResponse GetSendPortsStatistics()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetSendPortsStatistics);
            // Group-wide when the application name is empty. A status other than Started, Stopped
            // or Bound is counted only in total. For example, 3 started, 1 stopped and 2 bound
            // gives 3/1/2 with total 6.
            var sendPorts = ReadSendPorts();
            return new GetSendPortsStatisticsResponse
            {
                success = true,
                sendPortsStatistics = new SendPortsStatistics
                {
                    started = sendPorts.Count(p => p.status == PortStatus.Started),
                    stopped = sendPorts.Count(p => p.status == PortStatus.Stopped),
                    unenlisted = sendPorts.Count(p => p.status == PortStatus.Bound),
                    total = sendPorts.Count
                }
            };
        }

        public GetReceiveLocationsStatisticsResponse GetReceiveLocationsStatistics()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetReceiveLocationsStatistics);
            // Ports with a null location list are skipped, and the locations of all other ports
            // are flattened into one list, so total counts locations, not ports.
            var receiveLocations = ReadReceivePorts().Where(p => p.receiveLocations != null).SelectMany(p => p.receiveLocations).ToList();
            return new GetReceiveLocationsStatisticsResponse
            {
                success = true,
                receiveLocationsStatistics = new ReceiveLocationsStatistics
                {
                    enabled = receiveLocations.Count(l => l.isEnabled),
                    disabled = receiveLocations.Count(l => !l.isEnabled),
                    total = receiveLocations.Count
                }
            };
        }

        /// <summary>
        /// Enlisted (bound) orchestrations count as stopped, unbound ones as unenlisted.
        /// </summary>
        public GetOrchestrationsStatisticsResponse GetOrchestrationsStatistics()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetOrchestrationsStatistics);
            var orchestrations = ReadOrchestrations();
            return new GetOrchestrationsStatisticsResponse
            {
                success = true,
                orchestrationsStatistics = new OrchestrationsStatistics
                {
                    started = orchestrations.Count(o => o.status == OrchestrationStatus.Started),
                    stopped = orchestrations.Count(o => o.status == OrchestrationStatus.Stopped || o.status == OrchestrationStatus.Bound),
                    unenlisted = orchestrations.Count(o => o.status == OrchestrationStatus.Unbound),
                    total = orchestrations.Count
                }
            };
        }

        public GetSendPortGroupsStatisticsResponse GetSendPortGroupsStatistics()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkApplicationServiceOperation.GetSendPortGroupsStatistics);
            // Always scoped to the application name as given. Status counting follows the same
            // rule as send ports.
            var sendPortGroups = new ExplorerOMManager(settings).GetSendPortGroups(applicationName);
            return new GetSendPortGroupsStatisticsResponse
            {
                success = true,
                sendPortGroupsStatistics = new SendPortGroupsStatistics
                {
                    started = sendPortGroups.Count(g => g.status == PortStatus.Started),
                    stopped = sendPortGroups.Count(g => g.status == PortStatus.Stopped),
                    unenlisted = sendPortGroups.Count(g => g.status == PortStatus.Bound),
                    total = sendPortGroups.Count
                }
            };
        }

        #endregion

        #region Private helpers

        /// <summary>
        /// Without an application name the artifacts of the whole group are read.
        /// </summary>
        private SendPortCollection ReadSendPorts()
        {
            var manager = new ExplorerOMManager(settings);
            // Null and empty are treated alike. Whitespace counts as a name and is passed to the
            // per-application call.
            return string.IsNullOrEmpty(applicationName) ? manager.GetSendPorts() : manager.GetSendPorts(applicationName);
        }

        private ReceivePortCollection ReadReceivePorts()
        {
            var manager = new ExplorerOMManager(settings);
            return string.IsNullOrEmpty(applicationName) ? manager.GetReceivePorts() : manager.GetReceivePorts(applicationName);
        }

        private OrchestrationCollection ReadOrchestrations()
        {
            var manager = new ExplorerOMManager(settings);
            return string.IsNullOrEmpty(applicationName) ? manager.GetOrchestrations() : manager.GetOrchestrations(applicationName);
        }

        /// <summary>
        /// The adapter configuration (TransportTypeData) of the send port's primary or secondary
        /// transport in the management database.
        /// </summary>
        private NameValueList ReadSendAdapterProperties(string sendPortName, SendPortTransportType sendPortTransport)
        {
            // Primary selects the row with bIsPrimary true. Any other transport value selects the
            // row with bIsPrimary false.
            bool isPrimary = sendPortTransport == SendPortTransportType.Primary;
            // The port name and primary flag become part of the cache key, so primary and
            // secondary transports are cached separately.
            return ReadAdapterProperties("SendAdapter", new object[] { sendPortName, isPrimary }, () =>
            {
                // The factory is only invoked on a cache miss. The port is matched by name across
                // the group, and the transport row is matched by the primary flag.
                var command = new SqlCommand("SELECT t.nvcTransportTypeData FROM bts_sendport_transport t WITH (NOLOCK) " +
                                             "JOIN bts_sendport p WITH (NOLOCK) ON p.nID = t.nSendPortID WHERE p.nvcName = @sendPortName AND t.bIsPrimary = @isPrimary");
                command.Parameters.AddWithValue("@sendPortName", sendPortName);
                command.Parameters.AddWithValue("@isPrimary", isPrimary);
                return command;
            });
        }

        /// <summary>
        /// The adapter configuration (CustomCfg) of the receive location in the management database.
        /// </summary>
        private NameValueList ReadReceiveLocationAdapterProperties(string receivePortName, string receiveLocationName)
        {
            // The receive port and location names together form the cache key, so equal location
            // names under different ports do not collide.
            return ReadAdapterProperties("ReceiveLocationAdapter", new object[] { receivePortName, receiveLocationName }, () =>
            {
                // The receive location is matched by its own name within the named receive port.
                var command = new SqlCommand("SELECT l.CustomCfg FROM adm_ReceiveLocation l WITH (NOLOCK) " +
                                             "JOIN bts_receiveport p WITH (NOLOCK) ON p.nID = l.ReceivePortId WHERE p.nvcName = @receivePortName AND l.Name = @receiveLocationName");
                command.Parameters.AddWithValue("@receivePortName", receivePortName);
                command.Parameters.AddWithValue("@receiveLocationName", receiveLocationName);
                return command;
            });
        }

        /// <summary>
        /// Each child of the adapter's CustomProps element is one property (element name, text). With
        /// the cache flag the list is kept in the memory cache for a few minutes.
        /// </summary>
        private NameValueList ReadAdapterProperties(string kind, object[] arguments, Func<SqlCommand> createCommand)
        {
            // For example, a send port "P1" primary on SQL01/MgmtDb gives "<full type
            // name>::SendAdapter{}(SQL01,MgmtDb,P1,True)". The key includes the database, so
            // different environments never share an entry.
            string cacheKey = string.Format("{0}::{1}{{}}({2},{3},{4})", GetType().FullName, kind, settings.mgmtDbSqlInstanceName, settings.mgmtDbName, string.Join(",", arguments));
            // A missing key, or an entry of another type, falls through to the database. A hit
            // returns the same list object that is stored in the cache.
            if (isCacheType && MemoryCache.Default.Get(cacheKey) is NameValueList cached)
            {
                return cached;
            }

            // A missing row or NULL column yields no text, and so an empty property list.
            string adapterData = Convert.ToString(new DatabaseManager().ExecuteScalar(settings.mgmtDbSqlInstanceName, settings.mgmtDbName, createCommand()));
            var properties = new NameValueList();
            if (!string.IsNullOrWhiteSpace(adapterData))
            {
                // Each direct child of the root element becomes one pair. The key is the local
                // element name, with any namespace dropped, and the value is the element's
                // concatenated descendant text. Nested markup is flattened.
                properties.AddRange(XElement.Parse(adapterData).Elements().Select(e => new NameValue { PropKey = e.Name.LocalName, PropValue = e.Value }));
            }

            // Empty lists are cached too, so a configuration added later is not seen until the
            // entry expires.
            if (isCacheType)
            {
                // Set replaces any existing entry for the key. The expiry is absolute and is not
                // extended by later reads.
                MemoryCache.Default.Set(cacheKey, properties, DateTimeOffset.Now.AddMinutes(CacheMinutes));
            }
            return properties;
        }

        #endregion
    }
}
