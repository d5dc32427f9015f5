/*
 * Declares a WCF service contract for activity-monitoring lookups and searches, exposed over HTTP
 * with JSON responses through the WebHttp attributes. Read-only lookups are GET operations whose
 * string arguments come from the query string, and each of them takes an environmentId. Searches,
 * related-activity lookups and document downloads are POST operations that read a JSON request
 * object from the body. Changing a UriTemplate, HTTP method or parameter name changes the wire
 * contract that callers depend on.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Zalvofen.RenreTro.BusinessService.WCFContracts
{
    /// <summary>
    /// The contract namespace becomes part of the service's WSDL and message names, so changing it
    /// breaks clients generated against the current value.
    /// </summary>
    [ServiceContract(Namespace = "http://www.services.example/monitoring/services/1.0")]
    public interface IActivityMonitoringService
    {
        /// <summary>
        /// Each {name} in a UriTemplate must match a method parameter name, or WCF fails when the
        /// service starts. A query variable left out of the URL binds as null rather than failing
        /// the call.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetAuthorizedAccountsForView?environmentId={environmentId}&viewName={viewName}", ResponseFormat = WebMessageFormat.Json)]
        GetAuthorizedAccountsForViewResponse GetAuthorizedAccountsForView(string environmentId, string viewName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetActivityTimeWindowsForView?environmentId={environmentId}&viewName={viewName}", ResponseFormat = WebMessageFormat.Json)]
        GetActivityTimeWindowsForViewResponse GetActivityTimeWindowsForView(string environmentId, string viewName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetBamDatabases?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetBAMDatabasesResponse GetBamDatabases(string environmentId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetViews?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetViewsResponse GetViews(string environmentId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetActivityNamesForView?environmentId={environmentId}&viewName={viewName}", ResponseFormat = WebMessageFormat.Json)]
        GetActivityNamesForViewResponse GetActivityNamesForView(string environmentId, string viewName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetActivityInfo?environmentId={environmentId}&viewName={viewName}&activityName={activityName}", ResponseFormat = WebMessageFormat.Json)]
        GetActivityInfoResponse GetActivityInfo(string environmentId, string viewName, string activityName);

        /// <summary>
        /// Without an explicit BodyStyle, WebInvoke uses the bare style, so the POST body is the
        /// JSON for the request object itself, with no wrapper element.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetReferenceDocuments", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetReferenceDocumentsResponse GetReferenceDocuments(GetReferenceDocumentsRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetRelatedActivityInstances", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetRelatedActivityInstancesResponse GetRelatedActivityInstances(GetRelatedActivityInstancesRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetActivityInstancesForRelatedActivity", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetActivityInstancesForRelatedActivityResponse GetActivityInstancesForRelatedActivity(GetActivityInstancesForRelatedActivityRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/ExecuteQuery", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ExecuteActivitySearchResponse ExecuteQuery(ExecuteActivitySearchRequest request);

        /// <summary>
        /// This operation returns an ExecuteActivitySearchRequest built from query parameters
        /// rather than a response, so its JSON has the same shape that ExecuteQuery accepts as its
        /// body.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/ExecuteActivitySearchRequestSample?environmentId={environmentId}&name={name}&mgmtDbName={mgmtDbName}&mgmtDbSqlInstanceName={mgmtDbSqlInstanceName}", ResponseFormat = WebMessageFormat.Json)]
        ExecuteActivitySearchRequest ExecuteActivitySearchRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetRelatedActivityStatus", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetRelatedActivityStatusResponse GetRelatedActivityStatus(GetRelatedActivityStatusRequest request);

        /// <summary>
        /// The response format is JSON, so any document content is returned inside the serialized
        /// response object rather than as a raw stream.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DownloadRelatedDocuments", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DownloadBAMRelatedDocumentsResponse DownloadRelatedDocuments(DownloadBAMRelatedDocumentsRequest request);
    }
}
