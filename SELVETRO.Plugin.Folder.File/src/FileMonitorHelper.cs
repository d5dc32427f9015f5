/*
 * Evaluates a folder's configured threshold conditions and collects an issue for each one that
 * holds. ThresholdChecks is the entry point. It first runs InitializeFileProcessing, which
 * confirms the folder exists through IsDirectoryAvailable and then measures file count and total
 * size, both inside ProcessAuthentication. Only when that succeeds does it store the process in
 * fileMonitor and send each condition through ThresholdCheck to SingleCheck or MultiCheck. Those
 * evaluate via ConditionCheck and GetActualValue, which read the stored measurements, then set
 * status and description and hand the condition to FillIssues. Issues is shared by FillIssues and
 * FileOrphaned; it is created on first use and never cleared here, so results build up across
 * calls on one instance.
 */
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Folder.File.Common.EntityObjects;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.Utility;
using LoggingHelper = SELVETRO.Plugin.Common.LoggingHelper;

namespace SELVETRO.Plugin.Folder.File
{
    /// <summary>
    /// One instance carries state between runs: fileMonitor is replaced by each successful
    /// ThresholdChecks call, while Issues keeps every issue added so far unless the caller resets
    /// it.
    /// </summary>
    public class FileMonitorHelper
    {
        /// <summary>
        /// SingleCheck rejects issue types that are not keys here before it evaluates anything,
        /// while MultiCheck indexes the map directly after evaluating.
        /// </summary>
        private readonly Dictionary<IssueType, MonitorStatus> IssueTypeMonitorStatusMap = new Dictionary<IssueType, MonitorStatus>(){
            { IssueType.Normal, MonitorStatus.Healthy },
            { IssueType.Warning, MonitorStatus.Warning },
            { IssueType.Error, MonitorStatus.Critical }
        };

        /// <summary>
        /// Stays null until FileOrphaned or FillIssues first needs it, so a caller reading it after
        /// a fully healthy first run gets null rather than an empty list.
        /// </summary>
        public List<Issue> Issues { get; set; }

        /// <summary>
        /// Assigned only after InitializeFileProcessing returns true, and read for the monitor name
        /// and the measured values by GetActualValue, GetOptionalDetails, MultiCheck and
        /// SingleCheck.
        /// </summary>
        private FileMonitor fileMonitor { get; set; }
        private string machineName { get; set; }

        private const char BACK_SLASH = '\\';
        private const string CONCAT_CHAR = " ";
        private const int DEFAULT_SIZE = 1024;
        private const char FORMAT_END = ':';
        private const char FORMAT_START = '=';
        private const int INCREMENTAL_VALUE = 1;
        private const int INITIAL_VALUE = 0;
        private const char SPLIT_CHAR = ' ';
        /// <summary>
        /// Separates the low and high bounds in the expected value of IsBetween and IsNotBetween
        /// conditions, and is read by both ConditionCheck overloads.
        /// </summary>
        private const char VALUE_SPLIT_CHAR = '-';

        /// <summary>
        /// A null process returns without any action. A failed initialization also returns without
        /// throwing, keeping the Warning status that InitializeFileProcessing set. Conditions are
        /// evaluated in list order, and each one's issue is appended to Issues.
        /// </summary>
        public void ThresholdChecks(FileMonitoringProcess fileMonitoring)
        {
            // The null test comes first so that InitializeFileProcessing is never called with a
            // null process.
            if (fileMonitoring != null && InitializeFileProcessing(fileMonitoring))
            {
                // This must be assigned before the loop, because GetActualValue reads the file
                // count and size that initialization just stored on this same object.
                fileMonitor = fileMonitoring;
                if (fileMonitoring.ThresholdConditions != null && fileMonitoring.ThresholdConditions.Any())
                {
                    // Once a threshold reports Critical, later Warning results cannot lower the
                    // final status.
                    var finalStatus = MonitorStatus.Healthy;
                    // If ThresholdCheck throws, for example on an issue type outside the map, the
                    // loop stops and neither MonitorStatus nor LastRun is updated.
                    foreach (var threshold in fileMonitoring.ThresholdConditions)
                    {
                        ThresholdCheck(threshold);

                        // For condition results Healthy, Warning, Healthy the final status is
                        // Warning, because a Healthy result never overwrites what an earlier
                        // condition set.
                        if (threshold.monitorStatus != MonitorStatus.Healthy && finalStatus != MonitorStatus.Critical)
                        {
                            finalStatus = threshold.monitorStatus;
                        }
                    }
                    // This is the only place LastRun is stamped, so a run that fails
                    // initialization or throws keeps the previous LastRun.
                    fileMonitoring.MonitorStatus = finalStatus;
                    fileMonitoring.LastRun = DateTime.Now;
                }
                else
                {
                    // An empty or null condition list fails the whole run rather than leaving the
                    // folder Ideal.
                    throw new Exception("There is no Threshold condition configured for monitoring the " + fileMonitoring.Name);
                }
            }
        }

