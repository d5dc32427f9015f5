/*
 * Keeps one global alarm per BizTalk environment, named "BizTalk Group Alarm", in step with the
 * other alarms, and returns that alarm's latest monitoring data. If no record exists for the
 * environment, CreateGlobalAlarm creates one with fixed defaults. It then deletes the global
 * alarm's mappings and rebuilds them from every other alarm's artifact mappings. CreateGlobalAlarm
 * sets globalAlarmId and userAlarms, which the later steps read, so it must run before any lookup
 * or mapping. MappingArtifactsWithGlobalAlarm gathers each category's sections, replaces the lists
 * in alarmMappings with them, and writes each non-empty category back under the global alarm id.
 */
#region

using System;
using System.Collections.Generic;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using Microsoft.BizTalk.ExplorerOM;
using System.Configuration;
using Zalvofen.RenreTro.BusinessService.Managers;


#endregion

namespace Zalvofen.RenreTro.BusinessService.V2.Admin
{
    internal partial class BizTalkGroupConfigurationManagement
    {
        /// <summary>
        /// Passed to every database call; its id is part of the key used to find the existing
        /// global alarm.
        /// </summary>
        private readonly BizTalkEnvironmentSetting environmentSettings;
        /// <summary>
        /// Loaded for the global alarm id, then overwritten category by category with sections
        /// taken from the other alarms, so it only has its final contents after
        /// MappingArtifactsWithGlobalAlarm.
        /// </summary>
        private AlarmMappings alarmMappings;
        /// <summary>
        /// Every alarm of the environment except the global one; it drives the outer loop of the
        /// mapping pass.
        /// </summary>
        private List<AlarmCount> alarmNames;
        /// <summary>
        /// Null until CreateGlobalAlarm assigns it, so its Count must not be read before that call;
        /// the count decides both whether mappings are rebuilt and whether data is fetched.
        /// </summary>
        private UserAlarms userAlarms;
        /// <summary>
        /// Resolved once in the constructor; domainName and userName below are split from it and
        /// passed to the write calls.
        /// </summary>
        private readonly string executingUser = string.Empty;
        private readonly string domainName = string.Empty;
        private readonly string userName = string.Empty;
        /// <summary>
        /// Read when the object is constructed; if the named connection string is absent, the
        /// ConfigurationManager indexer yields null and construction fails on .ConnectionString.
        /// </summary>
        private readonly string DB_CONNECTION_STRING = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;
        /// <summary>
        /// Empty until CreateGlobalAlarm runs; afterwards it holds either the stored id or a newly
        /// generated GUID string.
        /// </summary>
        private string globalAlarmId = string.Empty;
        /// <summary>
        /// Used both to look up and to create the alarm; renaming it would make the lookup miss the
        /// old record and create a second global alarm.
        /// </summary>
        private readonly string biztalkGroupAlarmName = "BizTalk Group Alarm";

        public BizTalkGroupConfigurationManagement(BizTalkEnvironmentSetting settings)
        {
            // Domain and user name are derived from this single string, so all three stay
            // consistent.
            executingUser = IdentityHelper.GetExecutingUser();
            domainName = IdentityHelper.GetDomainName(executingUser);
            userName = IdentityHelper.GetUserName(executingUser);
            environmentSettings = settings;
        }

        public MonitoringDataList GetBizTalkGroupLatestData()
        {
            // Must come first: it sets globalAlarmId and userAlarms and, as a side effect,
            // rewrites the global alarm's mappings on every call.
            CreateGlobalAlarm();
            // With no alarms configured, no query is made and an empty list is returned.
            if (userAlarms.Count > 0)
            {
                var monitorDetails = B360Database.MonitoringDb.GetLatestMonitoringData(environmentSettings, globalAlarmId);
                // A null result becomes an empty list; otherwise MappingAlarmName fills in alarm
                // names on the returned data.
                return monitorDetails != null ? MappingAlarmName(monitorDetails) : new MonitoringDataList();
            }

            return new MonitoringDataList();
        }
        
