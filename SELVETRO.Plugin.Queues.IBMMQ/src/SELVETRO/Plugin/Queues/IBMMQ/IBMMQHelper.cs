/*
 * Connects to an IBM MQ queue manager using the settings of one monitored queue entry. It browses
 * the first message to measure its age, reads the depth and usage of the queue and of its backout
 * queue, then tests the configured threshold conditions against those figures. ThresholdChecks is
 * the entry point: InitializeQueue writes the measurements onto the MonitoringIBMMQueue, which is
 * then stored in the queue field. GetActualValue, the description builders and GetOptionalDetails
 * all read from that field. Each threshold is tested alone or combined with its additional
 * conditions through a boolean expression, and each non-healthy result is appended to the shared
 * Issues list.
 */
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Queues.IBMMQ.Common.EntityObjects;
using IBM.WMQ;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LoggingHelper = SELVETRO.Plugin.Common.LoggingHelper;

namespace SELVETRO.Plugin.Queues.IBMMQ {
    /// <summary>
    /// Keeps state between calls: the queue field is reassigned by each successful ThresholdChecks,
    /// and Issues keeps growing because it is never cleared here.
    /// </summary>
    public class IBMMQHelper {
        /// <summary>
        /// Created lazily by FillIssues on the first threshold checked, and holds only non-healthy
        /// results.
        /// </summary>
        public List<Issue> Issues { get; set; }
        /// <summary>
        /// Must be set before any threshold method runs, since they all read measurements and names
        /// from it; ThresholdChecks assigns it only after InitializeQueue succeeds.
        /// </summary>
        private IBMMQueue queue { get; set; }
        /// <summary>
        /// Read only by GetOptionalDetails, for the Machine part of the details text.
        /// </summary>
        private string server { get; set; }
        /// <summary>
        /// Joins the tokens of the boolean expression in MultiCheck and the parts of a combined
        /// issue description in FillIssues.
        /// </summary>
        private const char SplitChar = ' ';
        /// <summary>
        /// Separates the low and high bounds of a range expected value such as "10-50".
        /// </summary>
        private const char ValueSplitChar = '-';
        private const string ConcatChar = " ";
        /// <summary>
        /// Decrypts the stored queue password before it is passed to the connection properties.
        /// </summary>
        private RenreTroAES renretroAES;

        public IBMMQHelper( ) {
            renretroAES = new RenreTroAES();
        }

        /// <summary>
        /// Thresholds run only when the queue (and its backout queue) was reached; otherwise
        /// InitializeQueue has already set status and error details. Having no thresholds is an
        /// error.
        /// </summary>
        public void ThresholdChecks(MonitoringIBMMQueue monitoringQueue) {
            // When this returns false, no thresholds run and no issues are added; the status and
            // error details already describe the failure.
            if(InitializeQueue(monitoringQueue)) {
                queue = monitoringQueue;

                // An empty list throws rather than leaving the previous status in place, so
                // callers must configure at least one condition.
                if(monitoringQueue.thresholdConditions.Count > 0) {
                    // Starts at Healthy so that a run where every threshold passes reports
                    // Healthy.
                    MonitorStatus overallStatus = MonitorStatus.Healthy;
                    foreach(var threshold in monitoringQueue.thresholdConditions) {
                        // Sets threshold.monitorStatus and appends an issue when the result is not
                        // healthy, so the status test below must come after this call.
                        ThresholdCheck(threshold);

                        // Once any threshold yields Critical the overall status stays Critical;
                        // otherwise the last non-normal status checked wins.
                        if(threshold.monitorStatus != MonitorStatus.Healthy && overallStatus != MonitorStatus.Critical) {
                            overallStatus = threshold.monitorStatus;
                        }
                    }

                    // Example: statuses Warning, Critical, Warning give Critical; statuses
                    // Unknown, Warning give Warning.
                    monitoringQueue.monitorStatus = overallStatus;
                    // Stamped with local time, and only when the connection succeeded and
                    // thresholds exist.
                    monitoringQueue.lastRun = DateTime.Now;
                }
                else {
                    throw new Exception("There is no threshold condition configured for monitoring the " + monitoringQueue.queueName);
                }
            }
        }