        public void ProcessAuthentication(string userName, string password, Action actiontobeExecuted)
        {
            string domain = string.Empty;
            try
            {
                if (!string.IsNullOrWhiteSpace(userName))
                {
                    if (userName.Contains("\\"))
                    {
                        domain = userName.Split('\\')[0];
                    }
                }
                ImpersonationHelper.Impersonate(domain, userName, password, actiontobeExecuted);
            }
            catch (Exception ex)
            {
                // Any exception from the action is logged with its message and the UTC time before
                // it propagates, so callers still receive the same exception object.
                DateTime currentLocalTime = DateTime.Now;
                LoggingHelper.Info(PluginName.File, ex.Message);
                LoggingHelper.Info(PluginName.File, string.Format("(UTC Converted) UTC Time: {0}", ConvertToUTCTime(currentLocalTime)));
                // Rethrowing with "throw ex" resets the stack trace to this method.
                throw ex;
            }
        }

        #region ConditionCheck


        /// <summary>
        /// Metric value is read from fileMonitor, so ThresholdChecks must set it before any
        /// condition is evaluated.
        /// </summary>
        private bool ConditionCheck(FileMonitorThresholdCondition threshold)
        {
            bool isMetThreshold = false;

            double firstValue = 0, secondValue = 0;

            // A single expected value that does not parse leaves firstValue at 0, so "abc" with
            // IsGreaterThan behaves like "greater than 0".
            if (threshold.ThresholdOperator != FileMonitorThresholdOperator.IsBetween && threshold.ThresholdOperator != FileMonitorThresholdOperator.IsNotBetween)
            {
                Double.TryParse(threshold.ExpectedValue, out firstValue);
            }
            else
            {
                // Range operators expect "low-high", e.g. "10-20". Without the dash both bounds
                // stay 0; unparsable parts also fall back to 0.
                if (threshold.ExpectedValue.Contains(VALUE_SPLIT_CHAR.ToString()))
                {
                    var temp = threshold.ExpectedValue.Split(VALUE_SPLIT_CHAR);
                    Double.TryParse(temp[0], out firstValue);
                    // Only the first two parts are read. Because the dash is present, Split
                    // returns at least two parts.
                    Double.TryParse(temp[1], out secondValue);
                }
            }
            // Despite its name this holds the measured value, stored back on the condition for the
            // description text.
            double expectedValue = GetActualValue(threshold.Metric, threshold.sizeSuffix);
            // The measured value is saved before the comparison so GetThresholdDesc can print it
            // later when the condition holds.
            threshold.ActualValue = expectedValue.ToString();

            // An operator that is not listed below leaves the result false.
            switch (threshold.ThresholdOperator)
            {
                case FileMonitorThresholdOperator.IsEqual:
                    // Size values arrive rounded to one decimal by convertbytetoUnits unless the
                    // unit is bytes, so IsEqual against "1.5" holds for any size that rounds to
                    // 1.5 in the chosen unit.
                    isMetThreshold = expectedValue == firstValue;
                    break;
                case FileMonitorThresholdOperator.IsNotEqual:
                    isMetThreshold = expectedValue != firstValue;
                    break;
                case FileMonitorThresholdOperator.IsGreaterThan:
                    isMetThreshold = expectedValue > firstValue;
                    break;
                case FileMonitorThresholdOperator.IsGreaterThanEqual:
                    isMetThreshold = expectedValue >= firstValue;
                    break;
                case FileMonitorThresholdOperator.IsLessThan:
                    isMetThreshold = expectedValue < firstValue;
                    break;
                case FileMonitorThresholdOperator.IsLessThanEqual:
                    isMetThreshold = expectedValue <= firstValue;
                    break;
                // IsBetween compares strictly and IsNotBetween matches
                // outside or on the bounds; both names and checks should be read together before
                // changing either.
                case FileMonitorThresholdOperator.IsBetween:
                    // With an expected value of "10-20", an actual value of 15 matches, while 10
                    // and 20 do not.
                    isMetThreshold = expectedValue > firstValue && expectedValue < secondValue;
                    break;
                case FileMonitorThresholdOperator.IsNotBetween:
                    // With "10-20", actual values of 10, 20 and 25 match, while 15 does not.
                    isMetThreshold = expectedValue <= firstValue || expectedValue >= secondValue;
                    break;
            }
            return isMetThreshold;
        }

