/*
 * Copies one user alarm's artifact mappings and scheduled monitors onto a target alarm.
 * GetArtifactsMapping reads the source alarm's mapping sections from the monitoring database, and
 * from the scheduler database every process and data monitor schedule whose alarm name matches,
 * and packs them into a one-entry AlarmConfigurationList. MappingArtifactsWithNewAlarm walks such
 * a list. It sends each mapping category to a helper that merges or passes on the stored XML
 * monitor configs, clears auto-correct state for some plugin types, saves each result under the
 * target alarm id and audits successful saves as JSON. It then reinserts each schedule under the
 * target alarm's name. Database writes use the environment settings and caller identity captured
 * at construction.
 */
using SELVETRO.Notifier.Common;
using SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects;
using SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects;
using SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects;
using SELVETRO.Plugin.App.SendPorts.Common.EntityObjects;
using SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects;
using SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects;
using SELVETRO.Plugin.Azure.ServiceBus.Topics.Common.EntityObjects;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.DatabaseQuery.Common.EntityObjects;
using SELVETRO.Plugin.DatabaseSize.Common.EntityObjects;
using SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects;
using SELVETRO.Plugin.Folder.File.Common.EntityObjects;
using SELVETRO.Plugin.Folder.FTP.Common.EntityObjects;
using SELVETRO.Plugin.Folder.SFTP.Common.EntityObjects;
using SELVETRO.Plugin.HostThrottling.Common;
using SELVETRO.Plugin.NTServices.Common.EntityObjects;
using SELVETRO.Plugin.Queues.IBMMQ.Common.EntityObjects;
using SELVETRO.Plugin.Queues.MSMQ.Common.EntityObjects;
using SELVETRO.Plugin.Queues.ServiceBus.Common.EntityObjects;
using SELVETRO.Plugin.SqlJobs.Common.EntityObjects;
using SELVETRO.Plugin.WebEndpoints.Common.EntityObjects;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Scheduler;
using Zalvofen.RenreTro.BusinessService.Scheduler.DataAccessObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Xml;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using BizTalkEnvironmentSetting = Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkEnvironmentSetting;
using RenreTroAuditOperation = Zalvofen.RenreTro.BusinessService.Utility.RenreTroAuditOperation;
using LoggingHelper = Zalvofen.RenreTro.BusinessService.Utility.LoggingHelper;
using MonitoringNTServices = SELVETRO.Plugin.NTServices.Common.EntityObjects.MonitoringNTServices;
using MonitoringSqlJobs = SELVETRO.Plugin.SqlJobs.Common.EntityObjects.MonitoringSqlJobs;
using WebEndpoint = SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.WebEndpoint;

namespace Zalvofen.RenreTro.BusinessService.Admin
{
    /// <summary>
    /// Only the constructor assigns the identity strings and environment settings. One instance can
    /// therefore serve repeated GetArtifactsMapping and MappingArtifactsWithNewAlarm calls for the
    /// same environment.
    /// </summary>
    internal class CloneAlarmMappings
    {
        /// <summary>
        /// Environment passed to the constructor. Every ManageAlertMonitorConfig call uses it, and
        /// both schedule savers take its id as the management group id. The environment parameters
        /// of the methods only drive the reads in GetArtifactsMapping and the audit trail, so
        /// passing a different environment to a method does not redirect the writes.
        /// </summary>
        private readonly BizTalkEnvironmentSetting environmentSettings;

        /// <summary>
        /// Full account string from IdentityHelper; it is read only by the constructor, which
        /// splits the domain and user parts out of it.
        /// </summary>
        private string executingUser = string.Empty;
        /// <summary>
        /// Domain part of the executing account. Together with userName it identifies the actor on
        /// every mapping write made by the helper methods, and it forms the scheduler user string
        /// in SaveProcessSchedulerData.
        /// </summary>
        private string domainName = string.Empty;
        /// <summary>
        /// User part of the executing account, paired with domainName. A parameter of the same name
        /// hides it in MappingArtifactsWithNewAlarm, and a local of the same name hides it in
        /// SaveDataSchedulerData.
        /// </summary>
        private string userName = string.Empty;

        /// <summary>
        /// This is read from the application configuration when the object is constructed. If the
        /// "RenreTroConnectionString" entry is absent, the indexer returns null, and construction
        /// fails with a NullReferenceException before any other work runs.
        /// </summary>
        private readonly string DB_CONNECTION_STRING = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;
        private string serializedBizTalkGroupDbConfiguration = String.Empty;

        /// <summary>
        /// Captures the calling identity once, at construction. Mapping writes made later are
        /// attributed to the account that built the object, not to the account executing when a
        /// helper runs. SaveDataSchedulerData is the exception and reads the identity again itself.
        /// </summary>
        public CloneAlarmMappings(BizTalkEnvironmentSetting settings)
        {
            // The domain and user parts below are both derived from this one string, so it has to
            // be read first.
            executingUser = IdentityHelper.GetExecutingUser();
            domainName = IdentityHelper.GetDomainName(executingUser);
            userName = IdentityHelper.GetUserName(executingUser);
            // Stored without a null check. A null only surfaces later, when
            // SaveProcessSchedulerData or SaveDataSchedulerData reads environmentSettings.id.
            environmentSettings = settings;
        }

        /// <summary>
        /// Builds a snapshot of one alarm: its mapping sections, plus all process and data monitor
        /// schedules whose alarm name matches, in a list that always holds exactly one
        /// AlarmConfiguration. The alarm is looked up by userAlarm.alarmId only, and only the name
        /// stored for that id selects which schedules are included.
        /// </summary>
        public AlarmConfigurationList GetArtifactsMapping(BizTalkEnvironmentSetting environment, UserAlarm userAlarm)
        {
            AlarmConfigurationList destinationAlarmConfiguration = new AlarmConfigurationList();
            // Reloaded from the database only for its name. The AlarmConfiguration built below
            // keeps the caller's userAlarm object, not this copy.
            UserAlarm alarm = B360Database.MonitoringDb.GetUserAlarm(environment, userAlarm.alarmId);
            // Holds the categorised mapping sections (application, Azure, environment, servers,
            // file locations, queues and SQL groups). MappingArtifactsWithNewAlarm later replays
            // them one category at a time.
            AlarmMappings mappings = B360Database.MonitoringDb.GetUserAlarmMappings(environment, userAlarm.alarmId);
            // Schedules are matched against the name stored for this alarm id, not against any
            // name on the caller's userAlarm.
            ProcessMonitorScheduleList processMonitors = GetProcessMonitorScheduleList(environment, alarm.name);
            // Each of these seven calls queries the scheduler database separately, filtered by one
            // DataMonitorQueryType, so each schedule lands in the list for its query type. Adding
            // a query type needs a call here, a property in the initializer below and a save loop
            // in MappingArtifactsWithNewAlarm.
            DataMonitorScheduleList mbqDataMonitors = GetDataMonitorScheduleList(environment, alarm.name, DataMonitorQueryType.MessageBoxQuery);
            DataMonitorScheduleList tdqDataMonitors = GetDataMonitorScheduleList(environment, alarm.name, DataMonitorQueryType.TrackingDataQuery);
            DataMonitorScheduleList bamDataMonitors = GetDataMonitorScheduleList(environment, alarm.name, DataMonitorQueryType.BAMQuery);
            DataMonitorScheduleList esbDataMonitors = GetDataMonitorScheduleList(environment, alarm.name, DataMonitorQueryType.ESBQuery);
            DataMonitorScheduleList ediDataMonitors = GetDataMonitorScheduleList(environment, alarm.name, DataMonitorQueryType.EDIQuery);
            DataMonitorScheduleList logicAppsDataMonitors = GetDataMonitorScheduleList(environment, alarm.name, DataMonitorQueryType.LogicAppsQuery);
            DataMonitorScheduleList eventLogDataMonitors = GetDataMonitorScheduleList(environment, alarm.name, DataMonitorQueryType.EventLogQuery);
            AlarmConfiguration alarmConfiguration = new AlarmConfiguration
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
            // Only one configuration is ever added; the list shape is what
            // MappingArtifactsWithNewAlarm iterates over.
            destinationAlarmConfiguration.Add(alarmConfiguration);
            return destinationAlarmConfiguration;
        }
        /// <summary>
        /// Collects the process monitor schedules of an environment whose alarm name matches
        /// alarmName regardless of case, and pairs each with its mapped schedule and task. When
        /// nothing matches it returns an empty list, not null, so callers can test Count directly.
        /// </summary>
        private ProcessMonitorScheduleList GetProcessMonitorScheduleList(BizTalkEnvironmentSetting environment, string alarmName)
        {
            ProcessMonitorScheduleList processMonitorScheduleList = new ProcessMonitorScheduleList();
            // Folding both sides through ToUpper makes "Orders" match "ORDERS" or "orders". The
            // environment id must parse as a Guid; otherwise the Guid constructor throws
            // FormatException before any filtering. A schedule row with a null alarmName throws
            // NullReferenceException inside the filter.
            List<ScheduleBasicInfo> processMonitorSchedules = B360Database.SchedulerDb.GetScheduleBasicInfoList(new Guid(environment.id)).Where(c => c.alarmName.ToUpper() == alarmName.ToUpper()).ToList();
            if (processMonitorSchedules.Any())
            {
                foreach (ScheduleBasicInfo scheduleBasicInfo in processMonitorSchedules)
                {
                    // The basic-info list carries only ids and names. The full schedule row and
                    // its task row are therefore fetched one by one, which makes two more database
                    // reads per matching schedule.
                    ScheduleData scheduleData = B360Database.SchedulerDb.GetScheduleData(scheduleBasicInfo.scheduleId);
                    Schedule schedule = SchedulerMapper.MapScheduleData(scheduleData);

                    // The task is looked up by the schedule's own id, which is what keeps the
                    // schedule and its task paired.
                    ProcessMonitorTaskData processMonitorTaskData = B360Database.SchedulerDb.GetProcessMonitorTask(scheduleData.id);
                    ProcessMonitorTask processTask = SchedulerMapper.MapProcessMonitorTaskData(processMonitorTaskData);

                    // alarmName holds the name that matched, that is, the source alarm's.
                    // SaveProcessSchedulerData does not use it and takes the target alarm's name
                    // instead.
                    ProcessMonitorSchedule processMonitorSchedule = new ProcessMonitorSchedule
                    {
                        task = processTask,
                        schedule = schedule,
                        alarmName = alarmName
                    };
                    processMonitorScheduleList.Add(processMonitorSchedule);
                }
            }
            return processMonitorScheduleList;
        }
        /// <summary>
        /// Same lookup as the process monitor version, but it uses the overload that restricts the
        /// schedule list to one query type, and it loads data monitor tasks instead of process
        /// monitor tasks.
        /// </summary>
        private DataMonitorScheduleList GetDataMonitorScheduleList(BizTalkEnvironmentSetting environment, string alarmName, DataMonitorQueryType queryType)
        {
            DataMonitorScheduleList dataMonitorScheduleList = new DataMonitorScheduleList();
            // Matching by name is the same case-insensitive ToUpper comparison, with the same
            // FormatException on a non-Guid environment id.
            List<ScheduleBasicInfo> dataMonitorSchedules = B360Database.SchedulerDb.GetScheduleBasicInfoList(new Guid(environment.id), queryType).Where(c => c.alarmName.ToUpper() == alarmName.ToUpper()).ToList();

            if (dataMonitorSchedules.Any())
            {
                foreach (ScheduleBasicInfo scheduleBasicInfo in dataMonitorSchedules)
                {
                    ScheduleData scheduleData = B360Database.SchedulerDb.GetScheduleData(scheduleBasicInfo.scheduleId);
                    Schedule schedule = SchedulerMapper.MapScheduleData(scheduleData);

                    DataMonitorTaskData dataMonitorTaskData = B360Database.SchedulerDb.GetDataMonitorTask(scheduleData.id);
                    DataMonitorTask dataMonitorTask = SchedulerMapper.MapDataMonitorTaskData(dataMonitorTaskData);

                    DataMonitorSchedule dataMonitorSchedule = new DataMonitorSchedule();
                    dataMonitorSchedule.task = dataMonitorTask;
                    dataMonitorSchedule.schedule = schedule;
                    dataMonitorSchedule.alarmName = alarmName;
                    dataMonitorScheduleList.Add(dataMonitorSchedule);
                }
            }
            return dataMonitorScheduleList;
        }

