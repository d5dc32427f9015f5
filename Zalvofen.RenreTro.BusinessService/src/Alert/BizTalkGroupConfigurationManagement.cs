/*
 * Keeps a single global "BizTalk Group Alarm" per environment and returns its latest monitoring
 * data. GetBizTalkGroupLatestData first calls CreateBizTalkGroupAlarm, which finds or creates the
 * global alarm, removes its existing artifact mappings and loads the user alarms. If there are
 * user alarms, MappingArtifactsWithGlobalAlarm copies the artifacts mapped to every enabled
 * non-global alarm onto the global alarm, split by artifact type and, for files and queues, by
 * plugin. The fields globalAlarmId, userAlarms, alarmNames and alarmMappings carry state between
 * these steps, so the data query relies on the alarm step having run first.
 */
using SELVETRO.Plugin.Common;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using AdminDb = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.AdminDb;
using MonitoringDb = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.MonitoringDb;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using BizTalkEnvironmentSetting = Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkEnvironmentSetting;

namespace Zalvofen.RenreTro.BusinessService.Alert
{
    internal partial class BizTalkGroupConfigurationManagement
    {
        #region [ private variables of this class is declared ]

        /// <summary>
        /// Passed to every database call; its id scopes the lookup of the global alarm.
        /// </summary>
        private readonly BizTalkEnvironmentSetting environmentSettings;
        /// <summary>
        /// Read once in the constructor; domainName and userName are derived from it and passed as
        /// the acting identity when the global alarm is created and when server monitor configs are
        /// written.
        /// </summary>
        private readonly string executingUser = string.Empty;
        private readonly string domainName = string.Empty;
        private readonly string userName = string.Empty;
        /// <summary>
        /// The connection string is read when the instance is created. If the
        /// "RenreTroConnectionString" entry is missing, construction fails with a
        /// NullReferenceException.
        /// </summary>
        private readonly string DB_CONNECTION_STRING = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;
        /// <summary>
        /// After MappingArtifactsWithGlobalAlarm, each non-null list holds only the rows that
        /// belong to enabled user alarms.
        /// </summary>
        private AlarmMappings alarmMappings;
        /// <summary>
        /// Set by CreateBizTalkGroupAlarm, either from the existing alarm or from a new GUID. It is
        /// the target of every mapping and the key of the monitoring data query.
        /// </summary>
        private string globalAlarmId = string.Empty;
        /// <summary>
        /// Enabled alarms other than the global one; their ids decide which mapping rows are copied
        /// to the global alarm.
        /// </summary>
        private List<AlarmCount> alarmNames;
        /// <summary>
        /// Null until CreateBizTalkGroupAlarm runs, so GetBizTalkGroupLatestData must call that
        /// method before it reads Count.
        /// </summary>
        private UserAlarms userAlarms;
        /// <summary>
        /// Used both to look up and to create the global alarm, so the lookup finds the alarm that
        /// a previous call created.
        /// </summary>
        private readonly string biztalkGroupAlarmName = "BizTalk Group Alarm";
        /// <summary>
        /// Holds the last dashboard configuration XML read from the database; empty means the
        /// default settings are used.
        /// </summary>
        private string serializedBizTalkGroupDbConfiguration = string.Empty;

        #endregion [ End of private variables declaration ]

        #region [Constructor Initialization]

        /// <summary>
        /// Constructor initialization of BizTalk Group Configuration Management
        /// </summary>
        /// <param name="settings"></param>
        public BizTalkGroupConfigurationManagement(BizTalkEnvironmentSetting settings)
        {
            // The domain and user name are both taken from the same executing-user string.
            executingUser = IdentityHelper.GetExecutingUser();
            domainName = IdentityHelper.GetDomainName(executingUser);
            userName = IdentityHelper.GetUserName(executingUser);
            environmentSettings = settings;
        }

        #endregion [Constructor initialization]

        #region [ Biztalk Group Service Configuration ]
        #region [ Get Biztalk Group's Latest Data ]
        /// <summary>
        /// Never returns null. An empty list comes back when there are no user alarms, when the
        /// query returns null, or when MappingAlarmName returns null. Each call also rebuilds the
        /// global alarm's mappings.
        /// </summary>
        public MonitoringDataList GetBizTalkGroupLatestData()
        {
            //Creating alarm for BizTalk group
            CreateBizTalkGroupAlarm();

            // With no user alarms nothing was mapped to the global alarm, so the database is not
            // queried.
            if (userAlarms.Count > 0)
            {
                // Data is fetched for the global alarm only; MappingAlarmName then processes it
                // before it is returned.
                var alarmDataList = MonitoringDb.GetLatestMonitoringData(environmentSettings, globalAlarmId);
                if (alarmDataList != null)
                    return MappingAlarmName(alarmDataList) ?? new MonitoringDataList();
            }
            return new MonitoringDataList();
        }
        #endregion [ End of Getting BizTalk Group's Latest Data ]

