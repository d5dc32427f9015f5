// Data contracts of the business service (BizTalkGroup area).

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class BackupCompression : IExtensibleDataObject
    {
        /// <summary>
        /// compression is an int, so a value of 0 is omitted under EmitDefaultValue = false. On the
        /// wire, 0 and a missing element cannot be told apart, and both read back as 0.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int compression { get; set; }

        /// <summary>
        /// This holds unknown elements received with a BackupCompression and writes them back on
        /// reserialization. It is not itself a data member.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class BackupDeleteHistory : IExtensibleDataObject
    {
        /// <summary>
        /// A daysToKeep of 0 is not written and reads back as 0, the same as when the element is
        /// absent.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int daysToKeep { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each record is written as "backupHistoryRecord". BackupLiveHealthDetail uses this type for
    /// both its full-backup list and its log-backup list.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName = "backupHistoryRecord")]
    public class BackupHistoryRecords : List<BackupHistoryRecord>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class BackupLiveHealthDetail : IExtensibleDataObject
    {
        /// <summary>
        /// The three health flags share the type ChoiceYesNoUnknown. Each one is omitted whenever
        /// it holds that type's default value.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ChoiceYesNoUnknown isBackupJobEnabled { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ChoiceYesNoUnknown isJobHistoryHealthy { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ChoiceYesNoUnknown isSQLAgentStarted { get; set; }

        /// <summary>
        /// The collection type places no limit on how many items it holds, so the five in the name
        /// depends entirely on whatever code fills the list.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public SQLJobHistoryRecords lastFiveHistoryRecords { get; set; }

        /// <summary>
        /// lastFullBackupRecords and lastLogBackupRecords share one item type and one element name.
        /// The property a record sits under is therefore what tells a reader which kind of backup
        /// it describes.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public BackupHistoryRecords lastFullBackupRecords { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public BackupHistoryRecords lastLogBackupRecords { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class BackupMarkAll : IExtensibleDataObject
    {
        /// <summary>
        /// backupPath and name are plain strings, and each is omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string backupPath { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string name { get; set; }

        /// <summary>
        /// useLocalTime is an int rather than a bool, so 0 is omitted on the wire and any other
        /// value is written as a number.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int useLocalTime { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each EnumMember has no Value, so it is written by its member name, "Full" or "Log". The
    /// underlying numbers follow declaration order, Full = 0 and Log = 1, which makes Full the
    /// value omitted by any EmitDefaultValue = false member of this type. Reordering the members
    /// would change which value disappears from the XML.
    /// </summary>
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public enum BackupType
    {
        [EnumMember]
        Full,
        [EnumMember]
        Log
    }

    /// <summary>
    /// Each adapter setting is written as a "bizTalkAdapterSetting" element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName = "bizTalkAdapterSetting")]
    public class BizTalkAdapterSettings : List<BizTalkAdapterSetting>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class BizTalkDatabaseServerUsages : IExtensibleDataObject
    {
        /// <summary>
        /// The disk-usage collection is attached to one database, identified by dbName on
        /// serverName. Both identifiers are plain strings with no link to other entities.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public BizTalkDatabaseDiskUsagesCollection bizTalkDatabaseDiskUsagesCollection { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string dbName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string serverName { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each entry is written as "bizTalkDatabaseServerUsages", the plural form, which matches the
    /// item class name rather than a singular form.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName = "bizTalkDatabaseServerUsages")]
    public class BizTalkDatabaseServerUsagesCollection : List<BizTalkDatabaseServerUsages>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class BizTalkGroupCertificate : IExtensibleDataObject
    {
        /// <summary>
        /// BizTalkGroupCertificate has no data members, so it serializes as an empty element. The
        /// one exception is unknown content it received, which is kept here and written back
        /// unchanged.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class BizTalkGroupServiceRequest : BaseRequest
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class BizTalkGroupServiceResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class BizTalkGroupWindowsGroups : IExtensibleDataObject
    {
        /// <summary>
        /// BizTalkGroupWindowsGroups works like BizTalkGroupCertificate: only content preserved
        /// from a received message ever appears in its XML.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class BizTalkHost : IExtensibleDataObject
    {
        /// <summary>
        /// Declaring the name constructor removes the implicit parameterless one, so this
        /// constructor keeps new BizTalkHost() compiling. DataContractSerializer does not run
        /// constructors when it reads.
        /// </summary>
        public BizTalkHost()
        {
        }

        /// <summary>
        /// This constructor sets only name. Every other member keeps its default: null references,
        /// false flags, and InProcess as hostType.
        /// </summary>
        public BizTalkHost(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// NTGroupName starts with capitals, unlike the other members. The property name is the XML
        /// element name, so renaming it changes the wire format.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string NTGroupName { get; set; }

        /// <summary>
        /// hostInstances lists this host's instances using the same item shape as
        /// BizTalkServer.hostInstances.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public BizTalkHostInstances hostInstances { get; set; }

        /// <summary>
        /// InProcess is value 0 of BizTalkHostType, so an in-process host writes no hostType
        /// element and a reader gets InProcess from the default. Isolated (1) and IsolatedAdapter
        /// (2) are always written.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public BizTalkHostType hostType { get; set; }

        /// <summary>
        /// All four bool flags are omitted when false. For example, a default host that has only
        /// send handlers writes just isDefault and isSendHandlersPresent.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool isDefault { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool isOrchestrationsPresent { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool isReceiveHandlersPresent { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool isSendHandlersPresent { get; set; }

        /// <summary>
        /// name is the only member the convenience constructor sets.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string name { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public HostThrottling throttling { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class BizTalkHostInstance : IExtensibleDataObject
    {
        /// <summary>
        /// BizTalkHostInstance members follow the same omission rule: any member holding its type's
        /// default value is left out of the XML.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ClusterType clusterType { get; set; }

        /// <summary>
        /// creationTime is text and is not parsed or validated here.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string creationTime { get; set; }

        /// <summary>
        /// hostName and serverName tie an instance to a host and a server by string alone. No
        /// object reference connects them.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string hostName { get; set; }

        /// <summary>
        /// This copy of hostType is separate from BizTalkHost.hostType, and nothing keeps the two
        /// equal.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public BizTalkHostType hostType { get; set; }

        /// <summary>
        /// isDisabled is written only when true, so an enabled instance carries no isDisabled
        /// element.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool isDisabled { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string logOn { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string name { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string serverName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public BizTalkHostInstanceStatus status { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class BizTalkHostInstanceRegistrySettings : IExtensibleDataObject
    {
        [DataMember(EmitDefaultValue = false)]
        public RegistryCLRHosting clrHosting { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each host instance is written as "bizTalkHostInstance", with a capital "T" in "Talk".
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName = "bizTalkHostInstance")]
    public class BizTalkHostInstances : List<BizTalkHostInstance>
    {
    }

    /// <summary>
    /// Stop is the only member, so its value is 0. ExecuteBizTalkHostOperationRequest.operation has
    /// EmitDefaultValue = false, so Stop is never written, yet a reader still gets Stop from the
    /// default. Inserting a member before Stop would change that outcome.
    /// </summary>
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public enum BizTalkHostOperation
    {
        [EnumMember]
        Stop
    }

    /// <summary>
    /// Declaration order fixes the values InProcess = 0, Isolated = 1 and IsolatedAdapter = 2.
    /// Because InProcess is 0, it is the value omitted from XML.
    /// </summary>
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public enum BizTalkHostType
    {
        [EnumMember]
        InProcess,
        [EnumMember]
        Isolated,
        [EnumMember]
        IsolatedAdapter
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class BizTalkServers : IExtensibleDataObject
    {
        /// <summary>
        /// This part gives BizTalkServers its DataContract and ExtensionData. The servers list is
        /// declared in the other part of the class.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class BringMonitoringServerActiveResponse : BaseResponse
    {
        [DataMember(EmitDefaultValue = false)]
        public MonitoringServer monitoringServer { get; set; }
    }

    /// <summary>
    /// Each entry is written as a "database" element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName = "database")]
    public class DatabaseCollection : List<Database>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class Databases : IExtensibleDataObject
    {
        /// <summary>
        /// MessageBox databases are held in msgboxDatabases, and every other database goes in
        /// otherDatabases. Either list is omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public MessageBoxDatabases msgboxDatabases { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public DatabaseCollection otherDatabases { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class DeleteMBVThresholdRequest : BaseRequest
    {
        /// <summary>
        /// alarmName is the request's only field of its own, and it is omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string alarmName { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class EnterpriseSSOMasterSecretServer : IExtensibleDataObject
    {
        /// <summary>
        /// EnterpriseSSOMasterSecretServer has only ExtensionData, so it carries nothing but
        /// content preserved from a received message.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class ExecuteBizTalkHostInstanceOperationRequest : BaseRequest
    {
        /// <summary>
        /// The server name and host name together name one host instance. Both are plain strings.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string biztalkServerName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string hostName { get; set; }

        /// <summary>
        /// A single operation value applies to the named instance.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public BizTalkHostInstanceOperation operation { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class ExecuteBizTalkHostOperationRequest : BaseRequest
    {
        /// <summary>
        /// hostNames lets one request apply the same operation to several hosts. A null list is
        /// omitted.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public StringList hostNames { get; set; }

        /// <summary>
        /// Stop is value 0, so it is never written here. A reader still deserializes the missing
        /// element as Stop.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public BizTalkHostOperation operation { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetAllEnvironmentStatisticsInfoListResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetBackupJobConfigurationResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetBizTalkAdapterSettingResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetBizTalkAdapterSettingsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetBizTalkGroupDatabasesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetBizTalkGroupGeneralResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetBizTalkGroupStatisticsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetBizTalkHostInstancesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetBizTalkHostResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetBizTalkHostsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetBizTalkHostsStatisticsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetBizTalkRelatedDatabasesResponse : BaseResponse
    {
        /// <summary>
        /// The result comes back as one Databases object that splits MessageBox databases from all
        /// others.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public Databases bizTalkRelatedDatabases { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetBizTalkServerResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetConfiguredSQLServerNamesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetHostInstanceAuditDataResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetHostInstancesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetLiveBackupHealthDetailsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetMoniteredServersResponse : BaseResponse
    {
        /// <summary>
        /// This response uses MoniteredServersList, the same type as
        /// SetMoniteredServersRequest.data, so a list that has been read can be sent back
        /// unchanged.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public MoniteredServersList data { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetMonitoringServersHAResponse : BaseResponse
    {
        /// <summary>
        /// The monitoring servers are returned as a MonitoringServers collection of
        /// "monitoringServer" items.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public MonitoringServers monitoringServers { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetNTServicesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetNTServiceStatusResponse : BaseResponse
    {
        /// <summary>
        /// serviceStatus is returned as text, not as the NTServiceState enum that NTService.state
        /// uses.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string serviceStatus { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetPhysicalSqlServerResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetPhysicalSqlServersResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetPlatformSettingsStatisticsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetPulseMonDataForApplicationResponse : BaseResponse
    {
        /// <summary>
        /// The result is a single BizTalkApplication.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public BizTalkApplication application { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetServerAuditDataResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetSqlJobsHistoryResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetSqlJobsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetSqlServerInstanceResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetSqlServerInstancesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetSqlServerPhysicalNamesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetTopologyResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class GetUserNTGroupsResponse : BaseResponse
    {

    }

    /// <summary>
    /// Each audit entry is written as "hostInstanceAudit".
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName = "hostInstanceAudit")]
    public class HostInstanceAuditCollection : List<HostInstanceAudit>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class ManageMonitoringServicesRequest : BaseRequest
    {
        /// <summary>
        /// One operation value applies to every entry in services.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public MonitoringServiceOperation operation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public MonitoringServices services { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class ManageMonitoringServicesResponse : BaseResponse
    {
        /// <summary>
        /// The response returns a MonitoringServices list of the same shape as the request's
        /// services.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public MonitoringServices monitoringServices { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class ManageNTServicesRequest : BaseRequest
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class ManageNTServicesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class ManageSqlJobsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class MoniteredServer : IExtensibleDataObject
    {
        /// <summary>
        /// serverName and type are both free text. MoniteredServerRequest.serverType is likewise a
        /// plain string, and the contract does not check either one.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string serverName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string type { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class MoniteredServerRequest : BaseRequest
    {
        /// <summary>
        /// environmentId is text and is omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string environmentId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string serverType { get; set; }
    }

    /// <summary>
    /// Each entry is written as "moniteredServer", using the same spelling as the class name.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName = "moniteredServer")]
    public class MoniteredServersList : List<MoniteredServer>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class MonitoringServer : IExtensibleDataObject
    {
        /// <summary>
        /// currentlyActive is omitted when false, so only an active server carries the element.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool currentlyActive { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string id { get; set; }

        /// <summary>
        /// lastLiveTime is carried as text and is not parsed here.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string lastLiveTime { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string registeredServerName { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each entry is written as "monitoringServer".
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName = "monitoringServer")]
    public class MonitoringServers : List<MonitoringServer>
    {
    }

    /// <summary>
    /// Each entry is written as "monitoringService".
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName = "monitoringService")]
    public class MonitoringServices : List<MonitoringService>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class NTService : IExtensibleDataObject
    {
        /// <summary>
        /// acceptPause and acceptStop appear in the XML only when they are true.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool acceptPause { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool acceptStop { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string displayName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string logOnAs { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string name { get; set; }

        /// <summary>
        /// A processId of 0 is not written and reads back as 0.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int processId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string serverName { get; set; }

        /// <summary>
        /// startMode and state each drop their enum's zero value from the XML under
        /// EmitDefaultValue = false.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public NTServiceStartMode startMode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public NTServiceState state { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Items are written as "nTService", with a lower-case "n" and a capital "T". Clients must
    /// match this casing.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName = "nTService")]
    public class NTServices : List<NTService>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class PhysicalSqlServers : IExtensibleDataObject
    {
        /// <summary>
        /// This part gives PhysicalSqlServers its DataContract and ExtensionData. The servers list
        /// is declared in the other part of the class.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each entry is written as "serverAudit".
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName = "serverAudit")]
    public class ServerAuditCollection : List<ServerAudit>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class SetMoniteredServersRequest : BaseRequest
    {
        /// <summary>
        /// data is a MoniteredServersList, the same type GetMoniteredServersResponse returns.
        /// environmentId is a separate string that travels alongside it.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public MoniteredServersList data { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string environmentId { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class SetMoniteredServersResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class SqlJob : IExtensibleDataObject
    {
        [DataMember(EmitDefaultValue = false)]
        public string description { get; set; }

        /// <summary>
        /// enabled is written only when true, so a disabled job has no enabled element.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool enabled { get; set; }

        /// <summary>
        /// jobId is kept as text, not as a Guid, so its format is not checked here.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string jobId { get; set; }

        /// <summary>
        /// SqlJobHistory.runStatus and SqlJobHistoryJobStep.runStatus use this same
        /// SqlJobLastRunOutcome type.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public SqlJobLastRunOutcome lastRunOutcome { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string name { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string owner { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class SqlJobHistory : IExtensibleDataObject
    {
        /// <summary>
        /// A categoryId of 0 is not written, so 0 and a missing element read back alike.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int categoryId { get; set; }

        /// <summary>
        /// All date and time fields of this class are strings and are not parsed by the contract.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string createdDateTime { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string description { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string jobId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string jobName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string modifiedDateTime { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string owner { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string runDateTime { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string runDuration { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public SqlJobLastRunOutcome runStatus { get; set; }

        /// <summary>
        /// Each job history entry nests its own list of steps, written as "sqlJobHistoryJobStep"
        /// items.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public SqlJobsHistoryJobStepList sqlJobsHistoryJobStepList { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class SqlJobHistoryJobStep : IExtensibleDataObject
    {
        [DataMember(EmitDefaultValue = false)]
        public string description { get; set; }

        /// <summary>
        /// Each step repeats its parent's jobId as a string. Nothing ties the two values together.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string jobId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string runDateTime { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string runDuration { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public SqlJobLastRunOutcome runStatus { get; set; }

        /// <summary>
        /// A stepId of 0 is omitted, so a step numbered 0 looks the same as one with no stepId.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int stepId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string stepName { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class SQLJobHistoryRecord : IExtensibleDataObject
    {
        /// <summary>
        /// SQLJobHistoryRecord is a separate, flatter type from SqlJobHistory. Its status field
        /// uses SQLJobStatus rather than SqlJobLastRunOutcome.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string executionTimestamp { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string jobName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string message { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public SQLJobStatus status { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Items are written as "sQLJobHistoryRecord", with this exact casing.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName = "sQLJobHistoryRecord")]
    public class SQLJobHistoryRecords : List<SQLJobHistoryRecord>
    {
    }

    /// <summary>
    /// Each job is written as "sqlJob".
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName = "sqlJob")]
    public class SqlJobs : List<SqlJob>
    {
    }

    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName = "sqlJobHistoryJobStep")]
    public class SqlJobsHistoryJobStepList : List<SqlJobHistoryJobStep>
    {
    }

    /// <summary>
    /// Each history entry is written as "sqlJobHistory".
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName = "sqlJobHistory")]
    public class SqlJobsHistoryList : List<SqlJobHistory>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class SQLJobStep : IExtensibleDataObject
    {
        [DataMember(EmitDefaultValue = false)]
        public string command { get; set; }

        /// <summary>
        /// A stepId of 0 is omitted here too.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int stepId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string stepName { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Items are written as "sQLJobStep".
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName = "sQLJobStep")]
    public class SQLJobSteps : List<SQLJobStep>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class SQLServerNames : IExtensibleDataObject
    {
        /// <summary>
        /// environmentId is paired with the node-name list, so one SQLServerNames value belongs to
        /// one environment.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string environmentId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public SQLServerNodeNames sqlServerNodeNames { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Items are written as "sQLServerNodeName".
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName = "sQLServerNodeName")]
    public class SQLServerNodeNames : List<SQLServerNodeName>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class UpdateBackupJobConfigurationRequest : BaseRequest
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class UpdateBackupJobConfigurationResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class UpdateConfiguredSQLServerNamesRequest : BaseRequest
    {
        /// <summary>
        /// isPingEnabled is written only when true. A missing element reads back as false.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool isPingEnabled { get; set; }

        /// <summary>
        /// serverNames is a StringList. A null list is omitted, while an empty list is written as
        /// an empty element.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public StringList serverNames { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class UpdateConfiguredSQLServerNamesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkGroup/1.0")]
    public partial class UpdateMBVThresholdRequest : BaseRequest
    {
        /// <summary>
        /// alarmName identifies the alarm, and mbvThreshold carries the new values. Either is
        /// omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string alarmName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public MBVThreshold mbvThreshold { get; set; }
    }

    /// <summary>
    /// Each group name is a bare string written as an "item" element. This is the only collection
    /// here that holds strings rather than data contract objects.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName = "item")]
    public class UserNTGroups : List<string>
    {
    }
}
