/*
 * Saves alert monitor configurations for a BizTalk group by handing serialized mapping sections to
 * MonitoringDb.ManageAlertMonitorConfig, together with the partial class's domainName, userName,
 * environmentSettings and globalAlarmId. For server mappings, Disks, System_Resources and
 * EventLogs sections are saved as one record per section. NTService sections are instead
 * deserialized, merged per group name, reset and deduplicated, and then saved as one record per
 * group. File and queue mappings flatten every section of one plugin into a single list and save
 * it as one record under a fixed group name.
 */
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Folder.File.Common.EntityObjects;
using SELVETRO.Plugin.Folder.FTP.Common.EntityObjects;
using SELVETRO.Plugin.Folder.SFTP.Common.EntityObjects;
using SELVETRO.Plugin.NTServices.Common.EntityObjects;
using SELVETRO.Plugin.Queues.IBMMQ.Common.EntityObjects;
using SELVETRO.Plugin.Queues.MSMQ.Common.EntityObjects;
using SELVETRO.Plugin.Queues.ServiceBus.Common.EntityObjects;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using System.Collections.Generic;
using System.Linq;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using MonitoringNTServices = SELVETRO.Plugin.NTServices.Common.EntityObjects.MonitoringNTServices;

namespace Zalvofen.RenreTro.BusinessService.Alert
{
    internal partial class BizTalkGroupConfigurationManagement
    {  
        /// <summary>
        /// Sorts the sections by plugin name and writes the categories in this order: Disks,
        /// System_Resources, EventLogs, then NTService. A section whose plugin name matches none of
        /// these four is never written.
        /// </summary>
        private void BizTalkServersMappings(MappingSections biztalkServer)
        {
            // The null and Count guards below let a category with no matching sections skip its
            // writes entirely.
            var heartbeatGroupConfigurations = biztalkServer.FindAll(h =>
                  h.pluginName == PluginNames.Disks);
            var serverResourcesGroupConfigurations = biztalkServer.FindAll(h => h.pluginName == PluginNames.System_Resources);

            var eventLogsConfigurations = biztalkServer.FindAll(w => w.pluginName == PluginNames.EventLogs);

            var getNTServiceConfigurations = biztalkServer.FindAll(h =>
                h.pluginName == PluginNames.NTService);
            if (heartbeatGroupConfigurations != null && heartbeatGroupConfigurations.Count > 0)
            {
                foreach (MappingSection heartbeatSetting in heartbeatGroupConfigurations)
                {
                    // Each section is stored as it stands, with its own group name and serialized
                    // config, under the "BizTalk" category argument; the config is not parsed
                    // here.
                    var monitoringHeartbeat = B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "BizTalk",
                        heartbeatSetting.groupName, heartbeatSetting.pluginName, heartbeatSetting.serializedMonitorConfig, out bool isUpdated);
                }
            }

            if (serverResourcesGroupConfigurations != null && serverResourcesGroupConfigurations.Count > 0)
            {
                foreach (MappingSection serverResourcesSetting in serverResourcesGroupConfigurations)
                {
                    // Same per-section write as above, with no merging, so two System_Resources
                    // sections in one group produce two calls.
                    var monitoringTransactionTracking = B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "BizTalk",
                        serverResourcesSetting.groupName, serverResourcesSetting.pluginName, serverResourcesSetting.serializedMonitorConfig, out bool isUpdated);
                }
            }

