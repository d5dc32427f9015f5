/*
 * Saves the monitor settings for each plugin entry in a BizTalk server mapping section through
 * MonitoringDb.ManageAlertMonitorConfig, scoped to "BizTalk" and to the class's domainName,
 * userName, environmentSettings and globalAlarmId values, which must be set before this runs.
 * Disk, system resource and event log entries are stored as they are, one call per entry. NT
 * service entries are merged per group name instead: their configs are deserialized, their
 * auto-correction values are reset, conflicting and repeated services are removed, and each group
 * is saved with one call.
 */
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.NTServices.Common.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.V2.Admin
{
    internal partial class BizTalkGroupConfigurationManagement
    {
        private void BizTalkServersMappings(MappingSections biztalkServer)
        {
            // These three plugin kinds need no merging, so each entry's serialized config is
            // passed on unchanged with its own group and plugin name.
            var mappingDataPerformanceCounter = biztalkServer.FindAll(h => h.pluginName == PluginNames.Disks);
            var mappingDataSystemResource = biztalkServer.FindAll(h => h.pluginName == PluginNames.System_Resources);
            var mappingDatawindoweventLogs = biztalkServer.FindAll(w => w.pluginName == PluginNames.EventLogs);
            if (mappingDataPerformanceCounter != null)
            {
                if (mappingDataPerformanceCounter.Count > 0)
                {
                    foreach (var mappingData in mappingDataPerformanceCounter)
                    {
                        bool result;
                        // The out result is not read, so a failed save for one entry does not stop
                        // the loop or the calls that follow.
                        B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "BizTalk", mappingData.groupName, mappingData.pluginName, mappingData.serializedMonitorConfig, out result);
                    }
                }
            }
            if (mappingDataSystemResource != null)
            {
                if (mappingDataSystemResource.Count > 0)
                {
                    foreach (var mappingData in mappingDataSystemResource)
                    {
                        bool result;
                        B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "BizTalk", mappingData.groupName, mappingData.pluginName, mappingData.serializedMonitorConfig, out result);
                    }
                }
            }
            if (mappingDatawindoweventLogs != null)
            {
                if (mappingDatawindoweventLogs.Count > 0)
                {
                    foreach (var mappingData in mappingDatawindoweventLogs)
                    {
                        bool result;
                        B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "BizTalk", mappingData.groupName, mappingData.pluginName, mappingData.serializedMonitorConfig, out result);
                    }
                }
            }
            var mappingNTservice = biztalkServer.FindAll(d => d.pluginName == PluginNames.NTService);
            if (mappingNTservice != null)
            {
                if (mappingNTservice.Count > 0)
                {
                    // Each distinct group name yields exactly one save, however many NT service
                    // entries share it.
                    var mappingDatas = mappingNTservice.Select(o => o.groupName).Distinct();

                    foreach (string ntServiceGroupName in mappingDatas)
                    {
                        MonitoringNTServices initialDeserializedData = new MonitoringNTServices();
                        MonitoringNTServices resultList = new MonitoringNTServices();

                        var mappingData = mappingNTservice.FindAll(r => r.groupName == ntServiceGroupName);

                        // All is used here only to visit every entry, since the lambda always
                        // returns true; the deserialized lists are appended in mapping order.
                        mappingData.All(m => { initialDeserializedData.AddRange(MonitorConfigSerializer.Deserialize<MonitoringNTServices>(m.serializedMonitorConfig)); return true; });

                        // Auto-correction is turned off for every merged service: it is not forced
                        // to its expected state, and both its retry limit and its current count
                        // are set to 0.
                        initialDeserializedData.ForEach(ntServiceConfig =>
                        {
                            ntServiceConfig.setToExpectedState = false;
                            ntServiceConfig.maxAutoCorrectRetry = 0;
                            ntServiceConfig.currentAutoCorrectCount = 0;

                        });

                        var configuredNTServices = new MonitoringNTServices();

                        // Start entries come first; entries whose expectedState is neither Start
                        // nor Stop are not carried over.
                        configuredNTServices.AddRange(initialDeserializedData.FindAll(r => r.expectedState == ExpectedMonitoringState.Start));

                        var stoppedNTServices = initialDeserializedData.FindAll(r => r.expectedState == ExpectedMonitoringState.Stop);

                        // A Stop entry is added only when no entry already in the list has the
                        // same name, so Start wins a name conflict.
                        configuredNTServices.AddRange(stoppedNTServices.Where(stoppedNTService => configuredNTServices.All(configuredNTService => configuredNTService.name != stoppedNTService.name)));

                        // Grouping by name and then by state keeps the first entry of each pair.
                        // For example, A Start, B Stop, A Stop, A Start gives A Start, A Start, B
                        // Stop at this point, and then A Start, B Stop.
                        resultList.AddRange(configuredNTServices.GroupBy(c => c.name).SelectMany(listOne => listOne.GroupBy(s => s.expectedState), (listOne, listTwo) => listTwo.First()));

                        string serialzedMonitorConfig = MonitorConfigSerializer.Serialize<MonitoringNTServices>(resultList);

                        bool result;
                        // The merged list is saved under the NT service plugin name rather than
                        // any entry's own, and its result is ignored as well.
                        B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "BizTalk", ntServiceGroupName, PluginNames.NTService, serialzedMonitorConfig, out result);
                    }
                }
            }
        }
    }
}
