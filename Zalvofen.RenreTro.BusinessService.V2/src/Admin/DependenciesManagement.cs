/*
 * Downloads dependency files for a feature to a local Dependencies folder and then copies them to
 * the servers listed as destinations, saving status messages through AdminDb at each step.
 * DownloadDependencies looks up the feature's dependencies, clears old messages, checks that the
 * host can be reached and starts an asynchronous WebClient download. Client_DownloadFileCompleted
 * takes over when the download ends and calls CopyDependencies once for each matching destination.
 * CopyDependencies writes the file to the server path in the background and saves the result on
 * the dependency's destination entry. Each step reloads the dependency list from AdminDb rather
 * than sharing objects in memory.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.V2.Managers.B360Database;
using System.Linq;
using System;
using System.IO;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Threading;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Zalvofen.RenreTro.BusinessService.V2.Admin
{
    public class DependenciesManagement
    {
        /// <summary>
        /// Passes false as the last argument of AdminDb.MaintainDependencies; the download path
        /// below passes true, and the meaning of that flag lives in AdminDb.
        /// </summary>
        internal static bool MaintainDependencies(DependentFile dependentFile, string domainName,string userName)
        {
            return AdminDb.MaintainDependencies(dependentFile, domainName, userName, false);
        }

        internal static DependentFileList GetDependentFileList()
        {
            return AdminDb.GetDependentFileList(true);
        }

        /// <summary>
        /// Returns true whenever no exception escapes, even if no file matched or the download is
        /// still running. isSourceFileExists becomes true when any matching dependency already has
        /// the file on local disk.
        /// </summary>
        internal static bool DownloadDependencies(string fileName, string featureName, out bool isSourceFileExists)
        {
            bool isSuccess = false;
            isSourceFileExists = false;
            try
            {
                // The anonymous type with empty strings fixes the shape so that asm can be
                // reassigned below with the real values; the later wrappers (asn, aso, dic, asp,
                // asq) each nest the previous one, so the watchdog lambda reaches the dependency,
                // the user and the proxy through one captured variable.
                var asm = new
                {
                    domainName = string.Empty,
                    userName = string.Empty
                };
                var gw = RenreTro.BusinessService.Managers.Database.B360Database.AdminDb.GetGatewaySetting();
                // The executing user's identity is split into domain and user name, which are
                // passed to AdminDb.MaintainDependencies on each save.
                string userIdentity = IdentityHelper.GetExecutingUser();
                asm = new
                {
                    domainName = IdentityHelper.GetDomainName(userIdentity),
                    userName = IdentityHelper.GetUserName(userIdentity),
                };
                var dependency = AdminDb.GetDependentFileList(true).Where(d => d.featureName == featureName);
                // CodeBase is a URI, so Uri.LocalPath turns its folder into a file system path;
                // combining it with ..\ and normalising with GetFullPath moves one folder up, e.g.
                // from C:\App\bin to C:\App\.
                var exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase);
                exePath = Path.GetFullPath(Path.Combine(new Uri(exePath).LocalPath, "..\\"));
                if (dependency != null)
                {
                    foreach (var dep in dependency)
                    {
                        var asn = new
                        {
                            dependency = dep,
                            asm= asm
                        };
                        var fileInfo = asn.dependency.sourceDependencyFileInfoList.FirstOrDefault(fi => fi.fileName == fileName);
                        if (fileInfo != null)
                        {
                            var aso = new
                            {
                                fileInfo = fileInfo,
                                asn= asn
                            };
                            // The index is kept so the watchdog can later write a failure message
                            // into this exact source entry.
                            int sourceIndex = aso.asn.dependency.sourceDependencyFileInfoList.FindIndex(fi => fi.fileName == fileName);
                            // Clears the messages on the source entry and on every destination and
                            // saves them before the download starts, so earlier failure text is
                            // gone while this attempt runs.
                            aso.asn.dependency.sourceDependencyFileInfoList[sourceIndex].messageDescription = string.Empty;
                            aso.asn.dependency.destinationDependencyFileInfoList.ForEach(dest => dest.messageDescription = string.Empty);
                            AdminDb.MaintainDependencies(aso.asn.dependency, aso.asn.asm.domainName, aso.asn.asm.userName, true);
                            
                            // The local target is <root>\Dependencies\<relativePath>\<fileName>;
                            // the folder is created if it is absent.
                            var rootFileLocation = Path.Combine(exePath, string.Format("Dependencies\\{0}", aso.fileInfo.relativePath));
                            var source = new Uri(aso.fileInfo.fileLocation, UriKind.Absolute);
                            var dic = new
                            {
                                aso = aso,
                                rootAddress = source.OriginalString.Replace(source.PathAndQuery,string.Empty)
                            };
                            
                            if (!System.IO.Directory.Exists(rootFileLocation))
                                System.IO.Directory.CreateDirectory(rootFileLocation);
                            var fullPath = Path.Combine(rootFileLocation, dic.aso.fileInfo.fileName);
                            // A file already present locally is not downloaded again and its size
                            // is not checked; it is only reported through isSourceFileExists.
                            if (!System.IO.File.Exists(fullPath))
                            {
                                var asp = new
                                {
                                    webProxy = (System.Net.WebProxy)null,
                                    dic = dic
                                };
                                // When the gateway setting asks for a proxy, it is converted and
                                // used both for the reachability check and for the WebClient;
                                // otherwise the check goes direct and the client's proxy is null.
                                if (gw != null && gw.useProxy)
                                {
                                    var proxy = GatewayHelper.ConvertGatewayProxy(gw.proxy);
                                    asp = new
                                    {
                                        webProxy = SELVETRO.Plugin.Common.AzureADManager.GetWebProxy(proxy),
                                        dic = asp.dic
                                    };
                                    // An unreachable host ends the whole call with
                                    // InvalidOperationException before any download starts, and
                                    // the outer catch throws it on.
                                    if (!FileHelper.IsConnectedToInternet(asp.dic.aso.fileInfo.fileLocation, true, asp.webProxy))
                                    {
                                        throw new InvalidOperationException("Unable to connect to the Host " + asp.dic.rootAddress);
                                    }
                                }
                                else
                                {
                                    if (!FileHelper.IsConnectedToInternet(asp.dic.aso.fileInfo.fileLocation, false, null))
                                    {
                                        throw new InvalidOperationException("Unable to connect to the Host " + asp.dic.rootAddress);
                                    }
                                }
                                using (var client = new WebClient())
                                {
                                    var asq = new
                                    {
                                        client = client,
                                        asp= asp
                                    };
                                    // Watchdog: ten seconds after it starts, if the client is
                                    // still busy and the host no longer answers, it writes a
                                    // failure message into the source entry, saves it and cancels
                                    // the download. If the client is idle by then, it only cancels
                                    // and disposes the token source. A download that is still busy
                                    // while the host answers is left running.
                                    var tokenSource = new CancellationTokenSource();
                                    var ct = tokenSource.Token;
                                    var task = Task.Run(async () =>
                                    {
                                        await Task.Delay(TimeSpan.FromSeconds(10));
                                        if (asq.client.IsBusy)
                                        {
                                            if (!FileHelper.IsConnectedToInternet(asq.asp.dic.aso.fileInfo.fileLocation, asq.asp.webProxy != null,asq.asp.webProxy))
                                            {
                                                aso.asn.dependency.sourceDependencyFileInfoList[sourceIndex].messageDescription = string.Format("Downloading Failed! Unable to connect to the Host {0}", asq.asp.dic.rootAddress);
                                                AdminDb.MaintainDependencies(asq.asp.dic.aso.asn.dependency, asq.asp.dic.aso.asn.asm.domainName, asq.asp.dic.aso.asn.asm.userName, true);
                                                asq.client.CancelAsync();
                                                tokenSource.Cancel();
                                                tokenSource.Dispose();
                                            }
                                        }
                                        else
                                        {
                                            tokenSource.Cancel();
                                            tokenSource.Dispose();
                                        }
                                    }, ct);
                                    client.Proxy = asq.asp.webProxy;
                                    // The three query-string entries carry the file name, the
                                    // feature and the local path to Client_DownloadFileCompleted,
                                    // which reads them back from the sender.
                                    client.QueryString.Add("FileName", fileName);
                                    client.QueryString.Add("FeatureName", featureName);
                                    client.QueryString.Add("FilePath", fullPath);
                                    // The download runs asynchronously, so this method returns
                                    // before the file arrives; the completed handler carries on
                                    // from there.
                                    client.DownloadFileAsync(new Uri(asq.asp.dic.aso.fileInfo.fileLocation), fullPath);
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
                // Reached after the loop no matter how many files matched or were downloaded.
                isSuccess = true;
            }
            catch (Exception ex)
            {
                isSuccess = false;
                throw ex;
            }
            return isSuccess;        
        }

        /// <summary>
        /// On success it reloads the first dependency for the feature, clears and saves the source
        /// entry's message, and then copies the file in parallel to each destination entry with the
        /// same file name. On error it deletes the partly written local file and logs the error.
        /// </summary>
        private static void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            var client = sender as WebClient;
            string fileName = client.QueryString["FileName"];
            string featureName = client.QueryString["FeatureName"];
            string fullPath = client.QueryString["FilePath"];
            if (e.Error == null)
            {
                var dependency = AdminDb.GetDependentFileList(true).FirstOrDefault(d => d.featureName == featureName);
                string userIdentity = IdentityHelper.GetExecutingUser();
                string domainName = IdentityHelper.GetDomainName(userIdentity);
                string userName = IdentityHelper.GetUserName(userIdentity);
                // If the file is no longer in the reloaded list, FindIndex returns -1 and the
                // indexer throws.
                int sourceInded = dependency.sourceDependencyFileInfoList.FindIndex(q => q.fileName == fileName);
                dependency.sourceDependencyFileInfoList[sourceInded].messageDescription = string.Empty;
                AdminDb.MaintainDependencies(dependency, domainName, userName, true);
                var dependencies = dependency.destinationDependencyFileInfoList.Where(dep => dep.fileName == fileName);
                Parallel.ForEach(dependencies, destination =>
                {
                        // Passing the handler's name as memberName makes CopyDependencies record
                        // an error on that destination entry instead of throwing, so one failing
                        // server does not stop the copies to the others.
                        CopyDependencies(destination.fileName, destination.serverName, featureName,"Client_DownloadFileCompleted");
                });
            }
            else
            {
                File.Delete(fullPath);
                LoggingHelper.Error(LoggingArea.General, e.Error.ToString());
            }
        }
        /// <summary>
        /// Copies the local file to one destination server, but only when the target there is
        /// missing or empty. Returns false when the feature is unknown, the local file or
        /// destination entry is absent, or the target already has content. Returns true once a copy
        /// has been started, not when it has finished. CallerMemberName fills memberName with the
        /// caller's name unless a value is passed.
        /// </summary>
        internal static bool CopyDependencies(string fileName, string serverName, string featureName,[CallerMemberName] string memberName = "")
        {
            string fullpath;
            DestinationDependencyFileInfo destinationFile;
            int destinationIndex;
            bool isSuccess = false;
            var dependency = AdminDb.GetDependentFileList(true).FirstOrDefault(d => d.featureName == featureName);
            string userIdentity = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(userIdentity);
            string userName = IdentityHelper.GetUserName(userIdentity);
            if (dependency == null)
                return false;
            DestinationDependencyFileInfo dest = dependency.destinationDependencyFileInfoList.FirstOrDefault(fi => fi.fileName == fileName && fi.serverName == serverName);
            // destinationIndex is -1 when no entry matches, and the indexer below then throws
            // ArgumentOutOfRangeException before the try block, so nothing is saved.
            destinationIndex = dependency.destinationDependencyFileInfoList.FindIndex(fi => fi.fileName == fileName && fi.serverName == serverName);
            destinationFile = dependency.destinationDependencyFileInfoList[destinationIndex];
            var exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase);
            exePath = Path.GetFullPath(Path.Combine(new Uri(exePath).LocalPath, "..\\"));
            // The local source is read from <root>\Dependencies\<section>\<fileName>.
            var rootFileLocation = Path.Combine(exePath, string.Format("Dependencies\\{0}", dependency.section));
            fullpath = Path.Combine(rootFileLocation, fileName);
            try
            {
                if (File.Exists(fullpath))
                {
                    if (dest != null)
                    {
                        // FileHelper.ToServerPath maps the destination location to a path on
                        // serverName, and the file name is appended to it.
                        var serverFile = Path.Combine(FileHelper.ToServerPath(dest.fileLocation, dest.serverName), dest.fileName);
                        if (dest != null)
                        {
                            // flag is true only for an existing target with nonzero length, so a
                            // zero-byte file counts as missing and is overwritten. Example: a
                            // 0-byte a.dll on the server is copied over, while a 12 KB one is left
                            // as it is.
                            var flag = File.Exists(serverFile);
                            if (flag == true)
                            {
                                FileInfo fileInfo = new FileInfo(serverFile);
                                flag = fileInfo.Length != 0;//To check if file size is not zero
                            }
                            // Write permission is checked even when no copy will follow, so an
                            // unwritable target fails in both cases: it throws, or from the
                            // handler the message is recorded.
                            if (!FileHelper.HasWritePermission(serverFile))
                                throw new UnauthorizedAccessException(string.Format("Access to the path {0} is denied", serverFile));
                            if (!flag)
                            {
                                isSuccess = true;
                                // The copy runs in the background with the source opened for
                                // shared reading. The continuation clears the destination message,
                                // puts in the comma-joined text of the inner exceptions if the
                                // copy failed, and saves the dependency.
                                Task.Run(async () =>
                                {
                                    using (FileStream SourceStream = File.Open(fullpath, FileMode.Open, FileAccess.Read, FileShare.Read))
                                    {
                                        using (var DestinationStream = File.Create(serverFile))
                                        {
                                            isSuccess = true;
                                            await SourceStream.CopyToAsync(DestinationStream);
                                        }
                                    }
                                }).ContinueWith(task =>
                                {
                                    destinationFile.messageDescription = string.Empty;
                                    if (task.Exception != null)
                                    {
                                        string errorMessage = string.Join(",", task.Exception.InnerExceptions);
                                        destinationFile.messageDescription = errorMessage;
                                    }
                                    dependency.destinationDependencyFileInfoList[destinationIndex] = destinationFile;
                                    AdminDb.MaintainDependencies(dependency, domainName, userName, false);
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                isSuccess = false;
                // For Client_DownloadFileCompleted event handler, we don't have to thow exception. The reason is that the
                //client_DownloadFileCompleted event is called by both files to downloading and files which are already downloaded
                //For already downloaded files the error needs to be thrown but for new downloaded files we need to catch the error and 
                //continue.
                if (memberName != "Client_DownloadFileCompleted")
                    throw ex;
                else
                    destinationFile.messageDescription = ex.Message;
            }
            finally
            {
                // The finally block saves the destination entry on every path through the try,
                // including when nothing was copied; this save is separate from the background
                // copy's save in the continuation.
                dependency.destinationDependencyFileInfoList[destinationIndex] = destinationFile;
                AdminDb.MaintainDependencies(dependency, domainName, userName, false);
            }
            return isSuccess;
        }

        /// <summary>
        /// Delegates to AdminDb.CheckDependencyFileExists for the given feature.
        /// </summary>
        public static bool CheckDependencyFileExists(string featureName)
        {
            return AdminDb.CheckDependencyFileExists(featureName);
        }
    }

}
