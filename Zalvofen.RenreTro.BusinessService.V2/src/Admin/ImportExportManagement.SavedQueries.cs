/*
 * Imports the super-user, saved-query and custom SQL query sections of an environment
 * configuration, and builds the export lists for saved queries, custom SQL queries and
 * knowledge-base article tags. The import methods take each configuration entry and produce a
 * result row carrying a Success or Failed status, an overwrite status and an error message, so one
 * bad entry is reported rather than stopping the others, except where an exception is not caught.
 * Access is decided from two sources: the environment's license policy, and the system profile
 * read from the database through B360Database.AdminDb. Existing records are found by name before
 * anything is written, and they are replaced only when the entry asks for Overwrite.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Zalvofen.RenreTro.BusinessService.V2.Admin
{
    internal partial class ImportExportManagement
    {
        /// <summary>
        /// Adds each super user from the configuration list to the database and appends exactly one
        /// result row per super-user entry to the caller's list, including entries that fail
        /// validation. Entries whose isSuperUser flag is false are skipped entirely and produce no
        /// row.
        /// </summary>
        private static void ManageSuperUser(BizTalkEnvironmentSetting environment, UserAccessPoliciesConfigurationList userAccessPoliciesConfigurationList, ImportUserAccessPoliciesResultList importUserAccessPoliciesResultList)
        {
            // A null configuration list becomes an empty sequence, so the loop runs zero times
            // instead of throwing; the filter keeps only super-user entries.
            foreach (var configUAP in userAccessPoliciesConfigurationList?.Where(configUAP => configUAP.isSuperUser) ?? Enumerable.Empty<UserAccessPoliciesConfiguration>())
            {
                // The row starts as an unfinished result with an empty error message;
                // overwriteStatus is copied from the entry but may be replaced below when the user
                // already exists.
                var result = new ImportUserAccessPoliciesResult
                {
                    domainName = configUAP.domainName,
                    userOrRoleName = configUAP.userName,
                    overwriteStatus = configUAP.overwriteExistingUserAccessPolicy,
                    exceptionDetail = string.Empty,
                    isSuperUser = true
                };

                try
                {
                    // exceptionMessage is declared outside the inner try blocks so each catch can
                    // rethrow the message prepared for the check that was running when the
                    // identity lookup threw.
                    string exceptionMessage = string.Empty;
                    try
                    {
                        // The message is set before the lookup so that it is ready both for an
                        // invalid role and for an exception raised while checking one.
                        exceptionMessage = string.Format("Supplied '{0}\\{1}' cannot be verified. Are you sure it's a valid NT group?", configUAP.domainName, configUAP.userName);
                        // Only role entries are checked as groups here; user entries fall through
                        // to the user check below, so each entry passes through exactly one of the
                        // two identity checks.
                        if (configUAP.isRole && !IdentityHelper.IsValidRole(configUAP.domainName, configUAP.userName))
                        {
                            result.exceptionDetail = exceptionMessage;
                            result.importStatus = ImportStatus.Failed;
                            result.isAnyMappingException = true;
                            importUserAccessPoliciesResultList.Add(result);
                            // The row was already added on the line above, so continue skips the
                            // shared Add at the end of the loop and the entry is not listed twice.
                            continue;
                        }
                    }
                    catch
                    {
                        // Any exception from the role lookup is replaced by a plain Exception
                        // carrying the prepared message; the outer catch then turns it into a
                        // Failed row.
                        throw new Exception(exceptionMessage);
                    }
                    try
                    {
                        exceptionMessage = string.Format("Please make sure the supplied user '{0}\\{1}' is available in environment", configUAP.domainName, configUAP.userName);
                        // The same pattern applies to users: a user that cannot be found gives a
                        // Failed row with a mapping exception, and a lookup that throws is
                        // rethrown with this message.
                        if (!configUAP.isRole && !IdentityHelper.IsValidUser(configUAP.domainName, configUAP.userName))
                        {
                            result.exceptionDetail = exceptionMessage;
                            result.importStatus = ImportStatus.Failed;
                            result.isAnyMappingException = true;
                            importUserAccessPoliciesResultList.Add(result);
                            continue;
                        }
                    }
                    catch
                    {
                        throw new Exception(exceptionMessage);
                    }
                    // Only a super user not already present for this environment is added; an
                    // existing one is never changed, whatever overwriteExistingUserAccessPolicy
                    // says.
                    if (!B360Database.UserAccessPolicyDb.IsSuperUserPresent(environment, configUAP.domainName, configUAP.userName))
                    {
                        // The executing user is passed as the one who performs the add; the return
                        // value alone decides whether the row is Success or Failed.
                        var success = B360Database.UserAccessPolicyDb.AddSuperUser(configUAP.domainName, configUAP.userName, configUAP.serviceBusIdentity, configUAP.isRole, IdentityHelper.GetExecutingUser());
                        result.importStatus = success ? ImportStatus.Success : ImportStatus.Failed;
                        result.exceptionDetail = success ? string.Empty : string.Format("Super User {0}\\{1} could not be added.", configUAP.domainName, configUAP.userName);
                        result.isAnyMappingException = !success;
                        if (success && result.importStatus == ImportStatus.Success)
                        {
                            AuditHelper auditHelper = new AuditHelper(environment);
                            // The audit entry is written only after a successful add; a failed add
                            // produces a Failed row and no audit.
                            auditHelper.AuditUserAccessPolicyActivities(null, configUAP, configUAP.userName, RenreTroAuditOperation.AddUserProfiles, UserType.Default, false, UserAccessPolicyType.Default);
                        }
                    }
                    else
                    {
                        // An existing super user counts as a successful import with NoActions as
                        // its overwrite status; exceptionDetail ends up holding the "already
                        // exists" note rather than staying empty.
                        result.importStatus = ImportStatus.Success;
                        result.exceptionDetail = string.Empty;
                        result.overwriteStatus = OverwriteOption.NoActions;
                        result.exceptionDetail = string.Format("Super User {0}\\{1} already exists!'", configUAP.domainName, configUAP.userName);
                    }
                }
                catch (Exception e)
                {
                    // Exceptions from the database calls, the audit, or the rethrown identity
                    // errors all end here, and the row takes the exception's message as its
                    // detail.
                    result.exceptionDetail = e.Message;
                    result.importStatus = ImportStatus.Failed;
                    result.isAnyMappingException = true;
                }
                // This shared Add covers the success, already-exists and exception paths; only the
                // two validation failures add their rows earlier.
                importUserAccessPoliciesResultList.Add(result);
            }
        }

        /// <summary>
        /// Returns false when the policy grants a feature that the environment's system profile has
        /// switched off, and in that case records the list of such features on the result. When no
        /// system profile is found, nothing is compared and the method returns true.
        /// </summary>
        private static bool ValidateUserAccessPoliciesMapping(BizTalkEnvironmentSetting bizTalkEnvironment, UserAccessPolicy userAccessPolicy, ImportUserAccessPoliciesResult importUserAccessPoliciesResult)
        {
            bool userAccessPolicyStatus = true;
            List<string> unmappedPolicyTypes = new List<string>();
            // The system profile is read from the database on every call, so validating many
            // policies costs one lookup each.
            var systemProfile = B360Database.AdminDb.GetSystemProfile(bizTalkEnvironment);
            if (systemProfile != null)
            {
                // Each check flags only a feature the policy enables and the profile disables; a
                // feature off in both, or on in the profile, is not reported.
                if (!systemProfile.canAccessAEV && userAccessPolicy.canAccessAEV)
                {
                    unmappedPolicyTypes.Add("Advanced Event Viewer");
                }
                if (!systemProfile.canAccessBAM && userAccessPolicy.canAccessBAM)
                {
                    unmappedPolicyTypes.Add("BAM");
                }
                if (!systemProfile.canAccessMBV && userAccessPolicy.canAccessMBV)
                {
                    unmappedPolicyTypes.Add("BizTalk Health Monitor");
                }
                if (!systemProfile.canViewEDIData && userAccessPolicy.canViewEDIData)
                {
                    unmappedPolicyTypes.Add("EDI");
                }
                if (!systemProfile.canAccessMonitoringDashboard && userAccessPolicy.canAccessMonitoringDashboard)
                {
                    unmappedPolicyTypes.Add("Monitoring");
                }
                if (!systemProfile.canAccessESBPortal && userAccessPolicy.canAccessESBPortal)
                {
                    unmappedPolicyTypes.Add("ESB");
                }
                if (!systemProfile.canAccessThrottlingAnalyser && userAccessPolicy.canAccessThrottlingAnalyser)
                {
                    unmappedPolicyTypes.Add("Throttling Analyser");
                }
                if (!systemProfile.canAccessBackupDRVisualizer && userAccessPolicy.canAccessBackupDRVisualizer)
                {
                    unmappedPolicyTypes.Add("Backup DR Visualizer");
                }
                if (!systemProfile.canAccessRuleEngine && userAccessPolicy.canAccessRuleEngine)
                {
                    unmappedPolicyTypes.Add("Business Rule Engine");
                }
            }
            // The result is changed only on failure; on success its exceptionDetail and mapping
            // flag are left as the caller set them, and importStatus is never set here.
            if (unmappedPolicyTypes.Count > 0)
            {
                userAccessPolicyStatus = false;
                importUserAccessPoliciesResult.isAnyMappingException = true;
                // The names are joined with a comma and no space; for example, a profile with BAM
                // and EDI disabled and a policy granting both gives "User Access Policies of
                // BAM,EDI are disabled due to license policies restriction!".
                importUserAccessPoliciesResult.exceptionDetail = string.Format("User Access Policies of {0} are disabled due to license policies restriction!", string.Join(",", unmappedPolicyTypes));
            }

            return userAccessPolicyStatus;
        }

        /// <summary>
        /// Imports saved queries for the environment and returns one result row per entry, all
        /// owned by the supplied domain and user name rather than by each entry's own userName,
        /// which is only copied into the result. A null list gives an empty result list.
        /// </summary>
        private static ImportSavedQueriesResultList ImportSavedQueriesConfigurations(BizTalkEnvironmentSetting environment, SavedQueriesConfigurationList savedQueriesConfigurationList, string domainName, string userName)
        {
            ImportSavedQueriesResultList importSavedQueryResultList = new ImportSavedQueriesResultList();
            if (savedQueriesConfigurationList != null)
            {
                foreach (SavedQueriesConfiguration savedQueryConfiguration in savedQueriesConfigurationList)
                {
                    ImportSavedQueriesResult importSavedQueryResult = new ImportSavedQueriesResult
                    {
                        name = savedQueryConfiguration.name,
                        queryType = savedQueryConfiguration.queryType,
                        querySubType = savedQueryConfiguration.querySubType,
                        serializedCompositeFilter = savedQueryConfiguration.serializedCompositeFilter,
                        maxMatches = savedQueryConfiguration.maxMatches,
                        userName = savedQueryConfiguration.userName
                    };

                    // Entries for a query type the license or system profile does not allow are
                    // reported as Failed and never reach the database.
                    if (!HasFeatureAccessForEnvironment(environment, savedQueryConfiguration.queryType))
                    {
                        importSavedQueryResult.importStatus = ImportStatus.Failed;
                        importSavedQueryResult.exceptionDetail = "This query is not imported due to license or system profile restriction!";
                        importSavedQueryResultList.Add(importSavedQueryResult);
                    }
                    else
                    {
                        // The composite filter object is serialized to an XML string with an empty
                        // namespace set; a null filter is stored as an empty string.
                        var serializedCompositeFilter = (savedQueryConfiguration.serializedCompositeFilter != null) ? Utility.XmlSerializerHelper.SerializeUTF8Encoding(savedQueryConfiguration.serializedCompositeFilter, new XmlSerializerNamespaces()).OuterXml : string.Empty;

                        //Check whether already exist to prevent conflict
                        var isSavedQueryExist = B360Database.QueryMgmtDb.GetSavedQueryByNameAndType(environment.id, savedQueryConfiguration.queryType, savedQueryConfiguration.name);

                        // A match is looked up by environment id, query type and name, so queries
                        // with the same name but a different type do not count as duplicates.
                        if (isSavedQueryExist == null)
                        {
                            // A new query is saved with an empty id, where the overwrite branch
                            // passes the existing record's id. Unlike the overwrite path, this
                            // save is not wrapped in a try, so an exception here leaves the method
                            // and the remaining entries are not processed.
                            B360Database.QueryMgmtDb.SaveQuery(environment, domainName, userName, string.Empty, savedQueryConfiguration.name, savedQueryConfiguration.showInDashboard, savedQueryConfiguration.queryType, savedQueryConfiguration.querySubType, serializedCompositeFilter, savedQueryConfiguration.maxMatches);
                            importSavedQueryResult.importStatus = ImportStatus.Success;
                            importSavedQueryResult.overwriteStatus = OverwriteOption.Save;
                            importSavedQueryResult.exceptionDetail = string.Empty;
                        }
                        else
                        {
                            // When the query exists and the option is anything other than
                            // Overwrite, the stored query is left unchanged and the row is still
                            // added below without a status or message being set here.
                            if (savedQueryConfiguration.overwriteExistingSavedQueries == OverwriteOption.Overwrite)
                            {
                                try
                                {
                                    B360Database.QueryMgmtDb.SaveQuery(environment, domainName, userName, isSavedQueryExist.id, savedQueryConfiguration.name, savedQueryConfiguration.showInDashboard, savedQueryConfiguration.queryType, savedQueryConfiguration.querySubType, serializedCompositeFilter, savedQueryConfiguration.maxMatches);
                                    importSavedQueryResult.importStatus = ImportStatus.Success;
                                    importSavedQueryResult.exceptionDetail = string.Empty;
                                    importSavedQueryResult.overwriteStatus = OverwriteOption.Overwrite;
                                }
                                catch (Exception e)
                                {
                                    importSavedQueryResult.exceptionDetail = e.Message;
                                    importSavedQueryResult.importStatus = ImportStatus.Failed;
                                    importSavedQueryResult.isAnyMappingException = true;
                                }
                            }

                        }
                        // Every entry that passed the feature check is added here exactly once,
                        // whichever branch it took.
                        importSavedQueryResultList.Add(importSavedQueryResult);
                    }
                }
            }

            return importSavedQueryResultList;

        }
        /// <summary>
        /// Imports custom SQL queries and returns one result row per entry, saving them under the
        /// supplied domain and user name. The license flag is checked first, then whether the
        /// target instance and database exist, and only then is the stored query created or
        /// replaced.
        /// </summary>
        private static ImportCustomSQLQueriesResultList ImportCustomSQLQueriesConfigurations(BizTalkEnvironmentSetting environment, CustomSQLQueryConfigurationList customSQLQueryConfigurationList, string domainName, string userName)
        {
            ImportCustomSQLQueriesResultList importCustomSQLQueryResultList = new ImportCustomSQLQueriesResultList();
            if (customSQLQueryConfigurationList != null)
            {
                foreach (CustomSQLQueryConfiguration customSQLQueryConfiguration in customSQLQueryConfigurationList)
                {

                    ImportCustomSQLQueriesResult importCustomSQLQueryResult = new ImportCustomSQLQueriesResult
                    {
                        name = customSQLQueryConfiguration.name,
                        database = customSQLQueryConfiguration.database,
                        sqlInstance = customSQLQueryConfiguration.sqlInstance,
                        sqlQuery = customSQLQueryConfiguration.sqlQuery,
                        isGlobal = customSQLQueryConfiguration.isGlobal,

                    };
                    // This flag comes only from the license policy; unlike saved queries, the
                    // system profile is not consulted.
                    if (!environment.licensePolicy.canAccessCusomSQLQuery)
                    {
                        importCustomSQLQueryResult.importStatus = ImportStatus.Failed;
                        importCustomSQLQueryResult.exceptionDetail = "Secure SQL query is not imported due to license or system profile restriction!";
                        importCustomSQLQueryResultList.Add(importCustomSQLQueryResult);
                    }
                    else
                    {
                        Managers.Database.DatabaseManager databaseManager = new Managers.Database.DatabaseManager();
                        // A new DatabaseManager is created for each entry; an entry whose instance
                        // or database is not found fails without any database write.
                        var isAvailableInEnvironment = databaseManager.CheckDatabaseExists(customSQLQueryConfiguration.sqlInstance, customSQLQueryConfiguration.database);
                        if (!isAvailableInEnvironment)
                        {
                            importCustomSQLQueryResult.importStatus = ImportStatus.Failed;
                            importCustomSQLQueryResult.exceptionDetail = string.Format("Please make sure database instance {0} or database {1} exists in the environment!", customSQLQueryConfiguration.sqlInstance, customSQLQueryConfiguration.database);
                            importCustomSQLQueryResultList.Add(importCustomSQLQueryResult);
                        }
                        else
                        {
                            //Check whether already exist to prevent conflict
                            var isCustomSQLQueryExist = B360Database.CustomSqlDb.GetCustomSQLQuery(environment, customSQLQueryConfiguration.name);
                            // The record is built the same way for insert and update, carrying the
                            // existing id when a query of that name is found and an empty id
                            // otherwise; the lookup is by name only.
                            var importingCustomSQLQuery = new CustomSQLQuery
                            {
                                id = isCustomSQLQueryExist == null ? string.Empty : isCustomSQLQueryExist.id,
                                name = customSQLQueryConfiguration.name,
                                database = customSQLQueryConfiguration.database,
                                sqlInstance = customSQLQueryConfiguration.sqlInstance,
                                sqlQuery = customSQLQueryConfiguration.sqlQuery,
                                isGlobal = customSQLQueryConfiguration.isGlobal,
                            };
                            if (isCustomSQLQueryExist == null)
                            {
                                // The insert and its audit entry are not inside a try, so an
                                // exception here leaves the method and abandons the remaining
                                // entries.
                                B360Database.CustomSqlDb.InsertCustomSQLQuery(environment, importingCustomSQLQuery, domainName, userName, true);
                                AuditHelper auditHelper = new AuditHelper(environment);
                                auditHelper.AuditQueryActivities(importingCustomSQLQuery, RenreTroAuditOperation.AddUserProfiles, string.Empty);
                                importCustomSQLQueryResult.importStatus = ImportStatus.Success;
                                importCustomSQLQueryResult.exceptionDetail = string.Empty;
                            }
                            else
                            {
                                // An existing query is updated and audited only for Overwrite; for
                                // any other option it stays as stored and the row is added without
                                // a status set here.
                                if (customSQLQueryConfiguration.overwriteExistingCustomSQLQuery == OverwriteOption.Overwrite)
                                {
                                    try
                                    {
                                        B360Database.CustomSqlDb.UpdateCustomSQLQuery(environment, importingCustomSQLQuery, domainName, userName);
                                        AuditHelper auditHelper = new AuditHelper(environment);
                                        auditHelper.AuditQueryActivities(importingCustomSQLQuery, RenreTroAuditOperation.AddUserProfiles, string.Empty);
                                        importCustomSQLQueryResult.importStatus = ImportStatus.Success;
                                        importCustomSQLQueryResult.overwriteStatus = OverwriteOption.Overwrite;
                                        importCustomSQLQueryResult.exceptionDetail = string.Empty;
                                    }
                                    catch (Exception e)
                                    {
                                        importCustomSQLQueryResult.exceptionDetail = e.Message;
                                        importCustomSQLQueryResult.importStatus = ImportStatus.Failed;
                                        importCustomSQLQueryResult.isAnyMappingException = true;
                                    }
                                }
                            }
                            // Rows for entries that reached the existence check are added here;
                            // the two earlier failures add their own rows.
                            importCustomSQLQueryResultList.Add(importCustomSQLQueryResult);
                        }
                    }
                }
            }

            return importCustomSQLQueryResultList;

        }
        /// <summary>
        /// Returns a new list holding the selected saved-query entries as given; no database lookup
        /// is made and the environment is not read.
        /// </summary>
        private static SavedQueriesConfigurationList GetExportedSavedQueriesConfigurations(BizTalkEnvironmentSetting environment, SavedQueriesConfigurationList selectedSavedQueriesConfigurationList)
        {
            SavedQueriesConfigurationList savedQueriesConfigurationList = new SavedQueriesConfigurationList();
            savedQueriesConfigurationList.AddRange(selectedSavedQueriesConfigurationList);
            return savedQueriesConfigurationList;
        }
        /// <summary>
        /// Like the saved-query export, this returns a new list holding the selected custom SQL
        /// entries without changing them.
        /// </summary>
        private static CustomSQLQueryConfigurationList GetExportedCustomSQLQueriesConfigurations(BizTalkEnvironmentSetting environment, CustomSQLQueryConfigurationList selectedCustomSQLQueryConfigurationList)
        {
            CustomSQLQueryConfigurationList customSQLConfigurationList = new CustomSQLQueryConfigurationList();
            customSQLConfigurationList.AddRange(selectedCustomSQLQueryConfigurationList);
            return customSQLConfigurationList;
        }


        /// <summary>
        /// Decides whether a saved query type may be imported. Instance and Tracking depend only on
        /// the license; AEV, BAM, ESB and ECommerce need the license flag and, when a system
        /// profile exists, its matching flag too; any other type is always allowed.
        /// </summary>
        private static bool HasFeatureAccessForEnvironment(BizTalkEnvironmentSetting bizTalkEnvironment, SaveQueryType savedQueryType)
        {
            bool hasAccess = false;
            // The profile is read even for types that never use it, such as Instance and Tracking.
            var systemProfile = B360Database.AdminDb.GetSystemProfile(bizTalkEnvironment);
            var renreTroLicensePolicy = bizTalkEnvironment.licensePolicy;
            switch (savedQueryType)
            {
                case SaveQueryType.Instance:
                    hasAccess = renreTroLicensePolicy.canAccessMessageBox;
                    break;
                case SaveQueryType.Tracking:
                    hasAccess = renreTroLicensePolicy.canViewTrackingData;
                    break;
                // Example: a license granting AEV with a profile that disables it gives false; the
                // same license with no profile found gives true, and a license without AEV gives
                // false whatever the profile says.
                case SaveQueryType.AEV:
                    hasAccess = renreTroLicensePolicy.canAccessAEV;
                    if (renreTroLicensePolicy.canAccessAEV && systemProfile != null)
                    {
                        hasAccess = systemProfile.canAccessAEV ? true : false;
                    }
                    break;
                case SaveQueryType.BAM:
                    hasAccess = renreTroLicensePolicy.canAccessBAM;
                    if (renreTroLicensePolicy.canAccessBAM && systemProfile != null)
                    {
                        hasAccess = systemProfile.canAccessBAM ? true : false;
                    }
                    break;
                case SaveQueryType.ESB:
                    hasAccess = renreTroLicensePolicy.canAccessESBPortal;
                    if (renreTroLicensePolicy.canAccessESBPortal && systemProfile != null)
                    {
                        hasAccess = systemProfile.canAccessESBPortal ? true : false;
                    }
                    break;
                case SaveQueryType.ECommerce:
                    hasAccess = renreTroLicensePolicy.canViewEDIData;
                    if (renreTroLicensePolicy.canViewEDIData && systemProfile != null)
                    {
                        hasAccess = systemProfile.canViewEDIData ? true : false;
                    }
                    break;
                // Query types not listed above are never blocked by license or profile.
                default:
                    hasAccess = true;
                    break;
            }
            return hasAccess;
        }
        /// <summary>
        /// Builds the knowledge-base part of an export by taking the selected tag entries for each
        /// of the four categories and filling in each entry's article title and content from the
        /// database. The title and content are written onto the caller's own entry objects before
        /// they are added to the new lists.
        /// </summary>
        private static KBArticleConfigurationList GetExportedKBArticleConfigurations(BizTalkEnvironmentSetting environment, KBArticleConfigurationList selectedKBArticleConfigurationList)
        {
            KBArticleConfigurationList kbArticleConfigurationList = new KBArticleConfigurationList();
            // The null-conditional chain turns a missing selection or a missing category into
            // null, and null > 0 is false, so that category's list is not assigned on the result.
            if (selectedKBArticleConfigurationList?.kbServiceTagConfigurations?.Count() > 0)
            {
                kbArticleConfigurationList.kbServiceTagConfigurations = new KBServiceInstanceConfigurationList();
                foreach (var serviceTagConfiguration in selectedKBArticleConfigurationList.kbServiceTagConfigurations)
                {
                    // When the inner tag configuration is null, the lookup receives a null article
                    // id; what it returns then depends on GetKnowledgebaseArticle.
                    var kbServiceArticle = B360Database.KnowledgebaseDb.GetKnowledgebaseArticle(serviceTagConfiguration.serviceInstanceTagConfiguration?.ArticleId);
                    // If no article is found, title and content become null, but the entry is
                    // still exported.
                    serviceTagConfiguration.articleTitle = kbServiceArticle?.title;
                    serviceTagConfiguration.articleContent = kbServiceArticle?.article;
                    kbArticleConfigurationList.kbServiceTagConfigurations.Add(serviceTagConfiguration);
                }
            }
            // Event log, throttling and ESB tags follow the same steps as service tags, each
            // reading its ArticleId from its own nested configuration.
            if (selectedKBArticleConfigurationList?.kbEventLogConfigurations?.Count() > 0)
            {
                kbArticleConfigurationList.kbEventLogConfigurations = new KBEventLogTagConfigurationList();
                foreach (var eventLogTagConfiguration in selectedKBArticleConfigurationList.kbEventLogConfigurations)
                {
                    var kbEventLogArticle = B360Database.KnowledgebaseDb.GetKnowledgebaseArticle(eventLogTagConfiguration.eventLogTagConfiguration?.ArticleId);
                    eventLogTagConfiguration.articleTitle = kbEventLogArticle?.title;
                    eventLogTagConfiguration.articleContent = kbEventLogArticle?.article;
                    kbArticleConfigurationList.kbEventLogConfigurations.Add(eventLogTagConfiguration);
                }
            }
            if (selectedKBArticleConfigurationList?.kbThrottlingTagConfigurations?.Count() > 0)
            {
                kbArticleConfigurationList.kbThrottlingTagConfigurations = new KBThrottlingTagConfigurationList();
                foreach (var throttlingTagConfiguration in selectedKBArticleConfigurationList.kbThrottlingTagConfigurations)
                {
                    var kbThrottlingArticle = B360Database.KnowledgebaseDb.GetKnowledgebaseArticle(throttlingTagConfiguration.kbThrottlingTagConfiguration?.ArticleId);
                    throttlingTagConfiguration.articleTitle = kbThrottlingArticle?.title;
                    throttlingTagConfiguration.articleContent = kbThrottlingArticle?.article;
                    kbArticleConfigurationList.kbThrottlingTagConfigurations.Add(throttlingTagConfiguration);
                }
            }

            if (selectedKBArticleConfigurationList?.kbESBTagConfigurations?.Count() > 0)
            {
                kbArticleConfigurationList.kbESBTagConfigurations = new KBESBTagConfigurationList();
                foreach (var esbTagConfiguration in selectedKBArticleConfigurationList.kbESBTagConfigurations)
                {
                    var kbESBTagConfiguration = B360Database.KnowledgebaseDb.GetKnowledgebaseArticle(esbTagConfiguration.esbTagConfiguration?.ArticleId);
                    esbTagConfiguration.articleTitle = kbESBTagConfiguration?.title;
                    esbTagConfiguration.articleContent = kbESBTagConfiguration?.article;
                    kbArticleConfigurationList.kbESBTagConfigurations.Add(esbTagConfiguration);
                }
            }

            // Categories with no selected entries are left as the constructor set them, so the
            // export contains only the categories that had entries.
            return kbArticleConfigurationList;
        }
    }
}
