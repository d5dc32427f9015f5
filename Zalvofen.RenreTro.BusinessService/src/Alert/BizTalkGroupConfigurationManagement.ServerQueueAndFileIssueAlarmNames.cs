/*
 * Tags each issue of a monitor with an alarm id and name by matching it against plugin monitor
 * configurations held in mapping sections. Each mapper walks every issue against every mapping and
 * picks a branch by the mapping's pluginName. It deserializes the mapping's serialized config
 * through MonitorConfigSerializer and compares the configured artifacts with the issue by name,
 * path, server or configured id. On a match it copies the entry looked up by the mapping's alarmId
 * in the shared alarmNames list. The four mappers cover queues, file transfers, disk, service,
 * resource and event log checks, and BizTalk server availability; ArtifactStates supplies the
 * parsed state pairs the service check needs.
 */
using SELVETRO.Plugin.BizTalkServerAvailability.Common.EntityObjects;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Disks.Common.EntityObjects;
using SELVETRO.Plugin.EventLogs.Common.EntityObjects;
using SELVETRO.Plugin.Folder.File.Common.EntityObjects;
using SELVETRO.Plugin.Folder.FTP.Common.EntityObjects;
using SELVETRO.Plugin.Folder.SFTP.Common.EntityObjects;
using SELVETRO.Plugin.NTServices.Common.EntityObjects;
using SELVETRO.Plugin.Queues.IBMMQ.Common.EntityObjects;
using SELVETRO.Plugin.Queues.MSMQ.Common.EntityObjects;
using SELVETRO.Plugin.Queues.ServiceBus.Common.EntityObjects;
using SELVETRO.Plugin.SystemResources.Common.EntityObjects;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using MonitoringNTServices = SELVETRO.Plugin.NTServices.Common.EntityObjects.MonitoringNTServices;
using MonitoringDisk = SELVETRO.Plugin.Disks.Common.EntityObjects.MonitoringDisk;

