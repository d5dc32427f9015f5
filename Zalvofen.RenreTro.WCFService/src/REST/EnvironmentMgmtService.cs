/*
 * Exposes environment operations as a service, covering migration, governance queries and audits,
 * saved queries, dashboards and knowledge-base articles, by delegating every method to the static
 * EnvironmentMgmtBusinessService under an impersonated identity. Each method follows the same
 * sequence: get the identity from IdentityHelper.GetIdentity, start impersonation in a using
 * block, call the business method, and return its response untouched. The business method receives
 * either the caller's arguments as given or fields read from the request. An exception raised
 * anywhere in that sequence is caught and replaced by a new response of the method's return type,
 * with success false and errors built by ExceptionHelper.CreateBaseErrors. The class holds no
 * fields, so calls share no state here and need no particular order.
 */
using System;
using System.ServiceModel;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main;
using Zalvofen.RenreTro.WCFService.Utility;
using System.ServiceModel.Activation;
using Zalvofen.RenreTro.BusinessService.WCFContracts;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using EnvironmentMgmtBusinessService = Zalvofen.RenreTro.BusinessService.Main.Rest.EnvironmentMgmtBusinessService;

namespace Zalvofen.RenreTro.WCFService.REST
{
    /// <summary>
    /// The Namespace setting gives the service's namespace in its published metadata. The Allowed
    /// mode lets the service run whether or not the host turns on ASP.NET compatibility.
    /// </summary>
    [ServiceBehavior(Namespace = "http://www.vendor.example/renretro/services/1.0")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class EnvironmentMgmtService : IEnvironmentMgmtService
    {   

		#region Migration
        /// <summary>
        /// Passes the export request on unchanged. Nothing here inspects the result, so the caller
        /// gets exactly what the business layer returns, including a response it marked as failed
        /// or a null.
        /// </summary>
        public ExportEnvironmentDataResponse ExportEnvironmentData(ExportEnvironmentDataRequest exportEnvironmentDataRequest)
        {
            // The try also covers the identity lookup and the Impersonate call. A failure to
            // obtain or start the identity therefore yields the same failure response as a failure
            // in the export itself.
            try
            {
                // The return value is computed inside the using, so the business call runs while
                // impersonating. Dispose on the scope runs as control leaves the block, by return
                // or by exception, before the response goes back or the catch is reached.
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.ExportEnvironmentData(exportEnvironmentDataRequest);
            }
            catch (Exception ex)
            {
                // The using block has already been left when this runs, so the failure response is
                // built after the impersonation scope is disposed. The errors come only from the
                // caught exception, and no partial export data is carried over.
                return new ExportEnvironmentDataResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Forwards the environment id as a bare string without checks. A null or empty id is left
        /// to the business layer, and any exception it throws comes back as a failed
        /// GetEnvironmentMetaDataForImportResponse.
        /// </summary>
        public GetEnvironmentMetaDataForImportResponse GetEnvironmentMetaDataForImport(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.GetEnvironmentMetaDataForImport(environmentId);
            }
            catch (Exception ex)
            {
                return new GetEnvironmentMetaDataForImportResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
 
        /// <summary>
        /// Hands the whole import request on, so nothing here reads or validates its fields.
        /// </summary>
        public ImportEnvironmentDataResponse ImportEnvironmentData(ImportEnvironmentDataRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.ImportEnvironmentData(request);
            }
            catch (Exception ex)
            {
                // Only success and errors are set on this new response. Every other field stays as
                // the parameterless constructor leaves it.
                return new ImportEnvironmentDataResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
		#endregion

		#region query - governance
        /// <summary>
        /// Forwards the environment id and the GovernanceDataType value unchanged. The property
        /// list in the response is whatever the business layer returns for that pair.
        /// </summary>
        public GetPropertyListForQueryResponse sys_governance_GetPropertyListForQuery(string environmentId, GovernanceDataType governanceDataType)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.sys_governance_GetPropertyListForQuery(environmentId, governanceDataType);
            }
            catch (Exception ex)
            {
                return new GetPropertyListForQueryResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Takes the same environment id and data type as the property-list call, plus a property
        /// name. Nothing here ties the name to that list, so an unknown name is for the business
        /// layer to handle.
        /// </summary>
        public GetValueListForPropertyResponse sys_governance_GetValueListForProperty(string environmentId, GovernanceDataType governanceDataType, string propertyName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.sys_governance_GetValueListForProperty(environmentId, governanceDataType, propertyName);
            }
            catch (Exception ex)
            {
                return new GetValueListForPropertyResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }    
		#endregion

		#region Audit - Governance
        /// <summary>
        /// Unlike the secure SQL, license and user-access audits below, this call also passes
        /// request.context.environmentSettings as a separate first argument. If the request or its
        /// context is null, the member access throws inside the try, and the caller gets a failed
        /// GetRenreTroAuditResponse instead of an unhandled exception.
        /// </summary>
        public GetRenreTroAuditResponse GetAlarmAuditData(GetGovernanceAuditDataRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.GetAlarmAuditData(request.context.environmentSettings, request);
            }
            catch (Exception ex)
            {
                return new GetRenreTroAuditResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Same shape as GetAlarmAuditData. The environment settings are lifted from the request
        /// context and the full request is passed too, so both arguments come from one object.
        /// </summary>
        public GetRenreTroAuditResponse GetArtifactsMappingAuditData(GetGovernanceAuditDataRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.GetArtifactsMappingAuditData(request.context.environmentSettings, request);
            }
            catch (Exception ex)
            {
                return new GetRenreTroAuditResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Only the request is handed on. No environment settings are extracted here, so any the
        /// business layer needs must be read from the request there.
        /// </summary>
        public GetRenreTroAuditResponse GetSecureSQLQueryAuditData(GetGovernanceAuditDataRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.GetSecureSQLQueryAuditData(request);
            }
            catch (Exception ex)
            {
                return new GetRenreTroAuditResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Uses the same request and response types as the other audit calls, so one request shape
        /// serves the alarm, artifact mapping, secure SQL, license and user access audits alike.
        /// </summary>
        public GetRenreTroAuditResponse GetLicenseAuditData(GetGovernanceAuditDataRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.GetLicenseAuditData(request);
            }
            catch (Exception ex)
            {
                return new GetRenreTroAuditResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// A null request reaches the business method unchanged here, so whether it fails is
        /// decided there. The alarm and artifact mapping handlers differ because they dereference
        /// the request themselves.
        /// </summary>
        public GetRenreTroAuditResponse GetUserAccessPolicyAuditData(GetGovernanceAuditDataRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.GetUserAccessPolicyAuditData(request);
            }
            catch (Exception ex)
            {
                return new GetRenreTroAuditResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

		#endregion

		#region Saved queries
        /// <summary>
        /// The whole request is forwarded and the response is returned without being read. What the
        /// caller is told about the save is exactly what the business layer reports.
        /// </summary>
        public SaveQueryResponse SaveQuery(SaveQueryRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.SaveQuery(request);
            }
            catch (Exception ex)
            {
                return new SaveQueryResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Only request.queryId leaves this method, so every other field on the delete request is
        /// ignored. A null request throws on that member access inside the try and returns a failed
        /// DeleteSavedQueryResponse.
        /// </summary>
        public DeleteSavedQueryResponse DeleteSavedQuery(DeleteSavedQueryRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.DeleteSavedQuery(request.queryId);
            }
            catch (Exception ex)
            {
                return new DeleteSavedQueryResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Both the environment id and the SaveQueryType come straight from the caller into the
        /// business call, with no defaulting here.
        /// </summary>
        public GetSavedQueryListResponse GetSavedQueryList(string environmentId, SaveQueryType queryType)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.GetSavedQueryList(environmentId, queryType);
            }
            catch (Exception ex)
            {
                return new GetSavedQueryListResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Takes no query type and returns GetSavedQueriesConfigurationListResponse. It reaches a
        /// different business method from GetSavedQueryList, not that one with a wildcard type.
        /// </summary>
        public GetSavedQueriesConfigurationListResponse GetAllSavedQueries(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.GetAllSavedQueries(environmentId);
            }
            catch (Exception ex)
            {
                return new GetSavedQueriesConfigurationListResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Forwards the environment id and query id as plain strings with no format check. A pair
        /// that does not match is left to the business layer to judge.
        /// </summary>
        public GetSavedQueryResponse GetSavedQuery(string environmentId, string queryId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.GetSavedQuery(environmentId, queryId);
            }
            catch (Exception ex)
            {
                return new GetSavedQueryResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

		#endregion

		#region Dashboard

        /// <summary>
        /// Forwards the type string before the environment id, the reverse of the governance and
        /// saved-query calls above. Callers and the business signature must agree on this order.
        /// </summary>
        public GetDashboardsResponse GetUserDashboards(string type, string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.GetUserDashboards(type, environmentId);
            }
            catch (Exception ex)
            {
                return new GetDashboardsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Adds the dashboard name after type and environment id, and returns GetDashboardResponse,
        /// a type distinct from the GetDashboardsResponse of GetUserDashboards.
        /// </summary>
        public GetDashboardResponse GetUserDashboard(string type, string environmentId, string dashboardName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.GetUserDashboard(type, environmentId, dashboardName);
            }
            catch (Exception ex)
            {
                return new GetDashboardResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }        

		#endregion

        #region Profile Dashboards
        /// <summary>
        /// Uses the same argument order as GetUserDashboards, type then environment id, but a
        /// separate business method and response type.
        /// </summary>
        public GetUserProfileDashboardsResponse GetUserProfileDashboards(string type, string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.GetUserProfileDashboards(type, environmentId);
            }
            catch (Exception ex)
            {
                return new GetUserProfileDashboardsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Unpacks the request before the call. The environment id comes from
        /// context.environmentSettings.id and the list from importUserDashboardResultList. A null
        /// request, context or environmentSettings throws here and is returned as a failed
        /// CheckUserProfileDashboardsImportResponse.
        /// </summary>
        public CheckUserProfileDashboardsImportResponse CheckUserProfileDashboardsImport(CheckUserProfileDashboardsImportRequest checkUserProfileDashboardsImportRequest)
        {

            try
            {
                // This member chain is evaluated after impersonation begins. A
                // NullReferenceException from it still passes through the using's Dispose before
                // the catch builds the failure response.
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.CheckUserProfileDashboardsImport(checkUserProfileDashboardsImportRequest.context.environmentSettings.id, checkUserProfileDashboardsImportRequest.importUserDashboardResultList);
            }
            catch (Exception ex)
            {
                return new CheckUserProfileDashboardsImportResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        #endregion

		#region Dashboard Report
        /// <summary>
        /// Create, delete and update all take DashboardRequest and forward it whole. Only the
        /// business method and the response type tell them apart.
        /// </summary>
        public CreateDashboardResponse CreateUserDashboard(DashboardRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.CreateUserDashboard(request);
            }
            catch (Exception ex)
            {
                return new CreateDashboardResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// A delete that the business layer reports as failed is returned as is. Only a thrown
        /// exception is replaced by the response built below.
        /// </summary>
        public DeleteDashboardResponse DeleteUserDashboard(DashboardRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.DeleteUserDashboard(request);
            }
            catch (Exception ex)
            {
                return new DeleteDashboardResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Returns UpdateDashboardResponse, the same type as UpdateUserDashboardSettings below, but
        /// takes a DashboardRequest rather than an UpdateDashboardRequest.
        /// </summary>
        public UpdateDashboardResponse UpdateUserDashboard(DashboardRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.UpdateUserDashboard(request);
            }
            catch (Exception ex)
            {
                return new UpdateDashboardResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }       

		#endregion

		#region Update Dashboard Settings
        /// <summary>
        /// A separate entry point from UpdateUserDashboard despite the shared response type. A
        /// client picks between them by the request type it builds.
        /// </summary>
        public UpdateDashboardResponse UpdateUserDashboardSettings(UpdateDashboardRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.UpdateUserDashboardSettings(request);
            }
            catch (Exception ex)
            {
                return new UpdateDashboardResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

		#endregion

		#region Knowledgebase

        /// <summary>
        /// Looks up an article by id through the business overload that takes one string.
        /// GetKnowledgebaseArticleBySource below reaches a different overload.
        /// </summary>
        public GetKnowledgebaseArticleResponse GetKnowledgebaseArticle(string articleId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.GetKnowledgebaseArticle(articleId);
            }
            catch (Exception ex)
            {
                return new GetKnowledgebaseArticleResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The public name differs from the business call. This forwards to the
        /// GetKnowledgebaseArticle overload that takes a KnowledgebaseSourceType and a source id,
        /// and it returns the same response type as the lookup by article id.
        /// </summary>
        public GetKnowledgebaseArticleResponse GetKnowledgebaseArticleBySource(KnowledgebaseSourceType sourceType, string sourceId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.GetKnowledgebaseArticle(sourceType, sourceId);
            }
            catch (Exception ex)
            {
                return new GetKnowledgebaseArticleResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Takes the same KnowledgebaseSourceType parameter that GetKnowledgebaseArticleBySource
        /// pairs with a source id, and forwards it unchanged.
        /// </summary>
        public GetKnowledgebaseSourceIdsResponse GetKnowledgebaseSourceIds(KnowledgebaseSourceType sourceType)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.GetKnowledgebaseSourceIds(sourceType);
            }
            catch (Exception ex)
            {
                return new GetKnowledgebaseSourceIdsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
        
        /// <summary>
        /// Update, add, edit, delete and bulk delete of articles all return AdminServiceResponse. A
        /// failure here has the same shape as a failure from any of them.
        /// </summary>
        public AdminServiceResponse UpdateKnowledgebaseArticle(UpdateKnowledgebaseArticleRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.UpdateKnowledgebaseArticle(request);
            }
            catch (Exception ex)
            {
                return new AdminServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Forwards source type, source id and article id together, in that order, to a business
        /// method separate from both single-key lookups above.
        /// </summary>
        public GetKnowledgebaseArticleResponse GetKnowledgebaseArticleWithTags(KnowledgebaseSourceType sourceType, string sourceId, string articleId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.GetKnowledgebaseArticleWithTags(sourceType, sourceId, articleId);
            }
            catch (Exception ex)
            {
                return new GetKnowledgebaseArticleResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Takes no arguments. This and the event log, service instance and throttling list calls
        /// below differ only in business method and response type.
        /// </summary>
        public GetKnowledgebaseListForESBFaultResponse GetKnowledgebaseListForESBFault()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.GetKnowledgebaseListForESBFault();
            }
            catch (Exception ex)
            {
                return new GetKnowledgebaseListForESBFaultResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Nothing from the caller shapes this result, so the list is whatever the business layer
        /// returns.
        /// </summary>
        public GetKnowledgebaseListForEventLogResponse GetKnowledgebaseListForEventLog()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.GetKnowledgebaseListForEventLog();
            }
            catch (Exception ex)
            {
                return new GetKnowledgebaseListForEventLogResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// On failure this returns GetKnowledgebaseListForServiceInstanceResponse with success
        /// false, keeping the declared return type instead of a shared error type.
        /// </summary>
        public GetKnowledgebaseListForServiceInstanceResponse GetKnowledgebaseListForServiceInstance()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.GetKnowledgebaseListForServiceInstance();
            }
            catch (Exception ex)
            {
                return new GetKnowledgebaseListForServiceInstanceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The last of the parameterless list calls. Only the response type and the business method
        /// differ from the three before it.
        /// </summary>
        public GetKnowledgebaseListForThrottlingResponse GetKnowledgebaseListForThrottling()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.GetKnowledgebaseListForThrottling();
            }
            catch (Exception ex)
            {
                return new GetKnowledgebaseListForThrottlingResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Forwards the add request whole. Nothing is read here, so whether any article field is
        /// required is up to the business layer.
        /// </summary>
        public AdminServiceResponse AddKnowledgebaseArticle(AddKnowledgebaseArticleRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.AddKnowledgebaseArticle(request);
            }
            catch (Exception ex)
            {
                return new AdminServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Edit uses its own EditKnowledgebaseArticleRequest, separate from
        /// UpdateKnowledgebaseArticle above, and each reaches its own business method.
        /// </summary>
        public AdminServiceResponse EditKnowledgebaseArticle(EditKnowledgebaseArticleRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.EditKnowledgebaseArticle(request);
            }
            catch (Exception ex)
            {
                return new AdminServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// A single delete uses its own request type, separate from the bulk variant below.
        /// </summary>
        public AdminServiceResponse DeleteKnowledgebaseArticle(DeleteKnowledgebaseArticleRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.DeleteKnowledgebaseArticle(request);
            }
            catch (Exception ex)
            {
                return new AdminServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The bulk request goes through in one business call. One thrown exception turns the whole
        /// call into a single failed AdminServiceResponse, and this method records no per-article
        /// outcome.
        /// </summary>
        public AdminServiceResponse DeleteKnowledgebaseArticlesBulk(DeleteKnowledgebaseArticlesBulkRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                    return EnvironmentMgmtBusinessService.DeleteKnowledgebaseArticlesBulk(request);
            }
            catch (Exception ex)
            {
                return new AdminServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
        
		#endregion

    }
}
