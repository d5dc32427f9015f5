/*
 * Declares a WCF contract that exposes event-log viewing and configuration operations over HTTP,
 * with every operation replying in JSON. GET operations bind their arguments from the query
 * string, and POST operations take a single XML request body. Alongside the reads (filter column
 * values, a single message, the monitoring filter, log data, KB articles and servers) are
 * operations that update the monitoring filter, turn the viewer on or off per environment, and
 * manage a server. Two sample operations return request shapes that clients can fill in.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Zalvofen.RenreTro.BusinessService.WCFContracts
{
    /// <summary>
    /// The Namespace qualifies the contract's message elements, so changing it breaks clients built
    /// against the current value.
    /// </summary>
    [ServiceContract(Namespace = "http://www.services.example/renretro/services/1.0")]
    public interface IAdvancedEventViewerService
    {
        /// <summary>
        /// The query key eventLogFilterColumn binds to the parameter named column, and WCF converts
        /// its text into the enum value; text that matches no member fails before the method runs.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetEventLogFilterColumnValues?environmentId={environmentId}&eventLogFilterColumn={column}", ResponseFormat = WebMessageFormat.Json)]
        GetEventLogFilterColumnValuesResponse GetEventLogFilterColumnValues(string environmentId, EventLogFilterColumn column);

        /// <summary>
        /// Both identifiers arrive as strings, so any parsing happens in the implementation.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetEventLogDataMessage?environmentId={environmentId}&eventLogDataId={eventLogDataId}", ResponseFormat = WebMessageFormat.Json)]
        GetEventLogDataMessageResponse GetEventLogDataMessage(string environmentId, string eventLogDataId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetEventLogMonitoringFilter?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetEventLogMonitoringFilterResponse GetEventLogMonitoringFilter(string environmentId);

        /// <summary>
        /// The body must be XML even though the reply is JSON, so callers need two serializers.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetEventLogData", Method = "POST", RequestFormat = WebMessageFormat.Xml, ResponseFormat = WebMessageFormat.Json)]
        GetEventLogDataResponse GetEventLogData(GetEventLogDataRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetEventLogKBArticle", Method = "POST", RequestFormat = WebMessageFormat.Xml, ResponseFormat = WebMessageFormat.Json)]
        GetEventLogKBArticleResponse GetEventLogKBArticle(GetEventLogKBArticleRequest request);

        /// <summary>
        /// This operation and ManageAdvancedEventViewerServer both return the shared
        /// AdvancedEventViewerServiceResponse rather than a type of their own.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateEventLogMonitoringFilter", Method = "POST", RequestFormat = WebMessageFormat.Xml, ResponseFormat = WebMessageFormat.Json)]
        AdvancedEventViewerServiceResponse UpdateEventLogMonitoringFilter(EventLogMonitoringFilterRequest eventLogMonitoringFilter);

        [OperationContract]
        [WebGet(UriTemplate = "/EnableAdvancedEventViewer?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        EnableAdvancedEventViewerResponse EnableAdvancedEventViewer(string environmentId);

        [OperationContract]
        [WebGet(UriTemplate = "/DisableAdvancedEventViewer?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        DisableAdvancedEventViewerResponse DisableAdvancedEventViewer(string environmentId);

        [OperationContract]
        [WebGet(UriTemplate = "/IsAdvancedEventViewerEnabled?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        IsAdvancedEventViewerEnabledResponse IsAdvancedEventViewerEnabled(string environmentId);

        /// <summary>
        /// Returns a GetEventLogDataRequest, the same type GetEventLogData accepts, so a client can
        /// inspect the body shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetEventLogDataRequestSample", ResponseFormat = WebMessageFormat.Json)]
        GetEventLogDataRequest GetEventLogDataRequestSample();

        [OperationContract]
        [WebGet(UriTemplate = "/UpdateEventLogMonitoringFilterRequestSample", ResponseFormat = WebMessageFormat.Json)]
        EventLogMonitoringFilter UpdateEventLogMonitoringFilterRequestSample();

        /// <summary>
        /// Lists the servers in one environment and pairs with ManageAdvancedEventViewerServer
        /// below.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetAdvancedEventViewerServers?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetAdvancedEventViewerServersResponse GetAdvancedEventViewerServers(string environmentId);

        [OperationContract]
        [WebInvoke(UriTemplate = "/ManageAdvancedEventViewerServer", Method = "POST", RequestFormat = WebMessageFormat.Xml, ResponseFormat = WebMessageFormat.Json)]
        AdvancedEventViewerServiceResponse ManageAdvancedEventViewerServer(ManageAdvancedEventViewerServerRequest manageAdvancedEventViewerServerRequest);
    }
}
