/*
 * Validates knowledge base article tag settings against values that currently exist in a target
 * environment. It also prepares and applies report schedule, reporting dashboard, user dashboard
 * and custom widget configurations for export and import. Validation picks a tag enum by knowledge
 * base source type, parses each configured key into it, queries a matching value list and collects
 * a readable message for values that fail the lookup. Schedule import handles each schedule before
 * its dashboards, because a dashboard takes the schedule id and type recorded in that schedule's
 * result. All methods are static and keep no state between calls.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Admin
{
    internal partial class ImportExportManagement
    {
        /// <summary>
        /// Returns one message per failing tag, so an empty list means every checked tag passed or
        /// was skipped. Tags with an empty value are skipped, as are parsed keys whose enum member
        /// has no case below. A key that names no member of the chosen tag enum makes Enum.Parse
        /// throw, so the exception leaves the method and no partial list is returned. Source types
        /// without a case return an empty list.
        /// </summary>
        private static List<string> ValidateKBArticleConfigurations(BizTalkEnvironmentSetting bizTalkEnvironmentSetting, NameValueList kbArticleTagConfigurations, KnowledgebaseSourceType knowledgebaseSourceType)
        {
            List<string> validationResult = new List<string>();

            // Shared by all tags, but each check reassigns it before it is read, so an earlier
            // tag's message is never added twice.
            string validationResultString = string.Empty;

            switch (knowledgebaseSourceType)
            {
                // Host and service names pass only if some in-progress service instance carries
                // them. Application names come from the access policy that IdentityHelper returns
                // for this environment instead.
                case KnowledgebaseSourceType.ServiceInstance:

                    foreach (NameValue kbArticleTagConfiguration in kbArticleTagConfigurations)
                    {
                        // Enum.Parse either returns a member of the requested type or throws, so
                        // the is-pattern only binds the value and the block runs for every key
                        // that parses.
                        if (Enum.Parse(typeof(KBServiceInstanceTag), kbArticleTagConfiguration.PropKey) is KBServiceInstanceTag kbServiceInstanceTag)
                        {
                            switch (kbServiceInstanceTag)
                            {
                                case KBServiceInstanceTag.HostName:
                                    // An empty value means the tag is unset, so it is skipped
                                    // rather than reported.
                                    if (!string.IsNullOrEmpty(kbArticleTagConfiguration.PropValue))
                                    {
                                        // A new query service is built for each HostName tag, so
                                        // each such tag triggers its own lookup against the
                                        // environment.
                                        BizTalkQueryBusinessService bizTalkQueryBusinessService = new BizTalkQueryBusinessService(bizTalkEnvironmentSetting);
                                        // Any(PropValue.Contains) passes when some environment
                                        // value is a substring of the configured value, not only
                                        // on an exact match. For example, configured
                                        // "HostA_Primary" passes against a list holding "HostA",
                                        // while configured "Host" fails against a list holding
                                        // only "HostA".
                                        validationResultString = !bizTalkQueryBusinessService.sys_df_GetValueListForProperty(QueryType.AllInProgressServiceInstances, "Host Name", false).valueList.Any(kbArticleTagConfiguration.PropValue.Contains) ? $"Host Name {kbArticleTagConfiguration.PropValue} not available in the environment" : string.Empty;
                                        if (!string.IsNullOrEmpty(validationResultString))
                                            validationResult.Add(validationResultString);
                                    }
                                    break;
                                // Application names are checked against the application list of
                                // the user access policy rather than against in-progress
                                // instances, using the same substring test.
                                case KBServiceInstanceTag.ApplicationName:
                                    if (!string.IsNullOrEmpty(kbArticleTagConfiguration.PropValue))
                                    {
                                        validationResultString = !IdentityHelper.GetUserAccessPolicy(bizTalkEnvironmentSetting).applicationList.Any(kbArticleTagConfiguration.PropValue.Contains) ? $"Application {kbArticleTagConfiguration.PropValue} not available in the environment" : string.Empty;
                                        if (!string.IsNullOrEmpty(validationResultString))
                                            validationResult.Add(validationResultString);
                                    }
                                    break;
                                // Service names use the same in-progress instance query as host
                                // names, read from the "Service Name" property instead.
                                case KBServiceInstanceTag.ServiceName:
                                    if (!string.IsNullOrEmpty(kbArticleTagConfiguration.PropValue))
                                    {
                                        BizTalkQueryBusinessService bizTalkQueryBusinessService = new BizTalkQueryBusinessService(bizTalkEnvironmentSetting);
                                        validationResultString = !bizTalkQueryBusinessService.sys_df_GetValueListForProperty(QueryType.AllInProgressServiceInstances, "Service Name", false).valueList.Any(kbArticleTagConfiguration.PropValue.Contains) ? $"Service Name {kbArticleTagConfiguration.PropValue} not available in the environment" : string.Empty;
                                        if (!string.IsNullOrEmpty(validationResultString))
                                            validationResult.Add(validationResultString);
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                // A single event viewer service is created before the loop and shared by all tags
                // of this source type.
                case KnowledgebaseSourceType.EventLog:

                    AdvancedEventViewerBusinessService advancedEventViewerBusinessService = new AdvancedEventViewerBusinessService(bizTalkEnvironmentSetting);

                    foreach (NameValue kbArticleTagConfiguration in kbArticleTagConfigurations)
                    {
                        if (Enum.Parse(typeof(KBEventLogTag), kbArticleTagConfiguration.PropKey) is KBEventLogTag kBEventLogTag)
                        {
                            switch (kBEventLogTag)
                            {
                                // Each event log tag asks the event viewer for the values of one
                                // filter column and applies the same substring test as the service
                                // instance checks.
                                case KBEventLogTag.Source:
                                    if (!string.IsNullOrEmpty(kbArticleTagConfiguration.PropValue))
                                    {
                                        validationResultString = !advancedEventViewerBusinessService.GetEventLogFilterColumnValues(EventLogFilterColumn.Source).eventLogFilterColumnValues.Any(kbArticleTagConfiguration.PropValue.Contains) ? $"source {kbArticleTagConfiguration.PropValue} not available in the environment" : string.Empty;
                                        if (!string.IsNullOrEmpty(validationResultString))
                                            validationResult.Add(validationResultString);
                                    }
                                    break;
                                case KBEventLogTag.Category:
                                    if (!string.IsNullOrEmpty(kbArticleTagConfiguration.PropValue))
                                    {
                                        validationResultString = !advancedEventViewerBusinessService.GetEventLogFilterColumnValues(EventLogFilterColumn.Category).eventLogFilterColumnValues.Any(kbArticleTagConfiguration.PropValue.Contains) ? $"Category {kbArticleTagConfiguration.PropValue} not available in the environment" : string.Empty;
                                        if (!string.IsNullOrEmpty(validationResultString))
                                            validationResult.Add(validationResultString);
                                    }
                                    break;
                                case KBEventLogTag.LogUser:
                                    if (!string.IsNullOrEmpty(kbArticleTagConfiguration.PropValue))
                                    {
                                        // LogUser maps to the User filter column.
                                        validationResultString = !advancedEventViewerBusinessService.GetEventLogFilterColumnValues(EventLogFilterColumn.User).eventLogFilterColumnValues.Any(kbArticleTagConfiguration.PropValue.Contains) ? $"Log User {kbArticleTagConfiguration.PropValue} not available in the environment" : string.Empty;
                                        if (!string.IsNullOrEmpty(validationResultString))
                                            validationResult.Add(validationResultString);
                                    }
                                    break;
                                case KBEventLogTag.LogName:

                                    if (!string.IsNullOrEmpty(kbArticleTagConfiguration.PropValue))
                                    {
                                        // LogName maps to the EventLog filter column.
                                        validationResultString = !advancedEventViewerBusinessService.GetEventLogFilterColumnValues(EventLogFilterColumn.EventLog).eventLogFilterColumnValues.Any(kbArticleTagConfiguration.PropValue.Contains) ? $"Event Log Name {kbArticleTagConfiguration.PropValue} not available in the environment" : string.Empty;
                                        if (!string.IsNullOrEmpty(validationResultString))
                                            validationResult.Add(validationResultString);
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                // Only the HostName tag is looked up for throttling; other keys that parse are
                // accepted without any check.
                case KnowledgebaseSourceType.Throttling:
                    foreach (NameValue kbArticleTagConfiguration in kbArticleTagConfigurations)
                    {
                        if (Enum.Parse(typeof(KBThrottlingTag), kbArticleTagConfiguration.PropKey) is KBThrottlingTag KBThrottlingTag)
                        {
                            if (KBThrottlingTag == KBThrottlingTag.HostName)
                            {
                                if (!string.IsNullOrEmpty(kbArticleTagConfiguration.PropValue))
                                {
                                    BizTalkQueryBusinessService bizTalkQueryBusinessService = new BizTalkQueryBusinessService(bizTalkEnvironmentSetting);
                                    // Same in-progress instance host list and substring test as
                                    // the service instance branch.
                                    validationResultString = !bizTalkQueryBusinessService.sys_df_GetValueListForProperty(QueryType.AllInProgressServiceInstances, "Host Name", false).valueList.Any(kbArticleTagConfiguration.PropValue.Contains) ? $"Host Name {kbArticleTagConfiguration.PropValue} not available in the environment" : string.Empty;
                                    if (!string.IsNullOrEmpty(validationResultString))
                                        validationResult.Add(validationResultString);
                                }
                            }
                        }
                    }
                    break;
                // ESB fault values come from GetESBFaultFilterColumnValues keyed by the
                // environment id, not from a service object built on the environment setting.
                case KnowledgebaseSourceType.ESBFault:
                    foreach (NameValue kbArticleTagConfiguration in kbArticleTagConfigurations)
                    {
                        if (Enum.Parse(typeof(KBESBPortalTag), kbArticleTagConfiguration.PropKey) is KBESBPortalTag kbESBPortalTag)
                        {
                            switch (kbESBPortalTag)
                            {
                                case KBESBPortalTag.ApplicationName:
                                    if (!string.IsNullOrEmpty(kbArticleTagConfiguration.PropValue))
                                    {
                                        GetESBFaultFilterColumnValuesResponse getESBFaultFilterColumnValuesResponse = GetESBFaultFilterColumnValues(bizTalkEnvironmentSetting.id, ESBFaultFilterColumn.Application);
                                        // When the lookup returns warnings, the tag is not
                                        // reported. Instead its value is cleared on the caller's
                                        // configuration object, so anything reading the
                                        // configurations after this call sees an empty value for
                                        // this tag.
                                        if (getESBFaultFilterColumnValuesResponse.warnings != null)
                                        {
                                            kbArticleTagConfiguration.PropValue = string.Empty;
                                            validationResultString = string.Empty;
                                        }
                                        else
                                            validationResultString = !getESBFaultFilterColumnValuesResponse.esbFaultFilterColumnValues.Any(kbArticleTagConfiguration.PropValue.Contains) ? $"Application Name {kbArticleTagConfiguration.PropValue} not available in the environment" : string.Empty;
                                        if (!string.IsNullOrEmpty(validationResultString))
                                            validationResult.Add(validationResultString);
                                    }
                                    break;
                                case KBESBPortalTag.Category:
                                    if (!string.IsNullOrEmpty(kbArticleTagConfiguration.PropValue))
                                    {
                                        // Category maps to the FailureCategory column; the
                                        // warnings handling and substring test match the
                                        // application name case.
                                        GetESBFaultFilterColumnValuesResponse getESBFaultFilterColumnValuesResponse = GetESBFaultFilterColumnValues(bizTalkEnvironmentSetting.id, ESBFaultFilterColumn.FailureCategory);
                                        if (getESBFaultFilterColumnValuesResponse.warnings != null)
                                        {
                                            kbArticleTagConfiguration.PropValue = string.Empty;
                                            validationResultString = string.Empty;
                                        }
                                        else
                                            validationResultString = !getESBFaultFilterColumnValuesResponse.esbFaultFilterColumnValues.Any(kbArticleTagConfiguration.PropValue.Contains) ? $"Category {kbArticleTagConfiguration.PropValue} not available in the environment" : string.Empty;
                                        if (!string.IsNullOrEmpty(validationResultString))
                                            validationResult.Add(validationResultString);
                                    }
                                    break;
                                case KBESBPortalTag.ErrorType:
                                    if (!string.IsNullOrEmpty(kbArticleTagConfiguration.PropValue))
                                    {
                                        GetESBFaultFilterColumnValuesResponse getESBFaultFilterColumnValuesResponse = GetESBFaultFilterColumnValues(bizTalkEnvironmentSetting.id, ESBFaultFilterColumn.ErrorType);
                                        if (getESBFaultFilterColumnValuesResponse.warnings != null)
                                        {
                                            kbArticleTagConfiguration.PropValue = string.Empty;
                                            validationResultString = string.Empty;
                                        }
                                        else
                                            validationResultString = !getESBFaultFilterColumnValuesResponse.esbFaultFilterColumnValues.Any(kbArticleTagConfiguration.PropValue.Contains) ? $"Error Type {kbArticleTagConfiguration.PropValue} not available in the environment" : string.Empty;
                                        if (!string.IsNullOrEmpty(validationResultString))
                                            validationResult.Add(validationResultString);
                                    }
                                    break;
                                // Fault severity is held as a name in the configuration but
                                // compared as its numeric value.
                                case KBESBPortalTag.FaultSeverity:
                                    if (!string.IsNullOrEmpty(kbArticleTagConfiguration.PropValue))
                                    {
                                        GetESBFaultFilterColumnValuesResponse getESBFaultFilterColumnValuesResponse = GetESBFaultFilterColumnValues(bizTalkEnvironmentSetting.id, ESBFaultFilterColumn.FaultSeverity);
                                        if (getESBFaultFilterColumnValuesResponse.warnings != null)
                                        {
                                            kbArticleTagConfiguration.PropValue = string.Empty;
                                            validationResultString = string.Empty;
                                        }
                                        else
                                            validationResultString = !getESBFaultFilterColumnValuesResponse.esbFaultFilterColumnValues.Any((((int)Enum.Parse(typeof(ESBFaultSeverity), kbArticleTagConfiguration.PropValue)).ToString()).Contains) ? $"FaultSeverity {kbArticleTagConfiguration.PropValue} not available in the environment" : string.Empty;
                                        if (!string.IsNullOrEmpty(validationResultString))
                                            validationResult.Add(validationResultString);
                                    }
                                    break;
                            }
                        }
                    }

                    break;
            }

            // Messages keep the order of the tags, and only one source type branch runs per call.
            return validationResult;
        }

        /// <summary>
        /// Builds the export list for report schedules from the selection, filling each selected
        /// dashboard with its stored widget configuration and schedule time. Dashboards are looked
        /// up by environment id and name. Only widgetConfigs and scheduleTime come from the
        /// database; every other dashboard field keeps the selected value.
        /// </summary>
        private static BizTalkReportsScheduleConfigurationList GetExportedBizTalkReportsConfigurations(BizTalkEnvironmentSetting environment, BizTalkReportsScheduleConfigurationList selectedBizTalkReportsConfigurationList)
        {
            BizTalkReportsScheduleConfigurationList bizTalkReportsScheduleConfigurationList = new BizTalkReportsScheduleConfigurationList();
            bizTalkReportsScheduleConfigurationList.AddRange(selectedBizTalkReportsConfigurationList);

            if (selectedBizTalkReportsConfigurationList != null && selectedBizTalkReportsConfigurationList.Count() > 0)
            {
                foreach (BizTalkReportsScheduleConfiguration bizTalkReportsScheduleConfiguration in selectedBizTalkReportsConfigurationList)
                {

                    if (bizTalkReportsScheduleConfiguration.reportingDashboards.Count() > 0)
                    {
                        // Each dashboard object reached through the selection is modified in
                        // place.
                        foreach (ReportingDashboard reportingDashboard in bizTalkReportsScheduleConfiguration.reportingDashboards)
                        {
                            // A new ReportingDB instance is created for every dashboard.
                            Reporting.ReportingDB reportingDB = new Reporting.ReportingDB();
                            // The stored dashboard with the same name in the source environment
                            // supplies the data.
                            ReportingDashboard getRPDashboard = reportingDB.GetRPDashboardData(environment.id, reportingDashboard.name);
                            // Only these two fields are replaced.
                            reportingDashboard.widgetConfigs = getRPDashboard.widgetConfigs;
                            reportingDashboard.scheduleTime = getRPDashboard.scheduleTime;
                        }
                    }
                }
            }

            return bizTalkReportsScheduleConfigurationList;
        }

        /// <summary>
        /// Imports each report schedule and then its dashboards into the target environment,
        /// returning one result per schedule that carries the per-dashboard results. Schedules are
        /// matched by name within the environment. A missing one is created, and an existing one is
        /// updated under Overwrite or reported as a failure under ThrowError. Under any other
        /// option an existing schedule is left untouched and its result keeps a default status and
        /// option.
        /// </summary>
        private static ImportBizTalkReportsScheduleResultList ImportBizTalkReportConfigurations(BizTalkEnvironmentSetting environment, BizTalkReportsScheduleConfigurationList bizTalkReportsScheduleConfigurations, string domainName, string userName)
        {
            ImportBizTalkReportsScheduleResultList importBizTalkReportsScheduleResultList = new ImportBizTalkReportsScheduleResultList();
            // A null list yields an empty result list.
            if (bizTalkReportsScheduleConfigurations != null)
            {
                foreach (BizTalkReportsScheduleConfiguration bizTalkReportsScheduleConfiguration in bizTalkReportsScheduleConfigurations)
                {
                    // The imported schedule is rebound to the target environment before lookup and
                    // create, replacing its original environment id.
                    bizTalkReportsScheduleConfiguration.reportingSchedule.environmentId = environment.id;
                    Reporting.ReportingDB reportingDB = new Reporting.ReportingDB();
                    // This name lookup decides between create, overwrite and rejection.
                    ReportingSchedule reportingSchedule = reportingDB.GetRPSchedule(environment.id, bizTalkReportsScheduleConfiguration.reportingSchedule.name);
                    ImportBizTalkReportsScheduleResult importBizTalkReportsScheduleResult = new ImportBizTalkReportsScheduleResult();
                    // The result shares the imported schedule object, so ids written onto it later
                    // in this loop show through the result, where the dashboards read them.
                    importBizTalkReportsScheduleResult.reportingSchedule = bizTalkReportsScheduleConfiguration.reportingSchedule;
                    if (reportingSchedule == null)
                    {
                        reportingDB.CreateRPSchedule(bizTalkReportsScheduleConfiguration.reportingSchedule);
                        importBizTalkReportsScheduleResult.importStatus = ImportStatus.Success;
                        importBizTalkReportsScheduleResult.overwriteExistingBizTalkReports = OverwriteOption.Create;
                        importBizTalkReportsScheduleResult.exceptionDetail = string.Empty;
                        // The schedule is read back by name after creation to learn the id the
                        // database assigned; the dashboards below link to that id.
                        reportingSchedule = reportingDB.GetRPSchedule(environment.id, bizTalkReportsScheduleConfiguration.reportingSchedule.name);
                        importBizTalkReportsScheduleResult.reportingSchedule.id = reportingSchedule.id;
                    }
                    else
                    {
                        // Overwrite copies the stored id onto the imported schedule so the update
                        // targets the existing row, and a failure is recorded on the result
                        // instead of stopping the import.
                        if (bizTalkReportsScheduleConfiguration.overwriteExistingBizTalkReports == OverwriteOption.Overwrite)
                        {
                            try
                            {
                                bizTalkReportsScheduleConfiguration.reportingSchedule.id = reportingSchedule.id;
                                reportingDB.UpdateRPSchedule(bizTalkReportsScheduleConfiguration.reportingSchedule);
                                importBizTalkReportsScheduleResult.importStatus = ImportStatus.Success;
                                importBizTalkReportsScheduleResult.exceptionDetail = string.Empty;
                                importBizTalkReportsScheduleResult.overwriteExistingBizTalkReports = OverwriteOption.Overwrite;
                            }
                            catch (Exception ex)
                            {
                                // The imported schedule already carries the existing id set above,
                                // and the result's option stays unset rather than ThrowError. Its
                                // dashboards can therefore still be created or linked against that
                                // schedule.
                                importBizTalkReportsScheduleResult.exceptionDetail = ex.Message;
                                importBizTalkReportsScheduleResult.importStatus = ImportStatus.Failure;
                                importBizTalkReportsScheduleResult.isAnyMappingException = true;
                            }


                        }
                        // ThrowError reports the name clash as a failure without touching the
                        // database; isAnyMappingException stays false because no exception
                        // occurred.
                        if (bizTalkReportsScheduleConfiguration.overwriteExistingBizTalkReports == OverwriteOption.ThrowError)
                        {
                            importBizTalkReportsScheduleResult.importStatus = ImportStatus.Failure;
                            importBizTalkReportsScheduleResult.overwriteExistingBizTalkReports = OverwriteOption.ThrowError;
                            importBizTalkReportsScheduleResult.exceptionDetail = "Schedule with the same name exist in the system. Schedule names must be unique";
                            importBizTalkReportsScheduleResult.isAnyMappingException = false;

                        }
                    }


                    // The schedule result is added before its dashboards are processed, and their
                    // results are attached to it afterwards.
                    importBizTalkReportsScheduleResultList.Add(importBizTalkReportsScheduleResult);
                    ImportBizTalkReportingDashboardResultList importBizTalkReportingDashboardResultList = new ImportBizTalkReportingDashboardResultList();
                    if (bizTalkReportsScheduleConfiguration.reportingDashboards != null)
                    {
                        foreach (ReportingDashboard reportingDashboard in bizTalkReportsScheduleConfiguration.reportingDashboards)
                        {
                            // Each dashboard starts with its schedule's requested overwrite
                            // option, and the branches below replace it with the action actually
                            // taken.
                            ImportBizTalkReportingDashboard importBizTalkReportingDashboard = new ImportBizTalkReportingDashboard()
                            {
                                overwriteExistingReportingDashboard = bizTalkReportsScheduleConfiguration.overwriteExistingBizTalkReports,
                                reportingDashboard = reportingDashboard
                            };

                            // Like the schedule, every dashboard is rebound to the target
                            // environment before its name lookup.
                            reportingDashboard.environmentId = environment.id;
                            ReportingDashboard getReportingDashboard = reportingDB.GetRPDashboard(environment.id, reportingDashboard.name);
                            // A dashboard is created only when its name is free and the schedule
                            // was not rejected with ThrowError. It is linked to the schedule id
                            // and type from the schedule result, which for a new schedule is the
                            // id read back after creation.
                            if (getReportingDashboard == null && importBizTalkReportsScheduleResult.overwriteExistingBizTalkReports != OverwriteOption.ThrowError)
                            {
                                reportingDashboard.scheduleId = importBizTalkReportsScheduleResult.reportingSchedule.id;
                                reportingDashboard.scheduleType = importBizTalkReportsScheduleResult.reportingSchedule.scheduleType;
                                reportingDB.CreateRPDashboard(reportingDashboard);
                                importBizTalkReportingDashboard.importStatus = ImportStatus.Success;
                                importBizTalkReportingDashboard.exceptionDetail = string.Empty;
                                importBizTalkReportingDashboard.overwriteExistingReportingDashboard = OverwriteOption.Create;
                            }
                            else
                            {
                                // Reached when the dashboard already exists, or when it is missing
                                // but its schedule was rejected.
                                if (importBizTalkReportingDashboard.overwriteExistingReportingDashboard == OverwriteOption.Overwrite)
                                {
                                    try
                                    {

                                        // An existing dashboard is overwritten only if it has no
                                        // schedule (id zero or below) or already belongs to this
                                        // schedule. For example, with schedule id 7, a stored
                                        // dashboard with scheduleId 0 or 7 is updated and linked
                                        // to 7, while one with scheduleId 9 is left alone.
                                        if (getReportingDashboard.scheduleId <= 0 || getReportingDashboard.scheduleId == importBizTalkReportsScheduleResult.reportingSchedule.id)
                                        {
                                            importBizTalkReportingDashboard.reportingDashboard.scheduleId = importBizTalkReportsScheduleResult.reportingSchedule.id;
                                            reportingDashboard.scheduleType = importBizTalkReportsScheduleResult.reportingSchedule.scheduleType;
                                            reportingDB.UpdateRPDashboard(reportingDashboard);
                                            importBizTalkReportingDashboard.importStatus = ImportStatus.Success;
                                            importBizTalkReportingDashboard.overwriteExistingReportingDashboard = OverwriteOption.Overwrite;
                                            importBizTalkReportingDashboard.exceptionDetail = string.Empty;
                                        }
                                        else
                                        {
                                            // Skipping is reported as Success with an explanatory
                                            // message and the option set to Ignore. Callers must
                                            // read the option, not only the status, to tell a skip
                                            // from an update.
                                            importBizTalkReportingDashboard.importStatus = ImportStatus.Success;
                                            importBizTalkReportingDashboard.exceptionDetail = "Report with the same name exist in another Schedule. since,the report cannot be overwritten";
                                            importBizTalkReportingDashboard.overwriteExistingReportingDashboard = OverwriteOption.Ignore;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // An update failure is recorded as Failure with the
                                        // exception message, and the other dashboards of the
                                        // schedule are still processed.
                                        importBizTalkReportingDashboard.exceptionDetail = ex.Message;
                                        importBizTalkReportingDashboard.importStatus = ImportStatus.Failure;
                                        importBizTalkReportingDashboard.isAnyMappingException = true;
                                    }
                                }
                                // A dashboard's option starts equal to its schedule's, so
                                // ThrowError on both means the schedule was rejected. The
                                // dashboard is then refused whether or not it already exists.
                                if (importBizTalkReportingDashboard.overwriteExistingReportingDashboard == OverwriteOption.ThrowError && importBizTalkReportsScheduleResult.overwriteExistingBizTalkReports == OverwriteOption.ThrowError)
                                {
                                    importBizTalkReportingDashboard.importStatus = ImportStatus.Failure;
                                    importBizTalkReportingDashboard.overwriteExistingReportingDashboard = OverwriteOption.ThrowError;
                                    importBizTalkReportingDashboard.exceptionDetail = "Schedule with the same name exist in the system. Since, the Report will not be created without schedule";
                                    importBizTalkReportingDashboard.isAnyMappingException = false;
                                }

                                // Handles a dashboard still marked ThrowError under a schedule
                                // result marked Ignore. An unscheduled existing dashboard is
                                // attached to the schedule, while one already on another schedule
                                // is skipped with an explanatory message.
                                if (importBizTalkReportingDashboard.overwriteExistingReportingDashboard == OverwriteOption.ThrowError && importBizTalkReportsScheduleResult.overwriteExistingBizTalkReports == OverwriteOption.Ignore)
                                {
                                    if (getReportingDashboard.scheduleId <= 0)
                                    {
                                        importBizTalkReportingDashboard.reportingDashboard.scheduleId = importBizTalkReportsScheduleResult.reportingSchedule.id;
                                        reportingDashboard.scheduleType = importBizTalkReportsScheduleResult.reportingSchedule.scheduleType;
                                        reportingDB.UpdateRPDashboard(reportingDashboard);
                                        importBizTalkReportingDashboard.importStatus = ImportStatus.Success;
                                        importBizTalkReportingDashboard.overwriteExistingReportingDashboard = OverwriteOption.Overwrite;
                                        importBizTalkReportingDashboard.exceptionDetail = string.Empty;
                                    }
                                    else
                                    {
                                        importBizTalkReportingDashboard.importStatus = ImportStatus.Success;
                                        importBizTalkReportingDashboard.exceptionDetail = "Report with the same name exist in another Schedule. since,the report cannot be created";
                                        importBizTalkReportingDashboard.overwriteExistingReportingDashboard = OverwriteOption.Ignore;
                                    }
                                }
                            }

                            // One dashboard result is added per input dashboard, whichever branch
                            // ran.
                            importBizTalkReportingDashboardResultList.Add(importBizTalkReportingDashboard);
                        }
                    }
                    // A new list is attached even when empty, so every schedule result gets its
                    // own dashboard result list.
                    importBizTalkReportsScheduleResult.reportingDashboardResults = importBizTalkReportingDashboardResultList;
                }
            }
            return importBizTalkReportsScheduleResultList;
        }


        /// <summary>
        /// Returns a new list filled with the selected user dashboard configurations as they are,
        /// without any database reads.
        /// </summary>
        private static UserDashboardConfigurationList GetUserDashboardConfigurations(BizTalkEnvironmentSetting environment, UserDashboardConfigurationList SelectedUserDashboardList)
        {
            UserDashboardConfigurationList userDashboardConfigurationList = new UserDashboardConfigurationList();
            userDashboardConfigurationList.AddRange(SelectedUserDashboardList);

            return userDashboardConfigurationList;
        }

        /// <summary>
        /// Imports user dashboards, recording one result per configuration. Entries that arrive
        /// with exceptionDetail set are not imported and come back as failures carrying their
        /// original message. Otherwise a dashboard missing for that user, type, environment and
        /// name is created. An existing one is replaced only under Overwrite; under any other
        /// option it is left as is and its result status stays unset.
        /// </summary>
        private static ImportUserDashboardResultList ImportUserDashboardConfigurations(BizTalkEnvironmentSetting environment, UserDashboardConfigurationList userDashboardConfigurations, string domainName, string userName)
        {
            ImportUserDashboardResultList importUserDashboardResultList = new ImportUserDashboardResultList();
            if (userDashboardConfigurations != null)
            {
                foreach (UserDashboardConfiguration userDashboardConfiguration in userDashboardConfigurations)
                {
                    // The result copies identity, dashboard and error fields from the
                    // configuration, so an error already recorded there is carried into the
                    // result.
                    ImportUserDashboard importUserDashboard = new ImportUserDashboard()
                    {
                        domainName = userDashboardConfiguration.domainName,
                        userName = userDashboardConfiguration.userName,
                        ntGroupName = userDashboardConfiguration.ntGroupName,
                        userDashboard = userDashboardConfiguration.userDashboard,
                        overwriteExistingUserDashboard = userDashboardConfiguration.overwriteExistingUserDashboard,
                        exceptionDetail = userDashboardConfiguration.exceptionDetail,
                        isAnyMappingException = userDashboardConfiguration.isAnyException
                    };

                    // The comparison is with the empty literal, so a null exceptionDetail also
                    // takes the failure branch.
                    if (importUserDashboard.exceptionDetail == "")
                    {
                        // The dashboard is rebound to the target environment so that it matches
                        // the environment id used in the lookup below.
                        importUserDashboard.userDashboard.environmentId = environment.id;
                        UserProfileHelper.GetUserProfile(importUserDashboard.domainName, importUserDashboard.userName);
                        // Existence is checked by dashboard type, domain, user, environment and
                        // name; a match on all five counts as an existing dashboard.
                        if (B360Database.DashboardDb.GetUserDashboard(importUserDashboard.userDashboard.type, importUserDashboard.domainName, importUserDashboard.userName, environment.id, importUserDashboard.userDashboard.name) == null)
                        {
                            B360Database.DashboardDb.CreateUserDashboard(importUserDashboard.domainName, importUserDashboard.userName, importUserDashboard.userDashboard);
                            importUserDashboard.overwriteExistingUserDashboard = OverwriteOption.Create;
                            importUserDashboard.importStatus = ImportStatus.Success;
                            importUserDashboard.exceptionDetail = string.Empty;
                        }
                        else if (importUserDashboard.overwriteExistingUserDashboard == OverwriteOption.Overwrite)
                        {
                            // A failed update marks the result ThrowError and Failure with the
                            // exception message, and the loop goes on with the next configuration.
                            try
                            {
                                B360Database.DashboardDb.UpdateUserDashboard(importUserDashboard.domainName, importUserDashboard.userName, importUserDashboard.userDashboard);
                                importUserDashboard.overwriteExistingUserDashboard = OverwriteOption.Overwrite;
                                importUserDashboard.importStatus = ImportStatus.Success;
                                importUserDashboard.exceptionDetail = string.Empty;
                            }
                            catch (Exception ex)
                            {
                                importUserDashboard.overwriteExistingUserDashboard = OverwriteOption.ThrowError;
                                importUserDashboard.importStatus = ImportStatus.Failure;
                                importUserDashboard.exceptionDetail = ex.Message;
                                importUserDashboard.isAnyMappingException = true;
                            }
                        }
                    }
                    else
                    {
                        // The incoming exceptionDetail and option are kept; only the status and
                        // the exception flag are set.
                        importUserDashboard.importStatus = ImportStatus.Failure;
                        importUserDashboard.isAnyMappingException = true;
                    }
                    // Every configuration yields exactly one result, in input order.
                    importUserDashboardResultList.Add(importUserDashboard);
                }
            }
            return importUserDashboardResultList;
        }

        /// <summary>
        /// Returns a new list filled with the selected custom widget configurations unchanged, with
        /// nothing read from the environment.
        /// </summary>
        private static CustomWidgetConfigurationList GetCustomWidgetConfigurations(BizTalkEnvironmentSetting environment, CustomWidgetConfigurationList SelectedCustomWidgetConfigurationList)
        {
            CustomWidgetConfigurationList customWidgetConfigurationList = new CustomWidgetConfigurationList();
            customWidgetConfigurationList.AddRange(SelectedCustomWidgetConfigurationList);

            return customWidgetConfigurationList;
        }
    }
}
