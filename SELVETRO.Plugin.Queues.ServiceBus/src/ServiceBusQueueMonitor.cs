/*
 * Implements the monitor plugin contract for Azure Service Bus queue monitors whose stored config
 * is always XML. ManageSerializedMonitorConfig encrypts each connection string for the server
 * before storing. GetMonitorStatus checks the queues that are due with ServiceBusQueueHelper,
 * encrypts the connection string for the server again, keeps only the abnormal issues and saves
 * the XML through MonitoringDb. GetSerializedMonitorConfig runs the checks for display and returns
 * the caller's format. Unlike the other plugins, a queue is due when its monitorStatus is
 * NotConfigured or when its interval has passed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Queues.ServiceBus.Common.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.Common.Database;
using Zalvofen.RenreTro.Common.Database.Managers;

namespace SELVETRO.Plugin.Queues.ServiceBus
{
    /// <summary>
    /// MEF exports this class as the "AzureServiceBusQueue" monitor plugin: the threshold checks of
    /// ServiceBusQueueHelper on Azure Service Bus queues. The configs are stored as XML with the
    /// connection strings encrypted for the server.
    /// </summary>
    [Export(typeof(IB360MonitorPlugin))]
    [ExportMetadata("PluginName", "AzureServiceBusQueue")]
    public class ServiceBusQueueMonitor : IB360MonitorPlugin
    {
        public string GetSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, MonitorGroupType monitorGroupType, string monitorGroupName,
            string monitorName, out MonitorStatus status, PluginDataFormat format, GatewayProxy proxySettings)
        {
            var queues = new MonitoringServiceBusQueues();
            var helper = new ServiceBusQueueHelper();
            if (!string.IsNullOrEmpty(existingSerializedConfig))
            {
                // Stored configs are read as XML whatever format the caller passes; format only
                // shapes the returned text.
                queues = MonitorConfigSerializer.Deserialize<MonitoringServiceBusQueues>(existingSerializedConfig, PluginDataFormat.Xml);
                foreach (var queue in queues)
                {
                    // Leaves the connection string encrypted for the client.
                    helper.ThresholdChecks(queue);
                }
            }
            status = GetOverAllMonitoringStatus(queues);
            // The returned text carries the connection strings as the helper left them, not in the
            // server-encrypted form that is stored.
            return MonitorConfigSerializer.Serialize(queues, format);
        }

        public string ManageSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, string newSerializedConfig, MonitorGroupType monitorGroupType,
            string monitorGroupName, string monitorName, PluginDataFormat format, out bool removeMyConfig, List<string> allExistingSerializedConfigs)
        {
            removeMyConfig = false;
            // An empty string or "[]" means no queue is left; the caller is told to remove this
            // config, and the input is returned unchanged.
            if (string.IsNullOrEmpty(newSerializedConfig) || newSerializedConfig.Equals("[]"))
            {
                removeMyConfig = true;
                return newSerializedConfig;
            }
            var queues = MonitorConfigSerializer.Deserialize<MonitoringServiceBusQueues>(newSerializedConfig, format);
            foreach (var queue in queues)
            {
                // A queue with no connection string is stored as it is; every other connection
                // string is encrypted for the server before the XML is written.
                if (!string.IsNullOrEmpty(queue.connectionString))
                {
                    queue.connectionString = RenreTroCryptoGraphyHandler.EncryptToServer(queue.connectionString);
                }
            }
            // Always written as XML, the format both GetSerializedMonitorConfig and
            // GetMonitorStatus read.
            return MonitorConfigSerializer.Serialize(queues, PluginDataFormat.Xml);
        }

        public MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName,
            string serializedConfig, out List<Issue> issues, out bool isAutoCorrected, GatewayProxy proxySettings)
        {
            isAutoCorrected = false;
            var queues = new MonitoringServiceBusQueues();
            var helper = new ServiceBusQueueHelper();
            if (!string.IsNullOrEmpty(serializedConfig))
            {
                queues = MonitorConfigSerializer.Deserialize<MonitoringServiceBusQueues>(serializedConfig, PluginDataFormat.Xml);
                foreach (var queue in queues)
                {
                    // A queue whose stored monitorStatus is still NotConfigured is checked at
                    // once. Otherwise the interval, in minutes, is measured in local time. For
                    // example, with a last run at 09:00 and an interval of 10, the queue is due
                    // from 09:10.
                    var pollingInterval = MonitoringDb.GetPollingInterval(environment.Id, MonitoirngModule.AzureServiceBusQueue);
                    if (queue.monitorStatus == MonitorStatus.NotConfigured ||
                        DateTimeHelper.ConvertToLocalTime(DateTime.UtcNow) >= DateTimeHelper.ConvertToLocalTime(Convert.ToDateTime(queue.lastRunTime)).AddMinutes(pollingInterval))
                    {
                        // The run time is recorded before the check, so the next interval is
                        // measured from when this check started.
                        queue.lastRunTime = DateTime.UtcNow;
                        queue.issue = new List<Issue>();
                        // Both lists are cleared so issues from this queue's previous run, or from
                        // other queues using the same helper, are not carried over.
                        helper.Issues = new List<Issue>();
                        helper.ThresholdChecks(queue);
                        // The helper hands the connection string back encrypted for the client; it is stored for the server.
                        queue.connectionString = RenreTroCryptoGraphyHandler.EncryptToServer(queue.connectionString);
                        foreach (var issue in helper.Issues)
                        {
                            // Issues of type Normal are dropped, so only abnormal results are
                            // returned to the caller and stored in the config.
                            if (issue.IssueType != IssueType.Normal)
                            {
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
                        }
                        // The XML is saved after each checked queue, once its connection string
                        // has been encrypted for the server again, so the next run reads the same
                        // form ManageSerializedMonitorConfig writes; isUpdated is not read.
                        MonitoringDb.ManageAlertMonitorConfig(environment.Id, alarmId.ToString(), monitorGroupType.ToString(), monitorGroupName, monitorName,
                            MonitorConfigSerializer.Serialize(queues, PluginDataFormat.Xml), out bool isUpdated);
                    }
                }
            }
            // Issues are gathered from every queue, including those not due this run, whose lists
            // hold the abnormal issues saved at their last check.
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
        private MonitorStatus GetOverAllMonitoringStatus(MonitoringServiceBusQueues queues)
        {
            // Statuses come from monitorStatus. A later non-Healthy value overwrites an earlier
            // one unless Critical was already reached. For example, NotConfigured, Critical,
            // Healthy gives Critical, while Healthy, NotConfigured gives NotConfigured.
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
