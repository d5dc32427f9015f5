/*
 * Pushes the alert monitor configuration of a BizTalk environment to the monitoring database, one
 * plugin kind at a time. The incoming sections are split by plugin name into host instance, host
 * throttling, web endpoint, database query and health monitor lists. Host instance sections are
 * merged per group: their serialized collections are deserialized, their auto-correct state is
 * reset, and they are reduced to one entry per name before one save per group. Sections of the
 * other four plugins are saved as they arrive, one call per section. Every save passes the class's
 * domainName, userName, environmentSettings and globalAlarmId fields with the fixed area label
 * "BizTalkEnvironment".
 */
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects;
using System.Linq;
using SELVETRO.Common.EntityObjects;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
namespace Zalvofen.RenreTro.BusinessService.V2.Admin
{
    /// <summary>
    /// This class used to perform the bizTalkEnvironment updation
    /// (bizTalkGroup, auxilaryDb monitorProvider and different plugin configuration)
    /// </summary>
    internal partial class BizTalkGroupConfigurationManagement
    {
        /// <summary>
        /// This method is used to update the alert monitor configuration of the bizTalk environment plugins
        /// </summary>
        /// <param name="biztalkEnvironment"></param>
        private void BizTalkEnvironmentMappings(MappingSections biztalkEnvironment)
        {
            // Each list holds only the sections of one plugin name; sections with any other plugin
            // name are not saved by this method.
            List<MappingSection> hostInstancesDetails =
                biztalkEnvironment.FindAll(
                    h => h.pluginName == PluginNames.HostInstances);
            List<MappingSection> hostThrottlingDetails =
                biztalkEnvironment.FindAll(
                    h => h.pluginName == PluginNames.HostThrottling);
            List<MappingSection> webEndpointsDetails =
                biztalkEnvironment.FindAll(
                    w => w.pluginName == PluginNames.WebEndpoints);
            List<MappingSection> databaseDetails =
              biztalkEnvironment.FindAll(
                d => d.pluginName == PluginNames.Database_Query);
            List<MappingSection> bizTalkHealthMonitorDetails =
               biztalkEnvironment.FindAll(
                 b => b.pluginName == PluginNames.BizTalkHealthMonitor);
            if (hostInstancesDetails != null)
            {
                if (hostInstancesDetails.Count > 0)
                {
                    // Host instance sections sharing a group name are merged into one record, so
                    // each distinct group gets a single save below.
                    IEnumerable<string> hostInstanceGroupNames = hostInstancesDetails.Select(o => o.groupName).Distinct();
                    foreach (string hostInstanceGroupName in hostInstanceGroupNames)
                    {
                        MonitoringBizTalkHostInstanceCollection initialDeserializedData = new MonitoringBizTalkHostInstanceCollection();
                        MonitoringBizTalkHostInstanceCollection configuredHostInstances = new MonitoringBizTalkHostInstanceCollection();
                        List<MappingSection> hostInstances = hostInstancesDetails.FindAll(r => r.groupName == hostInstanceGroupName);
                        hostInstances.All(m =>
                        {
                            // Every section of the group adds its deserialized entries, so the
                            // same host instance name can appear several times, from different
                            // sections or with different expected states.
                            initialDeserializedData.AddRange(MonitorConfigSerializer.Deserialize<MonitoringBizTalkHostInstanceCollection>(m.serializedMonitorConfig));
                            return true;
                        });
                        initialDeserializedData.ForEach(delegate (MonitoringBizTalkHostInstance hostInstanceConfig)
                        {
                            // Auto-correct counters and the set-to-expected flag are cleared on
                            // every entry before saving, so the stored config starts with no
                            // retries and no pending correction.
                            hostInstanceConfig.currentAutoCorrectCount = 0;
                            hostInstanceConfig.setToExpectedState = false;
                            hostInstanceConfig.maxAutoCorrectRetry = 0;
                        });
                        IEnumerable<string> biztalkhostInstancesName = initialDeserializedData.Select(s => s.name).Distinct();
                        configuredHostInstances = new MonitoringBizTalkHostInstanceCollection();
                        // Entries are merged by expected state: all Auto entries first, then
                        // Started entries, then Stopped entries, each later step only for names
                        // not yet present. Example: H1 Auto in one section and H1 Started in
                        // another leaves only H1 Auto, while an H2 that is only Stopped is kept.
                        configuredHostInstances.AddRange(initialDeserializedData.FindAll(r => r.expectedState == ExpectedMonitoringState.Auto));
                        List<MonitoringBizTalkHostInstance> stoppedHostInstances = initialDeserializedData.FindAll(r => r.expectedState == ExpectedMonitoringState.Started);
                        List<MonitoringBizTalkHostInstance> disabledHostInstances = initialDeserializedData.FindAll(r => r.expectedState == ExpectedMonitoringState.Stopped);
                        // The name check runs against configuredHostInstances as it stands when
                        // each candidate is tested, so it already sees the entries taken by the
                        // Auto step.
                        configuredHostInstances.AddRange(stoppedHostInstances.Where(stoppedHostInstance => configuredHostInstances.All(configHostInstance => configHostInstance.name != stoppedHostInstance.name)));
                        configuredHostInstances.AddRange(disabledHostInstances.Where(disabledHostInstance => configuredHostInstances.All(configHostInstance => configHostInstance.name != disabledHostInstance.name)));

                        MonitoringBizTalkHostInstanceCollection monitoringHostInstancedetails = new MonitoringBizTalkHostInstanceCollection();
                        // Grouping by name and then by expected state keeps the first entry of
                        // each pair. This collapses duplicates such as two Auto entries for H1
                        // into one, in order of first appearance.
                        monitoringHostInstancedetails.AddRange(configuredHostInstances.GroupBy(c => c.name).SelectMany(listOne => listOne.GroupBy(s => s.expectedState)
                    , (listOne, listTwo) => listTwo.First()).ToList());
                        string serializedHostInstanceConfig = MonitorConfigSerializer.Serialize<MonitoringBizTalkHostInstanceCollection>(monitoringHostInstancedetails);

                        bool hostInstanceConfigResult;
                        // The group is saved once, with the merged collection as its config and
                        // HostInstances as the plugin name.
                        MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "BizTalkEnvironment", hostInstanceGroupName, PluginNames.HostInstances, serializedHostInstanceConfig, out hostInstanceConfigResult);
                    }
                }
            }
            if (hostThrottlingDetails != null)
            {
                if (hostThrottlingDetails.Count > 0)
                {

                    // Throttling sections are saved one by one with their own group, plugin name
                    // and serialized config, passed on unchanged.
                    foreach (MappingSection m in hostThrottlingDetails)
                    {
                        bool hostThrottlingConfigResult;
                        MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "BizTalkEnvironment", m.groupName, m.pluginName, m.serializedMonitorConfig, out hostThrottlingConfigResult);
                    }
                }
            }
            if (webEndpointsDetails != null)
            {
                if (webEndpointsDetails.Count > 0)
                {
                    foreach (MappingSection w in webEndpointsDetails)
                    {
                        bool webEndpointConfigResult;
                        // Web endpoint configs are also passed on as received, with one save per
                        // section.
                        MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "BizTalkEnvironment", w.groupName, w.pluginName, w.serializedMonitorConfig, out webEndpointConfigResult);
                    }
                }
            }
            if (databaseDetails != null)
            {
                if (databaseDetails.Count > 0)
                {
                    foreach (MappingSection d in databaseDetails)
                    {
                        bool databaseConfigResult;
                        // Database query sections follow the same per-section save.
                        MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "BizTalkEnvironment", d.groupName, d.pluginName, d.serializedMonitorConfig, out databaseConfigResult);
                    }
                }
            }
            if (bizTalkHealthMonitorDetails != null)
            {
                if (bizTalkHealthMonitorDetails.Count > 0)
                {
                    foreach (MappingSection b in bizTalkHealthMonitorDetails)
                    {
                        bool healthMonitorConfigResult;
                        // Health monitor sections are likewise saved unchanged. A group name
                        // repeated across sections leads to one save per section rather than one
                        // merged save.
                        MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "BizTalkEnvironment", b.groupName, b.pluginName, b.serializedMonitorConfig, out healthMonitorConfigResult);
                    }
                }
            }
        }
    }
}
