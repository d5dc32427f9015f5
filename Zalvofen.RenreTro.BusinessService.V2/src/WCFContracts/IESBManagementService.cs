using System.ServiceModel;
using System.ServiceModel.Web;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
#pragma warning disable 1591
namespace Zalvofen.RenreTro.BusinessService.V2.WCFContracts
{
    /// <summary>
    /// The contract namespace qualifies the SOAP action and WSDL names for these operations, so
    /// changing it breaks any client that was generated against it.
    /// </summary>
    [ServiceContract(Namespace = "http://contracts.example/services/1.0")]
    public interface IESBManagementService
    {
        /// <summary>
        /// The query key is filterColumn, but the template variable is {column}, which binds to the
        /// parameter named column. Renaming either side without the other makes the service fail
        /// when it opens. The enum value is parsed from the query text by name, and a value that
        /// does not parse is rejected before the method runs.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetESBFaultFilterColumnValues?environmentId={environmentId}&filterColumn={column}", ResponseFormat = WebMessageFormat.Json)]
        GetESBFaultFilterColumnValuesResponse GetESBFaultFilterColumnValues(string environmentId, ESBFaultFilterColumn column);

        /// <summary>
        /// Unlike the other POST operations, this one reads its body as XML while still answering
        /// in JSON. Callers must send an XML-serialized GetESBFaultsRequest.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetESBFaults", Method = "POST", RequestFormat = WebMessageFormat.Xml, ResponseFormat = WebMessageFormat.Json)]
        GetESBFaultsResponse GetESBFaults(GetESBFaultsRequest request);

        /// <summary>
        /// Both this operation and the next are keyed by faultId, passed as raw query text. A
        /// missing key binds as null rather than failing.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetESBFaultException?environmentId={environmentId}&faultId={faultId}", ResponseFormat = WebMessageFormat.Json)]
        GetESBFaultExceptionResponse GetESBFaultException(string environmentId, string faultId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetESBFaultMessageInstances?environmentId={environmentId}&faultId={faultId}", ResponseFormat = WebMessageFormat.Json)]
        GetESBFaultMessageInstancesResponse GetESBFaultMessageInstances(string environmentId, string faultId);

        /// <summary>
        /// The context-property and content lookups are keyed by a message id rather than a fault
        /// id, so they work per message instance.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetESBFaultMessageContextProperties?environmentId={environmentId}&messageId={messageId}", ResponseFormat = WebMessageFormat.Json)]
        GetESBFaultMessageContextPropertiesResponse GetESBFaultMessageContextProperties(string environmentId, string messageId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetESBFaultMessageContent?environmentId={environmentId}&messageId={messageId}", ResponseFormat = WebMessageFormat.Json)]
        GetESBFaultMessageContentResponse GetESBFaultMessageContent(string environmentId, string messageId);

        /// <summary>
        /// Resubmission is a POST with a JSON body because it changes state, unlike the GET lookups
        /// above.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ResubmitSingleMessage", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ResubmitSingleMessageResponse ResubmitSingleMessage(ResubmitSingleMessageRequest request);

        /// <summary>
        /// sendEmail is parsed from the query text as a bool. If the key is absent, it binds as
        /// false. emailAddresses reaches the method as one unparsed string.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/DownloadESBMessage?environmentId={environmentId}&messageId={messageId}&sendEmail={sendEmail}&emailAddresses={emailAddresses}", ResponseFormat = WebMessageFormat.Json)]
        DownloadESBMessageResponse DownloadESBMessage(string environmentId, string messageId, bool sendEmail, string emailAddresses);

        /// <summary>
        /// The bulk download takes its arguments in a JSON body instead of the query string used by
        /// DownloadESBMessage.
        /// </summary>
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
        /// The method returns the request type of GetESBFaults as JSON, even though GetESBFaults
        /// itself reads that type as XML.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetESBFaultsRequestSample", ResponseFormat = WebMessageFormat.Json)]
        GetESBFaultsRequest GetESBFaultsRequestSample();

        /// <summary>
        /// This is a GET with no arguments that returns the GetESBAuditData request type serialized
        /// as JSON.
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
        /// This operation takes its own request type but returns the same response type as
        /// GetFaultCountByErrorType, so both share one result shape.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetFaultCountByAppError", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetFaultCountByErrorTypeResponse GetFaultCountByAppError(GetFaultCountByAppErrorRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetFaultCountByService", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetFaultCountByServiceResponse GetFaultCountByService(GetFaultCountByServiceRequest request);

        /// <summary>
        /// Each over-time count operation from here on has its own request and response pair, split
        /// by application, service, or both.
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

        /// <summary>
        /// Resubmission-over-time results are grouped by service here and by application in the
        /// next operation.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetResubmissionOverTimeByService", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetResubmissionOverTimeByServiceResponse GetResubmissionOverTimeByService(GetResubmissionOverTimeByServiceRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetResubmissionOverTimeByApplication", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetResubmissionOverTimeByApplicationResponse GetResubmissionOverTimeByApplication(GetResubmissionOverTimeByApplicationRequest request);

        /// <summary>
        /// The itinerary operations all take a JSON request body, unlike the query-string GETs at
        /// the top of the contract.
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
