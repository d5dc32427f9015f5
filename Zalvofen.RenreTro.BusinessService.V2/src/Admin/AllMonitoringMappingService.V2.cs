/*
 * Assigns alarm ids and names to a monitor's issues by matching each issue against the monitor
 * configurations stored in alarm mappings. Each of the three mapping methods takes every issue in
 * turn and checks it against every filtered mapping. It picks a config type by the mapping's
 * plugin name and deserializes that mapping's config. When a configured item matches the issue, it
 * copies the id and name of the entry in alarmNames whose alarmId equals the mapping's alarmId.
 * Issues are updated in place and the same collection is returned; ArtifactStates turns an issue's
 * optional details into key-value pairs for the NT service check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.BizTalkServerAvailability.Common.EntityObjects;
using SELVETRO.Plugin.EventLogs.Common.EntityObjects;
using SELVETRO.Plugin.Disks.Common.EntityObjects;
using SELVETRO.Plugin.SystemResources.Common.EntityObjects;
using SELVETRO.Plugin.NTServices.Common.EntityObjects;
using SELVETRO.Plugin.Folder.File.Common.EntityObjects;
using SELVETRO.Plugin.Folder.FTP.Common.EntityObjects;
using SELVETRO.Plugin.Folder.SFTP.Common.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.V2.Admin
{
    internal partial class BizTalkGroupConfigurationManagement
    {
        #region MapAlarmName

        /// <summary>
        /// No loop breaks on a match, so an issue matched by several mappings ends with the alarm
        /// of the last matching mapping in list order, while an issue that matches nothing keeps
        /// its existing alarm fields.
        /// </summary>
        private Issues MapAlarmNameWithFileIssues(List<MappingSection> filteredMappings, Monitor monitor)
        {
            foreach (Issue issue in monitor.issues)
            {
                foreach (var filteredMapping in filteredMappings)
                {
                    switch (filteredMapping.pluginName)
                    {
                        case "File":
                            // The config is deserialized again for every issue and mapping pair,
                            // so the cost grows with issues times mappings.
                            FileMonitoringProcessList fileMonitoringList =
                                MonitorConfigSerializer
                                    .Deserialize<FileMonitoringProcessList>(filteredMapping
                                        .serializedMonitorConfig);
                            foreach (FileMonitoringProcess fileProcess in fileMonitoringList)
                            {
                                // A file issue matches on either the process name or its folder
                                // location, so the issue's artifact name may hold either value;
                                // the == comparison is case-sensitive.
                                if (fileProcess.Name == issue.artifactName ||
                                    fileProcess.FolderLocation == issue.artifactName)
                                {
                                    var alarm = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                    issue.alarmId = alarm.alarmId;
                                    issue.alarmName = alarm.alarmName;
                                }
                            }

                            break;
                        case "FTP":
                            MonitoringFTPList ftpMonitoringDetail =
                                MonitorConfigSerializer
                                    .Deserialize<MonitoringFTPList>(filteredMapping
                                        .serializedMonitorConfig);
                            foreach (MonitoringFTP ftpList in ftpMonitoringDetail)
                            {
                                // FTP and SFTP items match on their name alone.
                                if (ftpList.name == issue.artifactName)
                                {
                                    var alarm = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                    issue.alarmId = alarm.alarmId;
                                    issue.alarmName = alarm.alarmName;
                                }
                            }

                            break;
                        case "SFTP":
                            MonitoringSFTPList sftpMonitoringDetail =
                                MonitorConfigSerializer
                                    .Deserialize<MonitoringSFTPList>(filteredMapping
                                        .serializedMonitorConfig);
                            foreach (MonitoringSFTP sftpList in sftpMonitoringDetail)
                            {
                                if (sftpList.Name == issue.artifactName)
                                {
                                    var alarm = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                    issue.alarmId = alarm.alarmId;
                                    issue.alarmName = alarm.alarmName;
                                }
                            }

                            break;
                        // Mappings for other plugins leave the issue untouched in this method.
                        default:
                            break;
                    }
                }
            }

            return monitor.issues;
        }


        private Issues MapAlarmNameWithBizTalkAndSqlServerIssues(List<MappingSection> filteredMappings,
            Monitor monitor)
        {
            foreach (Issue issue in monitor.issues)
            {
                // The details are parsed once per issue, before the mapping loop, and only the
                // NTService case reads them.
                Dictionary<string, string> artifactState = ArtifactStates(issue.optionalDetails);
                foreach (var filteredMapping in filteredMappings)
                {
                    switch (filteredMapping.pluginName)
                    {
                        // Disk mappings compare only the volume name, with no state check.
                        case "Disks":
                            MonitoringDisks disks =
                                MonitorConfigSerializer
                                    .Deserialize<MonitoringDisks>(filteredMapping.serializedMonitorConfig);
                            foreach (MonitoringDisk disk in disks)
                            {
                                // A disk issue is reported under the configured volume name.
                                if (disk.volumeName == issue.artifactName)
                                {
                                    var alarm = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                    issue.alarmId = alarm.alarmId;
                                    issue.alarmName = alarm.alarmName;
                                }
                            }

                            break;
                        case "NTService":
                            MonitoringNTServices ntServices =
                                MonitorConfigSerializer
                                    .Deserialize<MonitoringNTServices>(filteredMapping.serializedMonitorConfig);
                            foreach (MonitoringNTService services in ntServices)
                            {
                                // Both the display name and the expected state must agree. The
                                // enum is compared through its ToString text, so a config value
                                // printing as Running matches details containing "Expected State:
                                // Running". The details must hold an "Expected State" key, or the
                                // dictionary indexer throws KeyNotFoundException.
                                if (services.displayName == issue.artifactName &&
                                    artifactState["Expected State"] == services.expectedState.ToString())
                                {
                                    var alarm = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                    issue.alarmId = alarm.alarmId;
                                    issue.alarmName = alarm.alarmName;
                                }
                            }

                            break;
                        case "System Resources":
                            SystemResourceUsage monitoringSystemResources =
                                MonitorConfigSerializer
                                    .Deserialize<SystemResourceUsage>(filteredMapping.serializedMonitorConfig);
                            // No artifact comparison is made here: every System Resources mapping
                            // assigns its alarm to every issue, so the last such mapping in the
                            // list decides.
                            var alarmValues = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                            issue.alarmId = alarmValues.alarmId;
                            issue.alarmName = alarmValues.alarmName;
                            break;
                        case "EventLogs":
                            EventLogAlertUI eventLogAlert =
                                MonitorConfigSerializer
                                    .Deserialize<EventLogAlertUI>(filteredMapping.serializedMonitorConfig);
                            // Event log issues match when the configured alert name equals the
                            // artifact name.
                            foreach (var eventLogAlerts in eventLogAlert.eventLogAlerts)
                            {
                                if (eventLogAlerts.alertName == issue.artifactName)
                                {
                                    var alarm = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                    issue.alarmId = alarm.alarmId;
                                    issue.alarmName = alarm.alarmName;
                                }
                            }

                            break;
                        default:
                            break;
                    }
                }
            }

            return monitor.issues;
        }

        private Issues MapAlarmNameWithServerIssues(List<MappingSection> filteredMappings, Monitor monitor)
        {
            foreach (Issue issue in monitor.issues)
            {
                foreach (var filteredMapping in filteredMappings)
                {
                    switch (filteredMapping.pluginName)
                    {
                        // Server availability issues carry no usable artifact name here, so the
                        // server is taken from the issue description instead.
                        case "BizTalkServerAvailability":
                            BizTalkServersAvailabilityMonitor bizTalkServerAvailabilities =
                                MonitorConfigSerializer
                                    .Deserialize<BizTalkServersAvailabilityMonitor>(filteredMapping
                                        .serializedMonitorConfig);
                            foreach (BizTalkServerEntity bizTalkServerAvailability in bizTalkServerAvailabilities.BizTalkServers)
                            {
                                // The description is split on both colons and spaces, so "Server:
                                // BTS01 is down" yields "Server", "", "BTS01", … and the server
                                // name lands at index 2 because of the empty token between ": ".
                                // The split is repeated for each configured server with the same
                                // result.
                                var serverSysetmresource = issue.description.Split(':', ' ');
                                // Descriptions with fewer than three tokens cannot hold a server
                                // name and never match.
                                if (serverSysetmresource.Length > 2)
                                {
                                    // An empty third token, as from further adjacent separators,
                                    // is skipped instead of compared.
                                    if (!String.IsNullOrEmpty(serverSysetmresource[2]))
                                    {
                                        if (bizTalkServerAvailability.ServerName == serverSysetmresource[2])
                                        {
                                            var alarmValue = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                            issue.alarmId = alarmValue.alarmId;
                                            issue.alarmName = alarmValue.alarmName;
                                        }
                                    }
                                }
                            }

                            break;
                        default:
                            break;
                    }
                }
            }

            return monitor.issues;
        }

        #endregion MapAlarmName

        /// <summary>
        /// Splits the details on '|' into segments, then each segment on ':', and keeps only
        /// segments that split into exactly two parts, trimmed into key and value.
        /// </summary>
        private Dictionary<string, string> ArtifactStates(string artifactsStateData)
        {
            Dictionary<string, string> artifactState = new Dictionary<string, string>();
            // Null details yield an empty dictionary rather than null.
            if (artifactsStateData != null)
            {
                // For example, "Expected State: Running | Current State: Stopped" gives {"Expected
                // State": "Running", "Current State": "Stopped"}, while a segment such as "Time:
                // 10:30" splits into three parts and is dropped. A key repeated across segments
                // makes ToDictionary throw ArgumentException.
                artifactState =
                    artifactsStateData.Split('|')
                        .Select(details => details.Split(':'))
                        .Where(details => details.Length == 2)
                        .ToDictionary(state => state[0].Trim(), state => state[1].Trim());
                return artifactState;
            }

            return artifactState;
        }
    }
}
