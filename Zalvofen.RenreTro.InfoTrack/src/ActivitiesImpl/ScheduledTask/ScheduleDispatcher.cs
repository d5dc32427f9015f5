/*
 * Works out when stored schedules run next and dispatches the ones that are due. ReValidate reads
 * the current time in the configured regional setting, packs it into yyyyMMdd and HHmmss integers,
 * and compares it with each schedule's nextRunDate and nextRunTime. A due schedule gets an
 * activity row and then a recomputed next run, while a schedule with both values 0 is only
 * recomputed. GetNextRunDate picks the date by frequencyType (daily, weekly or monthly) and the
 * time of day through GetNextStartTime. It marks schedules past their active end with -1 and moves
 * times that fall in a skipped daylight-saving hour.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Scheduler;
using Zalvofen.RenreTro.BusinessService.Scheduler.DataAccessObjects;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using Zalvofen.RenreTro.InfoTrack.Utility.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static Zalvofen.RenreTro.BusinessService.Utility.Helper;

using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.ScheduledTask
{
    public class ScheduleDispatcher
    {
        /// <summary>
        /// Held as passed in; ReValidate walks it once per call and only reads its entries.
        /// </summary>
        private readonly List<ScheduleData> scheduleDataList;

        public ScheduleDispatcher(List<ScheduleData> scheduleDatas)
        {
            scheduleDataList = scheduleDatas;
        }

        public void ReValidate()
        {          
            // The current time comes from the configured regional setting, and the stored run date
            // and time are compared against it as values on that same clock.
            DateTime systemDateTime = GetSystemDateTimeByRegionalSetting(GetConfiguredSystemRegionalSetting());

            string systemDate = systemDateTime.ToString("yyyyMMdd");
            string systemTime = systemDateTime.ToString("HHmmss");

            // Formatting then parsing packs the clock into integers that sort like the values they
            // encode: 09:30:05 becomes "093005" and then 93005, so a plain less-than follows time
            // order within a day, and yyyyMMdd does the same across days.
            int currentDate = int.Parse(systemDate);
            int currentTime = int.Parse(systemTime);

            foreach (var taskSchedule in scheduleDataList)
            {                
                // Time is compared only when the run falls on today. A schedule due yesterday at
                // 23:00 is dispatched at 10:00 today because its date is already past.
                if (taskSchedule.nextRunDate > 0 && (taskSchedule.nextRunDate < currentDate || (taskSchedule.nextRunDate == currentDate && taskSchedule.nextRunTime <= currentTime)))
                {

                    Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("Schedule Dispatcher-> Before Calculation nextRunDate : {0} &  nextRunTime: {1}", taskSchedule.nextRunDate, taskSchedule.nextRunTime));

                    Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("Schedule Dispatcher-> Next Run Date with Add to activity for Scheduler : {0}", taskSchedule.name));                    

                    // The activity row takes nextRunDate and nextRunTime from taskSchedule, which
                    // still holds the run that fell due; UpdateTaskSchedule builds a separate
                    // object and only writes the new values to the database.
                    AddtoActivity(taskSchedule);

                    UpdateTaskSchedule(taskSchedule);                  
                   
                }
                //if nextRunDate is 0 and also nextRunTime is 0, calculate reschedule
                else if(taskSchedule.nextRunDate == 0 && taskSchedule.nextRunTime == 0)
                {
                    Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("Schedule Dispatcher-> Before Calculation nextRunDate : {0} &  nextRunTime: {1}", taskSchedule.nextRunDate, taskSchedule.nextRunTime));

                    Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("Schedule Dispatcher-> Next Run Date without Add to activity for Scheduler : {0}", taskSchedule.name));

                    // With both values 0 nothing is dispatched; the schedule just gets its first
                    // computed run saved. A nextRunDate of -1, set when a schedule expires,
                    // matches neither branch, so expired schedules only produce a log line.
                    UpdateTaskSchedule(taskSchedule);
                }

                else
                    Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("Schedule Dispatcher-> NEXT RUN TIME NOT CALCULATED to schedule: {0}", taskSchedule.name));                

            }

        }

        /// <summary>
        /// Builds a new ScheduleData that carries only nextRunDate and nextRunTime; the caller
        /// copies the id. Every path ends in ValidateScheduleNextRunDateTime. A frequencyType other
        /// than 4, 8 or 16 matches no case, so the run fields stay as the new object was
        /// constructed.
        /// </summary>
        internal static ScheduleData GetNextRunDate(ScheduleData scheduleData)
        {
            ScheduleData taskScheduleData = new ScheduleData();

            int currentDate, startDate;
            // startDate keeps activeStartDate for the future-start tests, while currentDate is the
            // working candidate that each branch overwrites.
            startDate = currentDate = scheduleData.activeStartDate;
            
            int startTime = scheduleData.activeStartTime;
            
            SystemRegionalSetting systemRegionalSetting = GetConfiguredSystemRegionalSetting();
            DateTime systemDateTime = GetSystemDateTimeByRegionalSetting(systemRegionalSetting);
            TimeSpan systemTime = systemDateTime.TimeOfDay;

            string systemDate = systemDateTime.ToString("yyyyMMdd");
            string systemtime = systemDateTime.ToString("HHmmss");
            int currentCountryDate = int.Parse(systemDate);
            int currentCountryTime = int.Parse(systemtime);
            string systemDay = systemDateTime.DayOfWeek.ToString();

            Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("Schedule Dispatcher-> Schedular Frequency Type : {0}", scheduleData.frequencyType));

            switch (scheduleData.frequencyType)
            {
                // The two date tests below are complementary, so exactly one of them runs. For a
                // past or current start, the date comes from stepping activeStartDate by
                // frequencyInterval days. For a future start, the first run is on the start date
                // itself.
                case 4: //Daily Schedule

                    DateTime currentDateTime;

                    if (currentCountryDate >= startDate)
                    {
                        Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("Schedule Dispatcher-> Daily when start date is in Past/Current"));

                        // Example: start on day 1, interval 3, today is day 8.
                        // GetApproximateRunDate walks 1, 4, 7, 10 and returns day 10, so the
                        // candidate can already be later than today.
                        currentDate = GetApproximateRunDate(scheduleData, systemDateTime);
                        startTime = GetNextStartTime(scheduleData, systemTime);

                        // Reached when the candidate is today and the time from GetNextStartTime
                        // is earlier than now. Today's runs are then over and the date must move
                        // on.
                        if (startTime < currentCountryTime && currentDate == currentCountryDate)
                        {
                            // For a window crossing midnight the date moves by one day only,
                            // whatever the interval. GetNextStartTime has already wrapped the
                            // time, e.g. 000000 for an hourly 22:00 to 03:00 window checked at
                            // 23:30.
                            if (scheduleData.activeEndTime < scheduleData.activeStartTime) // Across days,time,week,month
                            {
                                currentDateTime = SchedulerHelper.ConstructDateTimeFromInt(currentDate, 0);
                                currentDateTime = currentDateTime.AddDays(1);
                                currentDate = int.Parse(currentDateTime.ToString("yyyyMMdd"));
                            }
                            
                            // The two checks are not exclusive of a later change to currentDate.
                            // Equal start and end times advance by the interval, like a same-day window.
                            if (scheduleData.activeEndTime >= scheduleData.activeStartTime)
                            {
                                // Example: interval 2, window 08:00 to 18:00, checked at 19:00.
                                // Today is done, so the date moves two days ahead.
                                currentDateTime = SchedulerHelper.ConstructDateTimeFromInt(currentDate, 0);
                                currentDateTime = currentDateTime.AddDays(scheduleData.frequencyInterval);
                                currentDate = int.Parse(currentDateTime.ToString("yyyyMMdd"));
                            }
                        }

                        taskScheduleData.nextRunDate = currentDate;
                        taskScheduleData.nextRunTime = startTime;

                        // HasTaskExpired tests the candidate date and time. A value of -1 in both
                        // fields marks the schedule as finished, and ReValidate then leaves it
                        // alone.
                        if (HasTaskExpired(scheduleData, taskScheduleData))
                        {
                            taskScheduleData.nextRunDate = -1;
                            taskScheduleData.nextRunTime = -1;
                        }

                    }

                    if (currentCountryDate < startDate)
                    {
                        Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("Schedule Dispatcher-> Daily when start Date is in Future"));

                        // Keeps any day overflow: start 23:00 with a 2-hour interval gives
                        // 1.01:00:00, and Days of 1 shows that the first run falls after midnight.
                        TimeSpan calibratedStartTime = CalibrateStartTimeAsTimeSpan(scheduleData);

                        // For a window crossing midnight, a once-a-day schedule or a first run
                        // past midnight is placed frequencyInterval days after the start date;
                        // otherwise the first run stays on the start date.
                        if (scheduleData.activeEndTime < scheduleData.activeStartTime) // Across days,time,week,month
                        {
                            if (scheduleData.frequencySubDayType == 1)//once
                            {
                                currentDateTime = SchedulerHelper.ConstructDateTimeFromInt(startDate, 0);
                                currentDateTime = currentDateTime.AddDays(scheduleData.frequencyInterval);
                                startDate = int.Parse(currentDateTime.ToString("yyyyMMdd"));
                            }

                            else if (calibratedStartTime.Days > 0) // Repeated runs + Manually set ActiveStartTime + Across Days
                            {
                                currentDateTime = SchedulerHelper.ConstructDateTimeFromInt(startDate, 0);
                                currentDateTime = currentDateTime.AddDays(scheduleData.frequencyInterval);
                                startDate = int.Parse(currentDateTime.ToString("yyyyMMdd"));
                            }
                            
                            taskScheduleData.nextRunDate = startDate;

                            // Once schedules run at activeEndTime. Other types format the span
                            // with hhmmss, which drops the day part, so 1.01:00:00 is stored as
                            // 010000, that is 10000.
                            taskScheduleData.nextRunTime = scheduleData.frequencySubDayType == (int)FrequencySubDayType.Once ? scheduleData.activeEndTime : int.Parse(calibratedStartTime.ToString("hhmmss"));

                        }
                        else
                        {
                            taskScheduleData.nextRunDate = startDate;
                            // In a same-day window the first run is one sub-day interval after
                            // activeStartTime, e.g. 08:00 with a 15-minute interval gives 081500.
                            taskScheduleData.nextRunTime = scheduleData.frequencySubDayType == (int)FrequencySubDayType.Once ? scheduleData.activeEndTime : CalibrateStartTime(scheduleData);
                        }
                    }
                    break;

                // frequencyInterval is read here as a set of weekday flags, not as a step count,
                // and the date becomes the next flagged weekday. The time from GetNextStartTime is
                // kept only when the run stays on today; a later day gets that day's first time.
                case 8: //Weekly Schedule
                    
                    startTime = GetNextStartTime(scheduleData, systemTime);

                    string systemCountryDay = systemDay;

                    DateTime systemCountryDate = systemDateTime;

                    bool checkFurtherCurrentDate = false;

                    taskScheduleData.nextRunTime = startTime;
                    
                    #region When Start date in Past/Current

                    if (currentCountryDate >= startDate)
                    {
                        Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("Schedule Dispatcher-> Weekly when start date is in Past/Current"));


                        currentDate = currentCountryDate;

                        taskScheduleData.nextRunDate = currentDate;

                        // A flagged weekday keeps today unless its computed time has already
                        // passed; an equal time keeps today, since the test is strictly less-than.
                        if (IsValidDayOfWeek(scheduleData, systemCountryDay))
                        {
                            if (startTime < currentCountryTime)
                                checkFurtherCurrentDate = true;


                        }
                        else
                            checkFurtherCurrentDate = true;

                        if (checkFurtherCurrentDate)
                        {
                            systemCountryDate = systemCountryDate.AddDays(1);
                            systemCountryDay = systemCountryDate.DayOfWeek.ToString();

                            // Searches forward from tomorrow one day at a time and ends only if
                            // frequencyInterval has at least one weekday flag set. Example: with
                            // Monday and Thursday flagged, a check on Tuesday stops on Thursday.
                            while (!IsValidDayOfWeek(scheduleData, systemCountryDay))
                            {
                                systemCountryDate = systemCountryDate.AddDays(1);
                                systemCountryDay = systemCountryDate.DayOfWeek.ToString();
                            }
                            currentDate = int.Parse(systemCountryDate.ToString("yyyyMMdd"));
                            taskScheduleData.nextRunDate = currentDate;
                            // On a later day the first time of day applies: activeEndTime for
                            // Once, otherwise activeStartTime plus one interval.
                            taskScheduleData.nextRunTime = scheduleData.frequencySubDayType == (int)FrequencySubDayType.Once ? scheduleData.activeEndTime : CalibrateStartTime(scheduleData);
                        }

                    }

                    #endregion



                    #region When Start date in Future


                    if (currentCountryDate < startDate)
                    {
                        Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("Schedule Dispatcher-> Weekly when start date is in Future"));

                        // activeStartDate must have eight digits (yyyyMMdd) for these substrings
                        // to parse. The first flagged weekday on or after it becomes the run date.
                        int startYear = int.Parse(startDate.ToString().Substring(0, 4));
                        int startMonth = int.Parse(startDate.ToString().Substring(4, 2));
                        int startDay = int.Parse(startDate.ToString().Substring(6, 2));

                        DateTime activeStartDateTime = new DateTime(startYear, startMonth, startDay);
                        
                        systemCountryDay = activeStartDateTime.DayOfWeek.ToString();
                        while (!IsValidDayOfWeek(scheduleData, systemCountryDay))
                        {
                            activeStartDateTime = activeStartDateTime.AddDays(1);
                            systemCountryDay = activeStartDateTime.DayOfWeek.ToString();
                        }

                        taskScheduleData.nextRunDate = int.Parse(activeStartDateTime.ToString("yyyyMMdd"));
                        taskScheduleData.nextRunTime = scheduleData.frequencySubDayType == (int)FrequencySubDayType.Once ? scheduleData.activeEndTime : CalibrateStartTime(scheduleData);
                    }

                    #endregion

                    break;

                // In this branch frequencyInterval is the day of the month and
                // frequencyRecurrenceFactor is the step in months.
                case 16: //Monthly Schedule
                    
                    currentDate = GetApproximateRunDate(scheduleData, systemDateTime);
                    startTime = GetNextStartTime(scheduleData, systemTime);

                    if (startTime < currentCountryTime && currentDate == currentCountryDate)
                    {
                        Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("Schedule Dispatcher-> Monthly when start date is in Past/Current"));

                        // The test covers every ordering of end and start time, so same-day
                        // windows, equal times and windows across midnight all move forward by
                        // frequencyRecurrenceFactor months.
                        if (scheduleData.activeEndTime >= scheduleData.activeStartTime || scheduleData.activeEndTime < scheduleData.activeStartTime) // Same day, equal or across days
                        {
                            DateTime nextRunDateTime = SchedulerHelper.ConstructDateTimeFromInt(currentDate, 0);
                            nextRunDateTime = nextRunDateTime.AddMonths(scheduleData.frequencyRecurrenceFactor);

                            //For handling last day of the month issue
                            if (scheduleData.frequencyInterval != nextRunDateTime.Day && scheduleData.frequencyInterval > 28)
                            {
                                try
                                {
                                    // Take a day-31 schedule moved from a 31st into a 30-day
                                    // month. AddMonths gives the 30th, rebuilding with day 31
                                    // throws, and the catch settles on the last day, the 30th. If
                                    // the candidate sat on a clamped 30th, a 31-day target month
                                    // gets its 31st back.
                                    nextRunDateTime = new DateTime(nextRunDateTime.Year, nextRunDateTime.Month, scheduleData.frequencyInterval);
                                }
                                catch (Exception)
                                {
                                    int numberOfDaysInMonth = DateTime.DaysInMonth(nextRunDateTime.Year, nextRunDateTime.Month);
                                    nextRunDateTime = new DateTime(nextRunDateTime.Year, nextRunDateTime.Month, numberOfDaysInMonth);
                                }
                            }

                            currentDate = int.Parse(nextRunDateTime.ToString("yyyyMMdd"));
                        }
                    }
                    // A run on a later date starts at that day's first time: activeEndTime for
                    // Once, otherwise start plus one interval. A run still on today keeps the time
                    // from GetNextStartTime.
                    if (currentDate > currentCountryDate)
                    {
                        Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("Schedule Dispatcher-> Monthly when start date is in Future"));

                        if (scheduleData.frequencySubDayType == (int)FrequencySubDayType.Once)
                        {
                            startTime = scheduleData.activeEndTime;
                        }
                        else
                        {
                            startTime = CalibrateStartTime(scheduleData);
                        }
                    }
                    

                    taskScheduleData.nextRunDate = currentDate;

                    taskScheduleData.nextRunTime = startTime;

                    Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("Schedule Dispatcher->Next Run Date: {0} and Scheduled Active End Date: {1} ", taskScheduleData.nextRunDate.ToString(), scheduleData.activeEndDate.ToString()));

                    if (HasTaskExpired(scheduleData, taskScheduleData))
                    {
                        Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("Schedule Dispatcher->Task has been expired"));

                        taskScheduleData.nextRunDate = -1;
                        taskScheduleData.nextRunTime = -1;
                    }

                    break;

            }

            Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("Schedule Dispatcher-> After Calculation nextRunDate: {0} & taskSchedule.nextRunTime: {1}", taskScheduleData.nextRunDate.ToString(), taskScheduleData.nextRunTime.ToString()));


            // Every branch, including expired results, passes through the daylight-saving check
            // before returning.
            return ValidateScheduleNextRunDateTime(systemRegionalSetting, taskScheduleData);
        }

        /// <summary>
        /// Applies only in zones with daylight-saving rules, and checks whether the computed local
        /// date and time falls in a skipped hour. Only then are nextRunDate, nextRunTime and
        /// activeEndTime replaced with values from AdjustDateTimeForDSTChange. The instance passed
        /// in is modified and returned.
        /// </summary>
        private static ScheduleData ValidateScheduleNextRunDateTime(SystemRegionalSetting regionalSetting, ScheduleData scheduleData)
        {                      
            TimeZoneInfo timeZone = TimeZoneInfo.FindSystemTimeZoneById(regionalSetting.timezone.timezoneId);
            if (timeZone.SupportsDaylightSavingTime)
            {
                DateTime nextRunDateTime = ScheduleTaskExecutor.ConstructDateTimeFromInt(scheduleData.nextRunDate, scheduleData.nextRunTime);
                var isAmbiguousTime = timeZone.IsAmbiguousTime(nextRunDateTime);
                var isInvalidTime = timeZone.IsInvalidTime(nextRunDateTime);

                if (isInvalidTime)
                {
                    DateTime adjustedNextRunTime = AdjustDateTimeForDSTChange(nextRunDateTime, regionalSetting);
                    
                    // There may be a chance that DST transfermation will happen on same day, so need to update active end time as well
                    scheduleData.activeEndTime = int.Parse(adjustedNextRunTime.ToString("hhmmss"));
                    scheduleData.nextRunDate = int.Parse(adjustedNextRunTime.ToString("yyyyMMdd"));
                    scheduleData.nextRunTime = int.Parse(adjustedNextRunTime.ToString("hhmmss"));
                }
            }
            return scheduleData;
        }

        /// <summary>
        /// Turns frequencySubDayInterval into a span in the unit named by frequencySubDayType; the
        /// TimeSpan constructor carries overflow, so 90 minutes becomes 01:30:00. Any other type,
        /// such as Once, yields zero, which leaves start times unchanged when added.
        /// </summary>
        private static TimeSpan AddSubDayInterval(ScheduleData scheduleData)
        {

            if (scheduleData.frequencySubDayType == (int)FrequencySubDayType.Hourly)
            {
                return new TimeSpan(scheduleData.frequencySubDayInterval, 0, 0);
            }

            if (scheduleData.frequencySubDayType == (int)FrequencySubDayType.Minutely)
            {
                return new TimeSpan(0, scheduleData.frequencySubDayInterval, 0);
            }

            if (scheduleData.frequencySubDayType == (int)FrequencySubDayType.Secondly)
            {
                return new TimeSpan(0, 0, scheduleData.frequencySubDayInterval);
            }

            return new TimeSpan(0, 0, 0);
        }

        /// <summary>
        /// Records one dispatch: the schedule id, the run date and time that fell due on the
        /// regional clock, and a submit stamp in UTC.
        /// </summary>
        private static void AddtoActivity(ScheduleData taskScheduleData)
        {
            B360Database.SchedulerDb.InsertScheduleActivityData(new ScheduleActivityData
            {
                scheduleId = taskScheduleData.id,
                nextRunDate = taskScheduleData.nextRunDate,
                nextRunTime = taskScheduleData.nextRunTime,
                submitDate = DateTime.UtcNow
            });
        }

        /// <summary>
        /// Persists the recomputed nextRunDate and nextRunTime. The object must carry the schedule
        /// id, which UpdateTaskSchedule sets.
        /// </summary>
        private static void SetNextRunDate(ScheduleData taskScheduelData)
        {
            Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("Schedule Dispatcher-> SetNextRunDate: {0}", taskScheduelData.name));
            B360Database.SchedulerDb.UpdateScheduleNextRunDate(taskScheduelData);
        }

        /// <summary>
        /// Start time of when schedule needs to be ran based on TimeOfDay
        /// </summary>
        private static int CalibrateStartTime(ScheduleData scheduleData)
        {

            // Splits the HHmmss integer into hours, minutes and seconds, adds one sub-day interval
            // and formats with hhmmss, which drops days. For example, 23:30:00 plus one hour is
            // 1.00:30:00, returned as 3000. With no interval the result equals activeStartTime.
            int startTime = scheduleData.activeStartTime;
            int startHour = SchedulerHelper.GetTimeInUnits(startTime, "hh");
            int startMin = SchedulerHelper.GetTimeInUnits(startTime, "mm");
            int startSec = SchedulerHelper.GetTimeInUnits(startTime, "ss");

            TimeSpan parsedStartTime = new TimeSpan(startHour, startMin, startSec);
            return int.Parse((parsedStartTime.Add(AddSubDayInterval(scheduleData))).ToString("hhmmss"));

        }

        /// <summary>
        /// Returns the next time of day to fire, as an HHmmss integer, without deciding the date;
        /// callers move the date when the result is earlier than now. Once schedules return
        /// activeEndTime at once. Otherwise the default is the day's first run, start plus one
        /// interval. That default is refined when now lies inside the window, and again for daily
        /// and weekly windows that cross midnight.
        /// </summary>
        private static int GetNextStartTime(ScheduleData scheduleData, TimeSpan currentTime)
        {

            if (scheduleData.frequencySubDayType == (int)FrequencySubDayType.Once)
            {
                return scheduleData.activeEndTime;
            }

            #region String to numeric conversion

            int calibratedStartTime = CalibrateStartTime(scheduleData);
            int startTime = scheduleData.activeStartTime;
            int endTime = scheduleData.activeEndTime;
            // currentTime is a time of day under 24 hours, so this formatting never loses a day
            // part.
            int currentTimeInt = int.Parse(currentTime.ToString("hhmmss"));

            int startHour;
            int startMin;
            int startSec;
            int endHour;
            int endMin;
            int endSec;
            int nextStartTime = calibratedStartTime;

            startHour = SchedulerHelper.GetTimeInUnits(calibratedStartTime, "hh");
            startMin = SchedulerHelper.GetTimeInUnits(calibratedStartTime, "mm");
            startSec = SchedulerHelper.GetTimeInUnits(calibratedStartTime, "ss");

            endHour = SchedulerHelper.GetTimeInUnits(endTime, "hh");
            endMin = SchedulerHelper.GetTimeInUnits(endTime, "mm");
            endSec = SchedulerHelper.GetTimeInUnits(endTime, "ss");
            #endregion

            TimeSpan parsedStartTime = new TimeSpan(startHour, startMin, startSec);
            TimeSpan parsedEndTime = new TimeSpan(endHour, endMin, endSec);

            Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("Schedule Dispatcher-> GetNextStartTime - currentTimeInt:{0} , startTime:{1}, endTime:{2} ", currentTimeInt, calibratedStartTime, endTime));

            // Inside the window, runs are stepped until one is at or after now. Example: start
            // 08:00, 15-minute interval, end 18:00, now 10:07. The first run is 081500, and
            // stepping through 08:30, 08:45 and so on stops at 10:15, giving 101500.
            if (currentTimeInt >= calibratedStartTime && currentTimeInt <= endTime)
            {
                if (scheduleData.frequencyType == (int)FrequencyType.Daily || scheduleData.frequencyType == (int)FrequencyType.Weekly || scheduleData.frequencyType == (int)FrequencyType.Monthly)
                {
                    Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("Schedule Dispatcher-> schedule between the range"));

                    TimeSpan nextStartTimeSpan = parsedStartTime.Add(AddSubDayInterval(scheduleData));

                    while (nextStartTimeSpan < currentTime)
                    {
                        nextStartTimeSpan = nextStartTimeSpan.Add(AddSubDayInterval(scheduleData));
                    }

                    if (nextStartTimeSpan <= parsedEndTime)
                    {
                        nextStartTime = int.Parse(nextStartTimeSpan.ToString("hhmmss"));
                    }                                            
                    else if (scheduleData.activeIsAllDay && nextStartTimeSpan.Days > 0 && nextStartTimeSpan.Hours == 0)
                    {
                        // For an all-day window, a step that lands in the first hour after
                        // midnight is pulled back to 23:59:59. For example, 1.00:30:00 minus
                        // 0:30:01 formats as 235959, which keeps the last run on the current day.
                        nextStartTimeSpan = nextStartTimeSpan.Subtract(new TimeSpan(nextStartTimeSpan.Hours, nextStartTimeSpan.Minutes, 1));
                        nextStartTime = int.Parse(nextStartTimeSpan.ToString("hhmmss"));
                    }
                    else
                    {
                        // Past the end of the window, the next run is the first one of the
                        // following day, and the caller advances the date.
                        nextStartTime = calibratedStartTime;
                    }

                }
            }

            // A window crossing midnight is split into a pre-midnight part, from the first run to
            // 235959, and a post-midnight part, from 000000 to activeEndTime. Monthly schedules
            // skip this and keep the earlier result.
            if (scheduleData.activeEndTime < scheduleData.activeStartTime)
            {
                Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("Schedule Dispatcher-> Across days"));
                if (scheduleData.frequencyType == (int)FrequencyType.Daily || scheduleData.frequencyType == (int)FrequencyType.Weekly)
                {
                    parsedStartTime = CalibrateStartTimeAsTimeSpan(scheduleData);
                    bool preDay = false;
                    bool postDay = false;

                    //Get next time for PreDay endTime of the scheduletaskexecutor
                    int preStartTime = calibratedStartTime;
                    int preEndTime = 235959;

                    //Get next time for PostDay startTime and endTime of the scheduleTaskextecutor
                    int postStartTime = 0;
                    int postEndTime = scheduleData.activeEndTime;



                    // The first run already falls after midnight, e.g. start 23:30 with a one-hour
                    // interval gives 1.00:30:00. The day part is dropped on return, giving 3000.
                    if (parsedStartTime.Days > 0) // Repeated runs + Manually set ActiveStartTime + Across Days
                    {
                        if (currentTimeInt >= postStartTime && currentTimeInt <= postEndTime) // Falls within post day
                        {
                            while (parsedStartTime <= currentTime)
                            {
                                parsedStartTime = parsedStartTime.Add(AddSubDayInterval(scheduleData));
                            }                            
                        }
                        return int.Parse(parsedStartTime.ToString("hhmmss"));

                    }
                    else // Normal
                    {
                        if (currentTimeInt >= preStartTime && currentTimeInt <= preEndTime) // Falls within preday
                        {
                            preDay = true;
                        }
                        else if (currentTimeInt >= postStartTime && currentTimeInt <= postEndTime) // Falls within post day
                        {
                            postDay = true;

                        }
                        else // Falls in between, which eitherway is in preday with preday as first element 
                        {
                            // Now lies between activeEndTime and the first run, so the next run is
                            // the first one of the evening part.
                            return calibratedStartTime;
                        }
                    }

                    // Example: window 22:00 to 03:00, hourly, now 01:30. Stepping from 23:00
                    // reaches 1.00:00:00, and dropping the day gives 00:00. Further steps pass
                    // 01:00 and stop at 02:00, returned as 20000. A second overflow means no run
                    // is left before the evening, so calibratedStartTime is returned.
                    if (postDay)
                    {
                        Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("Schedule Dispatcher-> postDay with postStartTime: {0} and postEndTime: {1} ", postStartTime, postEndTime));
                        //Normal Scenario schedule runs at same day previous hours are matching
                        while (parsedStartTime.Days <= 0)
                        {
                            parsedStartTime = parsedStartTime.Add(AddSubDayInterval(scheduleData));
                        }

                        //Drop the day part on overflow
                        if (parsedStartTime.Days > 0)
                        {
                            parsedStartTime = new TimeSpan(parsedStartTime.Hours, parsedStartTime.Minutes, parsedStartTime.Seconds);

                        }

                        //if Over flow is happend and greater than current time , next repeat plan could be missed, Keeping this line to ensure we don't have problems
                        while (parsedStartTime <= currentTime)
                        {
                            parsedStartTime = parsedStartTime.Add(AddSubDayInterval(scheduleData));
                        }

                        //Return "CalibratedStartTime" if there is a overflow
                        if (parsedStartTime.Days > 0)
                        {
                            return calibratedStartTime;
                        }
                    }
                    // Example with the same window at 23:30: 23:00 steps to 1.00:00:00, is cut to
                    // 00:00 and returned as 0. The daily branch then sees a time before now on
                    // today's date and adds one day.
                    if (preDay)
                    {
                        Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("Schedule Dispatcher-> postDay with preStartTime: {0} and preEndTime: {1} ", preStartTime, preEndTime));


                        //Runs have to be recalibrated                                
                        while (parsedStartTime <= currentTime)
                        {
                            parsedStartTime = parsedStartTime.Add(AddSubDayInterval(scheduleData));
                        }

                        //Drop the day part on overflow
                        if (parsedStartTime.Days > 0)
                        {
                            parsedStartTime = new TimeSpan(parsedStartTime.Hours, parsedStartTime.Minutes, parsedStartTime.Seconds);

                        }
                    }
                    nextStartTime = int.Parse(parsedStartTime.ToString("hhmmss"));

                    //This kind of schedule of running on preday will not have any date change
                    if (nextStartTime >= preStartTime && nextStartTime <= preEndTime)
                    {
                        return nextStartTime;
                    }

                    //This kind of schedule is post day and will not have any day change
                    if (nextStartTime >= postStartTime && nextStartTime <= postEndTime)
                    {
                        return nextStartTime;
                    }



                    // A result that lies in neither part falls back to the first run of the
                    // evening part.
                    nextStartTime = calibratedStartTime;

                }
            }


            Logger.Info(InfotrackServiceType.DataMonitoring, string.Format("Schedule Dispatcher-> relativeActiveStartTime:{0}", nextStartTime));

            return nextStartTime;
        }

        /// <summary>
        /// The end is inclusive: a run on activeEndDate at exactly activeEndTime has not expired,
        /// but one a second later has. Packed integers let date and time be compared directly.
        /// </summary>
        private static bool HasTaskExpired(ScheduleData scheduleData, ScheduleData taskScheduleData)
        {
            if (taskScheduleData.nextRunDate > scheduleData.activeEndDate)
            {
                return true;
            }

            if (taskScheduleData.nextRunDate == scheduleData.activeEndDate && taskScheduleData.nextRunTime > scheduleData.activeEndTime)
            {
                return true;
            }
            return false;

        }
        /// <summary>
        /// Maps each DayOfWeek name, as DayOfWeek.ToString produces it, to its FrequencyInterval
        /// flag and tests that flag against frequencyInterval with a bitwise AND. Enum.GetNames
        /// lists the names in value order, so index 0 is Sunday and index 6 is Saturday. The map is
        /// rebuilt on every call.
        /// </summary>
        private static bool IsValidDayOfWeek(ScheduleData scheduleData, string dayOfWeek)
        {


            Dictionary<string, int> frequencyIntervalMap = new Dictionary<string, int>
            {
                { Enum.GetNames(typeof(System.DayOfWeek))[0], (int) FrequencyInterval.Sunday },
                { Enum.GetNames(typeof(System.DayOfWeek))[1], (int) FrequencyInterval.Monday },
                { Enum.GetNames(typeof(System.DayOfWeek))[2], (int) FrequencyInterval.Tuesday },
                { Enum.GetNames(typeof(System.DayOfWeek))[3], (int) FrequencyInterval.Wednesday },
                { Enum.GetNames(typeof(System.DayOfWeek))[4], (int) FrequencyInterval.Thursday },
                { Enum.GetNames(typeof(System.DayOfWeek))[5], (int) FrequencyInterval.Friday },
                { Enum.GetNames(typeof(System.DayOfWeek))[6], (int) FrequencyInterval.Saturday }
            };

            return (frequencyIntervalMap[dayOfWeek] & scheduleData.frequencyInterval) > 0;
        }

        /// <summary>
        /// Finds the first run date on or after today's midnight by stepping forward from
        /// activeStartDate, and returns it as yyyyMMdd. Daily schedules step by frequencyInterval
        /// days. Monthly schedules first pick day frequencyInterval, then step by
        /// frequencyRecurrenceFactor months. Other types, such as weekly, get activeStartDate back
        /// unchanged.
        /// </summary>
        private static int GetApproximateRunDate(ScheduleData scheduleData, DateTime currentDate)
        {
            int relativeActiveStartDate = scheduleData.activeStartDate;

            int startYear = int.Parse(relativeActiveStartDate.ToString().Substring(0, 4));
            int startMonth = int.Parse(relativeActiveStartDate.ToString().Substring(4, 2));
            int startDay = int.Parse(relativeActiveStartDate.ToString().Substring(6, 2));

            DateTime relativeActiveStartDateTime = new DateTime(startYear, startMonth, startDay);
            DateTime currentRunDate = new DateTime(startYear, startMonth, startDay);

            DateTime startOfDay = currentDate.Subtract(currentDate.TimeOfDay);

            // The frequencyInterval > 0 guard matters, because a zero step would never move past
            // today.
            if (scheduleData.frequencyType == (int)FrequencyType.Daily && scheduleData.frequencyInterval > 0)
            {


                while (currentRunDate < startOfDay)
                {
                    currentRunDate = relativeActiveStartDateTime.AddDays(scheduleData.frequencyInterval);
                    relativeActiveStartDateTime = currentRunDate;
                }
            }


            if (scheduleData.frequencyType == (int)FrequencyType.Monthly)
            {
                DateTime monthlyCurrentRunDate;

                #region For handling last day of the month issue

                // A day above 28 may not exist in the start month, so months are walked forward,
                // across a year end if needed, until one is long enough. Day 31 starting in a
                // 30-day month moves to the next 31-day month.
                if (scheduleData.frequencyInterval > 28)
                {
                    int monthVar = relativeActiveStartDateTime.Month;
                    int yearVar = relativeActiveStartDateTime.Year;
                    int noOfDaysInMonth = DateTime.DaysInMonth(relativeActiveStartDateTime.Year, relativeActiveStartDateTime.Month);
                    while (noOfDaysInMonth < scheduleData.frequencyInterval)
                    {
                        if (monthVar < 12)
                        {
                            monthVar += 1;
                            noOfDaysInMonth = DateTime.DaysInMonth(yearVar, monthVar);
                        }
                        else
                        {
                            monthVar = 1;
                            yearVar += 1;
                            noOfDaysInMonth = DateTime.DaysInMonth(yearVar, monthVar);
                        }
                    }
                    monthlyCurrentRunDate = new DateTime(yearVar, monthVar, scheduleData.frequencyInterval);
                }
                else
                {
                    // Every month has days up to 28, so the start month is used directly; this
                    // date can lie before activeStartDate within that month.
                    monthlyCurrentRunDate = new DateTime(startYear, startMonth, scheduleData.frequencyInterval);
                }
                #endregion

                currentRunDate = monthlyCurrentRunDate;
                relativeActiveStartDateTime = monthlyCurrentRunDate;
                // Moves forward only when frequencyRecurrenceFactor is positive. The clamp in
                // GetNextRunDate falls back to a month's last day, but here a month too short for
                // the day is passed over. So a day-31 monthly schedule skips 30-day months in this
                // loop.
                while (currentRunDate < startOfDay)
                {
                    currentRunDate = relativeActiveStartDateTime.AddMonths(scheduleData.frequencyRecurrenceFactor);
                    relativeActiveStartDateTime = currentRunDate;

                    if (scheduleData.frequencyInterval != relativeActiveStartDateTime.Day && scheduleData.frequencyInterval > 28)
                    {
                        try
                        {
                            #region For handling last day of the month issue
                            int monthVar = relativeActiveStartDateTime.Month;
                            int yearVar = relativeActiveStartDateTime.Year;
                            int noOfDaysInMonth = DateTime.DaysInMonth(relativeActiveStartDateTime.Year, relativeActiveStartDateTime.Month);
                            while (noOfDaysInMonth < scheduleData.frequencyInterval)
                            {
                                if (monthVar < 12)
                                {
                                    monthVar += 1;
                                    noOfDaysInMonth = DateTime.DaysInMonth(yearVar, monthVar);
                                }
                                else
                                {
                                    monthVar = 1;
                                    yearVar += 1;
                                    noOfDaysInMonth = DateTime.DaysInMonth(yearVar, monthVar);
                                }
                            }
                            currentRunDate = new DateTime(yearVar, monthVar, scheduleData.frequencyInterval);
                            #endregion

                            relativeActiveStartDateTime = currentRunDate;
                        }
                        catch (Exception)
                        {
                            int noOfDaysInMonth = DateTime.DaysInMonth(relativeActiveStartDateTime.Year, relativeActiveStartDateTime.Month);
                            currentRunDate = new DateTime(relativeActiveStartDateTime.Year, relativeActiveStartDateTime.Month, noOfDaysInMonth);

                            relativeActiveStartDateTime = currentRunDate;
                        }
                    }
                }
            }

            // relativeActiveStartDateTime is kept equal to currentRunDate in every branch, so it
            // holds the date that was found.
            return int.Parse(relativeActiveStartDateTime.ToString("yyyyMMdd"));


        }

        /// <summary>
        /// GetNextRunDate returns a new object without an id, so the id is copied before saving;
        /// taskSchedule itself stays unchanged.
        /// </summary>
        private static void UpdateTaskSchedule(ScheduleData taskSchedule)
        {
            ScheduleData scheduleData = GetNextRunDate(taskSchedule);
            scheduleData.id = taskSchedule.id;

            SetNextRunDate(scheduleData);
        }

        /// <summary>
        /// Start time of when schedule needs to be ran based on TimeOfDay
        /// </summary>
        private static TimeSpan CalibrateStartTimeAsTimeSpan(ScheduleData scheduleData)
        {

            // Same calculation as CalibrateStartTime, but the day part is kept, so callers can
            // tell from Days > 0 that the first run crosses midnight.
            int startTime = scheduleData.activeStartTime;
            int startHour = SchedulerHelper.GetTimeInUnits(startTime, "hh");
            int startMin = SchedulerHelper.GetTimeInUnits(startTime, "mm");
            int startSec = SchedulerHelper.GetTimeInUnits(startTime, "ss");

            TimeSpan parsedStartTime = new TimeSpan(startHour, startMin, startSec);
            return (parsedStartTime.Add(AddSubDayInterval(scheduleData)));

        }


    }
}