namespace Zalvofen.RenreTro.BusinessService.Alert
{
    internal partial class BizTalkGroupConfigurationManagement
    {
        /// <summary>
        /// Handles MSMQ, Azure Service Bus and IBM MQ mappings; any other plugin name goes to the
        /// default branch and changes nothing. A queue issue takes the mapping's alarm only when
        /// both its queue identity and its artifactConfiguredId match one configured queue, so a
        /// same-named queue configured under another id is not tagged.
        /// </summary>
        private Issues MapAlarmNameWithQueuesIssues(List<MappingSection> filteredMappings, Monitor monitor)
        {
            // Every mapping is tried for every issue with no early exit. When several mappings
            // match, the one latest in filteredMappings decides the alarm; an issue matched by
            // none keeps whatever alarmId and alarmName it already had.
            foreach (var issue in monitor.issues)
            {
                foreach (var filteredMapping in filteredMappings)
                {
                    switch (filteredMapping.pluginName)
                    {
                        case "MSMQ":
                            List<MonitoringMSMQueue> mappedMsmqConfig = (List<MonitoringMSMQueue>)MonitorConfigSerializer.Deserialize<MonitoringMSMQueues>(filteredMapping.serializedMonitorConfig);
                            // Without optionalDetails the host part of the queue path cannot be
                            // built, so an MSMQ issue lacking it is never matched.
                            if (issue.optionalDetails != null)
                            {
                                List<string> artifacts = issue.optionalDetails.Split('-', ' ').Select(p => p.Trim()).ToList();
                                foreach (var mappedMsmqConfigs in mappedMsmqConfig)
                                {
                                    if (artifacts.Any())
                                    {
                                        // The queue path is rebuilt from the last token of
                                        // optionalDetails and the artifact name. For "Server -
                                        // HOST1" the split on '-' and ' ' gives "Server", "", "",
                                        // "HOST1", so with artifactName "private$\orders" the path
                                        // is "HOST1\private$\orders", which must equal queuePath
                                        // exactly, case included.
                                        string Path = artifacts[artifacts.Count - 1] + "\\" + issue.artifactName;
                                        if (Path != null && issue.optionalDetails != null)
                                        {
                                            if (Path == mappedMsmqConfigs.queuePath)
                                            {
                                                Guid artifactConfiguredId = mappedMsmqConfigs.id;
                                                // Guid.ToString() yields the lowercase hyphenated
                                                // form, and == on strings is ordinal, so the issue's
                                                // artifactConfiguredId must be stored in that same
                                                // form to match.
                                                if (artifactConfiguredId.ToString() == issue.artifactConfiguredId)
                                                {
                                                    // The issue takes both id and name from the
                                                    // alarmNames entry found by the mapping's alarmId,
                                                    // not from the mapping itself.
                                                    AlarmCount alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                                    issue.alarmId = alarmCount.alarmId;
                                                    issue.alarmName = alarmCount.alarmName;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case "AzureServiceBusQueue":
                            // Only the text before the first '(' is compared, without trimming:
                            // "orders(ns1)" yields "orders", while "orders (ns1)" yields "orders "
                            // and does not match. An artifactName with no '(' is compared whole.
                            string[] Azurequeuemonitor = issue.artifactName.Split('(');
                            List<MonitoringServiceBusQueue> AzureSBqueue = (List<MonitoringServiceBusQueue>)MonitorConfigSerializer.Deserialize<MonitoringServiceBusQueues>(filteredMapping.serializedMonitorConfig);
                            foreach(var sbq in AzureSBqueue)
                            {
                                if(sbq.name == Azurequeuemonitor[0])
                                {
                                    var config = sbq.id;
                                    if (config.ToString() == issue.artifactConfiguredId)
                                    {
                                        AlarmCount alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                        issue.alarmId = alarmCount.alarmId;
                                        issue.alarmName = alarmCount.alarmName;
                                    }
                                }
                            }
                            break;
                        case "IBMMQ":
                            List<MonitoringIBMMQueue> mappedIBMMQueue = (List<MonitoringIBMMQueue>)MonitorConfigSerializer.Deserialize<MonitoringIBMMQueues>(filteredMapping.serializedMonitorConfig);
                            foreach (var mappedIBMMQ in mappedIBMMQueue)
                            {
                                // IBM MQ issues match on the exact queue name, with no host prefix
                                // and no suffix stripping, plus the configured id below.
                                if (mappedIBMMQ.queueName == issue.artifactName)
                                {
                                    Guid artifactConfiguredId = mappedIBMMQ.id;
                                    if (artifactConfiguredId.ToString() == issue.artifactConfiguredId)
                                    {
                                        AlarmCount alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                        issue.alarmId = alarmCount.alarmId;
                                        issue.alarmName = alarmCount.alarmName;
                                    }
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            // The issues are updated in place, and the collection returned is the monitor's own.
            return monitor.issues;
        }
        /// <summary>
        /// Applies the queue mapper's scheme to File, FTP and SFTP mappings. A configured process
        /// matches when its name equals artifactName exactly and its Id, in Guid.ToString() form,
        /// equals artifactConfiguredId; the last matching mapping wins.
        /// </summary>
        private Issues MapAlarmNameWithFileIssues(List<MappingSection> filteredMappings, Monitor monitor)
        {
            foreach (var issue in monitor.issues)
            {
                foreach (var filteredMapping in filteredMappings)
                {
                    switch (filteredMapping.pluginName)
                    {
                        case "File":
                            List<FileMonitoringProcess> mappedFileConfig = (List<FileMonitoringProcess>)MonitorConfigSerializer.Deserialize<FileMonitoringProcessList>(filteredMapping.serializedMonitorConfig);
                            foreach (var mappedFileConfigs in mappedFileConfig)
                            {
                                if (mappedFileConfigs.Name == issue.artifactName)
                                {
                                    Guid artifactConfiguredId = mappedFileConfigs.Id;
                                    if (artifactConfiguredId.ToString() == issue.artifactConfiguredId)
                                    {
                                        AlarmCount alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                        issue.alarmId = alarmCount.alarmId;
                                        issue.alarmName = alarmCount.alarmName;
                                    }
                                }
                            }
                            break;
                        case "FTP":
                            List<MonitoringFTP> mappedFTPConfig = (List<MonitoringFTP>)MonitorConfigSerializer.Deserialize<MonitoringFTPList>(filteredMapping.serializedMonitorConfig);
                            foreach (var mappedFTPConfigs in mappedFTPConfig)
                            {
                                if (mappedFTPConfigs.name == issue.artifactName)
                                {
                                    Guid artifactConfiguredId = mappedFTPConfigs.Id;
                                    if (artifactConfiguredId.ToString() == issue.artifactConfiguredId)
                                    {
                                        AlarmCount alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                        issue.alarmId = alarmCount.alarmId;
                                        issue.alarmName = alarmCount.alarmName;
                                    }
                                }
                            }
                            break;
                        case "SFTP":
                            List<MonitoringSFTP> mappedSFTPConfig = (List<MonitoringSFTP>)MonitorConfigSerializer.Deserialize<MonitoringSFTPList>(filteredMapping.serializedMonitorConfig);
                            foreach (var mappedSFTPConfigs in mappedSFTPConfig)
                            {
                                if (mappedSFTPConfigs.Name == issue.artifactName)
                                {
                                    Guid artifactConfiguredId = mappedSFTPConfigs.Id;
                                    if (artifactConfiguredId.ToString() == issue.artifactConfiguredId)
                                    {
                                        AlarmCount alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                        issue.alarmId = alarmCount.alarmId;
                                        issue.alarmName = alarmCount.alarmName;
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
        /// <summary>
        /// Unlike the queue and file mappers, System Resources assigns the mapping's alarm without
        /// checking the issue against the configuration. Any issue is then tagged with the last
        /// such mapping in the list.
        /// </summary>
        private Issues MapAlarmNameWithBizTalkAndSqlServerIssues(List<MappingSection> filteredMappings, Monitor monitor)
        {
            foreach (var issue in monitor.issues)
            {
                // State pairs are parsed once per issue, before the mapping loop, and shared by
                // every mapping; only the NTService branch reads them.
                Dictionary<string, string> artifactStates = ArtifactStates(issue.optionalDetails);
                foreach (var filteredMapping in filteredMappings)
                {
                    AlarmCount alarmCount;
                    // There is no default branch, so mappings for other plugins leave the issue
                    // unchanged.
                    switch (filteredMapping.pluginName)
                    {
                            // A disk issue is reported under the configured volume name, so the
                            // alarm is assigned only by a mapping that configures that disk.
                            case "Disks":
                            List<MonitoringDisk> mappedDiskConfig = (List<MonitoringDisk>)MonitorConfigSerializer.Deserialize<MonitoringDisks>(filteredMapping.serializedMonitorConfig);
                            foreach (var mappedDiskConfigs in mappedDiskConfig)
                            {
                                if (mappedDiskConfigs.volumeName == issue.artifactName)
                                {
                                    alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                    issue.alarmId = alarmCount.alarmId;
                                    issue.alarmName = alarmCount.alarmName;
                                }
                            }
                            break;
                        case "NTService":
                            List<MonitoringNTService> mappedNTServiceConfig = (List<MonitoringNTService>)MonitorConfigSerializer.Deserialize<MonitoringNTServices>(filteredMapping.serializedMonitorConfig);
                            foreach (var mappedNTServiceConfigs in mappedNTServiceConfig)
                            {
                                // A service matches on display name and expected state, with no
                                // configured id compared. Two mappings configuring the same
                                // service with the same expected state therefore both match, and
                                // the later one wins.
                                if (mappedNTServiceConfigs.displayName == issue.artifactName)
                                {
                                    // Whenever a display name matches, optionalDetails must hold
                                    // an "Expected State:..." pair; if ArtifactStates produced no
                                    // such key, the indexer throws KeyNotFoundException. The
                                    // configured state is compared by its ToString() text, so
                                    // "Expected State:Running" matches only a value whose text is
                                    // exactly "Running".
                                    if (artifactStates["Expected State"] == mappedNTServiceConfigs.expectedState.ToString())
                                    {
                                        alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                        issue.alarmId = alarmCount.alarmId;
                                        issue.alarmName = alarmCount.alarmName;
                                    }
                                }
                            }
                            break;
                        case "System Resources":
                            SystemResourceUsage mappedSystemResources = (SystemResourceUsage)MonitorConfigSerializer.Deserialize<SystemResourceUsage>(filteredMapping.serializedMonitorConfig);
                            alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                            issue.alarmId = alarmCount.alarmId;
                            issue.alarmName = alarmCount.alarmName;
                            break;
                        case "EventLogs":
                            // The alerts come from the eventLogAlerts list of the deserialized
                            // wrapper; an alert matches on alertName and configured id.
                            List<EventLogAlert> mappedEventLogAlert = ((EventLogAlertUI)MonitorConfigSerializer.Deserialize<EventLogAlertUI>(filteredMapping.serializedMonitorConfig)).eventLogAlerts;
                            foreach (var mappedEventLogAlerts in mappedEventLogAlert)
                            {
                                if (mappedEventLogAlerts.alertName == issue.artifactName)
                                {
                                    Guid artifactConfiguredId = mappedEventLogAlerts.id;
                                    if (artifactConfiguredId.ToString() == issue.artifactConfiguredId)
                                    {
                                        alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                        issue.alarmId = alarmCount.alarmId;
                                        issue.alarmName = alarmCount.alarmName;
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            return monitor.issues;
        }
        /// <summary>
        /// Handles only BizTalkServerAvailability mappings. It matches the server name parsed out
        /// of the issue description, not artifactName or a configured id.
        /// </summary>
        private Issues MapAlarmNameWithServerIssues(List<MappingSection> filteredMappings, Monitor monitor)
        {
            foreach (Issue issue in monitor.issues)
            {
                foreach (var filteredMapping in filteredMappings)
                {
                    switch (filteredMapping.pluginName)
                    {
                        case "BizTalkServerAvailability":
                            List<BizTalkServerEntity> mappedBizTalkServerAvailability = ((BizTalkServersAvailabilityMonitor)MonitorConfigSerializer.Deserialize<BizTalkServersAvailabilityMonitor>(filteredMapping.serializedMonitorConfig)).BizTalkServers;
                            foreach (var bizTalkServerAvailability in mappedBizTalkServerAvailability)
                            {
                                // Splitting on ':' and ' ' leaves an empty token after a colon
                                // followed by a space. For "Server: HOST1 is down" the tokens are
                                // "Server", "", "HOST1", "is", "down", so index 2 holds the server
                                // name.
                                string[] mapped = issue.description.Split(':', ' ');
                                // A description with fewer than three tokens, or an empty third
                                // token, never matches; the comparison with ServerName is ordinal
                                // and case-sensitive.
                                if (mapped.Length > 2 && !string.IsNullOrEmpty(mapped[2]) && bizTalkServerAvailability.ServerName == mapped[2])
                                {
                                    AlarmCount alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                    issue.alarmId = alarmCount.alarmId;
                                    issue.alarmName = alarmCount.alarmName;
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
        /// <summary>
        /// Turns pipe-separated "key:value" text into a dictionary, trimming both sides. For
        /// "Current State:Stopped | Expected State:Running" it returns two entries, keyed "Current
        /// State" and "Expected State".
        /// </summary>
        private Dictionary<string, string> ArtifactStates(string artifactsStateData)
        {
            Dictionary<string, string> artifactStatesDictionary = new Dictionary<string, string>();
            if (artifactsStateData != null)
            {
                // Segments that do not split into exactly two parts are dropped, so "Time:10:30"
                // is skipped. A key appearing twice makes ToDictionary throw ArgumentException.
                // Keys use the default comparer and are case-sensitive.
                artifactStatesDictionary = artifactsStateData.Split('|').Select(details => details.Split(':')).Where(details => details.Length == 2).ToDictionary(state => state[0].Trim(), state => state[1].Trim());
                return artifactStatesDictionary;
            }
            // A null input yields an empty dictionary rather than null, so callers can index it
            // without a null check.
            return artifactStatesDictionary;
        }
    }
}
