/*
 * Gives callers access to the BAM data of a BizTalk environment: the BAM databases, views,
 * activities, columns and time windows, activity searches, related activities, and downloads of
 * related documents. The constructor throws unless the BAM primary import database is configured.
 * It also builds command-line fragments for the Tracking tools and reads the temp path. Every
 * public method first passes its operation to ApiSecurityHelper for authorization, then delegates
 * to BAMPrimaryImportDb and wraps the result in a response with success set. Methods that take
 * plain account and view strings use the constructor's setting and shared database object, while
 * methods that take request objects resolve their own environment from the request's context id.
 * ExecuteQuery builds a bracket-quoted SELECT, and DownloadRelatedDocuments copies documents into
 * a folder under the web application's Download directory, zips it and returns a URL.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Xml.Linq;
using System.Xml.XPath;
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.Utility.ExceptionHandling;

namespace Zalvofen.RenreTro.BusinessService.Main
{
    /// <summary>
    /// Associates RenreTroLicenseProvider with this class for System.ComponentModel licensing
    /// through LicenseManager.
    /// </summary>
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class ActivityMonitoringBusinessService
    {
        /// <summary>
        /// Holds the full path of bm.exe in the BizTalk install's Tracking folder; set once in the
        /// constructor.
        /// </summary>
        private readonly string bmExe = String.Empty;
        private readonly string bttDeployExe = String.Empty;
        /// <summary>
        /// Holds bm.exe-style switches of the form "-Server:&lt;instance&gt; -Database:&lt;name&gt;
        /// ", with a trailing space so further arguments can be appended directly.
        /// </summary>
        private readonly string bamConnectionString = String.Empty;
        /// <summary>
        /// Holds bttDeploy's "/mgdb &lt;instance&gt;\&lt;database&gt; " switch, which points at the
        /// management database named in the setting.
        /// </summary>
        private readonly string bamTrackingProfileConnString = String.Empty;
        private readonly string tempFolder = String.Empty;
        /// <summary>
        /// Names the folder segment that CreateDirectory places under the application's Download
        /// directory for every download folder and zip.
        /// </summary>
        private static string BAMRelatedDocumentsFolderPath = "BAMRelatedDocuments";
        private readonly Encoding encoding;
        /// <summary>
        /// Shared by the account and view methods below; request-based methods build their own
        /// instance for the environment named in the request.
        /// </summary>
        private readonly BAMPrimaryImportDb bamPrimaryImportDb;
        private readonly BizTalkEnvironmentSetting setting;

        public ActivityMonitoringBusinessService(BizTalkEnvironmentSetting setting)
        {
            this.setting = setting;
            // The "utf-16" name resolves to little-endian UTF-16 in .NET.
            encoding = System.Text.Encoding.GetEncoding("utf-16");
            bamPrimaryImportDb = new BAMPrimaryImportDb(this.setting);
            // Construction fails here, before any tool path is built, when the environment has no
            // BAM primary import database.
            if (!bamPrimaryImportDb.IsBamPrimaryImportDbPresent())
            {
                throw new Exception("BAM is not configured for this environment. Cannot perform any BAM related activities.");
            }
            bmExe = Path.Combine(BizTalkInfoHelper.GetBizTalkInstallPath(), @"Tracking\bm.exe");

            bamConnectionString = string.Format("-Server:{0} -Database:{1} ", bamPrimaryImportDb.BAMSqlInstanceName, bamPrimaryImportDb.BAMDatabaseName);
            // Wraps the bttDeploy.exe path in double quotes so that an install path containing
            // spaces stays a single command-line token.
            bttDeployExe = string.Format("\"{0}\" ", Path.Combine(BizTalkInfoHelper.GetBizTalkInstallPath(), @"Tracking\bttDeploy.exe"));
            bamTrackingProfileConnString = string.Format("/mgdb {0}\\{1} ", this.setting.mgmtDbSqlInstanceName, this.setting.mgmtDbName);
            tempFolder = Path.GetTempPath();
        }

        public GetBAMDatabasesResponse GetBamDatabases()
        {
            // Validate the user
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ActivityMonitoringServiceOperation.GetBamDatabases);
            // Keeps only the five BAM database types from the management database's otherDatabases
            // list; all other database kinds are dropped.
            IEnumerable<Database> allDatabases = new BizTalkMgmtDb(setting).GetAllDatabases().otherDatabases.Where(c => c.biztalkDatabaseType == BizTalkDatabaseType.BAMAlertsApplication ||
                c.biztalkDatabaseType == BizTalkDatabaseType.BAMAlertsNSMain || c.biztalkDatabaseType == BizTalkDatabaseType.BAMAnalysis ||
                c.biztalkDatabaseType == BizTalkDatabaseType.BAMArchiveDb || c.biztalkDatabaseType == BizTalkDatabaseType.BAMPrimaryImportDb);
            GetBAMDatabasesResponse getBAMDatabasesResponse = new GetBAMDatabasesResponse()
            {
                success = true,
                databases = new DatabaseCollection()
            };
            // The filtered sequence is enumerated here, so the type checks run when the range is
            // added.
            getBAMDatabasesResponse.databases.AddRange(allDatabases);
            return getBAMDatabasesResponse;
        }

        public GetAuthorizedAccountsForViewResponse GetAuthorizedAccountsForView(string ntAccount, string viewName)
        {
            // Validate the user
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ActivityMonitoringServiceOperation.GetAuthorizedAccountsForView);
            GetAuthorizedAccountsForViewResponse getAuthorizedAccountsForViewResponse = new GetAuthorizedAccountsForViewResponse()
            {
                success = true,
            };

            // When the primary import database is missing, the response still reports success but
            // carries a BAM_NOT_CONFIGURED warning in place of data; the following getters use the
            // same pattern.
            if (bamPrimaryImportDb.IsBamPrimaryImportDbPresent())
            {
                getAuthorizedAccountsForViewResponse.bamViewAccounts = bamPrimaryImportDb
                    .GetAuthorizedAccountsForView(ntAccount, viewName);
            }
            else
            {
                getAuthorizedAccountsForViewResponse.warnings =
                    ErrorsWarningsHelper.CreateBaseWarnings(ErrorStrings.BAM_NOT_CONFIGURED);
            }

            return getAuthorizedAccountsForViewResponse;
        }

        public GetActivityTimeWindowsForViewResponse GetActivityTimeWindowsForView(string ntAccount, string viewName)
        {
            // Validate the user
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ActivityMonitoringServiceOperation.GetActivityTimeWindowsForView);
            GetActivityTimeWindowsForViewResponse getActivityTimeWindowsForViewResponse = new GetActivityTimeWindowsForViewResponse()
            {
                success = true
            };

            if (bamPrimaryImportDb.IsBamPrimaryImportDbPresent())
            {
                getActivityTimeWindowsForViewResponse.activityTimeWindows = bamPrimaryImportDb.GetActivityTimeWindowsForView(ntAccount, viewName);
            }
            else
            {
                getActivityTimeWindowsForViewResponse.warnings = ErrorsWarningsHelper.CreateBaseWarnings(ErrorStrings.BAM_NOT_CONFIGURED);
            }

            return getActivityTimeWindowsForViewResponse;
        }

        public GetViewsResponse GetViews(string ntAccount)
        {
            // Validate the user
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ActivityMonitoringServiceOperation.GetViews);
            GetViewsResponse getViewsResponse = new GetViewsResponse()
            {
                success = true
            };

            if (bamPrimaryImportDb.IsBamPrimaryImportDbPresent())
            {
                getViewsResponse.bamViewNames = bamPrimaryImportDb.GetViews(ntAccount);
            }
            else
            {
                getViewsResponse.warnings = ErrorsWarningsHelper.CreateBaseWarnings(ErrorStrings.BAM_NOT_CONFIGURED);
            }

            return getViewsResponse;
        }

        public GetActivityNamesForViewResponse GetActivityNamesForView(string ntAccount, string viewName)
        {
            // Validate the user
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ActivityMonitoringServiceOperation.GetActivityNamesForView);

            GetActivityNamesForViewResponse getActivityNamesForViewResponse = new GetActivityNamesForViewResponse()
            {
                success = true
            };

            if (bamPrimaryImportDb.IsBamPrimaryImportDbPresent())
            {
                getActivityNamesForViewResponse.activityNames = bamPrimaryImportDb.GetActivityNamesForView(ntAccount, viewName);
            }
            else
            {
                getActivityNamesForViewResponse.warnings = ErrorsWarningsHelper.CreateBaseWarnings(ErrorStrings.BAM_NOT_CONFIGURED);
            }

            return getActivityNamesForViewResponse;
        }

        public GetActivityInfoResponse GetActivityInfo(string ntAccount, string viewName, string activityName)
        {
            // Validate the user
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ActivityMonitoringServiceOperation.GetActivityInfo);
            GetActivityInfoResponse getActivityInfoResponse = new GetActivityInfoResponse()
            {
                success = true,
            };

            if (bamPrimaryImportDb.IsBamPrimaryImportDbPresent())
            {
                getActivityInfoResponse.activityColumnInfoCollection = bamPrimaryImportDb.GetActivityInfo(ntAccount, viewName, activityName);
            }
            else
            {
                getActivityInfoResponse.warnings = ErrorsWarningsHelper.CreateBaseWarnings(ErrorStrings.BAM_NOT_CONFIGURED);
            }

            return getActivityInfoResponse;
        }

        /// <summary>
        /// Returns a bare list, not a response object, so when BAM is absent the caller receives
        /// null and must check for it.
        /// </summary>
        public List<string> GetActivityColumnValues(string ntAccount, string viewName, string activityName, string columnAlias)
        {
            // Validate the user
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ActivityMonitoringServiceOperation.GetActivityColumnValues);

            if (!bamPrimaryImportDb.IsBamPrimaryImportDbPresent())
                return null;

            return bamPrimaryImportDb.GetActivityColumnValues(ntAccount, viewName, activityName, columnAlias);
        }

        /// <summary>
        /// When BAM is not present, no response is built and the method returns null. Any exception
        /// is logged with its stack trace and then rethrown.
        /// </summary>
        public ExecuteActivitySearchResponse ExecuteQuery(ExecuteActivitySearchRequest request)
        {
            ExecuteActivitySearchResponse response = null;

            try
            {
                //Validate the user
                ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ActivityMonitoringServiceOperation.ExecuteQuery);
                if (bamPrimaryImportDb.IsBamPrimaryImportDbPresent())
                {
                    // The requested maxMatches is cast to int and becomes the TOP limit of the
                    // SELECT.
                    int maxMatches = (int)request.maxMatches;

                    // The where clause comes from the composite filter as a finished string; an
                    // empty string means no filter.
                    string whereClause = CompositeFilter.GetWhereClauseString(request.compositeFilter);

                    // Example: maxMatches 50, columns A and B, view "dbo.bam_Order_View" give
                    // "SELECT TOP 50 [A],[B] FROM [dbo].[bam_Order_View]".
                    string query = String.Format("SELECT TOP {0} {1} FROM {2}", maxMatches, GetSelectedColumnsSeperateByComa(request.selectedColumns), QuoteViewName(request.viewName));

                    if (whereClause != string.Empty)
                        query += " WHERE " + whereClause;

                    // ORDER BY is added only when at least one order-by column is given; the
                    // columns are bracket-quoted in the same way as the selected columns.
                    if (request.orderbyColumns != null && request.orderbyColumns.Count > 0)
                        query += " ORDER BY " + GetOrderbyColumnsSeperateByComa(request.orderbyColumns);

                    // In SQL, a single DESC placed at the end applies only to the last column in
                    // the ORDER BY list.
                    if (request.orderbyDesc)
                        query += " DESC";

                    // The selected columns and the date-column time zones are passed along with
                    // the SQL, and the XML result is serialized into queryResult.
                    XElement results = bamPrimaryImportDb.ExecuteConstructedQuery(query, request.selectedColumns, request.bamDateColumnTimeZones);

                    response = new ExecuteActivitySearchResponse()
                    {
                        success = true,
                        queryResult = results.ToString()
                    };
                }
            }
            catch (Exception ex)
            {
                LoggingHelper.Error(LoggingArea.General, ex.StackTrace);
                throw ex;
            }
            return response;
        }

        private static string EscapeColumnName(object column)
        {
            // Doubles every closing bracket so that a name stays inside its [ ] quoting; for
            // example "a]b" becomes "a]]b" and is then emitted as [a]]b]. string.Format turns a
            // null value into an empty string.
            return string.Format("{0}", column).Replace("]", "]]");
        }

        // The view may come bare, bracketed ("[bam_<view>_<activity>_View]") or with its schema; each part is quoted once.
        private static string QuoteViewName(string viewName)
        {
            // Example: " dbo . [bam_X_View] " splits on dots into "dbo" and "[bam_X_View]". Each
            // part is trimmed, stripped of its outer brackets, escaped and re-bracketed, which
            // yields "[dbo].[bam_X_View]".
            return string.Join(".", viewName.Split('.').Select(part => string.Format("[{0}]", EscapeColumnName(part.Trim().TrimStart('[').TrimEnd(']')))));
        }

        private static string GetSelectedColumnsSeperateByComa(BamActivitySearchSelectedColumns columns)
        {
            string str = string.Empty;
            // Joins the bracket-quoted column names with commas. Only the first name gets no
            // leading comma, and an empty collection yields an empty string.
            for (int i = 0; i < columns.Count; i++)
            {
                if (i == 0)
                    str += string.Format("[{0}]", EscapeColumnName(columns[i]));
                else
                    str += "," + string.Format("[{0}]", EscapeColumnName(columns[i]));
            }

            return str;
        }

        private static string GetOrderbyColumnsSeperateByComa(BamActivitySearchOrderbyColumns columns)
        {
            string str = string.Empty;
            // Uses the same quoting and comma rules as the selected-column list, applied to the
            // order-by columns.
            for (int i = 0; i < columns.Count; i++)
            {
                if (i == 0)
                    str += string.Format("[{0}]", EscapeColumnName(columns[i]));
                else
                    str += "," + string.Format("[{0}]", EscapeColumnName(columns[i]));
            }

            return str;
        }

        public GetReferenceDocumentsResponse GetReferenceDocuments(GetReferenceDocumentsRequest request)
        {
            // Looks up the environment by the id in the request context rather than using the
            // constructor's setting, and fails with that id in the message when none is found.
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (environmentSetting == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            }
            //Validate the user
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, ActivityMonitoringServiceOperation.GetReferenceDocuments);
            // A new BAMPrimaryImportDb is created for the resolved environment; unlike the shared
            // instance, this one is not checked for presence before use.
            BAMPrimaryImportDb bamPrimaryImportDb = new BAMPrimaryImportDb(environmentSetting);
            return new GetReferenceDocumentsResponse()
            {
                success = true,
                relatedDocuments = bamPrimaryImportDb.GetReferenceDocuments(request)
            };
        }

        public GetRelatedActivityInstancesResponse GetRelatedActivityInstances(GetRelatedActivityInstancesRequest request)
        {
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (environmentSetting == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            }
            //Validate the user
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, ActivityMonitoringServiceOperation.GetRelatedActivityInstances);
            // The related-activity lookup is given the whole request and runs against the
            // environment resolved for this call.
            BAMPrimaryImportDb bamPrimaryImportDb = new BAMPrimaryImportDb(environmentSetting);
            return new GetRelatedActivityInstancesResponse()
            {
                success = true,
                relatedActivities = bamPrimaryImportDb.GetRelatedActivityInstances(request)
            };
        }

        public CheckActivityInstanceResponse CheckActivityInstance(CheckActivityInstanceRequest request)
        {
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (environmentSetting == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            }
            //Validate the user
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, ActivityMonitoringServiceOperation.CheckActivityInstance);
            // Resolves the environment and authorizes the caller in the same order as the other
            // request-based methods.
            BAMPrimaryImportDb bamPrimaryImportDb = new BAMPrimaryImportDb(environmentSetting);

            Dictionary<string, int> activityStatistics = new Dictionary<string, int>();

            return new CheckActivityInstanceResponse()
            {
                success = true,
                relatedActivitiesCount = activityStatistics["relatedActivitiesCount"],
                relatedDocumentsCount = activityStatistics["relatedDocumentsCount"]
            };
        }

        public GetActivityInstancesForRelatedActivityResponse
             GetActivityInstancesForRelatedActivity(GetActivityInstancesForRelatedActivityRequest request)
        {
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (environmentSetting == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            }
            //Validate the user
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, ActivityMonitoringServiceOperation.GetActivityInstancesForRelatedActivity);
            // Resolves the environment, authorizes, and then queries the activity instances that
            // belong to the related activity named in the request.
            BAMPrimaryImportDb bamPrimaryImportDb = new BAMPrimaryImportDb(environmentSetting);
            return new GetActivityInstancesForRelatedActivityResponse()
            {
                success = true,
                relatedActivityInstances = bamPrimaryImportDb.GetActivityInstancesForRelatedActivity(request)
            };
        }

        public GetRelatedActivityStatusResponse GetRelatedActivityStatus(GetRelatedActivityStatusRequest request)
        {
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (environmentSetting == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            }
            //Validate the user
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, ActivityMonitoringServiceOperation.GetRelatedActivityStatus);
            // The status lookup receives the whole request and runs against the environment
            // resolved for this call.
            BAMPrimaryImportDb bamPrimaryImportDb = new BAMPrimaryImportDb(environmentSetting);
            return new GetRelatedActivityStatusResponse()
            {
                success = true,
                relatedActivityStatus = bamPrimaryImportDb.GetRelatedActivityStatus(request)
            };
        }

        /// <summary>
        /// Returns the download URL of a zip that holds the requested documents. Errors are logged
        /// by message and rethrown.
        /// </summary>
        public string DownloadRelatedDocuments(DownloadBAMRelatedDocumentsRequest request)
        {
            string downloadPath = string.Empty;
            try
            {
                BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
                if (environmentSetting == null)
                {
                    throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
                }
                //Validate the user
                ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, ActivityMonitoringServiceOperation.DownloadRelatedDocuments);
                string compressZipDownloadPath;
                string downloadUrl;
                // The folder name joins the activity name with the current UTC time as a file
                // time, so each call normally gets a new folder and zip.
                string targetPath = CreateDirectory(request.activityName + "_" + DateTime.UtcNow.ToFileTime().ToString(), out compressZipDownloadPath, out downloadUrl);

                foreach (BamRelatedDocument relatedDocument in request.relatedDocuments)
                {
                    // A referenceData value that is not an existing file path is treated as a
                    // document held in the database, so its content is fetched by activity id and
                    // reference name.
                    if (!File.Exists(relatedDocument.referenceData))
                    {
                        string documentDetail = new BAMPrimaryImportDb(environmentSetting).
                        DownloadRelatedDocuments(relatedDocument.activityID, request.activityName, relatedDocument.referenceName);
                        if (documentDetail != null)
                        {
                            // AppendText creates the file or appends to it, so two documents with
                            // the same reference name end up in the same .xml file. A null result
                            // writes nothing.
                            using (StreamWriter sw = File.AppendText(targetPath + "\\" + relatedDocument.referenceName + ".xml"))
                            {
                                sw.Write(documentDetail);
                            }
                        }
                    }
                    else
                    {
                        // A file path is copied only if the database lists exactly this reference
                        // name and data for the activity instance; any other path raises
                        // ArgumentException.
                        if (!new BAMPrimaryImportDb(environmentSetting).GetReferenceDocuments(new GetReferenceDocumentsRequest { activityName = request.activityName, activityInstanceID = relatedDocument.activityID })
                            .Any(stored => stored.referenceName == relatedDocument.referenceName && stored.referenceData == relatedDocument.referenceData))
                            throw new ArgumentException("Invalid reference data " + relatedDocument.referenceData);
                        string targetSourcePath = Path.Combine(targetPath, Path.GetFileName(relatedDocument.referenceData));
                        // Copies the file under its own file name with overwrite enabled, so two
                        // sources that share a file name leave only the last one in the folder.
                        File.Copy(relatedDocument.referenceData, targetSourcePath, true);
                        LoggingHelper.Info(LoggingArea.General, "Files have zipped for downloading.");
                    }
                }

                //Creating the zip file
                ZipHelper.ZipFolder(compressZipDownloadPath, targetPath);

                // The zip has already been written before this check, but a URL is returned only
                // when the folder holds at least one file.
                if (Directory.EnumerateFiles(targetPath).Any())
                {
                    downloadPath = downloadUrl;
                }
                else
                {
                    throw new System.IO.FileNotFoundException("The file was not found.");
                }
            }
            catch (Exception ex)
            {
                LoggingHelper.Error(LoggingArea.General, ex.Message);
                throw ex;
            }
            return downloadPath;
        }

        /// <summary>
        /// Gives each download a fresh folder and zip path under &lt;app
        /// path&gt;\Download\BAMRelatedDocuments, and also a matching URL for remote callers. It
        /// returns the folder path, which ends with a backslash.
        /// </summary>
        public static string CreateDirectory(string folderName, out string zipFilePath, out string downloadUrl)
        {

            // HttpRuntime.AppDomainAppPath is the physical directory of the hosting web
            // application, so the download files sit inside the site.
            string absoluteUri = HttpRuntime.AppDomainAppPath;
            //Set up relative path as local location
            string targetPath = string.Format(absoluteUri + @"\Download\" + BAMRelatedDocumentsFolderPath + @"\" + folderName + @"\");
            zipFilePath = string.Format(absoluteUri + @"\Download\" + BAMRelatedDocumentsFolderPath + @"\" + folderName + ".zip");

            // Removes an earlier folder and zip with the same name so that a repeated name starts
            // empty rather than mixing old and new files.
            if (Directory.Exists(targetPath))
                Directory.Delete(targetPath, true);

            if (File.Exists(zipFilePath))
                File.Delete(zipFilePath);

            Directory.CreateDirectory(targetPath);
            // The URL stays empty outside a WCF web request, and callers then get an empty
            // download path.
            downloadUrl = string.Empty;

            //Set relative path as url for remote location usage
            if (WebOperationContext.Current != null)
            {
                // Takes the base URI of the matched REST template and strips the service segment,
                // leaving the application root to which the zip's Download path is added.
                Uri result = WebOperationContext.Current.IncomingRequest.UriTemplateMatch.BaseUri;
                string str_uri = result.AbsoluteUri;
                str_uri = str_uri.Replace("Services.REST/ActivityMonitoringService.svc", string.Empty);
                downloadUrl = string.Format(str_uri + @"\Download\" + BAMRelatedDocumentsFolderPath + @"\" + folderName + ".zip");
            }
            return targetPath;
        }
    }
}
