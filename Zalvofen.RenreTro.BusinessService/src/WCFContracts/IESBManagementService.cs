/*
 * Declares the WCF REST contract for ESB faults in an environment. It covers listing and filtering
 * faults, drilling from a fault to its exception, message instances, context properties and
 * content, and resubmitting, downloading or deleting messages and faults. It also covers audit,
 * fault-count, resubmission and itinerary reporting queries. Lookups are WebGet operations whose
 * arguments are bound from the query string. Operations with structured input are POSTs whose
 * single request object is the whole body under the default bare body style. Every operation
 * answers in JSON.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.WCFContracts
{
    /// <summary>
    /// The Namespace sets the XML namespace of the contract in its metadata and serialization; it
    /// has no effect on the REST paths, which come only from each UriTemplate.
    /// IEnvironmentMgmtService uses the same value.
    /// </summary>
    [ServiceContract(Namespace = "http://services.example/renretro/services/1.0")]
    public interface IESBManagementService
    {
        /// <summary>
        /// The query key is filterColumn but the template variable is {column}, and WCF binds by
        /// variable name to the column parameter, so renaming the parameter without the variable
        /// breaks binding. The text value is converted to the ESBFaultFilterColumn enum by WCF's
        /// query-string converter before the method runs.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetESBFaultFilterColumnValues?environmentId={environmentId}&filterColumn={column}", ResponseFormat = WebMessageFormat.Json)]
        GetESBFaultFilterColumnValuesResponse GetESBFaultFilterColumnValues(string environmentId, ESBFaultFilterColumn column);

        /// <summary>
        /// Unlike every other POST in both contracts, this one reads its body as XML (RequestFormat
        /// Xml) while still answering in JSON, so a client must send GetESBFaultsRequest serialized
        /// as XML, not JSON.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetESBFaults", Method = "POST", RequestFormat = WebMessageFormat.Xml, ResponseFormat = WebMessageFormat.Json)]
        GetESBFaultsResponse GetESBFaults(GetESBFaultsRequest request);

        /// <summary>
        /// Fault-level lookups here are keyed by environmentId plus faultId; the context-property
        /// and content lookups below take a messageId instead.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetESBFaultException?environmentId={environmentId}&faultId={faultId}",ResponseFormat = WebMessageFormat.Json)]
        GetESBFaultExceptionResponse GetESBFaultException(string environmentId, string faultId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetESBFaultMessageInstances?environmentId={environmentId}&faultId={faultId}",ResponseFormat = WebMessageFormat.Json)]
        GetESBFaultMessageInstancesResponse GetESBFaultMessageInstances(string environmentId, string faultId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetESBFaultMessageContextProperties?environmentId={environmentId}&messageId={messageId}", ResponseFormat = WebMessageFormat.Json)]
        GetESBFaultMessageContextPropertiesResponse GetESBFaultMessageContextProperties(string environmentId, string messageId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetESBFaultMessageContent?environmentId={environmentId}&messageId={messageId}", ResponseFormat = WebMessageFormat.Json)]
        GetESBFaultMessageContentResponse GetESBFaultMessageContent(string environmentId, string messageId);

        [OperationContract]
        [WebInvoke(UriTemplate = "/ResubmitSingleMessage", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ResubmitSingleMessageResponse ResubmitSingleMessage(ResubmitSingleMessageRequest request);

        /// <summary>
        /// All four arguments come from the query string: sendEmail is parsed as a bool, so it must
        /// be true or false text, and emailAddresses arrives as one unsplit string.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/DownloadESBMessage?environmentId={environmentId}&messageId={messageId}&sendEmail={sendEmail}&emailAddresses={emailAddresses}", ResponseFormat = WebMessageFormat.Json)]
        DownloadESBMessageResponse DownloadESBMessage(string environmentId, string messageId, bool sendEmail, string emailAddresses);

        [OperationContract]
        [WebInvoke(UriTemplate = "/DownloadESBMessagesInFault", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DownloadESBMessagesInFaultResponse DownloadESBMessagesInFault(DownloadESBMessagesInFaultRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetESBAuditData", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetESBAuditDataResponse GetESBAuditData(GetESBAuditDataRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteESBFault", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteESBFaultResponse DeleteESBFault(DeleteESBFaultRequest request);

        /// <summary>
        /// Takes no input and returns the type that GetESBFaults accepts, serialized as JSON even
        /// though GetESBFaults itself reads that type as XML.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetESBFaultsRequestSample", ResponseFormat = WebMessageFormat.Json)]
        GetESBFaultsRequest GetESBFaultsRequestSample();

        /// <summary>
        /// Same pattern as GetESBFaultsRequestSample, returning GetESBAuditDataRequest as JSON with
        /// no input.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetESBAuditDataRequestSample", ResponseFormat = WebMessageFormat.Json)]
        GetESBAuditDataRequest GetESBAuditDataRequestSample();

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetFaultCountByApp", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetFaultCountByAppResponse GetFaultCountByApp(GetFaultCountByAppRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetFaultCountByErrorType", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetFaultCountByErrorTypeResponse GetFaultCountByErrorType(GetFaultCountByErrorTypeRequest request);

        /// <summary>
        /// Returns GetFaultCountByErrorTypeResponse, the same type as GetFaultCountByErrorType, so
        /// a change to that response type alters the output of both operations.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetFaultCountByAppError", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetFaultCountByErrorTypeResponse GetFaultCountByAppError(GetFaultCountByAppErrorRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetFaultCountByService", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetFaultCountByServiceResponse GetFaultCountByService(GetFaultCountByServiceRequest request);

        /// <summary>
        /// The three over-time fault-count operations each have their own request and response
        /// types, unlike the shared response above.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetFaultCountOverTimeByApp", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetFaultCountOverTimeByAppResponse GetFaultCountOverTimeByApp(GetFaultCountOverTimeByAppRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetFaultCountOverTimeByService", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetFaultCountOverTimeByServiceResponse GetFaultCountOverTimeByService(GetFaultCountOverTimeByServiceRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetFaultCountOverTimeByAppService", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetFaultCountOverTimeByAppServiceResponse GetFaultCountOverTimeByAppService(GetFaultCountOverTimeByAppServiceRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetResubmissionOverTimeByService", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetResubmissionOverTimeByServiceResponse GetResubmissionOverTimeByService(GetResubmissionOverTimeByServiceRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetResubmissionOverTimeByApplication", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetResubmissionOverTimeByApplicationResponse GetResubmissionOverTimeByApplication(GetResubmissionOverTimeByApplicationRequest request);

        /// <summary>
        /// The itinerary operations are all JSON POSTs, each with one request type and one matching
        /// response type.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetItineraryExecutionTimes", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetItineraryExecutionTimesResponse GetItineraryExecutionTimes(GetItineraryExecutionTimesRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetRunningItineraries", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetRunningItinerariesResponse GetRunningItineraries(GetRunningItinerariesRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetRunningItineraryServices", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetRunningItineraryServicesResponse GetRunningItineraryServices(GetRunningItineraryServicesRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetProcessedItineraries", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetProcessedItinerariesResponse GetProcessedItineraries(GetProcessedItinerariesRequest request);
    }
}
