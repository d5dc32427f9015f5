/*
 * Monitors a configured list of IBM MQ queues as a plugin, over three paths. A client read returns
 * the stored list with fresh threshold results and client-encrypted passwords. A save stamps the
 * new list and server-encrypts its passwords before it is stored. The periodic poll runs threshold
 * checks on each queue whose polling interval has elapsed. All paths deserialize into
 * MonitoringIBMMQueues, check queues through IBMMQHelper.ThresholdChecks and fold per-queue
 * results into one status with GetOverAllMonitoringStatus; the save's NotConfigured stamp makes
 * the next poll check every queue at once.
 */
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Queues.IBMMQ.Common.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.Common.Database;
using Zalvofen.RenreTro.Common.Database.Managers;
using System;
using System.Collections.Generic;

using System.ComponentModel.Composition;




namespace SELVETRO.Plugin.Queues.IBMMQ
{
    /// <summary>
    /// Exported through MEF as an IB360MonitorPlugin with PluginName metadata "IBMMQ", which lets a
    /// MEF import that filters on that metadata pick this class out.
    /// </summary>
    [Export(typeof(IB360MonitorPlugin))]
    [ExportMetadata("PluginName", "IBMMQ")]
    public class IBMMQMonitor : IB360MonitorPlugin
    {
        //Returns the stored config with the current threshold status of each queue and the passwords encrypted for the client

        public string GetSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, out MonitorStatus status, PluginDataFormat format, GatewayProxy proxySettings)
        {
            // An empty list is the fallback, so with no stored config the overall status comes out
            // NotConfigured and an empty list is serialized back.
            MonitoringIBMMQueues ibmMQQueues = new MonitoringIBMMQueues();
            IBMMQHelper helper = new IBMMQHelper();
            if (!string.IsNullOrEmpty(existingSerializedConfig))
            {
                //Deserializing exist config from monitoring_details table and get current status of the MQ queue
                ibmMQQueues = MonitorConfigSerializer.Deserialize<MonitoringIBMMQueues>(existingSerializedConfig);
                foreach (var ibmQueue in ibmMQQueues)
                {
                    if (ibmQueue.canMonitor)
                    {
                        // Only monitorable queues are checked here; the rest keep their stored
                        // fields and count as MonitorError in the overall status.
                        helper.ThresholdChecks(ibmQueue);
                    }
                    if (!string.IsNullOrWhiteSpace(ibmQueue.password))
                        ibmQueue.password = RenreTroCryptoGraphyHandler.EncryptToClient(ibmQueue.password);
                }
            }
            status = this.GetOverAllMonitoringStatus(ibmMQQueues);
            // The stored config is read without a format argument but written back in the format
            // the caller asked for.
            return MonitorConfigSerializer.Serialize<MonitoringIBMMQueues>(ibmMQQueues, format);
        }

        //Prepares the fresh config from the client to be stored in monitoring_details

