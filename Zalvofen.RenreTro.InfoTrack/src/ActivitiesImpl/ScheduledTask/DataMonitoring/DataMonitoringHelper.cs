/*
 * Runs every scheduled data-monitoring task of one alarm in one environment. Each task is
 * classified by comparing a queried instance count with its configured error and warning
 * thresholds, and the results become one report per query type. GetMonitoringStatus drives the
 * cycle. For each task it calls GetInstanceCount, which adds date or age filters and dispatches to
 * the message box, tracking, BAM, ESB, EDI, Logic Apps or event-log source. It then builds grouped
 * detail text, zips message payloads as attachments and runs suspend, resume or terminate actions
 * through ExecuteMessageBoxQueriesAction. The static configuration fields are loaded at the start
 * of GetMonitoringStatus and read by the text, archive and summary helpers, so those helpers rely
 * on that call having run first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Managers.Database.Queries;
using Zalvofen.RenreTro.BusinessService.Query;
using Zalvofen.RenreTro.BusinessService.Scheduler.DataAccessObjects;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Create;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Send;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using Zalvofen.RenreTro.InfoTrack.Utility.Database;
using Zalvofen.RenreTro.InfoTrack.Utility.Logging;
using System.Reflection;
using Zalvofen.RenreTro.BusinessService.Utility;
using SELVETRO.Common.Azure.Models;
using SELVETRO.Plugin.Common;
using Zalvofen.RenreTro.BusinessService.EDIMgmt;
using SELVETRO.Common.Azure.Insights;
using SELVETRO.Common.Azure;
using Zalvofen.RenreTro.BusinessService.Main;
using BizTalkEnvironmentSetting = Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkEnvironmentSetting;
using EmailAttachments = SELVETRO.Common.EntityObjects.Notifier.EmailAttachments;
using EmailAttachment = SELVETRO.Common.EntityObjects.Notifier.EmailAttachment;
using AttachmentImportance = SELVETRO.Common.EntityObjects.Notifier.AttachmentImportance;
using Constants = Zalvofen.RenreTro.InfoTrack.Utility.Common.Constants;
using GlobalProperties = Zalvofen.RenreTro.BusinessService.Utility.GlobalProperties;
using Newtonsoft.Json;
using Helper = Zalvofen.RenreTro.BusinessService.Utility.Helper;

using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.ScheduledTask.DataMonitoring
{
    /// <summary>
    /// Holds no instance state. All shared state lives in the static fields below, which
    /// GetMonitoringStatus reloads from configuration on each call and which every later helper
    /// reads directly instead of taking them as parameters.
    /// </summary>
    class DataMonitoringHelper
    {
        /// <summary>
        /// Prefix written at the start of each log message, followed by the method name.
        /// </summary>
        private const string className = "DataMonitoringHelper";
        /// <summary>
        /// Event-log column and metric names. The ServerName metric is mapped to the computer
        /// column by GetEventLogMetricDescription, and timeStamp is the metric of the date-range
        /// filter built in GetInstanceCount.
        /// </summary>
        private const string computer = "Computer";
        private const string serverName = "ServerName";
        private const string timeStamp = "TimeStamp";
        /// <summary>
        /// Upper bound on zipped payload attachments archived per task. Values above 10 are
        /// replaced inside the payload step by Constants.MAX_HARD_CODED_ATTACHMENT_COUNT. Because
        /// the field is static, that replacement lasts for the remaining tasks until the next
        /// GetMonitoringStatus call reloads it.
        /// </summary>
        private static int MAX_ATTACHMENTS;
        /// <summary>
        /// Base folder for archive-before-terminate zips. An empty value makes
        /// ArchiveServiceInstanceMessages throw, which fails that instance's terminate.
        /// </summary>
        private static string ARCHIVE_LOCATION;
        /// <summary>
        /// Folder that receives the payload zips, their temporary unzipped instance folders and the
        /// context summary CSV; attachments are later referred to by file name only, relative to
        /// this folder.
        /// </summary>
        private static string ATTACHMENT_FOLDER;
        /// <summary>
        /// Maximum number of grouped entries written into one task's detail text. For ESB and
        /// event-log results a single counter spans all applications or servers, so this is the
        /// total for the task, not a per-section limit.
        /// </summary>
        private static int DESCRIPTION_LIST_COUNT;
        /// <summary>
        /// Descriptions and messages longer than this many characters are cut to this length and
        /// followed by "...".
        /// </summary>
        private static int DESCRIPTION_DISPLAY_CHARS;
        /// <summary>
        /// Separates the two bounds of a between or not-between filter value, so "10-20" becomes
        /// the range 10 to 20.
        /// </summary>
        private const char VALUE_SPLIT_CHAR = '-';
        /// <summary>
        /// Service instances with this ServiceClass are never archived, either for attachments or
        /// before terminate.
        /// </summary>
        private const string ROUTING_FAILURE_CLASS = "Routing Failure Report";
        private const string SECTION_LINE_BREAK = "=========================================================";
        /// <summary>
        /// True groups detail text by description or message text; false groups by error code,
        /// fault code or event id. The serializers also switch their count labels on it.
        /// </summary>
        private static bool IS_GROUPBY_DESCRIPTION;

        /// <summary>
        /// Returns null when the alarm has no scheduled activities. Otherwise it returns one report
        /// per query type present among the tasks, keyed by that type. The executionId is stored on
        /// every result row and used to register all attachments of this call for later clearing.
        /// </summary>
        internal static Dictionary<DataMonitorQueryType, MonitorGroupReport> GetMonitoringStatus(BizTalkEnvironmentSetting environment, InfoTrack.ActivitiesImpl.Notification.Email.Common.Alarm alarm, Guid executionId)
        {
            // These statics must be loaded before any per-task work. The serialization, archive
            // and context-summary helpers read them, and the attachment folder must be known
            // before payloads are downloaded.
            ARCHIVE_LOCATION = DatabaseHelper.GetGlobalPropertyValue(GlobalProperties.ARCHIVE_LOCATION);
            MAX_ATTACHMENTS = DatabaseHelper.GetMaxAttachmentsCount();
            DESCRIPTION_LIST_COUNT = DatabaseHelper.GetDescriptionListCount();
            DESCRIPTION_DISPLAY_CHARS = DatabaseHelper.GetDescriptionDisplayChars();
            IS_GROUPBY_DESCRIPTION = DatabaseHelper.GetIsGroupByDescription();
            ATTACHMENT_FOLDER = FolderStructure.GetAttachmentsFolder();
            // Both collections accumulate across all tasks of this alarm, not per task. The
            // context summary therefore covers every instance downloaded so far in this call, and
            // the final attachment registration includes every task's files.
            var downloadedServiceInstances = new StringList();
            var emailAttachmentNames = new EmailAttachments();

            // Prefix-to-namespace map that CreateContextPropertieSummaryFile uses to turn a
            // configured "Prefix.Name" property into the namespace it searches for in each context
            // XML file.
            var contextPropertiesPrefixNamespaces = new Dictionary<string, string>();
            // get context properties prefix and namespaces
            contextPropertiesPrefixNamespaces = new BizTalkMgmtDb(environment).GetContextPropertyPrefixNamespaces();

            var alarmName = alarm.Name;
            Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("{0}:{1}. Alarm Name:{2}: ####--START PROCESSING CYCLE--####", className, "GetMonitoringStatus", alarmName));
            // Each entry is a tuple of schedule, task configuration and the schedule activity
            // record; the activity is stamped with start and completion times and written back at
            // the end of its iteration.
            var taskActivities = B360Database.SchedulerDb.GetAllDataMonitoringActivityData(environment.id, alarm.AlarmId);

            // Null rather than an empty dictionary signals that nothing ran: no result rows, no
            // attachments and no reports are produced.
            if (taskActivities.Count == 0)
            {
                Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("{0}:{1}. Alarm Name:{2}: taskActivities.Count == 0. No scheduled activities, so returning without further processing", className, "GetMonitoringStatus", alarmName));
                return null;
            }

            Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("{0}:{1}. Alarm Name:{2}: Total Scheduled Activities to be processed : {3}", className, "GetMonitoringStatus", alarmName, taskActivities.Count));

            // Fetched once per call; every task's from and to dates are converted with this same
            // setting.
            var regional = Helper.GetConfiguredSystemRegionalSetting();
            Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("{0}:{1}. Alarm Name:{2}: System Regional Settings (TimeZone: {3}, System Time: {4})", className, "GetMonitoringStatus", alarmName, regional.timezone.timezoneId, regional.currentSystemTime));

            var results = new List<DataMonitorResult>();

            // Each task is processed independently. The try block below turns any failure in
            // querying, detail text, payloads or actions into an Exception result, so one failing
            // task does not stop the others from being stored.
            foreach (var alarmResult in taskActivities)
            {
                var schedule = alarmResult.Item1;
                var dataMonitorTaskData = alarmResult.Item2;
                var scheduleActivity = alarmResult.Item3;

                Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("{0}:{1}. Schedule:{2}. Task:{3} ", className, "GetMonitoringStatus", schedule.name, dataMonitorTaskData.name));

                //Set scheduled activity start time
                scheduleActivity.executionStart = DateTime.UtcNow;

                // Resolves the concrete query for this task: type, subtype, filters, thresholds,
                // date range and action settings. It runs outside the try, so an exception here is
                // not recorded as an Exception result and ends the whole call.
                var dataMonitorQuery = ScheduleTaskExecutor.GetDataMonitorQuery(schedule, dataMonitorTaskData, scheduleActivity);

                Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("{0}:{1}. Task: {2}, Query:{3}, SubQuery:{4} ", className, "GetMonitoringStatus", dataMonitorTaskData.name, dataMonitorQuery.queryType, dataMonitorQuery.querySubType));

                var filterDetails = string.Empty;

                // The filter summary is only logged. Each descriptor contributes a line such as
                // "Status = Suspended" followed by CRLF; with no composite filter the logged
                // summary is empty.
                if (dataMonitorQuery.compositeFilter != null)
                {
                    foreach (FilterDescriptor queryFilter in dataMonitorQuery.compositeFilter.filterDescriptorCollection)
                    {
                        filterDetails = filterDetails + queryFilter.member + " = " + queryFilter.value + "\r\n";
                    }
                }

                Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("Query:Class Name{0}:{1}", className, filterDetails));
                string instanceName = schedule.name;
                // Defaults for the stored result. Unknown is replaced by Exception in the catch.
                // instanceCount stays -1 when the failure happens before GetInstanceCount returns,
                // which lets a stored result show that the count was never obtained.
                DataMonitoringStatus monitorStatus = DataMonitoringStatus.Unknown;
                var monitorResult = string.Empty;
                var isActionTaken = false;
                int instanceCount = -1;  //-1 if error while fetching
                var exception = string.Empty;

                try
                {
                    // The window bounds are converted to UTC by default. GetInstanceCount uses
                    // them for the date filter, the event-log TimeStamp range and the Logic Apps
                    // metric window.
                    var fromTime = Helper.GetUtcDateTimeByRegionalSetting(dataMonitorQuery.fromDate, regional);
                    var toTime = Helper.GetUtcDateTimeByRegionalSetting(dataMonitorQuery.toDate, regional);
                    
                    Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("{0}:{1}. Task:{2}. From Time: {3}. To Time: {4} ", className, "GetMonitoringStatus", dataMonitorTaskData.name, fromTime, toTime));

                    object queryResult; //Query results are returned in this

                    // Four EDI subtypes take the window through GetDateTimeByRegionalSetting
                    // instead of the UTC conversion; other EDI subtypes and all other query types
                    // keep the UTC values. A subtype that is not an EDIQueryType name makes
                    // Enum.Parse throw, which gives an Exception result.
                    if (dataMonitorQuery.queryType == DataMonitorQueryType.EDIQuery)
                    {
                        var queryType = (EDIQueryType)Enum.Parse(typeof(EDIQueryType), dataMonitorQuery.querySubType);
                        switch (queryType)
                        {
                            case EDIQueryType.InterchangeAckStatus:
                            case EDIQueryType.TransactionSetDetails:
                            case EDIQueryType.InterchangeAggregateReport:
                            case EDIQueryType.TransactionSetAggregateReport:
                                {
                                    fromTime = Helper.GetDateTimeByRegionalSetting(dataMonitorQuery.fromDate, regional);
                                    toTime = Helper.GetDateTimeByRegionalSetting(dataMonitorQuery.toDate, regional);
                                }
                                break;
                        }
                    }
                    // Returns the count and passes back the raw collection in queryResult. The
                    // detail, payload and action steps below inspect it by type. Some sources
                    // leave it null (tracked message events, Logic Apps) or set a non-collection
                    // object (BAM), so those steps find nothing to work on.
                    instanceCount = GetInstanceCount(dataMonitorQuery, fromTime, toTime, out queryResult);

                    Logger.Info(InfotrackServiceType.DataMonitoring,
                        string.Format("{0}:{1}. Task:{2}. Instance Count: {2} ",
                        className, "GetMonitoringStatus", instanceCount));

                    // The error check comes first: the task is a Failure when the count satisfies
                    // the operator against messageErrorCount. Example: GreaterThan with an error
                    // count of 10 and 12 instances gives Failure; 8 instances gives Success.
                    switch (dataMonitorQuery.messageErrorOperator)
                    {
                        case MinMessagesOperator.LessThan:
                            monitorStatus = instanceCount < dataMonitorQuery.messageErrorCount
                                ? DataMonitoringStatus.Failure
                                : DataMonitoringStatus.Success;
                            break;

                        case MinMessagesOperator.Equal:
                            monitorStatus = instanceCount == dataMonitorQuery.messageErrorCount
                                ? DataMonitoringStatus.Failure
                                : DataMonitoringStatus.Success;
                            break;

                        case MinMessagesOperator.GreaterThan:
                            monitorStatus = instanceCount > dataMonitorQuery.messageErrorCount
                                ? DataMonitoringStatus.Failure
                                : DataMonitoringStatus.Success;
                            break;
                    }

                    Logger.Info(InfotrackServiceType.DataMonitoring,
                        string.Format("{0}:{1}. Task:{2}. Status (after error check): {2} ",
                        className, "GetMonitoringStatus", monitorStatus));

                    // The warning check runs only when the error check did not give Failure, and
                    // it overwrites the status. Example: error GreaterThan 10 and warning
                    // GreaterThan 5 with 7 instances ends as Warning, and with 3 instances ends as
                    // Success. If neither operator matches a case, the status stays Unknown.
                    if (monitorStatus == DataMonitoringStatus.Unknown ||
                        monitorStatus == DataMonitoringStatus.Success)
                    {
                        switch (dataMonitorQuery.messageWarningOperator)
                        {
                            case MinMessagesOperator.LessThan:
                                monitorStatus = instanceCount < dataMonitorQuery.messageWarningCount
                                ? DataMonitoringStatus.Warning
                                : DataMonitoringStatus.Success;
                                break;

                            case MinMessagesOperator.Equal:
                                monitorStatus = instanceCount == dataMonitorQuery.messageWarningCount
                                ? DataMonitoringStatus.Warning
                                : DataMonitoringStatus.Success;
                                break;

                            case MinMessagesOperator.GreaterThan:
                                monitorStatus = instanceCount > dataMonitorQuery.messageWarningCount
                                ? DataMonitoringStatus.Warning
                                : DataMonitoringStatus.Success;
                                break;
                        }
                    }
                    Logger.Info(InfotrackServiceType.DataMonitoring,
                        string.Format("{0}:{1}. Task:{2}. Status (after warning check): {3} ",
                        className, "GetMonitoringStatus", dataMonitorTaskData.name, monitorStatus));

                    // Detail text is built only when the task asks for it. Only message box, ESB
                    // and event-log results are handled; any other query type reaches the default
                    // and throws, which the catch records as an Exception status.
                    if (dataMonitorQuery.sendDetailInNotification)
                    {
                        Logger.Info(InfotrackServiceType.DataMonitoring,
                            string.Format("{0}:{1}. Task:{2}. Send Detail In Notification? {3} ",
                            className, "GetMonitoringStatus", dataMonitorTaskData.name, dataMonitorQuery.sendDetailInNotification));

                        switch (dataMonitorQuery.queryType)
                        {
                            case DataMonitorQueryType.MessageBoxQuery:
                                // Instances lacking either ErrorDescription or ErrorCode are left
                                // out. The rest are grouped by description or code, keeping the
                                // order in which keys first appear. A MessageInstances result
                                // fails this type test and leaves the detail text empty.
                                if (queryResult is ServiceInstances)
                                {
                                    int serviceInstanceLimit = 0;
                                    var serviceInstances = (ServiceInstances)queryResult;
                                    var svcInstDescriptionGrouped = serviceInstances.Where(objServiceInstance => objServiceInstance.ErrorDescription != null && objServiceInstance.ErrorCode != null)
                                      .GroupBy(serviceInstance => IS_GROUPBY_DESCRIPTION ? serviceInstance.ErrorDescription : serviceInstance.ErrorCode)
                                      .Select(groupedServiceInstance => new
                                      {
                                          Key = groupedServiceInstance.Key,
                                          serviceInstances = groupedServiceInstance
                                      }).ToList();

                                    StringBuilder builder = new StringBuilder();
                                    // Only the first DESCRIPTION_LIST_COUNT groups are written,
                                    // each represented by its first instance. Example: with a
                                    // limit of 2 and groups A, B and C, only A and B appear. A
                                    // limit of 0 or less writes nothing.
                                    foreach (var serviceInstanceKey in svcInstDescriptionGrouped)
                                    {
                                        if (serviceInstanceKey.serviceInstances != null && serviceInstanceKey.serviceInstances.Any() && serviceInstanceLimit < DESCRIPTION_LIST_COUNT)
                                        {
                                            var serviceInstance = serviceInstanceKey.serviceInstances.First();
                                            // The count passed in is recomputed over the whole
                                            // result for the representative's key. It uses the
                                            // same ordinal comparison as the grouping, so it
                                            // equals the group's size.
                                            var sericeInstanceSerializedText = SerializeServiceInstanceToReadbleText(serviceInstance, IS_GROUPBY_DESCRIPTION ? serviceInstances.Where(objectInstance => objectInstance.ErrorDescription != null && objectInstance.ErrorDescription.Equals(serviceInstance.ErrorDescription)).Count() : serviceInstances.Where(objectInstance => objectInstance.ErrorCode != null && objectInstance.ErrorCode.Equals(serviceInstance.ErrorCode)).Count());
                                            builder.AppendLine(sericeInstanceSerializedText);
                                            serviceInstanceLimit++;
                                        }
                                    }
                                    monitorResult = builder.ToString();
                                }
                                break;

                            case DataMonitorQueryType.ESBQuery:
                                // Faults are written in one section per distinct application name.
                                // faultCount is shared across sections, so DESCRIPTION_LIST_COUNT
                                // caps the total number of fault entries for the task.
                                if (queryResult is ESBFaults)
                                {
                                    ESBFaults faults = (ESBFaults)queryResult;
                                    var applicationNames = faults.Select(ev => ev.application).Distinct();
                                    var faultCount = 0;

                                    var container = new StringBuilder();

                                    foreach (var applicationName in applicationNames)
                                    {
                                        var faultsPerApplication = faults.Where(esb => esb.application.Equals(applicationName, StringComparison.CurrentCultureIgnoreCase))
                                        .GroupBy(fault => IS_GROUPBY_DESCRIPTION ? fault.exceptionMessage : fault.faultCode)
                                        .Select(groupedFault => new
                                        {
                                            Key = groupedFault.Key,
                                            esbFaults = groupedFault
                                        })
                                        .ToList();

                                        // A section header is written only while the shared cap
                                        // still has room. Once faultCount reaches the limit, every
                                        // later application is skipped, header included.
                                        if (faultsPerApplication != null && faultsPerApplication.Count() > 0 && faultCount < DESCRIPTION_LIST_COUNT)
                                        {
                                            container.AppendLine(SECTION_LINE_BREAK);
                                            container.AppendLine("ESB Fault Details in the application: " + applicationName);
                                            container.AppendLine(SECTION_LINE_BREAK);

                                            foreach (var faultKey in faultsPerApplication)
                                            {
                                                if (faultKey.esbFaults != null && faultKey.esbFaults.Any() && faultCount < DESCRIPTION_LIST_COUNT)
                                                {
                                                    var esbFault = faultKey.esbFaults.First(); ;
                                                    // The hosted base URL is read for each fault. When
                                                    // it is empty no link is built and
                                                    // SerializeESBFaultsToReadbleText leaves out the
                                                    // link line. The "&amp;" separator is decoded back
                                                    // to "&" by the XML parse in that method.
                                                    var currentDomainUrl = B360Database.AdminDb.GetRenreTroHostedURL();
                                                    var faultDetailsLinktoOpen = "";

                                                    if (!string.IsNullOrEmpty(currentDomainUrl))
                                                    {
                                                        faultDetailsLinktoOpen = currentDomainUrl + "/" + environment.name +
                                                                                 "/administration/esb-exception-management?FaultID=" +
                                                                                 esbFault.faultId + "&amp;DateTime=" + esbFault.datetime;
                                                    }

                                                    // The count is the number of faults in this
                                                    // application that share the representative's
                                                    // exception message or fault code, matching the key
                                                    // the faults were grouped by.
                                                    var esbFaultString =
                                                         SerializeESBFaultsToReadbleText(esbFault, IS_GROUPBY_DESCRIPTION ? faults.Where(objectFault => objectFault.exceptionMessage.Equals(esbFault.exceptionMessage) && objectFault.application.Equals(applicationName, StringComparison.CurrentCultureIgnoreCase)).Count() : faults.Where(objectFault => objectFault.faultCode.Equals(esbFault.faultCode) && objectFault.application.Equals(applicationName, StringComparison.CurrentCultureIgnoreCase)).Count(), faultDetailsLinktoOpen);

                                                    container.AppendLine(esbFaultString);
                                                    faultCount++;
                                                }
                                            }
                                        }
                                        // Reassigned after every application, so the final value
                                        // holds all sections written so far; with no faults it
                                        // stays empty.
                                        monitorResult = container.ToString();
                                    }
                                }
                                break;

                            case DataMonitorQueryType.EventLogQuery:
                                // Same sectioning as the ESB case, keyed by computer name, grouped
                                // by message or event id, and capped by one eventCount shared
                                // across servers. A blank line closes each server section.
                                if (queryResult != null && queryResult is EventLogDataCollection)
                                {
                                    var events = (EventLogDataCollection)queryResult;
                                    var eventServers = events.Select(ev => ev.computer).Distinct();
                                    var eventCount = 0;
                                    var outerBuilder = new StringBuilder();
                                    foreach (var evServer in eventServers)
                                    {
                                        var eventMessagesPerServer = events.Where(oEV => oEV.computer.Equals(evServer, StringComparison.CurrentCultureIgnoreCase))
                                        .GroupBy(ev => IS_GROUPBY_DESCRIPTION ? ev.message : ev.eventId)
                                        .Select(groupedEV => new
                                        {
                                            Key = groupedEV.Key,
                                            eventMessages = groupedEV
                                        })
                                        .ToList();

                                        if (eventMessagesPerServer != null && eventMessagesPerServer.Count() > 0 && eventCount < DESCRIPTION_LIST_COUNT)
                                        {
                                            outerBuilder.AppendLine(SECTION_LINE_BREAK);
                                            outerBuilder.AppendLine("Event Log Details in the server: " + evServer);
                                            outerBuilder.AppendLine(SECTION_LINE_BREAK);
                                            foreach (var eventKey in eventMessagesPerServer)
                                            {
                                                if (eventKey.eventMessages != null && eventKey.eventMessages.Any() && eventCount < DESCRIPTION_LIST_COUNT)
                                                {
                                                    var eventLogData = eventKey.eventMessages.First();

                                                    // The count covers events on this server that share
                                                    // the representative's message or event id,
                                                    // case-insensitive on the server name only.
                                                    var eventLogMessageString =
                                                         SerializeEventLogToReadbleText(eventLogData, IS_GROUPBY_DESCRIPTION ? events.Where(objectEventLog => objectEventLog.message.Equals(eventLogData.message)
                                                         && objectEventLog.computer.Equals(evServer, StringComparison.CurrentCultureIgnoreCase)).Count() : events.Where(objectEventLog => objectEventLog.eventId.Equals(eventLogData.eventId)
                                                         && objectEventLog.computer.Equals(evServer, StringComparison.CurrentCultureIgnoreCase)).Count());

                                                    outerBuilder.AppendLine(eventLogMessageString);
                                                    eventCount++;
                                                }
                                            }
                                            outerBuilder.AppendLine();
                                        }
                                    }
                                    monitorResult = outerBuilder.ToString();
                                }
                                break;

                            default:
                                throw new Exception("Unsupported querytype");
                        }
                    }

                    //-------------------------------------------------
                    // Payload Downloads
                    //-------------------------------------------------

                    var contextSummaryFileName = string.Empty;
                    // Payloads are downloaded when payload sending is on or context properties are
                    // configured. The context summary reads the _context.xml files saved alongside
                    // the payloads, so it cannot run without them. Only message box queries
                    // support this; any other type throws and gets an Exception status.
                    if (dataMonitorQuery.sendPayloadInNotification || !string.IsNullOrEmpty(dataMonitorQuery.commaSeperatedContextProperties))
                    {
                        Logger.Info(InfotrackServiceType.DataMonitoring,
                            string.Format("{0}:{1}. Task:{2}. Do we need to send payload (or) context in message? {3} ",
                            className, "GetMonitoringStatus", dataMonitorTaskData.name, "true"));

                        if (dataMonitorQuery.queryType == DataMonitorQueryType.MessageBoxQuery)
                        {
                            // A configured value above 10 is replaced by the hard-coded constant.
                            // The field is static, so later tasks in this call see the replaced
                            // value.
                            if (MAX_ATTACHMENTS > 10)
                            {
                                Logger.Info(InfotrackServiceType.DataMonitoring,
                                    string.Format("{0}:{1}. Task:{2}. Max Attachments configuration {0} is too high. So setting to 25",
                                    className, "GetMonitoringStatus", dataMonitorTaskData.name, MAX_ATTACHMENTS));
                                MAX_ATTACHMENTS = Constants.MAX_HARD_CODED_ATTACHMENT_COUNT;
                            }

                            // Service instances come straight from the result or are built from
                            // message instances. Any other result leaves an empty list, so nothing
                            // is archived and no attachment is added.
                            var serviceInstances = new ServiceInstances();
                            if (queryResult is ServiceInstances)
                            {
                                Logger.Info(InfotrackServiceType.DataMonitoring,
                                 string.Format("{0}:{1}. Task:{2}. Service Instances DM",
                                     className, "GetMonitoringStatus", dataMonitorTaskData.name));
                                serviceInstances = (ServiceInstances)queryResult;
                            }
                            else if (queryResult is MessageInstances)
                            {
                                Logger.Info(InfotrackServiceType.DataMonitoring,
                                string.Format("{0}:{1}. Task:{2}. Message Instances DM",
                                    className, "GetMonitoringStatus", dataMonitorTaskData.name));

                                serviceInstances = CreateServiceInstancesFromMessageInstances((MessageInstances)queryResult);
                            }
                            else
                            {
                                Logger.Warn(InfotrackServiceType.DataMonitoring,
                                    string.Format("{0}:{1}. Task:{2}. No service instances to process (send payload in notification)",
                                    className, "GetMonitoringStatus", dataMonitorTaskData.name));
                            }

                            if (serviceInstances != null)
                            {
                                int archivedCount = 0;
                                // Each archived instance is zipped into ATTACHMENT_FOLDER, its id
                                // kept for the cleanup and context summary, and its zip name added
                                // with Medium importance. A failure for one instance is logged and
                                // the loop moves on to the next.
                                foreach (var serviceInstance in serviceInstances)
                                {
                                    try
                                    {
                                        if (serviceInstance.ServiceClass != ROUTING_FAILURE_CLASS)
                                        {
                                            ArchiveServiceInstanceMessages(ATTACHMENT_FOLDER,
                                                environment,
                                                serviceInstance.ServiceInstanceID,
                                                serviceInstance.HostName);

                                            downloadedServiceInstances.Add(serviceInstance.ServiceInstanceID);
                                            emailAttachmentNames.Add(new EmailAttachment
                                            {
                                                name = serviceInstance.ServiceInstanceID + ".zip",
                                                importance = AttachmentImportance.Medium
                                            });
                                            archivedCount++;
                                            Logger.Info(InfotrackServiceType.DataMonitoring,
                                                    string.Format("{0}:{1}. Task:{2}. Adding instance ({3}) to email attachment collection",
                                                    className, "GetMonitoringStatus", dataMonitorTaskData.name, serviceInstance.ServiceInstanceID));
                                        }
                                        else
                                        {
                                            Logger.Info(InfotrackServiceType.DataMonitoring,
                                                    string.Format("{0}:{1}. Task:{2}. Ignoring instance ({3}), since it's routing failure?",
                                                    className, "GetMonitoringStatus", dataMonitorTaskData.name, serviceInstance.ServiceInstanceID));
                                        }

                                        // The cap counts only archived instances and is checked
                                        // after each one. A cap of 3 stops after the third zip
                                        // even if more instances remain. A cap of 0 stops after
                                        // the first instance unless archiving it threw, since the
                                        // check is skipped for an instance whose archive failed.
                                        if (archivedCount >= MAX_ATTACHMENTS)
                                        {
                                            break;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.Info(InfotrackServiceType.DataMonitoring,
                                            string.Format("{0}:{1}. Task:{2}. Unable to Archive Service Instance {3}. Exception: {4} ",
                                            className, "GetMonitoringStatus", dataMonitorTaskData.name, serviceInstance.ServiceInstanceID, ex));
                                        Logger.Info(InfotrackServiceType.DataMonitoring,
                                            string.Format("{0}:{1}. Task:{2}. If you see 'specified folder doesn't exist error, then path is too long.' ",
                                            className, "GetMonitoringStatus", dataMonitorTaskData.name));
                                    }
                                }

                                Logger.Info(InfotrackServiceType.DataMonitoring,
                                    string.Format("{0}:{1}. Task:{2}. Archived service instances Count: {3}. Max Attachments Count: {4}",
                                    className, "GetMonitoringStatus", dataMonitorTaskData.name, archivedCount, MAX_ATTACHMENTS));
                            }
                        }
                        else
                        {
                            throw new Exception("Unsupported querytype");
                        }

                        // Built before the cleanup below because it reads the _context.xml files
                        // inside the unzipped instance folders. It covers every instance
                        // downloaded so far in this call. The CSV is attached with High
                        // importance, above the Medium payload zips.
                        if (!string.IsNullOrEmpty(dataMonitorQuery.commaSeperatedContextProperties))
                        {
                            contextSummaryFileName = CreateContextPropertieSummaryFile(downloadedServiceInstances, dataMonitorQuery.commaSeperatedContextProperties, contextPropertiesPrefixNamespaces);
                            emailAttachmentNames.Add(new EmailAttachment()
                            {
                                name = contextSummaryFileName,
                                importance = AttachmentImportance.High
                            });
                            Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("Context Properties Summary: {0}", dataMonitorQuery.commaSeperatedContextProperties));
                        }
                    }

                    // Removes the unzipped folder of each downloaded instance while leaving its
                    // zip. Only the first directory whose path contains the instance id is
                    // deleted. A deletion failure is logged as a warning and does not affect the
                    // task's status.
                    if (downloadedServiceInstances.Count > 0)
                    {
                        Logger.Info(InfotrackServiceType.DataMonitoring,
                            string.Format("{0}:{1}. Task:{2}. Downloaded Service Instances Count: {3}",
                            className, "GetMonitoringStatus", dataMonitorTaskData.name, downloadedServiceInstances.Count));

                        Logger.Info(InfotrackServiceType.DataMonitoring,
                            string.Format("{0}:{1}. Task:{2}. Clearing all downloaded folders, leaving only zip files.",
                            className, "GetMonitoringStatus", dataMonitorTaskData.name));

                        var directories = Directory.GetDirectories(ATTACHMENT_FOLDER);

                        foreach (var serviceInstanceId in downloadedServiceInstances)
                        {
                            var foundDirectories = directories.Where(c => c.IndexOf(serviceInstanceId, StringComparison.OrdinalIgnoreCase) > 0).ToList();
                            if (foundDirectories.Any())
                            {
                                try
                                {
                                    Directory.Delete(foundDirectories.First(), true);
                                }
                                catch (Exception ex)
                                {
                                    Logger.Warn(InfotrackServiceType.DataMonitoring,
                                    string.Format("{0}:{1}. Task:{2}. Unable to delete temporary archieved service instance folders. Service Instance Id : {3}. Exception:{4}",
                                      className, "GetMonitoringStatus", dataMonitorTaskData.name, serviceInstanceId, ex));
                                }
                            }
                        }
                    }

                    //-------------------------------------------------
                    // ACTIONS
                    //-------------------------------------------------

                    if (dataMonitorQuery.isActionRequired)
                    {
                        Logger.Info(InfotrackServiceType.DataMonitoring,
                            string.Format("{0}:{1}. Task:{2}. Is Action Required (setting)? {3} ",
                            className, "GetMonitoringStatus", dataMonitorTaskData.name, dataMonitorQuery.isActionRequired));

                        // With actions enabled, an empty command is treated as a configuration
                        // error and fails this task with an Exception status, even when no action
                        // would have been needed.
                        if (string.IsNullOrEmpty(dataMonitorQuery.actionCommand))
                        {
                            throw new Exception("Action Command is null for the task " + schedule.name);
                        }

                        // Checks the configured condition (every time, on error or on warning)
                        // and, for message box queries, whether any instance has a status the
                        // command can act on.
                        if (IsActionRequired(monitorStatus, dataMonitorQuery, queryResult))
                        {
                            isActionTaken = true;

                            Logger.Info(InfotrackServiceType.DataMonitoring,
                                string.Format("{0}:{1}. Task:{2}. Is Task Action taken? {3} ",
                                className, "GetMonitoringStatus", dataMonitorTaskData.name, isActionTaken));

                            // Message box actions run inline and finish before this task's result
                            // is stored. ESB tasks only set isActionTaken. Any other query type
                            // throws, replacing an already evaluated status with Exception.
                            switch (dataMonitorQuery.queryType)
                            {
                                case DataMonitorQueryType.MessageBoxQuery:
                                    //Message Box Queries execute Specified Action (in ActionCommand)
                                    Logger.Info(InfotrackServiceType.DataMonitoring,
                                           string.Format("{0}:{1}. Task:{2}. Starting Async Action tasks for Message Box Query",
                                           className, "GetMonitoringStatus", dataMonitorTaskData.name));

                                    AsyncExecuteTaskActionOperation(environment, dataMonitorTaskData.name, scheduleActivity.id, dataMonitorTaskData.id, monitorStatus, dataMonitorQuery, queryResult);
                                    break;

                                case DataMonitorQueryType.ESBQuery:
                                    //ESB Queries DO NOT perform any actions, they just notify
                                    break;

                                default:
                                    throw new Exception("Unsupported querytype for Task Action");
                            }
                        }
                    }

                    ///-------------------------------------------------
                    /// Log result
                    ///-------------------------------------------------

                    Logger.Info(InfotrackServiceType.DataMonitoring,
                        string.Format("{0}:{1}. Alarm Name:{2}: Name:{3}: Result Status:{4}",
                        className, "GetMonitoringStatus", alarmName, instanceName, monitorStatus));
                }
                catch (Exception excep)
                {
                    exception = excep.ToString();
                    monitorStatus = DataMonitoringStatus.Exception;

                    Logger.Error(InfotrackServiceType.DataMonitoring,
                        string.Format("{0}:{1}. Alarm Name:{2}:  Name:{3}: Exception:{4}",
                        className, "GetMonitoringStatus", alarmName, instanceName, exception));
                }

                // Built after the try so every task is stored, including failed ones. Dates are
                // stored as UTC strings. These same objects are reformatted for the report XML
                // after the database insert, so the stored row and the report differ in date
                // format.
                var dataMonitorResult = new DataMonitorResult
                {
                    environmentId = dataMonitorQuery.environmentId,
                    scheduleId = schedule.id,
                    scheduleName = schedule.name,
                    scheduleActivityId = scheduleActivity.id,
                    dataMonitorTaskId = dataMonitorTaskData.id,
                    fromDate = Helper.ConvertToUTCDateTimeString(dataMonitorQuery.fromDate),
                    toDate = Helper.ConvertToUTCDateTimeString(dataMonitorQuery.toDate),
                    actualCount = instanceCount,
                    messageErrorCount = dataMonitorQuery.messageErrorCount,
                    messageErrorOperator = dataMonitorQuery.messageErrorOperator,
                    messageWarningCount = dataMonitorQuery.messageWarningCount,
                    messageWarningOperator = dataMonitorQuery.messageWarningOperator,
                    queryType = dataMonitorQuery.queryType,
                    querySubType = dataMonitorQuery.querySubType,
                    compositeFilter = dataMonitorTaskData.compositeFilter,
                    advancedFilters = dataMonitorTaskData.advancedFilters,
                    monitorStatus = monitorStatus,
                    monitorResult = monitorResult,
                    exception = exception,
                    isTaskActionTaken = isActionTaken,
                    sendDetailInNotification = dataMonitorQuery.sendDetailInNotification,
                    executionId = Convert.ToString(executionId),
                    dateRangeColumnName = dataMonitorQuery.dateRangeColumnName
                };

                // The insert and the activity update sit outside the per-task try; an exception
                // from either ends the whole call rather than just this task.
                results.Add(dataMonitorResult);
                B360Database.SchedulerDb.InsertDataMonitorResultData(dataMonitorResult);
                Logger.Info(InfotrackServiceType.DataMonitoring,
                    string.Format("{0}:{1}. Alarm Name:{2}: Name:{3}: Inserted Data Monitoring Result in Result table",
                    className, "GetMonitoringStatus", alarmName, instanceName));

                // The completion stamp closes the window opened by executionStart, and the
                // activity is written back only after its result row exists.
                scheduleActivity.executionComplete = DateTime.UtcNow;
                B360Database.SchedulerDb.UpdateScheduleActivityData(scheduleActivity);
                Logger.Info(InfotrackServiceType.DataMonitoring,
                    string.Format("{0}:{1}. Alarm Name:{2}: Name:{3}: Updated Scheduled Activity Data table",
                    className, "GetMonitoringStatus", alarmName, instanceName));
            }

            Logger.Info(InfotrackServiceType.DataMonitoring,
                string.Format("{0}:{1}. Alarm Name:{2}: Total Attachments : {3}",
                className, "GetMonitoringStatus", alarmName, emailAttachmentNames.Count));

            // Every attachment from all tasks is registered under this executionId. The importance
            // cast maps between the two enum types by underlying numeric value.
            if (emailAttachmentNames.Count > 0)
            {
                foreach (var attachment in emailAttachmentNames)
                {
                    DatabaseHelper.InsertAttachmentsToClear(attachment.name, executionId, (BusinessService.EntityObjects.AttachmentImportance)attachment.importance);
                }
            }

            // GroupBy yields each query type once, so the dictionary Add below cannot meet a
            // duplicate key, and every group has at least one result.
            var groupedResults = results
                .GroupBy(p => p.queryType)
                .Select(g => new
                {
                    queryType = g.Key,
                    monitoringResults = g
                }).ToList();

            var reportInResultGroup = new Dictionary<DataMonitorQueryType, MonitorGroupReport>();

            foreach (var resultGroup in groupedResults)
            {
                if (resultGroup.monitoringResults != null && resultGroup.monitoringResults.Any())
                {
                    // Every report receives the same attachment collection, so each query type's
                    // report lists the attachments of all tasks in this call.
                    var report = ConstructReportByDataMonitoringQueryType(alarm, resultGroup.queryType, resultGroup.monitoringResults, emailAttachmentNames);
                    var xmlData = string.Empty;

                    // Dates are parsed back from the stored UTC strings and rendered with
                    // DateTime.ToString, which follows the current culture. Each result's XML
                    // element is appended in turn, so xmlData holds several root elements in
                    // sequence.
                    foreach (var monitoringResult in resultGroup.monitoringResults)
                    {
                        monitoringResult.fromDate = Helper.ConvertToDateTime(monitoringResult.fromDate).ToString();
                        monitoringResult.toDate = Helper.ConvertToDateTime(monitoringResult.toDate).ToString();
                        xmlData += XmlSerializerHelper.Serialize<DataMonitorResult>(monitoringResult, "DataMonitorResult").OuterXml;
                    }

                    report.xmlData = xmlData;
                    reportInResultGroup.Add(resultGroup.queryType, report);
                }
            }

            Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("{0}:{1}. Alarm Name:{2}: ####--END PROCESSING CYCLE--####", className, "GetMonitoringStatus", alarmName));
            return reportInResultGroup;
        }

        /// <summary>
        /// Reloads the configured environment by id. GetInstanceCount queries with this setting
        /// rather than with the environment object passed into GetMonitoringStatus.
        /// </summary>
        private static BizTalkEnvironmentSetting EnrichBizTalkEnvironmentSetting(string environmentId)
        {
            return B360Database.EnvironmentDb.GetConfiguredEnvironment(environmentId);
        }

        /// <summary>
        /// Adds the date or age restriction to the task's filter, then runs the query matching
        /// queryType and subtype. Returns the number of records found, with 0 for a null
        /// collection. Unknown types or subtypes throw, which the caller turns into an Exception
        /// result.
        /// </summary>
        private static int GetInstanceCount(DataMonitorQuery dataMonitorQuery, DateTime fromDate, DateTime toDate, out object queryResult)
        {
            queryResult = null;
            var setting = EnrichBizTalkEnvironmentSetting(dataMonitorQuery.environmentId);
            CompositeFilter compositeFilter = null;

            // Date filtering is skipped when the column name is empty or "none" in any case; the
            // task's own filter is then used unchanged.
            if (!string.IsNullOrEmpty(dataMonitorQuery.dateRangeColumnName) && dataMonitorQuery.dateRangeColumnName.ToLower() != "none")
            {
                // A positive age takes precedence over the from/to window and filters the column
                // to be at or before now minus age minutes. Both helpers add descriptors to the
                // task's filter object in place and return it, or return null when that filter is
                // null.
                if (dataMonitorQuery.GetType().GetProperty("age") != null && dataMonitorQuery.age > 0)
                { //Catch Age properties that is sent by the DAO/Client? 
                    compositeFilter = AddAgeFilter(dataMonitorQuery.queryType, dataMonitorQuery.querySubType, dataMonitorQuery.compositeFilter, dataMonitorQuery.dateRangeColumnName, dataMonitorQuery.age);
                }
                else
                {
                    compositeFilter = AddDateTimeFilter(dataMonitorQuery.queryType, dataMonitorQuery.querySubType, dataMonitorQuery.compositeFilter, dataMonitorQuery.dateRangeColumnName, fromDate, toDate);
                }
            }
            else
            {
                compositeFilter = dataMonitorQuery.compositeFilter;
            }

            switch (dataMonitorQuery.queryType)
            {
                // The subtype must be a QueryType name. Messages returns message instances;
                // Completed, suspended and running subtypes return ServiceInstances. Both are
                // fetched with int.MaxValue as the limit.
                case DataMonitorQueryType.MessageBoxQuery:
                    var queryRequest = new QueryRequest()
                    {
                        queryType = (QueryType)Enum.Parse(typeof(QueryType), dataMonitorQuery.querySubType),
                        compositeFilter = compositeFilter
                    };

                    switch (queryRequest.queryType)
                    {
                        case QueryType.Messages:
                            MessageInstances messageInstances = new MessagesInstancesQueries(setting).GetAllMessages(queryRequest, int.MaxValue);
                            queryResult = messageInstances;
                            return messageInstances == null ? 0 : messageInstances.Count;
                        case QueryType.Completed:
                        case QueryType.SuspendedServiceInstances:
                        case QueryType.RunningServiceInstances:
                            ServiceInstances serviceInstances = new ServiceInstancesQueries(setting).GetAllServiceInstances(queryRequest, int.MaxValue);
                            queryResult = serviceInstances;
                            return serviceInstances == null ? 0 : serviceInstances.Count;
                        default:
                            throw new Exception("Unknown query type for Message Box Queries");
                    }

                // For TrackedServiceInstances the rows are returned. For MessageEvents only the
                // total-record out value is used and queryResult stays null, so no detail, payload
                // or action step can use those events.
                case DataMonitorQueryType.TrackingDataQuery:
                    var trackingQueryRequest = new TrackingQueryRequest()
                    {
                        queryType = (TrackingQueryType)Enum.Parse(typeof(TrackingQueryType), dataMonitorQuery.querySubType),
                        compositeFilter = compositeFilter
                    };
                    var trackingDataDao = new TrackingDataQueries(setting);
                    if (trackingQueryRequest.queryType == TrackingQueryType.TrackedServiceInstances)
                    {
                        TrackingServiceInstances trackingServiceInstances = trackingDataDao.GetAllTrackedServiceInstances(trackingQueryRequest, int.MaxValue);
                        queryResult = trackingServiceInstances;
                        return trackingServiceInstances == null ? 0 : trackingServiceInstances.Count;
                    }
                    else if (trackingQueryRequest.queryType == TrackingQueryType.MessageEvents)
                    {
                        int totalRecCount;
                        trackingDataDao.GetAllTrackedMessageEvents(trackingQueryRequest, int.MaxValue, out totalRecCount);
                        return totalRecCount;
                    }
                    else
                    {
                        throw new Exception("Unknown Tracking Query Type");
                    }
                // The where clause is built from the filter and the count is taken by subtype.
                // queryResult is set to the data access object, not to rows, so the later type
                // checks find neither instances nor faults.
                case DataMonitorQueryType.BAMQuery:
                    var bamWhereClause = CompositeFilter.GetWhereClauseString(compositeFilter);
                    var bamDao = new BAMPrimaryImportDb(setting);
                    queryResult = bamDao;
                    return bamDao.GetCountForBAMQuery(dataMonitorQuery.querySubType, bamWhereClause);

                // Requires an ESB exception database connection string for the environment;
                // without one the task fails with an Exception status before any query runs.
                case DataMonitorQueryType.ESBQuery:
                    var esbDao = new EsbExceptionDb(setting.id);

                    if (String.IsNullOrEmpty(esbDao.ESBExceptionDbConnectionString))
                    {
                        throw new Exception("ESB Portal is not configured");
                    }

                    var esbWhereClause = CompositeFilter.GetWhereClauseString(compositeFilter); ;
                    ESBFaults esbFaults = esbDao.GetFaults(esbWhereClause, int.MaxValue, null);
                    queryResult = esbFaults;
                    return esbFaults == null ? 0 : esbFaults.Count;

                // Each EDI subtype has its own fetch method, all called with the filter and
                // int.MaxValue. The returned list becomes queryResult and its count is the
                // instance count.
                case DataMonitorQueryType.EDIQuery:
                    var ediQueryType = (EDIQueryType)Enum.Parse(typeof(EDIQueryType), dataMonitorQuery.querySubType);
                    var ediDao = new EDIQueryExecution(setting);
                    switch (ediQueryType)
                    {
                        case EDIQueryType.InterchangeAckStatus:
                            EDIInterchangeStatusList interchangeStatusTypes = ediDao.GetInterchangeStatusRecords(compositeFilter, int.MaxValue);
                            queryResult = interchangeStatusTypes;
                            return interchangeStatusTypes == null ? 0 : interchangeStatusTypes.Count;
                        case EDIQueryType.BatchStatus:
                            EDIBatchStatusList ediBatchStatusList = ediDao.GetBatchStatusRecords(compositeFilter, int.MaxValue);
                            queryResult = ediBatchStatusList;
                            return ediBatchStatusList == null ? 0 : ediBatchStatusList.Count;
                        case EDIQueryType.AS2MDNStatus:
                            EDIAS2StatusList ediAS2StatusList = ediDao.GetAS2StatusRecords(compositeFilter, int.MaxValue);
                            queryResult = ediAS2StatusList;
                            return ediAS2StatusList == null ? 0 : ediAS2StatusList.Count;
                        case EDIQueryType.TransactionSetDetails:
                            EDITransactionSetDetailList transactionSetDetailList = ediDao.GetTransactionSetStatusRecords(compositeFilter, int.MaxValue);
                            queryResult = transactionSetDetailList;
                            return transactionSetDetailList == null ? 0 : transactionSetDetailList.Count;
                        case EDIQueryType.InterchangeAggregateReport:
                            EDIInterchangeAggregateDetailList ediInterchangeAggregateDetailList = ediDao.GetInterchangeAggregateDetails(compositeFilter, int.MaxValue);
                            queryResult = ediInterchangeAggregateDetailList;
                            return ediInterchangeAggregateDetailList == null ? 0 : ediInterchangeAggregateDetailList.Count;
                        case EDIQueryType.TransactionSetAggregateReport:
                            EDITransactionSetAggregateDetailList transactionSetAggregateDetailList = ediDao.GetTransactionSetAggregateDetails(compositeFilter, int.MaxValue);
                            queryResult = transactionSetAggregateDetailList;
                            return transactionSetAggregateDetailList == null ? 0 : transactionSetAggregateDetailList.Count;
                        case EDIQueryType.FunctionalAckStatus:
                            EDIFunctionalAckStatusDetailsList functionalAckStatusDetailsList = ediDao.GetFunctionalAckStatusDetials(compositeFilter, int.MaxValue);
                            queryResult = functionalAckStatusDetailsList;
                            return functionalAckStatusDetailsList == null ? 0 : functionalAckStatusDetailsList.Count;
                        default:
                            throw new Exception("Unknown EDI Query Type");
                    }

                // The subtype holds JSON for a LogicAppsMonitoringSetting naming a subscription,
                // resource and metric. A client-credentials token request is prepared from the
                // stored credentials of that subscription, for the Azure management resource.
                case DataMonitorQueryType.LogicAppsQuery:
                    var objLogicApp = JsonConvert.DeserializeObject<LogicAppsMonitoringSetting>(dataMonitorQuery.querySubType);
                    var subscriptionDetails = AzureADManager.GetAzureSubscription(objLogicApp.subscriptionName);

                    if (subscriptionDetails == null)
                    {
                        throw new Exception("Unable to find the given azure subscription " + objLogicApp.subscriptionName);
                    }

                    AzureTokenRequest reqTokenRequest = new AzureTokenRequest();
                    reqTokenRequest.client_id = subscriptionDetails.ClientId;
                    reqTokenRequest.client_secret = subscriptionDetails.SecertKey;
                    reqTokenRequest.grant_type = "client_credentials";
                    reqTokenRequest.resource = "https://management.core.windows.net/";
                    
                    // When a gateway proxy server is configured, the process-wide
                    // ServicePointManager protocols are set to TLS 1.0 through 1.2 and the handler
                    // routes through that proxy. Otherwise the handler keeps its default settings.
                    var hostSetting = B360Database.AdminDb.GetGatewaySetting();
                    var handler = new System.Net.Http.HttpClientHandler();
                    if (hostSetting != null)
                    {
                        if (!string.IsNullOrEmpty(hostSetting.proxy?.server))
                        {
                            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                            handler.Proxy = AzureADManager.GetWebProxy(GatewayHelper.ConvertGatewayProxy(hostSetting.proxy));
                        }
                    }
                    LogicAppsInsights insightHelper = new LogicAppsInsights(reqTokenRequest, handler, subscriptionDetails.TentantId, subscriptionDetails.SubscriptionId);

                    var resourceId = objLogicApp.resourceId;

                    // StartTime is set only when the date column is exactly "Time Stamp";
                    // otherwise it stays DateTime.MinValue, so the metric covers everything up to
                    // toDate. The metric name must be a LogicAppsFilterMetrics value or Enum.Parse
                    // throws.
                    var metricDescription = new MetricsCountCriteria()
                    {
                        StartTime = dataMonitorQuery.dateRangeColumnName.Equals("Time Stamp") ? fromDate : default(DateTime),
                        EndTime = toDate,
                        Metric = (LogicAppsFilterMetrics)Enum.Parse(typeof(LogicAppsFilterMetrics), objLogicApp.metricName)
                    };
                    var result = insightHelper.GetMetricsCount(resourceId, metricDescription);

                    // A null metric becomes 0. The value is rounded with Math.Round's default
                    // round-half-to-even rule, so 2.5 gives 2 and 3.5 gives 4. queryResult stays
                    // null for this source.
                    var countForStatus = result.GetValueOrDefault();
                    Logger.Info(InfotrackServiceType.DataMonitoring, $"Count returned from metric type {objLogicApp.metricName} is {countForStatus}");
                    return (int)Math.Round(countForStatus);

                // Event-log queries need the Advanced Event Viewer enabled for the environment;
                // otherwise the task fails with an Exception status.
                case DataMonitorQueryType.EventLogQuery:
                    var isAEVEnabled = B360Database.AdminDb.IsAdvancedEventViewerEnabled(setting);
                    if (!isAEVEnabled)
                    {
                        throw new Exception("Advanced Event Viewer is not enabled for the environment: " + setting.name + ". Please go to Settings>Advanced Event Viewer to enable!");
                    }

                    // The subtype is JSON naming servers, event types, one log and sources. Each
                    // value is quote-escaped and placed in an IN list, so servers A and it's
                    // become Computer IN ('A','it''s').
                    var eventLogSourceFilter = JsonConvert.DeserializeObject<EventLogSourceFilter>(dataMonitorQuery.querySubType);

                    var eventWhereClause = " AND Computer IN ('" + String.Join("','", eventLogSourceFilter.eventServerNames.Select(EscapeSqlValue)) + "') "
                                      + "AND Type IN ('" + String.Join("','", eventLogSourceFilter.eventTypes.Select(EscapeSqlValue)) + "') "
                                      + "AND  EventLog ='" + EscapeSqlValue(eventLogSourceFilter.eventLog) + "' "
                                       + "AND Source IN ('" + String.Join("','", eventLogSourceFilter.eventSources.Select(EscapeSqlValue)) + "') ";


                    // The date window becomes TimeStamp >= from AND TimeStamp <= to. It is
                    // expressed as one advanced filter with a nested sub-condition and rendered by
                    // GetEventLogFilterCondition inside parentheses.
                    if (!string.IsNullOrEmpty(dataMonitorQuery.dateRangeColumnName) && dataMonitorQuery.dateRangeColumnName.ToLower() != "none")
                    {
                        var advancedFilter = new AdvancedFilter();
                        advancedFilter.filterMetric = timeStamp;
                        advancedFilter.filterType = AdvancedFilterType.DateTime;
                        advancedFilter.filterOperator = AdvancedFilterOperator.IsGreaterThanOrEqualTo;
                        advancedFilter.filterValue = Helper.ConvertToUTCDateTimeString(fromDate);
                        advancedFilter.filterOperation = AdvancedFilterOperation.AND;
                        advancedFilter.additionalFilterConditions = new AdvancedFilters();

                        var advancedSubConditionAddCriteria = new AdvancedFilter();
                        advancedSubConditionAddCriteria.filterMetric = timeStamp;
                        advancedSubConditionAddCriteria.filterType = AdvancedFilterType.DateTime;
                        advancedSubConditionAddCriteria.filterOperator = AdvancedFilterOperator.IsLessThanOrEqualTo;
                        advancedSubConditionAddCriteria.filterValue = Helper.ConvertToUTCDateTimeString(toDate);
                        advancedFilter.additionalFilterConditions.Add(advancedSubConditionAddCriteria);

                        eventWhereClause = eventWhereClause + " AND (" + GetEventLogFilterCondition(advancedFilter) + ")";
                    }

                    // Attach Advanced filters
                    eventWhereClause += GetEventLogAdvancedFilterConditions(dataMonitorQuery.advancedFilters, eventLogSourceFilter.logicalOperation);

                    // The task's advanced filters have been appended, joined by the source
                    // filter's logical operation. The clause runs against the event viewer store
                    // for this environment id.
                    EventLogDataCollection eventLogs = B360Database.AEVDb.GetEventLogs(eventWhereClause, setting.id);
                    queryResult = eventLogs;
                    return eventLogs == null ? 0 : eventLogs.Count;

                default:
                    throw new Exception("Unsupported Data Monitoring Type");
            }
        }

        /// <summary>
        /// Doubles single quotes so a value stays inside a quoted SQL literal, turning it's into
        /// it''s. A null value stays null, which string.Join renders as an empty string.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Picks the worst status by fixed precedence: any Failure gives Critical, then any
        /// Warning, then any Exception gives Error, then all Success gives Healthy. Example:
        /// Success plus Unknown gives Unknown. An empty array counts as all Success and gives
        /// Healthy.
        /// </summary>
        private static MonitorStatus GetOverallStatus(DataMonitorResult[] results)
        {
            if (results.Any(x => x.monitorStatus == DataMonitoringStatus.Failure))
            {
                return MonitorStatus.Critical;
            }

            if (results.Any(x => x.monitorStatus == DataMonitoringStatus.Warning))
            {
                return MonitorStatus.Warning;
            }

            if (results.Any(x => x.monitorStatus == DataMonitoringStatus.Exception))
            {
                return MonitorStatus.Error;
            }

            if (results.All(x => x.monitorStatus == DataMonitoringStatus.Success))
            {
                return MonitorStatus.Healthy;
            }

            return MonitorStatus.Unknown;
        }

        /// <summary>
        /// Adds a from/to pair of descriptors to the given filter in place and returns the same
        /// object. A null filter is returned as null, so the query then runs with no filter and no
        /// date restriction. Dates are written as UTC strings.
        /// </summary>
        private static CompositeFilter AddDateTimeFilter(DataMonitorQueryType dataMonitorQuery,
            string dataMonitorQuerySubType,
          CompositeFilter filter,
            string dateRangeColumnName,
            DateTime fromDateTime,
                DateTime toDateTime)
        {
            CompositeFilter compositeFilter = filter;

            if (compositeFilter == null)
            {
                return compositeFilter;
            }

            var startDate = Helper.ConvertToUTCDateTimeString(fromDateTime);
            var endDate = Helper.ConvertToUTCDateTimeString(toDateTime);

            if (compositeFilter.filterDescriptorCollection == null)
            {
                compositeFilter.filterDescriptorCollection = new FilterDescriptorCollection();
            }

            // Tracking queries whose column name starts with "Start" bound two different columns:
            // Start Time at or after the window start and End Time at or before the window end.
            // Every other case bounds the named column on both sides.
            if (dataMonitorQuery == DataMonitorQueryType.TrackingDataQuery && dateRangeColumnName.StartsWith("Start"))
            {
                var filterDescriptorStart = new FilterDescriptor
                {
                    member = "Start Time",
                    memberType = FilterMemberType.Standard,
                    filterOperator = FilterOperator.IsGreaterThanOrEqualTo,
                    value = startDate
                };
                compositeFilter.filterDescriptorCollection.Add(filterDescriptorStart);

                var filterDescriptorEnd = new FilterDescriptor
                {
                    member = "End Time",
                    memberType = FilterMemberType.Standard,
                    filterOperator = FilterOperator.IsLessThanOrEqualTo,
                    value = endDate
                };
                compositeFilter.filterDescriptorCollection.Add(filterDescriptorEnd);
            }
            else
            {
                var filterDescriptorStart = new FilterDescriptor
                {
                    member = dateRangeColumnName,
                    memberType = FilterMemberType.Standard,
                    filterOperator = FilterOperator.IsGreaterThanOrEqualTo,
                    value = startDate
                };
                compositeFilter.filterDescriptorCollection.Add(filterDescriptorStart);

                var filterDescriptorEnd = new FilterDescriptor
                {
                    member = dateRangeColumnName,
                    memberType = FilterMemberType.Standard,
                    filterOperator = FilterOperator.IsLessThanOrEqualTo,
                    value = endDate
                };
                compositeFilter.filterDescriptorCollection.Add(filterDescriptorEnd);
            }

            return compositeFilter;
        }

        /// <summary>
        /// Adds one descriptor to the given filter in place: the column must be at or before the
        /// Helper.GetTimeStamp time minus age minutes. With age 30 and a 10:00 timestamp, rows at
        /// or before 09:30 match. A null filter is returned as null.
        /// </summary>
        private static CompositeFilter AddAgeFilter(DataMonitorQueryType dataMonitorQuery, string dataMonitorQuerySubType, CompositeFilter filter, string dateRangeColumnName, int age)
        {
            CompositeFilter compositeFilter = filter;

            if (compositeFilter == null)
            {
                return compositeFilter;
            }

            var greaterThanTime = Helper.ConvertToUTCDateTimeString(Helper.GetTimeStamp().AddMinutes(-age));

            if (compositeFilter.filterDescriptorCollection == null)
            {
                compositeFilter.filterDescriptorCollection = new FilterDescriptorCollection();
            }

            var filterDescriptorStart = new FilterDescriptor
            {
                member = dateRangeColumnName,
                memberType = FilterMemberType.Standard,
                filterOperator = FilterOperator.IsLessThanOrEqualTo,
                value = greaterThanTime
            };
            compositeFilter.filterDescriptorCollection.Add(filterDescriptorStart);

            return compositeFilter;
        }

        /// <summary>
        /// Builds one query type's report from its results, grouped by schedule. A plain-text body,
        /// a one-line short text and an overall status are returned in a MonitorGroupReport.
        /// xmlData is left empty for the caller to fill. An HTML table is also assembled, and its
        /// header colour comes from the query type.
        /// </summary>
        private static MonitorGroupReport ConstructReportByDataMonitoringQueryType(InfoTrack.ActivitiesImpl.Notification.Email.Common.Alarm alarm, DataMonitorQueryType queryType, IEnumerable<DataMonitorResult> dataMonitorResults, EmailAttachments attachmentNames)
        {
            var errorBox = HtmlEmailHelper.ConstructErrorBox();
            var goodBox = HtmlEmailHelper.ConstructGoodBox();
            var warningBox = HtmlEmailHelper.ConstructWarningBox();

            // Materialized once because the results are enumerated for grouping, for both text
            // bodies and again by GetOverallStatus.
            var localResults = dataMonitorResults as DataMonitorResult[] ?? dataMonitorResults.ToArray();

            // Results are grouped by schedule id. Each group's header fields (name, thresholds,
            // actual count, status) are taken from its first result.
            var groupResults = localResults
                .GroupBy(p => p.scheduleId)
                .Select(g => new
                {
                    scheduleId = g.Key,
                    result = g
                }).ToList();

            var sb = new StringBuilder();

            foreach (var resultGroup in groupResults)
            {
                var data = resultGroup.result.Where(c => c.scheduleId == resultGroup.scheduleId).First();

                const string FOOTER_PARAGRAPH_STYLE = "border-width:1px; border-spacing:2px; border-style:solid; border-color:gray; border-collapse:collapse;";
                const string FOOTER_HEADLINE_STYLE = "text-align:left; color:#FFF; border-width:1px; border-style:solid; border-color:gray; padding:5px;";

                sb.Append(string.Format("<table style='{0}'>", FOOTER_PARAGRAPH_STYLE));
                // colspan 5 matches the five columns of the per-result rows below.
                sb.Append(string.Format("<tr><th style='{0}' colspan='5'>{1}</th>", FOOTER_HEADLINE_STYLE, data.scheduleName));

                // Thresholds are shown as operator symbol and count, so a GreaterThan warning of 5
                // reads "> 5".
                sb.Append(string.Format("<tr><td style='{0}' colspan='2'>Overall Status: {1}</td><td style='{0}'>Warning Count: {2}</td>" +
                    "<td style='{0}'>Error Count: {3}</td><td style='{0}'>Actual Count: {4}</td></tr>", FOOTER_HEADLINE_STYLE,
                    data.monitorStatus, ConvertMessageOperatorToSymbol(data.messageWarningOperator) + " " + data.messageWarningCount, ConvertMessageOperatorToSymbol(data.messageErrorOperator) + " " + data.messageErrorCount,
                    data.actualCount));

                sb.Append(string.Format("<tr><th style='{0}'></th><th style='{0}'>Status</th><th style='{0}'>Start Time</th><th style='{0}'>End Time</th><th style='{0}'>Is Action Taken?</th></tr>", FOOTER_HEADLINE_STYLE));

                foreach (var item in resultGroup.result)
                {
                    // The first cell shows the box markup for the status. Failure or any exception
                    // text gives the error box, and Success or Warning then overrides it. Unknown
                    // without an exception leaves the cell empty.
                    var customCss = string.Empty;
                    if (item.monitorStatus == DataMonitoringStatus.Failure || !string.IsNullOrEmpty(item.exception))
                    {
                        customCss = errorBox;
                    }

                    if (item.monitorStatus == DataMonitoringStatus.Success)
                    {
                        customCss = goodBox;
                    }

                    if (item.monitorStatus == DataMonitoringStatus.Warning)
                    {
                        customCss = warningBox;
                    }

                    // The action column applies only to message box queries; other types always
                    // show N/A.
                    var isActionTaken = "N/A";

                    if (queryType == DataMonitorQueryType.MessageBoxQuery)
                    {
                        isActionTaken = item.isTaskActionTaken ? "Yes" : "No";
                    }

                    sb.Append(string.Format("<tr><td style='{0}'>{1}</td><td style='{0}'>{2}</td><td style='{0}'>{3}</td><td style='{0}'>{4}</td><td style='{0}'>{5}</td></tr>", FOOTER_HEADLINE_STYLE, customCss, item.monitorStatus, item.fromDate, item.toDate, isActionTaken));

                    // Line breaks in the detail text become <br/> so its line layout survives
                    // inside the HTML cell.
                    if (item.sendDetailInNotification && !string.IsNullOrEmpty(item.monitorResult))
                    {
                        var formattedMonitorResult = item.monitorResult.Replace("\r\n", "<br/>").Replace("\n", "<br/>").Replace("\r", "<br/>");
                        sb.Append(string.Format("<tr><td style='{0}' colspan='5'>{1}</td></tr>", FOOTER_HEADLINE_STYLE, formattedMonitorResult));
                    }

                    if (!string.IsNullOrEmpty(item.exception))
                    {
                        sb.Append(string.Format("<tr><td style='{0}' colspan='5'>{1}</td></tr>", FOOTER_HEADLINE_STYLE, item.exception));
                    }
                }
                sb.Append("</table>");
                sb.Append("<hr/>");
            }

            // The plain-text body repeats the same per-schedule data. Expectations and result rows
            // are separated by dashed lines.
            var plainSb = new StringBuilder();

            foreach (var resultGroup in groupResults)
            {
                var data = resultGroup.result.Where(c => c.scheduleId == resultGroup.scheduleId).First();
                plainSb.AppendLine(string.Format("{0}", data.scheduleName));
                plainSb.AppendLine(string.Format("Expected Warning Count: {0}", ConvertMessageOperatorToSymbol(data.messageWarningOperator) + " " + data.messageWarningCount));
                plainSb.AppendLine(string.Format("Expected Error Count: {0}", ConvertMessageOperatorToSymbol(data.messageErrorOperator) + " " + data.messageErrorCount));
                plainSb.AppendLine(string.Format("Actual Count: {0}", data.actualCount));
                plainSb.AppendLine(string.Format("Overall Status: {0}", data.monitorStatus));
                // Prints the error operator's enum name, such as GreaterThan.
                plainSb.AppendLine(string.Format("Condition: {0}", data.messageErrorOperator));

                plainSb.AppendLine("-----------------------------------------------------------------------");
                plainSb.AppendLine("Status | Start Time | End Time | Is Action Taken?");
                plainSb.AppendLine("-----------------------------------------------------------------------");

                foreach (var item in resultGroup.result)
                {
                    var isActionTaken = "N/A";

                    if (queryType == DataMonitorQueryType.MessageBoxQuery)
                    {
                        // Shows the boolean as True or False, unlike the Yes or No used in the
                        // HTML table.
                        isActionTaken = item.isTaskActionTaken.ToString();
                    }

                    plainSb.AppendLine(string.Format("{0} | {1} | {2} | {3} ", item.monitorStatus, item.fromDate, item.toDate, isActionTaken));

                    if (item.sendDetailInNotification && !string.IsNullOrEmpty(item.monitorResult))
                    {
                        plainSb.Append(string.Format("Instance Detail: {0}", item.monitorResult));
                    }

                    if (!string.IsNullOrEmpty(item.exception))
                    {
                        plainSb.Append(string.Format("Exception Detail: {0}", item.exception));
                    }
                }

                plainSb.AppendLine("-----------------------------------------------------------------------");
            }

            // The overall status covers every result of this query type, across all schedules.
            var monitorStatus = GetOverallStatus(localResults);
            var title = string.Format("Data Monitoring Report ({0}). Overall Status: {1}", queryType, monitorStatus);

            var monitorGroupHeaderColor = DataMonitorQuerytypeHtmlHeaderColor(queryType);

            StringBuilder htmlMessage = new StringBuilder();
            htmlMessage.Append(string.Format("<table style='{0}'>", "border-width:1px; border-spacing:2px; border-style:solid; border-color:gray; border-collapse:collapse;"));
            htmlMessage.Append(string.Format("<tr bgcolor='{1}'><td style='{0}' bgcolor='{1}'>{2}</td></tr>","text-align:left; color:Black; border-width:1px; border-style:solid; border-color:gray; padding:5px;", monitorGroupHeaderColor, title));
            htmlMessage.Append(string.Format("<tr><td style='{0}'>{1}</td></tr>", "text-align:left; color:#FFF; border-width:1px; border-style:solid; border-color:gray; padding:5px;", sb));
            htmlMessage.Append("</table>");
            htmlMessage.ToString();

            var plainText = new StringBuilder();
            plainText.AppendLine(title);
            plainText.AppendLine(plainSb.ToString());
            var plainTextStr = plainText.ToString();

            // Example: an EDIQuery report for alarm Nightly with a Critical status reads "Data
            // Monitoring (EDIQuery) for alarm (Nightly) is Critical."
            var shortText = string.Format("Data Monitoring ({0}) for alarm ({1}) is ", queryType, alarm.Name);

            switch (monitorStatus)
            {
                case MonitorStatus.Healthy:
                    shortText = shortText + "Healthy.";
                    break;
                case MonitorStatus.Critical:
                    shortText = shortText + "Critical.";
                    break;
                case MonitorStatus.Unknown:
                    shortText = shortText + "Unknown.";
                    break;
                case MonitorStatus.Warning:
                    shortText = shortText + "Warning.";
                    break;
                case MonitorStatus.Error:
                    shortText = shortText + "Internal Error.";
                    break;
                default:
                    // Reached only for a MonitorStatus value not listed above; GetOverallStatus
                    // returns only listed values.
                    throw new ArgumentOutOfRangeException();
            }

            var result = new MonitorGroupReport()
            {
                xmlData = string.Empty,
                plainText = plainTextStr,
                shortText = shortText,
                monitorStatus = monitorStatus,
                attachmentNames = attachmentNames
            };

            return result;
        }

        /// <summary>
        /// Renders a threshold operator for the report: LessThan as "&lt;", Equal as "=" and
        /// GreaterThan as "&gt;". Any other value throws, which would abort building the whole
        /// report.
        /// </summary>
        private static string ConvertMessageOperatorToSymbol(MinMessagesOperator messagesOperator)
        {
            switch (messagesOperator)
            {
                case MinMessagesOperator.LessThan:
                    return "<";

                case MinMessagesOperator.Equal:
                    return "=";

                case MinMessagesOperator.GreaterThan:
                    return ">";

                default:
                    throw new ArgumentOutOfRangeException("messagesOperator");
            }
        }

        /// <summary>
        /// Purpose: This will provide the condition for the Monitoring group, to provide a different color coding for the headers
        /// </summary>
        /// <param name="queryType"></param>
        /// <returns></returns>
        internal static string DataMonitorQuerytypeHtmlHeaderColor(DataMonitorQueryType queryType)
        {
            // Returns the hex colour placed in the report's title row for this query type; an
            // unlisted type throws ArgumentOutOfRangeException.
            switch (queryType)
            {
                case DataMonitorQueryType.MessageBoxQuery:
                    return "#F2F5A9";

                case DataMonitorQueryType.TrackingDataQuery:
                    return "#81DAF5";

                case DataMonitorQueryType.BAMQuery:
                    return "#81F7D8";

                case DataMonitorQueryType.ESBQuery:
                    return "#F5BCA9";

                case DataMonitorQueryType.EDIQuery:
                    return "#F5A9BC";

                case DataMonitorQueryType.LogicAppsQuery:
                    return "#55B5B1";

                case DataMonitorQueryType.EventLogQuery:
                    return "#47341D";

                default:
                    throw new ArgumentOutOfRangeException("queryType");
            }
        }

        #region Task Actions

        /// <summary>
        /// Repeats the IsActionRequired check, then sends message box queries to
        /// ExecuteMessageBoxQueriesAction. ESB queries take no action, and any other type throws.
        /// Runs synchronously on the caller's thread.
        /// </summary>
        private static void AsyncExecuteTaskActionOperation(BizTalkEnvironmentSetting environment, string dataMonitorTaskName, int activityId, int dataMonitorTaskId,
           DataMonitoringStatus dataMonitorStatus, DataMonitorQuery dataMonitorQuery, object queryResult)
        {
            if (!IsActionRequired(dataMonitorStatus, dataMonitorQuery, queryResult))
            {
                return;
            }

            switch (dataMonitorQuery.queryType)
            {
                case DataMonitorQueryType.MessageBoxQuery:
                    //Message Box Queries are instances, so they need action
                    ExecuteMessageBoxQueriesAction(environment, dataMonitorTaskName, activityId, dataMonitorTaskId, dataMonitorQuery, queryResult);
                    break;

                case DataMonitorQueryType.ESBQuery:
                    break;

                default:
                    throw new Exception("Unknown Query type, no actions performed");
            }
        }

        /// <summary>
        /// Applies the configured suspend, resume or terminate command to each eligible service
        /// instance. Each instance is handled separately, and its outcome, exception text and
        /// optional archive bytes are written as a DataMonitorTaskResultAction. The command matches
        /// case-insensitively, and a command other than these three does nothing.
        /// </summary>
        private static void ExecuteMessageBoxQueriesAction(BizTalkEnvironmentSetting environment, string dataMonitorTaskName, int activityId, int dataMonitorTaskId, DataMonitorQuery dataMonitorQuery, object queryResult)
        {
            Logger.Info(InfotrackServiceType.DataMonitoring,
               string.Format("{0}:{1}.START-- Auto Correct Action on activity {2} ",
               className, "AsyncExecuteTaskActionOperation", activityId.ToString()));

            var serviceInstances = new ServiceInstances();
            // Message results are converted to service instances. Any other result is logged as an
            // error and leaves an empty list, so no command below acts on anything.
            if (queryResult is MessageInstances)
            {
                serviceInstances = CreateServiceInstancesFromMessageInstances((MessageInstances)queryResult);
            }
            else if (queryResult is ServiceInstances)
            {
                serviceInstances = (ServiceInstances)queryResult;
            }
            else
            {
                Logger.Error(InfotrackServiceType.DataMonitoring, string.Format("{0}:{1}. Unknown data passed, cannot perform any action.",
                    className, "AsyncExecuteTaskActionOperation"));
            }

            var bizTalkQueryBusinessService = new BizTalkQueryBusinessService(environment);

            if (dataMonitorQuery.actionCommand.ToLower() == "suspend")
            {
                // Suspend targets Active, ResumableMemory and ResumableOrchestration instances, a
                // wider set than the Active-only check in IsActionRequiredForMBQ that gated this
                // call.
                var filteredSuspendableServiceInstances = serviceInstances.Where(c => c.ServiceInstanceStatus == ServiceInstanceStatusDisplayEnum.Active
                                                                                      || c.ServiceInstanceStatus == ServiceInstanceStatusDisplayEnum.ResumableMemory
                                                                                      || c.ServiceInstanceStatus == ServiceInstanceStatusDisplayEnum.ResumableOrchestration).ToList();

                if (filteredSuspendableServiceInstances.Count > 0)
                {
                    Logger.Info(InfotrackServiceType.DataMonitoring,
                     string.Format("{0}:{1}. Task:{2}. Action:TERMINATE. Instances to suspend (Count):{3}",
                     className, "ExecuteMessageBoxQueriesAction", dataMonitorTaskName, filteredSuspendableServiceInstances.Count));
                }

                int successSuspenedCount = 0;

                foreach (var serviceInstance in filteredSuspendableServiceInstances)
                {
                    // Each instance is sent alone in a one-item collection, so a failure on one
                    // does not stop the others and each outcome is recorded separately.
                    var singleServiceInstance = new ServiceInstances();
                    singleServiceInstance.Add(serviceInstance);

                    var dataMonitorActionResult = new DataMonitorTaskResultAction()
                        {
                           activityId = activityId,
                           dataMonitorTaskId = dataMonitorTaskId,
                           actionCommand = dataMonitorQuery.actionCommand,
                           actionCommandArguments = dataMonitorQuery.actionCommandArguments,
                           actionWhen = dataMonitorQuery.actionWhen,
                           actionOutcome = DataMonitorActionOutcome.Unknown,
                           instanceId = serviceInstance.ServiceInstanceID,
                           instanceName = serviceInstance.ServiceName,
                           instanceDetail = string.IsNullOrEmpty(serviceInstance.ErrorDescription) ? string.Empty : serviceInstance.ErrorDescription
                        };

                    try
                    {
                        bizTalkQueryBusinessService.ExecuteServiceInstanceOperation(singleServiceInstance, ServiceInstanceOperation.Suspend, "");
                        dataMonitorActionResult.actionOutcome = DataMonitorActionOutcome.Success;
                        Logger.Info(InfotrackServiceType.DataMonitoring,
                         string.Format("{0}:{1}. Task:{2}. Successfully Suspended : {3}",
                         className, "ExecuteMessageBoxQueriesAction", dataMonitorTaskName, serviceInstance.ServiceInstanceID));
                    }
                    catch (Exception excep)
                    {
                        dataMonitorActionResult.actionOutcome = DataMonitorActionOutcome.Failure;
                        dataMonitorActionResult.exception = excep.ToString();
                    }

                    B360Database.SchedulerDb.InsertDataMonitoringResultAction(dataMonitorActionResult, null);
                    successSuspenedCount++;
                }

                Logger.Info(InfotrackServiceType.DataMonitoring,
                  string.Format("{0}:{1}. Task:{2}. Total instances Suspended: {3}",
                  className, "ExecuteMessageBoxQueriesAction", dataMonitorTaskName, successSuspenedCount));
            }

            if (dataMonitorQuery.actionCommand.ToLower() == "resume")
            {
                // Resume targets only SuspendedResumable instances.
                var filteredResumableServiceInstances = serviceInstances.Where(c => c.ServiceInstanceStatus == ServiceInstanceStatusDisplayEnum.SuspendedResumable).ToList();

                if (filteredResumableServiceInstances.Count > 0)
                {
                    Logger.Info(InfotrackServiceType.DataMonitoring,
                        string.Format("{0}:{1}. Task:{2}. Action:RESUME. Instances to suspend (Count):{3}",
                        className, "ExecuteMessageBoxQueriesAction", dataMonitorTaskName, filteredResumableServiceInstances.Count));
                }

                int successResumeCount = 0;

                foreach (var serviceInstance in filteredResumableServiceInstances)
                {
                    var singleServiceInstance = new ServiceInstances();
                    singleServiceInstance.Add(serviceInstance);

                    var dataMonitorActionResult = new DataMonitorTaskResultAction()
                    {
                        activityId = activityId,
                        dataMonitorTaskId = dataMonitorTaskId,
                        actionCommand = dataMonitorQuery.actionCommand,
                        actionCommandArguments = dataMonitorQuery.actionCommandArguments,
                        actionWhen = dataMonitorQuery.actionWhen,
                        actionOutcome = DataMonitorActionOutcome.Unknown,
                        instanceId = serviceInstance.ServiceInstanceID,
                        instanceName = serviceInstance.ServiceName,
                        instanceDetail = string.IsNullOrEmpty(serviceInstance.ErrorDescription) ? string.Empty : serviceInstance.ErrorDescription,
                    };

                    try
                    {
                        // Retry count is the number of times that service instance has been retried.
                        if (dataMonitorQuery.restrictNumberOfRetries > 0)
                        {
                            // The retry count is read from tracking data for each instance. An
                            // instance is skipped only when its count is strictly above the limit,
                            // so with a limit of 3 an instance at 3 retries is resumed and one at
                            // 4 is not.
                            TrackingDataQueries dao = new TrackingDataQueries(environment);
                            int siRetryCount = dao.GetServiceInstanceRetryCount(serviceInstance.ServiceInstanceID);
                            if (siRetryCount > dataMonitorQuery.restrictNumberOfRetries)
                            {
                                string message = string.Format("Maximum retries reached. Configured Value :{0}. Current Retry Count :{1}", dataMonitorQuery.restrictNumberOfRetries, siRetryCount);
                                dataMonitorActionResult.actionOutcome = DataMonitorActionOutcome.Failure;
                                dataMonitorActionResult.exception = message;
                                Logger.Warn(InfotrackServiceType.DataMonitoring,
                                    string.Format("{0}:{1}. Task:{2}. Action:Resume. Warning: {3}",
                                    className, "ExecuteMessageBoxQueriesAction", dataMonitorTaskName, message));

                                continue;
                            }
                        }

                        bizTalkQueryBusinessService.ExecuteServiceInstanceOperation(singleServiceInstance, ServiceInstanceOperation.Resume, "");
                        dataMonitorActionResult.actionOutcome = DataMonitorActionOutcome.Success;
                        Logger.Info(InfotrackServiceType.DataMonitoring,
                            string.Format("{0}:{1}. Task:{2}. Successfully Resumed : {3}",
                            className, "ExecuteMessageBoxQueriesAction", dataMonitorTaskName, serviceInstance.ServiceInstanceID));

                    }
                    catch (Exception excep)
                    {
                        dataMonitorActionResult.actionOutcome = DataMonitorActionOutcome.Failure;
                        dataMonitorActionResult.exception = excep.ToString();
                        Logger.Warn(InfotrackServiceType.DataMonitoring,
                            string.Format("{0}:{1}. Task:{2}. Action:Resume. Exception:{3}",
                            className, "ExecuteMessageBoxQueriesAction", dataMonitorTaskName, excep.Message));
                    }

                    B360Database.SchedulerDb.InsertDataMonitoringResultAction(dataMonitorActionResult, null);
                    successResumeCount++;
                }

                Logger.Info(InfotrackServiceType.DataMonitoring,
                  string.Format("{0}:{1}. Task:{2}. Total instances Resumed: {3}",
                  className, "ExecuteMessageBoxQueriesAction", dataMonitorTaskName, successResumeCount));
            }

            if (dataMonitorQuery.actionCommand.ToLower() == "terminate")
            {
                // Terminate targets suspended (resumable or not), active, resumable-in-memory,
                // resumable-orchestration and dehydrated instances, wider than the suspended-only
                // check in IsActionRequiredForMBQ.
                var filteredTerminateServiceInstances = serviceInstances.Where(c => c.ServiceInstanceStatus == ServiceInstanceStatusDisplayEnum.SuspendedResumable ||
                                                                    c.ServiceInstanceStatus == ServiceInstanceStatusDisplayEnum.SuspendedNonResumable ||
                                                                    c.ServiceInstanceStatus == ServiceInstanceStatusDisplayEnum.Active ||
                                                                    c.ServiceInstanceStatus == ServiceInstanceStatusDisplayEnum.ResumableMemory ||
                                                                    c.ServiceInstanceStatus == ServiceInstanceStatusDisplayEnum.ResumableOrchestration ||
                                                                    c.ServiceInstanceStatus == ServiceInstanceStatusDisplayEnum.Dehydrated).ToList();

                if (filteredTerminateServiceInstances.Count > 0)
                {
                    Logger.Info(InfotrackServiceType.DataMonitoring,
                        string.Format("{0}:{1}. Task:{2}. Action:TERMINATE. Instances to suspend (Count):{3}",
                        className, "ExecuteMessageBoxQueriesAction", dataMonitorTaskName, filteredTerminateServiceInstances.Count));
                }

                int successTerminateCount = 0;

                foreach (var serviceInstance in filteredTerminateServiceInstances)
                {
                    var singleServiceInstance = new ServiceInstances();
                    singleServiceInstance.Add(serviceInstance);

                    var dataMonitorActionResult = new DataMonitorTaskResultAction()
                    {
                        activityId = activityId,
                        dataMonitorTaskId = dataMonitorTaskId,
                        actionCommand = dataMonitorQuery.actionCommand,
                        actionCommandArguments = dataMonitorQuery.actionCommandArguments,
                        actionWhen = dataMonitorQuery.actionWhen,
                        actionOutcome = DataMonitorActionOutcome.Unknown,
                        instanceId = serviceInstance.ServiceInstanceID,
                        instanceName = serviceInstance.ServiceName,
                        instanceDetail = string.IsNullOrEmpty(serviceInstance.ErrorDescription) ? string.Empty : serviceInstance.ErrorDescription
                    };

                    // Holds the zip bytes when archiving ran and is stored with the action row; it
                    // stays null when archiving was not configured, not applicable or failed.
                    byte[] data = null;
                    bool archiveSuccess = false;

                    try
                    {
                        // Archiving before terminate applies only to non-routing-failure instances
                        // when the task enables it. The zip goes to ARCHIVE_LOCATION, not the
                        // attachment folder, and is read fully into memory.
                        if (serviceInstance.ServiceClass != ROUTING_FAILURE_CLASS && dataMonitorQuery.archiveBeforeTerminate)
                        {
                            data = GetArchiveServiceInstanceFileContent(ArchiveServiceInstanceMessages(ARCHIVE_LOCATION,
                                environment,
                                serviceInstance.ServiceInstanceID,
                                serviceInstance.HostName));

                            archiveSuccess = true;

                            Logger.Info(InfotrackServiceType.DataMonitoring,
                                string.Format("{0}:{1}. Task:{2}. Service Instance : {3} is not 'Routing Failure Report'. Is Archive Successful :{4}. ",
                                className, "ExecuteMessageBoxQueriesAction", dataMonitorTaskName, serviceInstance.ServiceInstanceID, archiveSuccess));
                        }
                        else
                        {
                            Logger.Info(InfotrackServiceType.DataMonitoring,
                                string.Format("{0}:{1}. Task:{2}. Service Instance : {3} Is 'Routing Failure Report' or Archive before terminate is not configured. ",
                                className, "ExecuteMessageBoxQueriesAction", dataMonitorTaskName, serviceInstance.ServiceInstanceID));
                        }
                    }
                    catch (Exception exemental)
                    {
                        dataMonitorActionResult.actionOutcome = DataMonitorActionOutcome.Failure;
                        dataMonitorActionResult.exception = "Archive before terminate is set but experienced issues during archive." + exemental;
                        Logger.Warn(InfotrackServiceType.DataMonitoring,
                            string.Format("{0}:{1}. Task:{2}. Action:TERMINATE. Exception:{3}",
                            className, "ExecuteMessageBoxQueriesAction", dataMonitorTaskName, "Archive before terminate is set but experienced issues during archive." + exemental.Message));
                    }

                    Logger.Info(InfotrackServiceType.DataMonitoring,
                                string.Format("{0}:{1}. Task:{2}. Instance:{3}, ArchiveBeforeTerminate:{4}. IsArchiveSuccessful:{5}. Action Outcome:{6}",
                                className, "ExecuteMessageBoxQueriesAction", serviceInstance.ServiceInstanceID, dataMonitorTaskName, dataMonitorQuery.archiveBeforeTerminate, archiveSuccess, dataMonitorActionResult.actionOutcome));

                    // An Unknown outcome means no archive failure was recorded. Terminate then
                    // runs for routing failures, for tasks without archive-before-terminate, or
                    // after a successful archive. A Failure outcome from archiving blocks the
                    // terminate for that instance.
                    if (dataMonitorActionResult.actionOutcome == DataMonitorActionOutcome.Unknown)
                    {
                        if (serviceInstance.ServiceClass == ROUTING_FAILURE_CLASS || !dataMonitorQuery.archiveBeforeTerminate || (dataMonitorQuery.archiveBeforeTerminate & archiveSuccess))
                        {
                            try
                            {
                                bizTalkQueryBusinessService.ExecuteServiceInstanceOperation(singleServiceInstance, ServiceInstanceOperation.Terminate, "");
                                dataMonitorActionResult.actionOutcome = DataMonitorActionOutcome.Success;
                                Logger.Info(InfotrackServiceType.DataMonitoring,
                                    string.Format("{0}:{1}. Task:{2}. Successfully Terminated : {3}",
                                    className, "ExecuteMessageBoxQueriesAction", dataMonitorTaskName, serviceInstance.ServiceInstanceID));
                                successTerminateCount++;
                            }
                            catch (Exception excep)
                            {
                                dataMonitorActionResult.actionOutcome = DataMonitorActionOutcome.Failure;
                                dataMonitorActionResult.exception = excep.ToString();
                                Logger.Warn(InfotrackServiceType.DataMonitoring,
                                    string.Format("{0}:{1}. Task:{2}. Action:TERMINATE. Exception:{3}",
                                    className, "ExecuteMessageBoxQueriesAction", dataMonitorTaskName, excep.Message));
                            }
                        }
                        else
                        {
                            Logger.Info(InfotrackServiceType.DataMonitoring,
                                string.Format("{0}:{1}. Task:{2}. Did not perform TERMINATE action for {3}, since Archive didn't work correctly.",
                                className, "ExecuteMessageBoxQueriesAction", dataMonitorTaskName, serviceInstance.ServiceInstanceID));
                        }
                    }
                    else
                    {
                        Logger.Info(InfotrackServiceType.DataMonitoring,
                                string.Format("{0}:{1}. Task:{2}. Did not perform TERMINATE action for {3}, since previous step is failure.",
                                className, "ExecuteMessageBoxQueriesAction", dataMonitorTaskName, serviceInstance.ServiceInstanceID));
                    }

                    // The row is written for every terminate candidate, whether terminated,
                    // blocked or failed, together with any archive bytes.
                    B360Database.SchedulerDb.InsertDataMonitoringResultAction(dataMonitorActionResult, data);
                }

                Logger.Info(InfotrackServiceType.DataMonitoring,
                  string.Format("{0}:{1}. Task:{2}. Total instances terminated: {3}",
                  className, "ExecuteMessageBoxQueriesAction", dataMonitorTaskName, successTerminateCount));
            }

            Logger.Info(InfotrackServiceType.DataMonitoring,
                string.Format("{0}:{1}.END-- Auto Correct Action on activity {2} ",
                className, "AsyncExecuteTaskActionOperation", activityId.ToString()));
        }

        /// <summary>
        /// EveryTime skips the status check. OnErrorCondition requires Failure, OnWarningCondition
        /// requires Warning, and any other value returns false. Message box queries must then also
        /// have an instance the command can act on. Other query types return true once the
        /// condition matches.
        /// </summary>
        private static bool IsActionRequired(DataMonitoringStatus dataMonitorStatus, DataMonitorQuery dataMonitorQuery, object queryResult)
        {
            if (dataMonitorQuery.actionWhen != DataMonitorActionWhen.EveryTime)
            {
                //Action is required only when the task status matches the configured alerting state
                var isAlertingStateMatched = dataMonitorQuery.actionWhen == DataMonitorActionWhen.OnErrorCondition && dataMonitorStatus == DataMonitoringStatus.Failure;
                var isWarningStateMatched = dataMonitorQuery.actionWhen == DataMonitorActionWhen.OnWarningCondition && dataMonitorStatus == DataMonitoringStatus.Warning;

                if (!isAlertingStateMatched && !isWarningStateMatched)
                {
                    return false;
                }
            }

            //Do following checks only if query type is Message Box Queries (No need to check for ESB or TrackingData queries)
            if (dataMonitorQuery.queryType == DataMonitorQueryType.MessageBoxQuery)
            {
                //If no actions found on result, no point in doing this.
                return IsActionRequiredForMBQ(queryResult, dataMonitorQuery.actionCommand);
            }

            return true;
        }

        /// <summary>
        /// Returns true only when at least one instance has a status the command requires. Null or
        /// unrecognised results give an empty list and return false, and unknown commands return
        /// false.
        /// </summary>
        private static bool IsActionRequiredForMBQ(object queryResult, string actionCommand)
        {
            var serviceInstances = new ServiceInstances();
            if (queryResult is MessageInstances)
            {
                serviceInstances = CreateServiceInstancesFromMessageInstances((MessageInstances)queryResult);
            }
            else if (queryResult is ServiceInstances)
            {
                serviceInstances = (ServiceInstances)queryResult;
            }

            if (serviceInstances.Count == 0)
            {
                return false;
            }

            if (actionCommand.ToLower() == "resume")
            {
                if (serviceInstances.ToList().Where(c => c.ServiceInstanceStatus == ServiceInstanceStatusDisplayEnum.SuspendedResumable).ToList().Any())
                {
                    return true;
                }
            }

            // Suspend is considered needed only when some instance is Active, even though the
            // suspend action also acts on resumable-in-memory and resumable-orchestration
            // instances.
            if (actionCommand.ToLower() == "suspend")
            {
                if (serviceInstances.ToList().Where(c => c.ServiceInstanceStatus == ServiceInstanceStatusDisplayEnum.Active).ToList().Any())
                {
                    return true;
                }
            }

            // Terminate is considered needed only when some instance is suspended, resumable or
            // not.
            if (actionCommand.ToLower() == "terminate")
            {
                if (serviceInstances.ToList().Where(c => new[] {
                                                                        ServiceInstanceStatusDisplayEnum.SuspendedResumable,
                                                                        ServiceInstanceStatusDisplayEnum.SuspendedNonResumable }.Contains(c.ServiceInstanceStatus)).ToList().Any())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Saves the messages of the service instance under the base folder path and zips them
        /// </summary>
        /// <param name="baseFolderPath"></param>
        /// <param name="setting"></param>
        /// <param name="serviceInstanceId"></param>
        /// <param name="hostName"></param>
        /// <returns></returns>
        private static string ArchiveServiceInstanceMessages(string baseFolderPath, BizTalkEnvironmentSetting setting, string serviceInstanceId, string hostName)
        {
            // Saves the instance's messages into a folder named by the instance id under the base
            // path, then zips that folder to a sibling id.zip and returns the zip path. The
            // unzipped folder is left in place for the caller to read or delete.
            if (string.IsNullOrEmpty(baseFolderPath))
            {
                throw new Exception("Archive location not configured, please configure it via Settings>System Settings screen.");
            }

            var queryExecution = new QueryExecution(setting);
            var serviceInstanceArchiveFolder = Path.Combine(baseFolderPath, serviceInstanceId);

            if (!Directory.Exists(serviceInstanceArchiveFolder))
            {
                Directory.CreateDirectory(serviceInstanceArchiveFolder);
            }

            // A trailing backslash is appended because the folder path is handed to
            // SaveToFolderServiceInstanceMessages in that form.
            serviceInstanceArchiveFolder = string.Format("{0}\\", serviceInstanceArchiveFolder);

            queryExecution.SaveToFolderServiceInstanceMessages(serviceInstanceArchiveFolder, serviceInstanceId, hostName);

            var zipFilePath = Path.Combine(baseFolderPath, string.Format("{0}.zip", serviceInstanceId));
            ZipHelper.ZipFolder(zipFilePath, serviceInstanceArchiveFolder);

            return zipFilePath;
        }

        /// <summary>
        /// Reads the whole file into one array of exactly the file's length; the file is opened
        /// read-only and closed when done.
        /// </summary>
        private static byte[] GetArchiveServiceInstanceFileContent(string filePath)
        {
            using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            using (BinaryReader binaryReader = new BinaryReader(fileStream))
                return binaryReader.ReadBytes((Int32)fileStream.Length);
        }

        #endregion Task Actions

        #region Helper methods
        /// <summary>
        /// Formats one service instance as a fixed block of labelled lines for the detail text.
        /// Creation and suspended times are shown in local time, and serviceCount is the size of
        /// its group. The error description must be non-null, which the grouping filter guarantees.
        /// </summary>
        private static string SerializeServiceInstanceToReadbleText(ServiceInstance serviceInstance, int serviceCount)
        {
            var sb = new StringBuilder();
            sb.AppendLine("Service Instance Detail:");
            sb.AppendLine("-----------------------------------------");
            sb.AppendLine(string.Format("Name:{0}", serviceInstance.ServiceName));
            sb.AppendLine(string.Format("Instance Status:{0}", serviceInstance.ServiceInstanceStatus));
            sb.AppendLine(string.Format("Adapter:{0}", serviceInstance.Adapter));
            sb.AppendLine(string.Format("Application:{0}", serviceInstance.Application));
            sb.AppendLine(string.Format("Creation Time:{0}", Helper.ConvertToLocalTime(Helper.ConvertToDateTime(serviceInstance.CreationTime))));
            sb.AppendLine(string.Format("Suspended Time:{0}", Helper.ConvertToLocalTime(Helper.ConvertToDateTime(serviceInstance.SuspendedTime))));
            sb.AppendLine(string.Format("URI:{0}", serviceInstance.URI));
            sb.AppendLine(string.Format("HostName:{0}", serviceInstance.HostName));
            sb.AppendLine("-----------------------------------------");
            sb.AppendLine("Error Details:");
            sb.AppendLine("Number of Service Instances by " + (IS_GROUPBY_DESCRIPTION ? "Error Description: " : "Error Code: ") + serviceCount);
            sb.AppendLine(string.Format("Error Code:{0}", serviceInstance.ErrorCode));
            // With DESCRIPTION_DISPLAY_CHARS at 100, a 150-character description is shown as its
            // first 100 characters plus "...", and one of 100 or fewer is shown whole.
            sb.AppendLine(string.Format("Error Description:{0}", serviceInstance.ErrorDescription.Count() <= DESCRIPTION_DISPLAY_CHARS ? serviceInstance.ErrorDescription : serviceInstance.ErrorDescription.Substring(0, DESCRIPTION_DISPLAY_CHARS) + "..."));
            sb.AppendLine(string.Format("Error Processing Server:{0}", serviceInstance.ErrorProcessingServer));
            sb.AppendLine("-----------------------------------------");

            return sb.ToString();
        }

        /// <summary>
        /// Formats one representative event with its group count, id, type and message, cutting the
        /// message at DESCRIPTION_DISPLAY_CHARS like the service instance text.
        /// </summary>
        private static string SerializeEventLogToReadbleText(EventLogData eventLogData, int eventCount)
        {
            var sb = new StringBuilder();
            sb.AppendLine("Number of Event Log by " + (IS_GROUPBY_DESCRIPTION ? "Event Description: " : "Event Code: ") + eventCount);
            sb.AppendLine(string.Format("Event Code: {0}", eventLogData.eventId));
            sb.AppendLine(string.Format("Event Type: {0}", eventLogData.type));
            sb.AppendLine(string.Format("Event Description: {0}", eventLogData.message.Count() <= DESCRIPTION_DISPLAY_CHARS ? eventLogData.message : eventLogData.message.Substring(0, DESCRIPTION_DISPLAY_CHARS) + "..."));
            sb.AppendLine("------------------------------------------------------------------------");

            return sb.ToString();
        }

        /// <summary>
        /// Formats one representative fault with its group count, code, type and description cut at
        /// DESCRIPTION_DISPLAY_CHARS. A link line is added only when a link was built.
        /// </summary>
        private static string SerializeESBFaultsToReadbleText(ESBFault esbFault, int faultCount, string faultDetailsPageLink)
        {
            var sb = new StringBuilder();
            sb.AppendLine(" Number of Faults by " + (IS_GROUPBY_DESCRIPTION ? "Exception Message: " : "Fault Code: ") + faultCount);
            sb.AppendLine(string.Format("Fault Code: {0}", esbFault.faultCode));
            sb.AppendLine(string.Format("Error Type: {0}", esbFault.errorType));
            sb.AppendLine(string.Format("Fault Description: {0}", esbFault.faultDescription.Count() <= DESCRIPTION_DISPLAY_CHARS ? esbFault.faultDescription : esbFault.faultDescription.Substring(0, DESCRIPTION_DISPLAY_CHARS) + "..."));

            if (!string.IsNullOrEmpty(faultDetailsPageLink))
            {
                // The link is parsed as XML only to decode entities such as &amp;. A character
                // that is invalid in an XML attribute makes LoadXml throw. The space before the
                // closing quote is kept in the href.
                var xmlString = string.Format("<a href='" + faultDetailsPageLink + " '></a>");
                var xml = new XmlDocument();
                xml.LoadXml(xmlString);
                var esbFaultDetailsHref = xml.FirstChild.Attributes["href"].Value;

                sb.AppendLine(string.Format("Fault Details Link: {0} ", esbFaultDetailsHref));
            }

            sb.AppendLine("------------------------------------------------------------------------");

            return sb.ToString();
        }

        /// <summary>
        /// Writes a CSV whose header row is the configured property list as given. Each
        /// _context.xml file in a downloaded instance's folder adds one row of property values in
        /// header order. Returns the new file's name, not its full path.
        /// </summary>
        private static string CreateContextPropertieSummaryFile(StringList downloadedServiceInstancesIds,
        string commaSeparatedContextProperties, Dictionary<string, string> contextPropertiesPrefixNamespaces)
        {
            if (String.IsNullOrEmpty(commaSeparatedContextProperties))
            {
                throw new Exception("no context properties supplied");
            }

            // Properties are split on commas with no trimming, so spaces after commas become part
            // of the property names looked up below.
            string[] arrProps = commaSeparatedContextProperties.Split(new char[] { ',' });

            StringBuilder csvString = new StringBuilder();
            csvString.AppendLine(commaSeparatedContextProperties);

            var directories = Directory.GetDirectories(ATTACHMENT_FOLDER);

            foreach (var serviceInstanceId in downloadedServiceInstancesIds)
            {
                var foundInXMLDirectories = directories.Where(c => c.IndexOf(serviceInstanceId, StringComparison.OrdinalIgnoreCase) > 0).ToList();

                if (foundInXMLDirectories.Any())
                {
                    foreach (string file in Directory.GetFiles(foundInXMLDirectories.First()))
                    {
                        // Only files whose name ends with "_context" and whose extension is
                        // exactly ".xml" are read; other saved message files are ignored.
                        if (Path.GetExtension(file) == ".xml" && Path.GetFileNameWithoutExtension(file).EndsWith("_context"))
                        {
                            var csvLine = string.Empty;
                            XmlDocument xmlDoc = new XmlDocument();
                            xmlDoc.Load(file);
                            foreach (var prop in arrProps)
                            {
                                // The name is the text after the last dot and the prefix is the
                                // rest, so "BTS.ReceivePortName" gives name ReceivePortName and
                                // prefix BTS. A prefix missing from the namespace map throws
                                // KeyNotFoundException, failing the task.
                                var propParts = prop.Split(new char[] { '.' });
                                //get property name
                                var propName = propParts[propParts.Length - 1];

                                //get prefix
                                var prefixPropName = prop.Replace($".{propName}", string.Empty);

                                // get namespace
                                var namespacePropName = contextPropertiesPrefixNamespaces[prefixPropName];

                                // Finds the property element with both the name and the namespace
                                // matching; if several match, only the first one is used.
                                var xPathContextQuery = $"//ContextInfo/Property[@Name='{propName}' and @Namespace='{namespacePropName}']";
                                var selectedXmlNode = xmlDoc.SelectSingleNode(xPathContextQuery);

                                if (selectedXmlNode != null)
                                {
                                    if (selectedXmlNode.Attributes != null)
                                    {
                                        XmlNode valueAttribute = selectedXmlNode.Attributes["Value"];
                                        // A found property adds its Value attribute and a comma; a
                                        // missing one adds just a comma, keeping later columns
                                        // aligned.
                                        csvLine += valueAttribute.InnerText + ",";
                                    }
                                }
                                else
                                {
                                    csvLine = csvLine + ",";
                                }
                            }

                            //remvov last "," from the string
                            csvLine = csvLine.TrimEnd(new char[] { ',' }); ;
                            // Trailing commas are trimmed, so for three properties where only the
                            // first was found, "x,,," becomes "x".
                            csvString.AppendLine(csvLine);
                        }
                    }
                }
            }

            //save csv to file
            //get file path
            var contextSummaryFileName = string.Format("ContextSummary_{0}.csv", Guid.NewGuid());
            // A new GUID in each file name keeps every call's summary separate, even though the
            // writer opens the file in append mode.
            contextSummaryFileName = Path.Combine(ATTACHMENT_FOLDER, contextSummaryFileName);

            using (StreamWriter streamWriter = new StreamWriter(contextSummaryFileName, true))
            {
                streamWriter.Write(csvString.ToString());
            }

            return Path.GetFileName(contextSummaryFileName);
        }

        /// <summary>
        /// Maps each message instance to a service instance carrying class, id, name, status, host
        /// and message box fields. Error fields are not copied. Each message yields one entry, with
        /// no merging of entries that share a ServiceInstanceID.
        /// </summary>
        private static ServiceInstances CreateServiceInstancesFromMessageInstances(MessageInstances messageInstances)
        {
            var serviceInstances = new ServiceInstances();

            serviceInstances.AddRange(messageInstances.Select(messageInstance => new ServiceInstance()
            {
                ServiceClass = messageInstance.ServiceClass,
                ServiceInstanceID = messageInstance.ServiceInstanceID,
                ServiceName = messageInstance.ServiceName,
                ServiceInstanceStatus = messageInstance.ServiceStatus,
                HostName = messageInstance.HostName,
                MsgBoxDB = messageInstance.MsgBoxDB,
                MsgBoxServer = messageInstance.MsgBoxServer
            }));

            return serviceInstances;
        }

        /// <summary>
        /// Joins the advanced filters into one clause that starts with AND. With filters c1 and c2
        /// and operation OR the result is "AND ((c1)OR (c2)  )". A single filter gives "AND (c1)",
        /// and an empty collection gives an empty string.
        /// </summary>
        private static string GetEventLogAdvancedFilterConditions(AdvancedFilters advancedFilters, AdvancedFilterOperation logicalOperation)
        {
            var queryCondition = string.Empty;

            if (advancedFilters.Count > 0)
            {
                queryCondition = queryCondition + ((advancedFilters.Count > 1) ? "AND (" : "AND ");

                for (int i = 0; i < advancedFilters.Count; i++)
                {
                    var tempCondition = "(" + GetEventLogFilterCondition(advancedFilters[i]) + ")";
                    queryCondition = queryCondition + ((i != 0) ? logicalOperation + " " + tempCondition + "  " : tempCondition);
                }

                queryCondition = queryCondition + ((advancedFilters.Count > 1) ? ")" : "");
            }

            return queryCondition;
        }

        /// <summary>
        /// Renders a filter and its chained sub-conditions. The filter's own operation name joins
        /// it to the first sub-condition, and each sub-condition's operation joins it to the next.
        /// The last sub-condition's operation is not used.
        /// </summary>
        private static string GetEventLogFilterCondition(AdvancedFilter filterCondition)
        {
            var condition = string.Empty;
            var additionalConditions = string.Empty;

            condition = " " + ConstructMetricCondition(GetEventLogMetricDescription(filterCondition.filterMetric), filterCondition.filterOperator, filterCondition.filterValue, filterCondition.filterType);

            if (filterCondition.additionalFilterConditions != null)
            {
                if (filterCondition.additionalFilterConditions.Count > 0)
                {
                    condition = condition + filterCondition.filterOperation.ToString();
                }

                for (int i = 0; i < filterCondition.additionalFilterConditions.Count; i++)
                {
                    var currentCondition = filterCondition.additionalFilterConditions[i];
                    additionalConditions = additionalConditions + " " + ConstructMetricCondition(GetEventLogMetricDescription(currentCondition.filterMetric), currentCondition.filterOperator, currentCondition.filterValue, currentCondition.filterType) + " ";

                    if ((filterCondition.additionalFilterConditions.Count - 1) != i)
                    {
                        additionalConditions = additionalConditions + currentCondition.filterOperation.ToString();
                    }
                }

                condition = condition + additionalConditions;
            }

            return condition;
        }

        /// <summary>
        /// Renders "[column] operator value" for one filter. Quotes are doubled first, and DateTime
        /// comparisons always quote the value. Numeric-looking values compare unquoted, so 42 gives
        /// "&gt; 42" while abc gives "&gt; 'abc'". An operator without a case leaves only the
        /// column name.
        /// </summary>
        private static string ConstructMetricCondition(string filterMetric, AdvancedFilterOperator filterOperator, string metricValue, AdvancedFilterType filterType)
        {
            var originalFilterMetric = string.Empty;
            var queryCondition = string.Empty;
            int firstRangeValue = 0, secondRangeValue = 0; ;

            //Just replacing the single quotation with escape based on  MSSQL server convention
            metricValue = metricValue.Replace("'", "''");

            //Non numeric values are compared as quoted strings
            var numericValue = double.TryParse(metricValue, NumberStyles.Float, CultureInfo.InvariantCulture, out _) ? metricValue : "'" + metricValue + "'";

            // Between ranges are read from the first two parts split on '-'; any part that is not
            // an integer becomes 0. A value without '-' leaves both bounds 0, giving BETWEEN 0 AND
            // 0.
            if ((filterOperator == AdvancedFilterOperator.IsBetween) || (filterOperator == AdvancedFilterOperator.IsNotBetween))
            {
                if (metricValue.Contains(VALUE_SPLIT_CHAR.ToString()))
                {
                    //This is a very bad situation since user might have entered metric value in the format of eg 23-Aug-6-2018:16:20:00:000.
                    string[] rangeValue = metricValue.Split(VALUE_SPLIT_CHAR);

                    int.TryParse(rangeValue[0], out firstRangeValue);
                    int.TryParse(rangeValue[1], out secondRangeValue);
                }
            }

            switch (filterOperator)
            {
                // Equality and inequality always compare as quoted strings, whatever the filter
                // type.
                case AdvancedFilterOperator.IsEqualTo:
                    queryCondition = " = '" + metricValue + "'";
                    break;

                case AdvancedFilterOperator.IsNotEqualTo:
                    queryCondition = " <> '" + metricValue + "'";
                    break;

                case AdvancedFilterOperator.IsGreaterThan:
                    if (filterType == AdvancedFilterType.DateTime)
                        queryCondition = " > '" + metricValue + "'";
                    else
                        queryCondition = " > " + numericValue;
                    break;

                case AdvancedFilterOperator.IsGreaterThanOrEqualTo:
                    if (filterType == AdvancedFilterType.DateTime)
                        queryCondition = " >= '" + metricValue + "'";
                    else
                        queryCondition = " >= " + numericValue;
                    break;

                case AdvancedFilterOperator.IsLessThan:
                    if (filterType == AdvancedFilterType.DateTime)
                        queryCondition = " < '" + metricValue + "'";
                    else
                        queryCondition = " < " + numericValue;
                    break;

                case AdvancedFilterOperator.IsLessThanOrEqualTo:
                    if (filterType == AdvancedFilterType.DateTime)
                        queryCondition = " <= '" + metricValue + "'";
                    else
                        queryCondition = " <= " + numericValue;
                    break;

                case AdvancedFilterOperator.IsBetween:
                    // The bounds are inserted as integers, so "10-20" renders "BETWEEN 10 AND 20".
                    queryCondition = " BETWEEN " + firstRangeValue.ToString() + " AND " + secondRangeValue.ToString();
                    break;

                case AdvancedFilterOperator.IsNotBetween:
                    queryCondition = " NOT BETWEEN " + firstRangeValue.ToString() + " AND " + secondRangeValue.ToString();
                    break;

                // Contains and DoesNotContain wrap the escaped value in % wildcards for LIKE.
                case AdvancedFilterOperator.Contains:
                    queryCondition = " LIKE '%" + metricValue + "%'";
                    break;

                case AdvancedFilterOperator.DoesNotContain:
                    queryCondition = " NOT LIKE  '%" + metricValue + "%'";
                    break;
            }

            // The column name is bracket-quoted, so ServerName, already mapped to Computer,
            // renders as "[Computer]".
            return " " + QuoteSqlIdentifier(filterMetric) + " " + queryCondition + "  ";
        }

        /// <summary>
        /// Brackets the identifier and doubles any closing bracket inside it, so Time]x becomes
        /// [Time]]x]; null becomes [].
        /// </summary>
        private static string QuoteSqlIdentifier(string identifier)
        {
            return "[" + (identifier ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Maps the ServerName metric to the Computer column name used by the event-log where
        /// clause; every other metric name passes through unchanged.
        /// </summary>
        private static string GetEventLogMetricDescription(string filterMetric)
        {
            if (filterMetric.Equals(serverName))
            {
                return computer;
            }
            else
            {
                return filterMetric;
            }
        }
        #endregion Helper methods
    }
}
