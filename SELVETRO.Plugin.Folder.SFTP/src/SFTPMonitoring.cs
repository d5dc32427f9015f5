/*
 * Compares the SFTP receive locations and send ports listed in the BizTalk management database
 * with a saved list of monitored SFTP locations, then checks each matched entry through SFTPHelper
 * threshold checks. GetSerializedMonitorConfig builds the editable view: it matches saved entries,
 * marks unmatched ones orphaned, runs checks, encrypts secrets for the client and appends database
 * entries that are not yet configured. ManageSerializedMonitorConfig takes the edited list back,
 * resets each entry's run state so it is checked on the next status run, and encrypts secrets for
 * the server. GetMonitorStatus repeats the same matching, checks only entries that are due, saves
 * the updated list and returns issues with an overall status.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Folder.SFTP.Common.EntityObjects;
using nsoftware.RaldaRix;
using System.Data.SqlClient;
using System.Data;
using System.Net;
using Zalvofen.RenreTro.Common.Database.Managers;
using Zalvofen.RenreTro.Common.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using LoggingHelper = SELVETRO.Plugin.Common.LoggingHelper;

namespace SELVETRO.Plugin.Folder.SFTP
{
    /// <summary>
    /// MEF export under the monitor plugin contract, with PluginName metadata set to SFTP.
    /// </summary>
    [Export(typeof(IB360MonitorPlugin))]
    [ExportMetadata("PluginName", "SFTP")]
    public class SFTPMonitoring : IB360MonitorPlugin
    {
        /// <summary>
        /// Returns the merged list serialized in the requested format, with the overall status in
        /// the out parameter. With no saved config, the result holds only database entries flagged
        /// not configured, and the status is NotConfigured because those entries are left out of
        /// the overall status.
        /// </summary>
        public string GetSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, MonitorGroupType monitorGroupType,
            string monitorGroupName, string monitorName, out MonitorStatus status, PluginDataFormat format, GatewayProxy proxySettings)
        {
            MonitoringSFTPList monitorConfig = new MonitoringSFTPList();
            SFTPHelper helper = new SFTPHelper();

            // Matched entries are removed from this list as the loop goes, so whatever is left
            // afterwards is the set of database locations that nobody has configured yet.
            var sftplocationsList = GetAllSFTPLocations(environment);

            if (!string.IsNullOrEmpty(existingSerializedConfig))
            {
                // Saved config is read as Json whatever the format argument is; the argument only
                // controls the output.
                MonitoringSFTPList existingConfig = MonitorConfigSerializer.Deserialize<MonitoringSFTPList>(existingSerializedConfig, PluginDataFormat.Json);

                // Because of backward compatibility we are modifying the URIs from BizTalk.
                (from sftp in sftplocationsList
                    select
                        sftp.URI = sftp.URI.Substring(0, sftp.URI.LastIndexOf('/'))).ToList();

                foreach (var sftpLocation in existingConfig)
                {

                    // For receive locations leading slashes are stripped before one slash is
                    // added; a send port folder is taken as stored, so "/out" becomes "//out" here
                    // unless the SFTP branch below rebuilds it.
                    var folderLocation = string.IsNullOrWhiteSpace(sftpLocation.FolderLocation) ? string.Empty : "/" + (sftpLocation.ArtifactType == LocationArtifactTypes.ReceiveLocation.Description() ? sftpLocation.FolderLocation.TrimStart('/') : sftpLocation.FolderLocation);

                    MonitoringSFTP sftpLocationFromBiztalk = null;
                    string uri = string.Empty;
                    // The case-sensitive Contains matches the SFTP enum member's name, so a longer
                    // adapter name that contains it also takes the first branch. A null adapter
                    // type falls to the form without a user.
                    if (sftpLocation.SftpAdapterType != null)
                    {
                        //Need to set the user for SFTP adapter as it doesn't come from the BizTaslk API
                        if (sftpLocation.SftpAdapterType.Contains(SFTPAdapterType.SFTP.ToString()))
                        {
                            // Both leading and trailing slashes are trimmed here, so "/in/" and
                            // "in" both give "/in".
                            folderLocation = string.IsNullOrWhiteSpace(sftpLocation.FolderLocation) ? string.Empty : "/" + sftpLocation.FolderLocation.TrimStart('/').TrimEnd('/');
                            uri = String.Format("sftp://{0}@{1}:{2}{3}", sftpLocation.SftpUser, sftpLocation.ServerAddress, sftpLocation.SftpPort, folderLocation);
                        }
                        else
                        {
                            uri = String.Format("sftp://{0}:{1}{2}", sftpLocation.ServerAddress, sftpLocation.SftpPort, folderLocation);
                        }
                    }
                    else
                    {
                        uri = String.Format("sftp://{0}:{1}{2}", sftpLocation.ServerAddress, sftpLocation.SftpPort, folderLocation);
                    }

                    // A match needs the application name and artifact name to be equal exactly and
                    // the URI to be equal ignoring case. Receive location URIs from the database
                    // are URL-decoded before the compare, so "%20" in the stored URI matches a
                    // space in the rebuilt one; send port URIs are compared as stored.
                    if (sftpLocation.ArtifactType == LocationArtifactTypes.ReceiveLocation.Description())
                    {
                        sftpLocationFromBiztalk = sftplocationsList.FirstOrDefault(q => q.ApplicationName == sftpLocation.ApplicationName && q.Name == sftpLocation.Name && String.Equals(WebUtility.UrlDecode(q.URI), uri, StringComparison.InvariantCultureIgnoreCase));
                    }
                    else
                    {
                        sftpLocationFromBiztalk = sftplocationsList.FirstOrDefault(q => q.ApplicationName == sftpLocation.ApplicationName && q.Name == sftpLocation.Name && String.Equals(q.URI, uri, StringComparison.InvariantCultureIgnoreCase));
                    }

                    // A matched entry takes the database URI and adapter type, overwriting the
                    // saved values.
                    if (sftpLocationFromBiztalk != null)
                    {
                        sftpLocation.IsNotConfigured = false;
                        sftpLocation.CanMonitor = true;
                        sftpLocation.URI = sftpLocationFromBiztalk.URI;
                        sftpLocation.SftpAdapterType = sftpLocationFromBiztalk.SftpAdapterType;
                        monitorConfig.Add(sftpLocation);

                        // Removing the match stops a second saved entry from claiming the same
                        // database location and keeps it out of the not-configured entries added
                        // at the end.
                        sftplocationsList.Remove(sftpLocationFromBiztalk);
                    }
                    else
                    {
                        // An unmatched saved entry stays in the list so the user can see it, with
                        // a Warning, zeroed figures, and the rebuilt URI standing in for the
                        // database one.
                        sftpLocation.IsOrphaned = true;
                        sftpLocation.MonitorErrorDetails = "Application /Port /URI  is not available in BizTalk";
                        sftpLocation.CanMonitor = false;
                        sftpLocation.MonitorStatus = MonitorStatus.Warning;
                        sftpLocation.FileCount = 0;
                        sftpLocation.FolderSize = string.Empty;
                        sftpLocation.URI = uri;
                        monitorConfig.Add(sftpLocation);
                    }
                }

                // Second pass over matched and orphaned entries alike. An exception from the check
                // skips the remaining steps for that entry, which is then marked Warning and
                // orphaned with the exception message.
                foreach (var monitorSftpLocation in monitorConfig)
                {
                    try
                    {
                        // Orphaned entries are not checked, so they keep the Warning set in the
                        // loop above.
                        if (monitorSftpLocation.CanMonitor)
                        {
                            helper.ThresholdChecks(monitorSftpLocation, proxySettings);
                        }

                        // Secrets leave this method through EncryptToClient;
                        // ManageSerializedMonitorConfig stores them through EncryptToServer. Empty
                        // or whitespace values are left alone.
                        if (!string.IsNullOrWhiteSpace(monitorSftpLocation.SftpPassword))
                        {
                            monitorSftpLocation.SftpPassword =
                                RenreTroCryptoGraphyHandler.EncryptToClient(monitorSftpLocation.SftpPassword);
                        }

                        if (!string.IsNullOrWhiteSpace(monitorSftpLocation.ProxyPassword))
                        {
                            monitorSftpLocation.ProxyPassword =
                                RenreTroCryptoGraphyHandler.EncryptToClient(monitorSftpLocation.ProxyPassword);
                        }

                        if (!string.IsNullOrWhiteSpace(monitorSftpLocation.PrivateKeyPassword))
                        {
                            monitorSftpLocation.PrivateKeyPassword =
                                RenreTroCryptoGraphyHandler.EncryptToClient(monitorSftpLocation.PrivateKeyPassword);
                        }
                    }
                    catch (Exception ex)
                    {
                        monitorSftpLocation.MonitorStatus = MonitorStatus.Warning;
                        monitorSftpLocation.MonitorErrorDetails = ex.Message;
                        monitorSftpLocation.IsOrphaned = true;
                    }
                }
            }
            //Adding Not Configured Resources
            sftplocationsList.ForEach(sftp => sftp.IsNotConfigured = true);
            // The leftover database entries are flagged not configured before being appended, so
            // GetOverAllMonitoringStatus leaves them out of the overall status.
            monitorConfig.AddRange(sftplocationsList);
            status = GetOverAllMonitoringStatus(monitorConfig);
            return MonitorConfigSerializer.Serialize(monitorConfig, format);
        }

        /// <summary>
        /// Saves an edited list. An empty string or "[]" sets removeMyConfig and returns the input
        /// as is; otherwise each entry is reset and its secrets encrypted, and the list is returned
        /// as Json.
        /// </summary>
        public string ManageSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, string newSerializedConfig,
            MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName,
           PluginDataFormat format, out bool removeMyConfig, List<string> allExistingSerializedConfigs)
        {
            removeMyConfig = false;
            if (string.IsNullOrEmpty(newSerializedConfig) || newSerializedConfig.Equals("[]"))
            {
                removeMyConfig = true;
                return newSerializedConfig;
            }

            // Input uses the caller's format, but the result is always written as Json, which is
            // the format the other two methods read saved config in.
            MonitoringSFTPList monitorList = MonitorConfigSerializer.Deserialize<MonitoringSFTPList>(newSerializedConfig, format);

            if (monitorList != null)
            {
                monitorList.ForEach(monitor =>
                {
                    // NotConfigured forces a check on the next status run, whatever the polling
                    // interval is.
                    monitor.lastRunState = MonitorStatus.NotConfigured;
                    // The time is recorded, but the NotConfigured state above already makes the
                    // next status run check the entry regardless of it.
                    monitor.lastRunTime = DateTime.UtcNow;

                    // SFTP and proxy passwords are encrypted when not null or empty, while the
                    // private key password is skipped when it is only whitespace.
                    if (!String.IsNullOrEmpty(monitor.SftpPassword))
                    {
                        monitor.SftpPassword =
                            RenreTroCryptoGraphyHandler.EncryptToServer(monitor.SftpPassword);
                    }

                    if (!String.IsNullOrEmpty(monitor.ProxyPassword))
                    {
                        monitor.ProxyPassword =
                            RenreTroCryptoGraphyHandler.EncryptToServer(monitor.ProxyPassword);
                    }

                    if (!string.IsNullOrWhiteSpace(monitor.PrivateKeyPassword))
                    {
                        monitor.PrivateKeyPassword =
                            RenreTroCryptoGraphyHandler.EncryptToServer(monitor.PrivateKeyPassword);
                    }
                });
            }
            return MonitorConfigSerializer.Serialize(monitorList, PluginDataFormat.Json);
        }

        /// <summary>
        /// Returns the overall status of the configured entries and, through issues, every issue
        /// held by any entry. Entries that are not due this run keep the issues stored with them
        /// from their last check. An empty config gives no issues and NotConfigured.
        /// </summary>
        public MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType,
            string monitorGroupName, string monitorName, string serializedConfig, out List<Issue> issues, out bool isAutoCorrected, GatewayProxy proxySettings)
        {
            isAutoCorrected = false;
            var sftplocations = GetAllSFTPLocations(environment); // Getting All SFTP Locations from the BizTalk Management Database
            MonitoringSFTPList monitorConfig = new MonitoringSFTPList();
            SFTPHelper helper = new SFTPHelper();
            if (!string.IsNullOrEmpty(serializedConfig))
            {
                // The deserialized saved list replaces the empty one, and it is this list that is
                // re-saved and reported.
                monitorConfig = MonitorConfigSerializer.Deserialize<MonitoringSFTPList>(serializedConfig, PluginDataFormat.Json);

                // Because of backward compatibility we are modifying the URIs from BizTalk.
                (from sftp in sftplocations
                    select
                        sftp.URI = sftp.URI.Substring(0, sftp.URI.LastIndexOf('/'))).ToList();

                foreach (var sftpLocation in monitorConfig)
                {
                    var folderLocation = string.IsNullOrWhiteSpace(sftpLocation.FolderLocation) ? string.Empty : "/" + (sftpLocation.ArtifactType == LocationArtifactTypes.ReceiveLocation.Description() ? sftpLocation.FolderLocation.TrimStart('/') : sftpLocation.FolderLocation);

                    MonitoringSFTP sftpLocationFromBiztalk = null;
                    string uri = string.Empty;
                    if (sftpLocation.SftpAdapterType != null)
                    {
                        //Need to set the user for SFTP adapter as it doesn't come from the BizTaslk API
                        if (sftpLocation.SftpAdapterType.Contains(SFTPAdapterType.SFTP.ToString()))
                        {
                            folderLocation = string.IsNullOrWhiteSpace(sftpLocation.FolderLocation) ? string.Empty : "/" + sftpLocation.FolderLocation.TrimStart('/').TrimEnd('/');
                            uri = String.Format("sftp://{0}@{1}:{2}{3}", sftpLocation.SftpUser, sftpLocation.ServerAddress, sftpLocation.SftpPort, folderLocation);
                        }
                        else
                        {
                            uri = String.Format("sftp://{0}:{1}{2}", sftpLocation.ServerAddress, sftpLocation.SftpPort, folderLocation);
                        }
                    }
                    else
                    {
                        uri = String.Format("sftp://{0}:{1}{2}", sftpLocation.ServerAddress, sftpLocation.SftpPort, folderLocation);
                    }

                    if (sftpLocation.ArtifactType == LocationArtifactTypes.ReceiveLocation.Description())
                    {
                        sftpLocationFromBiztalk = sftplocations.FirstOrDefault(q => q.ApplicationName == sftpLocation.ApplicationName && q.Name == sftpLocation.Name && String.Equals(WebUtility.UrlDecode(q.URI), uri, StringComparison.InvariantCultureIgnoreCase));
                    }
                    else
                    {
                        sftpLocationFromBiztalk = sftplocations.FirstOrDefault(q => q.ApplicationName == sftpLocation.ApplicationName && q.Name == sftpLocation.Name && String.Equals(q.URI, uri, StringComparison.InvariantCultureIgnoreCase));
                    }

                    // A location that no longer matches the management database is reported as a
                    // Warning issue instead of being checked.
                    sftpLocation.CanMonitor = sftpLocationFromBiztalk != null;

                    // The interval is read from the monitoring database for this environment once
                    // per entry, inside the loop.
                    int pollingintervalInMinutes = MonitoringDb.GetPollingInterval(environment.Id, MonitoirngModule.SFTP); // Get polling interval for the SFTP Monitoring
                    // A location is checked when it was never run (NotConfigured, as set on save)
                    // or when its polling interval has passed. With a last run at 10:00 and an
                    // interval of 5, it runs at or after 10:05. Both sides go through the same
                    // local conversion, so the compare is consistent.
                    if (sftpLocation.lastRunState == MonitorStatus.NotConfigured || ((SELVETRO.Plugin.Common.DateTimeHelper.ConvertToLocalTime(DateTime.UtcNow) >= SELVETRO.Plugin.Common.DateTimeHelper.ConvertToLocalTime(Convert.ToDateTime(sftpLocation.lastRunTime)).AddMinutes(Convert.ToInt32(pollingintervalInMinutes)))))
                    {
                        // Both lists are reset before each due entry, because one helper is shared
                        // across all entries and its issues would otherwise carry over from the
                        // previous one.
                        sftpLocation.issue = new List<Issue>();
                        helper.Issues = new List<Issue>();
                        if (sftpLocation.CanMonitor)
                        {
                            // Initiates the threshold check
                            helper.ThresholdChecks(sftpLocation, proxySettings);
                            // Issues are copied rather than shared, each stamped with this entry's
                            // Id so it can be traced back to the configured location.
                            if (helper.Issues.Count > 0)
                            {
                                foreach (var issue in helper.Issues)
                                {
                                    // Normal issues are never reported as alerts.
                                    if (issue.IssueType != IssueType.Normal)
                                    {
                                        sftpLocation.issue.Add(new Issue
                                        {
                                            ArtifactName = issue.ArtifactName,
                                            IssueDescription = issue.IssueDescription,
                                            IssueType = issue.IssueType,
                                            OptionalDetails = issue.OptionalDetails,
                                            MonitoringDescriptions = issue.MonitoringDescriptions,
                                            ArtifactConfiguredId = sftpLocation.Id.ToString()
                                        });
                                    }
                                }
                            }
                        }
                        else
                        {
                            // An entry that no longer matches gets Warning and a single issue
                            // naming it, and the rebuilt URI is logged with the current UTC time
                            // cut to the minute.
                            sftpLocation.MonitorStatus = MonitorStatus.Warning;
                            sftpLocation.issue.Add(new Issue
                            {
                                ArtifactName = sftpLocation.Name,
                                IssueType = IssueType.Warning,
                                IssueDescription = sftpLocation.Name + " - Application / Port /URI is not available in BizTalk"
                            });

                            LoggingHelper.Info(PluginName.SFTP, "Logging Orphaned URI Details for " + sftpLocation.Name);
                            LoggingHelper.Info(PluginName.SFTP, uri);
                            LoggingHelper.Info(PluginName.SFTP, String.Format("(UTC Converted) UTC Time: {0}", ConvertToUTCTime(DateTime.Now)));
                        }
                        // lastRunState takes whatever status the entry holds after this pass, so
                        // the entry leaves the NotConfigured state unless its status is itself
                        // NotConfigured, and later runs wait for the polling interval.
                        sftpLocation.lastRunTime = DateTime.UtcNow;
                        sftpLocation.lastRunState = sftpLocation.MonitorStatus;

                        var existingConfigs = MonitoringDb.GetAlertMonitorSerializedConfig(environment.Id, alarmId.ToString(), monitorGroupType.ToString(), monitorGroupName, monitorName);
                        // The whole list is serialized and saved after each due entry, so with
                        // three due entries the config is written three times, each save carrying
                        // the entries updated so far.
                        var newConfig = MonitorConfigSerializer.Serialize(monitorConfig, PluginDataFormat.Json);
                        bool removeMyConfig;
                        MonitoringDb.ManageAlertMonitorConfig(environment.Id, alarmId.ToString(), monitorGroupType.ToString(), monitorGroupName, monitorName, newConfig, out removeMyConfig);
                    }
                }
            }
            // The returned issues are rebuilt from every entry's issue list, each again stamped
            // with the owning entry's Id.
            issues = new List<Issue>();
            foreach (var monitor in monitorConfig)
            {
                if (monitor.issue.Count > 0)
                {
                    foreach (var eachissue in monitor.issue)
                    {
                        Issue issue = new Issue
                        {
                            ArtifactName = eachissue.ArtifactName,
                            IssueType = eachissue.IssueType,
                            IssueDescription = eachissue.IssueDescription,
                            OptionalDetails = eachissue.OptionalDetails,
                            MonitoringDescriptions = eachissue.MonitoringDescriptions,
                            ArtifactConfiguredId = monitor.Id.ToString()
                        };
                        issues.Add(issue);
                    }
                }
            }
            return GetOverAllMonitoringStatus(monitorConfig);
        }

        /// <summary>
        /// Converts a local time to UTC and drops the seconds and milliseconds components:
        /// 10:15:42.250 local at UTC+2 gives 08:15:00.000.
        /// </summary>
        private static DateTime ConvertToUTCTime(DateTime dt)
        {
            DateTime utcTime = TimeZoneInfo.ConvertTimeToUtc(dt, TimeZoneInfo.Local);
            utcTime = utcTime.Subtract(new TimeSpan(0, 0, 0, 0, utcTime.Millisecond));
            utcTime = utcTime.Subtract(new TimeSpan(0, 0, 0, utcTime.Second));
            return utcTime;
        }

        #region Private Methods

        /// <summary>
        /// Not-configured entries don't count, and an empty result gives NotConfigured. Once
        /// Critical is reached it stays. Otherwise the last non-Healthy status wins: Warning then
        /// Critical gives Critical, and Critical then Warning also gives Critical.
        /// </summary>
        private MonitorStatus GetOverAllMonitoringStatus(List<MonitoringSFTP> sftpList)
        {
            var overAllStatus = MonitorStatus.NotConfigured;
            // Entries flagged not configured are filtered out first, so a list holding only such
            // entries ends as NotConfigured.
            sftpList = (from sftp in sftpList
                        where sftp.IsNotConfigured == false
                        select sftp).ToList();
            if (sftpList != null && sftpList.Count > 0)
            {
                // With at least one configured entry the status starts at Healthy; two Healthy
                // entries leave it Healthy.
                overAllStatus = MonitorStatus.Healthy;
                for (int i = 0; i < sftpList.Count; i++)
                {
                    if (sftpList[i].MonitorStatus != MonitorStatus.Healthy && overAllStatus != MonitorStatus.Critical)
                        overAllStatus = sftpList[i].MonitorStatus;
                }
            }
            return overAllStatus;
        }

        /// <summary>
        /// Reads every SFTP receive location and send port from the management database named in
        /// the environment settings and maps the rows to monitor entries. Callers trim the URIs and
        /// match them against saved entries.
        /// </summary>
        private MonitoringSFTPList GetAllSFTPLocations(BizTalkEnvironmentSetting environmentSetting)
        {
            MonitoringSFTPList monitorList = new MonitoringSFTPList();
            // Uses Windows integrated authentication against the management database, with a 30
            // second connection timeout.
            var connectionString = "Data Source=" + environmentSetting.MgmtDbSqlInstanceName + ";Database=" + environmentSetting.MgmtDbName + ";Connection Timeout=30;INTEGRATED SECURITY=sspi";
            // Receive locations are joined to their port, application, adapter, handler and host,
            // and kept by adapter name, either exactly SFTP or matching the LIKE pattern.
            string receiveLocationssquery = "SELECT rl.Name as [ReceiveLocation],rp.nvcName as [ReceivePort],rl.InboundTransportURL as [URI],app.nvcName as [ApplicationName], adp.Name as [SftpAdapterType] FROM [dbo].[adm_ReceiveLocation] rl JOIN [dbo].[bts_receiveport] rp on rl.ReceivePortId = rp.nID JOIN [dbo].[bts_application] app on rp.nApplicationID = app.nID JOIN [dbo].[adm_Adapter] adp on rl.AdapterId = adp.Id JOIN [dbo].[adm_ReceiveHandler] rh on rl.ReceiveHandlerId = rh.Id JOIN [dbo].[adm_Host] h on rh.HostId = h.Id WHERE rl.Name IS NOT NULL AND adp.Name = 'SFTP' OR adp.Name LIKE '%nsoftware.SFTP%'";
            // Send ports come from their transports, send handlers and adapters through left
            // joins, kept by the same adapter name rules.
            string sendPortsQuery = "SELECT sp.nvcName as [SendPortName],pt.nvcAddress as [URI],adp.Name as [SftpAdapterType] ,app.nvcName as [ApplicationName] FROM [dbo].[bts_sendport] sp JOIN[dbo].[bts_application] app ON app.nID = sp.nApplicationID LEFT JOIN[dbo].[bts_sendport_transport] pt ON pt.nTransportTypeId IS NOT NULL AND pt.nSendPortID = sp.nID LEFT JOIN[dbo].[adm_SendHandler] sh ON sh.Id = pt.nSendHandlerID LEFT JOIN[dbo].[adm_Host] h ON h.Id = sh.HostId\r\n LEFT JOIN[dbo].[adm_Adapter] adp ON adp.Id = sh.AdapterId WHERE sp.nvcName IS NOT NULL AND adp.Name ='SFTP' OR adp.Name LIKE '%nsoftware.SFTP%'";
            // One command object is reused for both queries by swapping its text, and it is
            // disposed once both tables are read.
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.CommandText = receiveLocationssquery;
            DataTable sftpRecieveLocations = DatabaseManager.ExecuteSQLQuery(connectionString, sqlCommand);
            sqlCommand.CommandText = sendPortsQuery;
            DataTable sftpSendPorts = DatabaseManager.ExecuteSQLQuery(connectionString, sqlCommand);

            sqlCommand.Dispose();

            // Each receive location row becomes an entry typed ReceiveLocation, carrying its
            // receive port name. Convert.ToString turns a database null into an empty string.
            monitorList.AddRange(
                (from sftpRecieveLocation in sftpRecieveLocations.AsEnumerable()
                 select new MonitoringSFTP
                 {
                     ApplicationName = Convert.ToString(sftpRecieveLocation["ApplicationName"]),
                     ArtifactType = LocationArtifactTypes.ReceiveLocation.Description(),
                     Name = Convert.ToString(sftpRecieveLocation["ReceiveLocation"]),
                     ReceivePortName = Convert.ToString(sftpRecieveLocation["ReceivePort"]),
                     URI = Convert.ToString(sftpRecieveLocation["URI"]),
                     SftpAdapterType = Convert.ToString(sftpRecieveLocation["SftpAdapterType"])
                 }).ToList());

            // Send port rows become entries typed SendPort, with no receive port name; they follow
            // the receive locations in the list.
            monitorList.AddRange(
                (from sftpSendPort in sftpSendPorts.AsEnumerable()
                 select new MonitoringSFTP
                 {
                     ApplicationName = Convert.ToString(sftpSendPort["ApplicationName"]),
                     ArtifactType = LocationArtifactTypes.SendPort.Description(),
                     Name = Convert.ToString(sftpSendPort["SendPortName"]),
                     URI = Convert.ToString(sftpSendPort["URI"]),
                     SftpAdapterType = Convert.ToString(sftpSendPort["SftpAdapterType"])
                 }).ToList());
            return monitorList;
        }

        #endregion
    }
}
