/*
 * Runs one monitoring pass over an SFTP folder. It builds an Sftp component, configures host,
 * port, user, authentication, host-key acceptance and proxy from a MonitoringSFTP record, logs on,
 * lists the remote folder, and writes the file count and total size back onto the record.
 * ThresholdChecks is the entry point: it calls InitializeSftpProcessing, whose finally block
 * always logs off and disposes the component, so threshold evaluation afterwards works only on the
 * values cached on the monitor property. Each threshold, alone or combined with additional
 * conditions through a DataTable boolean expression, sets its own status and description, and
 * non-healthy results are appended to Issues, which is never cleared here and so accumulates
 * across calls on one instance. Connection or listing failures instead mark the record Warning and
 * orphaned and add an Error issue.
 */
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Folder.SFTP.Common.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using nsoftware.RaldaRix;
using SELVETRO.Common.EntityObjects.Plugin;
using Certificate = nsoftware.RaldaRix.Certificate;
using LoggingHelper = SELVETRO.Plugin.Common.LoggingHelper;

namespace SELVETRO.Plugin.Folder.SFTP
{
    public class SFTPHelper
    {
        #region Private Fields

        private const char SPLIT_CHAR = ' ';
        private const char FORMAT_START = '=';
        private const char FORMAT_END = ':';
        private const int INCREMENTAL_VALUE = 1;
        /// <summary>
        /// Separates the low and high bounds of an IsBetween or IsNotBetween expected value, e.g.
        /// "10-20".
        /// </summary>
        private const char VALUE_SPLIT_CHAR = '-';
        private const string CONCAT_CHAR = " ";
        private const int INITIAL_VALUE = 0;
        private const int DEFAULT_SIZE = 1024;
        private const string BACK_SLASH = "\\";
        private const string NSOFTWARE_SFTP_LICENSE = "YOUR_NSOFTWARE_RUNTIME_LICENSE";
        /// <summary>
        /// Prefix that is joined with the configured fingerprint and passed to sftp.Config to pin
        /// the expected server host key.
        /// </summary>
        private const string SSHACCEPTSERVERHOSTKEY = "SSHAcceptServerHostKeyFingerprint=";
        private const string SSHACCEPTANYSERVERHOSTKEY = "SSHAcceptAnyServerHostKey=true";
        /// <summary>
        /// Shared by every instance, because it is static; each Sftp built in ThresholdChecks is
        /// constructed with this container.
        /// </summary>
        private static IContainer components = new Container();
        #endregion

        #region Properties
        /// <summary>
        /// Recreated on every ThresholdChecks call and disposed at the end of
        /// InitializeSftpProcessing, so it cannot be used once that method returns.
        /// </summary>
        Sftp sftp;
        RenreTroAES renretroAES;
        /// <summary>
        /// Copied from the record in SetAuthenticationMode and read later by
        /// sftp_OnSSHServerAuthentication while logon is in progress.
        /// </summary>
        private bool acceptAnyServerHostKey;
        /// <summary>
        /// Assigned only after InitializeSftpProcessing succeeds; GetActualValue, SingleCheck,
        /// MultiCheck and GetOptionalDetails all read it, so they depend on that order.
        /// </summary>
        private SFTPMonitor monitor { get; set; }
        public List<Issue> Issues { get; set; }
        private string server { get; set; }

        #endregion

