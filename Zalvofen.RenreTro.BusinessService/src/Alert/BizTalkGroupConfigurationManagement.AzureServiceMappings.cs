/*
 * Turns the Azure entries of an alert mapping into stored monitor configurations. Entries are
 * split by plugin name. For Logic Apps and API Apps, each group's XML configs are merged, their
 * auto-correct settings are cleared, and the entries are reduced to one per resource name. The
 * result is saved through the monitoring database under the "AzureServices" section. Service Bus
 * topics are merged across all their entries without grouping or reduction. Each save also passes
 * the domain, user, environment and global alarm values held by the rest of this partial class.
 */
using SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects;
using SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects;
using SELVETRO.Plugin.Azure.ServiceBus.Topics.Common.EntityObjects;
using SELVETRO.Plugin.Common;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using System.Collections.Generic;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Alert
{
    internal partial class BizTalkGroupConfigurationManagement
    {
        #region Azure Services

        /// <summary>
        /// The three plugin kinds are handled independently, so a section whose plugin name matches
        /// none of them is ignored, and having no entries of one kind leaves the others unaffected.
        /// </summary>
        void AzureServiceMappings(MappingSections azureServices)
        {
            var logicApps = azureServices.FindAll(x => x.pluginName == PluginNames.LogicApps);
            var apiApps = azureServices.FindAll(x => x.pluginName == PluginNames.ApiApps);
            var topics = azureServices.FindAll(x => x.pluginName == PluginNames.AzureServiceBusTopics);
            if (logicApps != null && logicApps.Count > 0)
            {
                // Taking distinct group names gives one database save per group, even when several
                // mappings share a group.
                var logicAppsGroups = logicApps.Select(o => o.groupName).Distinct();
                foreach (string logicAppsGroupName in logicAppsGroups)
                {
                    var logicAppsCollections = new MonitoringLogicAppsCollection();
                    var resultLogicAppsCollections = new MonitoringLogicAppsCollection();

                    // All is used only to visit every mapping, and the lambda always returns true
                    // so the walk never stops early. Each mapping's XML is appended to the group's
                    // collection, so entries from all of the group's mappings are merged before
                    // filtering.
                    logicApps.FindAll(r => r.groupName == logicAppsGroupName).All(m =>
                    {
                        logicAppsCollections.AddRange(MonitorConfigSerializer.Deserialize<MonitoringLogicAppsCollection>(m.serializedMonitorConfig, PluginDataFormat.Xml));
                        return true;
                    });
                    // Clearing the retry counter, the retry limit and the expected-state flag
                    // means the saved alert config carries no auto-correction, whatever the
                    // mappings held.
                    logicAppsCollections.ForEach(logicAppsConfig =>
                    {
                        logicAppsConfig.currentAutoCorrectCount = 0;
                        logicAppsConfig.setToExpectedState = false;
                        logicAppsConfig.maxAutoCorrectRetry = 0;

                    });

                    // Only entries whose state is Enabled or Disabled are collected from here on,
                    // so an entry in any other state is not carried into the saved config.
                    var applicationConfiguredLogicApps = new MonitoringLogicAppsCollection();
                    applicationConfiguredLogicApps.AddRange(logicAppsCollections.FindAll(r => r.expectedState == SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects.ExpectedMonitoringState.Enabled));

                    var expectedStoppedLogicApps = logicAppsCollections.FindAll(r => r.expectedState == SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects.ExpectedMonitoringState.Disabled);

                    // A Disabled entry is added only if no entry of that name is already in the
                    // list, so Enabled wins a name clash. The grouping that follows then keeps the
                    // first entry per name and state. For example, A Enabled, A Enabled, A
                    // Disabled and B Disabled end as A Enabled and B Disabled.
                    applicationConfiguredLogicApps.AddRange(expectedStoppedLogicApps.Where(stoppedLogicApp => applicationConfiguredLogicApps.All(configApps => configApps.name != stoppedLogicApp.name)));

                    //Avoid the duplicate
                    resultLogicAppsCollections.AddRange(applicationConfiguredLogicApps.GroupBy(c => c.name).SelectMany(
                         listOne => listOne.GroupBy(s => s.expectedState),
                         (listOne, listTwo) => listTwo.First()));


                    string serializedLogicAppMonitorConfig = MonitorConfigSerializer.Serialize(resultLogicAppsCollections, PluginDataFormat.Xml);
                    // The out value of the save is discarded, so its outcome is not checked here.
                    B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "AzureServices", logicAppsGroupName, PluginNames.LogicApps, serializedLogicAppMonitorConfig, out _);
                }
            }
            if(apiApps != null && apiApps.Count > 0)
            {
                var apiAppsGroups = apiApps.Select(o => o.groupName).Distinct();
                foreach (string apiAppsGroupName in apiAppsGroups)
                {
                    //A Group may have one or more mappings.
                    var apiAppsCollection = new MonitoringApiAppsCollection();
                    var resultApiAppsCollections = new MonitoringApiAppsCollection();

                    apiApps.FindAll(r => r.groupName == apiAppsGroupName).All(m =>
                    {
                        apiAppsCollection.AddRange(MonitorConfigSerializer.Deserialize<MonitoringApiAppsCollection>(m.serializedMonitorConfig, PluginDataFormat.Xml));
                        return true;
                    });

                    apiAppsCollection.ForEach(apiAppsConfig =>
                    {
                        apiAppsConfig.setToExpectedState = false;
                        apiAppsConfig.maxAutoCorrectRetry = 0;
                        apiAppsConfig.currentAutoCorrectCount = 0;

                    });

                    var applicationConfiguredApiApps = new MonitoringApiAppsCollection();
                    // These steps repeat the Logic Apps handling, with Running in place of Enabled
                    // and Stopped in place of Disabled.
                    applicationConfiguredApiApps.AddRange(apiAppsCollection.FindAll(r => r.expectedState == SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects.ExpectedMonitoringState.Running));

                    var expectedStoppedApiApps = apiAppsCollection.FindAll(r => r.expectedState == SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects.ExpectedMonitoringState.Stopped);

                    applicationConfiguredApiApps.AddRange(expectedStoppedApiApps.Where(stoppedApiApp => applicationConfiguredApiApps.All(configApiApp => configApiApp.name != stoppedApiApp.name)));

                    //Avoid the duplicate
                    resultApiAppsCollections.AddRange(applicationConfiguredApiApps.GroupBy(c=> c.name).SelectMany(
                         listOne => listOne.GroupBy(s => s.expectedState),
                         (listOne, listTwo) => listTwo.First()));


                    string serializedApiAppMonitorConfig = MonitorConfigSerializer.Serialize(resultApiAppsCollections, PluginDataFormat.Xml);
                    B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "AzureServices", apiAppsGroupName, PluginNames.ApiApps, serializedApiAppMonitorConfig, out _);
                }
            }
            // Unlike the app kinds, topics are neither split by group name nor reduced by name or
            // state. Duplicate topics across mappings therefore all reach the saved config.
            if (topics != null && topics.Count > 0)
            {
                var serviceBusTopicCollection = new MonitoringServiceBusTopics();
                foreach (MappingSection mappingSection in topics)
                {
                    var serviceBusTopics = MonitorConfigSerializer.Deserialize<MonitoringServiceBusTopics>(mappingSection.serializedMonitorConfig, PluginDataFormat.Xml);
                    foreach (MonitoringServiceBusTopic topic in serviceBusTopics)
                    {
                        serviceBusTopicCollection.Add(topic);
                    }
                }
                // This applies the same auto-correct reset as for the app groups, once over the
                // merged topic list.
                serviceBusTopicCollection.ForEach(serviceBusTopicConfig =>
                {
                    serviceBusTopicConfig.currentAutoCorrectCount = 0;
                    serviceBusTopicConfig.setToExpectedState = false;
                    serviceBusTopicConfig.maxAutoCorrectRetry = 0;
                });

                string serializedServiceBusTopicMonitorConfig = MonitorConfigSerializer.Serialize(serviceBusTopicCollection, PluginDataFormat.Xml);
                // The group name is the fixed "Topics", so all topic mappings share one saved
                // config.
                B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "AzureServices", "Topics", PluginNames.AzureServiceBusTopics, serializedServiceBusTopicMonitorConfig, out _);
            }
        }

        #endregion
    }
}