        /// <summary>
        /// Same evaluation as the main-condition overload, for additional conditions.
        /// </summary>
        private bool ConditionCheck(FileMonitorAdditionalThresholdCondition threshold)
        {
            bool isMetThreshold = false;

            double firstValue = 0, secondValue = 0;

            if (threshold.ThresholdOperator != FileMonitorThresholdOperator.IsBetween && threshold.ThresholdOperator != FileMonitorThresholdOperator.IsNotBetween)
            {
                Double.TryParse(threshold.ExpectedValue, out firstValue);
            }
            else
            {
                // A range value without a dash leaves both bounds at 0, so IsBetween can never
                // match and IsNotBetween always does, for example 5 > 0 but not 5 < 0.
                if (threshold.ExpectedValue.Contains(VALUE_SPLIT_CHAR.ToString()))
                {
                    var temp = threshold.ExpectedValue.Split(VALUE_SPLIT_CHAR);
                    Double.TryParse(temp[0], out firstValue);
                    Double.TryParse(temp[1], out secondValue);
                }
            }
            // This reads the same fileMonitor snapshot as the main condition, so every part of one
            // combined check sees identical count and size values.
            double expectedValue = GetActualValue(threshold.Metric, threshold.sizeSuffix);
            threshold.ActualValue = expectedValue.ToString();

            switch (threshold.ThresholdOperator)
            {
                case FileMonitorThresholdOperator.IsEqual:
                    isMetThreshold = expectedValue == firstValue;
                    break;
                case FileMonitorThresholdOperator.IsNotEqual:
                    isMetThreshold = expectedValue != firstValue;
                    break;
                case FileMonitorThresholdOperator.IsGreaterThan:
                    isMetThreshold = expectedValue > firstValue;
                    break;
                case FileMonitorThresholdOperator.IsGreaterThanEqual:
                    isMetThreshold = expectedValue >= firstValue;
                    break;
                case FileMonitorThresholdOperator.IsLessThan:
                    isMetThreshold = expectedValue < firstValue;
                    break;
                case FileMonitorThresholdOperator.IsLessThanEqual:
                    isMetThreshold = expectedValue <= firstValue;
                    break;
                case FileMonitorThresholdOperator.IsBetween:
                    isMetThreshold = expectedValue > firstValue && expectedValue < secondValue;
                    break;
                case FileMonitorThresholdOperator.IsNotBetween:
                    isMetThreshold = expectedValue <= firstValue || expectedValue >= secondValue;
                    break;
            }
            return isMetThreshold;
        }

        #endregion ConditionCheck

        #region Healper

        /// <summary>
        /// Records a Warning issue for the folder itself; a null error adds nothing.
        /// </summary>
        private void FileOrphaned(string directory, string error)
        {
            if (Issues == null)
            {
                Issues = new List<Issue>();
            }
            if (error != null)
            {
                // ArtifactName here is the folder path, whereas threshold issues use the monitor's
                // name, so the two kinds of issue can be told apart by that field.
                Issues.Add(new Issue()
                {
                    ArtifactName = directory,
                    OptionalDetails = error,
                    IssueType = IssueType.Warning,
                    IssueDescription = error
                });
            }
        }