        private void CreateGlobalAlarm()
        {
            // An empty result means the environment has no global alarm yet, which leads to the
            // creation branch.
            globalAlarmId = B360Database.MonitoringDb.CheckRecordExistorNot(biztalkGroupAlarmName, environmentSettings.id);
            if (string.IsNullOrEmpty(globalAlarmId))
            {
                var serializedMonitorConfig = string.Empty;
                // The new alarm takes this template's id, so a default template must exist.
                var emailTemplate = B360Database.AdminDb.GetDefaultEmailTemplate();
                // Defaults: every day and hour flag is off, and alerting on correction and process
                // monitoring is on. Continuous errors and thresholds are restricted, with error
                // counts of 3, and isGlobalAlarm marks the record.
                var userAlarm = new UserAlarm
                {
                    alertASAPErrorDetectionCount = 3,
                    alertASAPWaitDurationInMinutes = 1,
                    commaSeparatedEmails = "",
                    commaSeparatedSMSNumbers = "",
                    continuousErrorMaxCount = 3,
                    createdBy = "",
                    daysOfWeek = new DaysOfWeek()
                    {
                        Mon = false,
                        Tue = false, Wed = false, Thu = false, Fri = false, Sat = false, Sun = false
                    },
                    description = string.Format("{0} Configuration", biztalkGroupAlarmName),
                    emailTemplateId = emailTemplate.id,
                    eventId = "",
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
                    thresholdDaysOfWeek = new DaysOfWeek()
                    {
                        Mon = false,
                        Tue = false, Wed = false, Thu = false, Fri = false, Sat = false, Sun = false

                    },
                    timeOfDays = new TimeOfDays()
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
                        Twelve = false,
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
                        TwentyThree = false
                    },
                    thresholdRestrictStartTime = new DateTime(1968, 01, 12, 0, 0, 0),
                    thresholdRestrictEndTime = new DateTime(1968, 01, 12, 23, 59, 0)
                };
                try
                {
                    // The id is generated here rather than by the database, and it is copied to
                    // globalAlarmId before the insert, so the field already holds it even if
                    // CreateUserAlarm throws.
                    userAlarm.alarmId = Guid.NewGuid().ToString();
                    globalAlarmId = userAlarm.alarmId;
                    B360Database.MonitoringDb.CreateUserAlarm(environmentSettings, domainName, userName, userAlarm);
                }
                catch (Exception e)
                {
                    // Any failure from the insert is passed to the caller, so nothing below runs.
                    throw e;
                }
            }

