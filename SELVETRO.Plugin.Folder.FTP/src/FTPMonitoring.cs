/*
 * Implements the monitor plugin contract for a list of FTP folder monitors held as a serialized
 * config string. ManageSerializedMonitorConfig turns an edited config into JSON and marks every
 * entry for a check on the next run. GetMonitorStatus checks the entries whose polling interval
 * has passed with FTPHelper, saves the list through MonitoringDb and collects the issues.
 * GetSerializedMonitorConfig checks the monitorable entries on demand and returns the result in
 * the caller's format. Nothing is kept on the instance; lastRunTime and lastRunState travel inside
 * the config string from one call to the next.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Folder.FTP.Common.EntityObjects;
using Zalvofen.RenreTro.Common.Database;
using Zalvofen.RenreTro.Common.Database.Managers;

namespace SELVETRO.Plugin.Folder.FTP
{
    /// <summary>
    /// MEF exports this class as the "FTP" monitor plugin: file count and folder size of folders on FTP servers.
    /// </summary>
    [Export(typeof(IB360MonitorPlugin))]
    [ExportMetadata("PluginName", "FTP")]
    public class FTPMonitoring : IB360MonitorPlugin
    {
        public string GetSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, MonitorGroupType monitorGroupType,
            string monitorGroupName, string monitorName, out MonitorStatus status, PluginDataFormat format, GatewayProxy proxySettings)
        {
            // Starts as an empty list, so a null or empty config yields nothing to check and a
            // NotConfigured status.
            var ftpMonitors = new MonitoringFTPList();
            var helper = new FTPHelper();
            if (!string.IsNullOrEmpty(existingSerializedConfig))
            {
                ftpMonitors = MonitorConfigSerializer.Deserialize<MonitoringFTPList>(existingSerializedConfig);
                foreach (var ftpMonitor in ftpMonitors)
                {
                    // Entries with CanMonitor false are not checked and keep the status they were
                    // deserialized with.
                    if (ftpMonitor.CanMonitor)
                    {
                        helper.ThresholdChecks(ftpMonitor, proxySettings);
                    }
                }
            }
            status = GetOverAllMonitoringStatus(ftpMonitors);
            // Returned in the format the caller asks for, unlike the other methods, which always
            // write JSON.
            return MonitorConfigSerializer.Serialize(ftpMonitors, format);
        }

        public string ManageSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, string newSerializedConfig,
            MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, PluginDataFormat format, out bool removeMyConfig, List<string> allExistingSerializedConfigs)
        {
            removeMyConfig = false;
            // An empty string or an empty JSON array means every location was removed;
            // removeMyConfig tells the caller to drop this config, and the input is returned
            // unchanged.
            if (string.IsNullOrEmpty(newSerializedConfig) || newSerializedConfig.Equals("[]"))
            {
                removeMyConfig = true;
                return newSerializedConfig;
            }
            // Read in the caller's format but always written back as JSON, the same format
            // GetMonitorStatus uses when it stores the list.
            var ftpMonitors = MonitorConfigSerializer.Deserialize<MonitoringFTPList>(newSerializedConfig, format);
            if (ftpMonitors != null)
            {
                // A new or changed location is checked on the next run, whatever the polling interval.
                ftpMonitors.ForEach(monitor =>
                {
                    monitor.lastRunState = MonitorStatus.NotConfigured;
                    monitor.lastRunTime = DateTime.UtcNow;
                });
            }
            return MonitorConfigSerializer.Serialize(ftpMonitors, PluginDataFormat.Json);
        }

        public MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName,
            string monitorName, string serializedConfig, out List<Issue> issues, out bool isAutoCorrected, GatewayProxy proxySettings)
        {
            isAutoCorrected = false;
            var ftpMonitors = new MonitoringFTPList();
            var helper = new FTPHelper();
            if (!string.IsNullOrEmpty(serializedConfig))
            {
                ftpMonitors = MonitorConfigSerializer.Deserialize<MonitoringFTPList>(serializedConfig);
                foreach (var ftpMonitor in ftpMonitors)
                {
                    // The interval is in minutes, and both times go through ConvertToLocalTime.
                    // For example, with a last run at 10:00 and an interval of 15, the entry is
                    // due from 10:15. At 10:14 it is skipped and keeps the issues stored from its
                    // previous check.
                    var pollingInterval = MonitoringDb.GetPollingInterval(environment.Id, MonitoirngModule.FTP);
                    if (ftpMonitor.lastRunState == MonitorStatus.NotConfigured ||
                        DateTimeHelper.ConvertToLocalTime(DateTime.UtcNow) >= DateTimeHelper.ConvertToLocalTime(Convert.ToDateTime(ftpMonitor.lastRunTime)).AddMinutes(pollingInterval))
                    {
                        // Both lists are reset so that issues from this entry's previous run, or
                        // from earlier entries sharing this helper, do not carry over.
                        ftpMonitor.issue = new List<Issue>();
                        helper.Issues = new List<Issue>();
                        helper.ThresholdChecks(ftpMonitor, proxySettings);
                        foreach (var issue in helper.Issues)
                        {
                            // Each issue is copied with ArtifactConfiguredId set to the entry's
                            // Id, which ties it to the configured location.
                            ftpMonitor.issue.Add(new Issue
                            {
                                ArtifactName = issue.ArtifactName,
                                IssueDescription = issue.IssueDescription,
                                IssueType = issue.IssueType,
                                OptionalDetails = issue.OptionalDetails,
                                MonitoringDescriptions = issue.MonitoringDescriptions,
                                ArtifactConfiguredId = ftpMonitor.Id.ToString()
                            });
                        }
                        ftpMonitor.lastRunTime = DateTime.UtcNow;
                        // lastRunState takes the status the check left on the entry; once it is no
                        // longer NotConfigured, the entry waits for its polling interval.
                        ftpMonitor.lastRunState = ftpMonitor.MonitorStatus;
                        // The whole list is saved after each checked entry, so the stored config
                        // holds the new run time, state and issues; isNewMap is not read.
                        MonitoringDb.ManageAlertMonitorConfig(environment.Id, alarmId.ToString(), monitorGroupType.ToString(), monitorGroupName, monitorName,
                            MonitorConfigSerializer.Serialize(ftpMonitors, PluginDataFormat.Json), out bool isNewMap);
                    }
                }
            }
            // Issues are collected from every entry, including skipped ones, whose lists still
            // hold the results stored at their last check.
            issues = new List<Issue>();
            foreach (var ftpMonitor in ftpMonitors)
            {
                if (ftpMonitor.issue != null)
                {
                    issues.AddRange(ftpMonitor.issue);
                }
            }
            return GetOverAllMonitoringStatus(ftpMonitors);
        }

        /// <summary>
        /// NotConfigured when no location is configured; otherwise Healthy unless a location is not,
        /// and Critical stays once reached.
        /// </summary>
        private MonitorStatus GetOverAllMonitoringStatus(MonitoringFTPList ftpMonitors)
        {
            // A later non-Healthy status replaces an earlier one until Critical is reached. For
            // example, Healthy, NotConfigured, Healthy ends as NotConfigured, and NotConfigured,
            // Critical, Healthy ends as Critical.
            var status = MonitorStatus.NotConfigured;
            if (ftpMonitors != null && ftpMonitors.Count > 0)
            {
                status = MonitorStatus.Healthy;
                foreach (var ftpMonitor in ftpMonitors)
                {
                    if (ftpMonitor.MonitorStatus != MonitorStatus.Healthy && status != MonitorStatus.Critical)
                    {
                        status = ftpMonitor.MonitorStatus;
                    }
                }
            }
            return status;
        }
    }
}
