/*
 * Implements the monitor plugin contract for a list of MSMQ queue monitors kept as a serialized
 * config string. ManageSerializedMonitorConfig converts an edited config to JSON without touching
 * run times. GetMonitorStatus checks each queue whose polling interval has passed with MSMQHelper,
 * saves the list through MonitoringDb and gathers the issues. GetSerializedMonitorConfig checks
 * every queue on demand. Whether a queue is due depends only on its lastRunTime, and unlike the
 * folder plugins there is no run state on the queue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Queues.MSMQ.Common.EntityObjects;
using Zalvofen.RenreTro.Common.Database;
using Zalvofen.RenreTro.Common.Database.Managers;

namespace SELVETRO.Plugin.Queues.MSMQ
{
    /// <summary>
    /// MEF exports this class as the "MSMQ" monitor plugin: message counts, size and message age
    /// of local or remote MSMQ queues.
    /// </summary>
    [Export(typeof(IB360MonitorPlugin))]
    [ExportMetadata("PluginName", "MSMQ")]
    public class MSMQMonitor : IB360MonitorPlugin
    {
        public string GetSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, MonitorGroupType monitorGroupType,
            string monitorGroupName, string monitorName, out MonitorStatus status, PluginDataFormat format, GatewayProxy proxySettings)
        {
            // An empty or null config leaves this list empty, which gives NotConfigured and an
            // empty serialized result.
            var queues = new MonitoringMSMQueues();
            var helper = new MSMQHelper();
            if (!string.IsNullOrEmpty(existingSerializedConfig))
            {
                queues = MonitorConfigSerializer.Deserialize<MonitoringMSMQueues>(existingSerializedConfig);
                foreach (var queue in queues)
                {
                    // Every queue is checked here; unlike the folder plugins, this method has no
                    // per-entry switch that skips an entry.
                    helper.ThresholdChecks(queue);
                }
            }
            status = GetOverAllMonitoringStatus(queues);
            // Returned in the caller's format; the stored configs are JSON.
            return MonitorConfigSerializer.Serialize(queues, format);
        }

        public string ManageSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, string newSerializedConfig,
            MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, PluginDataFormat format, out bool removeMyConfig, List<string> allExistingSerializedConfigs)
        {
            removeMyConfig = false;
            // An empty string or "[]" means every queue was removed, so removeMyConfig is set and
            // the input comes back unchanged.
            if (string.IsNullOrEmpty(newSerializedConfig) || newSerializedConfig.Equals("[]"))
            {
                removeMyConfig = true;
                return newSerializedConfig;
            }
            // lastRunTime passes through unchanged, so whether a saved queue is checked on the
            // next run depends on the time it already carries.
            var queues = MonitorConfigSerializer.Deserialize<MonitoringMSMQueues>(newSerializedConfig, format);
            return MonitorConfigSerializer.Serialize(queues, PluginDataFormat.Json);
        }

        public MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName,
            string monitorName, string serializedConfig, out List<Issue> issues, out bool isAutoCorrected, GatewayProxy proxySettings)
        {
            isAutoCorrected = false;
            var queues = new MonitoringMSMQueues();
            var helper = new MSMQHelper();
            if (!string.IsNullOrEmpty(serializedConfig))
            {
                queues = MonitorConfigSerializer.Deserialize<MonitoringMSMQueues>(serializedConfig);
                foreach (var queue in queues)
                {
                    // A queue never checked has no lastRunTime, so it is checked at once.
                    var pollingInterval = MonitoringDb.GetPollingInterval(environment.Id, MonitoirngModule.MSMQ);
                    // The interval is in minutes, and both sides are converted to local time. For
                    // example, with a last run at 14:00 and an interval of 5, the queue is checked
                    // from 14:05. Until then it keeps the issues from its stored config.
                    if (DateTimeHelper.ConvertToLocalTime(DateTime.UtcNow) >= DateTimeHelper.ConvertToLocalTime(Convert.ToDateTime(queue.lastRunTime)).AddMinutes(pollingInterval))
                    {
                        // Resetting both lists keeps earlier results from this queue, or from
                        // queues checked before it on the same helper, out of this run.
                        queue.issue = new List<Issue>();
                        helper.Issues = new List<Issue>();
                        helper.ThresholdChecks(queue);
                        foreach (var issue in helper.Issues)
                        {
                            // Each copied issue carries the queue's id as ArtifactConfiguredId, so
                            // it can be matched to the configured queue.
                            queue.issue.Add(new Issue
                            {
                                ArtifactName = issue.ArtifactName,
                                IssueDescription = issue.IssueDescription,
                                IssueType = issue.IssueType,
                                OptionalDetails = issue.OptionalDetails,
                                MonitoringDescriptions = issue.MonitoringDescriptions,
                                ArtifactConfiguredId = queue.id.ToString()
                            });
                        }
                        queue.lastRunTime = DateTime.UtcNow;
                        // The whole list is saved after each checked queue, so the stored config
                        // holds the new lastRunTime and issues; isNewMap is ignored.
                        MonitoringDb.ManageAlertMonitorConfig(environment.Id, alarmId.ToString(), monitorGroupType.ToString(), monitorGroupName, monitorName,
                            MonitorConfigSerializer.Serialize(queues, PluginDataFormat.Json), out bool isNewMap);
                    }
                }
            }
            // Issues are collected from all queues, including those not due this run, whose lists
            // come from their last saved check.
            issues = new List<Issue>();
            foreach (var queue in queues)
            {
                if (queue.issue != null)
                {
                    issues.AddRange(queue.issue);
                }
            }
            return GetOverAllMonitoringStatus(queues);
        }

        /// <summary>
        /// NotConfigured when no queue is configured; otherwise Healthy unless a queue is not, and
        /// Critical stays once reached.
        /// </summary>
        private MonitorStatus GetOverAllMonitoringStatus(MonitoringMSMQueues queues)
        {
            // Statuses are read from monitorStatus. A later non-Healthy value replaces an earlier
            // one until Critical is reached. For example, Healthy, NotConfigured gives
            // NotConfigured, and Critical, NotConfigured stays Critical.
            var status = MonitorStatus.NotConfigured;
            if (queues != null && queues.Count > 0)
            {
                status = MonitorStatus.Healthy;
                foreach (var queue in queues)
                {
                    if (queue.monitorStatus != MonitorStatus.Healthy && status != MonitorStatus.Critical)
                    {
                        status = queue.monitorStatus;
                    }
                }
            }
            return status;
        }
    }
}
