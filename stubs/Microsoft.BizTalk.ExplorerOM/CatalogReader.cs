// Stand-in for the integration server's SDK (Microsoft.BizTalk.ExplorerOM): reads a catalog from the tables of its
// management database (the SQL Server stand-in's BizTalkMgmtDb): the applications, their assemblies with the
// orchestrations (status, host, tracking, ports bound), schemas, maps and pipelines they hold, the receive ports with
// their locations (enabled, address, adapter, handler, receive pipeline), the send ports (status, transports,
// pipelines, filter, tracking), the send port groups (status) and the policy versions among its resources (adpl_sat rows of
// type 'Policy', luid <name>/<major>.<minor>), deployed as the rules database that adm_Group names last marks that version
// in its deployment history. Rows of no application are not in the catalog.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Microsoft.BizTalk.ExplorerOM
{
    internal static class CatalogReader
    {
        internal static ApplicationCollection Read(CatalogStore store)
        {
            var hosts = new Dictionary<int, Host>();
            var adapters = new Dictionary<int, ProtocolType>();
            var applications = new Dictionary<int, Application>();
            var assemblies = new Dictionary<int, BtsAssembly>();
            var orchestrations = new Dictionary<int, BtsOrchestration>();
            var pipelines = new Dictionary<int, Pipeline>();
            var receivePorts = new Dictionary<int, ReceivePort>();
            var sendPorts = new Dictionary<int, SendPort>();
            var policies = new List<Policy>();
            using (var connection = new SqlConnection(store.ConnectionString))
            {
                connection.Open();
                Action<string, Action<SqlDataReader>> each = (query, row) =>
                {
                    using (var command = new SqlCommand(query, connection))
                    using (var reader = command.ExecuteReader())
                        while (reader.Read()) row(reader);
                };
                Func<SqlDataReader, string, int> key = (r, column) => r[column] as int? ?? 0;
                Func<SqlDataReader, string, bool> flag = (r, column) => r[column] as bool? ?? false;
                Func<IDictionary<int, ProtocolType>, SqlDataReader, string, ProtocolType> adapter = (d, r, column) => d.TryGetValue(key(r, column), out var a) ? a : null;

                each("SELECT Id, Name, HostType, NTGroupName, IsDefault FROM adm_Host", r => hosts[key(r, "Id")] =
                    new Host { Name = r["Name"] as string, Type = (HostType)key(r, "HostType"), NTGroupName = r["NTGroupName"] as string, IsDefault = flag(r, "IsDefault") });
                each("SELECT Id, Name FROM adm_Adapter", r => adapters[key(r, "Id")] = new ProtocolType { Name = r["Name"] as string });
                each("SELECT nID, nvcName, nvcDescription, isDefault, isSystem FROM bts_application", r => applications[key(r, "nID")] =
                    new Application { Name = r["nvcName"] as string, Description = r["nvcDescription"] as string, IsDefaultApplication = flag(r, "isDefault"), IsSystem = flag(r, "isSystem") });
                each("SELECT nID, nvcName, nvcVersion, nvcCulture, nvcPublicKeyToken, nApplicationID FROM bts_assembly", r =>
                {
                    var assembly = assemblies[key(r, "nID")] = new BtsAssembly { Name = r["nvcName"] as string, Version = r["nvcVersion"] as string, Culture = r["nvcCulture"] as string, PublicKeyToken = r["nvcPublicKeyToken"] as string };
                    if (applications.TryGetValue(key(r, "nApplicationID"), out var application)) application.Assemblies.Add(assembly);
                });
                each("SELECT o.nID, ISNULL(o.nAssemblyID, i.AssemblyId) AS AssemblyId, o.nvcFullName, o.nOrchestrationStatus, o.nAdminHostID, o.nTracking " +
                     "FROM bts_orchestration o LEFT JOIN bts_item i ON i.id = o.nItemID", r =>
                {
                    hosts.TryGetValue(key(r, "nAdminHostID"), out var host);
                    int status = key(r, "nOrchestrationStatus");
                    var orchestration = orchestrations[key(r, "nID")] = new BtsOrchestration
                    {
                        Id = key(r, "nID"), FullName = r["nvcFullName"] as string, Host = host, Tracking = (OrchestrationTrackingTypes)key(r, "nTracking"),
                        Status = status == 4 ? OrchestrationStatus.Started : status == 3 ? OrchestrationStatus.Enlisted : OrchestrationStatus.Unenlisted
                    };
                    if (assemblies.TryGetValue(key(r, "AssemblyId"), out var assembly)) assembly.Orchestrations.Add(orchestration);
                });
                each("SELECT d.id, d.assemblyid, i.FullName, d.msgtype, d.target_namespace, d.is_property_schema, d.is_tracked, x.content " +
                     "FROM bt_DocumentSpec d LEFT JOIN bts_item i ON i.id = d.itemid LEFT JOIN bt_XMLShare x ON x.id = d.shareid", r =>
                {
                    if (!assemblies.TryGetValue(key(r, "assemblyid"), out var assembly)) return;
                    string messageType = r["msgtype"] as string ?? string.Empty;
                    assembly.Schemas.Add(new Schema
                    {
                        Id = r["id"], FullName = r["FullName"] as string, RootName = messageType.Substring(messageType.IndexOf('#') + 1), TargetNameSpace = r["target_namespace"] as string,
                        Type = flag(r, "is_property_schema") ? SchemaType.Property : SchemaType.Document, AlwaysTrackAllProperties = flag(r, "is_tracked"), XmlContent = r["content"] as string
                    });
                });
                var schemas = assemblies.Values.SelectMany(a => a.Schemas).ToList();
                each("SELECT m.assemblyid, i.FullName, m.indoc_docspec_name, m.outdoc_docspec_name FROM bt_MapSpec m LEFT JOIN bts_item i ON i.id = m.itemid", r =>
                {
                    if (!assemblies.TryGetValue(key(r, "assemblyid"), out var assembly)) return;
                    assembly.Transforms.Add(new Transform
                    {
                        FullName = r["FullName"] as string,
                        SourceSchema = schemas.FirstOrDefault(s => s.FullName == r["indoc_docspec_name"] as string),
                        TargetSchema = schemas.FirstOrDefault(s => s.FullName == r["outdoc_docspec_name"] as string)
                    });
                });
                each("SELECT Id, Name, nAssemblyID, nTracking FROM bts_pipeline", r =>
                {
                    var pipeline = pipelines[key(r, "Id")] = new Pipeline { Id = key(r, "Id"), FullName = r["Name"] as string, Tracking = (PipelineTrackingTypes)key(r, "nTracking") };
                    if (assemblies.TryGetValue(key(r, "nAssemblyID"), out var assembly)) assembly.Pipelines.Add(pipeline);
                });
                // Authentication and RouteFailedMessage are not read here, so every receive port
                // keeps their default values. ExplorerOM gives the configured values.
                each("SELECT nID, nvcName, nvcDescription, bTwoWay, nApplicationID, nTracking FROM bts_receiveport", r =>
                {
                    if (!applications.TryGetValue(key(r, "nApplicationID"), out var application)) return;
                    var port = receivePorts[key(r, "nID")] = new ReceivePort
                    {
                        Id = key(r, "nID"), Name = r["nvcName"] as string, Description = r["nvcDescription"] as string, IsTwoWay = flag(r, "bTwoWay"), Tracking = (TrackingTypes)key(r, "nTracking")
                    };
                    application.ReceivePorts.Add(port);
                });
                each("SELECT l.Id, l.Name, l.ReceivePortId, ISNULL(l.AdapterId, h.AdapterId) AS AdapterId, l.ReceiveHandlerId, h.HostId, l.InboundTransportURL, l.Disabled, l.IsPrimary, " +
                     "l.ReceivePipelineId FROM adm_ReceiveLocation l LEFT JOIN adm_ReceiveHandler h ON h.Id = l.ReceiveHandlerId", r =>
                {
                    if (!receivePorts.TryGetValue(key(r, "ReceivePortId"), out var port)) return;
                    hosts.TryGetValue(key(r, "HostId"), out var host);
                    pipelines.TryGetValue(key(r, "ReceivePipelineId"), out var pipeline);
                    // Only these columns are read. A receive location here never gets its send
                    // pipeline, start and end dates or service window; they keep their default
                    // values.
                    port.ReceiveLocations.Add(new ReceiveLocation
                    {
                        Id = key(r, "Id"), Name = r["Name"] as string, Address = r["InboundTransportURL"] as string, Enable = !flag(r, "Disabled"), IsPrimary = flag(r, "IsPrimary"),
                        ReceivePipeline = pipeline, ReceiveHandler = r["ReceiveHandlerId"] is int ? new ReceiveHandler { Host = host, TransportType = adapter(adapters, r, "AdapterId") } : null
                    });
                });
                each("SELECT nID, nvcName, nvcDescription, bTwoWay, bDynamic, nPortStatus, nApplicationID, nTracking, nSendPipelineID, nReceivePipelineID, nvcFilter FROM bts_sendport", r =>
                {
                    if (!applications.TryGetValue(key(r, "nApplicationID"), out var application)) return;
                    pipelines.TryGetValue(key(r, "nSendPipelineID"), out var send);
                    pipelines.TryGetValue(key(r, "nReceivePipelineID"), out var receive);
                    // Priority, ordered delivery, routing of failed messages, encryption
                    // certificate and transforms are not read here. Send ports keep defaults for
                    // these, unlike the configured values ExplorerOM returns.
                    var port = sendPorts[key(r, "nID")] = new SendPort
                    {
                        Id = key(r, "nID"), Name = r["nvcName"] as string, Description = r["nvcDescription"] as string, IsTwoWay = flag(r, "bTwoWay"), IsDynamic = flag(r, "bDynamic"),
                        Status = (PortStatus)Math.Max(key(r, "nPortStatus") - 1, 0), Tracking = (TrackingTypes)key(r, "nTracking"), SendPipeline = send, ReceivePipeline = receive,
                        Filter = r["nvcFilter"] as string
                    };
                    application.SendPorts.Add(port);
                });
                each("SELECT t.nSendPortID, t.bIsPrimary, t.nTransportTypeId, h.HostId, t.nvcAddress FROM bts_sendport_transport t LEFT JOIN adm_SendHandler h ON h.Id = t.nSendHandlerID", r =>
                {
                    if (!sendPorts.TryGetValue(key(r, "nSendPortID"), out var port)) return;
                    hosts.TryGetValue(key(r, "HostId"), out var host);
                    var transport = new TransportInfo { Primary = flag(r, "bIsPrimary"), Address = r["nvcAddress"] as string, SendHandler = new SendHandler { Host = host }, TransportType = adapter(adapters, r, "nTransportTypeId") };
                    if (transport.Primary) port.PrimaryTransport = transport; else port.SecondaryTransport = transport;
                });
                // Groups are read with only their name and status. Their SendPorts list,
                // description and filter stay empty in this stub, whereas ExplorerOM lists the
                // send ports that belong to each group.
                each("SELECT nID, nvcName, nApplicationID, nPortStatus FROM bts_sendportgroup", r =>
                {
                    if (applications.TryGetValue(key(r, "nApplicationID"), out var application))
                        application.SendPortGroups.Add(new SendPortGroup { Id = key(r, "nID"), Name = r["nvcName"] as string, Status = (PortStatus)Math.Max(key(r, "nPortStatus") - 1, 0) });
                });
                each("SELECT p.nOrchestrationID, p.nvcName, b.nReceivePortID, b.nSendPortID FROM bts_orchestration_port p LEFT JOIN bts_orchestration_port_binding b ON b.nOrcPortID = p.nID", r =>
                {
                    if (!orchestrations.TryGetValue(key(r, "nOrchestrationID"), out var orchestration)) return;
                    receivePorts.TryGetValue(key(r, "nReceivePortID"), out var receivePort);
                    sendPorts.TryGetValue(key(r, "nSendPortID"), out var sendPort);
                    // Only receive port and send port bindings are read. PortType and
                    // SendPortGroup stay null here, even when the port is bound to a send port
                    // group, unlike ExplorerOM.
                    orchestration.Ports.Add(new OrchestrationPort { Name = r["nvcName"] as string, ReceivePort = receivePort, SendPort = sendPort });
                });
                each("SELECT applicationId, luid FROM adpl_sat WHERE type = 'Policy'", r =>
                {
                    if (!applications.TryGetValue(key(r, "applicationId"), out var application)) return;
                    string luid = r["luid"] as string;
                    var version = new Version(luid.Substring(luid.LastIndexOf('/') + 1));
                    var policy = new Policy { Name = luid.Substring(0, luid.LastIndexOf('/')), MajorRevision = version.Major, MinorRevision = version.Minor };
                    policies.Add(policy);
                    application.Policies.Add(policy);
                });
                string rulesServer = null, rulesDatabase = null;
                each("SELECT RuleEngineDBServerName, RuleEngineDBName FROM adm_Group", r => { rulesServer = r["RuleEngineDBServerName"] as string; rulesDatabase = r["RuleEngineDBName"] as string; });
                if (policies.Count > 0 && !string.IsNullOrEmpty(rulesDatabase))
                    using (var rules = new SqlConnection(new SqlConnectionStringBuilder(store.ConnectionString) { DataSource = rulesServer, InitialCatalog = rulesDatabase }.ConnectionString))
                    {
                        rules.Open();
                        foreach (var policy in policies)
                            using (var command = new SqlCommand("SELECT TOP 1 bDeployedInd FROM re_deployment_history WHERE strName = @name AND nMajor = @major AND nMinor = @minor ORDER BY nHistoryID DESC", rules))
                            {
                                command.Parameters.AddWithValue("@name", policy.Name);
                                command.Parameters.AddWithValue("@major", policy.MajorRevision);
                                command.Parameters.AddWithValue("@minor", policy.MinorRevision);
                                policy.Deployed = command.ExecuteScalar() as int? == 1;
                            }
                    }
            }
            // Added last, so that the values read are the saved ones, not changes waiting for SaveChanges.
            var catalog = new ApplicationCollection(store);
            foreach (var application in applications.Values)
                catalog.Add(application);
            return catalog;
        }
    }
}
