/*
 * Monitors topics and their subscriptions on a Service Bus namespace, and resets a topic's state
 * on request. ThresholdChecks first refreshes the monitored object from the namespace through
 * InitializeTopic and then sets the topic and subscription fields that the check methods read, so
 * the checks run only after a successful refresh. Each threshold is a metric comparison,
 * optionally combined with additional conditions into a True/False text expression that a
 * DataTable evaluates. A breach becomes an Issue in the shared Issues list and, for a
 * subscription, also in that subscription's own list. ChangeServiceBusTopicStatus is independent
 * of this flow and builds its own issue list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.ServiceBus;
using Microsoft.ServiceBus.Messaging;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Azure.ServiceBus.Topics.Common.EntityObjects;
using SELVETRO.Plugin.Common;
using Zalvofen.RenreTro.BusinessService.Utility;

namespace SELVETRO.Plugin.Azure.Topics
{
    /// <summary>
    /// Reads a topic and its subscriptions from Service Bus, checks the configured thresholds and
    /// brings a topic back to its expected state.
    /// </summary>
    public class ServiceBusTopicsHelper
    {
        /// <summary>
        /// Joins a topic size and its suffix name in the actual value text, e.g. 1.5 and KB give
        /// '1.5 KB'.
        /// </summary>
        private const char SPLIT_CHAR = ' ';
        /// <summary>
        /// Separates the bounds of a between range, so '10-20' reads as 10 and 20.
        /// </summary>
        private const char VALUE_SPLIT_CHAR = '-';
        /// <summary>
        /// Base of the size units: the code treats a TopicSizeSuffix's integer value as the power
        /// of 1024, so value 0 stands for plain bytes and each step up multiplies by 1024.
        /// </summary>
        private const int DEFAULT_SIZE = 1024;
        /// <summary>
        /// GetNameSpace returns the text between the first '://' and the first '.' of the decrypted
        /// connection string.
        /// </summary>
        private const string NS_START = "://";
        private const string NS_END = ".";
        /// <summary>
        /// These two fields hold the topic and subscription being checked; ThresholdChecks sets
        /// them, and the check methods and AddIssue read them, so one instance must check one topic
        /// at a time.
        /// </summary>
        private MonitoringServiceBusTopic topic;
        private MonitoringSubscription subscription;
        /// <summary>
        /// ThresholdChecks creates this list only when it is null, so issues from repeated calls
        /// accumulate until the caller replaces it.
        /// </summary>
        public List<Issue> Issues { get; set; }

        /// <summary>
        /// Reads the topic's live figures and runs the topic and subscription thresholds. Returns
        /// false when the topic is missing or its namespace cannot be reached; an orphan issue is
        /// then in Issues. The connection string goes back encrypted for the client either way.
        /// </summary>
        public bool ThresholdChecks(MonitoringServiceBusTopic monitoringTopic)
        {
            if (Issues == null)
                Issues = new List<Issue>();

            // The refresh must come first because the threshold checks compare against the figures
            // InitializeTopic copies onto the object; an orphaned topic skips the checks and keeps
            // the Unknown status set there.
            bool isAvailable = InitializeTopic(monitoringTopic);
            if (isAvailable)
            {
                topic = monitoringTopic;
                MonitorStatus status = MonitorStatus.Healthy;
                // The topic status follows its thresholds, with Critical sticky: once one
                // threshold is Critical, no later one can lower it; otherwise the last non-healthy
                // status wins, e.g. Warning then Unknown gives Unknown, and Warning then Critical
                // gives Critical.
                foreach (TopicThresholdCondition threshold in monitoringTopic.thresholdConditions ?? new TopicThresholdConditions())
                {
                    TopicThresholdCheck(threshold);
                    if (threshold.monitorStatus != MonitorStatus.Healthy && status != MonitorStatus.Critical)
                        status = threshold.monitorStatus;
                }
                monitoringTopic.monitorStatus = status;

                MonitorStatus subscriptionsStatus = MonitorStatus.Healthy;
                // Subscriptions are checked unless the setting is No; only those flagged
                // isEnabledForMonitoring are visited, and the rest keep whatever status and issues
                // they had.
                if (monitoringTopic.isSubscriptionMonitoringEnabled != SubscriptionMonitoringEnabled.No && monitoringTopic.subscriptions != null)
                {
                    foreach (MonitoringSubscription monitoringSubscription in monitoringTopic.subscriptions.Where(item => item.isEnabledForMonitoring))
                    {
                        subscription = monitoringSubscription;
                        // The list is replaced on each run so it holds only this run's breaches;
                        // the same issues also go to Issues through AddIssue.
                        subscription.issue = new List<Issue>();
                        MonitorStatus subscriptionStatus = MonitorStatus.Healthy;
                        foreach (SubscriptionThresholdCondition threshold in subscription.thresholdConditions ?? new SubscriptionThresholdConditions())
                        {
                            SubscriptionThresholdCheck(threshold);
                            if (threshold.monitorStatus != MonitorStatus.Healthy && subscriptionStatus != MonitorStatus.Critical)
                                subscriptionStatus = threshold.monitorStatus;
                        }
                        subscription.monitorStatus = subscriptionStatus;
                        // Subscriptions are stamped in UTC, while the topic below gets local time.
                        subscription.lastRunTime = DateTime.UtcNow;
                        if (subscriptionStatus != MonitorStatus.Healthy && subscriptionsStatus != MonitorStatus.Critical)
                            subscriptionsStatus = subscriptionStatus;
                    }
                }
                // Combined from the subscription statuses by the same Critical-sticky rule; it
                // stays Healthy when subscription monitoring is off.
                monitoringTopic.overallSubscriptionsMonitorStatus = subscriptionsStatus;
                monitoringTopic.lastRunTime = DateTime.Now;
            }
            // The object's connection string is overwritten in place with the client-encrypted
            // form.
            monitoringTopic.connectionString = RenreTroCryptoGraphyHandler.EncryptToClient(monitoringTopic.connectionString);
            return isAvailable;
        }

        /// <summary>
        /// Sets each topic to its expected state (Active, Disabled or SendDisabled). Each attempt
        /// raises the topic's auto-correct count; a failure becomes an Error issue and the next
        /// topic is still tried.
        /// </summary>
        public List<Issue> ChangeServiceBusTopicStatus(Guid alarmId, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, MonitoringServiceBusTopics topics, BizTalkEnvironmentSetting environment, out bool isAutoCorrected)
        {
            var issues = new List<Issue>();
            // Ends true when at least one topic was updated, even if others failed.
            isAutoCorrected = false;
            foreach (MonitoringServiceBusTopic monitoringTopic in topics)
            {
                try
                {
                    // The count is raised before the attempt, so attempts that then fail are
                    // counted too.
                    DatabaseManager.IncreaseAutoCorrectCount(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, monitoringTopic.name, string.Empty);

                    string connectionString = new RenreTroAES().DecryptString(monitoringTopic.connectionString);
                    NamespaceManager namespaceManager = NamespaceManager.CreateFromConnectionString(connectionString);
                    TopicDescription topicDescription = namespaceManager.GetTopic(monitoringTopic.name);
                    EntityStatus previousStatus = topicDescription.Status;
                    // The cast needs expectedState's integer values to match EntityStatus; the
                    // update is sent even when the topic is already in that state.
                    topicDescription.Status = (EntityStatus)monitoringTopic.expectedState;
                    namespaceManager.UpdateTopic(topicDescription);
                    isAutoCorrected = true;

                    // A successful change is still reported, as a Warning that names the previous
                    // and the new state.
                    issues.Add(new Issue
                    {
                        ArtifactName = monitoringTopic.name + "(" + monitoringTopic.namespaceName + ")",
                        IssueType = IssueType.Warning,
                        IssueDescription = string.Format("Topic: {0}({1}). State changed from '{2}' to '{3}' by monitoring service", monitoringTopic.name, monitoringTopic.namespaceName, previousStatus, monitoringTopic.expectedState),
                        ArtifactConfiguredId = monitoringTopic.id.ToString()
                    });
                }
                catch (Exception ex)
                {
                    issues.Add(new Issue
                    {
                        ArtifactName = monitoringTopic.name + "(" + monitoringTopic.namespaceName + ")",
                        IssueType = IssueType.Error,
                        IssueDescription = "Exception raised while trying to set Service Bus topic to expected state. " + ex.Message,
                        ArtifactConfiguredId = monitoringTopic.id.ToString()
                    });
                }
            }
            return issues;
        }

        /// <summary>
        /// Copies the live topic and subscription figures onto the monitored object. A missing
        /// topic, or a namespace that cannot be reached, marks it orphaned with Unknown status.
        /// </summary>
        private bool InitializeTopic(MonitoringServiceBusTopic monitoringTopic)
        {
            try
            {
                // The stored connection string is encrypted; only the decrypted copy is used.
                string connectionString = new RenreTroAES().DecryptString(monitoringTopic.connectionString);
                NamespaceManager namespaceManager = NamespaceManager.CreateFromConnectionString(connectionString);
                // Checked before GetTopic so that a deleted topic produces the 'no longer exist'
                // warning instead of an exception message.
                if (!namespaceManager.TopicExists(monitoringTopic.name))
                {
                    FileOrphaned(monitoringTopic, null);
                    return false;
                }

                TopicDescription topicDescription = namespaceManager.GetTopic(monitoringTopic.name);
                monitoringTopic.status = topicDescription.Status;
                // E.g. 3,221,225,472 bytes becomes 3 with suffix GB.
                Tuple<double, TopicSizeSuffix> size = GetSize(topicDescription.SizeInBytes);
                monitoringTopic.size = size.Item1;
                monitoringTopic.sizeSuffix = size.Item2;
                monitoringTopic.scheduledMessages = topicDescription.MessageCountDetails.ScheduledMessageCount;
                monitoringTopic.subscriptionCount = topicDescription.SubscriptionCount;
                monitoringTopic.namespaceName = GetNameSpace(connectionString);
                monitoringTopic.isOrphaned = false;

                // Only subscriptions already configured on the object receive figures: live ones
                // without a configured match are skipped, and configured ones absent from the
                // namespace keep their previous values.
                if (monitoringTopic.subscriptions != null)
                {
                    foreach (SubscriptionDescription subscriptionDescription in namespaceManager.GetSubscriptions(monitoringTopic.name))
                    {
                        // Names match ignoring case; when configured names are duplicated, only
                        // the first match receives the figures.
                        MonitoringSubscription monitoringSubscription = monitoringTopic.subscriptions.FirstOrDefault(item => string.Equals(item.name, subscriptionDescription.Name, StringComparison.OrdinalIgnoreCase));
                        if (monitoringSubscription == null)
                            continue;
                        monitoringSubscription.status = subscriptionDescription.Status;
                        monitoringSubscription.messageCount = subscriptionDescription.MessageCount;
                        monitoringSubscription.activeMessages = subscriptionDescription.MessageCountDetails.ActiveMessageCount;
                        monitoringSubscription.scheduledMessages = subscriptionDescription.MessageCountDetails.ScheduledMessageCount;
                        monitoringSubscription.deadLetterMessages = subscriptionDescription.MessageCountDetails.DeadLetterMessageCount;
                        monitoringSubscription.transferMessages = subscriptionDescription.MessageCountDetails.TransferMessageCount;
                        monitoringSubscription.transferDeadLetterMessages = subscriptionDescription.MessageCountDetails.TransferDeadLetterMessageCount;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure here, whether from decryption, the connection string, network access
                // or GetNameSpace, marks the topic orphaned with the exception message.
                FileOrphaned(monitoringTopic, ex);
                return false;
            }
        }

        /// <summary>
        /// Writes to Issues, which ThresholdChecks has created before calling InitializeTopic; the
        /// topic's other figures keep their previous values.
        /// </summary>
        private void FileOrphaned(MonitoringServiceBusTopic monitoringTopic, Exception ex)
        {
            monitoringTopic.isOrphaned = true;
            monitoringTopic.monitorStatus = MonitorStatus.Unknown;
            Issues.Add(new Issue
            {
                ArtifactName = monitoringTopic.name,
                OptionalDetails = string.Format("Topic - {0} Not Present", monitoringTopic.name),
                IssueType = IssueType.Warning,
                IssueDescription = ex == null
                    ? string.Format("Configured Topic {0} no longer exist in the azure service bus.", monitoringTopic.name)
                    : string.Format("Exception raised while checking for the availability of the configured topic ({0}): {1}", monitoringTopic.name, ex.Message)
            });
        }

        private void TopicThresholdCheck(TopicThresholdCondition threshold)
        {
            // The callback lets the comparison store the actual value on this condition while
            // returning only whether it is breached; the description below needs that stored
            // value.
            bool isBreached = TopicConditionCheck(threshold.metric, threshold.thresholdOperator, threshold.expectedValue, threshold.sizeSuffix, value => threshold.actualValue = value);
            string description = GetThresholdDesc(threshold.metric.Description(), threshold.actualValue, threshold.thresholdOperator, threshold.expectedValue, threshold.metric == TopicThresholdMetric.TopicSize ? threshold.sizeSuffix.Description() : string.Empty);
            if (threshold.additionalCondition != null && threshold.additionalCondition.Count > 0)
            {
                // Builds a text expression from each result and the operator that joins it to the
                // next. The main operation links to the first additional condition, each
                // additional condition's operation links to the following one, and the last one's
                // operation is unused. E.g. True, And, False, Or, True gives 'True and False or
                // True', which Evaluate reads as (True and False) or True, so the rule is
                // breached.
                string condition = isBreached + " " + threshold.operation.ToString().ToLower();
                for (int i = 0; i < threshold.additionalCondition.Count; i++)
                {
                    TopicAdditionalThresholdCondition additional = threshold.additionalCondition[i];
                    bool isAdditionalBreached = TopicConditionCheck(additional.metric, additional.thresholdOperator, additional.expectedValue, additional.sizeSuffix, value => additional.actualValue = value);
                    condition += " " + isAdditionalBreached;
                    if (threshold.additionalCondition.Count != i + 1)
                        condition += " " + additional.operation.ToString().ToLower();
                    // Each additional condition takes the main condition's issue type and artifact
                    // name, so it reads as part of the same issue.
                    additional.IssueType = threshold.IssueType;
                    additional.ArtifactName = topic.name;
                    additional.IssueDescription = isAdditionalBreached ? GetThresholdDesc(additional.metric.Description(), additional.actualValue, additional.thresholdOperator, additional.expectedValue, additional.metric == TopicThresholdMetric.TopicSize ? additional.sizeSuffix.Description() : string.Empty) : MonitorStatus.Healthy.ToString();
                    // The readable text uses the same joining operators; an additional condition
                    // that is not breached appears as 'Healthy'.
                    description += " " + (i == 0 ? threshold.operation.ToString() : threshold.additionalCondition[i - 1].operation.ToString()) + " " + additional.IssueDescription;
                }
                isBreached = Evaluate(condition);
            }

            // The status comes from the configured issue type only when the combined result is
            // breached.
            threshold.monitorStatus = isBreached ? GetMonitorStatus(threshold.IssueType) : MonitorStatus.Healthy;
            threshold.ArtifactName = topic.name + "(" + topic.namespaceName + ")";
            threshold.OptionalDetails = string.Format("Azure Service Bus Topic: Topic - {0} NameSpace - {1}", topic.name, topic.namespaceName);
            threshold.IssueDescription = isBreached ? threshold.ArtifactName + " - " + description : MonitorStatus.Healthy.ToString();
            // Only breached thresholds produce an issue, and topic issues are not added to any
            // subscription list.
            if (isBreached)
                AddIssue(threshold, threshold.IssueType, null);
        }

        /// <summary>
        /// Same flow as TopicThresholdCheck, but with subscription metrics and no size suffix; the
        /// artifact name is topic/subscription followed by the namespace.
        /// </summary>
        private void SubscriptionThresholdCheck(SubscriptionThresholdCondition threshold)
        {
            bool isBreached = SubscriptionConditionCheck(threshold.metric, threshold.thresholdOperator, threshold.expectedValue, value => threshold.actualValue = value);
            string description = GetThresholdDesc(threshold.metric.Description(), threshold.actualValue, threshold.thresholdOperator, threshold.expectedValue, string.Empty);
            if (threshold.additionalCondition != null && threshold.additionalCondition.Count > 0)
            {
                string condition = isBreached + " " + threshold.operation.ToString().ToLower();
                for (int i = 0; i < threshold.additionalCondition.Count; i++)
                {
                    SubscriptionAdditionalThresholdCondition additional = threshold.additionalCondition[i];
                    bool isAdditionalBreached = SubscriptionConditionCheck(additional.metric, additional.thresholdOperator, additional.expectedValue, value => additional.actualValue = value);
                    condition += " " + isAdditionalBreached;
                    if (threshold.additionalCondition.Count != i + 1)
                        condition += " " + additional.operation.ToString().ToLower();
                    additional.IssueType = threshold.IssueType;
                    additional.ArtifactName = subscription.name;
                    additional.IssueDescription = isAdditionalBreached ? GetThresholdDesc(additional.metric.Description(), additional.actualValue, additional.thresholdOperator, additional.expectedValue, string.Empty) : MonitorStatus.Healthy.ToString();
                    description += " " + (i == 0 ? threshold.operation.ToString() : threshold.additionalCondition[i - 1].operation.ToString()) + " " + additional.IssueDescription;
                }
                isBreached = Evaluate(condition);
            }

            threshold.monitorStatus = isBreached ? GetMonitorStatus(threshold.IssueType) : MonitorStatus.Healthy;
            threshold.ArtifactName = topic.name + "/" + subscription.name + "(" + topic.namespaceName + ")";
            threshold.OptionalDetails = string.Format("Azure Service Bus Topic: Topic - {0} Subscription - {1} NameSpace - {2}", topic.name, subscription.name, topic.namespaceName);
            threshold.IssueDescription = isBreached ? threshold.ArtifactName + " - " + description : MonitorStatus.Healthy.ToString();
            if (isBreached)
                AddIssue(threshold, threshold.IssueType, subscription.issue);
        }

        private void AddIssue(Issue threshold, IssueType issueType, List<Issue> subscriptionIssues)
        {
            // ArtifactConfiguredId is always the topic's id, subscription issues included.
            var issue = new Issue
            {
                ArtifactName = threshold.ArtifactName,
                OptionalDetails = threshold.OptionalDetails,
                IssueType = issueType,
                IssueDescription = threshold.IssueDescription,
                ArtifactConfiguredId = topic.id.ToString()
            };
            Issues.Add(issue);
            subscriptionIssues?.Add(issue);
        }

        /// <summary>
        /// Topic size is compared in bytes (expected value times 1024 to the power of its suffix);
        /// the scheduled count is compared as a number.
        /// </summary>
        private bool TopicConditionCheck(TopicThresholdMetric metric, ThresholdOperator thresholdOperator, string expectedValue, TopicSizeSuffix sizeSuffix, Action<string> setActualValue)
        {
            if (metric == TopicThresholdMetric.TopicSize)
            {
                setActualValue(topic.size + SPLIT_CHAR.ToString() + topic.sizeSuffix);
                // E.g. a topic of 1.5 KB is 1.5 × 1024 = 1536 bytes; an expected '2' with suffix
                // MB scales to 2 × 1024² = 2,097,152, so IsGreaterThan is false.
                double actualBytes = topic.size * Math.Pow(DEFAULT_SIZE, (int)topic.sizeSuffix);
                return Compare(thresholdOperator, actualBytes, expectedValue, Math.Pow(DEFAULT_SIZE, (int)sizeSuffix));
            }

            setActualValue(topic.scheduledMessages.ToString());
            // The scheduled count uses scale 1, so the expected value is a plain number.
            return Compare(thresholdOperator, topic.scheduledMessages, expectedValue, 1);
        }

        /// <summary>
        /// Subscription status supports only equals and not-equals, against an EntityStatus name;
        /// the counts are compared as numbers.
        /// </summary>
        private bool SubscriptionConditionCheck(SubscriptionThresholdMetric metric, ThresholdOperator thresholdOperator, string expectedValue, Action<string> setActualValue)
        {
            if (metric == SubscriptionThresholdMetric.SubscriptionStatus)
            {
                setActualValue(subscription.status.ToString());
                EntityStatus expectedStatus = expectedValue.ToEnum<EntityStatus>();
                if (thresholdOperator == ThresholdOperator.IsEqual)
                    return expectedStatus == subscription.status;
                if (thresholdOperator == ThresholdOperator.IsNotEqual)
                    return expectedStatus != subscription.status;
                // Any other operator on the status metric is never breached.
                return false;
            }

            // A metric not listed in the switch compares as 0.
            double actual = 0;
            switch (metric)
            {
                case SubscriptionThresholdMetric.MessagesCount: actual = subscription.messageCount; break;
                case SubscriptionThresholdMetric.ActiveCount: actual = subscription.activeMessages; break;
                case SubscriptionThresholdMetric.ScheduledCount: actual = subscription.scheduledMessages; break;
                case SubscriptionThresholdMetric.DeadLetterCount: actual = subscription.deadLetterMessages; break;
                case SubscriptionThresholdMetric.TransferCount: actual = subscription.transferMessages; break;
                case SubscriptionThresholdMetric.TransferDeadLetterCount: actual = subscription.transferDeadLetterMessages; break;
            }
            setActualValue(actual.ToString());
            return Compare(thresholdOperator, actual, expectedValue, 1);
        }

        /// <summary>
        /// Between and not-between take "min-max" and exclude both bounds; an unparsable expected
        /// value counts as 0.
        /// </summary>
        private static bool Compare(ThresholdOperator thresholdOperator, double actual, string expectedValue, double scale)
        {
            double expected = 0, expectedMin = 0, expectedMax = 0;
            // For the plain operators only expected is parsed; the range bounds stay 0 and are
            // unused.
            if (thresholdOperator != ThresholdOperator.IsBetween && thresholdOperator != ThresholdOperator.IsNotBetween)
                double.TryParse(expectedValue, out expected);
            else if (expectedValue != null && expectedValue.Contains(VALUE_SPLIT_CHAR.ToString()))
            {
                // Only the first two parts are read, so '5-10-20' means 5 to 10.
                string[] values = expectedValue.Split(VALUE_SPLIT_CHAR);
                double.TryParse(values[0], out expectedMin);
                double.TryParse(values[1], out expectedMax);
            }
            // Scaling after parsing puts the expected values into the same unit as actual; scale 1
            // leaves counts unchanged.
            expected *= scale;
            expectedMin *= scale;
            expectedMax *= scale;

            switch (thresholdOperator)
            {
                // Exact floating-point equality, e.g. actual 1536 equals expected '1.5' at KB
                // scale, since 1.5 × 1024 = 1536.
                case ThresholdOperator.IsEqual: return actual.Equals(expected);
                case ThresholdOperator.IsNotEqual: return !actual.Equals(expected);
                case ThresholdOperator.IsGreaterThan: return actual > expected;
                case ThresholdOperator.IsGreaterThanEqual: return actual >= expected;
                case ThresholdOperator.IsLessThan: return actual < expected;
                case ThresholdOperator.IsLessThanEqual: return actual <= expected;
                // E.g. with '10-20', an actual value of 10 is not between, so IsNotBetween is
                // breached at either bound.
                case ThresholdOperator.IsBetween: return actual > expectedMin && actual < expectedMax;
                case ThresholdOperator.IsNotBetween: return !(actual > expectedMin && actual < expectedMax);
                default: return false;
            }
        }

        /// <summary>
        /// Evaluates an expression such as "True and False or True" with ADO.NET's expression
        /// engine (and binds tighter than or).
        /// </summary>
        private static bool Evaluate(string condition)
        {
            // A one-column boolean table whose column is computed from the expression; adding a
            // row lets ADO.NET compute the cell, which is read back as the result.
            var table = new DataTable { Columns = { { string.Empty, typeof(bool) } } };
            table.Columns[0].Expression = condition;
            DataRow row = table.NewRow();
            table.Rows.Add(row);
            return (bool)row[0];
        }

        private static MonitorStatus GetMonitorStatus(IssueType type)
        {
            switch (type)
            {
                // Normal maps to Healthy, so a breached threshold of type Normal still adds an
                // issue while its status reads Healthy.
                case IssueType.Normal: return MonitorStatus.Healthy;
                case IssueType.Error: return MonitorStatus.Critical;
                case IssueType.Warning: return MonitorStatus.Warning;
                // Any other issue type gives Unknown.
                default: return MonitorStatus.Unknown;
            }
        }

        private static string GetThresholdDesc(string metric, string actualValue, ThresholdOperator thresholdOperator, string expectedValue, string sizeSuffix)
        {
            // Trim drops the trailing space left when sizeSuffix is empty, as it is for every
            // metric except topic size.
            return string.Format("{0}({1}) is {2} to expected value {3} {4}", metric, actualValue, thresholdOperator.Description(), expectedValue, sizeSuffix).Trim();
        }

        /// <summary>
        /// The size in the largest unit up to GB, to one decimal (e.g. 1536 bytes gives 1.5 KB).
        /// </summary>
        private static Tuple<double, TopicSizeSuffix> GetSize(long sizeInBytes)
        {
            // The magnitude is the whole part of the base-1024 logarithm, capped at GB's value,
            // e.g. 2048 bytes gives log 1.1, so magnitude 1 and 2 KB. Sizes of GB and above all
            // stay in GB, and zero or negative sizes stay in bytes.
            int magnitude = sizeInBytes > 0 ? Math.Min((int)TopicSizeSuffix.GB, (int)Math.Log(sizeInBytes, DEFAULT_SIZE)) : 0;
            return Tuple.Create(Math.Round(sizeInBytes / Math.Pow(DEFAULT_SIZE, magnitude), 1), (TopicSizeSuffix)magnitude);
        }

        private static string GetNameSpace(string connectionString)
        {
            // Requires the first '.' to come after '://'; otherwise the length is negative,
            // Substring throws, and InitializeTopic's catch marks the topic orphaned.
            int indexStart = connectionString.IndexOf(NS_START) + NS_START.Length;
            int indexEnd = connectionString.IndexOf(NS_END);
            return connectionString.Substring(indexStart, indexEnd - indexStart);
        }
    }
}
