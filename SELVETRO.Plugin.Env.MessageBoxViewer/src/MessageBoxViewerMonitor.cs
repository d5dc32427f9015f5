/*
 * Exposes the profile health check as a MEF-exported IB360MonitorPlugin. The stored config is an
 * XML list of profiles, each carrying its own critical and non-critical limits.
 * ManageSerializedMonitorConfig converts incoming config to XML or asks for its removal.
 * GetSerializedMonitorConfig and GetMonitorStatus both read that XML, refresh each profile's
 * counts and orphan flag through Helper.GetMessageBoxViewerReport, set a status on each profile,
 * and fold those into one status with GetOverAllMonitoringStatus. GetMonitorStatus also produces
 * one Issue for each exceeded limit or orphaned profile.
 */
using System;
using System.Collections.Generic;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Env.MessageBoxViewer.Common.EntityObjects;
using SELVETRO.Common.EntityObjects.Plugin;

namespace SELVETRO.Plugin.Env.MessageBoxViewer
{
    /// <summary>
    /// Export registers the class under the IB360MonitorPlugin contract, and ExportMetadata
    /// attaches PluginName as metadata that importers can filter on.
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(IB360MonitorPlugin))]
    [System.ComponentModel.Composition.ExportMetadata("PluginName", "BizTalkHealthMonitor")]
    public class MessageBoxViewerMonitor : IB360MonitorPlugin
    {
        /// <summary>
        /// Reads the stored config as XML but returns the refreshed profiles serialized in the
        /// requested format; status carries the rolled-up result.
        /// </summary>
        public string GetSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, out MonitorStatus status, PluginDataFormat format, GatewayProxy proxySettings)
        {
            MonitoringBHMProfileCollection configuredMonitoringBHMProfiles = new MonitoringBHMProfileCollection();
            MonitoringMessageBoxViewerReport monitoringMessageBoxViewer = new MonitoringMessageBoxViewerReport();
            if (!String.IsNullOrEmpty(existingSerializedConfig))
            {
                // Read as XML regardless of format, because ManageSerializedMonitorConfig always
                // saves XML.
                configuredMonitoringBHMProfiles = MonitorConfigSerializer.Deserialize<MonitoringBHMProfileCollection>(existingSerializedConfig, PluginDataFormat.Xml);
                foreach (MonitoringMessageBoxViewerReport monitoringBHMProfile in configuredMonitoringBHMProfiles)
                {
                    // Each profile triggers up to five queries of its own (environment lookup,
                    // profile count, schedule, tool setting, latest execution), so database work
                    // grows with the number of profiles.
                    monitoringMessageBoxViewer = Helper.GetMessageBoxViewerReport(environment, monitoringBHMProfile.profileId, monitoringBHMProfile.profileName);
                    // Only the measured values and the orphan flag are copied; the configured
                    // limits, id and name stay as stored, and monitorStatus is set next by
                    // ThresholdChecks.
                    monitoringBHMProfile.currentMaxCriticalErrors = monitoringMessageBoxViewer.currentMaxCriticalErrors;
                    monitoringBHMProfile.currentMaxNonCriticalErrors = monitoringMessageBoxViewer.currentMaxNonCriticalErrors;
                    monitoringBHMProfile.lastRunTime = monitoringMessageBoxViewer.lastRunTime;
                    monitoringBHMProfile.isOrphaned = monitoringMessageBoxViewer.isOrphaned;
                }
                // ThresholdChecks gives Warning to orphaned profiles without checking limits and
                // adds no issues; GetMonitorStatus checks the limits first and applies the orphan
                // rule last.
                Helper.ThresholdChecks(configuredMonitoringBHMProfiles);
            }
            // An empty or missing config gives an empty collection, so the status comes out as
            // NotConfigured.
            status = GetOverAllMonitoringStatus(configuredMonitoringBHMProfiles);
            return MonitorConfigSerializer.Serialize<MonitoringBHMProfileCollection>(configuredMonitoringBHMProfiles, format);
        }
        public string ManageSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, string newSerializedConfig, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, PluginDataFormat format, out bool removeMyConfig, List<string> allExistingSerializedConfigs)
        {
            // removeMyConfig asks the caller to drop this monitor's stored config; it is set only
            // for empty input.
            removeMyConfig = false;
            // "[]", an empty JSON list of profiles, counts as empty, and the input is returned
            // unchanged in that case.
            if (string.IsNullOrEmpty(newSerializedConfig) || newSerializedConfig.Equals("[]"))
            {
                removeMyConfig = true;
                return newSerializedConfig;
            }
            MonitoringBHMProfileCollection profileCollection = MonitorConfigSerializer.Deserialize<MonitoringBHMProfileCollection>(newSerializedConfig, format);
            // Converts from the caller's format to XML, so the stored config is always XML and the
            // later reads can rely on PluginDataFormat.Xml.
            string profileToSave = MonitorConfigSerializer.Serialize<MonitoringBHMProfileCollection>(profileCollection, PluginDataFormat.Xml);
            return profileToSave;
        }
        /// <summary>
        /// Unlike GetSerializedMonitorConfig, this computes statuses inline and reports each cause
        /// as an Issue. A profile that is over both limits and also orphaned yields three issues
        /// but ends as Warning.
        /// </summary>
        public MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, string serializedConfig, out List<Issue> issues, out bool isAutoCorrected, GatewayProxy proxySettings)
        {
            MonitoringBHMProfileCollection configuredMonitoringBHMProfiles = new MonitoringBHMProfileCollection();
            MonitoringMessageBoxViewerReport monitoringMessageBoxViewerReport = null;
            if (!String.IsNullOrEmpty(serializedConfig))
            {
                configuredMonitoringBHMProfiles = MonitorConfigSerializer.Deserialize<MonitoringBHMProfileCollection>(serializedConfig, PluginDataFormat.Xml);
                foreach (MonitoringMessageBoxViewerReport monitoringBHMProfile in configuredMonitoringBHMProfiles)
                {
                    monitoringMessageBoxViewerReport = Helper.GetMessageBoxViewerReport(environment, monitoringBHMProfile.profileId, monitoringBHMProfile.profileName);

                    monitoringBHMProfile.currentMaxCriticalErrors = monitoringMessageBoxViewerReport.currentMaxCriticalErrors;
                    monitoringBHMProfile.currentMaxNonCriticalErrors = monitoringMessageBoxViewerReport.currentMaxNonCriticalErrors;
                    monitoringBHMProfile.lastRunTime = monitoringMessageBoxViewerReport.lastRunTime;
                    monitoringBHMProfile.isOrphaned = monitoringMessageBoxViewerReport.isOrphaned;

                }
            }
            // Set before the loop so callers get an empty list rather than null when there is no
            // config; isAutoCorrected is never set to true in this method.
            issues = new List<Issue>();
            isAutoCorrected = false;

                    foreach (MonitoringMessageBoxViewerReport monitoringBHMProfile in configuredMonitoringBHMProfiles)
                    {
                        monitoringBHMProfile.monitorStatus = MonitorStatus.Healthy;
                        // Strict comparison: a limit of 0 flags any critical error, while a count
                        // equal to the limit stays Healthy.
                        if (monitoringBHMProfile.currentMaxCriticalErrors > monitoringBHMProfile.maxCriticalErrors)
                        {
                            monitoringBHMProfile.monitorStatus = MonitorStatus.Critical;
                            issues.Add(new Issue()
                            {
                                ArtifactName = string.Empty,
                                OptionalDetails = string.Empty,
                                IssueType = IssueType.Error,
                                IssueDescription = string.Format("{0}: Number of Critical errors in last report is more than configured level. (Current Level: {1}, Configured Level: {2}).", monitoringBHMProfile.profileName, monitoringBHMProfile.currentMaxCriticalErrors, monitoringBHMProfile.maxCriticalErrors)
                            });     
                        }
                        // Checked independently of the critical limit, so one profile can get both
                        // issues; this issue is typed Error as well.
                        if (monitoringBHMProfile.currentMaxNonCriticalErrors > monitoringBHMProfile.maxNonCriticalErrors)
                        {
                            monitoringBHMProfile.monitorStatus = MonitorStatus.Critical;
                            issues.Add(new Issue()
                            {
                                ArtifactName = string.Empty,
                                OptionalDetails = string.Empty,
                                IssueType = IssueType.Error,
                                IssueDescription = string.Format("{0}: Number of Non-Critical errors in last report is more than configured level. (Current Level: {1}, Configured Level: {2}).", monitoringBHMProfile.profileName, monitoringBHMProfile.currentMaxNonCriticalErrors, monitoringBHMProfile.maxNonCriticalErrors)
                            });                         
                        }
                        // Runs after the limit checks, so an orphaned profile ends as Warning
                        // even if a limit check set it to Critical first.
                        if (monitoringBHMProfile.isOrphaned)
                        {
                            monitoringBHMProfile.monitorStatus = MonitorStatus.Warning;
                            issues.Add(new Issue()
                            {
                                ArtifactName = string.Empty,
                                OptionalDetails = string.Empty,
                                IssueType = IssueType.Warning,
                                IssueDescription = (monitoringBHMProfile.profileName + ": " + "The profile is not accessible. Please check the profile configuration is exist in the server.")
                            });
                        }
                    }

            // With no config the collection is empty and the result is NotConfigured.
            return GetOverAllMonitoringStatus(configuredMonitoringBHMProfiles);
        }
        /// <summary>
        /// Once a profile is Critical the result stays Critical; otherwise the last non-Healthy
        /// profile's status wins, so Warning (orphaned) then Healthy gives Warning.
        /// </summary>
        private static MonitorStatus GetOverAllMonitoringStatus(MonitoringBHMProfileCollection bhmProfiles)
        {
            MonitorStatus monitoringOverAllStatus = MonitorStatus.NotConfigured;

            if (bhmProfiles != null && bhmProfiles.Count > 0)
            {
                monitoringOverAllStatus = MonitorStatus.Healthy;
                foreach (MonitoringMessageBoxViewerReport profileItem in bhmProfiles)
                {
                    // Trace for Healthy, Warning, Critical, Warning: the result goes Healthy →
                    // Warning → Critical, and the fourth profile is skipped because the result is
                    // already Critical.
                    if (profileItem.monitorStatus != MonitorStatus.Healthy && monitoringOverAllStatus != MonitorStatus.Critical)
                    {
                        monitoringOverAllStatus = profileItem.monitorStatus;
                    }
                }
            }

            return monitoringOverAllStatus;
        }
    }
}
