/*
 * Serves the message box side of one environment. Each public method first has ApiSecurityHelper
 * check the caller's access to that operation. It then hands the work to QueryExecution,
 * QueryBuilder, the WMI service instance manager or the RenreTro database, and wraps the result in
 * a response with success set. Service instance queries take a second route when the filter groups
 * results: they return the group summary as XML plus the instances of one group. The download
 * methods share one generic Download routine that saves per item, zips, and delivers. Each item's
 * outcome is recorded on the request objects that go back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.ServiceModel.Web;
using System.Web;
using System.Xml.Linq;
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Query;
using Zalvofen.RenreTro.BusinessService.Utility;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using WmiServiceInstance = Zalvofen.RenreTro.BusinessService.Managers.Wmi.ServiceInstance;

namespace Zalvofen.RenreTro.BusinessService.Main
{
    /// <summary>
    /// Message box queries of one environment: service instances, messages and subscriptions, the
    /// suspend/resume/terminate operations, message downloads and the query definitions of the
    /// data monitors. Every operation checks the caller's roles and licence first
    /// (ApiSecurityHelper) and then works through QueryBuilder, QueryExecution and the WMI
    /// service instance manager.
    /// </summary>
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class BizTalkQueryBusinessService
    {
        // Data access part written with the governance audit of message box operations (the
        // tracking queries write Constants.Tracking).
        private const string MessageBox = "MessageBox";

        /// <summary>
        /// The environment every call targets; it goes to the security check and to each manager,
        /// and the managers are created anew per call.
        /// </summary>
        private readonly BizTalkEnvironmentSetting setting;

        #region Constructor

        public BizTalkQueryBusinessService(BizTalkEnvironmentSetting setting)
        {
            this.setting = setting;
        }

        #endregion

        #region Queries

        public ExecuteServiceInstanceQueryResponse ExecuteServiceInstanceQuery(QueryRequest query, int maxMatches)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.ExecuteServiceInstanceQuery);
            var queryExecution = new QueryExecution(setting);

            // A missing descriptor list, or one with no group-by, takes the plain query. This
            // check also guarantees that CopyFilter below gets a non-null descriptor list.
            if (query.compositeFilter == null || query.compositeFilter.filterDescriptorCollection == null || !QueryExecution.IsGroupResultByPresentInFilter(query.compositeFilter))
            {
                return new ExecuteServiceInstanceQueryResponse { success = true, serviceInstances = queryExecution.ExecuteServiceInstanceQuery(query, maxMatches) };
            }

            // Group by: the summary of the groups, and the instances of the first group, whose values
            // replace the group-by descriptors in the filter handed back. The group-by query may add a
            // forced application grouping to query.compositeFilter, so it gets a copy of the caller's filter.
            CompositeFilter groupByFilter;
            XElement groupByResult = queryExecution.ExecuteGroupResultByQuery(query, maxMatches, CopyFilter(query.compositeFilter), out groupByFilter);
            var response = new ExecuteServiceInstanceQueryResponse { success = true, serviceInstancesAsXElement = groupByResult.ToString(), groupByFilter = groupByFilter };
            // While the returned filter still groups, only the XML summary is sent back. Once no
            // group-by remains, that group's instances are read using a fresh copy, so this query
            // cannot alter the groupByFilter in the response either.
            if (!QueryExecution.IsGroupResultByPresentInFilter(groupByFilter))
            {
                response.serviceInstances = queryExecution.ExecuteServiceInstanceQuery(new QueryRequest { queryType = query.queryType, compositeFilter = CopyFilter(groupByFilter), maxMatches = maxMatches }, maxMatches);
            }
            return response;
        }

        public GetServiceInstanceResponse GetServiceInstance(string serviceInstanceId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.GetServiceInstance);

            // One in-progress instance by its id, through the same access rules as the query.
            var query = new QueryRequest
            {
                queryType = QueryType.AllInProgressServiceInstances,
                maxMatches = 1,
                compositeFilter = new CompositeFilter
                {
                    filterDescriptorCollection = new FilterDescriptorCollection
                    {
                        new FilterDescriptor { member = PropertyAliases.ServiceInstanceID, memberType = FilterMemberType.String, filterOperator = FilterOperator.IsEqualTo, value = serviceInstanceId }
                    }
                }
            };
            // Passing 1 stops after the first row. An id with no in-progress match gives a null
            // serviceInstance while success stays true.
            var serviceInstances = new QueryExecution(setting).ExecuteServiceInstanceQuery(query, 1);
            return new GetServiceInstanceResponse { success = true, serviceInstance = serviceInstances.FirstOrDefault() };
        }

        public GetMessageInstancesForServiceInstanceIDResponse GetMessageInstancesForServiceInstanceID(Guid instanceId, string hostName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.GetMessageInstancesForServiceInstanceID);
            return new GetMessageInstancesForServiceInstanceIDResponse { success = true, messageInstances = new QueryExecution(setting).GetMessageInstancesForServiceInstanceID(instanceId, hostName) };
        }

        public ExecuteMessageInstanceQueryResponse ExecuteMessageInstanceQuery(QueryRequest query, int maxMatches)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.ExecuteMessageInstanceQuery);
            return new ExecuteMessageInstanceQueryResponse { success = true, messageInstances = new QueryExecution(setting).ExecuteMessageInstancesQuery(query, maxMatches) };
        }

        public GetSubscriptionsResponse GetSubscriptions(QueryRequest query, int maxMatches)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.GetSubscriptions);
            return new GetSubscriptionsResponse { success = true, subscriptionDetails = new QueryExecution(setting).GetSubscriptions(query, maxMatches) };
        }

        public GetSubscriptionFilterExpressionResponse GetSubscriptionFilterExpression(string msgBoxServer, string msgBoxDB, string predicateID)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.GetSubscriptionFilterExpression);
            return new GetSubscriptionFilterExpressionResponse { success = true, subscriptionExpressions = new QueryExecution(setting).GetSubscriptionFilterExpression(msgBoxServer, msgBoxDB, predicateID) };
        }

        public GetContextPropertiesResponse GetContextProperties(Guid messageId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.GetContextProperties);
            MessagePartNames partNames;
            MessageContextProperties contextProperties = new QueryExecution(setting).GetContextProperties(messageId, out partNames);
            return new GetContextPropertiesResponse { success = true, contextProperties = contextProperties, partNames = partNames };
        }

        public GetMessagePartResponse GetMessagePart(MessageViewAuditData auditData, Guid messageId, string partName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.GetMessagePart);
            // The part is read first, so a failed read throws before anything is audited.
            // auditData must not be null because its fields feed the audit; application and
            // comment are recorded as empty strings.
            MessagePart part = new QueryExecution(setting).GetMessagePart(messageId, partName);

            // The view is audited once the part has been read, as for tracked messages.
            new GovernanceHelper(setting).AuditServiceInstanceOperation(auditData.ServiceName, auditData.ServiceClass, auditData.StatusDisplayText, auditData.ServiceInstanceId, ServiceInstanceOperation.View, string.Empty, string.Empty, MessageBox);
            return new GetMessagePartResponse { success = true, part = part };
        }

        public GetServiceInstanceAuditDataResponse GetServiceInstanceAuditData(CompositeFilter filter, int rowPerPage, int pageNumber)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.GetServiceInstanceAuditData);
            // Paging values are passed through unchanged to the governance audit database.
            return new GetServiceInstanceAuditDataResponse { success = true, serviceInstanceAuditCollection = B360Database.GovernanceAuditDb.GetServiceInstanceAuditData(setting, filter, rowPerPage, pageNumber) };
        }

        /// <summary>
        /// Knowledge base articles for a service instance: the articles mapped to its error code
        /// whose tags all match it, the ones matching the most tags first; when only untagged
        /// articles match, the first of them (as for event log entries).
        /// </summary>
        public GetServiceInstanceKBArticlesResponse GetServiceInstanceKBArticles(ServiceInstance serviceInstance)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.GetServiceInstanceKBArticles);
            // Only tag rows whose SourceId equals the instance's ErrorCode, ignoring case, take
            // part. A null tag list is treated as no rows.
            var serviceInstanceTags = B360Database.KnowledgebaseDb.GetServiceInstanceTags();
            var importantRows = serviceInstanceTags == null
                ? new List<KBServiceInstanceTagType>()
                : serviceInstanceTags.Where(c => string.Equals(c.SourceId, serviceInstance.ErrorCode, StringComparison.OrdinalIgnoreCase)).ToList();

            if (importantRows.Any())
            {
                var kbTagMatch = new Dictionary<string, int>();
                foreach (var matchedRow in importantRows)
                {
                    int matchCount;
                    // Rows are scored in list order. A second row for the same article is ignored
                    // even if it would score higher, and a row ruled out by a mismatched tag adds
                    // nothing.
                    if (IsTagMatchPositive(serviceInstance, matchedRow, out matchCount) && !kbTagMatch.ContainsKey(matchedRow.ArticleId))
                    {
                        kbTagMatch.Add(matchedRow.ArticleId, matchCount);
                    }
                }

                var articleIds = new ArticleIds();
                // All is true for an empty dictionary, so this branch also runs when no row
                // passed, and then adds nothing. With scores A=0 and B=0, only the article of the
                // first passing row in importantRows is returned.
                if (kbTagMatch.All(q => q.Value.Equals(0)))
                {
                    var allTagMatchArticle = importantRows
                        .Where(a => kbTagMatch.ContainsKey(a.ArticleId))
                        .Select(a => new ArticleIdTitle { articleTitle = a.Title, articleId = a.ArticleId })
                        .ToList();
                    if (allTagMatchArticle.Any())
                    {
                        articleIds.Add(allTagMatchArticle.First());
                    }
                }
                else
                {
                    // Ties are all kept: scores A=2, B=2, C=1 return A and B, in the order
                    // kbTagMatch enumerates them. Each gets the title of its first row.
                    int maxTagMatch = kbTagMatch.Max(c => c.Value);
                    foreach (var keyValuePair in kbTagMatch.Where(c => c.Value == maxTagMatch))
                    {
                        var article = importantRows.First(a => a.ArticleId == keyValuePair.Key);
                        articleIds.Add(new ArticleIdTitle { articleTitle = article.Title, articleId = article.ArticleId });
                    }
                }

                // ArticleIds is only overwritten when something matched, so an unmatched instance
                // keeps the value it came in with. The same object, changed in place, is returned.
                if (articleIds.Any())
                {
                    serviceInstance.ArticleIds = articleIds;
                }
            }
            return new GetServiceInstanceKBArticlesResponse { success = true, serviceInstance = serviceInstance };
        }

        #endregion

        #region Service instance operations

        /// <summary>
        /// Suspends, resumes or terminates each instance through WMI and audits it with the comment.
        /// The first failure is thrown; the instances before it stay done.
        /// </summary>
        public ExecuteServiceInstanceOperationResponse ExecuteServiceInstanceOperation(ServiceInstances serviceInstances, ServiceInstanceOperation operation, string comment)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.ExecuteServiceInstanceOperation);
            var serviceInstanceManager = new WmiServiceInstance(setting);
            var governanceHelper = new GovernanceHelper(setting);

            // With no instances nothing runs and success is returned. An unknown operation throws
            // on the first instance, before any WMI call.
            foreach (ServiceInstance serviceInstance in serviceInstances)
            {
                switch (operation)
                {
                    case ServiceInstanceOperation.Resume:
                        serviceInstanceManager.ResumeInstance(serviceInstance.ServiceInstanceID);
                        break;
                    case ServiceInstanceOperation.Terminate:
                        serviceInstanceManager.TerminateInstance(serviceInstance.ServiceInstanceID);
                        break;
                    case ServiceInstanceOperation.Suspend:
                        serviceInstanceManager.SuspendInstance(serviceInstance.ServiceInstanceID);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("operation");
                }

                // The audit comes after the WMI call, so an instance whose call throws is not
                // audited. Unlike a message view, this audit records the instance's application
                // and the comment.
                governanceHelper.AuditServiceInstanceOperation(serviceInstance.ServiceName, serviceInstance.ServiceClass, serviceInstance.StatusDisplayText,
                    serviceInstance.ServiceInstanceID, operation, serviceInstance.Application, comment, MessageBox);
            }

            return new ExecuteServiceInstanceOperationResponse { success = true };
        }

        #endregion

        #region Data monitor query definitions

        public GetQueryDefinitionListResponse sys_df_GetQueryList()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.sys_df_GetQueryList);
            return new GetQueryDefinitionListResponse { success = true, queryDefinitionList = new QueryBuilder(setting).GetQueryDefinitionCollection() };
        }

        public GetPropertyListForQueryResponse sys_df_GetPropertyListForQuery(QueryType queryType)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.sys_df_GetPropertyListForQuery);
            return new GetPropertyListForQueryResponse { success = true, propertyInfoList = new QueryBuilder(setting).GetPropertyListForQuery(queryType) };
        }

        /// <summary>
        /// isDataMonitoring lists every service name, not only those of the user's applications.
        /// </summary>
        public GetValueListForPropertyResponse sys_df_GetValueListForProperty(QueryType queryType, string propertyName, bool isDataMonitoring = false)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.sys_df_GetValueListForProperty);
            return new GetValueListForPropertyResponse
            {
                success = true,
                propertyName = propertyName,
                valueList = new QueryBuilder(setting).GetValueListForProperty(queryType, propertyName, isDataMonitoring)
            };
        }

        #endregion

        #region Downloads

        public DownloadMessageInstanceMessagesResponse DownloadMessageInstanceMessages(DownloadMessageInstanceRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.DownloadMessageInstanceMessages);
            var serviceInstanceManager = new WmiServiceInstance(setting);
            // Items are put in folders by message instance id. This save always reports true, so
            // an item ends up either "Downloaded" or carrying the message of the exception it
            // threw.
            string downloadLink = Download(request.downLoadType, request.emailAddresses, request.downloadMessageInstances, item => item.messageInstanceId,
                (item, folder) => { serviceInstanceManager.SaveToFileMessageInstanceMessages(folder, item.messageInstanceId, item.serviceInstanceId); return true; },
                (item, success, description) => { item.isDownloadSuccess = success; item.description = description; });
            return new DownloadMessageInstanceMessagesResponse { success = true, downloadMessageInstances = request.downloadMessageInstances, downloadLink = downloadLink };
        }

        public DownloadTrackedMessageInstanceMessagesResponse DownloadTrackedMessageInstanceMessages(DownloadMessageInstanceRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.DownloadTrackedMessageInstanceMessages);
            var serviceInstanceManager = new WmiServiceInstance(setting);
            // Same flow as the message box download above, but the messages come from tracking
            // through the WMI manager.
            string downloadLink = Download(request.downLoadType, request.emailAddresses, request.downloadMessageInstances, item => item.messageInstanceId,
                (item, folder) => { serviceInstanceManager.SaveToFileTrackedMessageInstanceMessages(folder, item.messageInstanceId, item.serviceInstanceId); return true; },
                (item, success, description) => { item.isDownloadSuccess = success; item.description = description; });
            return new DownloadTrackedMessageInstanceMessagesResponse { success = true, downloadMessageInstances = request.downloadMessageInstances, downloadLink = downloadLink };
        }

        public DownloadServiceInstanceMessagesResponse DownloadServiceInstanceMessages(DownloadServiceInstanceRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.DownloadServiceInstanceMessages);
            var queryExecution = new QueryExecution(setting);
            // Folders are named by service instance id, and messages are saved through
            // QueryExecution using the item's host name instead of WMI.
            string downloadLink = Download(request.downLoadType, request.emailAddresses, request.downloadServiceInstances, item => item.serviceInstanceId,
                (item, folder) => { queryExecution.SaveToFolderServiceInstanceMessages(folder, item.serviceInstanceId, item.hostName); return true; },
                (item, success, description) => { item.isDownloadSuccess = success; item.description = description; });
            return new DownloadServiceInstanceMessagesResponse { success = true, downloadServiceInstances = request.downloadServiceInstances, downloadLink = downloadLink };
        }

        public DownloadSubscriptionMessageResponse DownloadSubscriptionMessages(DownloadSubscriptionRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.DownloadSubscriptionMessages);
            var queryExecution = new QueryExecution(setting);
            // Only this download passes on the save's own result, so a false from
            // SaveToFolderSubscriptionMessages records "No messages found" for that item.
            string downloadLink = Download(request.downLoadType, request.emailAddresses, request.downloadSubscriptions, item => item.serviceInstanceId,
                (item, folder) => queryExecution.SaveToFolderSubscriptionMessages(folder, item.serviceInstanceId, item.hostName),
                (item, success, description) => { item.isDownloadSuccess = success; item.description = description; });
            return new DownloadSubscriptionMessageResponse { success = true, downloadSubscriptions = request.downloadSubscriptions, downloadLink = downloadLink };
        }

        /// <summary>
        /// Saves the messages of each item into its own folder (named by the item's id) under a new
        /// download folder, zips that folder, and hands the zip on: as a download link (File), as a
        /// mail attachment to emailAddresses (Email), or copied to the configured server download
        /// path, which is returned (ServerDownload). Each item records its own outcome; an item
        /// whose save fails or finds no message is left out of the zip.
        /// </summary>
        private string Download<T>(DownloadType downloadType, string emailAddresses, IEnumerable<T> items, Func<T, string> folderName,
            Func<T, string, bool> save, Action<T, bool, string> setOutcome)
        {
            string downloadUrl;
            string zipFilePath;
            // A new GUID-named folder per call keeps concurrent downloads apart; zipFilePath and
            // downloadUrl point at the zip still to be made.
            string folderPath = CreateDownloadDirectory(out zipFilePath, out downloadUrl);

            // A null item list counts as empty, so the zip is still built from the empty folder
            // and delivered.
            foreach (T item in items ?? Enumerable.Empty<T>())
            {
                try
                {
                    string itemFolder = Path.Combine(folderPath, folderName(item));
                    Directory.CreateDirectory(itemFolder);
                    // The WMI SaveToFile calls take the folder as a prefix, so it ends with a separator.
                    bool saved = save(item, string.Format("{0}\\", itemFolder));
                    setOutcome(item, saved, saved ? "Downloaded" : "No messages found");
                }
                catch (Exception ex)
                {
                    // The failure is recorded on the item with the exception's message and the
                    // loop moves on, so one bad item does not stop the rest.
                    setOutcome(item, false, ex.Message);
                }
            }

            // The zip is made only after every item has been tried, so it holds whatever each save
            // wrote.
            ZipHelper.ZipFolder(zipFilePath, folderPath);

            switch (downloadType)
            {
                case DownloadType.Email:
                    // E-mail delivery returns an empty link. An SMTP exception reaches the caller
                    // after the items have already been saved and zipped.
                    SendZipByEmail(zipFilePath, emailAddresses);
                    return string.Empty;
                case DownloadType.ServerDownload:
                    string serverDownloadLocation = B360Database.AdminDb.GetServerDownloadPath();
                    // The Trim check also rejects a path made only of whitespace.
                    if (string.IsNullOrEmpty(serverDownloadLocation) || string.IsNullOrEmpty(serverDownloadLocation.Trim()))
                    {
                        throw new Exception("Server download location is not configured, please configure it via Settings>System Settings screen.");
                    }
                    // Each environment gets its own subfolder, named after it with spaces removed
                    // ("Test Env" gives "TestEnv"). The copy overwrites a zip of the same name,
                    // and the full server path goes back as the link.
                    string environmentDownloadLocation = Path.Combine(serverDownloadLocation, setting.name.Replace(" ", ""));
                    Directory.CreateDirectory(environmentDownloadLocation);
                    string serverFile = Path.Combine(environmentDownloadLocation, Path.GetFileName(zipFilePath));
                    File.Copy(zipFilePath, serverFile, true);
                    return serverFile;
                default:
                    // File, or any other download type, returns the URL, which is empty when there
                    // was no REST request context.
                    return downloadUrl;
            }
        }

        /// <summary>
        /// A new folder under the web application's Download\ServiceInstances folder, the path of its
        /// zip beside it, and the zip's URL when called within a REST request (else empty).
        /// </summary>
        private static string CreateDownloadDirectory(out string zipFilePath, out string downloadUrl)
        {
            // Outside a hosted web application AppDomainAppPath is null, so the process base
            // directory is used.
            string dir = HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory;
            string newDirectoryIdentifier = Guid.NewGuid().ToString();
            string folderPath = Path.Combine(dir, "Download\\ServiceInstances", newDirectoryIdentifier);
            zipFilePath = Path.Combine(dir, "Download\\ServiceInstances", newDirectoryIdentifier + ".zip");
            Directory.CreateDirectory(folderPath);

            downloadUrl = string.Empty;
            if (WebOperationContext.Current != null)
            {
                // The link starts from the request's base URI with the service's own path cut out,
                // leaving the application root. Path.Combine then joins the same relative folder
                // and the zip name onto it.
                var uri = WebOperationContext.Current.IncomingRequest.UriTemplateMatch.BaseUri.AbsoluteUri;
                uri = uri.Replace("Services.REST/BizTalkQueryService.svc", "");
                downloadUrl = Path.Combine(uri, "Download\\ServiceInstances", newDirectoryIdentifier + ".zip");
            }
            return folderPath;
        }

        /// <summary>
        /// Mails the zip through the configured SMTP server, from its admin address, to the
        /// addresses given (separated by ';' or ',').
        /// </summary>
        internal static void SendZipByEmail(string zipFilePath, string emailAddresses)
        {
            // The stored SMTP setting is decrypted before use. A missing, disabled or incomplete
            // setting throws, and by then the zip already exists.
            var smtpSetting = (SMTPSetting)RenreTroCryptoGraphyHandler.DecryptServerObject(B360Database.AdminDb.GetSMTPSetting());
            if (smtpSetting == null || smtpSetting.isDisabled || string.IsNullOrEmpty(smtpSetting.serverName) || string.IsNullOrEmpty(smtpSetting.adminEmailAddress))
            {
                throw new Exception("SMTP is not configured, please configure it via Settings>Alarms screen.");
            }

            using (var client = AlertBusinessService.CreateSmtpClient(smtpSetting))
            using (var message = new MailMessage { From = new MailAddress(smtpSetting.adminEmailAddress), Subject = "RenreTro message download", Body = "The downloaded messages are attached." })
            {
                // The list is split on ';' and ',' and each piece trimmed, dropping empty pieces:
                // "one; two,,three" gives three recipients.
                foreach (string address in (emailAddresses ?? string.Empty).Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    message.To.Add(address.Trim());
                }
                // Disposing the message at the end of the using block also disposes the
                // attachment, which releases the zip file.
                message.Attachments.Add(new Attachment(zipFilePath));
                client.Send(message);
            }
        }

        #endregion

        #region Private helpers

        /// <summary>
        /// A copy of the filter with its own descriptor list, so descriptors added or removed by the
        /// query execution do not change the caller's filter.
        /// </summary>
        private static CompositeFilter CopyFilter(CompositeFilter filter)
        {
            // AddRange needs a non-null descriptor list. Only the list is new; the descriptors and
            // nested filters are the same objects as in the original.
            var descriptors = new FilterDescriptorCollection();
            descriptors.AddRange(filter.filterDescriptorCollection);
            return new CompositeFilter
            {
                compositeFilterCollection = filter.compositeFilterCollection,
                compositeFilterLogicalOperator = filter.compositeFilterLogicalOperator,
                filterDescriptorCollection = descriptors
            };
        }

        /// <summary>
        /// An empty tag matches anything and does not count; a set tag must equal the instance's value
        /// (ignoring case) and counts one, the error text token being looked for inside the error
        /// description. Any set tag that does not match rules the article out.
        /// </summary>
        private bool IsTagMatchPositive(ServiceInstance serviceInstance, KBServiceInstanceTagType matchedRow, out int matchCount)
        {
            matchCount = 0;
            var tags = new[]
            {
                Tuple.Create(matchedRow.EnvironmentId, setting.id),
                Tuple.Create(matchedRow.ServiceName, serviceInstance.ServiceName),
                Tuple.Create(matchedRow.ServiceClass, serviceInstance.ServiceClass),
                Tuple.Create(matchedRow.ServiceStatus, serviceInstance.StatusDisplayText),
                Tuple.Create(matchedRow.ApplicationName, serviceInstance.Application),
                Tuple.Create(matchedRow.HostName, serviceInstance.HostName),
                Tuple.Create(matchedRow.Adapter, serviceInstance.Adapter),
                Tuple.Create(matchedRow.URI, serviceInstance.URI)
            };

            foreach (var tag in tags)
            {
                if (string.IsNullOrEmpty(tag.Item1))
                {
                    continue;
                }
                // A null instance value never equals a set tag, so it rules the row out. Tags
                // ServiceName and HostName that both equal the instance's values give a count of
                // 2.
                if (string.Compare(tag.Item2, tag.Item1, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    return false;
                }
                matchCount++;
            }

            if (!string.IsNullOrEmpty(matchedRow.ErrorTextToken))
            {
                // The token is looked for ignoring case: a row with token "timeout" matches the
                // description "Timeout expired" and adds 1. An instance with no error description
                // is ruled out.
                if (string.IsNullOrEmpty(serviceInstance.ErrorDescription) || !serviceInstance.ErrorDescription.ToLower().Contains(matchedRow.ErrorTextToken.ToLower()))
                {
                    return false;
                }
                matchCount++;
            }
            return true;
        }

        #endregion
    }
}
