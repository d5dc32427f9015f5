// Data contract members that only Main.BizTalkGroupBusinessService fills:
// the response fields of the group operations, and the server and SQL instance entities of the topology.

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class BizTalkServer : IExtensibleDataObject
    {
        /// <summary>
        /// BizTalkServer takes its DataContract attribute and the entity XML namespace from this
        /// part of the class. Every member is marked EmitDefaultValue = false, so a null string or
        /// object is left out of the XML instead of being written as a nil element. A reader
        /// therefore gets null for any element that is missing.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public string name { get; set; }
        /// <summary>
        /// operatingSystem and hardware use the same types as PhysicalSqlServer, so a BizTalk
        /// server and a SQL host describe their machine in the same shape.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public OperatingSystem operatingSystem { get; set; }
        [DataMember(EmitDefaultValue = false)] public Hardware hardware { get; set; }
        [DataMember(EmitDefaultValue = false)] public ProductInfo productInfo { get; set; }
        /// <summary>
        /// This reuses the BizTalkHostInstances collection, so each entry is written as a
        /// "bizTalkHostInstance" element. BizTalkHost.hostInstances uses the same type, which means
        /// per-server and per-host listings share one item shape.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public BizTalkHostInstances hostInstances { get; set; }
        /// <summary>
        /// ExtensionData is not a data member. DataContractSerializer stores any elements this
        /// class does not know while reading and writes them back when writing, so fields from a
        /// newer sender survive a round trip through this service.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    public partial class BizTalkServers
    {
        /// <summary>
        /// The other part of this partial class makes BizTalkServers a DataContract with
        /// ExtensionData, and this part adds its only data member. No ItemName is set on the list,
        /// so each item is written under BizTalkServer's own contract name. A null list is omitted,
        /// but an empty list is written as an empty "servers" element.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public List<BizTalkServer> servers { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class SqlServerInstance : IExtensibleDataObject
    {
        /// <summary>
        /// name and physicalServerName are independent strings. Nothing here requires
        /// physicalServerName to match the name of any PhysicalSqlServer.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public string name { get; set; }
        [DataMember(EmitDefaultValue = false)] public string physicalServerName { get; set; }
        [DataMember(EmitDefaultValue = false)] public ProductInfo productInfo { get; set; }
        /// <summary>
        /// These two flags are typed as ChoiceYesNoUnknown rather than bool. Because
        /// EmitDefaultValue is false, whatever value is the default of that type is omitted on the
        /// wire.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public ChoiceYesNoUnknown isClustered { get; set; }
        [DataMember(EmitDefaultValue = false)] public ChoiceYesNoUnknown isSQLAgentRunning { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each entry is written as a "sqlServerInstance" element in the entity namespace. Changing
    /// ItemName or Namespace changes the XML that existing clients parse.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName = "sqlServerInstance")]
    public class SqlServerInstances : List<SqlServerInstance>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class PhysicalSqlServer : IExtensibleDataObject
    {
        /// <summary>
        /// PhysicalSqlServer nests the instances that run on one host under that host's name,
        /// operating system and hardware.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public string name { get; set; }
        [DataMember(EmitDefaultValue = false)] public OperatingSystem operatingSystem { get; set; }
        [DataMember(EmitDefaultValue = false)] public Hardware hardware { get; set; }
        /// <summary>
        /// Each nested SqlServerInstance also carries its own physicalServerName, so the host name
        /// can appear at both levels. Nothing here keeps the two values in step.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public SqlServerInstances sqlServerInstances { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }
    }

    public partial class PhysicalSqlServers
    {
        /// <summary>
        /// This follows the same pattern as BizTalkServers.servers: the other part of the partial
        /// class supplies the DataContract and the ExtensionData, and this part supplies the list.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public List<PhysicalSqlServer> servers { get; set; }
    }

    /// <summary>
    /// Items are written as "biztalkHost", with a lower-case "t". This differs from the
    /// "bizTalkHostInstance" item name, and XML element names are case-sensitive, so clients must
    /// match each spelling exactly.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName = "biztalkHost")]
    public class BizTalkHosts : List<BizTalkHost>
    {
    }

    public partial class GetBizTalkServerResponse { [DataMember(EmitDefaultValue = false)] public BizTalkServer biztalkServer { get; set; } }
    public partial class GetSqlJobsResponse { [DataMember(EmitDefaultValue = false)] public SqlJobs sqlJobs { get; set; } }
    public partial class GetSqlJobsHistoryResponse { [DataMember(EmitDefaultValue = false)] public SqlJobsHistoryList sqlJobsHistory { get; set; } }
    public partial class ManageSqlJobsResponse { [DataMember(EmitDefaultValue = false)] public SqlJobs sqlJobs { get; set; } }
    public partial class GetSqlServerPhysicalNamesResponse { [DataMember(EmitDefaultValue = false)] public StringList sqlServerPhysicalNames { get; set; } }
    public partial class GetPhysicalSqlServersResponse { [DataMember(EmitDefaultValue = false)] public PhysicalSqlServers physicalSqlServers { get; set; } }
    public partial class GetPhysicalSqlServerResponse { [DataMember(EmitDefaultValue = false)] public PhysicalSqlServer physicalSqlServer { get; set; } }
    public partial class GetSqlServerInstancesResponse { [DataMember(EmitDefaultValue = false)] public SqlServerInstances sqlServerInstances { get; set; } }
    public partial class GetSqlServerInstanceResponse { [DataMember(EmitDefaultValue = false)] public SqlServerInstance sqlServerInstance { get; set; } }
    public partial class GetBizTalkHostsResponse { [DataMember(EmitDefaultValue = false)] public BizTalkHosts biztalkHosts { get; set; } }
    public partial class GetBizTalkHostResponse { [DataMember(EmitDefaultValue = false)] public BizTalkHost biztalkHost { get; set; } }
    public partial class GetBizTalkHostInstancesResponse { [DataMember(EmitDefaultValue = false)] public BizTalkHostInstances hostInstances { get; set; } }
    public partial class GetBizTalkAdapterSettingsResponse { [DataMember(EmitDefaultValue = false)] public BizTalkAdapterSettings adapterSettings { get; set; } }
    public partial class GetBizTalkAdapterSettingResponse { [DataMember(EmitDefaultValue = false)] public BizTalkAdapterSetting adapterSetting { get; set; } }
    public partial class GetBizTalkApplicationNamesResponse { [DataMember(EmitDefaultValue = false)] public StringList applicationNames { get; set; } }
    public partial class GetBizTalkApplicationResponse { [DataMember(EmitDefaultValue = false)] public BizTalkApplication application { get; set; } }
    public partial class GetBizTalkApplicationsListResponse { [DataMember(EmitDefaultValue = false)] public BizTalkApplicationCollection applications { get; set; } }
    public partial class GetMessageBoxDatabasesResponse { [DataMember(EmitDefaultValue = false)] public MessageBoxDatabases messageBoxDatabases { get; set; } }
    public partial class GetPlatformSettingsStatisticsResponse { [DataMember(EmitDefaultValue = false)] public PlatformSettingsStatistics platformSettingsStatistics { get; set; } }
    public partial class GetNTServicesResponse { [DataMember(EmitDefaultValue = false)] public NTServices ntServices { get; set; } }
    public partial class ManageNTServicesResponse { [DataMember(EmitDefaultValue = false)] public NTServices ntServices { get; set; } }
    public partial class ManageNTServicesRequest
    {
        /// <summary>
        /// Together with the other part of the class, this request derives from BaseRequest in the
        /// service namespace. These three members are its payload beyond the base fields, and
        /// ntServices holds the NTService entries the request carries.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public NTServices ntServices { get; set; }
        /// <summary>
        /// serverType and serverName are free text that the contract does not constrain. Either is
        /// left out of the XML when it is null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public string serverType { get; set; }
        [DataMember(EmitDefaultValue = false)] public string serverName { get; set; }
    }
    public partial class GetSendPortsResponse { [DataMember(EmitDefaultValue = false)] public SendPortCollection sendPorts { get; set; } }
    public partial class GetReceivePortsResponse { [DataMember(EmitDefaultValue = false)] public ReceivePortCollection receivePorts { get; set; } }
    public partial class GetOrchestrationsResponse { [DataMember(EmitDefaultValue = false)] public OrchestrationCollection orchestrations { get; set; } }
    public partial class GetTopologyResponse { [DataMember(EmitDefaultValue = false)] public Topology topology { get; set; } }
    public partial class GetBizTalkGroupStatisticsResponse { [DataMember(EmitDefaultValue = false)] public BizTalkGroupStatistics statistics { get; set; } }
    public partial class GetBizTalkGroupGeneralResponse { [DataMember(EmitDefaultValue = false)] public BizTalkGroupGeneral general { get; set; } }
    public partial class GetBizTalkGroupDatabasesResponse { [DataMember(EmitDefaultValue = false)] public BizTalkGroupDatabases databases { get; set; } }
    public partial class GetUserNTGroupsResponse { [DataMember(EmitDefaultValue = false)] public UserNTGroups userNTGroups { get; set; } }
    public partial class GetSuspendedInstancesCountResponse
    {
        /// <summary>
        /// Because this is an int with EmitDefaultValue = false, a count of 0 is not written. A
        /// .NET client still reads 0, but a schema-driven client sees no element at all.
        /// GetAuditArtifactsCountResponse instead uses long?, so its 0 is written and only null is
        /// omitted.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public int suspendedInstancesCount { get; set; }
        /// <summary>
        /// The time is carried as text and is never parsed by the contract. A null value is omitted
        /// from the XML.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public string timeLastInstanceSuspended { get; set; }
    }
    public partial class GetDocSpecPropertyNamesResponse { [DataMember(EmitDefaultValue = false)] public StringList docSpecPropertyNames { get; set; } }
    public partial class GetHostInstanceAuditDataResponse { [DataMember(EmitDefaultValue = false)] public HostInstanceAuditCollection hostInstanceAuditCollection { get; set; } }
    public partial class GetServerAuditDataResponse { [DataMember(EmitDefaultValue = false)] public ServerAuditCollection serverAuditCollection { get; set; } }
    public partial class GetApplicationAuditDataResponse { [DataMember(EmitDefaultValue = false)] public ApplicationAuditCollection applicationAuditCollection { get; set; } }
    public partial class GetTrackingManagerAuditDataResponse { [DataMember(EmitDefaultValue = false)] public TrackingManagerAuditCollection trackingManagerAuditCollection { get; set; } }
    public partial class GetLogicAppsDataResponse { [DataMember(EmitDefaultValue = false)] public LogicAppsAuditCollection logicAppsAuditCollection { get; set; } }
    public partial class GetAuditArtifactsCountResponse { [DataMember(EmitDefaultValue = false)] public long? artifactsCount { get; set; } }
    public partial class GetGovernanceAuditActivityHistoryResponse { [DataMember(EmitDefaultValue = false)] public GovernanceAuditActivityCollection governanceAuditActivityCollection { get; set; } }
    public partial class GetBHMReportResponse { [DataMember(EmitDefaultValue = false)] public BHMReport bhmReport { get; set; } }
    public partial class GetCustomSQLQueryNamesResponse { [DataMember(EmitDefaultValue = false)] public CustomSQLQueryLists customSQLQueryLists { get; set; } }
    public partial class ManageCustomSQLQueryResponse { [DataMember(EmitDefaultValue = false)] public CustomSQLQuery query { get; set; } }
    public partial class GetConfiguredStandbySQLInstanceResponse { [DataMember(EmitDefaultValue = false)] public string standbySqlInstanceName { get; set; } }
    public partial class GetLiveBackupHealthDetailsResponse { [DataMember(EmitDefaultValue = false)] public BackupLiveHealthDetail backupHealthDetails { get; set; } }
    public partial class GetBackupJobConfigurationResponse { [DataMember(EmitDefaultValue = false)] public BackupJobConfiguration backupJobConfiguration { get; set; } }
    public partial class UpdateBackupJobConfigurationResponse { [DataMember(EmitDefaultValue = false)] public BackupJobConfiguration backupJobConfiguration { get; set; } }
    public partial class UpdateBackupJobConfigurationRequest { [DataMember(EmitDefaultValue = false)] public BackupJobConfiguration backupJobConfiguration { get; set; } }
    public partial class GetSendPortsStatisticsResponse { [DataMember(EmitDefaultValue = false)] public SendPortsStatistics sendPortsStatistics { get; set; } }
    public partial class GetReceiveLocationsStatisticsResponse { [DataMember(EmitDefaultValue = false)] public ReceiveLocationsStatistics receiveLocationsStatistics { get; set; } }
    public partial class GetOrchestrationsStatisticsResponse { [DataMember(EmitDefaultValue = false)] public OrchestrationsStatistics orchestrationsStatistics { get; set; } }
    public partial class GetBizTalkApplicationsStatisticsResponse { [DataMember(EmitDefaultValue = false)] public BizTalkApplicationsStatistics biztalkApplicationsStatistics { get; set; } }
    public partial class GetBizTalkHostsStatisticsResponse { [DataMember(EmitDefaultValue = false)] public BizTalkHostsStatistics biztalkHostsStatistics { get; set; } }
}
