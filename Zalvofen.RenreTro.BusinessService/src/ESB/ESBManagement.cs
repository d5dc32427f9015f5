/*
 * Carries out ESB exception portal actions for one BizTalk environment. Each action gets the
 * environment's exception database through GetEsbExceptionDb, which stops early when no connection
 * string is set. It then loads the affected messages, does the work and writes one audit row per
 * message through Audit. A resubmit posts the content over HTTP and stores the outcome on the
 * message before auditing it. A download writes message content into a folder for that call, zips
 * it, and either returns a link or mails the zip. A delete audits every message of a fault before
 * removing it, while the fault and its messages can still be read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using System.Text;
using System.Web;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.ESB
{
    /// <summary>
    /// ESB exception portal operations behind Main.Rest.ESBManagementBusinessService: the fault lookups of
    /// Main.ESBManagementBusinessService, plus viewing, resubmitting, downloading and deleting faulted messages
    /// (each recorded through usp_insert_AuditLog against the acting user) and the audit query.
    /// </summary>
    public class ESBManagement : ESBManagementBusinessService
    {
        /// <summary>
        /// Thrown by GetEsbExceptionDb and tells the user where to set the connection.
        /// </summary>
        const string cConnectionToESBPortalDatabaseNotConfigured = "Connection to ESB Portal Database is not configured. Use Settings>ESB Exception Portal>Config";
        /// <summary>
        /// Action name for download audit rows, used alongside the ActionName values.
        /// </summary>
        const string cDownload = "Download";
        /// <summary>
        /// Its id picks the exception database and is also written as the environment on every
        /// audit row.
        /// </summary>
        readonly BizTalkEnvironmentSetting environmentSetting;

        public ESBManagement(BizTalkEnvironmentSetting settings) : base(settings)
        {
            environmentSetting = settings;
        }

        /// <summary>
        /// Throws when the connection string is null or empty, so the public actions fail before
        /// any lookup or file and HTTP work.
        /// </summary>
        EsbExceptionDb GetEsbExceptionDb()
        {
            var esbExceptionDb = new EsbExceptionDb(environmentSetting.id);
            if (string.IsNullOrEmpty(esbExceptionDb.ESBExceptionDbConnectionString))
                throw new Exception(cConnectionToESBPortalDatabaseNotConfigured);
            return esbExceptionDb;
        }

        static string FullUserName(string domainName, string userName)
        {
            return string.IsNullOrEmpty(domainName) ? userName : domainName + "\\" + userName;
        }

        void Audit(EsbExceptionDb esbExceptionDb, ESBMessage message, string actionName, string resubmitCode, string resubmitMessage,
            string resubmitUrl, string messageContent, string domainName, string userName, string actionType, string comments)
        {
            // The fault is fetched only when the message has a fault id, and it supplies the
            // application and service name columns. Without it, both are written as null.
            ESBFault fault = string.IsNullOrEmpty(message.faultID) ? null : esbExceptionDb.GetESBFault(message.faultID);
            esbExceptionDb.InsertAuditLog(message.messageID, message.faultID, actionName, resubmitCode, resubmitMessage, resubmitUrl,
                message.contentType, message.messageName, messageContent, FullUserName(domainName, userName), environmentSetting.id,
                fault == null ? null : fault.application, fault == null ? null : fault.serviceName, actionType, comments);
        }

        /// <summary>
        /// The message content, with the view recorded against the user.
        /// </summary>
        public GetESBFaultMessageContentResponse GetESBFaultMessageContent(string messageId, string domainName, string userName)
        {
            // Calls the base overload that takes only the message id to load the content.
            GetESBFaultMessageContentResponse response = GetESBFaultMessageContent(messageId);
            // A view is audited only when content was found and the message itself still exists.
            // Otherwise the response is returned with no audit row.
            if (response.messagePart != null)
            {
                var esbExceptionDb = new EsbExceptionDb(environmentSetting.id);
                ESBMessage message = esbExceptionDb.GetESBMessage(null, messageId);
                if (message != null)
                    Audit(esbExceptionDb, message, ActionName.View, null, null, null, null, domainName, userName, null, null);
            }
            return response;
        }

        /// <summary>
        /// Posts the message (or the edited content in the request) to the request's resubmit URL, else the
        /// message's RoutingUrl, then stores the outcome on the message and in the audit log.
        /// </summary>
        public ResubmitSingleMessageResponse ResubmitSingleMessage(ResubmitSingleMessageRequest request, string domainName, string userName)
        {
            EsbExceptionDb esbExceptionDb = GetEsbExceptionDb();
            // An empty fault id is passed as null, so the message is looked up by its message id
            // alone.
            ESBMessage message = esbExceptionDb.GetESBMessage(string.IsNullOrEmpty(request.faultId) ? null : request.faultId, request.messageId);
            if (message == null)
                throw new Exception(string.Format("Message {0} was not found in the ESB exception database", request.messageId));
            // Stops a second resubmission once CanResubmitMessage reports that the message may not
            // be sent again.
            if (!esbExceptionDb.CanResubmitMessage(message.messageID))
                throw new Exception(string.Format("Message {0} has already been resubmitted successfully", message.messageID));

            // The URL in the request wins over the stored one. With no request URL, RoutingUrl is
            // used, and with neither the call throws before anything is sent.
            string resubmitUrl = string.IsNullOrEmpty(request.resubmitUrl) ? message.routingUrl : request.resubmitUrl;
            if (string.IsNullOrEmpty(resubmitUrl))
                throw new Exception(string.Format("Message {0} has no resubmit URL", message.messageID));
            // Edited content in the request replaces the stored content. This chosen text is what
            // gets posted and what the audit row records.
            string content = string.IsNullOrEmpty(request.messageData) ? message.messageData : request.messageData;

            bool resubmitted;
            string resubmitCode;
            string resubmitMessage;
            try
            {
                var webRequest = (HttpWebRequest)WebRequest.Create(resubmitUrl);
                webRequest.Method = "POST";
                webRequest.ContentType = string.IsNullOrEmpty(message.contentType) ? "text/xml" : message.contentType;
                // The request authenticates with the Windows credentials of the service process.
                webRequest.UseDefaultCredentials = true;
                // Null content is posted as an empty body.
                byte[] body = Encoding.UTF8.GetBytes(content ?? string.Empty);
                using (Stream stream = webRequest.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
                // HttpWebRequest throws a WebException for error statuses, so this block runs only
                // for non-error responses, such as 200.
                using (var webResponse = (HttpWebResponse)webRequest.GetResponse())
                {
                    // Stored as a numeric string, for example "200".
                    resubmitCode = ((int)webResponse.StatusCode).ToString();
                    resubmitMessage = webResponse.StatusDescription;
                }
                resubmitted = true;
            }
            catch (WebException ex)
            {
                var webResponse = ex.Response as HttpWebResponse;
                // A server response gives its numeric status, for example "500". A failure with no
                // response, such as a refused connection, gives the WebExceptionStatus name, for
                // example "ConnectFailure". Other exception types are not caught, so no status
                // update or audit follows them.
                resubmitCode = webResponse != null ? ((int)webResponse.StatusCode).ToString() : ex.Status.ToString();
                resubmitMessage = ex.Message;
                resubmitted = false;
            }

            // The message is marked as resubmitted whatever the outcome. The third argument
            // records whether the post succeeded.
            esbExceptionDb.UpdateMessageResubmitStatus(message.messageID, true, resubmitted);
            Audit(esbExceptionDb, message, resubmitted ? ActionName.SuccessfulResubmit : ActionName.UnsuccessfulResubmit, resubmitCode, resubmitMessage,
                resubmitUrl, content, domainName, userName, request.actionType, request.comments);

            // Errors are filled only on failure, and they carry the HTTP or transport message.
            return new ResubmitSingleMessageResponse()
            {
                success = resubmitted,
                resubmitCode = resubmitCode,
                resubmitMessage = resubmitMessage,
                errors = resubmitted ? null : ErrorsWarningsHelper.CreateBaseErrors(resubmitMessage)
            };
        }

        /// <summary>
        /// Zips one message's content and returns its link, or mails it to emailAddresses when sendEmail is set.
        /// </summary>
        public DownloadESBMessageResponse DownloadESBMessage(string environmentId, string messageId, bool sendEmail, string emailAddresses, string domainName, string userName)
        {
            EsbExceptionDb esbExceptionDb = GetEsbExceptionDb();
            ESBMessage message = esbExceptionDb.GetESBMessage(null, messageId);
            if (message == null)
                throw new Exception(string.Format("Message {0} was not found in the ESB exception database", messageId));

            // The link is empty when the zip is mailed. If zipping or mailing throws, no audit row
            // is written.
            string downloadLink = Download(new[] { message }, sendEmail, emailAddresses);
            Audit(esbExceptionDb, message, cDownload, null, null, null, null, domainName, userName, null, null);
            return new DownloadESBMessageResponse() { success = true, downloadLink = downloadLink };
        }

        /// <summary>
        /// Zips the content of every message of the given faults, one folder per fault, and returns its link.
        /// </summary>
        public DownloadESBMessagesInFaultResponse DownloadESBMessagesInFault(DownloadESBMessagesInFaultRequest request, string domainName, string userName)
        {
            EsbExceptionDb esbExceptionDb = GetEsbExceptionDb();
            // Messages that no longer exist are skipped, so they are not zipped and not audited.
            List<ESBMessage> messages = GetFaultMessages(esbExceptionDb, request.faultIds);

            // This path never mails. An empty fault list still produces a zip of an empty folder,
            // with no audit rows.
            string downloadLink = Download(messages, false, null);
            foreach (ESBMessage message in messages)
            {
                Audit(esbExceptionDb, message, cDownload, null, null, null, null, domainName, userName, null, null);
            }
            return new DownloadESBMessagesInFaultResponse() { success = true, downloadLink = downloadLink };
        }

        /// <summary>
        /// Records a delete for each message of each fault, then deletes the fault with its messages.
        /// </summary>
        public DeleteESBFaultResponse DeleteESBFault(StringList faultIds, string domainName, string userName, string actionType, string comments)
        {
            EsbExceptionDb esbExceptionDb = GetEsbExceptionDb();
            // A null list is treated as empty and still reports success.
            foreach (string faultId in faultIds ?? new StringList())
            {
                // Audit rows are written before the delete, while Audit can still read the message
                // and its fault details.
                foreach (ESBMessage message in GetFaultMessages(esbExceptionDb, new[] { faultId }))
                {
                    Audit(esbExceptionDb, message, ActionName.Delete, null, null, null, null, domainName, userName, actionType, comments);
                }
                esbExceptionDb.DeleteESBFault(faultId);
            }
            return new DeleteESBFaultResponse() { success = true };
        }

        /// <summary>
        /// A page of the ESB exception audit records kept in the RenreTro database.
        /// </summary>
        public GetESBAuditDataResponse GetESBAuditData(CompositeFilter filter, int rowPerPage, int pageNumber)
        {
            // The filter and paging values go unchanged to GovernanceAuditDb, and success is
            // always true.
            return new GetESBAuditDataResponse()
            {
                success = true,
                esbAuditLogs = new B360Database.GovernanceAuditDb().GetESBAuditData(filter, rowPerPage, pageNumber)
            };
        }

        /// <summary>
        /// Gathers messages fault by fault, in the order their instances come back. A null instance
        /// list counts as empty and missing messages are skipped. A fault id listed twice adds its
        /// messages twice.
        /// </summary>
        static List<ESBMessage> GetFaultMessages(EsbExceptionDb esbExceptionDb, IEnumerable<string> faultIds)
        {
            var messages = new List<ESBMessage>();
            foreach (string faultId in faultIds ?? Enumerable.Empty<string>())
            {
                foreach (ESBFaultMessageInstance instance in esbExceptionDb.GetESBFaultMessageInstances(faultId) ?? new ESBFaultMessageInstances())
                {
                    ESBMessage message = esbExceptionDb.GetESBMessage(faultId, instance.messageId);
                    if (message != null)
                        messages.Add(message);
                }
            }
            return messages;
        }

        /// <summary>
        /// Writes each message's content to a folder per fault under the web application's Download\ESB folder,
        /// zips it, and returns the zip's link (empty outside a REST request), or mails the zip instead.
        /// </summary>
        static string Download(IEnumerable<ESBMessage> messages, bool sendEmail, string emailAddresses)
        {
            // HttpRuntime.AppDomainAppPath is null outside ASP.NET hosting, so the AppDomain base
            // directory is used instead.
            string directory = Path.Combine(HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory, "Download", "ESB");
            // A new GUID per call keeps the folders and zips of concurrent downloads apart.
            string identifier = Guid.NewGuid().ToString();
            string folderPath = Path.Combine(directory, identifier);
            string zipFilePath = Path.Combine(directory, identifier + ".zip");
            Directory.CreateDirectory(folderPath);

            foreach (ESBMessage message in messages)
            {
                // Messages of the same fault share a folder. Two messages with the same id in one
                // fault write to the same file, and the later one wins.
                string faultFolder = Path.Combine(folderPath, message.faultID);
                Directory.CreateDirectory(faultFolder);
                // Only the exact value "text/xml" gives .xml. For example, "application/xml" gives
                // .txt.
                string extension = message.contentType == "text/xml" ? ".xml" : ".txt";
                File.WriteAllText(Path.Combine(faultFolder, message.messageID + extension), message.messageData ?? string.Empty, Encoding.UTF8);
            }
            ZipHelper.ZipFolder(zipFilePath, folderPath);

            if (sendEmail)
            {
                BizTalkQueryBusinessService.SendZipByEmail(zipFilePath, emailAddresses);
                // When mailing, no link is returned.
                return string.Empty;
            }
            // Without a WCF web operation context there is no request URL to build from, so the
            // link is empty.
            if (WebOperationContext.Current == null)
                return string.Empty;
            // Removes the service path from the request's base URI so the link points to the
            // application root. From there, Download/ESB matches the folder the zip was written
            // to.
            string baseUrl = WebOperationContext.Current.IncomingRequest.UriTemplateMatch.BaseUri.AbsoluteUri
                .Replace("Services.REST/ESBManagementService.svc", "");
            return string.Format("{0}Download/ESB/{1}.zip", baseUrl, identifier);
        }
    }
}
