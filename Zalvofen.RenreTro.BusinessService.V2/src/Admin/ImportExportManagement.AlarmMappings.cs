/*
 * Imports exported alarm monitor mappings and process monitor schedules into a target environment,
 * and supports export by preparing a working folder and reading schedules tied to an alarm.
 * InsertAlarmMapping rewrites an exported mapping's group name or serialized config using the
 * environment's data mappings and license flags. When the mapping is accepted, it saves it through
 * the monitoring database and writes an audit entry; otherwise it returns a result whose status
 * and message explain why it was skipped. GetProcessMonitorScheduleList and
 * GetDataMonitorScheduleList collect the schedules whose alarm name matches case-insensitively,
 * loading each one's schedule data and task. InsertProcessMonitorSchedule re-resolves every
 * monitored port's URL against the target environment's ports before inserting. CreateDirectory
 * clears any earlier export folder and zip of the same name and, inside a WCF web request, builds
 * the zip's download URL.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel.Web;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.V2.Scheduler;
using Newtonsoft.Json;

namespace Zalvofen.RenreTro.BusinessService.V2.Admin
{
    partial class ImportExportManagement
    {
        /// <summary>
        /// InsertAlarmMapping,method used for the AlarmMapping  
        /// </summary>
        private static ImportMappingResult InsertAlarmMapping(string domainName, string userName, BizTalkEnvironmentSetting environment, UserAlarm alarm
         , SupportedMonitorGroup monitorGroupType, MappingSection alarmMapping, EnvironmentDataMapping dataMapping, string exportVersion)
        {
            // Starts true; any case below that clears it skips the database save, and the else-if
            // chain after the save picks the message that explains why.
            bool isMapped = true;
            bool isAzureNotLicenced = false;
            // Starts true despite its name and becomes false only in the HostThrottling case when
            // the user access policy denies throttling; a false value selects the "not enabled"
            // message ahead of every other reason.
            bool isThrottlingNotLicenced = true;
            string anotherAlarmName = string.Empty;
            // Plugins whose failure to map is reported as a licensing-tier message rather than a
            // mapping message.
            var restrictedAlarmMapping = new StringList() { "MSMQ", "AzureServiceBusQueue", "IBMMQ", "File", "FTP", "SFTP"};

            // Maps plugin names to the environment's license flags. The Queues/FileLocations and
            // HostThrottling cases index it directly, so any other plugin name there throws
            // KeyNotFoundException before the try block, and the exception reaches the caller.
            var licenseMappings = new Dictionary<string, bool>
                                  {
                                      {"MSMQ", environment.licensePolicy.canAccessMSMQMonitoring},
                                      {"AzureServiceBusQueue", environment.licensePolicy.canAccessAzureMonitoring},
                                      {"IBMMQ", environment.licensePolicy.canAccessIBMMQMonitoring},
                                      {"File", environment.licensePolicy.canAccessFileMonitoring},
                                      {"FTP", environment.licensePolicy.canAccessFTPMonitoring},
                                      {"SFTP", environment.licensePolicy.canAccessSFTPMonitoring},
                                      { "HostThrottling", environment.licensePolicy.canAccessThrottlingAnalyser}
                                    
                                  };

            // The exported group name is kept unless a case below finds a mapping for it.
            string mappedGroupName = alarmMapping.groupName;
            ChoiceYesUnknownNotApplicable groupNamemappingStatus = ChoiceYesUnknownNotApplicable.NotApplicable;

            switch (monitorGroupType)
            {
                case SupportedMonitorGroup.BizTalkServers:
                    // Case-insensitive match on PropKey, with the first match's PropValue used as
                    // the new group name. For example, a mapping SRV01 -> SRV02 saves the alarm
                    // for SRV02. With no match the original name is kept, the status stays
                    // NotApplicable and the save still goes ahead.
                    var bizTalkApplication = dataMapping.biztalkServerNames.Where(c => c.PropKey.ToLower() == alarmMapping.groupName.ToLower()).ToList();
                    if (bizTalkApplication.Any())
                    {
                        mappedGroupName = bizTalkApplication.First().PropValue;
                        groupNamemappingStatus = ChoiceYesUnknownNotApplicable.Yes;
                    }
                    break;
                case SupportedMonitorGroup.SQLServers:
                    // Unlike BizTalk servers, a SQL Server with no mapping blocks the import, and
                    // the SQL Server message reports the exported name.
                    var sqlBgInstances = dataMapping.sqlServerNames.Where(c => c.PropKey.ToLower() == alarmMapping.groupName.ToLower()).ToList();
                    if (sqlBgInstances.Any())
                    {
                        mappedGroupName = sqlBgInstances.First().PropValue;
                        groupNamemappingStatus = ChoiceYesUnknownNotApplicable.Yes;
                    }
                    else
                    {
                        isMapped = false;
                        mappedGroupName = alarmMapping.groupName;
                        groupNamemappingStatus = ChoiceYesUnknownNotApplicable.No;
                    }
                    break;
                case SupportedMonitorGroup.BizTalkPortFilter:
                    // Only one alarm per port filter plugin is allowed in an environment: if any
                    // alarm is already configured for this plugin, the import is blocked and that
                    // alarm's name goes into the message.
                    var filterPort = Managers.B360Database.MonitoringDb.GetConfiguredAlarmsForMonitor(environment.id, alarmMapping.pluginName).FirstOrDefault();
                    
                    if (filterPort != null)
                    {
                        isMapped = false;
                        anotherAlarmName = filterPort.alarmName;
                    }

                    groupNamemappingStatus = ChoiceYesUnknownNotApplicable.Remarks;

                    break;
                case SupportedMonitorGroup.SQLServerInstances:
                    // Same lookup as for BizTalk servers; an unmatched instance keeps its exported
                    // name and is still saved.
                    var sqlJob = dataMapping.sqlServerInstanceNames.Where(c => c.PropKey.ToLower() == alarmMapping.groupName.ToLower()).ToList();
                    if (sqlJob.Any())
                    {
                        mappedGroupName = sqlJob.First().PropValue;
                        groupNamemappingStatus = ChoiceYesUnknownNotApplicable.Yes;
                    }
                    break;
                case SupportedMonitorGroup.AzureResource:
                    // The group name is checked as an Azure subscription of this environment; a
                    // false result blocks the import and blanks the config.
                    var isDuplicate = Managers.B360Database.AzureDb.IsDuplicateSubscription(alarmMapping.groupName, "", environment.id);
                    if (!isDuplicate)
                    {
                        isMapped = false;
                        alarmMapping.serializedMonitorConfig = "";
                    }
                    // Checked after the subscription, so both can clear isMapped; when both apply,
                    // the licensing message wins in the reporting below.
                    if (!environment.licensePolicy.canAccessAzureMonitoring)
                    {
                        isAzureNotLicenced = true;
                        isMapped = false;
                    }
                    groupNamemappingStatus = ChoiceYesUnknownNotApplicable.Remarks;
                    break;
                case SupportedMonitorGroup.Queues:
                case SupportedMonitorGroup.FileLocations:
                    // The false assignment is overwritten at once: the mapping proceeds only if
                    // the license flag for this plugin is true.
                    isMapped = false;
                    isMapped = licenseMappings[alarmMapping.pluginName];
                    groupNamemappingStatus = ChoiceYesUnknownNotApplicable.Remarks;
                    break;
                // Additional perfmon mappings are saved as exported, with only the status marked
                // Remarks.
                case SupportedMonitorGroup.BizTalkAdditionalPerfmon:
                    groupNamemappingStatus = ChoiceYesUnknownNotApplicable.Remarks;
                    break;
                case SupportedMonitorGroup.Plugins:

                    switch (alarmMapping.pluginName)
                    {
                        // Each exported server name is used as a pattern, and every
                        // case-insensitive match in the config is replaced by the mapped name.
                        // Replacements run in the order of biztalkServerNames, so a later key can
                        // match text that an earlier value inserted.
                        case "HostInstances":
                        case "BizTalkServerAvailability":
                            foreach (var server in dataMapping.biztalkServerNames)
                            {
                                {
                                    alarmMapping.serializedMonitorConfig = Regex.Replace(alarmMapping.serializedMonitorConfig, server.PropKey, server.PropValue,
                                                                     RegexOptions.IgnoreCase);
                                }
                            }
                            break;
                        case "Database Query":
                            foreach (var instancename in dataMapping.sqlServerInstanceNames)
                            {
                                {
                                    // The instance name is escaped, so it matches literally;
                                    // ECMAScript mode without IgnoreCase makes the match
                                    // case-sensitive.
                                    alarmMapping.serializedMonitorConfig = Regex.Replace(alarmMapping.serializedMonitorConfig, Regex.Escape(instancename.PropKey), instancename.PropValue,
                                                                     RegexOptions.ECMAScript);
                                }
                            }
                            break;
                        case "WebEndpoints":
                            //exportVersion - 1.1 and above is not to be modified done this for backward compatibility
                            double _exportVersion = 0;
                            // An empty or unparsable version leaves 0, so no migration runs. For
                            // example, "1.0" gives 1.0 < 1.1 and the config is migrated, while
                            // "1.1" or "2" is left unchanged.
                            double.TryParse(exportVersion,out _exportVersion);
                            if (_exportVersion > 0)
                            {
                                var isImportedFileHasInvalidFormat = _exportVersion < 1.1;
                                if (isImportedFileHasInvalidFormat)
                                    alarmMapping.serializedMonitorConfig = MigrationHelper.ProcessWebEndPointConfiguration(alarmMapping.serializedMonitorConfig);
                            }
                            break;
                        case "HostThrottling":
                           // Needs both the environment's throttling license and the user access
                           // policy. The user access flag is kept in isThrottlingNotLicenced, so
                           // when it is false the "not enabled" message is chosen below.
                           isMapped = false;
                            //Throttling 
                            isThrottlingNotLicenced = environment.userAccessPolicy.canAccessThrottlingAnalyser;
                            isMapped = licenseMappings[alarmMapping.pluginName] && isThrottlingNotLicenced; ;
                            groupNamemappingStatus = ChoiceYesUnknownNotApplicable.Remarks;
                            break;
                    }
                    break;
                default:
                    // Unknown group types throw here, outside the try block, before any result
                    // exists.
                    throw new ArgumentOutOfRangeException("monitorGroupType");
            }
            // Built before the save so that every outcome, including a caught exception, reports
            // the mapped group name and plugin.
            var result = new ImportMappingResult()
            {
                groupType = monitorGroupType,
                groupName = mappedGroupName,
                isGroupNameMapped = groupNamemappingStatus,
                pluginName = alarmMapping.pluginName
            };

            try
            {

                if (isMapped)
                {
                    bool isProcessMonitorTask = false;
                    // Saves the mapping for the alarm. The returned flag only decides whether an
                    // audit entry is written; success is reported either way.
                    var isUpdate = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.MonitoringDb.ManageAlertMonitorConfig(domainName, userName,
                                                                environment, alarm, monitorGroupType.ToString(),
                                                                mappedGroupName, alarmMapping.pluginName,
                                                                alarmMapping.serializedMonitorConfig, out isProcessMonitorTask);
                    if (isUpdate)
                    {
                        var auditHelper = new AuditHelper(environment);
                        var xmlDocument = new XmlDocument();
                        // With no resolver, LoadXml does not fetch external DTDs or entities
                        // referenced by the imported config.
                        xmlDocument.XmlResolver = null;
                        xmlDocument.LoadXml(alarmMapping.serializedMonitorConfig);
                        // The config is audited as JSON. If it is not well-formed XML, LoadXml
                        // throws and the catch reports an exception even though the save above has
                        // already run.
                        var data = JsonConvert.SerializeXmlNode(xmlDocument);
                        auditHelper.AuditMappingArtifactsActivities(alarm.alarmId, mappedGroupName,
                                                     monitorGroupType.ToString(), alarmMapping.pluginName, data, RenreTroAuditOperation.MappingArtifacts, string.Empty);
                    }
                    result.importStatus = ImportStatus.Success;
                    result.exceptionDetail = string.Empty;
                    result.isAnyMappingException = false;

                }
                else if (!isThrottlingNotLicenced)
                {
                    result.importStatus = ImportStatus.Exception;
                    result.exceptionDetail = "This Feature is not enabled in the Environment";
                    result.isAnyMappingException = true;
                }
                else if (restrictedAlarmMapping.Contains(alarmMapping.pluginName))
                {

                    result.importStatus = ImportStatus.Exception;
                    result.exceptionDetail =
                        "Your Licensing Tier does not support the feature you are trying to access!";

                    result.isAnyMappingException = true;
                }
                else if (monitorGroupType == SupportedMonitorGroup.BizTalkPortFilter)
                {
                    if (!isMapped)
                    {
                        result.importStatus = ImportStatus.Exception;
                        result.exceptionDetail = string.Format("{0} cannot be configured in Multiple Places.It is already mapped for the alarm {1}", alarmMapping.pluginName, anotherAlarmName);
                        result.isAnyMappingException = true;
                    }
                }
                else if (monitorGroupType == SupportedMonitorGroup.AzureResource)
                {
                    // The licensing message takes precedence over the missing subscription
                    // message.
                    if (isAzureNotLicenced)
                    {
                        result.importStatus = ImportStatus.Exception;
                        result.exceptionDetail = "Your Licensing Tier does not support the feature you are trying to access!";
                        result.isAnyMappingException = true;
                    }
                    else if (!isMapped)
                    {
                        result.importStatus = ImportStatus.Exception;
                        result.exceptionDetail = "Relevant azure subscription not found, hence not imported!";
                        result.isAnyMappingException = true;
                    }
                    
                }
                else if (monitorGroupType == SupportedMonitorGroup.SQLServers)
                {

                    if (!isMapped)
                    {
                        result.importStatus = ImportStatus.Exception;
                        result.exceptionDetail = String.Format("The SQL Server name {0} is not configured for monitoring. Hence, {1} is not mapped for the alarm", mappedGroupName, alarmMapping.pluginName);
                        result.isAnyMappingException = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the save or the audit is returned in the result instead of being
                // thrown, so other mappings can still be imported.
                result.importStatus = ImportStatus.Exception;
                result.exceptionDetail = ex.Message;
                result.isAnyMappingException = true;
            }

            return result;
        }
        /// <summary>
        /// CreateDirectory,method used for creatingnew directory
        /// </summary>
        private static string CreateDirectory(string folderName, out string zipFilePath, out string downloadUrl)
        {

            // The paths sit under the application root at Download\ExportResults, with one folder
            // and one zip per folderName.
            string appPath = HttpRuntime.AppDomainAppPath;
            string directoryPath = string.Format("{0}\\Download\\ExportResults\\{1}\\", appPath, folderName);
            zipFilePath = string.Format("{0}\\Download\\ExportResults\\{1}.zip", appPath, folderName);
            // Any earlier folder (deleted recursively) and zip with the same name are removed, so
            // each export starts empty and overwrites a previous one.
            if (Directory.Exists(directoryPath))
            {
                Directory.Delete(directoryPath, true);

            }
            if (File.Exists(zipFilePath))
            {
                File.Delete(zipFilePath);
            }
            Directory.CreateDirectory(directoryPath);
            // Stays empty outside a WCF web operation, for example when called from a background
            // job.
            downloadUrl = string.Empty;
            if (WebOperationContext.Current != null)
            {

                string serviceUrl = WebOperationContext.Current.IncomingRequest.UriTemplateMatch.BaseUri.AbsoluteUri;
                // Strips the service path from the request's base URI to get the site root. For
                // folder X, the link then ends in Download/ExportResults/X.zip.
                serviceUrl = serviceUrl.Replace("Services.REST/EnvironmentMgmtService.svc", "");
                downloadUrl = string.Format("{0}Download/ExportResults/{1}.zip", serviceUrl, folderName);
               
            }
            return directoryPath;
        }

        /// <summary>
        /// GetProcessMonitorScheduleList ,metho used for geting ProcessMonitorScheduleList
        /// </summary>
        private static ProcessMonitorScheduleList GetProcessMonitorScheduleList(BizTalkEnvironmentSetting environment, string alarmName)
        {
            ProcessMonitorScheduleList list = new ProcessMonitorScheduleList();
            // environment.id must be a GUID string; otherwise the Guid constructor throws
            // FormatException.
            ScheduleBasicInfoList schedules = Managers.Database.SchedulerDb.GetScheduleBasicInfoList(new Guid(environment.id));
            // Alarm names are compared case-insensitively; with no match, an empty list is
            // returned.
            var filteredSchedule = schedules.Where(c => c.alarmName.ToUpper() == alarmName.ToUpper()).ToList();
            if (filteredSchedule.Any())
            {
                foreach (var schedule in filteredSchedule)
                {
                    // Each matched schedule costs three database reads: its basic data, its
                    // process monitor task, and the mapping of both into entities.
                    var scheduleData = Managers.Database.SchedulerDb.GetScheduleData(schedule.scheduleId);
                    var result = SchedulerMapper.MapScheduleData(scheduleData);
                    var taskData = Managers.Database.SchedulerDb.GetProcessMonitorTask(scheduleData.id);
                    var monitorTask = SchedulerMapper.MapProcessMonitorTaskData(taskData);
                    var processMonitorSchedule = new ProcessMonitorSchedule()
                                                    {
                                                        task = monitorTask,
                                                        schedule = result,
                                                        alarmName = alarmName
                                                    };
                    list.Add(processMonitorSchedule);
                }
            }

            return list;
        }

        /// <summary>
        /// InsertProcessMonitorSchedule,method used for Processmonitorscheduling
        /// </summary>
        private static ImportProcessMonitorResult InsertProcessMonitorSchedule(
            BizTalkEnvironmentSetting environment,
            ProcessMonitorSchedule pms,
            ReceivePortCollection receivePortssInEnvironment,
            ReceiveLocationCollection receiveLocationsInEnvironment,
            SendPortCollection sendPortsInEnvironment,
            string alarmName)
        {
            {
                var result = new ImportProcessMonitorResult();
                try
                {

                    string currentUser = IdentityHelper.GetExecutingUser();
                    string domain = IdentityHelper.GetDomainName(currentUser);

                    string user = IdentityHelper.GetUserName(currentUser);
                    string userName = string.Format(@"{0}\{1}", domain, user);
                    var scheduleEntity = pms.schedule;
                    result.processMonitorName = scheduleEntity.scheduleName;
                    var task = pms.task;
                    var scheduleData = SchedulerMapper.MapSchedule(scheduleEntity, environment.id);
                    var taskData = SchedulerMapper.MapProcesssMonitorTask(task, alarmName, environment.id);
                    // Every monitored port must be resolved in the target environment. The first
                    // failure returns at once and nothing is inserted.
                    for (int i = 0; i < task.monitoringPorts.Count; i++)
                    {
                        var port = task.monitoringPorts[i];
                        if (port.portType == ProcessMonitorPortType.ReceivePort)
                        {
                            bool isPortExist = false;
                            // A receive port counts as found only when it has exactly one receive
                            // location; that location's address becomes the port URL. Ports with
                            // zero or several locations fail the import.
                            foreach (var rp in receivePortssInEnvironment)
                            {
                                if (rp.name.ToUpper() == port.portName.ToUpper())
                                {
                                    if (rp.receiveLocations != null)
                                    {
                                        if (rp.receiveLocations.Count == 1)
                                        {
                                            isPortExist = true;
                                            task.monitoringPorts[i].portUrl = rp.receiveLocations[0].address;
                                        }
                                    }
                                }
                            }
                            if (!isPortExist)
                            {
                                result.importStatus = ImportStatus.Exception;
                                result.exceptionDetail = String.Format("Currently we are not supporting Receive ports that contains either multiple receive locations or no receive locations for export/import. Hence this import failed",port.portName);
                                result.isAnyException = true;
                                return result;
                            }
                        }
                        else if (port.portType == ProcessMonitorPortType.SendPort)
                        {
                            // Send ports match by name case-insensitively, and the first match's
                            // primary transport address becomes the port URL.
                            var sendPortExist = sendPortsInEnvironment.Where(c => c.name.ToUpper() == port.portName.ToUpper()).ToList();
                            if (!sendPortExist.Any())
                            {
                                result.importStatus = ImportStatus.Exception;
                                result.exceptionDetail = String.Format("Send Port ({0}) present in the import file is not present in the environment.", port.portName);
                                result.isAnyException = true;
                                return result;
                            }
                            task.monitoringPorts[i].portUrl = sendPortExist.First().primaryTransport.address;
                        }
                    }

                    // Reached only after every port has resolved, so the schedule and its task are
                    // inserted together.
                    Managers.Database.SchedulerDb.InsertData(userName, scheduleData, taskData);
                    

                    result.importStatus = ImportStatus.Success;
                    result.exceptionDetail = string.Empty;
                    result.isAnyException = false;
                }
                catch (Exception ex)
                {
                    // Any exception is returned in the result with its message, so the caller can
                    // continue with other schedules.
                    result.importStatus = ImportStatus.Exception;
                    result.exceptionDetail = ex.Message;
                    result.isAnyException = true;
                }
                return result;
            }
        }

        /// <summary>
        /// GetDataMonitorScheduleList ,method used for getting DataMonitorScheduleList
        /// </summary>
        private static DataMonitorScheduleList GetDataMonitorScheduleList(BizTalkEnvironmentSetting environment, string alarmName, DataMonitorQueryType queryType)
        {
            DataMonitorScheduleList list = new DataMonitorScheduleList();
            // Same as GetProcessMonitorScheduleList, except that the database narrows the
            // schedules to the given query type and data monitor tasks are loaded.
            ScheduleBasicInfoList schedules = Managers.Database.SchedulerDb.GetScheduleBasicInfoList(new Guid(environment.id), queryType);
            var filteredSchedule = schedules.Where(c => c.alarmName.ToUpper() == alarmName.ToUpper()).ToList();
            if (filteredSchedule.Any())
            {
                foreach (var schedule in filteredSchedule)
                {
                    var scheduleData = Managers.Database.SchedulerDb.GetScheduleData(schedule.scheduleId);
                    var result = SchedulerMapper.MapScheduleData(scheduleData);
                    var taskData = Managers.Database.SchedulerDb.GetDataMonitorTask(scheduleData.id);
                    var monitorTask = SchedulerMapper.MapDataMonitorTaskData(taskData);
                    var dataMonitorSchedule = new DataMonitorSchedule()
                    {
                        task = monitorTask,
                        schedule = result,
                        alarmName = alarmName
                    };
                    list.Add(dataMonitorSchedule);
                }
            }

            return list;
        }
    }
}
