/*
 * Imports an exported configuration bundle into one target environment and reports the outcome of
 * each item. Each exported alarm is matched to a local email template, then created, or, if an
 * alarm of that name already exists, recreated or rejected according to its overwrite option. Its
 * mappings and monitor schedules are then inserted, and their error flags are combined into one
 * status for that alarm. Receive locations, send ports and receive ports are loaded once before
 * the loop and reused by every process monitor insert. After the alarms, the other configuration
 * kinds are imported by separate helpers and everything is returned in one ImportDataResult.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using Newtonsoft.Json;
using IdentityHelper = Zalvofen.RenreTro.BusinessService.Utility.IdentityHelper;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using RenreTroAuditOperation = Zalvofen.RenreTro.BusinessService.Utility.RenreTroAuditOperation;

namespace Zalvofen.RenreTro.BusinessService.Admin
{
    internal partial class ImportExportManagement
    {
        /// <summary>
        /// Failures are recorded per alarm instead of ending the import. The try block covers only
        /// the handling of an alarm that already exists, so one rejected alarm does not stop the
        /// ones after it.
        /// </summary>
        internal static ImportDataResult ImportExportedData(EnvironmentDataMapping dataMapping, ExportData exportData, BizTalkEnvironmentSetting environment)
        {
            // The executing identity is split into domain and user name, and both are passed to
            // every create call below as the owner of the imported items.
            string user = IdentityHelper.GetExecutingUser();
            string domain = IdentityHelper.GetDomainName(user);
            string userName = IdentityHelper.GetUserName(user);

            BizTalkMgmtDb bizTalkMgmtDb = new BizTalkMgmtDb(environment);
            // Every filter is null, so these lists are bounded only by the final 1000 argument.
            // They are read once here rather than once per process monitor.
            var receiveLocations = bizTalkMgmtDb.SearchReceiveLocations(null, null, null, null, null, null, null, 1000);
            var sendports = bizTalkMgmtDb.SearchSendPorts(null, null, null, null, null, null, 1000);
            var receiveports = bizTalkMgmtDb.SearchReceivePorts(null, null, null, 1000);

            ImportAlarmResultList importAlarmResultList = new ImportAlarmResultList();

            foreach (AlarmConfiguration alarmConfig in exportData.alarmConfigurations)
            {
                UserAlarm userAlarm = alarmConfig.alarm;

                // The template list and the default template are read again for every alarm in the
                // export.
                EmailTemplateList emailTemplates = B360Database.AdminDb.GetEmailTemplates();
                var defaultTemp = B360Database.AdminDb.GetDefaultEmailTemplate();
                // An alarm is remapped only if it referred to a template (id above zero) and the
                // target has templates at all. Otherwise the exported id is kept unchanged. For
                // example, an exported id 7 named "Ops Alert" becomes the id of a local template
                // named "ops alert ". With no name match, the local default is used if its id is
                // positive; if not, 7 stays.
                if (userAlarm.emailTemplateId > 0 && emailTemplates.Count > 0)
                {
                    // Template names are compared case-insensitively and with surrounding spaces
                    // trimmed. A null exported name always falls through to the default-template
                    // branch.
                    if (userAlarm.emailTemplateName != null && emailTemplates.Any(emailTemplate => emailTemplate.templateName.ToLower().Trim() == userAlarm.emailTemplateName.ToLower().Trim()))
                    {
                        var emailTemplate = emailTemplates.FirstOrDefault(template => template.templateName.ToLower().Trim() == userAlarm.emailTemplateName.ToLower().Trim());
                        if (emailTemplate != null)
                        {
                            userAlarm.emailTemplateId = emailTemplate.id;
                        }
                    }
                    else if (defaultTemp != null && defaultTemp.id > 0)
                    {
                        userAlarm.emailTemplateId = defaultTemp.id;
                    }
                }
                // Each result is keyed by alarm name, and each alarm adds exactly one result to
                // the list, whichever path it takes.
                ImportAlarmResult alarmResult = new ImportAlarmResult { alarmName = userAlarm.name };

                // Existence is checked by name within this environment only.
                if (!B360Database.MonitoringDb.IsAlarmExists(userAlarm.name, environment.id))
                {
                    // The new alarm gets a fresh GUID, so the id carried in the export is not
                    // reused for the created alarm.
                    userAlarm.alarmId = Guid.NewGuid().ToString();
                    B360Database.MonitoringDb.CreateUserAlarm(environment, domain, userName, userAlarm);
                    AuditHelper audit = new AuditHelper(environment);
                    audit.AuditCreateAlarm(userAlarm, RenreTroAuditOperation.Import);
                }
                else
                {
                    // Any exception here, including the one thrown for an unknown option, marks
                    // the alarm as failed with the exception message. The alarm then skips its
                    // mappings and monitors.
                    try
                    {
                        switch (alarmConfig.overwriteExistingAlarm)
                        {
                            case OverwriteOption.Overwrite:
                                //delete the existing alarm

                                var alarms = B360Database.MonitoringDb.GetUserAlarms(environment);
                                // The existing alarm is found by exact, case-sensitive name
                                // equality. If no match is found, the alarm id carried in the
                                // export is left in place and is used for the delete.
                                if (alarms != null)
                                {
                                    var alarm = alarms.FirstOrDefault(al => al.name == userAlarm.name);
                                    if (alarm != null)
                                    {
                                        userAlarm.alarmId = alarm.alarmId;
                                    }
                                }

                                if (userAlarm.alarmId != null)
                                {
                                    // Overwrite is done as delete then create rather than as an
                                    // update in place. The recreated alarm therefore gets yet
                                    // another new GUID below.
                                    B360Database.MonitoringDb.DeleteUserAlarm(environment, userAlarm.alarmId);
                                }
                                alarmResult.overwriteStatus = OverwriteOption.Overwrite;
                                // This flag is provisional. It is replaced after the mappings are
                                // inserted.
                                alarmResult.isAnyMappingException = false;

                                userAlarm.alarmId = Guid.NewGuid().ToString();
                                B360Database.MonitoringDb.CreateUserAlarm(environment, domain, userName, userAlarm);
                                AuditHelper audit = new AuditHelper(environment);
                                audit.AuditCreateAlarm(userAlarm, RenreTroAuditOperation.Import);
                                break;
                            // The existing alarm is left untouched. The continue applies to the
                            // foreach, so no mappings or monitors are imported for this alarm.
                            case OverwriteOption.ThrowError:
                                alarmResult.importStatus = ImportStatus.Failure;
                                alarmResult.overwriteStatus = OverwriteOption.ThrowError;
                                alarmResult.exceptionDetail = "Alarm with the same name exist in the system. Alarm names must be unique" ;
                                alarmResult.isAnyMappingException = false;
                                importAlarmResultList.Add(alarmResult);
                                continue;
                            default:
                                // Any other option value lands in the catch block and becomes a
                                // per-alarm failure, not a failure of the whole import.
                                throw new ArgumentOutOfRangeException("overwriteAlarm");

                        }
                    }
                    catch (Exception ex)
                    {
                        alarmResult.importStatus = ImportStatus.Failure;
                        alarmResult.exceptionDetail = ex.Message;
                        importAlarmResultList.Add(alarmResult);
                        continue;
                    }

                }

                AlarmMappings mappings = alarmConfig.mappings;

                ImportMappingResultList alarmMappingsResult = new ImportMappingResultList();

                // Each monitor group section goes through InsertAlarmMapping with its own group
                // value and the export version. A null group is skipped. AddRange enumerates the
                // lazy Select right away, so the inserts run here, in this group order.
                if (mappings.applicationAdvanced != null)
                {
                    alarmMappingsResult.AddRange(mappings.applicationAdvanced.Select(mappingSection => InsertAlarmMapping(domain, userName, environment, userAlarm, SupportedMonitorGroup.Application, mappingSection, dataMapping, exportData.version)));
                }
                if (mappings.biztalkServer != null)
                {
                    alarmMappingsResult.AddRange(mappings.biztalkServer.Select(mappingSection => InsertAlarmMapping(domain, userName, environment, userAlarm, SupportedMonitorGroup.BizTalk, mappingSection, dataMapping, exportData.version)));
                }

                if (mappings.sqlServer != null)
                {
                    alarmMappingsResult.AddRange(mappings.sqlServer.Select(mappingSection => InsertAlarmMapping(domain, userName, environment, userAlarm, SupportedMonitorGroup.SQLServer, mappingSection, dataMapping, exportData.version)));
                }

                if (mappings.sqlInstance != null)
                {
                    alarmMappingsResult.AddRange(mappings.sqlInstance.Select(mappingSection => InsertAlarmMapping(domain, userName, environment, userAlarm, SupportedMonitorGroup.SqlServerInstance, mappingSection, dataMapping, exportData.version)));
                }

                if (mappings.biztalkEnvironment != null)
                {
                    alarmMappingsResult.AddRange(mappings.biztalkEnvironment.Select(mappingSection => InsertAlarmMapping(domain, userName, environment, userAlarm, SupportedMonitorGroup.BizTalkEnvironment, mappingSection, dataMapping, exportData.version)));
                }

                if (mappings.azureServices != null)
                {
                    alarmMappingsResult.AddRange(mappings.azureServices.Select(mappingSection => InsertAlarmMapping(domain, userName, environment, userAlarm, SupportedMonitorGroup.AzureServices, mappingSection, dataMapping, exportData.version)));
                }

                if (mappings.queues != null)
                {
                    alarmMappingsResult.AddRange(mappings.queues.Select(mappingSection => InsertAlarmMapping(domain, userName, environment, userAlarm, SupportedMonitorGroup.Queues, mappingSection, dataMapping, exportData.version)));
                }

                if (mappings.fileLocation != null)
                {
                    alarmMappingsResult.AddRange(mappings.fileLocation.Select(mappingSection => InsertAlarmMapping(domain, userName, environment, userAlarm, SupportedMonitorGroup.FileLocation, mappingSection, dataMapping, exportData.version)));
                }

                if (mappings.servers != null)
                {
                    alarmMappingsResult.AddRange(mappings.servers.Select(mappingSection => InsertAlarmMapping(domain, userName, environment, userAlarm, SupportedMonitorGroup.Servers, mappingSection, dataMapping, exportData.version)));
                }

                alarmResult.alarmMappingsResult = alarmMappingsResult;

                // A single failed mapping in any group is enough to fail the whole alarm.
                bool isAnyMappingException = alarmMappingsResult.Any(mappingResult => mappingResult.isAnyMappingException);
                alarmResult.isAnyMappingException = isAnyMappingException;

                // There is one flag per monitor kind. A flag stays false when its kind is absent
                // from the export.
                bool isAnyProcessMonitorException = false;
                bool isAnyMbqMonitorException = false;
                bool isAnyTdqMonitorException = false;
                bool isAnyBamMonitorException = false;
                bool isAnyEdiMonitorException = false;
                bool isAnyESBMonitorException = false;
                bool isAnyLogicAppsException = false;
                bool isAnyEventLogMonitorException = false;
                if (alarmConfig.processMonitors != null)
                {
                    ImportProcessMonitorResultList processMonitorResult = new ImportProcessMonitorResultList();
                    // Process monitors get the port and location lists that were loaded once, plus
                    // the alarm name they belong to.
                    processMonitorResult.AddRange(alarmConfig.processMonitors.Select(p => InsertProcessMonitorSchedule(environment, p, receiveports, receiveLocations, sendports, userAlarm.name)));
                    alarmResult.processMonitorResult = processMonitorResult;
                    isAnyProcessMonitorException = processMonitorResult.Any(mappingResult => mappingResult.isAnyException);
                }
                if (alarmConfig.mbqDataMonitors != null)
                {
                    ImportDataMonitorResultList mbqDataMonitorResult = new ImportDataMonitorResultList();
                    // MBQ, TDQ, BAM, EDI, ESB and event log monitors all use
                    // InsertDataMonitorSchedule with the alarm name. They differ only in which
                    // result property they fill.
                    mbqDataMonitorResult.AddRange(alarmConfig.mbqDataMonitors.Select(d => InsertDataMonitorSchedule(environment, d, userAlarm.name)));
                    alarmResult.mbqDataMonitorResult = mbqDataMonitorResult;
                    isAnyMbqMonitorException = mbqDataMonitorResult.Any(mappingResult => mappingResult.isAnyException);
                }

                if (alarmConfig.tdqDataMonitors != null)
                {
                    ImportDataMonitorResultList tdqDataMonitorResult = new ImportDataMonitorResultList();
                    tdqDataMonitorResult.AddRange(alarmConfig.tdqDataMonitors.Select(d => InsertDataMonitorSchedule(environment, d, userAlarm.name)));
                    alarmResult.tdqDataMonitorResult = tdqDataMonitorResult;
                    isAnyTdqMonitorException = tdqDataMonitorResult.Any(mappingResult => mappingResult.isAnyException);
                }
                if (alarmConfig.bamDataMonitors != null)
                {
                    ImportDataMonitorResultList bamDataMonitorResult = new ImportDataMonitorResultList();
                    bamDataMonitorResult.AddRange(alarmConfig.bamDataMonitors.Select(d => InsertDataMonitorSchedule(environment, d, userAlarm.name)));
                    alarmResult.bamDataMonitorResult = bamDataMonitorResult;
                    isAnyBamMonitorException = bamDataMonitorResult.Any(mappingResult => mappingResult.isAnyException);
                }
                if (alarmConfig.ediDataMonitors != null)
                {
                    ImportDataMonitorResultList ediDataMonitorResult = new ImportDataMonitorResultList();
                    ediDataMonitorResult.AddRange(alarmConfig.ediDataMonitors.Select(d => InsertDataMonitorSchedule(environment, d, userAlarm.name)));
                    alarmResult.ediDataMonitorResult = ediDataMonitorResult;
                    isAnyEdiMonitorException = ediDataMonitorResult.Any(mappingResult => mappingResult.isAnyException);
                }
                if (alarmConfig.esbDataMonitors != null)
                {
                    ImportDataMonitorResultList esbDataMonitorResult = new ImportDataMonitorResultList();
                    esbDataMonitorResult.AddRange(alarmConfig.esbDataMonitors.Select(d => InsertDataMonitorSchedule(environment, d, userAlarm.name)));
                    alarmResult.esbDataMonitorResult = esbDataMonitorResult;
                    isAnyESBMonitorException = esbDataMonitorResult.Any(mappingResult => mappingResult.isAnyException);
                }
                //added for logic apps import
                if (alarmConfig.logicAppsDataMonitors != null)
                {
                    ImportDataMonitorResultList logicAppsDataMonitorResult = new ImportDataMonitorResultList();
                    // Logic Apps monitors are handled one at a time because each one first needs a
                    // subscription check.
                    foreach (var d in alarmConfig.logicAppsDataMonitors)
                    {
                        // querySubType holds the monitor's settings as JSON. Only its subscription
                        // name is read, and it is checked against this environment with an empty
                        // second argument. A true result is taken to mean the subscription is
                        // present, and only then is the schedule inserted.
                        var dupSubscription = B360Database.AzureDb.IsDuplicateSubscription(JsonConvert.DeserializeObject<SELVETRO.Common.Azure.Models.LogicAppsMonitoringSetting>(d.task.querySubType).subscriptionName, "", environment.id);
                        if (dupSubscription)
                        {
                            logicAppsDataMonitorResult.Add(InsertDataMonitorSchedule(environment, d, userAlarm.name));
                        }
                        else
                        {
                            // Nothing is inserted here. A failure result is built directly, using
                            // the schedule name as the monitor name.
                            logicAppsDataMonitorResult.Add(new ImportDataMonitorResult { dataMonitorName = d.schedule.scheduleName, importStatus = ImportStatus.Failure, exceptionDetail = "Relevant azure subscription not found, hence not imported!", isAnyException = true });
                        }
                    }

                    alarmResult.logicAppsDataMonitorResult = logicAppsDataMonitorResult;
                    isAnyLogicAppsException = logicAppsDataMonitorResult.Any(mappingResult => mappingResult.isAnyException);
                }

                //event log data monitor schedule import
                if (alarmConfig.eventLogDataMonitors != null)
                {
                    ImportDataMonitorResultList eventLogDataMonitorResult = new ImportDataMonitorResultList();
                    eventLogDataMonitorResult.AddRange(alarmConfig.eventLogDataMonitors.Select(d => InsertDataMonitorSchedule(environment, d, userAlarm.name)));
                    alarmResult.eventLogDataMonitorResult = eventLogDataMonitorResult;
                    isAnyEventLogMonitorException = eventLogDataMonitorResult.Any(mappingResult => mappingResult.isAnyException);
                }


                // Any failed section marks the alarm as Failure. Nothing in this method removes
                // the alarm, mappings or monitors that were inserted successfully.
                var isAnyException = isAnyMappingException || isAnyProcessMonitorException || isAnyMbqMonitorException || isAnyTdqMonitorException
                                     || isAnyBamMonitorException || isAnyEdiMonitorException || isAnyESBMonitorException || isAnyLogicAppsException
                                     || isAnyEventLogMonitorException;
                alarmResult.importStatus = isAnyException ? ImportStatus.Failure : ImportStatus.Success;

                importAlarmResultList.Add(alarmResult);
            }

            // The other configuration kinds are imported only after every alarm has been
            // processed, and they do not depend on the alarm results. Their helpers run in the
            // order written in this initializer.
            ImportDataResult importResult = new ImportDataResult
            {
                environment = environment,
                alarmResult = importAlarmResultList,
                applicationGroupResultList = ImportApplicationGroupConfigurations(environment, exportData.applicationGroupConfigurations, domain, userName),
                userAccessPoliciesResult = ImportUserAccessPoliciesConfigurations(environment, exportData.userAccessPoliciesConfigurations),
                savedQueriesResult = ImportSavedQueriesConfigurations(environment, exportData.savedQueriesConfigurations, domain, userName),
                customSQLQueriesResultList = ImportCustomSQLQueriesConfigurations(environment, exportData.customSQLQueryConfigurations, domain, userName),
                kbArticleResultList = ImportKnowledgeBaseConfigurations(environment, exportData.kbArticleConfigurations, domain, userName),
                bizTalkReportsScheduleResultList = ImportBizTalkReportConfigurations(environment, exportData.bizTalkReportsScheduleConfigurations, domain, userName),
                userDashboardsResultList = ImportUserDashboardConfigurations(environment, exportData.userDashboardConfigurations, domain, userName),
                customWidgetResultList = ImportCustomWidgetConfigurations(environment, exportData.customWidgetConfigurations)
            };

            // The caller gets the target environment with every result list, including any items
            // that failed.
            return importResult;
        }
    }
}