        /// <summary>
        /// Returns true only when the main queue and, if one is named, its backout queue could be
        /// opened and inquired. On false it has already set monitorStatus and monitorErrorDetails,
        /// and the queue manager is disconnected whenever one was connected.
        /// </summary>
        private bool InitializeQueue(MonitoringIBMMQueue monitoringQueue) {
            var pass = string.Empty;
            Hashtable props = new Hashtable();
            // Selects the managed .NET client connection, so hostname, port and channel below
            // define where the client connects.
            props.Add("transport", "MQSeries Managed Client");
            // Decryption happens only for a non-blank password, but the password property below is
            // added whenever the value is not null, so a whitespace-only password is sent as an
            // empty string.
            if(!string.IsNullOrWhiteSpace(monitoringQueue.password)) {
                pass = renretroAES.DecryptString(monitoringQueue.password);
            }
            if(monitoringQueue.connectionName != null) {
                // The connection name is expected as host(port): "mqhost(1414)" gives hostname
                // "mqhost" and port "1414". A value without "(" makes index [1] throw
                // IndexOutOfRangeException, which is not an MQException and so is not caught here.
                props.Add("hostname", monitoringQueue.connectionName.Split('(')[0]);
                props.Add("port", monitoringQueue.connectionName.Split('(')[1].Replace(")", ""));
            }
            if(monitoringQueue.channelName != null) {
                props.Add("channel", monitoringQueue.channelName);
            }
            if(monitoringQueue.userId != null) {
                props.Add("userID", monitoringQueue.userId);
            }
            if(monitoringQueue.password != null) {
                props.Add("password", pass);
            }
            if(monitoringQueue.sslCipherSpec != null) {
                props.Add("SSL Cipher Spec", monitoringQueue.sslCipherSpec);
            }
            if(monitoringQueue.sslPeerName != null) {
                props.Add("SSL Peer Name", monitoringQueue.sslPeerName);
            }
            #region LoggingForIncorrectPropertiesIfAnyIBMMQ
            MQQueueManager qMgr;
            MQQueue queue = null;
            MQMessage msg = new MQMessage();
            MQGetMessageOptions gmo = new MQGetMessageOptions();
            var propsList = string.Empty;
            // Builds a log line of every property, with the password value shown as "****". The
            // order follows Hashtable enumeration, and each entry ends with a comma.
            foreach(DictionaryEntry property in props) {
                propsList = propsList + property.Key?.ToString() + ":" + ("password".Equals(property.Key) ? "****" : property.Value?.ToString()) + ",";
            }
            LoggingHelper.Info(PluginName.IBMMQ, "Properties used:" + propsList);
            try {
                // Constructing the manager opens the connection. A failure marks the entry
                // orphaned and Critical, and there is nothing to disconnect yet.
                qMgr = new MQQueueManager(monitoringQueue.queueManagerName, props);
            }
            catch(MQException ex) {
                LoggingHelper.Error(PluginName.IBMMQ, "Exception while accessing queue: " + ex.Message);
                monitoringQueue.isOrphaned = true;
                monitoringQueue.monitorStatus = MonitorStatus.Critical;
                monitoringQueue.monitorErrorDetails = "Error: " + ex.Message;
                return false;
            }
            #endregion LoggingForIncorrectPropertiesIfAnyIBMMQ
            try {
                // The open options are bit flags added together: INQUIRE allows the depth
                // attributes to be read, and BROWSE lets Get read a message without removing it.
                queue = qMgr.AccessQueue(monitoringQueue.queueName, MQC.MQOO_BIND_ON_OPEN + MQC.MQOO_INQUIRE + MQC.MQOO_BROWSE);
                // Reads the first message in the queue without consuming it, so monitoring leaves
                // the queue contents unchanged.
                gmo.Options = MQC.MQGMO_BROWSE_FIRST;
                // Clearing both ids stops Get from matching a specific message, so the first
                // available one is returned.
                msg.CorrelationId = MQC.MQMI_NONE;
                msg.MessageId = MQC.MQMI_NONE;
                // On success msg.PutDateTime holds that message's put time, which becomes the
                // message age below.
                queue.Get(msg, gmo);
            }
            catch(MQException ex) {
                #region FixingTheInvalidErrorCode
                // An empty queue makes the browse fail with no-message-available; this is treated
                // as a normal state: the depths are still read and the thresholds run, with a
                // message age of 0.
                if(ex.Message == "MQRC_NO_MSG_AVAILABLE" || ex.Message == "2033") {
                    LoggingHelper.Error(PluginName.IBMMQ, "Exception while accessing queue: " + ex.Message);
                    monitoringQueue.monitorStatus = MonitorStatus.Healthy;
                    monitoringQueue.monitorErrorDetails = "Error: " + ex.Message;
                    msg.PutDateTime = DateTimeHelper.GetUTCDateTime(); // MQRC_2033 - No message availble | 2033
                }
                #endregion
                else {
                    LoggingHelper.Error(PluginName.IBMMQ, "Exception while accessing queue: " + ex.Message);
                    monitoringQueue.isOrphaned = true;
                    monitoringQueue.monitorStatus = MonitorStatus.Critical;
                    monitoringQueue.monitorErrorDetails = "Error: " + ex.Message;
                    // Disconnects before returning so a failed browse does not leave the
                    // connection open.
                    qMgr.Disconnect();
                    return false;
                }
            }

            // Reset here because an earlier failed run may have set it to true on the same entry.
            monitoringQueue.isOrphaned = false;
            monitoringQueue.currentDepth = queue.CurrentDepth;
            monitoringQueue.currentQueueMaxDepth = queue.MaximumDepth;
            // Percentage rounded to two decimals: 37 of 5000 gives 0.74. A maximum depth of 0
            // yields 0 instead of dividing by zero.
            monitoringQueue.currentQueueUsage = queue.MaximumDepth > 0 ? Math.Round(((double)queue.CurrentDepth / queue.MaximumDepth) * 100, 2) : 0;
            // Read before disconnecting, like the other attributes. Trim below turns an all-blank
            // name into an empty string so the backout step is skipped.
            var backoutQueueName = queue.BackoutRequeueName;
            #region FixedBugHealthMonitor-Perfvalues
            // The age is the current UTC time minus the put time. For an empty queue the put time
            // was set to the current time, so the age is about zero.
            monitoringQueue.messageCreatedAt = DateTimeHelper.GetUTCDateTime().Subtract(msg.PutDateTime);
            var messageAge = GetQueueMessageAge(monitoringQueue.messageCreatedAt, monitoringQueue.timeSuffix);
            // messageAge is a boxed number, so dynamic makes the comparison work at run time. With
            // a Minute suffix, 3 gives "3 Minutes" and 1 gives "1 Minute".
            monitoringQueue.messageAge = string.Format("{0} {1}{2}", messageAge, monitoringQueue.timeSuffix, (dynamic)messageAge > 1 ? "s" : "");
            #endregion
            backoutQueueName = backoutQueueName.Trim();

            if(!string.IsNullOrEmpty(backoutQueueName)) {
                MQQueue backoutqueue;
                try {
                    // Opened with INQUIRE only, because just its depth attributes are read.
                    backoutqueue = qMgr.AccessQueue(backoutQueueName, MQC.MQOO_INQUIRE);
                }
                catch(MQException ex) {
                    // A backout queue that cannot be opened fails the whole check with an error
                    // status and details, and the queue manager is disconnected.
                    LoggingHelper.Error(PluginName.IBMMQ, "Exception while accessing backout queue: " + ex.Message);
                    monitoringQueue.monitorStatus = MonitorStatus.Critical;
                    monitoringQueue.monitorErrorDetails = "Error: " + ex.Message;
                    qMgr.Disconnect();
                    return false;
                }

                monitoringQueue.backoutQueueName = backoutqueue.Name;
                monitoringQueue.backoutQueueDepth = backoutqueue.CurrentDepth;
                monitoringQueue.backoutQueueMaxDepth = backoutqueue.MaximumDepth;
                // Same usage rule as the main queue: rounded to two decimals, and 0 when the
                // maximum depth is 0.
                monitoringQueue.backoutQueueUsage = backoutqueue.MaximumDepth > 0 ? Math.Round(((double)backoutqueue.CurrentDepth / backoutqueue.MaximumDepth) * 100, 2) : 0;

                #region FixedBugHealthMonitor-Perfvalues
                messageAge = GetQueueMessageAge(monitoringQueue.messageCreatedAt, monitoringQueue.timeSuffix);
                monitoringQueue.messageAge = string.Format("{0} {1}{2}", messageAge, monitoringQueue.timeSuffix, (dynamic)messageAge > 1 ? "s" : "");
                #endregion
            }
            // Runs only on the success path, after every attribute has been copied onto the
            // monitoring entry.
            qMgr.Disconnect();
            return true;
        }

