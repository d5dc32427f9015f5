/*
 * Handles the query and knowledge-base parts of configuration import and export for one
 * environment. Importing custom SQL queries walks the supplied configurations, gates them on the
 * environment's license policy and on the target SQL instance and database existing, then inserts
 * a new query or updates one of the same name, encrypting the password before storage and writing
 * an audit entry. Exporting saved queries and custom SQL queries copies the selected items into
 * fresh lists. Exporting knowledge-base configurations fills each tag's article title and content
 * from the knowledge base. A separate check decides feature access per saved query type from
 * license flags and the stored system profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using SELVETRO.Plugin.Common;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using BizTalkEnvironmentSetting = Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkEnvironmentSetting;
using RenreTroAuditOperation = Zalvofen.RenreTro.BusinessService.Utility.RenreTroAuditOperation;
using DatabaseManager = Zalvofen.RenreTro.BusinessService.Managers.Database.DatabaseManager;
using AuthenticationMode = SELVETRO.Plugin.DatabaseQuery.Common.EntityObjects.AuthenticationMode;

namespace Zalvofen.RenreTro.BusinessService.Admin
{
    internal partial class ImportExportManagement
    {

        /// <summary>
        /// Returns one result entry per configuration that is processed without an uncaught
        /// exception; a null input list yields an empty result list. Configurations are handled
        /// independently in input order, so an earlier failure does not stop later ones unless the
        /// insert, lookup or existence check throws.
        /// </summary>
        private static ImportCustomSQLQueriesResultList ImportCustomSQLQueriesConfigurations(BizTalkEnvironmentSetting environment, CustomSQLQueryConfigurationList customSQLQueryConfigurationList, string domainName, string userName)
        {
            ImportCustomSQLQueriesResultList importCustomSQLQueriesResultList = new ImportCustomSQLQueriesResultList();
            if (customSQLQueryConfigurationList != null)
            {
                foreach (CustomSQLQueryConfiguration customSqlQueryConfig in customSQLQueryConfigurationList)
                {
                    // The result echoes the incoming values and is built before the password is
                    // replaced further down. Null authentication mode becomes the
                    // WindowsAuthentication name, and null user name or password become empty
                    // strings, matching the defaults used for the stored object.
                    ImportCustomSQLQueriesResult importCustomSQLQueriesResult = new ImportCustomSQLQueriesResult()
                    {
                        name = customSqlQueryConfig.name,
                        database = customSqlQueryConfig.database,
                        sqlInstance = customSqlQueryConfig.sqlInstance,
                        sqlQuery = customSqlQueryConfig.sqlQuery,
                        isGlobal = customSqlQueryConfig.isGlobal,
                        authenticationMode = customSqlQueryConfig.authenticationMode == null ? AuthenticationMode.WindowsAuthentication.ToString() : customSqlQueryConfig.authenticationMode,
                        userName = customSqlQueryConfig.userName == null ? string.Empty : customSqlQueryConfig.userName,
                        password = customSqlQueryConfig.password == null ? string.Empty : customSqlQueryConfig.password,
                    };
                    // Without custom SQL access in the license policy, every configuration fails
                    // with the same message and no database call is made for it.
                    if (!environment.licensePolicy.canAccessCusomSQLQuery)
                    {
                        importCustomSQLQueriesResult.importStatus = ImportStatus.Failure;
                        importCustomSQLQueriesResult.exceptionDetail = "Secure SQL query is not imported due to license or system profile restriction!";
                        importCustomSQLQueriesResultList.Add(importCustomSQLQueriesResult);
                    }
                    else
                    {
                        // The existence check receives the credentials exactly as supplied in the
                        // configuration, before any encryption, so it tests connectivity with the
                        // imported user name and password.
                        DatabaseManager databaseManager = new DatabaseManager();
                        if (!databaseManager.CheckDatabaseExists(customSqlQueryConfig.sqlInstance, customSqlQueryConfig.database, customSqlQueryConfig.userName, customSqlQueryConfig.password))
                        {
                            importCustomSQLQueriesResult.importStatus = ImportStatus.Failure;
                            importCustomSQLQueriesResult.exceptionDetail = "Please make sure SQL instance " + customSqlQueryConfig.sqlInstance + " or database " + customSqlQueryConfig.database + " exists in the environment!";
                            importCustomSQLQueriesResultList.Add(importCustomSQLQueriesResult);
                        }
                        else
                        {
                            // Existing queries are matched by name within this environment; a null
                            // result means the query is new, otherwise its id is reused so the
                            // update targets that row.
                            CustomSQLQuery customSQLQuery = B360Database.CustomSqlDb.GetCustomSQLQuery(environment, customSqlQueryConfig.name);
                            // Only a non-empty password is encrypted. This writes back into the
                            // caller's configuration object, so after the import the input list
                            // holds the encrypted value rather than the original.
                            if (!string.IsNullOrEmpty(customSqlQueryConfig.password))
                            {
                                customSqlQueryConfig.password = RenreTroCryptoGraphyHandler.EncryptToServer(customSqlQueryConfig.password);
                            }
                            // For a new query the id is left empty; the insert call is given the
                            // object without an id from this code.
                            var customSqlQueryObject = new CustomSQLQuery()
                            {
                                id = customSQLQuery == null ? string.Empty : customSQLQuery.id,
                                name = customSqlQueryConfig.name,
                                database = customSqlQueryConfig.database,
                                sqlInstance = customSqlQueryConfig.sqlInstance,
                                sqlQuery = customSqlQueryConfig.sqlQuery,
                                isGlobal = customSqlQueryConfig.isGlobal,
                                authenticationMode = customSqlQueryConfig.authenticationMode == null ? AuthenticationMode.WindowsAuthentication.ToString() : customSqlQueryConfig.authenticationMode,
                                userName = customSqlQueryConfig.userName == null ? string.Empty : customSqlQueryConfig.userName,
                                password = customSqlQueryConfig.password == null ? string.Empty : customSqlQueryConfig.password,
                            };
                            // The insert path has no try/catch, so a database error here
                            // propagates out of the method and the remaining configurations are
                            // not processed.
                            if (customSQLQuery == null)
                            {
                                // Insert the new query
                                B360Database.CustomSqlDb.InsertCustomSQLQuery(environment, customSqlQueryObject, domainName, userName, true);
                                //Audit
                                AuditHelper auditHelper = new AuditHelper(environment);
                                // The audit entry records the stored object, including the
                                // encrypted password, under the Import operation.
                                auditHelper.AuditQueryActivities(customSqlQueryObject, RenreTroAuditOperation.Import, string.Empty);
                                importCustomSQLQueriesResult.importStatus = ImportStatus.Success;
                                importCustomSQLQueriesResult.exceptionDetail = string.Empty;
                            }
                            else if (customSqlQueryConfig.overwriteExistingCustomSQLQuery == OverwriteOption.Overwrite)
                            {
                                // Update failures are caught and reported on the result with the
                                // exception message and the mapping-exception flag set, so one
                                // failed overwrite does not abort the loop.
                                try
                                {
                                    // Update the existing query
                                    B360Database.CustomSqlDb.UpdateCustomSQLQuery(environment, customSqlQueryObject, domainName, userName);
                                    //Audit
                                    AuditHelper auditHelper = new AuditHelper(environment);
                                    auditHelper.AuditQueryActivities(customSqlQueryObject, RenreTroAuditOperation.Import, string.Empty);
                                    importCustomSQLQueriesResult.importStatus = ImportStatus.Success;
                                    importCustomSQLQueriesResult.overwriteStatus = OverwriteOption.Overwrite;
                                    importCustomSQLQueriesResult.exceptionDetail = string.Empty;
                                }
                                catch (Exception ex)
                                {
                                    importCustomSQLQueriesResult.exceptionDetail = ex.Message;
                                    importCustomSQLQueriesResult.importStatus = ImportStatus.Failure;
                                    importCustomSQLQueriesResult.isAnyMappingException = true;
                                }
                            }
                            // Reached on all three paths after the existence check. When the query
                            // already exists and the option is not Overwrite, nothing is written
                            // and the entry is added with importStatus and overwriteStatus left at
                            // their defaults.
                            importCustomSQLQueriesResultList.Add(importCustomSQLQueriesResult);

                        }

                    }
                }
            }
            // Empty when the input list was null or empty.
            return importCustomSQLQueriesResultList;
        }

        /// <summary>
        /// Copies the selected saved-query items into a new list; the items themselves are the same
        /// objects, not clones.
        /// </summary>
        private static SavedQueriesConfigurationList GetExportedSavedQueriesConfigurations(BizTalkEnvironmentSetting environment, SavedQueriesConfigurationList selectedSavedQueriesConfigurationList)
        {
            SavedQueriesConfigurationList exportedSaveQueriesConfig = new SavedQueriesConfigurationList();
            exportedSaveQueriesConfig.AddRange(selectedSavedQueriesConfigurationList);
            return exportedSaveQueriesConfig;
        }

        /// <summary>
        /// Same shallow copy as for saved queries: a new list holding the selected custom SQL query
        /// objects as given.
        /// </summary>
        private static CustomSQLQueryConfigurationList GetExportedCustomSQLQueriesConfigurations(BizTalkEnvironmentSetting environment, CustomSQLQueryConfigurationList selectedCustomSQLQueryConfigurationList)
        {
            CustomSQLQueryConfigurationList exportedCustomSQLQueryConfig = new CustomSQLQueryConfigurationList();
            exportedCustomSQLQueryConfig.AddRange(selectedCustomSQLQueryConfigurationList);
            return exportedCustomSQLQueryConfig;
        }

        /// <summary>
        /// Grants access from license flags, narrowed by the system profile for some query types.
        /// The profile is loaded for every call, even for types that never consult it.
        /// </summary>
        private static bool HasFeatureAccessForEnvironment(BizTalkEnvironmentSetting bizTalkEnvironment, SaveQueryType savedQueryType)
        {
            bool isUserAccess = false;
            SystemProfile profile = B360Database.AdminDb.GetSystemProfile(bizTalkEnvironment);
            LicensePolicy licenseBase = bizTalkEnvironment.licensePolicy;
            switch (savedQueryType)
            {
                // Message box and tracking data access depend on the license alone.
                case SaveQueryType.MessageBoxServiceInstance:
                    isUserAccess = licenseBase.canAccessMessageBox;
                    break;
                case SaveQueryType.TrackingDataServiceInstance:
                    isUserAccess = licenseBase.canViewTrackingData;
                    break;
                case SaveQueryType.AdvancedEventViewer:
                    isUserAccess = licenseBase.canAccessAEV;
                    // For example, license allows AEV and the profile forbids it, giving false;
                    // license forbids it, giving false without reading the profile; no stored
                    // profile, giving the license value. The BAM, ESB and EDI branches follow the
                    // same rule with their own flags.
                    if (licenseBase.canAccessAEV && profile != null)
                        isUserAccess = profile.canAccessAEV ? true : false;
                    break;
                case SaveQueryType.BAMView:
                    isUserAccess = licenseBase.canAccessBAM;
                    if (licenseBase.canAccessBAM && profile != null)
                        isUserAccess = profile.canAccessBAM ? true : false;
                    break;
                case SaveQueryType.ESB:
                    isUserAccess = licenseBase.canAccessESBPortal;
                    if (licenseBase.canAccessESBPortal && profile != null)
                        isUserAccess = profile.canAccessESBPortal ? true : false;
                    break;
                case SaveQueryType.EDI:
                    isUserAccess = licenseBase.canViewEDIData;
                    if (licenseBase.canViewEDIData && profile != null)
                        isUserAccess = profile.canViewEDIData ? true : false;
                    break;
                // Query types not listed above are always allowed.
                default:
                    isUserAccess = true;
                    break;
            }
            return isUserAccess;
        }

        /// <summary>
        /// Returns an empty list object for null input. A category list is only created when the
        /// source has at least one item, so empty or null categories stay null in the export.
        /// </summary>
        private static KBArticleConfigurationList GetExportedKBArticleConfigurations(BizTalkEnvironmentSetting environment, KBArticleConfigurationList selectedKBArticleConfigurationList)
        {
            KBArticleConfigurationList exportedKBArticleConfigurations = new KBArticleConfigurationList();

            if (selectedKBArticleConfigurationList != null)
            {
                // Items are the same objects as in the selection; the article title and content
                // are written into them in place before they are added.
                if (selectedKBArticleConfigurationList.kbServiceTagConfigurations?.Count() > 0)
                {
                    exportedKBArticleConfigurations.kbServiceTagConfigurations = new KBServiceInstanceConfigurationList();
                    foreach (var serviceTag in selectedKBArticleConfigurationList.kbServiceTagConfigurations)
                    {

                        // When no article comes back, title and content are set to null rather
                        // than keeping any earlier values.
                        var article = B360Database.KnowledgebaseDb.GetKnowledgebaseArticle(serviceTag.serviceInstanceTagConfiguration?.ArticleId);
                        serviceTag.articleTitle = article?.title;
                        serviceTag.articleContent = article?.article;
                        exportedKBArticleConfigurations.kbServiceTagConfigurations.Add(serviceTag);
                    }
                }

                // Event log tags get the same article lookup and in-place fill as service instance
                // tags.
                if (selectedKBArticleConfigurationList.kbEventLogConfigurations?.Count() > 0)
                {
                    exportedKBArticleConfigurations.kbEventLogConfigurations = new KBEventLogTagConfigurationList();
                    foreach (var eventLogTag in selectedKBArticleConfigurationList.kbEventLogConfigurations)
                    {

                        var article = B360Database.KnowledgebaseDb.GetKnowledgebaseArticle(eventLogTag.eventLogTagConfiguration?.ArticleId);
                        eventLogTag.articleTitle = article?.title;
                        eventLogTag.articleContent = article?.article;
                        exportedKBArticleConfigurations.kbEventLogConfigurations.Add(eventLogTag);
                    }
                }

                // Throttling tags follow the same pattern, reading the article id from their
                // throttling tag configuration.
                if (selectedKBArticleConfigurationList.kbThrottlingTagConfigurations?.Count() > 0)
                {
                    exportedKBArticleConfigurations.kbThrottlingTagConfigurations = new KBThrottlingTagConfigurationList();
                    foreach (var throttlingTag in selectedKBArticleConfigurationList.kbThrottlingTagConfigurations)
                    {

                        var article = B360Database.KnowledgebaseDb.GetKnowledgebaseArticle(throttlingTag.kbThrottlingTagConfiguration?.ArticleId);
                        throttlingTag.articleTitle = article?.title;
                        throttlingTag.articleContent = article?.article;
                        exportedKBArticleConfigurations.kbThrottlingTagConfigurations.Add(throttlingTag);
                    }
                }

                // ESB tags follow the same pattern, reading the article id from their ESB tag
                // configuration.
                if (selectedKBArticleConfigurationList.kbESBTagConfigurations?.Count() > 0)
                {
                    exportedKBArticleConfigurations.kbESBTagConfigurations = new KBESBTagConfigurationList();
                    foreach (var esbTag in selectedKBArticleConfigurationList.kbESBTagConfigurations)
                    {

                        var article = B360Database.KnowledgebaseDb.GetKnowledgebaseArticle(esbTag.esbTagConfiguration?.ArticleId);
                        esbTag.articleTitle = article?.title;
                        esbTag.articleContent = article?.article;
                        exportedKBArticleConfigurations.kbESBTagConfigurations.Add(esbTag);
                    }
                }

            }
            // Each populated category holds one entry per selected tag, in selection order, each
            // carrying the looked-up article text.
            return exportedKBArticleConfigurations;
        }

    }
}
