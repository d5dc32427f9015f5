/*
 * Reads and writes dependency-file records in the manage-dependencies admin table, and checks
 * those files on disk and on the registered analytics servers. GetDependentFileList loads every
 * row, and GetManageDependenciesRecord turns each row into a DependentFile by deserializing its
 * JSON source and destination lists. When asked, AddDestinationDependencyIfNotExists then checks
 * each source file locally and makes sure each registered server has a destination entry per
 * source file, checking that file on the server. MaintainDependencies writes the lists back as
 * JSON, and CheckDependencyFileExists uses freshly loaded records to report whether a feature's
 * files are on the active analytics server.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Timers;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.IO;

namespace Zalvofen.RenreTro.BusinessService.V2.Managers.B360Database
{
    public class AdminDb
    {
        /// <summary>
        /// Read once, when the class is first used; if the RenreTroConnectionString entry is
        /// missing, that first use fails in the type initializer rather than in a single method.
        /// </summary>
        private static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        /// <summary>
        /// Overwrites the destination list of the row whose Id is dependentFile.id, and the source
        /// list too when canUpdateSource is set, stamping the user and the UTC time. Returns true
        /// only when at least one row was updated. It opens its own connection instead of going
        /// through DatabaseManager.
        /// </summary>
        public static bool MaintainDependencies(DependentFile dependentFile, string domainName, string userName, bool canUpdateSource = false)
        {
            string lastUpdatedUser = string.Format("{0}\\{1}", domainName, userName);
            string query = string.Format("UPDATE {0} SET " +
                " SerializedDestinationInfo=@serializedDestinationInfo," +
                " LastUpdatedUser = @lastUpdatedUser," +
                " LastUpdatedDateTime=@lastUpdatedDateTime", SqlTableNames.selvetro_admin_ManageDependencies);

            // The source column is appended before the WHERE clause, and its parameter is added
            // below under the same flag, so the SQL text and the parameter set stay in step.
            if (canUpdateSource) query += " ,SerializedSourceInfo=@serializedSourceInfo";
            query +=  " WHERE Id=@dependentId";

            using (var sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (var sqlCommand = new SqlCommand(query))
                {
                    sqlCommand.CommandType = CommandType.Text;
                    sqlCommand.Connection = sqlConnection;
                    DateTime lastUpdatedDateTime = DateTime.UtcNow;
                    sqlCommand.Parameters.Add("@serializedDestinationInfo", SqlDbType.NVarChar);
                    // Each list is stored as one JSON string, which GetManageDependenciesRecord
                    // reads back with the same serializer.
                    sqlCommand.Parameters["@serializedDestinationInfo"].Value = Newtonsoft.Json.JsonConvert.SerializeObject(dependentFile.destinationDependencyFileInfoList);
                    if (canUpdateSource)
                    {
                        sqlCommand.Parameters.Add("@serializedSourceInfo", SqlDbType.NVarChar);
                        sqlCommand.Parameters["@serializedSourceInfo"].Value = Newtonsoft.Json.JsonConvert.SerializeObject(dependentFile.sourceDependencyFileInfoList);
                    }
                    sqlCommand.Parameters.Add("@lastUpdatedUser", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@lastUpdatedUser"].Value = lastUpdatedUser;
                    sqlCommand.Parameters.Add("@lastUpdatedDateTime", SqlDbType.DateTime);
                    sqlCommand.Parameters["@lastUpdatedDateTime"].Value = lastUpdatedDateTime;
                    if (dependentFile.id > 0)
                    {
                        sqlCommand.Parameters.Add("@dependentId", SqlDbType.Int);
                        sqlCommand.Parameters["@dependentId"].Value = dependentFile.id;
                    }
                    var result = sqlCommand.ExecuteNonQuery();
                    if (result > 0) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns null, not an empty list, when the table has no rows, so callers must check for
        /// null, as CheckDependencyFileExists does. With canGetDependenciesfromSource true, each
        /// row also runs the file and server checks, including one analytics-server query per row,
        /// and throws if no server is registered.
        /// </summary>
        public static DependentFileList GetDependentFileList(bool canGetDependenciesfromSource = true)
        {
            string query = string.Format("SELECT [Id],[Section],[FeatureName]" +
                                        ",[SerializedSourceInfo],[SerializedDestinationInfo],[LastUpdatedUser]" +
                                        ",[LastUpdatedDateTime] FROM {0}", SqlTableNames.selvetro_admin_ManageDependencies);
            var dbManager = new DatabaseManager();
            var dependentFileRecords = dbManager.ExecuteSQLQuery(RenreTroConnectionString, query);

            if (dependentFileRecords.Rows == null || dependentFileRecords.Rows.Count == 0) return null;

            var dependentFileList = new DependentFileList();

            foreach (DataRow rowDependent in dependentFileRecords.Rows)
            {
                var dependantRecord = GetManageDependenciesRecord(rowDependent, canGetDependenciesfromSource);
                dependentFileList.Add(dependantRecord);
            }
            return dependentFileList;
        }

        /// <summary>
        /// Maps one row to a DependentFile. A null destination column starts as an empty list, and
        /// a null LastUpdatedDateTime becomes the helper's base UTC string instead of a converted
        /// time.
        /// </summary>
        private static DependentFile GetManageDependenciesRecord(DataRow rowDependent, bool canGetDependenciesfromSource)
        {
            var manageDependenciesRecord = new DependentFile();
            manageDependenciesRecord.id = Convert.ToInt32(rowDependent["Id"]);
            manageDependenciesRecord.section = Convert.ToString(rowDependent["Section"]);
            manageDependenciesRecord.featureName = Convert.ToString(rowDependent["FeatureName"]);
            // SerializedSourceInfo is not checked for DBNull; a null column becomes an empty
            // string before deserializing, and a null result starts as an empty list.
            manageDependenciesRecord.sourceDependencyFileInfoList = Newtonsoft.Json.JsonConvert.DeserializeObject<SourceDependencyFileInfoList>(Convert.ToString(rowDependent["SerializedSourceInfo"])) ?? new SourceDependencyFileInfoList();
            manageDependenciesRecord.destinationDependencyFileInfoList = rowDependent["SerializedDestinationInfo"] != DBNull.Value ? Newtonsoft.Json.JsonConvert.DeserializeObject<DestinationDependencyFileInfoList>(Convert.ToString(rowDependent["SerializedDestinationInfo"])) : new DestinationDependencyFileInfoList();
            // The refresh changes both lists in place on this record, so the returned record
            // already carries the recomputed availability and existence flags.
            if (canGetDependenciesfromSource)
                AddDestinationDependencyIfNotExists(manageDependenciesRecord.sourceDependencyFileInfoList, manageDependenciesRecord.destinationDependencyFileInfoList);
            manageDependenciesRecord.lastUpdatedUser = Convert.ToString(rowDependent["LastUpdatedUser"]);
            manageDependenciesRecord.lastUpdatedDateTime = rowDependent["LastUpdatedDateTime"] != DBNull.Value ? Convert.ToDateTime(rowDependent["LastUpdatedDateTime"]).ConvertToUTCDateTimeString() : Helper.GetBaseUTCDateTimeString();
            return manageDependenciesRecord;
        }


        /// <summary>
        /// Updates both lists in place. Source entries get local availability and completeness
        /// flags, and destination entries for servers no longer registered are removed. Each
        /// registered server gets one entry per source file, and each matched or newly added entry
        /// has isFileExists checked against that server.
        /// </summary>
        public static void AddDestinationDependencyIfNotExists(SourceDependencyFileInfoList sourceDependencyFileInfoList, DestinationDependencyFileInfoList destinationDependencyFileInfoList)
        {
            List<Tuple<string, string>> analyticalServers = AdminDb.GetAnalyticsServerDetails();
            // GetAnalyticsServerDetails returns null both when no server row exists and when its
            // query throws, so either case surfaces here as this exception.
            if (analyticalServers == null) throw new Exception("No Analytic Services are running");
            destinationDependencyFileInfoList.RemoveAll(q => !analyticalServers.Any(server => server.Item1 == q.serverName));
            // The source root is the parent of the assembly's folder, with Uri stripping the file:
            // form of CodeBase. An assembly in C:\app\bin gives C:\app\, so relativePath lib and
            // fileName a.dll are looked for at C:\app\Dependencies\lib\a.dll.
            string executionPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase);
            executionPath = Path.GetFullPath(Path.Combine(new Uri(executionPath).LocalPath, @"..\"));

            foreach (SourceDependencyFileInfo sourcedependencyFileInfo in sourceDependencyFileInfoList)
            {
                string sourceFileLocation = Path.Combine(executionPath, string.Format("Dependencies\\{0}",sourcedependencyFileInfo.relativePath));
                string sourceFilePath = Path.Combine(sourceFileLocation, sourcedependencyFileInfo.fileName);
                sourcedependencyFileInfo.isAvailableInSourcePath = File.Exists(sourceFilePath);
                if( sourcedependencyFileInfo.isAvailableInSourcePath)
                {
                    FileInfo fileSource = new FileInfo(sourceFilePath);
                    // A download counts as complete only when the local length equals the recorded
                    // fileSize exactly; a missing file leaves isDownloadComplete as it was
                    // deserialized.
                    sourcedependencyFileInfo.isDownloadComplete = fileSource.Length == sourcedependencyFileInfo.fileSize;
                }
                foreach (Tuple<string, string> serverInfo in analyticalServers)
                {
                   
                    // Matches on server name, file name and location, so each source file has its
                    // own destination entry per server.
                    string expectedLocation = Path.Combine(serverInfo.Item2, sourcedependencyFileInfo.relativePath);
                    int isDestinationFileExists = destinationDependencyFileInfoList.FindIndex(q => q.serverName == serverInfo.Item1 && q.fileName == sourcedependencyFileInfo.fileName && q.fileLocation == expectedLocation);
                    long sizeOfDestinationFile = 0;
                    if (isDestinationFileExists >= 0)
                    {
                        DestinationDependencyFileInfo destinationInfo = destinationDependencyFileInfoList[isDestinationFileExists];
                        // An existing entry only has its existence flag refreshed; its other
                        // fields are kept as stored.
                        destinationDependencyFileInfoList[isDestinationFileExists].isFileExists = VerifyDestinationFileExists(destinationInfo.serverName, destinationInfo.fileLocation, destinationInfo.fileName, out sizeOfDestinationFile);
                        continue;
                    }

                    DestinationDependencyFileInfo destinationDependencyFileInfo = new DestinationDependencyFileInfo();
                    destinationDependencyFileInfo.fileName = sourcedependencyFileInfo.fileName;
                    destinationDependencyFileInfo.serverName = serverInfo.Item1;
                    // Example: server location D:\share and relativePath lib give D:\share\lib,
                    // the same value used for matching above, so the next run finds this entry
                    // instead of adding another.
                    destinationDependencyFileInfo.fileLocation = Path.Combine(serverInfo.Item2, sourcedependencyFileInfo.relativePath);
                    destinationDependencyFileInfo.messageDescription = String.Empty;
                    destinationDependencyFileInfo.isFileExists = VerifyDestinationFileExists(destinationDependencyFileInfo.serverName, destinationDependencyFileInfo.fileLocation, destinationDependencyFileInfo.fileName, out sizeOfDestinationFile);
                    destinationDependencyFileInfoList.Add(destinationDependencyFileInfo);
                }
            }
        }

        /// <summary>
        /// Maps the location through FileHelper.ToServerPath before checking. A zero-length file
        /// counts as missing, and any exception is logged and reported as missing with size 0.
        /// </summary>
        private static Boolean VerifyDestinationFileExists(String serverName, String fileLocation, String fileName, out long fileSize)
        {
            var locationPath = Path.Combine(FileHelper.ToServerPath(fileLocation, serverName), fileName);
            bool isFileExists = false;
            long size = fileSize = 0;
            try
            {
                isFileExists = File.Exists(locationPath);
                if (isFileExists)
                {
                    FileInfo fileDestination = new FileInfo(locationPath);
                    size = fileDestination.Length;
                    isFileExists = fileDestination.Length > 0;
                }
            }
            catch (Exception ex)
            {
                LoggingHelper.Error(LoggingArea.General, ex.ToString());
                isFileExists = false;
            }
            fileSize = size;
            return isFileExists;
        }

        /// <summary>
        /// Returns each registered server as a (name, location) pair, optionally only those marked
        /// CurrentlyActive. Null, not an empty list, is returned both for no rows and for any query
        /// failure.
        /// </summary>
        private static List<Tuple<string, string>> GetAnalyticsServerDetails(bool isActive = false)
        {
            try
            {
                var query = "SELECT RegisteredServer, RegisteredServerLocation FROM selvetro_analytics_ha";
                if (isActive) query += @" where CurrentlyActive=1";
                var dbManager = new DatabaseManager();
                var analyticsServerRecords = dbManager.ExecuteSQLQuery(RenreTroConnectionString, query);
                return analyticsServerRecords != null && analyticsServerRecords.Rows.Count > 0 ? analyticsServerRecords.AsEnumerable().Select(row => Tuple.Create(Convert.ToString(row["RegisteredServer"]), Convert.ToString(row["RegisteredServerLocation"]))).ToList() : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// True only when the feature has a record and the first active analytics server has at
        /// least one destination entry for it, with every such entry's file present. Loading with
        /// true re-verifies files on disk and on the servers before the check; exceptions from that
        /// load reach the caller.
        /// </summary>
        public static bool CheckDependencyFileExists(String featureName)
        {
            try
            {
                var dependentFileList = GetDependentFileList(true);
                // Takes the first record whose feature name matches exactly; a null list from an
                // empty table also leads to false.
                var dependencyFileInfo = dependentFileList?.FirstOrDefault(dep => dep.featureName == featureName);
                if (dependencyFileInfo == null) return false;
                // If no server is active the details call returns null, and false is returned.
                var activeAnalyticalServer = GetAnalyticsServerDetails(true)?.FirstOrDefault();
                if (activeAnalyticalServer == null) return false;
                var destinationDependencyFileInfos = dependencyFileInfo.destinationDependencyFileInfoList.Where(q => q.serverName == activeAnalyticalServer.Item1);
                // An active server with no destination entries for this feature gives false.
                return destinationDependencyFileInfos.Any() && destinationDependencyFileInfos.All(File => File.isFileExists);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists distinct enabled monitored servers in the given environment, only where that
        /// environment has event-viewer monitoring enabled. Returns an empty list, never null, when
        /// nothing matches.
        /// </summary>
        public static List<string> GetActiveEventViewerServers(string environmentId)
        {
            List<string> activeEvServers = new List<string>();
            var eventViewerServersRecord = @" SELECT Distinct s.ServerName 
                                FROM dbo.selvetro_ev_MonitoredServers s, dbo.selvetro_admin_BizTalkEnvironment g
                                WHERE
                                 s.EnvironmentId = g.EnvironmentId
                                AND g.IsEventViewerMonitoringEnabled = 1
                                AND s.IsEnabled = 1
                                AND s.EnvironmentId =@environmentId ";

            SqlCommand cmd = new SqlCommand(eventViewerServersRecord);
            cmd.Parameters.Add("@environmentId", SqlDbType.VarChar);
            // A null environmentId is sent as DBNull rather than leaving the parameter without a
            // value.
            cmd.Parameters["@environmentId"].Value = (object)environmentId ?? DBNull.Value;
            var dbManager = new DatabaseManager();
            var activeEvServerRecords = dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            if (activeEvServerRecords != null && activeEvServerRecords.Rows.Count > 0)
            {
                activeEvServers = activeEvServerRecords.AsEnumerable().Select(evServer => Convert.ToString(evServer["ServerName"])).ToList();
            }
            return activeEvServers;
        }

    }
}
