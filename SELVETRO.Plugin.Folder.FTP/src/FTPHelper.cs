/*
 * Runs one FTP monitoring pass: ThresholdChecks builds a fresh Ftp client, configures credentials,
 * firewall or proxy and optional SSL, logs on and lists the remote folder. The file count and
 * total size from that listing are stored on the MonitoringFTP object. Each threshold condition is
 * then evaluated against those stored values, either alone or combined with its additional
 * conditions through a DataTable boolean expression. The condition's status, description and
 * details are written back onto it. Non-Healthy results and connection or listing errors are
 * appended to the public Issues list. The monitor property is set only after a successful connect
 * and listing, and GetActualValue and GetOptionalDetails read it, so condition checks depend on
 * InitializeFtpProcessing having succeeded first.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Folder.FTP.Common.EntityObjects;
using IO = System.IO;
using nsoftware.BribeNex;
using Zalvofen.RenreTro.BusinessService.Utility;
using LoggingHelper = SELVETRO.Plugin.Common.LoggingHelper;

namespace SELVETRO.Plugin.Folder.FTP
{
    public class FTPHelper
    {
        private const char SPLIT_CHAR = ' ';
        private const char FORMAT_START = '=';
        private const char FORMAT_END = ':';
        private const int INCREMENTAL_VALUE = 1;
        private const char VALUE_SPLIT_CHAR = '-';

        private const string CONCAT_CHAR = " ";
        private const int INITIAL_VALUE = 0;
        private const int DEFAULT_SIZE = 1024;
        private const string BACK_SLASH = "\\";
        /// <summary>
        /// Holds the monitor of the current pass. Descriptions and actual values are read from it,
        /// so it must be assigned before any ThresholdCheck call.
        /// </summary>
        private FTPMonitor monitor { get; set; }

        /// <summary>
        /// Replaced with a new instance on every ThresholdChecks call. Every private helper
        /// configures or reads this shared client, so none of them work before that call.
        /// </summary>
        private Ftp ftp;
        private const string NSOFTWARE_FTP_LICENSE = "YOUR_BRIBENEX_RUNTIME_LICENSE";

        /// <summary>
        /// Created lazily by either FillIssues overload and only ever appended to here, so issues
        /// from successive passes on the same instance accumulate.
        /// </summary>
        public List<Issue> Issues { get; set; }

        private string server { get; set; }

        private RenreTroAES renretroAES;


        /// <summary>
        /// Only the AES helper is built here. It decrypts the stored FTP and firewall passwords.
        /// </summary>
        public FTPHelper()
        {
            renretroAES = new RenreTroAES();
        }

        private void SetFtpCredentials(MonitoringFTP monitoringFTP)
        {
            ftp.RemoteHost = monitoringFTP.FtpServer;

            // Ports outside 1..65535, including 0 for an unset value, leave the client's own
            // default port in place.
            if (monitoringFTP.FtpPort > 0 && monitoringFTP.FtpPort < 65536)
            {
                ftp.RemotePort = monitoringFTP.FtpPort;
            }

            // An empty user falls back to anonymous logon. An empty password becomes "anonymous@"
            // followed by the server host. A non-empty FtpPassword is always passed through
            // DecryptString, so it must hold encrypted text.
            ftp.User = string.IsNullOrEmpty(monitoringFTP.FtpUser) ? "anonymous" : monitoringFTP.FtpUser;
            ftp.Password = string.IsNullOrEmpty(monitoringFTP.FtpPassword)
                               ? "anonymous@" + monitoringFTP.FtpServer
                               : renretroAES.DecryptString(monitoringFTP.FtpPassword);
        }

        private void SetFirewallSettings(MonitoringFTP monitoringFTP, GatewayProxy proxySettings)
        {
            string fUser = string.Empty;
            string fPassword = string.Empty;
            int fPort = 1080;
            string fAddress = string.Empty;

            // Gateway proxy settings take precedence over the per-monitor firewall fields. If
            // UseGatewayProxy is set but proxySettings is null, fAddress stays empty, and no
            // firewall host is applied even when FirewallAddress is filled in.
            if (monitoringFTP.UseGatewayProxy)
            {
                if (proxySettings != null)
                {
                    fPassword = proxySettings.password;
                    fPort = proxySettings.port;
                    fAddress = proxySettings.server;
                    fUser = proxySettings.userName;
                }
            }
            else if (!string.IsNullOrEmpty(monitoringFTP.FirewallAddress))
            {
                fUser = monitoringFTP.FirewallUser;
                // A blank firewall password is left empty rather than being decrypted.
                if (!string.IsNullOrWhiteSpace(monitoringFTP.FirewallPassword))
                {
                    fPassword = renretroAES.DecryptString(monitoringFTP.FirewallPassword);
                }

                fPort = monitoringFTP.FirewallPort;
                fAddress = monitoringFTP.FirewallAddress;
            }

            // The type names are matched case-sensitively. Any other value leaves the client's
            // firewall type as it was.
            switch (monitoringFTP.FirewallType)
            {
                case "None":

                    // "None" together with a resolved address still selects tunnel mode, so a
                    // configured proxy address is used rather than ignored.
                    if (!string.IsNullOrEmpty(fAddress))
                    {
                        ftp.Firewall.FirewallType = FirewallTypes.fwTunnel;
                    }
                    else
                    {
                        ftp.Firewall.FirewallType = FirewallTypes.fwNone;
                    }
                    break;

                case "Socks_4":
                    ftp.Firewall.FirewallType = FirewallTypes.fwSOCKS4;
                    break;

                case "Socks_5":
                    ftp.Firewall.FirewallType = FirewallTypes.fwSOCKS5;
                    break;
            }

            // Host, credentials and port are applied only when an address was resolved from one of
            // the two sources above.
            if (!string.IsNullOrEmpty(fAddress))
            {
                ftp.Firewall.Host = fAddress;
                ftp.Firewall.Password = fPassword;
                ftp.Firewall.Port = fPort;
                ftp.Firewall.User = fUser;
            }
        }

        /// <summary>
        /// A failed logon does not throw. It marks the monitor orphaned with Warning status,
        /// records an Error issue and logs the message with a minute-truncated UTC time. The return
        /// value comes from ftp.Connected, not from whether an exception occurred.
        /// </summary>
        private bool IsValidCredentials(MonitoringFTP monitoringFTP)
        {
            try
            {
                ftp.Logon();
            }
            catch (Exception ex)
            {
                monitoringFTP.IsOrphaned = true;
                monitoringFTP.MonitorErrorDetails = ex.Message;
                monitoringFTP.MonitorStatus = MonitorStatus.Warning;
                FillIssues(ex.Message, monitoringFTP.name);
                DateTime currentDateTime = DateTime.Now;
                LoggingHelper.Info(PluginName.FTP, "Logging for the Artifact: " + monitoringFTP.name);
                LoggingHelper.Error(PluginName.FTP, ex.Message);
                LoggingHelper.Info(PluginName.FTP, string.Format(@"(UTC Converted) UTC Time: {0}", ConvertToUTCTime(currentDateTime)));
            }
            return ftp.Connected;
        }

        private void GetFileCount(MonitoringFTP monitoringFTP)
        {
            string[] wildCard;
            try
            {
                if (!string.IsNullOrEmpty(monitoringFTP.FolderLocation))
                {
                    // Slashes are trimmed from both ends and the path is wrapped in single
                    // slashes, so "data/in/" and "/data/in" both become "/data/in/". An empty
                    // FolderLocation keeps the client's current remote path.
                    string name = monitoringFTP.FolderLocation.TrimStart('/').TrimEnd('/');
                    
                   ftp.RemotePath = "/" + name + "/";
                }
                // The listing result is exposed afterwards through ftp.DirList, which the counting
                // below reads.
                ftp.ListDirectoryLong();
            }
            catch (Exception ex)
            {
                // A listing failure flags the monitor orphaned. InitializeFtpProcessing then
                // returns false through IsOrphaned, so thresholds are not evaluated for this pass.
                monitoringFTP.MonitorStatus = MonitorStatus.Warning;
                monitoringFTP.IsOrphaned = true;
                monitoringFTP.MonitorErrorDetails = ex.Message;
                FillIssues(ex.Message, monitoringFTP.name);
                DateTime currentDateTime = DateTime.Now;
                LoggingHelper.Info(PluginName.FTP, "Logging for the Artifact: " + monitoringFTP.name);
                LoggingHelper.Error(PluginName.FTP, ex.Message);
                LoggingHelper.Info(PluginName.FTP, string.Format(@"(UTC Converted) UTC Time: {0}", ConvertToUTCTime(currentDateTime)));
            }
            DirEntryList dirEntryFiles = ftp.DirList;
            long directorySize = 0;
            int filescount = 0;
            var fileMask = string.Empty;
            // Counting happens only for a non-blank mask that does not end in "*" or "%".
            // Otherwise filescount stays 0 while the size is still computed.
            if (!string.IsNullOrWhiteSpace(monitoringFTP.FileMask) && !monitoringFTP.FileMask.EndsWith("*") && !monitoringFTP.FileMask.EndsWith("%"))
            {
                // For "rep*.csv", withOutExt is "rep*" and fileMask is ".csv".
                string withOutExt = IO.Path.GetFileNameWithoutExtension(monitoringFTP.FileMask);
                fileMask = IO.Path.GetExtension(monitoringFTP.FileMask);
                // Splitting on "*" with empty entries removed shows whether the name part has
                // literal text. "rep*" gives ["rep"], while "*" gives an empty array.
                wildCard = withOutExt.Split(new[] { "*" }, StringSplitOptions.RemoveEmptyEntries);
                //default filemask(when stare string and ends with .)
                if (wildCard.Length > 0 && string.IsNullOrEmpty(fileMask))
                {
                    filescount = dirEntryFiles.Count(q => !q.IsDir && MatchesNamePattern(q.FileName, withOutExt));
                }
                //filemask condition for when stars string and ends with extension
                else if (wildCard.Length > 0 && !string.IsNullOrEmpty(wildCard[0]) && !string.IsNullOrEmpty(fileMask) && fileMask != ".*")
                {
                    filescount = dirEntryFiles.Count(q => !q.IsDir && MatchesNamePattern(q.FileName, withOutExt) && q.FileName.EndsWith(fileMask, StringComparison.InvariantCultureIgnoreCase));
                }
                //file search for especial start string where extentsion will be anyfile.*
                else if (wildCard.Length > 0 && fileMask.EndsWith(".*"))
                {
                    filescount = dirEntryFiles.Count(q => !q.IsDir && MatchesNamePattern(q.FileName, withOutExt));
                }
                //filemask condition for when stare string and ends with extension
                else if (wildCard.Length == 0 && fileMask != ".*")
                {
                    filescount = dirEntryFiles.Count(q => !q.IsDir && q.FileName.EndsWith(fileMask, StringComparison.InvariantCultureIgnoreCase));
                }
                //file search for only extension where extent starts with file.*
                else if (wildCard.Length == 0 && fileMask.EndsWith("*"))
                {
                    filescount = dirEntryFiles.Count(q => !q.IsDir && q.FileName.EndsWith(string.Empty));
                }
            }
            // The size sums every listed entry, including directories and files that do not match
            // the mask, whereas the count applies the mask and skips directories.
            directorySize = dirEntryFiles.Sum(f => f.FileSize);
            monitoringFTP.DirectorySize = directorySize;
            // DirectorySize keeps the raw sum for threshold arithmetic. FolderSize is only its
            // display string.
            monitoringFTP.FolderSize = directorySize.SizeSuffix();
            monitoringFTP.FileCount = filescount;
        }

        private static bool MatchesNamePattern(string fileName, string pattern)
        {
            // The pattern is escaped, then each escaped "\*" is turned into ".*", and the result
            // is anchored only at the start. So "rep*" matches "report.csv", and "rep" also
            // matches "repo.txt".
            return Regex.IsMatch(fileName, "^" + Regex.Escape(pattern).Replace("\\*", ".*"));
        }

        private void SetSSLConfiguration(MonitoringFTP monitoringFTP)
        {
            // The mode is compared in lower case, so "Implicit" and "IMPLICIT" both work. Any
            // other value leaves SSLStartMode unchanged.
            switch (monitoringFTP.FtpsConnectionMode.ToLower())
            {
                case "implicit":
                    ftp.SSLStartMode = FtpSSLStartModes.sslImplicit;
                    break;
                case "explicit":
                    ftp.SSLStartMode = FtpSSLStartModes.sslExplicit;
                    break;
            }

            // The handler is attached to the client built for this pass only.
            ftp.OnSSLServerAuthentication += Ftp_OnSSLServerAuthentication;
        }

        private void Ftp_OnSSLServerAuthentication(object sender, FtpSSLServerAuthenticationEventArgs e)
        {
            // The handler only logs a rejected certificate. It leaves e.Accept untouched, so the
            // component's own accept decision stands.
            if (!e.Accept)
            {
                LoggingHelper.Error(PluginName.FTP, "Server certificate rejected: " + e.Status);
            }
        }

        public static DateTime ConvertToUTCTime(DateTime dt)
        {
            // The local time is converted to UTC, then the millisecond and second components are
            // removed. For example, 14:05:37.250 local at UTC+2 logs as 12:05.
            var utcTime = TimeZoneInfo.ConvertTimeToUtc(dt, TimeZoneInfo.Local);
            utcTime = utcTime.Subtract(new TimeSpan(0, 0, 0, 0, utcTime.Millisecond));
            utcTime = utcTime.Subtract(new TimeSpan(0, 0, 0, utcTime.Second));
            return utcTime;
        }

        public void ThresholdChecks(MonitoringFTP monitoringFTP, GatewayProxy proxySettings)
        {
            // Error details and the orphan flag are reset first, so a failure from an earlier pass
            // does not carry over into this one.
            monitoringFTP.MonitorErrorDetails = null;
            monitoringFTP.IsOrphaned = false;
            ftp = new Ftp();

            // If initialization fails, the status fields set by the failure handlers stay in
            // place, and neither thresholds nor LastRun are updated.
            if (InitializeFtpProcessing(monitoringFTP, proxySettings))
            {
                monitor = monitoringFTP;

                // An empty condition list throws after the connection has already been made and
                // closed. The exception escapes to the caller.
                if (monitoringFTP.ThresholdConditions.Count > 0)
                {
                    // The pass starts as Healthy, so it remains Healthy only when every condition
                    // evaluates Healthy.
                    var monitorStatus = MonitorStatus.Healthy;

                    foreach (var threshold in monitoringFTP.ThresholdConditions)
                    {
                        ThresholdCheck(threshold);
                        // Once the overall status reaches Critical it stays there. Otherwise each
                        // non-Healthy threshold overwrites it, so the later one wins (for example,
                        // Warning after Unknown).
                        if (threshold.MonitorStatus != MonitorStatus.Healthy && monitorStatus != MonitorStatus.Critical)
                        {
                            monitorStatus = threshold.MonitorStatus;
                        }
                    }
                    monitoringFTP.MonitorStatus = monitorStatus;
                    // LastRun is stamped with local time and only after thresholds were evaluated.
                    monitoringFTP.LastRun = DateTime.Now;
                }
                else
                {
                    throw new Exception("There is no Threshold condition configured for monitoring the " + monitoringFTP.name);
                }
            }
        }

        private bool InitializeFtpProcessing(MonitoringFTP monitoringFTP, GatewayProxy proxySettings)
        {
            try
            {
                // Licence, timeout, credentials, firewall and SSL must all be set on the client
                // before IsValidCredentials calls Logon.
                ftp.RuntimeLicense = NSOFTWARE_FTP_LICENSE;
                ftp.Timeout = monitoringFTP.ConnectionTimeOut;
                SetFtpCredentials(monitoringFTP);
                SetFirewallSettings(monitoringFTP, proxySettings);
                if (monitoringFTP.UseSsl)
                {
                    SetSSLConfiguration(monitoringFTP);
                }

                if (IsValidCredentials(monitoringFTP))
                {
                    GetFileCount(monitoringFTP);
                    // Returns true only when logon connected and the listing did not orphan the
                    // monitor.
                    return !monitoringFTP.IsOrphaned;
                }
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            finally
            {
                // Logoff runs on every path, including a failed logon and an exception, so no
                // session outlives this call.
                ftp.Logoff();
            }
            // Reached when logon did not leave the client connected.
            return false;
        }

        private void ThresholdCheck(FTPMonitorThresholdCondition threshold)
        {
            // Any additional conditions switch the evaluation to the combined expression path.
            if (threshold.AdditionalCondition.Count > 0)
            {
                MultiCheck(threshold);
            }
            else
            {
                SingleCheck(threshold);
            }
        }

        private void SingleCheck(FTPMonitorThresholdCondition threshold)
        {
            // A matching condition takes its status from IssueType, and a non-matching one is
            // Healthy. ArtifactName is assigned before GetThresholdDesc because the description
            // reads it.
            if (ConditionCheck(threshold))
            {
                threshold.MonitorStatus = GetMonitorStatus(threshold.IssueType);
                threshold.ArtifactName = monitor.name;
                threshold.IssueDescription = GetThresholdDesc(threshold);
                threshold.OptionalDetails = GetOptionalDetails();
            }
            else
            {
                threshold.MonitorStatus = MonitorStatus.Healthy;
                threshold.ArtifactName = monitor.name;
                threshold.IssueDescription = MonitorStatus.Healthy.ToString();
                threshold.OptionalDetails = GetOptionalDetails();
            }
            // Healthy results are dropped inside FillIssues, so only matching conditions with a
            // non-Normal type produce an issue.
            FillIssues(threshold);
        }

        private void MultiCheck(FTPMonitorThresholdCondition threshold)
        {
            var expression = string.Empty;
            // Builds text such as "True and False or True" from the primary result, the primary
            // Operation, and then each additional result joined by that condition's own Operation.
            // The last additional condition's Operation is not used.
            expression = ConditionCheck(threshold).ToString();
            expression = expression + CONCAT_CHAR + threshold.Operation.ToString().ToLower();

            for (var i = 0; i < threshold.AdditionalCondition.Count; i++)
            {
                var res = ConditionCheck(threshold.AdditionalCondition[i]);
                expression = expression + CONCAT_CHAR + res.ToString();
                if (threshold.AdditionalCondition.Count != (i + 1))
                {
                    expression = expression + CONCAT_CHAR + threshold.AdditionalCondition[i].Operation.ToString().ToLower();
                }
                if (res)
                {
                    // Each additional condition inherits the primary IssueType. Its description is
                    // either its own threshold text or "Healthy".
                    threshold.AdditionalCondition[i].IssueType = threshold.IssueType;
                    threshold.AdditionalCondition[i].ArtifactName = monitor.name;
                    threshold.AdditionalCondition[i].IssueDescription = GetThresholdDesc(threshold.AdditionalCondition[i]);
                    threshold.AdditionalCondition[i].OptionalDetails = GetOptionalDetails();
                }
                else
                {
                    threshold.AdditionalCondition[i].IssueType = threshold.IssueType;
                    threshold.AdditionalCondition[i].ArtifactName = monitor.name;
                    threshold.AdditionalCondition[i].IssueDescription = MonitorStatus.Healthy.ToString();
                    threshold.AdditionalCondition[i].OptionalDetails = GetOptionalDetails();
                }
            }

            // A single computed boolean column evaluates the expression. The added row supplies
            // the value, which follows DataTable expression rules, where AND binds tighter than
            // OR. So "True and False or True" yields True.
            var dt = new DataTable
            {
                Columns = {{string.Empty, typeof (bool)}}
            };
            dt.Columns[0].Expression = expression;
            var row = dt.NewRow();
            dt.Rows.Add(row);

            // Only the combined result decides the status. An individual additional condition that
            // matches does not by itself make the threshold non-Healthy.
            if ((bool)row[0])
            {
                threshold.MonitorStatus = GetMonitorStatus(threshold.IssueType);
                threshold.ArtifactName = monitor.name;
                threshold.IssueDescription = GetThresholdDesc(threshold);
                threshold.OptionalDetails = GetOptionalDetails();
            }
            else
            {
                threshold.MonitorStatus = MonitorStatus.Healthy;
                threshold.ArtifactName = monitor.name;
                threshold.IssueDescription = MonitorStatus.Healthy.ToString();
                threshold.OptionalDetails = GetOptionalDetails();
            }
            FillIssues(threshold);
        }

        private bool ConditionCheck(FTPMonitorThresholdCondition threshold)
        {
            var condition = false;
            double expectedValue = 0;
            double fromValue = expectedValue, toValue = expectedValue;

            if (threshold.ThresholdOperator != FTPMonitorThresholdOperator.IsBetween && threshold.ThresholdOperator != FTPMonitorThresholdOperator.IsNotBetween)
            {
                // An unparsable expected value leaves 0, so "abc" with IsGreaterThan matches any
                // count above zero.
                double.TryParse(threshold.ExpectedValue, out expectedValue);
            }
            else if (threshold.ExpectedValue.Contains(VALUE_SPLIT_CHAR.ToString()))
            {
                var valueArray = threshold.ExpectedValue.Split(VALUE_SPLIT_CHAR);
                double.TryParse(valueArray[0], out fromValue);
                double.TryParse(valueArray[1], out toValue);
            }

            // The actual value is stored as text so the description built later can quote it.
            var actualValue = GetActualValue(threshold.Metric, threshold.SizeSuffix);
            threshold.ActualValue = actualValue.ToString();

            switch (threshold.ThresholdOperator)
            {
                case FTPMonitorThresholdOperator.IsEqual:
                    condition = (actualValue == expectedValue);
                    break;

                case FTPMonitorThresholdOperator.IsNotEqual:
                    condition = (actualValue != expectedValue);
                    break;

                case FTPMonitorThresholdOperator.IsGreaterThan:
                    condition = (actualValue > expectedValue);
                    break;

                case FTPMonitorThresholdOperator.IsGreaterThanEqual:
                    condition = (actualValue >= expectedValue);
                    break;

                case FTPMonitorThresholdOperator.IsLessThan:
                    condition = (actualValue < expectedValue);
                    break;

                case FTPMonitorThresholdOperator.IsLessThanEqual:
                    condition = (actualValue <= expectedValue);
                    break;

                case FTPMonitorThresholdOperator.IsBetween:
                    // IsBetween excludes both bounds and IsNotBetween includes them. With "10-20", a
                    // value of 10 is IsNotBetween, 15 is IsBetween and 20 is IsNotBetween.
                    condition = (actualValue > fromValue && actualValue < toValue);
                    break;

                case FTPMonitorThresholdOperator.IsNotBetween:
                    condition = (actualValue <= fromValue || actualValue >= toValue);
                    break;
            }
            return condition;
        }

        /// <summary>
        /// Applies the same parsing and operator rules as the primary overload, for additional
        /// conditions.
        /// </summary>
        private bool ConditionCheck(FTPMonitorAdditionalThresholdCondition threshold)
        {
            var condition = false;
            double expectedValue = 0;
            double fromValue = expectedValue, toValue = expectedValue;

            if (threshold.ThresholdOperator != FTPMonitorThresholdOperator.IsBetween && threshold.ThresholdOperator != FTPMonitorThresholdOperator.IsNotBetween)
            {
                double.TryParse(threshold.ExpectedValue, out expectedValue);
            }
            else if (threshold.ExpectedValue.Contains(VALUE_SPLIT_CHAR.ToString()))
            {
                // As with the primary overload, only the first two parts of the split are read.
                var valueArray = threshold.ExpectedValue.Split(VALUE_SPLIT_CHAR);
                double.TryParse(valueArray[0], out fromValue);
                double.TryParse(valueArray[1], out toValue);
            }

            var actualValue = GetActualValue(threshold.Metric, threshold.SizeSuffix);
            threshold.ActualValue = actualValue.ToString();

            switch (threshold.ThresholdOperator)
            {
                case FTPMonitorThresholdOperator.IsEqual:
                    condition = (actualValue == expectedValue);
                    break;

                case FTPMonitorThresholdOperator.IsNotEqual:
                    condition = (actualValue != expectedValue);
                    break;

                case FTPMonitorThresholdOperator.IsGreaterThan:
                    condition = (actualValue > expectedValue);
                    break;

                case FTPMonitorThresholdOperator.IsGreaterThanEqual:
                    condition = (actualValue >= expectedValue);
                    break;

                case FTPMonitorThresholdOperator.IsLessThan:
                    condition = (actualValue < expectedValue);
                    break;

                case FTPMonitorThresholdOperator.IsLessThanEqual:
                    condition = (actualValue <= expectedValue);
                    break;

                case FTPMonitorThresholdOperator.IsBetween:
                    condition = (actualValue > fromValue && actualValue < toValue);
                    break;

                case FTPMonitorThresholdOperator.IsNotBetween:
                    condition = (actualValue <= fromValue || actualValue >= toValue);
                    break;
            }
            return condition;
        }

        /// <summary>
        /// Reads monitor, so it is valid only after a successful listing. DirectorySize is
        /// converted into the condition's SizeSuffix unit before comparison.
        /// </summary>
        private double GetActualValue(FTPMonitorThresholdMetric value, DirectorySizeSuffix sizeSuffix)
        {
            switch (value)
            {
                case FTPMonitorThresholdMetric.FileCount:
                    return monitor.FileCount;

                case FTPMonitorThresholdMetric.DirectorySize:
                    return monitor.DirectorySize.convertbytetoUnits(sizeSuffix);

                default:
                    // Any other metric compares as 0.
                    return 0;
            }
        }

        /// <summary>
        /// Warning maps to Warning. Any type not listed here yields Unknown, which the overall
        /// status treats as non-Healthy.
        /// </summary>
        private MonitorStatus GetMonitorStatus(IssueType type)
        {
            var monitorStatus = MonitorStatus.Unknown;

            switch (type)
            {
                // Normal maps to Healthy, so a matching condition of type Normal records no issue.
                case IssueType.Normal:
                    monitorStatus = MonitorStatus.Healthy;
                    break;

                case IssueType.Warning:
                    monitorStatus = MonitorStatus.Warning;
                    break;

                case IssueType.Error:
                    // Error maps to Critical, which ThresholdChecks then keeps as the overall
                    // status.
                    monitorStatus = MonitorStatus.Critical;
                    break;
            }

            return monitorStatus;
        }

        private string GetThresholdDesc(FTPMonitorThresholdCondition threshold)
        {
            // ActualValue must already be set by ConditionCheck. A DirectorySize description
            // appends SizeSuffix after the expected value, while other metrics carry no unit.
            if (threshold.Metric == FTPMonitorThresholdMetric.DirectorySize)
            {
                return string.Format("{0} - {1}({2}) is {3} to expected value {4} {5}", threshold.ArtifactName, threshold.Metric.Description(), threshold.ActualValue, threshold.ThresholdOperator.Description(), threshold.ExpectedValue, threshold.SizeSuffix);
            }

            return threshold.ArtifactName + " - " + threshold.Metric.Description() + "(" + threshold.ActualValue + ") is " + threshold.ThresholdOperator.Description() + " to expected value " + threshold.ExpectedValue;
        }

        private string GetThresholdDesc(FTPMonitorAdditionalThresholdCondition threshold)
        {
            // Builds the same text as the primary overload, for an additional condition.
            if (threshold.Metric == FTPMonitorThresholdMetric.DirectorySize)
            {
                return string.Format("{0} - {1}({2}) is {3} to expected value {4} {5}", threshold.ArtifactName, threshold.Metric.Description(), threshold.ActualValue, threshold.ThresholdOperator.Description(), threshold.ExpectedValue, threshold.SizeSuffix);
            }

            return threshold.ArtifactName + " - " + threshold.Metric.Description() + "(" + threshold.ActualValue + ") is " + threshold.ThresholdOperator.Description() + " to expected value " + threshold.ExpectedValue;
        }

        private string GetOptionalDetails()
        {
            // Combines the current monitor's name with the server field.
            return "FTP: monitor - " + monitor.name + " Machine - " + server;
        }

        private void FillIssues(FTPMonitorThresholdCondition threshold)
        {
            if (Issues == null)
            {
                Issues = new List<Issue>();
            }

            // Thresholds with Healthy status are never recorded as issues.
            if (threshold.MonitorStatus == MonitorStatus.Healthy)
            {
                return;
            }

            // A combined threshold becomes a new Issue whose description joins the primary text,
            // the primary Operation, and each additional description with the operations between
            // them. Operations appear here in their original case, and a non-matching additional
            // condition contributes the word "Healthy".
            if (threshold.AdditionalCondition.Count > 0)
            {
                var issue = new Issue
                {
                    ArtifactName = threshold.ArtifactName,
                    OptionalDetails = threshold.OptionalDetails,
                    IssueType = threshold.IssueType,
                    IssueDescription = threshold.IssueDescription
                };
                issue.IssueDescription = issue.IssueDescription + CONCAT_CHAR + threshold.Operation.ToString();

                for (var i = 0; i < threshold.AdditionalCondition.Count; i++)
                {
                    issue.IssueDescription = issue.IssueDescription + CONCAT_CHAR + threshold.AdditionalCondition[i].IssueDescription.ToString();
                    if (threshold.AdditionalCondition.Count != (i + 1))
                    {
                        issue.IssueDescription = issue.IssueDescription + CONCAT_CHAR + threshold.AdditionalCondition[i].Operation.ToString();
                    }
                }

                Issues.Add(issue);
            }
            else
            {
                // A single condition is added as the same object, so later changes to that
                // condition are visible through Issues.
                Issues.Add(threshold);
            }
        }

        private void FillIssues(string errorMessage, string artifactName)
        {
            if (Issues == null)
            {
                Issues = new List<Issue>();
            }

            // A blank message still leaves Issues created but records nothing.
            if (string.IsNullOrWhiteSpace(errorMessage))
            {
                return;
            }

            // Connection and listing failures are always reported as Error.
            Issues.Add(new Issue { ArtifactName = artifactName, IssueDescription = artifactName + " - " + errorMessage, IssueType = IssueType.Error });
        }
    }
}
