/*
 * Implements the monitor plugin contract for a list of local or network folder monitors kept in a
 * serialized config string. Saving a config through ManageSerializedMonitorConfig converts it to
 * JSON and resets each entry so its next status request checks it. GetMonitorStatus runs
 * FileMonitorHelper.ThresholdChecks on the entries that are due, writes the list back through
 * MonitoringDb and returns the collected issues. GetSerializedMonitorConfig runs the checks
 * straight away for the monitorable entries. The proxy settings passed in are never used by this
 * plugin. Run times and states survive between calls only inside the config string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Folder.File.Common.EntityObjects;
using Zalvofen.RenreTro.Common.Database;
using Zalvofen.RenreTro.Common.Database.Managers;

namespace SELVETRO.Plugin.Folder.File
{
    /// <summary>
    /// MEF exports this class as the "File" monitor plugin: file count and folder size of local or
    /// network folders.
    /// </summary>
    [Export(typeof(IB360MonitorPlugin))]
    [ExportMetadata("PluginName", "File")]
    public class FileMonitoring : IB360MonitorPlugin
    {
        public string GetSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, MonitorGroupType monitorGroupType,
            string monitorGroupName, string monitorName, out MonitorStatus status, PluginDataFormat format, GatewayProxy proxySettings)
        {
            // With a null or empty config the list stays empty, so the result is an empty
            // serialized list and NotConfigured.
            var fileMonitors = new FileMonitoringProcessList();
            var helper = new FileMonitorHelper();
            if (!string.IsNullOrEmpty(existingSerializedConfig))
            {
                fileMonitors = MonitorConfigSerializer.Deserialize<FileMonitoringProcessList>(existingSerializedConfig);
                foreach (var fileMonitor in fileMonitors)
                {
                    // Only entries with CanMonitor set are checked; the others return the status
                    // they were deserialized with.
                    if (fileMonitor.CanMonitor)
                    {
                        helper.ThresholdChecks(fileMonitor);
                    }
                }
            }
            status = GetOverAllMonitoringStatus(fileMonitors);
            // Serialized in the caller's format for display; the stored copies are always JSON.
            return MonitorConfigSerializer.Serialize(fileMonitors, format);
        }

        public string ManageSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, string newSerializedConfig,
            MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, PluginDataFormat format, out bool removeMyConfig, List<string> allExistingSerializedConfigs)
        {
            removeMyConfig = false;
            // An empty string or "[]" means no folder is left, so the caller is told to remove
            // this config and the input is returned unchanged.
            if (string.IsNullOrEmpty(newSerializedConfig) || newSerializedConfig.Equals("[]"))
            {
                removeMyConfig = true;
                return newSerializedConfig;
            }
            // The incoming format may vary, but the result is always JSON, matching what
            // GetMonitorStatus saves.
            var fileMonitors = MonitorConfigSerializer.Deserialize<FileMonitoringProcessList>(newSerializedConfig, format);
            if (fileMonitors != null)
            {
                // A new or changed folder is checked on the next run, whatever the polling interval.
                fileMonitors.ForEach(monitor =>
                {
                    monitor.lastRunState = MonitorStatus.NotConfigured;
                    monitor.lastRunTime = DateTime.UtcNow;
                });
            }
            return MonitorConfigSerializer.Serialize(fileMonitors, PluginDataFormat.Json);
        }

        public MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName,
            string monitorName, string serializedConfig, out List<Issue> issues, out bool isAutoCorrected, GatewayProxy proxySettings)
        {
            isAutoCorrected = false;
            var fileMonitors = new FileMonitoringProcessList();
            var helper = new FileMonitorHelper();
            if (!string.IsNullOrEmpty(serializedConfig))
            {
                fileMonitors = MonitorConfigSerializer.Deserialize<FileMonitoringProcessList>(serializedConfig);
                foreach (var fileMonitor in fileMonitors)
                {
                    // Both times are compared in local time, with the interval in minutes. For
                    // example, with a last run at 08:30 and an interval of 60, the folder is
                    // checked from 09:30 onward. Before then it is skipped and keeps the issues
                    // from its stored config.
                    var pollingInterval = MonitoringDb.GetPollingInterval(environment.Id, MonitoirngModule.File);
                    if (fileMonitor.lastRunState == MonitorStatus.NotConfigured ||
                        DateTimeHelper.ConvertToLocalTime(DateTime.UtcNow) >= DateTimeHelper.ConvertToLocalTime(Convert.ToDateTime(fileMonitor.lastRunTime)).AddMinutes(pollingInterval))
                    {
                        // Clearing both lists first keeps issues from this folder's previous run,
                        // or from earlier folders on the same helper, out of this result.
                        fileMonitor.issue = new List<Issue>();
                        helper.Issues = new List<Issue>();
                        helper.ThresholdChecks(fileMonitor);
                        foreach (var issue in helper.Issues)
                        {
                            // Copies each issue and stamps it with the folder entry's Id, linking
                            // it back to the configured folder.
                            fileMonitor.issue.Add(new Issue
                            {
                                ArtifactName = issue.ArtifactName,
                                IssueDescription = issue.IssueDescription,
                                IssueType = issue.IssueType,
                                OptionalDetails = issue.OptionalDetails,
                                MonitoringDescriptions = issue.MonitoringDescriptions,
                                ArtifactConfiguredId = fileMonitor.Id.ToString()
                            });
                        }
                        fileMonitor.lastRunTime = DateTime.UtcNow;
                        // Storing the check's status here means the entry is no longer
                        // NotConfigured and now waits for its polling interval.
                        fileMonitor.lastRunState = fileMonitor.MonitorStatus;
                        // The full list is written after every checked folder, so later runs see
                        // the new run time, state and issues; the isNewMap result is not used.
                        MonitoringDb.ManageAlertMonitorConfig(environment.Id, alarmId.ToString(), monitorGroupType.ToString(), monitorGroupName, monitorName,
                            MonitorConfigSerializer.Serialize(fileMonitors, PluginDataFormat.Json), out bool isNewMap);
                    }
                }
            }
            // Issues come from every folder, so a folder skipped this run still reports the issues
            // saved at its last check.
            issues = new List<Issue>();
            foreach (var fileMonitor in fileMonitors)
            {
                if (fileMonitor.issue != null)
                {
                    issues.AddRange(fileMonitor.issue);
                }
            }
            return GetOverAllMonitoringStatus(fileMonitors);
        }

        /// <summary>
        /// NotConfigured when no folder is configured; otherwise Healthy unless a folder is not,
        /// and Critical stays once reached.
        /// </summary>
        private MonitorStatus GetOverAllMonitoringStatus(FileMonitoringProcessList fileMonitors)
        {
            // Each later non-Healthy status overwrites the previous one unless Critical was
            // already reached. For example, Healthy, Critical, NotConfigured gives Critical, and
            // NotConfigured, Healthy gives NotConfigured.
            var status = MonitorStatus.NotConfigured;
            if (fileMonitors != null && fileMonitors.Count > 0)
            {
                status = MonitorStatus.Healthy;
                foreach (var fileMonitor in fileMonitors)
                {
                    if (fileMonitor.MonitorStatus != MonitorStatus.Healthy && status != MonitorStatus.Critical)
                    {
                        status = fileMonitor.MonitorStatus;
                    }
                }
            }
            return status;
        }
    }
}
