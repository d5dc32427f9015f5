/*
 * Saves application-level monitoring settings from a set of mapping sections, split by plugin. For
 * receive locations, send ports, send port groups and orchestrations, all sections of one group
 * are deserialized and merged into a single collection. Their auto-correct settings are then
 * cleared and the collection is cut down to one entry per artifact name, with a fixed precedence
 * of expected states. The result is serialized and stored with ManageAlertMonitorConfig.
 * Service-instance sections skip all of this and are stored as they arrive. Every save passes the
 * instance's domainName, userName, environmentSettings and globalAlarmId with the scope
 * "Application".
 */
using SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects;
using SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects;
using SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects;
using SELVETRO.Plugin.App.SendPorts.Common.EntityObjects;
using SELVETRO.Plugin.Common;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System.Collections.Generic;
using System.Linq;
using OrchestrationEntities = SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects;
using ReceiveLocationEntities = SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects;
using SendPortEntities = SELVETRO.Plugin.App.SendPorts.Common.EntityObjects;
using SendPortGroupEntities = SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.V2.Admin
{
    internal partial class BizTalkGroupConfigurationManagement
    {
         /// <summary>
         /// Saves in a fixed order: receive locations, send ports, send port groups,
         /// orchestrations, then service instances. Each save is keyed by group name and plugin
         /// name. Sections whose pluginName matches none of these five are never read.
         /// </summary>
         private void ApplicationArtifactsMappings(MappingSections applicationAdvanced)
        {
            // FindAll returns an empty list, not null, when no section matches. A plugin with no
            // sections is therefore skipped at its Count check below.
            List<MappingSection> orchestrations = applicationAdvanced.FindAll(o => o.pluginName == PluginNames.Orchestrations);
            List<MappingSection> RHandSConfigs = applicationAdvanced.FindAll(s => s.pluginName == PluginNames.Service_Instances);
            // This list holds the SendPortGroups sections and drives the send-port-group block
            // further down.
            List<MappingSection> receivePortConfigs = applicationAdvanced.FindAll(s => s.pluginName == PluginNames.SendPortGroups);
            List<MappingSection> receiveLocationConfigs = applicationAdvanced.FindAll(r => r.pluginName == PluginNames.ReceiveLocations);
            List<MappingSection> sendPorts = applicationAdvanced.FindAll(s => s.pluginName == PluginNames.SendPorts);

            if (receiveLocationConfigs != null)
            {
                if (receiveLocationConfigs.Count > 0)
                {
                    // There is one save per distinct group name. Sections sharing a group are
                    // merged first, so all of them end up in that group's single stored
                    // collection.
                    IEnumerable<string> applicationNames = receiveLocationConfigs.Select(o => o.groupName).Distinct();
                    foreach (string applicationGroupName in applicationNames)
                    {
                        MonitoringReceiveLocationCollection initialDeserializedData = new MonitoringReceiveLocationCollection();
                        MonitoringReceiveLocationCollection configuredReceiveLocations = new MonitoringReceiveLocationCollection();
                        MonitoringReceiveLocationCollection receiveLocations = new MonitoringReceiveLocationCollection();

                        List<MappingSection> filteredReceiveLocations = receiveLocationConfigs.FindAll(r => r.groupName == applicationGroupName);
                        // All serves as a loop here. The lambda always returns true, so every
                        // section of the group is deserialized and appended in list order.
                        filteredReceiveLocations.All(m =>
                        {
                            initialDeserializedData.AddRange(MonitorConfigSerializer.Deserialize<MonitoringReceiveLocationCollection>(m.serializedMonitorConfig));
                            return true;
                        });

                        // Auto-correct is switched off for every merged entry, whatever the stored
                        // configuration held: retry limit and current count go to 0 and
                        // setToExpectedState to false.
                        initialDeserializedData.ForEach(receiveLocation =>
                        {
                            receiveLocation.maxAutoCorrectRetry = 0;
                            receiveLocation.currentAutoCorrectCount = 0;
                            receiveLocation.setToExpectedState = false;
                        });

                        // Enabled entries take precedence. A Disabled entry is added only if no
                        // entry with its name is already in the collection. Entries whose
                        // expectedState is neither Enabled nor Disabled are not carried over.
                        configuredReceiveLocations.AddRange(initialDeserializedData.FindAll(r => r.expectedState == ReceiveLocationEntities.ExpectedMonitoringState.Enabled));
                        List<MonitoringReceiveLocation> disabledReceiveLocations = initialDeserializedData.FindAll(r => r.expectedState == ReceiveLocationEntities.ExpectedMonitoringState.Disabled);
                        configuredReceiveLocations.AddRange(disabledReceiveLocations.Where(disabledRL => configuredReceiveLocations.All(configuredRL => configuredRL.name!= disabledRL.name)));
                         
                        // Groups by name, then by expectedState within each name, and keeps the
                        // first entry of each pair. This removes repeats coming from several
                        // sections. Example: merged [A Enabled, B Disabled, A Disabled, A Enabled]
                        // keeps both Enabled A entries, drops Disabled A because A is present, and
                        // adds B. The grouping then leaves [first A, B].
                        receiveLocations.AddRange(configuredReceiveLocations.
                           GroupBy(c => c.name).
                           SelectMany(listOne => listOne.
                               GroupBy(s => s.expectedState),
                           (listOne, listTwo) => listTwo.First()));

                        // Serializes the reduced collection; this text is what gets stored for the
                        // group.
                        string serializedData = SELVETRO.Plugin.Common.MonitorConfigSerializer.Serialize(receiveLocations);
                        bool output;
                        // Stores the merged list for this group under the ReceiveLocations plugin,
                        // one call per group.
                        Managers.Database.B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "Application", applicationGroupName, PluginNames.ReceiveLocations, serializedData, out output);
                    }
                }
            }

            if (sendPorts != null)
            {
                if (sendPorts.Count > 0)
                {
                    IEnumerable<string> applicationNames = sendPorts.Select(s => s.groupName).Distinct();
                    foreach (string sendPortApplicationName in applicationNames)
                    {
                        MonitoringSendPortCollection initialDeserializedData = new MonitoringSendPortCollection();
                        MonitoringSendPortCollection configuredSendPorts = new MonitoringSendPortCollection();
                        MonitoringSendPortCollection sendPortConfiguration = new MonitoringSendPortCollection();

                        // Works like the receive-location block, with three states instead of two.
                        List<MappingSection> filteredSendPorts = sendPorts.FindAll(r => r.groupName == sendPortApplicationName);
                        filteredSendPorts.All(m =>
                        {
                            initialDeserializedData.AddRange(MonitorConfigSerializer.Deserialize<MonitoringSendPortCollection>(m.serializedMonitorConfig));
                            return true;
                        });

                        // Same reset as for receive locations: no auto-correct survives the merge.
                        initialDeserializedData.ForEach(sendPortConfig =>
                        {
                            sendPortConfig.setToExpectedState = false;
                            sendPortConfig.maxAutoCorrectRetry = 0;
                            sendPortConfig.currentAutoCorrectCount = 0;
                        });

                        // Precedence is Started, then Stopped, then Unenlisted. A port that is
                        // Stopped in one section and Started in another is saved as Started.
                        configuredSendPorts.AddRange(initialDeserializedData.FindAll(r => r.expectedState == SendPortEntities.ExpectedMonitoringState.Started));

                        List<MonitoringSendPort> stoppedSendPorts = initialDeserializedData.FindAll(r => r.expectedState == SendPortEntities.ExpectedMonitoringState.Stopped);
                        List<MonitoringSendPort> unenlistedSendPorts = initialDeserializedData.FindAll(s => s.expectedState == SendPortEntities.ExpectedMonitoringState.Unenlisted);

                        // Adds a Stopped entry only when no Started entry, or Stopped entry
                        // already added, has its name.
                        configuredSendPorts.AddRange(stoppedSendPorts.Where(stoppedSendPort => configuredSendPorts.All(configuredSendPort => configuredSendPort.name != stoppedSendPort.name)));
                        // Runs only after the Stopped entries are in, so an Unenlisted entry is
                        // skipped even when its name appears only as Stopped. Entries with any
                        // other expectedState are left out.
                        configuredSendPorts.AddRange(unenlistedSendPorts.Where(unenlistedSendPort => configuredSendPorts.All(configuredSendPort => configuredSendPort.name != unenlistedSendPort.name)));

                        // With the precedence above, the name-then-state grouping leaves exactly
                        // one entry per send port name, the first one added.
                        sendPortConfiguration.AddRange(configuredSendPorts.
                            GroupBy(c => c.name).
                            SelectMany(listOne => listOne.
                                GroupBy(s => s.expectedState),
                            (listOne, listTwo) => listTwo.First()));

                        string serializedSendPortConfig = SELVETRO.Plugin.Common.MonitorConfigSerializer.Serialize(sendPortConfiguration);
                        bool output;
                        // Stores the merged list under the SendPorts plugin, keyed by the group
                        // name.
                        Managers.Database.B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "Application", sendPortApplicationName, PluginNames.SendPorts, serializedSendPortConfig, out output);
                    }
                }
            }

            if (receivePortConfigs != null) 
            {
                if (receivePortConfigs.Count > 0)
                {

                    // Group names come from the SendPortGroups sections, so each send port group
                    // collection is stored under its own group.
                    IEnumerable<string> applicationNames = receivePortConfigs.Select(s => s.groupName).Distinct();
                    foreach (string sendPortGroupName in applicationNames)
                    {
                        MonitoringSendPortGroupCollection initialDeserializedData = new MonitoringSendPortGroupCollection();
                        MonitoringSendPortGroupCollection configuredSendPortGroups = new MonitoringSendPortGroupCollection();
                        MonitoringSendPortGroupCollection sendPortGroups = new MonitoringSendPortGroupCollection();

                        List<MappingSection> itemsToBeAdded = receivePortConfigs.FindAll(r => r.groupName == sendPortGroupName);
                        itemsToBeAdded.All(m =>
                        {
                            initialDeserializedData.AddRange(MonitorConfigSerializer.Deserialize<MonitoringSendPortGroupCollection>(m.serializedMonitorConfig));
                            return true;
                        });

                        // Clears auto-correct on every merged send port group entry, as in the
                        // blocks above.
                        initialDeserializedData.ForEach(sendPortGroupConfig =>
                        {
                            sendPortGroupConfig.currentAutoCorrectCount = 0;
                            sendPortGroupConfig.setToExpectedState = false;
                            sendPortGroupConfig.maxAutoCorrectRetry = 0;
                        });

                        configuredSendPortGroups = new MonitoringSendPortGroupCollection();
                        // Uses the same Started, Stopped, Unenlisted precedence as for send ports.
                        // A group that is Started in any section stays Started.
                        configuredSendPortGroups.AddRange(initialDeserializedData.FindAll(r => r.expectedState == SendPortGroupEntities.ExpectedMonitoringState.Started));
                        List<MonitoringSendPortGroup> stoppedSendPortGroups = initialDeserializedData.FindAll(r => r.expectedState == SendPortGroupEntities.ExpectedMonitoringState.Stopped);
                        List<MonitoringSendPortGroup> unenlistedSendPortGroups = initialDeserializedData.FindAll(i => i.expectedState == SendPortGroupEntities.ExpectedMonitoringState.Unenlisted);

                        configuredSendPortGroups.AddRange(stoppedSendPortGroups.Where(sendPortGroup => configuredSendPortGroups.All(configSPG => configSPG.name != sendPortGroup.name)));
                        // Runs after the Stopped entries are added, so an Unenlisted entry with a
                        // name already present as Started or Stopped is dropped.
                        configuredSendPortGroups.AddRange(unenlistedSendPortGroups.Where(unEnlistedSendPortGroup => configuredSendPortGroups.All(configSPG => configSPG.name != unEnlistedSendPortGroup.name)));

                        // Keeps the first entry per name-and-state pair. After the precedence step
                        // this leaves one entry per name.
                        sendPortGroups.AddRange(configuredSendPortGroups.
                            GroupBy(c => c.name).
                            SelectMany(listOne => listOne.
                                GroupBy(s => s.expectedState),
                            (listOne, listTwo) => listTwo.First()));

                        string channelconfig = SELVETRO.Plugin.Common.MonitorConfigSerializer.Serialize(sendPortGroups);
                        bool output;
                        // Stores the result under the SendPortGroups plugin for this group name.
                        Managers.Database.B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "Application", sendPortGroupName, PluginNames.SendPortGroups, channelconfig, out output);
                    }
                }
            }

            if (orchestrations != null)
            {
                if (orchestrations.Count > 0)
                {
                    IEnumerable<string> applicationNames = orchestrations.Select(o => o.groupName).Distinct();
                    foreach (string orchestrationGroupName in applicationNames)
                    {
                        MonitoringOrchestrationCollection initialDeserializedData = new MonitoringOrchestrationCollection();
                        // Collects only the orchestration sections of the current group before
                        // they are merged.
                        List<MappingSection> filteredOrchestrations = orchestrations.FindAll(r => r.groupName == orchestrationGroupName);
                        filteredOrchestrations.All(m =>
                        {
                            initialDeserializedData.AddRange(MonitorConfigSerializer.Deserialize<MonitoringOrchestrationCollection>(m.serializedMonitorConfig));
                            return true;
                        });

                        // These collections are created after deserialization. Only their use
                        // below matters, not where they are declared.
                        MonitoringOrchestrationCollection configuredOrchestration = new MonitoringOrchestrationCollection();
                        MonitoringOrchestrationCollection configurationItem = new MonitoringOrchestrationCollection();

                        // Clears auto-correct for every merged orchestration entry before the
                        // precedence step.
                        initialDeserializedData.ForEach(orchestrationConfig =>
                        {
                            orchestrationConfig.setToExpectedState = false;
                            orchestrationConfig.maxAutoCorrectRetry = 0;
                            orchestrationConfig.currentAutoCorrectCount = 0;
                        });

                        // Orchestrations follow the same precedence: Started, then Stopped, then
                        // Unenlisted. Each later state is added only for names not yet present.
                        configuredOrchestration.AddRange(initialDeserializedData.FindAll(r => r.expectedState == OrchestrationEntities.ExpectedMonitoringState.Started));
                        List<MonitoringOrchestration> stoppedOrchestrations = initialDeserializedData.FindAll(r => r.expectedState == OrchestrationEntities.ExpectedMonitoringState.Stopped);
                        List<MonitoringOrchestration> unenlistedItems = initialDeserializedData.FindAll(unEnlisted => unEnlisted.expectedState == OrchestrationEntities.ExpectedMonitoringState.Unenlisted);

                        configuredOrchestration.AddRange(stoppedOrchestrations.Where(stoppedOrchestration => configuredOrchestration.All(configOrchestration => configOrchestration.name != stoppedOrchestration.name)));
                        // Checked against the collection after the Stopped entries are added, so a
                        // Stopped name blocks its Unenlisted entry too.
                        configuredOrchestration.AddRange(unenlistedItems.Where(unElistedItem => configuredOrchestration.All(configOrchestration => configOrchestration.name != unElistedItem.name)));

                        // Example: [X Unenlisted, X Stopped, Y Started] adds Y, then Stopped X,
                        // skips Unenlisted X, and stores [Y, X Stopped].
                        configurationItem.AddRange(configuredOrchestration.
                            GroupBy(c => c.name).
                            SelectMany(listOne => listOne.
                                GroupBy(s => s.expectedState),
                            (listOne, listTwo) => listTwo.First()));


                        string orchestrationconfig = SELVETRO.Plugin.Common.MonitorConfigSerializer.Serialize(configurationItem);
                        bool output;
                        // Stores under the Orchestrations plugin, one call per orchestration
                        // group.
                        Managers.Database.B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "Application", orchestrationGroupName, PluginNames.Orchestrations, orchestrationconfig, out output);

                    }
                }
            }

            if (RHandSConfigs != null) 
            {
                if (RHandSConfigs.Count > 0)
                {
                    // Service-instance sections are neither deserialized nor merged. Each
                    // section's stored text is saved as is, in list order, so two sections with
                    // the same group name lead to two saves for that group.
                    foreach (var item in RHandSConfigs)
                    {
                        bool output;
                        // item.pluginName equals PluginNames.Service_Instances here, because of
                        // the filter at the top of the method.
                        Managers.Database.B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "Application", item.groupName, item.pluginName, item.serializedMonitorConfig, out output);
                    }
                }
            }
        }
    }
}
