/*
 * Defines the XML data contracts for a message-flow query result. GetMessageFlowResponse wraps one
 * MessageFlow. That flow holds one service-instance record plus lists of received and transmitted
 * message events. Each event pairs a MessageFlowMessageEvent with the list of service instances
 * tied to it, so the tree nests response, flow, event list, event and instance list. Every member
 * is marked EmitDefaultValue = false, so any null branch is left out of the serialized XML and a
 * reader must expect any level to be null.
 */
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    /// <summary>
    /// The contract Name and Namespace set the element name and namespace callers see. The response
    /// sits in the service namespace while MessageFlow and its children use the tracking entity
    /// namespace. Changing either value changes the wire shape. Base-class members are serialized
    /// before messageFlow.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetMessageFlowResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public class GetMessageFlowResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public MessageFlow messageFlow { get; set; }
    }

    /// <summary>
    /// The three members carry no DataMember Name, so the property names themselves are the element
    /// names. Renaming a property therefore renames its XML element.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "MessageFlow", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/tracking/1.0")]
    public class MessageFlow : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// On input the serializer fills this with any elements it does not recognise, and on
        /// output it writes them back. Leaving it untouched lets newer fields pass through a round
        /// trip without loss.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public MessageFlowServiceInstanceInfo serviceInstanceInfo { get; set; }

        /// <summary>
        /// A null list is omitted entirely, while an empty list is not the default value and is
        /// written as an empty element. A reader can therefore tell "no data" from "zero events".
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public MessageFlowReceivedMessageEvents receivedMessageEvents { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public MessageFlowTransmittedMessageEvents transmittedMessageEvents { get; set; }
    }

    /// <summary>
    /// Each string is written as an activityId element. The class body is empty because it exists
    /// only to give the List&lt;string&gt; a contract name and item name.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "MessageFlowActivityIds", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/tracking/1.0", ItemName = "activityId")]
    public class MessageFlowActivityIds : System.Collections.Generic.List<string>
    {
    }

    /// <summary>
    /// Both the received and the transmitted event types reuse this list for their related service
    /// instances. Each item is written as messageFlowServiceInstanceInfo.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "MessageFlowServiceInstanceInfos", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/tracking/1.0", ItemName = "messageFlowServiceInstanceInfo")]
    public class MessageFlowServiceInstanceInfos : System.Collections.Generic.List<MessageFlowServiceInstanceInfo>
    {
    }

    /// <summary>
    /// Same member layout as MessageFlowTransmittedMessageEvent. The distinct contract name is what
    /// tells the two kinds apart on the wire, so the two types cannot be merged without changing
    /// the XML.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "MessageFlowReceivedMessageEvent", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/tracking/1.0")]
    public class MessageFlowReceivedMessageEvent : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public MessageFlowMessageEvent messageEvent { get; set; }

        /// <summary>
        /// Lists every service instance linked to this received event. When it is null the element
        /// is absent.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public MessageFlowServiceInstanceInfos serviceInstanceInfos { get; set; }
    }

    /// <summary>
    /// Items are written as messageFlowReceivedMessageEvent, which matches the contract name of the
    /// element type.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "MessageFlowReceivedMessageEvents", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/tracking/1.0", ItemName = "messageFlowReceivedMessageEvent")]
    public class MessageFlowReceivedMessageEvents : System.Collections.Generic.List<MessageFlowReceivedMessageEvent>
    {
    }

    /// <summary>
    /// Mirrors MessageFlowReceivedMessageEvent member for member. Only the contract name differs.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "MessageFlowTransmittedMessageEvent", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/tracking/1.0")]
    public class MessageFlowTransmittedMessageEvent : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public MessageFlowMessageEvent messageEvent { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public MessageFlowServiceInstanceInfos serviceInstanceInfos { get; set; }
    }

    /// <summary>
    /// Items are written as messageFlowTransmittedMessageEvent. An empty list still produces an
    /// empty wrapper element, because only null is skipped.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "MessageFlowTransmittedMessageEvents", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/tracking/1.0", ItemName = "messageFlowTransmittedMessageEvent")]
    public class MessageFlowTransmittedMessageEvents : System.Collections.Generic.List<MessageFlowTransmittedMessageEvent>
    {
    }
}