        /// <summary>
        /// With additional conditions a new combined issue is built, its description joining each
        /// part with the stored operations; otherwise the condition itself is added as the issue.
        /// </summary>
        private void FillIssues(FileMonitorThresholdCondition threshold)
        {
            if (Issues == null)
            {
                Issues = new List<Issue>();
            }
            // Healthy conditions add nothing. SingleCheck and MultiCheck set monitorStatus just
            // before calling this method.
            if (threshold.monitorStatus != MonitorStatus.Healthy)
            {
                if (threshold.AdditionalCondition.Count > 0)
                {
                    Issue i = new Issue
                    {
                        ArtifactName = threshold.ArtifactName,
                        OptionalDetails = threshold.OptionalDetails,
                        IssueType = threshold.IssueType,
                        IssueDescription = threshold.IssueDescription
                    };

                    // Example: main description A with operation X, then additional descriptions B
                    // (operation Y) and C (operation Z) give "A X B Y C"; the last additional
                    // operation is left out, matching the expression that MultiCheck builds.
                    i.IssueDescription += " " + threshold.Operation.ToString();
                    for (int j = 0; j < threshold.AdditionalCondition.Count; j++)
                    {
                        i.IssueDescription += " " + threshold.AdditionalCondition[j].IssueDescription.ToString();
                        if (threshold.AdditionalCondition.Count != j + 1)
                        {
                            i.IssueDescription += " " + threshold.AdditionalCondition[j].Operation.ToString();
                        }
                    }
                    // A separate Issue is added on this path, so the condition object itself is
                    // not placed in Issues.
                    Issues.Add(i);
                }
                else
                {
                    // The condition object goes into the list by reference, so any later change to
                    // its fields is visible through Issues.
                    Issues.Add(threshold);
                    return;
                }
            }
        }

        /// <summary>
        /// FileCount ignores the suffix, and any other metric yields 0. For DirectorySize, a suffix
        /// whose enum value is 1 turns 2048 bytes into 2.
        /// </summary>
        private double GetActualValue(FileMonitorThresholdMetric value, DirectorySizeSuffix suffix)
        {
            double returnValue = 0;
            switch (value)
            {
                case FileMonitorThresholdMetric.FileCount:
                    // Convert.ToInt32 throws on counts above Int32.MaxValue.
                    returnValue = Convert.ToInt32(fileMonitor.FileCount);
                    break;
                case FileMonitorThresholdMetric.DirectorySize:

                    returnValue = fileMonitor.DirectorySizeWithoutUnits.convertbytetoUnits(suffix);

                    break;

            }
            return returnValue;
        }

        /// <summary>
        /// A blank path returns 0 without touching the file system. Otherwise, a missing or
        /// unreachable folder makes EnumerateFiles throw, and InitializeFileProcessing catches
        /// that.
        /// </summary>
        private long GetDirectorySize(string path, string fileExtension)
        {
            if (!string.IsNullOrWhiteSpace(path))
            {
                DirectoryInfo directory = new DirectoryInfo(path);

               
                // Sums every top-level file, whatever the extension, so size is not filtered by
                // the file mask.
                long total = directory.EnumerateFiles().Sum(files => (long)files.Length);

                return total;
            }
            else
                return 0;
        }

        /// <summary>
        /// For a monitor named "Logs" this yields "File: Monitoring - Logs Machine - " followed by
        /// machineName.
        /// </summary>
        private string GetOptionalDetails()
        {
            return "File: Monitoring" + " - " + fileMonitor.Name + " Machine - " + machineName;
        }

        /// <summary>
        /// ActualValue must already have been set by ConditionCheck. Both the metric and the
        /// operator text come from the Description extension, which falls back to the enum name
        /// when there is no DescriptionAttribute. Size descriptions end with the suffix's enum
        /// name.
        /// </summary>
        private string GetThresholdDesc(FileMonitorThresholdCondition threshold)
        {
            if (threshold.Metric == FileMonitorThresholdMetric.DirectorySize)
            {
                return string.Format("{0} - {1}({2}) is {3} to expected value {4} {5}", threshold.ArtifactName, threshold.Metric.Description(), threshold.ActualValue, threshold.ThresholdOperator.Description(), threshold.ExpectedValue, threshold.sizeSuffix);
            }
            else
            {
                return threshold.ArtifactName + " - " + threshold.Metric.Description() + "(" + threshold.ActualValue + ") is " + threshold.ThresholdOperator.Description() + " to expected value " + threshold.ExpectedValue;
            }
        }

