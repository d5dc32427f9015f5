/*
 * Runs one process-monitoring cycle for an alarm by counting tracked messages per configured port
 * and judging each count against an expected value. GetMonitoringStatus is the entry point: it
 * loads the alarm's scheduled activities, expands each into port checks and counts messages
 * through GetInstanceCount. Each check's outcome is stored as a result row, and each activity's
 * start and finish times are written back. The collected results go to
 * ConstructProcessMonitoringReport, which ranks them through GetOverallStatus and renders HTML
 * tables, pipe-delimited plain text and a one-line summary. GetMonitoringStatus then replaces the
 * report's xmlData with the results serialized as XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Create;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using Zalvofen.RenreTro.InfoTrack.Utility.Database;
using Zalvofen.RenreTro.InfoTrack.Utility.Logging;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.ScheduledTask.ProcessMonitoring
{
    using Utility = Zalvofen.RenreTro.BusinessService.Utility;

    /// <summary>
    /// Stateless helper; the only shared values are the style constants used by both HTML builders.
    /// </summary>
    internal class ProcessMonitoringHelper
    {
        private const string className = "ProcessMonitoringHelper";

        /// <summary>
        /// Inline CSS for every table built here, used both in the tracking-disabled warning and in
        /// the full report.
        /// </summary>
        private const string TableStyle = "border-width:1px; border-spacing:2px; border-style:solid; border-color:gray; border-collapse:collapse;";

        /// <summary>
        /// Inline CSS repeated on every header and data cell, since each cell carries its own style
        /// attribute.
        /// </summary>
        private const string CellStyle = "text-align:left; color:#FFF; border-width:1px; border-style:solid; border-color:gray; padding:5px;";

        /// <summary>
        /// Returns NoData without touching the database tables when the alarm is not flagged for
        /// process monitoring or has no activities. Returns a fixed Warning report when global
        /// tracking is off. Otherwise it writes one result row per port check and one activity
        /// update per activity, and returns the aggregated report.
        /// </summary>
        internal static MonitorGroupReport GetMonitoringStatus(BizTalkEnvironmentSetting environment, Alarm alarm, Guid executionId)
        {
            var alarmName = alarm.Name;

            if (!alarm.IsAlertProcessMonitoring)
            {
                Logger.Info(InfotrackServiceType.ProcessMonitor,
                            $"{className}:{nameof(GetMonitoringStatus)}. " +
                            $"Alarm Name:{alarmName}: IsAlertProcessMonitoring is false. Returning without further processing");
                // Early-exit report: every text field is empty and the status is NoData, so no
                // result rows are written for this alarm.
                return new MonitorGroupReport
                {
                    xmlData = string.Empty,
                    plainText = string.Empty,
                    shortText = string.Empty,
                    monitorStatus = MonitorStatus.NoData,
                    updatedMonitoringData = null
                };
            }

            Logger.Info(InfotrackServiceType.ProcessMonitor,
                        $"{className}:{nameof(GetMonitoringStatus)}. " +
                        $"Alarm Name:{alarmName}: " +
                        $"####--START PROCESSING CYCLE--####");

            // Each item is a tuple: Item1 is the schedule task, Item2 the process-monitor task and
            // Item3 the activity record whose execution times are stamped below.
            var taskActivities = B360Database.SchedulerDb.GetAllProcessMonitoringActivityData(environment.id, alarm.AlarmId);

            if (taskActivities.Count == 0)
            {
                Logger.Info(InfotrackServiceType.ProcessMonitor,
                            $"{className}:{nameof(GetMonitoringStatus)}. " +
                            $"Alarm Name:{alarmName}: " +
                            $"taskActivities.Count == 0. No scheduled activities, so returning without further processing");
                return new MonitorGroupReport
                {
                    xmlData = string.Empty,
                    plainText = string.Empty,
                    shortText = string.Empty,
                    monitorStatus = MonitorStatus.NoData,
                    updatedMonitoringData = null
                };
            }

            Logger.Info(InfotrackServiceType.ProcessMonitor,
                        $"{className}:{nameof(GetMonitoringStatus)}. " +
                        $"Alarm Name:{alarmName}: " +
                        $"Total Scheduled Activities to be processed : {taskActivities.Count}");

            // Read once per cycle; every port window below is converted to UTC with this same
            // setting.
            var systemRegionalSetting = Utility.Helper.GetConfiguredSystemRegionalSetting();
            Logger.Info(InfotrackServiceType.ProcessMonitor,
                        $"{className}:{nameof(GetMonitoringStatus)}. " +
                        $"Alarm Name:{alarmName}: " +
                        $"System Regional Settings (TimeZone: {systemRegionalSetting.timezone.timezoneId}, System Time: {systemRegionalSetting.currentSystemTime})");

            // Gives the server and database used for counting, plus whether global tracking is
            // enabled.
            var dtaDetail = BizTalkDTADbHelper.GetTrackingDatabaseDetails(environment);
            Logger.Info(InfotrackServiceType.ProcessMonitor,
                        $"{className}:{nameof(GetMonitoringStatus)}. " +
                        $"Alarm Name:{alarmName}: " +
                        $"Retrieved DTA Database Details. Is Global Tracking Enabled? : {dtaDetail.IsGlobalTrackingEnabled}");

            // When global tracking is disabled, no port is queried and a Warning report is
            // returned. It has an HTML table in xmlData, the message in plainText and an empty
            // shortText.
            if (!dtaDetail.IsGlobalTrackingEnabled)
            {
                Logger.Warn(InfotrackServiceType.ProcessMonitor,
                            $"{className}:{nameof(GetMonitoringStatus)}. " +
                            $"Alarm Name:{alarmName}: " +
                            $"{"Warning! Global Tracking is disabled. Process monitoring will not work."}");

                var xmlData = $"Process Monitoring Report. Overall Status: {MonitorStatus.Warning}";
                var htmlSb = new StringBuilder();
                htmlSb.Append($"<table style='{TableStyle}'>");
                htmlSb.Append($"<tr><th style='{CellStyle}'>{xmlData}</th></tr>");
                htmlSb.Append($"<tr><th style='{CellStyle}'>{"Warning! Global Tracking is disabled. Process monitoring will not work."}</th></tr>");
                htmlSb.Append("</table>");
                return new MonitorGroupReport
                {
                    xmlData = htmlSb.ToString(),
                    plainText = "Warning! Global Tracking is disabled. Process monitoring will not work.",
                    shortText = string.Empty,
                    monitorStatus = MonitorStatus.Warning,
                    updatedMonitoringData = null
                };
            }

            // Collects every port result across all activities so the final report and XML can be
            // built after the loop.
            var results = new List<ProcessMonitorResult>();

            foreach (var activity in taskActivities)
            {
                var task = activity.Item1;
                var processMonitorTask = activity.Item2;
                var taskActivity = activity.Item3;
                // Stamped before any port query runs, so the stored duration covers all of this
                // activity's port checks.
                taskActivity.executionStart = DateTime.UtcNow;

                // Expands one activity into its port checks. Each check carries its own port, time
                // window, expected count and comparison operator.
                var allMonitoringQueries = ScheduleTaskExecutor.GetProcessMonitorQueries(task, processMonitorTask, taskActivity);
                var scheduleName = task.name;

                foreach (var monitoringPort in allMonitoringQueries)
                {
                    // Defaults kept if the try block fails early. Unknown remains when the
                    // operator matches no switch case, and -1 marks a count that was never
                    // obtained.
                    var monitoringStatus = ProcessMonitoringStatus.Unknown;
                    var instanceCount = -1;
                    var exceptionCaught = string.Empty;

                    // Failures in date conversion, counting or comparison are caught per port, so
                    // one bad port does not stop the remaining checks.
                    try
                    {
                        // The window is converted to UTC for the query, while the display text and
                        // stored dates below are built from the original values.
                        var fromDateUTC = Utility.Helper.GetUtcDateTimeByRegionalSetting(monitoringPort.fromDate, systemRegionalSetting);
                        var toDateUTC = Utility.Helper.GetUtcDateTimeByRegionalSetting(monitoringPort.toDate, systemRegionalSetting);
                        Logger.Info(InfotrackServiceType.ProcessMonitor,
                                    $"{className}:{nameof(GetMonitoringStatus)}. " +
                                    $"Alarm Name:{alarmName}: " +
                                    $"Name:{scheduleName}: " +
                                    $"PortType:{monitoringPort.portType} PortName:{monitoringPort.portName}, PortUrl:{monitoringPort.portUrl}, IsSendPortDynamic:{monitoringPort.isSendPortDynamci}, FromTime(UTC):{fromDateUTC}, ToTime(UTC):{toDateUTC}");

                        // Counts tracked messages for this port with timestamps from fromDateUTC
                        // inclusive up to toDateUTC exclusive.
                        instanceCount = GetInstanceCount(dtaDetail,
                                                         monitoringPort.portName,
                                                         monitoringPort.portUrl,
                                                         monitoringPort.isSendPortDynamci,
                                                         monitoringPort.portType,
                                                         fromDateUTC,
                                                         toDateUTC);

                        Logger.Info(InfotrackServiceType.ProcessMonitor,
                                    $"{className}:{nameof(GetMonitoringStatus)}. " +
                                    $"Alarm Name:{alarmName}: " +
                                    $"Name:{scheduleName}: " +
                                    $"Instance Count: Expected:{monitoringPort.minMessage}, Actual:{instanceCount}, Condition:{monitoringPort.minMessagesOperator}");

                        // Success means the actual count satisfies the operator against
                        // minMessage. Example: minMessage 5 with GreaterThan gives Success for a
                        // count of 7 and Failure for a count of 5. With LessThan, a count of 0
                        // gives Success. An operator matching no case leaves the status Unknown.
                        switch (monitoringPort.minMessagesOperator)
                        {
                            case MinMessagesOperator.LessThan:
                                monitoringStatus = instanceCount < monitoringPort.minMessage
                                    ? ProcessMonitoringStatus.Success
                                    : ProcessMonitoringStatus.Failure;
                                break;
                            case MinMessagesOperator.Equal:
                                monitoringStatus = instanceCount == monitoringPort.minMessage
                                    ? ProcessMonitoringStatus.Success
                                    : ProcessMonitoringStatus.Failure;
                                break;
                            case MinMessagesOperator.GreaterThan:
                                monitoringStatus = instanceCount > monitoringPort.minMessage
                                    ? ProcessMonitoringStatus.Success
                                    : ProcessMonitoringStatus.Failure;
                                break;
                        }

                        Logger.Info(InfotrackServiceType.ProcessMonitor,
                                    $"{className}:{nameof(GetMonitoringStatus)}. " +
                                    $"Alarm Name:{alarmName}: " +
                                    $"Name:{scheduleName}: " +
                                    $"Result Status:{monitoringStatus}");
                    }
                    catch (Exception e)
                    {
                        // The full exception text is kept in the result row, and the status
                        // becomes Exception, which GetOverallStatus maps to InternalError.
                        exceptionCaught = e.ToString();
                        monitoringStatus = ProcessMonitoringStatus.Exception;
                        Logger.Error(InfotrackServiceType.ProcessMonitor,
                                     $"{className}:{nameof(GetMonitoringStatus)}. " +
                                     $"Alarm Name:{alarmName}: " +
                                     $" Name:{scheduleName}: " +
                                     $"Exception:{exceptionCaught}");
                    }

                    // Human-readable summary stored with the row. An actual count of -1 here means
                    // counting threw before it returned.
                    var monitorResult = $"Expected count:{monitoringPort.minMessage}. Actual count:{instanceCount}. Condition:{monitoringPort.minMessagesOperator}. Between:{monitoringPort.fromDate}-{monitoringPort.toDate}. Status:{monitoringStatus}";

                    // Built after the try/catch, so a result row exists for every port check,
                    // including ones that threw.
                    var processMonitoringResult = new ProcessMonitorResult
                    {
                        environmentId = monitoringPort.environmentId,
                        scheduleId = task.id,
                        scheduleName = task.name,
                        scheduleActivityId = taskActivity.id,
                        portId = monitoringPort.portId,
                        fromDate = Utility.Helper.ConvertToUTCDateTimeString(monitoringPort.fromDate),
                        toDate = Utility.Helper.ConvertToUTCDateTimeString(monitoringPort.toDate),
                        actualCount = instanceCount,
                        expectedCount = monitoringPort.minMessage,
                        portName = monitoringPort.portName,
                        portType = monitoringPort.portType,
                        portUrl = monitoringPort.portUrl,
                        monitorStatus = monitoringStatus,
                        monitorResult = monitorResult,
                        exception = exceptionCaught,
                        condition = monitoringPort.minMessagesOperator,
                        executionId = Convert.ToString(executionId)
                    };
                    results.Add(processMonitoringResult);

                    // Inserted outside the try block, so a database error here ends the whole
                    // cycle instead of being recorded as a port exception.
                    B360Database.SchedulerDb.InsertProcessMonitorResultData(processMonitoringResult);

                    Logger.Info(InfotrackServiceType.ProcessMonitor,
                                $"{className}:{nameof(GetMonitoringStatus)}. " +
                                $"Alarm Name:{alarmName}: " +
                                $"Name:{scheduleName}: " +
                                $"Inserted Process Monitoring Result in Result table");
                }
                // Stamped after all of this activity's ports are processed, then written back with
                // executionStart set above.
                taskActivity.executionComplete = DateTime.UtcNow;
                B360Database.SchedulerDb.UpdateScheduleActivityData(taskActivity);

                Logger.Info(InfotrackServiceType.ProcessMonitor,
                            $"{className}:{nameof(GetMonitoringStatus)}. " +
                            $"Alarm Name:{alarmName}: " +
                            $"Name:{scheduleName}: " +
                            $"Updated Scheduled Activity Data table");
            }

            // The builder leaves xmlData empty, and it is filled from the serialized results
            // below.
            var finalReport = ConstructProcessMonitoringReport(alarm, results);

            var finalReportXml = string.Empty;
            // Each result is serialized on its own and the XML fragments are concatenated with no
            // enclosing root element. An empty results list leaves xmlData empty.
            foreach (var processMonitorResult in results)
            {
                finalReportXml += SELVETRO.Plugin.Common.XmlSerializerHelper.Serialize(processMonitorResult, nameof(ProcessMonitorResult)).OuterXml;
            }

            finalReport.xmlData = finalReportXml;

            Logger.Info(InfotrackServiceType.ProcessMonitor,
                        $"{className}:{nameof(GetMonitoringStatus)}. " +
                        $"Alarm Name:{alarmName}: " +
                        $"####--END PROCESSING CYCLE--####");

            return finalReport;
        }

        /// <summary>
        /// Renders results grouped by schedule into nested HTML tables and pipe-delimited text, and
        /// derives the summary from the overall status. The returned xmlData is empty, and its HTML
        /// output is not part of the returned report.
        /// </summary>
        private static MonitorGroupReport ConstructProcessMonitoringReport(Alarm alarm, IEnumerable<ProcessMonitorResult> processMonitoringResults)
        {
            var errorBoxHtml = HtmlEmailHelper.ConstructErrorBox();
            var OKBoxHtml = HtmlEmailHelper.ConstructGoodBox();
            var warningBoxHtml = HtmlEmailHelper.ConstructWarningBox();

            // GetMonitoringStatus passes a List, so the cast yields null and ToArray copies the
            // results once, avoiding repeated enumeration by the grouping and status checks.
            var processMonitoringResultsArray = processMonitoringResults as ProcessMonitorResult[] ?? processMonitoringResults.ToArray();

            // GroupBy keeps schedules in order of first appearance and keeps each schedule's
            // results in insertion order, so tables follow processing order.
            var groupedResults = processMonitoringResultsArray.GroupBy(p => p.scheduleId).Select(g => new { key = g.Key, result = g }).ToList();

            var sb = new StringBuilder();

            foreach (var resultGroup in groupedResults)
            {
                // Each group is non-empty and already keyed by scheduleId, so First returns the
                // name from that group's first result.
                string scheduleName = resultGroup.result.Where(c => c.scheduleId == resultGroup.key).Select(c => c.scheduleName).First();
                sb.Append($"<table style='{TableStyle}'>");
                // colspan 10 matches the ten columns of the header row below, whose first column
                // holds the status box.
                sb.Append($"<tr><th style='{CellStyle}' colspan='10'>Process Monitor : {scheduleName}</th></tr>");
                sb.Append($"<tr><th style='{CellStyle}'></th><th style='{CellStyle}'>Port Type</th><th style='{CellStyle}'>Port Name</th><th style='{CellStyle}'>URL</th><th style='{CellStyle}'>Expected Count</th><th style='{CellStyle}'>Actual Count</th><th style='{CellStyle}'>Condition</th><th style='{CellStyle}'>Start Time</th><th style='{CellStyle}'>End Time</th><th style='{CellStyle}'>Status</th></tr>");

                foreach (var result in resultGroup.result)
                {
                    // Only Failure and Success get a box; Exception and Unknown rows leave the
                    // first cell empty.
                    var boxHtml = string.Empty;
                    if (result.monitorStatus == ProcessMonitoringStatus.Failure)
                    {
                        boxHtml = errorBoxHtml;
                    }

                    if (result.monitorStatus == ProcessMonitoringStatus.Success)
                    {
                        boxHtml = OKBoxHtml;
                    }

                    sb.Append($"<tr><td style='{CellStyle}'>{boxHtml}</td><td style='{CellStyle}'>{result.portType}</td><td style='{CellStyle}'>{result.portName}</td><td style='{CellStyle}'>{result.portUrl}</td><td style='{CellStyle}'>{result.expectedCount}</td><td style='{CellStyle}'>{result.actualCount}</td><td style='{CellStyle}'>{result.condition}</td><td style='{CellStyle}'>{result.fromDate}</td><td style='{CellStyle}'>{result.toDate}</td><td style='{CellStyle}'>{result.monitorStatus}</td></tr>");
                }

                sb.Append("</table>");

                // Two line breaks separate consecutive schedule tables.
                sb.Append("<br/><br/>");
            }

            var htmlToString = new StringBuilder();
            // Plain-text header whose column order matches each data row below, with the status
            // first.
            htmlToString.AppendLine("Status | Port Type | Port Name | URL | Expected Count | Actual Count | Condition | Start Time | End Time");

            foreach (var resultGroup in groupedResults)
            {
                string scheduleName = resultGroup.result.Where(c => c.scheduleId == resultGroup.key).Select(c => c.scheduleName).First();
                htmlToString.AppendLine($"Process Monitor : {scheduleName}");
                foreach (var result in resultGroup.result)
                {
                    htmlToString.AppendLine($"{result.monitorStatus} | {result.portType} | {result.portName} | {result.portUrl} | {result.expectedCount} | {result.actualCount} | {result.condition} | {result.fromDate}| {result.toDate}");
                }

                // Divider line closing each schedule's block in the plain text.
                htmlToString.AppendLine("-----------------------------------------------------------------------");
            }

            // Ranks the statuses of all results, and the ranked status drives both the header text
            // and the summary line.
            var overallStatus = GetOverallStatus(processMonitoringResultsArray);
            var xmlData = $"Process Monitoring Report. Overall Status: {overallStatus}";

            var htmlSb = new StringBuilder();
            htmlSb.Append($"<table style='{TableStyle}'>");
            htmlSb.Append($"<tr><th style='{CellStyle}'>{xmlData}</th></tr>");
            // All per-schedule tables are nested inside one header cell of the outer table,
            // beneath the overall-status row.
            htmlSb.Append($"<tr><th style='{CellStyle}'>{sb}</th></tr>");
            htmlSb.Append("</table>");

            var htmlData = htmlSb.ToString();

            var plainTextSb = new StringBuilder();
            plainTextSb.AppendLine(xmlData);
            plainTextSb.AppendLine(htmlToString.ToString());
            var plainText = plainTextSb.ToString();

            // One-line summary such as "Process Monitoring Output (name) : Critical." where name
            // is the alarm name.
            var shortText = $"Process Monitoring Output ({alarm.Name}) : ";

            // GetOverallStatus returns only Healthy, Critical, Unknown or InternalError, and each
            // has a case here, so the throwing default is not reached through this path.
            switch (overallStatus)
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
                case MonitorStatus.InternalError:
                    shortText = shortText + "Internal Error.";
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return new MonitorGroupReport
            {
                xmlData = string.Empty,
                plainText = plainText,
                shortText = shortText,
                monitorStatus = overallStatus
            };
        }

        /// <summary>
        /// Builds a count query on the tracking database matching messages of the given port in the
        /// window from fromDate inclusive to toDate exclusive. Receive ports are matched on port
        /// name and URL with nStatus 0. Send ports are matched on port name with nStatus 1, and on
        /// URL too unless the port is dynamic.
        /// </summary>
        private static int GetInstanceCount(BizTalkDTADetail dtaDetail, string portName, string portUrl, bool isSendPortDynamic, ProcessMonitorPortType portType, DateTime fromDate, DateTime toDate)
        {
            var strBuilder = new StringBuilder();

            if (portType == ProcessMonitorPortType.ReceivePort)
            {
                // NOLOCK hints read the tracking tables without taking shared locks.
                strBuilder.AppendLine("SELECT count(*) FROM dta_SchemaName sn with (nolock) ");
                strBuilder.AppendLine("JOIN [dbo].[dta_MessageInOutEvents] mioe with (nolock)ON mioe.nSchemaId = sn.nSchemaId " +
                                      "AND mioe.dtTimestamp >= @fromDate " +
                                      "AND mioe.dtTimestamp < @toDate ");

                strBuilder.AppendLine("LEFT JOIN [dbo].[dta_PortName] po with (nolock) ON po.nPortId = mioe.nPortId  ");
                strBuilder.AppendLine("WHERE po.strPortName = @portName  ");

                strBuilder.AppendLine("AND nStatus= 0 AND mioe.strUrl = @portUrl ");

            }
            else if (portType == ProcessMonitorPortType.SendPort)
            {
                strBuilder.AppendLine("SELECT count(*) FROM dta_SchemaName sn with (nolock) ");
                strBuilder.AppendLine("JOIN [dbo].[dta_MessageInOutEvents] mioe with (nolock)ON mioe.nSchemaId = sn.nSchemaId " +
                                      "AND mioe.dtTimestamp >= @fromDate " +
                                      "AND mioe.dtTimestamp < @toDate ");
                strBuilder.AppendLine("LEFT JOIN [dbo].[dta_PortName] po with (nolock) ON po.nPortId = mioe.nPortId  ");
                strBuilder.AppendLine("WHERE nStatus=1 AND po.strPortName = @portName  ");

                // Dynamic send ports are matched by name only, so the URL predicate and its
                // parameter are both left out.
                if (!isSendPortDynamic) // for a dynamic send port, dont need this in the where condition
                {
                    strBuilder.AppendLine("AND mioe.strUrl = @portUrl ");
                }

            }

            int instanceCount;

            // Read on every call, so each port query uses the currently configured timeout.
            var commandTimeOut = B360Database.AdminDb.GetQueryTimeOut();
            var dBmanager = new DatabaseManager();
            // Connects to the SQL instance and database reported by dtaDetail, and a new
            // connection is opened for every port check.
            using (var conn = new System.Data.SqlClient.SqlConnection(dBmanager.ConstructConnectionString(dtaDetail.SqlInstanceName, dtaDetail.DatabaseName)))
            {
                conn.Open();

                using (var cmd = new System.Data.SqlClient.SqlCommand(strBuilder.ToString(), conn))
                {
                    cmd.CommandTimeout = commandTimeOut;
                    cmd.Parameters.AddWithValue("@fromDate", fromDate);
                    cmd.Parameters.AddWithValue("@toDate", toDate);
                    cmd.Parameters.AddWithValue("@portName", portName);
                    // Mirrors the query-building branches, so @portUrl is supplied only when the
                    // command text references it.
                    if (portType == ProcessMonitorPortType.ReceivePort || (portType == ProcessMonitorPortType.SendPort && !isSendPortDynamic))
                    {
                        cmd.Parameters.AddWithValue("@portUrl", portUrl);
                    }

                    // count(*) returns an int scalar, so the direct cast matches the query result.
                    instanceCount = (int)cmd.ExecuteScalar();
                }

                conn.Close();
            }

            return instanceCount;
        }

        /// <summary>
        /// Ranks statuses by precedence: any Failure gives Critical, any Exception gives
        /// InternalError, any Unknown gives Unknown. Example: Success, Exception, Failure gives
        /// Critical, and Success, Exception gives InternalError.
        /// </summary>
        private static MonitorStatus GetOverallStatus(ProcessMonitorResult[] results)
        {
            if (results.Any(x => x.monitorStatus == ProcessMonitoringStatus.Failure))
            {
                return MonitorStatus.Critical;
            }

            if (results.Any(x => x.monitorStatus == ProcessMonitoringStatus.Exception))
            {
                return MonitorStatus.InternalError;
            }

            if (results.Any(x => x.monitorStatus == ProcessMonitoringStatus.Unknown))
            {
                return MonitorStatus.Unknown;
            }

            // All returns true for an empty array, so a cycle whose activities produced no port
            // checks reports Healthy.
            if (results.All(x => x.monitorStatus == ProcessMonitoringStatus.Success))
            {
                return MonitorStatus.Healthy;
            }

            // Reached only if some status is none of Failure, Exception, Unknown or Success.
            return MonitorStatus.Unknown;

        }
    }
}
