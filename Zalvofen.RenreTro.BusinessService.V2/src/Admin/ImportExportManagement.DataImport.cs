/*
 * Imports an exported bundle of monitoring configuration into one target environment. Each
 * exported alarm gets its email template resolved by name and is then created, deleted and
 * recreated, or skipped, depending on whether an alarm of that name exists and on its overwrite
 * option. For alarms that are created, it inserts the alarm's mappings for each monitor group, its
 * process monitors and its data monitors, and sets the alarm's status from their error flags.
 * Receive ports, receive locations and send ports are fetched once before the loop and shared by
 * every process monitor insert. After all alarms, the other configuration kinds are imported and
 * everything is returned in one ImportDataResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SELVETRO.Common.Azure.Models;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;

namespace Zalvofen.RenreTro.BusinessService.V2.Admin
{
    partial class ImportExportManagement
    {
        /// <summary>
        /// Returns per-alarm outcomes plus the results of the other configuration imports; an alarm
        /// failure is recorded in its result entry and the loop moves on to the next alarm.
        /// </summary>
        internal static ImportDataResult ImportExportedData(EnvironmentDataMapping dataMapping, ExportData exportData, BizTalkEnvironmentSetting environment)
        {
            // The executing user is resolved once, and its domain and user name are passed to
            // every create call below.
            var executingUser = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(executingUser);
            string userName = IdentityHelper.GetUserName(executingUser);

            // Ports and locations are loaded once with the same arguments rather than per alarm,
            // and are handed to every InsertProcessMonitorSchedule call as lookup data.
            BizTalkMgmtDb mgmtRepository = new BizTalkMgmtDb(environment);
            ReceiveLocationCollection receiveLocations = mgmtRepository.SearchReceiveLocations(null, null, null, null, null, null, null, 1000, null);
            SendPortCollection sendPorts = mgmtRepository.SearchSendPorts(null, null, null, null, null, null, 1000, null);
            ReceivePortCollection receivePorts = mgmtRepository.SearchReceivePorts(null, null, null, 1000, null);

            // Gets one entry per exported alarm, including alarms that were skipped or failed.
            ImportAlarmResultList importAlarmResult = new ImportAlarmResultList();

            foreach (var alarmConfiguration in exportData.alarmConfigurations)
            {
                var alarm = alarmConfiguration.alarm;

                // Both template lookups are read again on every pass of the loop.
                var emailTemplates = B360Database.AdminDb.GetEmailTemplates();
                var defaultEmailTemplate = B360Database.AdminDb.GetDefaultEmailTemplate();

                //To set email template id of the alarm

                if (alarm.emailTemplateId > 0 && emailTemplates.Count > 0)
                {
                    // The match ignores case and surrounding spaces, so " Ops Alert " in the
                    // export matches "ops alert" in the target. This branch runs only when the
                    // exported id is positive and the target has at least one template.
                    if (alarm.emailTemplateName != null && emailTemplates.Any(emailTemplate => emailTemplate.templateName.ToLower().Trim() == alarm.emailTemplateName.ToLower().Trim()))
                    {
                        // Uses the same predicate as the Any check above, so a template is found
                        // here whenever that check passed.
                        EmailTemplate emailTemplate = emailTemplates.FirstOrDefault(template => template.templateName.ToLower().Trim() == alarm.emailTemplateName.ToLower().Trim());
                        if (emailTemplate != null)
                        {
                            alarm.emailTemplateId = emailTemplate.id;
                        }
                    }
                    else
                    {
                        // No template has the exported name, so the target's default is used if it
                        // has a positive id; otherwise the exported id is left as it is.
                        if (defaultEmailTemplate != null && defaultEmailTemplate.id > 0)
                        {
                            alarm.emailTemplateId = defaultEmailTemplate.id;
                        }
                    }
                }

                // importStatus is left unset here and is decided later by whichever path the alarm
                // takes.
                ImportAlarmResult result = new ImportAlarmResult
                {
                    alarmName = alarm.name
                };

                // Existence is checked by alarm name within this environment's id.
                var isAlarmExits = B360Database.MonitoringDb.IsAlarmExists(alarm.name, environment.id);
                if (!isAlarmExits)
                {
                    // A fresh GUID is used so the exported alarm id is not reused in the target.
                    alarm.alarmId = Guid.NewGuid().ToString();
                    B360Database.MonitoringDb.CreateUserAlarm(environment, domainName, userName, alarm);
                    var auditHelper = new AuditHelper(environment);
                    // A creation audit entry is written right after the alarm is stored.
                    auditHelper.AuditCreateAlarm(alarm, RenreTroAuditOperation.Create);
                }
                else
                {
                    // Only the existing-alarm branch is wrapped, so an exception from any step of
                    // the overwrite is recorded as a failure for this alarm.
                    try
                    {
                        switch (alarmConfiguration.overwriteExistingAlarm)
                        {
                            case OverwriteOption.Overwrite:
                                // Finds the stored alarm by an exact, case-sensitive name
                                // comparison and takes its id, so the delete below targets that
                                // record.
                                var alarms = B360Database.MonitoringDb.GetUserAlarms(environment);
                                if (alarms != null)
                                {
                                    var userAlarm = alarms.FirstOrDefault(al => al.name == alarm.name);
                                    if (userAlarm != null) { alarm.alarmId = userAlarm.alarmId; }
                                }
                                if (alarm.alarmId != null)
                                {
                                    // Deleting before creating lets the alarm be recreated under
                                    // the same name.
                                    B360Database.MonitoringDb.DeleteUserAlarm(environment, alarm.alarmId);
                                }
                                // The final importStatus is not set here; it comes later from the
                                // mapping and monitor flags.
                                result.overwriteStatus = OverwriteOption.Overwrite;
                                result.isAnyMappingException = false;

                                // The recreated alarm gets a new GUID, so its id differs from the
                                // deleted one.
                                alarm.alarmId = Guid.NewGuid().ToString();
                                B360Database.MonitoringDb.CreateUserAlarm(environment, domainName, userName, alarm);
                                var auditHelper = new AuditHelper(environment);
                                auditHelper.AuditCreateAlarm(alarm, RenreTroAuditOperation.Create);
                                break;

                            // With DontImport the alarm is reported as a failure and continue
                            // skips its mappings and monitors.
                            case OverwriteOption.DontImport:
                                result.importStatus = ImportStatus.Failure;
                                result.overwriteStatus = OverwriteOption.DontImport;
                                result.exceptionDetail = "Alarm with the same name exist in the system. Alarm names must be unique";
                                result.isAnyMappingException = false;
                                importAlarmResult.Add(result);
                                continue;
                            // Any other option value throws, and the catch below turns it into a
                            // failure entry whose detail is the exception message.
                            default:
                                throw new ArgumentOutOfRangeException("overwriteAlarm");
                        }
                    }
                    catch (Exception ex)
                    {
                        // continue skips mappings and monitors for an alarm whose overwrite
                        // failed.
                        result.importStatus = ImportStatus.Failure;
                        result.exceptionDetail = ex.Message;
                        importAlarmResult.Add(result);
                        continue;
                    }
                }

                //import Alarm Mappings
                var mappings = alarmConfiguration.mappings;
                // Collects the results from all nine monitor-group sections into one list.
                ImportMappingResultList mappingResult = new ImportMappingResultList();

                // A null section is skipped; each present entry is inserted under its group tag
                // against the alarm object, which now holds the new alarmId, with the export
                // version passed along.
                if (mappings.applicationAdvanced != null)
                {
                    mappingResult.AddRange(mappings.applicationAdvanced
                        .Select(mappingSection => InsertAlarmMapping(domainName, userName, environment, alarm, SupportedMonitorGroup.MBQApplication, mappingSection, dataMapping,exportData.version)));
                }

                // The same pattern repeats for every group, differing only in the section read and
                // the SupportedMonitorGroup value passed.
                if (mappings.biztalkServer != null)
                {
                    mappingResult.AddRange(mappings.biztalkServer
                        .Select(mappingSection => InsertAlarmMapping(domainName, userName, environment, alarm, SupportedMonitorGroup.BizTalkServer, mappingSection, dataMapping, exportData.version)));
                }

                if (mappings.sqlServer != null)
                {
                    mappingResult.AddRange(mappings.sqlServer
                       .Select(mappingSection => InsertAlarmMapping(domainName, userName, environment, alarm, SupportedMonitorGroup.SQLServer, mappingSection, dataMapping, exportData.version)));
                }

                if (mappings.sqlInstance != null)
                {
                    mappingResult.AddRange(mappings.sqlInstance
                       .Select(mappingSection => InsertAlarmMapping(domainName, userName, environment, alarm, SupportedMonitorGroup.SQLInstance, mappingSection, dataMapping, exportData.version)));
                }

                if (mappings.biztalkEnvironment != null)
                {
                    mappingResult.AddRange(mappings.biztalkEnvironment
                        .Select(mappingSection => InsertAlarmMapping(domainName, userName, environment, alarm, SupportedMonitorGroup.BizTalkEnvironment, mappingSection, dataMapping,exportData.version)));
                }

                if (mappings.azureServices != null)
                {
                    mappingResult.AddRange(mappings.azureServices
                        .Select(mappingSection => InsertAlarmMapping(domainName, userName, environment, alarm, SupportedMonitorGroup.Azure, mappingSection, dataMapping, exportData.version)));
                }

                if (mappings.queues != null)
                {
                    mappingResult.AddRange(mappings.queues
                        .Select(mappingSection => InsertAlarmMapping(domainName, userName, environment, alarm, SupportedMonitorGroup.Queue, mappingSection, dataMapping, exportData.version)));
                }

                // File location entries are inserted under the FileFolder group.
                if (mappings.fileLocation != null)
                {
                    mappingResult.AddRange(mappings.fileLocation
                        .Select(
                            mappingSection =>
                                InsertAlarmMapping(domainName, userName, environment, alarm, SupportedMonitorGroup.FileFolder, mappingSection, dataMapping, exportData.version)));
                }
                // Servers are the last group handled; the order of sections sets the order of
                // entries in mappingResult.
                if (mappings.servers != null)
                {
                    mappingResult.AddRange(mappings.servers
                        .Select(mappingSection => InsertAlarmMapping(domainName, userName, environment, alarm, SupportedMonitorGroup.Server, mappingSection, dataMapping, exportData.version)));
                }

                // The full mapping list is kept on the result even when some entries report
                // errors.
                result.alarmMappingsResult = mappingResult;

                //import Alarm Mapping result
                bool isAnyMappingException = mappingResult.Any(mappingResult1 => mappingResult1.isAnyMappingException);
                // This replaces the false set in the overwrite case, so an overwritten alarm with
                // a failed mapping is still flagged.
                result.isAnyMappingException = isAnyMappingException;

                // Flags start false, so a section that is absent from the export counts as having
                // no errors.
                bool isAnyProcessMonitorException = false;
                bool isAnyMbqDataMonitorException = false;
                bool isAnyTdqDataMonitorException = false;
                bool isAnyBamDataMonitorException = false;
                bool isAnyEdiDataMonitorException = false;
                bool isAnyEsbDataMonitorException = false;
                bool isAnyLogicAppsDataMonitorException = false;
                bool isAnyScheduleDataMonitorException = false;

                //import Alarm Process Monitors
                if (alarmConfiguration.processMonitors != null)
                {
                    var processMonitorResult = new ImportProcessMonitorResultList();

                    // Each process monitor is matched against the shared port and location
                    // collections and linked by alarm name.
                    processMonitorResult.AddRange(alarmConfiguration.processMonitors.Select(p => InsertProcessMonitorSchedule(environment, p, receivePorts, receiveLocations, sendPorts, alarm.name)));

                    result.processMonitorResult = processMonitorResult;

                    isAnyProcessMonitorException = processMonitorResult.Any(mappingResult1 => mappingResult1.isAnyException);
                }

                //import Alarm MBQ Data Monitors
                if (alarmConfiguration.mbqDataMonitors != null)
                {
                    var mbqDataMonitorResult = new ImportDataMonitorResultList();

                    // Data monitors are linked to the alarm by name, not by id.
                    mbqDataMonitorResult.AddRange(alarmConfiguration.mbqDataMonitors.Select(d => InsertDataMonitorSchedule(environment, d, alarm.name)));

                    result.mbqDataMonitorResult = mbqDataMonitorResult;

                    isAnyMbqDataMonitorException = mbqDataMonitorResult.Any(mappingResult1 => mappingResult1.isAnyException);
                }

                //import Alarm TDQ Data Monitors
                if (alarmConfiguration.tdqDataMonitors != null)
                {
                    var tdqDataMonitorResult = new ImportDataMonitorResultList();

                    tdqDataMonitorResult.AddRange(alarmConfiguration.tdqDataMonitors.Select(d => InsertDataMonitorSchedule(environment, d, alarm.name)));

                    result.tdqDataMonitorResult = tdqDataMonitorResult;

                    isAnyTdqDataMonitorException = tdqDataMonitorResult.Any(mappingResult1 => mappingResult1.isAnyException);
                }

                //import Alarm BAM Data Monitors
                if (alarmConfiguration.bamDataMonitors != null)
                {
                    var bamDataMonitorResult = new ImportDataMonitorResultList();

                    bamDataMonitorResult.AddRange(alarmConfiguration.bamDataMonitors.Select(d => InsertDataMonitorSchedule(environment, d, alarm.name)));

                    result.bamDataMonitorResult = bamDataMonitorResult;

                    isAnyBamDataMonitorException = bamDataMonitorResult.Any(mappingResult1 => mappingResult1.isAnyException);
                }

                //import Alarm EDI Data Monitors
                if (alarmConfiguration.ediDataMonitors != null)
                {
                    var ediDataMonitorResult = new ImportDataMonitorResultList();

                    ediDataMonitorResult.AddRange(alarmConfiguration.ediDataMonitors.Select(d => InsertDataMonitorSchedule(environment, d, alarm.name)));

                    result.ediDataMonitorResult = ediDataMonitorResult;

                    isAnyEdiDataMonitorException = ediDataMonitorResult.Any(mappingResult1 => mappingResult1.isAnyException);
                }

                //import Alarm ESB Fault Data Monitors
                if (alarmConfiguration.esbDataMonitors != null)
                {
                    var esbDataMonitorResult = new ImportDataMonitorResultList();

                    esbDataMonitorResult.AddRange(alarmConfiguration.esbDataMonitors.Select(d => InsertDataMonitorSchedule(environment, d, alarm.name)));

                    result.esbDataMonitorResult = esbDataMonitorResult;

                    isAnyEsbDataMonitorException = esbDataMonitorResult.Any(mappingResult1 => mappingResult1.isAnyException);
                }

                //import Alarm Logic Apps Data Monitors
                if (alarmConfiguration.logicAppsDataMonitors != null)
                {
                    var logicAppsDataMonitorResult = new ImportDataMonitorResultList();

                    // Logic Apps monitors are handled one at a time because each must first be
                    // checked against the target's Azure subscriptions.
                    foreach (var logicAppsDataMonitor in alarmConfiguration.logicAppsDataMonitors)
                    {
                        // querySubType holds a JSON string; it is deserialized only to read the
                        // subscription name.
                        var logicAppsMonitoringSetting = JsonConvert.DeserializeObject<LogicAppsMonitoringSetting>(logicAppsDataMonitor.task.querySubType);
                        
                        // The monitor is imported only when this call returns true for the
                        // subscription name in this environment.
                        var isDuplicateSubscription = Managers.B360Database.AzureDb.IsDuplicateSubscription(logicAppsMonitoringSetting.subscriptionName, "", environment.id);
                        
                        if (isDuplicateSubscription)
                        {
                            logicAppsDataMonitorResult.Add(InsertDataMonitorSchedule(environment, logicAppsDataMonitor, alarm.name));
                        } else
                        {
                            // When the check fails nothing is inserted, and a failure entry keyed
                            // by the schedule name is added, which marks the alarm as a partial
                            // import.
                            logicAppsDataMonitorResult.Add(new ImportDataMonitorResult()
                            {
                                dataMonitorName = logicAppsDataMonitor.schedule.scheduleName,
                                importStatus = ImportStatus.Failure,
                                exceptionDetail = "Relevant azure subscription not found, hence not imported!",
                                isAnyException = true
                            });
                        }
                    }

                    result.logicAppsDataMonitorResult = logicAppsDataMonitorResult;

                    isAnyLogicAppsDataMonitorException = logicAppsDataMonitorResult.Any(mappingResult1 => mappingResult1.isAnyException);
                }


                // The event log outcome is stored in isAnyScheduleDataMonitorException, the only
                // flag that holds it.
                if (alarmConfiguration.eventLogDataMonitors != null)
                {
                    //import Alarm EventLog Data Monitors
                    var eventLogDataMonitorResult = new ImportDataMonitorResultList();

                    eventLogDataMonitorResult.AddRange(alarmConfiguration.eventLogDataMonitors.Select(d => InsertDataMonitorSchedule(environment, d, alarm.name)));

                    result.eventLogDataMonitorResult = eventLogDataMonitorResult;

                    // Any failed event log monitor makes that flag true.
                    isAnyScheduleDataMonitorException = eventLogDataMonitorResult.Any(mappingResult1 => mappingResult1.isAnyException);

                }


                //confirm import status
                var successImport = !isAnyMappingException && !isAnyProcessMonitorException && !isAnyMbqDataMonitorException && !isAnyTdqDataMonitorException &&
                                    !isAnyBamDataMonitorException && !isAnyEdiDataMonitorException && !isAnyEsbDataMonitorException && !isAnyLogicAppsDataMonitorException && !isAnyScheduleDataMonitorException;
                // The alarm itself stays in place either way; for example, if every mapping
                // succeeds but one EDI monitor reports an exception, the status is PartialImport
                // rather than Success.
                result.importStatus = successImport ? ImportStatus.Success : ImportStatus.PartialImport;

                // Only alarms that reach this point are added here; skipped and failed ones were
                // added before their continue.
                importAlarmResult.Add(result);
            }

            //save result
            ImportDataResult finalResult = new ImportDataResult
            {
                environment = environment,
                alarmResult = importAlarmResult,
                userAccessPoliciesResult = ImportUserAccessPoliciesConfigurations(environment, exportData.userAccessPoliciesConfigurations),
                savedQueriesResult = ImportSavedQueriesConfigurations(environment, exportData.savedQueriesConfigurations, domainName, userName),
                customSQLQueriesResultList = ImportCustomSQLQueriesConfigurations(environment, exportData.customSQLQueryConfigurations, domainName, userName),
                kbArticleResultList = ImportKnowledgeBaseConfigurations(environment, exportData.kbArticleConfigurations, domainName, userName),
                bizTalkReportsScheduleResultList = ImportBizTalkReportConfigurations(environment, exportData.bizTalkReportsScheduleConfigurations, domainName, userName),
                userDashboardsResultList = ImportUserDashboardConfigurations(environment, exportData.userDashboardConfigurations, domainName, userName),
                customWidgetResultList = ImportCustomWidgetConfigurations(environment, exportData.customWidgetConfigurations),

            };


            // The other configuration kinds are imported while finalResult is built, one after
            // another in initializer order and only after every alarm has been handled, so their
            // outcomes do not change any alarm's status.
            return finalResult;

        }
    }
}
