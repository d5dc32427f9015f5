/*
 * Checks the file, FTP and SFTP folder monitors by file count and folder size. Each test builds
 * one location whose conditions are in a fixed order, since the results are read back by index.
 * The file and FTP tests serialize the list to JSON, let the plug-in check it, and deserialize the
 * returned copy, which carries the status, the file count and each condition's actual value. One
 * FTP test instead saves the configuration and checks the saved string. The SFTP tests call
 * SFTPHelper.ThresholdChecks, which fills the same fields on the location object itself and
 * gathers issues on the helper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Folder.File;
using SELVETRO.Plugin.Folder.File.Common.EntityObjects;
using SELVETRO.Plugin.Folder.FTP;
using SELVETRO.Plugin.Folder.FTP.Common.EntityObjects;
using SELVETRO.Plugin.Folder.SFTP;
using SELVETRO.Plugin.Folder.SFTP.Common.EntityObjects;
using Xunit;
using static RenreTro.Tests.Product;
using FileSizeSuffix = SELVETRO.Plugin.Folder.File.Common.EntityObjects.DirectorySizeSuffix;
using FtpSizeSuffix = SELVETRO.Plugin.Folder.FTP.Common.EntityObjects.DirectorySizeSuffix;
using SftpSizeSuffix = SELVETRO.Plugin.Folder.SFTP.Common.EntityObjects.DirectorySizeSuffix;

namespace RenreTro.Tests
{
    // The folder plug-ins' status checks first read their polling interval from the product database, so most of these
    // tests run the checks through GetSerializedMonitorConfig, which the configuration screen calls and which needs no database.
    // FTP and SFTP read the servers tests/RenreTro.Tests/servers.sh starts (folder inbox: a1-a3.txt of 1 KB each, b.log of 2 KB).
    public class PluginFolderTests
    {
        /// <summary>
        /// The SFTP tests address the inbox by an absolute path under this directory, whereas the
        /// FTP tests name it relative, as inbox.
        /// </summary>
        private const string ServersDirectory = "/tmp/renretro-servers";

        // A folder the test makes: three *.txt files are more than the 2 allowed (Error, so Critical); the folder's 5 KB are not over 10 KB.
        [Fact]
        public void FileChecksFileCountAndFolderSize()
        {
            // A new folder under the temp path on each run, removed with its contents in the
            // finally block.
            var folder = Path.Combine(Path.GetTempPath(), "renretro-file-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // Three 1024-byte *.txt files and one 2048-byte log: 3 files match the mask, and
                // the folder holds 3 × 1024 + 2048 = 5120 bytes, which is 5 KB.
                for (int i = 1; i <= 3; i++)
                {
                    System.IO.File.WriteAllBytes(Path.Combine(folder, "a" + i + ".txt"), new byte[1024]);
                }
                System.IO.File.WriteAllBytes(Path.Combine(folder, "b.log"), new byte[2048]);
                var config = new FileMonitoringProcessList
                {
                    new FileMonitoringProcess
                    {
                        Id = Guid.NewGuid(), Name = "Inbox", FolderLocation = folder, FileMask = "*.txt", CanMonitor = true,
                        ThresholdConditions = new FileMonitorThresholdConditions
                        {
                            new FileMonitorThresholdCondition
                            {
                                // Condition 0: more than 2 files is an Error. Condition 1: more
                                // than 10 KB is a Warning.
                                Id = Guid.NewGuid(), Metric = FileMonitorThresholdMetric.FileCount, ThresholdOperator = FileMonitorThresholdOperator.IsGreaterThan,
                                ExpectedValue = "2", IssueType = IssueType.Error, AdditionalCondition = new FileMonitorAdditionalThresholdConditions()
                            },
                            new FileMonitorThresholdCondition
                            {
                                Id = Guid.NewGuid(), Metric = FileMonitorThresholdMetric.DirectorySize, ThresholdOperator = FileMonitorThresholdOperator.IsGreaterThan,
                                ExpectedValue = "10", sizeSuffix = FileSizeSuffix.KB, IssueType = IssueType.Warning, AdditionalCondition = new FileMonitorAdditionalThresholdConditions()
                            }
                        }
                    }
                };

                IB360MonitorPlugin plugin = new FileMonitoring();
                MonitorStatus status;
                // Returns the checked configuration in the format asked for, here JSON, and the
                // overall status through the out parameter.
                var result = plugin.GetSerializedMonitorConfig(PluginEnvironment, MonitorConfigSerializer.Serialize(config, PluginDataFormat.Json),
                    MonitorGroupType.FileLocation, "Folders", "File", out status, PluginDataFormat.Json, null);

                // 3 > 2 breaches the Error condition, so the location is Critical; 5 KB is under
                // 10, so the Warning condition stays Healthy.
                Assert.Equal(MonitorStatus.Critical, status);
                var checkedFolder = Assert.Single(MonitorConfigSerializer.Deserialize<FileMonitoringProcessList>(result));
                // The folder exists, so it is not orphaned.
                Assert.False(checkedFolder.IsOrphaned);
                Assert.Equal(3, checkedFolder.FileCount);
                Assert.Equal(MonitorStatus.Critical, checkedFolder.ThresholdConditions[0].monitorStatus);
                Assert.Equal(MonitorStatus.Healthy, checkedFolder.ThresholdConditions[1].monitorStatus);
                // The actual value is text in the condition's unit: 5120 bytes in KB give "5".
                // That is the whole folder, not only the 3 KB of masked files.
                Assert.Equal("5", checkedFolder.ThresholdConditions[1].ActualValue);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // vsftpd on 127.0.0.1:2121, anonymous: three *.txt files are more than the 2 allowed (Warning); the 5 KB listed are not over 10 KB.
        [Fact]
        public void FtpChecksFileCountAndFolderSize()
        {
            var config = new MonitoringFTPList
            {
                new MonitoringFTP
                {
                    // The same inbox contents as the file test, read over FTP with a timeout of
                    // 10.
                    Id = Guid.NewGuid(), name = "Inbox", FtpServer = "127.0.0.1", FtpPort = 2121, FolderLocation = "inbox", FileMask = "*.txt",
                    FirewallType = "None", ConnectionTimeOut = 10, CanMonitor = true,
                    ThresholdConditions = new FTPMonitorThresholdConditions
                    {
                        new FTPMonitorThresholdCondition
                        {
                            // The severities are swapped here: file count is the Warning and size
                            // the Error, so a Warning overall also shows the size was not
                            // breached.
                            Id = Guid.NewGuid(), Metric = FTPMonitorThresholdMetric.FileCount, ThresholdOperator = FTPMonitorThresholdOperator.IsGreaterThan,
                            ExpectedValue = "2", IssueType = IssueType.Warning, AdditionalCondition = new FTPMonitorAdditionalThresholdConditions()
                        },
                        new FTPMonitorThresholdCondition
                        {
                            Id = Guid.NewGuid(), Metric = FTPMonitorThresholdMetric.DirectorySize, ThresholdOperator = FTPMonitorThresholdOperator.IsGreaterThan,
                            ExpectedValue = "10", SizeSuffix = FtpSizeSuffix.KB, IssueType = IssueType.Error,
                            AdditionalCondition = new FTPMonitorAdditionalThresholdConditions()
                        }
                    }
                }
            };

            IB360MonitorPlugin plugin = new FTPMonitoring();
            MonitorStatus status;
            var result = plugin.GetSerializedMonitorConfig(PluginEnvironment, MonitorConfigSerializer.Serialize(config, PluginDataFormat.Json),
                MonitorGroupType.FileLocation, "Folders", "FTP", out status, PluginDataFormat.Json, null);

            var checkedFolder = Assert.Single(MonitorConfigSerializer.Deserialize<MonitoringFTPList>(result));
            // No error details were recorded for the location.
            Assert.Null(checkedFolder.MonitorErrorDetails);
            Assert.Equal(MonitorStatus.Warning, status);
            Assert.Equal(3, checkedFolder.FileCount);
            // 3 × 1 KB + 2 KB again give "5", counting b.log even though the mask is *.txt.
            Assert.Equal("5", checkedFolder.ThresholdConditions[1].ActualValue);
        }

        // A folder that is not on the server: changing into it answers the server's error, and the location is orphaned (a warning).
        [Fact]
        public void FtpReportsAMissingFolder()
        {
            var config = new MonitoringFTPList
            {
                new MonitoringFTP
                {
                    // A single condition, on a folder name the server does not have.
                    Id = Guid.NewGuid(), name = "Outbox", FtpServer = "127.0.0.1", FtpPort = 2121, FolderLocation = "no-such-folder", FileMask = "*.txt",
                    FirewallType = "None", ConnectionTimeOut = 10, CanMonitor = true,
                    ThresholdConditions = new FTPMonitorThresholdConditions
                    {
                        new FTPMonitorThresholdCondition
                        {
                            Id = Guid.NewGuid(), Metric = FTPMonitorThresholdMetric.FileCount, ThresholdOperator = FTPMonitorThresholdOperator.IsGreaterThan,
                            ExpectedValue = "2", IssueType = IssueType.Warning, AdditionalCondition = new FTPMonitorAdditionalThresholdConditions()
                        }
                    }
                }
            };
            IB360MonitorPlugin plugin = new FTPMonitoring();
            bool removeMyConfig, isAutoCorrected;
            // Saving returns the stored form of the configuration, and that string is what the
            // status check is given.
            var saved = plugin.ManageSerializedMonitorConfig(PluginEnvironment, null, MonitorConfigSerializer.Serialize(config, PluginDataFormat.Json),
                MonitorGroupType.FileLocation, "Folders", "FTP", PluginDataFormat.Json, out removeMyConfig, new List<string>());

            List<Issue> issues;
            // Runs the status check on the saved string with a new monitor id.
            var status = plugin.GetMonitorStatus(Guid.NewGuid(), PluginEnvironment, MonitorGroupType.FileLocation, "Folders", "FTP", saved, out issues, out isAutoCorrected, null);

            Assert.Equal(MonitorStatus.Warning, status);
            var issue = Assert.Single(issues);
            // The issue is named after the location, and its description carries the server's
            // failure to change directory.
            Assert.Equal("Outbox", issue.ArtifactName);
            Assert.Contains("Failed to change directory", issue.IssueDescription);
        }

        // sshd on 127.0.0.1:2222 (user renretro, password renretro). The SFTP monitor first lists the SFTP locations from the
        // management database (absent here), so this runs its check (SFTPHelper.ThresholdChecks) on a saved location whose
        // password is encrypted with the server cipher, as it is stored.
        [Fact]
        public void SftpChecksFileCountAndFolderSize()
        {
            var password = new Zalvofen.RenreTro.BusinessService.Utility.RenreTroAES().EncryptToString("renretro");
            // AcceptAnySSHserverHostKey lets the check connect to the test server without a known
            // host key.
            var location = new MonitoringSFTP
            {
                Id = Guid.NewGuid(), Name = "Inbox", ServerAddress = "127.0.0.1", SftpPort = 2222, SftpUser = "renretro", SftpPassword = password,
                ClientAuthenticationMode = "Password", AcceptAnySSHserverHostKey = true, FolderLocation = ServersDirectory + "/sftp/inbox", FileMask = "*.txt",
                ConnectionTimeOut = 10, CanMonitor = true,
                ThresholdConditions = new SFTPMonitorThresholdConditions
                {
                    new SFTPMonitorThresholdCondition
                    {
                        // Condition 0: more than 2 files is a Warning. Condition 1: more than 10
                        // KB is an Error.
                        id = Guid.NewGuid(), metric = SFTPMonitorThresholdMetric.FileCount, thresholdOperator = SFTPMonitorThresholdOperator.IsGreaterThan,
                        expectedValue = "2", IssueType = IssueType.Warning, additionalCondition = new SFTPMonitorAdditionalThresholdConditions()
                    },
                    new SFTPMonitorThresholdCondition
                    {
                        id = Guid.NewGuid(), metric = SFTPMonitorThresholdMetric.DirectorySize, thresholdOperator = SFTPMonitorThresholdOperator.IsGreaterThan,
                        expectedValue = "10", SizeSuffix = SftpSizeSuffix.KB, IssueType = IssueType.Error, additionalCondition = new SFTPMonitorAdditionalThresholdConditions()
                    }
                }
            };

            var helper = new SFTPHelper();
            // Sets MonitorStatus, FileCount, the conditions' actual values and MonitorErrorDetails
            // on the location in place, and collects issues on the helper. The second argument is
            // null.
            helper.ThresholdChecks(location, null);

            Assert.Null(location.MonitorErrorDetails);
            // 3 > 2 breaches the Warning count, while 5 KB leaves the Error size condition
            // unbreached, so the status is Warning.
            Assert.Equal(MonitorStatus.Warning, location.MonitorStatus);
            Assert.Equal(3, location.FileCount);
            Assert.Equal("5", location.ThresholdConditions[1].actualValue);
            // The breach is reported as a Warning issue named after the location.
            Assert.Contains(helper.Issues, issue => issue.IssueType == IssueType.Warning && issue.ArtifactName == "Inbox");
        }

        // A mask with a wildcard before the rest of the name counts the files whose name matches it: *1.txt is a1.txt only.
        [Fact]
        public void SftpCountsFilesMatchingAMaskWithALeadingWildcard()
        {
            // Of a1.txt, a2.txt, a3.txt and b.log, the mask *1.txt matches a1.txt alone.
            var location = new MonitoringSFTP
            {
                Id = Guid.NewGuid(), Name = "Inbox", ServerAddress = "127.0.0.1", SftpPort = 2222, SftpUser = "renretro",
                SftpPassword = new Zalvofen.RenreTro.BusinessService.Utility.RenreTroAES().EncryptToString("renretro"),
                ClientAuthenticationMode = "Password", AcceptAnySSHserverHostKey = true, FolderLocation = ServersDirectory + "/sftp/inbox", FileMask = "*1.txt",
                ConnectionTimeOut = 10, CanMonitor = true,
                ThresholdConditions = new SFTPMonitorThresholdConditions
                {
                    new SFTPMonitorThresholdCondition
                    {
                        // Equal to 0 is the breach, so a mask that matched nothing would count 0
                        // and raise a Warning.
                        id = Guid.NewGuid(), metric = SFTPMonitorThresholdMetric.FileCount, thresholdOperator = SFTPMonitorThresholdOperator.IsEqual,
                        expectedValue = "0", IssueType = IssueType.Warning, additionalCondition = new SFTPMonitorAdditionalThresholdConditions()
                    }
                }
            };

            new SFTPHelper().ThresholdChecks(location, null);

            Assert.Null(location.MonitorErrorDetails);
            // One matching file is not 0, so nothing is breached and the location stays Healthy.
            Assert.Equal(1, location.FileCount);
            Assert.Equal(MonitorStatus.Healthy, location.MonitorStatus);
        }
    }
}
