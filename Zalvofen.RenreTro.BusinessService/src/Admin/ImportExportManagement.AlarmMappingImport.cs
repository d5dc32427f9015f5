/*
 * Imports one alarm-to-monitor mapping from an export into a target BizTalk environment, and
 * prepares export folders and schedule lists for the import and export flow. InsertAlarmMapping
 * first translates the exported group name through the environment data mapping and checks licence
 * and user access. For some plugins it also rewrites the serialized monitor configuration so that
 * it fits the target. It then stores the mapping, audits it and reports an ImportMappingResult
 * status, with the flag isNameFound alone deciding whether anything is stored. CreateDirectory
 * gives an export a fresh temporary folder, zip path and download URL, and
 * GetProcessMonitorScheduleList gathers the schedules and tasks bound to one alarm by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Scheduler;
using Zalvofen.RenreTro.BusinessService.Scheduler.DataAccessObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.DatabaseSize.Common.EntityObjects;
using SELVETRO.Plugin.WebEndpoints.Common.EntityObjects;
using Newtonsoft.Json;
using SELVETRO.Plugin.Env.MessageBoxViewer.Common.EntityObjects;
using System.Web;
using System.ServiceModel.Web;
using System.Xml;
using System.Text.RegularExpressions;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using BizTalkEnvironmentSetting = Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkEnvironmentSetting;
using RenreTroAuditOperation = Zalvofen.RenreTro.BusinessService.Utility.RenreTroAuditOperation;

namespace Zalvofen.RenreTro.BusinessService.Admin
{
    internal partial class ImportExportManagement
    {
        #region Private Methods

        /// <summary>
        /// Translates and stores one mapping of the alarm, and returns a result whose status,
        /// message and exception flag say whether it was imported. The switch only prepares the
        /// data: it sets monitorGroupName, isGroupNameMapped and isNameFound, and may rewrite
        /// alarmMapping.serializedMonitorConfig, which the store and audit steps then use.
        /// Exceptions thrown inside the switch, such as an unknown group type, a missing licence
        /// key or a failed deserialization, are not caught here and reach the caller. Only the
        /// store, audit and status steps run inside the try.
        /// </summary>
        private static ImportMappingResult InsertAlarmMapping(string domainName, string userName, BizTalkEnvironmentSetting environment, UserAlarm alarm, SupportedMonitorGroup monitorGroupType, MappingSection alarmMapping, EnvironmentDataMapping dataMapping, string exportVersion)
        {
            // Starts true, so a group type that never touches it, such as Servers or Application,
            // is stored. In effect the checks below only keep it true or clear it.
            bool isNameFound = true;
            bool isAzureScriptIteration = false;
            // Only the HostThrottling plugin sets this, from the user's access policy. When it is
            // false, its message takes first place among the failure messages.
            bool userAccessPolicy = true;
            string alarmName = string.Empty;
            bool isAppAlreadyUpdated = false;
            bool isProfileMapped = false;
            // The application names of the target environment, read only by the Application case
            // for an exact, case-sensitive match of the exported group name.
            var biztalkEnvironmentSettingManager = new BizTalkGroupSettings(environment);
            BizTalkApplicationCollection applications = biztalkEnvironmentSettingManager.GetBizTalkApplicationsList();
            var applicationsList = new uapApplicationList();
            applicationsList.AddRange(applications.Cast<BizTalkApplication>().Select(application => application.name));


            // Maps plugin names to the licence flags of the target environment. Lookups use the
            // exported plugin name as the key, so a name missing from this table throws
            // KeyNotFoundException before the try block.
            Dictionary<string, bool> monitoringViewKeys = new Dictionary<string, bool>()
            {
                {"MSMQ", environment.licensePolicy.canAccessMSMQMonitoring},
                {"AzureServiceBusQueue", environment.licensePolicy.canAccessAzureMonitoring},
                {"IBMMQ", environment.licensePolicy.canAccessIBMMQMonitoring},
                {"File", environment.licensePolicy.canAccessFileMonitoring},
                {"FTP", environment.licensePolicy.canAccessFTPMonitoring},
                {"SFTP", environment.licensePolicy.canAccessSFTPMonitoring},
                {"HostThrottling", environment.licensePolicy.canAccessThrottlingAnalyser}
            };

            var monitorGroupName = alarmMapping.groupName;
            ChoiceYesUnknownNotApplicable isGroupNameMapped = ChoiceYesUnknownNotApplicable.Unknown;

            // For the server-based group types, the exported name is looked up as a PropKey in the
            // matching list of the data mapping, ignoring case. The first hit's PropValue becomes
            // the target name. For example, an exported group "sql01" with the pair SQL01→SQLPROD
            // gives monitorGroupName SQLPROD and Yes. With no pair, the exported name is kept, the
            // result says No, and nothing is stored.
            switch (monitorGroupType)
            {
                case SupportedMonitorGroup.BizTalk:
                    List<NameValue> biztalkServers =
                       dataMapping.biztalkServerNames.Where(c => (c.PropKey.ToLower() == alarmMapping.groupName.ToLower())).ToList();
                    if (biztalkServers.Any())
                    {
                        monitorGroupName = biztalkServers.First().PropValue;
                        isGroupNameMapped = ChoiceYesUnknownNotApplicable.Yes;
                    }
                    else
                    {
                        isNameFound = false;
                        monitorGroupName = alarmMapping.groupName;
                        isGroupNameMapped = ChoiceYesUnknownNotApplicable.No;
                    }
                    break;
                case SupportedMonitorGroup.SQLServer:
                    List<NameValue> sqlServers =
                        dataMapping.sqlServerNames.Where(c => (c.PropKey.ToLower() == alarmMapping.groupName.ToLower())).ToList();
                    if (sqlServers.Any())
                    {
                        monitorGroupName = sqlServers.First().PropValue;
                        isGroupNameMapped = ChoiceYesUnknownNotApplicable.Yes;
                    }
                    else
                    {
                        isNameFound = false;
                        monitorGroupName = alarmMapping.groupName;
                        isGroupNameMapped = ChoiceYesUnknownNotApplicable.No;
                    }
                    break;
                // Servers needs no translation, so isNameFound stays true and the mapping is
                // stored under the exported name.
                case SupportedMonitorGroup.Servers:
                    isGroupNameMapped = ChoiceYesUnknownNotApplicable.NotApplicable;
                    break;
                case SupportedMonitorGroup.SqlServerInstance:
                    List<NameValue> sqlServerInstances =
                       dataMapping.sqlServerInstanceNames.Where(c => (c.PropKey.ToLower() == alarmMapping.groupName.ToLower())).ToList();
                    if (sqlServerInstances.Any())
                    {
                        monitorGroupName = sqlServerInstances.First().PropValue;
                        isGroupNameMapped = ChoiceYesUnknownNotApplicable.Yes;
                    }
                    else
                    {
                        isNameFound = false;
                        monitorGroupName = alarmMapping.groupName;
                        isGroupNameMapped = ChoiceYesUnknownNotApplicable.No;
                    }
                    break;
                // Topics groups skip the subscription check. Any other group name must match an
                // Azure subscription already registered for this environment; otherwise the
                // mapping is dropped and its config is cleared. A missing Azure licence blocks the
                // mapping in either case, and it sets isAzureScriptIteration so that the licence
                // message wins over the missing-subscription message.
                case SupportedMonitorGroup.AzureServices:
                    if (alarmMapping.groupName != Constants.TopicsGroupName)
                    {
                        if (!B360Database.AzureDb.IsDuplicateSubscription(alarmMapping.groupName, "", environment.id))
                        {
                            isNameFound = false;
                            alarmMapping.serializedMonitorConfig = "";
                        }

                    }
                    if (!environment.licensePolicy.canAccessAzureMonitoring)
                    {
                        isAzureScriptIteration = true;
                        isNameFound = false;
                    }
                    isGroupNameMapped = ChoiceYesUnknownNotApplicable.NotApplicable;
                    break;
                // Queue and file location mappings are stored only when the licence flag for their
                // plugin in monitoringViewKeys is true.
                case SupportedMonitorGroup.Queues:
                case SupportedMonitorGroup.FileLocation:
                    isNameFound = false;
                    isNameFound = monitoringViewKeys[alarmMapping.pluginName];
                    isGroupNameMapped = ChoiceYesUnknownNotApplicable.NotApplicable;
                    break;
                // The mapping is stored even when the application is missing. isAppAlreadyUpdated
                // only decides whether the result later reports Success or Failure.
                case SupportedMonitorGroup.Application:
                    isAppAlreadyUpdated = applicationsList.Any(alarmMapping.groupName.Equals);
                    isGroupNameMapped = ChoiceYesUnknownNotApplicable.NotApplicable;
                    break;


                // Within the BizTalk environment group, the plugin name chooses how the config is
                // rewritten. Plugin names not listed here keep the exported config and are stored
                // as they are.
                case SupportedMonitorGroup.BizTalkEnvironment:
                    switch (alarmMapping.pluginName)
                    {
                        case "HostInstances":
                        case "BizTalkServerAvailability":
                            // Each server pair is applied in turn as a case-insensitive regular
                            // expression over the whole config text, with PropKey used as the
                            // pattern without escaping. Because the pairs run in order over text
                            // that earlier pairs have already changed, the pairs A→B and B→C
                            // together turn A into C.
                            foreach (var biztalkserver in dataMapping.biztalkServerNames)
                            {
                                alarmMapping.serializedMonitorConfig = Regex.Replace(alarmMapping.serializedMonitorConfig, biztalkserver.PropKey, biztalkserver.PropValue, RegexOptions.IgnoreCase);
                            }
                            break;
                        case "Database Query":
                            {
                                foreach (var sqlserver in dataMapping.sqlServerInstanceNames)
                                {
                                    // Unlike the BizTalk server replacement above, this one is
                                    // case sensitive, because only ECMAScript is set. PropKey, an
                                    // instance name such as SQL01\INST, is matched literally.
                                    alarmMapping.serializedMonitorConfig = Regex.Replace(alarmMapping.serializedMonitorConfig, Regex.Escape(sqlserver.PropKey), sqlserver.PropValue, RegexOptions.ECMAScript);
                                }
                            }

                            break;
                        case "WebEndpoints":
                            {
                                double versionNumberForExport;
                                // A version string that does not parse leaves
                                // versionNumberForExport at 0, so no migration runs. For example,
                                // "1.0" is migrated, while "1.1", "2" and an empty string are not.
                                double.TryParse(exportVersion, out versionNumberForExport);
                                if (versionNumberForExport > 0 && versionNumberForExport < 1.1) //Checks for backward compatibility for the export made with lower version than 1.1
                                {
                                    alarmMapping.serializedMonitorConfig = MigrationHelper.ProcessWebEndPointConfiguration(alarmMapping.serializedMonitorConfig);
                                }
                                // When the config has no isEnabledForMonitoring element anywhere,
                                // it is deserialized, every endpoint is marked as enabled, and it
                                // is serialized again as XML. A config that has the element on any
                                // endpoint is left unchanged.
                                if (!alarmMapping.serializedMonitorConfig.Contains("<isEnabledForMonitoring>"))
                                {
                                    var webEndpointsObject = MonitorConfigSerializer.Deserialize<WebEndpoints>(alarmMapping.serializedMonitorConfig, PluginDataFormat.Xml);
                                    foreach (var webendpoint in webEndpointsObject)
                                    {
                                        webendpoint.isEnabledForMonitoring = true;
                                    }
                                    alarmMapping.serializedMonitorConfig = MonitorConfigSerializer.Serialize(webEndpointsObject, PluginDataFormat.Xml);
                                }
                            }

                            break;
                        // Stored only when both the licence flag and the user's access flag allow
                        // throttling analysis. The non-short-circuit & evaluates both sides.
                        case "HostThrottling":
                            isNameFound = false;
                            userAccessPolicy = environment.userAccessPolicy.canAccessThrottlingAnalyser;
                            isNameFound = (monitoringViewKeys[alarmMapping.pluginName]) & userAccessPolicy;
                            isGroupNameMapped = ChoiceYesUnknownNotApplicable.NotApplicable;
                            break;
                        case "Database Size":
                            {
                                var databaseSizeProperty =
                                    MonitorConfigSerializer.Deserialize<MonitoringDatabaseSizes>(
                                        alarmMapping.serializedMonitorConfig, PluginDataFormat.Xml);
                                //For updating the SQL instance names
                                foreach (
                                    var sqlserver in dataMapping.sqlServerInstanceNames)
                                {
                                    foreach (
                                        MonitoringDatabaseSize database in databaseSizeProperty)
                                    {
                                        // The lowered PropKey is compared ignoring case, so the
                                        // casing on either side does not matter. The outer loop
                                        // runs over the mappings and the inner loop over the
                                        // databases, so a renamed database can be renamed again by
                                        // a later pair: SQL01→SQL02 followed by SQL02→SQL03 leaves
                                        // SQL03.
                                        if (database.sqlInstanceName.Equals(sqlserver.PropKey.ToLowerInvariant(), StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            database.sqlInstanceName = sqlserver.PropValue;
                                        }

                                    }
                                }
                                // The config is always written back as XML after the loop, even
                                // when no instance name matched.
                                alarmMapping.serializedMonitorConfig =
                                    MonitorConfigSerializer.Serialize(databaseSizeProperty, PluginDataFormat.Xml);
                                break;
                            }
                        // A BizTalk Health Monitor mapping needs a BHM schedule in the target
                        // environment. Without one, nothing is stored and the result reports that
                        // the profiles could not be found.
                        case "BizTalkHealthMonitor":
                            {
                                BHMSchedule bhmSchedule = B360Database.BHMDb.GetBHMSchedule(environment);
                                isNameFound = bhmSchedule != null;
                                if (bhmSchedule != null)
                                {
                                    // Configs that contain MonitoringMessageBoxViewerReport are
                                    // converted by MigrationHelper. An empty string in return
                                    // means the config could not be converted, and the mapping is
                                    // dropped.
                                    if (alarmMapping.serializedMonitorConfig.Contains("MonitoringMessageBoxViewerReport"))
                                    {
                                        var updatedConfig = MigrationHelper.ProcessBHMMonitoringConfiguration(environment.id, alarmMapping.serializedMonitorConfig);
                                        if (updatedConfig != string.Empty)
                                        {
                                            alarmMapping.serializedMonitorConfig = updatedConfig;
                                        }
                                        else
                                        {
                                            isNameFound = false;
                                        }
                                        //Done to handle import of v10 export to v9version
                                    }
                                    else
                                    {
                                        List<string> scheduledProfiles = new List<string>();
                                        BHMProfileList profilesList = B360Database.BHMDb.GetBHMProfiles(environment.id);

                                        // scheduledProfiles holds the schedule's selected profile
                                        // IDs, lowered before parsing. A null or empty selection
                                        // leaves the list empty, which drops every profile below.
                                        if (!string.IsNullOrEmpty(bhmSchedule.selectedProfiles))
                                        {
                                            scheduledProfiles = JsonConvert.DeserializeObject<List<string>>(bhmSchedule.selectedProfiles.ToLower());
                                        }
                                        var filteredProfileList = new MonitoringBHMProfileCollection();
                                        MonitoringBHMProfileCollection monitoringProfileList =
                                            MonitorConfigSerializer.Deserialize
                                               <
                                                   MonitoringBHMProfileCollection>(alarmMapping.serializedMonitorConfig, PluginDataFormat.Xml);


                                        // Keeps only the environment profiles whose profileId
                                        // appears in the lowered schedule list. Contains is
                                        // case-sensitive, so a stored profileId matches only when
                                        // it is in lower case.
                                        var monitoringProfileFilteredList =
                                            profilesList.Where(profile => scheduledProfiles.Contains(profile.profileId)).Select(item => item).ToList();

                                        foreach (
                                            MonitoringMessageBoxViewerReport monitoringProfile in
                                                monitoringProfileList)
                                        {
                                            // Exported profiles are matched to the scheduled ones
                                            // by exact profile name, and each match takes the
                                            // target's profileId. Exported profiles without a
                                            // match are dropped.
                                            var currentProfile = monitoringProfileFilteredList.Find(configProfile => configProfile.profileName == monitoringProfile.profileName);

                                            if (currentProfile != null)
                                            {
                                                monitoringProfile.profileId = currentProfile.profileId;
                                                filteredProfileList.Add(monitoringProfile);
                                            }
                                        }

                                        // For example, three exported profiles with two matches
                                        // store a config holding those two, and isProfileMapped
                                        // becomes true, so the result is PartialSuccess. With zero
                                        // matches, nothing is stored.
                                        if (filteredProfileList.Count == 0)
                                        {
                                            isNameFound = false;
                                        }
                                        else
                                        {
                                            isProfileMapped = monitoringProfileList.Count != filteredProfileList.Count;
                                            alarmMapping.serializedMonitorConfig = MonitorConfigSerializer.Serialize(filteredProfileList, PluginDataFormat.Xml);
                                        }
                                    }
                                }
                            }
                            break;
                    }


                    break;
                // An unknown group type throws before the result is built, outside the try.
                default:
                    throw new ArgumentOutOfRangeException("monitorGroupType");
            }
            // groupName holds the translated name when a pair matched, and the exported name
            // otherwise.
            var importMappingResult = new ImportMappingResult
            {
                groupType = monitorGroupType,
                groupName = monitorGroupName,
                isGroupNameMapped = isGroupNameMapped,
                pluginName = alarmMapping.pluginName

            };

            try
            {
                if (isNameFound)
                {
                    bool isNewMapping;
                    // ManageAlertMonitorConfig receives the config as rewritten above. The import
                    // is audited only when this call returns true.
                    if(B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName, environment, alarm, monitorGroupType.ToString(), monitorGroupName, alarmMapping.pluginName, alarmMapping.serializedMonitorConfig, out isNewMapping))
                    {
                        AuditHelper auditManager = new AuditHelper(environment);

                        // The audit records the config as JSON converted from its XML. A config
                        // that is not well-formed XML throws here, and the result turns into
                        // Failure even though the store call has already returned true.
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(alarmMapping.serializedMonitorConfig);
                        string jsonMonitorObject = JsonConvert.SerializeXmlNode(xmlDoc);

                        auditManager.AuditMappingArtifactsActivities(alarm.alarmId, monitorGroupName, monitorGroupType.ToString(), alarmMapping.pluginName, jsonMonitorObject, RenreTroAuditOperation.Import, "");
                    }
                   

                    // The statuses are set by successive ifs, so a later block can overwrite an
                    // earlier one. A BizTalkHealthMonitor mapping first gets Success here and is
                    // then set again by the block below.
                    if (monitorGroupType == SupportedMonitorGroup.FileLocation ||
                        monitorGroupType == SupportedMonitorGroup.Queues || monitorGroupType == SupportedMonitorGroup.AzureServices || monitorGroupType == SupportedMonitorGroup.BizTalk || monitorGroupType == SupportedMonitorGroup.SQLServer
                        || monitorGroupType == SupportedMonitorGroup.SQLServer || monitorGroupType == SupportedMonitorGroup.BizTalkEnvironment || monitorGroupType == SupportedMonitorGroup.SqlServerInstance)
                    {
                        importMappingResult.importStatus = ImportStatus.Success;
                        importMappingResult.exceptionDetail = string.Empty;
                        importMappingResult.isAnyMappingException = false;
                    }
                    // An Application mapping has already been stored at this point; a missing
                    // application only changes the reported status to Failure.
                    if (monitorGroupType == SupportedMonitorGroup.Application)
                    {
                        if (isAppAlreadyUpdated)
                        {
                            importMappingResult.importStatus = ImportStatus.Success;
                            importMappingResult.exceptionDetail = string.Empty;
                            importMappingResult.isAnyMappingException = false;
                        }
                        else
                        {
                            importMappingResult.importStatus = ImportStatus.Failure;
                            importMappingResult.exceptionDetail = $"{alarmMapping.groupName} application is not available in the Environment";
                            importMappingResult.isAnyMappingException = true;
                        }
                    }
                    if (monitorGroupType == SupportedMonitorGroup.BizTalkEnvironment && alarmMapping.pluginName == "BizTalkHealthMonitor")
                    {
                        if (isProfileMapped)
                        {
                            importMappingResult.importStatus = ImportStatus.PartialSuccess;
                            importMappingResult.exceptionDetail = string.Empty;
                            importMappingResult.isAnyMappingException = false;
                        }
                        else
                        {
                            importMappingResult.importStatus = ImportStatus.Success;
                            importMappingResult.exceptionDetail = string.Empty;
                            importMappingResult.isAnyMappingException = false;
                        }
                    }
                }
                else
                {
                    // The failure checks run in a fixed order, and the first one that matches sets
                    // the message. User access comes first. Next, any plugin name defined in
                    // PluginNameList, matched case-sensitively, gets the licence message. The
                    // group-specific reasons follow.
                    if (!userAccessPolicy)
                    {
                        importMappingResult.importStatus = ImportStatus.Failure;
                        importMappingResult.exceptionDetail = "This Feature is not enabled in the Environment";
                        importMappingResult.isAnyMappingException = true;
                    }

                    else if (Enum.IsDefined(typeof(PluginNameList), alarmMapping.pluginName))
                    {
                        importMappingResult.importStatus = ImportStatus.Failure;
                        importMappingResult.exceptionDetail =
                            "Your Licensing Tier does not support the feature you are trying to access!";
                        importMappingResult.isAnyMappingException = true;
                    }
                    else if (monitorGroupType == SupportedMonitorGroup.Servers)
                    {
                        if (!isNameFound)
                        {
                            importMappingResult.importStatus = ImportStatus.Failure;
                            importMappingResult.exceptionDetail = string.Format("{0} cannot be configured in Multiple Places.It is already mapped for the alarm " + alarmName, alarmMapping.pluginName);
                            importMappingResult.isAnyMappingException = true;
                        }
                    }
                    else if (monitorGroupType == SupportedMonitorGroup.AzureServices)
                    {
                        // The licence check comes before the subscription check, so an unlicensed
                        // environment never gets the missing-subscription message.
                        if (isAzureScriptIteration)
                        {
                            importMappingResult.importStatus = ImportStatus.Failure;
                            importMappingResult.exceptionDetail =
                                "Your Licensing Tier does not support the feature you are trying to access!";
                            importMappingResult.isAnyMappingException = true;
                        }
                        else if (!isNameFound)
                        {
                            importMappingResult.importStatus = ImportStatus.Failure;
                            importMappingResult.exceptionDetail = "Relevant azure subscription not found, hence not imported!";
                            importMappingResult.isAnyMappingException = true;
                        }
                    }
                    else if (monitorGroupType == SupportedMonitorGroup.SQLServer)
                    {
                        if (!isNameFound)
                        {
                            importMappingResult.importStatus = ImportStatus.Failure;
                            importMappingResult.exceptionDetail = string.Format("The SQL Server name {0} is not configured for monitoring. Hence, {1} is not mapped for the alarm", monitorGroupName, alarmMapping.pluginName);
                            importMappingResult.isAnyMappingException = true;
                        }
                    }
                    else if (monitorGroupType == SupportedMonitorGroup.BizTalkEnvironment && alarmMapping.pluginName == "BizTalkHealthMonitor")
                    {
                        if (!isNameFound)
                        {

                            importMappingResult.importStatus = ImportStatus.Failure;
                            importMappingResult.exceptionDetail = "Could not find the profiles in the selected environment schedule.";
                            importMappingResult.isAnyMappingException = true;

                        }
                    }

                }
            }
            catch (Exception exception)
            {
                // Any exception from storing, auditing or setting the status becomes a Failure
                // that carries only the exception message.
                importMappingResult.importStatus = ImportStatus.Failure;
                importMappingResult.exceptionDetail = exception.Message;
                importMappingResult.isAnyMappingException = true;

            }

           
            return importMappingResult;
        }

        /// <summary>
        /// Returns a fresh, empty temporary folder for export files under Download\ExportResults in
        /// the application folder. The matching zip path and a download URL come back through the
        /// out parameters.
        /// </summary>
        private static string CreateDirectory(string folderName, out string zipFilePath, out string downloadUrl)
        {
            string currentDomainFolder = HttpRuntime.AppDomainAppPath;

            string tempDirectory = currentDomainFolder + "\\Download\\ExportResults\\" + folderName + "\\";
            zipFilePath = currentDomainFolder + "\\Download\\ExportResults\\" + folderName + ".zip";

            // An existing folder or zip with the same name is deleted first, the folder
            // recursively, so reusing a folderName discards that earlier export output.
            if (Directory.Exists(tempDirectory))
            {
                Directory.Delete(tempDirectory, true);
            }

            if (File.Exists(zipFilePath))
            {
                File.Delete(zipFilePath);
            }

            Directory.CreateDirectory(tempDirectory);

            // Stays empty when the call does not run inside a WCF web operation.
            downloadUrl = string.Empty;

            // To get Download URL
            if (WebOperationContext.Current != null)
            {
                // The service path is cut from the request's base URI to get the site root.
                // Download/ExportResults/<folderName>.zip is then appended, which mirrors the
                // relative part of zipFilePath.
                string restUrl = WebOperationContext.Current.IncomingRequest.UriTemplateMatch.BaseUri.AbsoluteUri;
                restUrl = restUrl.Replace("Services.REST/EnvironmentMgmtService.svc", "");
                downloadUrl = string.Format("{0}Download/ExportResults/{1}.zip", restUrl, folderName);
            }

            return tempDirectory;
        }


        /// <summary>
        /// Collects, for the named alarm, every schedule of the environment together with its
        /// mapped schedule entity and process monitor task. Returns an empty list when no schedule
        /// matches.
        /// </summary>
        private static ProcessMonitorScheduleList GetProcessMonitorScheduleList(BizTalkEnvironmentSetting environment, string alarmName)
        {
            ProcessMonitorScheduleList processMonitorScheduleList = new ProcessMonitorScheduleList();
            // Alarm names are compared after ToUpper, so the match ignores case. environment.id
            // must be a GUID string; otherwise the Guid constructor throws FormatException.
            List<ScheduleBasicInfo> scheduleBasicInfo = B360Database.SchedulerDb.GetScheduleBasicInfoList(new Guid(environment.id)).Where(c => c.alarmName.ToUpper() == alarmName.ToUpper()).ToList(); ;

            if (scheduleBasicInfo.Any())
            {
                foreach (var schedule in scheduleBasicInfo)
                {

                    // For each match, the schedule data and the process monitor task are loaded
                    // separately, the task by the schedule data's id, and both are mapped into
                    // entities.
                    ScheduleData scheduleData = B360Database.SchedulerDb.GetScheduleData(schedule.scheduleId);
                    Schedule scheduleEntity = SchedulerMapper.MapScheduleData(scheduleData);
                    ProcessMonitorTask processMonitorTask =
                        SchedulerMapper.MapProcessMonitorTaskData(B360Database.SchedulerDb.GetProcessMonitorTask(scheduleData.id));
                    // Each entry carries the alarmName argument rather than the stored name, so
                    // its casing follows the caller.
                    ProcessMonitorSchedule processMonitorSchedule = new ProcessMonitorSchedule()
                    {
                        task = processMonitorTask,
                        schedule = scheduleEntity,
                        alarmName = alarmName

                    };
                    processMonitorScheduleList.Add(processMonitorSchedule);
                }
            }


            return processMonitorScheduleList;
        }

        #endregion
    }
}
