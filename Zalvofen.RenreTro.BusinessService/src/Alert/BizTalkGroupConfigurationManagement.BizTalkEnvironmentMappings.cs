/*
 * Saves the monitor configuration of one BizTalk environment by sorting its mapping sections by
 * plugin name and storing each plugin's result through
 * B360Database.MonitoringDb.ManageAlertMonitorConfig under the category "BizTalkEnvironment". Host
 * instance sections are merged per group name, have their auto-correct fields reset, and are
 * reduced so that a Started entry outranks Stopped and Disabled entries with the same name. Host
 * throttling, web endpoint, database query and database size sections are each merged into one
 * list that is saved under the group "BizTalk Environment". Health monitor sections are saved one
 * by one as they arrive. The method reads the instance fields domainName, userName,
 * environmentSettings and globalAlarmId, so these must be set before it is called.
 */
using SELVETRO.Common.EntityObjects;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.DatabaseQuery.Common.EntityObjects;
using SELVETRO.Plugin.DatabaseSize.Common.EntityObjects;
using SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects;
using SELVETRO.Plugin.HostThrottling.Common;
using SELVETRO.Plugin.WebEndpoints.Common.EntityObjects;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using System;
using System.Collections.Generic;
using System.Linq;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Alert
{
	internal partial class BizTalkGroupConfigurationManagement
	{
		/// <summary>
		/// The plugin blocks run one after another and do not depend on each other. A plugin with
		/// no matching section makes no database call. The save flags returned through out are not
		/// read anywhere in the method.
		/// </summary>
		private void BizTalkEnvironmentMappings(MappingSections biztalkEnvironment)
		{
			// This block runs only when at least one section has the HostInstances plugin name.
			if (biztalkEnvironment.FindAll((MappingSection h) => h.pluginName == (PluginNames.HostInstances)) != null && biztalkEnvironment.FindAll((MappingSection h) => h.pluginName == (PluginNames.HostInstances)).Count > 0)
			{
				// Each distinct group name gets its own merge and save. For example, sections in
				// groups "G1", "G1" and "G2" lead to two saves, and the two "G1" sections are
				// merged together.
				string[] hostInstanceGroupNames = biztalkEnvironment.FindAll((MappingSection h) => h.pluginName == (PluginNames.HostInstances)).Select((MappingSection o) => o.groupName)
					.Distinct()
					.ToArray();
				foreach (string hostInstanceGroupName in hostInstanceGroupNames)
				{
					// The three collections are created for each group, so entries never carry
					// over from one group to the next.
					MonitoringBizTalkHostInstanceCollection initialDeserializedData = new MonitoringBizTalkHostInstanceCollection();
					MonitoringBizTalkHostInstanceCollection configuredHostInstances = new MonitoringBizTalkHostInstanceCollection();
					MonitoringBizTalkHostInstanceCollection add = new MonitoringBizTalkHostInstanceCollection();

					// All is used here only to visit every matching section, because the lambda
					// always returns true. Each section's serialized list is deserialized and
					// appended in section order.
					biztalkEnvironment.FindAll((MappingSection r) => r.pluginName == (PluginNames.HostInstances) && r.groupName == hostInstanceGroupName).All((MappingSection m) =>
					{
						initialDeserializedData.AddRange(MonitorConfigSerializer.Deserialize<MonitoringBizTalkHostInstanceCollection>(m.serializedMonitorConfig));
						return true;
					});

					// Zeroes both auto-correct counters and clears setToExpectedState on every
					// entry, so none of the values read from the sections is saved.
					initialDeserializedData.ForEach(delegate (MonitoringBizTalkHostInstance hostInstanceConfig)
					{
						hostInstanceConfig.currentAutoCorrectCount = 0;
						hostInstanceConfig.setToExpectedState = false;
						hostInstanceConfig.maxAutoCorrectRetry = 0;
					});

					// Every Started entry is taken, including repeats of the same name. Only the
					// grouping step further down removes those repeats.
					configuredHostInstances.AddRange(initialDeserializedData.FindAll((MonitoringBizTalkHostInstance r) => r.expectedState == ExpectedMonitoringState.Started));

					List<MonitoringBizTalkHostInstance> stoppedHostInstances = initialDeserializedData.FindAll((MonitoringBizTalkHostInstance r) => r.expectedState == ExpectedMonitoringState.Stopped);
					List<MonitoringBizTalkHostInstance> disabledHostInstances = initialDeserializedData.FindAll((MonitoringBizTalkHostInstance r) => r.expectedState == ExpectedMonitoringState.Disabled);

					// A Stopped entry is added only when no entry with the same name is already
					// present. This makes a Started entry win over a Stopped or Disabled entry for
					// the same host instance.
					configuredHostInstances.AddRange(stoppedHostInstances.Where((MonitoringBizTalkHostInstance stoppedHostInstance) => configuredHostInstances.All((MonitoringBizTalkHostInstance configHostInstance) => configHostInstance.name != stoppedHostInstance.name)));
					// Disabled entries come last, so they survive only for names that have no
					// Started or Stopped entry.
					configuredHostInstances.AddRange(disabledHostInstances.Where((MonitoringBizTalkHostInstance disabledHostInstance) => configuredHostInstances.All((MonitoringBizTalkHostInstance configHostInstance) => configHostInstance.name != disabledHostInstance.name)));
					// Keeps one entry per name and expected state. For example, two Started entries
					// named "A" that come from two sections collapse into one.
					add.AddRange(configuredHostInstances.GroupBy(c => c.name).SelectMany(listOne => listOne.GroupBy(s => s.expectedState), (listOne, listTwo) => listTwo.First()));

					// The merged and de-duplicated list for this group is serialized, and that
					// string is what gets stored.
					string deserializedHostInstances = MonitorConfigSerializer.Serialize<MonitoringBizTalkHostInstanceCollection>(add);

					bool isConfigSaved;
					// The save is keyed by the host instance group name, unlike the plugins below,
					// which use a fixed group name.
					B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "BizTalkEnvironment", hostInstanceGroupName, PluginNames.HostInstances, deserializedHostInstances, out isConfigSaved);
				}
			}
			if (biztalkEnvironment.FindAll((MappingSection ht) => ht.pluginName == (PluginNames.HostThrottling)) != null && biztalkEnvironment.FindAll((MappingSection ht) => ht.pluginName == (PluginNames.HostThrottling)).Count > 0)
			{
				string initialDeserializedString = string.Empty;
				// Every throttling section is merged under this fixed group name, whatever its own
				// groupName is.
				string hostThrottlingGroupName = "BizTalk Environment";
				MonitoringHostThrottlings predetermindedGroup = new MonitoringHostThrottlings();
				foreach (MappingSection mappingSection in biztalkEnvironment.FindAll((MappingSection ht) => ht.pluginName == PluginNames.HostThrottling))
				{
					// Entries are appended with no de-duplication, so an entry that appears in two
					// sections is saved twice.
					foreach (HostThrottlingMonitorProcess hostThrottling in MonitorConfigSerializer.Deserialize<MonitoringHostThrottlings>(mappingSection.serializedMonitorConfig))
					{
						predetermindedGroup.Add(hostThrottling);
					}
				}
				initialDeserializedString = MonitorConfigSerializer.Serialize(predetermindedGroup);
				// The plugin name comes from the ToString of PluginName.HostThrottling rather than
				// from the PluginNames value used in the filter.
				B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "BizTalkEnvironment", hostThrottlingGroupName, PluginName.HostThrottling.ToString(), initialDeserializedString, out bool isConfigSaved);
			}
			if (biztalkEnvironment.FindAll((MappingSection wp) => wp.pluginName == (PluginNames.WebEndpoints)) != null && biztalkEnvironment.FindAll((MappingSection wp) => wp.pluginName == (PluginNames.WebEndpoints)).Count > 0)
			{
				string initialDeserializedString2 = string.Empty;
				// As with throttling, every web endpoint section is merged under one fixed group
				// name.
				string webPortalGroupName = "BizTalk Environment";
				WebEndpoints predetermindedGroup2 = new WebEndpoints();
				foreach (MappingSection mappingSection2 in biztalkEnvironment.FindAll((MappingSection wp) => wp.pluginName == (PluginNames.WebEndpoints)))
				{
					foreach (WebEndpoint webEndpoint in MonitorConfigSerializer.Deserialize<WebEndpoints>(mappingSection2.serializedMonitorConfig))
					{
						predetermindedGroup2.Add(webEndpoint);
					}
				}
				initialDeserializedString2 = MonitorConfigSerializer.Serialize(predetermindedGroup2);
				// The plugin name comes from the ToString of PluginName.WebEndpoints.
				B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "BizTalkEnvironment", webPortalGroupName, PluginName.WebEndpoints.ToString(), initialDeserializedString2, out bool isConfigSaved2);
			}
			if (biztalkEnvironment.FindAll((MappingSection dq) => dq.pluginName == (PluginNames.Database_Query)) != null && biztalkEnvironment.FindAll((MappingSection dq) => dq.pluginName == (PluginNames.Database_Query)).Count > 0)
			{
				string initialDeserializedString3 = string.Empty;
				// Database query sections are merged under the same fixed group name, with no
				// de-duplication.
				string databaseQueryGroupName = "BizTalk Environment";
				DatabaseQueries predetermindedGroup3 = new DatabaseQueries();
				foreach (MappingSection mappingSection3 in biztalkEnvironment.FindAll((MappingSection dq) => dq.pluginName == (PluginNames.Database_Query)))
				{
					foreach (DatabaseQueryObj databaseQuery in MonitorConfigSerializer.Deserialize<DatabaseQueries>(mappingSection3.serializedMonitorConfig))
					{
						predetermindedGroup3.Add(databaseQuery);
					}
				}
				initialDeserializedString3 = MonitorConfigSerializer.Serialize(predetermindedGroup3);
				// The plugin name is passed as the literal "Database Query" rather than as a
				// PluginNames value.
				B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "BizTalkEnvironment", databaseQueryGroupName, "Database Query", initialDeserializedString3, out bool isConfigSaved3);
			}
			if (biztalkEnvironment.FindAll((MappingSection bhm) => bhm.pluginName == (PluginNames.BizTalkHealthMonitor)) != null && biztalkEnvironment.FindAll((MappingSection bhm) => bhm.pluginName == (PluginNames.BizTalkHealthMonitor)).Count > 0)
			{
				// Health monitor sections are not deserialized or merged. Each one is saved with
				// its own group name, plugin name and config string exactly as given, so two
				// sections in the same group make two calls.
				foreach (MappingSection mappingSection4 in biztalkEnvironment.FindAll((MappingSection bhm) => bhm.pluginName == (PluginNames.BizTalkHealthMonitor)))
				{
					B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "BizTalkEnvironment", mappingSection4.groupName, mappingSection4.pluginName, mappingSection4.serializedMonitorConfig, out bool isConfigSaved);
				}
			}
			if (biztalkEnvironment.FindAll((MappingSection db) => db.pluginName == (PluginNames.DatabaseSize)) != null && biztalkEnvironment.FindAll((MappingSection db) => db.pluginName == (PluginNames.DatabaseSize)).Count > 0)
			{
				string initialDeserializedString4 = string.Empty;
				// Database size sections are also merged under the fixed group name, in section
				// order.
				string databaseSizeGroupName = "BizTalk Environment";
				MonitoringDatabaseSizes predetermindedGroup4 = new MonitoringDatabaseSizes();
				foreach (MappingSection mappingSection5 in biztalkEnvironment.FindAll((MappingSection db) => db.pluginName == (PluginNames.DatabaseSize)))
				{
					foreach (MonitoringDatabaseSize databaseSize in MonitorConfigSerializer.Deserialize<MonitoringDatabaseSizes>(mappingSection5.serializedMonitorConfig))
					{
						predetermindedGroup4.Add(databaseSize);
					}
				}
				initialDeserializedString4 = MonitorConfigSerializer.Serialize(predetermindedGroup4);
				// The plugin name is passed as the literal "Database Size". This is the last
				// plugin handled, and any plugin name not checked above is ignored.
				B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "BizTalkEnvironment", databaseSizeGroupName, "Database Size", initialDeserializedString4, out bool isConfigSaved4);
			}
		}
	}
}