        /// <summary>
        /// A threshold with additional conditions is judged as one combined expression; otherwise
        /// its own condition alone decides.
        /// </summary>
        private void ThresholdCheck(IBMMQueueThresholdCondition threshold) {
            if(threshold.additionalCondition.Count > 0) {
                MultiCheck(threshold);
            }
            else {
                SingleCheck(threshold);
            }
        }

        private void SingleCheck(IBMMQueueThresholdCondition threshold) {
            // Fills in the result on the threshold object itself, which FillIssues then records
            // directly as the issue.
            bool thresholdExeeded = ConditionCheck(threshold);

            if(thresholdExeeded) {
                // The configured IssueType decides the status, so an exceeded threshold whose
                // IssueType is Normal still counts as Healthy and adds no issue.
                threshold.monitorStatus = GetMonitorStatus(threshold.IssueType);
                // ArtifactName must be set before GetThresholdDesc, which reads it into the
                // description.
                threshold.ArtifactName = queue.queueName;
                threshold.IssueDescription = GetThresholdDesc(threshold);
                threshold.OptionalDetails = GetOptionalDetails();
            }
            else {
                threshold.monitorStatus = MonitorStatus.Healthy;
                threshold.ArtifactName = queue.queueName;
                threshold.IssueDescription = MonitorStatus.Healthy.ToString();
                threshold.OptionalDetails = GetOptionalDetails();
            }
            FillIssues(threshold);
        }
        
