/*
 * Splits the Azure mapping sections into Logic Apps and API Apps entries, and for each distinct
 * group name merges the monitor configs of that group's sections into one collection. It resets
 * the auto-correct fields and keeps only items expected to Resume or Stop. A Resume entry wins
 * over a Stop entry of the same name, and repeated name and state pairs are dropped. The result is
 * serialized and saved through ManageAlertMonitorConfig under "AzureServices" with the current
 * domain, user, environment settings and global alarm id. Both plugin blocks run the same steps
 * independently.
 */
using System.Collections.Generic;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects;
using SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects;
using SELVETRO.Plugin.Common;

namespace Zalvofen.RenreTro.BusinessService.V2.Admin
{
    /// <summary>
    /// Manage BizTalk Group Monitoring Configurations
    /// </summary>
    internal partial class BizTalkGroupConfigurationManagement
    {
        /// <summary>
        /// override RenreTro configurations for Azure Services
        /// </summary>
        private void AzureServiceMappings(MappingSections azureServices)
        {
            // Sections belonging to any other plugin name are ignored by this method.
            List<MappingSection> logicAppMapping = azureServices.FindAll(a => a.pluginName == PluginNames.LogicApps);
            List<MappingSection> apiAppsMapping = azureServices.FindAll(a => a.pluginName == PluginNames.ApiApps);

            if (logicAppMapping != null)
            {
                if (logicAppMapping.Count > 0)
                {
                    // Distinct means each group is saved once, even when several sections share
                    // its name.
                    var logicAppsGroupNames = logicAppMapping.Select(o => o.groupName).Distinct();

                    foreach (var logicAppsGroupName in logicAppsGroupNames)
                    {
                        var initialDeserializedData = new MonitoringLogicAppsCollection();
                        var configuredLogicApps = new MonitoringLogicAppsCollection();

                        var mappings = logicAppMapping.FindAll(r => r.groupName == logicAppsGroupName);

                        // The lambda always returns true, so All visits every mapping and works as
                        // a loop. Two sections holding three apps each give six entries.
                        mappings.All(m =>
                        {
                            initialDeserializedData.AddRange(MonitorConfigSerializer.Deserialize<MonitoringLogicAppsCollection>(m.serializedMonitorConfig));

                            return true;
                        });

                        // The saved config starts with zeroed retry and correction counters and
                        // with setToExpectedState off, whatever the incoming sections held.
                        initialDeserializedData.ForEach(logicAppsConfig =>
                        {
                            logicAppsConfig.currentAutoCorrectCount = 0;
                            logicAppsConfig.setToExpectedState = false;
                            logicAppsConfig.maxAutoCorrectRetry = 0;
                        });

                        configuredLogicApps = new MonitoringLogicAppsCollection();

                        // Every Resume entry is added first, repeats included, so Resume takes
                        // precedence over Stop.
                        configuredLogicApps.AddRange(initialDeserializedData.FindAll(r => r.expectedState == SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects.ExpectedMonitoringState.Resume));
                        //From this stoppedLogicApp object, we need to populate expectedState of ALL ITEMS which have that particular state,
                        //and which does not exist in configured logic app.
                        var stoppedLogicApps = initialDeserializedData.FindAll(r => r.expectedState == SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects.ExpectedMonitoringState.Stop);

                        // A Stop entry is taken only when no entry of that name is already in the
                        // configured collection. With app A marked Resume in one section and Stop
                        // in another, only the Resume entry survives. Entries in any other
                        // expected state are dropped.
                        configuredLogicApps.AddRange(
                            stoppedLogicApps.Where(stoppedLogicApp => configuredLogicApps.All(configApps => configApps.name != stoppedLogicApp.name))
                            );
                        var convertedCollection = new MonitoringLogicAppsCollection();

                        // Grouping by name and then by expected state and taking the first of each
                        // keeps one entry per pair. Two Resume entries for app B from different
                        // sections collapse to the first one read.
                        convertedCollection.AddRange(configuredLogicApps.GroupBy(c => c.name)
                                    .SelectMany(listOne => listOne.GroupBy(s => s.expectedState), (listOne, listTwo) => listTwo.First()));

                        // The merged collection, not the original section strings, becomes the
                        // stored config for the group.
                        string monitorConfig = MonitorConfigSerializer.Serialize<MonitoringLogicAppsCollection>(convertedCollection);

                        bool alarmCreated;
                        // The group name is passed so each group gets its own stored config. The
                        // alarmCreated result is not used afterwards.
                        Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.MonitoringDb.ManageAlertMonitorConfig(this.domainName, this.userName, this.environmentSettings, this.globalAlarmId, "AzureServices", logicAppsGroupName, PluginNames.LogicApps, monitorConfig, out alarmCreated);
                    }
                }
            }

            if (apiAppsMapping != null)
            {
                if (apiAppsMapping.Count > 0)
                {
                    // As with Logic Apps, each group name is processed once, even when several
                    // sections share it.
                    var apiAppsGroupNames = apiAppsMapping.Select(o => o.groupName).Distinct();

                    foreach (var apiAppsGroupName in apiAppsGroupNames)
                    {
                        var initialDeserializedData = new MonitoringApiAppsCollection();

                        var configuredApiApps = new MonitoringApiAppsCollection();

                        var mappings = apiAppsMapping.FindAll(r => r.groupName == apiAppsGroupName);

                        // Same concatenation as for Logic Apps: every mapping's config of this
                        // group is appended in order.
                        mappings.All(m =>
                        {
                            initialDeserializedData.AddRange(MonitorConfigSerializer.Deserialize<MonitoringApiAppsCollection>(m.serializedMonitorConfig));
                           
                            return true;
                        });

                        //To Avoid Initial Run Corrections
                        initialDeserializedData.ForEach(apiAppsConfig =>
                        {
                            apiAppsConfig.setToExpectedState = false;
                            apiAppsConfig.maxAutoCorrectRetry = 0;
                            apiAppsConfig.currentAutoCorrectCount = 0;
                        });

                        configuredApiApps = new MonitoringApiAppsCollection();

                        // Resume entries go in first so that the following Stop filter sees them.
                        configuredApiApps.AddRange(initialDeserializedData.FindAll(r => r.expectedState == SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects.ExpectedMonitoringState.Resume));


                        //From this stoppedApiApp object, we need to populate expectedState of ALL ITEMS which have that particular state,
                        //and which does not exist in configured api app.
                        var stoppedApiApps = initialDeserializedData.FindAll(r => r.expectedState == SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects.ExpectedMonitoringState.Stop);

                        // A Stop API app is skipped when an entry with the same name is already
                        // configured, so Resume wins on conflict.
                        configuredApiApps.AddRange(
                            stoppedApiApps.Where(stoppedApiApp => configuredApiApps.All(configApiApp => configApiApp.name != stoppedApiApp.name))
                            );


                        var convertedCollection = new MonitoringApiAppsCollection();

                        // Leaves at most one entry per name and expected state, keeping the first
                        // one encountered.
                        convertedCollection.AddRange(configuredApiApps.GroupBy(c => c.name)
                                    .SelectMany(listOne => listOne.GroupBy(s => s.expectedState), (listOne, listTwo) => listTwo.First()));

                        string monitorConfig = MonitorConfigSerializer.Serialize<MonitoringApiAppsCollection>(convertedCollection);

                        bool alarmCreated;
                        // Stored under the API Apps plugin name, separately from the Logic Apps
                        // config of a group with the same name.
                        Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.MonitoringDb.ManageAlertMonitorConfig(this.domainName, this.userName, this.environmentSettings, this.globalAlarmId, "AzureServices", apiAppsGroupName, PluginNames.ApiApps, monitorConfig, out alarmCreated);
                    }
                }
            }
        }
    }

}
