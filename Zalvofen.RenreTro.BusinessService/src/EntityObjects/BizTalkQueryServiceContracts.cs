// Data contracts of the business service (Query area).

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    // The operator enums of OperateOnInstancesRequest hold the codes of the message box procedures' @sn...Operator
    // parameters (Query/QueryObjects.cs Operator) that the queries pass for their member.
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0")]
    public enum AdapterOperator
    {
        /// <summary>
        /// Unused = 0 is the value an operator field holds until one is set. A data contract enum
        /// is written by member name, not by number, so these codes matter only where the value is
        /// cast for the procedure parameter. Writing a value that has no EnumMember, such as
        /// (AdapterOperator)9, fails with a SerializationException.
        /// </summary>
        [EnumMember]
        Unused = 0,
        [EnumMember]
        Equals = 1,
        [EnumMember]
        NotEquals = 2,
        [EnumMember]
        Like = 3,
        [EnumMember]
        IsNull = 4,
        [EnumMember]
        NotNull = 5,
        /// <summary>
        /// Codes 6 and 7 close the 0 to 7 range. Each of the five comparison operator enums
        /// declares its own copy of that range, so a code added to one of them appears in none of
        /// the others.
        /// </summary>
        [EnumMember]
        GreaterThanOrEquals = 6,
        [EnumMember]
        LessThanOrEquals = 7
    }

    /// <summary>
    /// Same names and codes as AdapterOperator, but a distinct type. Converting between the two
    /// needs a cast through the number; for example, (ApplicationOperator)(int)AdapterOperator.Like
    /// gives Like, code 3.
    /// </summary>
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0")]
    public enum ApplicationOperator
    {
        [EnumMember]
        Unused = 0,
        [EnumMember]
        Equals = 1,
        [EnumMember]
        NotEquals = 2,
        [EnumMember]
        Like = 3,
        [EnumMember]
        IsNull = 4,
        [EnumMember]
        NotNull = 5,
        [EnumMember]
        GreaterThanOrEquals = 6,
        [EnumMember]
        LessThanOrEquals = 7
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class BizTalkQueryServiceRequest : BaseRequest
    {

    }

    /// <summary>
    /// Declares no members, so no value of this type has a name the serializer can write.
    /// </summary>
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0")]
    public enum ContextPropertyType
    {
    }

    /// <summary>
    /// Each configuration serializes as a customSQLQueryConfiguration element in the entity
    /// namespace.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0", ItemName = "customSQLQueryConfiguration")]
    public class CustomSQLQueryConfigurationList : List<CustomSQLQueryConfiguration>
    {
    }

    /// <summary>
    /// Items serialize as customSQLQuery elements. ExecuteCustomSQLQueryRequest and
    /// ManageCustomSQLQueryRequest each carry a single query of this same CustomSQLQuery type.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0", ItemName = "customSQLQuery")]
    public class CustomSQLQueryLists : List<CustomSQLQuery>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0")]
    public partial class DatabaseQuery : IExtensibleDataObject
    {
        /// <summary>
        /// Not a data member. On reading, the serializer stores here any elements this type does
        /// not declare and writes them back on the next write, so members added by a newer contract
        /// survive a round trip through this type.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class DeleteCustomSQLQueryResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class DeleteSavedQueryRequest : BaseRequest
    {
        /// <summary>
        /// Left out of the message while null. A request without it still deserializes, with
        /// queryId null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string queryId { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class DeleteSavedQueryResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class DownloadArchiveFileResponse : BaseResponse
    {
        /// <summary>
        /// The only download response in this set that carries a link without an item list.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string downloadLink { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class DownloadMessageInstanceMessagesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class DownloadMessageInstanceRequest : BaseRequest
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class DownloadServiceInstanceMessagesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class DownloadServiceInstanceRequest : BaseRequest
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class DownloadSubscriptionMessageResponse : BaseResponse
    {

    }

    /// <summary>
    /// Items serialize as downloadSubscription elements. DownloadSubscriptionMessageResponse
    /// returns them together with its downloadLink.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0", ItemName = "downloadSubscription")]
    public class DownloadSubscriptions : List<DownloadSubscription>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class DownloadTrackedMessageInstanceMessagesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class ExecuteCustomSQLQueryRequest : BaseRequest
    {
        /// <summary>
        /// Omitted while null. The query of ManageCustomSQLQueryRequest has the same type and
        /// behaves the same way.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public CustomSQLQuery query { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class ExecuteMessageInstanceQueryResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class ExecuteServiceInstanceOperationRequest : BaseRequest
    {
        /// <summary>
        /// One comment and one operation apply to every instance in serviceInstances. With no Order
        /// set, the three members are written alphabetically (comment, operation, serviceInstances)
        /// after the base request's members.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string comment { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ServiceInstanceOperation operation { get; set; }

        /// <summary>
        /// Uses the same ServiceInstances collection that ExecuteServiceInstanceQueryResponse
        /// returns, so query results can be passed back as operation targets without conversion.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ServiceInstances serviceInstances { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class ExecuteServiceInstanceOperationResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class ExecuteServiceInstanceQueryResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class GetContextPropertiesResponse : BaseResponse
    {
        /// <summary>
        /// Context properties and part names come back together in one response, and each is
        /// dropped from it while null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public MessageContextProperties contextProperties { get; set; }

        /// <summary>
        /// Plain strings, each written as an item element as MessagePartNames specifies.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public MessagePartNames partNames { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class GetCustomSQLQueryNamesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class GetDocSpecPropertyNamesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class GetMessageBoxDatabasesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class GetMessageBoxKPIResponse : BaseResponse
    {
        /// <summary>
        /// Dropped from the response while null, as the data of GetMessageVolumeBySchemaResponse
        /// is.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public MetricDataPointsList data { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class GetMessageInstancesForServiceInstanceIDResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class GetMessagePartResponse : BaseResponse
    {
        [DataMember(EmitDefaultValue = false)]
        public MessagePart part { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class GetMessageVolumeBySchemaResponse : BaseResponse
    {
        /// <summary>
        /// A list of MessageVolume entries, each pairing a schemaName with a count and written as a
        /// messageVolume element.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public MessageVolumeList data { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class GetPropertyListForQueryResponse : BaseResponse
    {
        /// <summary>
        /// GetSchemaPromotedPropertyListResponse returns the same PropertyInfoList type, so both
        /// responses share one element layout.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public PropertyInfoList propertyInfoList { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class GetQueryDefinitionListResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class GetSavedQueryListResponse : BaseResponse
    {
        /// <summary>
        /// Each entry is a SaveQueryList, written as a saveQueryList element.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public SavedQueryListCollection queries { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class GetSavedQueryResponse : BaseResponse
    {
        /// <summary>
        /// This is the same SaveQuery type that SaveQueryRequest sends, so a query read here has
        /// the shape a save takes.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public SaveQuery query { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class GetSchemaPromotedPropertyListResponse : BaseResponse
    {
        [DataMember(EmitDefaultValue = false)]
        public PropertyInfoList propertyInfoList { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class GetSearchArtifactQueryDefinitionListResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class GetServiceInstanceAuditDataResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class GetServiceInstanceResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class GetSQLQueryResultRequest : BaseRequest
    {
        /// <summary>
        /// As in DeleteSavedQueryRequest, the id travels as a string and is omitted while null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string queryId { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class GetSubscriptionsResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class GetSuspendedInstancesCountResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class GetValueListForPropertyResponse : BaseResponse
    {
        /// <summary>
        /// propertyName and valueList are written in that alphabetical order after the base
        /// response's members, and each is left out while null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string propertyName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ValueList valueList { get; set; }
    }

    /// <summary>
    /// Same eight codes as the other comparison operator enums, kept as a separate type.
    /// </summary>
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0")]
    public enum HostOperator
    {
        [EnumMember]
        Unused = 0,
        [EnumMember]
        Equals = 1,
        [EnumMember]
        NotEquals = 2,
        [EnumMember]
        Like = 3,
        [EnumMember]
        IsNull = 4,
        [EnumMember]
        NotNull = 5,
        [EnumMember]
        GreaterThanOrEquals = 6,
        [EnumMember]
        LessThanOrEquals = 7
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class IsDynamicMessagePatternResponse : BaseResponse
    {
        /// <summary>
        /// With EmitDefaultValue = false, a false flag is not written at all. A reader that finds
        /// no element leaves the property at its default of false, so the value still arrives
        /// intact.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool isDynamicPattern { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class ManageCustomSQLQueryRequest : BaseRequest
    {
        [DataMember(EmitDefaultValue = false)]
        public CustomSQLQuery query { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class ManageCustomSQLQueryResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class ManageDynamicMessagePatternRequest : BaseRequest
    {
        /// <summary>
        /// A null environment id is omitted from the message rather than sent.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string environmentId { get; set; }

        /// <summary>
        /// As in IsDynamicMessagePatternResponse, false is sent by leaving the element out. The
        /// receiver finds no element and reads the flag back as false.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool isDynamicPattern { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class ManageDynamicMessagePatternResponse : BaseResponse
    {

    }

    /// <summary>
    /// Each database serializes as a messageBoxDatabase element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0", ItemName = "messageBoxDatabase")]
    public class MessageBoxDatabases : List<MessageBoxDatabase>
    {
    }

    /// <summary>
    /// Items are messageContextProperty elements. This is the list that
    /// GetContextPropertiesResponse returns.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0", ItemName = "messageContextProperty")]
    public class MessageContextProperties : List<MessageContextProperty>
    {
    }

    /// <summary>
    /// Items are messageInstance elements. This list type is the response field of both
    /// GetMessageInstancesForServiceInstanceIDResponse and ExecuteMessageInstanceQueryResponse.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0", ItemName = "messageInstance")]
    public class MessageInstances : List<MessageInstance>
    {
    }

    /// <summary>
    /// ItemName makes each string an item element instead of the serializer's default element name
    /// for strings.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0", ItemName = "item")]
    public class MessagePartNames : List<string>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0")]
    public partial class MessageVolume : IExtensibleDataObject
    {
        /// <summary>
        /// A count of 0 is omitted, and a reader that finds no count element leaves it at 0, so a
        /// zero volume round-trips unchanged.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int count { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string schemaName { get; set; }

        /// <summary>
        /// Keeps elements this type does not declare across a read and a write, as DatabaseQuery
        /// does.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each entry serializes as a messageVolume element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0", ItemName = "messageVolume")]
    public class MessageVolumeList : List<MessageVolume>
    {
    }

    /// <summary>
    /// Same 0 to 7 codes as the other comparison operator enums, declared again for this member.
    /// </summary>
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0")]
    public enum PendingOperationOperator
    {
        [EnumMember]
        Unused = 0,
        [EnumMember]
        Equals = 1,
        [EnumMember]
        NotEquals = 2,
        [EnumMember]
        Like = 3,
        [EnumMember]
        IsNull = 4,
        [EnumMember]
        NotNull = 5,
        [EnumMember]
        GreaterThanOrEquals = 6,
        [EnumMember]
        LessThanOrEquals = 7
    }

    /// <summary>
    /// Items are propertyInfo elements. Two responses return this list type.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0", ItemName = "propertyInfo")]
    public class PropertyInfoList : List<PropertyInfo>
    {
    }

    /// <summary>
    /// Despite its name, the list holds SchemaTrackingProperty items, each written as a
    /// schemaTrackingProperty element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0", ItemName = "schemaTrackingProperty")]
    public class PropertyList : List<SchemaTrackingProperty>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0")]
    public partial class QueryDefinition : IExtensibleDataObject
    {
        [DataMember(EmitDefaultValue = false)]
        public string queryAlias { get; set; }

        /// <summary>
        /// QueryRequest.queryType carries the same QueryType, so a definition's type can be placed
        /// in a request as it stands.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public QueryType queryType { get; set; }

        /// <summary>
        /// Keeps undeclared elements across a read and a write.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each definition serializes as a queryDefinition element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0", ItemName = "queryDefinition")]
    public class QueryDefinitionList : List<QueryDefinition>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class QueryRequest : BaseRequest
    {
        /// <summary>
        /// ExecuteServiceInstanceQueryResponse returns this same CompositeFilter type as its
        /// groupByFilter.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public CompositeFilter compositeFilter { get; set; }

        /// <summary>
        /// A maxMatches of 0 is omitted and read back as 0, so an unset limit and a limit of 0 look
        /// the same to the receiver.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int maxMatches { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public QueryType queryType { get; set; }
    }

    /// <summary>
    /// Each entry is a SaveQueryList, written as a saveQueryList element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0", ItemName = "saveQueryList")]
    public class SavedQueryListCollection : List<SaveQueryList>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class SaveQueryRequest : BaseRequest
    {
        /// <summary>
        /// Omitted while null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public SaveQuery query { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class SaveQueryResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0")]
    public partial class SearchArtifactQueryDefinition : IExtensibleDataObject
    {
        /// <summary>
        /// Mirrors QueryDefinition field for field, but its queryType is a SearchArtifactQueryType.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string queryAlias { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public SearchArtifactQueryType queryType { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each definition serializes as a searchArtifactQueryDefinition element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0", ItemName = "searchArtifactQueryDefinition")]
    public class SearchArtifactQueryDefinitionList : List<SearchArtifactQueryDefinition>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class SearchArtifactQueryRequest : BaseRequest
    {
        [DataMember(EmitDefaultValue = false)]
        public CompositeFilter compositeFilter { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int maxMatches { get; set; }

        /// <summary>
        /// Adds a queryString to the filter and match limit that QueryRequest already has. As
        /// there, a maxMatches of 0 is not written.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string queryString { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public SearchArtifactQueryType queryType { get; set; }
    }

    /// <summary>
    /// Unlike the other operator enums, this one offers only code 8 besides Unused, a code outside
    /// the 0 to 7 range they share.
    /// </summary>
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0")]
    public enum ServiceClassOperator
    {
        [EnumMember]
        Unused = 0,
        [EnumMember]
        BitWiseAND = 8
    }

    /// <summary>
    /// Items are serviceInstanceAudit elements. GetServiceInstanceAuditDataResponse returns one of
    /// these lists.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0", ItemName = "serviceInstanceAudit")]
    public class ServiceInstanceAuditCollection : List<ServiceInstanceAudit>
    {
    }

    /// <summary>
    /// Items are serviceInstance elements. ExecuteServiceInstanceQueryResponse and
    /// ExecuteServiceInstanceOperationRequest both use this list type.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0", ItemName = "serviceInstance")]
    public class ServiceInstances : List<ServiceInstance>
    {
    }

    /// <summary>
    /// Same 0 to 7 codes as the other comparison operator enums, declared again for the service
    /// type member.
    /// </summary>
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0")]
    public enum ServiceTypeOperator
    {
        [EnumMember]
        Unused = 0,
        [EnumMember]
        Equals = 1,
        [EnumMember]
        NotEquals = 2,
        [EnumMember]
        Like = 3,
        [EnumMember]
        IsNull = 4,
        [EnumMember]
        NotNull = 5,
        [EnumMember]
        GreaterThanOrEquals = 6,
        [EnumMember]
        LessThanOrEquals = 7
    }

    /// <summary>
    /// Items are subscriptionDetail elements. This is the list type of GetSubscriptionsResponse.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0", ItemName = "subscriptionDetail")]
    public class SubscriptionDetails : List<SubscriptionDetail>
    {
    }

    /// <summary>
    /// Items are subscriptionExpression elements. This is the list type of
    /// GetSubscriptionFilterExpressionResponse.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0", ItemName = "subscriptionExpression")]
    public class SubscriptionExpressions : List<SubscriptionExpression>
    {
    }

    /// <summary>
    /// Each entry serializes as a subscription element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0", ItemName = "subscription")]
    public class Subscriptions : List<Subscription>
    {
    }

    /// <summary>
    /// No values are given explicitly, so ActivationSubscription is 0 and InstanceSubscription is
    /// 1. Reordering the members would change those numbers but not the names written on the wire.
    /// </summary>
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0")]
    public enum SubscriptionType
    {
        [EnumMember]
        ActivationSubscription,
        [EnumMember]
        InstanceSubscription
    }

    /// <summary>
    /// Like ContextPropertyType, declares no members, so none of its values has a name to
    /// serialize.
    /// </summary>
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0")]
    public enum SuspendedInstancesLevel
    {
    }
}