        private void MultiCheck(IBMMQueueThresholdCondition threshold) {
            // Builds text such as "True and False": the main result, the main operation, then each
            // additional result. Each additional condition's operation joins it to the next one,
            // so the last condition's operation is not used.
            string result = string.Empty;
            result = ConditionCheck(threshold).ToString();
            result = result + SplitChar + threshold.operation.ToString().ToLower();
            for(int x = 0; x < threshold.additionalCondition.Count; x++) {
                var conditionMet = ConditionCheck(threshold.additionalCondition[x]);
                result = result + SplitChar + conditionMet.ToString();

                if(threshold.additionalCondition.Count != x + 1) {
                    result = result + SplitChar + threshold.additionalCondition[x].operation.ToString().ToLower();
                }

                // Each additional condition takes the parent's IssueType and records its own
                // description: the condition text when met, "Healthy" otherwise. FillIssues later
                // joins these into the parent's issue.
                if(conditionMet) {
                    threshold.additionalCondition[x].IssueType = threshold.IssueType;
                    threshold.additionalCondition[x].ArtifactName = queue.queueName;
                    threshold.additionalCondition[x].IssueDescription = GetThresholdDesc(threshold.additionalCondition[x]);
                    threshold.additionalCondition[x].OptionalDetails = GetOptionalDetails();
                }
                else {
                    threshold.additionalCondition[x].IssueType = threshold.IssueType;
                    threshold.additionalCondition[x].ArtifactName = queue.queueName;
                    threshold.additionalCondition[x].IssueDescription = MonitorStatus.Healthy.ToString();
                    threshold.additionalCondition[x].OptionalDetails = GetOptionalDetails();
                }
            }

            // The DataColumn expression engine evaluates the boolean text on a new row. "True and
            // False" gives false, and "False or True" gives true, with the lowercased operation
            // names placed between the values as operators.
            DataTable table = new DataTable();
            table.Columns.Add(string.Empty, typeof(bool));
            table.Columns[0].Expression = result;
            DataRow row = table.NewRow();
            table.Rows.Add(row);

            if((bool)row[0]) {
                threshold.monitorStatus = GetMonitorStatus(threshold.IssueType);
                // Set before GetThresholdDesc because the description includes the artifact name.
                threshold.ArtifactName = queue.queueName;
                threshold.IssueDescription = GetThresholdDesc(threshold);
                threshold.OptionalDetails = GetOptionalDetails();
            }
            else {
                threshold.monitorStatus = MonitorStatus.Healthy;
                threshold.ArtifactName = queue.queueName;
                threshold.IssueDescription = MonitorStatus.Healthy.ToString();
                threshold.OptionalDetails = GetOptionalDetails();
            }

            FillIssues(threshold);
        }

