/*
 * Checks which dependency files are present locally and on each registered analytics server, and
 * reports whether a feature's files exist on the active server. The server list comes from the
 * selvetro_analytics_ha table through GetAnalyticsServerDetails, which returns null on no rows or
 * on any failure. AddDestinationDependencyIfNotExists updates the caller's source list flags and
 * adds or refreshes one destination entry per file and server, using VerifyDestinationFileExists
 * for each check. CheckDependencyFileExists looks up a feature's dependency entry and requires
 * every destination file on the first active server to exist.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.Common.Database;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    public partial class AdminDb
    {
        #region Constructor Declaration and Definition

        /// <summary>
        /// Read once when the type is first used and shared by every query in this class.
        /// </summary>
        static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;
        #endregion

        #region Analytics Change
        public static void AddDestinationDependencyIfNotExists(SourceDependencyFileInfoList sourceDependencyFileInfoList, DestinationDependencyFileInfoList destinationDependencyFileInfoList)
        {
            List<Tuple<string, string>> analyticalServers = GetAnalyticsServerDetails();
            // Null covers both an empty server table and a failed query, so either case ends in
            // this exception.
            if (analyticalServers == null)
            {
                throw new Exception("No Analytic Services are running");
            }

            // Remove servers which are not present in analytical servers list
            //The destinationDependencyFileInfoList will contain files copied to that particular server. But after removing one server from analytics, don't want to show that information.
            destinationDependencyFileInfoList.RemoveAll(q => !analyticalServers.Any(server => server.Item1 == q.serverName));

            // Directory of the running assembly, taken from its code base address.
            string dependencyPath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
            // Moves one level up from that directory, so an assembly in X\bin gives X\ as the root
            // above the Dependencies folder.
            dependencyPath = Path.GetFullPath(Path.Combine(new Uri(dependencyPath).LocalPath, "..\\"));

            foreach (var sourceFileInfo in sourceDependencyFileInfoList)
            {
                // Expected local copy: root, then Dependencies, then the file's relative path,
                // then its name.
                var localPathToBeCopied = Path.Combine(Path.Combine(dependencyPath, @"Dependencies\" + sourceFileInfo.relativePath), sourceFileInfo.fileName);

                sourceFileInfo.isAvailableInSourcePath = File.Exists(localPathToBeCopied);
                if (sourceFileInfo.isAvailableInSourcePath)
                {
                    FileInfo fileInfo = new FileInfo(localPathToBeCopied);
                    // Download counts as complete only when the local length equals the expected
                    // fileSize exactly; a partial or larger file is incomplete.
                    sourceFileInfo.isDownloadComplete = (fileInfo.Length == sourceFileInfo.fileSize);
                }

                // Every source file is checked against every registered server, so the list ends
                // with one entry per file and server pair.
                foreach (var serverInfo in analyticalServers)
                {
                    //Check the entry is available or not
                    var serverIndex = destinationDependencyFileInfoList.FindIndex(q => q.serverName == serverInfo.Item1 && q.fileName == sourceFileInfo.fileName);
                    long fileSize = 0;
                    if (serverIndex >= 0)
                    {
                        //In destination, then check the file existance 
                        DestinationDependencyFileInfo item = destinationDependencyFileInfoList[serverIndex];
                        // Existing entries only have their existence flag refreshed; their
                        // location and message stay as they were.
                        destinationDependencyFileInfoList[serverIndex].isFileExists = VerifyDestinationFileExists(item.serverName, item.fileLocation, item.fileName, out fileSize);
                    }
                    else
                    {
                        //Not in list of destination then add in it. 
                        DestinationDependencyFileInfo destinationDependencyFileInfo = new DestinationDependencyFileInfo();
                        destinationDependencyFileInfo.fileName = sourceFileInfo.fileName;
                        destinationDependencyFileInfo.serverName = serverInfo.Item1;
                        // The destination folder is the server's registered location joined with
                        // the file's relative path, so each server keeps the same folder layout as
                        // the source.
                        destinationDependencyFileInfo.fileLocation = Path.Combine(serverInfo.Item2, sourceFileInfo.relativePath);
                        destinationDependencyFileInfo.messageDescription = string.Empty;
                        destinationDependencyFileInfo.isFileExists = VerifyDestinationFileExists(destinationDependencyFileInfo.serverName, destinationDependencyFileInfo.fileLocation, destinationDependencyFileInfo.fileName, out fileSize);
                        
                        destinationDependencyFileInfoList.Add(destinationDependencyFileInfo);
                    }
                }
            }
        }

        private static bool VerifyDestinationFileExists(string serverName, string fileLocation, string fileName, out long fileSize)
        {
            // The location is first mapped to a path on the named server with
            // FileHelper.ToServerPath, then joined with the file name.
            var fielPath = Path.Combine(FileHelper.ToServerPath(fileLocation, serverName), fileName);
            var fileExists = false;
            var fileLength = fileSize = 0L;
            try
            {
                fileExists = File.Exists(fielPath);
                if (fileExists)
                {
                    FileInfo fileInfo = new FileInfo(fielPath);
                    fileLength = fileInfo.Length;
                    // A zero-length file is reported as missing, even though the file is present.
                    fileExists = (fileInfo.Length != 0);
                }
            }
            catch (Exception ex)
            {
                // Any access failure is logged and counted as a missing file, so one unreachable
                // server does not stop the loop over the other servers.
                LoggingHelper.Error(LoggingArea.General, ex.ToString());
                fileExists = false;
            }

            fileSize = fileLength;
            return fileExists;
        }

        /// <summary>
        /// With isActive the query keeps only rows whose CurrentlyActive is 1; each tuple holds the
        /// server name first and its registered location second.
        /// </summary>
        private static List<Tuple<string, string>> GetAnalyticsServerDetails(bool isActive = false)
        {
            try
            {
                var updateServerConfigurationQuery = @"SELECT RegisteredServer, RegisteredServerLocation FROM selvetro_analytics_ha";
                if (isActive)
                {
                    updateServerConfigurationQuery += " where CurrentlyActive=1";
                }

                DatabaseManager dbManquery = new DatabaseManager();
                var dt = dbManquery.ExecuteSQLQuery(AdminDb.RenreTroConnectionString, updateServerConfigurationQuery);

                // An empty table returns null, the same as a failure, never an empty list.
                if (dt != null && dt.Rows.Count > 0)
                {
                    return dt.AsEnumerable().Select(
                                    row => Tuple.Create(
                                        Convert.ToString(row["RegisteredServer"]),
                                        Convert.ToString(row["RegisteredServerLocation"])
                                    )).ToList();
                }
            }
            catch (Exception )
            {
                //just return null
            }
            // Reached when there are no rows or when the query threw.
            return null;
        }

        public static bool CheckDependencyFileExists(string featureName)
        {
            try
            {
                var dependencyFiles = GetDependentFileList(true);
                // A missing list or no entry for the feature both give false.
                var dependentFile = dependencyFiles?.FirstOrDefault(dep => dep.featureName == featureName);
                if (dependentFile == null)
                {
                    return false;
                }

                // Only the first active server is used; with none, the predicate below rejects
                // every entry.
                var activeAnalyticalServer = GetAnalyticsServerDetails(true)?.FirstOrDefault();
                var destinationFileList = dependentFile.destinationDependencyFileInfoList.Where(q => activeAnalyticalServer != null && q.serverName == activeAnalyticalServer.Item1);
                // No destination entries for the active server count as not present.
                if (destinationFileList == null || !destinationFileList.Any())
                {
                    return false;
                }

                // True only when every destination file for that server was last marked as
                // existing.
                return destinationFileList.All(File => File.isFileExists);          

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
