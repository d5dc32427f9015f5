/*
 * Builds an export package for one environment and gathers the environment's server names in the
 * same EnvironmentMetaData shape. The export method picks the alarms named in a filter and loads
 * each one's mappings and monitor schedules from the database. It derives the BizTalk, SQL and
 * event log server names those alarms reference, adds the other selected configuration sections,
 * and writes the whole package as JSON into a new folder that is then zipped. It returns the
 * package and passes the download url out. The import method reads the target environment's
 * current BizTalk servers, SQL instances, alert-configured SQL servers and monitored event log
 * servers.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zalvofen.RenreTro.BusinessService;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.V2.Alert;
using Newtonsoft.Json;
#endregion

namespace Zalvofen.RenreTro.BusinessService.V2.Admin
{
    internal partial class ImportExportManagement
    {
        /// <summary>
        /// Gets the export data.
        /// </summary>
        /// <param name="exportDataFilter">The export data filter.</param>
        /// <param name="environment">The environment.</param>
        /// <param name="downloadUrl">The download url.</param>
        internal static ExportData GetEnvironmentExportData(ExportData exportDataFilter, BizTalkEnvironmentSetting environment, out string downloadUrl)
        {
            // Stays empty until CreateDirectory sets the real url near the end of the method.
            downloadUrl = string.Empty;
            AlarmConfigurationList alarmConfigurations = new AlarmConfigurationList();
            // Alarms are exported only when the filter lists at least one. A null or empty filter
            // list leaves alarmConfigurations empty, and then every server name list in the
            // metadata is empty too.
            if (exportDataFilter.alarmConfigurations != null && exportDataFilter.alarmConfigurations.Count > 0)
            {
                // All user alarms of the environment are loaded once and kept only if some filter
                // entry has the same alarmId. The exported alarm data comes from the database, and
                // the filter supplies only ids. Because the loop runs over database alarms, a
                // repeated id in the filter does not duplicate an alarm.
                UserAlarms userAlarms = B360Database.MonitoringDb.GetUserAlarms(environment);
                foreach (UserAlarm userAlarm in userAlarms)
                {
                    if (exportDataFilter.alarmConfigurations.Any(alarmConfig => alarmConfig.alarm.alarmId == userAlarm.alarmId))
                    {
                        // Mappings are looked up by alarm id, but monitor schedules are looked up
                        // by alarm name: one process monitor list and one data monitor list per
                        // DataMonitorQueryType, seven in all.
                        AlarmMappings mappings = B360Database.MonitoringDb.GetUserAlarmMappings(environment, userAlarm.alarmId);
                        ProcessMonitorScheduleList processMonitors = GetProcessMonitorScheduleList(environment, userAlarm.name);
                        DataMonitorScheduleList mbqDataMonitors = GetDataMonitorScheduleList(environment, userAlarm.name, DataMonitorQueryType.MbView);
                        DataMonitorScheduleList tdqDataMonitors = GetDataMonitorScheduleList(environment, userAlarm.name, DataMonitorQueryType.TdQuery);
                        DataMonitorScheduleList bamDataMonitors = GetDataMonitorScheduleList(environment, userAlarm.name, DataMonitorQueryType.BAM);
                        DataMonitorScheduleList esbDataMonitors = GetDataMonitorScheduleList(environment, userAlarm.name, DataMonitorQueryType.ESB);
                        DataMonitorScheduleList ediDataMonitors = GetDataMonitorScheduleList(environment, userAlarm.name, DataMonitorQueryType.EDI);
                        DataMonitorScheduleList logicAppsDataMonitors = GetDataMonitorScheduleList(environment, userAlarm.name, DataMonitorQueryType.LogicApps);
                        DataMonitorScheduleList eventLogDataMonitors = GetDataMonitorScheduleList(environment, userAlarm.name, DataMonitorQueryType.EventLog);
                        AlarmConfiguration configuration = new AlarmConfiguration()
                        {
                            alarm = userAlarm,
                            mappings = mappings,
                            processMonitors = processMonitors,
                            mbqDataMonitors = mbqDataMonitors,
                            tdqDataMonitors = tdqDataMonitors,
                            bamDataMonitors = bamDataMonitors,
                            esbDataMonitors = esbDataMonitors,
                            ediDataMonitors = ediDataMonitors,
                            logicAppsDataMonitors = logicAppsDataMonitors,
                            eventLogDataMonitors = eventLogDataMonitors
                        };
                        alarmConfigurations.Add(configuration);
                    }
                }
            }
            // This second pass collects server names from every exported alarm into plain lists
            // that may hold duplicates. They are deduplicated only after the loop.
            StringList biztalkServerNames = new StringList();
            StringList sqlServerInstanceNames = new StringList();
            StringList sqlServerNames = new StringList();
            MappingKeyValueList eventLogServerNames = new MappingKeyValueList();
            foreach (AlarmConfiguration alarmConfiguration in alarmConfigurations)
            {
                AlarmMappings mapping = alarmConfiguration.mappings;
                if (mapping != null)
                {
                    // Each present mapping section adds the groupName of every entry. A section
                    // that is null is skipped, not treated as an error.
                    if (mapping.biztalkServer != null)
                        biztalkServerNames.AddRange(alarmConfiguration.mappings.biztalkServer.Select(section => section.groupName));
                    if (mapping.sqlInstance != null)
                        sqlServerInstanceNames.AddRange(alarmConfiguration.mappings.sqlInstance.Select(section => section.groupName));
                    if (mapping.sqlServer != null)
                        sqlServerNames.AddRange(alarmConfiguration.mappings.sqlServer.Select(section => section.groupName));
                    if (mapping.servers != null)
                    {
                        // Only the first BizTalkServerAvailability entry is used. Its serialized
                        // monitor config is parsed for server names, which are added to the
                        // BizTalk list, and any further entries with that plugin name are ignored.
                        var Hosts = mapping.servers.Where(env => env.pluginName == "BizTalkServerAvailability").Select(section => section);
                        if (Hosts != null && Hosts.Any())
                        {
                            List<string> servers = GetServerNamesForBizTalkEnvironmentConfig(Hosts.FirstOrDefault().serializedMonitorConfig, Hosts.FirstOrDefault().pluginName);
                            biztalkServerNames.AddRange(servers);
                        }
                    }

                    if (mapping.biztalkEnvironment != null)
                    {
                        // The first HostInstances entry yields BizTalk server names, while the
                        // first Database Query entry below yields SQL instance names. Both come
                        // from the same config parser, which is keyed by plugin name.
                        var host = mapping.biztalkEnvironment.Where(c => c.pluginName == "HostInstances");
                        if (host.Any())
                        {
                            List<string> servers = GetServerNamesForBizTalkEnvironmentConfig(host.FirstOrDefault().serializedMonitorConfig, host.FirstOrDefault().pluginName);
                            biztalkServerNames.AddRange(servers);
                        }
                        var dbQueryPlugin = mapping.biztalkEnvironment.Where(c => c.pluginName == "Database Query");
                        if (dbQueryPlugin.Any())
                        {
                            List<string> servers = GetServerNamesForBizTalkEnvironmentConfig(dbQueryPlugin.FirstOrDefault().serializedMonitorConfig, dbQueryPlugin.FirstOrDefault().pluginName);
                            sqlServerInstanceNames.AddRange(servers);
                        }
                    }
                }
                // Each event log monitor's querySubType holds JSON for an EventLogSourceFilter,
                // which becomes one entry keyed by the task name. For example, task "T" with types
                // [BizTalkServer] and names [A, B] gives key T, valueType [BizTalkServer] and
                // mappedValue [A, B]. These entries are never deduplicated.
                if (alarmConfiguration.eventLogDataMonitors != null)
                {
                    foreach (var item in alarmConfiguration.eventLogDataMonitors)
                    {
                        EventLogSourceFilter eventLogSourceFilter = JsonConvert.DeserializeObject<EventLogSourceFilter>(item.task.querySubType);
                        MappingKeyValue eventLogServerSchedules = new MappingKeyValue();
                        eventLogServerSchedules.key = item.task.name;
                        eventLogServerSchedules.valueType = new StringList();
                        eventLogSourceFilter.eventServerTypes.ForEach(severTypes => eventLogServerSchedules.valueType.Add(severTypes));
                        eventLogServerSchedules.mappedValue = new StringList();
                        eventLogSourceFilter.eventServerNames.ForEach(ser => eventLogServerSchedules.mappedValue.Add(ser));
                        eventLogServerNames.Add(eventLogServerSchedules);
                    }
                }
            }
            // Distinct uses the default string comparer, so it is case-sensitive. For example,
            // ["S1", "S2", "S1"] becomes two names, but "S1" and "s1" would both be kept.
            StringList environmentBiztalkServerNames = new StringList();
            environmentBiztalkServerNames.AddRange(biztalkServerNames.Distinct().ToList());
            StringList environmentSQLServerInstanceNames = new StringList();
            environmentSQLServerInstanceNames.AddRange(sqlServerInstanceNames.Distinct().ToList());
            StringList environmentSQLServerNames = new StringList();
            environmentSQLServerNames.AddRange(sqlServerNames.Distinct().ToList());
            // The version is a fixed string written into every package. Each optional section is
            // fetched only when its filter list is non-null and non-empty, and otherwise becomes
            // an empty list rather than null. kbArticleConfigurations is the exception: its filter
            // is passed to the getter as is, even when null or empty.
            ExportData exportData = new ExportData()
            {
                version = "1.1",
                environment = environment,
                usedEnvironmentMetaData = new EnvironmentMetaData()
                {
                    biztalkServerNames = environmentBiztalkServerNames,
                    sqlServerInstanceNames = environmentSQLServerInstanceNames,
                    sqlServerNames = environmentSQLServerNames,
                    eventLogServerNames = eventLogServerNames
                },
                alarmConfigurations = alarmConfigurations,
                userAccessPoliciesConfigurations = exportDataFilter.userAccessPoliciesConfigurations != null && exportDataFilter.userAccessPoliciesConfigurations.Count() > 0 ? GetExportedUserAccessPoliciesConfigurations(environment, exportDataFilter.userAccessPoliciesConfigurations) : new UserAccessPoliciesConfigurationList(),
                savedQueriesConfigurations = exportDataFilter.savedQueriesConfigurations != null && exportDataFilter.savedQueriesConfigurations.Count() > 0 ? GetExportedSavedQueriesConfigurations(environment, exportDataFilter.savedQueriesConfigurations) : new SavedQueriesConfigurationList(),
                customSQLQueryConfigurations = exportDataFilter.customSQLQueryConfigurations != null && exportDataFilter.customSQLQueryConfigurations.Count() > 0 ? GetExportedCustomSQLQueriesConfigurations(environment, exportDataFilter.customSQLQueryConfigurations) : new CustomSQLQueryConfigurationList(),
                kbArticleConfigurations = GetExportedKBArticleConfigurations(environment, exportDataFilter.kbArticleConfigurations),
                bizTalkReportsScheduleConfigurations = exportDataFilter.bizTalkReportsScheduleConfigurations != null && exportDataFilter.bizTalkReportsScheduleConfigurations.Count() > 0 ? GetExportedBizTalkReportsConfigurations(environment, exportDataFilter.bizTalkReportsScheduleConfigurations) : new BizTalkReportsScheduleConfigurationList(),
                userDashboardConfigurations = exportDataFilter.userDashboardConfigurations != null && exportDataFilter.userDashboardConfigurations.Count() > 0 ? GetUserDashboardConfigurations(environment, exportDataFilter.userDashboardConfigurations) : new UserDashboardConfigurationList(),
                customWidgetConfigurations = exportDataFilter.customWidgetConfigurations != null && exportDataFilter.customWidgetConfigurations.Count() > 0 ? GetCustomWidgetConfigurations(environment, exportDataFilter.customWidgetConfigurations) : new CustomWidgetConfigurationList()
            };
            string zipFilePath;
            // The folder name carries the current UTC file time. CreateDirectory returns the
            // folder path and supplies the zip path and the download url through out parameters.
            var downloadFolder = CreateDirectory($"ExportData_{DateTime.UtcNow.ToFileTime()}", out zipFilePath, out downloadUrl);
            // The whole package, including the environment setting, is serialized to JSON and
            // written to a file with a fresh GUID name inside the folder.
            string environmentDetailInJson = JsonConvert.SerializeObject(exportData);
            // The using block disposes the writer before zipping, so the JSON is flushed to disk
            // before ZipHelper reads the folder.
            using (StreamWriter jsonfile = new StreamWriter(Path.Combine(downloadFolder, $"{Guid.NewGuid()}.json")))
            {
                jsonfile.Write(environmentDetailInJson);
            }
            // The folder is zipped to the path that CreateDirectory chose. The caller receives the
            // in-memory package as the return value and reaches the zip through downloadUrl.
            ZipHelper.ZipFolder(zipFilePath, downloadFolder);

            return exportData;
        }

        /// <summary>
        /// Gets the environment data for import.
        /// </summary>
        /// <param name="environment">The environment.</param>
        internal static EnvironmentMetaData GetEnvironmentDataForImport(BizTalkEnvironmentSetting environment)
        {
            // BizTalk server names and SQL instance names come from the environment's management
            // database. The SQL server names come instead from the admin database's alert
            // configuration.
            BizTalkMgmtDb bizTalkMgmtDb = new BizTalkMgmtDb(environment);
            StringList biztalkServers = new StringList();
            biztalkServers.AddRange(bizTalkMgmtDb.GetBizTalkServerNames());
            StringList sqlServerInstanceNames = new StringList();
            sqlServerInstanceNames.AddRange(bizTalkMgmtDb.GetSqlServerInstanceNames());
            StringList sqlServerNames = B360Database.AdminDb.GetAlertConfiguredSQLServerName(environment);
            // Monitored event log servers are split into exactly two entries keyed by the
            // ServerType names BizTalkServer and SQLServer. The stored type is trimmed and
            // lowercased before it is compared with the lowercased enum name, so " BizTalkServer"
            // matches. A server of any other type appears in neither entry.
            MoniteredServersList eventLogServers = AlertServiceManagement.GetMonitoredEventLogServers(environment.id);
            MappingKeyValueList eventLogServerNames = new MappingKeyValueList();
            MappingKeyValue eventLogBizTalkServerNames = new MappingKeyValue();
            eventLogBizTalkServerNames.key = ServerType.BizTalkServer.ToString();
            eventLogBizTalkServerNames.mappedValue = new StringList();
            eventLogBizTalkServerNames.mappedValue.AddRange(eventLogServers.Where(ev => ev.type.ToLower().Trim().Equals(ServerType.BizTalkServer.ToString().ToLower())).Select(evServer => evServer.serverName).ToList());
            eventLogServerNames.Add(eventLogBizTalkServerNames);
            MappingKeyValue eventLogSQLServerNames = new MappingKeyValue();
            eventLogSQLServerNames.key = ServerType.SQLServer.ToString();
            eventLogSQLServerNames.mappedValue = new StringList();
            eventLogSQLServerNames.mappedValue.AddRange(eventLogServers.Where(ev => ev.type.ToLower().Trim().Equals(ServerType.SQLServer.ToString().ToLower())).Select(evServer => evServer.serverName).ToList());
            eventLogServerNames.Add(eventLogSQLServerNames);
            // Unlike the export, these event log entries are keyed by server type rather than by
            // task name, and their valueType is left unset.
            return new EnvironmentMetaData()
            {
                biztalkServerNames = biztalkServers,
                sqlServerInstanceNames = sqlServerInstanceNames,
                sqlServerNames = sqlServerNames,
                eventLogServerNames = eventLogServerNames
            };
        }
    }
}
