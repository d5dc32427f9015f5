/*
 * Exposes static service operations over saved queries, knowledge base articles and governance
 * audit data, each a thin wrapper around a store under B360Database. Every operation first calls
 * ApiSecurityHelper.ValidateApiOperationAuthorization with its own EnvironmentMgmtServiceOperation
 * value. Operations that receive a BizTalkEnvironmentSetting pass it to that check, and the rest
 * pass null. Several write operations resolve the executing user into a domain and a user name
 * through IdentityHelper and pass both to the store. No state is kept between calls, and a
 * response carries success = true only once the store call returns, because an exception from the
 * check or the store ends the method without a response.
 */
namespace Zalvofen.RenreTro.BusinessService.Main
{
    using System;
    using System.ComponentModel;
    using Zalvofen.RenreTro.BusinessService.EntityObjects;
    using Zalvofen.RenreTro.BusinessService.Managers.Database;
    using Zalvofen.RenreTro.BusinessService.Utility;
    using Zalvofen.RenreTro.BusinessService.License;
    using Zalvofen.RenreTro.BusinessService.ApiSecurity;
    using PostSharp.Aspects;
    using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
    using XmlSerializerHelper = SELVETRO.Plugin.Common.XmlSerializerHelper;

    /// <summary>
    /// This class exposes methods for Environment management related activities
    /// </summary>
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class EnvironmentMgmtBusinessService
    {
        #region Query

        /// <summary>
        /// Stores a named query for the calling user in the given environment. The composite filter
        /// is kept as serialized XML text along with the query's display, type and match-limit
        /// settings.
        /// </summary>
        public static SaveQueryResponse SaveQuery(BizTalkEnvironmentSetting setting, SaveQuery query)
        {
            #region ApiOperationAuthorization

            // The authorization check runs before anything else, so a refused caller causes no
            // identity lookup and no write.
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EnvironmentMgmtServiceOperation.SaveQuery);

            #endregion

            // The executing user is read once and split into its domain and user-name parts, and
            // the store receives those two parts rather than the combined value.
            string executingUser = IdentityHelper.GetExecutingUser();
            var userDomain = IdentityHelper.GetDomainName(executingUser);
            var userName = IdentityHelper.GetUserName(executingUser);
            // The filter is serialized with XmlSerializerHelper, and the OuterXml of the resulting
            // document is the text handed to the store under this variable's name.
            var compositeFilterBase64 = XmlSerializerHelper.Serialize<CompositeFilter>(query.compositeFilter).OuterXml;
            // Arguments are positional and must stay in the order the store's SaveQuery expects.
            // The fourth slot is filled with string.Empty here.
            B360Database.QueryMgmtDb.SaveQuery(setting, userDomain, userName, string.Empty, query.name, query.showInDashboard,
                query.queryType, query.querySubType, compositeFilterBase64, query.maxMatches);
            return new SaveQueryResponse()
            {
                success = true
            };
        }

        /// <summary>
        /// Returns the saved queries of one SaveQueryType for the given environment, passing both
        /// values straight to the store.
        /// </summary>
        public static GetSavedQueryListResponse GetSavedQueryList(BizTalkEnvironmentSetting setting, SaveQueryType queryType)
        {
            #region ApiOperationAuthorization

            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EnvironmentMgmtServiceOperation.GetSavedQueryList);

