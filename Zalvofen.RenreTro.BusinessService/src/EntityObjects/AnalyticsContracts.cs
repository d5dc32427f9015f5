/*
 * Declares the data contracts exchanged by the analytics operations: request classes that callers
 * fill and send, response classes built on BaseResponse that carry results back, and the entity,
 * enum and collection types nested inside them. Requests and responses are named in the service
 * schema namespace, and nested entities in the entity schema namespace. The DataContractSerializer
 * maps each property to an element named after it. Types implementing IExtensibleDataObject keep
 * unknown incoming elements in ExtensionData so they survive a read and rewrite. None of these
 * types hold logic; parsing and checking of the carried strings and numbers happen wherever
 * instances are built or read.
 */
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    /// <summary>
    /// With no Order values set, the serializer writes members alphabetically by name, so this
    /// request goes out as dateTimeRange, environmentId, hostsRequestObject whatever the
    /// declaration order. Renaming a property changes both its element name and its position.
    /// Changing the contract Name or Namespace breaks senders that still use the old names.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "BizTalkHostsPerformanceRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class BizTalkHostsPerformanceRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// The serializer fills this with any elements it does not recognise while reading, and
        /// writes them back when the same instance is serialized again. Copying fields into a fresh
        /// instance drops them.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// Omitted from the message when null, and an incoming message without the element binds it
        /// as null, so code reading the request has to handle null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string environmentId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public DateTimeRange dateTimeRange { get; set; }

        /// <summary>
        /// Only this request carries the HostsRequestObject filter; the report request and
        /// PerformanceDataRequest below have just the environment and range members.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public HostsRequestObject hostsRequestObject { get; set; }
    }

    /// <summary>
    /// Same members as PerformanceDataRequest, but the two are told apart only by contract name.
    /// The serializer checks the root element name and namespace, so a message written as one
    /// cannot be read as the other.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "BizTalkHostsReportRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class BizTalkHostsReportRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string environmentId { get; set; }

        /// <summary>
        /// Null means the element is absent; this class applies no default range, so an omitted
        /// range stays null after binding.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public DateTimeRange dateTimeRange { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "PerformanceDataRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class PerformanceDataRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string environmentId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public DateTimeRange dateTimeRange { get; set; }
    }

    /// <summary>
    /// This response and GetAnalyticsServersHAResponse both carry an AnalyticsServers list. A null
    /// list is omitted and binds back as null, while an empty list is written as an empty element
    /// and binds back as an empty list.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "BringAnalyticsServerActiveResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class BringAnalyticsServerActiveResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public AnalyticsServers analyticsServers { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetAnalyticsServersHAResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class GetAnalyticsServersHAResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public AnalyticsServers analyticsServers { get; set; }
    }

    /// <summary>
    /// Pairs a list of services with a single operation that applies to every entry; there is no
    /// per-service operation.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "ManageAnalyticsServicesRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class ManageAnalyticsServicesRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public AnalyticsServices services { get; set; }

        /// <summary>
        /// Always written because EmitDefaultValue stays true. If an incoming message omits it, the
        /// property keeps its default value 0, which is Start, so a request with no operation reads
        /// as a start request. A numeric value that matches no declared member makes serialization
        /// fail.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AnalyticsServiceLevelOperation operation { get; set; }
    }

    /// <summary>
    /// The list comes back under the element name analyticsServices, while the request sends it as
    /// services, so copying between request and response means mapping the property names by hand.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "ManageAnalyticsServicesResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class ManageAnalyticsServicesResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public AnalyticsServices analyticsServices { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "SetAnalyticsSubServiceRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class SetAnalyticsSubServiceRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// Always serialized. A message that lacks the element binds as false, the same as an
        /// explicit false.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isPaused { get; set; }
    }

    /// <summary>
    /// Declares no members of its own, so its content is whatever BaseResponse defines; the other
    /// empty response classes here work the same way.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "SetAnalyticsSubServiceResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class SetAnalyticsSubServiceResponse : BaseResponse
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "DeleteFlowRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class DeleteFlowRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string environmentId { get; set; }

        /// <summary>
        /// A null list is omitted and binds back as null. An empty StringList is written as an
        /// empty element and binds as an empty list, so the reader sees the two cases differently.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public StringList flowUIdList { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "DeleteFlowResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class DeleteFlowResponse : BaseResponse
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "ManageFlowRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class ManageFlowRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string environmentId { get; set; }

        /// <summary>
        /// The property type is ManageFLows, used as it stands; the element name comes from the
        /// property, so it is written as manageFlows.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ManageFLows manageFlows { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "ManageFlowResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class ManageFlowResponse : BaseResponse
    {
    }

    /// <summary>
    /// FlowLinkList and FlowList share the item type AnalyticsData and the item name analyticsData,
    /// so their payloads differ only in the wrapping element name.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetFlowLinksResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class GetFlowLinksResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public FlowLinkList flowLinkList { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetFlowListResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class GetFlowListResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public FlowList flowList { get; set; }
    }

    /// <summary>
    /// Carries a FlowNodeList, whose items are FlowNodesData rather than the AnalyticsData used by
    /// the flow and link lists.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetFlowNodeResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class GetFlowNodeResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public FlowNodeList flowNodeList { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetFlowModifyResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class GetFlowModifyResponse : BaseResponse
    {
        /// <summary>
        /// Always written, so a count of 0 appears explicitly instead of being dropped; nothing in
        /// this class checks the value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int affectedRows { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetFlowUidResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class GetFlowUidResponse : BaseResponse
    {
        /// <summary>
        /// Omitted when null, so a response without an identifier has no flowUid element, and the
        /// reader gets null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string flowUid { get; set; }
    }

    /// <summary>
    /// Several responses from here on name their payload member data, so the element name alone
    /// does not show the payload type; only the response contract name does.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetBizTalkDataBaseTopTablesResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class GetBizTalkDataBaseTopTablesResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public BizTalkDatabaseTopTablesCollection data { get; set; }
    }

    /// <summary>
    /// Shares the MetricDataPointsList payload type with the servers performance response below;
    /// the two are distinguished only by contract name.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetBizTalkHostsPerformanceResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class GetBizTalkHostsPerformanceResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public MetricDataPointsList data { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetBizTalkServersPerformanceResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class GetBizTalkServersPerformanceResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public MetricDataPointsList data { get; set; }
    }

    /// <summary>
    /// Unlike the hosts and servers responses, the payload is a MessagePerformanceList of named
    /// point series rather than metric descriptions with points.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetBizTalkMessagingPerformanceResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class GetBizTalkMessagingPerformanceResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public MessagePerformanceList data { get; set; }
    }

    /// <summary>
    /// Carries one MetricDataPoints object, not a list, so it holds a single series with its
    /// description fields.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetPerformanceMetricDataResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class GetPerformanceMetricDataResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public MetricDataPoints data { get; set; }
    }

    /// <summary>
    /// Returns DtaCounters, while the monitored response below returns MonitoredDtaCounters, a
    /// different item type with a different item name.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetDtaMasterListResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class GetDtaMasterListResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public DtaCounters dtaCounters { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetMonitoredDtaCounterResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class GetMonitoredDtaCounterResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public MonitoredDtaCounters monitoredDtaCounters { get; set; }
    }

    /// <summary>
    /// Sends a DtaCounters list, the same type the master-list response returns, rather than
    /// MonitoredDtaCounters, so a caller can send back items taken from that response.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "UpdateMonitoredDtaCountersRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class UpdateMonitoredDtaCountersRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string environmentId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public DtaCounters data { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "UpdateMonitoredDtaCountersResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class UpdateMonitoredDtaCountersResponse : BaseResponse
    {
    }

    /// <summary>
    /// The payload uses the PerformanceMetrics collection, which writes each Metric as a metric
    /// element.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetPerformanceMetricsConfigurationResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class GetPerformanceMetricsConfigurationResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public PerformanceMetrics performanceMetricCounters { get; set; }
    }

    /// <summary>
    /// No request type for this operation appears in this file; the response itself only carries
    /// what BaseResponse defines.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "ManagePerformanceMetricsConfigurationResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class ManagePerformanceMetricsConfigurationResponse : BaseResponse
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetTrackingMetricsConfigurationResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class GetTrackingMetricsConfigurationResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public TrackingMetrics trackingMetricCounters { get; set; }
    }

    /// <summary>
    /// Sends the same TrackingMetrics collection that GetTrackingMetricsConfigurationResponse
    /// returns, under the same member name trackingMetricCounters, so a read result can be changed
    /// and sent back unaltered in shape.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "ManageTrackingMetricsConfigurationRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class ManageTrackingMetricsConfigurationRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string environmentId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public TrackingMetrics trackingMetricCounters { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "ManageTrackingMetricsConfigurationResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class ManageTrackingMetricsConfigurationResponse : BaseResponse
    {
    }

    /// <summary>
    /// The request and DynatraceConfigurationResponse carry the same configuration type under the
    /// same member name, so one object shape travels in both directions.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "DynatraceConfigurationRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class DynatraceConfigurationRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public DynatraceConfiguration dynatraceConfiguration { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "DynatraceConfigurationResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class DynatraceConfigurationResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public DynatraceConfiguration dynatraceConfiguration { get; set; }
    }

    /// <summary>
    /// Each throttling response from here to the matrix wraps a single detail object, omitted when
    /// null; a null payload produces a response with only the BaseResponse members.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetDatabaseSessionThrottlingResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class GetDatabaseSessionThrottlingResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public DatabaseSessionThrottling databaseSessionThrottling { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetDatabaseSizeThrottlingResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class GetDatabaseSizeThrottlingResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public DatabaseSizeThrottling databaseSizeThrottling { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetProcessMemoryThrottlingResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class GetProcessMemoryThrottlingResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ProcessMemoryThrottling processMemoryThrottling { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetRateThrottlingResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class GetRateThrottlingResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public RateThrottling rateThrottling { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetSystemMemoryThrottlingResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class GetSystemMemoryThrottlingResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public SystemMemoryThrottling systemMemoryThrottling { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetThreadCountThrottlingResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class GetThreadCountThrottlingResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ThreadCountThrottling threadCountThrottling { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetUnprocessedMessageThrottlingResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class GetUnprocessedMessageThrottlingResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public UnprocessedMessageThrottling unprocessedMessageThrottling { get; set; }
    }

    /// <summary>
    /// Returns the combined matrix of servers, hosts and host instance points in one object instead
    /// of one detail type per reading.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetThrottlingEnvironmentMatrixResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/analytics/1.0")]
    public class GetThrottlingEnvironmentMatrixResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ThrottlingEnvironmentMatrix matrix { get; set; }
    }

    /// <summary>
    /// Because the enum is a data contract with EnumMember entries, values are written as the
    /// member names Start and Stop, not as numbers. Renaming a member changes the text in the
    /// message, and Start, at value 0, is what an unset field holds.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "AnalyticsServiceLevelOperation", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public enum AnalyticsServiceLevelOperation
    {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Start,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Stop,
    }

    /// <summary>
    /// Both flags are always written, while the time is omitted when null, so a health object
    /// always reports running and overdue states even if no time is known.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "AnalyticsServiceHealth", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class AnalyticsServiceHealth : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isAnalyticsServiceRunning { get; set; }

        /// <summary>
        /// Set separately from lastExecutionTime; nothing here derives one from the other, so the
        /// flag and the time text can disagree if they are filled separately.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isLastExecutionOver5Minutes { get; set; }

        /// <summary>
        /// Held as text with no format enforced here; any parsing into a date and time happens
        /// where it is read.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string lastExecutionTime { get; set; }
    }

    /// <summary>
    /// Derived from List, so the serializer treats it as a plain collection and writes each item as
    /// an analyticsServer element; it declares no members of its own.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "AnalyticsServers", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0", ItemName = "analyticsServer")]
    public class AnalyticsServers : System.Collections.Generic.List<AnalyticsServer>
    {
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "AnalyticsServices", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0", ItemName = "analyticsService")]
    public class AnalyticsServices : System.Collections.Generic.List<AnalyticsService>
    {
    }

    /// <summary>
    /// Filter sent only with the hosts performance request. Members are written in the order
    /// serversList, sortType, topCount because of alphabetical ordering.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "HostsRequestObject", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class HostsRequestObject : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// Always written, so 0 is sent explicitly; nothing in this class limits the range or gives
        /// 0 or negative values a special meaning.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int topCount { get; set; }

        /// <summary>
        /// A plain int rather than an enum, so any value passes serialization and no mapping to a
        /// sort order is defined here.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int sortType { get; set; }

        /// <summary>
        /// Omitted when null; an empty list is still written and binds as an empty list, not null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public StringList serversList { get; set; }
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "AverageDataPoints", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0", ItemName = "averageDataPoint")]
    public class AverageDataPoints : System.Collections.Generic.List<AverageDataPoint>
    {
    }

    /// <summary>
    /// x and y are doubles and are always written, so a point at 0,0 is still emitted in full.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "AverageDataPoint", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class AverageDataPoint : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double x { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double y { get; set; }
    }

    /// <summary>
    /// Alphabetical member ordering puts these in the message as category, compareWithPrevious,
    /// counter, customText, description, instance, isActiveCounter, legendEnabled, serverName,
    /// type; for example instance precedes isActiveCounter because n sorts before s.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "Metric", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class Metric : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string type { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string category { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string counter { get; set; }

        /// <summary>
        /// A MetricItem can hold child MetricItems, so the instance may be a whole tree rather than
        /// one item.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public MetricItem instance { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string serverName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string customText { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string description { get; set; }

        /// <summary>
        /// This and the next two flags are always written; a message that omits one binds it as
        /// false.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isActiveCounter { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool legendEnabled { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool compareWithPrevious { get; set; }
    }

    /// <summary>
    /// MetricList, PerformanceMetrics and TrackingMetrics all hold Metric items written as metric
    /// elements, so the same items fit any of them; only the collection contract name differs.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "MetricList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0", ItemName = "metric")]
    public class MetricList : System.Collections.Generic.List<Metric>
    {
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "PerformanceMetrics", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0", ItemName = "metric")]
    public class PerformanceMetrics : System.Collections.Generic.List<Metric>
    {
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "TrackingMetrics", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0", ItemName = "metric")]
    public class TrackingMetrics : System.Collections.Generic.List<Metric>
    {
    }

    /// <summary>
    /// Through metricItems an item nests other items to any depth. The structure must stay a tree:
    /// with the serializer's default settings, an item that reaches itself through its children
    /// makes serialization fail.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "MetricItem", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class MetricItem : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string id { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string name { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string type { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public MetricItems metricItems { get; set; }
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "MetricItems", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0", ItemName = "metricItem")]
    public class MetricItems : System.Collections.Generic.List<MetricItem>
    {
    }

    /// <summary>
    /// Repeats the identifying members of Metric (type, category, counter, instance, serverName,
    /// customText), drops description and the flags, and adds unit and the points, so a description
    /// can be copied across member by member.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "MetricDataPoints", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class MetricDataPoints : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string type { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string category { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string counter { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public MetricItem instance { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string serverName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string customText { get; set; }

        /// <summary>
        /// Free text; no unit values are defined or checked here.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string unit { get; set; }

        /// <summary>
        /// Omitted when null; an empty list is written and binds back as an empty list, so readers
        /// have to handle both.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public AverageDataPoints dataPoints { get; set; }
    }

    /// <summary>
    /// Each entry is written as a metricDataPoints element; the hosts and servers performance
    /// responses both return this list.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "MetricDataPointsList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0", ItemName = "metricDataPoints")]
    public class MetricDataPointsList : System.Collections.Generic.List<MetricDataPoints>
    {
    }

    /// <summary>
    /// A named series of AverageDataPoint values, used only inside MessagePerformanceList.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "MessagePerformance", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class MessagePerformance : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string name { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public AverageDataPoints dataPoints { get; set; }
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "MessagePerformanceList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0", ItemName = "messagePerformance")]
    public class MessagePerformanceList : System.Collections.Generic.List<MessagePerformance>
    {
    }

    /// <summary>
    /// Holds DtaCounter items written as dtaCounter elements; the update request and the
    /// master-list response share it.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "DtaCounters", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0", ItemName = "dtaCounter")]
    public class DtaCounters : System.Collections.Generic.List<DtaCounter>
    {
    }

    /// <summary>
    /// Separate from DtaCounters: its items are MonitoredDtaCounter and are written as
    /// monitoredDtaCounter elements.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "MonitoredDtaCounters", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0", ItemName = "monitoredDtaCounter")]
    public class MonitoredDtaCounters : System.Collections.Generic.List<MonitoredDtaCounter>
    {
    }

    /// <summary>
    /// Every size member is a string omitted when null, and no unit is stated here, so a reader has
    /// to parse the text before it can do arithmetic or comparisons.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "DtaDbInfo", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class DtaDbInfo : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string dbName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string dbSize { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string unallocatedSpace { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string reserved { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string data { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string indexSize { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string unused { get; set; }
    }

    /// <summary>
    /// Items are written as analyticsData elements, the same item name FlowLinkList uses.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "FlowList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0", ItemName = "analyticsData")]
    public class FlowList : System.Collections.Generic.List<AnalyticsData>
    {
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "FlowLinkList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0", ItemName = "analyticsData")]
    public class FlowLinkList : System.Collections.Generic.List<AnalyticsData>
    {
    }

    /// <summary>
    /// Items are FlowNodesData and are written as flowNodesData elements.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "FlowNodeList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0", ItemName = "flowNodesData")]
    public class FlowNodeList : System.Collections.Generic.List<FlowNodesData>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "DynatraceConfiguration", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class DynatraceConfiguration : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string tenantId { get; set; }

        /// <summary>
        /// Both members are omitted when null, so a message that sets only tenantId carries no
        /// apiKey element, and the reader gets null for it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string apiKey { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "DataPoints", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public partial class DataPoints : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// Round-trips elements this contract does not declare, so they are kept when an instance
        /// is read and written again.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "GraphPoints", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0", ItemName = "graphPoint")]
    public class GraphPoints : System.Collections.Generic.List<GraphPoint>
    {
    }

    /// <summary>
    /// i is a string omitted when null, while x and y are always written.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GraphPoint", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class GraphPoint : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string i { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double x { get; set; }

        /// <summary>
        /// y is an int while x is a double, so y carries only whole numbers; AverageDataPoint uses
        /// double for both.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int y { get; set; }
    }

    /// <summary>
    /// The throttling detail types share one pattern: title and timestamp as strings omitted when
    /// null, duration as an always-written double, then type-specific readings held as strings.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "DatabaseSessionThrottling", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class DatabaseSessionThrottling : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string title { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string timestamp { get; set; }

        /// <summary>
        /// Always written, so 0 is sent explicitly; no unit is defined in this class.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double duration { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string databaseSession { get; set; }
    }

    /// <summary>
    /// The widest detail type: besides the shared members it carries five readings, all strings and
    /// each omitted when null.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "DatabaseSizeThrottling", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class DatabaseSizeThrottling : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string title { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string timestamp { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double duration { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string databaseSize { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string hostQueueLength { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string hostQueueSuspendedMessagesLength { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string spoolSize { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string trackingDataSize { get; set; }
    }

    /// <summary>
    /// Carries a usage and a threshold reading as a pair, both strings.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "ProcessMemoryThrottling", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class ProcessMemoryThrottling : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string title { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string timestamp { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double duration { get; set; }

        /// <summary>
        /// Usage and threshold are text, so comparing them as strings gives wrong answers:
        /// ordinally "900" sorts after "1000" because 9 sorts after 1. Parse both to numbers before
        /// comparing.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string processMemoryUsageInMB { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string processMemoryThresholdInMB { get; set; }
    }

    /// <summary>
    /// Carries incoming and outgoing rates and rateOverdrive as separate strings; nothing here
    /// relates them to each other.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "RateThrottling", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class RateThrottling : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string title { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string timestamp { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double duration { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string incomingRate { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string outgoingRate { get; set; }

        /// <summary>
        /// Omitted when null; held as text like the other readings, so it needs parsing before use.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string rateOverdrive { get; set; }
    }

    /// <summary>
    /// Same pair pattern as process memory, for physical memory usage and threshold.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "SystemMemoryThrottling", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class SystemMemoryThrottling : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string title { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string timestamp { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double duration { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string physicalMemoryUsageInMB { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string physicalMemoryThresholdInMB { get; set; }
    }

    /// <summary>
    /// Same pair pattern, with threadCount and threadCountThreshold as strings that need parsing
    /// before any comparison.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "ThreadCountThrottling", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class ThreadCountThrottling : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string title { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string timestamp { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double duration { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string threadCount { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string threadCountThreshold { get; set; }
    }

    /// <summary>
    /// Same pair pattern for inprocessMessageCount and its threshold, names used as they stand.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "UnprocessedMessageThrottling", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class UnprocessedMessageThrottling : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string title { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string timestamp { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double duration { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string inprocessMessageCount { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string inprocessMessageCountThreshold { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "ThrottlingSettings", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public partial class ThrottlingSettings : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// This declaration carries the ThrottlingSettings contract name and namespace. The
        /// rateSettings member, declared on the other partial half in
        /// AnalyticsContracts.Members.cs, is serialized under this same contract.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Declares no data members, so it serializes as an empty element plus any retained extension
    /// data.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "ThrottlingMemoryUsage", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class ThrottlingMemoryUsage : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Items are written as throttlingError elements; ThrottlingHostInstanceDataPoint holds one of
    /// these lists.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ThrottlingErrors", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0", ItemName = "throttlingError")]
    public class ThrottlingErrors : System.Collections.Generic.List<ThrottlingError>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "ThrottlingError", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class ThrottlingError : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string serverName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string hostName { get; set; }

        /// <summary>
        /// Always written; a message that omits it binds to the enum's zero value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ThrottlingType throttlingType { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string category { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string counter { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string errorCode { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string errorText { get; set; }

        /// <summary>
        /// Held as text like the timestamps of the detail types; no format is enforced here.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string timestamp { get; set; }
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ThrottlingCollectionErrors", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0", ItemName = "throttlingCollectionError")]
    public class ThrottlingCollectionErrors : System.Collections.Generic.List<ThrottlingCollectionError>
    {
    }

    /// <summary>
    /// Unlike ThrottlingError, it holds only the error text and a timestamp, with no server, host
    /// or counter.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "ThrottlingCollectionError", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class ThrottlingCollectionError : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string error { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string timestamp { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "ThrottlingEnvironmentMatrix", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class ThrottlingEnvironmentMatrix : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// Omitted when null, like the other two lists; an empty list is written as an empty
        /// element.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ThrottlingServers servers { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ThrottlingHosts hosts { get; set; }

        /// <summary>
        /// Holds one entry per host and server pairing, matched to the servers and hosts lists only
        /// by their name fields.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ThrottlingHostInstanceDataPoints hostInstanceDataMatrix { get; set; }
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ThrottlingServers", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0", ItemName = "throttlingServer")]
    public class ThrottlingServers : System.Collections.Generic.List<ThrottlingServer>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "ThrottlingServer", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class ThrottlingServer : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string name { get; set; }

        /// <summary>
        /// Each server lists its host names while each ThrottlingHost lists its server names, so
        /// the same relation is stored in both directions and must be kept consistent by whoever
        /// fills the matrix.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public StringList biztalkHosts { get; set; }

        /// <summary>
        /// Always written; a message that omits it binds as false, which reads the same as no data
        /// available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isThrottlingDataAvailable { get; set; }
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ThrottlingHosts", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0", ItemName = "throttlingHost")]
    public class ThrottlingHosts : System.Collections.Generic.List<ThrottlingHost>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "ThrottlingHost", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class ThrottlingHost : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string name { get; set; }

        /// <summary>
        /// The reverse of ThrottlingServer.biztalkHosts; holds server names as plain strings.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public StringList biztalkServers { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isThrottlingDataAvailable { get; set; }
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ThrottlingHostInstanceDataPoints", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0", ItemName = "throttlingHostInstanceDataPoint")]
    public class ThrottlingHostInstanceDataPoints : System.Collections.Generic.List<ThrottlingHostInstanceDataPoint>
    {
    }

    /// <summary>
    /// Ties a host name and a server name to one status and an optional error list; the pair of
    /// names identifies the entry.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "ThrottlingHostInstanceDataPoint", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class ThrottlingHostInstanceDataPoint : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string hostName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string serverName { get; set; }

        /// <summary>
        /// Always written; the enum's zero value is what an omitted element binds to.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ThrottlingHostInstanceDataPointStatus instanceDataPointStatus { get; set; }

        /// <summary>
        /// Omitted when null; a point with no errors can carry either a null or an empty list, and
        /// readers have to handle both.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ThrottlingErrors errors { get; set; }
    }
}
