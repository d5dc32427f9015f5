/*
 * Builds a portable export package for one environment and describes the current environment so an
 * import can be matched against it. On export, the alarms chosen in the filter are loaded with
 * their mappings and their seven kinds of data monitor schedules. Server, SQL instance and SQL
 * server names are then gathered from those mappings, along with event-log server choices. Other
 * configuration sections are filled by helper methods, and the result is written as JSON into a
 * new folder that is zipped. On import, the live environment's BizTalk, SQL and event-log server
 * names are read from the management database, admin database and alert service into the same
 * metadata shape.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Admin
{
    internal partial class ImportExportManagement
    {
        /// <summary>
        /// Treats exportDataFilter only as a selection of what to include. The alarm, mapping and
        /// schedule data that gets exported is reloaded from the monitoring database for the given
        /// environment, and the returned ExportData is the same object that gets serialized into
        /// the zip.
        /// </summary>
        internal static ExportData GetEnvironmentExportData(ExportData exportDataFilter, BizTalkEnvironmentSetting environment, out string downloadUrl)
        {
            // Gives the out parameter a value up front; the real download URL is assigned later by
            // CreateDirectory once the export folder exists.
            downloadUrl = string.Empty;
            AlarmConfigurationList entAlarmConfigurationSettings = new AlarmConfigurationList();
            // With a null or empty alarm selection, no alarms are exported and the name-collection
            // loop below runs zero times. The environment metadata then carries empty name lists.
            if (exportDataFilter.alarmConfigurations != null && exportDataFilter.alarmConfigurations.Count > 0)
            {
                List<UserAlarm> entUserAlarms = B360Database.MonitoringDb.GetUserAlarms(environment);
                foreach (UserAlarm userAlarm in entUserAlarms)
                {
                    // Keeps a stored alarm only when its alarmId appears in the filter. Iteration
                    // runs over the stored alarms, so a filter that lists the same id twice still
                    // yields one configuration.
                    if (exportDataFilter.alarmConfigurations.Any(alarmConfig => alarmConfig.alarm.alarmId == userAlarm.alarmId))
                    {
                        AlarmMappings mappingAlarms = B360Database.MonitoringDb.GetUserAlarmMappings(environment, userAlarm.alarmId);
                        // Process monitor and data monitor schedules are looked up by the alarm's
                        // name rather than its id. Renaming an alarm therefore changes which
                        // schedules are found.
                        ProcessMonitorScheduleList processMonitorSchedule = GetProcessMonitorScheduleList(environment, userAlarm.name);

                        // One separate lookup per data monitor query type, seven in all, each kept
                        // in its own field of the configuration so an import can restore them by
                        // type.
                        DataMonitorScheduleList mbqMonitorSchedule = GetDataMonitorScheduleList(environment, userAlarm.name, DataMonitorQueryType.MessageBoxQuery);
                        DataMonitorScheduleList tdqMonitorSchedule = GetDataMonitorScheduleList(environment, userAlarm.name, DataMonitorQueryType.TrackingDataQuery);
                        DataMonitorScheduleList bamMonitorSchedule = GetDataMonitorScheduleList(environment, userAlarm.name, DataMonitorQueryType.BAMQuery);
                        DataMonitorScheduleList esbMonitorSchedule = GetDataMonitorScheduleList(environment, userAlarm.name, DataMonitorQueryType.ESBQuery);
                        DataMonitorScheduleList ediMonitorSchedule = GetDataMonitorScheduleList(environment, userAlarm.name, DataMonitorQueryType.EDIQuery);
                        DataMonitorScheduleList logicAppsScheduleList = GetDataMonitorScheduleList(environment, userAlarm.name, DataMonitorQueryType.LogicAppsQuery);
                        DataMonitorScheduleList eventLogSchedule = GetDataMonitorScheduleList(environment, userAlarm.name, DataMonitorQueryType.EventLogQuery);

                        AlarmConfiguration alarmConfiguration = new AlarmConfiguration
                        {
                            alarm = userAlarm,
                            mappings = mappingAlarms,
                            processMonitors = processMonitorSchedule,
                            mbqDataMonitors = mbqMonitorSchedule,
                            tdqDataMonitors = tdqMonitorSchedule,
                            bamDataMonitors = bamMonitorSchedule,
                            esbDataMonitors = esbMonitorSchedule,
                            ediDataMonitors = ediMonitorSchedule,
                            logicAppsDataMonitors = logicAppsScheduleList,
                            eventLogDataMonitors = eventLogSchedule
                        };
                        entAlarmConfigurationSettings.Add(alarmConfiguration);
                    }
                }
            }

            // These lists collect names from every selected alarm and may hold duplicates. Only
            // the BizTalk server, SQL instance and SQL server lists are deduplicated further down.
            StringList biztalkServerNames = new StringList();
            StringList sqlInstanceNames = new StringList();
            StringList sqlServerNames = new StringList();
            StringList azureServiceNames = new StringList();
            StringList queueNames = new StringList();

            MappingKeyValueList eventLogServerSchedules = new MappingKeyValueList();

            foreach (AlarmConfiguration item in entAlarmConfigurationSettings)
            {
                AlarmMappings alarmMapping = item.mappings;

                if (alarmMapping != null)
                {
                    if (alarmMapping.biztalkServer != null)
                    {
                        biztalkServerNames.AddRange(alarmMapping.biztalkServer.Select(mapping => mapping.groupName));
                    }
                    if (alarmMapping.sqlInstance != null)
                    {
                        sqlInstanceNames.AddRange(alarmMapping.sqlInstance.Select(mapping => mapping.groupName));
                    }
                    if (alarmMapping.sqlServer != null)
                    {
                        sqlServerNames.AddRange(alarmMapping.sqlServer.Select(mapping => mapping.groupName));
                    }
                    if (alarmMapping.servers != null)
                    {
                        // Only the first section for each availability plugin is parsed for names.
                        // If two BizTalkServerAvailability sections exist, only the first one's
                        // serializedMonitorConfig contributes.
                        IEnumerable<MappingSection> allBhMapping = alarmMapping.servers.Where<MappingSection>(env => env.pluginName == "BizTalkServerAvailability").Select(Hosts => Hosts);
                        IEnumerable<MappingSection> allSqlMapping = alarmMapping.servers.Where<MappingSection>(env => env.pluginName == "SqlServerAvailability").Select(sql => sql);

                        if (allBhMapping != null && allBhMapping.Any())
                        {
                            // The plugin name is passed along with the serialized config so the
                            // helper knows how to read that plugin's configuration into server
                            // names.
                            List<string> bhHostNames = GetServerNamesForBizTalkEnvironmentConfig(allBhMapping.FirstOrDefault().serializedMonitorConfig, allBhMapping.FirstOrDefault().pluginName);
                            biztalkServerNames.AddRange(bhHostNames);
                        }
                        if (allSqlMapping != null && allSqlMapping.Any())
                        {
                            List<string> sqlHostNames = GetServerNamesForBizTalkEnvironmentConfig(allSqlMapping.FirstOrDefault().serializedMonitorConfig, allSqlMapping.FirstOrDefault().pluginName);
                            sqlServerNames.AddRange(sqlHostNames);
                        }
                    }
                    if (alarmMapping.biztalkEnvironment != null)
                    {
                        // Host instance monitoring contributes to the BizTalk server list, while
                        // the database query and database size plugins below contribute to the SQL
                        // instance list. Again, only the first section of each plugin is read.
                        IEnumerable<MappingSection> allHostMapping = alarmMapping.biztalkEnvironment.Where(c => c.pluginName == "HostInstances");
                        if (allHostMapping.Any())
                        {
                            List<string> hostNames = GetServerNamesForBizTalkEnvironmentConfig(allHostMapping.FirstOrDefault().serializedMonitorConfig, allHostMapping.FirstOrDefault().pluginName);
                            biztalkServerNames.AddRange(hostNames);
                        }

                        //And having the checking of Database name also for making use of sqlInstanceNames
                        IEnumerable<MappingSection> allDataBaseMapping = alarmMapping.biztalkEnvironment.Where(c => c.pluginName == "Database Query");
                        if (allDataBaseMapping.Any())
                        {
                            List<string> sqlDbNames = GetServerNamesForBizTalkEnvironmentConfig(allDataBaseMapping.FirstOrDefault().serializedMonitorConfig, allDataBaseMapping.FirstOrDefault().pluginName);
                            sqlInstanceNames.AddRange(sqlDbNames);
                        }
                        // Database size names are appended to sqlInstanceNames too, so both
                        // database plugins feed the same list that is later deduplicated.
                        IEnumerable<MappingSection> dbSize = alarmMapping.biztalkEnvironment.Where(c => c.pluginName == "Database Size");
                        if (dbSize.Any())
                        {
                            List<string> dbConfigNames = GetServerNamesForBizTalkEnvironmentConfig(dbSize.FirstOrDefault().serializedMonitorConfig, dbSize.FirstOrDefault().pluginName);
                            sqlInstanceNames.AddRange(dbConfigNames);
                        }
                    }
                    if (alarmMapping.azureServices != null)
                    {
                        azureServiceNames.AddRange(alarmMapping.azureServices.Select(mapping => mapping.groupName));
                    }
                    if (alarmMapping.queues != null)
                    {
                        queueNames.AddRange(alarmMapping.queues.Select(mapping => mapping.groupName));
                    }
                }
                // Each event-log schedule stores its source filter as JSON in task.querySubType.
                // The entry is keyed by the task name, its valueType holds the server types and
                // its mappedValue holds the server names. A querySubType that is not valid JSON
                // makes DeserializeObject throw, which stops the export before any file is
                // written.
                if (item.eventLogDataMonitors != null)
                {
                    foreach (DataMonitorSchedule dataMonitorSchedule in item.eventLogDataMonitors)
                    {
                        EventLogSourceFilter eventLogSourceFilter = JsonConvert.DeserializeObject<EventLogSourceFilter>(dataMonitorSchedule.task.querySubType);
                        MappingKeyValue eventLogServerSchedule = new MappingKeyValue
                        {
                            key = dataMonitorSchedule.task.name,
                            valueType = new StringList()
                        };
                        eventLogSourceFilter.eventServerTypes.ForEach((severTypes) =>
                        {
                            eventLogServerSchedule.valueType.Add(severTypes);
                        });
                        eventLogServerSchedule.mappedValue = new StringList();
                        eventLogSourceFilter.eventServerNames.ForEach((ser) =>
                        {
                            eventLogServerSchedule.mappedValue.Add(ser);
                        });
                        eventLogServerSchedules.Add(eventLogServerSchedule);
                    }
                }
            }

            // Distinct uses the default case-sensitive string comparison and keeps the first
            // occurrence's order. For example, ["BTS01", "bts01", "BTS01"] becomes ["BTS01",
            // "bts01"].
            StringList distBiztalkServerNames = new StringList();

            distBiztalkServerNames.AddRange(biztalkServerNames.Distinct().ToList());

            StringList distSqlServerInstanceNames = new StringList();

            distSqlServerInstanceNames.AddRange(sqlInstanceNames.Distinct().ToList());

            StringList distSqlServerNames = new StringList();

            distSqlServerNames.AddRange(sqlServerNames.Distinct().ToList());

            // The version string tags the file format. Each optional section is filled only when
            // the filter names at least one item and otherwise is an empty list, so the JSON
            // always contains every section. The KB article section is the exception: it is always
            // passed to its helper, even when the filter's list is null or empty.
            ExportData entExportData = new ExportData
            {
                version = "1.1",
                environment = environment,

                usedEnvironmentMetaData = new EnvironmentMetaData
                {
                    biztalkServerNames = distBiztalkServerNames,
                    sqlServerInstanceNames = distSqlServerInstanceNames,
                    sqlServerNames = distSqlServerNames,
                    eventLogServerNames = eventLogServerSchedules
                },

                alarmConfigurations = entAlarmConfigurationSettings,
                userAccessPoliciesConfigurations = exportDataFilter.userAccessPoliciesConfigurations != null && exportDataFilter.userAccessPoliciesConfigurations.Count() > 0 ? GetExportedUserAccessPoliciesConfigurations(environment, exportDataFilter.userAccessPoliciesConfigurations) : new UserAccessPoliciesConfigurationList(),
                savedQueriesConfigurations = exportDataFilter.savedQueriesConfigurations != null && exportDataFilter.savedQueriesConfigurations.Count() > 0 ? GetExportedSavedQueriesConfigurations(environment, exportDataFilter.savedQueriesConfigurations) : new SavedQueriesConfigurationList(),
                customSQLQueryConfigurations = exportDataFilter.customSQLQueryConfigurations != null && exportDataFilter.customSQLQueryConfigurations.Count() > 0 ? GetExportedCustomSQLQueriesConfigurations(environment, exportDataFilter.customSQLQueryConfigurations) : new CustomSQLQueryConfigurationList(),
                kbArticleConfigurations = GetExportedKBArticleConfigurations(environment, exportDataFilter.kbArticleConfigurations),
                bizTalkReportsScheduleConfigurations = exportDataFilter.bizTalkReportsScheduleConfigurations != null && exportDataFilter.bizTalkReportsScheduleConfigurations.Count() > 0 ? GetExportedBizTalkReportsConfigurations(environment, exportDataFilter.bizTalkReportsScheduleConfigurations) : new BizTalkReportsScheduleConfigurationList(),
                userDashboardConfigurations = exportDataFilter.userDashboardConfigurations != null && exportDataFilter.userDashboardConfigurations.Count() > 0 ? GetUserDashboardConfigurations(environment, exportDataFilter.userDashboardConfigurations) : new UserDashboardConfigurationList(),
                customWidgetConfigurations = exportDataFilter.customWidgetConfigurations != null && exportDataFilter.customWidgetConfigurations.Count() > 0 ? GetCustomWidgetConfigurations(environment, exportDataFilter.customWidgetConfigurations) : new CustomWidgetConfigurationList(),
                applicationGroupConfigurations = exportDataFilter.applicationGroupConfigurations != null && exportDataFilter.applicationGroupConfigurations.Count() > 0 ? GetExportedApplicationGroupConfigurations(environment, exportDataFilter.applicationGroupConfigurations) : new ApplicationGroupsConfigurationList()
            };
            // The folder name uses UTC file time (100-nanosecond ticks since 1601), which keeps
            // successive exports apart. CreateDirectory also supplies the zip file path and the
            // download URL returned through the out parameter.
            string path = CreateDirectory("ExportData_" + DateTime.UtcNow.ToFileTime().ToString(), out var zipFile, out downloadUrl);
            var jsonString = JsonConvert.SerializeObject(entExportData);
            // The JSON file gets a fresh GUID name inside the new folder. The using block must
            // close the writer before ZipFolder runs, otherwise unflushed content could be missing
            // from the archive.
            using (StreamWriter outputFile = new StreamWriter(Path.Combine(path, Guid.NewGuid().ToString() + ".json")))
            {
                outputFile.Write(jsonString);
            }
            ZipHelper.ZipFolder(zipFile, path);
            return entExportData;
        }

        /// <summary>
        /// Describes what the target environment currently has, in the same EnvironmentMetaData
        /// shape the export writes. The caller can then line up exported names against existing
        /// ones during an import.
        /// </summary>
        internal static EnvironmentMetaData GetEnvironmentDataForImport(BizTalkEnvironmentSetting environment)
        {
            // BizTalk server names and SQL instance names both come from this management database
            // connection for the environment.
            BizTalkMgmtDb bizTalck = new BizTalkMgmtDb(environment);

            StringList bizTalkServerNames = new StringList();
            bizTalkServerNames.AddRange(bizTalck.GetBizTalkServerNames());

            StringList sqlServerInstanceNames = new StringList();
            sqlServerInstanceNames.AddRange(bizTalck.GetSqlServerInstanceNames());

            // SQL server names come from the admin database's alert configuration rather than from
            // the management database, so they reflect only servers already set up for alerts.
            StringList sqlServerNames = B360Database.AdminDb.GetAlertConfiguredSQLServerName(environment);

            // Event-log servers are fetched by environment id and then split by server type.
            // Unlike the export, which keys entries by schedule task name, these entries are keyed
            // by the server type's enum name.
            MoniteredServersList moniteredServersList = Alert.AlertServiceManagement.GetMonitoredEventLogServers(environment.id);

            MappingKeyValueList eventLogServerSchedule = new MappingKeyValueList();

            MappingKeyValue biztalkServers = new MappingKeyValue
            {
                key = ServerType.BizTalk.ToString(),
                mappedValue = new StringList()
            };
            // The server's type is trimmed and lower-cased before comparing with the lower-cased
            // enum name, so a stored type of " BizTalk " still matches. Servers whose type matches
            // neither BizTalk nor Sql appear in no entry.
            biztalkServers.mappedValue.AddRange(moniteredServersList.Where((ev) => ev.type.ToLower().Trim().Equals(ServerType.BizTalk.ToString().ToLower())).Select((evServer) => evServer.serverName).ToList());
            eventLogServerSchedule.Add(biztalkServers);

            MappingKeyValue sqlServers = new MappingKeyValue
            {
                key = ServerType.Sql.ToString(),
                mappedValue = new StringList()
            };
            // Same matching as for BizTalk, applied to the Sql server type, giving a second entry
            // keyed by that enum name.
            sqlServers.mappedValue.AddRange(moniteredServersList.Where((ev) => ev.type.ToLower().Trim().Equals(ServerType.Sql.ToString().ToLower())).Select((evServer) => evServer.serverName).ToList());
            eventLogServerSchedule.Add(sqlServers);

            // The two event-log entries are always present, even when their mappedValue lists are
            // empty, so a consumer can rely on finding both keys.
            EnvironmentMetaData environmentMetaData = new EnvironmentMetaData
            {
                biztalkServerNames = bizTalkServerNames,
                sqlServerInstanceNames = sqlServerInstanceNames,
                sqlServerNames = sqlServerNames,
                eventLogServerNames = eventLogServerSchedule
            };

            return environmentMetaData;
        }
    }
}
