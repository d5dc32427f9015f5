/*
 * Reads BizTalk configuration through ExplorerOM's BtsCatalogExplorer and copies it into this
 * service's own entity objects. Public Get methods find an application or artifact by name in the
 * catalog, then pass the ExplorerOM objects to private Map helpers. The helpers nest: an
 * orchestration maps its bound ports, a port maps its locations, pipelines and transforms, and
 * enums and tracking flags go through ConvertExplorerOMEnum and ConvertExplorerOMType. One
 * management-database connection string, built in the constructor, serves both the catalog
 * explorer and the SQL that MapReceiveLocation runs for recurrence schedules. The Basic variants
 * copy fewer fields and run no SQL.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PortStatus = Zalvofen.RenreTro.BusinessService.EntityObjects.PortStatus;
using OrchestrationStatus = Zalvofen.RenreTro.BusinessService.EntityObjects.OrchestrationStatus;

namespace Zalvofen.RenreTro.BusinessService.Managers.ExplorerOM
{
    /// <summary>
    /// Each instance is bound to one environment's management database. Every Get call builds new
    /// entity objects from the catalog, so callers can change the results without affecting later
    /// calls.
    /// </summary>
    internal class ExplorerOMManager
    {
        #region Private fields
        /// <summary>
        /// Environment settings passed to BizTalkMgmtDb and to every BizTalkApplication built here.
        /// Suspended-instance queries therefore read the same environment as the catalog.
        /// </summary>
        private readonly BizTalkEnvironmentSetting setting;
        /// <summary>
        /// Catalog explorer opened on the management database. Every Applications, SendPorts,
        /// ReceivePorts and Schemas lookup in this class reads through this one instance.
        /// </summary>
        private readonly Microsoft.BizTalk.ExplorerOM.BtsCatalogExplorer btsCatalogExplorer;
        #endregion Private fields

        /// <summary>
        /// Management database connection string. The constructor sets it once, and
        /// MapReceiveLocation reuses it for its direct SQL query, so that query and the catalog
        /// read the same database.
        /// </summary>
        private readonly string connectionString = string.Empty;
        #region Constructor
        internal ExplorerOMManager(BizTalkEnvironmentSetting setting)
        {
            // The connection string is built from the setting's management instance and database
            // names before the explorer is created, because the explorer's ConnectionString is
            // assigned from it in the initializer below.
            DatabaseManager databasemanager = new DatabaseManager();
            connectionString = databasemanager.ConstructConnectionString(setting.mgmtDbSqlInstanceName, setting.mgmtDbName);
            this.setting = setting;
            btsCatalogExplorer = new Microsoft.BizTalk.ExplorerOM.BtsCatalogExplorer { ConnectionString = connectionString };
        }
        #endregion Constructor

        #region Public methods
        internal List<string> GetBizTalkApplicationNames()
        {
            // ExplorerOM collections are non-generic, so the Cast is needed before LINQ can
            // project names. Names come back in the order the catalog enumerates applications.
            return btsCatalogExplorer.Applications.Cast<Microsoft.BizTalk.ExplorerOM.Application>().Select(o => o.Name).ToList();
        }

        internal BizTalkApplicationCollection GetBizTalkApplicationsList()
        {
            // The list of applications comes from the management database. The catalog is used
            // afterwards only to add reference lists, so the set returned follows the database
            // query, not ExplorerOM's enumeration.
            var applicationCollection = new BizTalkApplicationCollection();
            var managementDb = new BizTalkMgmtDb(setting);
            // Counts are keyed by application name across all message boxes. They are fetched
            // once, so the loop does one dictionary lookup per application instead of one query
            // each.
            Dictionary<string, int> suspendedInstancesInApplication = managementDb.GetSuspendedInstancesCountForAllApplicationsInAllMessageBoxes();
        
            var userSpecifiedApplications = managementDb.GetAllBizTalkApplicationInfoInEnvironment(null);

            foreach (BizTalkApplication applicationB in userSpecifiedApplications)
            {
                // An application missing from the dictionary reports 0. With counts {App1: 3}, for
                // example, App1 gets 3 and App2 gets 0 once the null check below turns null into
                // zero.
                int? suspendedInstances = null;
                if (suspendedInstancesInApplication.ContainsKey(applicationB.name))
                {
                    suspendedInstances = suspendedInstancesInApplication[applicationB.name];
                }

                var statistics = new BizTalkApplicationStatistics
                {
                    numberOfSuspendedInstances = suspendedInstances == null ? 0 : Convert.ToInt32(suspendedInstances)
                };
                applicationB.statistics = statistics;

                // The name from the database row is used as the catalog key to reach the same
                // application's ExplorerOM object, whose reference lists are read next.
                var applicationA = btsCatalogExplorer.Applications[applicationB.name];

                var references = new BizTalkApplicationCollection();
                // References and back-references become BizTalkApplication objects holding only a
                // name and the setting. Nested references are therefore not followed, and the
                // result stays one level deep.
                references.AddRange(applicationA.References.Cast<Microsoft.BizTalk.ExplorerOM.Application>().Select(reference => new BizTalkApplication(reference.Name, setting)));
                applicationB.references = references;

                var backReferences = new BizTalkApplicationCollection();
                backReferences.AddRange(applicationA.BackReferences.Cast<Microsoft.BizTalk.ExplorerOM.Application>().Select(reference => new BizTalkApplication(reference.Name, setting)));
                applicationB.backReferences = backReferences;

                applicationCollection.Add(applicationB);
            }

            return applicationCollection;
        }

        internal BizTalkApplication GetBizTalkApplication(string applicationName)
        {
            // This lookup returns null for an unknown name. This method then throws, while
            // GetBizTalkApplicationBasic returns null for the same case.
            var applicationA = btsCatalogExplorer.Applications[applicationName];

            if (applicationA == null)
            {
                throw new Exception(string.Format("Cannot retrieve BizTalk Application detail for application {0} via ExplorerOM.", applicationName));
            }

            var managementDb = new BizTalkMgmtDb(setting);
            string timeLastInstanceSuspended;
            // Returns the suspended count for this one application and, through the out parameter,
            // the time of the last suspended instance. The Basic mapping has neither and reports
            // 0.
            var numberSuspendedInstances = managementDb.GetSuspendedInstancesCountInAllMessageBoxes(applicationName, out timeLastInstanceSuspended);

#pragma warning disable 618
            // Builds the same field set as MapBizTalkApplicationBasic, except that the statistics
            // come from the live message box query and include the last suspension time.
            var applicationB = new BizTalkApplication(applicationA.Name, setting)
            {
                name = applicationA.Name,
                description = applicationA.Description,
                status = ConvertExplorerOMEnum(applicationA.Status),
                isConfigured = applicationA.IsConfigured,
                isDefault = applicationA.IsDefaultApplication,
                isSystem = applicationA.IsSystem,
                references = MapApplications(applicationA.References, setting),
                backReferences = MapApplications(applicationA.BackReferences, setting),
                statistics = new BizTalkApplicationStatistics { numberOfSuspendedInstances = numberSuspendedInstances, timeLastInstanceSuspended = timeLastInstanceSuspended }
            };
#pragma warning restore 618

            return applicationB;
        }
        
        internal BizTalkApplication GetBizTalkApplicationBasic(string applicationName)
        {
            // A name the catalog does not know gives null instead of an exception. When found,
            // statistics always show 0 suspended instances because null is passed as the count.
            var applicationA = btsCatalogExplorer.Applications[applicationName];

            if (applicationA != null)
            {
                var applicationB = MapBizTalkApplicationBasic(applicationA, null);
                
                return applicationB;
            }

            return null;
        }

        internal SendPortCollection GetSendPorts(string applicationName)
        {
            var applicationA = btsCatalogExplorer.Applications[applicationName];
            // Maps every send port of the application in full, including transforms, transports,
            // pipelines, tracking and schedule flags, and stamps each one with the requested
            // application name.
            return MapSendPorts(applicationName, applicationA.SendPorts);
        }

        internal SendPortGroupCollection GetSendPortGroups(string applicationName)
        {
            var applicationA = btsCatalogExplorer.Applications[applicationName];
            // Each group's member send ports are mapped in full under the same application name.
            return MapSendPortGroups(applicationName,applicationA.SendPortGroups);
        }

        internal ReceivePortCollection GetReceivePorts(string applicationName)
        {
            var applicationA = btsCatalogExplorer.Applications[applicationName];
            // Each receive port is mapped in full. MapReceiveLocation runs one SQL query per
            // location, so the cost grows with the number of receive locations in the application.
            return MapReceivePorts(applicationName,applicationA.ReceivePorts);
        }

        internal OrchestrationCollection GetOrchestrations(string applicationName)
        {
            var applicationA = btsCatalogExplorer.Applications[applicationName];
            // Full orchestration mapping also maps every bound receive port, send port and send
            // port group. One call can therefore pull most of an application's port configuration
            // and run the location queries too.
            return MapOrchestrations(applicationName,applicationA.Orchestrations);
        }

        internal SchemaCollection GetSchemas(string applicationName)
        {
            var applicationA = btsCatalogExplorer.Applications[applicationName];
            // Schemas are mapped with their properties and tracked-property names. Each one is
            // stamped with the requested application name.
            return MapSchemas(applicationName, applicationA.Schemas);
        }

        internal string GetSchemaXmlContent(string schemaName, string schemaAssemblyFullName)
        {
            // The lookup is catalog-wide and keyed by both the schema name and the assembly full
            // name, so the application does not take part in finding the schema.
            var schema = btsCatalogExplorer.Schemas[schemaName,schemaAssemblyFullName];

            if (schema == null)
            {
                throw new Exception("Cannot locate the schema with provide schema name and assembly name");
            }

            // Returns the schema's XML text exactly as the catalog holds it, with no parsing or
            // reformatting.
            return schema.XmlContent;
        }

        internal TransformsCollection GetTransorms(string applicationName)
        {
            var applicationA = btsCatalogExplorer.Applications[applicationName];

            var transformCollection = new TransformsCollection();

            // When the application has no transform collection, the result is an empty
            // TransformsCollection rather than null.
            if (applicationA.Transforms != null)
            {
                foreach (Microsoft.BizTalk.ExplorerOM.Transform transformA in applicationA.Transforms)
                {
                    var transformB = MapTransform(transformA);

                    transformCollection.Add(transformB);
                }
            }

            return transformCollection;
        }

        internal PipelineCollection GetPipelines(string applicationName)
        {
            var applicationA = btsCatalogExplorer.Applications[applicationName];

            var pipelineCollection = new PipelineCollection();

            if (applicationA.Transforms != null)
            {
                foreach (Microsoft.BizTalk.ExplorerOM.Pipeline pipelineA in applicationA.Pipelines)
                {
                    // Each pipeline is stamped with the requested application name. Its name is
                    // cut to the last dotted segment by MapPipeline.
                    var pipelineB = MapPipeline(applicationName, pipelineA);

                    pipelineCollection.Add(pipelineB);
                }
            }

            return pipelineCollection;
        }

        internal BREPolicyList GetRulePolicies(string applicationName)
        {
            var applicationA = btsCatalogExplorer.Applications[applicationName];

            var rulePolicyCollection = new BREPolicyList();

            if (applicationA.Transforms != null)
            {
                foreach (Microsoft.BizTalk.ExplorerOM.Policy policyB in applicationA.Policies)
                {
                    // MapRulePolicy keeps only the name, the revisions and a deployed-or-unknown
                    // status for each policy.
                    var policyA = MapRulePolicy(applicationName, policyB);
                    rulePolicyCollection.Add(policyA);
                }
            }

            return rulePolicyCollection;
        }

        internal SendPortCollection GetSendPorts()
        {
            // Reads send ports from the catalog root rather than through an application, so every
            // port carries an empty application name.
            return MapSendPorts(string.Empty, btsCatalogExplorer.SendPorts);
        }

        internal ReceivePortCollection GetReceivePorts()
        {
            // Like the parameterless GetSendPorts, this reads from the catalog root and stamps an
            // empty application name on every receive port and its locations.
            return MapReceivePorts(string.Empty, btsCatalogExplorer.ReceivePorts);
        }

        internal OrchestrationCollection GetOrchestrations()
        {
            // Orchestrations are gathered one application at a time, unlike the parameterless port
            // methods, so each orchestration carries the name of its owning application.
            var orchestrationCollection = new OrchestrationCollection();

            foreach (Microsoft.BizTalk.ExplorerOM.Application application in btsCatalogExplorer.Applications)
            {
                orchestrationCollection.AddRange(MapOrchestrations(application.Name, application.Orchestrations));
            }

            return orchestrationCollection;
        }

        internal SendPortCollection GetSendPortsBasic()
        {
            // Basic mapping copies only the name, description, direction flags, status and primary
            // transport address. It skips transforms, pipelines, schedule checks and the
            // application name.
            var sendPortCollection = new SendPortCollection();

            foreach (Microsoft.BizTalk.ExplorerOM.SendPort sendPortB in btsCatalogExplorer.SendPorts)
            {
                var sendPortA = MapSendPortBasic(sendPortB);
                sendPortCollection.Add(sendPortA);
            }


            return sendPortCollection;
        }

        internal ReceivePortCollection GetReceivePortsBasic()
        {
            // Basic receive port mapping builds locations inline, with no schedule, handler,
            // pipeline or SQL lookups, so it stays cheap for large environments.
            var receivePortCollection = new ReceivePortCollection();

            foreach (Microsoft.BizTalk.ExplorerOM.ReceivePort receivePortA in btsCatalogExplorer.ReceivePorts)
            {
                var receivePortB = MapReceivePortBasic(receivePortA);
                receivePortCollection.Add(receivePortB);
            }

            return receivePortCollection;
        }

        internal OrchestrationCollection GetOrchestrationsBasic()
        {
            var orchestrationCollection = new OrchestrationCollection();
            // Walks every application and keeps only the name, status and description of each
            // orchestration. The owning application name is not recorded.
            foreach (Microsoft.BizTalk.ExplorerOM.Application application in btsCatalogExplorer.Applications)
            {
                foreach (Microsoft.BizTalk.ExplorerOM.BtsOrchestration orchestrationB in application.Orchestrations)
                {
                    orchestrationCollection.Add(MapOrchestrationBasic(orchestrationB));
                }
            }

            return orchestrationCollection;
        }

        internal List<string> GetHostNames(string applicationName)
        {
            // The Info log calls bracket each phase (orchestrations, send ports, receive ports),
            // so a slow or failing phase shows in the log.
            LoggingHelper.Info(LoggingArea.ExplorerOM, string.Format("ApplicationName : {0} ", applicationName));
            var staticApp = btsCatalogExplorer.Applications[applicationName];

            // Host names are collected in first-seen order: orchestration hosts first, then send
            // handler hosts of each send port (primary before secondary), then receive handler
            // hosts of each location. Contains keeps each name once.
            var hostNameList = new List<string>();

            if (staticApp == null)
            {
                // An unknown application gives an empty list rather than an exception.
                return hostNameList;
            }
            foreach (Microsoft.BizTalk.ExplorerOM.BtsOrchestration ro in staticApp.Orchestrations)
            {
                // Orchestrations without a host are skipped, so they add nothing to the list.
                if (ro.Host == null) continue;
                string roHostName = ro.Host.Name;
                if (!hostNameList.Contains(roHostName))
                {
                    hostNameList.Add(roHostName);
                }
            }
            LoggingHelper.Info(LoggingArea.ExplorerOM, "Orchestration Done");
            // Example: an orchestration on HostA, a send port with primary on HostB and secondary
            // on HostA, and a location on HostC give [HostA, HostB, HostC].
            foreach (Microsoft.BizTalk.ExplorerOM.SendPort sp in staticApp.SendPorts)
            {
                // Each transport contributes only when both its send handler and that handler's
                // host are present.
                if (sp.PrimaryTransport != null)
                {
                    if (sp.PrimaryTransport.SendHandler != null && sp.PrimaryTransport.SendHandler.Host != null)
                    {
                        string spPrimaryTransportSendHandlerHostName = sp.PrimaryTransport.SendHandler.Host.Name;
                        if (!hostNameList.Contains(spPrimaryTransportSendHandlerHostName))
                        {
                            hostNameList.Add(spPrimaryTransportSendHandlerHostName);
                        }
                    }
                }
                if (sp.SecondaryTransport != null)
                {
                    if (sp.SecondaryTransport.SendHandler != null && sp.SecondaryTransport.SendHandler.Host != null)
                    {
                        string spSecondaryTransportSendHandlerHostName = sp.SecondaryTransport.SendHandler.Host.Name;
                        if (!hostNameList.Contains(spSecondaryTransportSendHandlerHostName))
                        {
                            hostNameList.Add(spSecondaryTransportSendHandlerHostName);
                        }
                    }
                }

            }
            LoggingHelper.Info(LoggingArea.ExplorerOM, "Send Ports Done");
            foreach (Microsoft.BizTalk.ExplorerOM.ReceivePort rp in staticApp.ReceivePorts)
            {
                // Locations with no receive handler or no host are skipped by the two continue
                // statements below.
                foreach (Microsoft.BizTalk.ExplorerOM.ReceiveLocation rl in rp.ReceiveLocations)
                {
                    if (rl.ReceiveHandler == null) continue;
                    if (rl.ReceiveHandler.Host == null) continue;
                    var rlHname = rl.ReceiveHandler.Host.Name;
                    if (!hostNameList.Contains(rlHname))
                    {
                        hostNameList.Add(rlHname);
                    }
                }
            }
            LoggingHelper.Info(LoggingArea.ExplorerOM, "Receive Ports Done Done");
            return hostNameList;
        }

        internal SendPort GetSendPort(string applicationName, string sendPortName)
        {
            // Returns null when the application has no send port of that name. A found port is
            // mapped in full under the given application name.
            var sendPortA = btsCatalogExplorer.Applications[applicationName].SendPorts[sendPortName];

            if (sendPortA != null)
            {
                var sendPortB = MapSendPort(applicationName, sendPortA);

                return sendPortB;
            }

            return null;
        }


        internal SendPortGroup GetSendPortGroup(string applicationName, string sendPortGroupName)
        {
            // Returns null when the application has no send port group of that name. A found group
            // is mapped with all its member send ports.
            var sendPortGroupA = btsCatalogExplorer.Applications[applicationName].SendPortGroups[sendPortGroupName];

            if (sendPortGroupA != null)
            {
                var sendPortB = MapSendPortGroup(applicationName, sendPortGroupA);

                return sendPortB;
            }

            return null;
        }

        internal ReceivePort GetReceivePort(string applicationName, string receivePortName)
        {
            // Returns null when no receive port has that name. A found port maps all its
            // locations, each running its own recurrence query.
            var receivePortA = btsCatalogExplorer.Applications[applicationName].ReceivePorts[receivePortName];

            if (receivePortA != null)
            {
                var receivePortB = MapReceivePort(applicationName, receivePortA);

                return receivePortB;
            }

            return null;
        }

        internal ReceiveLocation GetReceiveLocation(string applicationName, string receivePortName, string receiveLocationName)
        {
            // A missing port or a missing location each give null. The port object is passed on
            // because the location takes its port name and two-way flag from it.
            var receivePortA = btsCatalogExplorer.Applications[applicationName].ReceivePorts[receivePortName];

            if (receivePortA != null)
            {
                var receiveLocationA = receivePortA.ReceiveLocations[receiveLocationName];

                if (receiveLocationA != null)
                {
                    var receiveLocationB = MapReceiveLocation(applicationName, receivePortA, receiveLocationA);

                    return receiveLocationB;
                }

                return null;
            }

            return null;
        }

        internal Transform GetTransform(string applicationName, string transformName, string assemblyFullName)
        {
            // Transforms are keyed by full name and assembly full name within the application.
            // Null means no such pair exists there.
            var transformA = btsCatalogExplorer.Applications[applicationName].Transforms[transformName, assemblyFullName];
            if (transformA != null)
            {
                return MapTransform(transformA);
            }

            return null;
        }

        internal Pipeline GetPipeline(string applicationName, string pipelineName, string assemblyFullName)
        {
            var pipelineA = btsCatalogExplorer.Applications[applicationName].Pipelines[pipelineName, assemblyFullName];
            if (pipelineA != null)
            {
                var pipeline = MapPipeline(applicationName, pipelineA);

                return pipeline;
            }

            return null;
        }

        internal BizTalkOrchestration GetOrchestration(string applicationName, string orchestrationName)
        {
            // Returns null when the application has no such orchestration. A found one is mapped
            // with its host, ports, port types and tracking flags.
            var orchestrationA = btsCatalogExplorer.Applications[applicationName].Orchestrations[orchestrationName];

            if (orchestrationA != null)
            {
                var orchestrationB = MapOrchestration(applicationName, orchestrationA);

                return orchestrationB;
            }

            return null;
        }


        internal Schema GetSchema(string applicationName, string schemaName, string assemblyFullName)
        {
            // The lookup searches the whole catalog and ignores applicationName. That name is only
            // stamped onto the mapped schema.
            var schemaA = btsCatalogExplorer.Schemas[schemaName, assemblyFullName];

            if (schemaA != null)
            {
                var schemaB = MapSchema(applicationName, schemaA);

                return schemaB;
            }

            return null;
        }
        #endregion Public methods

        #region Helpers
        /// <summary>
        /// Copies the core application fields and name-only reference lists. The nullable count
        /// becomes the suspended figure: null gives 0 and 5 gives 5.
        /// </summary>
        private BizTalkApplication MapBizTalkApplicationBasic(Microsoft.BizTalk.ExplorerOM.Application applicationA, int? suspendedInstancesInApplication)
        {
#pragma warning disable 618
            var applicationB = new BizTalkApplication(applicationA.Name, setting)
            {
                name = applicationA.Name,
                description = applicationA.Description,
                status = ConvertExplorerOMEnum(applicationA.Status),
                isConfigured = applicationA.IsConfigured,
                isDefault = applicationA.IsDefaultApplication,
                isSystem = applicationA.IsSystem,
                references = MapApplications(applicationA.References, setting),
                backReferences = MapApplications(applicationA.BackReferences, setting),
                statistics = new BizTalkApplicationStatistics { numberOfSuspendedInstances = suspendedInstancesInApplication == null ? 0 : Convert.ToInt32(suspendedInstancesInApplication) }
            };
#pragma warning restore 618
            return applicationB;
        }

        private SendPortCollection MapSendPorts(string applicationName, Microsoft.BizTalk.ExplorerOM.SendPortCollection sendPortCollectionA)
        {
            var sendPortCollectionB = new SendPortCollection();

            // Each port is mapped on its own with the same application name, so ports keep their
            // enumeration order.
            foreach (Microsoft.BizTalk.ExplorerOM.SendPort sendPortA in sendPortCollectionA)
            {
                var sendPortB = MapSendPort(applicationName, sendPortA);

                sendPortCollectionB.Add(sendPortB);
            }

            return sendPortCollectionB;
        }

        private SendPort MapSendPort(string applicationName, Microsoft.BizTalk.ExplorerOM.SendPort sp)
        {
            // showScheduleWarning and isScheduled come from the service windows of the primary and
            // secondary transports, so both are computed afresh on every mapping.
            var spb = new SendPort
            {
#pragma warning disable 618
                name = sp.Name,
                description = sp.Description,
                applicationName = applicationName,                
                isDynamic = sp.IsDynamic,
                isTwoWay = sp.IsTwoWay,
                status = ConvertExplorerOMEnum(sp.Status),
                filter = sp.Filter,
                priority = sp.Priority,
                routeFailedMessage = sp.RouteFailedMessage,
                stopSendingOnFailure = sp.StopSendingOnFailure,
                orderedDelivery = sp.OrderedDelivery,
                showScheduleWarning = ShowScheduleWarning(sp),
                isScheduled = IsSchedueled(sp)
#pragma warning restore 618

            };

            // Transform collections are created only when ExplorerOM returns one. Otherwise the
            // entity field keeps the default SendPort gives it.
            if (sp.InboundTransforms != null)
            {
                spb.inboundTransforms = new TransformsCollection();
                foreach (Microsoft.BizTalk.ExplorerOM.Transform transformA in sp.InboundTransforms)
                {
                    var transformB = MapTransform(transformA);

                    spb.inboundTransforms.Add(transformB);
                }
            }

            if (sp.OutboundTransforms != null)
            {
                spb.outboundTransforms = new TransformsCollection();
                foreach (Microsoft.BizTalk.ExplorerOM.Transform transformA in sp.OutboundTransforms)
                {
                    var transformB = MapTransform(transformA);

                    spb.outboundTransforms.Add(transformB);
                }
            }

            if (sp.PrimaryTransport != null)
            {
                var primaryTransport = sp.PrimaryTransport;
                // ConvertToUTCTime output feeds only the fromTime and toTime strings.
                // ShowScheduleWarning reads the raw FromTime and ToTime of the transport instead.
                var fromTimePrimarytTransport = Helper.ConvertToUTCTime(primaryTransport.FromTime);
                var toTimenPrimarytTransport = Helper.ConvertToUTCTime(primaryTransport.ToTime);

#pragma warning disable 618
                var primaryTransportInfo = new TransportInfo
                {
                    isPrimary = primaryTransport.Primary,
                    address = primaryTransport.Address,
                    retryCount = primaryTransport.RetryCount,
                    retryInterval = primaryTransport.RetryInterval,
                    serviceWindowEnabled = primaryTransport.ServiceWindowEnabled,
                    fromTime = Helper.ConvertToUTCDateTimeString(fromTimePrimarytTransport),
                    toTime = Helper.ConvertToUTCDateTimeString(toTimenPrimarytTransport)
                };
#pragma warning restore 618

                // The transport type is recorded only when a send handler exists. One ProtocolType
                // instance is shared by the handler and the transport info, so both report the
                // same name.
                if (primaryTransport.SendHandler != null)
                {
                    var sendHandler = new SendHandler();

                    if (primaryTransport.SendHandler.Host != null)
                    {
                        sendHandler.host = MapHost(sp.PrimaryTransport.SendHandler.Host);
                    }

                    if (primaryTransport.TransportType != null)
                    {
#pragma warning disable 618
                        var transportType = new ProtocolType { name = primaryTransport.TransportType.Name };
#pragma warning restore 618
                        sendHandler.transportType = transportType;
                        primaryTransportInfo.transportType = transportType;
                    }
           
                    primaryTransportInfo.sendHandler = sendHandler;
                }

                spb.primaryTransport = primaryTransportInfo;
            }

            // The secondary transport is mapped by the same rules as the primary and stays unset
            // when ExplorerOM returns none.
            if (sp.SecondaryTransport != null)
            {
                var secondaryTransport = sp.SecondaryTransport;
                var fromTimeSecondaryTransport = Helper.ConvertToUTCTime(secondaryTransport.FromTime);
                var toTimeSecondaryTransport = Helper.ConvertToUTCTime(secondaryTransport.ToTime);

#pragma warning disable 618
                var secondaryTransportInfo = new TransportInfo
                {
                    isPrimary = secondaryTransport.Primary,
                    address = secondaryTransport.Address,
                    retryCount = secondaryTransport.RetryCount,
                    retryInterval = secondaryTransport.RetryInterval,
                    serviceWindowEnabled = secondaryTransport.ServiceWindowEnabled,
                    fromTime = Helper.ConvertToUTCDateTimeString(fromTimeSecondaryTransport),
                    toTime = Helper.ConvertToUTCDateTimeString(toTimeSecondaryTransport)
                };
#pragma warning restore 618

                if (secondaryTransport.SendHandler != null)
                {
                    var sendHandler = new SendHandler();

                    if (secondaryTransport.SendHandler.Host != null)
                    {
                        sendHandler.host = MapHost(secondaryTransport.SendHandler.Host);
                    }

                    if (secondaryTransport.TransportType != null)
                    {
#pragma warning disable 618
                        var transportType = new ProtocolType { name = secondaryTransport.TransportType.Name };
#pragma warning restore 618
                        sendHandler.transportType = transportType;
                        secondaryTransportInfo.transportType = transportType;
                    }

                    secondaryTransportInfo.sendHandler = sendHandler;
                }

                spb.secondaryTransport = secondaryTransportInfo;
            }

            // The port's tracking flags become eight booleans through the bitwise checks in
            // ConvertExplorerOMType.
            spb.tracking = ConvertExplorerOMType(sp.Tracking);

            // Send and receive pipelines are mapped only when present, each stamped with the
            // port's application name.
            if (sp.SendPipeline != null)
            {
                spb.sendPipeline = MapPipeline(applicationName, sp.SendPipeline);
            }

            if (sp.ReceivePipeline != null)
            {
                spb.receivePipeline = MapPipeline(applicationName, sp.ReceivePipeline);
            }

            return spb;
        }

        private ReceivePortCollection MapReceivePorts(string applicationName, Microsoft.BizTalk.ExplorerOM.ReceivePortCollection receivePortCollectionA)
        {
            var receivePortCollectionB = new ReceivePortCollection();

            foreach (Microsoft.BizTalk.ExplorerOM.ReceivePort receivePortA in receivePortCollectionA)
            {
                var receivePortB = MapReceivePort(applicationName, receivePortA);

                receivePortCollectionB.Add(receivePortB);
            }

            return receivePortCollectionB;
        }

        /// <summary>
        /// Authentication converts through the AuthenticationType switch, which throws on an
        /// unrecognised value, so one bad port stops the whole mapping.
        /// </summary>
        private ReceivePort MapReceivePort(string applicationName, Microsoft.BizTalk.ExplorerOM.ReceivePort receivePortA)
        {
            var receivePortB = new ReceivePort
            {
#pragma warning disable 618
                applicationName = applicationName,
                isTwoWay = receivePortA.IsTwoWay,
                name = receivePortA.Name,
                description = receivePortA.Description,
                authentication = ConvertExplorerOMEnum(receivePortA.Authentication),
                routeFailedMessage = receivePortA.RouteFailedMessage
#pragma warning restore 618
            };

            // Locations, the primary location and isEnabled are set only when ExplorerOM returns a
            // location collection.
            if (receivePortA.ReceiveLocations != null)
            {
                var receiveLocations = new ReceiveLocationCollection();

                foreach (Microsoft.BizTalk.ExplorerOM.ReceiveLocation receiveLocationA in receivePortA.ReceiveLocations)
                {
                    var receiveLocationB = MapReceiveLocation(applicationName, receivePortA, receiveLocationA);

                    // If more than one location reports IsPrimary, the last one enumerated wins,
                    // because each one overwrites the field.
                    if (receiveLocationA.IsPrimary)
                    {
                        receivePortB.primaryReceiveLocation = receiveLocationB;
                    }

                    receiveLocations.Add(receiveLocationB);
                }

                // All returns true on an empty sequence, so a port with zero locations reports
                // enabled. A port with three locations, one of them disabled, reports disabled.
                var allenabled = receivePortA.ReceiveLocations.Cast<Microsoft.BizTalk.ExplorerOM.ReceiveLocation>().All(r => r.Enable);

#pragma warning disable 618
                receivePortB.isEnabled = allenabled;
#pragma warning restore 618

                receivePortB.receiveLocations = receiveLocations;
            }

            if (receivePortA.InboundTransforms != null)
            {
                receivePortB.inboundTransforms = new TransformsCollection();
                foreach (Microsoft.BizTalk.ExplorerOM.Transform transformA in receivePortA.InboundTransforms)
                {
                    var transformB = MapTransform(transformA);

                    receivePortB.inboundTransforms.Add(transformB);
                }
            }

            if (receivePortA.OutboundTransforms != null)
            {
                receivePortB.outboundTransforms = new TransformsCollection();
                foreach (Microsoft.BizTalk.ExplorerOM.Transform transformA in receivePortA.OutboundTransforms)
                {
                    var transformB = MapTransform(transformA);

                    receivePortB.outboundTransforms.Add(transformB);
                }
            }

            // The receive port's tracking is decoded with the same bitwise rules as the send
            // port's.
            receivePortB.tracking = ConvertExplorerOMType(receivePortA.Tracking);

            return receivePortB;
        }

        private ReceiveLocation MapReceiveLocation(string applicationName, 
            Microsoft.BizTalk.ExplorerOM.ReceivePort receivePortA, 
            Microsoft.BizTalk.ExplorerOM.ReceiveLocation receiveLocationA)
        {
            // Both window times are converted before the initializer, because fromTime and toTime
            // are built from these results. StartDate and EndDate go straight to the string
            // helper.
            var fromTime = Helper.ConvertToUTCTime(receiveLocationA.FromTime);
            var tomTime = Helper.ConvertToUTCTime(receiveLocationA.ToTime);

#pragma warning disable 618
            var receiveLocation = new ReceiveLocation
            {
                name = receiveLocationA.Name,
                address = receiveLocationA.Address,
                isPrimary = receiveLocationA.IsPrimary,
                receivePortName = receivePortA.Name,
                isTwoWay = receivePortA.IsTwoWay,
                isEnabled = receiveLocationA.Enable,
                startDateEnabled = receiveLocationA.StartDateEnabled,
                endDateEnabled = receiveLocationA.EndDateEnabled,
                startDate = Helper.ConvertToUTCDateTimeString(receiveLocationA.StartDate),
                endDate = Helper.ConvertToUTCDateTimeString(receiveLocationA.EndDate),
                serviceWindowEnabled = receiveLocationA.ServiceWindowEnabled,
                fromTime = Helper.ConvertToUTCDateTimeString(fromTime),
                toTime = Helper.ConvertToUTCDateTimeString(tomTime),
                showScheduleWarning = ShowScheduleWarning(receiveLocationA),
                isScheduled = IsSchedueled(receiveLocationA),
                applicationName = applicationName
            };
#pragma warning restore 618

            // The batch first checks that adm_ReceiveLocation has a RecurrenceType column, and
            // only then runs the select through sp_executesql. Older schemas thus return no rows
            // instead of failing on unknown columns. The location name sits inside two nested
            // literals, so each quote in it is written as four.
            string queryDataRecurrence = @"IF EXISTS(SELECT * FROM sys.columns
                WHERE Name = N'RecurrenceType' AND OBJECT_ID = OBJECT_ID(N'adm_ReceiveLocation'))
                BEGIN
                EXECUTE sp_executesql N'Select[RecurrenceType],[RecurFrom],[RecurInterval],[DaysOfWeek],[Months],[MonthDays],[OrdinalDayOfWeek],
                [OrdinalSchedule],[ScheduleIsOrdinal],[LastDayOfMonth],[AutoAdjustToDaylightSaving],[ScheduleTimeZone] from [dbo].adm_ReceiveLocation Where Name=''" + receiveLocationA.Name?.Replace("'", "''''") + "''' END";


            // Uses the same management database connection as the catalog and runs once for every
            // location mapped, including locations reached through orchestration ports.
            var databaseManager = new DatabaseManager();
            var recurrenceDT = databaseManager.ExecuteSQLQuery(connectionString, queryDataRecurrence);

            // A null table, null rows or zero rows all leave recurrenceSchedule unset. When
            // several rows match the name, only the first is read.
            if (recurrenceDT?.Rows?.Count > 0)
            {
                var recurrence = recurrenceDT.Rows[0];

                var days = new StringList();
                // Null columns become 0 before the cast. The enum's text form is split on commas
                // and each piece trimmed, so a value printing as several comma-separated names
                // gives one list entry per name.
                var recurrencDAys = (Query.BtsDayOfWeek)(!recurrence.IsNull("DaysOfWeek") ? (int)recurrence["DaysOfWeek"] : 0);
                days.AddRange(recurrencDAys.ToString().Split(','));
                days = DBHelper.TrimAll(days);

                var monthDays = new StringList();
                var recurrenceMonthDays = (Query.MonthDay)(!recurrence.IsNull("MonthDays") ? (int)recurrence["MonthDays"] : 0);
                monthDays.AddRange(recurrenceMonthDays.ToString().Split(','));
                monthDays = DBHelper.TrimAll(monthDays);

                var months = new StringList();
                var recurrencemonths = (Query.Month)(!recurrence.IsNull("Months") ? (int)recurrence["Months"] : 0);
                months.AddRange(recurrencemonths.ToString().Split(','));
                months = DBHelper.TrimAll(months);

                var ordinalDayOfWeeks = new StringList();
                // OrdinalDayOfWeek reuses the day-of-week enum, so it is decoded exactly like
                // DaysOfWeek above.
                var recurrenceordinalDayOFWeek = (Query.BtsDayOfWeek)(!recurrence.IsNull("OrdinalDayOfWeek") ? (int)recurrence["OrdinalDayOfWeek"] : 0);
                ordinalDayOfWeeks.AddRange(recurrenceordinalDayOFWeek.ToString().Split(','));
                ordinalDayOfWeeks = DBHelper.TrimAll(ordinalDayOfWeeks);

                var ordinalSchedules = new StringList();
                // OrdinalSchedule uses its own OrdinalType enum but follows the same cast, split
                // and trim steps.
                var recurrenceordinalSchedule = (Query.OrdinalType)(!recurrence.IsNull("OrdinalSchedule") ? (int)recurrence["OrdinalSchedule"] : 0);
                ordinalSchedules.AddRange(recurrenceordinalSchedule.ToString().Split(','));
                ordinalSchedules = DBHelper.TrimAll(ordinalSchedules);

                // RecurFrom goes through the same date-to-string helper as the other dates.
                // RecurrenceType is unboxed and cast straight to the entity's RecurrenceType enum.
                receiveLocation.recurrenceSchedule = new RecurrenceSchedule
                {
                    autoAdjustToDaylightSaving = Convert.ToBoolean(recurrence["AutoAdjustToDaylightSaving"]),
                    daysofWeek = days,
                    lastDayofMonth = Convert.ToBoolean(recurrence["LastDayOfMonth"]),
                    monthDays = monthDays,
                    months = months,
                    ordinalDayofWeek = ordinalDayOfWeeks,
                    ordinalSchedule = ordinalSchedules,
                    recurFrom = Helper.ConvertToUTCDateTimeString(recurrence["RecurFrom"]),
                    recurInterval = Convert.ToInt32(recurrence["RecurInterval"]),
                    recurrenceSchType = (RecurrenceType)recurrence["RecurrenceType"],
                    scheduleIsOrdinal = Convert.ToBoolean(recurrence["ScheduleIsOrdinal"]),
                    scheduleTimeZone = Convert.ToString(recurrence["ScheduleTimeZone"])
                };
            }

            // Only the certificate's long name and thumbprint are kept.
            if (receiveLocationA.EncryptionCert != null)
            {
#pragma warning disable 618
                var enryptCertificate = new EncryptCertificate
                {
                    encryptCertName = receiveLocationA.EncryptionCert.LongName,
                    encryptCertThumbprint = receiveLocationA.EncryptionCert.ThumbPrint
                };
#pragma warning restore 618
                receiveLocation.encryptCertificate = enryptCertificate;
            }

            // Unlike send ports, the transport type here is set only on the handler. Host and
            // transport type are each copied only when present.
            if (receiveLocationA.ReceiveHandler != null)
            {
                var exRecieveHandler = receiveLocationA.ReceiveHandler;

                var receiveHandler = new ReceiveHandler();

                if (exRecieveHandler.TransportType != null)
                {
#pragma warning disable 618
                    var transportType = new ProtocolType();
                    transportType.name = exRecieveHandler.TransportType.Name;
#pragma warning restore 618
                    receiveHandler.transportType = transportType;
                }

                if (exRecieveHandler.Host != null)
                {
                    receiveHandler.host = MapHost(exRecieveHandler.Host);
                }

                receiveLocation.receiveHandler = receiveHandler;
            }

            // Location pipelines are mapped with the caller's application name, like port
            // pipelines.
            if (receiveLocationA.SendPipeline != null)
            {
                receiveLocation.sendPipeline = MapPipeline(applicationName, receiveLocationA.SendPipeline);
            }

            if (receiveLocationA.ReceivePipeline != null)
            {
                receiveLocation.receivePipeline = MapPipeline(applicationName, receiveLocationA.ReceivePipeline);
            }

            return receiveLocation;
        }

        private OrchestrationCollection MapOrchestrations(string applicationName, Microsoft.BizTalk.ExplorerOM.BtsOrchestrationCollection orchestrationCollection)
        {
            var orchestrationBCollection = new OrchestrationCollection();

            // Orchestrations are mapped one by one and keep the collection's enumeration order.
            foreach (Microsoft.BizTalk.ExplorerOM.BtsOrchestration orchestrationA in orchestrationCollection)
            {
                var orchestrationB = MapOrchestration(applicationName, orchestrationA);

                orchestrationBCollection.Add(orchestrationB);
            }
            return orchestrationBCollection;
        }

        private BizTalkOrchestration MapOrchestration(string applicationName, Microsoft.BizTalk.ExplorerOM.BtsOrchestration orchestrationB)
        {
            // name takes FullName whole, unlike MapPipeline, which keeps only the last dotted
            // segment.
            var orchestrationA = new BizTalkOrchestration
            {
#pragma warning disable 618
                name = orchestrationB.FullName,
                applicationName = applicationName,
                status = ConvertExplorerOMEnum(orchestrationB.Status),
                assemblyQualifiedName = orchestrationB.AssemblyQualifiedName,
                description = orchestrationB.Description
#pragma warning restore 618
            };

            if (orchestrationB.Host != null)
            {
                orchestrationA.host = MapHost(orchestrationB.Host);
            }

            // Inbound and outbound collections are built only when ExplorerOM returns a Ports
            // collection.
            if (orchestrationB.Ports != null)
            {
                var inbountPorts = new InboundOrchestrationPortCollection();
                var outboundPorts = new OutboundOrchestrationPortCollection();
                foreach (Microsoft.BizTalk.ExplorerOM.OrchestrationPort orchestrationPortB in orchestrationB.Ports)
                {
                    // PortType is built once per orchestration port. The same instance is attached
                    // to both the inbound and the outbound entry when a port is bound both ways.
                    PortType portTypeA = null;
                    if (orchestrationPortB.PortType != null)
                    {
#pragma warning disable 618
                        portTypeA = new PortType
                        {
                            assemblyQualifiedName = orchestrationPortB.PortType.AssemblyQualifiedName,
                            fullName = orchestrationPortB.PortType.FullName,
                            btsAssembly = new BtsAssembly
                            {
                                name = orchestrationPortB.PortType.BtsAssembly.Name
                            }
                        };
#pragma warning restore 618
                        // operations is attached only when it is non-empty, so a port type without
                        // operations leaves the field at its default.
                        var operations = new PortTypeOperations();

                        if (orchestrationPortB.PortType.Operations != null)
                        {
                            foreach (Microsoft.BizTalk.ExplorerOM.PortTypeOperation portTaypeOperationB in orchestrationPortB.PortType.Operations)
                            {
#pragma warning disable 618
                                var operation = new PortTypeOperation
                                {
                                    name = portTaypeOperationB.Name,
                                    opertionType = ConvertExplorerOMEnum(portTaypeOperationB.Type)
                                };
#pragma warning restore 618
                                operations.Add(operation);
                            }
                        }

                        if (operations.Any())
                        {
                            portTypeA.operations = operations;
                        }
                    }

                    // One orchestration port can yield an inbound entry, an outbound send port
                    // entry and an outbound group entry, depending on which of its bindings are
                    // non-null.
                    if (orchestrationPortB.ReceivePort != null)
                    {
#pragma warning disable 618
                        var inboundPort = new InboundOrchestrationPort
                        {
                            name = orchestrationPortB.Name,
                            receivePort = MapReceivePort(applicationName, orchestrationPortB.ReceivePort)
                        };
#pragma warning restore 618

                        if (portTypeA != null)
                        {
                            inboundPort.portType = portTypeA;
                        }

                        inbountPorts.Add(inboundPort);
                    }

                    if (orchestrationPortB.SendPort != null)
                    {
#pragma warning disable 618
                        var outboundPort = new OutboundOrchestrationPort
                        {
                            name = orchestrationPortB.Name,
                            sendPort = MapSendPort(applicationName, orchestrationPortB.SendPort)
                        };
#pragma warning restore 618

                        if (portTypeA != null)
                        {
                            outboundPort.portType = portTypeA;
                        }

                        outboundPorts.Add(outboundPort);
                    }

                    // Group-bound entries carry no port type, unlike the send port and receive
                    // port entries above.
                    if (orchestrationPortB.SendPortGroup != null)
                    {
#pragma warning disable 618
                        var outboundPort = new OutboundOrchestrationPort();
                        outboundPort.name = orchestrationPortB.Name;
                        outboundPort.sendPortGroup = MapSendPortGroup(applicationName, orchestrationPortB.SendPortGroup);
#pragma warning restore 618
                        outboundPorts.Add(outboundPort);
                    }                    

                }

                // Both collections are assigned even when empty, but only inside the Ports null
                // check.
                orchestrationA.inboundPorts = inbountPorts;
                orchestrationA.outboundPorts = outboundPorts;
            }

            // Orchestration tracking uses its own flag set, decoded into eight booleans by the
            // OrchestrationTrackingTypes overload.
            orchestrationA.tracking = ConvertExplorerOMType(orchestrationB.Tracking);

            return orchestrationA;
        }

        private SendPort MapSendPortBasic(Microsoft.BizTalk.ExplorerOM.SendPort sp)
        {
            // applicationName and the tracking, filter and transform fields are left unset, so
            // callers of the Basic lists see only identity and status.
            var spb = new SendPort
            {
#pragma warning disable 618
                name = sp.Name,
                description = sp.Description,
                
                isDynamic = sp.IsDynamic,
                isTwoWay = sp.IsTwoWay,
                
                status = ConvertExplorerOMEnum(sp.Status)
#pragma warning restore 618

            };

            if (sp.PrimaryTransport != null)
            {
                var primaryTransport = sp.PrimaryTransport;

#pragma warning disable 618
                // Only the primary flag and address are copied. Retry settings, service window and
                // handler are left out.
                var primaryTransportInfo = new TransportInfo
                {
                    isPrimary = primaryTransport.Primary,
                    address = primaryTransport.Address,
                };
#pragma warning restore 618

                spb.primaryTransport = primaryTransportInfo;
            }
            return spb;
        }

        private ReceivePort MapReceivePortBasic(Microsoft.BizTalk.ExplorerOM.ReceivePort receivePortA)
        {
            // Uses the same location loop, primary rule and all-enabled rule as MapReceivePort,
            // but builds locations inline and sets no application name or authentication.
            var receivePortB = new ReceivePort
            {
#pragma warning disable 618
                isTwoWay = receivePortA.IsTwoWay,
                name = receivePortA.Name,
                description = receivePortA.Description,
#pragma warning restore 618
            };

            if (receivePortA.ReceiveLocations != null)
            {
                var receiveLocations = new ReceiveLocationCollection();

                foreach (Microsoft.BizTalk.ExplorerOM.ReceiveLocation receiveLocationA in receivePortA.ReceiveLocations)
                {
#pragma warning disable 618
                    var receiveLocationB = new ReceiveLocation
                    {
                        name = receiveLocationA.Name,
                        address = receiveLocationA.Address,
                        isPrimary = receiveLocationA.IsPrimary,
                        receivePortName = receivePortA.Name,
                        isTwoWay = receivePortA.IsTwoWay,
                        isEnabled = receiveLocationA.Enable
                    };
#pragma warning restore 618

                    if (receiveLocationA.IsPrimary)
                    {
                        receivePortB.primaryReceiveLocation = receiveLocationB;
                    }

                    receiveLocations.Add(receiveLocationB);
                }

                var allenabled = receivePortA.ReceiveLocations.Cast<Microsoft.BizTalk.ExplorerOM.ReceiveLocation>().All(r => r.Enable);

#pragma warning disable 618
                receivePortB.isEnabled = allenabled;
#pragma warning restore 618

                receivePortB.receiveLocations = receiveLocations;
            }

            return receivePortB;
        }

        private BizTalkOrchestration MapOrchestrationBasic(Microsoft.BizTalk.ExplorerOM.BtsOrchestration orchestrationB)
        {
#pragma warning disable 618
            // Only name, status and description are set. Host, ports and tracking are left at
            // their defaults.
            var orchestrationA = new BizTalkOrchestration
            {
                name = orchestrationB.FullName,
                status = ConvertExplorerOMEnum(orchestrationB.Status),
                description = orchestrationB.Description
            };
#pragma warning restore 618

            return orchestrationA;
        }

        private TransformsCollection MapTransforms(Microsoft.BizTalk.ExplorerOM.TransformCollection transformCollectionA)
        {
            var transformCollectionB = new TransformsCollection();

            foreach (Microsoft.BizTalk.ExplorerOM.Transform transformA in transformCollectionA)
            {
                var transformB = MapTransform(transformA);

                transformCollectionB.Add(transformB);
            }

            return transformCollectionB;
        }
        
        private SendPortGroup MapSendPortGroup(string applicationName, Microsoft.BizTalk.ExplorerOM.SendPortGroup sp)
        {
            // The group's filter and status are copied as is. Each member send port is then mapped
            // in full under the group's application name.
            var sendPortGroup = new SendPortGroup
            {
#pragma warning disable 618
                name = sp.Name,
                description = sp.Description,
                applicationName = applicationName,
                status = ConvertExplorerOMEnum(sp.Status),
                filter = sp.Filter
#pragma warning restore 618
            };

            var sendPorts = new SendPortCollection();

            foreach (Microsoft.BizTalk.ExplorerOM.SendPort sp1 in sp.SendPorts)
            {
                sendPorts.Add(MapSendPort(applicationName,sp1));
            }

            sendPortGroup.sendPorts = sendPorts;

            return sendPortGroup;
        }

        private SendPortGroupCollection MapSendPortGroups(string applicationName, Microsoft.BizTalk.ExplorerOM.SendPortGroupCollection sendPortGroupCollection)
        {
            var sendPortGroupCollectionB = new SendPortGroupCollection();

            foreach (Microsoft.BizTalk.ExplorerOM.SendPortGroup sendPortGroupA in sendPortGroupCollection)
            {
                var sendPortGroupB = MapSendPortGroup(applicationName, sendPortGroupA);
                sendPortGroupCollectionB.Add(sendPortGroupB);
            }

            return sendPortGroupCollectionB;
        }

        #region RulePolicies

        /// <summary>
        /// Deployed policies map to Deployed. Any other policy reports Unknown rather than a
        /// separate undeployed state.
        /// </summary>
        private static BREPolicy MapRulePolicy(string applicationName, Microsoft.BizTalk.ExplorerOM.Policy policyA)
        {
            var policyB = new BREPolicy
            {
                name = policyA.Name,
                majorRevision = policyA.MajorRevision,
                minorRevision = policyA.MinorRevision,
                published = policyA.Deployed ? BREPolicyStatus.Deployed : BREPolicyStatus.Unknown
            };

            return policyB;
        }
        #endregion


        private static Pipeline MapPipeline(string applicationName, Microsoft.BizTalk.ExplorerOM.Pipeline pipelineA)
        {
            var pipeline = new Pipeline();
#pragma warning disable 618
            pipeline.applicationName = applicationName;
            pipeline.description = pipelineA.Description;
            // Keeps only the text after the last dot: FullName A.B.MyPipeline gives MyPipeline,
            // and a name without dots is kept whole.
            pipeline.name = pipelineA.FullName.Split('.').Last();
            pipeline.assemblyQualifiedName = pipelineA.AssemblyQualifiedName;
            pipeline.tracking = ConvertExplorerOMType(pipelineA.Tracking);
            pipeline.type = ConvertExplorerOMEnum(pipelineA.Type);
            pipeline.btsAssembly = new BtsAssembly { name = pipelineA.BtsAssembly.Name };
#pragma warning restore 618

            return pipeline;
        }

        /// <summary>
        /// Every entry is name-only, so references of references are not followed.
        /// </summary>
        private static BizTalkApplicationCollection MapApplications(Microsoft.BizTalk.ExplorerOM.ApplicationCollection applicationCollectionA, BizTalkEnvironmentSetting setting)
        {
            var applicationCollectionB = new BizTalkApplicationCollection();
            foreach (Microsoft.BizTalk.ExplorerOM.Application applicationA in applicationCollectionA)
            {
                applicationCollectionB.Add(MapApplication(applicationA, setting));
            }

            return applicationCollectionB;
        }

        private static BizTalkApplication MapApplication(Microsoft.BizTalk.ExplorerOM.Application applicationA, BizTalkEnvironmentSetting setting)
        {
#pragma warning disable 618
            var applicationB = new BizTalkApplication(applicationA.Name, setting)
            {
                name = applicationA.Name
            };
#pragma warning restore 618

            return applicationB;
        }

        private static BizTalkHost MapHost(Microsoft.BizTalk.ExplorerOM.Host hostA)
        {
            // A null host gives null. The callers in this class already check for null before
            // calling.
            if (hostA != null)
            {
#pragma warning disable 618
                // Host type goes through the HostType switch, where both None and unknown values
                // throw.
                var hostB = new BizTalkHost(hostA.Name)
                {
                    hostType = ConvertExplorerOMEnum(hostA.Type),
                    isDefault = hostA.IsDefault,
                    NTGroupName = hostA.NTGroupName
                };
#pragma warning restore 618
                return hostB;
            }

            return null;
        }

        private static SchemaCollection MapSchemas(string applicationName, Microsoft.BizTalk.ExplorerOM.SchemaCollection schemaCollection)
        {
            var schemaCollectionB = new SchemaCollection();
            foreach (Microsoft.BizTalk.ExplorerOM.Schema schemaA in schemaCollection)
            {
                var schemaB = MapSchema(applicationName, schemaA);

                schemaCollectionB.Add(schemaB);
            }

            return schemaCollectionB;
        }

        private static Schema MapSchema(string applicationName, Microsoft.BizTalk.ExplorerOM.Schema schemaA)
        {
#pragma warning disable 618
            var schemaB = new Schema();
            schemaB.name = schemaA.FullName;
            // Property schemas get isPropertySchema. Every other type counts as a document schema
            // and also carries alwaysTrackAllProperties.
            if (schemaA.Type != Microsoft.BizTalk.ExplorerOM.SchemaType.Property)
            {
                schemaB.alwaysTrackAllProperties = schemaA.AlwaysTrackAllProperties;
                schemaB.isDocumentSchema = true;
            }
            else
            {
                schemaB.isPropertySchema = true;
            }

            schemaB.applicationName = applicationName;
            schemaB.assemblyQualifiedName = schemaA.AssemblyQualifiedName;
            schemaB.description = schemaA.Description;
            schemaB.rootName = schemaA.RootName;
            schemaB.targetNamespace = schemaA.TargetNameSpace;
            var fullName = string.Format("{0}, Version={1}, Culture={2}, PublicKeyToken={3}",
                schemaA.BtsAssembly.Name, schemaA.BtsAssembly.Version, schemaA.BtsAssembly.Culture,
                schemaA.BtsAssembly.PublicKeyToken);
            schemaB.btsAssembly = new BtsAssembly { name = fullName };
            schemaB.type = ConvertExplorerOMEnum(schemaA.Type);

            var schemaPropertyCollection = new SchemaPropertyCollection();
            // Properties is enumerated as DictionaryEntry pairs, and only the key is used as the
            // property name.
            foreach (DictionaryEntry propertyA in schemaA.Properties)
            {
                var schemaPropertyB = new SchemaProperty { name = (string)propertyA.Key };

                bool istracked = false;
                // isTracked is set by an exact, case-sensitive scan of the tracked names. With
                // properties A and B and tracked names [B], A is false and B is true.
                foreach (string trackedPropertyName in schemaA.TrackedPropertyNames)
                {
                    if (schemaPropertyB.name == trackedPropertyName)
                    {
                        istracked = true;
                        break;
                    }
                }

                schemaPropertyB.isTracked = istracked;

                schemaPropertyCollection.Add(schemaPropertyB);
            }

            schemaB.properties = schemaPropertyCollection;

            var trackedPropertyCollection = new TrackedPropertyCollection();
            // The raw tracked names are also kept as a separate list, so a tracked name absent
            // from Properties still appears here.
            foreach (string trackedPropertyName in schemaA.TrackedPropertyNames)
            {
                trackedPropertyCollection.Add(trackedPropertyName);
            }

            schemaB.trackedProperties = trackedPropertyCollection;
#pragma warning restore 618

            return schemaB;
        }

        private static Transform MapTransform(Microsoft.BizTalk.ExplorerOM.Transform transformA)
        {
            // A null transform gives null, so callers adding the result to a collection would add
            // a null entry.
            if (transformA == null)
            {
                return null;
            }
#pragma warning disable 618
            // applicationName comes from the transform's own Application, not from the caller.
            // Transforms reached through ports therefore report the application that defines them.
            var transformB = new Transform
            {
                name = transformA.FullName,
                assemblyQualifiedName = transformA.AssemblyQualifiedName,
                description = transformA.Description,
                applicationName = transformA.Application.Name
            };

            // Source and target schemas carry only their full name, not a full MapSchema result.
            if (transformA.SourceSchema != null)
            {
                var sourceSchemaB = new Schema();
                sourceSchemaB.name = transformA.SourceSchema.FullName;
                transformB.sourceSchema = sourceSchemaB;
            }

            if (transformA.TargetSchema != null)
            {
                var targetSchemaB = new Schema
                {
                    name = transformA.TargetSchema.FullName
                };
                transformB.targetSchema = targetSchemaB;
            }

#pragma warning restore 618
            return transformB;
        }

        #region "ExplorerOM enums to Entity Objects enum conversions"
        private static AuthenticationType ConvertExplorerOMEnum(Microsoft.BizTalk.ExplorerOM.AuthenticationType authenticationType)
        {
            // Each known authentication mode maps by name. Any other value throws and stops the
            // mapping of the port.
            switch (authenticationType)
            {
                case Microsoft.BizTalk.ExplorerOM.AuthenticationType.NotRequired:
                    return AuthenticationType.NotRequired;
                case Microsoft.BizTalk.ExplorerOM.AuthenticationType.RequiredDropMessage:
                    return AuthenticationType.RequiredDropMessage;
                case Microsoft.BizTalk.ExplorerOM.AuthenticationType.RequiredKeepMessage:
                    return AuthenticationType.RequiredKeepMessage;
                default:
                    throw new Exception("Unknown Authentication Type");
            }
        }

        private static ApplicationStatus ConvertExplorerOMEnum(Microsoft.BizTalk.ExplorerOM.Status status)
        {
            // Used for application status. Values outside the four listed throw.
            switch (status)
            {
                case Microsoft.BizTalk.ExplorerOM.Status.NotApplicable:
                    return ApplicationStatus.NotApplicable;
                case Microsoft.BizTalk.ExplorerOM.Status.PartiallyStarted:
                    return ApplicationStatus.PartiallyStarted;
                case Microsoft.BizTalk.ExplorerOM.Status.Started:
                    return ApplicationStatus.Started;
                case Microsoft.BizTalk.ExplorerOM.Status.Stopped:
                    return ApplicationStatus.Stopped;
                default:
                    throw new Exception("Invalid status supplied");
            }
        }

        private static PipelineType ConvertExplorerOMEnum(Microsoft.BizTalk.ExplorerOM.PipelineType pipelineType)
        {
            // All four pipeline kinds, including Unknown, map across. Only a value outside them
            // throws.
            switch (pipelineType)
            {
                case Microsoft.BizTalk.ExplorerOM.PipelineType.Receive:
                    return PipelineType.Receive;
                case Microsoft.BizTalk.ExplorerOM.PipelineType.Send:
                    return PipelineType.Send;
                case Microsoft.BizTalk.ExplorerOM.PipelineType.Transform:
                    return PipelineType.Transform;
                case Microsoft.BizTalk.ExplorerOM.PipelineType.Unknown:
                    return PipelineType.Unknown;
                default:
                    throw new Exception("Invalid pipe line type returned");
            }
        }

        private static SchemaType ConvertExplorerOMEnum(Microsoft.BizTalk.ExplorerOM.SchemaType schemaType)
        {
            // Only Document and Property are handled. Any other schema type throws, which stops
            // MapSchema after the document/property branch.
            switch (schemaType)
            {
                case Microsoft.BizTalk.ExplorerOM.SchemaType.Document:
                    return SchemaType.Document;
                case Microsoft.BizTalk.ExplorerOM.SchemaType.Property:
                    return SchemaType.Property;
                default:
                    throw new Exception("Invalid schema type returned");
            }
        }

        private static BizTalkHostType ConvertExplorerOMEnum(Microsoft.BizTalk.ExplorerOM.HostType hostType)
        {
            // None throws with the same message as the default case, so only in-process and
            // isolated hosts map.
            switch (hostType)
            {
                case Microsoft.BizTalk.ExplorerOM.HostType.InProcess:
                    return BizTalkHostType.InProcess;
                case Microsoft.BizTalk.ExplorerOM.HostType.None:
                    throw new Exception("Invalid host type returned");
                case Microsoft.BizTalk.ExplorerOM.HostType.Isolated:
                    return BizTalkHostType.Isolated;

                default:
                    throw new Exception("Invalid host type returned");
            }
        }

        private static PortStatus ConvertExplorerOMEnum(Microsoft.BizTalk.ExplorerOM.PortStatus status)
        {
            // Send port and send port group status. Bound, Started and Stopped map by name and
            // anything else throws.
            switch (status)
            {
                case Microsoft.BizTalk.ExplorerOM.PortStatus.Bound:
                    return PortStatus.Bound;
                case Microsoft.BizTalk.ExplorerOM.PortStatus.Started:
                    return PortStatus.Started;
                case Microsoft.BizTalk.ExplorerOM.PortStatus.Stopped:
                    return PortStatus.Stopped;
                default:
                    throw new Exception("Unknown port status");
            }
        }

        private static OrchestrationStatus ConvertExplorerOMEnum(Microsoft.BizTalk.ExplorerOM.OrchestrationStatus status)
        {
            // Stopped, Started and Unbound map by name. Any other orchestration state throws.
            switch (status)
            {
                case Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Stopped:
                    return OrchestrationStatus.Stopped;
                case Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Started:
                    return OrchestrationStatus.Started;
                case Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Unbound:
                    return OrchestrationStatus.Unbound;
                default:
                    throw new Exception("Unknown Orchestration state");
            }
        }

        private static TrackingTypes ConvertExplorerOMType(Microsoft.BizTalk.ExplorerOM.TrackingTypes status)
        {
            // Each flag is true when the value equals that flag or shares any bit with it. A value
            // combining BeforeReceivePipeline and AfterReceivePipeline sets both of those fields.
            var trackingTypes = new TrackingTypes
            {
                afterReceivePipeline = (int)status == ((int)Microsoft.BizTalk.ExplorerOM.TrackingTypes.AfterReceivePipeline) || (((int)status & (int)Microsoft.BizTalk.ExplorerOM.TrackingTypes.AfterReceivePipeline) > 0),
                afterSendPipeline = (int)status == ((int)Microsoft.BizTalk.ExplorerOM.TrackingTypes.AfterSendPipeline) || (((int)status & (int)Microsoft.BizTalk.ExplorerOM.TrackingTypes.AfterSendPipeline) > 0),
                beforeReceivePipeline = (int)status == ((int)Microsoft.BizTalk.ExplorerOM.TrackingTypes.BeforeReceivePipeline) || (((int)status & (int)Microsoft.BizTalk.ExplorerOM.TrackingTypes.BeforeReceivePipeline) > 0),
                beforeSendPipeline = (int)status == ((int)Microsoft.BizTalk.ExplorerOM.TrackingTypes.BeforeSendPipeline) || (((int)status & (int)Microsoft.BizTalk.ExplorerOM.TrackingTypes.BeforeSendPipeline) > 0),
                trackPropertiesAfterReceivePipeline = (int)status == ((int)Microsoft.BizTalk.ExplorerOM.TrackingTypes.TrackPropertiesAfterReceivePipeline) || (((int)status & (int)Microsoft.BizTalk.ExplorerOM.TrackingTypes.TrackPropertiesAfterReceivePipeline) > 0),
                trackPropertiesAfterSendPipeline = (int)status == ((int)Microsoft.BizTalk.ExplorerOM.TrackingTypes.TrackPropertiesAfterSendPipeline) || (((int)status & (int)Microsoft.BizTalk.ExplorerOM.TrackingTypes.TrackPropertiesAfterSendPipeline) > 0),
                trackPropertiesBeforeReceivePipeline = (int)status == ((int)Microsoft.BizTalk.ExplorerOM.TrackingTypes.TrackPropertiesBeforeReceivePipeline) || (((int)status & (int)Microsoft.BizTalk.ExplorerOM.TrackingTypes.TrackPropertiesBeforeReceivePipeline) > 0),
                trackPropertiesBeforeSendPipeline = (int)status == ((int)Microsoft.BizTalk.ExplorerOM.TrackingTypes.TrackPropertiesBeforeSendPipeline) || (((int)status & (int)Microsoft.BizTalk.ExplorerOM.TrackingTypes.TrackPropertiesBeforeSendPipeline) > 0)
            };

            return trackingTypes;
        }

        private static OrchestrationTrackingTypes ConvertExplorerOMType(Microsoft.BizTalk.ExplorerOM.OrchestrationTrackingTypes status)
        {
            // Each branch sets its boolean from the same equals-or-shares-a-bit test as the port
            // tracking conversion, one field per ExplorerOM flag.
            var trackingTypes = new OrchestrationTrackingTypes();

            if ((int)status == ((int)Microsoft.BizTalk.ExplorerOM.OrchestrationTrackingTypes.InboundMessageBody) || (((int)status & (int)Microsoft.BizTalk.ExplorerOM.OrchestrationTrackingTypes.InboundMessageBody) > 0))
            {
                trackingTypes.inboundMessageBody = true;
            }
            else
            {
                trackingTypes.inboundMessageBody = false;
            }

            if ((int)status == ((int)Microsoft.BizTalk.ExplorerOM.OrchestrationTrackingTypes.MessageSendReceive)|| (((int)status & (int)Microsoft.BizTalk.ExplorerOM.OrchestrationTrackingTypes.MessageSendReceive) > 0))
            {
                trackingTypes.messageSendReceive = true;
            }
            else
            {
                trackingTypes.messageSendReceive = false;
            }

            if (((int)status & (int)Microsoft.BizTalk.ExplorerOM.OrchestrationTrackingTypes.None) > 0)
            {
                trackingTypes.none = true;
            }
            else
            {
                trackingTypes.none = false;
            }

            if ((int)status == ((int)Microsoft.BizTalk.ExplorerOM.OrchestrationTrackingTypes.OrchestrationEvents) || (((int)status & (int)Microsoft.BizTalk.ExplorerOM.OrchestrationTrackingTypes.OrchestrationEvents) > 0))
            {
                trackingTypes.orchestrationEvents = true;
            }
            else
            {
                trackingTypes.orchestrationEvents = false;
            }

            if ((int)status == ((int)Microsoft.BizTalk.ExplorerOM.OrchestrationTrackingTypes.OutboundMessageBody)||(((int)status & (int)Microsoft.BizTalk.ExplorerOM.OrchestrationTrackingTypes.OutboundMessageBody) > 0))
            {
                trackingTypes.outboundMessageBody = true;
            }
            else
            {
                trackingTypes.outboundMessageBody = false;
            }

            if ((int)status == ((int)Microsoft.BizTalk.ExplorerOM.OrchestrationTrackingTypes.ServiceStartEnd)||(((int)status & (int)Microsoft.BizTalk.ExplorerOM.OrchestrationTrackingTypes.ServiceStartEnd) > 0))
            {
                trackingTypes.serviceStartEnd = true;
            }
            else
            {
                trackingTypes.serviceStartEnd = false;
            }

            if ((int)status == ((int)Microsoft.BizTalk.ExplorerOM.OrchestrationTrackingTypes.TrackPropertiesForIncomingMessages)|| (((int)status & (int)Microsoft.BizTalk.ExplorerOM.OrchestrationTrackingTypes.TrackPropertiesForIncomingMessages) > 0))
            {
                trackingTypes.trackPropertiesForIncomingMessages = true;
            }
            else
            {
                trackingTypes.trackPropertiesForIncomingMessages = false;
            }

            if ((int)status == ((int)Microsoft.BizTalk.ExplorerOM.OrchestrationTrackingTypes.TrackPropertiesForOutgoingMessages)||(((int)status & (int)Microsoft.BizTalk.ExplorerOM.OrchestrationTrackingTypes.TrackPropertiesForOutgoingMessages) > 0))
            {
                trackingTypes.trackPropertiesForOutgoingMessages = true;
            }
            else
            {
                trackingTypes.trackPropertiesForOutgoingMessages = false;
            }

            return trackingTypes;
        }
        private static PipelineTrackingTypes ConvertExplorerOMType(Microsoft.BizTalk.ExplorerOM.PipelineTrackingTypes status)
        {
            // Pipeline tracking flags are decoded field by field in the same way as the
            // orchestration tracking conversion above.
            var pipelinetrackingTypes = new PipelineTrackingTypes();

            if ((int)status == ((int)Microsoft.BizTalk.ExplorerOM.PipelineTrackingTypes.InboundMessageBody)||(((int)status & (int)Microsoft.BizTalk.ExplorerOM.PipelineTrackingTypes.InboundMessageBody) > 0))
            {
                pipelinetrackingTypes.inboundMessageBody = true;
            }
            else
            {
                pipelinetrackingTypes.inboundMessageBody = false;
            }

            if ((int)status == ((int)Microsoft.BizTalk.ExplorerOM.PipelineTrackingTypes.MessageSendReceive)||(((int)status & (int)Microsoft.BizTalk.ExplorerOM.PipelineTrackingTypes.MessageSendReceive) > 0))
            {
                pipelinetrackingTypes.messageSendReceive = true;
            }
            else
            {
                pipelinetrackingTypes.messageSendReceive = false;
            }

            if (((int)status & (int)Microsoft.BizTalk.ExplorerOM.PipelineTrackingTypes.None) > 0)
            {
                pipelinetrackingTypes.none = true;
            }
            else
            {
                pipelinetrackingTypes.none = false;
            }

            if ((int)status == ((int)Microsoft.BizTalk.ExplorerOM.PipelineTrackingTypes.OutboundMessageBody)||(((int)status & (int)Microsoft.BizTalk.ExplorerOM.PipelineTrackingTypes.OutboundMessageBody) > 0))
            {
                pipelinetrackingTypes.outboundMessageBody = true;
            }
            else
            {
                pipelinetrackingTypes.outboundMessageBody = false;
            }

            if ((int)status == ((int)Microsoft.BizTalk.ExplorerOM.PipelineTrackingTypes.PipelineEvents)||(((int)status & (int)Microsoft.BizTalk.ExplorerOM.PipelineTrackingTypes.PipelineEvents) > 0))
            {
                pipelinetrackingTypes.pipelineEvents = true;
            }
            else
            {
                pipelinetrackingTypes.pipelineEvents = false;
            }

            if ((int)status == ((int)Microsoft.BizTalk.ExplorerOM.PipelineTrackingTypes.ServiceStartEnd)|| (((int)status & (int)Microsoft.BizTalk.ExplorerOM.PipelineTrackingTypes.ServiceStartEnd) > 0))
            {
                pipelinetrackingTypes.serviceStartEnd = true;
            }
            else
            {
                pipelinetrackingTypes.serviceStartEnd = false;
            }

            return pipelinetrackingTypes;
        }

        private static OperationType ConvertExplorerOMEnum(Microsoft.BizTalk.ExplorerOM.OperationType portType)
        {
            // All five operation kinds map by name. Any other value throws.
            switch (portType)
            {
                case Microsoft.BizTalk.ExplorerOM.OperationType.None:
                    return OperationType.None;
                case Microsoft.BizTalk.ExplorerOM.OperationType.OneWay:
                    return OperationType.OneWay;
                case Microsoft.BizTalk.ExplorerOM.OperationType.Notification:
                    return OperationType.Notification;
                case Microsoft.BizTalk.ExplorerOM.OperationType.RequestResponse:
                    return OperationType.RequestResponse;
                case Microsoft.BizTalk.ExplorerOM.OperationType.SolicitResponse:
                    return OperationType.SolicitResponse;
                default:
                    throw new Exception("Unknown Orchestration portType");
            }
        }
        #endregion

        #region "Status calculation helping methods"
        private static bool IsAllOrchestrationsStarted(Microsoft.BizTalk.ExplorerOM.BtsOrchestrationCollection orchestrations)
        {
            return orchestrations.Cast<Microsoft.BizTalk.ExplorerOM.BtsOrchestration>().All(orch => orch.Status == Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Started);
        }

        private static bool IsAllSendPortsStarted(Microsoft.BizTalk.ExplorerOM.SendPortCollection sendPorts)
        {
            return sendPorts.Cast<Microsoft.BizTalk.ExplorerOM.SendPort>().All(sp => sp.Status == Microsoft.BizTalk.ExplorerOM.PortStatus.Started);
        }

        private static bool IsReceivePortsStarted(Microsoft.BizTalk.ExplorerOM.ReceivePortCollection receivePorts)
        {
            return receivePorts.Cast<Microsoft.BizTalk.ExplorerOM.ReceivePort>().SelectMany(rp => rp.ReceiveLocations.Cast<Microsoft.BizTalk.ExplorerOM.ReceiveLocation>(), (rp, rl) => rl).All(rl => rl.Enable);
        }

        private PulseMonStatus GetPulseMonStatusForApplication(string applicationName, ReceivePortCollection receivePorts, SendPortCollection sendPorts)
        {

            var receivePortWithoutPulseMonFlag = receivePorts.Where(c => c.pulseMonSetting == null);
            var sendPortWithoutPulseMonFlag = sendPorts.Where(c => c.pulseMonSetting == null);
            if (receivePortWithoutPulseMonFlag.Count() == receivePorts.Count && sendPortWithoutPulseMonFlag.Count() == sendPorts.Count)
            {
                return PulseMonStatus.No;
            }

            var receivePortsInApplication = true;
            foreach (var receivePort in receivePorts)
            {
                if (receivePort.pulseMonSetting.pulseMonStatus == PulseMonStatus.No)
                {
                    receivePortsInApplication = false;
                    break;
                }
            }

            var sendPortInApplication = true;
            foreach (var sendport in sendPorts)
            {
                if (sendport.pulseMonSetting.pulseMonStatus == PulseMonStatus.No)
                {
                    sendPortInApplication = false;
                    break;
                }
            }

            if (receivePortsInApplication && sendPortInApplication)
            {
                return PulseMonStatus.Yes;
            }

            return PulseMonStatus.Partial;
        }

        /// <summary>
        /// Returns false at once when no schedule switch is on. Otherwise it checks the start date,
        /// then the end date, then the service window, and returns true on the first one that
        /// fails.
        /// </summary>
        private bool ShowScheduleWarning(Microsoft.BizTalk.ExplorerOM.ReceiveLocation receiveLocation)
        {
            if (!receiveLocation.StartDateEnabled && !receiveLocation.EndDateEnabled && !receiveLocation.ServiceWindowEnabled)
            {
                return false;
            }

            // StartDate is compared with today's date at midnight, so any start after that moment
            // sets the warning. A start before it does not.
            if (receiveLocation.StartDateEnabled)
            {
                // here we don't have to check for 'date' only because UI is showing warning only for date
                bool isOutofSchedule = receiveLocation.StartDate > DateTime.Now.Date;

                if (isOutofSchedule)
                {
                    return true;
                }
            }

            // The end-date test returns true when the end lies before today's date at midnight.
            if (receiveLocation.EndDateEnabled)
            {
                // here we don't have to check for 'date' only because UI is showing warning only for date
                bool isOutofSchedule = receiveLocation.EndDate < DateTime.Now.Date;

                if (isOutofSchedule)
                {
                    return true;
                }
            }

            // With FromTime 08:00 and ToTime 17:00, a current time of 07:30 or 17:15 gives true
            // and 12:00 gives false. Only TimeOfDay is compared, so the stored dates do not
            // matter.
            if (receiveLocation.ServiceWindowEnabled)
            {
                var dataBaseTime = Helper.GetLocalTimeStamp();

                // it should not compare with DateTime.Now and receiveLocation.fromTime because the values are with different format.
                // i.e DateTime.Now behaves according to local settings whereas receiveLocation.fromTime --> time is explicitly set to DateTime
                if (dataBaseTime.TimeOfDay < receiveLocation.FromTime.TimeOfDay)
                {
                    return true;
                }

                if (dataBaseTime.TimeOfDay > receiveLocation.ToTime.TimeOfDay)
                {
                    return true;
                }
            }

            return false;
        }

        private bool ShowScheduleWarning(Microsoft.BizTalk.ExplorerOM.SendPort sp)
        {
            // The current time is read once from Helper.GetLocalTimeStamp, and only its time of
            // day is used for both transports.
            var dataBaseTime = Helper.GetLocalTimeStamp();
            // There are no start or end dates here. Each transport with an enabled service window
            // is checked, primary first, and either one outside its window sets the warning.
            if (sp.PrimaryTransport != null)
            {
                if (sp.PrimaryTransport.ServiceWindowEnabled)
                {
                    // it should not compare with DateTime.Now and receiveLocation.fromTime because the values are with different format.
                    // i.e DateTime.Now behaves according to local settings whereas receiveLocation.fromTime --> time is explicitly set to DateTime
                    if (dataBaseTime.TimeOfDay < sp.PrimaryTransport.FromTime.TimeOfDay)
                    {
                        return true;
                    }

                    if (dataBaseTime.TimeOfDay > sp.PrimaryTransport.ToTime.TimeOfDay)
                    {
                        return true;
                    }
                }
            }

            if (sp.SecondaryTransport != null)
            {
                if (sp.SecondaryTransport.ServiceWindowEnabled)
                {
                    // it should not compare with DateTime.Now and receiveLocation.fromTime because the values are with different format.
                    // i.e DateTime.Now behaves according to local settings whereas receiveLocation.fromTime --> time is explicitly set to DateTime
                    if (sp.SecondaryTransport.ServiceWindowEnabled)
                    {
                        if (dataBaseTime.TimeOfDay < sp.SecondaryTransport.FromTime.TimeOfDay)
                        {
                            return true;
                        }

                        if (dataBaseTime.TimeOfDay > sp.SecondaryTransport.ToTime.TimeOfDay)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        private bool IsSchedueled(Microsoft.BizTalk.ExplorerOM.ReceiveLocation receiveLocation)
        {
            // True when any of the three schedule switches is on, whether or not the current time
            // falls inside the schedule.
            return receiveLocation.StartDateEnabled || receiveLocation.EndDateEnabled || receiveLocation.ServiceWindowEnabled;
        }

        private bool IsSchedueled(Microsoft.BizTalk.ExplorerOM.SendPort sp)
        {
            // True when either transport has a service window enabled. A port with no transports
            // counts as unscheduled.
            if (sp.PrimaryTransport != null)
            {
                if (sp.PrimaryTransport.ServiceWindowEnabled)
                {
                    return true;
                }
            }

            if (sp.SecondaryTransport != null)
            {
                if (sp.SecondaryTransport.ServiceWindowEnabled)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion "Status calculation helping methods"

        #endregion Helpers
    }
}
