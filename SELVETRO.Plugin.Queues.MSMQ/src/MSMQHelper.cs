/*
 * Reads live statistics of one configured MSMQ queue and evaluates the queue's threshold
 * conditions against them, turning every non-Healthy result into an Issue. ThresholdChecks first
 * calls InitializeQueue, which checks that the queue exists (recording an orphan issue when it
 * does not) and copies the active count, size, journal count, dead-letter count and oldest-message
 * age onto the monitoring object. Each condition then goes through ThresholdCheck to SingleCheck
 * or MultiCheck, which compare metrics via ConditionCheck or ValidateSize, write the status and
 * description back onto the condition, and pass it to FillIssues. The queue and server fields
 * carry the current queue's state between these steps, and Issues keeps growing across calls on
 * the same instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Queues.MSMQ.Common.EntityObjects;
using MSMQ;
using Convert = System.Convert;
using System.Messaging;

namespace SELVETRO.Plugin.Queues.MSMQ
{
    public class MSMQHelper
    {
        /// <summary>
        /// Assigned by ThresholdChecks only after InitializeQueue succeeds. ConditionCheck,
        /// ValidateSize, GetOriginalSize and GetOptionalDetails all read the metrics from it, so
        /// none of them may run before that assignment.
        /// </summary>
        private MSMQueue queue { get; set; }

        /// <summary>
        /// Created lazily by FillIssues or FileOrphaned and never cleared here, so issues from
        /// every queue checked with this instance accumulate in it.
        /// </summary>
        public List<Issue> Issues { get; set; }

        /// <summary>
        /// Machine name of the current queue, used in the optional details. The availability checks
        /// also overwrite it when a queue is not found, with empty text or with the part of the
        /// path before the first backslash.
        /// </summary>
        private string server { get; set; }

        private const char SPLIT_CHAR = ' ';
        private const string JOURNAL_PATH = @";JOURNAL";
        /// <summary>
        /// Appended after a machine name to address that machine's system dead-letter queue through
        /// a direct OS format name.
        /// </summary>
        private const string DEADLETTERS_PATH = "\\SYSTEM$;DEADLETTER ";
        private const string QUEUE_FORMAT = "FormatName:Direct=";
        /// <summary>
        /// Direct format-name prefix; the configured queuePath, such as "host\queue", is appended
        /// to it for every MessageQueue built from configuration.
        /// </summary>
        private const string PATH_FORMAT = "FormatName:Direct=OS:";
        private const char FORMAT_START = '=';
        private const char FORMAT_END = ':';
        /// <summary>
        /// Used both as the +1 offset past a found character and as the largest age that keeps the
        /// unit name singular.
        /// </summary>
        private const int INCREMENTAL_VALUE = 1;
        private const char VALUE_SPLIT_CHAR = '-';
        private const string CONCAT_CHAR = " ";
        /// <summary>
        /// Serves as the zero byte count for an empty queue, as the default message age, and as the
        /// "0" expected value that keeps a time unit singular in descriptions.
        /// </summary>
        private const int INITIAL_VALUE = 0;
        /// <summary>
        /// Factor between adjacent size units. GetOriginalSize multiplies by 1024 raised to the
        /// suffix's enum value to get bytes, and it treats any expected value of 1024 or more as
        /// needing renormalization.
        /// </summary>
        private const int DEFAULT_SIZE = 1024;
        private const string BACK_SLASH = "\\";

        /// <summary>
        /// Runs the whole check for one queue. When InitializeQueue reports the queue present,
        /// every condition is evaluated and the worst status is written back with the run time.
        /// When the queue is absent, the Warning status set by InitializeQueue stands and no
        /// condition runs.
        /// </summary>
        public void ThresholdChecks(MonitoringMSMQueue monitoringQueue)
        {
            if (InitializeQueue(monitoringQueue))
            {
                // Must come before the loop, because every condition check reads its metrics from
                // this field.
                queue = monitoringQueue;

                if (monitoringQueue.thresholdConditions.Count > 0)
                {
                    MonitorStatus status = MonitorStatus.Healthy;

                    foreach (var item in monitoringQueue.thresholdConditions)
                    {
                        ThresholdCheck(item);

                        // Once any condition yields Critical the aggregate stays Critical; otherwise the
                        // last non-Healthy condition wins, so a later Warning replaces an earlier
                        // one but never a Critical.
                        if (item.monitorStatus != MonitorStatus.Healthy && status != MonitorStatus.Critical)
                        {
                            status = item.monitorStatus;
                        }
                    }

                    // The aggregate is written only when at least one condition ran. lastRun uses
                    // local time, while message ages are computed in UTC.
                    monitoringQueue.monitorStatus = status;
                    monitoringQueue.lastRun = DateTime.Now;
                }
                else
                {
                    // A queue that exists but has no conditions is an error, not a Healthy result.
                    throw new Exception($"There is no Threshold condition configured for monitoring the {monitoringQueue.name}");
                }
            }
        }

        /// <summary>
        /// Returns true after filling the monitoring object with the queue's current metrics, or
        /// false after marking it orphaned; the availability check chosen by pathFormat records the
        /// orphan issue itself. Any exception is rethrown as a plain Exception that carries only
        /// the original message.
        /// </summary>
        private bool InitializeQueue(MonitoringMSMQueue monitoringQueue)
        {
            try
            {
                bool isLocalQueue = monitoringQueue.pathFormat == MSMQueueType.Local;

                // Local queues are checked through MessageQueue.Exists. Remote ones go through
                // IsRemoteQueueAvailable, which peeks instead.
                if ((isLocalQueue && IsQueueAvailable(PATH_FORMAT, monitoringQueue.queuePath))
                    || !isLocalQueue && IsRemoteQueueAvailable(PATH_FORMAT, monitoringQueue.queuePath))
                {
                    var q = new System.Messaging.MessageQueue(PATH_FORMAT + monitoringQueue.queuePath);

                    string name = string.Empty;
                    string machine = string.Empty;

                    if (!isLocalQueue) 
                    {
                        // For a remote queue, the name and machine come from splitting queuePath
                        // at its first backslash: "host\private$\orders" gives machine "host" and
                        // name "private$\orders". Without a backslash both stay empty.
                        if (monitoringQueue.queuePath.Contains(BACK_SLASH))
                        {
                            name = monitoringQueue.queuePath.Substring(monitoringQueue.queuePath.IndexOf(BACK_SLASH) + 1);
                            machine = monitoringQueue.queuePath.Substring(0, monitoringQueue.queuePath.IndexOf(BACK_SLASH));
                        }
                    }
                    else
                    {
                        // For a local queue the names are read from the MessageQueue object after
                        // a zero-timeout peek. A MessageQueueException from the peek, such as the
                        // timeout on an empty queue, is swallowed so reading continues.
                        try
                        {
                            q.Peek(new TimeSpan(Convert.ToInt64(0)));
                        }
                        catch (MessageQueueException)
                        {
                        }

                        name = q.QueueName;
                        machine = q.MachineName;
                    }

                    // MSMQManagement is initialized with the machine and the format name, with the
                    // middle argument left null. The same object is then read through its
                    // MSMQQueueManagement interface for the message, byte and journal counts.
                    var q1 = new MSMQManagement();

                    object compName = machine;
                    object x = null;
                    object path = q.FormatName;

                    q1.Init(ref compName, ref x, ref path);

                    var res = q1 as MSMQQueueManagement;

                    // When MessageExists is false, the active count is set to zero instead of
                    // being read from the management object, and the size becomes whatever GetSize
                    // makes of zero bytes.
                    if (q.MessageExists())
                    {
                        monitoringQueue.activeMessages = res.MessageCount;

                        // BytesInQueue is split into a number and a unit name; the name must parse
                        // into MSMQueueSizeSuffix.
                        Tuple<double, string> size = GetSize(res.BytesInQueue);
                        monitoringQueue.size = size.Item1;
                        monitoringQueue.sizeSuffix = size.Item2.ToEnum<MSMQueueSizeSuffix>();
                    }
                    else
                    {
                        monitoringQueue.activeMessages = 0;

                        var size = GetSize(INITIAL_VALUE);
                        monitoringQueue.size = size.Item1;
                        monitoringQueue.sizeSuffix = size.Item2.ToEnum<MSMQueueSizeSuffix>();
                    }

                    monitoringQueue.name = name;
                    server = machine;
                    monitoringQueue.journalMessages = res.JournalMessageCount;

                    // GetDeadLetterFormat(PATH_FORMAT) yields "FormatName:Direct=OS:" again, so
                    // this addresses the machine's system dead-letter queue by its direct OS
                    // format name.
                    var dq = new System.Messaging.MessageQueue(GetDeadLetterFormat(PATH_FORMAT) + machine + DEADLETTERS_PATH);

                    monitoringQueue.deadLetters = dq.Count();

                    // Every message property is requested, so ArrivedTime is available for
                    // ordering the messages read next.
                    q.MessageReadPropertyFilter.SetAll();

                    // GetAllMessages returns a snapshot without removing anything. Ordering by
                    // arrival puts the oldest message first.
                    List<Message> messages = q.GetAllMessages().OrderBy(m => m.ArrivedTime).ToList();

                    object queueMessageAge = INITIAL_VALUE;

                    // With no messages the age text shows 0, and messageCreatedDateTime keeps
                    // whatever value the object already had.
                    if (messages.Count > 0)
                    {
                        var message = messages.First();

                        // The oldest message's age is the current UTC time minus its arrival time
                        // converted to UTC.
                        monitoringQueue.messageCreatedDateTime = SELVETRO.Plugin.Common.DateTimeHelper.GetUTCDateTime().Subtract(SELVETRO.Plugin.Common.DateTimeHelper.ConvertToUTCTime(message.ArrivedTime));

                        // The displayed age uses the queue's own timeSuffix. Conditions recompute
                        // the age later from the stored TimeSpan with their own suffix.
                        queueMessageAge = GetQueueMessageAge(monitoringQueue.messageCreatedDateTime, monitoringQueue.timeSuffix);
                    }

                    // Builds text such as "3 Hours" or "1 Hour". The unit gets an "s" only when
                    // the rounded age is above 1, so an age of 0 also stays singular.
                    monitoringQueue.messageAge = $"{queueMessageAge} {monitoringQueue.timeSuffix}{(Convert.ToInt32(queueMessageAge) > INCREMENTAL_VALUE ? "s" : string.Empty)}";

                    q.Close();

                    return true;
                }

                // A missing queue skips every threshold check. Its status becomes Warning, and the
                // orphan issue has already been recorded by the availability check.
                monitoringQueue.isOrphaned = true;
                monitoringQueue.monitorStatus = MonitorStatus.Warning;

                return false;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Formats a byte count with MSMQExtensions.SizeSuffix, splits the text at spaces and takes
        /// part 0 as the number and part 1 as the unit name. The text must contain a space, because
        /// part 1 is read without a check. A number that does not parse becomes 0.
        /// </summary>
        private Tuple<double, string> GetSize(object size)
        {
            var queueSize = MSMQExtensions.SizeSuffix(Convert.ToInt64(size)).Split(SPLIT_CHAR);
            double value = 0.0;
            double.TryParse(queueSize[0], out value);
            return Tuple.Create(value, queueSize[1]);
        }

        /// <summary>
        /// Keeps the text after the first '=' up to and including the last ':' and puts
        /// QUEUE_FORMAT in front. For "FormatName:Direct=OS:" start is 17 and end is 20, so
        /// Substring(18, 3) is "OS:" and the result is "FormatName:Direct=OS:". The argument needs
        /// an '=' before a later ':' for the range to be valid.
        /// </summary>
        private string GetDeadLetterFormat(string queueName)
        {
            int start = queueName.IndexOf(FORMAT_START);
            int end = queueName.LastIndexOf(FORMAT_END);

            return QUEUE_FORMAT + queueName.Substring(start + INCREMENTAL_VALUE, end - start);
        }

        /// <summary>
        /// A condition with any additional conditions is evaluated as one combined boolean
        /// expression; otherwise it is compared alone.
        /// </summary>
        private void ThresholdCheck(MSMQueueThresholdCondition threshold)
        {
            if(threshold.additionalCondition.Count > 0)
            {
                MultiCheck(threshold);
            }
            else
            {
                SingleCheck(threshold);
            }
        }

        private void SingleCheck(MSMQueueThresholdCondition threshold)
        {
            if (ConditionCheck(threshold))
            {
                // A Normal issue type maps to Healthy, so a matched condition of that type is
                // not reported as an issue.
                threshold.monitorStatus = GetMonitorStatus(threshold.IssueType);
                // ArtifactName is set before GetThresholdDesc because the description begins with
                // it.
                threshold.ArtifactName = queue.name;
                threshold.IssueDescription = GetThresholdDesc(threshold);
                threshold.OptionalDetails = GetOptionalDetails();
            }
            else
            {
                // A condition that does not match is marked Healthy, with "Healthy" as its
                // description, so FillIssues does not report it.
                threshold.monitorStatus = MonitorStatus.Healthy;
                threshold.ArtifactName = queue.name;
                threshold.IssueDescription = MonitorStatus.Healthy.ToString();
                threshold.OptionalDetails = GetOptionalDetails();
            }

            FillIssues(threshold);
        }

        /// <summary>
        /// Writes the main and additional results as text such as "True and False or True" and lets
        /// a DataTable computed column evaluate it. The main condition's operation joins it to the
        /// first additional condition, and each additional operation joins that condition to the
        /// next, so the last additional operation is not used. The lower-cased operation names must
        /// be operators that the DataColumn expression syntax accepts.
        /// </summary>
        private void MultiCheck(MSMQueueThresholdCondition threshold)
        {
            string condition = string.Empty;

            condition = ConditionCheck(threshold).ToString();
            condition = $"{condition} {threshold.operation.ToString().ToLower()}";
            

            for (int i = 0; i < threshold.additionalCondition.Count; i++)
            {
                bool result = ConditionCheck(threshold.additionalCondition[i]);

                condition = $"{condition} {result.ToString()}";
                if(threshold.additionalCondition.Count != i + 1)
                {
                    condition = $"{condition} {threshold.additionalCondition[i].operation.ToString().ToLower()}";
                }

                // Each additional condition takes the parent's IssueType and gets either its own
                // description or "Healthy". FillIssues later joins these texts into the combined
                // issue.
                if (result)
                {
                    threshold.additionalCondition[i].IssueType = threshold.IssueType;
                    threshold.additionalCondition[i].ArtifactName = queue.name;
                    threshold.additionalCondition[i].IssueDescription = GetThresholdDesc(threshold.additionalCondition[i]);
                    threshold.additionalCondition[i].OptionalDetails = GetOptionalDetails();
                }
                else
                {
                    threshold.additionalCondition[i].IssueType = threshold.IssueType;
                    threshold.additionalCondition[i].ArtifactName = queue.name;
                    threshold.additionalCondition[i].IssueDescription = MonitorStatus.Healthy.ToString();
                    threshold.additionalCondition[i].OptionalDetails = GetOptionalDetails();
                }
            }

            // One bool column whose Expression is the built text. Adding a row makes the column
            // compute the expression, and row[0] then holds the result.
            var table = new DataTable
            {
                Columns = {
                    {string.Empty, typeof(bool)}
                }
            };

            table.Columns[0].Expression = condition;

            var row = table.NewRow();
            table.Rows.Add(row);
            
            // Only the combined result sets a monitorStatus; the additional conditions never get
            // their own status here.
            if ((bool)row[0])
            {
                threshold.monitorStatus = GetMonitorStatus(threshold.IssueType);
                threshold.ArtifactName = queue.name;
                threshold.IssueDescription = GetThresholdDesc(threshold);
                threshold.OptionalDetails = GetOptionalDetails();
            }
            else
            {
                threshold.monitorStatus = MonitorStatus.Healthy;
                threshold.ArtifactName = queue.name;
                threshold.IssueDescription = MonitorStatus.Healthy.ToString();
                threshold.OptionalDetails = GetOptionalDetails();
            }

            FillIssues(threshold);
        }

        /// <summary>
        /// QueueSize is compared as a number with a unit by ValidateSize. Every other metric is
        /// compared as a whole number against an expected value parsed from text.
        /// </summary>
        private bool ConditionCheck(MSMQueueThresholdCondition threshold)
        {
            if (MSMQueueThresholdMetric.QueueSize == threshold.metric)
            {
                threshold.actualValue = $"{queue.size} {queue.sizeSuffix}";
                return ValidateSize(threshold.thresholdOperator, threshold.expectedValue, threshold.sizeSuffix);
            }

            bool result = false;

            int value = 0;
            int expectedValue = value;
            int expectedMinValue = value;
            int expectedMaxValue = value;

            // expectedValue holds one integer, or "min-max" for the between operators: "10-20"
            // gives min 10 and max 20. A part that does not parse, or a range without '-', leaves
            // the value at 0.
            if (MSMQueueThresholdOperator.IsBetween != threshold.thresholdOperator
                                                    && MSMQueueThresholdOperator.IsNotBetween != threshold.thresholdOperator)
            {
                int.TryParse(threshold.expectedValue, out expectedValue);
            }
            else if (threshold.expectedValue.Contains(VALUE_SPLIT_CHAR.ToString()))
            {
                string[] parts = threshold.expectedValue.Split(VALUE_SPLIT_CHAR);
                int.TryParse(parts[0], out expectedMinValue);
                int.TryParse(parts[1], out expectedMaxValue);
            }

            int actualValue = GetActualValue(threshold.metric, threshold.timeSuffix);
            threshold.actualValue = actualValue.ToString();

            switch (threshold.thresholdOperator)
            {
                case MSMQueueThresholdOperator.IsEqual:
                    result = actualValue == expectedValue;
                    break;

                case MSMQueueThresholdOperator.IsNotEqual:
                    result = actualValue != expectedValue;
                    break;

                case MSMQueueThresholdOperator.IsGreaterThan:
                    result = actualValue > expectedValue;
                    break;

                case MSMQueueThresholdOperator.IsGreaterThanEqual:
                    result = actualValue >= expectedValue;
                    break;

                case MSMQueueThresholdOperator.IsLessThan:
                    result = actualValue < expectedValue;
                    break;

                case MSMQueueThresholdOperator.IsLessThanEqual:
                    result = actualValue <= expectedValue;
                    break;

                // IsBetween excludes both ends and IsNotBetween includes them, so an actual 10
                // against "10-20" counts as not between. An operator outside this switch yields
                // false.
                case MSMQueueThresholdOperator.IsBetween:
                    result = actualValue > expectedMinValue && actualValue < expectedMaxValue;
                    break;

                case MSMQueueThresholdOperator.IsNotBetween:
                    result = actualValue <= expectedMinValue || actualValue >= expectedMaxValue;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Same rules as the main-condition overload. For non-size metrics it also copies the
        /// queue's size unit onto the condition.
        /// </summary>
        private bool ConditionCheck(MSMQueueAdditionalThresholdCondition threshold)
        {
            if (MSMQueueThresholdMetric.QueueSize == threshold.metric)
            {
                threshold.actualValue = $"{queue.size} {queue.sizeSuffix}";
                return ValidateSize(threshold.thresholdOperator, threshold.expectedValue, threshold.sizeSuffix);
            }

            bool result = false;

            int value = 0;
            int expectedValue = value;
            int expectedMinValue = value;
            int expectedMaxValue = value;

            if (MSMQueueThresholdOperator.IsBetween != threshold.thresholdOperator
                                                    && MSMQueueThresholdOperator.IsNotBetween != threshold.thresholdOperator)
            {
                int.TryParse(threshold.expectedValue, out expectedValue);
            }
            else if (threshold.expectedValue.Contains(VALUE_SPLIT_CHAR.ToString()))
            {
                string[] parts = threshold.expectedValue.Split(VALUE_SPLIT_CHAR);
                int.TryParse(parts[0], out expectedMinValue);
                int.TryParse(parts[1], out expectedMaxValue);
            }

            int actualValue = GetActualValue(threshold.metric, threshold.timeSuffix);
            threshold.actualValue = actualValue.ToString();
            threshold.sizeSuffix = queue.sizeSuffix;

            switch (threshold.thresholdOperator)
            {
                case MSMQueueThresholdOperator.IsEqual:
                    result = actualValue == expectedValue;
                    break;

                case MSMQueueThresholdOperator.IsNotEqual:
                    result = actualValue != expectedValue;
                    break;

                case MSMQueueThresholdOperator.IsGreaterThan:
                    result = actualValue > expectedValue;
                    break;

                case MSMQueueThresholdOperator.IsGreaterThanEqual:
                    result = actualValue >= expectedValue;
                    break;

                case MSMQueueThresholdOperator.IsLessThan:
                    result = actualValue < expectedValue;
                    break;

                case MSMQueueThresholdOperator.IsLessThanEqual:
                    result = actualValue <= expectedValue;
                    break;

                case MSMQueueThresholdOperator.IsBetween:
                    result = actualValue > expectedMinValue && actualValue < expectedMaxValue;
                    break;

                case MSMQueueThresholdOperator.IsNotBetween:
                    result = actualValue <= expectedMinValue || actualValue >= expectedMaxValue;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns the stored metric for the condition, or 0 for an unlisted metric. Message age is
        /// recomputed in the condition's own unit: a 90-minute age gives 90 in minutes, 2 in hours
        /// (1.5 rounds to even) and 0 in days.
        /// </summary>
        private int GetActualValue(MSMQueueThresholdMetric value, MSMQueueTimeSuffix timeSuffix)
        {
            int actualValue = 0;

            switch (value)
            {
                case MSMQueueThresholdMetric.QueueSize:
                    actualValue = Convert.ToInt32(queue.size);
                    break;

                case MSMQueueThresholdMetric.DeadLetterCount:
                    actualValue = queue.deadLetters;
                    break;

                case MSMQueueThresholdMetric.ActiveCount:
                    actualValue = queue.activeMessages;
                    break;

                case MSMQueueThresholdMetric.JournalCount:
                    actualValue = queue.journalMessages;
                    break;

                case MSMQueueThresholdMetric.MessageAge:
                    actualValue = Convert.ToInt32(GetQueueMessageAge(queue.messageCreatedDateTime, timeSuffix));

                    break;
            }

            return actualValue;
        }

        /// <summary>
        /// Returns a boxed double rounded by Math.Round's default to-even rule, so 2.5 hours
        /// becomes 2. A unit other than Day, Hour or Minute gives a boxed int 0. Callers convert
        /// the result with Convert.ToInt32.
        /// </summary>
        private object GetQueueMessageAge(TimeSpan messageAge, MSMQueueTimeSuffix timeSuffix)
        {
            object currentValue = 0;

            var span = messageAge;

            switch (timeSuffix)
            {
                case MSMQueueTimeSuffix.Day:
                    currentValue = Math.Round(span.TotalDays);
                    break;

                case MSMQueueTimeSuffix.Hour:
                    currentValue = Math.Round(span.TotalHours);

                    break;

                case MSMQueueTimeSuffix.Minute:
                    currentValue = Math.Round(span.TotalMinutes);
                    break;
            }

            return currentValue;
        }

        /// <summary>
        /// Compares the queue's size and the expected size as (number, unit) pairs. The unit
        /// decides first, and numbers are compared only when the units match, which relies on
        /// MSMQueueSizeSuffix values rising with unit size. GetOriginalSize first normalizes the
        /// expected value so both sides have the form GetSize produces; an expected value that does
        /// not parse counts as 0.
        /// </summary>
        private bool ValidateSize(MSMQueueThresholdOperator thresholdOperator, string expectedValue, MSMQueueSizeSuffix sizeSuffix)
        {
            double value;
            double.TryParse(expectedValue, out value);

            bool result = false;

            var originalSystemValue = GetOriginalSize(value, sizeSuffix);

            switch (thresholdOperator)
            {
                // Equality needs the exact same number, compared as doubles, and the same unit.
                case MSMQueueThresholdOperator.IsEqual:
                    result = originalSystemValue.Item1 == queue.size 
                                && originalSystemValue.Item2 == queue.sizeSuffix;
                    break;

                case MSMQueueThresholdOperator.IsNotEqual:
                    result = originalSystemValue.Item1 != queue.size
                                || originalSystemValue.Item2 != queue.sizeSuffix;
                    break;

                case MSMQueueThresholdOperator.IsGreaterThan:
                    result = queue.sizeSuffix > originalSystemValue.Item2
                        || (queue.size > originalSystemValue.Item1 
                                && queue.sizeSuffix == originalSystemValue.Item2);
                    break;

                case MSMQueueThresholdOperator.IsGreaterThanEqual:
                    result = queue.sizeSuffix > originalSystemValue.Item2
                        || ((queue.size > originalSystemValue.Item1 ||queue.size == originalSystemValue.Item1) 
                                && queue.sizeSuffix == originalSystemValue.Item2);
                    break;

                case MSMQueueThresholdOperator.IsLessThan:
                    result = queue.sizeSuffix < originalSystemValue.Item2
                        || (queue.sizeSuffix == originalSystemValue.Item2 
                                && queue.size < originalSystemValue.Item1);
                    break;

                case MSMQueueThresholdOperator.IsLessThanEqual:
                    result = queue.sizeSuffix < originalSystemValue.Item2
                        || ((queue.size < originalSystemValue.Item1 || queue.size == originalSystemValue.Item1) 
                                && queue.sizeSuffix == originalSystemValue.Item2);
                    break;

                // The range "min-max" is read with both bounds in the condition's unit, and the
                // bounds themselves are excluded. Without a '-', the result stays false.
                case MSMQueueThresholdOperator.IsBetween:
                    if (expectedValue.Contains(VALUE_SPLIT_CHAR.ToString()))
                    {
                        double expectedMinValue = 0;
                        double expectedMaxValue = 0;

                        string[] parts = expectedValue.Split(VALUE_SPLIT_CHAR);
                        double.TryParse(parts[0], out expectedMinValue);
                        double.TryParse(parts[1], out expectedMaxValue);

                        var originalMinSystemValue = GetOriginalSize(expectedMinValue, sizeSuffix);
                        var originalMaxSystemValue = GetOriginalSize(expectedMaxValue, sizeSuffix);

                        result = (queue.sizeSuffix > originalMinSystemValue.Item2 || (queue.sizeSuffix == originalMinSystemValue.Item2 && queue.size > originalMinSystemValue.Item1))
                                && (queue.sizeSuffix < originalMaxSystemValue.Item2 || (queue.sizeSuffix == originalMaxSystemValue.Item2 && queue.size < originalMaxSystemValue.Item1));
                    }
                    break;

                // This is the negation of the IsBetween test, so a size equal to a bound counts as
                // outside. It is still false when the range has no '-'.
                case MSMQueueThresholdOperator.IsNotBetween:
                    if (expectedValue.Contains(VALUE_SPLIT_CHAR.ToString()))
                    {
                        double expectedMinValue = 0;
                        double expectedMaxValue = 0;

                        string[] parts = expectedValue.Split(VALUE_SPLIT_CHAR);
                        double.TryParse(parts[0], out expectedMinValue);
                        double.TryParse(parts[1], out expectedMaxValue);

                        var originalMinSystemValue = GetOriginalSize(expectedMinValue, sizeSuffix);
                        var originalMaxSystemValue = GetOriginalSize(expectedMaxValue, sizeSuffix);

                        result = !((queue.sizeSuffix > originalMinSystemValue.Item2 || (queue.sizeSuffix == originalMinSystemValue.Item2 && queue.size > originalMinSystemValue.Item1))
                                    && (queue.sizeSuffix < originalMaxSystemValue.Item2 || (queue.sizeSuffix == originalMaxSystemValue.Item2 && queue.size < originalMaxSystemValue.Item1)));
                    }
                    break;
            }

            return result;
        }

        /// <summary>
        /// An expected value of 1024 or more, or one given in a larger unit than the queue's, is
        /// converted to bytes and reformatted through GetSize. For example, 2048 with a unit whose
        /// enum value is 1 becomes 2048 × 1024 = 2,097,152 bytes before formatting. Smaller values
        /// in the same or a smaller unit are kept as given.
        /// </summary>
        private Tuple<double, MSMQueueSizeSuffix> GetOriginalSize(double size, MSMQueueSizeSuffix sizeSuffix)
        {
            if (size >= DEFAULT_SIZE ||  sizeSuffix > queue.sizeSuffix)
            {
                double originalSize = size * Math.Pow(DEFAULT_SIZE, (int)sizeSuffix);

                var systemValue = GetSize(originalSize);

                return Tuple.Create(systemValue.Item1, systemValue.Item2.ToEnum<MSMQueueSizeSuffix>());
            }

            return Tuple.Create(size, sizeSuffix);
        }

        private MonitorStatus GetMonitorStatus(IssueType type)
        {
            // Issue types not listed stay Unknown, which the aggregation treats as non-Healthy.
            MonitorStatus status = MonitorStatus.Unknown;

            switch (type)
            {
                case IssueType.Normal:
                    status = MonitorStatus.Healthy;
                    break;
                case IssueType.Error:
                    status = MonitorStatus.Critical;
                    break;
                case IssueType.Warning:
                    status = MonitorStatus.Warning;
                    break;
            }

            return status;
        }

        /// <summary>
        /// Builds "&lt;artifact&gt; - &lt;metric&gt;(&lt;actual&gt;&lt;unit&gt;) is
        /// &lt;operator&gt; to expected value &lt;expected&gt; &lt;size unit&gt; &lt;time
        /// unit&gt;". The size unit appears only for QueueSize and the time unit only for
        /// MessageAge. The time unit is made plural unless expectedValue is exactly "0". Empty
        /// units leave extra spaces.
        /// </summary>
        private string GetThresholdDesc(MSMQueueThresholdCondition threshold)
        {
            string size = string.Empty;
            string timeSuffix = string.Empty;

            size = threshold.metric == MSMQueueThresholdMetric.QueueSize ? threshold.sizeSuffix.Description() : string.Empty;

            timeSuffix = threshold.metric == MSMQueueThresholdMetric.MessageAge ? threshold.timeSuffix.Description() : string.Empty;

            if(timeSuffix != string.Empty)
            {
                timeSuffix = threshold.expectedValue == INITIAL_VALUE.ToString() ? timeSuffix : $"{timeSuffix}s";
            }

            return $"{threshold.ArtifactName} - {threshold.metric.Description()}({threshold.actualValue}{timeSuffix}) is {threshold.thresholdOperator.Description()} to expected value {threshold.expectedValue} {size} {timeSuffix}";
        }

        /// <summary>
        /// Same text without the artifact prefix. FillIssues appends this after the main
        /// description, which already names the queue.
        /// </summary>
        private string GetThresholdDesc(MSMQueueAdditionalThresholdCondition threshold)
        {
            string size = string.Empty;
            string timeSuffix = string.Empty;

            size = threshold.metric == MSMQueueThresholdMetric.QueueSize ? threshold.sizeSuffix.Description() : string.Empty;

            timeSuffix = threshold.metric == MSMQueueThresholdMetric.MessageAge ? threshold.timeSuffix.Description() : string.Empty;

            if (timeSuffix != string.Empty)
            {
                timeSuffix = threshold.expectedValue == INITIAL_VALUE.ToString() ? timeSuffix : $"{timeSuffix}s";
            }

            return $"{threshold.metric.Description()}({threshold.actualValue}{timeSuffix}) is {threshold.thresholdOperator.Description()} to expected value {threshold.expectedValue} {size} {timeSuffix}";
        }

        /// <summary>
        /// Reads the queue name and the server field, both set by InitializeQueue for the current
        /// queue.
        /// </summary>
        private string GetOptionalDetails()
        {
            return $"MSMQ: Queue - {queue.name} Machine - {server}";
        }

        /// <summary>
        /// A non-combined, non-Healthy condition is added to Issues as the condition object itself.
        /// </summary>
        private void FillIssues(MSMQueueThresholdCondition threshold)
        {
            if (Issues == null)
            {
                Issues = new List<Issue>();
            }

            // Only non-Healthy results become issues. A combined condition produces one issue
            // joining all the descriptions with their operations.
            if (threshold.monitorStatus != MonitorStatus.Healthy)
            {
                // The combined issue's description is the main text, then its operation, then each
                // additional description followed by its operation except after the last, as in
                // "<main> <op> <first> <op1> <second>". Additional conditions that did not match
                // contribute "Healthy". Operation names keep their enum casing here, unlike in
                // MultiCheck.
                if (threshold.additionalCondition.Count > 0)
                {
                    Issue item = new Issue
                    {
                        ArtifactName = threshold.ArtifactName,
                        OptionalDetails = threshold.OptionalDetails,
                        IssueType = threshold.IssueType,
                        IssueDescription = threshold.IssueDescription
                    };

                    item.IssueDescription = $"{item.IssueDescription} {threshold.operation.ToString()}";

                    for (int i = 0; i < threshold.additionalCondition.Count; i++)
                    {
                        item.IssueDescription = $"{item.IssueDescription} {threshold.additionalCondition[i].IssueDescription.ToString()}";

                        if (threshold.additionalCondition.Count != i + 1)
                        {
                            item.IssueDescription = $"{item.IssueDescription} {threshold.additionalCondition[i].operation.ToString()}";
                        }
                    }

                    Issues.Add(item);
                }
                else
                {
                    Issues.Add(threshold);
                }
            }
        }

        /// <summary>
        /// MessageQueue.Exists takes a "machine\queue" path rather than a format name, so the path
        /// is rebuilt from the object's MachineName and QueueName. A missing queue, or any
        /// MessageQueueException, records an orphan issue and returns false.
        /// </summary>
        private bool IsQueueAvailable(string pathFormat, string queuePath)
        {
            try
            {
                var q = new System.Messaging.MessageQueue(pathFormat + queuePath);

                if (System.Messaging.MessageQueue.Exists(q.MachineName + BACK_SLASH + q.QueueName))
                {
                    q.Close();
                    return true;
                }
                FileOrphaned(q.QueueName, q.MachineName);
                return false;
            }
            catch (MessageQueueException)
            {
                // Sets both the local name and the server field to empty text, so a path without a
                // backslash reports empty names and leaves server empty.
                string name = server = string.Empty;

                if (queuePath.Contains(BACK_SLASH))
                {
                    name = queuePath.Substring(queuePath.IndexOf(BACK_SLASH) + 1);
                    server = queuePath.Substring(0, queuePath.IndexOf(BACK_SLASH));
                }

                FileOrphaned(name, server);

                return false;
            }
        }

        /// <summary>
        /// The queue counts as present when IsRemoteAvailable's peek succeeds or times out.
        /// Otherwise the same backslash split as in IsQueueAvailable sets the name and the server
        /// field for the orphan issue.
        /// </summary>
        private bool IsRemoteQueueAvailable(string pathFormat, string queuePath)
        {
            if (IsRemoteAvailable(pathFormat + queuePath))
            {
                return true;
            }

            string name = server = string.Empty;

            if (queuePath.Contains(BACK_SLASH))
            {
                name = queuePath.Substring(queuePath.IndexOf(BACK_SLASH) + 1);
                server = queuePath.Substring(0, queuePath.IndexOf(BACK_SLASH));
            }

            FileOrphaned(name, server);

            return false;
        }

        /// <summary>
        /// These parameters shadow the queue and server fields. The issue recorded here is always a
        /// Warning.
        /// </summary>
        private void FileOrphaned(string queue, string server)
        {
            if (Issues == null)
            {
                Issues = new List<Issue>();
            }

            Issues.Add(new Issue
            {
                ArtifactName = queue,
                OptionalDetails = $"Queue - {queue} Not Present in {server}",
                IssueType = IssueType.Warning,
                IssueDescription = $"Configured Queue {queue} no longer exist in the Environment {server}."
            });
        }

        /// <summary>
        /// The queue counts as present when a zero-timeout peek returns a message, or when it fails
        /// with a MessageQueueException whose message starts with "Timeout", the failure an empty
        /// but reachable queue gives. Any other MessageQueueException means absent, and exceptions
        /// of other types propagate. The queue object is closed on every path.
        /// </summary>
        public bool IsRemoteAvailable(string queueName)
        {
            var q = new System.Messaging.MessageQueue(queueName);
            try
            {
                q.Peek(new TimeSpan(Convert.ToInt64(0)));
                return true;
            }
            catch (MessageQueueException mqe)
            {
                return mqe.Message.StartsWith("Timeout");
            }
            finally
            {
                q.Close();
            }
        }
    }
}
