/*
 * Exposes environment-management operations for saved queries, knowledgebase articles, governance
 * audit data, environment import and export, governance query metadata and user dashboards, all as
 * static methods. The knowledgebase methods and most saved-query methods pass their arguments on
 * to the same-named class in the Main namespace. Audit methods and most saved-query methods first
 * replace the environment setting with the result of RestHelper.EnrichBizTalkEnvironmentSetting.
 * Import, export, governance and dashboard methods do the work here instead: each first calls
 * ApiSecurityHelper.ValidateApiOperationAuthorization for its operation, then calls
 * ImportExportManagement, GovernanceManagement, IdentityHelper or the DashboardDb and
 * UserAccessPolicyDb stores.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.Admin;
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Main.Rest
{
    /// <summary>
    /// The LicenseProvider attribute names RenreTroLicenseProvider as this class's provider under
    /// System.ComponentModel licensing. No instance state exists, so calls share nothing but the
    /// external stores they reach.
    /// </summary>
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class EnvironmentMgmtBusinessService
    {
        /// <summary>
        /// Saves the queries.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        public static SaveQueryResponse SaveQuery(SaveQueryRequest request)
        {
            // The enriched setting is written back into the caller's request object, so the
            // request still holds the enriched value after this returns.
            request.context.environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            return Main.EnvironmentMgmtBusinessService.SaveQuery(request.context.environmentSettings, request.query);
        }

        /// <summary>
        /// Gets the saved query list.
        /// </summary>
        /// <param name="environmentId">The environmentId.</param>
        /// <param name="queryType">Type of the query.</param>
        /// <returns></returns>
        public static GetSavedQueryListResponse GetSavedQueryList(string environmentId, SaveQueryType queryType)
        {
            // Only the id comes from the caller; the full environment setting is built from it
            // before the saved queries are filtered by type.
            return Main.EnvironmentMgmtBusinessService.GetSavedQueryList(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), queryType);
        }

        /// <summary>
        /// Gets the saved queries configuration list.
        /// </summary>
        /// <param name="environmentId">The environment identifier.</param>
        /// <returns></returns>
        public static GetSavedQueriesConfigurationListResponse GetAllSavedQueries(string environmentId)
        {
            // Returns every saved query for the environment, with no query-type filter.
            return Main.EnvironmentMgmtBusinessService.GetAllSavedQueries(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId));
        }

        /// <summary>
        /// Gets the saved query.
        /// </summary>
        /// <param name="environmentId">The environment identifier.</param>
        /// <param name="queryId">The query identifier.</param>
        /// <returns></returns>
        public static GetSavedQueryResponse GetSavedQuery(string environmentId, string queryId)
        {
            // Both ids go through unchanged, with no enrichment step, unlike the neighbouring
            // saved-query methods.
            return Main.EnvironmentMgmtBusinessService.GetSavedQuery(environmentId, queryId);
        }

        /// <summary>
        /// Delete the specified Saved Query.
        /// </summary>
        /// <param name="queryId"></param>
        /// <returns></returns>
        public static DeleteSavedQueryResponse DeleteSavedQuery(string queryId)
        {
            // Deletion is keyed by query id alone; no environment or user is passed.
            return Main.EnvironmentMgmtBusinessService.DeleteSavedQuery(queryId);
        }

        /// <summary>
        /// Retrieves the specified Knowledgebase Article.
        /// </summary>
        /// <param name="articleId"></param>
        /// <returns></returns>
        public static GetKnowledgebaseArticleResponse GetKnowledgebaseArticle(string articleId)
        {
            // Looks the article up by its own id.
            return Main.EnvironmentMgmtBusinessService.GetKnowledgebaseArticle(articleId);
        }

        /// <summary>
        /// This overload finds an article by the kind of source and the source's id rather than by
        /// article id.
        /// </summary>
        public static GetKnowledgebaseArticleResponse GetKnowledgebaseArticle(KnowledgebaseSourceType sourceType, string sourceId)
        {
            return Main.EnvironmentMgmtBusinessService.GetKnowledgebaseArticle(sourceType, sourceId);
        }

        /// <summary>
        /// Gets the knowledgebase source ids.
        /// </summary>
        /// <param name="sourceType">Type of the source.</param>
        /// <returns></returns>
        public static GetKnowledgebaseSourceIdsResponse GetKnowledgebaseSourceIds(KnowledgebaseSourceType sourceType)
        {
            // Lists the source ids that have articles for the given source type.
            return Main.EnvironmentMgmtBusinessService.GetKnowledgebaseSourceIds(sourceType);
        }

        /// <summary>
        /// Update the knowledgebase article
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static AdminServiceResponse UpdateKnowledgebaseArticle(UpdateKnowledgebaseArticleRequest request)
        {
            // The article, its id, operation, source id and source type are copied into a new
            // request. Tag values are copied only when present, so a null tag list is left at the
            // new request's default.
            UpdateKnowledgebaseArticleRequest updateKnowledgebaseArticleRequest = new UpdateKnowledgebaseArticleRequest 
            {
                article = request.article,
                articleId = request.articleId,
                operation = request.operation,
                sourceId = request.sourceId,
                sourceType = request.sourceType
            };

            // A null tag list is skipped, so the new request keeps whatever tagValues its
            // constructor sets.
            if (request.tagValues != null)
            {
                updateKnowledgebaseArticleRequest.tagValues = request.tagValues;
            }

            // The copy is sent on, not the caller's request.
            return Main.EnvironmentMgmtBusinessService.UpdateKnowledgebaseArticle(updateKnowledgebaseArticleRequest);
        }

        /// <summary>
        /// Gets the knowledgebase article with tags.
        /// </summary>
        /// <param name="sourceType">Type of the source.</param>
        /// <param name="sourceId">The source identifier.</param>
        /// <param name="articleId">The article identifier.</param>
        /// <returns></returns>
        public static GetKnowledgebaseArticleResponse GetKnowledgebaseArticleWithTags(KnowledgebaseSourceType sourceType, string sourceId, string articleId)
        {
            // Source type, source id and article id all go through, and the response comes from
            // the tag-aware lookup.
            return Main.EnvironmentMgmtBusinessService.GetKnowledgebaseArticleWithTags(sourceType, sourceId, articleId);
        }

        /// <summary>
        /// Gets the knowledgebase list for ESB faults.
        /// </summary>
        /// <returns></returns>
        public static GetKnowledgebaseListForESBFaultResponse GetKnowledgebaseListForESBFault()
        {
            // The four list methods here and below take no arguments; each returns the
            // knowledgebase list for one fault or event category.
            return Main.EnvironmentMgmtBusinessService.GetKnowledgebaseListForESBFault();
        }

        public static GetKnowledgebaseListForEventLogResponse GetKnowledgebaseListForEventLog()
        {
            return Main.EnvironmentMgmtBusinessService.GetKnowledgebaseListForEventLog();
        }

        public static GetKnowledgebaseListForServiceInstanceResponse GetKnowledgebaseListForServiceInstance()
        {
            return Main.EnvironmentMgmtBusinessService.GetKnowledgebaseListForServiceInstance();
        }

        public static GetKnowledgebaseListForThrottlingResponse GetKnowledgebaseListForThrottling()
        {
            return Main.EnvironmentMgmtBusinessService.GetKnowledgebaseListForThrottling();
        }

        /// <summary>
        /// Add, edit and delete pass the caller's request through unchanged, unlike
        /// UpdateKnowledgebaseArticle, which copies it first.
        /// </summary>
        public static AdminServiceResponse AddKnowledgebaseArticle(AddKnowledgebaseArticleRequest request)
        {
            return Main.EnvironmentMgmtBusinessService.AddKnowledgebaseArticle(request);
        }

        public static AdminServiceResponse EditKnowledgebaseArticle(EditKnowledgebaseArticleRequest request)
        {
            return Main.EnvironmentMgmtBusinessService.EditKnowledgebaseArticle(request);
        }

        public static AdminServiceResponse DeleteKnowledgebaseArticle(DeleteKnowledgebaseArticleRequest request)
        {
            return Main.EnvironmentMgmtBusinessService.DeleteKnowledgebaseArticle(request);
        }

        /// <summary>
        /// Deletes the knowledgebase articles in bulk.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        public static AdminServiceResponse DeleteKnowledgebaseArticlesBulk(DeleteKnowledgebaseArticlesBulkRequest request)
        {
            // The bulk request goes through unchanged; per-article handling is left to the Main
            // implementation.
            return Main.EnvironmentMgmtBusinessService.DeleteKnowledgebaseArticlesBulk(request);
        }

        public static GetRenreTroAuditResponse GetAlarmAuditData(BizTalkEnvironmentSetting environment, GetGovernanceAuditDataRequest request)
        {
            // The enriched setting is assigned only to the local parameter, so the caller's object
            // reference is not replaced.
            environment = RestHelper.EnrichBizTalkEnvironmentSetting(environment);
            // Filter, page size and page number come straight from the request, with no bounds
            // check here.
            return Main.EnvironmentMgmtBusinessService.GetAlarmAuditData(environment, request.filter, request.rowPerPage, request.pageNumber);
        }

        public static GetRenreTroAuditResponse GetArtifactsMappingAuditData(BizTalkEnvironmentSetting environment, GetGovernanceAuditDataRequest request)
        {
            environment = RestHelper.EnrichBizTalkEnvironmentSetting(environment);
            // Same pattern as alarm audit: enrich the setting, then pass the filter and paging
            // values through.
            return Main.EnvironmentMgmtBusinessService.GetArtifactsMappingAuditData(environment, request.filter, request.rowPerPage, request.pageNumber);
        }

        public static GetRenreTroAuditResponse GetSecureSQLQueryAuditData(GetGovernanceAuditDataRequest request)
        {
            // These three audit methods take the environment from the request context and write
            // the enriched setting back into the request before the query.
            request.context.environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            return Main.EnvironmentMgmtBusinessService.GetSecureSQLQueryAuditData(request.context.environmentSettings, request.filter, request.rowPerPage, request.pageNumber);
        }

        public static GetRenreTroAuditResponse GetLicenseAuditData(GetGovernanceAuditDataRequest request)
        {
            request.context.environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            // License audit rows are paged with the request's rowPerPage and pageNumber.
            return Main.EnvironmentMgmtBusinessService.GetLicenseAuditData(request.context.environmentSettings, request.filter, request.rowPerPage, request.pageNumber);
        }

        public static GetRenreTroAuditResponse GetUserAccessPolicyAuditData(GetGovernanceAuditDataRequest request)
        {
            request.context.environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            // Returns the audit trail of user access policy changes for the enriched environment.
            return Main.EnvironmentMgmtBusinessService.GetUserAccessPolicyAuditData(request.context.environmentSettings, request.filter, request.rowPerPage, request.pageNumber);
        }

        public static ExportEnvironmentDataResponse ExportEnvironmentData(ExportEnvironmentDataRequest exportEnvironmentDataRequest)
        {
            // Only the id is read from the request's environment setting; the full setting is
            // rebuilt from that id before authorization.
            BizTalkEnvironmentSetting environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting( exportEnvironmentDataRequest.context.environmentSettings.id);
            // Authorization runs before any export data is gathered, so an exception raised here
            // stops the export.
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, EnvironmentMgmtServiceOperation.ExportEnvironmentData);
            string exportDataUrl;
            // GetEnvironmentExportData returns the export payload and also fills exportDataUrl
            // through the out parameter, so the response can carry both the data and its location.
            ExportData exportEnvironmentData = ImportExportManagement.GetEnvironmentExportData(exportEnvironmentDataRequest.exportData, environmentSettings, out exportDataUrl);
            ExportEnvironmentDataResponse exportEnvironmentDataResponse = new ExportEnvironmentDataResponse
            {
                success = true,
                exportData = exportEnvironmentData,
                exportDataUrl = exportDataUrl
            };
            return exportEnvironmentDataResponse;
        }

        public static GetEnvironmentMetaDataForImportResponse GetEnvironmentMetaDataForImport(string environmentId)
        {
            BizTalkEnvironmentSetting environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            // The authorization check runs before ImportExportManagement reads the environment's
            // metadata.
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, EnvironmentMgmtServiceOperation.GetEnvironmentMetaDataForImport);
            GetEnvironmentMetaDataForImportResponse response = new GetEnvironmentMetaDataForImportResponse
            {
                success = true,
                environmentMetaData = ImportExportManagement.GetEnvironmentDataForImport(environmentSettings)
            };
            return response;
        }

        public static ImportEnvironmentDataResponse ImportEnvironmentData(ImportEnvironmentDataRequest request)
        {
            // This method uses the request's environment setting as given, without enrichment, for
            // authorization, validation and the import itself.
            ApiSecurityHelper.ValidateApiOperationAuthorization(request.context.environmentSettings, EnvironmentMgmtServiceOperation.ImportEnvironmentData);
            // The custom validation also gets the export payload, so it can inspect the data being
            // imported. Both checks run before ImportExportedData, so an exception from either one
            // stops the import.
            ApiSecurityHelper.CustomApiValidation(request.context.environmentSettings, EnvironmentMgmtServiceOperation.ImportEnvironmentData, request.exportData);
            // The environmentDataMapping from the request tells the import how exported items map
            // onto the target environment; the result object is returned to the caller as is.
            ImportDataResult importDataResult = ImportExportManagement.ImportExportedData(request.environmentDataMapping, request.exportData, request.context.environmentSettings);
            ImportEnvironmentDataResponse response = new ImportEnvironmentDataResponse
            {
                success = true,
                result = importDataResult
            };
            return response;
        }

        public static GetPropertyListForQueryResponse sys_governance_GetPropertyListForQuery(string environmentId, GovernanceDataType governanceDataType)
        {
            BizTalkEnvironmentSetting environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, EnvironmentMgmtServiceOperation.sys_governance_GetPropertyListForQuery);
            // A GovernanceManagement instance is built for each call from the enriched setting; no
            // instance is kept between calls.
            GovernanceManagement governanceManagement = new GovernanceManagement(environmentSettings);
            GetPropertyListForQueryResponse response = new GetPropertyListForQueryResponse
            {
                success = true,
                propertyInfoList = governanceManagement.GetPropertyListForQuery(governanceDataType)
            };
            return response;
        }

        public static GetValueListForPropertyResponse sys_governance_GetValueListForProperty(string environmentId, GovernanceDataType governanceDataType, string propertyName)
        {
            BizTalkEnvironmentSetting environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, EnvironmentMgmtServiceOperation.sys_governance_GetValueListForProperty);
            GovernanceManagement governanceManagement = new GovernanceManagement(environmentSettings);
            GetValueListForPropertyResponse response = new GetValueListForPropertyResponse
            {
                success = true,
                propertyName = propertyName,
                valueList = governanceManagement.GetValueListForProperty(governanceDataType, propertyName)
            };
            return response;
        }

        public static GetDashboardsResponse GetUserDashboards(string type, string environmentId)
        {
            BizTalkEnvironmentSetting environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, EnvironmentMgmtServiceOperation.GetUserDashboards);
            // The executing user's full name is split into a domain part and a user part, because
            // dashboards are stored by domain, user name and environment id.
            string userFullName = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(userFullName);
            string userName = IdentityHelper.GetUserName(userFullName);
            var dashboards = B360Database.DashboardDb.GetUserDashboards(type, domainName, userName, environmentSettings.id);
            bool isSuperUser = IdentityHelper.IsSuperUser();
            // The administration dashboard policy is the default.
            uapDashboard uapDashboard = IdentityHelper.GetUserAccessPolicy(environmentSettings).adminDashboardAdvancedPolicy;

            // Only an exact, case-sensitive "Analytics" switches to the analytics policy; any
            // other type, including differently cased "analytics", keeps the administration
            // policy.
            if (type == "Analytics")
                uapDashboard = IdentityHelper.GetUserAccessPolicy(environmentSettings).analyticsDashboardAdvancedPolicy;

            Dashboards userDashboards = dashboards;
            // Super users, and users whose policy grants every dashboard, get the stored list
            // unchanged; all other users get a filtered copy.
            if (!isSuperUser && !uapDashboard.canAccessAllDashboards)
            {
                userDashboards = new Dashboards();
                // Pairs each dashboard with every name in the policy's dashboardList and keeps the
                // dashboards whose name matches one. With stored dashboards A, B and Overview and
                // a list of B and C, this keeps B.
                userDashboards.AddRange(dashboards.SelectMany(dashboard => uapDashboard.dashboardList.Cast<string>(), (dashboard, dashboardList) => new { dashboard, dashboardList }).Where(a => a.dashboardList == a.dashboard.name).Select(a => a.dashboard));
                // Any dashboard named "Overview" is then appended whatever the policy says, so the
                // example above returns B and Overview. An Overview that is also in dashboardList
                // is added twice.
                dashboards.ToList().ForEach(dashboard =>
                {
                    if (dashboard.name == "Overview")
                        userDashboards.Add(dashboard);
                });
            }
            // The filtered path always builds a new list, so a null here can only come from the
            // unfiltered path when the store returned null. On the filtered path a null store
            // result makes SelectMany throw first.
            if (userDashboards != null)
            {
                GetDashboardsResponse response = new GetDashboardsResponse
                {
                    success = true,
                    environmentId = environmentSettings.id,
                    dashboards = userDashboards
                };
                return response;
            }
            else
            {
                // A null result is reported as an exception rather than as a response with success
                // set to false.
                throw new Exception("No Dashboards found for user " + userName + " in this environment");
            }
        }

        public static GetDashboardResponse GetUserDashboard(string type, string environmentId, string dashboardName)
        {
            BizTalkEnvironmentSetting environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, EnvironmentMgmtServiceOperation.GetUserDashboard);
            string userFullName = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(userFullName);
            string userName = IdentityHelper.GetUserName(userFullName);

            // The dashboard is found by type, the executing user's domain and name, the
            // environment id and the dashboard name, so users cannot read each other's dashboards
            // through this call.
            var dashboard = B360Database.DashboardDb.GetUserDashboard(type, domainName, userName, environmentSettings.id, dashboardName);

            if (dashboard != null)
            {
                GetDashboardResponse response = new GetDashboardResponse
                {
                    success = true,
                    dashboard = dashboard
                };
                return response;
            }
            else
            {
                // A missing dashboard raises an exception instead of returning an empty response.
                throw new Exception("No Dashboard found for user " + userName + " in this environment");
            }
        }

        public static GetUserProfileDashboardsResponse GetUserProfileDashboards(string type, string environmentId)
        {
            BizTalkEnvironmentSetting environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, EnvironmentMgmtServiceOperation.GetUserProfileDashboards);
            string userFullName = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(userFullName);
            string userName = IdentityHelper.GetUserName(userFullName);

            // Returns dashboard configurations for the type and environment across all users, not
            // only for the executing user.
            var userDashboardConfigurations = B360Database.DashboardDb.GetUserProfileDashboards(type, environmentSettings.id);
            if (userDashboardConfigurations != null)
            {
                GetUserProfileDashboardsResponse response = new GetUserProfileDashboardsResponse
                {
                    success = true,
                    userDashboardConfigurations = userDashboardConfigurations
                };
                return response;
            }
            else
            {
                // A null result from the store becomes an exception.
                throw new Exception("No Dashboards found for users in this environment");
            }
        }

        public static CheckUserProfileDashboardsImportResponse CheckUserProfileDashboardsImport(string environmentId, ImportUserDashboardResultList importUserDashboardResultList)
        {
            BizTalkEnvironmentSetting environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, EnvironmentMgmtServiceOperation.CheckUserProfileDashboardsImport);

            // The user list is loaded once before the loop and used only for the group lookup
            // below.
            var users = B360Database.UserAccessPolicyDb.GetUserList(environmentSettings);

            // The entries passed in are changed in place and returned in the response.
            foreach (var importUserDashboard in importUserDashboardResultList)
            {
                // The detail text is cleared first, so each entry carries only messages set during
                // this pass.
                importUserDashboard.exceptionDetail = string.Empty;
                // Every entry gets its existence flag from the store, even entries with an empty
                // domain or user name.
                importUserDashboard.isDashboardExists = (B360Database.DashboardDb.GetUserDashboard(importUserDashboard.userDashboard.type, importUserDashboard.domainName, importUserDashboard.userName, environmentSettings.id, importUserDashboard.userDashboard.name) != null);

                // The access checks run only when both domain and user name are non-empty. If
                // either one is empty, the else branch below marks the policy as existing without
                // checking.
                if (!(string.IsNullOrEmpty(importUserDashboard.domainName) ||
                    (string.IsNullOrEmpty(importUserDashboard.userName))))
                {
                    // Reads the access policy of the user named in the entry, not of the caller.
                    var userAccessPolicy = IdentityHelper.GetNonExecutingUsersUserAccessPolicy(environmentSettings,
                        importUserDashboard.domainName, importUserDashboard.userName);

                    // The user's own policy counts only if it exists and grants at least one of
                    // the operations, analytics, EDI or ESB sections. Otherwise the group check or
                    // the failure branch is used.
                    if (userAccessPolicy != null && (userAccessPolicy.canAccessOperationSection || userAccessPolicy.canAccessAnalyticSection || userAccessPolicy.canViewEDIData || userAccessPolicy.canAccessESBPortal))
                    {
                        // The type is lowercased and trimmed on both sides, so " analytics "
                        // matches "Analytics". Because && binds tighter than ||, each type is
                        // paired with its own permission. A null type would throw here.
                        if ((importUserDashboard.userDashboard.type.ToLower().Trim() == "Administration".ToLower().Trim() &&
                             userAccessPolicy.canAccessOperationSection)
                            ||
                            importUserDashboard.userDashboard.type.ToLower().Trim() == "Analytics".ToLower().Trim() &&
                            userAccessPolicy.canAccessAnalyticSection
                            ||
                            importUserDashboard.userDashboard.type.ToLower().Trim() == "EDI".ToLower().Trim() &&
                            userAccessPolicy.canViewEDIData
                            ||
                            importUserDashboard.userDashboard.type.ToLower().Trim() == "ESB".ToLower().Trim() &&
                            userAccessPolicy.canAccessESBPortal)
                        {
                            importUserDashboard.isUserAccessPolicyExists = true;
                        }
                        else
                        {
                            // A policy exists but does not cover this dashboard type, so the entry
                            // is flagged as a mapping exception with a message naming the type.
                            importUserDashboard.isUserAccessPolicyExists = true;
                            importUserDashboard.isAnyMappingException = true;
                            importUserDashboard.exceptionDetail = $"User does not have access perimission to " + importUserDashboard.userDashboard.type + " feature!";
                        }
                    }
                    else if (importUserDashboard.ntGroupName != "")
                    {
                        // The group counts as covered when the stored user list has an entry whose
                        // userName equals the group name and whose domain matches the entry's
                        // domain.
                        if (users.Any(user => user.userName == importUserDashboard.ntGroupName && user.domainName == importUserDashboard.domainName))
                        {
                            importUserDashboard.isUserAccessPolicyExists = true;
                        }
                        else
                        {
                            importUserDashboard.isAnyMappingException = true;
                            importUserDashboard.exceptionDetail = $"User access policy does not exists for the Group " + importUserDashboard.domainName + " / " + importUserDashboard.ntGroupName + "!";
                        }
                    }
                    else
                    {
                        // The user has no usable policy and no group was given, so the entry is
                        // flagged and the message names the domain and user.
                        importUserDashboard.isAnyMappingException = true;
                        importUserDashboard.exceptionDetail = $"User access policy does not exists for the user " + importUserDashboard.domainName + " / " + importUserDashboard.userName + "!";
                    }
                }
                else
                {
                    // Entries without both a domain and a user name are accepted as having a
                    // policy.
                    importUserDashboard.isUserAccessPolicyExists = true;
                }
            }

            var response = new CheckUserProfileDashboardsImportResponse
            {
                success = true,
                importUserDashboardResultList = importUserDashboardResultList
            };
            return response;
        }

        public static CreateDashboardResponse CreateUserDashboard(DashboardRequest request)
        {
            // The request's environment setting is used as given, without enrichment.
            ApiSecurityHelper.ValidateApiOperationAuthorization(request.context.environmentSettings,
                EnvironmentMgmtServiceOperation.CreateUserDashboard);
            string userFullName = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(userFullName);
            string userName = IdentityHelper.GetUserName(userFullName);
            // The duplicate check gets null as its last argument, where the settings update passes
            // the dashboard's current name. A duplicate raises "Dashboard Already Exists..!" and
            // nothing is created.
            if (!B360Database.DashboardDb.IsDuplicateDashboard(domainName, userName, request.dashboard, null))
            {
                // The new dashboard belongs to the executing user's domain and user name.
                var dashboard = B360Database.DashboardDb.CreateUserDashboard(domainName, userName, request.dashboard);
                if (dashboard != null)
                {
                    CreateDashboardResponse response = new CreateDashboardResponse
                    {
                        success = true,
                        dashboard = dashboard
                    };
                    return response;
                }
                else
                {
                    // A null from the store after a passing duplicate check is reported as a
                    // creation error.
                    throw new Exception("Error creating Dashboard");
                }
            }
            else
            {
                throw new Exception("Dashboard Already Exists..!");
            }
        }

        public static DeleteDashboardResponse DeleteUserDashboard(DashboardRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(request.context.environmentSettings,
                EnvironmentMgmtServiceOperation.DeleteUserDashboard);
            string userFullName = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(userFullName);
            string userName = IdentityHelper.GetUserName(userFullName);
            // The store returns a count of rows affected. Zero means nothing matched for this
            // user, and that is raised as an error rather than returned as success with false.
            if (B360Database.DashboardDb.DeleteUserDashboard(domainName, userName, request.dashboard) > 0)
            {
                DeleteDashboardResponse response = new DeleteDashboardResponse
                {
                    success = true,
                };
                return response;
            }
            else
            {
                throw new Exception("Error deleting Dashboard");
            }
        }

        public static UpdateDashboardResponse UpdateUserDashboard(DashboardRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(request.context.environmentSettings,
                EnvironmentMgmtServiceOperation.UpdateUserDashboard);
            string userFullName = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(userFullName);
            string userName = IdentityHelper.GetUserName(userFullName);
            // The update is scoped to the executing user's domain and name; a null result raises
            // an exception.
            var dashboard = B360Database.DashboardDb.UpdateUserDashboard(domainName, userName, request.dashboard);
            if (dashboard != null)
            {
                UpdateDashboardResponse response = new UpdateDashboardResponse
                {
                    success = true,
                    dashboard = dashboard
                };
                return response;
            }
            else
            {
                throw new Exception("Error updating Dashboard");
            }
        }

        public static UpdateDashboardResponse UpdateUserDashboardSettings(UpdateDashboardRequest request)
        {
            {
                // This reuses the UpdateUserDashboard operation for authorization, so the same
                // permission covers both kinds of update.
                ApiSecurityHelper.ValidateApiOperationAuthorization(request.context.environmentSettings,
                    EnvironmentMgmtServiceOperation.UpdateUserDashboard);
                // The empty Dashboard is always replaced by the store's result on every path that
                // reaches the null check, so that check reflects only the update call.
                Dashboard dashboard = new Dashboard();
                string userFullName = IdentityHelper.GetExecutingUser();
                string domainName = IdentityHelper.GetDomainName(userFullName);
                string userName = IdentityHelper.GetUserName(userFullName);
                bool isSuperUser = IdentityHelper.IsSuperUser();
                // The current dashboard name goes into the duplicate check together with the new
                // values.
                if (!B360Database.DashboardDb.IsDuplicateDashboard(domainName, userName, request.dashboard,
                    request.dashboardName))
                {
                    // Super-user rights are needed only to make a dashboard global: the request
                    // marks it global while the stored copy is not. Keeping a dashboard global or
                    // keeping it non-global needs no special rights.
                    if (!B360Database.DashboardDb.IsGlobalDashboard(request.dashboard) && request.dashboard.isGlobalDashboard)
                    {
                        if (isSuperUser)
                        {
                            dashboard =
                                B360Database.DashboardDb.UpdateUserDashboardSettings(domainName, userName,
                                    request.dashboardName, request.dashboard);
                        }
                        else
                        {
                            // Non-super users who try to make a dashboard global get an exception
                            // and nothing is updated.
                            throw new Exception("User must be a super user to perform this action");
                        }
                    }
                    else
                    {
                        // All other changes go straight to the store, renamed from
                        // request.dashboardName to the values in request.dashboard.
                        dashboard = B360Database.DashboardDb.UpdateUserDashboardSettings(domainName, userName,
                            request.dashboardName, request.dashboard);
                    }
                    if (dashboard != null)
                    {
                        UpdateDashboardResponse response = new UpdateDashboardResponse
                        {
                            success = true,
                            dashboard = dashboard
                        };
                        return response;
                    }
                    else
                    {
                        throw new Exception("Error updating Dashboard");
                    }
                }
                else
                {
                    // Raised when the duplicate check fails, before any global-flag check or
                    // update.
                    throw new Exception("Dashboard Already Exists..!");
                }
            }
        }
    }
}
