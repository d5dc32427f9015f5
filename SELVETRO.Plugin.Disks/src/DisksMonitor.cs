/*
 * Lists a server's local volumes, keeps each volume's free-space warning and error thresholds, and
 * turns them into a health status for a monitor plugin. GetSerializedMonitorConfig rebuilds the
 * stored config from the live volume list returned by Helper.GetMonitoringDisks. It keeps
 * thresholds from any earlier config, matching by drive letter when DiskMonitor reports a
 * clustered server and by device ID otherwise. The public GetMonitorStatus deserializes stored
 * config, reads live volumes and passes both to a private overload. That overload emits one Issue
 * per volume that is out of bounds or missing and reduces the issues to Critical, Warning or
 * Healthy.
 */
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Disks.Common.EntityObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvofen.RenreTro.Common.WMI.Monitor;

namespace SELVETRO.Plugin.Disks
{
    /// <summary>
    /// MEF exports the class under IB360MonitorPlugin with the metadata PluginName = "Disks", so a
    /// host that imports that contract can pick this plugin by name.
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(IB360MonitorPlugin))]
    [System.ComponentModel.Composition.ExportMetadata("PluginName", "Disks")]
    public class DisksMonitor : IB360MonitorPlugin
    {
        /// <summary>
        /// The returned config is built from the volumes currently on the server, not from the
        /// existing config, so a volume that has disappeared drops out of the new config. Only
        /// thresholds are carried over from the old config.
        /// </summary>
        public string GetSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, out SELVETRO.Common.EntityObjects.Plugin.MonitorStatus status, PluginDataFormat format, GatewayProxy proxySettings)
        {
            // Stays null when no config exists yet, which makes every volume take the default
            // thresholds and makes the status NotConfigured.
            MonitoringDisks existingMonitoringDisks = null;
            List<Issue> issues;
            bool isAutoCorrected;
            string owningNode = string.Empty;
            var serializedConfig = new MonitoringDisks();
            if (!string.IsNullOrEmpty(existingSerializedConfig))
            {
                existingMonitoringDisks = MonitorConfigSerializer.Deserialize<MonitoringDisks>(existingSerializedConfig);
            }
            var monitoringDisks = Helper.GetMonitoringDisks(monitorGroupName);


            // The status is computed against the old config before the new one is built. On a
            // first call existingMonitoringDisks is null, so the private overload returns
            // NotConfigured.
            status = GetMonitorStatus(Guid.Empty, environment, monitorGroupType, monitorGroupName, monitorName, out issues, out isAutoCorrected, existingMonitoringDisks, monitoringDisks, proxySettings);

            bool isclusteredserver = DiskMonitor.GetMonitoringServerState(monitorGroupName);
            // If the owner-node lookup throws, the server is treated as not clustered. Matching
            // then falls back to device IDs and no activeNodeName is written.
            if (isclusteredserver)
            {
                try
                {
                    owningNode = DiskMonitor.GetClusteredServerOwnerNode(monitorGroupName);
                }
                catch (Exception)
                {
                    isclusteredserver = false;
                }
            }

            if (isclusteredserver)
            {
                // The owner is blanked when it is the monitored server itself, so activeNodeName
                // is filled only when another node owns the disks.
                owningNode = DiskMonitor.GetClusteredServerOwnerNode(monitorGroupName);
                if (owningNode == monitorGroupName)
                    owningNode = string.Empty;
                foreach (MonitoringDisk configuredService in monitoringDisks)
                {
                    // Defaults are 20% for warning and 10% for error. For example, if the old
                    // config has C: at 30/15, the new C: entry gets 30/15. A volume with no
                    // earlier entry gets 20/10.
                    Int32 warningLevel = 20;
                    Int32 errorLevel = 10;
                    // Helper fills driveLetter with Convert.ToString, which turns a missing letter
                    // into an empty string, so volumes without a letter are left out of the
                    // config.
                    if (configuredService.driveLetter != string.Empty)
                    {
                        if (existingMonitoringDisks != null && existingMonitoringDisks.Any())
                        {
                            // On a cluster, entries are paired by drive letter. If several old
                            // entries share a letter, the first one's thresholds win.
                            var filteredExistingMonitoringDisks =
                            existingMonitoringDisks.Where(c => c.driveLetter == configuredService.driveLetter).ToList();
                            if (filteredExistingMonitoringDisks.Any())
                            {
                                var existinginfo = filteredExistingMonitoringDisks.First();

                                warningLevel = existinginfo.warningLevel;
                                errorLevel = existinginfo.errorLevel;
                            }
                        }

                        // Capacity and free-space figures are copied from the live reading.
                        // activeNodeName is set only in this clustered branch.
                        serializedConfig.Add(new MonitoringDisk{ driveDeviceID = configuredService.driveDeviceID, driveLetter = configuredService.driveLetter, driveType = configuredService.driveType, volumeName = configuredService.volumeName, capacity = configuredService.capacity, freeSpace = configuredService.freeSpace, freeSpacePercentage = configuredService.freeSpacePercentage, freeSpacePercentageFormatted = configuredService.freeSpacePercentageFormatted, fileSystem = configuredService.fileSystem, activeNodeName = owningNode, warningLevel = warningLevel, errorLevel = errorLevel });
                    }
                }
            }
            else
            {
                foreach (MonitoringDisk configuredService in monitoringDisks)
                {
                    Int32 warningLevel = 20;
                    Int32 errorLevel = 10;
                    if (configuredService.driveLetter != string.Empty)
                    {
                        if (existingMonitoringDisks != null && existingMonitoringDisks.Any())
                        {
                            // Off a cluster, entries are paired by exact device ID string. The
                            // first match supplies the thresholds.
                            var filteredExistingMonitoringDisks =
                            existingMonitoringDisks.Where(c => c.driveDeviceID == configuredService.driveDeviceID).ToList();
                            if (filteredExistingMonitoringDisks.Any())
                            {
                                var existinginfo = filteredExistingMonitoringDisks.First();

                                warningLevel = existinginfo.warningLevel;
                                errorLevel = existinginfo.errorLevel;
                            }
                        }

                        serializedConfig.Add(new MonitoringDisk { driveDeviceID = configuredService.driveDeviceID, driveLetter = configuredService.driveLetter, driveType = configuredService.driveType, volumeName = configuredService.volumeName, capacity = configuredService.capacity, freeSpace = configuredService.freeSpace, freeSpacePercentage = configuredService.freeSpacePercentage, freeSpacePercentageFormatted = configuredService.freeSpacePercentageFormatted, fileSystem = configuredService.fileSystem, warningLevel = warningLevel, errorLevel = errorLevel });
                    }
                }
            }

            return MonitorConfigSerializer.Serialize<MonitoringDisks>(serializedConfig, format);
        }

        /// <summary>
        /// Null or empty new config is returned unchanged. Otherwise the config is deserialized
        /// with the caller's format and serialized again with the serializer's default format.
        /// removeMyConfig is always set to false.
        /// </summary>
        public string ManageSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, string newSerializedConfig, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, PluginDataFormat format, out bool removeMyConfig, List<string> allExistingSerializedConfigs)
        {
            removeMyConfig = false;
            if (string.IsNullOrEmpty(newSerializedConfig))
            {
                return newSerializedConfig;
            }
            var currentMonitoringDisks = MonitorConfigSerializer.Deserialize<MonitoringDisks>(newSerializedConfig, format);
            return MonitorConfigSerializer.Serialize<MonitoringDisks>(currentMonitoringDisks);
        }

        /// <summary>
        /// Reads thresholds from the stored config and free space from a live WMI query on
        /// monitorGroupName, then passes both to the private overload.
        /// </summary>
        public MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, string serializedConfig, out List<Issue> issues, out bool isAutoCorrected,GatewayProxy proxySettings)
        {
            var configuredMonitoringDisks = MonitorConfigSerializer.Deserialize<MonitoringDisks>(serializedConfig);
            var monitoringDisksInServer = Helper.GetMonitoringDisks(monitorGroupName);

            return GetMonitorStatus(alarmId, environment, monitorGroupType, monitorGroupName, monitorName, out issues, out isAutoCorrected, configuredMonitoringDisks, monitoringDisksInServer, proxySettings);

        }

        /// <summary>
        /// Both lists must be non-null, otherwise the result is NotConfigured. issues starts empty,
        /// and isAutoCorrected is always false here.
        /// </summary>
        private static MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, out List<Issue> issues, out bool isAutoCorrected, MonitoringDisks configuredMonitoringDisks, MonitoringDisks monitoringDisksInServer, GatewayProxy proxySettings)
        {
            issues = new List<Issue>();
            isAutoCorrected = false;

            var isclusteredserver = DiskMonitor.GetMonitoringServerState(monitorGroupName);


            if (configuredMonitoringDisks == null || monitoringDisksInServer == null)
            {
                return MonitorStatus.NotConfigured;
            }

            // Only BizTalk groups on a clustered server take this branch. It walks the live
            // volumes, so a configured volume missing from the server raises no issue here.
            if (monitorGroupType == MonitorGroupType.BizTalk && isclusteredserver)
            {
                foreach (var configuredService in monitoringDisksInServer)
                {
                    if (configuredService.driveLetter != string.Empty)
                    {
                        // Thresholds are first reset to 10/20 on the live object. They are then
                        // overwritten with the first configured entry that has the same drive
                        // letter.
                        Int32 freeSpacePercentage = configuredService.freeSpacePercentage;
                        configuredService.errorLevel = 10;
                        configuredService.warningLevel = 20;

                        var filteredConfiguredMonitoringDisks =
                        configuredMonitoringDisks.Where(
                        configuredMonitoringDisk =>
                        configuredMonitoringDisk.driveLetter == configuredService.driveLetter).ToList();
                        if (filteredConfiguredMonitoringDisks.Any())
                        {
                            var monitoringdisk = filteredConfiguredMonitoringDisks.First();
                            configuredService.errorLevel = monitoringdisk.errorLevel;
                            configuredService.warningLevel = monitoringdisk.warningLevel;
                        }

                        // The checks are strict less-than, and error is tested first, so each
                        // volume yields at most one issue. With error 10 and warning 20: 9% gives
                        // Error, 10% gives Warning, and 20% gives no issue.
                        if (freeSpacePercentage < configuredService.errorLevel)
                        {
                            issues.Add(new Issue
                            {
                                ArtifactName = configuredService.volumeName,
                                OptionalDetails =
                                    string.Format("Warning Level:{0}|Error Level:{1}", configuredService.warningLevel,
                                        configuredService.errorLevel),
                                IssueType = IssueType.Error,
                                IssueDescription =
                                    string.Format(
                                        "{0}({1}). Current free disk space in the server({4}) is below the error level (Current Level: {2}%, Configured Level: {3}%).",
                                        configuredService.volumeName, configuredService.driveLetter,
                                        freeSpacePercentage,
                                        configuredService.errorLevel, monitorGroupName)
                            });
                        }
                        else if (freeSpacePercentage < configuredService.warningLevel)
                        {
                            issues.Add(new Issue
                            {
                                ArtifactName = configuredService.volumeName,
                                OptionalDetails =
                                    string.Format("Warning Level:{0}|Error Level:{1}", configuredService.warningLevel,
                                        configuredService.errorLevel),
                                IssueType = IssueType.Warning,
                                IssueDescription =
                                    string.Format(
                                        "{0}({1}). Current free disk space in server({4}) is below the warning level (Current Level: {2}%, Configured Level: {3}%).",
                                        configuredService.volumeName, configuredService.driveLetter,
                                        freeSpacePercentage,
                                        configuredService.warningLevel, monitorGroupName)
                            });
                        }
                    }
                }
            }
            else
            {
                // Every other case walks the configured volumes. Each one is looked up among the
                // live volumes by device ID with all backslashes removed from both sides before
                // comparing.
                foreach (var configuredService in configuredMonitoringDisks)
                {
                    if (configuredService.driveLetter != string.Empty)
                    {
                        var filteredWmiDiskEnrties =
                        monitoringDisksInServer.Where(
                        configMonitoringDisksInServer =>
                        configMonitoringDisksInServer.driveDeviceID.Replace("\\", string.Empty) ==
                        configuredService.driveDeviceID.Replace("\\", string.Empty)).ToList();
                        // A configured volume with no live match is reported as a Warning, which
                        // on its own makes the overall status Warning.
                        if (!filteredWmiDiskEnrties.Any())
                        {
                            issues.Add(new Issue
                            {
                                ArtifactName = configuredService.volumeName,
                                OptionalDetails =
                                    string.Format("Warning Level:{0}|Error Level:{1}", configuredService.warningLevel,
                                        configuredService.errorLevel),
                                IssueType = IssueType.Warning,
                                IssueDescription =
                                    string.Format("Configured Disk {0}. No longer exist in the Server {1}.",
                                        configuredService.volumeName, monitorGroupName)
                            });
                        }
                        else
                        {
                            // The free percentage comes from the live entry, while the thresholds
                            // come from the configured entry. The description uses the live volume
                            // name and letter, and ArtifactName uses the configured name.
                            var wmiEntry = filteredWmiDiskEnrties.First();
                            Int32 freeSpacePercentage = wmiEntry.freeSpacePercentage;
                            if (freeSpacePercentage < configuredService.errorLevel)
                            {
                                issues.Add(new Issue
                                {
                                    ArtifactName = configuredService.volumeName,
                                    OptionalDetails =
                                        string.Format("Warning Level:{0}|Error Level:{1}", configuredService.warningLevel,
                                            configuredService.errorLevel),
                                    IssueType = IssueType.Error,
                                    IssueDescription =
                                        string.Format(
                                            "{0}({1}). Current free disk space in the server({4}) is below the error level (Current Level: {2}%, Configured Level: {3}%).",
                                            wmiEntry.volumeName, wmiEntry.driveLetter,
                                            freeSpacePercentage,
                                            configuredService.errorLevel, monitorGroupName)
                                });
                            }
                            else if (freeSpacePercentage < configuredService.warningLevel)
                            {
                                issues.Add(new Issue
                                {
                                    ArtifactName = configuredService.volumeName,
                                    OptionalDetails =
                                        string.Format("Warning Level:{0}|Error Level:{1}", configuredService.warningLevel,
                                            configuredService.errorLevel),
                                    IssueType = IssueType.Warning,
                                    IssueDescription =
                                        string.Format(
                                            "{0}({1}). Current free disk space in server({4}) is below the warning level (Current Level: {2}%, Configured Level: {3}%).",
                                            wmiEntry.volumeName, wmiEntry.driveLetter,
                                            freeSpacePercentage,
                                            configuredService.warningLevel, monitorGroupName)
                                });
                            }

                        }

                    }
                }
            }
            

            // Any Error issue makes the result Critical, even if warnings are also present.
            // Warnings alone give Warning, and no issues give Healthy.
            if (issues.Where(c => c.IssueType == IssueType.Error).Any())
            {
                return MonitorStatus.Critical;
            }
            if (issues.Where(c => c.IssueType == IssueType.Warning).Any())
            {
                return MonitorStatus.Warning;
            }
            return MonitorStatus.Healthy;
        }
    }
}