        /// <summary>
        /// An expected value that fails int.TryParse counts as 0. For example, "75.5" against
        /// CurrentQueueUsage makes IsGreaterThan compare usage with 0.
        /// </summary>
        private bool ConditionCheck(IBMMQueueThresholdCondition threshold) {
            bool thresholdExeeded = false;
            int expectedNumberValue = 0, expectedNumberFirstValue = 0, expectedNumberSecondValue = 0;


            if((threshold.thresholdOperator != IBMMQueueThresholdOperator.IsBetween) && (threshold.thresholdOperator != IBMMQueueThresholdOperator.IsNotBetween)){
                int.TryParse(threshold.expectedValue, out expectedNumberValue);
            }
            else {
                // Range values are written as low-high, e.g. "10-50". Without a dash both bounds
                // stay 0, making IsBetween never true and IsNotBetween always true.
                if(threshold.expectedValue.Contains(ValueSplitChar.ToString())) {
                    // "10-50" gives bounds 10 and 50. Only the first two pieces after splitting
                    // are used.
                    var expectedArray = threshold.expectedValue.Split(ValueSplitChar);
                    int.TryParse(expectedArray[0], out expectedNumberFirstValue);
                    int.TryParse(expectedArray[1], out expectedNumberSecondValue);
                }
            }

            // The value is a boxed int or double depending on the metric, and dynamic resolves
            // each comparison against the int expected value at run time.
            dynamic actualValue = GetActualValue(threshold.metric, threshold.timeSuffix);
            // Stored as text so that GetThresholdDesc can show the measured value next to the
            // expected one.
            threshold.actualValue = actualValue.ToString();
            switch(threshold.thresholdOperator) {
                case IBMMQueueThresholdOperator.IsEqual: {
                        thresholdExeeded = actualValue == expectedNumberValue;
                        break;
                    }
                case IBMMQueueThresholdOperator.IsNotEqual: {
                        thresholdExeeded = actualValue != expectedNumberValue;
                        break;
                    }
                case IBMMQueueThresholdOperator.IsGreaterThan: {
                        thresholdExeeded = actualValue > expectedNumberValue;
                        break;
                    }
                case IBMMQueueThresholdOperator.IsGreaterThanEqual: {
                        thresholdExeeded = actualValue >= expectedNumberValue;
                        break;
                    }
                case IBMMQueueThresholdOperator.IsLessThan: {
                        thresholdExeeded = actualValue < expectedNumberValue;
                        break;
                    }
                case IBMMQueueThresholdOperator.IsLessThanEqual: {
                        thresholdExeeded = actualValue <= expectedNumberValue;
                        break;
                    }
                // Both bounds are exclusive: with "10-50", values 11 to 49 trip IsBetween, while
                // 10 and 50 trip IsNotBetween.
                case IBMMQueueThresholdOperator.IsBetween: {
                        thresholdExeeded = (actualValue > expectedNumberFirstValue && actualValue < expectedNumberSecondValue);
                        break;
                    }
                case IBMMQueueThresholdOperator.IsNotBetween: {
                        thresholdExeeded = !(actualValue > expectedNumberFirstValue && actualValue < expectedNumberSecondValue);
                        break;
                    }
            }
            // An operator not listed in the switch leaves the result false.
            return thresholdExeeded;
        }

