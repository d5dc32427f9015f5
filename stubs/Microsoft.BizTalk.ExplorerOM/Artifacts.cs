// Stand-in for the integration server's SDK (Microsoft.BizTalk.ExplorerOM): the artifacts of the
// catalog, with the members the code reads and the settings it changes (status, enabling, tracking),
// each with the management database row that SaveChanges writes it to (Id).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.BizTalk.ExplorerOM
{
    public class Application : IArtifact
    {
        public Application()
        {
            Assemblies = new ArtifactCollection<BtsAssembly>(a => a.Application = this);
            SendPorts = new SendPortCollection(p => p.Application = this);
            SendPortGroups = new SendPortGroupCollection(g => g.Application = this);
            ReceivePorts = new ReceivePortCollection(p => p.Application = this);
            Policies = new ArtifactCollection<Policy>((Action<Policy>)null);
            // The catalog reader never adds to References or BackReferences, so in this stub both
            // stay empty. In ExplorerOM they list the applications this one references and the
            // applications that reference it.
            References = new ApplicationCollection(null);
            BackReferences = new ApplicationCollection(null);
        }

        internal CatalogStore Store { get; set; }

        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsConfigured { get; set; }
        public bool IsDefaultApplication { get; set; }
        public bool IsSystem { get; set; }

        /// <summary>Started when all its orchestrations, send ports and groups are started and its receive locations enabled.</summary>
        public Status Status
        {
            get
            {
                var started = Orchestrations.Select(o => o.Status == OrchestrationStatus.Started)
                    .Concat(SendPorts.Select(p => p.Status == PortStatus.Started))
                    .Concat(SendPortGroups.Select(g => g.Status == PortStatus.Started))
                    .Concat(ReceivePorts.SelectMany(p => p.ReceiveLocations).Select(l => l.Enable)).ToList();
                return started.Count == 0 ? Status.NotApplicable : started.All(s => s) ? Status.Started : started.Any(s => s) ? Status.PartiallyStarted : Status.Stopped;
            }
        }

        public ApplicationCollection References { get; }
        public ApplicationCollection BackReferences { get; }

        /// <summary>The assemblies deployed in the application; they hold its orchestrations, schemas, maps and pipelines.</summary>
        public ArtifactCollection<BtsAssembly> Assemblies { get; }

        public BtsOrchestrationCollection Orchestrations => new BtsOrchestrationCollection(Assemblies.SelectMany(a => a.Orchestrations));
        public SchemaCollection Schemas => new SchemaCollection(Assemblies.SelectMany(a => a.Schemas));
        public TransformCollection Transforms => new TransformCollection(Assemblies.SelectMany(a => a.Transforms));
        public ArtifactCollection<Pipeline> Pipelines => new ArtifactCollection<Pipeline>(Assemblies.SelectMany(a => a.Pipelines));

        public SendPortCollection SendPorts { get; }
        public SendPortGroupCollection SendPortGroups { get; }
        public ReceivePortCollection ReceivePorts { get; }
        public ArtifactCollection<Policy> Policies { get; }

        string IArtifact.Key => Name;
        BtsAssembly IArtifact.Assembly => null;
    }

    public class BtsAssembly : IArtifact
    {
        public BtsAssembly()
        {
            Orchestrations = new BtsOrchestrationCollection(o => o.BtsAssembly = this);
            Schemas = new SchemaCollection(s => s.BtsAssembly = this);
            Transforms = new TransformCollection(t => t.BtsAssembly = this);
            Pipelines = new ArtifactCollection<Pipeline>(p => p.BtsAssembly = this);
        }

        internal Application Application { get; set; }

        public string Name { get; set; }
        public string Version { get; set; }
        public string Culture { get; set; }
        public string PublicKeyToken { get; set; }

        public string DisplayName => string.Format("{0}, Version={1}, Culture={2}, PublicKeyToken={3}", Name, Version, Culture, PublicKeyToken);

        public BtsOrchestrationCollection Orchestrations { get; }
        public SchemaCollection Schemas { get; }
        public TransformCollection Transforms { get; }
        public ArtifactCollection<Pipeline> Pipelines { get; }

        string IArtifact.Key => Name;
        BtsAssembly IArtifact.Assembly => this;
    }

    /// <summary>What the artifacts deployed in an assembly share.</summary>
    public abstract class AssemblyArtifact : IArtifact
    {
        public BtsAssembly BtsAssembly { get; internal set; }
        public Application Application => BtsAssembly?.Application;
        internal CatalogStore Store => Application?.Store;
        internal object Id { get; set; }

        public string FullName { get; set; }
        public string Description { get; set; }
        public string AssemblyQualifiedName => BtsAssembly == null ? FullName : FullName + ", " + BtsAssembly.DisplayName;

        string IArtifact.Key => FullName;
        BtsAssembly IArtifact.Assembly => BtsAssembly;
    }

    public class BtsOrchestration : AssemblyArtifact
    {
        private readonly Setting<OrchestrationStatus> status = new Setting<OrchestrationStatus>();
        private readonly Setting<OrchestrationTrackingTypes> tracking = new Setting<OrchestrationTrackingTypes>();

        public BtsOrchestration()
        {
            Ports = new ArtifactCollection<OrchestrationPort>((Action<OrchestrationPort>)null);
        }

        public Host Host { get; set; }
        public ArtifactCollection<OrchestrationPort> Ports { get; }

        public OrchestrationStatus Status
        {
            get { return status.Value; }
            set
            {
                status.Set(value, Store, "UPDATE bts_orchestration SET nOrchestrationStatus=@v WHERE nID=@id", Id,
                    value == OrchestrationStatus.Started ? 4 : value == OrchestrationStatus.Enlisted ? 3 : Host == null ? 1 : 2);
            }
        }

        public OrchestrationTrackingTypes Tracking
        {
            get { return tracking.Value; }
            set { tracking.Set(value, Store, "UPDATE bts_orchestration SET nTracking=@v WHERE nID=@id", Id, (int)value); }
        }
    }

    public class Schema : AssemblyArtifact
    {
        private readonly Setting<bool> alwaysTrackAllProperties = new Setting<bool>();
        private readonly Setting<string[]> trackedPropertyNames = new Setting<string[]>();

        public Schema()
        {
            trackedPropertyNames.Set(new string[0], null);
        }

        public SchemaType Type { get; set; }
        public string RootName { get; set; }
        public string TargetNameSpace { get; set; }
        public string XmlContent { get; set; }

        /// <summary>The promoted properties: name to type.</summary>
        public Hashtable Properties { get; } = new Hashtable();

        public bool AlwaysTrackAllProperties
        {
            get { return alwaysTrackAllProperties.Value; }
            set { alwaysTrackAllProperties.Set(value, Store, "UPDATE bt_DocumentSpec SET is_tracked=@v WHERE id=@id", Id, value); }
        }

        public string[] TrackedPropertyNames => trackedPropertyNames.Value;

        public void TrackProperty(string propertyName, bool track)
        {
            var names = trackedPropertyNames.Value.Where(n => n != propertyName).ToList();
            if (track)
            {
                names.Add(propertyName);
            }
            trackedPropertyNames.Set(names.ToArray(), Store);
        }
    }

    public class Transform : AssemblyArtifact
    {
        public Schema SourceSchema { get; set; }
        public Schema TargetSchema { get; set; }
    }

    public class Pipeline : AssemblyArtifact
    {
        private readonly Setting<PipelineTrackingTypes> tracking = new Setting<PipelineTrackingTypes>();

        public PipelineType Type { get; set; }

        public PipelineTrackingTypes Tracking
        {
            get { return tracking.Value; }
            set { tracking.Set(value, Store, "UPDATE bts_pipeline SET nTracking=@v WHERE Id=@id", Id, (int)value); }
        }
    }

    public class Policy : IArtifact
    {
        public string Name { get; set; }
        public int MajorRevision { get; set; }
        public int MinorRevision { get; set; }
        public bool Deployed { get; set; }

        string IArtifact.Key => Name;
        BtsAssembly IArtifact.Assembly => null;
    }

    public class Host : IArtifact
    {
        public string Name { get; set; }
        public HostType Type { get; set; }
        public bool IsDefault { get; set; }
        public string NTGroupName { get; set; }

        string IArtifact.Key => Name;
        BtsAssembly IArtifact.Assembly => null;
    }

    public class ProtocolType
    {
        public string Name { get; set; }
    }

    public class SendHandler
    {
        public Host Host { get; set; }
    }

    public class ReceiveHandler
    {
        public Host Host { get; set; }
        public ProtocolType TransportType { get; set; }
    }

    public class TransportInfo
    {
        public bool Primary { get; set; }
        public string Address { get; set; }
        public int RetryCount { get; set; }
        public int RetryInterval { get; set; }
        public bool ServiceWindowEnabled { get; set; }
        public DateTime FromTime { get; set; }
        public DateTime ToTime { get; set; }
        public SendHandler SendHandler { get; set; }
        public ProtocolType TransportType { get; set; }
    }

    public class CertificateInfo
    {
        public string LongName { get; set; }
        public string ThumbPrint { get; set; }
    }

    public class SendPort : IArtifact
    {
        private readonly Setting<PortStatus> status = new Setting<PortStatus>();
        private readonly Setting<TrackingTypes> tracking = new Setting<TrackingTypes>();

        public SendPort()
        {
            InboundTransforms = new TransformCollection((Action<Transform>)null);
            OutboundTransforms = new TransformCollection((Action<Transform>)null);
        }

        public Application Application { get; internal set; }
        internal CatalogStore Store => Application?.Store;
        internal object Id { get; set; }

        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsDynamic { get; set; }
        public bool IsTwoWay { get; set; }
        public string Filter { get; set; }
        public int Priority { get; set; }
        public bool RouteFailedMessage { get; set; }
        public bool StopSendingOnFailure { get; set; }
        public bool OrderedDelivery { get; set; }
        public TransportInfo PrimaryTransport { get; set; }
        public TransportInfo SecondaryTransport { get; set; }
        public Pipeline SendPipeline { get; set; }
        public Pipeline ReceivePipeline { get; set; }
        public CertificateInfo EncryptionCert { get; set; }
        public TransformCollection InboundTransforms { get; }
        public TransformCollection OutboundTransforms { get; }

        public PortStatus Status
        {
            get { return status.Value; }
            set { status.Set(value, Store, "UPDATE bts_sendport SET nPortStatus=@v WHERE nID=@id", Id, (int)value + 1); }
        }

        public TrackingTypes Tracking
        {
            get { return tracking.Value; }
            set { tracking.Set(value, Store, "UPDATE bts_sendport SET nTracking=@v WHERE nID=@id", Id, (int)value); }
        }

        string IArtifact.Key => Name;
        BtsAssembly IArtifact.Assembly => null;
    }

    public class SendPortGroup : IArtifact
    {
        private readonly Setting<PortStatus> status = new Setting<PortStatus>();

        public SendPortGroup()
        {
            SendPorts = new SendPortCollection((Action<SendPort>)null);
        }

        internal Application Application { get; set; }
        internal object Id { get; set; }

        public string Name { get; set; }
        public string Description { get; set; }
        public string Filter { get; set; }
        public SendPortCollection SendPorts { get; }

        public PortStatus Status
        {
            get { return status.Value; }
            set { status.Set(value, Application?.Store, "UPDATE bts_sendportgroup SET nPortStatus=@v WHERE nID=@id", Id, (int)value + 1); }
        }

        string IArtifact.Key => Name;
        BtsAssembly IArtifact.Assembly => null;
    }

    public class ReceivePort : IArtifact
    {
        private readonly Setting<TrackingTypes> tracking = new Setting<TrackingTypes>();

        public ReceivePort()
        {
            ReceiveLocations = new ArtifactCollection<ReceiveLocation>(l => l.ReceivePort = this);
            InboundTransforms = new TransformCollection((Action<Transform>)null);
            OutboundTransforms = new TransformCollection((Action<Transform>)null);
        }

        public Application Application { get; internal set; }
        internal object Id { get; set; }

        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsTwoWay { get; set; }
        public AuthenticationType Authentication { get; set; }
        public bool RouteFailedMessage { get; set; }
        public ArtifactCollection<ReceiveLocation> ReceiveLocations { get; }
        public TransformCollection InboundTransforms { get; }
        public TransformCollection OutboundTransforms { get; }

        public TrackingTypes Tracking
        {
            get { return tracking.Value; }
            set { tracking.Set(value, Application?.Store, "UPDATE bts_receiveport SET nTracking=@v WHERE nID=@id", Id, (int)value); }
        }

        string IArtifact.Key => Name;
        BtsAssembly IArtifact.Assembly => null;
    }

    public class ReceiveLocation : IArtifact
    {
        private readonly Setting<bool> enable = new Setting<bool>();

        public ReceivePort ReceivePort { get; internal set; }
        internal object Id { get; set; }

        public string Name { get; set; }
        public string Address { get; set; }
        public bool IsPrimary { get; set; }
        public ReceiveHandler ReceiveHandler { get; set; }
        public Pipeline ReceivePipeline { get; set; }
        public Pipeline SendPipeline { get; set; }
        public CertificateInfo EncryptionCert { get; set; }
        public bool StartDateEnabled { get; set; }
        public bool EndDateEnabled { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool ServiceWindowEnabled { get; set; }
        public DateTime FromTime { get; set; }
        public DateTime ToTime { get; set; }

        public bool Enable
        {
            get { return enable.Value; }
            set { enable.Set(value, ReceivePort?.Application?.Store, "UPDATE adm_ReceiveLocation SET Disabled=@v WHERE Id=@id", Id, !value); }
        }

        string IArtifact.Key => Name;
        BtsAssembly IArtifact.Assembly => null;
    }

    public class OrchestrationPort : IArtifact
    {
        public string Name { get; set; }
        public PortType PortType { get; set; }
        public ReceivePort ReceivePort { get; set; }
        public SendPort SendPort { get; set; }
        public SendPortGroup SendPortGroup { get; set; }

        string IArtifact.Key => Name;
        BtsAssembly IArtifact.Assembly => null;
    }

    public class PortType : AssemblyArtifact
    {
        public PortType()
        {
            Operations = new ArtifactCollection<PortTypeOperation>((Action<PortTypeOperation>)null);
        }

        public ArtifactCollection<PortTypeOperation> Operations { get; }
    }

    public class PortTypeOperation : IArtifact
    {
        public string Name { get; set; }
        public OperationType Type { get; set; }

        string IArtifact.Key => Name;
        BtsAssembly IArtifact.Assembly => null;
    }
}
