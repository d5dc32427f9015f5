/*
 * Sets up a ready-made monitoring alarm for a BizTalk environment in one call.
 * QuickAlarmConfiguration fills the applicationArtifactList field, either from the caller or by
 * searching every artifact, and creates the alarm. ManageQuickAlarmConfiguration then maps server,
 * host, database and application monitors to it and schedules the data and process monitoring
 * jobs, each gated by licence and user flags. Monitor configurations are built as plugin entity
 * objects and serialized to XML before storing; host and disk details are read live over WMI and
 * SQL jobs from msdb. The instance fields carry per-call state, so two configurations run on one
 * instance share it.
 */
using Zalvofen.RenreTro.BusinessService.Alert;
using Zalvofen.RenreTro.BusinessService.EDIMgmt;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Scheduler;
using Zalvofen.RenreTro.BusinessService.Scheduler.DataAccessObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using Microsoft.BizTalk.ExplorerOM;
using Microsoft.BizTalk.SnapIn.Framework;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Xml;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Alert
{

    /// <summary>
    /// Holds state that QuickAlarmConfiguration sets before the helpers read it. setting is used by
    /// the host methods, adminEmailId by SMTPServerSetting, and applicationArtifactList by
    /// MappingApplicationArtifacts.
    /// </summary>
    public class QuickAlarmConfigurationManagement

    {
        /// <summary>
        /// Resolves the executing user once; the domain and user parts are used when storing
        /// mappings and schedules.
        /// </summary>
        public QuickAlarmConfigurationManagement()
        {
            // These fields are readonly, so the identity captured here is used by every later call
            // on this instance, except SaveDataSchedulerData, which resolves the user again.
            executingUser = IdentityHelper.GetExecutingUser();
            domainName = IdentityHelper.GetDomainName(executingUser);
            userName = IdentityHelper.GetUserName(executingUser);
        }

        private readonly string executingUser = string.Empty;
        private readonly string domainName = string.Empty;
        private readonly string userName = string.Empty;
        /// <summary>
        /// Filled only when a non-empty email id is given; SMTPServerSetting reads element 0.
        /// </summary>
        private string[] adminEmailId;
        /// <summary>
        /// The plugin-side environment setting, built in QuickAlarmConfiguration and read by
        /// HostThrottling and HostIntance through MappingThresholdArtifacts. It is null until
        /// QuickAlarmConfiguration has run.
        /// </summary>
        private SELVETRO.Plugin.Common.BizTalkEnvironmentSetting setting;
        /// <summary>
        /// Read when the instance is created; only GetAlertsToBeNotified uses it.
        /// </summary>
        private readonly string DB_CONNECTION_STRING = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        /// <summary>
        /// Starts empty. QuickAlarmConfiguration either fills it by search or replaces it with the
        /// caller's list, and the MapAll methods read it afterwards.
        /// </summary>
        private EntityObjects.ApplicationArtifactList applicationArtifactList = new EntityObjects.ApplicationArtifactList();
        /// <summary>
        /// Reset to an empty AND filter on each QuickAlarmConfiguration call, so every select-all
        /// search runs unfiltered.
        /// </summary>
        private EntityObjects.CompositeFilter compositeFilter = new EntityObjects.CompositeFilter();

        /// <summary>
        /// Creates the alarm first and maps monitors to it only if creation succeeded, then waits
        /// for the first execution. success is set to true whenever no exception escapes,
        /// regardless of which individual parts were configured.
        /// </summary>
        public EntityObjects.CreateQuickAlarmConfigurationResponse QuickAlarmConfiguration(EntityObjects.BizTalkEnvironmentSetting environment, string emailId, string alarmName, EntityObjects.ApplicationArtifactList applicationArtifactList, bool selectAllApplicationArtifacts)
        {
            // A new response per call. Flags for any part that is not attempted stay at their
            // defaults.
            EntityObjects.CreateQuickAlarmConfigurationResponse createQuickAlarmConfigurationResponse = new EntityObjects.CreateQuickAlarmConfigurationResponse();
            EntityObjects.BizTalkGroupSettings bizTalkGroupSettings = new EntityObjects.BizTalkGroupSettings(environment);
            compositeFilter.compositeFilterLogicalOperator = EntityObjects.CompositeFilterLogicalOperator.And;
            compositeFilter.filterDescriptorCollection = new EntityObjects.FilterDescriptorCollection();
            compositeFilter.compositeFilterCollection = new EntityObjects.CompositeFilterCollection();
            // Only the id, name and management database fields are copied, and these are what the
            // WMI host lookup reads.
            setting = new SELVETRO.Plugin.Common.BizTalkEnvironmentSetting()
            {
                Id = environment.id,
                Name = environment.name,
                MgmtDbSqlInstanceName = environment.mgmtDbSqlInstanceName,
                MgmtDbName = environment.mgmtDbName
            };


            // Only the first address from this split is used, when the SMTP defaults are filled in
            // for trial installs.
            if (!string.IsNullOrEmpty(emailId))
            {
                adminEmailId = emailId.Split(',');
            }
            // With selectAll, the caller's list is ignored and every artifact type is searched
            // with an empty AND filter, capped at MAX_MATCHES_COUNT each. These searches fill the
            // field used later by MappingApplicationArtifacts.
            if (selectAllApplicationArtifacts)
            {
                this.applicationArtifactList.orchestrations = bizTalkGroupSettings.GetOrchestrationsSearch(null, compositeFilter, GlobalPropertiesDefault.MAX_MATCHES_COUNT);
                this.applicationArtifactList.sendPortGroups = bizTalkGroupSettings.GetSendPortGroupsSearch(null, compositeFilter, GlobalPropertiesDefault.MAX_MATCHES_COUNT);
                this.applicationArtifactList.sendPorts = bizTalkGroupSettings.GetSendPortsSearch(null, compositeFilter, GlobalPropertiesDefault.MAX_MATCHES_COUNT);
                this.applicationArtifactList.receiveLocations = bizTalkGroupSettings.GetReceiveLocationsSearch(null, compositeFilter, GlobalPropertiesDefault.MAX_MATCHES_COUNT, false);

            }
            else
            {
                // The caller's list is used as given. MappingApplicationArtifacts reads Count on
                // all four of its lists, so each must be non-null.
                this.applicationArtifactList = applicationArtifactList;
            }
            // An exception from CreateAlarm leaves this method without producing a response.
            createQuickAlarmConfigurationResponse.isAlarmCreated = CreateAlarm(environment, emailId, alarmName);
            if (createQuickAlarmConfigurationResponse.isAlarmCreated)
            {
                // The returned response is not assigned here, because the flags are set on the
                // same object that is passed in and later returned. The userName field is passed
                // as the user.
                ManageQuickAlarmConfiguration(environment, emailId, userName, alarmName, createQuickAlarmConfigurationResponse);
                // Runs after all mappings, so its wait of up to 120 seconds comes at the very end
                // of the call.
                createQuickAlarmConfigurationResponse.isAlertCreated = GetAlertsToBeNotified(environment, alarmName);

            }
            createQuickAlarmConfigurationResponse.success = true;
            return createQuickAlarmConfigurationResponse;
        }

        private bool CreateAlarm(EntityObjects.BizTalkEnvironmentSetting environment, string emailId, string alarmName)
        {
            // The alarm takes the default email template's id, so the template is looked up before
            // the alarm is built.
            var defaultEmailTemplate = Managers.Database.B360Database.AdminDb.GetDefaultEmailTemplate();

            // Default alarm: weekdays only, with the threshold window covering the whole day, and
            // the time-of-day flags allowing only hour twelve. Continuous errors are capped at 3
            // per run, and notification is sent as soon as an error is detected, after a
            // one-minute wait.
            EntityObjects.UserAlarm alarm = new EntityObjects.UserAlarm()
            {
                alertASAPErrorDetectionCount = 0,
                alertASAPWaitDurationInMinutes = 1,
                commaSeparatedEmails = emailId,
                commaSeparatedSMSNumbers = "",
                continuousErrorMaxCount = 3,
                createdBy = "",
                daysOfWeek = new EntityObjects.DaysOfWeek()
                {
                    Mon = true,
                    Tue = true,
                    Wed = true,
                    Thu = true,
                    Fri = true,
                    Sat = false,
                    Sun = false
                },
                description = "RenreTro Default Alarm Configuration",
                emailTemplateId = defaultEmailTemplate.id,
                eventId = "",
                isAlertASAP = true,
                isAlertDisabled = false,
                isAlertEventVwrEnabled = false,
                isAlertHPOMEnabled = false,
                isAlertOnCorrection = true,
                isAlertProcessMonitoring = true,
                isAlertProcessMonitoringOnSuccess = true,
                isAlertRestEndpointEnabled = false,
                isContinuousErrorRestricted = true,
                isHighImportanceEmail = true,
                isTestMode = false,
                isThresholdRestricted = true,
                name = alarmName,
                isGlobalAlarm = false,
                notificationChannels = new EntityObjects.NotificationChannelForAlarmList(),
                thresholdDaysOfWeek = new EntityObjects.DaysOfWeek() { Mon = true, Tue = true, Wed = true, Thu = true, Fri = true, Sat = false, Sun = false },
                timeOfDays = new EntityObjects.TimeOfDays()
                {
                    Zero = false,
                    One = false,
                    Two = false,
                    Three = false,
                    Four = false,
                    Five = false,
                    Six = false,
                    Seven = false,
                    Eight = false,
                    Nine = false,
                    Ten = false,
                    Eleven = false,
                    Twelve = true,
                    Thirteen = false,
                    Fourteen = false,
                    Fifteen = false,
                    Sixteen = false,
                    Seventeen = false,
                    Eighteen = false,
                    Nineteen = false,
                    Twenty = false,
                    TwentyOne = false,
                    TwentyTwo = false,
                    TwentyThree = false,
                },
                thresholdRestrictStartTime = new DateTime(1968, 01, 12, 00, 00, 00),
                thresholdRestrictEndTime = new DateTime(1968, 01, 12, 23, 59, 00)

            };

            // The id is generated here, before the insert, so the audit record and later lookups
            // see the same value. Any failure is logged and then rethrown, so the caller never
            // receives a false result from this method.
            try
            {
                alarm.alarmId = Guid.NewGuid().ToString();
                B360Database.MonitoringDb.CreateUserAlarm(environment, domainName, userName, alarm);

                // The audit runs only after the insert succeeds, so a failed insert leaves no
                // audit entry.
                Utility.AuditHelper auditHelper = new Utility.AuditHelper(environment);
                auditHelper.AuditCreateAlarm(alarm, RenreTroAuditOperation.Create);
                // All() returns true on an empty list, so with no configured environments the SMTP
                // defaults are still applied. Otherwise they are applied only when every
                // environment is an active trial.
                var isTrialEnviromentExists = Managers.Database.B360Database.EnvironmentDb.GetConfiguredEnvironments(IdentityHelper.IsSuperUser()).All(e => e.licenseEdition == EntityObjects.RenreTroLicenseEdition.Trial && e.isLicenseActive);
                if (isTrialEnviromentExists)
                {
                    // Runs after the alarm row exists, so an exception here leaves the alarm
                    // stored even though the rethrow still reaches the caller.
                    SMTPServerSetting();
                }
            }
            catch (Exception ex)
            {
                // The stack trace is logged before the message text.
                LoggingHelper.Error(LoggingArea.General, ex.StackTrace + "\r\n" + ex.Message);
                throw ex;
            }
            return true;
        }
        /// <summary>
        /// Fills the response flags one monitor kind at a time and returns the same response object
        /// it received. Each MappingThresholdArtifacts call catches its own errors and reports
        /// false, so a failing server monitor does not stop the ones after it.
        /// </summary>
        internal EntityObjects.CreateQuickAlarmConfigurationResponse ManageQuickAlarmConfiguration(EntityObjects.BizTalkEnvironmentSetting environment, string emailId, string userName, string alarmName, EntityObjects.CreateQuickAlarmConfigurationResponse response)
        {
            // The alarm is looked up again by name, because only the stored copy is passed to the
            // mapping calls. If no alarm with that name is found, nothing is mapped and the
            // response is returned unchanged.
            var userAlarm = Managers.Database.B360Database.MonitoringDb.GetUserAlarms(environment).Find(x => x.name == alarmName);
            if (userAlarm != null)
            {
                response.userAlarm = userAlarm;
                // A fresh group-settings object reads the current BizTalk and SQL server names.
                EntityObjects.BizTalkGroupSettings bizTalkGroupSettings = new EntityObjects.BizTalkGroupSettings(environment);
                List<string> bizTalkServer = bizTalkGroupSettings.GetBizTalkServerNames();
                List<string> sqlServer = bizTalkGroupSettings.GetSqlServerPhysicalNames();
                // BizTalk server names come first, then SQL server names, and a name in both lists
                // is passed to the mappings twice. For example, servers B1 and B2 plus SQL server
                // S1 give three names, each getting two or three monitors.
                List<string> monitoringGroupName = new List<string>();
                monitoringGroupName.AddRange(bizTalkServer);
                monitoringGroupName.AddRange(sqlServer);
                if (monitoringGroupName.Count > 0)
                {
                    // Every BizTalk server and SQL server name gets System Resources and Disks
                    // monitors. SQL jobs are added for each name only when the licence allows SQL
                    // instance access. The configured flags are set whenever the name list is
                    // non-empty, even if individual mappings failed.
                    foreach (var groupName in monitoringGroupName)
                    {
                        // Both the System Resources and Disks monitors are stored with the
                        // SqlServer group type, for BizTalk server names as well.
                        MappingThresholdArtifacts(environment, userAlarm, groupName, "System Resources", SELVETRO.Plugin.Common.MonitorGroupType.SqlServer, userName);
                        MappingThresholdArtifacts(environment, userAlarm, groupName, "Disks", SELVETRO.Plugin.Common.MonitorGroupType.SqlServer, userName);
                        if (environment.licensePolicy.canAccessSqlInstance)
                        {
                            // For SqlJobs the name is used as a SQL instance name, and its msdb is
                            // read.
                            MappingThresholdArtifacts(environment, userAlarm, groupName, "SqlJobs", SELVETRO.Plugin.Common.MonitorGroupType.SqlServerInstance, userName);


                        }
                    }
                    response.isBizTalkServerConfigured = true;
                    response.isSqlJobsConfigured = true;
                }
                else
                {
                    response.isBizTalkServerConfigured = false;
                    response.isSqlJobsConfigured = false;
                }
                if (environment.licensePolicy.canAccessThrottlingAnalyser)
                {
                    // HostThrottling is built from the setting field, not from this environment
                    // parameter. The group name is the fixed text BizTalk Environment.
                    response.isHostThrottlingConfigured = MappingThresholdArtifacts(environment, userAlarm, "BizTalk Environment", "HostThrottling", SELVETRO.Plugin.Common.MonitorGroupType.BizTalkEnvironment, userName);


                }
                if (environment.licensePolicy.canAccessHostInstances)
                {
                    response.isHostInstanceConfigured = MappingThresholdArtifacts(environment, userAlarm, "BizTalk Environment", "HostInstances", SELVETRO.Plugin.Common.MonitorGroupType.BizTalkEnvironment, userName);


                }


                // Runs whatever the server list contains, using the artifact list that
                // QuickAlarmConfiguration set.
                response = MappingApplicationArtifacts(environment, userAlarm, response);
                // Database size mapping requires both monitoring access and permission to create
                // and map alarms. The data monitoring blocks below require only monitoring access
                // plus their own licence and user flags.
                if (environment.userAccessPolicy.canAccessMonitoringSection && environment.userAccessPolicy.canCreateMapMonitoringAlarms)
                {
                    response.isDatabaseSizeConfigured = MappingThresholdArtifacts(environment, userAlarm, "BizTalk Environment", "Database Size", SELVETRO.Plugin.Common.MonitorGroupType.BizTalkEnvironment, userName);
                }

                if (environment.userAccessPolicy.canAccessMonitoringSection)
                {

                    if (environment.licensePolicy.canAccessDataMonitoring)
                    {
                        // Process monitoring needs only monitoring access and the data monitoring
                        // licence; canCreateMapMonitoringAlarms is not checked.
                        response.isProcessMonitoringConfigured = ConfigureProcessMonitoring(environment, userAlarm);

                    }
                    if (environment.licensePolicy.canAccessGlobalQuery)
                    {
                        response.isMessageBoxMonitoringConfigured = MessageBoxDataMonitoring(environment, userAlarm);

                    }
                    // BAM, EDI and ESB each need both a licence flag and a user flag, while
                    // MessageBox, process and tracking monitoring need only the licence flag.
                    if (environment.licensePolicy.canAccessBAM && environment.userAccessPolicy.canAccessBAM)
                    {
                        response.isBAMMonitoringConfigured = BAMDataMonitoring(environment, userAlarm);
                    }
                    if (
                        environment.licensePolicy.canViewEDIData && environment.userAccessPolicy.canViewEDIData)
                    {
                        // EDIPartnerInformation is built only when both EDI flags allow it.
                        EDIPartnerInformation ediPartnerInformation = new EDIPartnerInformation(environment);

                        // If EDI is not configured for this environment, the flag is reported as
                        // false explicitly instead of being left unset.
                        if (ediPartnerInformation.IsEDIConfiguredByEnvironment())
                        {
                            response.isEDIMonitoringConfigured = EDIDataMonitoring(environment, userAlarm);
                        }
                        else
                        {
                            response.isEDIMonitoringConfigured = false;
                        }
                    }
                    if (environment.licensePolicy.canAccessESBPortal && environment.userAccessPolicy.canAccessESBPortal)
                    {
                        response.isESBMonitoringConfigured = ESBDataMonitoring(environment, userAlarm);
                    }
                    if (environment.licensePolicy.canViewTrackingData)
                    {
                        response.isTrackingMonitoringConfigured = TrackingDataMonitoring(environment, userAlarm);
                    }
                }
            }
            return response;
        }
        /// <summary>
        /// Builds the serialized configuration for one monitor and stores it against the alarm. An
        /// audit entry is written only when the store reports both a mapping and a notification
        /// event. Any exception, including a failure to build the configuration, is logged and
        /// returned as false.
        /// </summary>
        private bool MappingThresholdArtifacts(EntityObjects.BizTalkEnvironmentSetting environment, EntityObjects.UserAlarm userAlarm, string monitorGroupName, string monitorName, SELVETRO.Plugin.Common.MonitorGroupType monitorGroupType, string userName)
        {
            // Stays empty for a monitor name not handled by the switch, and the store call below
            // still runs with that empty text.
            string serializedMonitoringData = string.Empty;
            try
            {
                // The name both selects the builder here and is stored as the monitor name, so the
                // callers' strings must match these cases exactly.
                switch (monitorName)
                {
                    case "System Resources":
                        // The group name is the server. System Resources does not use it, while
                        // Disks queries that server over WMI.
                        serializedMonitoringData = GetSystemDiskSerializedMonitorConfigXmlData("System Resources", monitorGroupName);
                        break;
                    case "Disks":
                        serializedMonitoringData = GetSystemDiskSerializedMonitorConfigXmlData("Disks", monitorGroupName);
                        break;
                    case "SqlJobs":
                        // The group name is taken as the SQL instance whose msdb is read.
                        serializedMonitoringData = GetSqlJobsMonitorConfigXmlData("SqlJobs", monitorGroupName);
                        break;
                    case "HostThrottling":
                        // These two read the setting field rather than the environment parameter.
                        serializedMonitoringData = HostThrottling(setting);
                        break;
                    case "HostInstances":
                        serializedMonitoringData = HostIntance(setting);
                        break;
                    case "Database Size":
                        serializedMonitoringData = DatabaseSize(environment);
                        break;
                    default:
                        break;
                }
                bool isSendNotificationB360AlarmsDatabaseEvent;
                // The group type is passed by its enum name, such as SqlServer or
                // BizTalkEnvironment. The group name identifies the server or the environment.
                var mapArtifact = B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environment, userAlarm, monitorGroupType.ToString(), monitorGroupName, monitorName, serializedMonitoringData, out isSendNotificationB360AlarmsDatabaseEvent);
                if (mapArtifact && isSendNotificationB360AlarmsDatabaseEvent)
                {
                    XmlDocument doc = new XmlDocument();
                    // The stored XML is converted to JSON only to produce the audit text; the
                    // mapping itself is already saved at this point.
                    doc.LoadXml(serializedMonitoringData);
                    // JsonConvert.SerializeXmlNode turns the stored XML into JSON, with the root
                    // element as the top-level property.
                    string jsonText = JsonConvert.SerializeXmlNode(doc);
                    Utility.AuditHelper auditHelper = new Utility.AuditHelper(environment);
                    // The audit names the alarm by id together with the group, group type and
                    // monitor, and records the Map operation.
                    auditHelper.AuditMappingArtifactsActivities(userAlarm.alarmId, monitorGroupName, monitorGroupType.ToString(), monitorName, jsonText, RenreTroAuditOperation.Map);
                }



            }
            catch (Exception ex)
            {
                LoggingHelper.Error(LoggingArea.General, ex.StackTrace + "\r\n" + ex.Message);
                // Any failure here, including one in the audit after a successful store, returns
                // false, even though the mapping may already be saved.
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns an empty string for any plugin name other than the two handled here.
        /// </summary>
        internal string GetSystemDiskSerializedMonitorConfigXmlData(string monitorPluginNames, string serverName)
        {
            string serializedMonitoringData = string.Empty;
            switch (monitorPluginNames)
            {
                case "System Resources":
                    // CPU and memory share fixed thresholds: warning level 30 and error level 10.
                    // The current and free values start at 0.
                    SELVETRO.Plugin.SystemResources.Common.EntityObjects.SystemResourceUsage systemRetourceUsage = new SELVETRO.Plugin.SystemResources.Common.EntityObjects.SystemResourceUsage()
                    {
                        MonitoringCpuUsage = new SELVETRO.Plugin.SystemResources.Common.EntityObjects.MonitoringCPUUsage()
                        {
                            warningLevel = 30,
                            currentPercentage = 0,
                            errorLevel = 10,
                        },
                        MonitoringMemoryUsage = new SELVETRO.Plugin.SystemResources.Common.EntityObjects.MonitoringMemoryUsage()
                        {
                            warningLevel = 30,
                            totalVisibleMemoryInMB = 0,
                            errorLevel = 10,
                            freeMemoryInMB = 0,
                            freeMemoryInPercentage = 0

                        }

                    };
                    // Serialized as XML, because MappingThresholdArtifacts loads the result into
                    // an XmlDocument when it audits.
                    serializedMonitoringData = SELVETRO.Plugin.Common.MonitorConfigSerializer.Serialize(systemRetourceUsage, SELVETRO.Plugin.Common.PluginDataFormat.Xml);
                    break;
                case "Disks":
                    // The disks are read live from serverName over WMI. If that server cannot be
                    // queried, the exception reaches MappingThresholdArtifacts, which returns
                    // false.
                    SELVETRO.Plugin.Disks.Common.EntityObjects.MonitoringDisks monitoringDisks = GetMonitoringDisks(serverName);
                    SELVETRO.Plugin.Disks.Common.EntityObjects.MonitoringDisks mformattedMonitoringDisks = new SELVETRO.Plugin.Disks.Common.EntityObjects.MonitoringDisks();
                    // Each disk is copied field by field into a new list only to set its
                    // thresholds. Values read from WMI, such as capacity and free space, are kept
                    // as found.
                    foreach (var disks in monitoringDisks)
                    {
                        // Every disk gets the same thresholds: a warning at 20 and an error at 10.
                        const int warningLevel = 20;
                        const int errorLevel = 10;
                        mformattedMonitoringDisks.Add(new SELVETRO.Plugin.Disks.Common.EntityObjects.MonitoringDisk()
                        {
                            driveDeviceID = disks.driveDeviceID,
                            driveLetter = disks.driveLetter,
                            driveType = disks.driveType,
                            volumeName = disks.volumeName,
                            capacity = disks.capacity,
                            freeSpace = disks.freeSpace,
                            freeSpacePercentage = disks.freeSpacePercentage,
                            freeSpacePercentageFormatted = disks.freeSpacePercentageFormatted,
                            fileSystem = disks.fileSystem,
                            warningLevel = warningLevel,
                            errorLevel = errorLevel
                        });
                    }
                    serializedMonitoringData = SELVETRO.Plugin.Common.MonitorConfigSerializer.Serialize(mformattedMonitoringDisks, SELVETRO.Plugin.Common.PluginDataFormat.Xml);
                    break;
            }
            return serializedMonitoringData;
        }
        internal static SELVETRO.Plugin.Disks.Common.EntityObjects.MonitoringDisks GetMonitoringDisks(string serverName)
        {

            // The query runs in the CIMV2 namespace on serverName.
            SELVETRO.Plugin.Common.WmiManager wmiManager = new SELVETRO.Plugin.Common.WmiManager();
            // DriveType=3 limits the WMI volume query to local fixed disks, the same code that
            // GetDiskType maps to "Local Disk". Removable, network and CD volumes are never
            // mapped.
            ManagementObjectCollection mgtCollection = wmiManager.ExecuteQuery("CIMV2", serverName, "SELECT * FROM Win32_Volume WHERE DriveType=3");

            // Disks are added in the order WMI returns them.
            SELVETRO.Plugin.Disks.Common.EntityObjects.MonitoringDisks disks = new SELVETRO.Plugin.Disks.Common.EntityObjects.MonitoringDisks();
            foreach (ManagementObject mgtObject in mgtCollection)
            {
                // Rounding to whole GiB happens before the percentage. For example, a 0.4 GiB
                // volume reports 0 GB and then 0%.
                int total = ConvertToGB(mgtObject["Capacity"]);
                int free = ConvertToGB(mgtObject["FreeSpace"]);
                // Whole gigabytes are used here, and the division is integer division before the
                // conversion. For example, free = 120 and total = 500 gives 12000 / 500 = 24, so
                // the value is 24%. Any disk reporting 0 GB total or 0 GB free is recorded as 0%
                // instead of dividing by zero.
                int freePercentage = total == 0 || free == 0 ? 0 : Convert.ToInt32((free * 100) / total);
                disks.Add(new SELVETRO.Plugin.Disks.Common.EntityObjects.MonitoringDisk()
                {
                    driveDeviceID = Convert.ToString(mgtObject["DeviceID"]),
                    driveLetter = Convert.ToString(mgtObject["DriveLetter"]),
                    driveType = GetDiskType(Convert.ToString(mgtObject["DriveType"])),
                    fileSystem = Convert.ToString(mgtObject["FileSystem"]),
                    volumeName = Convert.ToString(mgtObject["Label"]),
                    capacity = total + " GB",
                    freeSpace = free + " GB",
                    freeSpacePercentage = freePercentage,
                    freeSpacePercentageFormatted = freePercentage + "%",
                });


            }
            return disks;
        }

        /// <summary>
        /// Converts a byte count to whole gibibytes by dividing by 1024^3 and rounding to the
        /// nearest integer. For example, 536870912000 bytes becomes 500. Volumes under half a GiB
        /// round to 0.
        /// </summary>
        private static int ConvertToGB(object data)
        {
            return Convert.ToInt32(Convert.ToDouble(data) / (Math.Pow(1024, 3)));
        }
        private static int ConvertKBToMB(object data)
        {
            return Convert.ToInt32((UInt64)data / (Math.Pow(1024, 1)));
        }
        private static string GetDiskType(string diskType)
        {
            // The code arrives as text, so callers convert first. Unmatched text, including an
            // empty string, falls through to Unknown.
            switch (diskType)
            {
                case "0":
                    return "Unknown";
                case "1":
                    return "No Root Directory";
                case "2":
                    return "Removable Disk";
                case "3":
                    return "Local Disk";
                case "4":
                    return "Network Drive";
                case "5":
                    return "Compact Disk";
                case "6":
                    return "RAM Disk";
                default:
                    return "Unknown";
            }
        }
        internal string GetSqlJobsMonitorConfigXmlData(string monitorPluginNames, string monitorGroup)
        {
            // Each job starts with an Ignore expected state and outcome, so the status checks in
            // the loop leave both statuses as Unknown.
            SELVETRO.Plugin.SqlJobs.Common.EntityObjects.SqlJobs sqlJobs = GetSqlJobs(monitorGroup);
            SELVETRO.Plugin.SqlJobs.Common.EntityObjects.MonitoringSqlJobs monitoringSqljobs = new SELVETRO.Plugin.SqlJobs.Common.EntityObjects.MonitoringSqlJobs();
            foreach (var sqljob in sqlJobs)
            {

                SELVETRO.Plugin.SqlJobs.Common.EntityObjects.ExpectedSqlJobState expectedSqlJobState = SELVETRO.Plugin.SqlJobs.Common.EntityObjects.ExpectedSqlJobState.Ignore;
                SELVETRO.Plugin.SqlJobs.Common.EntityObjects.ExpectedSqlJobLastRunOutcome expectedSqlJobLastRunOutcome = SELVETRO.Plugin.SqlJobs.Common.EntityObjects.ExpectedSqlJobLastRunOutcome.Ignore;
                SELVETRO.Plugin.SqlJobs.Common.EntityObjects.CurrentMonitoringStatus currentMonitoringStatus = SELVETRO.Plugin.SqlJobs.Common.EntityObjects.CurrentMonitoringStatus.Unknown;
                SELVETRO.Plugin.SqlJobs.Common.EntityObjects.CurrentMonitoringStatus currentMonitoringOutcomeStatus = SELVETRO.Plugin.SqlJobs.Common.EntityObjects.CurrentMonitoringStatus.Unknown;
                bool setToExpectedState = false;
                int maxAutoCorrectRetry = 0;
                // When the expected outcome is Succeeded, a last run that did not succeed gives
                // Error and a successful one gives Good. Failed, Canceled and Unknown all count as
                // not succeeded.
                if (expectedSqlJobLastRunOutcome == SELVETRO.Plugin.SqlJobs.Common.EntityObjects.ExpectedSqlJobLastRunOutcome.Succeeded && sqljob.lastRunOutcome != SELVETRO.Plugin.SqlJobs.Common.EntityObjects.SqlJobLastRunOutcome.Succeeded)
                {
                    currentMonitoringOutcomeStatus = SELVETRO.Plugin.SqlJobs.Common.EntityObjects.CurrentMonitoringStatus.Error;
                }
                if (expectedSqlJobLastRunOutcome == SELVETRO.Plugin.SqlJobs.Common.EntityObjects.ExpectedSqlJobLastRunOutcome.Succeeded && sqljob.lastRunOutcome == SELVETRO.Plugin.SqlJobs.Common.EntityObjects.SqlJobLastRunOutcome.Succeeded)
                {
                    currentMonitoringOutcomeStatus = SELVETRO.Plugin.SqlJobs.Common.EntityObjects.CurrentMonitoringStatus.Good;
                }
                // When the expected state is Enabled and the job is disabled, or Disabled and the
                // job is enabled, the status is Error. The matching combinations below give Good.
                if ((expectedSqlJobState == SELVETRO.Plugin.SqlJobs.Common.EntityObjects.ExpectedSqlJobState.Enabled && sqljob.enabled == false) || (expectedSqlJobState == SELVETRO.Plugin.SqlJobs.Common.EntityObjects.ExpectedSqlJobState.Disabled && sqljob.enabled == true))
                {
                    currentMonitoringStatus = SELVETRO.Plugin.SqlJobs.Common.EntityObjects.CurrentMonitoringStatus.Error;
                }
                if ((expectedSqlJobState == SELVETRO.Plugin.SqlJobs.Common.EntityObjects.ExpectedSqlJobState.Enabled && sqljob.enabled == true) || (expectedSqlJobState == SELVETRO.Plugin.SqlJobs.Common.EntityObjects.ExpectedSqlJobState.Disabled && sqljob.enabled == false))
                {
                    currentMonitoringStatus = SELVETRO.Plugin.SqlJobs.Common.EntityObjects.CurrentMonitoringStatus.Good;
                }
                monitoringSqljobs.Add(new SELVETRO.Plugin.SqlJobs.Common.EntityObjects.MonitoringSqlJob()
                {
                    name = sqljob.name,
                    description = sqljob.description,
                    owner = sqljob.owner,
                    enabled = sqljob.enabled,
                    lastRunOutcome = sqljob.lastRunOutcome,
                    expectedState = expectedSqlJobState,
                    expectedOutcome = expectedSqlJobLastRunOutcome,
                    currentOutcomeMonStatus = currentMonitoringOutcomeStatus,
                    currentStateMonStatus = currentMonitoringStatus,
                    setToExpectedState = setToExpectedState,
                    maxAutoCorrectRetry = maxAutoCorrectRetry,
                    currentAutoCorrectCount = 0

                });
            }
            // Only the first job's expected state is changed to Enabled after the loop. Its stored
            // statuses were computed under Ignore and are not recomputed.
            monitoringSqljobs[0].expectedState = SELVETRO.Plugin.SqlJobs.Common.EntityObjects.ExpectedSqlJobState.Enabled;

            return SELVETRO.Plugin.Common.MonitorConfigSerializer.Serialize(monitoringSqljobs, SELVETRO.Plugin.Common.PluginDataFormat.Xml);
        }

        internal static SELVETRO.Plugin.SqlJobs.Common.EntityObjects.SqlJobs GetSqlJobs(string sqlServerInstanceName)
        {
            // Connects to msdb on the given instance with Windows integrated security and a
            // 7-second connection timeout, then reads the sp_help_job result.
            string connectionString = ConstructConnectionString(sqlServerInstanceName, "msdb");

            DataTable dataTable = new DataTable();
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();

                // sp_help_job is sent as plain command text with no parameters, which SQL Server
                // runs as a procedure call returning one row per job.
                using (SqlCommand cmd = new SqlCommand("sp_help_job", conn))
                {
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        // Loading into a DataTable lets the connection close before the rows are
                        // mapped.
                        dataTable.Load(dr);
                    }
                }
            }
            SELVETRO.Plugin.SqlJobs.Common.EntityObjects.SqlJobs sqlJobs = new SELVETRO.Plugin.SqlJobs.Common.EntityObjects.SqlJobs();
            if (dataTable != null && dataTable.Rows != null)
            {
                foreach (DataRow dr in dataTable.Rows)
                {
                    SELVETRO.Plugin.SqlJobs.Common.EntityObjects.SqlJob sqlJob = new SELVETRO.Plugin.SqlJobs.Common.EntityObjects.SqlJob()
                    {
                        name = Convert.ToString(dr["name"]),
                        description = Convert.ToString(dr["description"]),
                        owner = Convert.ToString(dr["owner"]),
                        enabled = Convert.ToBoolean(dr["enabled"]),
                        lastRunOutcome = GetSqlJobLastRunOutcome(Convert.ToInt32(dr["last_run_outcome"]))
                    };
                    sqlJobs.Add(sqlJob);
                }
            }
            // Returns null instead of an empty collection when the instance has no jobs.
            return sqlJobs.Count > 0 ? sqlJobs : null;
        }

        /// <summary>
        /// sp_help_job outcome codes map as follows: 0 is failed, 1 is succeeded, 3 is cancelled,
        /// and 5 or any other value is treated as unknown.
        /// </summary>
        private static SELVETRO.Plugin.SqlJobs.Common.EntityObjects.SqlJobLastRunOutcome GetSqlJobLastRunOutcome(int outcome)
        {
            switch (outcome)
            {
                case 0:
                    return SELVETRO.Plugin.SqlJobs.Common.EntityObjects.SqlJobLastRunOutcome.Failed;
                case 1:
                    return SELVETRO.Plugin.SqlJobs.Common.EntityObjects.SqlJobLastRunOutcome.Succeeded;
                case 3:
                    return SELVETRO.Plugin.SqlJobs.Common.EntityObjects.SqlJobLastRunOutcome.Canceled;
                case 5:
                    return SELVETRO.Plugin.SqlJobs.Common.EntityObjects.SqlJobLastRunOutcome.Unknown;
                default:
                    return SELVETRO.Plugin.SqlJobs.Common.EntityObjects.SqlJobLastRunOutcome.Unknown;
            }
        }

        internal string DatabaseSize(EntityObjects.BizTalkEnvironmentSetting environment)
        {
            // Only otherDatabases from the BizTalk-related database list is used.
            var databases = Managers.Database.B360Database.AdminDb.GetBizTalkRelatedDatabases(environment);
            string formattedData = string.Empty;

            // Database size monitoring is configured only when more than one "other" database
            // exists, and only the first two are taken. Otherwise an empty string is returned and
            // stored as the monitor configuration.
            if (databases.otherDatabases.Count > 1)
            {
                SELVETRO.Plugin.DatabaseSize.Common.EntityObjects.MonitoringDatabaseSizes monitoringDatabaseSizes = new SELVETRO.Plugin.DatabaseSize.Common.EntityObjects.MonitoringDatabaseSizes();
                // Exactly two entries, at indexes 0 and 1, both guaranteed to exist by the Count >
                // 1 check.
                for (int i = 0; i < 2; i++)
                {


                    monitoringDatabaseSizes.Add(new SELVETRO.Plugin.DatabaseSize.Common.EntityObjects.MonitoringDatabaseSize()
                    {
                        id = Guid.NewGuid(),
                        sqlInstanceName = databases.otherDatabases[i].sqlInstanceName,
                        databaseName = databases.otherDatabases[i].name,
                        dataFileSize = 0,
                        dataFileUsedSpace = 0,
                        dataFileAvailableSpace = 0,
                        logFileSize = 0,
                        logFileUsedSpace = 0,
                        logFileAvailableSpace = 0,
                        thresholdConditions = new SELVETRO.Plugin.DatabaseSize.Common.EntityObjects.DatabaseSizeThresholdConditions()
                        {
                           new SELVETRO.Plugin.DatabaseSize.Common.EntityObjects.DatabaseSizeThresholdCondition()
                           {
                               // One threshold per database: data file size greater than 20 with
                               // the MB suffix, that is 20 MB. It starts Healthy with an actual
                               // value of 0 Bytes.
                               id = Guid.NewGuid(),
                               monitorStatus = SELVETRO.Common.EntityObjects.Plugin.MonitorStatus.Healthy,
                               metric = SELVETRO.Plugin.DatabaseSize.Common.EntityObjects.DatabaseSizeThresholdMetric.DataFileSize,
                               thresholdOperator = SELVETRO.Plugin.DatabaseSize.Common.EntityObjects.DatabaseSizeThresholdOperator.IsGreaterThan,
                               expectedValue = "20",
                               actualValue="0 Bytes",
                               operation= SELVETRO.Plugin.DatabaseSize.Common.EntityObjects.DatabaseSizeThresholdOperation.UnKnown,
                               additionalCondition=new SELVETRO.Plugin.DatabaseSize.Common.EntityObjects.DatabaseSizeAdditionalThresholdConditions(),
                               sizeSuffix=SELVETRO.Plugin.DatabaseSize.Common.EntityObjects.DatabaseSizeSuffix.MB,
                               IssueDescription="Healthy"
                           }
                        },
                        isOrphaned = false
                    });
                }
                formattedData = SELVETRO.Plugin.Common.MonitorConfigSerializer.Serialize(monitoringDatabaseSizes, SELVETRO.Plugin.Common.PluginDataFormat.Xml);
            }
            return formattedData;
        }

        internal string HostThrottling(SELVETRO.Plugin.Common.BizTalkEnvironmentSetting environment)
        {
            // Only the plugin setting's management database instance and name are used for the WMI
            // lookup.
            var getBizTalkHosts = GetBizTalkHosts(environment);
        
            // Only in-process instances are candidates, so an isolated host is never chosen for
            // throttling.
            var hostInstances = getBizTalkHosts.FindAll(x => x.hostType == SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostType.InProcess);

            SELVETRO.Plugin.HostThrottling.Common.MonitoringHostThrottlings monitoringHostThrottlingCollection = new SELVETRO.Plugin.HostThrottling.Common.MonitoringHostThrottlings();
            // A single monitor entry for the host of the first in-process instance in WMI order.
            // It has two conditions, one for publishing and one for delivery, each with expected
            // value 60, minutes as the time unit and the Any metric.
            monitoringHostThrottlingCollection.Add(new SELVETRO.Plugin.HostThrottling.Common.HostThrottlingMonitorProcess()
            {
                Name = hostInstances[0].hostName,
                IsOrphaned = false,
                IsMonitoringRequired = true,
                Id = Guid.NewGuid(),
                MonitorErrorDetails = null,
                MonitorStatus = SELVETRO.Common.EntityObjects.Plugin.MonitorStatus.Unknown,
                LastRun = new DateTime(1968, 01, 12, 00, 00, 00),
                ThresholdConditions = new SELVETRO.Plugin.HostThrottling.Common.ThrottlingMonitorThresholdConditions()
                {
                    new SELVETRO.Plugin.HostThrottling.Common.ThrottlingMonitorThresholdCondition(){AdditionalCondition =new SELVETRO.Plugin.HostThrottling.Common.ThrotlingMonitorAdditionalThresholdConditions(),ExpectedValue="60",Id=Guid.NewGuid(),IssueDescription="",IssueType=SELVETRO.Common.EntityObjects.Plugin.IssueType.UnKnown,monitorStatus= SELVETRO.Common.EntityObjects.Plugin.MonitorStatus.Healthy,Operation=SELVETRO.Plugin.HostThrottling.Common.ThrottlingMonitorThresholdOperation.UnKnown,PublishMetric=SELVETRO.Plugin.HostThrottling.Common.PublishThrottlingMonitorThresholdMetric.Any,ThrottlingType= SELVETRO.Plugin.HostThrottling.Common.ThrottlingType.Publishing,ThrottlingTimeUnit=SELVETRO.Plugin.HostThrottling.Common.ThrottlingTimeUnit.Minutes },
                    new SELVETRO.Plugin.HostThrottling.Common.ThrottlingMonitorThresholdCondition(){DeliveryMetric=SELVETRO.Plugin.HostThrottling.Common.DeliveryThrottlingMonitorThresholdMetric.Any,AdditionalCondition =new SELVETRO.Plugin.HostThrottling.Common.ThrotlingMonitorAdditionalThresholdConditions(),ExpectedValue="60",Id=Guid.NewGuid(),IssueDescription="",IssueType=SELVETRO.Common.EntityObjects.Plugin.IssueType.UnKnown,monitorStatus= SELVETRO.Common.EntityObjects.Plugin.MonitorStatus.Healthy,Operation=SELVETRO.Plugin.HostThrottling.Common.ThrottlingMonitorThresholdOperation.UnKnown,PublishMetric=SELVETRO.Plugin.HostThrottling.Common.PublishThrottlingMonitorThresholdMetric.Any,ThrottlingType= SELVETRO.Plugin.HostThrottling.Common.ThrottlingType.Delivery,ThrottlingTimeUnit=SELVETRO.Plugin.HostThrottling.Common.ThrottlingTimeUnit.Minutes }
                }
            });

            return SELVETRO.Plugin.Common.MonitorConfigSerializer.Serialize(monitoringHostThrottlingCollection, SELVETRO.Plugin.Common.PluginDataFormat.Xml);
        }

        internal static string HostIntance(SELVETRO.Plugin.Common.BizTalkEnvironmentSetting environment)
        {
            SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.MonitoringBizTalkHostInstanceCollection monitoringBizTalkHostInstance = new SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.MonitoringBizTalkHostInstanceCollection();
            var getBizTalkHosts = GetBizTalkHosts(environment);
            foreach (var hostInstance in getBizTalkHosts)
            {
                bool setToExpectedState = false;
                int maxAutoCorrectRetry = 0;
                monitoringBizTalkHostInstance.Add(new SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.MonitoringBizTalkHostInstance()
                {
                    name = hostInstance.name,
                    clusterType = hostInstance.clusterType,
                    hostName = hostInstance.hostName,
                    hostType = hostInstance.hostType,
                    serverName = hostInstance.serverName,
                    isDisabled = hostInstance.isDisabled,
                    logOn = hostInstance.logOn,
                    installationContext = hostInstance.installationContext,
                    status = hostInstance.status,
                    expectedState = SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.ExpectedMonitoringState.Started,
                    setToExpectedState = setToExpectedState,
                    maxAutoCorrectRetry = maxAutoCorrectRetry,
                    currentAutoCorrectCount = 0
                });
            }
            // The stored configuration holds one entry. Its name, disabled flag and host type come
            // from the first in-process instance, while log-on, server, host name, status and
            // cluster type come from the first instance of any type, so the two can describe
            // different instances.
            var hostInstances = getBizTalkHosts.FindAll(x => x.hostType == SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostType.InProcess);
            SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.MonitoringBizTalkHostInstanceCollection monitoringBizTalkHostInstances = new SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.MonitoringBizTalkHostInstanceCollection();
            // This entry is stored with expected state Disabled, a current correction count of 5,
            // and correction switched off.
            monitoringBizTalkHostInstances.Add(new SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.MonitoringBizTalkHostInstance()
            {
                expectedState = SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.ExpectedMonitoringState.Disabled,
                setToExpectedState = false,
                maxAutoCorrectRetry = 0,
                currentAutoCorrectCount = 5,
                name = hostInstances[0].hostName,
                isDisabled = hostInstances[0].isDisabled,
                hostType = hostInstances[0].hostType,
                logOn = getBizTalkHosts[0].logOn,
                serverName = getBizTalkHosts[0].serverName,
                hostName = getBizTalkHosts[0].hostName,
                status = getBizTalkHosts[0].status,
                clusterType = getBizTalkHosts[0].clusterType
            });
            return SELVETRO.Plugin.Common.MonitorConfigSerializer.Serialize(monitoringBizTalkHostInstances, SELVETRO.Plugin.Common.PluginDataFormat.Xml);
        }
        /// <summary>
        /// Host instances are queried from the group's management database through WMI. Only
        /// cluster instance types 0 to 2 are kept, even though the filter also requests type 3.
        /// </summary>
        internal static List<SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostInstance> GetBizTalkHosts(SELVETRO.Plugin.Common.BizTalkEnvironmentSetting setting)
        {
            // Only the management database instance and name are read from the setting.
            var wmi = new WmiProvider(setting.MgmtDbSqlInstanceName, setting.MgmtDbName);

            var filter = string.Format("ClusterInstanceType='0' or ClusterInstanceType='1' or ClusterInstanceType='2' or ClusterInstanceType='3'");

            var hostInstances = wmi.SelectRemote("MSBTS_HostInstance", filter);

            List<SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostInstance> bizTalkHostInstances = new List<SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostInstance>();
            foreach (ManagementObject hostInstance in hostInstances)
            {
                // The host type is converted before the cluster filter below, so an unrecognised
                // type throws even for an instance that would be filtered out.
                SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostType hostType = GetHostType(Convert.ToInt32(hostInstance["HostType"]));
                string name = Convert.ToString(hostInstance["Name"]).Split(' ')[3];
                int clusterInstanceType = Convert.ToInt32(hostInstance["ClusterInstanceType"]);
                SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostInstance bizTalkHostInstance = new SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostInstance()
                {
                    hostName = Convert.ToString(hostInstance["HostName"]),
                    hostType = hostType,
                    isDisabled = Convert.ToBoolean(hostInstance["IsDisabled"]),
                    serverName = Convert.ToString(hostInstance["RunningServer"]),
                    status = GetHostInstanceStatus(Convert.ToInt32(hostInstance["ServiceState"]), hostType),
                    clusterType = GetHostInstanceClusterType(clusterInstanceType, hostType),
                };
                if (0 == clusterInstanceType || 1 == clusterInstanceType || 2 == clusterInstanceType)
                {
                    bizTalkHostInstances.Add(bizTalkHostInstance);
                }
            }
            return bizTalkHostInstances;
        }
        /// <summary>
        /// Any HostType other than 1 (in-process) or 2 (isolated) throws, which aborts the whole
        /// host list.
        /// </summary>
        private static SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostType GetHostType(int hostType)
        {
            if (hostType == 1) { return SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostType.InProcess; }
            if (hostType == 2) { return SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostType.Isolated; }

            throw new System.Exception("Unknown host type");
        }

        /// <summary>
        /// Isolated hosts have no service state and are reported as NotApplicable. Service state 1
        /// means not running; 7 is unknown; values 2 to 6 and 8 count as running; anything else is
        /// possibly running.
        /// </summary>
        private static SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostInstanceStatus GetHostInstanceStatus(int serviceState, SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostType hostType)
        {
            if (hostType == SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostType.Isolated) { return SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostInstanceStatus.NotApplicable; }

            if (serviceState == 1) { return SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostInstanceStatus.Stopped; }
            if (serviceState == 2) { return SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostInstanceStatus.Started; }

            if (serviceState == 3) { return SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostInstanceStatus.Started; }
            if (serviceState == 4) { return SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostInstanceStatus.Started; }
            if (serviceState == 5) { return SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostInstanceStatus.Started; }
            if (serviceState == 6) { return SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostInstanceStatus.Started; }
            if (serviceState == 7) { return SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostInstanceStatus.Unknown; }
            if (serviceState == 8) { return SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostInstanceStatus.Started; }
            // Any other state value, such as 0 or 9, also returns Unknown.
            return SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostInstanceStatus.Unknown;
        }

        /// <summary>
        /// Isolated hosts are always treated as non-clustered. Cluster type 0 is non-clustered and
        /// types 1 to 3 are clustered.
        /// </summary>
        private static SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.ClusterType GetHostInstanceClusterType(int clusterType, SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostType hostType)
        {
            if (hostType == SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostType.Isolated) { return SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.ClusterType.UnClustered; }

            if (clusterType == 0) { return SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.ClusterType.UnClustered; }
            if (clusterType == 1 || clusterType == 2 || clusterType == 3) { return SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.ClusterType.Clustered; }
            // Reached only for in-process instances with a cluster type outside 0 to 3.
            // GetBizTalkHosts keeps only types 0 to 2, so none of its entries is ever Unknown.
            return SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.ClusterType.Unknown;
        }


        /// <summary>
        /// Each artifact type is mapped only when its list is non-empty, so the matching response
        /// flag stays unset when nothing of that type was selected.
        /// </summary>
        private EntityObjects.CreateQuickAlarmConfigurationResponse MappingApplicationArtifacts(EntityObjects.BizTalkEnvironmentSetting environment, EntityObjects.UserAlarm userAlarm, EntityObjects.CreateQuickAlarmConfigurationResponse response)
        {
            // Send ports, orchestrations and send port groups are each built as one JSON
            // collection across all applications and then split per application by the matching
            // Application method. Receive locations are split per application while they are
            // built.
            if (applicationArtifactList.receiveLocations.Count > 0)
            {
                response.isReceiveLocationConfigured = MapAllReceiveLocations(environment, userAlarm);
            }
            if (applicationArtifactList.sendPorts.Count > 0)
            {
                response.isSendPortConfigured = ApplicationSendPort(MapAllSendPort(), domainName, userName, environment, userAlarm);
            }
            if (applicationArtifactList.orchestrations.Count > 0)
            {
                response.isOrcehstrationConfigured = ApplicationOrchestration(MapAllOrchestrations(), domainName, userName, environment, userAlarm);
            }
            if (applicationArtifactList.sendPortGroups.Count > 0)
            {
                response.isSendPortGroupConfigured = ApplicationSendPortGroup(MapAllSendPortGroups(), domainName, userName, environment, userAlarm);
            }
            return response;

        }

        private bool MapAllReceiveLocations(EntityObjects.BizTalkEnvironmentSetting environment, EntityObjects.UserAlarm userAlarm)
        {
            SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.MonitoringReceiveLocationCollection monitoringReceiveLocationCollection;
            bool isSendNotificationB360AlarmsDatabaseEvent = false;
            // One monitor configuration is stored per application. The return value reflects only
            // the last application processed, so an earlier failure can be masked by a later
            // success.
            foreach (string receiveLocationApplicationName in applicationArtifactList.receiveLocations.Select(receiveLocation => receiveLocation.applicationName).Distinct())
            {
                // FindAll keeps the input order, so locations appear in the stored configuration
                // in artifact-list order.
                List<EntityObjects.ReceiveLocation> receiveLocationReceiveLocations = applicationArtifactList.receiveLocations.FindAll(receiveLocation => receiveLocation.applicationName == receiveLocationApplicationName);
                monitoringReceiveLocationCollection = new SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.MonitoringReceiveLocationCollection();
                foreach (EntityObjects.ReceiveLocation receiveLocation in receiveLocationReceiveLocations)
                {
                    bool setToExpectedState = false;
                    int maxAutoCorrectRetry = 0;
                    SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.ProcessMonitorConfigCollection processMonitorConfigCollection = null;

                    // Each location becomes an entry expected to be Enabled, with its host and
                    // transport names copied from the receive handler.
                    SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.MonitoringReceiveLocation monitoringReceiveLocation = new SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.MonitoringReceiveLocation()
                    {
                        name = receiveLocation.name,
                        description = receiveLocation.description,
                        isTwoWay = receiveLocation.isTwoWay,
                        isEnabled = receiveLocation.isEnabled,
                        address = receiveLocation.address,
                        isPrimary = receiveLocation.isPrimary,
                        receiveHandler = new SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.ReceiveHandler()
                        {
                            hostName = receiveLocation.receiveHandler.host.name,
                            transportType = new SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.ProtocolType()
                            {
                                name = receiveLocation.receiveHandler.transportType.name,
                            }
                        },
                        receivePortName = receiveLocation.receivePortName,
                        expectedState = SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.ExpectedMonitoringState.Enabled,
                        setToExpectedState = setToExpectedState,
                        maxAutoCorrectRetry = maxAutoCorrectRetry,
                        currentAutoCorrectCount = 0
                    };
                    if (processMonitorConfigCollection != null && processMonitorConfigCollection.Count > 0)
                    {
                        monitoringReceiveLocation.processMonitorConfigCollection = processMonitorConfigCollection;
                    }
                    monitoringReceiveLocationCollection.Add(monitoringReceiveLocation);
                }
                SELVETRO.Plugin.Common.MonitorConfigSerializer.Serialize(monitoringReceiveLocationCollection, SELVETRO.Plugin.Common.PluginDataFormat.Json);
                // An exception here is logged, and the loop moves on to the next application.
                try
                {
                    isSendNotificationB360AlarmsDatabaseEvent = ApplicationReceiveLocation(monitoringReceiveLocationCollection, domainName, userName, environment, userAlarm, receiveLocationApplicationName);

                }
                catch (Exception ex)
                {
                    LoggingHelper.Error(LoggingArea.General, ex.StackTrace + "\r\n" + ex.Message);
                    isSendNotificationB360AlarmsDatabaseEvent = false;
                }
            }
            return isSendNotificationB360AlarmsDatabaseEvent;
        }
        /// <summary>
        /// Stores one application's receive locations as the ReceiveLocations monitor under the
        /// Application group type, and audits them when the store reports a notification event. It
        /// returns false only when serializing, storing or auditing throws.
        /// </summary>
        private bool ApplicationReceiveLocation(SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.MonitoringReceiveLocationCollection receiveLocations, string domainName, string userName, EntityObjects.BizTalkEnvironmentSetting environment, EntityObjects.UserAlarm userAlarm, string bizTalkApplicationName)
        {
            try
            {
                // The XML form is what gets stored; the audit text is that XML converted to JSON.
                var serializedMonitoringReceiveLocations = SELVETRO.Plugin.Common.MonitorConfigSerializer.Serialize(receiveLocations, SELVETRO.Plugin.Common.PluginDataFormat.Xml);
                bool isSendNotificationB360AlarmsDatabaseEvent;
                var isMap = B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environment, userAlarm, SELVETRO.Plugin.Common.MonitorGroupType.Application.ToString(), bizTalkApplicationName, "ReceiveLocations", serializedMonitoringReceiveLocations, out isSendNotificationB360AlarmsDatabaseEvent);
                if (isMap && isSendNotificationB360AlarmsDatabaseEvent)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(serializedMonitoringReceiveLocations);
                    string jsonText = JsonConvert.SerializeXmlNode(doc);
                    Utility.AuditHelper auditHelper = new Utility.AuditHelper(environment);
                    auditHelper.AuditMappingArtifactsActivities(userAlarm.alarmId, bizTalkApplicationName, SELVETRO.Plugin.Common.MonitorGroupType.Application.ToString(), "ReceiveLocations", jsonText, RenreTroAuditOperation.Map);
                }
            }
            catch (Exception ex)
            {
                LoggingHelper.Error(LoggingArea.General, ex.StackTrace + "\r\n" + ex.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Reads a JSON collection and returns a new collection holding only its first entry, with
        /// the expected state forced to Enabled. The input must hold at least one entry.
        /// </summary>
        internal static SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.MonitoringReceiveLocationCollection ApplicationReceiveLocationSerializeData(string monitoringReceiveLocations)
        {
            SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.MonitoringReceiveLocationCollection receiveLocationDetails = SELVETRO.Plugin.Common.MonitorConfigSerializer.Deserialize<SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.MonitoringReceiveLocationCollection>(monitoringReceiveLocations, SELVETRO.Plugin.Common.PluginDataFormat.Json);
            SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.MonitoringReceiveLocationCollection monitoringReceiveLocationCollection = new SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.MonitoringReceiveLocationCollection();
            monitoringReceiveLocationCollection.Add(new SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.MonitoringReceiveLocation()
            {
                expectedState = SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.ExpectedMonitoringState.Enabled,
                setToExpectedState = receiveLocationDetails[0].setToExpectedState,
                maxAutoCorrectRetry = receiveLocationDetails[0].maxAutoCorrectRetry,
                currentAutoCorrectCount = receiveLocationDetails[0].currentAutoCorrectCount,
                processMonitorConfigCollection = receiveLocationDetails[0].processMonitorConfigCollection,
                name = receiveLocationDetails[0].name,
                receivePortName = receiveLocationDetails[0].receivePortName,
                address = receiveLocationDetails[0].address,
                isPrimary = receiveLocationDetails[0].isPrimary,
                isEnabled = receiveLocationDetails[0].isEnabled,
                isTwoWay = receiveLocationDetails[0].isTwoWay,
                isOrphaned = receiveLocationDetails[0].isOrphaned,
                receiveHandler = receiveLocationDetails[0].receiveHandler
            });
            return monitoringReceiveLocationCollection;
        }
       

        private string MapAllSendPort()
        {
            SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.MonitoringSendPortCollection monitoringSendPortCollection = new SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.MonitoringSendPortCollection();
            // One entry per send port across all applications, expected Started. Only the primary
            // transport's address is copied.
            foreach (EntityObjects.SendPort sendPort in applicationArtifactList.sendPorts)
            {
                bool setToExpectedState = false;
                int maxAutoCorrectRetry = 0;
                SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.ProcessMonitorConfigCollection processMonitorConfigCollection = null;
                // The status is cast by numeric value from one enum to the other, so both status
                // enums must keep matching member values.
                SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.MonitoringSendPort monitoringSendPort = new SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.MonitoringSendPort()
                {
                    name = sendPort.name,
                    applicationName = sendPort.applicationName,
                    isDynamic = sendPort.isDynamic,
                    isTwoWay = sendPort.isTwoWay,
                    primaryTransport = new SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.TransportInfo()
                    {
                        address = sendPort.primaryTransport.address
                    },
                    status = (SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.PortStatus)sendPort.status,
                    expectedState = SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.ExpectedMonitoringState.Started,
                    setToExpectedState = setToExpectedState,
                    maxAutoCorrectRetry = maxAutoCorrectRetry,
                    currentAutoCorrectCount = 0

                };
                if (processMonitorConfigCollection != null && processMonitorConfigCollection.Count > 0) { monitoringSendPort.processMonitorConfigCollection = processMonitorConfigCollection; }
                monitoringSendPortCollection.Add(monitoringSendPort);

            }
            // This JSON is an intermediate form that ApplicationSendPort reads back and regroups.
            return SELVETRO.Plugin.Common.MonitorConfigSerializer.Serialize(monitoringSendPortCollection, SELVETRO.Plugin.Common.PluginDataFormat.Json);
        }



        /// <summary>
        /// Converts an ExplorerOM send port into the plugin's SendPort, copying the name, flags,
        /// status and primary transport address.
        /// </summary>
        private static SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.SendPort MapSendPort(string applicationName, Microsoft.BizTalk.ExplorerOM.SendPort sp)
        {
            SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.SendPort sendport = new SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.SendPort
            {
                name = sp.Name,
                applicationName = applicationName,
                isDynamic = sp.IsDynamic,
                isTwoWay = sp.IsTwoWay,
                status = ConvertExplorerOMEnum(sp.Status),
            };

            // A port without a primary transport keeps primaryTransport null.
            if (sp.PrimaryTransport != null)
            {
                Microsoft.BizTalk.ExplorerOM.TransportInfo transportInfo = sp.PrimaryTransport;
                SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.TransportInfo tpInfo = new SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.TransportInfo
                {
                    address = transportInfo.Address
                };
                if (transportInfo.SendHandler != null)
                {

                    SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.SendHandler handler = new SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.SendHandler();
                    if (transportInfo.SendHandler.Host != null)
                    {
                        handler.hostName = sp.PrimaryTransport.SendHandler.Host.Name;
                    }
                    if (transportInfo.TransportType != null)
                    {
                        SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.ProtocolType transportType = new SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.ProtocolType
                        {
                            name = transportInfo.TransportType.Name
                        };
                        handler.transportType = transportType;
                    }

                }
                sendport.primaryTransport = tpInfo;
            }

            return sendport;
        }
        private static SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.PortStatus ConvertExplorerOMEnum(Microsoft.BizTalk.ExplorerOM.PortStatus status)
        {
            // Only Started, Stopped and Bound are mapped. Any other value throws, which aborts
            // MapSendPort.
            switch (status)
            {
                case Microsoft.BizTalk.ExplorerOM.PortStatus.Started:
                    return SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.PortStatus.Started;

                case Microsoft.BizTalk.ExplorerOM.PortStatus.Stopped:
                    return SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.PortStatus.Stopped;

                case Microsoft.BizTalk.ExplorerOM.PortStatus.Bound:
                    return SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.PortStatus.Bound;
                default:
                    throw new Exception("Unknown port status");
            }
        }


        /// <summary>
        /// The JSON built by MapAllSendPort is read back and split by application name, so each
        /// application gets its own SendPorts mapping. The first exception stops the loop, leaving
        /// earlier applications mapped.
        /// </summary>
        private bool ApplicationSendPort(string bizTalkApplicationJson, string domainName, string userName, EntityObjects.BizTalkEnvironmentSetting environment, EntityObjects.UserAlarm userAlarm)
        {
            // The JSON is read back before the try, so an exception here reaches the caller
            // instead of becoming false.
            SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.MonitoringSendPortCollection sendPorts = SELVETRO.Plugin.Common.MonitorConfigSerializer.Deserialize<SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.MonitoringSendPortCollection>(bizTalkApplicationJson, SELVETRO.Plugin.Common.PluginDataFormat.Json);
            try
            {
                // Distinct keeps first-seen order, so applications are stored in the order their
                // first port appears. For example, ports of A, B, A store A and then B.
                foreach (string sendPortApplicationName in sendPorts.Select(sendPort => sendPort.applicationName).Distinct())
                {
                    string serializedMonitoringSendPorts = SELVETRO.Plugin.Common.MonitorConfigSerializer.Serialize(ApplicationSendPortSerializeData(sendPorts.FindAll(sendPortItem => sendPortItem.applicationName == sendPortApplicationName).ToList()), SELVETRO.Plugin.Common.PluginDataFormat.Xml);
                    bool isSendNotificationB360AlarmsDatabaseEvent;
                    var ismap = B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environment, userAlarm, SELVETRO.Plugin.Common.MonitorGroupType.Application.ToString(), sendPortApplicationName, "SendPorts", serializedMonitoringSendPorts, out isSendNotificationB360AlarmsDatabaseEvent);
                    if (ismap && isSendNotificationB360AlarmsDatabaseEvent)
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(serializedMonitoringSendPorts);
                        string jsonText = JsonConvert.SerializeXmlNode(doc);
                        Utility.AuditHelper auditHelper = new Utility.AuditHelper(environment);
                        auditHelper.AuditMappingArtifactsActivities(userAlarm.alarmId, sendPortApplicationName, SELVETRO.Plugin.Common.MonitorGroupType.Application.ToString(), "SendPorts", jsonText, RenreTroAuditOperation.Map);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggingHelper.Error(LoggingArea.General, ex.StackTrace + "\r\n" + ex.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Rebuilds each entry with the expected state STARTED, replacing the START value set in
        /// MapAllSendPort.
        /// </summary>
        internal static SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.MonitoringSendPortCollection ApplicationSendPortSerializeData(List<SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.MonitoringSendPort> monitoringSendPort)
        {
            SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.MonitoringSendPortCollection monitoringSendPortCollection = new SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.MonitoringSendPortCollection();
            // One new entry is created per input entry, in the same order.
            foreach (var sendPort in monitoringSendPort)
            {
                monitoringSendPortCollection.Add(new SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.MonitoringSendPort()
                {
                    expectedState = SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.ExpectedMonitoringState.Started,
                    setToExpectedState = sendPort.setToExpectedState,
                    maxAutoCorrectRetry = sendPort.maxAutoCorrectRetry,
                    currentAutoCorrectCount = sendPort.currentAutoCorrectCount,
                    processMonitorConfigCollection = sendPort.processMonitorConfigCollection,
                    name = sendPort.name,
                    status = sendPort.status,
                    isDynamic = sendPort.isDynamic,
                    isTwoWay = sendPort.isTwoWay,
                    applicationName = sendPort.applicationName,
                    primaryTransport = sendPort.primaryTransport,
                });
            }
            return monitoringSendPortCollection;
        }
        /// <summary>
        /// Rebuilds each group with the expected state Started, keeping the name, status,
        /// application and correction settings. resetAutoCorrectDurationInMinutes is not copied and
        /// takes the type's default.
        /// </summary>
        internal static SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects.MonitoringSendPortGroupCollection ApplicationSendPortGroupSerializeData(List<SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects.MonitoringSendPortGroup> monitoringSendPortGroups)
        {
            SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects.MonitoringSendPortGroupCollection monitoringSendPortGroupCollection = new SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects.MonitoringSendPortGroupCollection();
            foreach (var sendPortGroup in monitoringSendPortGroups)
            {
                monitoringSendPortGroupCollection.Add(new SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects.MonitoringSendPortGroup()
                {
                    expectedState = SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects.ExpectedMonitoringState.Started,
                    setToExpectedState = sendPortGroup.setToExpectedState,
                    maxAutoCorrectRetry = sendPortGroup.maxAutoCorrectRetry,
                    currentAutoCorrectCount = sendPortGroup.currentAutoCorrectCount,
                    name = sendPortGroup.name,
                    status = sendPortGroup.status,
                    applicationName = sendPortGroup.applicationName
                });
            }
            return monitoringSendPortGroupCollection;

        }

        private string MapAllOrchestrations()
        {
            SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects.MonitoringOrchestrationCollection monitoringOrchestrationCollection = new SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects.MonitoringOrchestrationCollection();
            // One entry per orchestration across applications, expected Started. The status is
            // cast by numeric value between the two enums, and the host name is read from
            // orchestration.host.
            foreach (EntityObjects.BizTalkOrchestration orchestration in applicationArtifactList.orchestrations)
            {
                bool setToExpectedState = false;
                int maxAutoCorrectRetry = 0;

                monitoringOrchestrationCollection.Add(new SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects.MonitoringOrchestration()
                {
                    name = orchestration.name,
                    applicationName = orchestration.applicationName,
                    description = orchestration.description,
                    assemblyQualifiedName = orchestration.assemblyQualifiedName,
                    hostName = orchestration.host.name,
                    status = (SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects.OrchestrationStatus)orchestration.status,
                    expectedState = SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects.ExpectedMonitoringState.Started,
                    setToExpectedState = setToExpectedState,
                    maxAutoCorrectRetry = maxAutoCorrectRetry,
                    currentAutoCorrectCount = 0
                });
            }
            return SELVETRO.Plugin.Common.MonitorConfigSerializer.Serialize(monitoringOrchestrationCollection, SELVETRO.Plugin.Common.PluginDataFormat.Json);
        }
        private static SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects.OrchestrationStatus ConvertOrchestrationExplorerOMEnum(Microsoft.BizTalk.ExplorerOM.OrchestrationStatus status)
        {
            // Bound, Unbound and Started map to the plugin values of the same name, and any other
            // value throws.
            switch (status)
            {
                case Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Bound:
                    return SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects.OrchestrationStatus.Bound;

                case Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Unbound:
                    return SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects.OrchestrationStatus.Unbound;

                case Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Started:
                    return SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects.OrchestrationStatus.Started;
                default:
                    throw new Exception("Unknown Orchestration state");
            }
        }

        /// <summary>
        /// Orchestrations are grouped per application in the same way as send ports. Each group is
        /// stored with the expected state set to STARTED.
        /// </summary>
        private bool ApplicationOrchestration(string bizTalkApplicationJson, string domainName, string userName, EntityObjects.BizTalkEnvironmentSetting environment, EntityObjects.UserAlarm userAlarm)
        {
            SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects.MonitoringOrchestrationCollection orchestrations = SELVETRO.Plugin.Common.MonitorConfigSerializer.Deserialize<SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects.MonitoringOrchestrationCollection>(bizTalkApplicationJson, SELVETRO.Plugin.Common.PluginDataFormat.Json);
            try
            {
                // Applications are processed in first-seen order. The first exception ends the
                // loop with false, leaving the earlier applications already stored.
                foreach (string applicationName in orchestrations.Select(orches => orches.applicationName).Distinct())
                {
                    string serializedMonitoringOrchestrations = SELVETRO.Plugin.Common.MonitorConfigSerializer.Serialize(ApplicationOrchestrationSerializeData(orchestrations.FindAll(orchestration => orchestration.applicationName == applicationName)), SELVETRO.Plugin.Common.PluginDataFormat.Xml);
                    bool isSendNotificationB360AlarmsDatabaseEvent;
                    var ismap = B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environment, userAlarm, SELVETRO.Plugin.Common.MonitorGroupType.Application.ToString(), applicationName, "Orchestrations", serializedMonitoringOrchestrations, out isSendNotificationB360AlarmsDatabaseEvent);
                    if (ismap && isSendNotificationB360AlarmsDatabaseEvent)
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(serializedMonitoringOrchestrations);
                        string jsonText = JsonConvert.SerializeXmlNode(doc);
                        Utility.AuditHelper auditHelper = new Utility.AuditHelper(environment);
                        auditHelper.AuditMappingArtifactsActivities(userAlarm.alarmId, applicationName, SELVETRO.Plugin.Common.MonitorGroupType.Application.ToString(), "Orchestrations", jsonText, RenreTroAuditOperation.Map);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggingHelper.Error(LoggingArea.General, ex.StackTrace + "\r\n" + ex.Message);
                return false;
            }
            return true;
        }
        internal static SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects.MonitoringOrchestrationCollection ApplicationOrchestrationSerializeData(List<SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects.MonitoringOrchestration> ConfiguredOrchestrations)
        {
            SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects.MonitoringOrchestrationCollection monitoringOrchestrationCollection = new SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects.MonitoringOrchestrationCollection();
            foreach (var orchestration in ConfiguredOrchestrations)
            {
                monitoringOrchestrationCollection.Add(new SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects.MonitoringOrchestration()
                {
                    expectedState = SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects.ExpectedMonitoringState.Started,
                    setToExpectedState = orchestration.setToExpectedState,
                    maxAutoCorrectRetry = orchestration.maxAutoCorrectRetry,
                    currentAutoCorrectCount = orchestration.currentAutoCorrectCount,
                    name = orchestration.name,
                    status = orchestration.status,
                    applicationName = orchestration.applicationName,
                    assemblyQualifiedName = orchestration.assemblyQualifiedName,
                    hostName = orchestration.hostName
                });
            }
            return monitoringOrchestrationCollection;
        }
        /// <summary>
        /// Builds plugin receive locations from an ExplorerOM receive port, and every location
        /// takes the port's name and two-way flag. Returns null, not an empty list, when the port
        /// has no location collection.
        /// </summary>
        private static IEnumerable<SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.ReceiveLocation> MapReceiveLocations(Microsoft.BizTalk.ExplorerOM.ReceivePort receivePortB)
        {
            if (receivePortB.ReceiveLocations == null)
            {
                return null;
            }

            SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.ReceiveLocationCollection receiveLocations = new SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.ReceiveLocationCollection();

            foreach (Microsoft.BizTalk.ExplorerOM.ReceiveLocation receiveLocation in receivePortB.ReceiveLocations)
            {
                SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.ReceiveLocation renreTroReceiveLocation = new SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.ReceiveLocation
                {
                    name = receiveLocation.Name,
                    address = receiveLocation.Address,
                    isPrimary = receiveLocation.IsPrimary,
                    receivePortName = receivePortB.Name,
                    isTwoWay = receivePortB.IsTwoWay,
                    isEnabled = receiveLocation.Enable,
                };

                // A location without a handler keeps receiveHandler null. A handler without a
                // transport type or host leaves that part unset.
                if (receiveLocation.ReceiveHandler != null)
                {
                    Microsoft.BizTalk.ExplorerOM.ReceiveHandler receiveHandler = receiveLocation.ReceiveHandler;
                    SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.ReceiveHandler receiveLocationHandler = new SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.ReceiveHandler();

                    if (receiveHandler.TransportType != null)
                    {
                        SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.ProtocolType transportType = new SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.ProtocolType
                        {
                            name = receiveHandler.TransportType.Name
                        };

                        receiveLocationHandler.transportType = transportType;
                    }

                    if (receiveHandler.Host != null)
                    {
                        receiveLocationHandler.hostName = receiveHandler.Host.Name;
                    }

                    renreTroReceiveLocation.receiveHandler = receiveLocationHandler;

                }

                receiveLocations.Add(renreTroReceiveLocation);
            }
            return receiveLocations;
        }
        /// <summary>
        /// Uses Windows integrated security with a 7-second connection timeout.
        /// </summary>
        private static string ConstructConnectionString(string dbServer, string db)
        {
            int timeout = 7;
            // For example, server S1 and database msdb give Data
            // Source=S1;Database=msdb;Connection Timeout=7;INTEGRATED SECURITY=sspi.
            return string.Format(
                string.Format("Data Source={0};Database={1};Connection Timeout={2};INTEGRATED SECURITY=sspi",
                    dbServer, db, timeout));
        }
        private string MapAllSendPortGroups()
        {
            SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects.MonitoringSendPortGroupCollection monitoringSendPortGroupCollection = new SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects.MonitoringSendPortGroupCollection();
            // One entry per group across applications, expected Started, with correction off and a
            // reset duration of 0.
            foreach (EntityObjects.SendPortGroup applicationGroup in applicationArtifactList.sendPortGroups)
            {
                bool setToExpectedState = false;
                int maxAutoCorrectRetry = 0;
                monitoringSendPortGroupCollection.Add(new SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects.MonitoringSendPortGroup()
                {
                    name = applicationGroup.name,
                    applicationName = applicationGroup.applicationName,
                    status = (SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects.PortStatus)applicationGroup.status,
                    expectedState = SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects.ExpectedMonitoringState.Started,
                    setToExpectedState = setToExpectedState,
                    maxAutoCorrectRetry = maxAutoCorrectRetry,
                    currentAutoCorrectCount = 0,
                    resetAutoCorrectDurationInMinutes = 0
                });
            }
            return SELVETRO.Plugin.Common.MonitorConfigSerializer.Serialize(monitoringSendPortGroupCollection, SELVETRO.Plugin.Common.PluginDataFormat.Json);
        }
        /// <summary>
        /// Send port groups are grouped per application in the same way as send ports. The first
        /// failure ends the loop and returns false.
        /// </summary>
        private bool ApplicationSendPortGroup(string bizTalkApplicationJson, string domainName, string userName, EntityObjects.BizTalkEnvironmentSetting environment, EntityObjects.UserAlarm userAlarm)
        {
            SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects.MonitoringSendPortGroupCollection monitoringSendPortGroupDetails = SELVETRO.Plugin.Common.MonitorConfigSerializer.Deserialize<SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects.MonitoringSendPortGroupCollection>(bizTalkApplicationJson, SELVETRO.Plugin.Common.PluginDataFormat.Json);
            try
            {
                foreach (string sendPortGroupApplicationName in monitoringSendPortGroupDetails.Select(sendportGroup => sendportGroup.applicationName).Distinct())
                {
                    string serializedMonitoringSendPortGroups = SELVETRO.Plugin.Common.MonitorConfigSerializer.Serialize(ApplicationSendPortGroupSerializeData(monitoringSendPortGroupDetails.FindAll(sendPortGroup => sendPortGroup.applicationName == sendPortGroupApplicationName).ToList()), SELVETRO.Plugin.Common.PluginDataFormat.Xml);
                    bool isSendNotificationB360AlarmsDatabaseEvent;
                    var ismap = B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environment, userAlarm, SELVETRO.Plugin.Common.MonitorGroupType.Application.ToString(), sendPortGroupApplicationName, "SendPortGroups", serializedMonitoringSendPortGroups, out isSendNotificationB360AlarmsDatabaseEvent);
                    if (ismap && isSendNotificationB360AlarmsDatabaseEvent)
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(serializedMonitoringSendPortGroups);
                        string jsonText = JsonConvert.SerializeXmlNode(doc);
                        Utility.AuditHelper auditHelper = new Utility.AuditHelper(environment);
                        auditHelper.AuditMappingArtifactsActivities(userAlarm.alarmId, sendPortGroupApplicationName, SELVETRO.Plugin.Common.MonitorGroupType.Application.ToString(), "SendPortGroups", jsonText, RenreTroAuditOperation.Map);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggingHelper.Error(LoggingArea.General, ex.StackTrace + "\r\n" + ex.Message);
                return false;
            }
            return true;
        }
        private bool ConfigureProcessMonitoring(EntityObjects.BizTalkEnvironmentSetting environment, EntityObjects.UserAlarm userAlarm)
        {
            // The ports are read and the schedule is built before the try below, so failures in
            // that step reach the caller.
            var processMonitorSchedule = ProcessMonitoringObjectConfiguration(environment, userAlarm);


            // A null schedule means the group has neither send nor receive ports, so no process
            // monitoring is stored.
            if (processMonitorSchedule.schedule == null)
            {
                return false;
            }

            EntityObjects.Schedule schedule = processMonitorSchedule.schedule;
            EntityObjects.ProcessMonitorTask task = processMonitorSchedule.task;
            string alarmName = processMonitorSchedule.alarmName;

            string bizTalkServerSettingId = environment.id;

            // The schedule and task are mapped to their database forms against the environment id,
            // and the task is linked to the alarm by name.
            var dataScheduleData = Scheduler.SchedulerMapper.MapSchedule(schedule, bizTalkServerSettingId);
            var dataProcessMonitorTaskData = Scheduler.SchedulerMapper.MapProcesssMonitorTask(task, alarmName, bizTalkServerSettingId);

            // The stored user is the instance's domain and user joined by a backslash.
            string user = String.Format("{0}\\{1}", domainName, userName);

            try
            {
                // The schedule and task are inserted together under the alarm name. Inserting and
                // reading back by the new id confirms that both rows can be loaded; any failure is
                // logged and reported as false.
                int scheduleDataInsertedId = B360Database.SchedulerDb.InsertData(user, dataScheduleData, dataProcessMonitorTaskData);
                dataScheduleData.id = scheduleDataInsertedId;
                dataScheduleData = B360Database.SchedulerDb.GetScheduleData(dataScheduleData.id);
                schedule = SchedulerMapper.MapScheduleData(dataScheduleData);
                dataProcessMonitorTaskData = B360Database.SchedulerDb.GetProcessMonitorTask(dataScheduleData.id);
                task = Scheduler.SchedulerMapper.MapProcessMonitorTaskData(dataProcessMonitorTaskData);
            }
            catch (Exception ex)
            {
                LoggingHelper.Error(LoggingArea.General, ex.StackTrace + "\r\n" + ex.Message);
                return false;
            }
            return true;
        }
        internal static EntityObjects.ProcessMonitorSchedule ProcessMonitoringObjectConfiguration(EntityObjects.BizTalkEnvironmentSetting environment, EntityObjects.UserAlarm userAlarm)
        {
            // The group's send and receive ports are read live through BizTalkGroupSettings, and
            // both reads run before any count is checked.
            EntityObjects.BizTalkGroupSettings bizTalkGroupSettings = new EntityObjects.BizTalkGroupSettings(environment);
            EntityObjects.SendPortCollection sendports = bizTalkGroupSettings.GetSendPortsBasic();
            EntityObjects.ReceivePortCollection receiveports = bizTalkGroupSettings.GetReceivePortsBasic();
            EntityObjects.ProcessMonitorPorts monitoringPorts = new EntityObjects.ProcessMonitorPorts();

            // Send ports are added only when there are at least two, and then exactly the first
            // two. A group with a single send port contributes no send ports.
            if (sendports.Count >= 2)
            {
                for (int i = 0; i < 2; i++)
                {
                    monitoringPorts.Add(new EntityObjects.ProcessMonitorPort()
                    {
                        id = 0,
                        taskId = 0,
                        portName = sendports[i].name,
                        portType = EntityObjects.ProcessMonitorPortType.Send,
                        portUrl = sendports[i].primaryTransport == null ? "" : sendports[i].primaryTransport.address,
                        isSendPortDynamic = sendports[i].isDynamic
                    });
                }
            }

            // Receive ports follow the same rule as send ports: at least two are required, and
            // only the first two are used.
            if (receiveports.Count >= 2)
            {
                for (int i = 0; i < 2; i++)
                {
                    monitoringPorts.Add(new EntityObjects.ProcessMonitorPort()
                    {
                        id = 0,
                        taskId = 0,
                        portName = receiveports[i].name,
                        portType = EntityObjects.ProcessMonitorPortType.Receive,
                        portUrl = receiveports[i].primaryReceiveLocation == null ? "" : receiveports[i].primaryReceiveLocation.address
                    });
                }
            }

            // An empty schedule is returned only when there are no ports at all.
            // ConfigureProcessMonitoring treats a null schedule as "nothing to configure" and
            // returns false.
            if (receiveports.Count == 0 && sendports.Count == 0)
            {
                return new EntityObjects.ProcessMonitorSchedule();
            }

            // Reached whenever at least one port exists, even when fewer than two of each kind
            // leave the port list empty. For example, one send port and one receive port give a
            // schedule with no monitored ports. The schedule runs daily every 15 minutes between
            // 09:00 and 17:00 from today with no end date, and the task's condition is more than 5
            // messages.
            return new EntityObjects.ProcessMonitorSchedule()
            {
                alarmName = userAlarm.name,
                schedule = new EntityObjects.Schedule
                {
                    scheduleId = 0,
                    scheduleName = "Default Processing Monitoring",
                    setDailyInterval = 1,
                    scheduleType = "D",
                    setOnce = new EntityObjects.DaySpecificFrequency { startDate = 0, startTime = 0 },
                    setWeekly = new EntityObjects.WeeklyFrequency
                    {
                        interval = 1,
                        dayNames = new EntityObjects.DayNames
                        {
                            EntityObjects.DayName.Mon,
                            EntityObjects.DayName.Fri,
                        }
                    },
                    setSubday = new EntityObjects.SubDayFrequency
                    {
                        isRecurring = true,
                        occursOnce = 0,
                        occursEvery = new EntityObjects.TimeFrequency
                        {
                            unit = EntityObjects.TimeFrequencyUnit.MM,
                            interval = 15,
                            startTime = "090000",
                            endTime = "170000",
                        }
                    },
                    setDuration = new EntityObjects.ActivePeriod
                    {
                        startDate = DateTime.Now.ToString("yyyyMMdd"),
                        endDate = "99991231",
                        isAllDay = true
                    },
                    setMonthly = new EntityObjects.MonthlyFrequency
                    {
                        specific = new EntityObjects.MonthlySpecificFrequency
                        {
                            day = 0,
                            month = 0
                        },
                    },
                    summary = "Occurs every day every 15 minute(s). Process Monitoring will start from " + DateTime.Now.ToString("yyyy-M-d") + "."
                },
                task = new EntityObjects.ProcessMonitorTask()
                {
                    name = "Default Processing Monitoring",
                    messageCount = 5,
                    messageOperator = EntityObjects.MinMessagesOperator.GreaterThan,
                    monitoringPorts = monitoringPorts
                }
            };
        }

        internal bool MessageBoxDataMonitoring(EntityObjects.BizTalkEnvironmentSetting environment, EntityObjects.UserAlarm userAlarm)
        {
            // No BAM details are needed, so null is passed for the view dictionary.
            var dataMonitorSchedule = DataMonitroingScheduleObject(EntityObjects.DataMonitorQueryType.MessageBoxQuery, userAlarm, null);
            return SaveDataSchedulerData(environment, dataMonitorSchedule);
        }
        internal bool BAMDataMonitoring(EntityObjects.BizTalkEnvironmentSetting environment, EntityObjects.UserAlarm userAlarm)
        {
            var bamPrimaryManagementDB = new BAMPrimaryImportDb(environment);
            // The domain and user joined by a backslash are passed to the BAM view and activity
            // lookups.
            var user = String.Format("{0}\\{1}", domainName, userName);
            Dictionary<string, string> bamViewNames = new Dictionary<string, string>();
            // BAM monitoring is added only when the primary import database exists and at least
            // one view exists. In that case the first view and its first activity are used;
            // otherwise the method returns false.
            if (bamPrimaryManagementDB.IsBamPrimaryImportDbPresent())
            {
                var viewNames = bamPrimaryManagementDB.GetViews(user);
                if (viewNames.Count > 0)
                {
                    var activityNames = bamPrimaryManagementDB.GetActivityNamesForView(user, viewNames[0]);
                    // For example, view V whose first activity view name is A gives the query
                    // subtype [bam_V_A_View].
                    bamViewNames.Add(viewNames[0], activityNames[0].activityViewName);
                    var dataMonitorSchedule = DataMonitroingScheduleObject(EntityObjects.DataMonitorQueryType.BAMQuery, userAlarm, bamViewNames);
                    return SaveDataSchedulerData(environment, dataMonitorSchedule);
                }
            }
            return false;
        }
        internal bool EDIDataMonitoring(EntityObjects.BizTalkEnvironmentSetting environment, EntityObjects.UserAlarm userAlarm)
        {
            var ediDataStore = new EDIQueryBuilder(environment);
            // EDI monitoring is stored only when query definitions can be loaded. A null
            // collection means nothing is scheduled and the method returns false.
            if (ediDataStore.GetEDIQueryDefinitionCollection() != null)
            {
                var dataMonitorSchedule = DataMonitroingScheduleObject(EntityObjects.DataMonitorQueryType.EDIQuery, userAlarm, null);
                return SaveDataSchedulerData(environment, dataMonitorSchedule);
            }
            return false;
        }
        internal bool ESBDataMonitoring(EntityObjects.BizTalkEnvironmentSetting environment, EntityObjects.UserAlarm userAlarm)
        {
            var esbExceptionDb = new EsbExceptionDb(environment.id);
            // The ESB exception database counts as configured only when its connection string is
            // non-empty.
            if (!(string.IsNullOrEmpty(esbExceptionDb.ESBExceptionDbConnectionString)))
            {
                var dataMonitorSchedule = DataMonitroingScheduleObject(EntityObjects.DataMonitorQueryType.ESBQuery, userAlarm, null);
                return SaveDataSchedulerData(environment, dataMonitorSchedule);
            }
            return false;
        }
        internal bool TrackingDataMonitoring(EntityObjects.BizTalkEnvironmentSetting environment, EntityObjects.UserAlarm userAlarm)
        {
            // Gated in ManageQuickAlarmConfiguration only by the tracking licence flag.
            var dataMonitorSchedule = DataMonitroingScheduleObject(EntityObjects.DataMonitorQueryType.TrackingDataQuery, userAlarm, null);
            return SaveDataSchedulerData(environment, dataMonitorSchedule);
        }

        /// <summary>
        /// Builds the default schedule for one data monitoring query type. All types share the same
        /// timing: daily, every 15 minutes from 09:00 to 17:00, starting today, with a warning
        /// above 10 matches and an error above 20. A type not listed here returns an empty
        /// schedule.
        /// </summary>
        internal EntityObjects.DataMonitorSchedule DataMonitroingScheduleObject(EntityObjects.DataMonitorQueryType queryType, EntityObjects.UserAlarm userAlarm, Dictionary<string, string> bamViewDetails)
        {
            EntityObjects.DataMonitorSchedule dataMonitorSchedule = new EntityObjects.DataMonitorSchedule();
            switch (queryType)
            {
                case EntityObjects.DataMonitorQueryType.MessageBoxQuery:
                    // The MessageBox and ESB tasks set sendDetailInNotification to true, and only
                    // the MessageBox task names the Resume command. isActionRequired is false for
                    // every type.
                    dataMonitorSchedule = new EntityObjects.DataMonitorSchedule()
                    {

                        alarmName = userAlarm.name,
                        schedule = new EntityObjects.Schedule()
                        {
                            scheduleId = 0,
                            scheduleName = "Default MessageBox Queries",
                            setDailyInterval = 1,
                            scheduleType = "D",
                            setOnce = new EntityObjects.DaySpecificFrequency { startDate = 0, startTime = 0 },
                            setWeekly = new EntityObjects.WeeklyFrequency
                            {
                                interval = 1,
                                dayNames = new EntityObjects.DayNames
                                {
                                    EntityObjects.DayName.Mon,
                                }
                            },
                            setMonthly = new EntityObjects.MonthlyFrequency
                            {
                                specific = new EntityObjects.MonthlySpecificFrequency
                                {
                                    day = 1,
                                    month = 1
                                },
                                relative = new EntityObjects.MonthlyRelativeFrequency
                                {
                                    nthDayOfWeek = EntityObjects.MonthlyRelativeWeek.Second,
                                    dayName = EntityObjects.DayName.Mon,
                                    interval = 1
                                }
                            },
                            setSubday = new EntityObjects.SubDayFrequency
                            {
                                isRecurring = true,
                                occursOnce = 0,
                                occursEvery = new EntityObjects.TimeFrequency
                                {
                                    unit = EntityObjects.TimeFrequencyUnit.MM,
                                    interval = 15,
                                    startTime = "090000",
                                    endTime = "170000",
                                }
                            },

                            setDuration = new EntityObjects.ActivePeriod
                            {
                                startDate = DateTime.Now.ToString("yyyyMMdd"),
                                endDate = "99991231",
                                isAllDay = true
                            },
                            summary = "Occurs every day every 15 minute(s). Message Box Data will start from " + DateTime.Now.ToString("yyyy-M-d") + ".",
                        },
                        task = new EntityObjects.DataMonitorTask()
                        {
                            name = "Default MessageBox Queries",
                            messageWarningCount = 10,
                            messageWarningOperator = EntityObjects.MinMessagesOperator.GreaterThan,
                            messageErrorCount = 20,
                            messageErrorOperator = EntityObjects.MinMessagesOperator.GreaterThan,
                            dateRangeColumnName = "None",
                            queryType = EntityObjects.DataMonitorQueryType.MessageBoxQuery,
                            querySubType = "0",
                            isActionRequired = false,
                            actionWhen = EntityObjects.DataMonitorActionWhen.EveryTime,
                            actionCommand = "Resume",
                            sendDetailInNotification = true,
                            archiveBeforeTerminate = false,
                            restrictNumberOfRetries = 3,
                            sendPayloadInNotification = false,
                            actionCommandArguments = "",
                            commaSeperatedContextProperties = "",
                            compositeFilter = new EntityObjects.CompositeFilter()
                            {
                                compositeFilterCollection = new EntityObjects.CompositeFilterCollection(),
                                filterDescriptorCollection = new EntityObjects.FilterDescriptorCollection(),
                                compositeFilterLogicalOperator = EntityObjects.CompositeFilterLogicalOperator.And
                            },
                            advancedFilters = new EntityObjects.AdvancedFilters(){new EntityObjects.AdvancedFilter()}
                        },

                    };
                    break;
                case EntityObjects.DataMonitorQueryType.BAMQuery:
                    // Unlike the other cases, this one fills in the existing empty object instead
                    // of replacing it. The query subtype is built as
                    // "[bam_<view>_<activity>_View]" from the first dictionary entry, so callers
                    // must pass exactly the pair chosen in BAMDataMonitoring.
                    dataMonitorSchedule.alarmName = userAlarm.name;
                    dataMonitorSchedule.schedule = new EntityObjects.Schedule()
                    {
                        scheduleId = 0,
                        scheduleName = "Default BAM DataMonitoring",
                        setDailyInterval = 1,
                        scheduleType = "D",
                        setOnce = new EntityObjects.DaySpecificFrequency { startDate = 0, startTime = 0 },
                        setWeekly = new EntityObjects.WeeklyFrequency
                        {
                            interval = 1,
                            dayNames = new EntityObjects.DayNames
                            {
                                EntityObjects.DayName.Mon,
                            }
                        },
                        setMonthly = new EntityObjects.MonthlyFrequency
                        {
                            specific = new EntityObjects.MonthlySpecificFrequency
                            {
                                day = 1,
                                month = 1
                            },
                            relative = new EntityObjects.MonthlyRelativeFrequency
                            {
                                nthDayOfWeek = EntityObjects.MonthlyRelativeWeek.Second,
                                dayName = EntityObjects.DayName.Mon,
                                interval = 1
                            }
                        },
                        setSubday = new EntityObjects.SubDayFrequency
                        {
                            isRecurring = true,
                            occursOnce = 0,
                            occursEvery = new EntityObjects.TimeFrequency
                            {
                                unit = EntityObjects.TimeFrequencyUnit.MM,
                                interval = 15,
                                startTime = "090000",
                                endTime = "170000",
                            }
                        },

                        setDuration = new EntityObjects.ActivePeriod
                        {
                            startDate = DateTime.Now.ToString("yyyyMMdd"),
                            endDate = "99991231",
                            isAllDay = true
                        },
                        summary = "Occurs every day every 15 minute(s). Message Box Data will start from " + DateTime.Now.ToString("yyyy-M-d") + "."
                    };
                    dataMonitorSchedule.task = new EntityObjects.DataMonitorTask()
                    {
                        name = "Default BAM DataMonitoring",
                        messageWarningCount = 10,
                        messageWarningOperator = EntityObjects.MinMessagesOperator.GreaterThan,
                        messageErrorCount = 20,
                        messageErrorOperator = EntityObjects.MinMessagesOperator.GreaterThan,
                        dateRangeColumnName = "None",
                        queryType = EntityObjects.DataMonitorQueryType.BAMQuery,
                        querySubType = "[bam_" + bamViewDetails.Keys.ElementAt(0) + "_" + bamViewDetails.Values.ElementAt(0) + "_View]",
                        isActionRequired = false,
                        actionWhen = EntityObjects.DataMonitorActionWhen.EveryTime,
                        actionCommand = "",
                        sendDetailInNotification = false,
                        archiveBeforeTerminate = false,
                        restrictNumberOfRetries = 3,
                        sendPayloadInNotification = false,
                        actionCommandArguments = "",
                        commaSeperatedContextProperties = "",
                        compositeFilter = new EntityObjects.CompositeFilter()
                        {
                            compositeFilterCollection = new EntityObjects.CompositeFilterCollection(),
                            filterDescriptorCollection = new EntityObjects.FilterDescriptorCollection(),
                            compositeFilterLogicalOperator = EntityObjects.CompositeFilterLogicalOperator.And
                        },
                        advancedFilters = new EntityObjects.AdvancedFilters() { new EntityObjects.AdvancedFilter() }
                    };
                    break;
                case EntityObjects.DataMonitorQueryType.EDIQuery:
                    // The EDI, ESB and tracking cases differ from each other only in names, query
                    // type and the notification detail flag. Their summary text reads Message Box
                    // Data, as in the first case.
                    dataMonitorSchedule = new EntityObjects.DataMonitorSchedule()
                    {
                        alarmName = userAlarm.name,
                        schedule = new EntityObjects.Schedule()
                        {
                            scheduleId = 0,
                            scheduleName = "Default EDI DataMonitoring",
                            setDailyInterval = 1,
                            scheduleType = "D",
                            setOnce = new EntityObjects.DaySpecificFrequency { startDate = 0, startTime = 0 },
                            setWeekly = new EntityObjects.WeeklyFrequency
                            {
                                interval = 1,
                                dayNames = new EntityObjects.DayNames
                                {
                                    EntityObjects.DayName.Mon,
                                }
                            },
                            setMonthly = new EntityObjects.MonthlyFrequency
                            {
                                specific = new EntityObjects.MonthlySpecificFrequency
                                {
                                    day = 1,
                                    month = 1
                                },
                                relative = new EntityObjects.MonthlyRelativeFrequency
                                {
                                    nthDayOfWeek = EntityObjects.MonthlyRelativeWeek.Second,
                                    dayName = EntityObjects.DayName.Mon,
                                    interval = 1
                                }
                            },
                            setSubday = new EntityObjects.SubDayFrequency
                            {
                                isRecurring = true,
                                occursOnce = 0,
                                occursEvery = new EntityObjects.TimeFrequency
                                {
                                    unit = EntityObjects.TimeFrequencyUnit.MM,
                                    interval = 15,
                                    startTime = "090000",
                                    endTime = "170000",
                                }
                            },

                            setDuration = new EntityObjects.ActivePeriod
                            {
                                startDate = DateTime.Now.ToString("yyyyMMdd"),
                                endDate = "99991231",
                                isAllDay = true
                            },
                            summary = "Occurs every day every 15 minute(s). Message Box Data will start from " + DateTime.Now.ToString("yyyy-M-d") + "."
                        },
                        task = new EntityObjects.DataMonitorTask()
                        {
                            name = "Default EDI DataMonitoring",
                            messageWarningCount = 10,
                            messageWarningOperator = EntityObjects.MinMessagesOperator.GreaterThan,
                            messageErrorCount = 20,
                            messageErrorOperator = EntityObjects.MinMessagesOperator.GreaterThan,
                            dateRangeColumnName = "None",
                            queryType = EntityObjects.DataMonitorQueryType.EDIQuery,
                            querySubType = "0",
                            isActionRequired = false,
                            actionWhen = EntityObjects.DataMonitorActionWhen.EveryTime,
                            actionCommand = "",
                            sendDetailInNotification = false,
                            archiveBeforeTerminate = false,
                            restrictNumberOfRetries = 3,
                            sendPayloadInNotification = false,
                            actionCommandArguments = "",
                            commaSeperatedContextProperties = "",
                            compositeFilter = new EntityObjects.CompositeFilter()
                            {
                                compositeFilterCollection = new EntityObjects.CompositeFilterCollection(),
                                filterDescriptorCollection = new EntityObjects.FilterDescriptorCollection(),
                                compositeFilterLogicalOperator = EntityObjects.CompositeFilterLogicalOperator.And
                            },
                            advancedFilters = new EntityObjects.AdvancedFilters() { new EntityObjects.AdvancedFilter() }
                        },

                    };
                    break;
                case EntityObjects.DataMonitorQueryType.ESBQuery:
                    dataMonitorSchedule = new EntityObjects.DataMonitorSchedule()
                    {
                        alarmName = userAlarm.name,
                        schedule = new EntityObjects.Schedule()
                        {
                            scheduleId = 0,
                            scheduleName = "Default ESB DataMonitoring",
                            setDailyInterval = 1,
                            scheduleType = "D",
                            setOnce = new EntityObjects.DaySpecificFrequency { startDate = 0, startTime = 0 },
                            setWeekly = new EntityObjects.WeeklyFrequency
                            {
                                interval = 1,
                                dayNames = new EntityObjects.DayNames
                                {
                                    EntityObjects.DayName.Mon,
                                }
                            },
                            setMonthly = new EntityObjects.MonthlyFrequency
                            {
                                specific = new EntityObjects.MonthlySpecificFrequency
                                {
                                    day = 1,
                                    month = 1
                                },
                                relative = new EntityObjects.MonthlyRelativeFrequency
                                {
                                    nthDayOfWeek = EntityObjects.MonthlyRelativeWeek.Second,
                                    dayName = EntityObjects.DayName.Mon,
                                    interval = 1
                                }
                            },
                            setSubday = new EntityObjects.SubDayFrequency
                            {
                                isRecurring = true,
                                occursOnce = 0,
                                occursEvery = new EntityObjects.TimeFrequency
                                {
                                    unit = EntityObjects.TimeFrequencyUnit.MM,
                                    interval = 15,
                                    startTime = "090000",
                                    endTime = "170000",
                                }
                            },

                            setDuration = new EntityObjects.ActivePeriod
                            {
                                startDate = DateTime.Now.ToString("yyyyMMdd"),
                                endDate = "99991231",
                                isAllDay = true
                            },
                            summary = "Occurs every day every 15 minute(s). Message Box Data will start from " + DateTime.Now.ToString("yyyy-M-d") + "."
                        },
                        task = new EntityObjects.DataMonitorTask()
                        {
                            name = "Default ESB DataMonitoring",
                            messageWarningCount = 10,
                            messageWarningOperator = EntityObjects.MinMessagesOperator.GreaterThan,
                            messageErrorCount = 20,
                            messageErrorOperator = EntityObjects.MinMessagesOperator.GreaterThan,
                            dateRangeColumnName = "None",
                            queryType = EntityObjects.DataMonitorQueryType.ESBQuery,
                            querySubType = "0",
                            isActionRequired = false,
                            actionWhen = EntityObjects.DataMonitorActionWhen.EveryTime,
                            actionCommand = "",
                            sendDetailInNotification = true,
                            archiveBeforeTerminate = false,
                            restrictNumberOfRetries = 3,
                            sendPayloadInNotification = false,
                            actionCommandArguments = "",
                            commaSeperatedContextProperties = "",
                            compositeFilter = new EntityObjects.CompositeFilter()
                            {
                                compositeFilterCollection = new EntityObjects.CompositeFilterCollection(),
                                filterDescriptorCollection = new EntityObjects.FilterDescriptorCollection(),
                                compositeFilterLogicalOperator = EntityObjects.CompositeFilterLogicalOperator.And
                            },
                            advancedFilters = new EntityObjects.AdvancedFilters() { new EntityObjects.AdvancedFilter() }
                        },

                    };
                    break;
                case EntityObjects.DataMonitorQueryType.TrackingDataQuery:
                    dataMonitorSchedule = new EntityObjects.DataMonitorSchedule()
                    {
                        alarmName = userAlarm.name,
                        schedule = new EntityObjects.Schedule()
                        {
                            scheduleId = 0,
                            scheduleName = "Default Tracking DataMonitoring",
                            setDailyInterval = 1,
                            scheduleType = "D",
                            setOnce = new EntityObjects.DaySpecificFrequency { startDate = 0, startTime = 0 },
                            setWeekly = new EntityObjects.WeeklyFrequency
                            {
                                interval = 1,
                                dayNames = new EntityObjects.DayNames
                                {
                                    EntityObjects.DayName.Mon,
                                }
                            },
                            setMonthly = new EntityObjects.MonthlyFrequency
                            {
                                specific = new EntityObjects.MonthlySpecificFrequency
                                {
                                    day = 1,
                                    month = 1
                                },
                                relative = new EntityObjects.MonthlyRelativeFrequency
                                {
                                    nthDayOfWeek = EntityObjects.MonthlyRelativeWeek.Second,
                                    dayName = EntityObjects.DayName.Mon,
                                    interval = 1
                                }
                            },
                            setSubday = new EntityObjects.SubDayFrequency
                            {
                                isRecurring = true,
                                occursOnce = 0,
                                occursEvery = new EntityObjects.TimeFrequency
                                {
                                    unit = EntityObjects.TimeFrequencyUnit.MM,
                                    interval = 15,
                                    startTime = "090000",
                                    endTime = "170000",
                                }
                            },

                            setDuration = new EntityObjects.ActivePeriod
                            {
                                startDate = DateTime.Now.ToString("yyyyMMdd"),
                                endDate = "99991231",
                                isAllDay = true
                            },
                            summary = "Occurs every day every 15 minute(s). Message Box Data will start from " + DateTime.Now.ToString("yyyy-M-d") + "."
                        },
                        task = new EntityObjects.DataMonitorTask()
                        {
                            name = "Default Tracking DataMonitoring",
                            messageWarningCount = 10,
                            messageWarningOperator = EntityObjects.MinMessagesOperator.GreaterThan,
                            messageErrorCount = 20,
                            messageErrorOperator = EntityObjects.MinMessagesOperator.GreaterThan,
                            dateRangeColumnName = "None",
                            queryType = EntityObjects.DataMonitorQueryType.TrackingDataQuery,
                            querySubType = "0",
                            isActionRequired = false,
                            actionWhen = EntityObjects.DataMonitorActionWhen.EveryTime,
                            actionCommand = "",
                            sendDetailInNotification = false,
                            archiveBeforeTerminate = false,
                            restrictNumberOfRetries = 3,
                            sendPayloadInNotification = false,
                            actionCommandArguments = "",
                            commaSeperatedContextProperties = "",
                            compositeFilter = new EntityObjects.CompositeFilter()
                            {
                                compositeFilterCollection = new EntityObjects.CompositeFilterCollection(),
                                filterDescriptorCollection = new EntityObjects.FilterDescriptorCollection(),
                                compositeFilterLogicalOperator = EntityObjects.CompositeFilterLogicalOperator.And
                            },
                            advancedFilters = new EntityObjects.AdvancedFilters() { new EntityObjects.AdvancedFilter() }
                        },

                    };
                    break;
                default:
                    break;
            }
            return dataMonitorSchedule;
        }
        internal bool SaveDataSchedulerData(EntityObjects.BizTalkEnvironmentSetting environment, EntityObjects.DataMonitorSchedule dataMonitorSchedule)
        {
            EntityObjects.Schedule schedule = dataMonitorSchedule.schedule;
            EntityObjects.DataMonitorTask task = dataMonitorSchedule.task;
            string alarmName = dataMonitorSchedule.alarmName;

            string bizTalkServerSettingId = environment.id;

            // The schedule and task are mapped against the environment id, and the task is linked
            // to the alarm by name rather than by id.
            var dataScheduleData = Scheduler.SchedulerMapper.MapSchedule(schedule, bizTalkServerSettingId);
            var dataMonitorTaskData = Scheduler.SchedulerMapper.MapDataMonitorTask(task, alarmName, bizTalkServerSettingId);

            // The user is resolved again here instead of being read from the instance fields,
            // giving the same domain and user form as ConfigureProcessMonitoring.
            string executingUser = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(executingUser);
            string userName = IdentityHelper.GetUserName(executingUser);
            string user = String.Format("{0}\\{1}", domainName, userName);

            try
            {
                // The read-back values are not returned. The reload only confirms that the
                // inserted schedule and task can be fetched and mapped; if they cannot, the method
                // returns false.
                int scheduleDataInsertedId = B360Database.SchedulerDb.InsertData(user, dataScheduleData, dataMonitorTaskData);
                dataScheduleData.id = scheduleDataInsertedId;
                dataScheduleData = B360Database.SchedulerDb.GetScheduleData(dataScheduleData.id);
                var shedule = Scheduler.SchedulerMapper.MapScheduleData(dataScheduleData);
                dataMonitorTaskData = B360Database.SchedulerDb.GetDataMonitorTask(dataScheduleData.id);
                var task1 = Scheduler.SchedulerMapper.MapDataMonitorTaskData(dataMonitorTaskData);
            }
            catch (Exception ex)
            {
                LoggingHelper.Error(LoggingArea.General, ex.StackTrace + "\r\n" + ex.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Fills in SMTP settings only when either the admin address or the server name is missing.
        /// The settings are saved only if a password is available, and they are encrypted before
        /// the update.
        /// </summary>
        private void SMTPServerSetting()
        {
            // An existing setting with both the admin address and the server name filled is left
            // untouched.
            var smtpDetails = B360Database.AdminDb.GetSMTPSetting();
            if (string.IsNullOrEmpty(smtpDetails.adminEmailAddress) || string.IsNullOrEmpty(smtpDetails.serverName))
            {
                // The whole setting is replaced, including fields that were already filled. For
                // example, an existing server name is overwritten when only the admin address was
                // missing.
                EntityObjects.SMTPSetting smtpSetting = new EntityObjects.SMTPSetting()
                {
                    adminEmailAddress = adminEmailId[0],
                    authentication = EntityObjects.SMTPAuthentication.UsernamePassword,
                    serverName = "smtp.sendgrid.net",
                    port = "587",
                    sslMode = EntityObjects.SMTPSSLMode.DedicatedSSLPort,
                    userName = "apikey",
                    password = Constants.SendGridAPIKey,
                };
                if (!string.IsNullOrEmpty(smtpSetting.password))
                {
                    // The encrypted object returned by the handler is what gets saved.
                    smtpSetting = (EntityObjects.SMTPSetting)RenreTroCryptoGraphyHandler.EncryptServerObject(smtpSetting);
                    B360Database.AdminDb.UpdateSMTPSetting(smtpSetting);
                }

            }
        }
        /// <summary>
        /// Waits for the first run of the new alarm by polling the execution table for rows with
        /// its id. It stops at the first nonzero count or after 120 seconds, whichever comes first.
        /// It returns true on timeout as well, so true means "no error while polling", not "an
        /// alert ran". It returns false only when the query throws.
        /// </summary>
        private bool GetAlertsToBeNotified(EntityObjects.BizTalkEnvironmentSetting environment, string alarmName)
        {
            Stopwatch s = new Stopwatch();
            // The alarm is found again by name among the environment's alarms. If two alarms share
            // the name, the first one returned is used.
            var getB360UserAlarms = B360Database.MonitoringDb.GetUserAlarms(environment);
            var userAlarm = getB360UserAlarms.Find(x => x.name == alarmName);
            // The table name comes from a constant and the alarm id is passed as a parameter, so
            // no caller text is concatenated into the SQL.
            string query = "select count(*) from " + SqlTableNames.selvetro_alert_MonitorExecution + " where AlarmId = @AlarmId";
            using (SqlConnection objSqlConnection = new SqlConnection(DB_CONNECTION_STRING))
            {
                SqlCommand _SqlCommand = new SqlCommand(query, objSqlConnection);
                _SqlCommand.Parameters.AddWithValue("@AlarmId", userAlarm.alarmId);
                try
                {
                    objSqlConnection.Open();
                    s.Start();
                    // The same command is reused on one open connection for every poll. There is
                    // no delay between polls, so the loop queries back to back until a row appears
                    // or the 120-second window ends.
                    do
                    {
                        // COUNT(*) comes back as an int, which matches the unboxing cast.
                        var count = (int)_SqlCommand.ExecuteScalar();

                        if (count > 0)
                        {
                            break;
                        }


                    } while (s.Elapsed < TimeSpan.FromSeconds(120));

                }
                catch (Exception ex)
                {
                    LoggingHelper.Error(LoggingArea.General, ex.StackTrace + "\r\n" + ex.Message);
                    return false;
                }
                finally
                {
                    // The stopwatch stops and the connection closes on every exit path, including
                    // the early return after an error.
                    s.Stop();
                    objSqlConnection.Close();
                }
            }
            return true;
        }
    }
}
