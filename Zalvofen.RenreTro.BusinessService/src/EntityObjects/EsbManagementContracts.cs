/*
 * Declares the request, response and entity data contracts for ESB management. Each request or
 * response derives from BaseRequest or BaseResponse and uses the service namespace, while the
 * lists and records it carries use the entity namespace. Most reads follow one pattern: a request
 * holding only an stime string gets a response whose single data member is a named list of
 * records, and the chart records nest further lists of GraphDataPoints. Reference-typed members
 * use EmitDefaultValue=false, so null values disappear from the XML, while int, long, bool and
 * enum members are always written.
 */
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    /// <summary>
    /// Declares no members of its own, so its XML body holds only what BaseResponse contributes. It
    /// is not partial, so no other declaration can add members to this contract.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "DeleteESBFaultResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class DeleteESBFaultResponse : BaseResponse
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "DownloadESBMessageResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public partial class DownloadESBMessageResponse : BaseResponse
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "DownloadESBMessagesInFaultRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public partial class DownloadESBMessagesInFaultRequest : BaseRequest
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "DownloadESBMessagesInFaultResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public partial class DownloadESBMessagesInFaultResponse : BaseResponse
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "ResubmitSingleMessageRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public partial class ResubmitSingleMessageRequest : BaseRequest
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "ResubmitSingleMessageResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public partial class ResubmitSingleMessageResponse : BaseResponse
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetESBAuditDataResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public partial class GetESBAuditDataResponse : BaseResponse
    {
    }

    /// <summary>
    /// With no Order set, the serializer writes BaseResponse members first and then these
    /// alphabetically, so downloadLink comes before faults. On read, elements that arrive out of
    /// this order are not bound to their properties.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetESBFaultsResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetESBFaultsResponse : BaseResponse
    {
        /// <summary>
        /// The faults element takes this contract's service namespace, while each eSBFault item
        /// inside it takes the entity namespace of the ESBFaults collection contract.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ESBFaults faults { get; set; }

        /// <summary>
        /// Omitted from the XML whenever it is null, so a reader sees no difference between a
        /// missing element and a null link.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string downloadLink { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetESBFaultExceptionResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetESBFaultExceptionResponse : BaseResponse
    {
        /// <summary>
        /// When no exception record is set, the whole esbFaultException element is left out.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ESBFaultException esbFaultException { get; set; }
    }

    /// <summary>
    /// Returns bare strings rather than records, wrapped in the ESBFaultFilterColumnValues list.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetESBFaultFilterColumnValuesResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetESBFaultFilterColumnValuesResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ESBFaultFilterColumnValues esbFaultFilterColumnValues { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetESBFaultMessageContentResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetESBFaultMessageContentResponse : BaseResponse
    {
        /// <summary>
        /// A single part rather than a list, so one response carries the content of at most one
        /// message part.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ESBFaultMessagePart messagePart { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetESBFaultMessageContextPropertiesResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetESBFaultMessageContextPropertiesResponse : BaseResponse
    {
        /// <summary>
        /// Only null drops this element; an empty list still writes an empty wrapper with no
        /// eSBFaultMessageContextProperty children.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ESBFaultMessageContextProperties contextProperties { get; set; }
    }

    /// <summary>
    /// Returns message instances whose identifiers, dates and resubmit flags are all carried as
    /// text.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetESBFaultMessageInstancesResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetESBFaultMessageInstancesResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ESBFaultMessageInstances messageInstances { get; set; }
    }

    /// <summary>
    /// This is the first of the chart requests that all share one shape, a single optional stime
    /// string. Nothing here checks its format, and an absent element reads back as null.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetFaultCountByAppRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetFaultCountByAppRequest : BaseRequest
    {
        /// <summary>
        /// Because stime is text, any parsing or range check has to happen in the code that handles
        /// the request; the serializer accepts any string.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string stime { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetFaultCountByAppResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetFaultCountByAppResponse : BaseResponse
    {
        /// <summary>
        /// Items appear as appFaultInfo elements, each pairing an application name with an integer
        /// count.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public FaultCountByApp data { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetFaultCountByErrorTypeRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetFaultCountByErrorTypeRequest : BaseRequest
    {
        /// <summary>
        /// Same optional text field as the other chart requests; a null stime is simply not sent.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string stime { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetFaultCountByErrorTypeResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetFaultCountByErrorTypeResponse : BaseResponse
    {
        /// <summary>
        /// Items appear as errorFaultInfo elements, with counts grouped by errorType.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public FaultCountByErrorType data { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetFaultCountByServiceRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetFaultCountByServiceRequest : BaseRequest
    {
        /// <summary>
        /// Optional stime text, omitted when null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string stime { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetFaultCountByServiceResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetFaultCountByServiceResponse : BaseResponse
    {
        /// <summary>
        /// Items appear as serviceFaultInfo elements, with counts grouped by serviceName.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public FaultCountByService data { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetFaultCountOverTimeByAppRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetFaultCountOverTimeByAppRequest : BaseRequest
    {
        /// <summary>
        /// Optional stime text, omitted when null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string stime { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetFaultCountOverTimeByAppResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetFaultCountOverTimeByAppResponse : BaseResponse
    {
        /// <summary>
        /// The XML is three levels deep: the list, one appFaultOverTime entry per application, and
        /// that entry's dataPoint elements.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public FaultCountOverTimeByApp data { get; set; }
    }

    /// <summary>
    /// Its data uses the same FaultCountOverTimeByService list as
    /// GetFaultCountOverTimeByServiceResponse. Both bodies therefore carry serviceFaultOverTime
    /// items and differ only in their root element name.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetFaultCountOverTimeByAppServiceResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetFaultCountOverTimeByAppServiceResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public FaultCountOverTimeByService data { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetFaultCountOverTimeByServiceRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetFaultCountOverTimeByServiceRequest : BaseRequest
    {
        /// <summary>
        /// Optional stime text, omitted when null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string stime { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetFaultCountOverTimeByServiceResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetFaultCountOverTimeByServiceResponse : BaseResponse
    {
        /// <summary>
        /// Items are serviceFaultOverTime entries, each holding a nested FaultOverTimeList.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public FaultCountOverTimeByService data { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetResubmissionOverTimeByApplicationRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetResubmissionOverTimeByApplicationRequest : BaseRequest
    {
        /// <summary>
        /// Optional stime text, omitted when null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string stime { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetResubmissionOverTimeByApplicationResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetResubmissionOverTimeByApplicationResponse : BaseResponse
    {
        /// <summary>
        /// Items are appResubOverTime entries, each holding its own ResubOverTimeList of points.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ResubmissionOverTimeByApplication data { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetResubmissionOverTimeByServiceRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetResubmissionOverTimeByServiceRequest : BaseRequest
    {
        /// <summary>
        /// Optional stime text, omitted when null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string stime { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetResubmissionOverTimeByServiceResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetResubmissionOverTimeByServiceResponse : BaseResponse
    {
        /// <summary>
        /// Items are serviceResubOverTime entries keyed by serviceName.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ResubmissionOverTimeByService data { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetItineraryExecutionTimesRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetItineraryExecutionTimesRequest : BaseRequest
    {
        /// <summary>
        /// Optional stime text, omitted when null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string stime { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetItineraryExecutionTimesResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetItineraryExecutionTimesResponse : BaseResponse
    {
        /// <summary>
        /// Items are itineraryExecution entries, each holding its own ExecTimeList of points.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ItineraryExecutionTimesList data { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetProcessedItinerariesRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetProcessedItinerariesRequest : BaseRequest
    {
        /// <summary>
        /// Optional stime text, omitted when null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string stime { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetProcessedItinerariesResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetProcessedItinerariesResponse : BaseResponse
    {
        /// <summary>
        /// Items are processedItinerary entries, each carrying a name and an amount as text.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ProcessedItinerariesList data { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetRunningItinerariesRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetRunningItinerariesRequest : BaseRequest
    {
        /// <summary>
        /// Optional stime text, omitted when null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string stime { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetRunningItinerariesResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetRunningItinerariesResponse : BaseResponse
    {
        /// <summary>
        /// Items are runningItinerary entries, each carrying a name and an amount as text.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public RunningItinerariesList data { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetRunningItineraryServicesRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetRunningItineraryServicesRequest : BaseRequest
    {
        /// <summary>
        /// Optional stime text, omitted when null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string stime { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetRunningItineraryServicesResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/esbManagement/1.0")]
    public class GetRunningItineraryServicesResponse : BaseResponse
    {
        /// <summary>
        /// Items are runningItineraryService entries keyed by serviceBusinessName.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public RunningItineraryServicesList data { get; set; }
    }

    /// <summary>
    /// A collection contract: it serializes as an ESBFaults element whose children are eSBFault
    /// items. List&lt;ESBFault&gt; supplies all the behaviour, and a null entry is written as a nil
    /// item rather than skipped.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ESBFaults", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0", ItemName = "eSBFault")]
    public class ESBFaults : System.Collections.Generic.List<ESBFault>
    {
    }

    /// <summary>
    /// Each audit log is written as an eSBAuditLog child, in list order.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ESBAuditLogList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0", ItemName = "eSBAuditLog")]
    public class ESBAuditLogList : System.Collections.Generic.List<ESBAuditLog>
    {
    }

    /// <summary>
    /// Each string is written as a value element. Order and duplicates are kept exactly as added,
    /// because List&lt;string&gt; neither sorts nor deduplicates.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ESBFaultFilterColumnValues", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0", ItemName = "value")]
    public class ESBFaultFilterColumnValues : System.Collections.Generic.List<string>
    {
    }

    /// <summary>
    /// Wraps ESBFaultMessageContextProperty records as eSBFaultMessageContextProperty children.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ESBFaultMessageContextProperties", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0", ItemName = "eSBFaultMessageContextProperty")]
    public class ESBFaultMessageContextProperties : System.Collections.Generic.List<ESBFaultMessageContextProperty>
    {
    }

    /// <summary>
    /// All four strings are optional. The serializer writes them in alphabetical order:
    /// contextPropertyId, name, type, value.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "ESBFaultMessageContextProperty", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0")]
    public class ESBFaultMessageContextProperty : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// Not a data member. It stores any elements the contract does not declare, and the
        /// serializer writes them back out on the next serialize, so an unchanged object
        /// round-trips without losing them.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string contextPropertyId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string name { get; set; }

        /// <summary>
        /// Held as text, so the serializer does not check it against any list of types.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string type { get; set; }

        /// <summary>
        /// A null value drops the element, so on read it cannot be told apart from a property that
        /// was never sent.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string value { get; set; }
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ESBFaultMessageInstances", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0", ItemName = "eSBFaultMessageInstance")]
    public class ESBFaultMessageInstances : System.Collections.Generic.List<ESBFaultMessageInstance>
    {
    }

    /// <summary>
    /// All eleven members are strings, including insertedDate and the two resubmit flags, so the
    /// serializer does no date or boolean conversion. On the wire they appear alphabetically,
    /// starting activityId, contentType, faultId. Renaming a property can move it in that order and
    /// break readers that expect the old sequence.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "ESBFaultMessageInstance", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0")]
    public class ESBFaultMessageInstance : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// Keeps undeclared elements for the round trip, as in the other entity records.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// Links the instance to its fault; the value is not checked against the response's other
        /// members.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string faultId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string messageId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string messageName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string nativeMessageId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string activityId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string interchangeId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string contentType { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string routingUrl { get; set; }

        /// <summary>
        /// Plain text rather than a DateTime, so whatever the sender wrote passes through
        /// unchanged.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string insertedDate { get; set; }

        /// <summary>
        /// Held as text, so any value is accepted on read, not only xs:boolean literals.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string resubmitAttempted { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string resubmitSuccessful { get; set; }
    }

    /// <summary>
    /// Describes one message part: its content, whether it parsed, and its content type.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "ESBFaultMessagePart", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0")]
    public class ESBFaultMessagePart : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// Null content drops the element, while an empty string is still written as an empty
        /// element.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string content { get; set; }

        /// <summary>
        /// EmitDefaultValue stays at its default of true, so isParsed is written even when false.
        /// An absent element reads back as false.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isParsed { get; set; }

        /// <summary>
        /// Omitted when null, so a part that has no parse error carries no parseError element.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string parseError { get; set; }

        /// <summary>
        /// Always written, even at the enum's zero value, because EmitDefaultValue is left at true.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ESBMessageContentType partContentType { get; set; }
    }

    /// <summary>
    /// Wraps AppFaultInfo records as appFaultInfo children.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "FaultCountByApp", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0", ItemName = "appFaultInfo")]
    public class FaultCountByApp : System.Collections.Generic.List<AppFaultInfo>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "AppFaultInfo", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0")]
    public class AppFaultInfo : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// Round-trip store for elements that this contract does not declare.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string applicationName { get; set; }

        /// <summary>
        /// Always written, so a zero count appears as 0 rather than being dropped. As an int it
        /// holds at most 2,147,483,647.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int faultCount { get; set; }
    }

    /// <summary>
    /// Wraps ErrorFaultInfo records as errorFaultInfo children.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "FaultCountByErrorType", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0", ItemName = "errorFaultInfo")]
    public class FaultCountByErrorType : System.Collections.Generic.List<ErrorFaultInfo>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "ErrorFaultInfo", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0")]
    public class ErrorFaultInfo : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string errorType { get; set; }

        /// <summary>
        /// Always written, including zero, for the same reason as AppFaultInfo.faultCount.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int faultCount { get; set; }
    }

    /// <summary>
    /// Wraps ServiceFaultInfo records as serviceFaultInfo children.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "FaultCountByService", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0", ItemName = "serviceFaultInfo")]
    public class FaultCountByService : System.Collections.Generic.List<ServiceFaultInfo>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "ServiceFaultInfo", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0")]
    public class ServiceFaultInfo : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string serviceName { get; set; }

        /// <summary>
        /// Always written, including zero.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int faultCount { get; set; }
    }

    /// <summary>
    /// Wraps AppFaultOverTime records as appFaultOverTime children.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "FaultCountOverTimeByApp", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0", ItemName = "appFaultOverTime")]
    public class FaultCountOverTimeByApp : System.Collections.Generic.List<AppFaultOverTime>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "AppFaultOverTime", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0")]
    public class AppFaultOverTime : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string applicationName { get; set; }

        /// <summary>
        /// Null drops the element entirely, while an empty list still writes an empty
        /// faultOverTimeList wrapper.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public FaultOverTimeList faultOverTimeList { get; set; }
    }

    /// <summary>
    /// Wraps ServiceFaultOverTime records; the GetFaultCountOverTimeByService and
    /// GetFaultCountOverTimeByAppService responses both use it.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "FaultCountOverTimeByService", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0", ItemName = "serviceFaultOverTime")]
    public class FaultCountOverTimeByService : System.Collections.Generic.List<ServiceFaultOverTime>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "ServiceFaultOverTime", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0")]
    public class ServiceFaultOverTime : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string serviceName { get; set; }

        /// <summary>
        /// Null drops the element, while an empty list writes an empty wrapper.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public FaultOverTimeList faultOverTimeList { get; set; }
    }

    /// <summary>
    /// Wraps AppResubOverTime records as appResubOverTime children.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ResubmissionOverTimeByApplication", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0", ItemName = "appResubOverTime")]
    public class ResubmissionOverTimeByApplication : System.Collections.Generic.List<AppResubOverTime>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "AppResubOverTime", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0")]
    public class AppResubOverTime : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string applicationName { get; set; }

        /// <summary>
        /// Null drops the element, while an empty list writes an empty wrapper.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ResubOverTimeList resubOverTimeList { get; set; }
    }

    /// <summary>
    /// Wraps ServiceResubOverTime records as serviceResubOverTime children.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ResubmissionOverTimeByService", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0", ItemName = "serviceResubOverTime")]
    public class ResubmissionOverTimeByService : System.Collections.Generic.List<ServiceResubOverTime>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "ServiceResubOverTime", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0")]
    public class ServiceResubOverTime : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string serviceName { get; set; }

        /// <summary>
        /// Null drops the element, while an empty list writes an empty wrapper.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ResubOverTimeList resubOverTimeList { get; set; }
    }

    /// <summary>
    /// FaultOverTimeList, ResubOverTimeList and ExecTimeList all hold GraphDataPoints under the
    /// item name dataPoint. They differ only in their collection contract name, so the same
    /// GraphDataPoints objects can fill any of them.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "FaultOverTimeList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0", ItemName = "dataPoint")]
    public class FaultOverTimeList : System.Collections.Generic.List<GraphDataPoints>
    {
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ResubOverTimeList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0", ItemName = "dataPoint")]
    public class ResubOverTimeList : System.Collections.Generic.List<GraphDataPoints>
    {
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ExecTimeList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0", ItemName = "dataPoint")]
    public class ExecTimeList : System.Collections.Generic.List<GraphDataPoints>
    {
    }

    /// <summary>
    /// Both coordinates are always written, x before y, so a point with x = 0 and y = 0 still
    /// appears as two elements holding 0.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GraphDataPoints", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0")]
    public class GraphDataPoints : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// Round-trip store for undeclared elements, as in the other records.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// x is 64-bit and y is 32-bit, so y cannot carry a value above 2,147,483,647.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long x { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int y { get; set; }
    }

    /// <summary>
    /// Wraps ItineraryExecution records as itineraryExecution children.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ItineraryExecutionTimesList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0", ItemName = "itineraryExecution")]
    public class ItineraryExecutionTimesList : System.Collections.Generic.List<ItineraryExecution>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "ItineraryExecution", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0")]
    public class ItineraryExecution : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string itineraryName { get; set; }

        /// <summary>
        /// Each itinerary owns its own point list; the entries share no lists with one another.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ExecTimeList executionTimeList { get; set; }
    }

    /// <summary>
    /// Wraps ProcessedItinerary records as processedItinerary children.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ProcessedItinerariesList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0", ItemName = "processedItinerary")]
    public class ProcessedItinerariesList : System.Collections.Generic.List<ProcessedItinerary>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "ProcessedItinerary", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0")]
    public class ProcessedItinerary : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string itineraryName { get; set; }

        /// <summary>
        /// Held as text rather than a number, so the serializer neither validates nor converts it,
        /// and null drops the element.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string amount { get; set; }
    }

    /// <summary>
    /// Wraps RunningItinerary records as runningItinerary children.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "RunningItinerariesList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0", ItemName = "runningItinerary")]
    public class RunningItinerariesList : System.Collections.Generic.List<RunningItinerary>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "RunningItinerary", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0")]
    public class RunningItinerary : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string itineraryName { get; set; }

        /// <summary>
        /// Held as text, like ProcessedItinerary.amount, so no numeric check is made.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string amount { get; set; }
    }

    /// <summary>
    /// Wraps RunningItineraryService records as runningItineraryService children.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "RunningItineraryServicesList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0", ItemName = "runningItineraryService")]
    public class RunningItineraryServicesList : System.Collections.Generic.List<RunningItineraryService>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "RunningItineraryService", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/esbManagement/1.0")]
    public class RunningItineraryService : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// Optional name, omitted from the XML when null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string serviceBusinessName { get; set; }

        /// <summary>
        /// Held as text, so the serializer makes no numeric check, and null drops the element.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string amount { get; set; }
    }
}