            // Clearing existing mappings first means each call replaces the global alarm's
            // mappings instead of adding to them, so repeated calls do not build up duplicates.
            B360Database.MonitoringDb.RemoveGlobalAlarmMappings(globalAlarmId);
            // Read after any creation so the count reflects the current state of the environment's
            // alarms.
            userAlarms = B360Database.MonitoringDb.GetUserAlarms(environmentSettings);
            // With no alarms, the global alarm is left with no mappings, since they were just
            // removed.
            if (userAlarms.Count > 0)
            {
                MappingArtifactsWithGlobalAlarm();
            }
        }
        private void MappingArtifactsWithGlobalAlarm()
        {
            var applicationPages = new MappingSections();
            var azurePages = new MappingSections();
            var environmentPages = new MappingSections();
            var serverPages = new MappingSections();
            var filelocationPages = new MappingSections();
            var queuesPages = new MappingSections();
            var systemNodesPages = new MappingSections();
            var sqlInstancePages = new MappingSections();
            var sqlServerPages = new MappingSections();
            // Excluding the global alarm keeps its own sections from being copied back into it.
            alarmNames = B360Database.MonitoringDb.GetAllAlarmNames(environmentSettings).FindAll(a => a.alarmId != globalAlarmId);
            alarmMappings = B360Database.MonitoringDb.GetAllConfiguredArtifactMappings(environmentSettings, globalAlarmId);
            // For each remaining alarm, the sections whose alarmId matches are appended; sections
            // belonging to no listed alarm are dropped. For example, if queues holds sections for
            // alarms A, B and the global alarm G, queuesPages ends up with only the A and B
            // sections.
            foreach (var alarm in alarmNames)
            {
                #region alarm binding to ApplicationArtifacts / AzureService
                if (alarmMappings.applicationAdvanced != null)
                {
                    var applicationPagesTmp = alarmMappings.applicationAdvanced.FindAll(a => a.alarmId == alarm.alarmId);
                    applicationPages.AddRange(applicationPagesTmp);
                }

                if (alarmMappings.azureServices != null)
                {
                    var azurePagesTmp = alarmMappings.azureServices.FindAll(a => a.alarmId == alarm.alarmId);
                    azurePages.AddRange(azurePagesTmp);
                }

                if (alarmMappings.biztalkEnvironment != null)
                {
                    var environmentPagesTmp = alarmMappings.biztalkEnvironment.FindAll(b => b.alarmId == alarm.alarmId);
                    environmentPages.AddRange(environmentPagesTmp);
                }

                if (alarmMappings.biztalkServer != null)
                {
                    var serverPagesTmp = alarmMappings.biztalkServer.FindAll(b => b.alarmId == alarm.alarmId);
                    serverPages.AddRange(serverPagesTmp);
                }

                if (alarmMappings.fileLocation != null)
                {
                    var filelocationPagesTmp = alarmMappings.fileLocation.FindAll(f => f.alarmId == alarm.alarmId);
                    filelocationPages.AddRange(filelocationPagesTmp);
                }

                if (alarmMappings.queues != null)
                {
                    var queuesPagesTmp = alarmMappings.queues.FindAll(q => q.alarmId == alarm.alarmId);
                    queuesPages.AddRange(queuesPagesTmp);
                }

                if (alarmMappings.servers != null)
                {
                    var systemNodesPagesTmp = alarmMappings.servers.FindAll(s => s.alarmId == alarm.alarmId);
                    systemNodesPages.AddRange(systemNodesPagesTmp);
                }

                if (alarmMappings.sqlInstance != null)
                {
                    var sqlInstancePagesTmp = alarmMappings.sqlInstance.FindAll(s => s.alarmId == alarm.alarmId);
                    sqlInstancePages.AddRange(sqlInstancePagesTmp);
                }

                if (alarmMappings.sqlServer != null)
                {
                    var sqlServerPagesTmp = alarmMappings.sqlServer.FindAll(s => s.alarmId == alarm.alarmId);
                    sqlServerPages.AddRange(sqlServerPagesTmp);
                }
                #endregion
            }
            // A null category stays null, while a non-null one is replaced by its filtered
            // collection, which may be empty; the checks below rely on this.
            alarmMappings.applicationAdvanced = alarmMappings.applicationAdvanced != null ? applicationPages : null;
            alarmMappings.azureServices = alarmMappings.azureServices != null ? azurePages : null;
            alarmMappings.biztalkEnvironment = alarmMappings.biztalkEnvironment != null ? environmentPages : null;
            alarmMappings.biztalkServer = alarmMappings.biztalkServer != null ? serverPages : null;
            alarmMappings.fileLocation = alarmMappings.fileLocation != null ? filelocationPages : null;
            alarmMappings.queues = alarmMappings.queues != null ? queuesPages : null;
            alarmMappings.servers = alarmMappings.servers != null ? systemNodesPages : null;
            alarmMappings.sqlInstance = alarmMappings.sqlInstance != null ? sqlInstancePages : null;
            alarmMappings.sqlServer = alarmMappings.sqlServer != null ? sqlServerPages : null;

            // Both checks are needed: Count on a null category would throw, and an empty one has
            // nothing to write.
            if (alarmMappings.applicationAdvanced != null)
            {
                if (alarmMappings.applicationAdvanced.Count > 0)
                {
                    // Application, Azure, BizTalk environment, BizTalk server and SQL categories
                    // go through dedicated methods; file locations, queues and servers are written
                    // directly below.
                    ApplicationArtifactsMappings(alarmMappings.applicationAdvanced);
                }
            }
            if (alarmMappings.azureServices != null)
            {
                if (alarmMappings.azureServices.Count > 0)
                {
                    AzureServiceMappings(alarmMappings.azureServices);
                }
            }
            if (alarmMappings.biztalkEnvironment != null)
            {
                if (alarmMappings.biztalkEnvironment.Count > 0)
                {
                    BizTalkEnvironmentMappings(alarmMappings.biztalkEnvironment);
                }
            }
            if (alarmMappings.biztalkServer != null)
            {
                if (alarmMappings.biztalkServer.Count > 0)
                {
                    BizTalkServersMappings(alarmMappings.biztalkServer);
                }
            }
            if (alarmMappings.fileLocation != null)
            {
                if (alarmMappings.fileLocation.Count > 0)
                {
                    // Each file-location section is stored under the global alarm with its group,
                    // plugin and serialized config; the appStatus out value is never read.
                    foreach (MappingSection map in alarmMappings.fileLocation)
                    {
                        bool appStatus = false;
                        B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId,
                        "FileLocation", map.groupName, map.pluginName, map.serializedMonitorConfig, out appStatus);
                    }
                }
            }
            if (alarmMappings.queues != null)
            {
                if (alarmMappings.queues.Count > 0)
                {
                    foreach (MappingSection map in alarmMappings.queues)
                    {
                        bool appStatus = false;
                        // Same write as for file locations, with the "Queues" category string.
                        B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId,
                            "Queues", map.groupName, map.pluginName, map.serializedMonitorConfig, out appStatus);
                    }
                }
            }
            if (alarmMappings.servers != null)
            {
                if (alarmMappings.servers.Count > 0)
                {
                    foreach (MappingSection map in alarmMappings.servers)
                    {
                        bool appStatus = false;
                        // The servers category, collected into systemNodesPages, is written with
                        // the "Servers" category string.
                        B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environmentSettings, globalAlarmId,
                            "Servers", map.groupName, map.pluginName, map.serializedMonitorConfig, out appStatus);
                    }
                }
            }
            if (alarmMappings.sqlInstance != null)
            {
                if (alarmMappings.sqlInstance.Count > 0)
                {
                    // SQL instance sections are only handed on when the filtered list is
                    // non-empty.
                    SqlServerInstanceMappings(alarmMappings.sqlInstance);
                }
            }
            if (alarmMappings.sqlServer != null)
            {
                if (alarmMappings.sqlServer.Count > 0)
                {
                    // SQL server mappings are handled last; the order of categories matches the
                    // order of the filtering above.
                    SqlServerMappings(alarmMappings.sqlServer);
                }
            }
        }                    
    }
}
