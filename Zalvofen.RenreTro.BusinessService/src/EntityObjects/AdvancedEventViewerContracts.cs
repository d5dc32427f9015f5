// Data contracts of the business service (EventViewer area).

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/advancedEventViewer/1.0")]
    public partial class DeleteKnowledgebaseArticlesBulkRequest : BaseRequest
    {
        /// <summary>
        /// With EmitDefaultValue off, a null list is left out of the message entirely. An empty
        /// list is not null, so it is still written as an empty element.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public NameValueList sourceArticleIds { get; set; }

        /// <summary>
        /// This is an enum, so its default is underlying value 0. That value is never written, and
        /// a reader that finds the element missing gets 0 back, so the round trip is lossless.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public KnowledgebaseSourceType sourceType { get; set; }
    }

    /// <summary>
    /// Each EventLogData is written as an eventLogData element. The element sits in the entity
    /// namespace, not the service namespace used by the request and response classes.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/advancedEventViewer/1.0", ItemName = "eventLogData")]
    public class EventLogDataCollection : List<EventLogData>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/advancedEventViewer/1.0")]
    public partial class EventLogDataServer : IExtensibleDataObject
    {
        /// <summary>
        /// A null server name is omitted rather than sent as an empty element.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string serverName { get; set; }

        /// <summary>
        /// This is the per-server list of widget counts. GetEventLogsCountResponse nests servers,
        /// then widgets, then counts per source.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public EventLogDataWidgets widgetData { get; set; }

        /// <summary>
        /// ExtensionData keeps any elements this contract does not declare, so they survive a read
        /// followed by a write. It is not itself a data member.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Items are named eventLogDataServer. The wrapper is the only type used for
    /// GetEventLogsCountResponse.data.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/advancedEventViewer/1.0", ItemName = "eventLogDataServer")]
    public class EventLogDataServers : List<EventLogDataServer>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/advancedEventViewer/1.0")]
    public partial class EventLogDataWidget : IExtensibleDataObject
    {
        /// <summary>
        /// Zero counts are not written. For example, criticals 0, errors 3 and warnings 0 serialize
        /// only errorsCount. The reader restores the missing counts as 0.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public long criticalsCount { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public long errorsCount { get; set; }

        /// <summary>
        /// The source string labels the counts in this widget. A null source drops the element,
        /// leaving only the counts.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string source { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public long warningsCount { get; set; }

        /// <summary>
        /// This holds unknown elements for round-tripping, as on EventLogDataServer.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Items are named eventLogDataWidget within each server's widgetData.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/advancedEventViewer/1.0", ItemName = "eventLogDataWidget")]
    public class EventLogDataWidgets : List<EventLogDataWidget>
    {
    }

    /// <summary>
    /// Each column value is a plain string in an element named item.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/advancedEventViewer/1.0", ItemName = "item")]
    public class EventLogFilterColumnValues : List<string>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/advancedEventViewer/1.0")]
    public partial class GetEventLogDataMessageResponse : BaseResponse
    {
        /// <summary>
        /// The message is omitted when null, so a reply with only BaseResponse content carries no
        /// message element.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string message { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/advancedEventViewer/1.0")]
    public partial class GetEventLogDataResponse : BaseResponse
    {
        /// <summary>
        /// A null collection is omitted. Callers should treat a missing element as null, not as an
        /// empty list.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public EventLogDataCollection eventLogDataCollection { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/advancedEventViewer/1.0")]
    public partial class GetEventLogFilterColumnValuesResponse : BaseResponse
    {
        [DataMember(EmitDefaultValue = false)]
        public EventLogFilterColumnValues eventLogFilterColumnValues { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/advancedEventViewer/1.0")]
    public partial class GetEventLogKBArticleRequest : BaseRequest
    {
        /// <summary>
        /// The request carries the same EventLogData type that GetEventLogKBArticleResponse
        /// returns.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public EventLogData eventLogData { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/advancedEventViewer/1.0")]
    public partial class GetEventLogKBArticleResponse : BaseResponse
    {
        /// <summary>
        /// This returns an EventLogData, the same type sent in the request.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public EventLogData eventLogData { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/advancedEventViewer/1.0")]
    public partial class GetEventLogsCountResponse : BaseResponse
    {
        /// <summary>
        /// Servers each hold widgets, and each widget holds per-source critical, error and warning
        /// counts.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public EventLogDataServers data { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/advancedEventViewer/1.0")]
    public partial class GetKnowledgebaseListForEventLogResponse : BaseResponse
    {
        /// <summary>
        /// This is null and omitted when no list is set.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public KBEventLogTagTypeCollection eventLogKBs { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/advancedEventViewer/1.0")]
    public partial class GetKnowledgebaseListForServiceInstanceResponse : BaseResponse
    {
        /// <summary>
        /// This is null and omitted when no list is set.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public KBServiceInstanceTagTypeCollection serviceInstanceKBs { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/advancedEventViewer/1.0")]
    public partial class GetKnowledgebaseSourceIdsResponse : BaseResponse
    {
        /// <summary>
        /// Source ids travel as bare strings, with item names taken from KnowledgebaseSourceIds.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public KnowledgebaseSourceIds knowledgebaseSourceIds { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/advancedEventViewer/1.0")]
    public partial class GetServiceInstanceKBArticlesRequest : BaseRequest
    {
        /// <summary>
        /// The service instance is omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ServiceInstance serviceInstance { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/advancedEventViewer/1.0")]
    public partial class GetServiceInstanceKBArticlesResponse : BaseResponse
    {

    }

    /// <summary>
    /// Items are named importKBEventLogResult.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/advancedEventViewer/1.0", ItemName = "importKBEventLogResult")]
    public class ImportKBEventLogResultList : List<ImportKBEventLogResult>
    {
    }

    /// <summary>
    /// Items are named importKBServiceInstanceResult.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/advancedEventViewer/1.0", ItemName = "importKBServiceInstanceResult")]
    public class ImportKBServiceInstanceResultList : List<ImportKBServiceInstanceResult>
    {
    }

    /// <summary>
    /// Items are named kBEventLogTagTypeConfiguration. Only the element name includes "Type"; the
    /// class name does not.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/advancedEventViewer/1.0", ItemName = "kBEventLogTagTypeConfiguration")]
    public class KBEventLogTagConfigurationList : List<KBEventLogTagTypeConfiguration>
    {
    }

    /// <summary>
    /// Items are named kBEventLogTagType, and the list is used by
    /// GetKnowledgebaseListForEventLogResponse.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/advancedEventViewer/1.0", ItemName = "kBEventLogTagType")]
    public class KBEventLogTagTypeCollection : List<KBEventLogTagType>
    {
    }

    /// <summary>
    /// Items are named kBServiceInstanceTagConfiguration.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/advancedEventViewer/1.0", ItemName = "kBServiceInstanceTagConfiguration")]
    public class KBServiceInstanceConfigurationList : List<KBServiceInstanceTagConfiguration>
    {
    }

    /// <summary>
    /// Items are named kBServiceInstanceTagType, and the list is used by
    /// GetKnowledgebaseListForServiceInstanceResponse.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/advancedEventViewer/1.0", ItemName = "kBServiceInstanceTagType")]
    public class KBServiceInstanceTagTypeCollection : List<KBServiceInstanceTagType>
    {
    }

    /// <summary>
    /// Each id is a plain string in an element named item, the same shape as
    /// EventLogFilterColumnValues.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/advancedEventViewer/1.0", ItemName = "item")]
    public class KnowledgebaseSourceIds : List<string>
    {
    }
}
