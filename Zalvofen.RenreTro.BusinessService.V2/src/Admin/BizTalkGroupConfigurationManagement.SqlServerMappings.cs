/*
 * Writes alert-monitor configuration for a BizTalk group's SQL Server and SQL Server instance
 * mappings to the monitoring database through ManageAlertMonitorConfig. Disk, system resource and
 * event log sections are written one at a time, each with its serialized config passed through
 * unchanged. NT service and SQL job sections are instead merged per group name: each section's
 * JSON is deserialized, auto-correct settings are cleared, duplicates are reduced, and the result
 * is reserialized and written once per group. Both methods pass the class's domainName, userName,
 * environmentSettings and globalAlarmId fields to every write.
 */
using System.Collections.Generic;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.NTServices.Common.EntityObjects;
using SELVETRO.Plugin.SqlJobs.Common.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.V2.Admin
{
    internal partial class BizTalkGroupConfigurationManagement
    {
        /// <summary>
        /// Splits the SQL Server sections by plugin name. The disk, system resource and event log
        /// lists are written as they are, while NT service sections are merged by group before
        /// being written.
        /// </summary>
        private void SqlServerMappings(MappingSections sqlServers)
        {
            var diskList = sqlServers.FindAll(h => h.pluginName == PluginNames.Disks);
            var systemResourceList = sqlServers.FindAll(h => h.pluginName == PluginNames.System_Resources);
            var eventLogList = sqlServers.FindAll(w => w.pluginName == PluginNames.EventLogs);

            var ntServiceList = sqlServers.FindAll(d => d.pluginName == PluginNames.NTService);
            if (diskList != null)
            {
                if (diskList.Count > 0)
                {
                    foreach (var sqlServer in diskList)
                    {
                        bool activity;
                        // Each disk section is written under the "SQLServer" server type, using
                        // its own group name, plugin name and unchanged serialized config.
                        B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "SQLServer", sqlServer.groupName, sqlServer.pluginName, sqlServer.serializedMonitorConfig, out activity);

                    }
                }
            }
            if (systemResourceList != null)
            {
                if (systemResourceList.Count > 0)
                {
                    foreach (var sqlServer in systemResourceList)
                    {
                        bool activity;
                        // Each system resource section is written the same way as a disk section.
                        B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "SQLServer", sqlServer.groupName, sqlServer.pluginName, sqlServer.serializedMonitorConfig, out activity);

                    }
                }
            }
            if (eventLogList != null)
            {
                if (eventLogList.Count > 0)
                {
                    foreach (var sqlServer in eventLogList)
                    {
                        bool activity;
                        // Each event log section is also written as it is, once per section.
                        B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "SQLServer", sqlServer.groupName, sqlServer.pluginName, sqlServer.serializedMonitorConfig, out activity);
                    }
                }
            }

            if (ntServiceList != null)
            {
                if (ntServiceList.Count > 0)
                {
                    // Several sections can share a group name, so the names are made distinct and
                    // each group yields a single merged write.
                    var ntServiceGroupNames = ntServiceList.Select(o => o.groupName).Distinct();
                    foreach (var ntServiceGroupName in ntServiceGroupNames)
                    {
                        var initialDeserializedData = new MonitoringNTServices();
                        var configuredNTServices = new MonitoringNTServices();
                        var ntServices = ntServiceList.FindAll(r => r.groupName == ntServiceGroupName);

                        // All is used only as a loop; the lambda always returns true, so every
                        // section in the group is visited and its deserialized services are
                        // appended in order.
                        ntServices.All(m =>
                        {
                            initialDeserializedData.AddRange(
                                MonitorConfigSerializer.Deserialize<MonitoringNTServices>(m.serializedMonitorConfig, PluginDataFormat.JSON));
                            return true;
                        });

                        // Clears auto-correct on every entry: retries and the current count are
                        // set to 0 and setToExpectedState to false, so the saved config never asks
                        // for a service to be restored.
                        initialDeserializedData.ForEach(ntServiceConfig =>
                        {
                            ntServiceConfig.maxAutoCorrectRetry = 0;
                            ntServiceConfig.setToExpectedState = false;
                            ntServiceConfig.currentAutoCorrectCount = 0;
                        });

                        // Only Running and Stopped entries are kept; entries with any other
                        // expected state are left out of the saved configuration.
                        configuredNTServices.AddRange(initialDeserializedData.FindAll(r => r.expectedState == ExpectedMonitoringState.Running));

                        var stoppedNTServices = initialDeserializedData.FindAll(r => r.expectedState == ExpectedMonitoringState.Stopped);

                        // A Stopped entry is added only when no Running entry with the same name
                        // is already listed. For example, svcA Running and svcA Stopped leave just
                        // svcA Running.
                        configuredNTServices.AddRange(stoppedNTServices.Where(stoppedNTService => configuredNTServices.All(configNTService => configNTService.name != stoppedNTService.name)));

                        var distinctConfiguredNTServices = new MonitoringNTServices();
                        // Groups by name and then by expected state, keeping the first entry of
                        // each pair. For example, [A Running, A Running, B Stopped] becomes [A
                        // Running, B Stopped], and groups keep the order in which they first
                        // appear.
                        distinctConfiguredNTServices.AddRange(
                            configuredNTServices.GroupBy(c => c.name).SelectMany(listOne => listOne.GroupBy(s => s.expectedState),
                            (listOne, listTwo) => listTwo.First()));

                        string ntServiceSerializedMonitorConfig = MonitorConfigSerializer.Serialize<MonitoringNTServices>(distinctConfiguredNTServices, PluginDataFormat.JSON);
                        bool activity;
                        // The merged list is saved once per group under the NTService plugin name,
                        // replacing the per-section configs that were read.
                        B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "SQLServer", ntServiceGroupName, PluginNames.NTService, ntServiceSerializedMonitorConfig, out activity);
                    }
                }
            }
        }

        /// <summary>
        /// Handles only SqlJobs sections and follows the NT service path, with Enabled taking the
        /// place of Running and Disabled taking the place of Stopped.
        /// </summary>
        private void SqlServerInstanceMappings(MappingSections sqlServerInstances)
        {
            var sqlJobList = sqlServerInstances.FindAll(h => h.pluginName == PluginNames.SqlJobs);

            if (sqlJobList != null)
            {
                if (sqlJobList.Count > 0)
                {
                    // Distinct group names give one merged write per group of job sections.
                    var sqlJobNames = sqlJobList.Select(o => o.groupName).Distinct();

                    foreach (var sqlJobName in sqlJobNames)
                    {
                        var initialDeserializedData = new MonitoringSqlJobs();
                        var configuredSqlJobs = new MonitoringSqlJobs();
                        var sqlJobs = sqlJobList.FindAll(r => r.groupName == sqlJobName);

                        // The lambda always returns true, so every section's jobs are deserialized
                        // and appended.
                        sqlJobs.All(m =>
                        {
                            initialDeserializedData.AddRange(
                                MonitorConfigSerializer.Deserialize<MonitoringSqlJobs>(m.serializedMonitorConfig, PluginDataFormat.JSON));
                            return true;
                        });

                        // Clears auto-correct on every job so the stored config carries no retry
                        // or restore request.
                        initialDeserializedData.ForEach(sqlJobsConfig => 
                        {
                            sqlJobsConfig.setToExpectedState = false;
                            sqlJobsConfig.maxAutoCorrectRetry = 0;
                            sqlJobsConfig.currentAutoCorrectCount = 0;
                        });

                        // Enabled jobs are listed first, so a later Disabled entry with the same
                        // name is dropped in their favour.
                        configuredSqlJobs.AddRange(initialDeserializedData.FindAll(r => r.expectedState == ExpectedSqlJobState.Enabled));

                        var stoppedSqlJobs = initialDeserializedData.FindAll(r => r.expectedState == ExpectedSqlJobState.Disabled);

                        // Jobs follow the same rule as services: a disabled job is dropped when an
                        // enabled job with the same name is already listed.
                        configuredSqlJobs.AddRange(stoppedSqlJobs.Where(stoppedSqlJob => configuredSqlJobs.All(configSqlJob => configSqlJob.name != stoppedSqlJob.name)));

                        var distinctConfiguredSqlJobs = new MonitoringSqlJobs();
                        // Removes repeats of the same name and state pair, keeping the first one.
                        // For example, two "Backup Enabled" entries become one.
                        distinctConfiguredSqlJobs.AddRange(
                            configuredSqlJobs.GroupBy(c => c.name).SelectMany(listOne => listOne.GroupBy(s => s.expectedState),
                            (listOne, listTwo) => listTwo.First()));

                        string sqlJobSerializedMonitorConfig = MonitorConfigSerializer.Serialize(distinctConfiguredSqlJobs, PluginDataFormat.JSON);
                        bool activity;
                        // Written under the "SqlServerInstance" server type, unlike the
                        // "SQLServer" writes above, with the group name and the SqlJobs plugin
                        // name.
                        B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "SqlServerInstance", sqlJobName, PluginNames.SqlJobs, sqlJobSerializedMonitorConfig, out activity);
                    }
                }
            }
        }
    }
}