        /// <summary>
        /// Unlike the main-condition overload, the non-size form leaves out the artifact name, so
        /// in the combined text that FillIssues builds, only the main part and size parts name the
        /// folder.
        /// </summary>
        private string GetThresholdDesc(FileMonitorAdditionalThresholdCondition threshold)
        {
            if (threshold.Metric == FileMonitorThresholdMetric.DirectorySize)
            {
                return string.Format("{0} - {1}({2}) is {3} to expected value {4} {5}", threshold.ArtifactName, threshold.Metric.Description(), threshold.ActualValue, threshold.ThresholdOperator.Description(), threshold.ExpectedValue, threshold.sizeSuffix);
            }
            else
            {
                return threshold.Metric.Description() + "(" + threshold.ActualValue + ") is " + threshold.ThresholdOperator.Description() + " to expected value " + threshold.ExpectedValue;
            }
        }

        #endregion Healper

        #region ProcessData

        /// <summary>
        /// Returns false when the folder is missing or any step throws; callers then skip threshold
        /// checks and the status stays Warning.
        /// </summary>
        private bool InitializeFileProcessing(FileMonitoringProcess fileMonitoringProcess)
        {
            var password = string.Empty;
            try
            {
                // IsDirectoryAvailable runs its own authentication and connection pass, and the
                // measurement below repeats both with a freshly decrypted password.
                if (IsDirectoryAvailable(fileMonitoringProcess))
                {
                    password = string.Empty;

                    if (!string.IsNullOrWhiteSpace(fileMonitoringProcess.Password))
                    {
                        RenreTroAES encrypt = new RenreTroAES();

                        // The stored password is encrypted and decrypted per run; an empty one is
                        // passed through as empty.
                        password = encrypt.DecryptString(fileMonitoringProcess.Password);
                    }

                    // The action runs through ProcessAuthentication, so any exception from the
                    // connection or the file enumeration is logged there and then caught below.
                    ProcessAuthentication(fileMonitoringProcess.UserName, password,
                                               () =>
                                               {
                                                   PinvokeRemote.connectToRemote(fileMonitoringProcess.FolderLocation, fileMonitoringProcess.UserName,
                                                       password);
                                                   DirectoryInfo d = new DirectoryInfo(fileMonitoringProcess.FolderLocation);
                                                   // Only the mask's extension is used, so
                                                   // "report*.log" counts every "*.log" file.
                                                   var fileExtension = Path.GetExtension(fileMonitoringProcess.FileMask);

                                                   string pattern1 = "*" + fileExtension;

                                                   // A mask with no extension gives the pattern "*",
                                                   // which counts every top-level file.
                                                   fileMonitoringProcess.FileCount = d.GetFiles(pattern1, SearchOption.TopDirectoryOnly).Length;
                                                   long size = 0;

                                                   size = GetDirectorySize(fileMonitoringProcess.FolderLocation, fileExtension);
                                                   // Stored as a double because convertbytetoUnits,
                                                   // reached through GetActualValue, operates on
                                                   // doubles.
                                                   fileMonitoringProcess.DirectorySizeWithoutUnits = Convert.ToDouble(size);
                                                   // Raw bytes feed size thresholds; the formatted
                                                   // string is only for display.
                                                   fileMonitoringProcess.FolderSize = size.SizeSuffix();
                                               });
                    // True is returned only after the count and size have been stored.
                    // ThresholdChecks relies on this before it assigns fileMonitor.
                    return true;
                }
                else
                {
                    //if the directory is not available
                    fileMonitoringProcess.IsOrphaned = true;
                    // When the folder was found missing, IsDirectoryAvailable has already recorded
                    // the issue and the error text, so only the flags are set here.
                    fileMonitoringProcess.MonitorStatus = MonitorStatus.Warning;
                    return false;
                }
            }
            catch (Exception ex)
            {
                DateTime currentLocalTime = DateTime.Now;
                // Any failure here, including a rethrow from IsDirectoryAvailable, marks the
                // folder orphaned with the exception text.
                fileMonitoringProcess.MonitorErrorDetails = ex.Message;
                FileOrphaned(fileMonitoringProcess.FolderLocation, ex.Message);

                fileMonitoringProcess.IsOrphaned = true;
                fileMonitoringProcess.MonitorStatus = MonitorStatus.Warning;

                LoggingHelper.Info(PluginName.File, ex.Message);
                LoggingHelper.Info(PluginName.File, string.Format("(UTC Converted) UTC Time: {0}", ConvertToUTCTime(currentLocalTime)));

                return false;
            }
        }

