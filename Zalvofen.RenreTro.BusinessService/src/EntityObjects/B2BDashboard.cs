/*
 * Declares the data contracts that carry EDI management and dashboard data across the service
 * boundary: AS2 message status, interchange acknowledgement status, transaction set details, and
 * trading partner profiles with their identities, certificates and per-protocol settings. The
 * DataContractSerializer writes every class under one shared XML namespace, so a client must use
 * that same namespace for elements to bind. ProfileInformation is the composite here: it nests the
 * list and protocol-settings types, and ProfileProtocolSettings holds paired receive and send
 * settings per protocol. All classes implement IExtensibleDataObject, so unrecognised elements
 * survive a read-modify-write round trip.
 */
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class EDIInterchangeAckStatusDetail : IExtensibleDataObject
    {
        /// <summary>
        /// The serializer fills this with any incoming elements the contract does not declare and
        /// writes them back out on serialization. It is not itself a data member, so clearing it
        /// drops those unknown elements from the next message.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
        /// <summary>
        /// Members without an Order are written first, sorted ordinally by name, so ReceiverQ comes
        /// before SenderQ. EmitDefaultValue false means a null string is left out of the XML rather
        /// than sent as nil.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string ReceiverQ { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string SenderQ { get; set; }
        /// <summary>
        /// Direction is a value type without EmitDefaultValue false, so it is always emitted, 0
        /// included. If the element is absent from incoming XML, the property simply stays 0.
        /// </summary>
        [DataMember(Order = 2)]
        public long Direction { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 3)]
        public string AckProcessingStatus { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 4)]
        public string AckStatusCode { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public string AckNoteCode1 { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public string AckNoteCode2 { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 7)]
        public string AckIcnDate { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 8)]
        public string AckIcnTime { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 9)]
        public string ReceiverID { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 10)]
        public string SenderID { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 11)]
        public string AckInterchange { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 12)]
        public string TimeCreated { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class EDIAS2StatusType : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
        /// <summary>
        /// ReceiverPartyAlias and SenderPartyAlias carry no Order, so they lead the element
        /// sequence alphabetically, ahead of ReceiverPartyName at order 2.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string ReceiverPartyAlias { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string SenderPartyAlias { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 2)]
        public string ReceiverPartyName { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 3)]
        public string SenderPartyName { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 4)]
        public string AS2From { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public string AS2To { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public string AS2MessageID { get; set; }
        /// <summary>
        /// Date and time values are plain strings, so the contract enforces no format or parsing.
        /// Whatever text the producer sets is passed through unchanged.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 7)]
        public string AS2MessageDateTime { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 8)]
        public string ReceivedDateTime { get; set; }
        /// <summary>
        /// AS2PartyRole, IsAS2MessageDuplicate and DaysToCheckForDuplicate are numeric and lack
        /// EmitDefaultValue false. Each is written even when 0, unlike the string members around
        /// them.
        /// </summary>
        [DataMember(Order = 9)]
        public long AS2PartyRole { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 10)]
        public string MDNStatus { get; set; }
        [DataMember(Order = 11)]
        public long IsAS2MessageDuplicate { get; set; }
        [DataMember(Order = 12)]
        public long DaysToCheckForDuplicate { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 13)]
        public string FileName { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 14)]
        public string AgreementName { get; set; }
        /// <summary>
        /// EncryptionStatus and SignatureStatus are int rather than long and are likewise always
        /// emitted, 0 included.
        /// </summary>
        [DataMember(Order = 15)]
        public int EncryptionStatus { get; set; }
        [DataMember(Order = 16)]
        public int SignatureStatus { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 17)]
        public string InterchangeDateTime { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 18)]
        public string MessagePayloadContentKey { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 19)]
        public string MessageWireContentKey { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 20)]
        public string ReliableMessagingEnabled { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 21)]
        public string EdiInterchangeControlNumber { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class EDITransactionSetDetail : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
        /// <summary>
        /// TransactionSetId has no Order, so it is written first. The remaining members follow
        /// strictly by their Order values 1 to 15.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string TransactionSetId { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string DocumentType { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 2)]
        public string SenderPartyAlias { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 3)]
        public string ReceiverPartyAlias { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 4)]
        public string ApplicationSender { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public string ApplicationReceiver { get; set; }
        /// <summary>
        /// Like the other numeric members, Direction is always emitted, 0 included.
        /// </summary>
        [DataMember(Order = 6)]
        public int Direction { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 7)]
        public string InterchangeControlNo { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 8)]
        public string GroupControlNo { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 9)]
        public string TransactionSetControlNo { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 10)]
        public string InterchangeDateTime { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 11)]
        public string GroupDateTime { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 12)]
        public string ProcessingDateTime { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 13)]
        public string AgreementName { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 14)]
        public string MessageContentKey { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 15)]
        public string TransactionSetStatus { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class CertificatesInfo : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
        /// <summary>
        /// friendlyName and thumbPrint share the default order and are sorted ordinally, so
        /// friendlyName comes first. hasPrivateKey is a string, not a bool, so its text is passed
        /// through as set.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string friendlyName { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string thumbPrint { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 2)]
        public string hasPrivateKey { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 3)]
        public string subject { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 4)]
        public string validUpto { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public string certificate { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class IdentitiesInfo : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
        /// <summary>
        /// All three members lack an Order, so the XML sequence is ordinal by name: name,
        /// qualifier, value.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string name { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string qualifier { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string value { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class ProfileInformation : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
        /// <summary>
        /// profileName is the only unordered member, so it leads. The nested lists and protocol
        /// settings follow by Order, and any that are null are omitted entirely rather than sent as
        /// empty elements.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string profileName { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string description { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 2)]
        public string partyName { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 3)]
        public IdentitiesInfoList identitiesInfoList { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 4)]
        public CertificatesInfoList certificatesInfoList { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public ProfileProtocolSettingsList profileProtocolSettingsList { get; set; }
        /// <summary>
        /// The XML element takes the member name, additionalInfoData, not the type name, because
        /// the DataMember sets no Name.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public AdditionalInfoList additionalInfoData { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class ProfileProtocolSettings : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
        /// <summary>
        /// commonName and protocolType sort ordinally ahead of the ordered settings. Each of the
        /// three protocol families has a receive and a send slot, and null slots are omitted, so a
        /// record with only one family set serializes only those elements.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string commonName { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string protocolType { get; set; }
        /// <summary>
        /// The AS2 receive and send settings share one type, as do the two EDIFACT and the two X12
        /// members. Direction is known only from which member holds the object.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 2)]
        public EDIAS2ProtocolSettings as2ReceiveProtocolSettings { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 3)]
        public EDIAS2ProtocolSettings as2SendProtocolSettings { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 4)]
        public EDIFACTEDIProtocolSettings ediFACTReceiveProtocolSettings { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public EDIFACTEDIProtocolSettings ediFACTSenderProtocolSettings { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public EDIX12ProtocolSettings receiveProtocolSettings { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 7)]
        public EDIX12ProtocolSettings senderProtocolSettings { get; set; }
    }
}