        #region [ Creating BizTalk Group Alarm ]
        /// <summary>
        /// Runs on every data request. It finds or creates the alarm, clears its mappings, and
        /// rebuilds them when user alarms exist.
        /// </summary>
        private void CreateBizTalkGroupAlarm()
        {
            // A null or empty result is taken to mean that no global alarm exists yet for this
            // environment id.
            globalAlarmId = MonitoringDb.CheckAlarmExistorNot(biztalkGroupAlarmName, environmentSettings.id);
            if (string.IsNullOrEmpty(globalAlarmId))
            {
                // The default template's id becomes the new alarm's email template.
                EmailTemplate emailTemplates = AdminDb.GetDefaultEmailTemplate();

                // Every weekday and hour flag starts as false and no email or SMS recipients are
                // set. The threshold window runs from 00:00 to 23:59 on a fixed date.
                // isGlobalAlarm marks it as the group alarm.
                UserAlarm userAlarm = new UserAlarm
                {
                    alertASAPErrorDetectionCount = 3,
                    alertASAPWaitDurationInMinutes = 1,
                    commaSeparatedEmails = string.Empty,
                    commaSeparatedSMSNumbers = string.Empty,
                    continuousErrorMaxCount = 3,
                    createdBy = string.Empty,
                    daysOfWeek = new DaysOfWeek { Mon = false, Tue = false, Wed = false, Thu = false, Fri = false, Sat = false, Sun = false },
                    description = biztalkGroupAlarmName + " Configuration",
                    emailTemplateId = emailTemplates.id,
                    eventId = string.Empty,
                    isAlertASAP = false,
                    isAlertDisabled = false,
                    isAlertEventVwrEnabled = false,
                    isAlertHPOMEnabled = false,
                    isAlertOnCorrection = true,
                    isAlertProcessMonitoring = true,
                    isAlertProcessMonitoringOnSuccess = true,
                    isAlertRestEndpointEnabled = false,
                    isContinuousErrorRestricted = true,
                    isHighImportanceEmail = false,
                    isTestMode = false,
                    isThresholdRestricted = true,
                    name = biztalkGroupAlarmName,
                    isGlobalAlarm = true,
                    notificationChannels = new NotificationChannelForAlarmList(),
                    thresholdDaysOfWeek = new DaysOfWeek { Mon = false, Tue = false, Wed = false, Thu = false, Fri = false, Sat = false, Sun = false },
                    timeOfDays = new TimeOfDays { Zero = false, One = false, Two = false, Three = false, Four = false, Five = false, Six = false, Seven = false, Eight = false, Nine = false, Ten = false, Eleven = false, Twelve = false, Thirteen = false, Fourteen = false, Fifteen = false, Sixteen = false, Seventeen = false, Eighteen = false, Nineteen = false, Twenty = false, TwentyOne = false, TwentyTwo = false, TwentyThree = false },
                    thresholdRestrictStartTime = new DateTime(1968, 1, 12, 00, 00, 00, 00),
                    thresholdRestrictEndTime = new DateTime(1968, 1, 12, 23, 59, 00, 00)
                };
                try
                {
                    // The new id is stored in globalAlarmId before the insert. If CreateUserAlarm
                    // throws, the exception goes back to the caller and no mapping is done.
                    userAlarm.alarmId = Guid.NewGuid().ToString();
                    globalAlarmId = userAlarm.alarmId;
                    MonitoringDb.CreateUserAlarm(environmentSettings, domainName, userName, userAlarm);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

            // Removing previously mapped artifacts from the global alarm and creating new mapping
            MonitoringDb.RemoveGlobalAlarmMappings(globalAlarmId);
            // Loaded after the old mappings are removed. A Count of zero skips the remapping,
            // leaving the global alarm with no artifacts.
            userAlarms = MonitoringDb.GetUserAlarms(environmentSettings);
            if (userAlarms.Count > 0)
            {
                MappingArtifactsWithGlobalAlarm();
            }
        }
        #endregion [ End of creating BizTalk group Alarm ]

        #region [ Mapping Alarm with Global Alarm ]
        /// <summary>
        /// Collects, for each artifact type, the mapping rows of every enabled user alarm and
        /// re-registers them under globalAlarmId through the per-type mapping methods. It needs
        /// globalAlarmId to be set already.
        /// </summary>
        private void MappingArtifactsWithGlobalAlarm()
        {
            // One accumulator per artifact type. serverArtifacts collects BizTalk server rows,
            // while serversArtifacts collects rows of the separate servers type.
            var appArtifacts = new MappingSections();
            var azureArtifacts = new MappingSections();
            var bizEnv = new MappingSections();
            var serverArtifacts = new MappingSections();
            var fileArtifacts = new MappingSections();
            var queueArtifacts = new MappingSections();
            var serversArtifacts = new MappingSections();
            var sqlInstArtifacts = new MappingSections();
            var sqlServerArtifacts = new MappingSections();

            // Validating optional artifact types to map with global alarm and fetching from database
            BizTalkGroupDashboardSettings bizTalkGroupDashboardConfiguration = new BizTalkGroupDashboardSettings();
            // When no configuration is stored, a default BizTalkGroupDashboardSettings supplies
            // the artifactTypes filter used below.
            serializedBizTalkGroupDbConfiguration = MonitoringDb.GetBizTalkGroupDashboardConfiguration(environmentSettings);
            if (!string.IsNullOrWhiteSpace(serializedBizTalkGroupDbConfiguration))
            {
                // The stored configuration XML is deserialized with UTF-32 encoding.
                bizTalkGroupDashboardConfiguration = XmlSerializerHelper.DeserializeUTF32<BizTalkGroupDashboardSettings>(serializedBizTalkGroupDbConfiguration);
            }

            // Fetching user created alarm names except global alarm name and disabled alarms
            alarmNames = MonitoringDb.GetAllAlarmNames(environmentSettings).FindAll(a => a.alarmId != globalAlarmId && a.isAlertDisabled == false);
            // Returns mapping rows grouped by type for the chosen artifact types. A type whose
            // list is null stays null and is skipped entirely.
            alarmMappings = MonitoringDb.GetAllConfiguredArtifactMappings(environmentSettings, globalAlarmId, bizTalkGroupDashboardConfiguration.artifactTypes);

            // Fetching alarm artifacts from database under user created alarms
            foreach (AlarmCount alarm in alarmNames)
            {
                // Each type is checked for null on every pass, so a missing type never causes a
                // FindAll on null.
                if (alarmMappings.applicationAdvanced != null)
                {
                    List<MappingSection> appAdvanced = alarmMappings.applicationAdvanced.FindAll(a => a.alarmId == alarm.alarmId);
                    appArtifacts.AddRange(appAdvanced);
                }
                if (alarmMappings.azureServices != null)
                {
                    List<MappingSection> azureService = alarmMappings.azureServices.FindAll(a => a.alarmId == alarm.alarmId);
                    azureArtifacts.AddRange(azureService);
                }
                if (alarmMappings.biztalkEnvironment != null)
                {
                    List<MappingSection> environment = alarmMappings.biztalkEnvironment.FindAll(b => b.alarmId == alarm.alarmId);
                    bizEnv.AddRange(environment);
                }
                if (alarmMappings.biztalkServer != null)
                {
                    List<MappingSection> biztalkServer = alarmMappings.biztalkServer.FindAll(b => b.alarmId == alarm.alarmId);
                    serverArtifacts.AddRange(biztalkServer);
                }
                if (alarmMappings.fileLocation != null)
                {
                    List<MappingSection> fileLocation = alarmMappings.fileLocation.FindAll(f => f.alarmId == alarm.alarmId);
                    fileArtifacts.AddRange(fileLocation);
                }
                if (alarmMappings.queues != null)
                {
                    List<MappingSection> queue = alarmMappings.queues.FindAll(q => q.alarmId == alarm.alarmId);
                    queueArtifacts.AddRange(queue);
                }
                if (alarmMappings.servers != null)
                {
                    List<MappingSection> servers = alarmMappings.servers.FindAll(s => s.alarmId == alarm.alarmId);
                    serversArtifacts.AddRange(servers);
                }
                if (alarmMappings.sqlInstance != null)
                {
                    List<MappingSection> sqlInstance = alarmMappings.sqlInstance.FindAll(s => s.alarmId == alarm.alarmId);
                    sqlInstArtifacts.AddRange(sqlInstance);
                }
                if (alarmMappings.sqlServer != null)
                {
                    List<MappingSection> sqlServer = alarmMappings.sqlServer.FindAll(s => s.alarmId == alarm.alarmId);
                    sqlServerArtifacts.AddRange(sqlServer);
                }
            }

            // Updating alarm mappings with the fetched alarm artifacts
            alarmMappings.applicationAdvanced = alarmMappings.applicationAdvanced != null ? appArtifacts : null;
            alarmMappings.azureServices = alarmMappings.azureServices != null ? azureArtifacts : null;
            alarmMappings.biztalkEnvironment = alarmMappings.biztalkEnvironment != null ? bizEnv : null;
            alarmMappings.biztalkServer = alarmMappings.biztalkServer != null ? serverArtifacts : null;
            alarmMappings.fileLocation = alarmMappings.fileLocation != null ? fileArtifacts : null;
            alarmMappings.queues = alarmMappings.queues != null ? queueArtifacts : null;
            alarmMappings.servers = alarmMappings.servers != null ? serversArtifacts : null;
            alarmMappings.sqlInstance = alarmMappings.sqlInstance != null ? sqlInstArtifacts : null;
            alarmMappings.sqlServer = alarmMappings.sqlServer != null ? sqlServerArtifacts : null;

            // Creating artifact mappings with global alarm
            if (alarmMappings.applicationAdvanced != null && alarmMappings.applicationAdvanced.Count > 0)
                ApplicationArtifactsMappings(alarmMappings.applicationAdvanced);

            // Azure service rows are mapped in one call, with no split by plugin.
            if (alarmMappings.azureServices != null && alarmMappings.azureServices.Count > 0)
                AzureServiceMappings(alarmMappings.azureServices);

            if (alarmMappings.biztalkEnvironment != null && alarmMappings.biztalkEnvironment.Count > 0)
                BizTalkEnvironmentMappings(alarmMappings.biztalkEnvironment);

            // BizTalk server rows are handled separately from the servers type below.
            if (alarmMappings.biztalkServer != null && alarmMappings.biztalkServer.Count > 0)
                BizTalkServersMappings(alarmMappings.biztalkServer);

            if (alarmMappings.fileLocation != null && alarmMappings.fileLocation.Count > 0)
            {
                // File locations are split by plugin name because FileMapping is called once per
                // plugin. Rows with any plugin name other than File, FTP or SFTP are not mapped.
                List<MappingSection> localArtifact = alarmMappings.fileLocation.FindAll(file => file.pluginName == PluginName.File.ToString());
                List<MappingSection> ftpArtifact = alarmMappings.fileLocation.FindAll(ftp => ftp.pluginName == PluginName.FTP.ToString());
                List<MappingSection> sFtpArtifact = alarmMappings.fileLocation.FindAll(sftp => sftp.pluginName == PluginName.SFTP.ToString());
                if (localArtifact.Count > 0)
                {
                    FileMapping(localArtifact, PluginName.File.ToString());
                }
                if (ftpArtifact.Count > 0)
                {
                    FileMapping(ftpArtifact, PluginName.FTP.ToString());
                }
                if (sFtpArtifact.Count > 0)
                {
                    FileMapping(sFtpArtifact, PluginName.SFTP.ToString());
                }
            }

            if (alarmMappings.queues != null && alarmMappings.queues.Count > 0)
            {
                // Queues are split by plugin in the same way as files, and each group gets its own
                // QueueMapping call. Rows whose plugin is not MSMQ, AzureServiceBusQueue or IBMMQ
                // are not mapped.
                List<MappingSection> msmqArtifact = alarmMappings.queues.FindAll(msmq => msmq.pluginName == PluginName.MSMQ.ToString());
                List<MappingSection> serviceBusQueueArtifact = alarmMappings.queues.FindAll(serviceBusQueue => serviceBusQueue.pluginName == PluginName.AzureServiceBusQueue.ToString());
                List<MappingSection> ibmMmqArtifact = alarmMappings.queues.FindAll(ibmmq => ibmmq.pluginName == PluginName.IBMMQ.ToString());
                if (msmqArtifact.Count > 0)
                {
                    QueueMapping(msmqArtifact, PluginName.MSMQ.ToString());
                }
                if (serviceBusQueueArtifact.Count > 0)
                {
                    QueueMapping(serviceBusQueueArtifact, PluginName.AzureServiceBusQueue.ToString());
                }
                if (ibmMmqArtifact.Count > 0)
                {
                    QueueMapping(ibmMmqArtifact, PluginName.IBMMQ.ToString());
                }
            }

            if (alarmMappings.servers != null && alarmMappings.servers.Count > 0)
            {
                // Server rows are written one at a time under the "Servers" section, reusing each
                // row's group name, plugin and serialized monitor config for the global alarm.
                foreach (var serverArtifact in alarmMappings.servers)
                {
                    // The threshold validity result is only received here and is not checked.
                    bool isThresholdPercentageValid;
                    MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId, "Servers", serverArtifact.groupName, serverArtifact.pluginName, serverArtifact.serializedMonitorConfig, out isThresholdPercentageValid);
                }
            }

            // SQL instance rows and SQL server rows are mapped by two separate methods.
            if (alarmMappings.sqlInstance != null && alarmMappings.sqlInstance.Count > 0)
                SqlServerInstanceMappings(alarmMappings.sqlInstance);

            if (alarmMappings.sqlServer != null && alarmMappings.sqlServer.Count > 0)
                SqlServerMappings(alarmMappings.sqlServer);
        }
        #endregion [ End of Mapping Alarm with Global Alarm ]
        #endregion [ End of BizTalk group service configuration ]
    }
}