        /// <summary>
        /// Truncates to whole minutes, e.g. 10:42:37.512 local becomes 10:42:00 in UTC.
        /// </summary>
        public static DateTime ConvertToUTCTime(DateTime dt)
        {
            // Callers pass DateTime.Now, whose Kind is Local and so matches the source zone;
            // ConvertTimeToUtc rejects an input of Utc kind paired with a Local source zone.
            DateTime timestamp = TimeZoneInfo.ConvertTimeToUtc(dt, TimeZoneInfo.Local);

            // skip milliseconds
            timestamp = timestamp.Subtract(new TimeSpan(0, 0, 0, 0, timestamp.Millisecond));

            // skip seconds
            timestamp = timestamp.Subtract(new TimeSpan(0, 0, 0, timestamp.Second));

            return timestamp;

        }

        /// <summary>
        /// Errors are recorded as an issue and rethrown so InitializeFileProcessing also marks the
        /// folder orphaned.
        /// </summary>
        private bool IsDirectoryAvailable(FileMonitoringProcess fileMonitoring)
        {

            bool isAvailable = false;
            var password = string.Empty;
            try
            {
                if (!string.IsNullOrWhiteSpace(fileMonitoring.Password))
                {
                    RenreTroAES encrypt = new RenreTroAES();

                    password = encrypt.DecryptString(fileMonitoring.Password);
                }
                // isAvailable is captured by the lambda, so the value returned below is whatever
                // the action set. It stays false if the action does not run to that point.
                ProcessAuthentication(fileMonitoring.UserName, password, () =>
                {
                    PinvokeRemote.connectToRemote(fileMonitoring.FolderLocation,
                        fileMonitoring.UserName, password);
                    // The existence check runs inside impersonation so network shares are seen
                    // with the configured account.
                    isAvailable = System.IO.Directory.Exists(fileMonitoring.FolderLocation);
                    // A missing folder returns false without throwing. The issue records the
                    // folder path and the message built here.
                    if (isAvailable == false)
                    {
                        string errorMessage = "The Directory " + fileMonitoring.FolderLocation + " is Not Exists";
                        FileOrphaned(fileMonitoring.FolderLocation, errorMessage);
                        fileMonitoring.MonitorErrorDetails = errorMessage;
                    }
                });
            }
            catch (Exception ex)
            {
                isAvailable = false;
                FileOrphaned(fileMonitoring.FolderLocation, ex.Message);
                throw ex;
            }
            return isAvailable;
        }
        #endregion ProcessData


        #region check

        //iterate each additional threshold condition and combine with the main threshold condition.

