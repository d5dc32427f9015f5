/*
 * Declares the WCF REST contract for environment administration. It covers exporting and importing
 * environment data, and saving and listing search queries along with the property and value lists
 * used to build them. It also covers fetching governance audit records, managing per-user
 * dashboards, and maintaining knowledgebase articles. Lookups are WebGet operations whose
 * parameters are bound from the query string. Changes and richer queries are POSTs whose single
 * request object forms the whole JSON body. Several operations share request or response types, so
 * changing one such type changes the wire format of each operation using it. Query-string lookups
 * outside the knowledgebase region take an environmentId; the knowledgebase operations take none.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.WCFContracts
{
    [ServiceContract(Namespace = "http://services.example/renretro/services/1.0")]
    public interface IEnvironmentMgmtService
    {
        /// <summary>
        /// The parameter name exportEnvironmentDataRequest appears nowhere in the template; with
        /// the default bare body style the single unbound parameter is read from the whole body, so
        /// only its type matters to clients.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ExportEnvironmentData", Method = "POST",  RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ExportEnvironmentDataResponse ExportEnvironmentData(ExportEnvironmentDataRequest exportEnvironmentDataRequest);

        /// <summary>
        /// The URI path is GetEnvironmentDataForImport while the method and response are named
        /// GetEnvironmentMetaDataForImport, so clients must call the path from the template, not
        /// the method name.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetEnvironmentDataForImport?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetEnvironmentMetaDataForImportResponse GetEnvironmentMetaDataForImport(string environmentId);

        /// <summary>
        /// Of the three environment data operations, only the import lookup reads environmentId
        /// from the query string; export and import carry all their input inside the request body.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ImportEnvironmentData", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ImportEnvironmentDataResponse ImportEnvironmentData(ImportEnvironmentDataRequest request);

        #region Search Queries

        /// <summary>
        /// SaveQuery and DeleteSavedQuery change saved queries through JSON bodies. The GET
        /// operations below read them back by environment, by environment and query type, or by
        /// environment and query id.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/SaveQuery", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SaveQueryResponse SaveQuery(SaveQueryRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteSavedQuery", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteSavedQueryResponse DeleteSavedQuery(DeleteSavedQueryRequest request);

        /// <summary>
        /// queryType is text parsed into the SaveQueryType enum by WCF's query-string converter, so
        /// an unparsable value fails before the method runs.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSavedQueryList?environmentId={environmentId}&queryType={queryType}", ResponseFormat = WebMessageFormat.Json)]
        GetSavedQueryListResponse GetSavedQueryList(string environmentId, SaveQueryType queryType);

        [OperationContract]
        [WebGet(UriTemplate = "/GetAllSavedQueries?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetSavedQueriesConfigurationListResponse GetAllSavedQueries(string environmentId);

        /// <summary>
        /// The query key is lowercase queryid, but the {queryId} variable is what binds to the
        /// parameter; the variable name, not the key, must match the parameter.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSavedQuery?environmentId={environmentId}&queryid={queryId}", ResponseFormat = WebMessageFormat.Json)]
        GetSavedQueryResponse GetSavedQuery(string environmentId, string queryId);

        /// <summary>
        /// The sys_governance_ prefix is part of both the method name and the URI path.
        /// governanceDataType is parsed from text into the GovernanceDataType enum, and the
        /// value-list lookup below takes the same two arguments plus a propertyName.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/sys_governance_GetPropertyListForQuery?environmentId={environmentId}&governanceDataType={governanceDataType}", ResponseFormat = WebMessageFormat.Json)]
        GetPropertyListForQueryResponse sys_governance_GetPropertyListForQuery(string environmentId, GovernanceDataType governanceDataType);

        [OperationContract]
        [WebGet(UriTemplate = "/sys_governance_GetValueListForProperty?environmentId={environmentId}&governanceDataType={governanceDataType}&propertyName={propertyName}", ResponseFormat = WebMessageFormat.Json)]
        GetValueListForPropertyResponse sys_governance_GetValueListForProperty(string environmentId, GovernanceDataType governanceDataType, string propertyName);

        #endregion

        #region Governance Audit

        /// <summary>
        /// All five audit operations share GetGovernanceAuditDataRequest and
        /// GetRenreTroAuditResponse. A change to either type affects every audit endpoint
        /// together.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetAlarmAuditData", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetRenreTroAuditResponse GetAlarmAuditData(GetGovernanceAuditDataRequest  request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetArtifactsMappingAuditData", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetRenreTroAuditResponse GetArtifactsMappingAuditData(GetGovernanceAuditDataRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetSecureSQLQueryAuditData", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetRenreTroAuditResponse GetSecureSQLQueryAuditData(GetGovernanceAuditDataRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetLicenseAuditData", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetRenreTroAuditResponse GetLicenseAuditData(GetGovernanceAuditDataRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetUserAccessPolicyAuditData", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetRenreTroAuditResponse GetUserAccessPolicyAuditData(GetGovernanceAuditDataRequest request);

        #endregion


        #region Dashboard

        /// <summary>
        /// type is a plain string here, not an enum, so WCF performs no conversion or validation of
        /// it during binding.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetUserDashboards?type={type}&environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetDashboardsResponse GetUserDashboards(string type, string environmentId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetUserProfileDashboards?type={type}&environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetUserProfileDashboardsResponse GetUserProfileDashboards(string type, string environmentId);

        /// <summary>
        /// The query key dashboardname binds through the {dashboardName} variable to the parameter
        /// of that name.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetUserDashboard?type={type}&environmentId={environmentId}&dashboardname={dashboardName}", ResponseFormat = WebMessageFormat.Json)]
        GetDashboardResponse GetUserDashboard(string type, string environmentId, string dashboardName);

        /// <summary>
        /// Create, delete and update all take the same DashboardRequest type, so a field added to
        /// it appears in all three bodies. UpdateUserDashboardSettings instead takes
        /// UpdateDashboardRequest but returns the same UpdateDashboardResponse as
        /// UpdateUserDashboard.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/CreateUserDashboard", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        CreateDashboardResponse CreateUserDashboard(DashboardRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteUserDashboard", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteDashboardResponse DeleteUserDashboard(DashboardRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateUserDashboard", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateDashboardResponse UpdateUserDashboard(DashboardRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateUserDashboardSettings", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateDashboardResponse UpdateUserDashboardSettings(UpdateDashboardRequest request);

        /// <summary>
        /// As with ExportEnvironmentData, the parameter name is not bound to the URI, and only its
        /// type defines the JSON body.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/CheckUserProfileDashboardsImport", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        CheckUserProfileDashboardsImportResponse CheckUserProfileDashboardsImport(CheckUserProfileDashboardsImportRequest checkUserProfileDashboardsImportRequest);

        #endregion

        #region Knowledgebase

        /// <summary>
        /// GetKnowledgebaseArticle, GetKnowledgebaseArticleBySource and
        /// GetKnowledgebaseArticleWithTags all return GetKnowledgebaseArticleResponse. They are
        /// keyed respectively by articleId, by sourceType plus sourceId, and by all three values.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetKnowledgebaseArticle?articleId={articleId}", ResponseFormat = WebMessageFormat.Json)]
        GetKnowledgebaseArticleResponse GetKnowledgebaseArticle(string articleId);

        /// <summary>
        /// sourceType is text parsed from the query string into the KnowledgebaseSourceType enum;
        /// GetKnowledgebaseSourceIds takes that enum alone.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetKnowledgebaseArticleBySource?sourceType={sourceType}&sourceId={sourceId}", ResponseFormat = WebMessageFormat.Json)]
        GetKnowledgebaseArticleResponse GetKnowledgebaseArticleBySource(KnowledgebaseSourceType sourceType, string sourceId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetKnowledgebaseSourceIds?sourceType={sourceType}", ResponseFormat = WebMessageFormat.Json)]
        GetKnowledgebaseSourceIdsResponse GetKnowledgebaseSourceIds(KnowledgebaseSourceType sourceType);

        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateKnowledgebaseArticle", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse UpdateKnowledgebaseArticle(UpdateKnowledgebaseArticleRequest request);

        /// <summary>
        /// These four list operations take no parameters, and each has its own response type.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetKnowledgebaseListForESBFault", ResponseFormat = WebMessageFormat.Json)]
        GetKnowledgebaseListForESBFaultResponse GetKnowledgebaseListForESBFault();

        [OperationContract]
        [WebGet(UriTemplate = "/GetKnowledgebaseListForServiceInstance", ResponseFormat = WebMessageFormat.Json)]
        GetKnowledgebaseListForServiceInstanceResponse GetKnowledgebaseListForServiceInstance();

        [OperationContract]
        [WebGet(UriTemplate = "/GetKnowledgebaseListForEventLog", ResponseFormat = WebMessageFormat.Json)]
        GetKnowledgebaseListForEventLogResponse GetKnowledgebaseListForEventLog();

        [OperationContract]
        [WebGet(UriTemplate = "/GetKnowledgebaseListForThrottling", ResponseFormat = WebMessageFormat.Json)]
        GetKnowledgebaseListForThrottlingResponse GetKnowledgebaseListForThrottling();

        [OperationContract]
        [WebGet(UriTemplate = "/GetKnowledgebaseArticleWithTags?sourceType={sourceType}&sourceId={sourceId}&articleId={articleId}", ResponseFormat = WebMessageFormat.Json)]
        GetKnowledgebaseArticleResponse GetKnowledgebaseArticleWithTags(KnowledgebaseSourceType sourceType, string sourceId, string articleId);

        /// <summary>
        /// Add, edit, update, single delete and bulk delete all return AdminServiceResponse, so
        /// that shared type is the only result shape a client gets back from any knowledgebase
        /// change.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/AddKnowledgebaseArticle", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse AddKnowledgebaseArticle(AddKnowledgebaseArticleRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/EditKnowledgebaseArticle", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse EditKnowledgebaseArticle(EditKnowledgebaseArticleRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteKnowledgebaseArticle", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse DeleteKnowledgebaseArticle(DeleteKnowledgebaseArticleRequest request);

        /// <summary>
        /// Bulk delete uses its own request type, separate from DeleteKnowledgebaseArticleRequest.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteKnowledgebaseArticlesBulk", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AdminServiceResponse DeleteKnowledgebaseArticlesBulk(DeleteKnowledgebaseArticlesBulkRequest request);

        #endregion
    }
}
