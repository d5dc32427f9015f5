/*
 * Declares the WCF REST contract for EDI reporting and configuration: query definitions;
 * interchange, batch, transaction-set and AS2 status; party, profile and agreement details;
 * fallback, reporting and NRR settings; host partners; and count summaries. The GET operations
 * bind their arguments by name from the UriTemplate query string, and environmentId is always the
 * first one. The POST operations each take one request object deserialized from the JSON body.
 * Every operation declares JSON as its response format. The three sys_edi_ lookups build on each
 * other's parameters: the first takes only environmentId, the second adds a queryType, and the
 * third adds a propertyName.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.Web.Script.Serialization;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
namespace Zalvofen.RenreTro.BusinessService.V2.WCFContracts
{
    /// <summary>
    /// It uses the same contract namespace as IAzureService, so both contracts share one XML
    /// namespace in metadata.
    /// </summary>
    [ServiceContract(Namespace = "http://www.zalvofen.co.uk/renretro/services/1.0")]
    public interface IEDIManagementService
    {
        #region Reports

        [OperationContract]
        [WebGet(UriTemplate = "/sys_edi_GetEdiQueryDefinitionList?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetEdiQueryDefinitionListResponse
            sys_edi_GetEdiQueryDefinitionList(string environmentId);

        /// <summary>
        /// WCF's query string converter turns the queryType text into an EDIQueryType before the
        /// method runs, and a value that matches no enum member makes the request fail at that
        /// step.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/sys_edi_GetPropertyListForQuery?environmentId={environmentId}&queryType={queryType}", ResponseFormat = WebMessageFormat.Json)]
        GetPropertyListForQueryResponse
            sys_edi_GetPropertyListForQuery(string environmentId, EDIQueryType queryType);

        /// <summary>
        /// It takes the same environmentId and queryType pair as sys_edi_GetPropertyListForQuery,
        /// plus one propertyName.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/sys_edi_GetValueListForProperty?environmentId={environmentId}&queryType={queryType}&propertyName={propertyName}", ResponseFormat = WebMessageFormat.Json)]
        GetValueListForPropertyResponse
            sys_edi_GetValueListForProperty(string environmentId, EDIQueryType queryType, string propertyName);

        /// <summary>
        /// The body style is the default bare one, so the JSON body maps directly onto
        /// GetInterchangeStatusRequest with no wrapping object.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetInterchangeStatus", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetInterchangeStatusResponse GetInterchangeStatus(GetInterchangeStatusRequest request);

        /// <summary>
        /// This status query and the aggregate, AS2 and detail queries after it take a structured
        /// request object in the POST body instead of query variables.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetBatchStatus", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetBatchStatusResponse GetBatchStatus(GetBatchStatusRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetInterchangeAggregateDetails", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetInterchangeAggregateDetailsResponse GetInterchangeAggregateDetails(GetInterchangeAggregateDetailsRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetTransactionSetAggregateDetails", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetTransactionSetAggregateDetailsResponse GetTransactionSetAggregateDetails(GetTransactionSetAggregateDetailsRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetAS2Status", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetAS2StatusResponse GetAS2Status(GetAS2StatusRequest request);


        [OperationContract]
        [WebInvoke(UriTemplate = "/GetTransactionSetDetail", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetTransactionSetDetailResponse GetTransactionSetDetail(GetTransactionSetDetailRequest request);

        /// <summary>
        /// Every field that identifies the interchange travels in the query string as a plain
        /// string, including interchangeDateTime and direction. Any parsing or format rules
        /// therefore live in the implementation. Callers must URL-encode values that contain
        /// characters such as &amp; or +.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetInterchangeAckDetails?environmentId={environmentId}&receiverID={receiverID}&receiverQ={receiverQ}&senderID={senderID}&senderQ={senderQ}&interchangeControlNo={interchangeControlNo}&interchangeDateTime={interchangeDateTime}&direction={direction}", ResponseFormat = WebMessageFormat.Json)]
        GetInterchangeAckResponse GetInterchangeAckDetails(string environmentId, string receiverID, string receiverQ, string senderID, string senderQ, string interchangeControlNo, string interchangeDateTime, string direction);

        /// <summary>
        /// It looks an acknowledgement up by interchangeStatusActivityID plus direction, rather
        /// than by the sender and receiver fields that GetInterchangeAckDetails needs.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetInterchangeFunctionalAckDetails?environmentId={environmentId}&interchangeStatusActivityID={interchangeStatusActivityID}&direction={direction}", ResponseFormat = WebMessageFormat.Json)]
        GetInterchangeFunctionalAckResponse GetInterchangeFunctionalAckDetails(string environmentId, string interchangeStatusActivityID, string direction);

        [OperationContract]
        [WebGet(UriTemplate = "/GetTransactionSetContentDetails?environmentId={environmentId}&messageContentKey={messageContentKey}", ResponseFormat = WebMessageFormat.Json)]
        GetTransactionSetMessageContextResponse GetTransactionSetContentDetails(string environmentId, string messageContentKey);

        /// <summary>
        /// The party lookups narrow step by step: this list takes only environmentId,
        /// GetPartyInformation adds partyName, and GetProfileInformation takes a partnerName plus a
        /// profileName.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetPartyInformationList?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetPartyInformationListResponse GetPartyInformationList(string environmentId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetPartyInformation?environmentId={environmentId}&partyName={partyName}", ResponseFormat = WebMessageFormat.Json)]
        GetPartyInformationResponse GetPartyInformation(string environmentId, string partyName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetProfileInformation?environmentId={environmentId}&partnerName={partnerName}&profileName={profileName}", ResponseFormat = WebMessageFormat.Json)]
        GetProfileInformationResponse GetProfileInformation(string environmentId, string partnerName, string profileName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetAgreementInformationList?environmentId={environmentId}&partyName={partyName}&profileName={profileName}", ResponseFormat = WebMessageFormat.Json)]
        GetAgreementInformationListResponse GetAgreementInformationList(string environmentId, string partyName, string profileName);

        /// <summary>
        /// All five values are separate query variables. One left out of the URL still matches the
        /// template and reaches the method as null.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetAgreementInformation?environmentId={environmentId}&agreementName={agreementName}&hostPartner={hostPartner}&guestPartner={guestPartner}&protocolName={protocolName}", ResponseFormat = WebMessageFormat.Json)]
        GetAgreementInformationResponse GetAgreementInformation(string environmentId, string agreementName, string hostPartner, string guestPartner, string protocolName);

        [OperationContract]
        [WebGet(UriTemplate = "/IsEDIConfiguredByEnvironment?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetEdiConfiguredCheckResponse IsEDIConfiguredByEnvironment(string environmentId);

        /// <summary>
        /// The X12 and EDIFACT fallback settings are read through separate operations. These two
        /// return Info types rather than Response types.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetX12FallbackSettings?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetX12FallbackSettingsInfo GetX12FallbackSettings(string environmentId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetEDIFACTFallbackSettings?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetEDIFACTFallbackSettingsInfo GetEDIFACTFallbackSettings(string environmentId);

        /// <summary>
        /// Its only parameter is environmentId; it has no filter arguments.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetEDIDetailsCount?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetEDIDetailsCountResponse GetEDIDetailsCount(string environmentId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetEDIReportingConfiguration?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetEDIReportingConfigurationResponse GetEDIReportingConfiguration(string environmentId);

        /// <summary>
        /// Reporting configuration is read by GET and written by this POST with a request object.
        /// GetNRRConfiguration and SetNRRConfiguration follow the same pairing.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/SetEDIReportingConfiguration", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SetEDIReportingConfigurationResponse SetEDIReportingConfiguration(SetEDIReportingConfigurationRequest request);

        /// <summary>
        /// Although this is a status lookup, it takes its filters in a JSON request body rather
        /// than in the query string.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetFunctionalAckStatusDetails", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetFunctionalAckStatusResponse GetFunctionalAckStatusDetails(GetFunctionalAckStatusRequest request);

        /// <summary>
        /// WebInvoke with Method GET behaves like WebGet: environmentId binds from the query
        /// string, and no RequestFormat is needed because there is no body.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetAllPartnerIdentifiers?environmentId={environmentId}", Method = "GET", ResponseFormat = WebMessageFormat.Json)]
        GetAllPartnerIdentifiersResponse GetAllPartnerIdentifiers(string environmentId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetNRRConfiguration?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetNRRConfigurationResponse GetNRRConfiguration(string environmentId);

        [OperationContract]
        [WebInvoke(UriTemplate = "/SetNRRConfiguration", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SetNRRConfigurationResponse SetNRRConfiguration(SetNRRConfigurationRequest request);

        [OperationContract]
        [WebGet(UriTemplate = "/GetHostPartners?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetHostPartnersResponse GetHostPartners(string environmentId);

        /// <summary>
        /// No Method is given, so WebInvoke defaults to POST, and the JSON body is deserialized
        /// into AddHostPartnersRequest.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/AddHostPartners", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        AddHostPartnersResponse AddHostPartners(AddHostPartnersRequest request);

        /// <summary>
        /// This also defaults to POST, so host partners are removed with a POST request, not an
        /// HTTP DELETE.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteHostPartners", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        DeleteHostPartnersResponse DeleteHostPartners(DeleteHostPartnersRequest request);

        /// <summary>
        /// The count operations from here to the end of the region all default to POST. Each takes
        /// its filters in its own request type and returns its own response type.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetNumberOfInterchangesByPartnerId", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        GetNumberOfInterchangesByPartnerIdResponse GetNumberOfInterchangesByPartnerId(GetNumberOfInterchangesByPartnerIdRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetNumberOfInterchangesByPartnerName", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        GetNumberOfInterchangesByPartnerNameResponse GetNumberOfInterchangesByPartnerName(GetNumberOfInterchangesByPartnerNameRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetNumberOfInterchangesByEdiEncoding", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        GetNumberOfInterchangesByEdiEncodingResponse GetNumberOfInterchangesByEdiEncoding(GetNumberOfInterchangesByEdiEncodingRequest request);

        /// <summary>
        /// Clients reach this operation through the UriTemplate path. The method name
        /// GetNumberOfInterchnagesByAgreement only sets the operation name used in metadata and
        /// SOAP actions, so renaming it changes generated proxies but not the URL.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetNumberOfInterchangesByAgreement", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        GetNumberOfInterchangesByAgreementResponse GetNumberOfInterchnagesByAgreement(GetNumberOfInterchangesByAgreementRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetNumberOfTransactionsByTransactionTypeId", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        GetNumberOfTransactionsByTransactionTypeIdResponse GetNumberOfTransactionsByTransactionTypeId(GetNumberOfTransactionsByTransactionTypeIdRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetNumberOfTransactionsByAckStatus", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        GetNumberOfTransactionsByAckStatusResponse GetNumberOfTransactionsByAckStatus(GetNumberOfTransactionsByAckStatusRequest request);
        
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetNumberOfTransactionsByPartnerId", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        GetNumberOfTransactionsByPartnerIdResponse GetNumberOfTransactionsByPartnerId(GetNumberOfTransactionsByPartnerIdRequest request);

        /// <summary>
        /// The AS2 counts group by partner, by partner and MDN status, or by MDN status alone, each
        /// through its own request type.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetNumberOfAs2MessagesByPartner", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        GetNumberOfAS2MessagesByPartnerResponse GetNumberOfAs2MessagesByPartner(GetNumberOfAS2MessagesByPartnerRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetAs2messagesByPartnerAndMDNStatus", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        GetAS2messagesByPartnerAndMDNStatusResponse GetAs2messagesByPartnerAndMDNStatus(GetAS2messagesByPartnerAndMDNStatusRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetNumberOfMessagesByMDNStatus", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        GetNumberOfMessagesByMDNStatusResponse GetNumberOfMessagesByMDNStatus(GetNumberOfMessagesByMDNStatusRequest request);

		#endregion


		#region For God Mode
		/// <summary>
		/// It reads environmentId, name, mgmtDbName and mgmtDbSqlInstanceName from the query
		/// string. It returns a GetInterchangeStatusRequest, the same type that
		/// GetInterchangeStatus takes as its POST body.
		/// </summary>
		[OperationContract]
		[WebGet(UriTemplate = "/GetInterchangeStatusRequestSample?environmentId={environmentId}&name={name}&mgmtDbName={mgmtDbName}&mgmtDbSqlInstanceName={mgmtDbSqlInstanceName}", ResponseFormat = WebMessageFormat.Json)]
		GetInterchangeStatusRequest GetInterchangeStatusRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName);
		#endregion
	}
}
