using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.NTServices.Common.EntityObjects;
using SELVETRO.Plugin.SqlJobs.Common.EntityObjects;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using System.Collections.Generic;
using System.Linq;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using MonitoringNTServices = SELVETRO.Plugin.NTServices.Common.EntityObjects.MonitoringNTServices;
using MonitoringSqlJobs = SELVETRO.Plugin.SqlJobs.Common.EntityObjects.MonitoringSqlJobs;
using ExpectedSqlJobState = SELVETRO.Plugin.SqlJobs.Common.EntityObjects.ExpectedSqlJobState;

namespace Zalvofen.RenreTro.BusinessService.Alert
{
    internal partial class BizTalkGroupConfigurationManagement
    {
        #region AlertConfiguration
        /// <summary>
        /// Disk, system resource and event log mappings are saved one record per mapping,
        /// unchanged. NTService mappings are merged per group first. Any other plugin in the given
        /// sections is ignored.
        /// </summary>
        private void SqlServerMappings(MappingSections sqlServers)
        {
            //Disk
            var archieveSqlDbDiskAlerts = sqlServers.FindAll(h => h.pluginName == PluginNames.Disks);

            //System Resource
            var archieveSqlDbSystemResourceAlerts = sqlServers.FindAll(h => h.pluginName == PluginNames.System_Resources);

            //Event Logs
            var sqlServerEventLogAlerts = sqlServers.FindAll(w => w.pluginName == PluginNames.EventLogs);

            //NTService
            var archieveSqlDbNTServiceAlerts = sqlServers.FindAll(d => d.pluginName == PluginNames.NTService);

            if (archieveSqlDbDiskAlerts != null && archieveSqlDbDiskAlerts.Count > 0)
            {
                foreach (var item in archieveSqlDbDiskAlerts)
                {
                    bool alertSaved;
                    // The alertSaved result is not checked, so a failed save does not stop the
                    // remaining mappings from being written.
                    B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "SQLServer", item.groupName, item.pluginName, item.serializedMonitorConfig, out alertSaved);
                }
            }

            if (archieveSqlDbSystemResourceAlerts != null && archieveSqlDbSystemResourceAlerts.Count > 0)
            {
                foreach (var item in archieveSqlDbSystemResourceAlerts)
                {
                    bool alertSaved;
                    B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "SQLServer", item.groupName, item.pluginName, item.serializedMonitorConfig, out alertSaved);
                }
            }