        /// <summary>
        /// Replays an AlarmConfigurationList onto the alarm identified by userAlarm.alarmId: each
        /// non-empty mapping category goes to its helper, then each schedule is inserted again
        /// under userAlarm.name. The domainName and userName parameters hide the fields of the same
        /// names but reach only the Servers branch; every other helper writes with the identity
        /// captured in the constructor. item.mappings is read without a null check, so an entry
        /// without mappings throws NullReferenceException.
        /// </summary>
        public void MappingArtifactsWithNewAlarm(BizTalkEnvironmentSetting environment, string domainName, string userName, UserAlarm userAlarm, AlarmConfigurationList alarmList)
        {
            foreach (AlarmConfiguration item in alarmList)
            {
                // Each category is skipped when null or empty, and the categories are handled in a
                // fixed order. An exception thrown while saving one category, for example from the
                // audit step, leaves every later category and all schedules unsaved.
                if (item.mappings.applicationAdvanced != null && item.mappings.applicationAdvanced.Count > 0)
                {
                    ApplicationArtifactsMappings(environment, userAlarm.alarmId, item.mappings.applicationAdvanced);
                }
                if (item.mappings.azureServices != null && item.mappings.azureServices.Count > 0)
                {
                    AzureServiceMappings(environment, userAlarm.alarmId, item.mappings.azureServices);
                }
                if (item.mappings.biztalkEnvironment != null && item.mappings.biztalkEnvironment.Count > 0)
                {
                    BizTalkEnvironmentMappings(environment, userAlarm.alarmId, item.mappings.biztalkEnvironment);
                }
                if (item.mappings.biztalkServer != null && item.mappings.biztalkServer.Count > 0)
                {
                    BizTalkServersMappings(environment, userAlarm.alarmId, item.mappings.biztalkServer);
                }
                if (item.mappings.fileLocation != null && item.mappings.fileLocation.Count > 0)
                {
                    // File locations are split by exact plugin name into File, FTP and SFTP sets,
                    // and each set is saved as one merged configuration. A section with any other
                    // plugin name falls into none of the sets and is not copied.
                    List<MappingSection> getFileConfigurations = item.mappings.fileLocation.FindAll(file => file.pluginName == PluginName.File.ToString());
                    List<MappingSection> ftpFileConfigurations = item.mappings.fileLocation.FindAll(ftp => ftp.pluginName == PluginName.FTP.ToString());
                    List<MappingSection> sftpFileConfigurations = item.mappings.fileLocation.FindAll(sftp => sftp.pluginName == PluginName.SFTP.ToString());
                    if (getFileConfigurations.Count > 0)
                    {
                        // The plugin name passed must match a case label in FileMapping's switch;
                        // the enum's ToString yields the member name, here "File".
                        FileMapping(environment, userAlarm.alarmId, getFileConfigurations, PluginName.File.ToString());
                    }
                    if (ftpFileConfigurations.Count > 0)
                    {
                        FileMapping(environment, userAlarm.alarmId, ftpFileConfigurations, PluginName.FTP.ToString());
                    }
                    if (sftpFileConfigurations.Count > 0)
                    {
                        FileMapping(environment, userAlarm.alarmId, sftpFileConfigurations, PluginName.SFTP.ToString());

                    }
                }
                if (item.mappings.queues != null && item.mappings.queues.Count > 0)
                {
                    // Queues get the same split as file locations, into MSMQ, Azure Service Bus
                    // queue and IBM MQ sets. Sections with any other plugin name are dropped.
                    List<MappingSection> msmqQueues = item.mappings.queues.FindAll(msmq => msmq.pluginName == PluginName.MSMQ.ToString());
                    List<MappingSection> azureServiceBusQueue = item.mappings.queues.FindAll(serviceBusQueue => serviceBusQueue.pluginName == PluginName.AzureServiceBusQueue.ToString());
                    List<MappingSection> ibmmqQueues = item.mappings.queues.FindAll(ibmmq => ibmmq.pluginName == PluginName.IBMMQ.ToString());
                    if (msmqQueues.Count > 0)
                    {
                        // QueueMapping's switch must recognise this enum member name, or the set
                        // is silently not saved.
                        QueueMapping(environment, userAlarm.alarmId, msmqQueues, PluginName.MSMQ.ToString());
                    }
                    if (azureServiceBusQueue.Count > 0)
                    {
                        QueueMapping(environment, userAlarm.alarmId, azureServiceBusQueue, PluginName.AzureServiceBusQueue.ToString());
                    }
                    if (ibmmqQueues.Count > 0)
                    {
                        QueueMapping(environment, userAlarm.alarmId, ibmmqQueues, PluginName.IBMMQ.ToString());
                    }

                }
                // Server sections are copied with one call per section, the stored XML unchanged,
                // under the monitor group type "Servers". Unlike every other category, no audit
                // entry is written and the returned status is not checked.
                if (item.mappings.servers != null && item.mappings.servers.Count > 0)
                {
                    foreach (MappingSection mappingSection in item.mappings.servers)
                    {
                        Boolean status = false;
                        B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, userAlarm.alarmId, "Servers", mappingSection.groupName, mappingSection.pluginName, mappingSection.serializedMonitorConfig, out status);
                    }
                }
                // SQL Server instance sections are handled before SQL Server machine sections;
                // each helper filters its own list by plugin name.
                if (item.mappings.sqlInstance != null && item.mappings.sqlInstance.Count > 0)
                {
                    SqlServerInstanceMappings(environment, userAlarm.alarmId, item.mappings.sqlInstance);
                }
                if (item.mappings.sqlServer != null && item.mappings.sqlServer.Count > 0)
                {
                    SqlServerMappings(environment, userAlarm.alarmId, item.mappings.sqlServer);
                }
                // Schedules are saved only after all mappings. The boolean returned by each save
                // is discarded: a failing insert is logged inside the save method and the loop
                // moves on to the next schedule.
                if (item.processMonitors != null && item.processMonitors.Count > 0)
                {
                    item.processMonitors.ForEach(processMonitor =>
                    {
                        SaveProcessSchedulerData(processMonitor, userAlarm);
                    });
                }
                // Data monitors are saved per query type in the order mbq, tdq, bam, edi, esb,
                // logicApps, eventLog, which swaps edi and esb compared with the order
                // GetArtifactsMapping reads them. Every query type goes through the same
                // SaveDataSchedulerData path.
                if (item.mbqDataMonitors != null && item.mbqDataMonitors.Count > 0)
                {
                    item.mbqDataMonitors.ForEach(mbqDataMonitor =>
                    {
                        SaveDataSchedulerData(mbqDataMonitor, userAlarm);
                    });
                }
                if (item.tdqDataMonitors != null && item.tdqDataMonitors.Count > 0)
                {
                    item.tdqDataMonitors.ForEach(tdqDataMonitor =>
                    {
                        SaveDataSchedulerData(tdqDataMonitor, userAlarm);
                    });
                }
                if (item.bamDataMonitors != null && item.bamDataMonitors.Count > 0)
                {
                    item.bamDataMonitors.ForEach(bamDataMonitor =>
                    {
                        SaveDataSchedulerData(bamDataMonitor, userAlarm);
                    });
                }
                if (item.ediDataMonitors != null && item.ediDataMonitors.Count > 0)
                {
                    item.ediDataMonitors.ForEach(ediDataMonitor =>
                    {
                        SaveDataSchedulerData(ediDataMonitor, userAlarm);
                    });
                }
                if (item.esbDataMonitors != null && item.esbDataMonitors.Count > 0)
                {
                    item.esbDataMonitors.ForEach(esbDataMonitor =>
                    {
                        SaveDataSchedulerData(esbDataMonitor, userAlarm);
                    });
                }
                if (item.logicAppsDataMonitors != null && item.logicAppsDataMonitors.Count > 0)
                {
                    item.logicAppsDataMonitors.ForEach(logicAppsDataMonitor =>
                    {
                        SaveDataSchedulerData(logicAppsDataMonitor, userAlarm);
                    });
                }
                if (item.eventLogDataMonitors != null && item.eventLogDataMonitors.Count > 0)
                {
                    item.eventLogDataMonitors.ForEach(eventLogDataMonitor =>
                    {
                        SaveDataSchedulerData(eventLogDataMonitor, userAlarm);
                    });
                }
            }
        }
        /// <summary>
        /// Copies application-level artifacts. Receive locations, send ports, send port groups and
        /// orchestrations are each grouped by groupName: all sections of one group are deserialized
        /// from XML and merged into a single collection, their auto-correct state is cleared, and
        /// the result is saved as one configuration for that group. Service instance sections are
        /// copied one by one without change. Sections whose plugin name matches none of the five
        /// are ignored.
        /// </summary>
        private void ApplicationArtifactsMappings(BizTalkEnvironmentSetting environment, string alarmId, MappingSections applicationAdvanced)
        {
            List<MappingSection> getOrchestrationIntegrationConfigurations = applicationAdvanced.FindAll(o => o.pluginName == PluginNames.Orchestrations);
            List<MappingSection> serviceInstances = applicationAdvanced.FindAll(s => s.pluginName == PluginNames.Service_Instances);
            List<MappingSection> getSendPortGroupIntegrationConfigurations = applicationAdvanced.FindAll(s => s.pluginName == PluginNames.SendPortGroups);
            List<MappingSection> getReceiveLocationIntegrationConfigurations = applicationAdvanced.FindAll(r => r.pluginName == PluginNames.ReceiveLocations);
            List<MappingSection> getSendPortIntegrationConfigurations = applicationAdvanced.FindAll(s => s.pluginName == PluginNames.SendPorts);
            // The processing order is receive locations, send ports, send port groups,
            // orchestrations, then service instances, whatever order the filters above were built
            // in.
            if (getReceiveLocationIntegrationConfigurations != null && getReceiveLocationIntegrationConfigurations.Count > 0)
            {
                // Distinct gives one pass per group name, using ordinal, case-sensitive string
                // equality. For example, sections for groups "App1", "App1" and "App2" produce two
                // saves, and the first holds the receive locations of both App1 sections.
                foreach (string applicationGroupName in getReceiveLocationIntegrationConfigurations.Select(o => o.groupName).Distinct())
                {
                    List<MappingSection> receiveLocationConfigurations = getReceiveLocationIntegrationConfigurations.FindAll(r => r.groupName == applicationGroupName);
                    MonitoringReceiveLocationCollection initialDeserializedData = new MonitoringReceiveLocationCollection();
                    // All serves as a loop here. The lambda always returns true, so All never
                    // short-circuits and every section of the group is deserialized; a lambda that
                    // returned false would silently stop merging the remaining sections.
                    receiveLocationConfigurations.All(m =>
                    {
                        // Each section's stored config is read as XML into the receive-location
                        // collection type, and its items are appended in section order.
                        initialDeserializedData.AddRange(MonitorConfigSerializer.Deserialize<MonitoringReceiveLocationCollection>(m.serializedMonitorConfig, PluginDataFormat.Xml));

                        return true;
                    });
                    // Clears the auto-correct state on every merged item, so the copies start
                    // fresh. An item stored with maxAutoCorrectRetry 3, currentAutoCorrectCount 2
                    // and setToExpectedState true is saved with 0, 0 and false. The same reset is
                    // applied to send ports, send port groups, orchestrations, Logic Apps, API
                    // Apps, topics, host instances, NT services and SQL jobs.
                    initialDeserializedData.ForEach(receiveLocation =>
                    {
                        receiveLocation.maxAutoCorrectRetry = 0;
                        receiveLocation.currentAutoCorrectCount = 0;
                        receiveLocation.setToExpectedState = false;
                    });
                    // Re-serialising turns several stored sections into the single configuration
                    // string that is both saved and audited.
                    string serializedMonitorConfig = MonitorConfigSerializer.Serialize<MonitoringReceiveLocationCollection>(initialDeserializedData);
                    Boolean status2;
                    // The out value is assigned when the call returns, before && reads it. The
                    // audit therefore runs only when the call returns true and also reports status
                    // true; otherwise the group is skipped without any log and the loop continues.
                    if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "Application", applicationGroupName, PluginNames.ReceiveLocations, serializedMonitorConfig, out status2) && status2)
                    {
                        // Log for configuration mapping with custom alerts
                        AuditMappingArtifactsActivities(environment, alarmId, "Application", applicationGroupName, PluginNames.ReceiveLocations, serializedMonitorConfig, RenreTroAuditOperation.Map);
                    }
                }
            }

            // Send ports repeat the receive-location steps: group by application, merge, clear
            // auto-correct state, save under "Application" with PluginNames.SendPorts, and audit
            // on success.
            if (getSendPortIntegrationConfigurations != null && getSendPortIntegrationConfigurations.Count > 0)
            {
                foreach (string sendPortApplicationName in getSendPortIntegrationConfigurations.Select(s => s.groupName).Distinct())
                {
                    List<MappingSection> sendportConfigurations = getSendPortIntegrationConfigurations.FindAll(r => r.groupName == sendPortApplicationName);
                    MonitoringSendPortCollection initialDeserializedData = new MonitoringSendPortCollection();
                    sendportConfigurations.All(m =>
                    {
                        initialDeserializedData.AddRange(MonitorConfigSerializer.Deserialize<MonitoringSendPortCollection>(m.serializedMonitorConfig, PluginDataFormat.Xml));

                        return true;
                    });
                    initialDeserializedData.ForEach(sendPortConfig =>
                    {
                        sendPortConfig.setToExpectedState = false;
                        sendPortConfig.maxAutoCorrectRetry = 0;
                        sendPortConfig.currentAutoCorrectCount = 0;
                    });
                    string serializedMonitorConfig = MonitorConfigSerializer.Serialize<MonitoringSendPortCollection>(initialDeserializedData);
                    Boolean status;
                    if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "Application", sendPortApplicationName, PluginNames.SendPorts, serializedMonitorConfig, out status) && status)
                    {
                        // Log for configuration mapping with custom alerts
                        AuditMappingArtifactsActivities(environment, alarmId, "Application", sendPortApplicationName, PluginNames.SendPorts, serializedMonitorConfig, RenreTroAuditOperation.Map);
                    }
                }
            }
            // Send port groups follow the same per-group merge and reset, stored with
            // PluginNames.SendPortGroups.
            if (getSendPortGroupIntegrationConfigurations != null && getSendPortGroupIntegrationConfigurations.Count > 0)
            {
                foreach (string sendPortGroupName in getSendPortGroupIntegrationConfigurations.Select(s => s.groupName).Distinct())
                {
                    List<MappingSection> sendPortGroupConfigurations = getSendPortGroupIntegrationConfigurations.FindAll(r => r.groupName == sendPortGroupName);
                    MonitoringSendPortGroupCollection initialDeserializedData = new MonitoringSendPortGroupCollection();
                    sendPortGroupConfigurations.All(m =>
                    {
                        initialDeserializedData.AddRange(MonitorConfigSerializer.Deserialize<MonitoringSendPortGroupCollection>(m.serializedMonitorConfig, PluginDataFormat.Xml));

                        return true;
                    });
                    initialDeserializedData.ForEach(sendPortGroupConfig =>
                    {
                        sendPortGroupConfig.currentAutoCorrectCount = 0;
                        sendPortGroupConfig.setToExpectedState = false;
                        sendPortGroupConfig.maxAutoCorrectRetry = 0;
                    });
                    string serializedMonitorConfig = MonitorConfigSerializer.Serialize<MonitoringSendPortGroupCollection>(initialDeserializedData);
                    Boolean status;
                    if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "Application", sendPortGroupName, PluginNames.SendPortGroups, serializedMonitorConfig, out status) && status)
                    {
                        // Log for configuration mapping with custom alerts
                        AuditMappingArtifactsActivities(environment, alarmId, "Application", sendPortGroupName, PluginNames.SendPortGroups, serializedMonitorConfig, RenreTroAuditOperation.Map);
                    }

                }

            }
            // Orchestrations follow the same per-group merge and reset, stored with
            // PluginNames.Orchestrations.
            if (getOrchestrationIntegrationConfigurations != null && getOrchestrationIntegrationConfigurations.Count > 0)
            {
                foreach (string orchestrationGroupName in getOrchestrationIntegrationConfigurations.Select(s => s.groupName).Distinct())
                {
                    List<MappingSection> getOrchestrationConfigurations = getOrchestrationIntegrationConfigurations.FindAll(r => r.groupName == orchestrationGroupName);
                    MonitoringOrchestrationCollection initialDeserializedData = new MonitoringOrchestrationCollection();
                    getOrchestrationConfigurations.All(m =>
                    {
                        initialDeserializedData.AddRange(MonitorConfigSerializer.Deserialize<MonitoringOrchestrationCollection>(m.serializedMonitorConfig, PluginDataFormat.Xml));
                        return true;
                    });
                    initialDeserializedData.ForEach(orchestrationConfig =>
                    {
                        orchestrationConfig.setToExpectedState = false;
                        orchestrationConfig.maxAutoCorrectRetry = 0;
                        orchestrationConfig.currentAutoCorrectCount = 0;
                    });
                    string serializedMonitorConfig = MonitorConfigSerializer.Serialize<MonitoringOrchestrationCollection>(initialDeserializedData);
                    Boolean status;
                    if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "Application", orchestrationGroupName, PluginNames.Orchestrations, serializedMonitorConfig, out status) && status)
                    {
                        // Log for configuration mapping with custom alerts
                        AuditMappingArtifactsActivities(environment, alarmId, "Application", orchestrationGroupName, PluginNames.Orchestrations, serializedMonitorConfig, RenreTroAuditOperation.Map);
                    }
                }
            }
            // Service instance sections are neither grouped nor merged. Each one is saved and
            // audited with its stored configuration and plugin name as they are, with no
            // auto-correct reset.
            if (serviceInstances != null && serviceInstances.Count > 0)
            {
                foreach (MappingSection serviceInstance in serviceInstances)
                {
                    Boolean status;
                    if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "Application", serviceInstance.groupName, serviceInstance.pluginName, serviceInstance.serializedMonitorConfig, out status) && status)
                    {
                        // Log for configuration mapping with custom alerts
                        AuditMappingArtifactsActivities(environment, alarmId, "Application", serviceInstance.groupName, serviceInstance.pluginName, serviceInstance.serializedMonitorConfig, RenreTroAuditOperation.Map);
                    }
                }
            }
        }

        /// <summary>
        /// Copies Azure service artifacts under the monitor group type "AzureServices". Logic Apps
        /// and API Apps are merged per groupName with their auto-correct state cleared, as for
        /// application artifacts. Service Bus topics from all sections are merged into one
        /// configuration regardless of groupName.
        /// </summary>
        private void AzureServiceMappings(BizTalkEnvironmentSetting environment, string alarmId, MappingSections azureServices)
        {
            List<MappingSection> getLogicAppsConfigurations = azureServices.FindAll(a => a.pluginName == PluginNames.LogicApps);
            List<MappingSection> getApiAppsConfigurations = azureServices.FindAll(a => a.pluginName == PluginNames.ApiApps);
            List<MappingSection> getTopicsConfigurations = azureServices.FindAll(service => service.pluginName == PluginNames.AzureServiceBusTopics);
            if (getLogicAppsConfigurations != null && getLogicAppsConfigurations.Count > 0)
            {
                // One save and one audit entry per distinct Logic Apps group name.
                foreach (string logicAppsGroupName in getLogicAppsConfigurations.Select(o => o.groupName).Distinct())
                {
                    List<MappingSection> logicAppsConfigurations = getLogicAppsConfigurations.FindAll(r => r.groupName == logicAppsGroupName);
                    MonitoringLogicAppsCollection initialDeserializedData = new MonitoringLogicAppsCollection();
                    logicAppsConfigurations.All(m =>
                    {
                        initialDeserializedData.AddRange(MonitorConfigSerializer.Deserialize<MonitoringLogicAppsCollection>(m.serializedMonitorConfig, PluginDataFormat.Xml));

                        return true;
                    });
                    initialDeserializedData.ForEach(logicAppsConfig =>
                    {
                        logicAppsConfig.currentAutoCorrectCount = 0;
                        logicAppsConfig.setToExpectedState = false;
                        logicAppsConfig.maxAutoCorrectRetry = 0;
                    });
                    string serializedMonitorConfig = MonitorConfigSerializer.Serialize<MonitoringLogicAppsCollection>(initialDeserializedData);
                    Boolean status;
                    if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "AzureServices", logicAppsGroupName, PluginNames.LogicApps, serializedMonitorConfig, out status) && status)
                    {
                        // Log for configuration mapping with custom alerts
                        AuditMappingArtifactsActivities(environment, alarmId, "AzureServices", logicAppsGroupName, PluginNames.LogicApps, serializedMonitorConfig, RenreTroAuditOperation.Map);
                    }
                }
            }
            // API Apps mirror the Logic Apps block, with a different collection type and plugin
            // name.
            if (getApiAppsConfigurations != null && getApiAppsConfigurations.Count > 0)
            {
                foreach (string apiAppsGroupName in getApiAppsConfigurations.Select(o => o.groupName).Distinct())
                {
                    List<MappingSection> apiAppsConfigurations = getApiAppsConfigurations.FindAll(r => r.groupName == apiAppsGroupName);
                    MonitoringApiAppsCollection initialDeserializedData = new MonitoringApiAppsCollection();
                    apiAppsConfigurations.All(m =>
                    {
                        initialDeserializedData.AddRange(MonitorConfigSerializer.Deserialize<MonitoringApiAppsCollection>(m.serializedMonitorConfig, PluginDataFormat.Xml));

                        return true;
                    });
                    initialDeserializedData.ForEach(apiAppsConfig =>
                    {
                        apiAppsConfig.setToExpectedState = false;
                        apiAppsConfig.maxAutoCorrectRetry = 0;
                        apiAppsConfig.currentAutoCorrectCount = 0;
                    });
                    string serializedMonitorConfig = MonitorConfigSerializer.Serialize<MonitoringApiAppsCollection>(initialDeserializedData);
                    Boolean status;
                    if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "AzureServices", apiAppsGroupName, PluginNames.ApiApps, serializedMonitorConfig, out status) && status)
                    {
                        // Log for configuration mapping with custom alerts
                        AuditMappingArtifactsActivities(environment, alarmId, "AzureServices", apiAppsGroupName, PluginNames.ApiApps, serializedMonitorConfig, RenreTroAuditOperation.Map);
                    }
                }
            }
            // Topics ignore groupName: the items of every topic section are pooled and saved once
            // under the fixed group name "Topics". For example, two sections holding two topics
            // each yield one save with four topics.
            if (getTopicsConfigurations != null && getTopicsConfigurations.Count > 0)
            {
                MonitoringServiceBusTopics topics = new MonitoringServiceBusTopics();
                string serializedMonitorConfig = string.Empty;
                foreach (MappingSection serviceTopics in getTopicsConfigurations)
                {
                    // The foreach appends every item of each section in order, which has the same
                    // effect as the AddRange calls used elsewhere.
                    foreach (MonitoringServiceBusTopic monitoringServiceBusTopic in MonitorConfigSerializer.Deserialize<MonitoringServiceBusTopics>(serviceTopics.serializedMonitorConfig, PluginDataFormat.Xml))
                    {
                        topics.Add(monitoringServiceBusTopic);
                    }
                }
                topics.ForEach(topic =>
                {
                    topic.maxAutoCorrectRetry = 0;
                    topic.currentAutoCorrectCount = 0;
                    topic.setToExpectedState = false;
                });
                serializedMonitorConfig = MonitorConfigSerializer.Serialize<MonitoringServiceBusTopics>(topics);
                Boolean status3;
                if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "AzureServices", "Topics", PluginNames.AzureServiceBusTopics, serializedMonitorConfig, out status3) && status3)
                {
                    // Log for configuration mapping with custom alerts
                    AuditMappingArtifactsActivities(environment, alarmId, "AzureServices", "Topics", PluginNames.AzureServiceBusTopics, serializedMonitorConfig, RenreTroAuditOperation.Map);
                }
            }

        }
        /// <summary>
        /// Copies BizTalk environment artifacts under the monitor group type "BizTalkEnvironment".
        /// Host instances are merged per groupName with their auto-correct state cleared. Host
        /// throttling, web endpoints, database queries and database sizes are each pooled across
        /// all their sections into one configuration, saved under the fixed group "BizTalk
        /// Environment" with no reset. Health monitor sections are copied one at a time, unchanged.
        /// </summary>
        private void BizTalkEnvironmentMappings(BizTalkEnvironmentSetting environment, string alarmId, MappingSections biztalkEnvironment)
        {
            List<MappingSection> getHostInstanceConfigurations = biztalkEnvironment.FindAll(h => h.pluginName == PluginNames.HostInstances);
            List<MappingSection> getHostThrottlingConfigurations = biztalkEnvironment.FindAll(ht => ht.pluginName == PluginNames.HostThrottling);
            List<MappingSection> getWebEndPointConfigurations = biztalkEnvironment.FindAll(wp => wp.pluginName == PluginNames.WebEndpoints);
            List<MappingSection> getDataBaseQueryConfigurations = biztalkEnvironment.FindAll(dq => dq.pluginName == PluginNames.Database_Query);
            List<MappingSection> getBizTalkHealthMonitorConfigurations = biztalkEnvironment.FindAll(bhm => bhm.pluginName == PluginNames.BizTalkHealthMonitor);
            List<MappingSection> getDatabaseSizesConfigurations = biztalkEnvironment.FindAll(db => db.pluginName == PluginNames.DatabaseSize);
            // ?.Count > 0 is a lifted comparison: a null list yields null, which compares as
            // false, so the block is skipped just as for an empty list.
            if (getHostInstanceConfigurations?.Count > 0)
            {
                foreach (string hostInstanceGroupName in getHostInstanceConfigurations.Select(o => o.groupName).Distinct())
                {
                    List<MappingSection> hostInstanceConfigurations = getHostInstanceConfigurations.FindAll(r => r.groupName == hostInstanceGroupName);
                    MonitoringBizTalkHostInstanceCollection initialDeserializedData = new MonitoringBizTalkHostInstanceCollection();
                    hostInstanceConfigurations.All(m =>
                    {
                        initialDeserializedData.AddRange(MonitorConfigSerializer.Deserialize<MonitoringBizTalkHostInstanceCollection>(m.serializedMonitorConfig, PluginDataFormat.Xml));

                        return true;
                    });
                    initialDeserializedData.ForEach(hostInstanceConfig =>
                    {
                        hostInstanceConfig.currentAutoCorrectCount = 0;
                        hostInstanceConfig.setToExpectedState = false;
                        hostInstanceConfig.maxAutoCorrectRetry = 0;
                    });
                    string serializedMonitorConfig = MonitorConfigSerializer.Serialize<MonitoringBizTalkHostInstanceCollection>(initialDeserializedData);
                    Boolean status;
                    if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "BizTalkEnvironment", hostInstanceGroupName, PluginNames.HostInstances, serializedMonitorConfig, out status) && status)
                    {
                        // Log for configuration mapping with custom alerts
                        AuditMappingArtifactsActivities(environment, alarmId, "BizTalkEnvironment", hostInstanceGroupName, PluginNames.HostInstances, serializedMonitorConfig, RenreTroAuditOperation.Map);
                    }
                }
            }
            // The incoming groupName is discarded here. Whatever group the source sections
            // belonged to, the copy is stored under "BizTalk Environment", with a space, unlike
            // the group type "BizTalkEnvironment".
            if (getHostThrottlingConfigurations?.Count > 0)
            {
                string serializedMonitorConfig = string.Empty;
                string updateMonitorGroupName = "BizTalk Environment";
                MonitoringHostThrottlings initialDeserializedData = new MonitoringHostThrottlings();
                foreach (MappingSection mappingSection in getHostThrottlingConfigurations)
                {
                    foreach (HostThrottlingMonitorProcess item in MonitorConfigSerializer.Deserialize<MonitoringHostThrottlings>(mappingSection.serializedMonitorConfig, PluginDataFormat.Xml))
                    {
                        initialDeserializedData.Add(item);
                    }
                }
                serializedMonitorConfig = MonitorConfigSerializer.Serialize<MonitoringHostThrottlings>(initialDeserializedData);
                Boolean status;
                // Sections were selected with the PluginNames constant, but the plugin name saved
                // comes from the PluginName enum's ToString, which yields the member name
                // "HostThrottling".
                if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "BizTalkEnvironment", updateMonitorGroupName, PluginName.HostThrottling.ToString(), serializedMonitorConfig, out status) && status)
                {
                    // Log for configuration mapping with custom alerts
                    AuditMappingArtifactsActivities(environment, alarmId, "BizTalkEnvironment", updateMonitorGroupName, PluginName.HostThrottling.ToString(), serializedMonitorConfig, RenreTroAuditOperation.Map);
                }
            }
            // Web endpoints are pooled the same way. The saved plugin name is the enum member name
            // "WebEndpoints".
            if (getWebEndPointConfigurations?.Count > 0)
            {
                string serializedMonitorConfig = string.Empty;
                string updateMonitorGroupName = "BizTalk Environment";
                WebEndpoints initialDeserializedData = new WebEndpoints();
                foreach (MappingSection mappingSection in getWebEndPointConfigurations)
                {

                    foreach (WebEndpoint item in MonitorConfigSerializer.Deserialize<WebEndpoints>(mappingSection.serializedMonitorConfig, PluginDataFormat.Xml))
                    {
                        initialDeserializedData.Add(item);
                    }
                }
                serializedMonitorConfig = MonitorConfigSerializer.Serialize<WebEndpoints>(initialDeserializedData);
                Boolean status;
                if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "BizTalkEnvironment", updateMonitorGroupName, PluginName.WebEndpoints.ToString(), serializedMonitorConfig, out status) && status)
                {
                    // Log for configuration mapping with custom alerts
                    AuditMappingArtifactsActivities(environment, alarmId, "BizTalkEnvironment", updateMonitorGroupName, PluginName.WebEndpoints.ToString(), serializedMonitorConfig, RenreTroAuditOperation.Map);
                }
            }
            if (getDataBaseQueryConfigurations?.Count > 0)
            {
                string serializedMonitorConfig = string.Empty;
                string updateMonitorGroupName = "BizTalk Environment";
                DatabaseQueries initialDeserializedData = new DatabaseQueries();
                foreach (MappingSection mappingSection in getDataBaseQueryConfigurations)
                {

                    foreach (DatabaseQueryObj item in MonitorConfigSerializer.Deserialize<DatabaseQueries>(mappingSection.serializedMonitorConfig, PluginDataFormat.Xml))
                    {
                        initialDeserializedData.Add(item);
                    }
                }
                serializedMonitorConfig = MonitorConfigSerializer.Serialize<DatabaseQueries>(initialDeserializedData);
                Boolean status;
                // Database queries and database sizes are saved under the literal plugin names
                // "Database Query" and "Database Size", and the audit entry repeats the same
                // literal. Changing one literal without the other would make the audit disagree
                // with the stored row.
                if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "BizTalkEnvironment", updateMonitorGroupName, "Database Query", serializedMonitorConfig, out status) && status)
                {
                    // Log for configuration mapping with custom alerts
                    AuditMappingArtifactsActivities(environment, alarmId, "BizTalkEnvironment", updateMonitorGroupName, "Database Query", serializedMonitorConfig, RenreTroAuditOperation.Map);
                }
            }
            // Health monitor sections keep their own groupName and plugin name and are saved one
            // per section, with no merging and no reset.
            if (getBizTalkHealthMonitorConfigurations?.Count > 0)
            {
                foreach (MappingSection mappingSection in getBizTalkHealthMonitorConfigurations)
                {
                    Boolean status;
                    if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "BizTalkEnvironment", mappingSection.groupName, mappingSection.pluginName, mappingSection.serializedMonitorConfig, out status) && status)
                    {
                        // Log for configuration mapping with custom alerts
                        AuditMappingArtifactsActivities(environment, alarmId, "BizTalkEnvironment", mappingSection.groupName, mappingSection.pluginName, mappingSection.serializedMonitorConfig, RenreTroAuditOperation.Map);
                    }
                }
            }
            // Database sizes are pooled across all sections like the other fixed-group plugins
            // above, with no auto-correct reset.
            if (getDatabaseSizesConfigurations?.Count > 0)
            {
                string serializedMonitorConfig = string.Empty;
                string updateMonitorGroupName = "BizTalk Environment";
                MonitoringDatabaseSizes initialDeserializedData = new MonitoringDatabaseSizes();
                foreach (MappingSection mappingSection in getDatabaseSizesConfigurations)
                {

                    foreach (MonitoringDatabaseSize item in MonitorConfigSerializer.Deserialize<MonitoringDatabaseSizes>(mappingSection.serializedMonitorConfig, PluginDataFormat.Xml))
                    {
                        initialDeserializedData.Add(item);
                    }
                }
                serializedMonitorConfig = MonitorConfigSerializer.Serialize<MonitoringDatabaseSizes>(initialDeserializedData);
                Boolean status;
                if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "BizTalkEnvironment", updateMonitorGroupName, "Database Size", serializedMonitorConfig, out status) && status)
                {
                    // Log for configuration mapping with custom alerts
                    AuditMappingArtifactsActivities(environment, alarmId, "BizTalkEnvironment", updateMonitorGroupName, "Database Size", serializedMonitorConfig, RenreTroAuditOperation.Map);
                }
            }
        }
        /// <summary>
        /// Copies SQL Server machine artifacts under the monitor group type "SQLServer". Disks,
        /// system resources and event logs are saved with one call per section and their stored
        /// XML. NT services are merged per groupName with their auto-correct state cleared.
        /// Structure and order match BizTalkServersMappings; only the group type differs.
        /// </summary>
        private void SqlServerMappings(BizTalkEnvironmentSetting environment, string alarmId, MappingSections sqlServers)
        {
            List<MappingSection> getDiskConfigurations = sqlServers.FindAll(h => h.pluginName == PluginNames.Disks);
            List<MappingSection> getSystemResourceConfigurations = sqlServers.FindAll(h => h.pluginName == PluginNames.System_Resources);
            List<MappingSection> getEventLogConfigurations = sqlServers.FindAll(w => w.pluginName == PluginNames.EventLogs);
            List<MappingSection> getNTServiceConfigurations = sqlServers.FindAll(d => d.pluginName == PluginNames.NTService);
            // A disk section is saved exactly as stored, so its configuration still has to be
            // well-formed XML for the audit conversion to succeed.
            if (getDiskConfigurations != null && getDiskConfigurations.Count > 0)
            {
                foreach (MappingSection mappingSection in getDiskConfigurations)
                {
                    Boolean status;
                    if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "SQLServer", mappingSection.groupName, mappingSection.pluginName, mappingSection.serializedMonitorConfig, out status) && status)
                    {
                        // Log for configuration mapping with custom alerts
                        AuditMappingArtifactsActivities(environment, alarmId, "SQLServer", mappingSection.groupName, mappingSection.pluginName, mappingSection.serializedMonitorConfig, RenreTroAuditOperation.Map);
                    }
                }
            }
            if (getSystemResourceConfigurations != null && getSystemResourceConfigurations.Count > 0)
            {
                foreach (MappingSection mappingSection in getSystemResourceConfigurations)
                {
                    Boolean status;
                    if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "SQLServer", mappingSection.groupName, mappingSection.pluginName, mappingSection.serializedMonitorConfig, out status) && status)
                    {
                        // Log for configuration mapping with custom alerts
                        AuditMappingArtifactsActivities(environment, alarmId, "SQLServer", mappingSection.groupName, mappingSection.pluginName, mappingSection.serializedMonitorConfig, RenreTroAuditOperation.Map);
                    }
                }
            }
            if (getEventLogConfigurations != null && getEventLogConfigurations.Count > 0)
            {
                foreach (MappingSection mappingSection in getEventLogConfigurations)
                {
                    Boolean status;
                    if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "SQLServer", mappingSection.groupName, mappingSection.pluginName, mappingSection.serializedMonitorConfig, out status) && status)
                    {
                        // Log for configuration mapping with custom alerts
                        AuditMappingArtifactsActivities(environment, alarmId, "SQLServer", mappingSection.groupName, mappingSection.pluginName, mappingSection.serializedMonitorConfig, RenreTroAuditOperation.Map);
                    }
                }
            }
            // The distinct group names decide how many saves happen. With sections for groups
            // "S1", "S2" and "S1", the NT services of both S1 sections are saved together and
            // those of S2 separately.
            if (getNTServiceConfigurations != null && getNTServiceConfigurations.Count > 0)
            {
                foreach (string ntServiceGroupName in getNTServiceConfigurations.Select(o => o.groupName).Distinct())
                {
                    List<MappingSection> ntServicesIntegrationConfigurations = getNTServiceConfigurations.FindAll(r => r.groupName == ntServiceGroupName);
                    MonitoringNTServices initialDeserializedData = new MonitoringNTServices();
                    ntServicesIntegrationConfigurations.All(m =>
                    {
                        initialDeserializedData.AddRange(MonitorConfigSerializer.Deserialize<MonitoringNTServices>(m.serializedMonitorConfig, PluginDataFormat.Xml));
                        return true;
                    });
                    initialDeserializedData.ForEach(ntServiceConfig =>
                    {
                        ntServiceConfig.maxAutoCorrectRetry = 0;
                        ntServiceConfig.setToExpectedState = false;
                        ntServiceConfig.currentAutoCorrectCount = 0;
                    });
                    string serializedMonitorConfig = MonitorConfigSerializer.Serialize<MonitoringNTServices>(initialDeserializedData);
                    Boolean status2;
                    if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "SQLServer", ntServiceGroupName, PluginNames.NTService, serializedMonitorConfig, out status2) && status2)
                    {
                        // Log for configuration mapping with custom alerts
                        AuditMappingArtifactsActivities(environment, alarmId, "SQLServer", ntServiceGroupName, PluginNames.NTService, serializedMonitorConfig, RenreTroAuditOperation.Map);
                    }
                }
            }
        }

        /// <summary>
        /// Copies SQL job monitors from SQL Server instance sections. They are merged per groupName
        /// with their auto-correct state cleared and saved under the group type
        /// "SqlServerInstance". Sections whose plugin name is not PluginNames.SqlJobs are ignored.
        /// </summary>
        private void SqlServerInstanceMappings(BizTalkEnvironmentSetting environment, string alarmId, MappingSections sqlServerInstances)
        {
            List<MappingSection> get_sqlJobIntegrationConfigurations = sqlServerInstances.FindAll(h => h.pluginName == PluginNames.SqlJobs);
            if (get_sqlJobIntegrationConfigurations != null && get_sqlJobIntegrationConfigurations.Count > 0)
            {
                // The loop value is the section's groupName, whatever the variable name says. Each
                // distinct value becomes one saved configuration and one audit entry.
                foreach (string sqlJobName in get_sqlJobIntegrationConfigurations.Select(o => o.groupName).Distinct())
                {
                    List<MappingSection> sqlJobIntegrationConfigurations = get_sqlJobIntegrationConfigurations.FindAll(r => r.groupName == sqlJobName);
                    MonitoringSqlJobs initialDeserializedData = new MonitoringSqlJobs();
                    sqlJobIntegrationConfigurations.All(m =>
                    {
                        initialDeserializedData.AddRange(MonitorConfigSerializer.Deserialize<MonitoringSqlJobs>(m.serializedMonitorConfig, PluginDataFormat.Xml));

                        return true;
                    });
                    initialDeserializedData.ForEach(sqlJobsConfig =>
                    {
                        sqlJobsConfig.setToExpectedState = false;
                        sqlJobsConfig.maxAutoCorrectRetry = 0;
                        sqlJobsConfig.currentAutoCorrectCount = 0;
                    });
                    string serializedMonitorConfig = MonitorConfigSerializer.Serialize<MonitoringSqlJobs>(initialDeserializedData);
                    Boolean status;
                    if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "SqlServerInstance", sqlJobName, PluginNames.SqlJobs, serializedMonitorConfig, out status) && status)
                    {
                        // Log for configuration mapping with custom alerts
                        AuditMappingArtifactsActivities(environment, alarmId, "SqlServerInstance", sqlJobName, PluginNames.SqlJobs, serializedMonitorConfig, RenreTroAuditOperation.Map);
                    }
                }
            }

        }

        /// <summary>
        /// Copies BizTalk server artifacts under the monitor group type "BizTalk", with the same
        /// split as SqlServerMappings: per-section copies for disks, system resources and event
        /// logs, and per-group merged NT service configurations with their auto-correct state
        /// cleared.
        /// </summary>
        private void BizTalkServersMappings(BizTalkEnvironmentSetting environment, string alarmId, MappingSections biztalkServer)
        {
            List<MappingSection> getDiskConfigurations = biztalkServer.FindAll(h => h.pluginName == PluginNames.Disks);
            List<MappingSection> getSystemResourceConfigurations = biztalkServer.FindAll(h => h.pluginName == PluginNames.System_Resources);
            List<MappingSection> getEventLogConfigurations = biztalkServer.FindAll(w => w.pluginName == PluginNames.EventLogs);
            List<MappingSection> getNTServiceConfigurations = biztalkServer.FindAll(d => d.pluginName == PluginNames.NTService);
            if (getDiskConfigurations != null && getDiskConfigurations.Count > 0)
            {
                foreach (MappingSection mappingSection in getDiskConfigurations)
                {
                    Boolean status;
                    // Each disk section is saved and audited separately, so one server group can
                    // produce several rows of the same plugin type.
                    if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "BizTalk", mappingSection.groupName, mappingSection.pluginName, mappingSection.serializedMonitorConfig, out status) && status)
                    {
                        // Log for configuration mapping with custom alerts
                        AuditMappingArtifactsActivities(environment, alarmId, "BizTalk", mappingSection.groupName, mappingSection.pluginName, mappingSection.serializedMonitorConfig, RenreTroAuditOperation.Map);
                    }
                }
            }
            if (getSystemResourceConfigurations != null && getSystemResourceConfigurations.Count > 0)
            {
                foreach (MappingSection mappingSection in getSystemResourceConfigurations)
                {
                    Boolean status;
                    if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "BizTalk", mappingSection.groupName, mappingSection.pluginName, mappingSection.serializedMonitorConfig, out status) && status)
                    {
                        // Log for configuration mapping with custom alerts
                        AuditMappingArtifactsActivities(environment, alarmId, "BizTalk", mappingSection.groupName, mappingSection.pluginName, mappingSection.serializedMonitorConfig, RenreTroAuditOperation.Map);
                    }
                }
            }
            if (getEventLogConfigurations != null && getEventLogConfigurations.Count > 0)
            {
                foreach (MappingSection mappingSection in getEventLogConfigurations)
                {
                    Boolean status;
                    if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "BizTalk", mappingSection.groupName, mappingSection.pluginName, mappingSection.serializedMonitorConfig, out status) && status)
                    {

                        // Log for configuration mapping with custom alerts
                        AuditMappingArtifactsActivities(environment, alarmId, "BizTalk", mappingSection.groupName, mappingSection.pluginName, mappingSection.serializedMonitorConfig, RenreTroAuditOperation.Map);
                    }
                }
            }
            // NT services here carry the group type "BizTalk", so their rows stay apart from the
            // "SQLServer" NT service rows even when the group names match.
            if (getNTServiceConfigurations != null && getNTServiceConfigurations.Count > 0)
            {
                foreach (string ntServiceGroupName in getNTServiceConfigurations.Select(o => o.groupName).Distinct())
                {
                    List<MappingSection> ntServicesIntegrationConfigurations = getNTServiceConfigurations.FindAll(r => r.groupName == ntServiceGroupName);
                    MonitoringNTServices initialDeserializedData = new MonitoringNTServices();
                    ntServicesIntegrationConfigurations.All(m =>
                    {
                        initialDeserializedData.AddRange(MonitorConfigSerializer.Deserialize<MonitoringNTServices>(m.serializedMonitorConfig, PluginDataFormat.Xml));
                        return true;
                    });
                    initialDeserializedData.ForEach(ntServiceConfig =>
                    {
                        ntServiceConfig.setToExpectedState = false;
                        ntServiceConfig.maxAutoCorrectRetry = 0;
                        ntServiceConfig.currentAutoCorrectCount = 0;
                    });
                    string serializedMonitorConfig = MonitorConfigSerializer.Serialize<MonitoringNTServices>(initialDeserializedData);
                    Boolean status2;
                    if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "BizTalk", ntServiceGroupName, PluginNames.NTService, serializedMonitorConfig, out status2) && status2)
                    {
                        // Log for configuration mapping with custom alerts
                        AuditMappingArtifactsActivities(environment, alarmId, "BizTalk", ntServiceGroupName, PluginNames.NTService, serializedMonitorConfig, RenreTroAuditOperation.Map);
                    }
                }
            }
        }
        /// <summary>
        /// Saves all sections of one file plugin type as a single merged configuration. groupName
        /// is ignored; the group type and the stored group name are both "FileLocation", and no
        /// auto-correct reset is applied. The caller has already filtered getFileConfigurations to
        /// the plugin named in pluginName.
        /// </summary>
        private void FileMapping(BizTalkEnvironmentSetting environment, String alarmId, List<MappingSection> getFileConfigurations, string pluginName)
        {
            string serializedMonitorConfig = string.Empty;
            string monitorGroupName = "FileLocation";
            // The case labels are compared with pluginName by ordinal string equality. A name
            // matching none of "File", "FTP" or "SFTP" leaves the switch without saving or
            // auditing anything.
            switch (pluginName)
            {
                case "File":
                    FileMonitoringProcessList monitorFileList = new FileMonitoringProcessList();
                    foreach (MappingSection fileMapping in getFileConfigurations)
                    {
                        foreach (FileMonitoringProcess monitorFileMapping in MonitorConfigSerializer.Deserialize<FileMonitoringProcessList>(fileMapping.serializedMonitorConfig, PluginDataFormat.Xml))
                        {
                            monitorFileList.Add(monitorFileMapping);
                        }
                    }
                    serializedMonitorConfig = MonitorConfigSerializer.Serialize<FileMonitoringProcessList>(monitorFileList);

                    // status is declared inside the File section, but C# scopes it to the whole
                    // switch block, so the FTP and SFTP sections reuse it. It counts as definitely
                    // assigned there because it is passed as out.
                    Boolean status;
                    if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "FileLocation", monitorGroupName, pluginName, serializedMonitorConfig, out status) && status)
                    {
                        // Log for configuration mapping with custom alerts
                        AuditMappingArtifactsActivities(environment, alarmId, "FileLocation", monitorGroupName, pluginName, serializedMonitorConfig, RenreTroAuditOperation.Map);
                        // C# forbids fall-through, so each section must end in a jump. Both this
                        // break and the one after the if leave the switch, so success and failure
                        // end the same way.
                        break;
                    }
                    break;
                // FTP and SFTP follow the File pattern exactly; only the collection type the XML
                // is deserialized into and re-serialized from differs.
                case "FTP":
                    MonitoringFTPList monitorFtpList = new MonitoringFTPList();
                    foreach (MappingSection ftpMappings in getFileConfigurations)
                    {
                        foreach (MonitoringFTP monitorFtpMapping in MonitorConfigSerializer.Deserialize<MonitoringFTPList>(ftpMappings.serializedMonitorConfig, PluginDataFormat.Xml))
                        {
                            monitorFtpList.Add(monitorFtpMapping);
                        }
                    }
                    serializedMonitorConfig = MonitorConfigSerializer.Serialize<MonitoringFTPList>(monitorFtpList);
                    if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "FileLocation", monitorGroupName, pluginName, serializedMonitorConfig, out status) && status)
                    {
                        // Log for configuration mapping with custom alerts
                        AuditMappingArtifactsActivities(environment, alarmId, "FileLocation", monitorGroupName, pluginName, serializedMonitorConfig, RenreTroAuditOperation.Map);
                        break;
                    }
                    break;
                case "SFTP":
                    MonitoringSFTPList monitorSftpList = new MonitoringSFTPList();
                    foreach (MappingSection sftpMappings in getFileConfigurations)
                    {
                        foreach (MonitoringSFTP monitorSftpMapping in MonitorConfigSerializer.Deserialize<MonitoringSFTPList>(sftpMappings.serializedMonitorConfig, PluginDataFormat.Xml))
                        {
                            monitorSftpList.Add(monitorSftpMapping);
                        }
                    }
                    serializedMonitorConfig = MonitorConfigSerializer.Serialize<MonitoringSFTPList>(monitorSftpList);
                    if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "FileLocation", monitorGroupName, pluginName, serializedMonitorConfig, out status) && status)
                    {
                        // Log for configuration mapping with custom alerts
                        AuditMappingArtifactsActivities(environment, alarmId, "FileLocation", monitorGroupName, pluginName, serializedMonitorConfig, RenreTroAuditOperation.Map);
                        break;
                    }
                    break;
            }
        }
        /// <summary>
        /// Queue counterpart of FileMapping: all sections of one queue plugin type are pooled into
        /// one configuration, stored with the group type and group name both "Queues" and with no
        /// reset. pluginName must be exactly "MSMQ", "AzureServiceBusQueue" or "IBMMQ"; any other
        /// value saves nothing.
        /// </summary>
        private void QueueMapping(BizTalkEnvironmentSetting environment, String alarmId, List<MappingSection> queueMappings, string pluginName)
        {
            string serializedMonitorConfig = string.Empty;
            string monitorGroupName = "Queues";
            switch (pluginName)
            {
                case "MSMQ":
                    MonitoringMSMQueues monitorMsmqs = new MonitoringMSMQueues();
                    foreach (MappingSection msmqMapping in queueMappings)
                    {
                        foreach (MonitoringMSMQueue monitorMsmqMapping in MonitorConfigSerializer.Deserialize<MonitoringMSMQueues>(msmqMapping.serializedMonitorConfig, PluginDataFormat.Xml))
                        {
                            monitorMsmqs.Add(monitorMsmqMapping);
                        }
                    }
                    serializedMonitorConfig = MonitorConfigSerializer.Serialize<MonitoringMSMQueues>(monitorMsmqs);

                    // As in FileMapping, the later case sections share this status through
                    // switch-block scope.
                    Boolean status;
                    if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "Queues", monitorGroupName, pluginName, serializedMonitorConfig, out status) && status)
                    {
                        // Log for configuration mapping with custom alerts
                        AuditMappingArtifactsActivities(environment, alarmId, "Queues", monitorGroupName, pluginName, serializedMonitorConfig, RenreTroAuditOperation.Map);
                        break;
                    }
                    break;
                case "AzureServiceBusQueue":
                    MonitoringServiceBusQueues monitorAzureServiceBusQueues = new MonitoringServiceBusQueues();
                    foreach (MappingSection azureServices in queueMappings)
                    {
                        foreach (MonitoringServiceBusQueue monitorServiceBusQueues in MonitorConfigSerializer.Deserialize<MonitoringServiceBusQueues>(azureServices.serializedMonitorConfig, PluginDataFormat.Xml))
                        {
                            monitorAzureServiceBusQueues.Add(monitorServiceBusQueues);
                        }
                    }
                    serializedMonitorConfig = MonitorConfigSerializer.Serialize<MonitoringServiceBusQueues>(monitorAzureServiceBusQueues);
                    // Azure Service Bus queues go through the same pooling; only the collection
                    // type differs.
                    if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "Queues", monitorGroupName, pluginName, serializedMonitorConfig, out status) && status)
                    {
                        // Log for configuration mapping with custom alerts
                        AuditMappingArtifactsActivities(environment, alarmId, "Queues", monitorGroupName, pluginName, serializedMonitorConfig, RenreTroAuditOperation.Map);
                        break;
                    }
                    break;
                case "IBMMQ":
                    MonitoringIBMMQueues monitorIbmMqs = new MonitoringIBMMQueues();
                    foreach (MappingSection ibmMqMapping in queueMappings)
                    {
                        foreach (MonitoringIBMMQueue monitorIbmMqMapping in MonitorConfigSerializer.Deserialize<MonitoringIBMMQueues>(ibmMqMapping.serializedMonitorConfig, PluginDataFormat.Xml))
                        {
                            monitorIbmMqs.Add(monitorIbmMqMapping);
                        }
                    }
                    serializedMonitorConfig = MonitorConfigSerializer.Serialize<MonitoringIBMMQueues>(monitorIbmMqs);
                    if (B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, alarmId, "Queues", monitorGroupName, pluginName, serializedMonitorConfig, out status) && status)
                    {
                        // Log for configuration mapping with custom alerts
                        AuditMappingArtifactsActivities(environment, alarmId, "Queues", monitorGroupName, pluginName, serializedMonitorConfig, RenreTroAuditOperation.Map);
                        break;
                    }
                    break;
            }
        }
        /// <summary>
        /// Inserts a copy of one process monitor schedule and its task for the target alarm in the
        /// constructor's environment, then reads both back by the new id. It logs and returns false
        /// if the insert or the read-back throws, and returns true otherwise.
        /// </summary>
        internal bool SaveProcessSchedulerData(ProcessMonitorSchedule processMonitorSchedule, UserAlarm userAlarm)
        {
            Schedule schedule = processMonitorSchedule.schedule;
            ProcessMonitorTask task = processMonitorSchedule.task;
            string alarmName = userAlarm.name;
            // The id comes from the constructor's settings, so the copy is created in that
            // environment even when the schedule was read from another one.
            string managementConfigurationGroupId = environmentSettings.id;

            ScheduleData scheduleData = SchedulerMapper.MapSchedule(schedule, managementConfigurationGroupId);
            // The task is mapped with the target alarm's name, userAlarm.name, not with the
            // alarmName stored on processMonitorSchedule, so the inserted task carries the new
            // alarm's name.
            ProcessMonitorTaskData taskData = SchedulerMapper.MapProcesssMonitorTask(task, alarmName, managementConfigurationGroupId);

            #region Aduting Scheduler changes
            string schedulerUser = domainName + "\\" + userName;
            #endregion

            try
            {
                // InsertData writes the schedule and task together and returns the new schedule
                // id, which replaces whatever id the mapped schedule carried from the source row.
                int result = B360Database.SchedulerDb.InsertData(schedulerUser, scheduleData, taskData);

                scheduleData.id = result;

                // Get refresh data
                scheduleData = B360Database.SchedulerDb.GetScheduleData(scheduleData.id);
                SchedulerMapper.MapScheduleData(scheduleData);

                // The task is read back with the new schedule id. An exception from the insert or
                // from these reads lands in the catch below.
                taskData = B360Database.SchedulerDb.GetProcessMonitorTask(scheduleData.id);
                task = SchedulerMapper.MapProcessMonitorTaskData(taskData);


            }
            catch (Exception ex)
            {
                // The stack trace is logged before the message, separated by CRLF. The exception
                // is swallowed, so a failure here does not stop MappingArtifactsWithNewAlarm from
                // saving the remaining schedules.
                LoggingHelper.Error(LoggingArea.General, ex.StackTrace + "\r\n" + ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Data monitor counterpart of SaveProcessSchedulerData, with the same insert, the same
        /// read-back and the same false-on-exception result. It differs in attribution: the
        /// identity is read again at call time into locals that hide the fields, instead of the
        /// identity captured in the constructor.
        /// </summary>
        internal bool SaveDataSchedulerData(DataMonitorSchedule dataMonitorSchedule, UserAlarm userAlarm)
        {
            Schedule schedule = dataMonitorSchedule.schedule;
            DataMonitorTask task = dataMonitorSchedule.task;
            string alarmName = userAlarm.name;
            string managementConfigurationGroupId = environmentSettings.id;

            ScheduleData scheduleData = SchedulerMapper.MapSchedule(schedule, managementConfigurationGroupId);
            // As for process monitors, the task is tied to the target alarm through
            // userAlarm.name.
            DataMonitorTaskData taskData = SchedulerMapper.MapDataMonitorTask(task, alarmName, managementConfigurationGroupId);

            #region Aduting Scheduler changes
            // These locals hide the fields of the same names for the rest of the method, so the
            // scheduler user reflects the account executing now.
            string executingUser = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(executingUser);
            string userName = IdentityHelper.GetUserName(executingUser);
            string schedulerUser = domainName + "\\" + userName;
            #endregion

            try
            {
                // Same contract as the process path: the returned int is the new schedule id used
                // for the read-back.
                int result = B360Database.SchedulerDb.InsertData(schedulerUser, scheduleData, taskData);

                scheduleData.id = result;

                // Get refresh data
                scheduleData = B360Database.SchedulerDb.GetScheduleData(scheduleData.id);
                SchedulerMapper.MapScheduleData(scheduleData);

                taskData = B360Database.SchedulerDb.GetDataMonitorTask(scheduleData.id);
                SchedulerMapper.MapDataMonitorTaskData(taskData);

            }
            catch (Exception ex)
            {
                // Logged and swallowed exactly as in the process path; the caller ignores the
                // false result.
                LoggingHelper.Error(LoggingArea.General, ex.StackTrace + "\r\n" + ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Records an audit entry for one saved mapping. The saved configuration is parsed as XML
        /// and converted to JSON, and AuditHelper receives the JSON with the alarm id, the group
        /// type in monitorGroupName, the group name in monitorGroupType and the plugin name in
        /// monitorName, as the callers pass them. It returns true whenever it returns at all, and
        /// parse errors are not caught here.
        /// </summary>
        internal bool AuditMappingArtifactsActivities(BizTalkEnvironmentSetting setting, string alarmId, string monitorGroupName, string monitorGroupType, string monitorName, string updatedSerializedConfig, RenreTroAuditOperation operation)
        {
            string serializedMonitorConfig = string.Empty;
            // A new AuditHelper is built on each call from the setting argument. Callers fill it
            // with the environment passed to their own method, not with the constructor's
            // settings.
            AuditHelper auditHelper = new AuditHelper(setting);
            XmlDocument xmlDoc = new XmlDocument();
            // LoadXml throws XmlException when the string is not well-formed XML. Neither this
            // method nor its callers catch it, so the exception reaches the caller of
            // MappingArtifactsWithNewAlarm after the mapping row has been saved, and later
            // categories are not processed. Pass-through sections, such as disks or service
            // instances, must therefore also hold XML.
            xmlDoc.LoadXml(updatedSerializedConfig);

            // Json.NET maps elements to properties: "<Root><Item>5</Item></Root>" becomes
            // {"Root":{"Item":"5"}}, keeping the root element as the outer property and text
            // values as strings. Repeated sibling elements become a JSON array.
            string jsonText = JsonConvert.SerializeXmlNode(xmlDoc);
            // The last argument is always the local initialised to string.Empty above, since
            // nothing in this method assigns it; only the JSON form of the updated configuration
            // carries content.
            auditHelper.AuditMappingArtifactsActivities(alarmId, monitorGroupName, monitorGroupType, monitorName, jsonText, operation, serializedMonitorConfig);
            // The result is constant, so callers gain nothing from checking it; only an exception
            // signals failure.
            return true;
        }
    }
}
