/*
 * Checks an Azure Service Bus queue against configured threshold conditions and writes the results
 * back onto the monitoring object passed in. ThresholdChecks decrypts the connection string and
 * confirms the queue exists. It copies the queue's counts, status, size and namespace into the
 * object and keeps it in the queue field, which every later check reads. Each condition, plain or
 * chained with additional conditions, gets a status, an artifact name and a description. Every
 * non-Healthy result goes into Issues, along with warnings for missing or unreachable queues.
 */
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Queues.ServiceBus.Common.EntityObjects;
using SELVETRO.Plugin.Common;
using Microsoft.ServiceBus;
using Microsoft.ServiceBus.Messaging;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SELVETRO.Plugin.Queues.ServiceBus
{
	public class ServiceBusQueueHelper
	{
		/// <summary>
		/// Splits formatted size text into its number and unit name, and joins them again when size
		/// is written to actualValue.
		/// </summary>
		private const char SPLIT_CHAR = ' ';
		/// <summary>
		/// Separates the bounds of a between range, so an expected value of "10-50" gives a minimum
		/// of 10 and a maximum of 50.
		/// </summary>
		private const char VALUE_SPLIT_CHAR = '-';
		/// <summary>
		/// Joins the tokens of the boolean expression built in MultiCheck and the parts of combined
		/// issue descriptions.
		/// </summary>
		private const string CONCAT_CHAR = " ";
		private const int INITIAL_VALUE = 0;
		/// <summary>
		/// Multiplier for each step of QueueSizeSuffix in GetOriginalSize, and the size at which an
		/// expected number is rescaled there.
		/// </summary>
		private const int DEFAULT_SIZE = 1024;
		/// <summary>
		/// The namespace name is read between this marker and the first NS_END in the connection
		/// string.
		/// </summary>
		private const string NS_START = "://";
		private const string NS_END = ".";
		private const string PARA_START = "(";
		private const string PARA_END = ")";
		/// <summary>
		/// Set by ThresholdChecks only after InitializeQueue has filled size, counts, status and
		/// namespace; every check and description method reads it, so they must run after that
		/// assignment.
		/// </summary>
		private ServiceBusQueue queue { get; set; }
		/// <summary>
		/// Created on first use and never cleared here, so repeated calls on one helper keep adding
		/// to the same list.
		/// </summary>
		public List<Issue> Issues { get; set; }

		/// <summary>
		/// Returns false when the queue is missing or unreachable, with a warning already in
		/// Issues, and true after all conditions are evaluated. Throws when the queue exists but
		/// has no conditions.
		/// </summary>
		public bool ThresholdChecks(MonitoringServiceBusQueue monitoringQueue)
		{
			if (InitializeQueue(monitoringQueue))
			{
				// InitializeQueue has already filled monitoringQueue; storing it here lets the
				// check methods read those values.
				this.queue = monitoringQueue;
				if (monitoringQueue.thresholdConditions.Count > 0)
				{
					MonitorStatus status = MonitorStatus.Healthy;
					// Once any condition yields Critical, the overall status stays Critical.
					// Otherwise the last non-Healthy condition status wins, and Healthy remains
					// only if every condition passed.
					foreach (ThresholdCondition item in monitoringQueue.thresholdConditions)
					{
						// ThresholdCheck writes its result onto item itself, which is why
						// item.monitorStatus is read on the next line.
						ThresholdCheck(item);
						if (item.monitorStatus != MonitorStatus.Healthy && status != MonitorStatus.Critical)
							status = item.monitorStatus;
					}
					monitoringQueue.monitorStatus = status;
					monitoringQueue.lastRun = DateTime.Now;
					// InitializeQueue decrypted this value with RenreTroAES into a local; here it
					// is encrypted again with the client handler before the object goes back to
					// the caller.
					monitoringQueue.connectionString = RenreTroCryptoGraphyHandler.EncryptToClient(monitoringQueue.connectionString);
				}
				else
				{
					// The throw leaves connectionString exactly as it was passed in, because
					// InitializeQueue only decrypted it into a local.
					throw new Exception("There is no Threshold condition configured for monitoring the " + monitoringQueue.name);
				}
				return true;
			}
			// The orphaned path also encrypts the string, so the caller gets the same form as on
			// the success path.
			monitoringQueue.connectionString = RenreTroCryptoGraphyHandler.EncryptToClient(monitoringQueue.connectionString);
			return false;
		}

		/// <summary>
		/// Any exception, including one from decryption or GetQueue, is rethrown as a plain
		/// Exception whose message is the original's full ToString text. IsQueueAvailable handles
		/// its own exceptions, so a failure during the existence check returns false instead of
		/// throwing.
		/// </summary>
		private bool InitializeQueue(MonitoringServiceBusQueue monitoringQueue)
		{
			try
			{
				string connectionString = new RenreTroAES().DecryptString(monitoringQueue.connectionString);
				if (IsQueueAvailable(connectionString, monitoringQueue.name))
				{
					Microsoft.ServiceBus.Messaging.QueueDescription queueDescription = this.GetQueue(connectionString, monitoringQueue.name);
					// The name is replaced by the Path the service reports for the queue.
					monitoringQueue.name = queueDescription.Path;
					monitoringQueue.messageCount = queueDescription.MessageCount;
					monitoringQueue.activeMessages = queueDescription.MessageCountDetails.ActiveMessageCount;
					monitoringQueue.status = queueDescription.Status;
					monitoringQueue.isOrphaned = false;
					// The byte count is split into a number and a unit name, and the unit is
					// turned into QueueSizeSuffix. Size conditions compare these two parts
					// separately.
					Tuple<double, string> sizeInfo = GetSize(queueDescription.SizeInBytes);
					monitoringQueue.size = sizeInfo.Item1;
					monitoringQueue.sizeSuffix = sizeInfo.Item2.ToEnum<QueueSizeSuffix>();
					monitoringQueue.scheduledMessages = queueDescription.MessageCountDetails.ScheduledMessageCount;
					monitoringQueue.deadLetterMessages = queueDescription.MessageCountDetails.DeadLetterMessageCount;
					monitoringQueue.transferMessages = queueDescription.MessageCountDetails.TransferMessageCount;
					monitoringQueue.transferDeadLetterMessages = queueDescription.MessageCountDetails.TransferDeadLetterMessageCount;
					// Used with the queue name in ArtifactName and OptionalDetails.
					monitoringQueue.namespaceName = this.GetNameSpace(connectionString);
					return true;
				}
				else
				{
					// Marks the queue as orphaned and its status as Unknown. IsQueueAvailable has
					// already added the matching warning issue.
					monitoringQueue.isOrphaned = true;
					monitoringQueue.monitorStatus = MonitorStatus.Unknown;
					return false;
				}
			}
			catch (Exception ex)
			{
				throw new Exception(ex.ToString());
			}
		}

		/// <summary>
		/// Forces AMQP transport on the connection string before building a NamespaceManager, the
		/// same way IsQueueAvailable does. A new manager is created on every call.
		/// </summary>
		public Microsoft.ServiceBus.Messaging.QueueDescription GetQueue(string connectionString, String path)
		{
			string modifiedConnectionString = new Microsoft.ServiceBus.ServiceBusConnectionStringBuilder(connectionString) { TransportType = TransportType.Amqp }.ToString();
			NamespaceManager namespaceManager = NamespaceManager.CreateFromConnectionString(modifiedConnectionString);
			return namespaceManager.GetQueue(path);
		}

		/// <summary>
		/// Converts the dynamic size to long, so a double from GetOriginalSize is rounded, and
		/// formats it with the SizeSuffix extension. The formatted text must contain a space,
		/// because element 1 is read unchecked. If the number part does not parse, the result is 0.
		/// </summary>
		private Tuple<double, string> GetSize(dynamic size)
        {
			string[] splitValues = ((long)Convert.ToInt64(size)).SizeSuffix().Split(SPLIT_CHAR);
			double output = 0.0;
			double.TryParse(splitValues[0], out output);
			return Tuple.Create(output, splitValues[1]);
        }


		private string GetNameSpace(string connectionString)
		{
			int indexStart = connectionString.IndexOf(NS_START) + NS_START.Length;
			int indexEnd = connectionString.IndexOf(NS_END);
			return connectionString.Substring(indexStart, indexEnd - indexStart);
		}

		/// <summary>
		/// A condition with any additional conditions goes through MultiCheck, otherwise through
		/// SingleCheck. Both end in FillIssues.
		/// </summary>
		private void ThresholdCheck(ThresholdCondition threshold)
		{
			if (threshold.additionalCondition.Count > 0)
				MultiCheck(threshold);
			else
				SingleCheck(threshold);
		}

		/// <summary>
		/// A condition that is met counts as a breach: its status comes from IssueType and it gets
		/// a threshold description. When it is not met, it is Healthy and its description is the
		/// word Healthy.
		/// </summary>
		private void SingleCheck(ThresholdCondition threshold)
		{
			if (ConditionCheck(threshold))
			{
				threshold.monitorStatus = GetMonitorStatus(threshold.IssueType);
				threshold.ArtifactName = queue.name + PARA_START + queue.namespaceName + PARA_END;
				threshold.IssueDescription = GetThresholdDesc(threshold);
				threshold.OptionalDetails = GetOptionalDetails();
			}
			else
			{
				threshold.monitorStatus = MonitorStatus.Healthy;
				threshold.ArtifactName = queue.name + PARA_START + queue.namespaceName + PARA_END;
				threshold.IssueDescription = MonitorStatus.Healthy.ToString();
				threshold.OptionalDetails = GetOptionalDetails();
			}
			FillIssues(threshold);
		}

		/// <summary>
		/// Builds an expression such as "True and False" from the results, then evaluates it. The
		/// main condition's operation joins it to the first additional condition. Each additional
		/// condition's operation joins it to the next one, so the last one's operation is not used.
		/// Each lowercased operation name must be an operator that DataColumn.Expression accepts.
		/// </summary>
		private void MultiCheck(ThresholdCondition threshold)
		{
			string condition = string.Empty;
			condition = ConditionCheck(threshold).ToString();
			condition = condition + CONCAT_CHAR + threshold.operation.ToString().ToLower();
			for (int i = 0; i < threshold.additionalCondition.Count; i++)
			{
				bool isConditionValid = ConditionCheck(threshold.additionalCondition[i]);
				condition = condition + CONCAT_CHAR + isConditionValid.ToString();

				if (threshold.additionalCondition.Count != (i + 1))
					condition = condition + CONCAT_CHAR + threshold.additionalCondition[i].operation.ToString().ToLower();

				if (isConditionValid)
				{
					// Additional conditions take the parent's IssueType and only the bare queue
					// name, because FillIssues appends their descriptions to the parent's issue.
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

			// A one-column boolean DataTable evaluates the expression string. The column is
			// computed, so the new row's first cell holds the combined result once the row is
			// added.
			DataTable table = new DataTable
			{
				Columns = { { string.Empty, typeof(bool) } }
			};
			table.Columns[0].Expression = condition;
			DataRow r = table.NewRow();
			table.Rows.Add(r);

			// The parent's status and description reflect the combined expression, not only its
			// own condition.
			if ((bool)r[0])
			{
				threshold.monitorStatus = GetMonitorStatus(threshold.IssueType);
				threshold.ArtifactName = queue.name + PARA_START + queue.namespaceName + PARA_END;
				threshold.IssueDescription = GetThresholdDesc(threshold);
				threshold.OptionalDetails = GetOptionalDetails();
			}
			else
			{
				threshold.monitorStatus = MonitorStatus.Healthy;
				threshold.ArtifactName = queue.name + PARA_START + queue.namespaceName + PARA_END;
				threshold.IssueDescription = MonitorStatus.Healthy.ToString();
				threshold.OptionalDetails = GetOptionalDetails();
			}

			FillIssues(threshold);
		}

		/// <summary>
		/// Size and status metrics are handed to their own validators. Other metrics parse the
		/// expected text as double, and text that does not parse compares as 0. Between bounds are
		/// exclusive: with "10-50", an actual 10 is not between and is "not between". A between
		/// value without '-' leaves both bounds at 0. actualValue is set as a side effect for the
		/// description.
		/// </summary>
		private bool ConditionCheck(ThresholdCondition threshold)
		{
			if (threshold.metric == ThresholdMetric.QueueSize)
			{
				threshold.actualValue = queue.size + SPLIT_CHAR.ToString() + queue.sizeSuffix;
				return ValidateSize(threshold.thresholdOperator, threshold.expectedValue, threshold.sizeSuffix);
			}
			else if (threshold.metric == ThresholdMetric.QueueStatus)
			{
				threshold.actualValue = queue.status.ToString();
				return ValidateStatus(threshold.thresholdOperator, threshold.expectedValue);
			}

			bool validationResult = false;
			double expected, expectedMin, expectedMax;
			expectedMax = expectedMin = expected = 0.0;
			if (threshold.thresholdOperator != ThresholdOperator.IsBetween && threshold.thresholdOperator != ThresholdOperator.IsNotBetween)
				double.TryParse(threshold.expectedValue, out expected);
			else if (threshold.expectedValue.Contains(VALUE_SPLIT_CHAR.ToString()))
			{
				string[] values = threshold.expectedValue.Split(VALUE_SPLIT_CHAR);
				double.TryParse(values[0], out expectedMin);
				double.TryParse(values[1], out expectedMax);
			}

			double actual = GetActualValue(threshold.metric);
			// Stored as text so GetThresholdDesc can show the measured value.
			threshold.actualValue = actual.ToString();
			switch (threshold.thresholdOperator)
			{
				case ThresholdOperator.IsEqual:
					validationResult = actual.Equals(expected);
					break;
				case ThresholdOperator.IsNotEqual:
					validationResult = !actual.Equals(expected);
					break;
				case ThresholdOperator.IsGreaterThan:
					validationResult = actual > expected;
					break;
				case ThresholdOperator.IsGreaterThanEqual:
					validationResult = actual >= expected;
					break;
				case ThresholdOperator.IsLessThan:
					validationResult = actual < expected;
					break;
				case ThresholdOperator.IsLessThanEqual:
					validationResult = actual <= expected;
					break;
				case ThresholdOperator.IsBetween:
					validationResult = actual > expectedMin && actual < expectedMax;
					break;
				case ThresholdOperator.IsNotBetween:
					validationResult = !(actual > expectedMin) || !(actual < expectedMax);
					break;
				default:
					break;
			}
			return validationResult;
		}

		/// <summary>
		/// Same checks as for a main condition, except the expected values are parsed as int. A
		/// value such as 2.5 does not parse, so the comparison uses 0.
		/// </summary>
		private bool ConditionCheck(AdditionalThresholdCondition threshold)
		{
			if (threshold.metric == ThresholdMetric.QueueSize)
			{
				threshold.actualValue = queue.size + SPLIT_CHAR.ToString() + queue.sizeSuffix;
				return ValidateSize(threshold.thresholdOperator, threshold.expectedValue, threshold.sizeSuffix);
			}
			else if (threshold.metric == ThresholdMetric.QueueStatus)
			{
				threshold.actualValue = queue.status.ToString();
				return ValidateStatus(threshold.thresholdOperator, threshold.expectedValue);
			}

			bool validationResult = false;
			int expected, expectedMin, expectedMax;
			expectedMax = expectedMin = expected = 0;
			if (threshold.thresholdOperator != ThresholdOperator.IsBetween && threshold.thresholdOperator != ThresholdOperator.IsNotBetween)
				int.TryParse(threshold.expectedValue, out expected);
			else if (threshold.expectedValue.Contains(VALUE_SPLIT_CHAR.ToString()))
			{
				string[] values = threshold.expectedValue.Split(VALUE_SPLIT_CHAR);
				int.TryParse(values[0], out expectedMin);
				int.TryParse(values[1], out expectedMax);
			}

			double actual = GetActualValue(threshold.metric);
			threshold.actualValue = actual.ToString();
			threshold.sizeSuffix = queue.sizeSuffix;

			switch (threshold.thresholdOperator)
			{
				case ThresholdOperator.IsEqual:
					validationResult = actual.Equals(expected);
					break;
				case ThresholdOperator.IsNotEqual:
					validationResult = !actual.Equals(expected);
					break;
				case ThresholdOperator.IsGreaterThan:
					validationResult = actual > expected;
					break;
				case ThresholdOperator.IsGreaterThanEqual:
					validationResult = actual >= expected;
					break;
				case ThresholdOperator.IsLessThan:
					validationResult = actual < expected;
					break;
				case ThresholdOperator.IsLessThanEqual:
					validationResult = actual <= expected;
					break;
				case ThresholdOperator.IsBetween:
					validationResult = actual > expectedMin && actual < expectedMax;
					break;
				case ThresholdOperator.IsNotBetween:
					validationResult = !(actual > expectedMin) || !(actual < expectedMax);
					break;
				default:
					break;
			}

			return validationResult;
		}

		/// <summary>
		/// QueueStatus and any unlisted metric give 0. The dynamic result is assigned to a double
		/// by both callers.
		/// </summary>
		private dynamic GetActualValue(ThresholdMetric value)
		{
			dynamic actualValue = 0;
			switch (value)
			{
				case ThresholdMetric.QueueStatus:
					actualValue = 0;
					break;
				case ThresholdMetric.QueueSize:
					actualValue = queue.size;
					break;
				case ThresholdMetric.MessagesCount:
					actualValue = queue.messageCount;
					break;
				case ThresholdMetric.ActiveCount:
					actualValue = queue.activeMessages;
					break;
				case ThresholdMetric.ScheduledCount:
					actualValue = queue.scheduledMessages;
					break;
				case ThresholdMetric.DeadLetterCount:
					actualValue = queue.deadLetterMessages;
					break;
				case ThresholdMetric.TransferCount:
					actualValue = queue.transferMessages;
					break;
				case ThresholdMetric.TransferDeadLetterCount:
					actualValue = queue.transferDeadLetterMessages;
					break;
				default:
					break;
			}
			return actualValue;
		}

		/// <summary>
		/// The size number and the suffix are compared as separate parts, so both must be
		/// normalised to the same formatting first; the ordering operators rank the suffix first and
		/// compare the numbers only when the suffixes match. Between and NotBetween are never met for size.
		/// </summary>
		private bool ValidateSize(ThresholdOperator thresholdOperator, string expectedValue, QueueSizeSuffix sizeSuffix)
		{
			double expected;
			// Expected text that does not parse becomes 0 before normalisation.
			double.TryParse(expectedValue, out expected);

			bool isValid = false;
			// Brings the expected number into the same number-and-unit form as the queue size, so
			// the part-wise comparisons below line up.
			Tuple<double, QueueSizeSuffix> modified = GetOriginalSize(expected, sizeSuffix);

			switch (thresholdOperator)
			{
				case ThresholdOperator.IsEqual:
					isValid = modified.Item1.Equals(queue.size) && modified.Item2.Equals(queue.sizeSuffix);
					break;
				case ThresholdOperator.IsNotEqual:
					isValid = !(modified.Item1.Equals(queue.size) && modified.Item2.Equals(queue.sizeSuffix));
					break;
				case ThresholdOperator.IsGreaterThan:
					isValid = queue.sizeSuffix > modified.Item2 || (queue.sizeSuffix.Equals(modified.Item2) && queue.size > modified.Item1);
					break;
				case ThresholdOperator.IsGreaterThanEqual:
					isValid = queue.sizeSuffix > modified.Item2 || (queue.sizeSuffix.Equals(modified.Item2) && queue.size >= modified.Item1);
					break;
				case ThresholdOperator.IsLessThan:
					isValid = queue.sizeSuffix < modified.Item2 || (queue.sizeSuffix.Equals(modified.Item2) && queue.size < modified.Item1);
					break;
				case ThresholdOperator.IsLessThanEqual:
					isValid = queue.sizeSuffix < modified.Item2 || (queue.sizeSuffix.Equals(modified.Item2) && queue.size <= modified.Item1);
					break;
				case ThresholdOperator.IsNotBetween:
				case ThresholdOperator.IsBetween:
				default:
					isValid = false;
					break;
			}
			return isValid;
		}

		/// <summary>
		/// Only IsEqual and IsNotEqual can be met. The expected text is turned into EntityStatus
		/// with ToEnum and compared with the queue's status.
		/// </summary>
		private bool ValidateStatus(ThresholdOperator thresholdOperator, string expectedValue)
		{
			bool isValid = false;
			EntityStatus status = expectedValue.ToEnum<EntityStatus>();
			switch (thresholdOperator)
			{
				case ThresholdOperator.IsEqual:
					isValid = status.Equals(queue.status);
					break;
				case ThresholdOperator.IsNotEqual:
					isValid = !status.Equals(queue.status); break;
				case ThresholdOperator.IsGreaterThan:
				case ThresholdOperator.IsGreaterThanEqual:
				case ThresholdOperator.IsLessThan:
				case ThresholdOperator.IsLessThanEqual:
				case ThresholdOperator.IsBetween:
				case ThresholdOperator.IsNotBetween:
				default:
					isValid = false;
					break;
			}
			return isValid;
		}

		/// <summary>
		/// When the expected number is 1024 or more, or its suffix ranks above the queue's suffix,
		/// it is converted to bytes as size × 1024 to the power of the suffix's numeric value. It
		/// is then reformatted by GetSize. For example, 1.5 with a suffix value of 2 gives 1.5 ×
		/// 1048576 = 1572864 bytes before formatting. Otherwise it is returned unchanged.
		/// </summary>
		private Tuple<double, QueueSizeSuffix> GetOriginalSize(double size, QueueSizeSuffix sizeSuffix)
		{
			if (size >= DEFAULT_SIZE || sizeSuffix > queue.sizeSuffix)
			{
				double actual = size * Math.Pow(DEFAULT_SIZE, (int)sizeSuffix);
				Tuple<double, string> formattedSize = GetSize(actual);
				return Tuple.Create(formattedSize.Item1, formattedSize.Item2.ToEnum<QueueSizeSuffix>());
			}
			else
				return Tuple.Create(size, sizeSuffix);
		}

		/// <summary>
		/// Error maps to Critical and Warning maps to Unknown. Any unlisted issue type becomes
		/// NotConfigured.
		/// </summary>
		private MonitorStatus GetMonitorStatus(IssueType type)
		{
			MonitorStatus status = MonitorStatus.NotConfigured;
			switch (type)
			{
				// With a Normal issue type, a met condition stays Healthy, so FillIssues records
				// nothing for it.
				case IssueType.Normal:
					status = MonitorStatus.Healthy;
					break;
				case IssueType.Error:
					status = MonitorStatus.Critical;
					break;
				case IssueType.Warning:
					status = MonitorStatus.Unknown;
					break;
				default:
					status = MonitorStatus.NotConfigured;
					break;
			}
			return status;
		}

		/// <summary>
		/// Builds "artifact - metric(actual) is operator to expected value X unit". The unit
		/// appears only for QueueSize. For QueueStatus the expected text is read as a number and
		/// cast to EntityStatus; text that is not numeric gives the enum's 0 value.
		/// </summary>
		private string GetThresholdDesc(ThresholdCondition threshold)
		{
			string sizeSuffixDescription = string.Empty;
			string thresholdExpected = string.Empty;

			sizeSuffixDescription = threshold.metric == ThresholdMetric.QueueSize ? threshold.sizeSuffix.Description() : string.Empty;

			if (threshold.metric == ThresholdMetric.QueueStatus)
			{
				int statusRepresent = 0;
				int.TryParse(threshold.expectedValue, out statusRepresent);
				thresholdExpected = ((EntityStatus)statusRepresent).ToString();
			}
			else
				thresholdExpected = threshold.expectedValue;

			return string.Format(threshold.ArtifactName + " - " + threshold.metric.Description() + PARA_START + threshold.actualValue + PARA_END
				+ " is " + threshold.thresholdOperator.Description() + " to expected value " + thresholdExpected + SPLIT_CHAR + sizeSuffixDescription);
		}

		/// <summary>
		/// Same layout without the artifact prefix, because this text is appended after the
		/// parent's description in FillIssues.
		/// </summary>
		private string GetThresholdDesc(AdditionalThresholdCondition threshold)
		{
			string sizeSuffixDescription = string.Empty;
			string thresholdExpected = string.Empty;

			sizeSuffixDescription = threshold.metric == ThresholdMetric.QueueSize ? threshold.sizeSuffix.Description() : string.Empty;

			if (threshold.metric == ThresholdMetric.QueueStatus)
			{
				int statusRepresent = 0;
				int.TryParse(threshold.expectedValue, out statusRepresent);
				thresholdExpected = ((EntityStatus)statusRepresent).ToString();
			}
			else
				thresholdExpected = threshold.expectedValue;

			return string.Format("{0}{1}{2}{3} is {4} to expected value {5} {6}", threshold.metric.Description(), PARA_START,
				threshold.actualValue, PARA_END, threshold.thresholdOperator.Description(), thresholdExpected, sizeSuffixDescription);
		}

		/// <summary>
		/// Parent and additional conditions get the same details text, built from the queue name
		/// and namespace.
		/// </summary>
		private string GetOptionalDetails()
		{
			return string.Format("Azure Service Bus Queue: Queue - {0} NameSpace - {1}", queue.name, queue.namespaceName);
		}

		/// <summary>
		/// Healthy conditions add nothing. A plain condition is added to Issues as itself. A
		/// chained one becomes a new Issue whose description is the parent's text, its operation,
		/// then each additional description, with the operations between them following the
		/// MultiCheck order. Unmet additional conditions contribute the word Healthy.
		/// </summary>
		private void FillIssues(ThresholdCondition threshold)
		{
			if (Issues == null)
			{
				Issues = new List<Issue>();
			}
			if (threshold.monitorStatus != MonitorStatus.Healthy)
			{
				if (threshold.additionalCondition.Count > 0)
				{
					Issue issue = new Issue() {
						ArtifactName =threshold.ArtifactName,
						OptionalDetails = threshold.OptionalDetails,
						IssueType = threshold.IssueType,
						IssueDescription = threshold.IssueDescription
					};
					issue.IssueDescription = issue.IssueDescription + CONCAT_CHAR + threshold.operation.ToString();
					for (int i = 0; i < threshold.additionalCondition.Count; i++)
					{
						issue.IssueDescription = issue.IssueDescription + CONCAT_CHAR + threshold.additionalCondition[i].IssueDescription.ToString();

						if (threshold.additionalCondition.Count != (i + 1))
							issue.IssueDescription = issue.IssueDescription + CONCAT_CHAR + threshold.additionalCondition[i].operation.ToString();
					}
					Issues.Add(issue);
				}
				else
					Issues.Add(threshold);
			}
		}

		/// <summary>
		/// A missing queue and any exception both record a Warning issue and return false, so a
		/// connection failure here never reaches the caller as an exception.
		/// </summary>
		private bool IsQueueAvailable(string connectionString, string path)
        {
            try
            {
				string modifiedConnectionString = new Microsoft.ServiceBus.ServiceBusConnectionStringBuilder(connectionString) { TransportType = TransportType.Amqp }.ToString();
				NamespaceManager namespaceManager = NamespaceManager.CreateFromConnectionString(modifiedConnectionString);
				if (namespaceManager.QueueExists(path))
					return true;
				this.FileOrphaned(path);
				return false;
			}
			catch (Exception ex)
            {
				this.FileOrphaned(path, ex);
				return false;
            }
        }

		/// <summary>
		/// Both variants record a Warning naming the queue. The exception variant puts ex.Message
		/// in the description; the other says the queue no longer exists.
		/// </summary>
		private void FileOrphaned(string queueName, Exception ex = null)
        {
			if (Issues == null)
				Issues = new List<Issue>();
			if(ex != null)
            {
				this.Issues.Add(new Issue()
				{
					ArtifactName = queueName,
					OptionalDetails = string.Format("Queue - {0} Not Present", queueName),
					IssueType = IssueType.Warning,
					IssueDescription = string.Format("Exception raised while checking for the availability of the configured queue ({0}): {1}", queueName, ex.Message)
				});
				return;
			}
			this.Issues.Add(new Issue()
			{
				ArtifactName = queueName,
				OptionalDetails = string.Format("Queue - {0} Not Present", queueName),
				IssueType = IssueType.Warning,
				IssueDescription = string.Format("Configured Queue {0} no longer exist in the azure service bus.", queueName)
			});
		}
	}
}
