/*
 * Declares the data contracts that the EDI management service sends and receives: request and
 * response messages, plus the entity, collection and enum types they carry. Requests derive from
 * BaseRequest and responses from BaseResponse, and each adds at most one payload member. Message
 * types use the service schema namespace, while entities, lists and enums use the entity schema
 * namespace, so one response's XML mixes both. Null reference payloads are left out of the XML,
 * but bool and int members are always written. Entity types implement IExtensibleDataObject, so
 * elements they do not declare survive a read-modify-write round trip.
 */
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    /// <summary>
    /// Request that carries partners to add. The contract Name fixes the XML root element name, so
    /// renaming the C# class does not change the wire format, but changing Name or Namespace does.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "AddHostPartnersRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class AddHostPartnersRequest : BaseRequest
    {
        /// <summary>
        /// With EmitDefaultValue = false, a null list is left out of the message entirely, while an
        /// empty list is still written as an empty element. On receipt, a missing element leaves
        /// the property null, so a handler must check for null before it iterates.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public HostPartnersList hostPartners { get; set; }
    }

    /// <summary>
    /// Adds no members of its own; a caller reads the outcome of the add only from what
    /// BaseResponse carries.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "AddHostPartnersResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class AddHostPartnersResponse : BaseResponse
    {
    }

    /// <summary>
    /// Has the same shape as AddHostPartnersRequest but a different contract name, so the two
    /// messages are told apart by their root element, not by their content.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "DeleteHostPartnersRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class DeleteHostPartnersRequest : BaseRequest
    {
        /// <summary>
        /// Follows the same null rule as the add request: null means the element is absent, and an
        /// empty list is sent as an empty element.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public HostPartnersList hostPartners { get; set; }
    }

    /// <summary>
    /// Has no payload; the result of the delete is carried only by the BaseResponse members.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "DeleteHostPartnersResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class DeleteHostPartnersResponse : BaseResponse
    {
    }

    /// <summary>
    /// No matching request type is declared here, so the call that produces this response is
    /// identified only by its contract name.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetHostPartnersResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetHostPartnersResponse : BaseResponse
    {
        /// <summary>
        /// The HostPartnersList collection type is shared with the add and delete requests, so a
        /// list read here can be sent back in either request without being converted.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public HostPartnersList hostPartners { get; set; }
    }

    /// <summary>
    /// Response for a list of agreements, wrapped in the AgreementInformationList collection
    /// declared further down.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetAgreementInformationListResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetAgreementInformationListResponse : BaseResponse
    {
        /// <summary>
        /// A null list is omitted, so "no agreements returned" can show up either as a missing
        /// element or as an empty one, depending on what the service sets.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public AgreementInformationList agreementInformationList { get; set; }
    }

    /// <summary>
    /// Single-item counterpart of GetAgreementInformationListResponse; it carries one
    /// AgreementInformation object rather than a list.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetAgreementInformationResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetAgreementInformationResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public AgreementInformation agreementInformation { get; set; }
    }

    /// <summary>
    /// Response that carries partner identifiers, each wrapped in a PartnerIdentificationDetails
    /// item.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetAllPartnerIdentifiersResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetAllPartnerIdentifiersResponse : BaseResponse
    {
        /// <summary>
        /// The property name partnerIdentificationDetailsList does not match its type name
        /// PartnerIdentifierDetailsList. The XML element takes the property name, so clients see
        /// "partnerIdentificationDetailsList".
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public PartnerIdentifierDetailsList partnerIdentificationDetailsList { get; set; }
    }

    /// <summary>
    /// List response for party records, paired with GetPartyInformationResponse for a single party.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetPartyInformationListResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetPartyInformationListResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public PartyInformationList partyInformationList { get; set; }
    }

    /// <summary>
    /// Carries one PartyInformation object; a null value is omitted from the XML.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetPartyInformationResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetPartyInformationResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public PartyInformation partyInformation { get; set; }
    }

    /// <summary>
    /// Reuses EDITransactionSetContentDetails, the same payload type as
    /// GetTransactionSetMessageContextResponse, so the two responses share one content shape and
    /// differ only in element and contract names.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetAS2MDNMessageDetailsResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetAS2MDNMessageDetailsResponse : BaseResponse
    {
        /// <summary>
        /// The element is written as "as2MdnMessageDetails", from the property name; renaming the
        /// property changes the wire element name.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public EDITransactionSetContentDetails as2MdnMessageDetails { get; set; }
    }

    /// <summary>
    /// Shares its payload type with GetAS2MDNMessageDetailsResponse; only the member name
    /// transactionSetContentDetails tells the two apart in the XML.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetTransactionSetMessageContextResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetTransactionSetMessageContextResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public EDITransactionSetContentDetails transactionSetContentDetails { get; set; }
    }

    /// <summary>
    /// Status response whose payload is an EDIAS2StatusList of EDIAS2StatusType items.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetAS2StatusResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetAS2StatusResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public EDIAS2StatusList as2StatusList { get; set; }
    }

    /// <summary>
    /// Batch status response, with items of type EDIBatchStatusType; a null list is omitted.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetBatchStatusResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetBatchStatusResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public EDIBatchStatusList batchStatusList { get; set; }
    }

    /// <summary>
    /// Carries EDIFunctionalAckStatusDetailsList, whose items are
    /// EDIInterchangeFunctionalAckDetail, the same item type that
    /// GetInterchangeFunctionalAckResponse carries.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetFunctionalAckStatusResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetFunctionalAckStatusResponse : BaseResponse
    {
        /// <summary>
        /// The element name "interChangeFunctionalAckList" has a capital C, unlike the other
        /// members; clients must match that exact casing, because XML element names are
        /// case-sensitive.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public EDIFunctionalAckStatusDetailsList interChangeFunctionalAckStatusList { get; set; }
    }

    /// <summary>
    /// The only interchange response here that carries one status object rather than a list.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetInterchangeAckResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetInterchangeAckResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public EDIInterchangeAckStatusDetail interchangeAckStatusDetail { get; set; }
    }

    /// <summary>
    /// Aggregate interchange details, returned as an EDIInterchangeAggregateDetailList.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetInterchangeAggregateDetailsResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetInterchangeAggregateDetailsResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public EDIInterchangeAggregateDetailList interchangeAggregateDetailList { get; set; }
    }

    /// <summary>
    /// Its list type differs from the one in GetFunctionalAckStatusResponse, but both lists hold
    /// EDIInterchangeFunctionalAckDetail items under the same item name.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetInterchangeFunctionalAckResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetInterchangeFunctionalAckResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public EDIInterchangeFunctionalAckList interchangeFunctionalAckList { get; set; }
    }

    /// <summary>
    /// Interchange status list response; its items are EDIInterchangeStatusType.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetInterchangeStatusResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetInterchangeStatusResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public EDIInterchangeStatusList interchangeStatusList { get; set; }
    }

    /// <summary>
    /// Aggregate transaction-set details; like the interchange aggregate response, it wraps its
    /// list in a dedicated collection type.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetTransactionSetAggregateDetailsResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetTransactionSetAggregateDetailsResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public EDITransactionSetAggregateDetailList transactionSetAggregateDetailList { get; set; }
    }

    /// <summary>
    /// Detail-level transaction-set response whose items are EDITransactionSetDetail.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetTransactionSetDetailResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetTransactionSetDetailResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public EDITransactionSetDetailList transactionSetDetailList { get; set; }
    }

    /// <summary>
    /// Reports whether EDI is configured, using a plain bool instead of a nullable payload object.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetEdiConfiguredCheckResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetEdiConfiguredCheckResponse : BaseResponse
    {
        /// <summary>
        /// This member has no EmitDefaultValue = false, so false is always written explicitly. A
        /// reader that finds the element missing still gets false, because the member is not marked
        /// IsRequired.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isEDIConfigured { get; set; }
    }

    /// <summary>
    /// Carries counts in one EDIDetailsCount object; a null object is omitted.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetEDIDetailsCountResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetEDIDetailsCountResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public EDIDetailsCount ediDetailsCount { get; set; }
    }

    /// <summary>
    /// Derives from BaseResponse even though its name lacks the Response suffix; the contract Name
    /// matches the class name, so the XML root is "GetEDIFACTFallbackSettingsInfo".
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetEDIFACTFallbackSettingsInfo", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetEDIFACTFallbackSettingsInfo : BaseResponse
    {
        /// <summary>
        /// The EDIFACT fallback settings object; it is left out of the message when it is null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public EDIFACTFallbackSettingsInfo edifactFallbackSettingsInfo { get; set; }
    }

    /// <summary>
    /// X12 counterpart of GetEDIFACTFallbackSettingsInfo, with the same shape and its own settings
    /// type.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetX12FallbackSettingsInfo", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetX12FallbackSettingsInfo : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public X12FallbackSettingsInfo x12FallbackSettingsInfo { get; set; }
    }

    /// <summary>
    /// Returns the query definitions, each one an EDIQueryDefinition holding an alias and a query
    /// type.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetEdiQueryDefinitionListResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetEdiQueryDefinitionListResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public EDIQueryDefinitionList ediQueryDefinitionList { get; set; }
    }

    /// <summary>
    /// Sets reporting configuration; it sends the same EDIReportingConfigurationList type that
    /// GetEDIReportingConfigurationResponse returns, so fetched settings can be edited and sent
    /// back.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "SetEDIReportingConfigurationRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class SetEDIReportingConfigurationRequest : BaseRequest
    {
        /// <summary>
        /// A null list is not serialized at all, so the service receives a request with no
        /// configuration element.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public EDIReportingConfigurationList ediReportingConfigurationList { get; set; }
    }

    /// <summary>
    /// Has no payload; the outcome is carried only by the BaseResponse members.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "SetEDIReportingConfigurationResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class SetEDIReportingConfigurationResponse : BaseResponse
    {
    }

    /// <summary>
    /// Read side of the reporting configuration pair; its list type matches
    /// SetEDIReportingConfigurationRequest.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetEDIReportingConfigurationResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetEDIReportingConfigurationResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public EDIReportingConfigurationList ediReportingConfigurationList { get; set; }
    }

    /// <summary>
    /// Sets non-repudiation configuration; its payload type is shared with
    /// GetNRRConfigurationResponse.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "SetNRRConfigurationRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class SetNRRConfigurationRequest : BaseRequest
    {
        /// <summary>
        /// The element is written as "nRRConfigurationList", with a lowercase n followed by
        /// uppercase RR, taken directly from the property name.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public NRRConfigurationList nRRConfigurationList { get; set; }
    }

    /// <summary>
    /// Has no payload of its own.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "SetNRRConfigurationResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class SetNRRConfigurationResponse : BaseResponse
    {
    }

    /// <summary>
    /// Read side of the NRR configuration; each item is an NRRConfigurationDetails.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetNRRConfigurationResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetNRRConfigurationResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public NRRConfigurationList nRRConfigurationList { get; set; }
    }

    /// <summary>
    /// Like the other report requests below, it carries only a DateTimeRange. The period filter is
    /// therefore its only input, and a null range is left out of the message.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetAS2messagesByPartnerAndMDNStatusRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetAS2messagesByPartnerAndMDNStatusRequest : BaseRequest
    {
        /// <summary>
        /// When this is null, the element is absent, and the service sees no range at all, not an
        /// empty one.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public DateTimeRange dateTimeRange { get; set; }
    }

    /// <summary>
    /// The response's list element is named "as2MessagesByPartnerAndMDNStatus", without the "List"
    /// suffix that its type name has.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetAS2messagesByPartnerAndMDNStatusResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetAS2messagesByPartnerAndMDNStatusResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public AS2messagesByPartnerAndMDNStatusList as2MessagesByPartnerAndMDNStatus { get; set; }
    }

    /// <summary>
    /// Count request by partner; it has the same single DateTimeRange shape as the other report
    /// requests.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetNumberOfAS2MessagesByPartnerRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetNumberOfAS2MessagesByPartnerRequest : BaseRequest
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public DateTimeRange dateTimeRange { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetNumberOfAS2MessagesByPartnerResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetNumberOfAS2MessagesByPartnerResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public NumberOfAS2MessagesByPartnerList numberOfAS2MessagesByPartner { get; set; }
    }

    /// <summary>
    /// Count of interchanges per agreement within the given date range.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetNumberOfInterchangesByAgreementRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetNumberOfInterchangesByAgreementRequest : BaseRequest
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public DateTimeRange dateTimeRange { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetNumberOfInterchangesByAgreementResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetNumberOfInterchangesByAgreementResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public NumberOfInterchangesByAgreementList numberOfInterchangesByAgreement { get; set; }
    }

    /// <summary>
    /// Count of interchanges per EDI encoding within the given date range.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetNumberOfInterchangesByEdiEncodingRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetNumberOfInterchangesByEdiEncodingRequest : BaseRequest
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public DateTimeRange dateTimeRange { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetNumberOfInterchangesByEdiEncodingResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetNumberOfInterchangesByEdiEncodingResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public NumberOfInterchangesByEdiEncodingList numberOfInterchangesByEdiEncoding { get; set; }
    }

    /// <summary>
    /// Count of interchanges per partner identifier within the given date range.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetNumberOfInterchangesByPartnerIdRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetNumberOfInterchangesByPartnerIdRequest : BaseRequest
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public DateTimeRange dateTimeRange { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetNumberOfInterchangesByPartnerIdResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetNumberOfInterchangesByPartnerIdResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public NumberOfInterchangesByPartnerIdList numberOfInterchangesByPartnerId { get; set; }
    }

    /// <summary>
    /// Count of interchanges per partner name; each result item holds a name and two int counts.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetNumberOfInterchangesByPartnerNameRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetNumberOfInterchangesByPartnerNameRequest : BaseRequest
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public DateTimeRange dateTimeRange { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetNumberOfInterchangesByPartnerNameResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetNumberOfInterchangesByPartnerNameResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public NumberOfInterchangesByPartnerNameList numberOfInterchangesByPartnerName { get; set; }
    }

    /// <summary>
    /// Count of messages per MDN status within the given date range.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetNumberOfMessagesByMDNStatusRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetNumberOfMessagesByMDNStatusRequest : BaseRequest
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public DateTimeRange dateTimeRange { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetNumberOfMessagesByMDNStatusResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetNumberOfMessagesByMDNStatusResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public NumberOfMessagesByMDNStatusList numberOfMessagesByMDNStatus { get; set; }
    }

    /// <summary>
    /// Count of transactions per acknowledgement status within the given date range.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetNumberOfTransactionsByAckStatusRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetNumberOfTransactionsByAckStatusRequest : BaseRequest
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public DateTimeRange dateTimeRange { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetNumberOfTransactionsByAckStatusResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetNumberOfTransactionsByAckStatusResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public NumberOfTransactionsByAckStatusList numberOfTransactionsByAckStatus { get; set; }
    }

    /// <summary>
    /// Count of transactions per partner identifier within the given date range.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetNumberOfTransactionsByPartnerIdRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetNumberOfTransactionsByPartnerIdRequest : BaseRequest
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public DateTimeRange dateTimeRange { get; set; }
    }

    /// <summary>
    /// The list element takes its name from the property, "numberOfTransactionsByPartnerId", so the
    /// item type's own contract name does not appear at this level.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetNumberOfTransactionsByPartnerIdResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    public class GetNumberOfTransactionsByPartnerIdResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public NumberOfTransactionsByPartnerIdList numberOfTransactionsByPartnerId { get; set; }
    }

    /// <summary>
    /// Direction of an interchange. Its values start at 1, so the default value 0 matches no
    /// member. DataContractSerializer throws when it serializes an enum value that has no
    /// EnumMember, so any field of this type must be set before it is sent.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "EDIInterchangeStatusDirection", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public enum EDIInterchangeStatusDirection
    {
        /// <summary>
        /// Serialized as the text "Receive", not as the number 1, so the XML carries names and the
        /// numeric values stay internal.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Receive = 1,
        /// <summary>
        /// Serialized as "Send". Renaming this member changes the wire value, and a peer still
        /// sending the old name would then fail to deserialize.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Send = 2,
    }

    /// <summary>
    /// A CollectionDataContract over List&lt;AgreementDetail&gt;. Each item is written as an
    /// "agreementDetail" element, and a null entry in the list is written as that element marked
    /// nil.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "AgreementDetailList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "agreementDetail")]
    public class AgreementDetailList : System.Collections.Generic.List<AgreementDetail>
    {
    }

    /// <summary>
    /// One agreement, described by its name and the two parties involved. All three members are
    /// strings that are omitted when null.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "AgreementDetail", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class AgreementDetail : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// Holds any incoming elements that this contract does not declare, and writes them back
        /// out when the same instance is serialized again.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// DataContractSerializer writes members in ordinal order of their names when no Order is
        /// set: agreementName, receiverParty, senderParty. The declaration order in the source does
        /// not affect the XML.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string agreementName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string receiverParty { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string senderParty { get; set; }
    }

    /// <summary>
    /// A list of AgreementInformation; each item is written as "agreementInformation", the same
    /// name that GetAgreementInformationResponse uses for its single member.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "AgreementInformationList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "agreementInformation")]
    public class AgreementInformationList : System.Collections.Generic.List<AgreementInformation>
    {
    }

    /// <summary>
    /// Each item is written as "batchConfigurationInfo"; the item type BatchConfigurationInfo is
    /// used by this list.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "BatchConfigurationInfoList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "batchConfigurationInfo")]
    public class BatchConfigurationInfoList : System.Collections.Generic.List<BatchConfigurationInfo>
    {
    }

    /// <summary>
    /// The item element name "eDIAS2StatusType" lowercases only the first letter of the type name.
    /// The same pattern holds for the other EDI-prefixed lists.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "EDIAS2StatusList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "eDIAS2StatusType")]
    public class EDIAS2StatusList : System.Collections.Generic.List<EDIAS2StatusType>
    {
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "EDIBatchStatusList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "eDIBatchStatusType")]
    public class EDIBatchStatusList : System.Collections.Generic.List<EDIBatchStatusType>
    {
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "EDIFACTEnvelopeInfoList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "eDIFACTEnvelopeInfo")]
    public class EDIFACTEnvelopeInfoList : System.Collections.Generic.List<EDIFACTEnvelopeInfo>
    {
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "EDIFACTSchemaSettingsInfoList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "eDIFACTSchemaSettingsInfo")]
    public class EDIFACTSchemaSettingsInfoList : System.Collections.Generic.List<EDIFACTSchemaSettingsInfo>
    {
    }

    /// <summary>
    /// Its item name "eDIInterchangeFunctionalAckDetail" is the same as the one in
    /// EDIInterchangeFunctionalAckList. The two lists therefore differ only in their collection
    /// contract names, and their items are interchangeable.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "EDIFunctionalAckStatusDetailsList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "eDIInterchangeFunctionalAckDetail")]
    public class EDIFunctionalAckStatusDetailsList : System.Collections.Generic.List<EDIInterchangeFunctionalAckDetail>
    {
    }

    /// <summary>
    /// Holds the same item type and item name as EDIFunctionalAckStatusDetailsList, but it is a
    /// distinct contract, "EDIInterchangeFunctionalAckList", so one cannot be deserialized where
    /// the other is expected.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "EDIInterchangeFunctionalAckList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "eDIInterchangeFunctionalAckDetail")]
    public class EDIInterchangeFunctionalAckList : System.Collections.Generic.List<EDIInterchangeFunctionalAckDetail>
    {
    }

    /// <summary>
    /// Each item is written as "eDIInterchangeAggregateDetail".
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "EDIInterchangeAggregateDetailList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "eDIInterchangeAggregateDetail")]
    public class EDIInterchangeAggregateDetailList : System.Collections.Generic.List<EDIInterchangeAggregateDetail>
    {
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "EDIInterchangeStatusList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "eDIInterchangeStatusType")]
    public class EDIInterchangeStatusList : System.Collections.Generic.List<EDIInterchangeStatusType>
    {
    }

    /// <summary>
    /// The collection of EDIQueryDefinition that GetEdiQueryDefinitionListResponse returns.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "EDIQueryDefinitionList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "eDIQueryDefinition")]
    public class EDIQueryDefinitionList : System.Collections.Generic.List<EDIQueryDefinition>
    {
    }

    /// <summary>
    /// One query definition: an optional alias plus a query type.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "EDIQueryDefinition", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class EDIQueryDefinition : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// The alias is a string that is dropped from the XML when null; an empty string is still
        /// written.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string queryAlias { get; set; }

        /// <summary>
        /// Has no EmitDefaultValue = false, so this enum is always written, even at its default
        /// value; the value must therefore be one that EDIQueryType declares as an enum member.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EDIQueryType queryType { get; set; }
    }

    /// <summary>
    /// Shared by the set request and the get response for reporting configuration; each item is
    /// written as "eDIReportingConfiguration".
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "EDIReportingConfigurationList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "eDIReportingConfiguration")]
    public class EDIReportingConfigurationList : System.Collections.Generic.List<EDIReportingConfiguration>
    {
    }

    /// <summary>
    /// Each item is written as "eDITransactionSetAggregateDetail".
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "EDITransactionSetAggregateDetailList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "eDITransactionSetAggregateDetail")]
    public class EDITransactionSetAggregateDetailList : System.Collections.Generic.List<EDITransactionSetAggregateDetail>
    {
    }

    /// <summary>
    /// Each item is written as "eDITransactionSetDetail".
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "EDITransactionSetDetailList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "eDITransactionSetDetail")]
    public class EDITransactionSetDetailList : System.Collections.Generic.List<EDITransactionSetDetail>
    {
    }

    /// <summary>
    /// Each item is written as "envelopeSettingsInfo".
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "EnvelopeSettingsInfoList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "envelopeSettingsInfo")]
    public class EnvelopeSettingsInfoList : System.Collections.Generic.List<EnvelopeSettingsInfo>
    {
    }

    /// <summary>
    /// Each item is written as "validationSettingsInfo".
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ValidationSettingsInfoList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "validationSettingsInfo")]
    public class ValidationSettingsInfoList : System.Collections.Generic.List<ValidationSettingsInfo>
    {
    }

    /// <summary>
    /// Each item is written as "profileProtocolSettings".
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ProfileProtocolSettingsList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "profileProtocolSettings")]
    public class ProfileProtocolSettingsList : System.Collections.Generic.List<ProfileProtocolSettings>
    {
    }

    /// <summary>
    /// Used by the add and delete requests and the get response alike; each item is written as
    /// "hostPartner". The list type itself does not prevent duplicate or null entries.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "HostPartnersList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "hostPartner")]
    public class HostPartnersList : System.Collections.Generic.List<HostPartner>
    {
    }

    /// <summary>
    /// A host partner, identified by name, with an optional description.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "HostPartner", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class HostPartner : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// Unknown child elements of a hostPartner are kept here, so a partner read from one
        /// response and sent back in a request keeps them.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// The name is omitted when null; nothing on this contract requires it to be present.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string partnerName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string description { get; set; }
    }

    /// <summary>
    /// Each item is written as "nRRConfigurationDetails", which matches the casing of its contract
    /// Name.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "NRRConfigurationList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "nRRConfigurationDetails")]
    public class NRRConfigurationList : System.Collections.Generic.List<NRRConfigurationDetails>
    {
    }

    /// <summary>
    /// Per-agreement non-repudiation settings: three strings that identify the agreement and its
    /// partners, plus seven bool switches that are always serialized.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "NRRConfigurationDetails", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class NRRConfigurationDetails : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// Preserves elements this contract does not declare across a round trip from
        /// GetNRRConfigurationResponse to SetNRRConfigurationRequest.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// Under ordinal ordering, uppercase names sort before lowercase ones, so the six NRRFor
        /// members are written first. The order is NRRForInboundDecodedMessage,
        /// NRRForInboundEncodedMessage, NRRForInboundMDN, then the three outbound members in the
        /// same pattern, followed by agreementName, guestPartner, hostPartner and
        /// isAllowedHostSettings.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string agreementName { get; set; }

        /// <summary>
        /// Plain string names for the partners, not HostPartner objects; each is omitted when null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string hostPartner { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string guestPartner { get; set; }

        /// <summary>
        /// Always written. A missing element deserializes as false, because no member is marked
        /// IsRequired.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isAllowedHostSettings { get; set; }

        /// <summary>
        /// The inbound flags are written in the order Decoded, Encoded, MDN, because 'D' &lt; 'E'
        /// &lt; 'M' in ordinal comparison, not in the order they are declared here.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NRRForInboundEncodedMessage { get; set; }

        /// <summary>
        /// Always written, including when false.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NRRForInboundDecodedMessage { get; set; }

        /// <summary>
        /// Always written, including when false.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NRRForInboundMDN { get; set; }

        /// <summary>
        /// The outbound flags follow the same ordinal rule as the inbound ones: Decoded, then
        /// Encoded, then MDN.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NRRForOutboundEncodedMessage { get; set; }

        /// <summary>
        /// Always written, including when false.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NRRForOutboundDecodedMessage { get; set; }

        /// <summary>
        /// Always written, including when false.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NRRForOutboundMDN { get; set; }
    }

    /// <summary>
    /// Each item is written as "partnerIdentificationDetails", even though the list is named
    /// PartnerIdentifierDetailsList.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "PartnerIdentifierDetailsList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "partnerIdentificationDetails")]
    public class PartnerIdentifierDetailsList : System.Collections.Generic.List<PartnerIdentificationDetails>
    {
    }

    /// <summary>
    /// Wraps a single partner identifier string, so each identifier sits inside its own element.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "PartnerIdentificationDetails", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class PartnerIdentificationDetails : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// Keeps undeclared child elements of each identifier entry.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// Omitted when null, which leaves an empty partnerIdentificationDetails element in the
        /// list.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string partnerIdentifier { get; set; }
    }

    /// <summary>
    /// Each item is written as "partyInformation", the same name that GetPartyInformationResponse
    /// uses for its single member.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "PartyInformationList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "partyInformation")]
    public class PartyInformationList : System.Collections.Generic.List<PartyInformation>
    {
    }

    /// <summary>
    /// Each item is written as "aS2messagesByPartnerAndMDNStatus", with only the first letter
    /// lowercased.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "AS2messagesByPartnerAndMDNStatusList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "aS2messagesByPartnerAndMDNStatus")]
    public class AS2messagesByPartnerAndMDNStatusList : System.Collections.Generic.List<AS2messagesByPartnerAndMDNStatus>
    {
    }

    /// <summary>
    /// Each item is written as "numberOfAS2MessagesByPartner".
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "NumberOfAS2MessagesByPartnerList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "numberOfAS2MessagesByPartner")]
    public class NumberOfAS2MessagesByPartnerList : System.Collections.Generic.List<NumberOfAS2MessagesByPartner>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "NumberOfAS2MessagesByPartner", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public partial class NumberOfAS2MessagesByPartner : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// No data members are declared in this block, so any incoming child elements that match no
        /// member are kept in ExtensionData and written back unchanged on reserialization.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each item is written as "numberOfInterchangesByAgreement".
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "NumberOfInterchangesByAgreementList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "numberOfInterchangesByAgreement")]
    public class NumberOfInterchangesByAgreementList : System.Collections.Generic.List<NumberOfInterchangesByAgreement>
    {
    }

    /// <summary>
    /// One row of the by-agreement count: an agreement name and two always-present int counts.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "NumberOfInterchangesByAgreement", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class NumberOfInterchangesByAgreement : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// Keeps undeclared elements of each count row.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// The only member that is omitted when null. The two counts are always written.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string agreementName { get; set; }

        /// <summary>
        /// Written even when it is 0, so a row with no received interchanges still shows an
        /// explicit 0 rather than a missing element.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int receivedInterchanges { get; set; }

        /// <summary>
        /// Always written. For example, an agreement with 3 received and 0 sent interchanges
        /// serializes both values, the 0 included.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int sentInterchanges { get; set; }
    }

    /// <summary>
    /// Each item is written as "numberOfInterchangesByEdiEncoding".
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "NumberOfInterchangesByEdiEncodingList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "numberOfInterchangesByEdiEncoding")]
    public class NumberOfInterchangesByEdiEncodingList : System.Collections.Generic.List<NumberOfInterchangesByEdiEncoding>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "NumberOfInterchangesByEdiEncoding", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public partial class NumberOfInterchangesByEdiEncoding : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// Child elements that match no declared member are kept here and written back on
        /// reserialization.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each item is written as "numberOfInterchangesByPartnerId".
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "NumberOfInterchangesByPartnerIdList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "numberOfInterchangesByPartnerId")]
    public class NumberOfInterchangesByPartnerIdList : System.Collections.Generic.List<NumberOfInterchangesByPartnerId>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "NumberOfInterchangesByPartnerId", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public partial class NumberOfInterchangesByPartnerId : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// Child elements that match no declared member are kept here and written back on
        /// reserialization.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each item is written as "numberOfInterchangeByPartnerName", with a singular "Interchange".
    /// This follows the item's contract Name, not the list's name.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "NumberOfInterchangesByPartnerNameList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "numberOfInterchangeByPartnerName")]
    public class NumberOfInterchangesByPartnerNameList : System.Collections.Generic.List<NumberOfInterchangeByPartnerName>
    {
    }

    /// <summary>
    /// The by-partner-name counterpart of NumberOfInterchangesByAgreement, with the same two int
    /// counts.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "NumberOfInterchangeByPartnerName", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class NumberOfInterchangeByPartnerName : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// Keeps undeclared elements of each row.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// A null name is omitted; the counts are still written.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string partnerName { get; set; }

        /// <summary>
        /// An int received count that is always written; a missing element deserializes as 0.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int receivedInterchanges { get; set; }

        /// <summary>
        /// Always written alongside receivedInterchanges, so every row carries both directions.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int sentInterchanges { get; set; }
    }

    /// <summary>
    /// Each item is written as "numberOfMessagesByMDNStatus".
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "NumberOfMessagesByMDNStatusList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "numberOfMessagesByMDNStatus")]
    public class NumberOfMessagesByMDNStatusList : System.Collections.Generic.List<NumberOfMessagesByMDNStatus>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "NumberOfMessagesByMDNStatus", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public partial class NumberOfMessagesByMDNStatus : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// Child elements that match no declared member are kept here and written back on
        /// reserialization.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each item is written as "numberOfTransactionsByAckStatus".
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "NumberOfTransactionsByAckStatusList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "numberOfTransactionsByAckStatus")]
    public class NumberOfTransactionsByAckStatusList : System.Collections.Generic.List<NumberOfTransactionsByAckStatus>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "NumberOfTransactionsByAckStatus", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public partial class NumberOfTransactionsByAckStatus : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// Child elements that match no declared member are kept here and written back on
        /// reserialization.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each item is written as "numberOfTransactionsByPartnerId".
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "NumberOfTransactionsByPartnerIdList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "numberOfTransactionsByPartnerId")]
    public class NumberOfTransactionsByPartnerIdList : System.Collections.Generic.List<NumberOfTransactionsByPartnerId>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "NumberOfTransactionsByPartnerId", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public partial class NumberOfTransactionsByPartnerId : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// Child elements that match no declared member are kept here and written back on
        /// reserialization.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each item is written as "numberOfTransactionsByTransactionTypeId". No request or response
    /// type declared here carries this list.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "NumberOfTransactionsByTransactionTypeIdList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "numberOfTransactionsByTransactionTypeId")]
    public class NumberOfTransactionsByTransactionTypeIdList : System.Collections.Generic.List<NumberOfTransactionsByTransactionTypeId>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "NumberOfTransactionsByTransactionTypeId", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public partial class NumberOfTransactionsByTransactionTypeId : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// Child elements that match no declared member are kept here and written back on
        /// reserialization.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Pairs a string setting with a list of transaction sets. Both members are omitted when null.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "TransactionSetListSettings", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class TransactionSetListSettings : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// Keeps undeclared elements of the settings block.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// A string, not a bool, so any text can be sent; the contract does not limit its values.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string supportExcludeTransactionSets { get; set; }

        /// <summary>
        /// Unlike the other members, this property starts with an uppercase letter, so its element
        /// is "TransactionSetList". Under ordinal ordering it is therefore written before
        /// supportExcludeTransactionSets.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public TransactionSetList TransactionSetList { get; set; }
    }

    /// <summary>
    /// Each item is written as "transactionSet".
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "TransactionSetList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName = "transactionSet")]
    public class TransactionSetList : System.Collections.Generic.List<TransactionSet>
    {
    }

    /// <summary>
    /// A single transaction set, identified only by its name.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "TransactionSet", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class TransactionSet : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// Keeps undeclared child elements of a transactionSet.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// Omitted when null, which leaves an empty transactionSet element in the list.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string name { get; set; }
    }
}