            #endregion
           return new GetSavedQueryListResponse
            {
                success = true,
                queries = B360Database.QueryMgmtDb.GetSavedQueryList(setting, queryType)
            };
        }

        /// <summary>
        /// Returns every saved query configuration for the environment, with no type filter, in a
        /// response type different from GetSavedQueryList.
        /// </summary>
        public static GetSavedQueriesConfigurationListResponse GetAllSavedQueries(BizTalkEnvironmentSetting setting)
        {
            #region ApiOperationAuthorization

            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, EnvironmentMgmtServiceOperation.GetAllSavedQueries);

            #endregion

            return new GetSavedQueriesConfigurationListResponse
            {
                success = true,
                savedQueriesConfigurationList = B360Database.QueryMgmtDb.GetAllSavedQueries(setting)
            };
        }

        /// <summary>
        /// Takes the environment as an id string rather than a setting object, so the authorization
        /// check receives null for the environment.
        /// </summary>
        public static GetSavedQueryResponse GetSavedQuery(string environmentId, string queryId)
        {
            #region ApiOperationAuthorization

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, EnvironmentMgmtServiceOperation.GetSavedQuery);

            #endregion
            // new Guid(queryId) throws FormatException for a malformed id and
            // ArgumentNullException for null, and it does so before the store is reached.
            return new GetSavedQueryResponse()
            {
                success = true,
                query = B360Database.QueryMgmtDb.GetSavedQuery(environmentId, new Guid(queryId))
            };
        }
        /// <summary>
        /// Deletes a saved query by id alone, with no environment or user passed to the store.
        /// </summary>
        public static DeleteSavedQueryResponse DeleteSavedQuery(string queryId)
        {
            #region ApiOperationAuthorization

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, EnvironmentMgmtServiceOperation.DeleteSavedQuery);

            #endregion

            // The same Guid parsing rules apply here. A malformed queryId fails before any delete
            // is attempted.
            B360Database.QueryMgmtDb.DeleteSavedQuery(new Guid(queryId));
            return new DeleteSavedQueryResponse()
            {
                success = true
            };
        }

        #endregion

        #region Knowledgebase

        /// <summary>
        /// Looks up an article by its article id. The overload below looks one up by source type
        /// and source id, and both overloads share one authorization operation value.
        /// </summary>
        public static GetKnowledgebaseArticleResponse GetKnowledgebaseArticle(string articleId)
        {
            #region ApiOperationAuthorization

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, EnvironmentMgmtServiceOperation.GetKnowledgebaseArticle);

            #endregion

            var article = B360Database.KnowledgebaseDb.GetKnowledgebaseArticle(articleId);
            return new GetKnowledgebaseArticleResponse
            {
                success = true,
                article = article
            };
        }

        /// <summary>
        /// Finds the article linked to a source, such as an event log or fault entry, using the
        /// type of source together with its id.
        /// </summary>
        public static GetKnowledgebaseArticleResponse GetKnowledgebaseArticle(KnowledgebaseSourceType sourceType, string sourceId)
        {
            #region ApiOperationAuthorization

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, EnvironmentMgmtServiceOperation.GetKnowledgebaseArticle);

            #endregion

            var article = B360Database.KnowledgebaseDb.GetKnowledgebaseArticle(sourceType, sourceId);
            return new GetKnowledgebaseArticleResponse
            {
                success = true,
                article = article
            };
        }

        /// <summary>
        /// Runs one of three article operations chosen by request.operation. Each branch validates
        /// its ids before its single store call.
        /// </summary>
        public static AdminServiceResponse UpdateKnowledgebaseArticle(UpdateKnowledgebaseArticleRequest request)
        {
            #region ApiOperationAuthorization

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, EnvironmentMgmtServiceOperation.UpdateKnowledgebaseArticle);

            #endregion

            // The user is resolved before the switch, so it is available to the Add and Update
            // branches, which record who acted. The Delete branch does not pass it on.
            string executingUser = IdentityHelper.GetExecutingUser();
            var userDomain = IdentityHelper.GetDomainName(executingUser);
            var userName = IdentityHelper.GetUserName(executingUser);

            switch (request.operation)
            {
                // Example: operation = Add with sourceId "x" and articleId "" fails the check
                // below and throws without writing anything.
                case KnowledgebaseOperation.Add:
                    // A null or empty sourceId or articleId is rejected with a plain Exception
                    // whose message names the operation.
                    if (string.IsNullOrEmpty(request.sourceId) || string.IsNullOrEmpty(request.articleId))
                    {
                        throw new Exception("For adding article sourceId, articleId are mandatory");
                    }
                    // Add is the only branch that passes request.tagValues to the store.
                    B360Database.KnowledgebaseDb.AddKnowledgebaseArticle(request.sourceType, request.sourceId, request.article, request.tagValues, userDomain, userName);
                    break;
                case KnowledgebaseOperation.Update:
                    if (string.IsNullOrEmpty(request.sourceId) || string.IsNullOrEmpty(request.articleId))
                    {
                        throw new Exception("For editing articles sourceId, articleId are mandatory");
                    }
                    // Update passes the article and the user but no tag values and no article id.
                    B360Database.KnowledgebaseDb.UpdateKnowledgebaseArticle(request.sourceType, request.sourceId, request.article, userDomain, userName);
                    break;
                case KnowledgebaseOperation.Delete:
                    if (string.IsNullOrEmpty(request.sourceId) || string.IsNullOrEmpty(request.articleId))
                    {
                        throw new Exception("For deleting articles sourceId, articleId are mandatory");
                    }
                    // Delete passes articleId to the store and no user details.
                    B360Database.KnowledgebaseDb.DeleteKnowledgebaseArticle(request.sourceType, request.sourceId, request.articleId);
                    break;
                // Any operation value other than Add, Update or Delete throws
                // ArgumentOutOfRangeException without a parameter name. The user lookup has
                // already run at that point, but nothing has been written.
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return new AdminServiceResponse { success = true };
        }

        public static GetKnowledgebaseSourceIdsResponse GetKnowledgebaseSourceIds(KnowledgebaseSourceType sourceType)
        {
            #region ApiOperationAuthorization

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, EnvironmentMgmtServiceOperation.GetKnowledgebaseSourceIds);

            #endregion
            return new GetKnowledgebaseSourceIdsResponse
            {
                success = true,
                knowledgebaseSourceIds = B360Database.KnowledgebaseDb.GetKnowledgebaseSourceIds(sourceType)
            };
        }

        /// <summary>
        /// Returns an article together with the tag values that tie it to one source, where the
        /// store method that supplies the tags depends on sourceType.
        /// </summary>
        public static GetKnowledgebaseArticleResponse GetKnowledgebaseArticleWithTags(KnowledgebaseSourceType sourceType, string sourceId, string articleId)
        {
            #region ApiOperationAuthorization

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, EnvironmentMgmtServiceOperation.GetKnowledgebaseArticleWithTags);

            #endregion

            // The article is fetched by articleId alone, before and independently of the source
            // type.
            var article = B360Database.KnowledgebaseDb.GetKnowledgebaseArticle(articleId);
            // Every listed case assigns tagValues and the default throws, so the response is only
            // built with a value from one of the four tag lookups.
            NameValueList tagValues = null;
            switch (sourceType)
            {
                case KnowledgebaseSourceType.EventLog:
                    tagValues = B360Database.KnowledgebaseDb.GetEventLogTags(sourceId, articleId);
                    break;
                case KnowledgebaseSourceType.ServiceInstance:
                    tagValues = B360Database.KnowledgebaseDb.GetServiceInstanceTags(sourceId, articleId);
                    break;
                case KnowledgebaseSourceType.Throttling:
                    tagValues = B360Database.KnowledgebaseDb.GetThrottlingTags(sourceId, articleId);
                    break;
                // The ESBFault source type reads its tags through the ESB portal tag lookup.
                case KnowledgebaseSourceType.ESBFault:
                    tagValues = B360Database.KnowledgebaseDb.GetESBPortalTags(sourceId, articleId);
                    break;
                default:
                    // An unlisted source type throws with "sourceType" as the parameter name,
                    // after the article lookup has already run.
                    throw new ArgumentOutOfRangeException("sourceType");
            }
            return new GetKnowledgebaseArticleResponse
            {
                success = true,
                article = article,
                tagValues = tagValues
            };
        }

        /// <summary>
        /// Returns the ESB fault knowledge base list from the parameterless GetESBPortalTags, with
        /// no filtering here.
        /// </summary>
        public static GetKnowledgebaseListForESBFaultResponse GetKnowledgebaseListForESBFault()
        {
            #region ApiOperationAuthorization

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, EnvironmentMgmtServiceOperation.GetKnowledgebaseListForESBFault);

            #endregion
            return new GetKnowledgebaseListForESBFaultResponse
            {
                success = true,
                esbFaultKBs = B360Database.KnowledgebaseDb.GetESBPortalTags()
            };
        }

        /// <summary>
        /// Returns the event log knowledge base list from the parameterless GetEventLogTags.
        /// </summary>
        public static GetKnowledgebaseListForEventLogResponse GetKnowledgebaseListForEventLog()
        {
            #region ApiOperationAuthorization

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, EnvironmentMgmtServiceOperation.GetKnowledgebaseListForEventLog);

            #endregion
            return new GetKnowledgebaseListForEventLogResponse
            {
                success = true,
                eventLogKBs = B360Database.KnowledgebaseDb.GetEventLogTags()
            };
        }

        /// <summary>
        /// Returns the service instance knowledge base list. This is the only operation here that
        /// clears a cache entry before reading.
        /// </summary>
        public static GetKnowledgebaseListForServiceInstanceResponse GetKnowledgebaseListForServiceInstance()
        {
            #region ApiOperationAuthorization

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, EnvironmentMgmtServiceOperation.GetKnowledgebaseListForServiceInstance);

            #endregion

            // The key text names the parameterless KnowledgebaseDb GetServiceInstanceTags call
            // made just below. It must be kept in step with that method's namespace, class and
            // name for the clear to refer to it.
            CacheHelper.Clear("Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.KnowledgebaseDb::GetServiceInstanceTags{}()");

            return new GetKnowledgebaseListForServiceInstanceResponse
            {
                success = true,
                serviceInstanceKBs = B360Database.KnowledgebaseDb.GetServiceInstanceTags()
            };
        }

        /// <summary>
        /// Returns the throttling knowledge base list from the parameterless GetThrottlingTags.
        /// </summary>
        public static GetKnowledgebaseListForThrottlingResponse GetKnowledgebaseListForThrottling()
        {
            #region ApiOperationAuthorization

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, EnvironmentMgmtServiceOperation.GetKnowledgebaseListForThrottling);

            #endregion

            return new GetKnowledgebaseListForThrottlingResponse
            {
                success = true,
                throttlingKBs = B360Database.KnowledgebaseDb.GetThrottlingTags()
            };
        }

        /// <summary>
        /// Adds an article with its tag values for a source and records the calling user. Unlike
        /// the Add branch of UpdateKnowledgebaseArticle, it does not check sourceId or articleId
        /// before the store call.
        /// </summary>
        public static AdminServiceResponse AddKnowledgebaseArticle(AddKnowledgebaseArticleRequest request)
        {
            #region ApiOperationAuthorization

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, EnvironmentMgmtServiceOperation.AddKnowledgebaseArticle);

            #endregion

            // The domain and user name come from the same split of the executing user used by
            // SaveQuery.
            string executingUser = IdentityHelper.GetExecutingUser();
            var userDomain = IdentityHelper.GetDomainName(executingUser);
            var userName = IdentityHelper.GetUserName(executingUser);
            B360Database.KnowledgebaseDb.AddKnowledgebaseArticle(request.sourceType, request.sourceId, request.article, request.tagValues, userDomain, userName);
            return new AdminServiceResponse { success = true };
        }

        /// <summary>
        /// Edits an existing article and records the calling user. Unlike the Update branch of
        /// UpdateKnowledgebaseArticle, it passes articleId and tagValues to the store and checks no
        /// ids first.
        /// </summary>
        public static AdminServiceResponse EditKnowledgebaseArticle(EditKnowledgebaseArticleRequest request)
        {
            #region ApiOperationAuthorization

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, EnvironmentMgmtServiceOperation.EditKnowledgebaseArticle);

            #endregion

            string executingUser = IdentityHelper.GetExecutingUser();
            var userDomain = IdentityHelper.GetDomainName(executingUser);
            var userName = IdentityHelper.GetUserName(executingUser);
            B360Database.KnowledgebaseDb.UpdateKnowledgebaseArticle(request.sourceType, request.sourceId, request.articleId, request.article, request.tagValues, userDomain, userName);
            return new AdminServiceResponse { success = true };
        }

        /// <summary>
        /// Deletes one article for a source by source type, source id and article id.
        /// </summary>
        public static AdminServiceResponse DeleteKnowledgebaseArticle(DeleteKnowledgebaseArticleRequest request)
        {
            #region ApiOperationAuthorization

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, EnvironmentMgmtServiceOperation.DeleteKnowledgebaseArticle);

            #endregion
            // The user is resolved here, but the delete call below takes only the source and
            // article identifiers.
            string executingUser = IdentityHelper.GetExecutingUser();
            var userDomain = IdentityHelper.GetDomainName(executingUser);
            var userName = IdentityHelper.GetUserName(executingUser);
            B360Database.KnowledgebaseDb.DeleteKnowledgebaseArticle(request.sourceType, request.sourceId, request.articleId);
            return new AdminServiceResponse { success = true };
        }

        /// <summary>
        /// Deletes several articles of one source type in a single store call, passing
        /// request.sourceArticleIds through unchanged.
        /// </summary>
        public static AdminServiceResponse DeleteKnowledgebaseArticlesBulk(DeleteKnowledgebaseArticlesBulkRequest request)
        {
            #region ApiOperationAuthorization

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, EnvironmentMgmtServiceOperation.DeleteKnowledgebaseArticlesBulk);

            #endregion
            B360Database.KnowledgebaseDb.DeleteKnowledgebaseArticlesBulk(request.sourceType, request.sourceArticleIds);
            return new AdminServiceResponse { success = true };
        }

        #endregion

        #region Audits

        /// <summary>
        /// Returns one page of alarm audit records. All five audit operations share
        /// GovernanceAuditDb.GetAuditData and differ only in their authorization value and
        /// GovernanceAuditType.
        /// </summary>
        public static GetRenreTroAuditResponse GetAlarmAuditData(BizTalkEnvironmentSetting environment, CompositeFilter filter, int rowPerPage, int pageNumber)
        {
            #region ApiOperationAuthorization

            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, EnvironmentMgmtServiceOperation.GetAlarmAuditData);

            #endregion
            // The filter, rowPerPage and pageNumber are passed through without range checks, so a
            // zero or negative page value reaches the store as given.
            var auditData = B360Database.GovernanceAuditDb.GetAuditData(environment, filter, rowPerPage, pageNumber, GovernanceAuditType.Alarm);

            return new GetRenreTroAuditResponse
            {
                success = true,
                renreTroAuditCollection = auditData
            };
        }

        /// <summary>
        /// Returns one page of audit records for artifact mapping changes in the environment.
        /// </summary>
        public static GetRenreTroAuditResponse GetArtifactsMappingAuditData(BizTalkEnvironmentSetting environment, CompositeFilter filter, int rowPerPage, int pageNumber)
        {
            #region ApiOperationAuthorization

            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, EnvironmentMgmtServiceOperation.GetArtifactsMappingAuditData);

            #endregion
            // Identical to the alarm query except for GovernanceAuditType.ArtifactsMapping.
            var auditData = B360Database.GovernanceAuditDb.GetAuditData(environment, filter, rowPerPage, pageNumber, GovernanceAuditType.ArtifactsMapping);

            return new GetRenreTroAuditResponse
            {
                success = true,
                renreTroAuditCollection = auditData
            };
        }

        /// <summary>
        /// Returns one page of audit records for secure SQL query activity.
        /// </summary>
        public static GetRenreTroAuditResponse GetSecureSQLQueryAuditData(BizTalkEnvironmentSetting environment, CompositeFilter filter, int rowPerPage, int pageNumber)
        {
            #region ApiOperationAuthorization

            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, EnvironmentMgmtServiceOperation.GetSecureSQLQueryAuditData);

            #endregion
            // Identical to the alarm query except for GovernanceAuditType.SecureSQLQuery.
            var auditData = B360Database.GovernanceAuditDb.GetAuditData(environment, filter, rowPerPage, pageNumber, GovernanceAuditType.SecureSQLQuery);

            return new GetRenreTroAuditResponse
            {
                success = true,
                renreTroAuditCollection = auditData
            };
        }

        /// <summary>
        /// Returns one page of license audit records for the environment.
        /// </summary>
        public static GetRenreTroAuditResponse GetLicenseAuditData(BizTalkEnvironmentSetting environment, CompositeFilter filter, int rowPerPage, int pageNumber)
        {
            #region ApiOperationAuthorization

            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, EnvironmentMgmtServiceOperation.GetLicenseAuditData);

            #endregion
            // Identical to the alarm query except for GovernanceAuditType.License.
            var auditData = B360Database.GovernanceAuditDb.GetAuditData(environment, filter, rowPerPage, pageNumber, GovernanceAuditType.License);

            return new GetRenreTroAuditResponse
            {
                success = true,
                renreTroAuditCollection = auditData
            };
        }

        /// <summary>
        /// Returns one page of user access policy audit records.
        /// </summary>
        public static GetRenreTroAuditResponse GetUserAccessPolicyAuditData(BizTalkEnvironmentSetting environment, CompositeFilter filter, int rowPerPage, int pageNumber)
        {
            #region ApiOperationAuthorization

            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, EnvironmentMgmtServiceOperation.GetUserAccessPolicyAuditData);

            #endregion
            // Identical to the alarm query except for GovernanceAuditType.UserAccessPolicy. The
            // collection from the store is placed in the response as returned.
            var auditData = B360Database.GovernanceAuditDb.GetAuditData(environment, filter, rowPerPage, pageNumber, GovernanceAuditType.UserAccessPolicy);

            return new GetRenreTroAuditResponse
            {
                success = true,
                renreTroAuditCollection = auditData
            };
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public EnvironmentMgmtBusinessService() { }
        #endregion
    }
}