        /// <summary>
        /// Follows the same parsing and comparison rules as the main-condition overload, but writes
        /// its measured value onto the additional condition.
        /// </summary>
        private bool ConditionCheck(IBMMQueueAdditionalThresholdCondition threshold) {
            bool thresholdExeeded = false;
            int expectedNumberValue = 0, expectedNumberFirstValue = 0, expectedNumberSecondValue = 0;

            if((threshold.thresholdOperator != IBMMQueueThresholdOperator.IsBetween) && (threshold.thresholdOperator != IBMMQueueThresholdOperator.IsNotBetween)) {
                int.TryParse(threshold.expectedValue, out expectedNumberValue);
            }
            else {
                if(threshold.expectedValue.Contains(ValueSplitChar.ToString())) {
                    var expectedArray = threshold.expectedValue.Split('-');
                    int.TryParse(expectedArray[0], out expectedNumberFirstValue);
                    int.TryParse(expectedArray[1], out expectedNumberSecondValue);
                }
            }

            dynamic actualValue = GetActualValue(threshold.metric, threshold.timeSuffix);
            threshold.actualValue = actualValue.ToString();
            switch(threshold.thresholdOperator) {
                case IBMMQueueThresholdOperator.IsEqual: {
                        thresholdExeeded = actualValue == expectedNumberValue;
                        break;
                    }
                case IBMMQueueThresholdOperator.IsNotEqual: {
                        thresholdExeeded = actualValue != expectedNumberValue;
                        break;
                    }
                case IBMMQueueThresholdOperator.IsGreaterThan: {
                        thresholdExeeded = actualValue > expectedNumberValue;
                        break;
                    }
                case IBMMQueueThresholdOperator.IsGreaterThanEqual: {
                        thresholdExeeded = actualValue >= expectedNumberValue;
                        break;
                    }
                case IBMMQueueThresholdOperator.IsLessThan: {
                        thresholdExeeded = actualValue < expectedNumberValue;
                        break;
                    }
                case IBMMQueueThresholdOperator.IsLessThanEqual: {
                        thresholdExeeded = actualValue <= expectedNumberValue;
                        break;
                    }
                case IBMMQueueThresholdOperator.IsBetween: {
                        thresholdExeeded = actualValue > expectedNumberFirstValue && actualValue < expectedNumberSecondValue;
                        break;
                    }
                case IBMMQueueThresholdOperator.IsNotBetween: {
                        thresholdExeeded = !(actualValue > expectedNumberFirstValue && actualValue < expectedNumberSecondValue);
                        break;
                    }
            }
            return thresholdExeeded;
        }

        /// <summary>
        /// Reads the values InitializeQueue stored: depths as int, usages as double, and message
        /// age as a rounded double. Message age uses the threshold's own time suffix, which can
        /// differ from the suffix used for the displayed messageAge text. An unmatched metric
        /// returns a boxed 0.
        /// </summary>
        private object GetActualValue(IBMMQueueThresholdMetric value, IBMQueueTimeSuffix timeSuffix) {
            object actualValue = 0;
            switch(value) {
                case IBMMQueueThresholdMetric.CurrentQueueDepth: {
                        actualValue = Convert.ToInt32(queue.currentDepth);
                        break;
                    }
                case IBMMQueueThresholdMetric.BackoutQueueDepth: {
                        actualValue = Convert.ToInt32(queue.backoutQueueDepth);
                        break;
                    }
                case IBMMQueueThresholdMetric.CurrentQueueUsage: {
                        actualValue = Convert.ToDouble(queue.currentQueueUsage);
                        break;
                    }
                case IBMMQueueThresholdMetric.BackoutQueueUsage: {
                        actualValue = Convert.ToDouble(queue.backoutQueueUsage);
                        break;
                    }
                case IBMMQueueThresholdMetric.MessageAge: {
                        actualValue = GetQueueMessageAge(queue.messageCreatedAt , timeSuffix);
                        break;
                    }
            }

            return actualValue;
        }

        /// <summary>
        /// Math.Round uses round-half-to-even here, so 90 seconds is 1.5 minutes and gives 2, while
        /// 150 seconds is 2.5 minutes and also gives 2. An unmatched suffix returns a boxed int 0.
        /// </summary>
        private object GetQueueMessageAge(TimeSpan messageAge, IBMQueueTimeSuffix timeSuffix) {
            object timeAge = 0;
            var messageCreatedAt = messageAge;