        public string ManageSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, string newSerializedConfig, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, PluginDataFormat format, out bool removeMyConfig, List<string> allExistingSerializedConfigs)
        {
            removeMyConfig = false;
            // An empty payload or an empty JSON array means no queues are left, so the caller is
            // told to remove this config and the input is returned unchanged.
            if (string.IsNullOrEmpty(newSerializedConfig) || newSerializedConfig.Equals("[]"))
            {
                removeMyConfig = true;
                return newSerializedConfig;
            }
            MonitoringIBMMQueues ibmMQQueues = MonitorConfigSerializer.Deserialize<MonitoringIBMMQueues>(newSerializedConfig, format);
            if(ibmMQQueues != null)
            {
                ibmMQQueues.ForEach(monitor =>
                {
                    // NotConfigured makes GetMonitorStatus check this queue on its next run
                    // without waiting for the polling interval to pass since lastRunTime.
                    monitor.lastRunState = MonitorStatus.NotConfigured;
                    monitor.lastRunTime = DateTime.UtcNow;
                    if(!string.IsNullOrEmpty(monitor.password))
                        monitor.password = RenreTroCryptoGraphyHandler.EncryptToServer(monitor.password);
                });
            }

            // Always written as JSON whatever format the client sent, since this string is what
            // gets stored.
            return MonitorConfigSerializer.Serialize<MonitoringIBMMQueues>(ibmMQQueues, PluginDataFormat.Json);
        }

        //Called each time for monitoring IBMQ queues.
        //For each monitoring item whose polling interval has elapsed, it checks the threshold values and updates monitoring_details

        public MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, string serializedConfig, out List<Issue> issues, out bool isAutoCorrected, GatewayProxy proxySettings)
        {
            isAutoCorrected = false;
            MonitoringIBMMQueues ibmMQQueues = new MonitoringIBMMQueues();
            IBMMQHelper helper = new IBMMQHelper();
            if (!string.IsNullOrEmpty(serializedConfig))
            {
                //Deserializing exist config from monitoring_details table and get current status of the MQ queue
                ibmMQQueues = MonitorConfigSerializer.Deserialize<MonitoringIBMMQueues>(serializedConfig);
                foreach (var ibmQueue in ibmMQQueues)
                {
                    // Interval in minutes for the IBM queue module of this environment, read again
                    // for each queue.
                    var pollingInterval = MonitoringDb.GetPollingInterval(environment.Id, MonitoirngModule.IBMQueue);
                    // Example: lastRunTime 10:00 and an interval of 5 make the queue due at any
                    // run from 10:05 local time on; earlier runs skip it and keep its stored
                    // issues.
                    if ((ibmQueue.lastRunState == MonitorStatus.NotConfigured ||
                        DateTimeHelper.ConvertToLocalTime(DateTime.UtcNow) >= DateTimeHelper.ConvertToLocalTime(Convert.ToDateTime(ibmQueue.lastRunTime)).AddMinutes(Convert.ToInt32(pollingInterval))))
                    {
                        // Both lists are reset because the helper is shared by all queues in the
                        // loop, so issues from a previous queue or an earlier run would otherwise
                        // carry over.
                        ibmQueue.issue = new List<Issue>();
                        helper.Issues = new List<Issue>();
                        helper.ThresholdChecks(ibmQueue);
                        if (helper.Issues.Count > 0)
                        {
                            foreach (var issue in helper.Issues)
                            {
                                // Normal results are dropped, and each kept issue is tagged with
                                // the queue id so it can be traced to its configured queue.
                                if (issue.IssueType != IssueType.Normal)
                                {

                                    ibmQueue.issue.Add(new Issue()
                                    {
                                        ArtifactName = issue.ArtifactName,
                                        IssueDescription = issue.IssueDescription,
                                        IssueType = issue.IssueType,
                                        OptionalDetails = issue.OptionalDetails,
                                        MonitoringDescriptions = issue.MonitoringDescriptions,
                                        ArtifactConfiguredId = ibmQueue.id.ToString()
                                    });
                                }
                            }
                        }
                        // An orphaned queue gets an extra error issue on top of any threshold
                        // issues.
                        if (ibmQueue.isOrphaned)
                        {
                            ibmQueue.issue.Add(new Issue()
                            {
                                ArtifactName = ibmQueue.queueName,
                                IssueType = IssueType.Error,
                                IssueDescription = "Queue(" + ibmQueue.queueName +"): Queue is not able to reach."
                            });
                        }
                        // Stamping the time restarts the polling interval, and copying
                        // monitorStatus into lastRunState lets the overall status and the next run
                        // see the outcome of this check.
                        ibmQueue.lastRunTime = DateTime.UtcNow;
                        ibmQueue.lastRunState = ibmQueue.monitorStatus;
                        MonitoringDb.GetAlertMonitorSerializedConfig(environment.Id, alarmId.ToString(), monitorGroupType.ToString(), monitorGroupName, monitorName);
                        string serializeConfig = MonitorConfigSerializer.Serialize<MonitoringIBMMQueues>(ibmMQQueues);
                        // The whole list is serialized and stored after each due queue, so every
                        // queue checked so far is saved with its new time, state and issues.
                        MonitoringDb.ManageAlertMonitorConfig(environment.Id, alarmId.ToString(), monitorGroupType.ToString(), monitorGroupName, monitorName, serializeConfig, out bool updateCache);

                    }
                }
            }
            // Issues come from every queue, including those not due this run, which report the
            // issues stored from their last check.
            issues = new List<Issue>();
            foreach (var ibmQueue in ibmMQQueues)
            {
                if (ibmQueue.issue.Count > 0)
                {
                    foreach (var issue in ibmQueue.issue)
                    {
                        Issue newIssue = new Issue();
                        newIssue.ArtifactName = issue.ArtifactName;
                        newIssue.IssueType = issue.IssueType;
                        newIssue.IssueDescription = issue.IssueDescription;
                        newIssue.OptionalDetails = issue.OptionalDetails;
                        newIssue.MonitoringDescriptions = issue.MonitoringDescriptions;
                        newIssue.ArtifactConfiguredId = ibmQueue.id.ToString();
                        issues.Add(newIssue);
                    }
                }
            }
            return this.GetOverAllMonitoringStatus(ibmMQQueues);
        }

        /// <summary>
        /// Folds queue states in list order: an empty or null list gives NotConfigured, otherwise
        /// the start is Unknown and Critical is final once reached. Example: Healthy, Warning, then
        /// a queue that cannot be monitored goes Unknown, Healthy, Warning, MonitorError.
        /// </summary>
        private MonitorStatus GetOverAllMonitoringStatus(MonitoringIBMMQueues queues)
        {
            MonitorStatus status = MonitorStatus.NotConfigured;
            if (queues != null && queues.Count > 0)
            {
                status = MonitorStatus.Unknown;
                for (int count = 0; count < queues.Count; count++)
                {
                    // A queue that cannot be monitored lowers any state except Critical to
                    // MonitorError, yet a later monitored queue with a non-Healthy known status
                    // can replace it.
                    if (!queues[count].canMonitor)
                    {
                        if (status != MonitorStatus.Critical)
                        {
                            status = MonitorStatus.MonitorError;
                        }
                        else
                        {
                            status = MonitorStatus.Critical;
                        }
                    }
                    else if (queues[count].monitorStatus != MonitorStatus.Unknown && status != MonitorStatus.Critical
                        && (queues[count].monitorStatus != MonitorStatus.Healthy || status == MonitorStatus.Unknown))
                    {
                        // A Healthy queue only replaces Unknown, so it never hides an earlier
                        // Warning or error, and a queue whose own status is Unknown changes
                        // nothing.
                        status = queues[count].monitorStatus;
                    }
                }
            }
            return status;
        }
    }
}
