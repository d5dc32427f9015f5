/*
 * Imports exported knowledge-base articles for four tag kinds (service instance, event log,
 * throttling and ESB fault) into a target environment. ImportKnowledgeBaseConfigurations walks
 * each kind's list and hands every item to ImportKBArticle. ImportKBArticle gathers the tag values
 * by reflection, validates them, then adds or updates the article through KnowledgebaseDb.
 * Failures come back as text per item rather than as exceptions, so one bad item never stops the
 * others.
 */
using System;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Admin
{
    internal partial class ImportExportManagement
    {
        /// <summary>
        /// Imports the exported knowledge-base articles of the four tag kinds into the environment.
        /// An article is created when none with the same title exists for the source type, and
        /// replaced only when the item asks for Overwrite. One result is added per input item.
        /// </summary>
        private static ImportKBArticleResultList ImportKnowledgeBaseConfigurations(BizTalkEnvironmentSetting environment, KBArticleConfigurationList kbArticleConfigurations, string domainName, string userName)
        {
            // All four lists are created up front, so the caller gets empty lists rather than
            // nulls, even when the input is null.
            var result = new ImportKBArticleResultList
            {
                importKBServiceInstanceResultList = new ImportKBServiceInstanceResultList(),
                importKBEventLogResultList = new ImportKBEventLogResultList(),
                importKBThrottlingResultList = new ImportKBThrottlingResultList(),
                importESBPortalResultList = new ImportESBPortalResultList()
            };
            if (kbArticleConfigurations == null)
            {
                return result;
            }

            // A missing list for one kind is treated as empty, so the other kinds still import.
            foreach (var item in kbArticleConfigurations.kbServiceTagConfigurations ?? new KBServiceInstanceConfigurationList())
            {
                var itemResult = new ImportKBServiceInstanceResult { articleTitle = item.articleTitle, articleContent = item.articleContent, serviceInstanceTagConfiguration = item.serviceInstanceTagConfiguration };
                // The tag object may be null. ImportKBArticle then gets a null source id and adds
                // only the EnvironmentId tag, if the tag enum has one.
                itemResult.exceptionDetail = ImportKBArticle(environment, KnowledgebaseSourceType.ServiceInstance, typeof(KBServiceInstanceTag), item.serviceInstanceTagConfiguration, item.serviceInstanceTagConfiguration?.SourceId, item.articleTitle, item.articleContent, item.overwriteExistingKBArticle, domainName, userName, out var overwrite);
                itemResult.overwriteExistingKBArticle = overwrite;
                // Success depends only on an empty failure text. overwriteExistingKBArticle then
                // shows what actually happened (Create or Overwrite) and stays ThrowError on any
                // failure.
                itemResult.importStatus = string.IsNullOrEmpty(itemResult.exceptionDetail) ? ImportStatus.Success : ImportStatus.Failure;
                // This flag mirrors the failure status whatever the cause, including an article
                // that already exists.
                itemResult.isAnyMappingException = itemResult.importStatus == ImportStatus.Failure;
                result.importKBServiceInstanceResultList.Add(itemResult);
            }

            foreach (var item in kbArticleConfigurations.kbEventLogConfigurations ?? new KBEventLogTagConfigurationList())
            {
                var itemResult = new ImportKBEventLogResult { articleTitle = item.articleTitle, articleContent = item.articleContent, eventLogTagConfiguration = item.eventLogTagConfiguration };
                itemResult.exceptionDetail = ImportKBArticle(environment, KnowledgebaseSourceType.EventLog, typeof(KBEventLogTag), item.eventLogTagConfiguration, item.eventLogTagConfiguration?.SourceId, item.articleTitle, item.articleContent, item.overwriteExistingKBArticle, domainName, userName, out var overwrite);
                itemResult.overwriteExistingKBArticle = overwrite;
                itemResult.importStatus = string.IsNullOrEmpty(itemResult.exceptionDetail) ? ImportStatus.Success : ImportStatus.Failure;
                itemResult.isAnyMappingException = itemResult.importStatus == ImportStatus.Failure;
                result.importKBEventLogResultList.Add(itemResult);
            }

            foreach (var item in kbArticleConfigurations.kbThrottlingTagConfigurations ?? new KBThrottlingTagConfigurationList())
            {
                // Throttling items carry their tag object in kbThrottlingTagConfiguration and
                // report it back as throttlingTagType.
                var itemResult = new ImportKBThrottlingResult { articleTitle = item.articleTitle, articleContent = item.articleContent, throttlingTagType = item.kbThrottlingTagConfiguration };
                itemResult.exceptionDetail = ImportKBArticle(environment, KnowledgebaseSourceType.Throttling, typeof(KBThrottlingTag), item.kbThrottlingTagConfiguration, item.kbThrottlingTagConfiguration?.SourceId, item.articleTitle, item.articleContent, item.overwriteExistingKBArticle, domainName, userName, out var overwrite);
                itemResult.overwriteExistingKBArticle = overwrite;
                itemResult.importStatus = string.IsNullOrEmpty(itemResult.exceptionDetail) ? ImportStatus.Success : ImportStatus.Failure;
                itemResult.isAnyMappingException = itemResult.importStatus == ImportStatus.Failure;
                result.importKBThrottlingResultList.Add(itemResult);
            }

            foreach (var item in kbArticleConfigurations.kbESBTagConfigurations ?? new KBESBTagConfigurationList())
            {
                var itemResult = new ImportKBESBPortalResult { articleTitle = item.articleTitle, articleContent = item.articleContent, esbTagConfiguration = item.esbTagConfiguration };
                itemResult.exceptionDetail = ImportKBArticle(environment, KnowledgebaseSourceType.ESBFault, typeof(KBESBPortalTag), item.esbTagConfiguration, item.esbTagConfiguration?.SourceId, item.articleTitle, item.articleContent, item.overwriteExistingKBArticle, domainName, userName, out var overwrite);
                itemResult.overwriteExistingKBArticle = overwrite;
                itemResult.importStatus = string.IsNullOrEmpty(itemResult.exceptionDetail) ? ImportStatus.Success : ImportStatus.Failure;
                itemResult.isAnyMappingException = itemResult.importStatus == ImportStatus.Failure;
                result.importESBPortalResultList.Add(itemResult);
            }

            return result;
        }

        /// <summary>
        /// Validates the tag values against the environment, then creates or overwrites the article.
        /// The tags are the tag object's properties named by the tag enum; EnvironmentId is the
        /// target environment. Returns the failure text, or an empty string on success.
        /// </summary>
        private static string ImportKBArticle(BizTalkEnvironmentSetting environment, KnowledgebaseSourceType sourceType, Type tagEnum, object tagConfiguration, string sourceId,
            string articleTitle, string articleContent, OverwriteOption overwriteOption, string domainName, string userName, out OverwriteOption overwriteStatus)
        {
            // Set before anything can fail, so every early return and the catch report ThrowError.
            overwriteStatus = OverwriteOption.ThrowError;
            try
            {
                var tags = new NameValueList();
                // Each enum name is read as a same-named property of the tag object. A missing
                // property or a non-string value gives null and is skipped. For example, an enum
                // with EnvironmentId and SourceId adds the environment id, plus the object's
                // SourceId when that string is non-empty.
                foreach (string tagName in Enum.GetNames(tagEnum))
                {
                    // EnvironmentId always comes from the target environment, not from the
                    // exported object, so the tags are bound to the environment being imported
                    // into.
                    string tagValue = tagName == "EnvironmentId" ? environment.id : tagConfiguration?.GetType().GetProperty(tagName)?.GetValue(tagConfiguration) as string;
                    if (!string.IsNullOrEmpty(tagValue))
                    {
                        tags.Add(new NameValue { PropKey = tagName, PropValue = tagValue });
                    }
                }

                // Validation runs before any database lookup, so an invalid item never touches
                // existing articles.
                var validationResult = ValidateKBArticleConfigurations(environment, tags, sourceType);
                if (validationResult.Any())
                {
                    // All validation messages are returned together, separated by a comma and a
                    // space.
                    return string.Join(", ", validationResult);
                }

                var article = new KnowledgebaseArticle { title = articleTitle, article = articleContent };
                // The lookup is by environment, source type and title, so the same title under
                // another source type counts as a different article.
                var existingArticle = B360Database.KnowledgebaseDb.GetKnowledgebaseArticle(environment.id, sourceType, articleTitle);
                if (existingArticle == null)
                {
                    B360Database.KnowledgebaseDb.AddKnowledgebaseArticle(sourceType, sourceId, article, tags, domainName, userName);
                    overwriteStatus = OverwriteOption.Create;
                }
                else if (overwriteOption == OverwriteOption.Overwrite)
                {
                    // The existing article id is kept, and its content and tags are replaced.
                    B360Database.KnowledgebaseDb.UpdateKnowledgebaseArticle(sourceType, sourceId, existingArticle.articleId, article, tags, domainName, userName);
                    overwriteStatus = OverwriteOption.Overwrite;
                }
                else
                {
                    // Reached when the title exists and the option is anything other than
                    // Overwrite, including Create.
                    return "Knowledge base article " + articleTitle + " already exists in the environment";
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                // Any exception, whether from reflection, validation or the database, becomes the
                // item's failure text.
                return ex.Message;
            }
        }

        /// <summary>
        /// The ESB filter values that ValidateKBArticleConfigurations checks tags against, read with
        /// the same environment lookup and authorization check as the REST façade's
        /// GetESBFaultFilterColumnValues (that façade is out of the build).
        /// </summary>
        private static GetESBFaultFilterColumnValuesResponse GetESBFaultFilterColumnValues(string environmentId, ESBFaultFilterColumn column)
        {
            // The same setting built from the id is used for both the authorization check and the
            // service, so both see the same environment.
            var setting = Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetESBFaultFilterColumnValues);
            return new Main.ESBManagementBusinessService(setting).GetESBFaultFilterColumnValues(column);
        }
    }
}
