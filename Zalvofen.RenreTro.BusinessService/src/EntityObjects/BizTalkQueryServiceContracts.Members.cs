// Data contract members that only Main.BizTalkQueryBusinessService fills:
// the response fields of the message-box query operations and the download requests' item lists.

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    public partial class ExecuteServiceInstanceQueryResponse
    {
        /// <summary>
        /// These members are declared in one part of a partial type, and the [DataContract] is on
        /// the other part in BizTalkQueryServiceContracts.cs, so they serialize in that type's
        /// service namespace. No Order is set, so they follow the base response's members in
        /// alphabetical order: groupByFilter, serviceInstances, serviceInstancesAsXElement.
        /// EmitDefaultValue = false leaves each one out while it is null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public ServiceInstances serviceInstances { get; set; }
        /// <summary>
        /// Carries the instances as a string rather than as the ServiceInstances list above. The
        /// two fields are separate, so one response can hold both.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public string serviceInstancesAsXElement { get; set; }
        [DataMember(EmitDefaultValue = false)] public CompositeFilter groupByFilter { get; set; }
    }

    public partial class GetMessageInstancesForServiceInstanceIDResponse { [DataMember(EmitDefaultValue = false)] public MessageInstances messageInstances { get; set; } }
    public partial class ExecuteMessageInstanceQueryResponse { [DataMember(EmitDefaultValue = false)] public MessageInstances messageInstances { get; set; } }
    public partial class GetServiceInstanceResponse { [DataMember(EmitDefaultValue = false)] public ServiceInstance serviceInstance { get; set; } }
    public partial class GetServiceInstanceKBArticlesResponse { [DataMember(EmitDefaultValue = false)] public ServiceInstance serviceInstance { get; set; } }
    public partial class GetServiceInstanceAuditDataResponse { [DataMember(EmitDefaultValue = false)] public ServiceInstanceAuditCollection serviceInstanceAuditCollection { get; set; } }
    public partial class GetSubscriptionsResponse { [DataMember(EmitDefaultValue = false)] public SubscriptionDetails subscriptionDetails { get; set; } }
    public partial class GetSubscriptionFilterExpressionResponse { [DataMember(EmitDefaultValue = false)] public SubscriptionExpressions subscriptionExpressions { get; set; } }
    public partial class GetQueryDefinitionListResponse { [DataMember(EmitDefaultValue = false)] public QueryDefinitionList queryDefinitionList { get; set; } }

    /// <summary>
    /// Each item serializes as a downloadMessageInstance element. The same list type carries the
    /// items of the request and of both the tracked and the untracked message download responses.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0", ItemName = "downloadMessageInstance")]
    public class DownloadMessageInstances : List<DownloadMessageInstance>
    {
    }

    /// <summary>
    /// Items serialize as downloadServiceInstance elements in the entity namespace. The service
    /// instance download request and its response share this list type.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkQuery/1.0", ItemName = "downloadServiceInstance")]
    public class DownloadServiceInstances : List<DownloadServiceInstance>
    {
    }

    // The same three members as DownloadSubscriptionRequest, with the item list of each kind.
    public partial class DownloadMessageInstanceRequest
    {
        /// <summary>
        /// Members without an Order are written before ordered ones. The wire order is therefore
        /// downloadMessageInstances, then downLoadType (Order 1), then emailAddresses (Order 2).
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public DownloadMessageInstances downloadMessageInstances { get; set; }
        /// <summary>
        /// IsRequired keeps the default EmitDefaultValue, so the type is always written, even at
        /// its zero value. A message that lacks this element fails deserialization.
        /// </summary>
        [DataMember(IsRequired = true, Order = 1)] public DownloadType downLoadType { get; set; }
        /// <summary>
        /// Left out of the message while null.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 2)] public string emailAddresses { get; set; }
    }

    public partial class DownloadServiceInstanceRequest
    {
        /// <summary>
        /// Same layout as the message request: the list first, then downLoadType and emailAddresses
        /// in their stated order.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public DownloadServiceInstances downloadServiceInstances { get; set; }
        [DataMember(IsRequired = true, Order = 1)] public DownloadType downLoadType { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 2)] public string emailAddresses { get; set; }
    }

    // Each download hands its items back with isDownloadSuccess/description set, and the link (or
    // server path) of the zip when one was written.
    public partial class DownloadMessageInstanceMessagesResponse
    {
        /// <summary>
        /// Members are sorted alphabetically, so downloadLink comes before this list on the wire,
        /// because "downloadL" sorts before "downloadM".
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public DownloadMessageInstances downloadMessageInstances { get; set; }
        /// <summary>
        /// Null when no zip was written, and then omitted from the response.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public string downloadLink { get; set; }
    }

    public partial class DownloadTrackedMessageInstanceMessagesResponse
    {
        [DataMember(EmitDefaultValue = false)] public DownloadMessageInstances downloadMessageInstances { get; set; }
        [DataMember(EmitDefaultValue = false)] public string downloadLink { get; set; }
    }

    public partial class DownloadServiceInstanceMessagesResponse
    {
        /// <summary>
        /// Written after downloadLink in alphabetical order, and each of the two is dropped while
        /// null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public DownloadServiceInstances downloadServiceInstances { get; set; }
        [DataMember(EmitDefaultValue = false)] public string downloadLink { get; set; }
    }

    public partial class DownloadSubscriptionMessageResponse
    {
        /// <summary>
        /// The DownloadSubscriptions list type is declared in BizTalkQueryServiceContracts.cs. As
        /// in the other download responses, downloadLink comes before it in serialized order.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public DownloadSubscriptions downloadSubscriptions { get; set; }
        [DataMember(EmitDefaultValue = false)] public string downloadLink { get; set; }
    }
}
