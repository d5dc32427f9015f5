/*
 * Builds the monitoring queries a scheduled task runs. Each query carries a time window that ends
 * at the activity's next run date and time. GetProcessMonitorQueries and GetDataMonitorQuery both
 * call CalculateFromAndToDate, which picks the window start from the schedule's sub-day frequency
 * and relies on GetTimeInterval and AddSubDayInterval for interval schedules. Dates and times are
 * passed around as integers in yyyyMMdd and HHmmss form. ConstructDateTimeFromInt, GetTimeInUnits
 * and ConstructTimeSpanFromInt turn them back into DateTime values, reading the time digits by
 * string length because leading zeros are lost; every method is static and no state is shared.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Scheduler.DataAccessObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.ScheduledTask.DataMonitoring;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.ScheduledTask.ProcessMonitoring;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.ScheduledTask
{
    public class ScheduleTaskExecutor
    {
        /// <summary>
        /// Computes the window once and builds one query per monitoring port, so all ports share
        /// the same environment, window and message-count threshold; with no ports the returned
        /// list is empty.
        /// </summary>
        internal static IEnumerable<ProcessMonitorQuery> GetProcessMonitorQueries(ScheduleData scheduleData, ProcessMonitorTaskData processMonitorTask, ScheduleActivityData taskActivityData)
        {
            List<ProcessMonitorQuery> processMonitorQueries = new List<ProcessMonitorQuery>();
            DateTime fDateTime;
            DateTime tDateTime;
            CalculateFromAndToDate(scheduleData, taskActivityData, out fDateTime, out tDateTime);
            foreach (ProcessMonitorPort processMonitorPort in processMonitorTask.monitoringPorts)
            {
                ProcessMonitorQuery processMonitorQuery = new ProcessMonitorQuery
                {
                    environmentId = scheduleData.environmentId,
                    fromDate = fDateTime,
                    toDate = tDateTime,
                    minMessage = processMonitorTask.messageCount,
                    minMessagesOperator = processMonitorTask.messageOperator,
                    portId = processMonitorPort.id,
                    portName = processMonitorPort.portName,
                    portType = processMonitorPort.portType,
                    portUrl = processMonitorPort.portUrl,
                    isSendPortDynamci = processMonitorPort.isSendPortDynamic
                };
                processMonitorQueries.Add(processMonitorQuery);
            }
            return processMonitorQueries;
        }

        /// <summary>
        /// Copies the data monitor task settings into a single query and adds the environment and
        /// the window from CalculateFromAndToDate.
        /// </summary>
        internal static DataMonitorQuery GetDataMonitorQuery(ScheduleData scheduleData, DataMonitorTaskData dataMonitorTask, ScheduleActivityData taskActivityData)
        {
            DateTime fDateTime;
            DateTime tDateTime;
            CalculateFromAndToDate(scheduleData, taskActivityData, out fDateTime, out tDateTime);
            return new DataMonitorQuery
            {
                environmentId = scheduleData.environmentId,
                fromDate = fDateTime,
                toDate = tDateTime,
                messageWarningCount = dataMonitorTask.messageWarningCount,
                messageWarningOperator = dataMonitorTask.messageWarningOperator,
                messageErrorCount = dataMonitorTask.messageErrorCount,
                messageErrorOperator = dataMonitorTask.messageErrorOperator,
                queryType = dataMonitorTask.queryType,
                querySubType = dataMonitorTask.querySubType,
                compositeFilter = dataMonitorTask.compositeFilter,
                advancedFilters = dataMonitorTask.advancedFilters,
                dateRangeColumnName = dataMonitorTask.dateRangeColumnName,
                sendDetailInNotification = dataMonitorTask.sendDetailInNotification,
                isActionRequired = dataMonitorTask.isActionRequired,
                actionWhen = dataMonitorTask.actionWhen,
                actionCommand = dataMonitorTask.actionCommand,
                actionCommandArguments = dataMonitorTask.actionCommandArguments,
                archiveBeforeTerminate = dataMonitorTask.archiveBeforeTerminate,
                sendPayloadInNotification = dataMonitorTask.sendPayloadInNotification,
                restrictNumberOfRetries = dataMonitorTask.restrictNumberOfRetries,
                commaSeperatedContextProperties = dataMonitorTask.commaSeperatedContextProperties,
                age = dataMonitorTask.age
            };
        }

        /// <summary>
        /// The end of the window is always nextRunDate at nextRunTime; only the start varies by
        /// case. Each branch leaves fromDate and fromTime as integers, and both ends are converted
        /// to DateTime at the end.
        /// </summary>
        private static void CalculateFromAndToDate(ScheduleData scheduleData, ScheduleActivityData taskActivityData, out DateTime fDateTime, out DateTime tDateTime)
        {
            int fromDate = taskActivityData.nextRunDate;
            int fromTime;
            int toDate = taskActivityData.nextRunDate;
            int toTime = taskActivityData.nextRunTime;
            // Read here but used only by the validity check in the non-negative interval branch.
            SystemRegionalSetting regionalSetting = Helper.GetConfiguredSystemRegionalSetting();            

            if (scheduleData.frequencySubDayType == (int)FrequencySubDayType.OnceAtScheduled)
            {
                // When the schedule runs once at the scheduled time, the window starts at the configured start time.
                fromTime = scheduleData.activeStartTime;
                // A start time later than the end time means the active period crosses midnight,
                // so the start falls on the day before the run date. For example, start 220000 and
                // end 060000 give a window from 22:00 the previous day up to the run time.
                if (scheduleData.activeStartTime > scheduleData.activeEndTime)
                {
                    DateTime _toDateTime = ConstructDateTimeFromInt(toDate, 0);
                    DateTime _fromDateTime = _toDateTime.AddDays(-1);
                    // Only the date part is kept, because fromTime has already been set to the
                    // start time.
                    fromDate = int.Parse(_fromDateTime.ToString("yyyyMMdd"));
                }
            }
            else if (scheduleData.frequencySubDayType == (int)FrequencySubDayType.HourlyInterval && scheduleData.frequencySubDayInterval == 24)
            {
                // Exactly one day is taken back from the full run date and time, so the start has
                // the same time of day as the end, on the previous date.
                DateTime _toDateTime = ConstructDateTimeFromInt(toDate, toTime);
                DateTime _fromDateTime = _toDateTime.AddDays(-1);
                fromDate = int.Parse(_fromDateTime.ToString("yyyyMMdd"));
                fromTime = int.Parse(_fromDateTime.ToString("HHmmss"));
            }
            else
            {
                // The interval is the run time minus one sub-day step, which is the start's offset
                // from midnight of the run date.
                TimeSpan timeInterval = GetTimeInterval(scheduleData, taskActivityData);
                // TimeSpan components carry the sign of the whole span, so a negative component
                // shows the step is longer than the run time. For example, run time 010000 with a
                // 2-hour step gives -1 hour, so the start is 23:00 on the previous day.
                if (timeInterval.Hours < 0 || timeInterval.Minutes < 0 || timeInterval.Seconds < 0)
                {
                    DateTime Todatetime = ConstructDateTimeFromInt(toDate, 0);
                    // The interval is negative here, so adding it moves midnight of the run date backwards.
                    // The date falls on the previous day.
                    DateTime Fromdatetime = Todatetime.Add(timeInterval);
                    fromDate = int.Parse(Fromdatetime.ToString("yyyyMMdd"));
                    fromTime = int.Parse(Fromdatetime.ToString("HHmmss"));
                }
                else
                {                    
                    // Midnight of the run date plus a non-negative interval keeps the start on the
                    // same day. For example, run time 013000 with a 90-minute step gives 00:00.
                    DateTime fromDateTime = ConstructDateTimeFromInt(toDate, 0);
                    fromDateTime = fromDateTime.Add(timeInterval);
                    // If the result is not valid under the configured regional setting,
                    // Helper.AdjustBackwardDateTimeDSTChanges supplies the value used instead.
                    fromDateTime = Helper.IsValidDateTime(fromDateTime, regionalSetting) ? fromDateTime : Helper.AdjustBackwardDateTimeDSTChanges(fromDateTime, regionalSetting);
                    fromDate = int.Parse(fromDateTime.ToString("yyyyMMdd"));
                    fromTime = int.Parse(fromDateTime.ToString("HHmmss"));
                }
            }
            // Parsing HHmmss strings as int drops leading zeros, so "013000" becomes 13000;
            // GetTimeInUnits handles this by counting digits.
            fDateTime = ConstructDateTimeFromInt(fromDate, fromTime);
            tDateTime = ConstructDateTimeFromInt(toDate, toTime);
        }

        private static TimeSpan GetTimeInterval(ScheduleData scheduleData, ScheduleActivityData taskActivityData)
        {
            int taskTime = taskActivityData.nextRunTime;
            int hh = GetTimeInUnits(taskTime, "hh");
            int mi = GetTimeInUnits(taskTime, "mm");
            int ss = GetTimeInUnits(taskTime, "ss");
            TimeSpan runTime = new TimeSpan(hh, mi, ss);
            // For sub-day types other than hour, minute or second intervals, AddSubDayInterval
            // returns zero. The interval then equals the run time, and the window starts at the
            // run time itself.
            TimeSpan interval = runTime.Subtract(AddSubDayInterval(scheduleData));

            //special case: just +1 extra minute, then it will cover the entire day.
            if (scheduleData.activeIsAllDay && taskTime == 235959)
            {
                interval = interval.Add(new TimeSpan(0, 1, 0));
            }

            return interval;
        }

        private static TimeSpan AddSubDayInterval(ScheduleData scheduleData)
        {
            // Turns frequencySubDayInterval into hours, minutes or seconds according to the
            // sub-day type; any other type gives zero.
            switch (scheduleData.frequencySubDayType)
            {
                case (int)FrequencySubDayType.HourlyInterval:
                    return new TimeSpan(scheduleData.frequencySubDayInterval, 0, 0);
                case (int)FrequencySubDayType.MinuteInterval:
                    return new TimeSpan(0, scheduleData.frequencySubDayInterval, 0);
                case (int)FrequencySubDayType.SecondInterval:
                    return new TimeSpan(0, 0, scheduleData.frequencySubDayInterval);
                default:
                    return new TimeSpan(0, 0, 0);
            }
        }

        /// <summary>
        /// Expects an eight-digit yyyymmdd value: the first four digits are the year, the next two
        /// the month and the last two the day. A shorter value makes Substring throw. The time of
        /// day comes from ConstructTimeSpanFromInt.
        /// </summary>
        public static DateTime ConstructDateTimeFromInt(int yyyymmdd, int hhmmss)
        {
            int y = int.Parse(yyyymmdd.ToString(CultureInfo.InvariantCulture).Substring(0, 4));
            int m = int.Parse(yyyymmdd.ToString(CultureInfo.InvariantCulture).Substring(4, 2));
            int d = int.Parse(yyyymmdd.ToString(CultureInfo.InvariantCulture).Substring(6, 2));
            DateTime date = new DateTime(y, m, d);
            return date.Add(ConstructTimeSpanFromInt(hhmmss));
        }

        /// <summary>
        /// Reads one unit from an hhmmss integer according to its digit count. Six digits split
        /// 2-2-2, and five digits split 1-2-2, so 13000 gives hours 1, minutes 30, seconds 0. Three
        /// or four digits hold only minutes and seconds, so 905 gives 9 minutes 5 seconds, and one
        /// or two digits hold only seconds. A unit absent at that length, or any unit other than
        /// hh, mm or ss, gives 0.
        /// </summary>
        private static int GetTimeInUnits(int time, string unit)
        {
            int hh = 0, mm = 0, ss = 0;
            int timeLen = time.ToString(CultureInfo.InvariantCulture).Length;

            switch (unit)
            {
                case "hh":
                    if (timeLen >= 5)
                    {
                        hh = int.Parse(time.ToString(CultureInfo.InvariantCulture).Length > 5 ? time.ToString(CultureInfo.InvariantCulture).Substring(0, 2) : time.ToString(CultureInfo.InvariantCulture).Substring(0, 1));
                    }
                    return hh;
                case "mm":
                    if (timeLen >= 5)
                    {
                        mm = int.Parse(time.ToString(CultureInfo.InvariantCulture).Length > 5 ? time.ToString(CultureInfo.InvariantCulture).Substring(2, 2) : time.ToString(CultureInfo.InvariantCulture).Substring(1, 2));
                    }
                    else if (timeLen >= 3 && timeLen <= 4)
                    {
                        mm = int.Parse(timeLen > 3 ? time.ToString(CultureInfo.InvariantCulture).Substring(0, 2) : time.ToString(CultureInfo.InvariantCulture).Substring(0, 1));
                    }
                    return mm;
                case "ss":
                    if (timeLen >= 5)
                    {
                        ss = int.Parse(timeLen > 5 ? time.ToString(CultureInfo.InvariantCulture).Substring(4, 2) : time.ToString(CultureInfo.InvariantCulture).Substring(3, 2));
                    }
                    else if (timeLen >= 3 && timeLen <= 4)
                    {
                        ss = int.Parse(timeLen > 3 ? time.ToString(CultureInfo.InvariantCulture).Substring(2, 2) : time.ToString(CultureInfo.InvariantCulture).Substring(1, 2));
                    }
                    else if (timeLen >= 1 && timeLen <= 2)
                    {
                        ss = int.Parse(timeLen > 1 ? time.ToString(CultureInfo.InvariantCulture).Substring(0, 2) : time.ToString(CultureInfo.InvariantCulture).Substring(0, 1));
                    }
                    return ss;
            }
            return 0;
        }

        /// <summary>
        /// Builds the time of day by reading hours, minutes and seconds separately from the same
        /// integer; for example, 235959 gives 23:59:59.
        /// </summary>
        private static TimeSpan ConstructTimeSpanFromInt(int hhmmss)
        {
            int hh = GetTimeInUnits(hhmmss, "hh");
            int mi = GetTimeInUnits(hhmmss, "mm");
            int ss = GetTimeInUnits(hhmmss, "ss");
            return new TimeSpan(hh, mi, ss);
        }
    }
}