            switch(timeSuffix) {
                case IBMQueueTimeSuffix.Day: {
                        timeAge = Math.Round(messageCreatedAt.TotalDays);
                        break;
                    }
                case IBMQueueTimeSuffix.Hour: {
                        timeAge = Math.Round(messageCreatedAt.TotalHours);
                        break;
                    }
                case IBMQueueTimeSuffix.Minute: {
                        timeAge = Math.Round(messageCreatedAt.TotalMinutes);
                        break;
                    }
                case IBMQueueTimeSuffix.Second: {
                        timeAge = Math.Round(messageCreatedAt.TotalSeconds);
                        break;
                    }
            }

            return timeAge;
        }

        /// <summary>
        /// Translates the configured issue severity into a monitor status; any value not handled
        /// maps to Unknown.
        /// </summary>
        private MonitorStatus GetMonitorStatus(IssueType type) {
            MonitorStatus status = MonitorStatus.Unknown;
            switch(type) {
                case IssueType.Normal: {
                        status = MonitorStatus.Healthy;
                        break;
                    }
                case IssueType.Error: {
                        status = MonitorStatus.Critical;
                        break;
                    }
                case IssueType.Warning: {
                        status = MonitorStatus.Warning;
                        break;
                    }
                case IssueType.UnKnown: {
                        status = MonitorStatus.Unknown;
                        break;
                    }
                default: {
                        status = MonitorStatus.Unknown;
                        break;
                    }
            }
            return status;
        }

        private string GetThresholdDesc(IBMMQueueThresholdCondition threshold) {
            // Combines port, artifact, the Description() texts of metric and operator, the
            // measured value and the raw expected text, such as "(120) is ... to expected value
            // 100".
            return queue.portName + "/" + threshold.ArtifactName + " - " + threshold.metric.Description() + "(" + threshold.actualValue + ") is " + threshold.thresholdOperator.Description() + " to expected value " + threshold.expectedValue;
        }

        private string GetThresholdDesc(IBMMQueueAdditionalThresholdCondition threshold) {
            // Leaves out the port and artifact prefix because FillIssues appends this text after
            // the parent's description, which already carries them.
            return threshold.metric.Description() + "(" + threshold.actualValue + ") is " + threshold.thresholdOperator.Description() + " to expected value " + threshold.expectedValue;
        }

        private string GetOptionalDetails() {
            // The queue name comes from the queue field, so ThresholdChecks must have set it
            // before any description is built.
            return string.Format("IBMMQ: Queue - {0} Machine - {1}", queue.queueName, server);
        }

        /// <summary>
        /// Healthy results are skipped but still cause the list to be created. With no additional
        /// conditions, the threshold object itself is added as the issue.
        /// </summary>
        private void FillIssues(IBMMQueueThresholdCondition threshold) {
            if(Issues == null) {
                Issues = new List<Issue>();
            }

            if(threshold.monitorStatus == MonitorStatus.Healthy) {
                return;
            }

            if(threshold.additionalCondition.Count > 0) {
                // A fresh Issue is built for a combined check so the threshold's own description
                // is not changed when the additional texts are appended.
                var issue = new Issue {
                    ArtifactName = threshold.ArtifactName,
                    OptionalDetails = threshold.OptionalDetails,
                    IssueType = threshold.IssueType,
                    IssueDescription = threshold.IssueDescription
                };
                // Appends the operation names without lowercasing, giving text such as "<parent
                // text> And <first condition text or Healthy> Or <second text>".
                issue.IssueDescription = issue.IssueDescription + SplitChar + threshold.operation.ToString();
                for(int x = 0; x < threshold.additionalCondition.Count; x++) {
                    issue.IssueDescription = issue.IssueDescription + SplitChar + threshold.additionalCondition[x].IssueDescription.ToString();
                    if(threshold.additionalCondition.Count != x + 1) {
                        issue.IssueDescription = issue.IssueDescription + SplitChar + threshold.additionalCondition[x].operation.ToString();
                    }
                }
                Issues.Add(issue);
            }
            else {
                Issues.Add(threshold);
            }
        }
    }
}