            if (sqlServerEventLogAlerts != null && sqlServerEventLogAlerts.Count > 0)
            {
                foreach (var item in sqlServerEventLogAlerts)
                {
                    bool alertSaved;
                    B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "SQLServer", item.groupName, item.pluginName, item.serializedMonitorConfig, out alertSaved);
                }
            }
            
            if (archieveSqlDbNTServiceAlerts != null && archieveSqlDbNTServiceAlerts.Count > 0)
            {
                // Each distinct group name produces one merged save, so mappings that share a
                // group are written together as a single configuration instead of one per mapping.
                foreach (var ntServiceGroupName in archieveSqlDbNTServiceAlerts.Select(o => o.groupName).Distinct())
                {
                    var initialDeserializedData = new MonitoringNTServices();
                    var configuredNTServices = new MonitoringNTServices();

                    // All() is used only to run the body for each mapping; the lambda always
                    // returns true, so no mapping is skipped. The configs for every mapping in
                    // this group are concatenated before consolidation.
                    archieveSqlDbNTServiceAlerts.FindAll(r => r.groupName == ntServiceGroupName).All(m =>
                    {
                        initialDeserializedData.AddRange(MonitorConfigSerializer.Deserialize<MonitoringNTServices>(m.serializedMonitorConfig));
                        return true;
                    });

                    //It's to reset the value of SetToExpectedState to false. We don't have the data from UI, sowe are doing for the
                    //given NTServiceName ,resetting the "SetToExpected" as hardcoded values.. 
                    initialDeserializedData.ForEach(ntServiceConfig =>
                    {
                        // The reset is applied to every entry before the merge, so each saved
                        // NTService row has auto-correction off whatever the incoming
                        // configuration held.
                        ntServiceConfig.maxAutoCorrectRetry = 0;
                        ntServiceConfig.setToExpectedState = false;
                        ntServiceConfig.currentAutoCorrectCount = 0;
                    });

                    //ConsolidateData()
                    configuredNTServices = new MonitoringNTServices();
                    //For listed service in NTServices add it and for remaining setToExpectedState as false

                    configuredNTServices.AddRange(initialDeserializedData.FindAll(r => r.expectedState == ExpectedMonitoringState.Running));
                    // Entries whose expectedState is neither Listed nor Stopped are dropped here
                    // and never reach the saved configuration.
                    var stoppedNTServices = initialDeserializedData.FindAll(r => r.expectedState == ExpectedMonitoringState.Stopped);
                    // A stopped entry is added only when no entry with the same name is already
                    // present. Because listed entries were added first, a listed expectation
                    // always wins over a stopped one for the same service name.
                    configuredNTServices.AddRange(stoppedNTServices.Where(stoppedNTService =>
                           configuredNTServices.All(configNTService => configNTService.name != stoppedNTService.name)
                       )
                    );

                    //For services that has only stopped state, there won't be any listed state for the same services.
                    //At this point We need to add those listed services into configured NTService which has stopped state.

                    /*
                    ------------------------------------------I------------------------------------------
                    ServiceA ------------------ Location --------- stopped-----------------------------
                    ServiceB -------------- bat -------------- stopped -------------------------

                    ------------------------------------------II------------------------------------------
                    ServiceA ------------- Location ------------------ listed ----------------
                    ServiceA ---------------Loyalty ------------------ listed -----------------

                    After consolidation

                    ServiceA------------------Location ----------------listed --------
                    ServiceB ------------bat ------------------ stopped--------
                     */


                    //Before bundling into configured list it needs to be ordered.
                    var dt = new MonitoringNTServices();

                    // Keeps the first entry for each name and expectedState pair, so duplicate
                    // listed rows for one service become one row. With ServiceA Location listed
                    // and ServiceA Loyalty listed, only ServiceA Location is kept. Row order
                    // follows the first appearance of each name.
                    dt.AddRange(configuredNTServices.GroupBy(c => c.name).SelectMany(listOne => listOne.GroupBy(s => s.expectedState), (listOne, listTwo) => listTwo.First()));

                    //End ConsolidateData()

                    var archieveSqlDbNTServiceMonitorConfigValue = MonitorConfigSerializer.Serialize(dt);

                    bool alertSaved;
                    // The merged list is saved under the distinct group name, with the plugin name
                    // fixed to NTService.
                    B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "SQLServer", ntServiceGroupName, PluginNames.NTService, archieveSqlDbNTServiceMonitorConfigValue, out alertSaved);
                }
            }
        }

        /// <summary>
        /// Only SqlJobs mappings are handled here. They are merged per group, with auto-correction
        /// reset and duplicates collapsed, before being saved.
        /// </summary>
        private void SqlServerInstanceMappings(MappingSections sqlServerInstances)
        {
            var sqlJobsAlerts = sqlServerInstances.FindAll(h => h.pluginName == PluginNames.SqlJobs);
            if (sqlJobsAlerts != null && sqlJobsAlerts.Count > 0)
            {
                // One merged save is made for each distinct group name, and that save is stored
                // under the SqlServerInstance category.
                foreach (var sqlJobName in sqlJobsAlerts.Select(o => o.groupName).Distinct())
                {
                    var initialDeserializedData = new MonitoringSqlJobs();
                    var dt = new MonitoringSqlJobs();

                    // All() here acts as a foreach, because the lambda always returns true. The
                    // job configs from every mapping in the same group are combined.
                    sqlJobsAlerts.FindAll(r => r.groupName == sqlJobName).All(m =>
                    {
                        initialDeserializedData.AddRange(MonitorConfigSerializer.Deserialize<MonitoringSqlJobs>(m.serializedMonitorConfig));
                        return true;
                    });

                    //It's to reset the value of SetToExpectedState to false. We don't have the data from UI, so we are doing for the
                    //given SqlJobName, resetting the "SetToExpected" as hardcoded values..
                    initialDeserializedData.ForEach(sqlJobsConfig =>
                    {
                        // Auto-correction is turned off for every job before the merge, so no
                        // saved job keeps a retry count or a running correction count.
                        sqlJobsConfig.setToExpectedState = false;
                        sqlJobsConfig.maxAutoCorrectRetry = 0;
                        sqlJobsConfig.currentAutoCorrectCount = 0;
                    });

                    //ConsolidateData()
                    var configuredSqlJobs = new MonitoringSqlJobs();
                    //For listed sqlJob in SQL Agent Jobs, add it. For remaining setToExpectedState as false.

                    configuredSqlJobs.AddRange(initialDeserializedData.FindAll(r => r.expectedState == ExpectedSqlJobState.Enabled));
                    // Jobs in any state other than Listed or Stopped are left out at this point.
                    // Only the Successful and Other rows are added back below.
                    var stoppedServices = initialDeserializedData.FindAll(r => r.expectedState == ExpectedSqlJobState.Disabled);
                    // A stopped job is taken only if no listed job has the same name, so a listed
                    // expectation takes precedence over a stopped one.
                    configuredSqlJobs.AddRange(stoppedServices.Where(stoppedSqlJob =>
                           configuredSqlJobs.All(configSqlJob => configSqlJob.name != stoppedSqlJob.name)
                       )
                    );

                    //For services that has only stopped state, there won't be any listed state for the same services.
                    //At this point We need to add those listed services into configured NTService which has stopped state.

                    /*
                    ------------------------------------------I------------------------------------------
                    ServiceA ------------------ Location --------- stopped-----------------------------
                    ServiceB -------------- bat -------------- stopped -------------------------

                    ------------------------------------------II------------------------------------------
                    ServiceA ------------- Location ------------------ listed ----------------
                    ServiceA ---------------Loyalty ------------------ listed -----------------

                    After consolidation

                    ServiceA------------------Location ----------------listed --------
                    ServiceB ------------bat ------------------ stopped--------
                     */


                    //Before bundling into configured list it needs to be ordered.
                    dt.AddRange(configuredSqlJobs.GroupBy(c => c.name).SelectMany(listOne => listOne.GroupBy(s => s.expectedState), (listOne, listTwo) => listTwo.First()));

                    //For duplicate sqljob, only monitor configuration with "Last Run Outcome as Successful and State as unexected(Other)" withh listed jobNames will be added
                    //which will inturn add this in JobEngineHistory.As other services are removed here , it won't be monitored for history

                    var unExpectedJobsThatMayFallAsDuplicate = initialDeserializedData.FindAll(sqlJob => sqlJob.expectedOutcome == ExpectedSqlJobLastRunOutcome.Succeeded && sqlJob.expectedState == ExpectedSqlJobState.Ignore);

                    // When no job expects a Successful outcome together with the Other state,
                    // nothing extra is added and only the listed and stopped rows are saved.
                    if (unExpectedJobsThatMayFallAsDuplicate.Count > 0)
                    {
                        // These rows come from initialDeserializedData, not from the consolidated
                        // list. They are appended after the listed and stopped rows, keeping the
                        // first row per job name. This step runs after the reset, so these rows
                        // also carry the reset auto-correct values.
                        dt.AddRange(unExpectedJobsThatMayFallAsDuplicate.GroupBy(s => s.name).Select(job => job.First()).ToList());
                    }
                    //Eg if you have two config(same job name)
                    //ChangeNotification, Lastrunoutcome-successful, state=unexpected
                    //ChangeNotification, Lastrunoutcome-failed, state=unexpected
                    //But only if you have alert configured as successful for the specified job name it will monitor the job engine details otherwise not

                    //End ConsolidateData()

                    var archieveSqlDbNTServiceMonitorConfigValue = MonitorConfigSerializer.Serialize(dt);

                    bool alertSaved;
                    // The alertSaved result is ignored, so a failed save for one group does not
                    // stop the loop from saving later groups.
                    B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "SqlServerInstance", sqlJobName, PluginNames.SqlJobs, archieveSqlDbNTServiceMonitorConfigValue, out alertSaved);
                
                }
            }
        }
        #endregion
    }
}
