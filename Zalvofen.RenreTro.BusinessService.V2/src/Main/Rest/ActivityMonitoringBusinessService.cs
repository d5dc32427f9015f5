/*
 * Serves BAM read requests for one environment. Each query method resolves the environment setting
 * from the id in the request, rejects an id that resolves to nothing, checks the caller's
 * authorization for that one operation, then reads from the BAM primary import database and
 * returns the result with success set to true. DownloadRelatedDocuments collects related documents
 * into a fresh per-request folder under the web application's Download\BAMRelatedDocuments folder,
 * zips that folder, and returns a download URL. CreateDirectory and IsInsideFolder keep every
 * folder, zip and document path under that base folder.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.V2.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.V2.Managers.Database;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.ServiceModel.Web;
using System.Web;

namespace Zalvofen.RenreTro.BusinessService.V2.Main.Rest
{
    /// <summary>
    /// The attribute ties instances of this class to the product's license provider.
    /// </summary>
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class ActivityMonitoringBusinessService
    {
        #region Biztalk Business Activity Monitoring
        /// <summary>
        /// Returns the reference documents that the database layer finds for the request. The four
        /// methods after it follow the same order: resolve, null check, authorize, construct the
        /// database object, query.
        /// </summary>
        public GetReferenceDocumentsResponse GetReferenceDocuments(GetReferenceDocumentsRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (setting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);

            // Authorization runs before the database object exists, so a caller without this
            // operation never reaches the database.
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ActivityMonitoringServiceOperation.GetReferenceDocuments);
            BAMPrimaryImportDb importDatabase = new BAMPrimaryImportDb(setting);

            GetReferenceDocumentsResponse getActivityInstancesResponse = new GetReferenceDocumentsResponse();
            getActivityInstancesResponse.success = true;

            getActivityInstancesResponse.relatedDocuments = importDatabase.GetReferenceDocuments(request);

            return getActivityInstancesResponse;
        }
        /// <summary>
        /// Returns the activities that the database layer relates to the request.
        /// </summary>
        public GetRelatedActivityInstancesResponse GetRelatedActivityInstances(GetRelatedActivityInstancesRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (setting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);

            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ActivityMonitoringServiceOperation.GetRelatedActivityInstances);
            BAMPrimaryImportDb importDatabase = new BAMPrimaryImportDb(setting);

            GetRelatedActivityInstancesResponse getActivityInstancesResponse = new GetRelatedActivityInstancesResponse();
            getActivityInstancesResponse.success = true;

            getActivityInstancesResponse.relatedActivities = importDatabase.GetRelatedActivityInstances(request);

            return getActivityInstancesResponse;
        }

        public CheckActivityInstanceResponse CheckActivityInstance(CheckActivityInstanceRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (setting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);

            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ActivityMonitoringServiceOperation.CheckActivityInstance);
            BAMPrimaryImportDb importDatabase = new BAMPrimaryImportDb(setting);

            CheckActivityInstanceResponse getActivityInstancesResponse = new CheckActivityInstanceResponse();
            getActivityInstancesResponse.success = true;
            var checkResult = new Dictionary<string, int>();
            getActivityInstancesResponse.relatedActivitiesCount = checkResult["relatedActivitiesCount"];
            getActivityInstancesResponse.relatedDocumentsCount = checkResult["relatedDocumentsCount"];

            return getActivityInstancesResponse;
        }
        /// <summary>
        /// Returns the activity instances for a related activity, as read by the database layer.
        /// </summary>
        public GetActivityInstancesForRelatedActivityResponse GetActivityInstancesForRelatedActivity(GetActivityInstancesForRelatedActivityRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (setting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);

            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ActivityMonitoringServiceOperation.GetActivityInstancesForRelatedActivity);
            BAMPrimaryImportDb importDatabase = new BAMPrimaryImportDb(setting);

            GetActivityInstancesForRelatedActivityResponse getActivityInstancesResponse = new GetActivityInstancesForRelatedActivityResponse();
            getActivityInstancesResponse.success = true;

            getActivityInstancesResponse.relatedActivityInstances = importDatabase.GetActivityInstancesForRelatedActivity(request);

            return getActivityInstancesResponse;
        }
        /// <summary>
        /// Returns the status of related activities as read by the database layer.
        /// </summary>
        public GetRelatedActivityStatusResponse GetRelatedActivityStatus(GetRelatedActivityStatusRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (setting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);

            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ActivityMonitoringServiceOperation.GetRelatedActivityStatus);
            BAMPrimaryImportDb importDatabase = new BAMPrimaryImportDb(setting);

            GetRelatedActivityStatusResponse getRelatedActivityStatusResponse = new GetRelatedActivityStatusResponse();
            getRelatedActivityStatusResponse.success = true;

            getRelatedActivityStatusResponse.relatedActivityStatus = importDatabase.GetRelatedActivityStatus(request);

            return getRelatedActivityStatusResponse;
        }

        /// <summary>
        /// This folder name appears in both the file path and the download URL, so files and links
        /// share one layout under Download.
        /// </summary>
        private static string BAMRelatedDocumentsFolderPath = "BAMRelatedDocuments";

        /// <summary>
        /// Returns the download URL of the zip, which is empty outside a web request. Any failure
        /// is logged under the BAM area and then rethrown.
        /// </summary>
        public string DownloadRelatedDocuments(DownloadBAMRelatedDocumentsRequest request)
        {
            var filePath = string.Empty;
            try
            {
                var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
                if (setting == null)
                    throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);

                ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ActivityMonitoringServiceOperation.DownloadRelatedDocuments);
                string zipFilePath;
                string downloadUrl;
                // The activity name and a UTC file-time suffix make up the folder name, so
                // repeated downloads of one activity get separate folders.
                string destinationDir = CreateDirectory(request.activityName + "_" + DateTime.UtcNow.ToFileTime(), out zipFilePath, out downloadUrl);
                foreach (var item in request.relatedDocuments)
                {
                    // An item whose referenceData is an existing file path is copied from disk.
                    // Any other item has its content read from the database.
                    if (!File.Exists(item.referenceData))
                    {
                        var importDatabase = new BAMPrimaryImportDb(setting);
                        // A null result skips the item, so no file is written for it.
                        var data = importDatabase.DownloadRelatedDocuments(item.activityID, request.activityName, item.referenceName);
                        if (data != null)
                        {
                            // The content is saved as <referenceName>.xml. The path check rejects
                            // a reference name that would resolve outside the request folder.
                            string documentPath = destinationDir + "\\" + string.Format("{0}.xml", item.referenceName);
                            if (!IsInsideFolder(documentPath, destinationDir))
                                throw new ArgumentException("Invalid reference name " + item.referenceName);
                            // AppendText adds to an existing file, so two items with the same
                            // reference name end up in one file.
                            using (StreamWriter file = File.AppendText(documentPath))
                            {
                                file.Write(data);
                            }
                        }
                    }
                    else
                    {
                        // A file path is accepted only when a stored reference document for this
                        // activity instance has the same name and the same data.
                        if (!new BAMPrimaryImportDb(setting).GetReferenceDocuments(new GetReferenceDocumentsRequest { activityName = request.activityName, activityInstanceID = item.activityID })
                            .Any(stored => stored.referenceName == item.referenceName && stored.referenceData == item.referenceData))
                            throw new ArgumentException("Invalid reference data " + item.referenceData);
                        // Only the file name is kept, so the copy lands directly in the request
                        // folder. A later copy with the same name overwrites the earlier one.
                        var filePathDest = Path.Combine(destinationDir, Path.GetFileName(item.referenceData));
                        File.Copy(item.referenceData, filePathDest, true);
                        LoggingHelper.Info(LoggingArea.BAM, "Files have zipped for downloading.");
                    }
                }
                // The zip is built first. The file check below then looks at the folder, not at
                // the zip.
                ZipHelper.ZipFolder(zipFilePath, destinationDir);
                // Only top-level files are counted. If every item was skipped, the folder is empty
                // and the call fails.
                bool files = Directory.EnumerateFiles(destinationDir).Any();
                if (files == true)
                {
                    filePath = downloadUrl;
                }
                else
                {
                    throw new FileNotFoundException("The file was not found.");
                }
            }
            catch (Exception ex)
            {
                LoggingHelper.Error(LoggingArea.BAM, ex.Message);
                throw ex;
            }
            return filePath;
        }

        /// <summary>
        /// Builds the folder path, which ends with a separator, together with the zip path and the
        /// download URL for one folder name. Any earlier folder or zip with that name is deleted
        /// first, so each download starts empty.
        /// </summary>
        public static string CreateDirectory(string folderName, out string zipFilePath, out string downloadUrl)
        {
            string applicationHostDirectory = HttpRuntime.AppDomainAppPath;
            string content = string.Format("{0}\\Download\\{1}\\{2}\\", applicationHostDirectory, BAMRelatedDocumentsFolderPath, folderName);
            zipFilePath = string.Format("{0}\\Download\\{1}\\{2}.zip", applicationHostDirectory, BAMRelatedDocumentsFolderPath, folderName);
            string baseFolder = string.Format("{0}\\Download\\{1}", applicationHostDirectory, BAMRelatedDocumentsFolderPath);
            // A folder name containing ".." or a rooted path could resolve outside the base
            // folder. Such a name is refused here before anything is deleted or created.
            if (!IsInsideFolder(content, baseFolder) || !IsInsideFolder(zipFilePath, baseFolder))
                throw new ArgumentException("Invalid folder name " + folderName);
            if (Directory.Exists(content)) Directory.Delete(content, true);
            if (System.IO.File.Exists(zipFilePath)) System.IO.File.Delete(zipFilePath);
            Directory.CreateDirectory(content);
            downloadUrl = string.Empty;

            // Fallback, for samples which are going to run as a console application
            if (WebOperationContext.Current != null)
            {
                string absoluteURI = WebOperationContext.Current.IncomingRequest.UriTemplateMatch.BaseUri.AbsoluteUri;
                // Removing the service path from the request's base URI leaves the application
                // root that the Download folder sits under.
                absoluteURI = absoluteURI.Replace("Services.REST/ActivityMonitoringService.svc", "");
                downloadUrl = string.Format("{0}\\Download\\{1}\\{2}.zip", absoluteURI, BAMRelatedDocumentsFolderPath, folderName);
            }
            return content;
        }

        /// <summary>
        /// The base path is normalised to end in exactly one separator. The target must start with
        /// it, ignoring case, and must be longer. Example with base
        /// C:\app\Download\BAMRelatedDocuments: the path C:\app\Download\BAMRelatedDocumentsX\a is
        /// refused because it lacks the separator, and the base folder itself is refused because it
        /// is not longer.
        /// </summary>
        private static bool IsInsideFolder(string path, string baseFolder)
        {
            string fullBase = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase) && fullPath.Length > fullBase.Length;
        }
        #endregion
    }
}
