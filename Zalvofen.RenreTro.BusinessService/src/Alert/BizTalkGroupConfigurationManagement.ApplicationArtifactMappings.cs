/*
 * Merges the advanced monitoring settings that were mapped per application into one stored
 * configuration for each application and artifact plugin. The incoming sections are split by
 * plugin name. For receive locations, send ports, send port groups and orchestrations, the
 * sections of each distinct group name are deserialized from XML and pooled. The pooled entries
 * then have auto-correct switched off, keep one entry per name by expected-state priority, and are
 * serialized back to XML and saved. Service instance sections skip that merge and are saved one by
 * one as received.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects;
using SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects;
using SELVETRO.Plugin.App.SendPorts.Common.EntityObjects;
using SELVETRO.Plugin.Common;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects;
using ReceiveLocationMonitoringState = SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.ExpectedMonitoringState;
using SendPortMonitoringState = SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.ExpectedMonitoringState;
using SendPortGroupMonitoringState = SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects.ExpectedMonitoringState;
using OrchestrationMonitoringState = SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects.ExpectedMonitoringState;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Alert
{
    partial class BizTalkGroupConfigurationManagement
    {
        /// <summary>
        /// Only sections whose plugin name matches one of the five checked below are used; any
        /// others are ignored. Each distinct group name gives one save per plugin, so several
        /// sections with the same group name and plugin are folded together rather than saved
        /// separately.
        /// </summary>
        private void ApplicationArtifactsMappings(MappingSections applicationAdvanced)
        {
            // Each FindAll returns a new list, which may be empty, so the Count checks below are
            // what skip plugins that have no sections.
            List<MappingSection> orchestrations = applicationAdvanced.FindAll(
                o => o.pluginName == PluginNames.Orchestrations);
            List<MappingSection> serviceInstances = applicationAdvanced.FindAll(
                s => s.pluginName == PluginNames.Service_Instances);
            List<MappingSection> sendPortGroups = applicationAdvanced.FindAll(
                s => s.pluginName == PluginNames.SendPortGroups);
            List<MappingSection> receiveLocations = applicationAdvanced.FindAll(
                r => r.pluginName == PluginNames.ReceiveLocations);
            List<MappingSection> sendPorts =
                applicationAdvanced.FindAll(s => s.pluginName == PluginNames.SendPorts);

            #region Application Wise Advanced Mapping

            if (receiveLocations != null && receiveLocations.Count > 0)
            {
                // Distinct makes sure each application group is processed once, even when several
                // sections carry its name.
                var collectionGroup =
                    receiveLocations.Select(o => o.groupName).Distinct();
                foreach (string applicationGroupName in collectionGroup)
                {
                    // Three fresh collections per group keep one application's data out of the
                    // next: the raw pooled entries, the priority-filtered list and the final
                    // deduplicated result.
                    MonitoringReceiveLocationCollection configuredReceiveLocations =
                        new MonitoringReceiveLocationCollection();

                    MonitoringReceiveLocationCollection initialDeserializedData =
                        new MonitoringReceiveLocationCollection();

                    MonitoringReceiveLocationCollection mergerdData =
                        new MonitoringReceiveLocationCollection();

                    // All is used as a loop here: the lambda always returns true, so every section
                    // of this group is visited and its XML payload is appended to the pool in
                    // section order.
                    receiveLocations.FindAll(r => r.groupName == applicationGroupName).All(m =>
                    {
                        initialDeserializedData.AddRange(
                            MonitorConfigSerializer.Deserialize<MonitoringReceiveLocationCollection>(
                                m.serializedMonitorConfig, PluginDataFormat.Xml));
                        return true;
                    });
                    // Auto-correct is turned off for everything saved at application level: zero
                    // retries, a zeroed counter and no forcing back to the expected state,
                    // whatever the incoming XML said.
                    initialDeserializedData.ForEach(receiveLocation =>
                    {
                        receiveLocation.maxAutoCorrectRetry = 0;
                        receiveLocation.currentAutoCorrectCount = 0;
                        receiveLocation.setToExpectedState = false;
                    });
                    // Identifying the bounced receive locations to be included after the configured enable receive locations
                    configuredReceiveLocations.AddRange(initialDeserializedData.FindAll(r =>
                        r.expectedState == ReceiveLocationMonitoringState.Enabled));
                    // Enabled entries go in first and take precedence, and a Disabled entry is
                    // added only when no entry of the same name is already listed. For example,
                    // sections holding {X Enabled} and {X Disabled, Y Disabled} yield X Enabled
                    // and Y Disabled. Entries whose expected state is neither Enabled nor Disabled
                    // are not carried forward.
                    var disabledRecLocation = initialDeserializedData.FindAll(r =>
                        r.expectedState == ReceiveLocationMonitoringState.Disabled);
                    configuredReceiveLocations.AddRange(disabledRecLocation.Where(disabledRL =>
                        configuredReceiveLocations.All(configuredRL => configuredRL.name != disabledRL.name)));


                    // Smart-Merge and removing duplicates
                    mergerdData.AddRange(
                        configuredReceiveLocations
                            .GroupBy(c => c.name)
                            .SelectMany(listOne => listOne.GroupBy(s => s.expectedState),
                                (listOne, listTwo) => listTwo.First()));
                    // The grouping by name, then by expected state, keeps the first entry of each
                    // name and state pair, so repeated Enabled entries for one name collapse to
                    // one. The save uses domainName, userName, environmentSettings and
                    // globalAlarmId from the class's fields, which are not set here, so they must
                    // already describe the target alarm.
                    string serializedXml =
                        MonitorConfigSerializer.Serialize(mergerdData, PluginDataFormat.Xml);
                    // Save the merged configuration for the application
                    B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName,
                        environmentSettings, globalAlarmId, "Application", applicationGroupName,
                        PluginNames.ReceiveLocations, serializedXml, out _);
                }
            }

            // Send ports follow the receive location pattern, but with three states in priority
            // order: Started, then Stopped, then Bound.
            if (sendPorts != null && sendPorts.Count > 0)
            {
                var collectionGroup =
                    sendPorts.Select(s => s.groupName).Distinct();
                foreach (string sendPortApplicationName in collectionGroup)
                {
                    MonitoringSendPortCollection initialDeserializedData =
                        new MonitoringSendPortCollection();
                    MonitoringSendPortCollection configuredSendPorts =
                        new MonitoringSendPortCollection();
                    MonitoringSendPortCollection mergerdData =
                        new MonitoringSendPortCollection();
                    // The sections of this application are pooled in order, as for receive
                    // locations.
                    sendPorts.FindAll(r => r.groupName == sendPortApplicationName).All(m =>
                    {
                        initialDeserializedData.AddRange(
                            MonitorConfigSerializer.Deserialize<MonitoringSendPortCollection>(
                                m.serializedMonitorConfig, PluginDataFormat.Xml));
                        return true;
                    });

                    // This applies the same auto-correct reset as for receive locations, so the
                    // saved send port settings never carry retries or forced state changes.
                    initialDeserializedData.ForEach(sendPortConfig =>
                    {
                        sendPortConfig.setToExpectedState = false;
                        sendPortConfig.maxAutoCorrectRetry = 0;
                        sendPortConfig.currentAutoCorrectCount = 0;
                    });
                    configuredSendPorts.AddRange(initialDeserializedData.FindAll(r =>
                            r.expectedState == SendPortMonitoringState.Started));

                    // A Stopped entry is added only for names that have no Started entry.
                    var stoppedSendPorts = initialDeserializedData.FindAll(r =>
                        r.expectedState == SendPortMonitoringState.Stopped);
                    configuredSendPorts.AddRange(stoppedSendPorts.Where(stoppedSendPort =>
                        configuredSendPorts.All(configuredSendPort =>
                            configuredSendPort.name != stoppedSendPort.name)));

                    // A Bound entry is added only for names that have no Started or Stopped entry.
                    // For example, a pool of {P Bound, P Stopped, Q Bound} becomes P Stopped and Q
                    // Bound. Entries in any other state are dropped.
                    var unEnlistedSendPorts = initialDeserializedData.FindAll(s =>
                         s.expectedState == SendPortMonitoringState.Bound);
                    configuredSendPorts.AddRange(unEnlistedSendPorts.Where(unEnlisted =>
                        configuredSendPorts.All(configuredSendPort =>
                            configuredSendPort.name != unEnlisted.name)));
                    // Smart-Merge and removing duplicates
                    mergerdData.AddRange(
                        configuredSendPorts
                            .GroupBy(c => c.name)
                            .SelectMany(listOne => listOne.GroupBy(s => s.expectedState),
                                (listOne, listTwo) => listTwo.First()));
                    // The merged send ports are saved under the SendPorts plugin name, with the
                    // application name as the group key.
                    string serializedXml =
                        MonitorConfigSerializer.Serialize(mergerdData, PluginDataFormat.Xml);
                    // Save the merged configuration for the application
                    B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName,
                        environmentSettings, globalAlarmId, "Application", sendPortApplicationName,
                        PluginNames.SendPorts, serializedXml, out _);
                }
            }

            // Send port groups use the same Started, Stopped, Bound priority as send ports.
            if (sendPortGroups != null && sendPortGroups.Count > 0)
            {
                var collectionGroup =
                    sendPortGroups.Select(s => s.groupName).Distinct();
                foreach (string sendPortGroupName in collectionGroup)
                {
                    MonitoringSendPortGroupCollection initialDeserializedData =
                        new MonitoringSendPortGroupCollection();
                    MonitoringSendPortGroupCollection configuredSendPortGroups =
                        new MonitoringSendPortGroupCollection();
                    MonitoringSendPortGroupCollection mergerdData =
                        new MonitoringSendPortGroupCollection();
                    // Every section for this group name is deserialized into the one pool.
                    sendPortGroups.FindAll(r => r.groupName == sendPortGroupName).All(m =>
                    {
                        initialDeserializedData.AddRange(
                            MonitorConfigSerializer.Deserialize<MonitoringSendPortGroupCollection>(
                                m.serializedMonitorConfig, PluginDataFormat.Xml));
                        return true;
                    });

                    // The settings are reset before filtering, so any duplicates that survive
                    // carry identical auto-correct values.
                    initialDeserializedData.ForEach(sendPortGroupConfig =>
                    {
                        sendPortGroupConfig.currentAutoCorrectCount = 0;
                        sendPortGroupConfig.setToExpectedState = false;
                        sendPortGroupConfig.maxAutoCorrectRetry = 0;
                    });
                    configuredSendPortGroups.AddRange(initialDeserializedData.FindAll(r =>
                        r.expectedState == SendPortGroupMonitoringState.Started));

                    var stoppedSendPortGroupItems = initialDeserializedData.FindAll(r =>
                        r.expectedState == SendPortGroupMonitoringState.Stopped);

                    // Both state lists are taken from the pool before either is appended. Because
                    // the Stopped list is appended first, Stopped still wins over Bound when the
                    // two share a name.
                    var unEnlistedSendPortGroupItems = initialDeserializedData.FindAll(i =>
                        i.expectedState == SendPortGroupMonitoringState.Bound);
                    configuredSendPortGroups.AddRange(stoppedSendPortGroupItems.Where(
                        sendPortGroup =>
                            configuredSendPortGroups.All(configSPG =>
                                configSPG.name != sendPortGroup.name)));
                    // This check also sees the Stopped entries just appended, which is what keeps
                    // a Bound duplicate out.
                    configuredSendPortGroups.AddRange(unEnlistedSendPortGroupItems.Where(
                        unEnlistedSendPortGroup =>
                            configuredSendPortGroups.All(configSPG =>
                                configSPG.name != unEnlistedSendPortGroup.name)));
                    // Smart-Merge and removing duplicates
                    mergerdData.AddRange(
                        configuredSendPortGroups
                            .GroupBy(c => c.name)
                            .SelectMany(listOne => listOne.GroupBy(s => s.expectedState),
                                (listOne, listTwo) => listTwo.First()));
                    // The merged send port groups are saved with the SendPortGroups plugin name.
                    string serializedXml =
                        MonitorConfigSerializer.Serialize(mergerdData, PluginDataFormat.Xml);
                    // Save the merged configuration for the application
                    B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName,
                        environmentSettings, globalAlarmId, "Application", sendPortGroupName,
                        PluginNames.SendPortGroups, serializedXml, out _);
                }
            }

            // Orchestrations repeat the send port group steps, using the orchestration state enum.
            if (orchestrations != null && orchestrations.Count > 0)
            {
                var collectionGroup =
                    orchestrations.Select(s => s.groupName).Distinct();
                foreach (string orchestrationGroupName in collectionGroup)
                {
                    MonitoringOrchestrationCollection initialDeserializedData =
                        new MonitoringOrchestrationCollection();
                    MonitoringOrchestrationCollection configuredOrchestration =
                        new MonitoringOrchestrationCollection();
                    MonitoringOrchestrationCollection mergerdData =
                        new MonitoringOrchestrationCollection();
                    // The sections are pooled per orchestration group name in section order.
                    orchestrations.FindAll(r => r.groupName == orchestrationGroupName).All(m =>
                    {
                        initialDeserializedData.AddRange(
                            MonitorConfigSerializer.Deserialize<MonitoringOrchestrationCollection>(
                                m.serializedMonitorConfig, PluginDataFormat.Xml));
                        return true;
                    });

                    // Auto-correct is switched off for orchestrations as for the other artifact
                    // kinds.
                    initialDeserializedData.ForEach(orchestrationConfig =>
                    {
                        orchestrationConfig.setToExpectedState = false;
                        orchestrationConfig.maxAutoCorrectRetry = 0;
                        orchestrationConfig.currentAutoCorrectCount = 0;
                    });
                    configuredOrchestration.AddRange(initialDeserializedData.FindAll(r =>
                        r.expectedState == OrchestrationMonitoringState.Started));

                    var stoppedOrchestrations = initialDeserializedData.FindAll(r =>
                        r.expectedState == OrchestrationMonitoringState.Stopped);
                    // The Bound entries are collected now but appended only after the Stopped
                    // ones, keeping the priority Started, then Stopped, then Bound.
                    var unEnlistedOrchestrations = initialDeserializedData.FindAll(unEnlisted =>
                        unEnlisted.expectedState == OrchestrationMonitoringState.Bound);
                    configuredOrchestration.AddRange(stoppedOrchestrations.Where(
                        stoppedOrchestration =>
                            configuredOrchestration.All(configOrchestration =>
                                configOrchestration.name != stoppedOrchestration.name)));
                    // A Bound orchestration is kept only if its name has no Started or Stopped
                    // entry already listed.
                    configuredOrchestration.AddRange(unEnlistedOrchestrations.Where(unElistedItem =>
                        configuredOrchestration.All(configOrchestration =>
                            configOrchestration.name != unElistedItem.name)));
                    // Smart-Merge and removing duplicates
                    mergerdData.AddRange(
                        configuredOrchestration
                            .GroupBy(c => c.name)
                            .SelectMany(listOne => listOne.GroupBy(s => s.expectedState),
                                (listOne, listTwo) => listTwo.First()));
                    // The merged orchestrations are saved under the Orchestrations plugin name for
                    // this group.
                    string serializedXml =
                        MonitorConfigSerializer.Serialize(mergerdData, PluginDataFormat.Xml);
                    // Save the merged configuration for the application
                    B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName,
                        environmentSettings, globalAlarmId, "Application", orchestrationGroupName,
                        PluginNames.Orchestrations, serializedXml, out _);
                }
            }

            // Service instance sections are not deserialized, reset or merged. Their XML is passed
            // through unchanged.
            if (serviceInstances != null && serviceInstances.Count > 0)
            {
                // Unlike the branches above, there is no grouping here, so two sections with the
                // same group name cause two separate saves, in list order.
                foreach (MappingSection section in serviceInstances)
                {
                    // The section's own plugin name is passed, which the filter above guarantees
                    // equals Service_Instances.
                    B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName,
                        environmentSettings, globalAlarmId, "Application", section.groupName,
                        section.pluginName, section.serializedMonitorConfig, out _);
                }
            }
        }

        #endregion
    }
}
