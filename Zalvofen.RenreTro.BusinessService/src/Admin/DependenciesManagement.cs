/*
 * Downloads the dependency files configured for a feature into a Dependencies folder one level
 * above the executing assembly's directory, then copies each file on to its destination servers.
 * DownloadDependencies checks connectivity, clears stale messages and starts an asynchronous
 * WebClient download. Alongside the download, a monitor task rechecks the host every 10 seconds
 * and records a failure message if the host becomes unreachable. The file name, feature and local
 * path travel in the client's QueryString to Client_DownloadFileCompleted. On success, that
 * handler calls CopyDependencies for each matching destination. Progress and error text are
 * written back into the dependency records through AdminDb.MaintainDependencies at each step.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using SELVETRO.Plugin.Common;
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.IO;
using System.Threading;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using LoggingHelper = Zalvofen.RenreTro.BusinessService.Utility.LoggingHelper;
using GatewayProxy = SELVETRO.Plugin.Common.GatewayProxy;

namespace Zalvofen.RenreTro.BusinessService.Admin
{
    public class DependenciesManagement
    {
        #region DependenciesCRUD
        internal static bool MaintainDependencies(DependentFile dependentFile, string domainName, string userName)
        {
            return B360Database.AdminDb.MaintainDependencies(dependentFile, domainName, userName, false);
        }

        internal static DependentFileList GetDependentFileList()
        {
            return B360Database.AdminDb.GetDependentFileList(true);
        }
        #endregion

        #region Download Dependencie
        /// <summary>
        /// Handles every dependency of featureName whose source list contains fileName. A true
        /// result means no exception was thrown while starting the downloads, not that any download
        /// has finished. isSourceFileExists becomes true if the target file is already on disk for
        /// any matching dependency, and in that case that dependency is not downloaded.
        /// </summary>
        internal static bool DownloadDependencies(string fileName, string featureName, out bool isSourceFileExists)
        {
            bool isSuccess = false;
            isSourceFileExists = false;
            try
            {
                string executingUser = IdentityHelper.GetExecutingUser();
                string domainName = IdentityHelper.GetDomainName(executingUser);
                string userName = IdentityHelper.GetUserName(executingUser);

                var gatewaySetting = B360Database.AdminDb.GetGatewaySetting();

                var GetDependentFileList = from d in B360Database.AdminDb.GetDependentFileList(true)
                                           where d.featureName == featureName
                                           select d;

                // Resolves the parent of the assembly's folder. For example, an assembly in
                // C:\App\bin gives C:\App\, and files then go under
                // C:\App\Dependencies\<relativePath>.
                string baseLocation = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
                baseLocation = Path.GetFullPath(Path.Combine(new Uri(baseLocation).LocalPath, @"..\"));

                if (GetDependentFileList != null)
                {
                    foreach (var dependency in GetDependentFileList)
                    {
                        var fileInfo = dependency.sourceDependencyFileInfoList.FirstOrDefault(fi => fi.fileName == fileName);

                        if (fileInfo != null)
                        {
                            int sourceIndex = dependency.sourceDependencyFileInfoList.FindIndex(fi => fi.fileName == fileName);
                            // Old messages on the source entry and on all destination entries are
                            // cleared and saved before the download starts, so a retry does not
                            // keep showing an earlier failure.
                            dependency.sourceDependencyFileInfoList[sourceIndex].messageDescription = string.Empty;

                            dependency.destinationDependencyFileInfoList.ForEach(dest =>
                            {
                                dest.messageDescription = string.Empty;
                            });

                            B360Database.AdminDb.MaintainDependencies(dependency, domainName, userName, true);

                            string baseFeatureLocation = Path.Combine(baseLocation, @"Dependencies\" + fileInfo.relativePath);
                            // fileLocation must be an absolute URI, or the constructor throws and
                            // the exception is rethrown to the caller.
                            Uri uri = new Uri(fileInfo.fileLocation, UriKind.Absolute);

                            string rootAddress = uri.OriginalString.Replace(uri.PathAndQuery, string.Empty);

                            if (!Directory.Exists(baseFeatureLocation))
                            {
                                Directory.CreateDirectory(baseFeatureLocation);
                            }

                            string filePath = Path.Combine(baseFeatureLocation, fileInfo.fileName);
                            if (!File.Exists(filePath))
                            {
                                WebProxy webProxy = null;

                                // The proxy is used only when the gateway setting enables it.
                                // Without a reachable host, an InvalidOperationException stops the
                                // whole call before any download starts.
                                if (gatewaySetting != null && gatewaySetting.useProxy)
                                {
                                    GatewayProxy gatewayProxy = GatewayHelper.ConvertGatewayProxy(gatewaySetting.proxy);
                                    webProxy = AzureADManager.GetWebProxy(gatewayProxy);
                                    if (!FileHelper.IsConnectedToInternet(fileInfo.fileLocation, true, webProxy))
                                    {
                                        throw new InvalidOperationException("Unable to connect to the Host " + rootAddress);
                                    }
                                }
                                else if (!FileHelper.IsConnectedToInternet(fileInfo.fileLocation, false, null))
                                {
                                    throw new InvalidOperationException("Unable to connect to the Host " + rootAddress);
                                }
                                using (WebClient client = new WebClient())
                                {
                                    var tokenSource = new CancellationTokenSource();
                                    var token = tokenSource.Token;
                                    // Polls every 10 seconds while the client is busy, using the
                                    // same proxy choice as the initial check. If the host is
                                    // unreachable, it stores a failure message on the source
                                    // entry, saves it, and asks the client to cancel the download.
                                    async Task stalledDownloadMonitorAsync()
                                    {
                                        await Task.Delay(TimeSpan.FromSeconds(10));
                                        while(client.IsBusy)
                                        {
                                            if(FileHelper.IsConnectedToInternet(fileInfo.fileLocation, webProxy != null, webProxy))
                                            {
                                                await Task.Delay(TimeSpan.FromSeconds(10)); 
                                            }
                                            else
                                            {
                                                dependency.sourceDependencyFileInfoList[sourceIndex].messageDescription = "Downloading Failed! Unable to connect to the Host " + rootAddress;
                                                B360Database.AdminDb.MaintainDependencies(dependency, domainName, userName, true);
                                                client.CancelAsync();
                                                tokenSource.Cancel();
                                                tokenSource.Dispose();
                                                await Task.Delay(TimeSpan.FromSeconds(10));
                                            }
                                        }
                                        tokenSource.Cancel();
                                        tokenSource.Dispose();
                                        await Task.Delay(TimeSpan.FromSeconds(10));
                                    }
                                    Task.Run(stalledDownloadMonitorAsync, token);

                                    client.Proxy = webProxy;
                                    // WebClient appends these values to the request URL. They also
                                    // let Client_DownloadFileCompleted recover the file, feature
                                    // and path from the sender, since the handler receives no
                                    // other context.
                                    client.QueryString.Add("FileName", fileName);
                                    client.QueryString.Add("FeatureName", featureName);
                                    client.QueryString.Add("FilePath", filePath);

                                    client.DownloadFileAsync(new Uri(fileInfo.fileLocation), filePath);
                                    client.DownloadFileCompleted += Client_DownloadFileCompleted;
                                }
                            }
                            else
                            {
                                isSourceFileExists = true;
                            }
                        }
                    }
                }
                isSuccess = true;
            }
            catch (Exception e)
            {
                isSuccess = false;
                throw e;
            }
            return isSuccess;
        }

        /// <summary>
        /// Runs when the asynchronous download ends. It reloads the records from the database and
        /// takes the first dependency with the feature name.
        /// </summary>
        private static void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            WebClient webClient = (WebClient)sender;

            string fileName = webClient.QueryString["FileName"];
            string featureName = webClient.QueryString["FeatureName"];
            string filePath = webClient.QueryString["FilePath"];

            if (e.Error == null)
            {
                // On success, it clears the source message, saves it, and then copies the file in
                // parallel to every destination entry with the same file name.
                var dependency = B360Database.AdminDb.GetDependentFileList(true).FirstOrDefault(d => d.featureName == featureName);

                string executingUser = IdentityHelper.GetExecutingUser();
                string domainName = IdentityHelper.GetDomainName(executingUser);
                string userName = IdentityHelper.GetUserName(executingUser);

                int sourceIndex = dependency.sourceDependencyFileInfoList.FindIndex(q => q.fileName == fileName);
                dependency.sourceDependencyFileInfoList[sourceIndex].messageDescription = string.Empty;
                B360Database.AdminDb.MaintainDependencies(dependency, domainName, userName, true);

                Parallel.ForEach(dependency.destinationDependencyFileInfoList.Where(dep => dep.fileName == fileName), (destination) =>
                {
                    CopyDependencies(destination.fileName, destination.serverName, featureName);
                });
            }
            else
            {
                // On failure, it deletes the partly written local file so a later call will not
                // treat it as already downloaded, and logs the error.
                File.Delete(filePath);
                LoggingHelper.Error(LoggingArea.General, e.Error.ToString());
            }
        }
        #endregion

        #region CopyDependencies
        /// <summary>
        /// memberName is filled in by the compiler with the calling member's name. A call from the
        /// lambda in Client_DownloadFileCompleted still reports that method, so its errors are
        /// stored on the destination entry instead of being thrown.
        /// </summary>
        internal static bool CopyDependencies(string fileName, string serverName, string featureName, [CallerMemberName] string memberName = "")
        {
            bool isSuccess = false;

            var dependency = B360Database.AdminDb.GetDependentFileList(true).FirstOrDefault(d => d.featureName == featureName);

            string executingUser = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(executingUser);
            string userName = IdentityHelper.GetUserName(executingUser);

            if (dependency == null)
            {
                return false;
            }

            // The destination is matched on both file name and server name, because the same file
            // can be listed for several servers.
            var destinationFile = dependency.destinationDependencyFileInfoList.FirstOrDefault(fi => fi.fileName == fileName && fi.serverName == serverName);

            int destinationIndex = dependency.destinationDependencyFileInfoList.FindIndex(fi => fi.fileName == fileName && fi.serverName == serverName);
            var dependencyDestinationFile = dependency.destinationDependencyFileInfoList[destinationIndex];

            string sourcefullPath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
            string destinationPath = Path.GetFullPath(Path.Combine(new Uri(sourcefullPath).LocalPath, @"..\"));
            // The local source is read from Dependencies\<section>\<fileName>, which is based on
            // dependency.section rather than the relativePath used when downloading.
            string sourcePath = Path.Combine(destinationPath, @"Dependencies\" + dependency.section);

            string fullpath = Path.Combine(sourcePath, fileName);

            try
            {
                // If the local file is missing, nothing is copied and false is returned, but the
                // finally block still saves the record.
                if (File.Exists(fullpath) && destinationFile != null)
                {
                    string serverFile = Path.Combine(FileHelper.ToServerPath(destinationFile.fileLocation, destinationFile.serverName), destinationFile.fileName);

                    if (destinationFile != null)
                    {
                        bool checkFileExists = File.Exists(serverFile);
                        if (checkFileExists)
                        {
                            FileInfo info = new FileInfo(serverFile);
                            // A zero-length file on the server counts as missing, so it is copied
                            // again.
                            checkFileExists = info.Length > 0 ? true : false;
                        }
                        // The write check comes first, so a server without write access always
                        // throws UnauthorizedAccessException, even when the file already exists
                        // there.
                        bool hasWritePermission = FileHelper.HasWritePermission(serverFile);
                        if (!hasWritePermission)
                        {
                            throw new UnauthorizedAccessException("Access to the path " + serverFile + " is denied");
                        }

                        // The copy runs in the background. A true return means the copy was
                        // started, and its outcome is recorded later by the continuation.
                        if (!checkFileExists)
                        {
                            isSuccess = true;
                            Task.Run(async () =>
                            {
                                // FileShare.Read lets the parallel copies to several servers open
                                // the same source file at once.
                                using (FileStream SourceStream = File.Open(fullpath, FileMode.Open, FileAccess.Read, FileShare.Read))
                                using (FileStream DestinationStream = File.Create(serverFile))
                                {
                                    isSuccess = true;
                                    await SourceStream.CopyToAsync(DestinationStream);
                                }
                            }).ContinueWith((Task task) =>
                            {
                                // The continuation clears the message on success, or stores the
                                // inner exception messages joined by commas, then saves the record
                                // again.
                                string message = string.Empty;
                                destinationFile.messageDescription = string.Empty;
                                if (task.Exception != null)
                                {
                                    message = string.Join(",", task.Exception.InnerExceptions);
                                    destinationFile.messageDescription = message;
                                }
                                dependency.destinationDependencyFileInfoList[destinationIndex] = destinationFile;
                                B360Database.AdminDb.MaintainDependencies(dependency, domainName, userName, false);
                            });
                        }
                    }
                }
            }
            catch (Exception e)
            {
                isSuccess = false;
                if (memberName != "Client_DownloadFileCompleted")
                {
                    throw e;
                }
                else
                {
                    destinationFile.messageDescription = e.Message;
                }
            }
            finally
            {
                // Runs on every path, including early success, so the record is saved once
                // synchronously whatever the background copy later writes.
                dependency.destinationDependencyFileInfoList[destinationIndex] = destinationFile;
                B360Database.AdminDb.MaintainDependencies(dependency, domainName, userName, false);
            }
            return isSuccess;
        }

        public static bool CheckDependencyFileExists(string featureName)
        {
            return B360Database.AdminDb.CheckDependencyFileExists(featureName);

        }
        #endregion
    }
}
