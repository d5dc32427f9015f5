// Data contracts of the business service (Bam area).

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    /// <summary>
    /// Has the same shape as BamActivitySearchSelectedColumns, but as a separate type each list
    /// keeps its own contract. Both write their entries as item elements.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/activityMonitoring/1.0", ItemName = "item")]
    public class BamActivitySearchOrderbyColumns : List<string>
    {
    }

    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/activityMonitoring/1.0", ItemName = "item")]
    public class BamActivitySearchSelectedColumns : List<string>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/activityMonitoring/1.0")]
    public partial class CheckActivityInstanceRequest : BaseRequest
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/activityMonitoring/1.0")]
    public partial class DownloadBAMRelatedDocumentsRequest : BaseRequest
    {
        /// <summary>
        /// A null activityName is left out of the XML and reads back as null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string activityName { get; set; }

        /// <summary>
        /// A plain List rather than a CollectionDataContract class, so its entries use the element
        /// type's default contract name instead of a chosen ItemName.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<BamRelatedDocument> relatedDocuments { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/activityMonitoring/1.0")]
    public partial class DownloadBAMRelatedDocumentsResponse : BaseResponse
    {
        /// <summary>
        /// The path comes back as text. Nothing in this contract checks its form.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string relatedDocumentPath { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/activityMonitoring/1.0")]
    public partial class ExecuteActivitySearchRequest : BaseRequest
    {
        /// <summary>
        /// Members of this request are written alphabetically after the inherited context:
        /// bamDateColumnTimeZones, compositeFilter, maxMatches, orderbyColumns, orderbyDesc,
        /// selectedColumns, viewName.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<BamDateColumnTimeZone> bamDateColumnTimeZones { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public CompositeFilter compositeFilter { get; set; }

        /// <summary>
        /// Because EmitDefaultValue is false, a value of 0 is not written. The receiver still reads
        /// 0, so an explicit 0 and an absent value cannot be told apart.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int maxMatches { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public BamActivitySearchOrderbyColumns orderbyColumns { get; set; }

        /// <summary>
        /// false is never written and true always is. A request that omits the element therefore
        /// reads as false.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool orderbyDesc { get; set; }

        /// <summary>
        /// Entries are written as item elements. A null list omits the whole element.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public BamActivitySearchSelectedColumns selectedColumns { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string viewName { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/activityMonitoring/1.0")]
    public partial class ExecuteActivitySearchResponse : BaseResponse
    {
        /// <summary>
        /// The result is a single string, so any structure inside it is left for the caller to
        /// parse.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string queryResult { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/activityMonitoring/1.0")]
    public partial class GetActivityInfoResponse : BaseResponse
    {
        /// <summary>
        /// A plain List, so its entries take ActivityColumnInfo's own contract name.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<ActivityColumnInfo> activityColumnInfoCollection { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/activityMonitoring/1.0")]
    public partial class GetActivityInstancesForRelatedActivityRequest : BaseRequest
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/activityMonitoring/1.0")]
    public partial class GetActivityInstancesForRelatedActivityResponse : BaseResponse
    {
        [DataMember(EmitDefaultValue = false)]
        public string relatedActivityInstances { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/activityMonitoring/1.0")]
    public partial class GetActivityNamesForViewResponse : BaseResponse
    {
        /// <summary>
        /// StringList writes each name as an item element.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public StringList activityNames { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/activityMonitoring/1.0")]
    public partial class GetActivityTimeWindowsForViewResponse : BaseResponse
    {
        /// <summary>
        /// A null list is omitted, while an empty list is written as an empty element.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<BamActivityTimeWindow> activityTimeWindows { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/activityMonitoring/1.0")]
    public partial class GetAuthorizedAccountsForViewResponse : BaseResponse
    {
        [DataMember(EmitDefaultValue = false)]
        public StringList bamViewAccounts { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/activityMonitoring/1.0")]
    public partial class GetBAMDatabasesResponse : BaseResponse
    {
        /// <summary>
        /// The element name is databases, and its items follow the contract on DatabaseCollection.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public DatabaseCollection databases { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/activityMonitoring/1.0")]
    public partial class GetGovernanceAuditActivityHistoryRequest : BaseRequest
    {
        [DataMember(EmitDefaultValue = false)]
        public string activityId { get; set; }

        /// <summary>
        /// Omitted when null, so the receiving code must handle a request without an audit group.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public AuditGroup auditGroup { get; set; }

        /// <summary>
        /// Sent as text and not parsed by the serializer, so any string deserializes and its date
        /// format must be agreed by both sides.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string fromDateTime { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/activityMonitoring/1.0")]
    public partial class GetGovernanceAuditActivityHistoryResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/activityMonitoring/1.0")]
    public partial class GetReferenceDocumentsResponse : BaseResponse
    {
        [DataMember(EmitDefaultValue = false)]
        public List<BamRelatedDocument> relatedDocuments { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/activityMonitoring/1.0")]
    public partial class GetRelatedActivityInstancesResponse : BaseResponse
    {
        [DataMember(EmitDefaultValue = false)]
        public string relatedActivities { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/activityMonitoring/1.0")]
    public partial class GetRelatedActivityStatusResponse : BaseResponse
    {
        [DataMember(EmitDefaultValue = false)]
        public string relatedActivityStatus { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/activityMonitoring/1.0")]
    public partial class GetServiceInstanceActivityIdsResponse : BaseResponse
    {
        /// <summary>
        /// Written before serviceInstanceId because of alphabetical member order.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public MessageFlowActivityIds activityIds { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string serviceInstanceId { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/activityMonitoring/1.0")]
    public partial class GetViewsResponse : BaseResponse
    {
        /// <summary>
        /// View names are written as item elements through StringList.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public StringList bamViewNames { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/activityMonitoring/1.0")]
    public partial class GovernanceAuditActivity : IExtensibleDataObject
    {
        /// <summary>
        /// Element names are case-sensitive, so these members read AuditDateTime and Message,
        /// unlike the camelCase names used elsewhere. AuditDateTime is written first.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string AuditDateTime { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Message { get; set; }

        /// <summary>
        /// Not a DataMember. It only holds unrecognised elements so that they survive a read
        /// followed by a write.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each entry is written as a governanceAuditActivity element in the entity namespace.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/activityMonitoring/1.0", ItemName = "governanceAuditActivity")]
    public class GovernanceAuditActivityCollection : List<GovernanceAuditActivity>
    {
    }
}
