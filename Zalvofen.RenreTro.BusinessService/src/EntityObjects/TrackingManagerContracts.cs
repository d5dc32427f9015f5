// Data contracts of the business service (Tracking area).

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    /// <summary>
    /// Each string is written as an element named "item". A client built from the schema binds
    /// these elements only while the namespace and the item name stay unchanged.
    /// SetReceivePortTrackingForApplicationsRequest uses this list to carry plain application
    /// names.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkApplication/1.0", ItemName = "item")]
    public class ApplicationNameTrackingList : List<string>
    {
    }

    /// <summary>
    /// This is the list that GetApplicationTrackingListResponse returns, with each entry written as
    /// an "applicationTracking" element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkApplication/1.0", ItemName = "applicationTracking")]
    public class ApplicationTrackingList : List<ApplicationTracking>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkApplication/1.0")]
    public partial class ArtifactTracking : IExtensibleDataObject
    {
        /// <summary>
        /// With EmitDefaultValue false, a null name is left out of the message rather than written
        /// as a nil element. A receiver that finds it missing gets null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string name { get; set; }

        /// <summary>
        /// The tracking setting for one artifact travels as a single free-form string, not as a
        /// list or an enum, so the contract itself checks no format. Whatever value is placed here
        /// is passed through unchanged.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string trackingTypes { get; set; }

        /// <summary>
        /// Holds elements the serializer did not recognise, such as members added by a later
        /// contract, so that reading and then rewriting an ArtifactTracking keeps them.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// The orchestration, pipeline, receive port and send port request types below all share this
    /// list type, so changing its "artifactTracking" item name changes all four messages at once.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkApplication/1.0", ItemName = "artifactTracking")]
    public class ArtifactTrackingList : List<ArtifactTracking>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class ExecuteTrackingServiceInstanceQueryResponse : BaseResponse
    {
        /// <summary>
        /// An empty but non-null collection is written as an empty element and reads back as an
        /// empty list. A null collection is omitted and reads back as null, so callers must handle
        /// both forms.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public TrackingServiceInstances trackingServiceInstances { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class GetApplicationTrackingListResponse : BaseResponse
    {
        /// <summary>
        /// Omitted when null, so a response without this element means no list was set, not an
        /// empty list.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ApplicationTrackingList applicationTrackingList { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class GetPipelinesTrackingListResponse : BaseResponse
    {
        /// <summary>
        /// No Name is given, so this property name is also the element name on the wire. Renaming
        /// the property changes the element, and existing clients would no longer bind it.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public PipelinesTrackingList pieplinesTrackingList { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class GetSchemasTrackingListResponse : BaseResponse
    {
        /// <summary>
        /// Omitted when null, like the other response payloads in this file.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public SchemasTrackingList schemasTrackingList { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class GetTrackingDatabaseSizeResponse : BaseResponse
    {
        /// <summary>
        /// Left out of the response whenever no DtaDbInfo was assigned.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public DtaDbInfo dtaDbInfo { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class GetTrackingManagerAuditDataResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class GetTrackingQueryDefinitionListResponse : BaseResponse
    {
        /// <summary>
        /// Omitted when null, so an absent element and an empty list mean different things to the
        /// caller.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public TrackingQueryDefinitionList trackingQueryDefinitionList { get; set; }
    }

    /// <summary>
    /// Each entry is written as a "pipelineTracking" element. GetPipelinesTrackingListResponse
    /// carries the list in its pieplinesTrackingList member.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkApplication/1.0", ItemName = "pipelineTracking")]
    public class PipelinesTrackingList : List<PipelineTracking>
    {
    }

    /// <summary>
    /// The same list shape travels both ways: GetSchemasTrackingListResponse returns it, and
    /// SetSchemaTrackingRequest sends it back as schemaNameList.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkApplication/1.0", ItemName = "schemaTracking")]
    public class SchemasTrackingList : List<SchemaTracking>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkApplication/1.0")]
    public partial class SchemaTracking : IExtensibleDataObject
    {
        /// <summary>
        /// Holds the per-property tracking entries of the schema and is omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public PropertyList propertyList { get; set; }

        /// <summary>
        /// Identifies the schema to which the propertyList belongs. It is omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string schemaName { get; set; }

        /// <summary>
        /// Keeps unrecognised elements so that they are not lost when the object is rewritten.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkApplication/1.0")]
    public partial class SchemaTrackingProperty : IExtensibleDataObject
    {
        /// <summary>
        /// False is the default for bool, so an untracked property is written without isTracked at
        /// all, and only true ever appears on the wire. For example, {propertyName "X", isTracked
        /// false} is serialized with propertyName alone. The reader still gets false, because a
        /// missing member keeps its default.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool isTracked { get; set; }

        /// <summary>
        /// Names the property that isTracked applies to. It is omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string propertyName { get; set; }

        /// <summary>
        /// Preserves unknown elements across a read and rewrite.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetApplicationsTrackingRequest : BaseRequest
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetApplicationsTrackingResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetApplicationTrackingRequest : BaseRequest
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetApplicationTrackingResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetGlobalTrackingRequest : BaseRequest
    {
        /// <summary>
        /// A value of 0 is the int default, so it is not emitted. A request that sets 0 therefore
        /// arrives identical to one that never set the field, and the receiver cannot tell them
        /// apart.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int globalTrackingValue { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetGlobalTrackingResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetOrchestrationsTrackingRequest : BaseRequest
    {
        /// <summary>
        /// A single free-form tracking string that applies to orchestrations as a whole, in
        /// contrast to the per-name entries of SetOrchestrationTrackingRequest.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string orchTrackingTypes { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetOrchestrationsTrackingResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetOrchestrationTrackingForApplicationsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetOrchestrationTrackingRequest : BaseRequest
    {
        /// <summary>
        /// Each entry pairs one orchestration name with its own trackingTypes string, so different
        /// orchestrations can receive different settings in one request.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ArtifactTrackingList orchestrationNameList { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetOrchestrationTrackingResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetPipelinesTrackingRequest : BaseRequest
    {
        /// <summary>
        /// A single free-form tracking string for pipelines, with no per-name breakdown.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string pipeTrackingTypes { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetPipelinesTrackingResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetPipelineTrackingForApplicationsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetPipelineTrackingRequest : BaseRequest
    {
        /// <summary>
        /// Each ArtifactTracking entry names one pipeline and carries its own tracking string.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ArtifactTrackingList pipelineNameList { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetPipelineTrackingResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetReceivePortsTrackingRequest : BaseRequest
    {
        /// <summary>
        /// A single string that applies to receive ports, omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string trackingTypes { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetReceivePortsTrackingResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetReceivePortTrackingForApplicationsRequest : BaseRequest
    {
        /// <summary>
        /// Plain names, each written as an "item" element. All of the listed applications share the
        /// one trackingTypes value below.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ApplicationNameTrackingList applicationNameTrackingList { get; set; }

        /// <summary>
        /// The one tracking string applied to every application in applicationNameTrackingList.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string trackingTypes { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetReceivePortTrackingForApplicationsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetReceivePortTrackingRequest : BaseRequest
    {
        /// <summary>
        /// Per-receive-port entries, each with its own name and tracking string.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ArtifactTrackingList receivePortNameList { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetReceivePortTrackingResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetSchemasTrackingRequest : BaseRequest
    {
        /// <summary>
        /// False is not emitted. A request that disables schema tracking carries no schemaEnable
        /// element and reads back as false.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool schemaEnable { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetSchemasTrackingResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetSchemaTrackingForApplicationsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetSchemaTrackingRequest : BaseRequest
    {
        /// <summary>
        /// Reuses the list type returned by GetSchemasTrackingListResponse, so each entry carries a
        /// schemaName and its propertyList.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public SchemasTrackingList schemaNameList { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetSchemaTrackingResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetSendPortsTrackingRequest : BaseRequest
    {
        /// <summary>
        /// A single string that applies to send ports, omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string trackingTypes { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetSendPortsTrackingResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetSendPortTrackingForApplicationsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetSendPortTrackingRequest : BaseRequest
    {
        /// <summary>
        /// Per-send-port entries, each with its own name and tracking string.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ArtifactTrackingList sendPortNameList { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class SetSendPortTrackingResponse : BaseResponse
    {

    }

    /// <summary>
    /// Values are serialized by member name, not by number, and only members marked EnumMember can
    /// be written. A peer that lacks a newly added member cannot read messages that carry it.
    /// </summary>
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkApplication/1.0")]
    public enum TrackingManagerAuditCategory
    {
        [EnumMember]
        Application,
        [EnumMember]
        Rule
    }

    /// <summary>
    /// Each audit entry is written as a "trackingManagerAudit" element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkApplication/1.0", ItemName = "trackingManagerAudit")]
    public class TrackingManagerAuditCollection : List<TrackingManagerAudit>
    {
    }

    /// <summary>
    /// Disable is declared first, so it is value 0 and the default. An operation field that is
    /// never assigned reads as Disable.
    /// </summary>
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkApplication/1.0")]
    public enum TrackingManagerAuditOperation
    {
        [EnumMember]
        Disable,
        [EnumMember]
        Enable
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkApplication/1.0")]
    public partial class TrackingQueryDefinition : IExtensibleDataObject
    {
        /// <summary>
        /// Omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string queryAlias { get; set; }

        /// <summary>
        /// GetMessageEvents is value 0, so with EmitDefaultValue false a definition of that type is
        /// written without queryType. It still reads back as GetMessageEvents.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public TrackingQueryType queryType { get; set; }

        /// <summary>
        /// Preserves unknown elements across a read and rewrite.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each definition is written as a "trackingQueryDefinition" element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkApplication/1.0", ItemName = "trackingQueryDefinition")]
    public class TrackingQueryDefinitionList : List<TrackingQueryDefinition>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkApplication/1.0")]
    public partial class TrackingQueryRequest : BaseRequest
    {
        /// <summary>
        /// The filter is sent only when set. A null filter leaves the element out of the request.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public CompositeFilter compositeFilter { get; set; }

        /// <summary>
        /// A value of 0 is not emitted, so a request with maxMatches 0 looks the same on the wire
        /// as one that never set it.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int maxMatches { get; set; }

        /// <summary>
        /// As with TrackingQueryDefinition, a GetMessageEvents query is sent without this element
        /// and is read back as GetMessageEvents because that is the default.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public TrackingQueryType queryType { get; set; }
    }

    /// <summary>
    /// Declaration order fixes the underlying numbers: GetMessageEvents 0, GetServiceInstances 1,
    /// MessageEvents 2, TrackedMessageEvents 3, TrackedServiceInstances 4. The wire carries names,
    /// but reordering the members changes which one is the default and so which one is omitted when
    /// EmitDefaultValue is false.
    /// </summary>
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkApplication/1.0")]
    public enum TrackingQueryType
    {
        [EnumMember]
        GetMessageEvents,
        [EnumMember]
        GetServiceInstances,
        [EnumMember]
        MessageEvents,
        [EnumMember]
        TrackedMessageEvents,
        [EnumMember]
        TrackedServiceInstances
    }

    /// <summary>
    /// ExecuteTrackingServiceInstanceQueryResponse returns this list, with each instance written as
    /// a "trackingServiceInstance" element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkApplication/1.0", ItemName = "trackingServiceInstance")]
    public class TrackingServiceInstances : List<TrackingServiceInstance>
    {
    }
}
