/*
 * Validates knowledge base article tag settings against the values a target environment reports,
 * and moves report schedules with their dashboards out of one environment and into another.
 * ValidateKBArticleConfigurations picks a tag enum and a lookup service from the source type, then
 * collects one message for each configured value that the environment doesn't offer. Export fills
 * the selected dashboards with stored details. Import creates or updates schedules by name first,
 * then dashboards, and links each dashboard to the schedule id resolved just before it. Import
 * records a status, an option and a message for every schedule and dashboard, and catches update
 * failures rather than stopping the run.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.V2.Main.Rest;
using Zalvofen.RenreTro.BusinessService.V2.Reporting;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvofen.RenreTro.BusinessService.V2.Admin
{
    internal partial class ImportExportManagement
    {
        /// <summary>
        /// Returns one message for each configured tag value that the environment doesn't list; an
        /// empty list means every checked value matched. Tags with no case below add nothing, and
        /// so do source types with no case. Enum.Parse throws on a key that isn't a name in the
        /// chosen tag enum, and the match is case-sensitive, so keys must match the tag names of
        /// the selected source type exactly.
        /// </summary>
        private static List<string> ValidateKBArticleConfigurations(BizTalkEnvironmentSetting bizTalkEnvironmentSetting, NameValueList kbArticleTagConfigurations, KnowledgebaseSourceType knowledgebaseSourceType)
        {
            List<string> validationIssue = new List<string>();
            // One variable serves all cases, but every case assigns it before reading it, so a
            // message from an earlier item never carries into a later one.
            var errorMessage = string.Empty;
            switch (knowledgebaseSourceType)
            {
                case KnowledgebaseSourceType.Eventlog:
                    // One event viewer service serves every event log item in the call, but each
                    // tag still fetches its column values afresh.
                    AdvancedEventViewerBusinessService advancedEvent = new AdvancedEventViewerBusinessService(bizTalkEnvironmentSetting);
                    foreach (var item in kbArticleTagConfigurations)
                    {
                        // Keys are parsed as event log tag names; a tag with an empty or null
                        // value skips its environment lookup and adds no message.
                        object varName = Enum.Parse(typeof(KBEventLogTag), item.PropKey);
                        if ((varName is KBEventLogTag))
                        {
                            switch ((KBEventLogTag)varName)
                            {
                                case KBEventLogTag.LogCategory:
                                    if (!string.IsNullOrEmpty(item.PropValue))
                                    {
                                        var columnValues = advancedEvent.GetEventLogFilterColumnValues(EventLogFilterColumn.Category);
                                        // A match means some available value is a substring of the
                                        // configured value, not that the two are equal. For
                                        // example, a configured "Application,System" passes when
                                        // the environment lists "System", and "MyApp" passes when
                                        // it lists "App".
                                        errorMessage = !columnValues.eventLogFilterColumnValues.Any(item.PropValue.Contains) ?
                                            string.Format("Category {0} not available in the environment", item.PropValue) : string.Empty;
                                        if (!string.IsNullOrEmpty(errorMessage))
                                        {
                                            validationIssue.Add(errorMessage);
                                        }
                                    }
                                    break;
                                case KBEventLogTag.LogSources:
                                    if (!string.IsNullOrEmpty(item.PropValue))
                                    {
                                        // Uses the same substring test as the category check, this
                                        // time against the source column.
                                        var columnValues = advancedEvent.GetEventLogFilterColumnValues(EventLogFilterColumn.Source);
                                        errorMessage = !columnValues.eventLogFilterColumnValues.Any(item.PropValue.Contains) ?
                                            string.Format("source {0} not available in the environment", item.PropValue) : string.Empty;
                                        if (!string.IsNullOrEmpty(errorMessage))
                                        {
                                            validationIssue.Add(errorMessage);
                                        }
                                    }
                                    break;
                                case KBEventLogTag.LogUser:
                                    if (!string.IsNullOrEmpty(item.PropValue))
                                    {
                                        // Uses the same substring test against the user column.
                                        var columnValues = advancedEvent.GetEventLogFilterColumnValues(EventLogFilterColumn.User);
                                        errorMessage = !columnValues.eventLogFilterColumnValues.Any(item.PropValue.Contains) ?
                                             string.Format("Log User {0} not available in the environment", item.PropValue) : string.Empty;
                                        if (!string.IsNullOrEmpty(errorMessage))
                                        {
                                            validationIssue.Add(errorMessage);
                                        }
                                    }
                                    break;
                                case KBEventLogTag.EventName:
                                    if (!string.IsNullOrEmpty(item.PropValue))
                                    {
                                        // Event name values are compared against the log name
                                        // column.
                                        var columnValues = advancedEvent.GetEventLogFilterColumnValues(EventLogFilterColumn.LogName);
                                        errorMessage = !columnValues.eventLogFilterColumnValues.Any(item.PropValue.Contains) ?
                                            string.Format("Event Log Name {0} not available in the environment", item.PropValue) : string.Empty;
                                        if (!string.IsNullOrEmpty(errorMessage))
                                        {
                                            validationIssue.Add(errorMessage);
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                case KnowledgebaseSourceType.Service:
                    foreach (var item in kbArticleTagConfigurations)
                    {
                        // Service sources parse their keys as service instance tag names.
                        object varName = Enum.Parse(typeof(KBServiceInstanceTag), item.PropKey);
                        if ((varName is KBServiceInstanceTag))
                        {
                            switch ((KBServiceInstanceTag)varName)
                            {
                                case KBServiceInstanceTag.ServiceName:
                                    if (!string.IsNullOrEmpty(item.PropValue))
                                    {
                                        // A new query service is built for each Service Name or
                                        // Host item. The service instance property list named in
                                        // the call supplies the values to match.
                                        BizTalkQueryBusinessService bizTalkQueryService = new BizTalkQueryBusinessService(bizTalkEnvironmentSetting);
                                        var value = bizTalkQueryService.sys_df_GetValueListForProperty(QueryType.ServiceInstance, "Service Name");
                                        errorMessage = !value.valueList.Any(item.PropValue.Contains) ?
                                            string.Format("Service Name {0} not available in the environment", item.PropValue) : string.Empty;
                                        if (!string.IsNullOrEmpty(errorMessage))
                                        {
                                            validationIssue.Add(errorMessage);
                                        }
                                    }
                                    break;
                                case KBServiceInstanceTag.ApplicationName:
                                    if (!string.IsNullOrEmpty(item.PropValue))
                                    {
                                        // Application names come from the applicationList of the
                                        // access policy returned for this environment, not from
                                        // the query service.
                                        var values = IdentityHelper.GetUserAccessPolicy(bizTalkEnvironmentSetting);
                                        errorMessage = !values.applicationList.Any(item.PropValue.Contains) ?
                                            string.Format("Application {0} not available in the environment", item.PropValue) : string.Empty;
                                        if (!string.IsNullOrEmpty(errorMessage))
                                        {
                                            validationIssue.Add(errorMessage);
                                        }
                                    }
                                    break;
                                case KBServiceInstanceTag.Host:
                                    if (!string.IsNullOrEmpty(item.PropValue))
                                    {
                                        // Host names are read from the same service instance
                                        // property lists used for Service Name, this time under
                                        // "Host Name".
                                        BizTalkQueryBusinessService bizTalkQueryService = new BizTalkQueryBusinessService(bizTalkEnvironmentSetting);
                                        var value = bizTalkQueryService.sys_df_GetValueListForProperty(QueryType.ServiceInstance, "Host Name");
                                        errorMessage = !value.valueList.Any(item.PropValue.Contains) ?
                                            string.Format("Host Name {0} not available in the environment", item.PropValue) : string.Empty;
                                        if (!string.IsNullOrEmpty(errorMessage))
                                        {
                                            validationIssue.Add(errorMessage);
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                    break;

                case KnowledgebaseSourceType.BamActivity:
                    foreach (var item in kbArticleTagConfigurations)
                    {
                        // BAM activity sources parse their keys as throttling tags, and only the
                        // host instance tag is checked. Its value is compared against service
                        // instance host names.
                        object varName = Enum.Parse(typeof(KBThrottlingTag), item.PropKey);
                        if ((varName is KBThrottlingTag))
                        {
                            switch ((KBThrottlingTag)varName)
                            {
                                case KBThrottlingTag.HostInstance:
                                    if (!string.IsNullOrEmpty(item.PropValue))
                                    {
                                        BizTalkQueryBusinessService bizTalkQueryService = new BizTalkQueryBusinessService(bizTalkEnvironmentSetting);
                                        var value = bizTalkQueryService.sys_df_GetValueListForProperty(QueryType.ServiceInstance, "Host Name");
                                        errorMessage = !value.valueList.Any(item.PropValue.Contains) ?
                                            string.Format("Host Name {0} not available in the environment", item.PropValue) : string.Empty;
                                        if (!string.IsNullOrEmpty(errorMessage))
                                        {
                                            validationIssue.Add(errorMessage);
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                case KnowledgebaseSourceType.ESBFault:
                    foreach (var item in kbArticleTagConfigurations)
                    {
                        // ESB fault sources parse their keys as ESB portal tags. Their lookups
                        // take the environment id rather than the settings object.
                        object varName = Enum.Parse(typeof(KBESBPortalTag), item.PropKey);
                        if ((varName is KBESBPortalTag))
                        {
                            switch ((KBESBPortalTag)varName)
                            {
                                case KBESBPortalTag.ApplicationName:
                                    if (!string.IsNullOrEmpty(item.PropValue))
                                    {
                                        var applicationResponse = ESBManagementBusinessService.GetESBFaultFilterColumnValues(bizTalkEnvironmentSetting.id, ESBFaultFilterColumn.ApplicationName);
                                        // Warnings on the response make the check pass and blank
                                        // the tag value on the item itself. The caller's
                                        // configuration then loses that value instead of getting a
                                        // message.
                                        if (applicationResponse.warnings != null)
                                        {
                                            item.PropValue = string.Empty;
                                            errorMessage = string.Empty;
                                        }
                                        else
                                        {
                                            errorMessage = !applicationResponse.esbFaultFilterColumnValues.Any(item.PropValue.Contains) ?
                                                                          string.Format("Application Name {0} not available in the environment", item.PropValue) : string.Empty;
                                        }
                                        if (!string.IsNullOrEmpty(errorMessage))
                                        {
                                            validationIssue.Add(errorMessage);
                                        }
                                    }
                                    break;
                                case KBESBPortalTag.Category:
                                    if (!string.IsNullOrEmpty(item.PropValue))
                                    {
                                        // The category tag is compared against the fault location
                                        // type column.
                                        var categoryResponse = ESBManagementBusinessService.GetESBFaultFilterColumnValues(bizTalkEnvironmentSetting.id, ESBFaultFilterColumn.LocationType);
                                        if (categoryResponse.warnings != null)
                                        {
                                            item.PropValue = string.Empty;
                                            errorMessage = string.Empty;
                                        }
                                        else
                                        {
                                            errorMessage = !categoryResponse.esbFaultFilterColumnValues.Any(item.PropValue.Contains) ?
                                                             string.Format("Category {0} not available in the environment", item.PropValue) : string.Empty;
                                        }
                                        if (!string.IsNullOrEmpty(errorMessage))
                                        {
                                            validationIssue.Add(errorMessage);
                                        }
                                    }
                                    break;
                                case KBESBPortalTag.ErrorType:
                                    if (!string.IsNullOrEmpty(item.PropValue))
                                    {
                                        // Error types are compared against the error type column,
                                        // with the same warning handling as the other ESB tags.
                                        var errorTypeResponse = ESBManagementBusinessService.GetESBFaultFilterColumnValues(bizTalkEnvironmentSetting.id, ESBFaultFilterColumn.ErrorType);
                                        if (errorTypeResponse.warnings != null)
                                        {
                                            item.PropValue = string.Empty;
                                            errorMessage = string.Empty;
                                        }
                                        else
                                        {
                                            errorMessage = !errorTypeResponse.esbFaultFilterColumnValues.Any(item.PropValue.Contains) ?
                                                             string.Format("Error Type {0} not available in the environment", item.PropValue) : string.Empty;
                                        }

                                        if (!string.IsNullOrEmpty(errorMessage))
                                        {
                                            validationIssue.Add(errorMessage);
                                        }
                                    }
                                    break;
                                case KBESBPortalTag.FaultSeverity:
                                    if (!string.IsNullOrEmpty(item.PropValue))
                                    {
                                        var faultSeverityResponse = ESBManagementBusinessService.GetESBFaultFilterColumnValues(bizTalkEnvironmentSetting.id, ESBFaultFilterColumn.FaultSeverity);
                                        if (faultSeverityResponse.warnings != null)
                                        {
                                            item.PropValue = string.Empty;
                                            errorMessage = string.Empty;
                                        }
                                        else
                                        {
                                            ESBFaultFilterColumnValues faultSeverity = faultSeverityResponse.esbFaultFilterColumnValues;
                                            // The severity is configured by enum name but compared
                                            // as a number. The name is parsed to its integer, and
                                            // the test passes when any available value is a
                                            // substring of that integer's text: a parsed 12
                                            // matches an available "12", "1" or "2". A value that
                                            // isn't a severity name makes Enum.Parse throw.
                                            int faultFilterValue = (int)Enum.Parse(typeof(ESBFaultSeverity), item.PropValue);
                                            errorMessage = !faultSeverity.Any(faultFilterValue.ToString().Contains) ?
                                                               string.Format("FaultSeverity {0} not available in the environment", item.PropValue) : string.Empty;
                                        }

                                        if (!string.IsNullOrEmpty(errorMessage))
                                        {
                                            validationIssue.Add(errorMessage);
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                    break;
            }
            // Messages come back in the order of the configured items.
            return validationIssue;
        }
        /// <summary>
        /// Builds the export list from the selected schedule configurations. Every dashboard they
        /// hold gets its stored widget configs and schedule time, looked up by environment id and
        /// dashboard name. The dashboards are updated through the selected list after its entries
        /// were copied, so the returned list reaches the same dashboard objects and sees the filled
        /// details; the caller's objects change too.
        /// </summary>
        private static BizTalkReportsScheduleConfigurationList GetExportedBizTalkReportsConfigurations(BizTalkEnvironmentSetting environment, BizTalkReportsScheduleConfigurationList selectedBizTalkReportsConfigurationList)
        {
            BizTalkReportsScheduleConfigurationList bizTalkReportsScheduleConfigurations = new BizTalkReportsScheduleConfigurationList();
            bizTalkReportsScheduleConfigurations.AddRange(selectedBizTalkReportsConfigurationList);
            if (selectedBizTalkReportsConfigurationList != null && selectedBizTalkReportsConfigurationList.Count() > 0)
            {
                foreach (BizTalkReportsScheduleConfiguration bizTalkReportsScheduleConfiguration in selectedBizTalkReportsConfigurationList)
                {
                    // Configurations with no dashboards are returned as selected.
                    if (bizTalkReportsScheduleConfiguration.reportingDashboards.Count() > 0)
                    {
                        foreach (ReportingDashboard reportingDashboard in bizTalkReportsScheduleConfiguration.reportingDashboards)
                        {
                            // A fresh ReportingDB is created for each dashboard. Only
                            // widgetConfigs and scheduleTime are copied over; every other
                            // dashboard field keeps its selected value.
                            ReportingDB repService = new ReportingDB();
                            var reportingDashboardDetail = repService.GetRPDashboardData(environment.id, reportingDashboard.name);
                            reportingDashboard.widgetConfigs = reportingDashboardDetail.widgetConfigs;
                            reportingDashboard.scheduleTime = reportingDashboardDetail.scheduleTime;
                        }
                    }
                }
            }
            return bizTalkReportsScheduleConfigurations;
        }
        /// <summary>
        /// Imports each schedule before its dashboards, because a dashboard is linked to the id of
        /// the schedule just resolved in the target environment. Each configuration yields one
        /// schedule result, which carries the results for its dashboards. The configuration's
        /// overwrite option drives both levels: missing items are created, Overwrite updates
        /// existing ones, and IgnoreDuplicates reports existing ones as Failed.
        /// </summary>
        private static ImportBizTalkReportsScheduleResultList ImportBizTalkReportConfigurations(BizTalkEnvironmentSetting environment, BizTalkReportsScheduleConfigurationList bizTalkReportsScheduleConfigurations, string domainName, string userName)
        {
            ImportBizTalkReportsScheduleResultList importBizTalkReportsScheduleResultList = new ImportBizTalkReportsScheduleResultList();

            if (bizTalkReportsScheduleConfigurations != null)
            {
                foreach (BizTalkReportsScheduleConfiguration bizTalkReportsScheduleConfiguration in bizTalkReportsScheduleConfigurations)
                {
                    //Check whether the schedule name exist in the target environment/db
                    bizTalkReportsScheduleConfiguration.reportingSchedule.environmentId = environment.id;
                    ReportingDB repService = new ReportingDB();
                    // Schedules are matched by name within the target environment; null means no
                    // schedule with that name exists there yet.
                    var repSchedule = repService.GetRPSchedule(environment.id, bizTalkReportsScheduleConfiguration.reportingSchedule.name);
                    // The result holds the same schedule object as the configuration, so an id set
                    // through either one is seen through the other.
                    ImportBizTalkReportsScheduleResult importBizTalkReportsScheduleResult = new ImportBizTalkReportsScheduleResult() { reportingSchedule = bizTalkReportsScheduleConfiguration.reportingSchedule };
                    if (repSchedule == null)
                    {
                        repService.CreateRPSchedule(bizTalkReportsScheduleConfiguration.reportingSchedule);
                        importBizTalkReportsScheduleResult.importStatus = ImportStatus.Succeeded;
                        importBizTalkReportsScheduleResult.overwriteExistingBizTalkReports = OverwriteOption.No;
                        importBizTalkReportsScheduleResult.exceptionDetail = string.Empty;
                        // The schedule is read back after creation so the result carries the id
                        // assigned on creation; the dashboards below are linked to that id.
                        repSchedule = repService.GetRPSchedule(environment.id, bizTalkReportsScheduleConfiguration.reportingSchedule.name);
                        importBizTalkReportsScheduleResult.reportingSchedule.id = repSchedule.id;
                    }
                    else
                    {
                        // Overwrite puts the existing row's id on the incoming schedule so the
                        // update replaces that row. An update exception is caught and recorded as
                        // Failed, and the result's option stays unset.
                        if (bizTalkReportsScheduleConfiguration.overwriteExistingBizTalkReports == OverwriteOption.Overwrite)
                        {
                            try
                            {
                                bizTalkReportsScheduleConfiguration.reportingSchedule.id = repSchedule.id;
                                repService.UpdateRPSchedule(bizTalkReportsScheduleConfiguration.reportingSchedule);
                                importBizTalkReportsScheduleResult.importStatus = ImportStatus.Succeeded;
                                importBizTalkReportsScheduleResult.exceptionDetail = string.Empty;
                                importBizTalkReportsScheduleResult.overwriteExistingBizTalkReports = OverwriteOption.Overwrite;
                            }
                            catch (Exception e)
                            {
                                importBizTalkReportsScheduleResult.exceptionDetail = e.Message;
                                importBizTalkReportsScheduleResult.importStatus = ImportStatus.Failed;
                                importBizTalkReportsScheduleResult.isAnyMappingException = true;
                            }


                        }
                        // With IgnoreDuplicates the existing schedule is left untouched and
                        // reported as Failed. Any option other than Overwrite or IgnoreDuplicates
                        // leaves status and option at their defaults, and the schedule keeps its
                        // incoming id.
                        if (bizTalkReportsScheduleConfiguration.overwriteExistingBizTalkReports == OverwriteOption.IgnoreDuplicates)
                        {
                            importBizTalkReportsScheduleResult.importStatus = ImportStatus.Failed;
                            importBizTalkReportsScheduleResult.overwriteExistingBizTalkReports = OverwriteOption.IgnoreDuplicates;
                            importBizTalkReportsScheduleResult.exceptionDetail = "Schedule with the same name exist in the system. Schedule names must be unique";
                            importBizTalkReportsScheduleResult.isAnyMappingException = false;

                        }

                    }
                    // The result is added before its dashboards are processed; the dashboard
                    // results are attached to this same object at the end of the iteration.
                    importBizTalkReportsScheduleResultList.Add(importBizTalkReportsScheduleResult);

                    // The list is created for every configuration, so a configuration without
                    // dashboards still ends up with an empty result list.
                    ImportBizTalkReportingDashboardResultList importBizTalkReportingDashboardResultList = new ImportBizTalkReportingDashboardResultList();
                    if (bizTalkReportsScheduleConfiguration.reportingDashboards != null)
                    {
                        foreach (ReportingDashboard reportingDashboard in bizTalkReportsScheduleConfiguration.reportingDashboards)
                        {
                            // Each dashboard starts with the configuration's option; the branches
                            // below replace it with what was actually done.
                            ImportBizTalkReportingDashboard importBizTalkReportingDashboard = new ImportBizTalkReportingDashboard() { overwriteExistingReportingDashboard = bizTalkReportsScheduleConfiguration.overwriteExistingBizTalkReports, reportingDashboard = reportingDashboard };
                            reportingDashboard.environmentId = environment.id;
                            // The ReportingDB created for the schedule is reused here. Dashboards
                            // are matched by name within the target environment.
                            var repDashboard = repService.GetRPDashboard(environment.id, reportingDashboard.name);

                            // A dashboard missing from the target is created only when its
                            // schedule wasn't rejected as a duplicate. The new dashboard takes
                            // that schedule's id and schedule type.
                            if (repDashboard == null && importBizTalkReportsScheduleResult.overwriteExistingBizTalkReports != OverwriteOption.IgnoreDuplicates)
                            {

                                reportingDashboard.scheduleId = importBizTalkReportsScheduleResult.reportingSchedule.id;
                                reportingDashboard.scheduleType = importBizTalkReportsScheduleResult.reportingSchedule.scheduleType;
                                repService.CreateRPDashboard(reportingDashboard);
                                importBizTalkReportingDashboard.importStatus = ImportStatus.Succeeded;
                                importBizTalkReportingDashboard.exceptionDetail = string.Empty;
                                importBizTalkReportingDashboard.overwriteExistingReportingDashboard = OverwriteOption.No;
                            }
                            else
                            {
                                // This branch is reached when the dashboard exists or the schedule
                                // was a duplicate. An option of Overwrite here means the
                                // configuration option was Overwrite, so the schedule result can't
                                // be IgnoreDuplicates and the dashboard must have been found.
                                if (importBizTalkReportingDashboard.overwriteExistingReportingDashboard == OverwriteOption.Overwrite)
                                {
                                    try
                                    {
                                        // An existing dashboard is taken over only if it has no
                                        // schedule (an id of zero or less) or already belongs to
                                        // this schedule. For example, with schedule id 42, a
                                        // dashboard with scheduleId 0 or 42 is updated, while one
                                        // with scheduleId 7 is reported Skipped yet Succeeded.
                                        if (repDashboard.scheduleId <= 0 || repDashboard.scheduleId == importBizTalkReportsScheduleResult.reportingSchedule.id)
                                        {
                                            importBizTalkReportingDashboard.reportingDashboard.scheduleId = importBizTalkReportsScheduleResult.reportingSchedule.id;
                                            reportingDashboard.scheduleType = importBizTalkReportsScheduleResult.reportingSchedule.scheduleType;
                                            repService.UpdateRPDashboard(reportingDashboard);
                                            importBizTalkReportingDashboard.importStatus = ImportStatus.Succeeded;
                                            importBizTalkReportingDashboard.overwriteExistingReportingDashboard = OverwriteOption.Overwrite;
                                            importBizTalkReportingDashboard.exceptionDetail = string.Empty;

                                        }
                                        else
                                        {
                                            importBizTalkReportingDashboard.importStatus = ImportStatus.Succeeded;
                                            importBizTalkReportingDashboard.exceptionDetail = "Report with the same name exist in another Schedule. since,the report cannot be overwritten";
                                            importBizTalkReportingDashboard.overwriteExistingReportingDashboard = OverwriteOption.Skipped;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        importBizTalkReportingDashboard.exceptionDetail = e.Message;
                                        importBizTalkReportingDashboard.importStatus = ImportStatus.Failed;
                                        importBizTalkReportingDashboard.isAnyMappingException = true;
                                    }
                                }
                                // These checks read the option after the Overwrite branch, which
                                // sets only Overwrite or Skipped, and their conditions exclude
                                // each other, so at most one branch acts on a dashboard. When both
                                // the schedule and the dashboard are duplicates, the dashboard
                                // fails because its schedule wasn't imported.
                                if (importBizTalkReportingDashboard.overwriteExistingReportingDashboard == OverwriteOption.IgnoreDuplicates &&
                                importBizTalkReportsScheduleResult.overwriteExistingBizTalkReports == OverwriteOption.IgnoreDuplicates)
                                {
                                    importBizTalkReportingDashboard.importStatus = ImportStatus.Failed;
                                    importBizTalkReportingDashboard.overwriteExistingReportingDashboard = OverwriteOption.IgnoreDuplicates;
                                    importBizTalkReportingDashboard.exceptionDetail = "Schedule with the same name exist in the system. Since, the Report will not be created without schedule";
                                    importBizTalkReportingDashboard.isAnyMappingException = false;
                                }
                                // In this case the schedule was just created (result No) but the
                                // dashboard already exists. The dashboard is attached only if it
                                // has no schedule yet, and is then reported as Overwrite. For
                                // example, with new schedule id 42, an existing scheduleId 0
                                // becomes 42, while a dashboard with scheduleId 7 stays put and is
                                // Skipped.
                                if (importBizTalkReportingDashboard.overwriteExistingReportingDashboard == OverwriteOption.IgnoreDuplicates &&
                                importBizTalkReportsScheduleResult.overwriteExistingBizTalkReports == OverwriteOption.No)
                                {
                                    if (repDashboard.scheduleId <= 0)
                                    {
                                        importBizTalkReportingDashboard.reportingDashboard.scheduleId = importBizTalkReportsScheduleResult.reportingSchedule.id;
                                        reportingDashboard.scheduleType = importBizTalkReportsScheduleResult.reportingSchedule.scheduleType;
                                        repService.UpdateRPDashboard(reportingDashboard);
                                        importBizTalkReportingDashboard.importStatus = ImportStatus.Succeeded;
                                        importBizTalkReportingDashboard.overwriteExistingReportingDashboard = OverwriteOption.Overwrite;
                                        importBizTalkReportingDashboard.exceptionDetail = string.Empty;

                                    }
                                    else
                                    {
                                        importBizTalkReportingDashboard.importStatus = ImportStatus.Succeeded;
                                        importBizTalkReportingDashboard.exceptionDetail = "Report with the same name exist in another Schedule. since,the report cannot be created";
                                        importBizTalkReportingDashboard.overwriteExistingReportingDashboard = OverwriteOption.Skipped;
                                    }
                                }

                            }

                            // Dashboards that match no branch are still added, with status and
                            // message left at their defaults. One example is an existing dashboard
                            // whose option is neither Overwrite nor IgnoreDuplicates.
                            importBizTalkReportingDashboardResultList.Add(importBizTalkReportingDashboard);
                        }

                    }
                    // The dashboard results are attached after the loop; a configuration whose
                    // dashboards are null gets an empty list.
                    importBizTalkReportsScheduleResult.reportingDashboardResults = importBizTalkReportingDashboardResultList;
                }
            }
            return importBizTalkReportsScheduleResultList;

        }
        /// <summary>
        /// Returns a new list holding the selected user dashboard configurations unchanged, with no
        /// lookup against the environment.
        /// </summary>
        private static UserDashboardConfigurationList GetUserDashboardConfigurations(BizTalkEnvironmentSetting environment, UserDashboardConfigurationList SelectedUserDashboardList)
        {
            UserDashboardConfigurationList userDashboardConfigurations = new UserDashboardConfigurationList();
            userDashboardConfigurations.AddRange(SelectedUserDashboardList);
            return userDashboardConfigurations;
        }
    }
}
