// Data contracts of the business service (Applications area).

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    /// <summary>
    /// Defines the wire contracts of the application operations: requests and responses in the
    /// service namespace, and the entities, enums and lists they carry in the entity namespace.
    /// Many response classes are empty parts that fix only the contract namespace and the
    /// BaseResponse base; their payloads come from the companion partial declarations. Every
    /// DataMember sets EmitDefaultValue false, so null, 0 and false are left out, and a reader of
    /// raw XML must take a missing element as that default. Entities keep unrecognised elements in
    /// ExtensionData. With no Order set, members are written after base members, alphabetically.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName = "applicationAudit")]
    public class ApplicationAuditCollection : List<ApplicationAudit>
    {
    }

    /// <summary>
    /// Each ApplicationGroup is written as an applicationGroup element. The list adds nothing to
    /// List&lt;T&gt;, so order and duplicates are kept exactly as they were added.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName = "applicationGroup")]
    public class ApplicationGroupList : List<ApplicationGroup>
    {
    }

    /// <summary>
    /// Items are written as applicationGroupConfiguration elements. This is a separate contract
    /// from ApplicationGroupList, so XML produced for one will not deserialize as the other.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName = "applicationGroupConfiguration")]
    public class ApplicationGroupsConfigurationList : List<ApplicationGroupConfiguration>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public partial class ApplicationThreshold : IExtensibleDataObject
    {
        /// <summary>
        /// A count of 0 is the default and is omitted from the XML, so a zero threshold and an
        /// unset threshold look the same to the receiver; both read back as 0.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int maxSuspendInstCount { get; set; }

        /// <summary>
        /// Like maxSuspendInstCount, 0 is not written, so a reader cannot tell a zero duration from
        /// one that was never set.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int maxSuspendInstCountDuration { get; set; }

        /// <summary>
        /// Not a DataMember: DataContractSerializer fills it with elements it did not recognise on
        /// read and writes them back on serialization. A round trip through this type therefore
        /// keeps fields added by a newer schema.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public partial class BizTalkApplication : IExtensibleDataObject
    {
        /// <summary>
        /// Needed because declaring the second constructor removes the implicit one.
        /// DataContractSerializer runs neither constructor when deserializing, so any setup added
        /// to a constructor is absent from received objects.
        /// </summary>
        public BizTalkApplication()
        {
        }

        /// <summary>
        /// Sets only name. Every other member keeps its type default: the three flags start false
        /// and the collections null, and none of them is written until assigned.
        /// </summary>
        public BizTalkApplication(string name, BizTalkEnvironmentSetting setting)
        {
            this.name = name;
        }

        /// <summary>
        /// Nests the same type inside itself. If references holds applications whose backReferences
        /// point at the original instance, the graph has a cycle, which DataContractSerializer
        /// rejects unless object references are preserved. These lists should therefore hold
        /// separate instances.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public BizTalkApplicationCollection backReferences { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string description { get; set; }

        /// <summary>
        /// The three flags are written only when true. A false flag produces no element and
        /// deserializes back to false, so round trips still give the same value.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool isConfigured { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool isDefault { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool isSystem { get; set; }

        /// <summary>
        /// The only member the two-argument constructor sets; a null name is omitted rather than
        /// written as nil.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string name { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public BizTalkApplicationCollection references { get; set; }

        /// <summary>
        /// A null value means no statistics element at all. A statistics block whose counts are all
        /// 0 is still written, as an element with no children, so readers can tell the two apart.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public BizTalkApplicationStatistics statistics { get; set; }

        /// <summary>
        /// Whichever ApplicationStatus member has numeric value 0 is the enum default, so with
        /// EmitDefaultValue false that status is never written and is read back by default.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ApplicationStatus status { get; set; }

        /// <summary>
        /// Same round-trip store as on ApplicationThreshold; it must stay out of the data members.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Holds BizTalkApplication items as bizTalkApplication elements. It is used for references,
    /// backReferences and the search response's applications, so all three share one XML shape.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName = "bizTalkApplication")]
    public class BizTalkApplicationCollection : List<BizTalkApplication>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class BizTalkApplicationServiceRequest : BaseRequest
    {
        /// <summary>
        /// Sits in the service namespace like the responses, while the entities are in the entity
        /// namespace. A null name is omitted, so the service sees null, not an empty string.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string applicationName { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public partial class BizTalkApplicationStatistics : IExtensibleDataObject
    {
        /// <summary>
        /// Zero suspended instances is not written; a reader gets 0 either way.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int numberOfSuspendedInstances { get; set; }

        /// <summary>
        /// Kept as a string, so whatever text the producer wrote passes through unchanged, with no
        /// date parsing or time zone handling in this contract.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string timeLastInstanceSuspended { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class ChangeOrchestrationStatusResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class ChangeSendPortGroupStatusResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class ChangeSendPortStatusResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class DeleteApplicationGroupRequest : BaseRequest
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public partial class FailureRateByPort : IExtensibleDataObject
    {
        /// <summary>
        /// A null series is omitted, so an entry with no data points arrives carrying only its
        /// name.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public AverageDataPoints dataPoints { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string name { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// FailureRateBySchemaList has items of the same shape, but each list uses its own item name,
    /// failureRateByPort here. XML for one list will not bind to the other.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName = "failureRateByPort")]
    public class FailureRateByPortList : List<FailureRateByPort>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public partial class FailureRateBySchema : IExtensibleDataObject
    {
        [DataMember(EmitDefaultValue = false)]
        public AverageDataPoints dataPoints { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string name { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Items are failureRateBySchema elements; the list is carried by
    /// GetFailureRateBySchemaResponse.data.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName = "failureRateBySchema")]
    public class FailureRateBySchemaList : List<FailureRateBySchema>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetApplicationAuditDataResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetApplicationGroupListResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetApplicationUnMappedArtifactsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetAuditArtifactsCountResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetBizTalkApplicationNamesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetBizTalkApplicationResourcesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetBizTalkApplicationResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetBizTalkApplicationsListResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetBizTalkApplicationsStatisticsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetFailureRateByPortResponse : BaseResponse
    {
        /// <summary>
        /// A null list is omitted, while an empty list is written as an empty element, so callers
        /// can tell an unset result from an empty one.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public FailureRateByPortList data { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetFailureRateBySchemaResponse : BaseResponse
    {
        /// <summary>
        /// Same member name and null handling as the port response, typed to schema rows.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public FailureRateBySchemaList data { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetOrchestrationResponse : BaseResponse
    {
        /// <summary>
        /// Returns a single orchestration. The search and status change responses instead carry an
        /// OrchestrationCollection.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public BizTalkOrchestration orchestration { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetOrchestrationsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetOrchestrationsStatisticsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetPipelineComponentStagesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetPipelineResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetPipelinesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetReceiveLocationAdapterPropertiesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetReceiveLocationsStatisticsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetReceivePortResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetReceivePortsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetSchemaResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetSchemasResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetSchemaXmlContentResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetSendAdapterPropertiesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetSendPortGroupResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetSendPortGroupsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetSendPortGroupsStatisticsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetSendPortResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetSendPortsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetSendPortsStatisticsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetTransformResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class GetTransformsResponse : BaseResponse
    {

    }

    /// <summary>
    /// Items are written as importApplicationGroupResult elements, in the order the results were
    /// added.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName = "importApplicationGroupResult")]
    public class ImportApplicationGroupResultList : List<ImportApplicationGroupResult>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class ManageApplicationGroupRequest : BaseRequest
    {

    }

    /// <summary>
    /// The item element is bizTalkOrchestration, not the class name, and clients must match that
    /// element name.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName = "bizTalkOrchestration")]
    public class OrchestrationCollection : List<BizTalkOrchestration>
    {
    }

    /// <summary>
    /// Items are pipeline elements. GetPipelinesResponse and SearchPipelinesResponse both use this
    /// type, so they return the same XML shape.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName = "pipeline")]
    public class PipelineCollection : List<Pipeline>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public partial class PipelineComponentProperties : IExtensibleDataObject
    {
        /// <summary>
        /// Any element received for this contract that no data member declares is kept here and
        /// written back unchanged when the object is serialized again.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Marked DataContract, so only EnumMember values serialize, each written as its name text,
    /// such as Receive. Receive is value 0, so it is what an unset field of this type holds.
    /// </summary>
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public enum PipelineDataType
    {
        [EnumMember]
        Receive,
        [EnumMember]
        Send
    }

    /// <summary>
    /// SendPort is value 0, so a field of this type left unset reads as SendPort, not as no choice.
    /// </summary>
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public enum PipelinePortType
    {
        [EnumMember]
        SendPort,
        [EnumMember]
        ReceiveLocation
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public partial class PortTypeOperation : IExtensibleDataObject
    {
        [DataMember(EmitDefaultValue = false)]
        public string name { get; set; }

        /// <summary>
        /// Written under the element opertionType, matching the property name. The OperationType
        /// value numbered 0 is never emitted.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public OperationType opertionType { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Wraps PortTypeOperation items as portTypeOperation elements, keeping their order.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName = "portTypeOperation")]
    public class PortTypeOperations : List<PortTypeOperation>
    {
    }

    /// <summary>
    /// Items are receivePort elements; SearchReceivePortsResponse.receivePorts uses this type.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName = "receivePort")]
    public class ReceivePortCollection : List<ReceivePort>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class RemoveOrphanedApplicationRequest : BaseRequest
    {
        /// <summary>
        /// A null list is dropped from the request, while an empty list is sent as an empty
        /// element, so the two reach the service differently.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public StringList applicationNames { get; set; }
    }

    /// <summary>
    /// Items are schema elements, shared by GetSchemasResponse and SearchSchemasResponse.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName = "schema")]
    public class SchemaCollection : List<Schema>
    {
    }

    /// <summary>
    /// Items are schemaSettingsInfo elements; order and duplicates are kept as added.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName = "schemaSettingsInfo")]
    public class SchemaSettingsInfoList : List<SchemaSettingsInfo>
    {
    }

    /// <summary>
    /// Document is value 0, so an unset SchemaType holds Document; both members serialize by name.
    /// </summary>
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public enum SchemaType
    {
        [EnumMember]
        Document,
        [EnumMember]
        Property
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class SearchArtifactsRequest : BaseRequest
    {
        /// <summary>
        /// A null query is omitted, leaving the request with only its BaseRequest members.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public SearchArtifactQueryRequest query { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class SearchBizTalkApplicationsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class SearchOrchestrationsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class SearchPipelinesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class SearchReceiveLocationsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class SearchReceivePortsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class SearchSchemasResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class SearchSendPortGroupsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class SearchSendPortsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/application/1.0")]
    public partial class SearchTransformsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public partial class SendPort : IExtensibleDataObject
    {
        /// <summary>
        /// Each send port carries its application name itself, so ports returned in one flat
        /// SendPortCollection can still be told apart by application.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string applicationName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string description { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string filter { get; set; }

        /// <summary>
        /// Inbound and outbound transforms use the same TransformsCollection type. A null
        /// collection is omitted, while an empty one is written as an empty element.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public TransformsCollection inboundTransforms { get; set; }

        /// <summary>
        /// Like the other bool flags on SendPort, written only when true.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool isDynamic { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool isIgnoreMonitoring { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool isScheduled { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool isTwoWay { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string name { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool orderedDelivery { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public TransformsCollection outboundTransforms { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public TransportInfo primaryTransport { get; set; }

        /// <summary>
        /// 0 is the default and is not written, so a port at priority 0 and one whose priority was
        /// never set serialize identically.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int priority { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public PulseMonSetting pulseMonSetting { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Pipeline receivePipeline { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool routeFailedMessage { get; set; }

        /// <summary>
        /// Same TransportInfo shape as primaryTransport; when null, it is left out entirely.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public TransportInfo secondaryTransport { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Pipeline sendPipeline { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool showScheduleWarning { get; set; }

        /// <summary>
        /// Whichever PortStatus value is numbered 0 is omitted on the wire and read back as the
        /// default.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public PortStatus status { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool stopSendingOnFailure { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public TrackingTypes tracking { get; set; }

        /// <summary>
        /// Keeps unknown elements of a send port across a read and a write, so a port read and sent
        /// back keeps fields this class does not declare.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName = "sendPort")]
    public class SendPortCollection : List<SendPort>
    {
    }

    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName = "sendPortGroup")]
    public class SendPortGroupCollection : List<SendPortGroup>
    {
    }

    /// <summary>
    /// Primary is value 0 and is what an unset field of this type holds; both members serialize by
    /// name.
    /// </summary>
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public enum SendPortTransportType
    {
        [EnumMember]
        Primary,
        [EnumMember]
        Secondary
    }

    /// <summary>
    /// Items are transform elements. The type is used for SendPort's inboundTransforms and
    /// outboundTransforms and by the transform list and search responses.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName = "transform")]
    public class TransformsCollection : List<Transform>
    {
    }
}
