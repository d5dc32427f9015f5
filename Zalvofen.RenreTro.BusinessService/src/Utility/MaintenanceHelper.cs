/*
 * Converts stored maintenance schedules into AlertMaintenanceScheduleData and computes the start
 * and expiry times of their occurrences; dates are yyyyMMdd integers and times are HHmmss
 * integers. MapSchedule builds the data object. CalculateMaintenanceDate finds the first
 * occurrence on or after the configured start, and CalculateNextMaintenanceTime finds the
 * occurrence after the current maintenanceStartTime. Both choose a daily, weekly or monthly rule
 * by the frequency string and share private weekly and monthly searches. Those searches write
 * their result into the scheduleData passed in and recurse forward by weeks or months until they
 * find a match. A window whose end time is not after its start time ends on the following day.
 */
using System;
using System.Collections.Generic;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    public static class MaintenanceHelper
    {
        /// <summary>
        ///  Maps the entity object with domain object
        /// </summary>
        public static AlertMaintenanceScheduleData MapSchedule(AlertMaintenance schedule, bool isRunning)
        {
            //Before Update/Create Maintenance Schedule - fetched the configured Region 
            if (schedule.scheduleConfiguration != null)
            {
                // For an immediate schedule, the configured start is replaced by the current time
                // in the configured region. It is written back into the caller's schedule as
                // numeric strings, so the Convert.ToInt32 calls below read it as an integer date
                // and time.
                if (schedule.scheduleConfiguration.isImmediate)
                {
                    var immediateDateTime = Helper.GetSystemDateTimeByRegionalSetting(Helper.GetConfiguredSystemRegionalSetting());
                    schedule.scheduleConfiguration.recurrenceStartDate = Helper.GetDateFromString(immediateDateTime.ToString("yyyyMMdd"), true).ToString();
                    schedule.scheduleConfiguration.recurrenceStartTime = Helper.GetTimeFromString(immediateDateTime.ToString("HHmmss"), true).ToString();
                }
            }
            // When scheduleConfiguration is null, none of the date, time or recurrence fields are
            // set and they keep their default values.
            AlertMaintenanceScheduleData scheduleData = new AlertMaintenanceScheduleData();
            scheduleData.comment = schedule.comment;
            scheduleData.name = schedule.name;
            if (schedule.scheduleConfiguration != null)
            {
                scheduleData.isImmediate = schedule.scheduleConfiguration.isImmediate;
                scheduleData.isOneTimeSchedule = schedule.isOneTimeSchedule;
                // Immediate schedules already hold numeric strings and are converted directly;
                // other schedules go through Helper parsing, which gets true for start values and
                // false for end values.
                scheduleData.startDate = schedule.scheduleConfiguration.isImmediate
                                           ? Convert.ToInt32(schedule.scheduleConfiguration.recurrenceStartDate)
                                           : Helper.GetDateFromString(schedule.scheduleConfiguration.recurrenceStartDate, true);
                // Only the start was overwritten above, so an immediate schedule's end date and
                // end time are taken exactly as stored.
                scheduleData.endDate = schedule.scheduleConfiguration.isImmediate
                                           ? Convert.ToInt32(schedule.scheduleConfiguration.recurrenceEndDate)
                                           : Helper.GetDateFromString(schedule.scheduleConfiguration.recurrenceEndDate, false);
                scheduleData.startTime =
                    schedule.scheduleConfiguration.isImmediate
                        ? Convert.ToInt32(schedule.scheduleConfiguration.recurrenceStartTime)
                        : Helper.GetTimeFromString(schedule.scheduleConfiguration.recurrenceStartTime, true);
                scheduleData.endTime =
                    schedule.scheduleConfiguration.isImmediate
                        ? Convert.ToInt32(schedule.scheduleConfiguration.recurrenceEndTime)
                        : Helper.GetTimeFromString(schedule.scheduleConfiguration.recurrenceEndTime, false);
                scheduleData.daysOfWeek = schedule.scheduleConfiguration.daysOfWeek;
                scheduleData.frequency = schedule.scheduleConfiguration.frequency;
                scheduleData.datesInMonth = schedule.scheduleConfiguration.datesInMonth;
                scheduleData.dayOccurencesInMonth = schedule.scheduleConfiguration.dayOccurencesInMonth;
                scheduleData.monthsList = schedule.scheduleConfiguration.monthsList;
                scheduleData.isDateOccurence = schedule.scheduleConfiguration.isDateOccurence;
                scheduleData.maintenanceDurationUnit = schedule.scheduleConfiguration.maintenanceDurationUnit;

            }
            scheduleData.summary = schedule.summary;
            // A running maintenance keeps its stored start and expiry timestamps; otherwise both
            // are rebuilt from the integer dates and times mapped above.
            scheduleData.maintenanceStartTime = isRunning ? Convert.ToDateTime(schedule.maintenanceStartTime) : Helper.ConstructDateTimeFromInt(scheduleData.startDate, scheduleData.startTime);
            scheduleData.expiryDateTime = isRunning ? Convert.ToDateTime(schedule.expiryDateTime) : Helper.ConstructDateTimeFromInt(scheduleData.endDate, scheduleData.endTime);
            return scheduleData;
        }

        /// <summary>
        /// Retruns AlertMaintenanceScheduleData with maintenance next start date and next end time by incrementing already set value for Maintenance Start Time and End Time
        /// </summary>
        public static AlertMaintenanceScheduleData CalculateNextMaintenanceTime(AlertMaintenanceScheduleData scheduleData)
        {
            // The regional system time is used only by the Monthly branch.
            var systemTime = Helper.GetSystemDateTimeByRegionalSetting(Helper.GetConfiguredSystemRegionalSetting());
            // This is set when endTime does not exceed startTime. For example, start 220000 and
            // end 020000 give -200000, so the window closes on the next day. Equal times also
            // count, which gives a window of a full day.
            bool isMaintenanceAcrossDay = false;
            AlertMaintenanceScheduleData scheduleDatVM = new AlertMaintenanceScheduleData();
            //check whether the maintenance is spawn across the DateTime or not
            if (scheduleData.endTime - scheduleData.startTime <= 0)
            {
                isMaintenanceAcrossDay = true;
            }
            DateTime recurrenceStartDate;
            // Anchors the search at the current occurrence's date combined with the configured
            // start time of day.
            recurrenceStartDate = Helper.ConstructDateTimeFromInt(Convert.ToInt32((scheduleData.maintenanceStartTime.ToString("yyyyMMdd"))), scheduleData.startTime);
            switch (scheduleData.frequency)
            {
                case "Daily":
                    // Daily: maintenanceDurationUnit is the day interval, so 2 moves the start two
                    // days past the current occurrence. The expiry is at endTime on the same day,
                    // or on the next day for an overnight window.
                    scheduleDatVM.maintenanceStartTime = Helper.ConstructDateTimeFromInt(Convert.ToInt32((recurrenceStartDate.AddDays(Convert.ToDouble(scheduleData.maintenanceDurationUnit)).ToString("yyyyMMdd"))), scheduleData.startTime);
                    var recurrenceMaintenanceEndDateTime = (!isMaintenanceAcrossDay) ? scheduleDatVM.maintenanceStartTime : scheduleDatVM.maintenanceStartTime.AddDays(1);
                    scheduleDatVM.expiryDateTime = Helper.ConstructDateTimeFromInt(Helper.GetDateFromString(recurrenceMaintenanceEndDateTime.ToString("yyyyMMdd"), false), scheduleData.endTime);
                    break;

                case "Weekly":
                    bool isWeekDayfound = false;
                    var startDate = recurrenceStartDate.ToString("yyyyMMdd");
                    var yaer = int.Parse(startDate.Substring(0, 4));
                    var month = int.Parse(startDate.Substring(4, 2));
                    var day = int.Parse(startDate.Substring(6, 2));
                    // The date is rebuilt from its yyyyMMdd string, which drops the time of day
                    // before the weekday is read.
                    DateTime date = new DateTime(yaer, month, day);
                    string dateForm = date.DayOfWeek.ToString();
                    Dictionary<string, int> days = new Dictionary<string, int>()
                                {
                                    {"Sunday",0 },
                                    {"Monday",1 },
                                    {"Tuesday",2 },
                                    {"Wednesday",3 } ,
                                    {"Thursday",4 },
                                    {"Friday",5 },
                                    {"Saturday",6 },
                                };
                    // The day names map to the same 0 to 6 numbering as DayOfWeek, with Sunday as
                    // 0.
                    int occurence = days[dateForm];
                    // A day offset of 1 starts the scan on the day after the current occurrence,
                    // so that occurrence is not found again. The search writes its result into
                    // scheduleData, and the result is then copied into the returned object.
                    GetNextWeeklySchedule(scheduleData, date, isMaintenanceAcrossDay, ref isWeekDayfound, ref occurence, 1);
                    scheduleDatVM.maintenanceStartTime = scheduleData.maintenanceStartTime;
                    scheduleDatVM.expiryDateTime = scheduleData.expiryDateTime;
                    break;

                case "Monthly":
                    // Monthly: the search starts from the current regional system time with the
                    // running flag set, so candidates must fall after their reference date rather
                    // than on it.
                    GetNextMonthlySchedule(scheduleData, systemTime, isMaintenanceAcrossDay, true);
                    scheduleDatVM.maintenanceStartTime = scheduleData.maintenanceStartTime;
                    scheduleDatVM.expiryDateTime = scheduleData.expiryDateTime;
                    break;
            }
            // An unrecognized frequency returns an object whose start and expiry keep their
            // default values.
            return scheduleDatVM;
        }

        /// <summary>
        /// Return MaintenanceScheduleData with calculated Start date and Start Time and End Date and End Time with given scheduleConfiguation for future maintenance
        /// </summary>
        public static AlertMaintenanceScheduleData CalculateMaintenanceDate(AlertMaintenanceScheduleData scheduleData)
        {
            var systemTime = Helper.GetSystemDateTimeByRegionalSetting(Helper.GetConfiguredSystemRegionalSetting());
            bool isMaintenanceAcrossDay = false;
            // Today in the configured region as a yyyyMMdd integer, compared directly with
            // scheduleData.startDate.
            var currentDate = int.Parse(systemTime.ToString("yyyyMMdd"));

            //check whether the maintenance is spawn across the DateTime or not
            if (scheduleData.endTime - scheduleData.startTime <= 0)
            {
                isMaintenanceAcrossDay = true;
            }
            AlertMaintenanceScheduleData scheduleDatVM = new AlertMaintenanceScheduleData();
            var startchedule = scheduleData.startDate;
            // startDate must have eight digits; a shorter value makes Substring throw.
            var year = int.Parse(startchedule.ToString().Substring(0, 4));
            var month = int.Parse(startchedule.ToString().Substring(4, 2));
            var day = int.Parse(startchedule.ToString().Substring(6, 2));
            DateTime date = new DateTime(year, month, day);
            // Recurring schedules are computed only when their start date is today or later; an
            // earlier start leaves the result at its defaults.
            if (!scheduleData.isOneTimeSchedule)
            {
                if (scheduleData.startDate >= currentDate)
                {
                    switch (scheduleData.frequency)
                    {
                        case "Daily":
                            // Daily: the first occurrence is the start date itself at startTime.
                            scheduleDatVM.maintenanceStartTime = Helper.ConstructDateTimeFromInt(scheduleData.startDate, scheduleData.startTime);
                            var recurrenceMaintenanceEndDateTime = (!isMaintenanceAcrossDay) ? scheduleDatVM.maintenanceStartTime : scheduleDatVM.maintenanceStartTime.AddDays(1);
                            scheduleDatVM.expiryDateTime = Helper.ConstructDateTimeFromInt(Helper.GetDateFromString(recurrenceMaintenanceEndDateTime.ToString("yyyyMMdd"), false), scheduleData.endTime);
                            break;

                        case "Weekly":
                            if (currentDate <= scheduleData.startDate)
                            {
                                bool isWeekDayfound = false;
                                string dateForm = date.DayOfWeek.ToString();
                                Dictionary<string, int> days = new Dictionary<string, int>()
                                {
                                    {"Sunday",0 },
                                    {"Monday",1 },
                                    {"Tuesday",2 },
                                    {"Wednesday",3 } ,
                                    {"Thursday",4 },
                                    {"Friday",5 },
                                    {"Saturday",6 },
                                };

                                //get the occurence of the start date's weekday in a week
                                int occurence = days[dateForm];
                                // Offset 0 lets the start date itself qualify when its weekday is
                                // one of the configured days.
                                GetNextWeeklySchedule(scheduleData, date, isMaintenanceAcrossDay, ref isWeekDayfound, ref occurence, 0);
                            }
                            scheduleDatVM.maintenanceStartTime = scheduleData.maintenanceStartTime;
                            scheduleDatVM.expiryDateTime = scheduleData.expiryDateTime;
                            break;

                        case "Monthly":
                            // The monthly search begins at the start date with the running flag
                            // cleared, so a date on or after it is accepted.
                            GetNextMonthlySchedule(scheduleData, date, isMaintenanceAcrossDay, false);
                            scheduleDatVM.maintenanceStartTime = scheduleData.maintenanceStartTime;
                            scheduleDatVM.expiryDateTime = scheduleData.expiryDateTime;
                            break;
                    }
                }
            }
            else
            {
                // One-time schedules use the configured start and end dates and times as given,
                // with no recurrence.
                scheduleDatVM.maintenanceStartTime = Helper.ConstructDateTimeFromInt(scheduleData.startDate, scheduleData.startTime);
                scheduleDatVM.expiryDateTime = Helper.ConstructDateTimeFromInt(scheduleData.endDate, scheduleData.endTime);
            }
            return scheduleDatVM;
        }

        /// <summary>
        /// Returns the next scheduled  weekly maintenance time by iterating all the days of week in configured ScheduleConfiguration
        /// </summary>
        private static void GetNextWeeklySchedule(AlertMaintenanceScheduleData scheduleData, DateTime RecurrenceStartDate, bool isMaintenanceAcrossDay, ref bool isWeekDayfound, ref int occurence, int dayDifference)
        {
            // Scans forward one day at a time from RecurrenceStartDate plus dayDifference.
            // occurence tracks the scan's position in the week, and the week is used up when it
            // reaches 7. daysOfWeek holds weekday numbers as strings, which is why the lookup
            // concatenates with an empty string.
            while (!isWeekDayfound)
            {
                if (occurence < 7)
                {
                    DateTime MaintainaceDate = RecurrenceStartDate.AddDays(dayDifference);
                    if (isMaintenanceAcrossDay)
                    {
                        MaintainaceDate.AddDays(1);
                    }
                    if (scheduleData.daysOfWeek.Contains((((int)MaintainaceDate.DayOfWeek) + ""))) // Checking wheather the next day is same as configured for scheduleData
                    {
                        // A matching day becomes the start at startTime. The expiry is set at
                        // endTime on that day, or on the next day for an overnight window.
                        scheduleData.maintenanceStartTime = Helper.ConstructDateTimeFromInt(Helper.GetDateFromString(MaintainaceDate.ToString("yyyyMMdd"), true), scheduleData.startTime);
                        DateTime recurrenceMaintenanceEndDateTime = (isMaintenanceAcrossDay) ? scheduleData.maintenanceStartTime.AddDays(1) : scheduleData.maintenanceStartTime;
                        scheduleData.expiryDateTime = Helper.ConstructDateTimeFromInt(Helper.GetDateFromString(recurrenceMaintenanceEndDateTime.ToString("yyyyMMdd"), false), scheduleData.endTime);
                        isWeekDayfound = true;
                    }
                    // for adding another week in case of durationUnits in schedule is greater than 1, then we have to check for next latest day after the sat(last day in original seven days)
                    dayDifference = dayDifference + 1;
                    // With an interval of more than one week, reaching the week's last slot while
                    // the match is the day after RecurrenceStartDate discards that match. The
                    // search then restarts at the Sunday of the week that lies
                    // maintenanceDurationUnit weeks ahead.
                    if (scheduleData.maintenanceDurationUnit > 1 && occurence == 6)
                    {
                        if (scheduleData.maintenanceStartTime.Date == RecurrenceStartDate.AddDays(1).Date)
                        {
                            isWeekDayfound = false;
                            occurence = 0;
                            DateTime NextWeekRecurrenceStartDate = (RecurrenceStartDate.AddDays(-(int)RecurrenceStartDate.DayOfWeek));
                            RecurrenceStartDate = (NextWeekRecurrenceStartDate.AddDays((scheduleData.maintenanceDurationUnit) * 7));
                            GetNextWeeklySchedule(scheduleData, RecurrenceStartDate, isMaintenanceAcrossDay, ref isWeekDayfound, ref occurence, 0);
                        }
                    }
                    occurence = occurence + 1;
                }
                // case for  next day of the configured day is less than current day in sent year
                if (occurence == 7 && !isWeekDayfound)
                {
                    // No configured day was found in this week, so the search steps back to that
                    // week's Sunday and forward by the interval. With interval 2, scanning resumes
                    // from the Sunday two weeks later. The recursive call sets isWeekDayfound
                    // through ref, which ends this loop.
                    occurence = 0;
                    RecurrenceStartDate = (RecurrenceStartDate.AddDays(-((int)RecurrenceStartDate.DayOfWeek)).AddDays((scheduleData.maintenanceDurationUnit) * 7));
                    GetNextWeeklySchedule(scheduleData, RecurrenceStartDate, isMaintenanceAcrossDay, ref isWeekDayfound, ref occurence, 0);
                }
            }
        }

        /// <summary>
        /// Returns the next scheduled monthly maintenance time by iterating the configured scheduleConfiguration concat with scheduleData
        /// </summary>
        private static void GetNextMonthlySchedule(AlertMaintenanceScheduleData scheduleData, DateTime dateofMonth, bool isMaintenanceAcrossDay, bool isMaintenanceRunning)
        {
            bool isdateFound = false;
            // monthsList holds month numbers; a month not in it is skipped, and the search moves
            // to the first day of the next month in the else branch.
            if (scheduleData.monthsList.Contains(dateofMonth.Month))
            {
                // Checking the month list contains current system month.
                if (scheduleData.isDateOccurence)
                {
                    // Day-of-month mode sets both the start and the expiry itself, so this method
                    // returns right away.
                    GetMonthlyScheduleByDate(scheduleData, isMaintenanceAcrossDay, dateofMonth, isMaintenanceRunning);
                    return;
                }
                else
                {
                    // Weekday-occurrence mode: each entry in dayOccurencesInMonth selects the
                    // first to fourth occurrence of a configured weekday, or 5 for the last.
                    // Entries are tried in ascending order and weekdays in sorted order until a
                    // date passes the check below.
                    scheduleData.dayOccurencesInMonth.Sort();
                    foreach (var week in scheduleData.dayOccurencesInMonth)
                    {
                        if (!isdateFound)
                        {
                            scheduleData.daysOfWeek.Sort();
                            //Iterate the configured week days
                            foreach (var day in scheduleData.daysOfWeek)
                            {
                                if (!isdateFound)
                                {
                                    // Collects every date in this month that falls on the weekday
                                    // being tried, so the list has four or five dates.
                                    List<DateTime> oneMonthDays = new List<DateTime>();
                                    int countDays = DateTime.DaysInMonth(dateofMonth.Year, dateofMonth.Month);
                                    DateTime monthStartDate = new DateTime(dateofMonth.Year, dateofMonth.Month, 1);
                                    for (int i = 1; i <= countDays; i++)
                                    {
                                        DateTime dayOfMonth = new DateTime(dateofMonth.Year, dateofMonth.Month, i);
                                        if ((int)dayOfMonth.DayOfWeek == Convert.ToInt16(day))
                                        {
                                            oneMonthDays.Add(dayOfMonth);
                                        }
                                    }
                                    // Maps occurrences 1 to 4 onto zero-based indexes into that
                                    // list.
                                    Dictionary<int, int> weekDayOccuence = new Dictionary<int, int>()
                                    {
                                        {1,0},
                                        {2,1 },
                                        {3,2 },
                                        {4,3 },
                                    };
                                    if (weekDayOccuence.ContainsKey(week))
                                    {
                                        scheduleData.maintenanceStartTime = Helper.ConstructDateTimeFromInt(Helper.GetDateFromString(oneMonthDays[weekDayOccuence[week]].ToString("yyyyMMdd"), true), scheduleData.startTime);
                                        bool isweekfound = false;
                                        // For the first occurrence, the date is replaced by the
                                        // earliest day from the 1st of the month whose weekday is
                                        // any configured one, as long as that day is not after the
                                        // chosen date.
                                        if (week == 1)
                                        {
                                            while (!isweekfound)
                                            {
                                                if (scheduleData.daysOfWeek.Contains(((int)monthStartDate.DayOfWeek) + ""))//Checking wheather the next day is same as configured for scheduleData
                                                {
                                                    if (int.Parse(scheduleData.maintenanceStartTime.ToString("yyyyMMdd")) >= int.Parse(monthStartDate.ToString("yyyyMMdd")))
                                                    {
                                                        isdateFound = true;
                                                        isweekfound = true;
                                                        scheduleData.maintenanceStartTime = Helper.ConstructDateTimeFromInt(int.Parse(monthStartDate.ToString("yyyyMMdd")), scheduleData.startTime);
                                                    }
                                                    else
                                                    {
                                                        monthStartDate = monthStartDate.AddDays(1);
                                                        isweekfound = false;
                                                    }
                                                }
                                                else
                                                {
                                                    isweekfound = false;
                                                    monthStartDate = monthStartDate.AddDays(1);
                                                }

                                            }
                                        }
                                        else
                                        {
                                            isdateFound = true;
                                        }
                                    }
                                    else
                                    {
                                        // Occurrence 5 takes the last matching date of the month.
                                        if (week == 5)
                                        {
                                            isdateFound = true;
                                            scheduleData.maintenanceStartTime = Helper.ConstructDateTimeFromInt(Helper.GetDateFromString(oneMonthDays[oneMonthDays.Count - 1].ToString("yyyyMMdd"), true), scheduleData.startTime);
                                        }
                                    }
                                    // With the running flag, only a date strictly after
                                    // dateofMonth is accepted; otherwise the next weekday is
                                    // tried. Without it, a date on or after dateofMonth is
                                    // accepted. The break leaves only the weekday loop, and the
                                    // occurrence loop skips its remaining entries once isdateFound
                                    // is set.
                                    if (isMaintenanceRunning)
                                    {
                                        if (Helper.GetDateFromString(scheduleData.maintenanceStartTime.Date.ToString("yyyyMMdd").Replace('-', ':'), true) <= Helper.GetDateFromString(dateofMonth.ToString("yyyyMMdd").Replace('-', ':'), true))
                                        {
                                            isdateFound = false;
                                            continue;
                                        }
                                        else
                                        {
                                            break;
                                        }

                                    }
                                    else if (Helper.GetDateFromString(scheduleData.maintenanceStartTime.Date.ToString("yyyyMMdd").Replace('-', ':'), true) >= Helper.GetDateFromString(dateofMonth.ToString("yyyyMMdd").Replace('-', ':'), true))
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        isdateFound = false;
                                        continue;
                                    }
                                }
                            }
                        }
                    }
                    // Nothing qualified in this month, so the search repeats from the first day of
                    // the next month.
                    if (!isdateFound)
                    {
                        dateofMonth = dateofMonth.AddMonths(1);
                        DateTime nextMonth = new DateTime(dateofMonth.Year, dateofMonth.Month, 1);
                        GetNextMonthlySchedule(scheduleData, nextMonth, isMaintenanceAcrossDay, isMaintenanceRunning);
                    }
                    // The expiry is computed from the final start, at endTime on the same or next
                    // day, after any recursive call has settled the start.
                    DateTime endDate = (!isMaintenanceAcrossDay) ? scheduleData.maintenanceStartTime : scheduleData.maintenanceStartTime.AddDays(1);
                    scheduleData.expiryDateTime = Helper.ConstructDateTimeFromInt(Helper.GetDateFromString(endDate.ToString("yyyyMMdd"), false), scheduleData.endTime);
                }
            }
            else
            {
                if (!isdateFound)
                {
                    dateofMonth = dateofMonth.AddMonths(1);
                    DateTime nextMonth = new DateTime(dateofMonth.Year, dateofMonth.Month, 1);
                    GetNextMonthlySchedule(scheduleData, nextMonth, isMaintenanceAcrossDay, isMaintenanceRunning);
                }
                DateTime endDate = (!isMaintenanceAcrossDay) ? scheduleData.maintenanceStartTime : scheduleData.maintenanceStartTime.AddDays(1);
                scheduleData.expiryDateTime = Helper.ConstructDateTimeFromInt(Helper.GetDateFromString(endDate.ToString("yyyyMMdd"), false), scheduleData.endTime);
            }
        }

        /// <summary>
        /// Returns the next scheduled monthly maintenance time by iterating the configured scheduleConfiguration concat with scheduleData.
        /// </summary>
        private static void GetMonthlyScheduleByDate(AlertMaintenanceScheduleData scheduleData, bool isMaintenanceAcrossDay, DateTime startDate, bool isMaintenanceRunning)
        {
            bool dateFound = false;
            scheduleData.datesInMonth.Sort();
            // The current start date is the reference point: with the running flag, a candidate
            // must be strictly later than this date.
            DateTime SystemRecurrenceTime = scheduleData.maintenanceStartTime;
            int SystemRecurrenceDate = Helper.GetDateFromString(SystemRecurrenceTime.ToString("yyyyMMdd"), true);
            // Tries the configured days of the month in sorted order; a day the month does not
            // have, such as 31 in a 30-day month, is skipped.
            foreach (var day in scheduleData.datesInMonth)
            {
                if (!dateFound)
                {
                    scheduleData.monthsList.Sort();
                    if (scheduleData.monthsList.Contains(startDate.Month) && Convert.ToInt32(day) <= DateTime.DaysInMonth(startDate.Year, startDate.Month))
                    {
                        // startDate takes the candidate's day, and the month advance at the end
                        // starts from this value.
                        startDate = new DateTime(startDate.Year, startDate.Month, Convert.ToInt32(day));
                        var schdeuldedDate = Helper.GetDateFromString(startDate.ToString("yyyyMMdd"), true);
                        var scheduledyaer = int.Parse(schdeuldedDate.ToString().Substring(0, 4));
                        var scheduledmonth = int.Parse(schdeuldedDate.ToString().Substring(4, 2));
                        var scheduledday = int.Parse(schdeuldedDate.ToString().Substring(6, 2));
                        DateTime selectedDate = new DateTime(scheduledyaer, scheduledmonth, scheduledday);
                        var recurrenceMaintenanceEndDateTime = (!isMaintenanceAcrossDay) ? scheduleData.maintenanceStartTime : scheduleData.maintenanceStartTime.AddDays(1);
                        // With the running flag, the date must come after the current occurrence;
                        // without it, the date must be on or after the configured startDate.
                        if (((isMaintenanceRunning && (SystemRecurrenceDate < schdeuldedDate)) || (!isMaintenanceRunning && scheduleData.startDate <= schdeuldedDate)))
                        {
                            dateFound = true;
                            scheduleData.maintenanceStartTime = Helper.ConstructDateTimeFromInt(schdeuldedDate, scheduleData.startTime);
                            recurrenceMaintenanceEndDateTime = (!isMaintenanceAcrossDay) ? scheduleData.maintenanceStartTime : scheduleData.maintenanceStartTime.AddDays(1);
                            scheduleData.expiryDateTime = Helper.ConstructDateTimeFromInt(Helper.GetDateFromString(recurrenceMaintenanceEndDateTime.ToString("yyyyMMdd"), false), scheduleData.endTime);
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
                // A second check compares the start now held in scheduleData with the reference
                // date. With the running flag, the loop moves to the next day unless the start is
                // strictly later. Without it, the loop stops once the start is on or after the
                // reference date.
                if (isMaintenanceRunning)
                {
                    if (Helper.GetDateFromString(scheduleData.maintenanceStartTime.Date.ToString("yyyyMMdd").Replace('-', ':'), true) <= Helper.GetDateFromString(SystemRecurrenceTime.ToString("yyyyMMdd").Replace('-', ':'), true))
                    {
                        dateFound = false;
                        continue;
                    }
                    else
                    {
                        dateFound = true;
                        break;
                    }

                }
                else if (Helper.GetDateFromString(scheduleData.maintenanceStartTime.Date.ToString("yyyyMMdd").Replace('-', ':'), true) >= Helper.GetDateFromString(SystemRecurrenceTime.ToString("yyyyMMdd").Replace('-', ':'), true))
                {
                    dateFound = true;
                    break;
                }
                else
                {
                    dateFound = false;
                    continue;
                }
            }
            // No day matched in this month, so the search advances one month from startDate and
            // repeats; AddMonths clamps the day to the new month's length.
            if (!dateFound)
            {

                startDate = startDate.AddMonths(1);
                GetMonthlyScheduleByDate(scheduleData, isMaintenanceAcrossDay, startDate, isMaintenanceRunning);
            }

        }
    }
}