        #region Constuctor
        public SFTPHelper()
        {
            renretroAES = new RenreTroAES();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Setting authentication based on the SftpAuthentication Mode
        /// </summary>
        /// <param name="monitoringSFTP"></param>
        private void SetAuthenticationMode(MonitoringSFTP monitoringSFTP)
        {
            try
            {
                // Stored before any handler is attached, because the server-authentication handler
                // reads this field rather than the record.
                acceptAnyServerHostKey = monitoringSFTP.AcceptAnySSHserverHostKey;
                sftp.SSHHost = monitoringSFTP.ServerAddress;
                // The port is applied only when it lies in 1..65535; a value of 0 or one that is
                // out of range leaves the component's existing SSHPort unchanged.
                if (monitoringSFTP.SftpPort > 0 && monitoringSFTP.SftpPort <= 65535)
                {
                    sftp.SSHPort = monitoringSFTP.SftpPort;
                }

                sftp.SSHUser = monitoringSFTP.SftpUser;
                // Exact, case-sensitive string match; an unrecognised mode sets no auth mode, no
                // host-key config and no server-authentication handler.
                switch (monitoringSFTP.ClientAuthenticationMode)
                {
                    case "Password":
                        SetPasswordAuthentication(monitoringSFTP);
                        break;
                    case "PublicKeyAuthentication":
                        SetPublicKeyAuthentication(monitoringSFTP);
                        break;
                    case "Multi Factor":
                        SetMultiFactorAuthentication(monitoringSFTP);
                        break;
                    case "Keyboard-Interactive":
                        SetKeyboardInterActiveAuthentication(monitoringSFTP);
                        break;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Set Firewall Settings
        /// </summary>
        /// <param name="monitoringSFTP"></param>
        /// <param name="proxySettings"></param>
        private void SetFirewallSettings(MonitoringSFTP monitoringSFTP, GatewayProxy proxySettings)
        {
            // Defaults apply when no proxy source supplies values; port 1080 is used unless a
            // proxy overrides it.
            string FirewallUsername = string.Empty;
            string FirewallPassword = string.Empty;
            int FirewallPort = 1080;
            string FirewallAddress = string.Empty;
            // A gateway proxy takes precedence over the per-monitor proxy fields. When
            // UseGatewayProxy is set but proxySettings is null, every value stays empty, so no
            // firewall host is applied below.
            if (monitoringSFTP.UseGatewayProxy)
            {
                if (proxySettings != null)
                {
                    FirewallPassword = proxySettings.password;
                    FirewallPort = proxySettings.port;
                    FirewallAddress = proxySettings.server;
                    FirewallUsername = proxySettings.userName;
                }
            }
            else if (!string.IsNullOrEmpty(monitoringSFTP.ProxyAddress))
            {
                FirewallUsername = monitoringSFTP.ProxyUser;
                if (!string.IsNullOrWhiteSpace(monitoringSFTP.ProxyPassword))
                {
                    // The proxy password goes through renretroAES.DecryptString only when it is
                    // non-blank; otherwise the password stays empty and no credentials are applied
                    // later.
                    FirewallPassword = renretroAES.DecryptString(monitoringSFTP.ProxyPassword);
                }
                FirewallPort = monitoringSFTP.ProxyPort;
                FirewallAddress = monitoringSFTP.ProxyAddress;
            }

            // ProxyType is matched by its string form. "None" still chooses ftTunnel when a
            // username is present, and an unmatched value leaves FirewallType as it was.
            switch (Convert.ToString(monitoringSFTP.ProxyType))
            {
                case "None":
                    sftp.Firewall.FirewallType = string.IsNullOrEmpty(FirewallUsername) ?
                                                nsoftware.RaldaRix.FirewallTypes.ftNone : nsoftware.RaldaRix.FirewallTypes.ftTunnel;
                    break;
                case "Http":
                    sftp.Firewall.FirewallType = nsoftware.RaldaRix.FirewallTypes.ftTunnel;
                    break;
                case "Socks_4":
                    sftp.Firewall.FirewallType = nsoftware.RaldaRix.FirewallTypes.ftSocks4;
                    break;
                case "Socks_5":
                    sftp.Firewall.FirewallType = nsoftware.RaldaRix.FirewallTypes.ftSocks5;
                    break;
            }

            // Host and port are set only when an address is known. Credentials are set only when
            // both the username and the password are non-empty.
            if (!string.IsNullOrEmpty(FirewallAddress))
            {
                sftp.Firewall.Host = FirewallAddress;
                sftp.Firewall.Port = FirewallPort;
                if (!string.IsNullOrEmpty(FirewallUsername) && !string.IsNullOrEmpty(FirewallPassword))
                {
                    sftp.Firewall.User = FirewallUsername;
                    sftp.Firewall.Password = FirewallPassword;
                }
            }
        }

        /// <summary>
        /// Setting Client authentication based on username and password
        /// </summary>
        /// <param name="monitoringSFTP"></param>
        private void SetPasswordAuthentication(MonitoringSFTP monitoringSFTP)
        {
            // Sets the password auth mode; the password itself is applied only when the stored
            // value is non-blank.
            sftp.SSHAuthMode = SftpSSHAuthModes.amPassword;
            if (!string.IsNullOrWhiteSpace(monitoringSFTP.SftpPassword))
            {
                sftp.SSHPassword = renretroAES.DecryptString(monitoringSFTP.SftpPassword);
                // The keyboard-interactive handler answers every prompt with the same value passed
                // through DecryptString, so a server that asks for the password through prompts
                // still receives it.
                sftp.OnSSHKeyboardInteractive += (sender, e) => e.Response = renretroAES.DecryptString(monitoringSFTP.SftpPassword);
            }
            // The handler only forces acceptance when acceptAnyServerHostKey is true; otherwise
            // the fingerprint passed to Config below governs the host-key check.
            sftp.OnSSHServerAuthentication += sftp_OnSSHServerAuthentication;

            if (monitoringSFTP.AcceptAnySSHserverHostKey)
            {
                sftp.Config(SSHACCEPTANYSERVERHOSTKEY);
            }
            else
            {
                sftp.Config(SSHACCEPTSERVERHOSTKEY + monitoringSFTP.SSHServerHostKeyFingerPrint);
            }
        }

        /// <summary>
        /// Setting Public Key Authentication using private key based on the certificate
        /// </summary>
        /// <param name="monitoringSFTP"></param>
        private void SetPublicKeyAuthentication(MonitoringSFTP monitoringSFTP)
        {
            // Null when the stored value is blank, so the certificate below is opened with no
            // password.
            string privateKeyPassword = string.IsNullOrWhiteSpace(monitoringSFTP.PrivateKeyPassword) ? null : renretroAES.DecryptString(monitoringSFTP.PrivateKeyPassword);

            if (monitoringSFTP.AcceptAnySSHserverHostKey)
            {
                sftp.Config(SSHACCEPTANYSERVERHOSTKEY);
            }
            else
            {
                sftp.Config(SSHACCEPTSERVERHOSTKEY + monitoringSFTP.SSHServerHostKeyFingerPrint);
            }
            // PrivateKey is given to the component as a PFX file store, together with the password
            // from above.
            sftp.SSHCert = new Certificate(CertStoreTypes.cstPFXFile, monitoringSFTP.PrivateKey, privateKeyPassword, "*");
            sftp.SSHAuthMode = SftpSSHAuthModes.amPublicKey;

            if (!string.IsNullOrEmpty(monitoringSFTP.SSHServerHostKeyFingerPrint))
            {
                sftp.Config(SSHACCEPTSERVERHOSTKEY + monitoringSFTP.SSHServerHostKeyFingerPrint);
            }
            sftp.OnSSHServerAuthentication += sftp_OnSSHServerAuthentication;
        }

        /// <summary>
        /// Setting Multi Factor Authentication using private key based on the certificate
        /// </summary>
        /// <param name="monitoringSFTP"></param>
        private void SetMultiFactorAuthentication(MonitoringSFTP monitoringSFTP)
        {
            // Same password handling for the private key as in SetPublicKeyAuthentication.
            string privateKeyPassword = string.IsNullOrWhiteSpace(monitoringSFTP.PrivateKeyPassword) ? null : renretroAES.DecryptString(monitoringSFTP.PrivateKeyPassword);
            if (monitoringSFTP.AcceptAnySSHserverHostKey)
            {
                sftp.Config(SSHACCEPTANYSERVERHOSTKEY);
            }
            else
            {
                sftp.Config(SSHACCEPTSERVERHOSTKEY + monitoringSFTP.SSHServerHostKeyFingerPrint);
            }
            // Sets both the SSH password and the certificate before selecting amMultiFactor;
            // SftpPassword is passed to DecryptString here without a blank check.
            sftp.SSHPassword = renretroAES.DecryptString(monitoringSFTP.SftpPassword);
            sftp.SSHCert = new Certificate(CertStoreTypes.cstPFXFile, monitoringSFTP.PrivateKey, privateKeyPassword, "*");
            sftp.SSHAuthMode = SftpSSHAuthModes.amMultiFactor;
            if (!string.IsNullOrEmpty(monitoringSFTP.SSHServerHostKeyFingerPrint))
            {
                sftp.Config(SSHACCEPTSERVERHOSTKEY + monitoringSFTP.SSHServerHostKeyFingerPrint);
            }
            sftp.OnSSHServerAuthentication += sftp_OnSSHServerAuthentication;
        }

        /// <summary>
        /// Setting KeyboardInterActive authentication based on the Server Host finger print and Password
        /// </summary>
        /// <param name="monitoringSFTP"></param>
        private void SetKeyboardInterActiveAuthentication(MonitoringSFTP monitoringSFTP)
        {
            if (monitoringSFTP.AcceptAnySSHserverHostKey)
            {
                sftp.Config(SSHACCEPTANYSERVERHOSTKEY);
            }
            else
            {
                sftp.Config(SSHACCEPTSERVERHOSTKEY + monitoringSFTP.SSHServerHostKeyFingerPrint);
            }
            if (!string.IsNullOrEmpty(monitoringSFTP.SSHServerHostKeyFingerPrint))
            {
                sftp.Config(SSHACCEPTSERVERHOSTKEY + monitoringSFTP.SSHServerHostKeyFingerPrint);
            }
            // The keyboard-interactive handler answers every server prompt with the stored SFTP
            // password after it goes through DecryptString.
            sftp.SSHAuthMode = SftpSSHAuthModes.amKeyboardInteractive;
            sftp.OnSSHKeyboardInteractive += (sender, e) => e.Response = renretroAES.DecryptString(monitoringSFTP.SftpPassword);
            sftp.OnSSHServerAuthentication += sftp_OnSSHServerAuthentication;
        }
        /// <summary>
        /// Sets e.Accept to true only when any host key is allowed; otherwise it leaves e.Accept as
        /// the component set it.
        /// </summary>
        private void sftp_OnSSHServerAuthentication(object sender, SftpSSHServerAuthenticationEventArgs e)
        {
            if (acceptAnyServerHostKey)
            {
                e.Accept = true;
            }
        }

        /// <summary>
        /// To Check Whether Given Host Name , Username and Password are Valid or Not.
        /// </summary>
        /// <param name="monitoringSFTP"></param>
        private bool IsValidCredentials(MonitoringSFTP monitoringSFTP)
        {
            // Uses the host and port already set by SetAuthenticationMode. Any logon exception
            // propagates to the catch block in InitializeSftpProcessing.
            try
            {
                sftp.SSHLogon(monitoringSFTP.ServerAddress, sftp.SSHPort);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // The result is the component's Connected state after logon.
            return sftp.Connected;
        }

        private void GetFileCountAndSize(MonitoringSFTP monitoringSFTP)
        {
            string[] wildCard;
            long DirectorySize = 0;
            var FileCount = 0;
            DirEntryList DirectoryEntryDetails;
            string FileMask = string.Empty;

            // Normalises the folder path, e.g. "data/in/" or "/data/in" both become "/data/in/".
            // An empty FolderLocation leaves RemotePath unchanged.
            if (!string.IsNullOrEmpty(monitoringSFTP.FolderLocation))
            {
                string forwarSlash = monitoringSFTP.FolderLocation.TrimStart('/').
                                                                    TrimEnd('/');
                sftp.RemotePath ="/"+ forwarSlash + "/";
            }
            try
            {
                // A listing failure is recorded on the record and in Issues. Execution then
                // continues and reads DirList, and the IsOrphaned flag makes
                // InitializeSftpProcessing return false.
                sftp.ListDirectory();

            }
            catch (Exception exp)
            {
                monitoringSFTP.MonitorStatus = MonitorStatus.Warning;
                monitoringSFTP.MonitorErrorDetails = exp.Message;
                monitoringSFTP.IsOrphaned = true;
                FillIssues(exp.Message, monitoringSFTP.Name);
                DateTime ConvertedDatetime = DateTime.Now;
                LoggingHelper.Info(PluginName.SFTP, "Logging for the Artifact: " + monitoringSFTP.Name);
                LoggingHelper.Error(PluginName.SFTP, exp.Message);
                LoggingHelper.Info(PluginName.SFTP, string.Format("(UTC Converted) UTC Time: {0}", ConvertToUTCTime(ConvertedDatetime)));
            }

            // DirList is read whether or not the listing succeeded.
            DirectoryEntryDetails = sftp.DirList;
            // A blank mask, or one that ends with "%", skips counting, so FileCount stays 0; the
            // size below is still computed.
            if (!string.IsNullOrWhiteSpace(monitoringSFTP.FileMask) && !monitoringSFTP.FileMask.EndsWith("%"))
            {
                // The mask is split into name and extension. For example, "rep*.csv" gives
                // file_name "rep*", FileMask ".csv" and wildCard ["rep"], which takes the second
                // branch.
                var file_name = Path.GetFileNameWithoutExtension(monitoringSFTP.FileMask);
                FileMask = Path.GetExtension(monitoringSFTP.FileMask);
                wildCard = file_name.Split(new string[] { "*" }, StringSplitOptions.RemoveEmptyEntries);

                // A mask with no extension, e.g. "report", counts files whose names start with
                // that pattern; "report2024.log" matches because the regex is anchored only at the
                // start.
                if (wildCard.Length != 0 && string.IsNullOrEmpty(FileMask))
                {
                    FileCount = DirectoryEntryDetails.Count(q => !q.IsDir && MatchesNamePattern(q.FileName, file_name));
                }
                else if (wildCard.Length != 0 && !string.IsNullOrEmpty(wildCard[0]) && !string.IsNullOrEmpty(FileMask) && FileMask != ".*")
                {
                    FileCount = DirectoryEntryDetails.Count(q => !q.IsDir && MatchesNamePattern(q.FileName, file_name) && q.FileName.EndsWith(FileMask, StringComparison.InvariantCultureIgnoreCase));
                }
                else if (wildCard.Length != 0 && FileMask.EndsWith(".*"))
                {
                    FileCount = DirectoryEntryDetails.Count(q => !q.IsDir && MatchesNamePattern(q.FileName, file_name));
                }
                else if (wildCard.Length == 0 && FileMask != ".*")
                {
                    FileCount = DirectoryEntryDetails.Count(q => !q.IsDir && q.FileName.EndsWith(FileMask, StringComparison.InvariantCultureIgnoreCase));
                }
                else if (wildCard.Length == 0 && FileMask.EndsWith("*"))
                {
                    FileCount = DirectoryEntryDetails.Count(q => !q.IsDir && q.FileName.EndsWith(string.Empty));
                }
            }
            // The size sums FileSize over every listed entry, including directories and entries
            // that do not match the mask.
            DirectorySize = DirectoryEntryDetails.Sum(f => f.FileSize);

            monitoringSFTP.FileCount = FileCount;
            monitoringSFTP.DirectorySize = DirectorySize;
            // FolderSize holds the SizeSuffix text form of the byte total, while DirectorySize
            // keeps the raw number used by the thresholds.
            monitoringSFTP.FolderSize = DirectorySize.SizeSuffix();
        }

        /// <summary>
        /// Escapes the pattern and then turns each escaped "*" back into ".*". For example, "rep*"
        /// becomes "^rep.*", which matches "report.csv" but not "Report.csv", because the match is
        /// case-sensitive and open at the end.
        /// </summary>
        private static bool MatchesNamePattern(string fileName, string pattern)
        {
            return Regex.IsMatch(fileName, "^" + Regex.Escape(pattern).Replace("\\*", ".*"));
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Threshold Check Based On their Conditions
        /// </summary>
        /// <param name="monitoringSFTP"></param>
        public void ThresholdChecks(MonitoringSFTP monitoringSFTP, GatewayProxy proxySettings)
        {
            // Resets the error and orphan state so that a failure from an earlier run does not
            // carry over into this one.
            monitoringSFTP.MonitorErrorDetails = null;
            monitoringSFTP.IsOrphaned = false;

            this.sftp = new Sftp(components);

            // A false result means logon, listing or setup failed, or the component was not
            // connected. No threshold is evaluated, and the status remains whatever the failure
            // path set.
            if (InitializeSftpProcessing(monitoringSFTP, proxySettings))  // Checking whether credential is Valid.
            {
                monitor = monitoringSFTP;

                // An empty condition list throws after the connection has already been closed, and
                // the exception propagates to the caller.
                if (monitoringSFTP.ThresholdConditions.Count > 0)
                {
                    MonitorStatus monitorResult = MonitorStatus.Healthy;
                    // Folds the threshold statuses: Critical is never replaced once reached, while
                    // any other non-healthy status is overwritten by a later one. For example,
                    // Warning, Critical, Warning gives Critical.
                    foreach (SFTPMonitorThresholdCondition threshold in monitoringSFTP.ThresholdConditions) //Checking for all the threshold available for the folder.
                    {
                        ThresholdCheck(threshold);
                        if (threshold.monitorStatus != MonitorStatus.Healthy && monitorResult != MonitorStatus.Critical)
                        {
                            monitorResult = threshold.monitorStatus;
                        }
                    }
                    monitoringSFTP.MonitorStatus = monitorResult;
                    monitoringSFTP.LastRun = DateTime.Now;
                }
                else
                {
                    throw new Exception("There is no Threshold condition configured for monitoring the " + monitoringSFTP.Name);
                }
            }

        }

        /// <summary>
        /// Converts local time to UTC and then drops the millisecond and second components. For
        /// example, local 10:15:42.250 becomes the UTC value at minute precision, ending in :00.
        /// </summary>
        public static DateTime ConvertToUTCTime(DateTime dt)
        {
            DateTime ConvertedDatetime = TimeZoneInfo.ConvertTimeToUtc(dt, TimeZoneInfo.Local);
            ConvertedDatetime = ConvertedDatetime.Subtract(new TimeSpan(0, 0, 0, 0, ConvertedDatetime.Millisecond));
            ConvertedDatetime = ConvertedDatetime.Subtract(new TimeSpan(0, 0, 0, ConvertedDatetime.Second));
            return ConvertedDatetime;
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Order matters: the runtime license and timeout are set first, then authentication and
        /// firewall settings, all before SSHLogon in IsValidCredentials.
        /// </summary>
        private bool InitializeSftpProcessing(MonitoringSFTP monitoringSFTP, GatewayProxy proxySettings)
        {
            try
            {
                this.sftp.RuntimeLicense = NSOFTWARE_SFTP_LICENSE;
                this.sftp.Timeout = monitoringSFTP.ConnectionTimeOut;
                SetAuthenticationMode(monitoringSFTP);
                SetFirewallSettings(monitoringSFTP, proxySettings);
                if (IsValidCredentials(monitoringSFTP))
                {
                    GetFileCountAndSize(monitoringSFTP);
                    // Returns false when GetFileCountAndSize marked the record orphaned after a
                    // listing failure.
                    return !monitoringSFTP.IsOrphaned;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception from setup, logon or listing is turned into a Warning status, an
                // orphaned flag, an Error issue and log entries, and is not rethrown.
                monitoringSFTP.MonitorStatus = MonitorStatus.Warning;
                monitoringSFTP.MonitorErrorDetails = ex.Message;
                monitoringSFTP.IsOrphaned = true;
                FillIssues(ex.Message, monitoringSFTP.Name);
                DateTime ConvertedDatetime = DateTime.Now;
                LoggingHelper.Info(PluginName.SFTP, "Logging for the Artifact: " + monitoringSFTP.Name);
                LoggingHelper.Error(PluginName.SFTP, ex.Message);
                LoggingHelper.Info(PluginName.SFTP, string.Format("(UTC Converted) UTC Time: {0}", ConvertToUTCTime(ConvertedDatetime)));
            }
            finally
            {
                // Runs on success as well, so the session is closed and the component disposed
                // before any threshold is evaluated; thresholds use only the cached FileCount and
                // DirectorySize.
                sftp.SSHLogoff();
                sftp.Dispose();
            }
            return false;
        }

        /// <summary>
        /// Check For Threshold Conditions
        /// </summary>
        /// <param name="threshold"></param>
        private void ThresholdCheck(SFTPMonitorThresholdCondition threshold)
        {
            // A threshold with additional conditions is combined into one boolean expression;
            // otherwise it is tested alone.
            if (threshold.additionalCondition.Count > 0)
            {
                MultiCheck(threshold);
            }
            else
            {
                SingleCheck(threshold);
            }
        }
        private void SingleCheck(SFTPMonitorThresholdCondition threshold)
        {
            // A true result means the condition is met, which produces an issue whose status
            // follows IssueType; a false result marks the threshold Healthy.
            if (ConditionCheck(threshold))
            {
                threshold.monitorStatus = GetMonitorStatus(threshold.IssueType);
                threshold.ArtifactName = monitor.Name;
                threshold.IssueDescription = GetThresholdDesc(threshold);
                threshold.OptionalDetails = GetOptionalDetails();
            }
            else
            {
                threshold.monitorStatus = MonitorStatus.Healthy;
                threshold.ArtifactName = monitor.Name;
                threshold.IssueDescription = MonitorStatus.Healthy.ToString();
                threshold.OptionalDetails = GetOptionalDetails();
            }
            FillIssues(threshold);
        }
        private void MultiCheck(SFTPMonitorThresholdCondition threshold)
        {
            // Builds a textual boolean expression from the results, e.g. primary True, operation
            // and, then additional results False (joined by or) and True, gives "True and False or
            // True".
            string concat = string.Empty;
            concat = ConditionCheck(threshold).ToString();
            concat += " " + threshold.operation.ToString().ToLower();
            DataRow row;
            for (int i = 0; i < threshold.additionalCondition.Count; i++)
            {
                bool result = ConditionCheck(threshold.additionalCondition[i]);
                concat += " " + result.ToString();
                // The last additional condition's operation is not appended, so the expression
                // never ends with a dangling operator.
                if (threshold.additionalCondition.Count != i + 1)
                {
                    concat += " " + threshold.additionalCondition[i].operation.ToString().ToLower();
                }
                if (result)
                {
                    // Every additional condition inherits the parent's IssueType, whatever its own
                    // result.
                    threshold.additionalCondition[i].IssueType = threshold.IssueType;
                    threshold.additionalCondition[i].ArtifactName = monitor.Name;
                    threshold.additionalCondition[i].IssueDescription = GetThresholdDesc(threshold.additionalCondition[i]);
                    threshold.additionalCondition[i].OptionalDetails = GetOptionalDetails();
                }
                else
                {
                    threshold.additionalCondition[i].IssueType = threshold.IssueType;
                    threshold.additionalCondition[i].ArtifactName = monitor.Name;
                    threshold.additionalCondition[i].IssueDescription = MonitorStatus.Healthy.ToString();
                    threshold.additionalCondition[i].OptionalDetails = GetOptionalDetails();
                }
            }

            // A single unnamed bool column whose Expression is the built string; adding a row
            // makes DataTable evaluate it, and row[0] holds the combined result.
            DataTable dt = new DataTable
            {
                Columns = { { string.Empty, typeof(bool) } }
            };
            dt.Columns[0].Expression = concat;
            row = dt.NewRow();
            dt.Rows.Add(row);
            if ((bool)row[0])
            {
                threshold.monitorStatus = GetMonitorStatus(threshold.IssueType);
                threshold.ArtifactName = monitor.Name;
                threshold.IssueDescription = GetThresholdDesc(threshold);
                threshold.OptionalDetails = GetOptionalDetails();
            }
            else
            {
                threshold.monitorStatus = MonitorStatus.Healthy;
                threshold.ArtifactName = monitor.Name;
                threshold.IssueDescription = MonitorStatus.Healthy.ToString();
                threshold.OptionalDetails = GetOptionalDetails();
            }
            FillIssues(threshold);
        }

        /// <summary>
        /// A true result means the threshold condition holds for the current metric value.
        /// </summary>
        private bool ConditionCheck(SFTPMonitorThresholdCondition threshold)
        {
            bool actualResult = false;
            double expectedLo = 0, expectedHi = 0, expected = 0;
            // Single-value operators parse expectedValue as one number, and a failed parse leaves
            // 0. Range operators need a "-"; without one, both bounds stay 0. For example, "10-20"
            // gives lo 10 and hi 20, while "-5-10" splits into "", "5", "10", giving lo 0 and hi
            // 5.
            if (threshold.thresholdOperator != SFTPMonitorThresholdOperator.IsBetween && threshold.thresholdOperator != SFTPMonitorThresholdOperator.IsNotBetween)
            {
                double.TryParse(threshold.expectedValue, out expected);
            }
            else if (threshold.expectedValue.Contains(VALUE_SPLIT_CHAR.ToString()))
            {
                var splitValue = threshold.expectedValue.Split(VALUE_SPLIT_CHAR);
                double.TryParse(splitValue[0], out expectedLo);
                double.TryParse(splitValue[1], out expectedHi);
            }
            var actualvalue = GetActualValue(threshold.metric, threshold.SizeSuffix);
            // The actual value is stored as text for the issue description that is built later.
            threshold.actualValue = actualvalue.ToString();
            switch (threshold.thresholdOperator)
            {
                case SFTPMonitorThresholdOperator.IsEqual:
                    actualResult = actualvalue == expected;
                    break;
                case SFTPMonitorThresholdOperator.IsNotEqual:
                    actualResult = actualvalue != expected;
                    break;
                case SFTPMonitorThresholdOperator.IsGreaterThan:
                    actualResult = actualvalue > expected;
                    break;
                case SFTPMonitorThresholdOperator.IsGreaterThanEqual:
                    actualResult = actualvalue >= expected;
                    break;
                case SFTPMonitorThresholdOperator.IsLessThan:
                    actualResult = actualvalue < expected;
                    break;
                case SFTPMonitorThresholdOperator.IsLessThanEqual:
                    actualResult = actualvalue <= expected;
                    break;
                case SFTPMonitorThresholdOperator.IsBetween:
                    // Both bounds are exclusive: with "10-20", a value of 10 or 20 is not between.
                    actualResult = (actualvalue > expectedLo && actualvalue < expectedHi);
                    break;
                case SFTPMonitorThresholdOperator.IsNotBetween:
                    // This is the exact complement of IsBetween, so a value of 10 with "10-20"
                    // counts as not between.
                    actualResult = !(actualvalue > expectedLo) || !(actualvalue < expectedHi);
                    break;
            }
            return actualResult;

        }
        /// <summary>
        /// Uses the same parsing and comparison rules as the overload for the main condition, so
        /// changes to one must be mirrored in the other.
        /// </summary>
        private bool ConditionCheck(SFTPMonitorAdditionalThresholdCondition threshold)
        {
            bool actualResult = false;
            double expectedLo = 0, expectedHi = 0, expected = 0;
            if (threshold.thresholdOperator != SFTPMonitorThresholdOperator.IsBetween && threshold.thresholdOperator != SFTPMonitorThresholdOperator.IsNotBetween)
            {
                double.TryParse(threshold.expectedValue, out expected);
            }
            else if (threshold.expectedValue.Contains(VALUE_SPLIT_CHAR.ToString()))
            {
                var splitValue = threshold.expectedValue.Split(VALUE_SPLIT_CHAR);
                double.TryParse(splitValue[0], out expectedLo);
                double.TryParse(splitValue[1], out expectedHi);
            }
            var actualvalue = GetActualValue(threshold.metric, threshold.SizeSuffix);
            threshold.actualValue = actualvalue.ToString();
            switch (threshold.thresholdOperator)
            {
                case SFTPMonitorThresholdOperator.IsEqual:
                    actualResult = actualvalue == expected;
                    break;
                case SFTPMonitorThresholdOperator.IsNotEqual:
                    actualResult = actualvalue != expected;
                    break;
                case SFTPMonitorThresholdOperator.IsGreaterThan:
                    actualResult = actualvalue > expected;
                    break;
                case SFTPMonitorThresholdOperator.IsGreaterThanEqual:
                    actualResult = actualvalue >= expected;
                    break;
                case SFTPMonitorThresholdOperator.IsLessThan:
                    actualResult = actualvalue < expected;
                    break;
                case SFTPMonitorThresholdOperator.IsLessThanEqual:
                    actualResult = actualvalue <= expected;
                    break;
                case SFTPMonitorThresholdOperator.IsBetween:
                    actualResult = (actualvalue > expectedLo && actualvalue < expectedHi);
                    break;
                case SFTPMonitorThresholdOperator.IsNotBetween:
                    actualResult = !(actualvalue > expectedLo) || !(actualvalue < expectedHi);
                    break;
            }
            return actualResult;
        }

        /// <summary>
        /// FileCount ignores sizeSuffix. DirectorySize is converted from bytes by
        /// convertbytetoUnits into the condition's unit. Any other metric yields 0.
        /// </summary>
        private double GetActualValue(SFTPMonitorThresholdMetric value, DirectorySizeSuffix sizeSuffix)
        {
            switch (value)
            {
                case SFTPMonitorThresholdMetric.FileCount:
                    return this.monitor.FileCount;
                case SFTPMonitorThresholdMetric.DirectorySize:
                    return this.monitor.DirectorySize.convertbytetoUnits(sizeSuffix);
            }
            return 0;
        }

        /// <summary>
        /// Maps IssueType to a status. An unmatched type gives Unknown, and Normal gives Healthy,
        /// so a met Normal condition adds no issue.
        /// </summary>
        private MonitorStatus GetMonitorStatus(IssueType type)
        {
            var monitorStatus = MonitorStatus.Unknown;
            switch (type)
            {
                case IssueType.Normal:
                    monitorStatus = MonitorStatus.Healthy;
                    break;
                case IssueType.Warning:
                    monitorStatus = MonitorStatus.Warning;
                    break;
                case IssueType.Error:
                    monitorStatus = MonitorStatus.Critical;
                    break;
            }
            return monitorStatus;
        }

        /// <summary>
        /// Produces text such as "Inbox - &lt;metric&gt;(12) is &lt;operator&gt; to expected value
        /// 10", where the metric and operator words come from Description(); size conditions also
        /// append the unit.
        /// </summary>
        private string GetThresholdDesc(SFTPMonitorThresholdCondition threshold)
        {
            if (threshold.metric == SFTPMonitorThresholdMetric.DirectorySize)
            {
                return threshold.ArtifactName + " - " + threshold.metric.Description() + "(" + threshold.actualValue + ") is " + threshold.thresholdOperator.Description() + " to expected value " + threshold.expectedValue + " " + threshold.SizeSuffix;
            }
            else
            {
                return threshold.ArtifactName + " - " + threshold.metric.Description() + "(" + threshold.actualValue + ") is " + threshold.thresholdOperator.Description() + " to expected value " + threshold.expectedValue;
            }
        }

        private string GetThresholdDesc(SFTPMonitorAdditionalThresholdCondition threshold)
        {
            if (threshold.metric == SFTPMonitorThresholdMetric.DirectorySize)
            {
                return threshold.ArtifactName + " - " + threshold.metric.Description() + "(" + threshold.actualValue + ") is " + threshold.thresholdOperator.Description() + " to expected value " + threshold.expectedValue + " " + threshold.SizeSuffix;
            }
            else
            {
                return threshold.ArtifactName + " - " + threshold.metric.Description() + "(" + threshold.actualValue + ") is " + threshold.thresholdOperator.Description() + " to expected value " + threshold.expectedValue;
            }
        }
        private string GetOptionalDetails()
        {
            // Combines the monitor name with the server field into the details attached to each
            // threshold.
            return "SFTP: monitor - " + monitor.Name + " Machine - " + server;
        }
        /// <summary>
        /// Healthy thresholds add nothing. A combined threshold becomes one new Issue whose
        /// description joins the parent text, each additional condition's text (which is "Healthy"
        /// when that condition was false) and the operations between them. A single threshold is
        /// added as itself.
        /// </summary>
        private void FillIssues(SFTPMonitorThresholdCondition threshold)
        {
            if (Issues == null)
            {
                Issues = new List<Issue>();
            }
            if (threshold.monitorStatus == MonitorStatus.Healthy) return;
            if (threshold.additionalCondition.Count > 0)
            {
                Issue issue = new Issue
                {
                    ArtifactName = threshold.ArtifactName,
                    OptionalDetails = threshold.OptionalDetails,
                    IssueType = threshold.IssueType,
                    IssueDescription = threshold.IssueDescription
                };
                issue.IssueDescription += " " + threshold.operation.ToString();
                for (int i = 0; i < threshold.additionalCondition.Count; i++)
                {
                    issue.IssueDescription += " " + threshold.additionalCondition[i].IssueDescription.ToString();
                    if (threshold.additionalCondition.Count != i + 1)
                    {
                        issue.IssueDescription += " " + threshold.additionalCondition[i].operation.ToString();
                    }
                }
                Issues.Add(issue);
            }
            else
            {
                Issues.Add(threshold);
            }
        }

        /// <summary>
        /// A blank message adds nothing; otherwise the description reads as the artifact name
        /// followed by " -" and the message, with type Error.
        /// </summary>
        private void FillIssues(string errorMessage, string artifactName)
        {
            if (Issues == null)
            {
                Issues = new List<Issue>();
            }
            if (string.IsNullOrWhiteSpace(errorMessage)) return;
            Issues.Add(new Issue()
            {
                ArtifactName = artifactName,
                IssueDescription = artifactName + " -" + errorMessage,
                IssueType = IssueType.Error
            });
        }

        /// <summary>
        /// Clears RemoteFile and resets the component, so it needs a live sftp instance that has
        /// not been disposed.
        /// </summary>
        private void ClearSFTP()
        {
            sftp.RemoteFile = string.Empty;
            sftp.Reset();
        }
        #endregion
    }
}