            if (eventLogsConfigurations != null && eventLogsConfigurations.Count > 0)
            {
                foreach (MappingSection eventLogsSetting in eventLogsConfigurations)
                {
                    // EventLogs sections are also passed through unchanged, one call per section.
                    var monitoringEventLogs = B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "BizTalk",
                       eventLogsSetting.groupName, eventLogsSetting.pluginName, eventLogsSetting.serializedMonitorConfig, out bool isUpdated);
                }
            }

            if (getNTServiceConfigurations != null && getNTServiceConfigurations.Count > 0)
            {
                // One merged record is written per distinct group name, so sections sharing group
                // "G1" end up as a single saved config for "G1".
                List<string> ntServiceGroupNames = getNTServiceConfigurations.Select(o => o.groupName).Distinct().ToList();

                foreach (string ntServiceGroupName in ntServiceGroupNames)
                {
                    var initialDeserializedData = new MonitoringNTServices();
                    var ntServiceConfigurationMappings = new MonitoringNTServices();

                    List<MappingSection> deserializedNTServiceConfigData = getNTServiceConfigurations.FindAll(r => r.groupName == ntServiceGroupName);
                    // All is used here as a loop. The lambda always returns true, so every section
                    // of the group is visited and its deserialized services are appended in
                    // section order.
                    deserializedNTServiceConfigData.All(m =>
                    {
                        initialDeserializedData.AddRange(MonitorConfigSerializer.Deserialize<MonitoringNTServices>(m.serializedMonitorConfig, PluginDataFormat.Json));
                        return true;
                    });

                    // Clears the auto-correct settings on every merged service before any
                    // filtering. The saved config therefore carries setToExpectedState false, zero
                    // retries and a zero current count, whatever the sections held.
                    initialDeserializedData.ForEach(ntServiceConfig =>
                    {
                        ntServiceConfig.setToExpectedState = false;
                        ntServiceConfig.maxAutoCorrectRetry = 0;
                        ntServiceConfig.currentAutoCorrectCount = 0;
                    });

                    // Running entries are kept first and in full. Entries whose expected state is
                    // neither Running nor Stopped are never carried into the merged list.
                    ntServiceConfigurationMappings.AddRange(initialDeserializedData.FindAll(r => r.expectedState == ExpectedMonitoringState.Running));
                    var stoppedNtServices = initialDeserializedData.FindAll(r => r.expectedState == ExpectedMonitoringState.Stopped);
                    // A Stopped entry is added only if no entry with the same name is already in
                    // the list. Example: if service "A" is Running in one section and Stopped in
                    // another, only the Running entry survives.
                    ntServiceConfigurationMappings.AddRange(stoppedNtServices.Where(stoppedNTService => ntServiceConfigurationMappings.All(configuredNTService => configuredNTService.name != stoppedNTService.name)));

                    var getServices = new MonitoringNTServices();
                    // Groups by name and then by expected state, and keeps the first entry of each
                    // pair. Example: two Running "A" entries from different sections become one.
                    // Together with the Running-over-Stopped step, this leaves at most one entry
                    // per service name.
                    getServices.AddRange(ntServiceConfigurationMappings.GroupBy(c => c.name)
                                                        .SelectMany(listOne =>
                                                                    listOne.GroupBy(s => s.expectedState),
                                                                    (listOne, listTwo) => listTwo.First()));

                    // The cleaned list is serialized back to JSON and saved under the group's name
                    // with the NTService plugin name, replacing the per-section configs with one
                    // record.
                    string serializedConfigData = MonitorConfigSerializer.Serialize(getServices, PluginDataFormat.Json);
                    var monitoringNTServices = B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "BizTalk",
                                ntServiceGroupName, PluginNames.NTService, serializedConfigData, out bool isUpdated);
                }
            }
            
        }

        //Note: Merging the File Mappings to a single record instead of multiple rows on specific plugin.
        private void FileMapping(List<MappingSection> getFileConfigurations, string pluginName)
        {
            // The sections are flattened into one list in input order without deduplication, so an
            // entry present in two sections is saved twice. An empty input list with a handled
            // plugin name still writes a record holding an empty list.
            string serializedConfigData = string.Empty;
            var groupMappingName = "FileLocation";
            // The plugin name is compared case-sensitively against "File", "FTP" and "SFTP". Any
            // other value falls through the switch, and nothing is saved.
            switch (pluginName)
            {
                case "File":
                    var fileConfigurationMappings = new FileMonitoringProcessList();
                    foreach (MappingSection getFileConfigurationMapping in getFileConfigurations)
                    {
                        // Each section's JSON is read as a file list, and its items are appended
                        // one by one to the shared list.
                        foreach (FileMonitoringProcess metaData in MonitorConfigSerializer.Deserialize<FileMonitoringProcessList>(getFileConfigurationMapping.serializedMonitorConfig, PluginDataFormat.Json))
                        {
                            fileConfigurationMappings.Add(metaData);
                        }
                    }
                    serializedConfigData = MonitorConfigSerializer.Serialize(fileConfigurationMappings, PluginDataFormat.Json);
                    // Both the category argument and the group name are "FileLocation", so all
                    // File sections collapse into a single stored config.
                    var fileMonitor = B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "FileLocation",
                       groupMappingName, pluginName, serializedConfigData, out bool isUpdated);
                    break;
                case "FTP":
                    var ftpConfigurationMappings = new MonitoringFTPList();
                    foreach (MappingSection getFileConfigurationMapping in getFileConfigurations)
                    {
                        // Same flattening as the File case, using the FTP list type to read each
                        // section's JSON.
                        foreach (MonitoringFTP metaData in MonitorConfigSerializer.Deserialize<MonitoringFTPList>(getFileConfigurationMapping.serializedMonitorConfig, PluginDataFormat.Json))
                        {
                            ftpConfigurationMappings.Add(metaData);
                        }
                    }
                    serializedConfigData = MonitorConfigSerializer.Serialize(ftpConfigurationMappings, PluginDataFormat.Json);
                    // Saved under the same "FileLocation" category and group, but with pluginName
                    // "FTP", giving a record separate from the File one.
                    var ftpMonitor = B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "FileLocation",
                       groupMappingName, pluginName, serializedConfigData, out bool isFTPServerUpdated);
                    break;
                case "SFTP":
                    var sftpConfigurationMappings = new MonitoringSFTPList();
                    foreach (MappingSection getFileConfigurationMapping in getFileConfigurations)
                    {
                        // SFTP sections are flattened the same way, each read as an SFTP list.
                        foreach (MonitoringSFTP metaData in MonitorConfigSerializer.Deserialize<MonitoringSFTPList>(getFileConfigurationMapping.serializedMonitorConfig, PluginDataFormat.Json))
                        {
                            sftpConfigurationMappings.Add(metaData);
                        }
                    }
                    serializedConfigData = MonitorConfigSerializer.Serialize(sftpConfigurationMappings, PluginDataFormat.Json);
                    // The SFTP merged list becomes one record under "FileLocation" with plugin
                    // name "SFTP".
                    var sftpMonitor = B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "FileLocation",
                       groupMappingName, pluginName, serializedConfigData, out bool isSFTPServerUpdated);
                    break;
            }
        }

        //Note: Merging the Queues Mappings to a single record instead of multiple rows on specific plugin.
        private void QueueMapping(List<MappingSection> queueMappings, string pluginName)
        {
            // Works like FileMapping but for queues. All sections of one plugin are merged into a
            // single list and saved under the fixed group "Queues".
            string serializedConfigData = string.Empty;
            var groupMappingName = "Queues";
            // Only "MSMQ", "AzureServiceBusQueue" and "IBMMQ" are handled, matched exactly; other
            // plugin names write nothing.
            switch (pluginName)
            {
                case "MSMQ":
                    var msmqConfigurationMappings = new MonitoringMSMQueues();
                    foreach (MappingSection getMSMQMapping in queueMappings)
                    {
                        // Each MSMQ section's JSON is deserialized, and its queues are appended
                        // without checking for duplicates.
                        foreach (MonitoringMSMQueue metaData in MonitorConfigSerializer.Deserialize<MonitoringMSMQueues>(getMSMQMapping.serializedMonitorConfig, PluginDataFormat.Json))
                        {
                            msmqConfigurationMappings.Add(metaData);
                        }
                    }
                    serializedConfigData = MonitorConfigSerializer.Serialize(msmqConfigurationMappings, PluginDataFormat.Json);
                    // The category argument and the group name are both "Queues", so the MSMQ
                    // sections become one stored record.
                    var msmqMonitor = B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "Queues",
                       groupMappingName, pluginName, serializedConfigData, out bool isMSMQUpdated);
                    break;
                case "AzureServiceBusQueue":
                    var azureServiceBusConfigurationMappings = new MonitoringServiceBusQueues();
                    foreach (MappingSection getAzureMapping in queueMappings)
                    {
                        // Service Bus sections are flattened in input order into one list.
                        foreach (MonitoringServiceBusQueue metaData in MonitorConfigSerializer.Deserialize<MonitoringServiceBusQueues>(getAzureMapping.serializedMonitorConfig, PluginDataFormat.Json))
                        {
                            azureServiceBusConfigurationMappings.Add(metaData);
                        }
                    }
                    serializedConfigData = MonitorConfigSerializer.Serialize(azureServiceBusConfigurationMappings, PluginDataFormat.Json);
                    // Written as one "Queues" record with plugin name "AzureServiceBusQueue".
                    var azureServiceBusMonitor = B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "Queues",
                       groupMappingName, pluginName, serializedConfigData, out bool isServiceBusUpdated);
                    break;
                case "IBMMQ":
                    var ibmMQConfigurationMappings = new MonitoringIBMMQueues();
                    foreach (MappingSection getIBMMQMapping in queueMappings)
                    {
                        // IBM MQ sections are deserialized and appended the same way as the other
                        // queue types.
                        foreach (MonitoringIBMMQueue metaData in MonitorConfigSerializer.Deserialize<MonitoringIBMMQueues>(getIBMMQMapping.serializedMonitorConfig, PluginDataFormat.Json))
                        {
                            ibmMQConfigurationMappings.Add(metaData);
                        }
                    }
                    serializedConfigData = MonitorConfigSerializer.Serialize(ibmMQConfigurationMappings, PluginDataFormat.Json);
                    // The merged IBM MQ list is saved as a single "Queues" record with plugin name
                    // "IBMMQ".
                    var ibmMQMonitor = B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "Queues",
                       groupMappingName, pluginName, serializedConfigData, out bool isIBMMQUpdated);
                    break;
            }
        }
     }
}
