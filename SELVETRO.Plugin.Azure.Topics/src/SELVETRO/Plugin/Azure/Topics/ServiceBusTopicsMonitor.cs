/*
 * Monitors Azure Service Bus topics as a MEF-exported plug-in, and all three of its entry points
 * work on one XML-serialized MonitoringServiceBusTopics configuration. GetSerializedMonitorConfig
 * runs ServiceBusTopicsHelper.ThresholdChecks on each stored topic and attaches each topic's
 * stored auto-correct count. ManageSerializedMonitorConfig encrypts, checks and fills in defaults
 * for a configuration that is about to be saved. GetMonitorStatus re-checks each topic whose
 * polling interval has passed, writes the configuration back through MonitoringDb and gathers
 * issues. It then hands topics still within their retry limit to the helper for auto-correction.
 * GetOverAllMonitoringStatus reduces the topic and subscription statuses to one status.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Azure.ServiceBus.Topics.Common.EntityObjects;
using SELVETRO.Plugin.Common;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.Common.Database;
using Zalvofen.RenreTro.Common.Database.Managers;
using ServiceBusTopic = SELVETRO.Plugin.Azure.ServiceBus.Topics.Common.EntityObjects.ServiceBusTopic;
using LoggingHelper = SELVETRO.Plugin.Common.LoggingHelper;

namespace SELVETRO.Plugin.Azure.Topics
{
    [Export(typeof(IB360MonitorPlugin))]
    [ExportMetadata("PluginName", "AzureServiceBusTopics")]
    public class ServiceBusTopicsMonitor : IB360MonitorPlugin
    {

        /// <summary>
        /// The stored configuration is always read as Xml, whatever format is passed in, and the
        /// result is written in the requested format.
        /// </summary>
        public string GetSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, MonitorGroupType monitorGroupType, string monitorGroupName,
            string monitorName, out MonitorStatus status, PluginDataFormat format, GatewayProxy proxySettings)
        {
            var existingMonitorConfigs = new MonitoringServiceBusTopics();

            var helper = new ServiceBusTopicsHelper();
            if (!string.IsNullOrEmpty(existingSerializedConfig))
            {
                existingMonitorConfigs = MonitorConfigSerializer.Deserialize<MonitoringServiceBusTopics>(existingSerializedConfig, PluginDataFormat.Xml);

                foreach (var monitorConfig in existingMonitorConfigs)
                {
                    helper.ThresholdChecks(monitorConfig);
                }
            }

            var monitoringServiceBusTopics = new MonitoringServiceBusTopics();

            // existingMonitorConfigs starts as an empty collection and changes only through
            // Deserialize, so this branch runs only when Deserialize returns null. An empty string
            // instead leaves an empty collection, which GetOverAllMonitoringStatus reports as
            // NotConfigured.
            if (existingMonitorConfigs == null)
            {
                status = MonitorStatus.NotConfigured;
                return MonitorConfigSerializer.Serialize(monitoringServiceBusTopics, format);
            }

            status = GetOverAllMonitoringStatus(existingMonitorConfigs);

            //Get auto correct configuration count
            var monitorConfigAutoCorrectCount = DatabaseManager.GetAllCurrentAutoCorrectCount(new Guid(environment.Id),
                monitorGroupType,
                monitorGroupName,
                monitorName,
                string.Empty);

            // Counts are keyed by topic name, and TryGetValue leaves 0 for a topic that has no
            // stored count. The environment Id is parsed as a Guid above, so an Id that is not a
            // valid GUID string throws FormatException.
            foreach (var topic in existingMonitorConfigs)
            {
                monitorConfigAutoCorrectCount.TryGetValue(topic.name, out int autoCorrectCount);
                topic.currentAutoCorrectCount = autoCorrectCount;
            }

            return MonitorConfigSerializer.Serialize(existingMonitorConfigs, format);
        }


        /// <summary>
        /// An empty string or "[]" means the monitor has no topics left: removeMyConfig is set and
        /// the input is returned unchanged. Otherwise the input is read in the given format and the
        /// result is always written as Xml.
        /// </summary>
        public string ManageSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, string newSerializedConfig, MonitorGroupType monitorGroupType,
           string monitorGroupName, string monitorName, PluginDataFormat format, out bool removeMyConfig, List<string> allExistingSerializedConfigs)
        {

            removeMyConfig = false;

            if (string.IsNullOrEmpty(newSerializedConfig) || newSerializedConfig.Equals("[]"))
            {
                removeMyConfig = true;
                return newSerializedConfig;
            }

            var newMonitorConfig = MonitorConfigSerializer
                .Deserialize<MonitoringServiceBusTopics>(newSerializedConfig, format);


            // Connection strings are encrypted before the duplicate check below, so that check
            // compares the already-encrypted new value with the stored value.
            if (newMonitorConfig.Count > 0)
            {
                foreach (var topic in newMonitorConfig)
                {
                    if (!string.IsNullOrEmpty(topic.connectionString))
                    {
                        topic.connectionString = RenreTroCryptoGraphyHandler.EncryptToServer(topic.connectionString);
                    }
                }

            }
            //Check one artifact is configured in more than one alarm
            if (allExistingSerializedConfigs != null && allExistingSerializedConfigs.Count > 0)
            {
                // A new topic with auto-correct on throws if any other stored configuration has a
                // topic with auto-correct on and the same name and connection string, compared
                // case-insensitively under the current culture. Topics without auto-correct are
                // never checked.
                foreach (var serializedConfig in allExistingSerializedConfigs)
                {
                    var existingIntConfig = MonitorConfigSerializer
                  .Deserialize<MonitoringServiceBusTopics>(serializedConfig, PluginDataFormat.Xml);
                    foreach (var configuredExistingCollection in newMonitorConfig)
                    {
                        if (configuredExistingCollection.setToExpectedState == false)
                        {
                            continue;
                        }
                        bool isExist = existingIntConfig.Where(topic =>
                            string.Equals(topic.name, configuredExistingCollection.name,
                                StringComparison.CurrentCultureIgnoreCase) &&
                            (string.Equals(topic.connectionString, configuredExistingCollection.connectionString,
                                 StringComparison.CurrentCultureIgnoreCase) && topic.setToExpectedState == true)).ToList().Any();
                        if (isExist == true)
                        {
                            throw new Exception(string.Format("Auto correction for the same artifact cannot be configured in multiple places, since it will result in conflicting changes. Auto correction option is already enabled for the {0} ({1}) in some other alarm.",
                                monitorName,
                                configuredExistingCollection.name));
                        }
                    }
                }
            }

            var newMonitor = new MonitoringServiceBusTopics();

            //Reset Auto correct time
            var topicsListHavingNoAttempt = newMonitorConfig.Where(topic => topic.maxAutoCorrectRetry == 0 && topic.setToExpectedState == true).ToList();

            // This runs before the default of 5 below is applied, so only auto-correct topics
            // whose retry count came in as 0 get the database reset interval. A topic sent with a
            // retry count of 3 keeps its own reset duration.
            if (topicsListHavingNoAttempt.Count > 0)
            {
                topicsListHavingNoAttempt.ForEach(topic =>
                {
                    topic.resetAutoCorrectDurationInMinutes = DatabaseManager.GetAutoCorrectResetInterval();
                });
            }

            // Every topic is copied into the result, but only auto-correct topics get the default
            // retry count, so a topic without auto-correct keeps a retry count of 0.
            foreach (var monitorConfig in newMonitorConfig)
            {
                if (monitorConfig.setToExpectedState == true)
                {
                    //Handled blank maxAutoCorrectRetry and passed default
                    if (monitorConfig.maxAutoCorrectRetry == 0)
                    {
                        monitorConfig.maxAutoCorrectRetry = 5;
                    }
                }
                newMonitor.Add(monitorConfig);
            }
            return MonitorConfigSerializer.Serialize(newMonitor, PluginDataFormat.Xml);
        }

        public MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, string serializedConfig, out List<Issue> issues, out bool isAutoCorrected, GatewayProxy proxySettings)
        {
            isAutoCorrected = false;
            var existingMonitorConfigs = new MonitoringServiceBusTopics();

            var helper = new ServiceBusTopicsHelper();

            var needtoAutoCorrectMonitorConfig = new MonitoringServiceBusTopics();

            // With an empty configuration no topic is checked, the issue list stays empty and the
            // status is NotConfigured.
            if (!string.IsNullOrEmpty(serializedConfig))
            {
                existingMonitorConfigs = MonitorConfigSerializer.Deserialize<MonitoringServiceBusTopics>(serializedConfig, PluginDataFormat.Xml);

                foreach (var topic in existingMonitorConfigs)
                {
                    LoggingHelper.Info(PluginName.AzureServiceBusTopics, string.Format("Checking status of each Azure Service Bus Topics."));
                    //Check for poling interval
                    int pollingIntervel = MonitoringDb.GetPollingInterval(environment.Id, MonitoirngModule.AzureServiceBusTopics);
                    // A topic is checked when it is NotConfigured or when its polling interval has
                    // run out since lastRunTimeInUtc. For example, with a last run at 10:00 and an
                    // interval of 5, it is due at 10:05 or later. Topics that are not due keep the
                    // issues stored from their last check.
                    if ((topic.monitorStatus == MonitorStatus.NotConfigured || (DateTimeHelper.ConvertToLocalTime(DateTime.UtcNow) >= DateTimeHelper.ConvertToLocalTime(Convert.ToDateTime(topic.lastRunTimeInUtc)).AddMinutes(Convert.ToInt32(pollingIntervel)))))
                    {
                        // The run time is stamped before the checks, so the next interval is
                        // measured from the start of this check. Both issue lists are cleared so
                        // that only this run's findings are kept.
                        topic.lastRunTimeInUtc = DateTime.UtcNow;
                        topic.issues = new List<Issue>();
                        helper.Issues = new List<Issue>();

                        helper.ThresholdChecks(topic);

                        // The status is cast to ExpectedMonitoringState by its underlying value,
                        // so this comparison relies on both enums using the same numbers for the
                        // same states. DoNotMonitor never produces a warning.
                        if (topic.expectedState != (ExpectedMonitoringState)topic.status && topic.expectedState != ExpectedMonitoringState.DoNotMonitor)
                        {
                            var lastAutoCoreectTime = string.Empty;
                            if (topic.setToExpectedState && topic.isOrphaned == false)
                            {
                                var autoCorrectDetails = DatabaseManager.GetAutoCorrectDetails(
                                alarmId, new Guid(environment.Id),
                                monitorGroupType,
                                monitorGroupName,
                                monitorName,
                                topic.name,
                                string.Empty);

                                var autoCorrectCount = string.Empty;
                                var lastExecutionTime = string.Empty;
                                // A missing key leaves the string null, and Convert.ToInt32(null)
                                // gives 0, so a topic with no stored auto-correct details is
                                // queued for correction.
                                autoCorrectDetails.TryGetValue("AUTOCORRECTCOUNT", out autoCorrectCount);
                                autoCorrectDetails.TryGetValue("LASTEXECUTIONTIME", out lastExecutionTime);

                                // With maxAutoCorrectRetry 5, a count of 5 counts as exhausted.
                                // When the reset duration has passed, the count is reset but the
                                // topic is not queued in this run; correction resumes at its next
                                // due check.
                                if (Convert.ToInt32(autoCorrectCount) >= topic.maxAutoCorrectRetry)
                                {
                                    if (topic.resetAutoCorrectDurationInMinutes > 0)
                                    {
                                        if (DateTimeHelper.ConvertToLocalTime(DateTime.UtcNow) > DateTimeHelper.ConvertToLocalTime(Convert.ToDateTime(lastExecutionTime)).AddMinutes(topic.resetAutoCorrectDurationInMinutes))
                                        {
                                            //reset to give auto correct second chance
                                            DatabaseManager.ResetAutoCorrectCount(
                                                alarmId,
                                                new Guid(environment.Id),
                                                monitorGroupType,
                                                monitorGroupName,
                                                monitorName,
                                                topic.name,
                                                string.Empty);
                                            LoggingHelper.Info(PluginName.AzureServiceBusTopics, string.Format("Auto correct has been reset for artifact Result:{0}, based on configured time Configured{1}", topic.name, topic.resetAutoCorrectDurationInMinutes));
                                        }
                                        else
                                        {
                                            // This note is added to the end of the state warning's
                                            // description below.
                                            lastAutoCoreectTime = "(NOTE: Maximum auto-correct attempts exhausted)";
                                        }
                                    }
                                    else
                                    {
                                        lastAutoCoreectTime = "(NOTE: Maximum auto-correct attempts exhausted)";
                                    }
                                }
                                else
                                {
                                    needtoAutoCorrectMonitorConfig.Add(topic);
                                }
                            }
                            // Orphaned topics get neither auto-correction nor a state warning.
                            if (topic.isOrphaned == false)
                            {
                                topic.issues.Add(new Issue
                                {
                                    ArtifactName = topic.name + "(" + topic.namespaceName + ")",
                                    OptionalDetails = $"Expected State :{topic.expectedState}|Current State :{topic.status}",
                                    IssueType = IssueType.Warning,
                                    IssueDescription =
                                        $"Topic: {topic.name + "(" + topic.namespaceName + ")"} - Current State ({topic.status}) is not equal to expected State ({topic.expectedState}). {lastAutoCoreectTime}"
                                });
                            }
                        }
                        //Need to reset the count , if once state get changed to permitted state.
                        else if (topic.setToExpectedState && alarmId != Guid.Empty)
                        {
                            // This branch also covers DoNotMonitor and states that already match,
                            // so the count is reset on every due check while the topic is in its
                            // permitted state.
                            DatabaseManager.ResetAutoCorrectCount(
                        alarmId, new Guid(environment.Id),
                        monitorGroupType,
                        monitorGroupName,
                        monitorName,
                        topic.name,
                        string.Empty);
                        }

                        topic.connectionString = RenreTroCryptoGraphyHandler.EncryptToServer(topic.connectionString);
                        // Only the helper's issues that are not Normal are kept, each tagged with
                        // the topic's id.
                        if (helper.Issues.Count > 0)
                        {

                            foreach (var issue in helper.Issues)
                            {
                                if (issue.IssueType != IssueType.Normal)
                                {
                                    topic.issues.Add(
                                    new Issue
                                    {
                                        ArtifactName = issue.ArtifactName,
                                        IssueDescription = issue.IssueDescription,
                                        IssueType = issue.IssueType,
                                        OptionalDetails = issue.OptionalDetails,
                                        MonitoringDescriptions = issue.MonitoringDescriptions,
                                        ArtifactConfiguredId = topic.id.ToString()
                                    });
                                }
                            }
                        }

                        var monitorConfigItem = MonitoringDb.GetAlertMonitorSerializedConfig(environment.Id, alarmId.ToString(), monitorGroupType.ToString(), monitorGroupName, monitorName);
                        // The whole collection is serialized, including topics this loop has not
                        // reached yet, and it is stored once for each due topic, so each later
                        // write carries more of this run's updates.
                        var newSerializedConifg = MonitorConfigSerializer.Serialize(existingMonitorConfigs, PluginDataFormat.Xml);

                        var IsUpdated = false;

                        MonitoringDb.ManageAlertMonitorConfig(environment.Id, alarmId.ToString(), monitorGroupType.ToString(), monitorGroupName, monitorName, newSerializedConifg, out IsUpdated);

                    }
                }


            }

            // The issue list is rebuilt from every topic's stored issues, so a topic that is not
            // due still reports its earlier issues until it is checked again.
            issues = new List<Issue>();

            foreach (var topic in existingMonitorConfigs)
            {
                if (topic.issues != null)
                    foreach (var issue in topic.issues)
                    {
                        var newIssue = new Issue
                        {
                            ArtifactName = issue.ArtifactName,
                            IssueType = issue.IssueType,
                            IssueDescription = issue.IssueDescription,
                            MonitoringDescriptions = issue.MonitoringDescriptions,
                            OptionalDetails = issue.OptionalDetails,
                            ArtifactConfiguredId = topic.id.ToString()
                        };

                        issues.Add(newIssue);
                    }
            }

            // Auto-correction runs only for a real alarm; with Guid.Empty, isAutoCorrected stays
            // false. The helper's issues are added after the topic issues.
            if (alarmId != Guid.Empty)
            {
                if (needtoAutoCorrectMonitorConfig.Count > 0)
                {
                    var servicebustoppingmanager = new ServiceBusTopicsHelper();

                    var serviceBustIssueCollection = servicebustoppingmanager.ChangeServiceBusTopicStatus(alarmId, monitorGroupType, monitorGroupName, monitorName, needtoAutoCorrectMonitorConfig, environment, out isAutoCorrected);
                    issues.AddRange(serviceBustIssueCollection);
                }

            }

            return GetOverAllMonitoringStatus(existingMonitorConfigs);

        }

        /// <summary>
        /// An empty or null collection gives NotConfigured; otherwise the result starts as Healthy
        /// and moves toward Critical. The first non-Healthy topic status replaces Healthy, even
        /// NotConfigured; after that, only Warning can replace a non-Warning status and only
        /// Critical can replace Warning, and Critical is never replaced. For example, topics
        /// Healthy, Warning and Critical give Warning and then Critical.
        /// </summary>
        private MonitorStatus GetOverAllMonitoringStatus(MonitoringServiceBusTopics topics)
        {
            var status = MonitorStatus.NotConfigured;

            if (topics != null && topics.Count > 0)
            {
                status = MonitorStatus.Healthy;

                for (var index = 0; index < topics.Count; index++)
                {
                    if ((topics[index].monitorStatus != MonitorStatus.Healthy) && (status != MonitorStatus.Critical) && (status != MonitorStatus.Warning || topics[index].monitorStatus == MonitorStatus.Critical))
                    {
                        status = topics[index].monitorStatus;
                    }

                    // Subscriptions are looked at only while the result is not Critical.
                    // Subscriptions that are NotConfigured are ignored, and the others follow the
                    // same ordering as topics.
                    if (status != MonitorStatus.Critical)
                    {
                        topics[index].subscriptions?.ForEach((subscription) =>
                        {
                            if (subscription?.monitorStatus != MonitorStatus.Healthy)
                            {
                                if (subscription?.monitorStatus != MonitorStatus.NotConfigured && status != MonitorStatus.Critical && (status != MonitorStatus.Warning || subscription.monitorStatus == MonitorStatus.Critical))
                                {
                                    status = subscription.monitorStatus;
                                }
                            }
                        });
                    }
                }
            }

            return status;
        }
    }
}