        private void MultiCheck(FileMonitorThresholdCondition threshold)
        {
            var thresholdType = string.Empty;
            // Builds a boolean expression like "True and False or True" from each result and the
            // operation after it; the last additional operation is not used.
            thresholdType = ConditionCheck(threshold).ToString();
            // Assuming the operations lower-case to and/or, "True or False and False" evaluates as
            // True or (False and False), which is True, whereas left to right it would give False.
            thresholdType = thresholdType + " " + threshold.Operation.ToString().ToLower();

            for (var i = 0; i < threshold.AdditionalCondition.Count; i++)
            {
                var result = ConditionCheck(threshold.AdditionalCondition[i]);
                thresholdType = thresholdType + " " + result.ToString();
                if (threshold.AdditionalCondition.Count != i + 1)
                {
                    thresholdType = thresholdType + " " + threshold.AdditionalCondition[i].Operation.ToString().ToLower();
                }

                // Each additional condition gets a description whether or not it held, so the
                // combined text in FillIssues always has one part per additional condition.
                if (result)
                {
                    threshold.AdditionalCondition[i].IssueType = threshold.IssueType;
                    threshold.AdditionalCondition[i].ArtifactName = fileMonitor.Name;
                    threshold.AdditionalCondition[i].IssueDescription = GetThresholdDesc(threshold.AdditionalCondition[i]);
                    threshold.AdditionalCondition[i].OptionalDetails = GetOptionalDetails();
                }
                else
                {
                    threshold.AdditionalCondition[i].IssueType = threshold.IssueType;
                    threshold.AdditionalCondition[i].ArtifactName = fileMonitor.Name;
                    // Additional conditions that do not hold get the description "Ideal".
                    threshold.AdditionalCondition[i].IssueDescription = MonitorStatus.Healthy.ToString();
                    threshold.AdditionalCondition[i].OptionalDetails = GetOptionalDetails();
                }
            }

            // A computed DataTable column evaluates the expression text, applying its and/or
            // precedence rather than left to right.
            var dt = new DataTable { Columns = { { string.Empty, typeof(bool) } } };
            // Assigning Expression parses the text; anything that is not a valid boolean
            // expression throws here, and nothing in this class catches it, so it leaves
            // ThresholdChecks.
            dt.Columns[0].Expression = thresholdType;
            var row = dt.NewRow();
            // A single empty row is enough, because the expression references no other columns.
            dt.Rows.Add(row);

            // A combined result of true maps the main condition's issue type to a status.
            if ((bool)row[0])
            {
                threshold.monitorStatus = IssueTypeMonitorStatusMap[threshold.IssueType];
                threshold.ArtifactName = fileMonitor.Name;
                // Only the main condition's text is used here; FillIssues appends the additional
                // conditions' descriptions afterwards.
                threshold.IssueDescription = GetThresholdDesc(threshold);
                threshold.OptionalDetails = GetOptionalDetails();
            }
            else
            {
                threshold.monitorStatus = MonitorStatus.Healthy;
                threshold.ArtifactName = fileMonitor.Name;
                threshold.IssueDescription = MonitorStatus.Healthy.ToString();
                threshold.OptionalDetails = GetOptionalDetails();
            }
            // FillIssues adds nothing when the combined result was false, because monitorStatus
            // was just set to Healthy.
            FillIssues(threshold);
        }

        private void SingleCheck(FileMonitorThresholdCondition threshold)
        {
            // Issue types outside the map are rejected before evaluation; MultiCheck has no such
            // guard and would throw KeyNotFoundException on them.
            if (!IssueTypeMonitorStatusMap.ContainsKey(threshold.IssueType))
                throw new ArgumentOutOfRangeException("threshold");

            bool conditionResult = ConditionCheck(threshold);
            // With IssueType Error, a condition that holds yields Critical; a condition that does
            // not hold yields Healthy whatever the issue type.
            threshold.monitorStatus = conditionResult ? IssueTypeMonitorStatusMap[threshold.IssueType] : MonitorStatus.Healthy;
            threshold.ArtifactName = fileMonitor.Name;
            threshold.IssueDescription = conditionResult ? GetThresholdDesc(threshold) : MonitorStatus.Healthy.ToString();
            threshold.OptionalDetails = GetOptionalDetails();
            FillIssues(threshold);
        }

        /// <summary>
        /// Both branches leave monitorStatus set on the condition, and ThresholdChecks folds that
        /// into the folder's final status.
        /// </summary>
        private void ThresholdCheck(FileMonitorThresholdCondition threshold)
        {
            // AdditionalCondition must be non-null; an empty list means a single check.
            if (threshold.AdditionalCondition.Count > 0)
            {
                MultiCheck(threshold);
            }
            else
            {
                SingleCheck(threshold);
            }
        }
        #endregion check
    }
}
