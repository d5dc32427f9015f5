/*
 * Converts scheduler data between two shapes and reads packed integer dates and times.
 * SchedulerHelper turns a yyyymmdd integer and an hhmmss integer into a DateTime, reading each
 * time part by digit count so that leading zeros dropped by the integer do not matter.
 * SchedulerMapper turns an entity Schedule, with its string schedule type, day-name lists and
 * colon-separated strings, into ScheduleData with integer frequency codes, weekday bitmasks and
 * packed integers, and back again through paired helpers that encode and decode each field. It
 * also copies process and data monitor tasks to and from their data objects, looking up the alarm
 * id in the scheduler database by alarm name and environment on the way to the data side. All
 * members are static and share no state.
 */
using Zalvofen.RenreTro.BusinessService.Scheduler.DataAccessObjects;
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Scheduler
{
    public class SchedulerHelper
    {
        /// <summary>
        /// Splits the eight-digit date by string position, so 99991231 gives year 9999, month 12
        /// and day 31, then adds the time of day from hhmmss. A date with fewer than eight digits
        /// makes Substring throw, and an out-of-range month or day makes the DateTime constructor
        /// throw.
        /// </summary>
        public static DateTime ConstructDateTimeFromInt(int yyyymmdd, int hhmmss)
        {
            int year = int.Parse(yyyymmdd.ToString(CultureInfo.InvariantCulture).Substring(0, 4));
            int month = int.Parse(yyyymmdd.ToString(CultureInfo.InvariantCulture).Substring(4, 2));
            int day = int.Parse(yyyymmdd.ToString(CultureInfo.InvariantCulture).Substring(6, 2));

            DateTime dt = new DateTime(year, month, day);
            // An hhmmss of 240000 becomes a 24-hour span, so the result is midnight of the
            // following day rather than a time within the given one.
            return dt.Add(ConstructTimeSpanFromInt(hhmmss));
        }

        /// <summary>
        /// Extracts the hours, minutes or seconds field from a packed hhmmss integer for unit "hh",
        /// "mm" or "ss"; any other unit, including null, gives 0.
        /// </summary>
        public static int GetTimeInUnits(int time, string unit)
        {
            return GetTimeInUnitsPrivate(time, unit);
        }

        private static int GetTimeInUnitsPrivate(int time, string unit)
        {
            int result = 0, result1 = 0, result2 = 0;
            // The digit count decides where each field starts, because the integer drops leading
            // zeros: 143423 has six digits, 93000 (09:30:00) has five and 3000 (00:30:00) has
            // four.
            int stringlength = time.ToString(CultureInfo.InvariantCulture).Length;
            if (unit != null)
                switch (unit)
                {
                    case "hh":
                        // Hours exist only with five or six digits: 143423 gives 14 and 93000
                        // gives 9, while anything shorter means zero hours.
                        if (stringlength >= 5)
                            result = int.Parse(time.ToString(CultureInfo.InvariantCulture).Length > 5
                                ? time.ToString(CultureInfo.InvariantCulture).Substring(0, 2)
                                : time.ToString(CultureInfo.InvariantCulture).Substring(0, 1));
                        return result;

                    case "mm":
                        // With five or more digits the minutes follow the hour digits: 143423
                        // gives 34 and 93000 gives 30.
                        if (stringlength >= 5)
                        {
                            result1 = int.Parse(time.ToString(CultureInfo.InvariantCulture).Length > 5
                                ? time.ToString(CultureInfo.InvariantCulture).Substring(2, 2)
                                : time.ToString(CultureInfo.InvariantCulture).Substring(1, 2));
                        }
                        else
                        {
                            // With three or four digits the minutes lead: 3000 gives 30 and 500
                            // gives 5; one or two digits leave the minutes at 0.
                            if (stringlength >= 3 && stringlength <= 4)
                                result1 = int.Parse(stringlength > 3 ? time.ToString(CultureInfo.InvariantCulture).Substring(0, 2) : time.ToString(CultureInfo.InvariantCulture).Substring(0, 1));
                        }
                        return result1;
                    case "ss":
                        // With five or more digits the seconds follow hours and minutes: 143423
                        // gives 23 and 93000 gives 0.
                        if (stringlength >= 5)
                        {
                            result2 = int.Parse(stringlength > 5 ? time.ToString(CultureInfo.InvariantCulture).Substring(4, 2) : time.ToString(CultureInfo.InvariantCulture).Substring(3, 2));
                        }
                        else
                        {
                            // Shorter values hold only minutes and seconds, or only seconds: 3045
                            // gives 45, 530 gives 30, 45 gives 45 and 7 gives 7.
                            if (stringlength >= 3 && stringlength <= 4)
                                result2 = int.Parse(stringlength > 3 ? time.ToString(CultureInfo.InvariantCulture).Substring(2, 2) : time.ToString(CultureInfo.InvariantCulture).Substring(1, 2));
                            else if (stringlength >= 1 && stringlength <= 2)
                                result2 = int.Parse(stringlength > 1 ? time.ToString(CultureInfo.InvariantCulture).Substring(0, 2) : time.ToString(CultureInfo.InvariantCulture).Substring(0, 1));
                        }
                        return result2;
                }
            // Reached only for a null or unrecognised unit.
            return 0;
        }

        /// <summary>
        /// Builds the time of day from the three fields. TimeSpan normalises overflowing parts, so
        /// 147500 becomes 14 hours plus 75 minutes, that is 15:15:00, instead of failing.
        /// </summary>
        private static TimeSpan ConstructTimeSpanFromInt(int hhmmss)
        {
            int hh = GetTimeInUnits(hhmmss, "hh");
            int mm = GetTimeInUnits(hhmmss, "mm");
            int ss = GetTimeInUnits(hhmmss, "ss");
            return new TimeSpan(hh, mm, ss);
        }
    }// Class ends

    internal class SchedulerMapper
    {
        #region Scheduler

        /// <summary>
        /// Reads setSubday, its occursEvery and setDuration for every schedule, so these must be
        /// non-null. The weekly and monthly sections, and setDailyInterval, are read only for the
        /// schedule type that uses them.
        /// </summary>
        internal static ScheduleData MapSchedule(EntityObjects.Schedule schedule, string environmentId)
        {
            // All-day schedules ignore the sub-day times and span 0 to 240000. Otherwise a missing
            // start or end time falls back to the same bounds, and missing dates fall back to
            // 20000101 and 99991231.
            return new ScheduleData()
            {
                id = schedule.scheduleId,
                name = schedule.scheduleName,
                frequencyType = GetFrequencyType(schedule.scheduleType),
                frequencyInterval = GetFrequencyInterval(schedule),
                frequencySubDayType = GetFrequencySubdayType(schedule.setSubday),
                frequencySubDayInterval = GetFrequencySubdayInterval(schedule.setSubday.occursEvery),
                frequencyRelativeInterval = GetFrequencyRelativeInterval(schedule),
                frequencyRecurrenceFactor = GetFrequencyRecurrenceFactor(schedule),
                activeStartDate = GetDateFromStr(schedule.setDuration.startDate, true),
                activeEndDate = GetDateFromStr(schedule.setDuration.endDate, false),
                activeStartTime = schedule.setDuration.isAllDay ? 000000 : GetTimeFromStr(schedule.setSubday.occursEvery.startTime, true),
                activeEndTime = schedule.setDuration.isAllDay ? 240000 : GetTimeFromStr(schedule.setSubday.occursEvery.endTime, false),
                activeIsAllDay = schedule.setDuration.isAllDay,
                summary = schedule.summary,
                environmentId = environmentId
            };
        }
        /// <summary>
        /// Rebuilds the entity from integer codes. GetScheduleType maps every frequency type to D,
        /// W, M or MR, so exactly one of the branches below runs and setSubday is always filled;
        /// the sections a type does not use get fixed placeholder values.
        /// </summary>
        internal static EntityObjects.Schedule MapScheduleData(ScheduleData scheduleData)
        {
            EntityObjects.Schedule schedule = new EntityObjects.Schedule()
            {
                scheduleName = scheduleData.name,
                scheduleType = GetScheduleType(scheduleData.frequencyType),
                scheduleId = scheduleData.id,
                summary = scheduleData.summary
            };
            if (schedule.scheduleType == "D")
            {
                // A sub-day type of 1 means a single run at a set time and is stored as occursOnce
                // 1, and GetUnit then falls back to hours for it. Times go back as their packed
                // digits, such as "93000", which GetTimeFromStr parses straight back to the same
                // integer.
                schedule.setSubday = new EntityObjects.SubDayFrequency()
                {
                    isRecurring = true,
                    occursOnce = (scheduleData.frequencySubDayType == 1) ? 1 : 0,
                    occursEvery = new EntityObjects.TimeFrequency()
                    {
                        unit = GetUnit(scheduleData.frequencySubDayType),
                        startTime = scheduleData.activeStartTime.ToString(CultureInfo.InvariantCulture),
                        endTime = scheduleData.activeEndTime.ToString(CultureInfo.InvariantCulture),
                        interval = scheduleData.frequencySubDayInterval
                    }
                };

                // Placeholder day list for a daily schedule. MapSchedule reads setWeekly only for
                // weekly schedules, so these days do not affect a round trip.
                var daynames = new EntityObjects.DayNames() { EntityObjects.DayName.Mon, EntityObjects.DayName.Fri };
                schedule.setWeekly = new EntityObjects.WeeklyFrequency()
                {
                    dayNames = daynames,
                    interval = 1
                };
                schedule.setMonthly = new EntityObjects.MonthlyFrequency()
                {
                    relative = new EntityObjects.MonthlyRelativeFrequency()
                    {
                        dayName = EntityObjects.DayName.Mon,
                        interval = 0,
                        nthDayOfWeek = EntityObjects.MonthlyRelativeWeek.First
                    },
                    specific = new EntityObjects.MonthlySpecificFrequency()
                    {
                        day = 0,
                        month = 0
                    }
                };
                // The one-time section is zeroed for every schedule type this method builds.
                schedule.setOnce = new EntityObjects.DaySpecificFrequency()
                {
                    startTime = 0,
                    startDate = 0
                };
                // Only daily schedules carry setDailyInterval; the other branches leave it at its
                // default.
                schedule.setDailyInterval = scheduleData.frequencyInterval;
            }
            if (schedule.scheduleType == "W")
            {
                // Same sub-day block as the daily branch; for this type only the weekly section
                // carries real data.
                schedule.setSubday = new EntityObjects.SubDayFrequency()
                {
                    isRecurring = true,
                    occursOnce = (scheduleData.frequencySubDayType == 1) ? 1 : 0,
                    occursEvery = new EntityObjects.TimeFrequency()
                    {
                        unit = GetUnit(scheduleData.frequencySubDayType),
                        startTime = scheduleData.activeStartTime.ToString(),
                        endTime = scheduleData.activeEndTime.ToString(),
                        interval = scheduleData.frequencySubDayInterval
                    }
                };

                // The weekday bitmask is decoded into day names, for example 34 into Monday and
                // Friday, and the recurrence factor becomes the week interval.
                schedule.setWeekly = new EntityObjects.WeeklyFrequency()
                {
                    dayNames = GetDayNames(scheduleData.frequencyInterval),
                    interval = scheduleData.frequencyRecurrenceFactor
                };
                schedule.setMonthly = new EntityObjects.MonthlyFrequency()
                {
                    relative = new EntityObjects.MonthlyRelativeFrequency()
                    {
                        dayName = EntityObjects.DayName.Mon,
                        interval = 0,
                        nthDayOfWeek = EntityObjects.MonthlyRelativeWeek.First
                    },
                    specific = new EntityObjects.MonthlySpecificFrequency()
                    {
                        day = 0,
                        month = 0
                    }
                };
                schedule.setOnce = new EntityObjects.DaySpecificFrequency()
                {
                    startTime = 0,
                    startDate = 0
                };
            }
            // Both monthly forms fill setMonthly. MR sets the relative part from a weekday number
            // and a week code, M sets the specific part from a day of the month and a month
            // interval, and the part not in use gets placeholder zeros.
            if (schedule.scheduleType == "M" || schedule.scheduleType == "MR")
            {
                schedule.setSubday = new EntityObjects.SubDayFrequency()
                {
                    isRecurring = true,
                    occursOnce = (scheduleData.frequencySubDayType == 1) ? 1 : 0,
                    occursEvery = new EntityObjects.TimeFrequency()
                    {
                        unit = GetUnit(scheduleData.frequencySubDayType),
                        startTime = scheduleData.activeStartTime.ToString(),
                        endTime = scheduleData.activeEndTime.ToString(),
                        interval = scheduleData.frequencySubDayInterval
                    }
                };

                var daynames = new EntityObjects.DayNames() { EntityObjects.DayName.Mon, EntityObjects.DayName.Fri };
                schedule.setWeekly = new EntityObjects.WeeklyFrequency()
                {
                    dayNames = daynames,
                    interval = 1
                };

                // For MR, frequencyInterval is a weekday number from 1 to 7 rather than a bitmask,
                // and frequencyRelativeInterval is a week code of 1, 2, 4, 8 or 16.
                schedule.setMonthly = new EntityObjects.MonthlyFrequency()
                {
                    relative = (schedule.scheduleType == "MR") ?
                    new EntityObjects.MonthlyRelativeFrequency()
                    {
                        dayName = GetMonthlyRelativeDayName(scheduleData.frequencyInterval),
                        interval = scheduleData.frequencyRecurrenceFactor,
                        nthDayOfWeek = GetFrequencyRelativeIntervalName(scheduleData.frequencyRelativeInterval)
                    }
                    :
                    new EntityObjects.MonthlyRelativeFrequency()
                    {
                        dayName = EntityObjects.DayName.Mon,
                        interval = 0,
                        nthDayOfWeek = EntityObjects.MonthlyRelativeWeek.First
                    },
                    specific = (schedule.scheduleType == "M") ?
                    new EntityObjects.MonthlySpecificFrequency()
                    {
                        day = scheduleData.frequencyInterval,
                        month = scheduleData.frequencyRecurrenceFactor
                    }
                    :
                    new EntityObjects.MonthlySpecificFrequency()
                    {
                        day = 0,
                        month = 0
                    }
                };
                schedule.setOnce = new EntityObjects.DaySpecificFrequency()
                {
                    startTime = 0,
                    startDate = 0
                };
            }
            // Runs for every schedule type; the dates go back as their eight-digit text, the form
            // that GetDateFromStr parses.
            schedule.setDuration = new EntityObjects.ActivePeriod()
            {
                startDate = scheduleData.activeStartDate.ToString(CultureInfo.InvariantCulture),
                endDate = scheduleData.activeEndDate.ToString(CultureInfo.InvariantCulture),
                isAllDay = scheduleData.activeIsAllDay               
            };
            return schedule;
        }

        #endregion Scheduler

        #region Process Monitor Task

        /// <summary>
        /// Looks up the alarm id in the database on every call before copying the task fields; the
        /// result holds whatever GetAlarmId returns for this name and environment.
        /// </summary>
        internal static ProcessMonitorTaskData MapProcesssMonitorTask(EntityObjects.ProcessMonitorTask processMonitorTask, string alarmName, string environmentId)
        {
            string alarmId = Managers.Database.B360Database.SchedulerDb.GetAlarmId(alarmName, environmentId);

            return new ProcessMonitorTaskData()
            {
                messageCount = processMonitorTask.messageCount,
                messageOperator = processMonitorTask.messageOperator,
                name = processMonitorTask.name,
                alarmId = alarmId,
                monitoringPorts = processMonitorTask.monitoringPorts

            };
        }
        /// <summary>
        /// Copies the task fields back; the alarm id is not carried into the entity.
        /// </summary>
        internal static EntityObjects.ProcessMonitorTask MapProcessMonitorTaskData(ProcessMonitorTaskData processMonitorTaskData)
        {

            return new EntityObjects.ProcessMonitorTask()
            {

                messageCount = processMonitorTaskData.messageCount,
                messageOperator = processMonitorTaskData.messageOperator,
                monitoringPorts = processMonitorTaskData.monitoringPorts,
                name = processMonitorTaskData.name
            };


        }

        #endregion End of process monitor task mapping

        #region Data Monitor Task

        /// <summary>
        /// Same pattern as the process monitor mapping: one alarm id lookup, then a field-by-field
        /// copy. id and scheduleId on the result are left at their defaults.
        /// </summary>
        internal static DataMonitorTaskData MapDataMonitorTask(EntityObjects.DataMonitorTask dataMonitorTask, string alarmName, string environmentId)
        {
            string alarmId = Managers.Database.B360Database.SchedulerDb.GetAlarmId(alarmName, environmentId);

            return new DataMonitorTaskData()
            {
                name = dataMonitorTask.name,
                messageWarningCount = dataMonitorTask.messageWarningCount,
                messageWarningOperator = dataMonitorTask.messageWarningOperator,
                messageErrorCount = dataMonitorTask.messageErrorCount,
                messageErrorOperator = dataMonitorTask.messageErrorOperator,
                queryType = dataMonitorTask.queryType,
                querySubType = dataMonitorTask.querySubType,
                advancedFilters = dataMonitorTask.advancedFilters,
                dateRangeColumnName = dataMonitorTask.dateRangeColumnName,
                compositeFilter = dataMonitorTask.compositeFilter,
                alarmId = alarmId,
                sendDetailInNotification = dataMonitorTask.sendDetailInNotification,
                isActionRequired = dataMonitorTask.isActionRequired,
                actionCommand = dataMonitorTask.actionCommand,
                actionCommandArguments = dataMonitorTask.actionCommandArguments,
                actionWhen = dataMonitorTask.actionWhen,
                archiveBeforeTerminate = dataMonitorTask.archiveBeforeTerminate,
                sendPayloadInNotification = dataMonitorTask.sendPayloadInNotification,
                restrictNumberOfRetries = dataMonitorTask.restrictNumberOfRetries,
                commaSeperatedContextProperties = dataMonitorTask.commaSeperatedContextProperties,
                age = dataMonitorTask.age
            };
        }

        /// <summary>
        /// Copies the entity fields back; id, alarmId and scheduleId are not carried over.
        /// </summary>
        internal static EntityObjects.DataMonitorTask MapDataMonitorTaskData(DataMonitorTaskData dataMonitorTaskData)
        {
            return new EntityObjects.DataMonitorTask()
            {
                name = dataMonitorTaskData.name,
                messageWarningCount = dataMonitorTaskData.messageWarningCount,
                messageWarningOperator = dataMonitorTaskData.messageWarningOperator,
                messageErrorCount = dataMonitorTaskData.messageErrorCount,
                messageErrorOperator = dataMonitorTaskData.messageErrorOperator,
                queryType = dataMonitorTaskData.queryType,
                querySubType = dataMonitorTaskData.querySubType,
                dateRangeColumnName = dataMonitorTaskData.dateRangeColumnName,
                compositeFilter = dataMonitorTaskData.compositeFilter,
                advancedFilters = dataMonitorTaskData.advancedFilters,
                sendDetailInNotification = dataMonitorTaskData.sendDetailInNotification,
                isActionRequired = dataMonitorTaskData.isActionRequired,
                actionWhen = dataMonitorTaskData.actionWhen,
                actionCommand = dataMonitorTaskData.actionCommand,
                actionCommandArguments = dataMonitorTaskData.actionCommandArguments,
                archiveBeforeTerminate = dataMonitorTaskData.archiveBeforeTerminate,
                restrictNumberOfRetries = dataMonitorTaskData.restrictNumberOfRetries,
                commaSeperatedContextProperties = dataMonitorTaskData.commaSeperatedContextProperties,
                sendPayloadInNotification = dataMonitorTaskData.sendPayloadInNotification,
                age = dataMonitorTaskData.age
            };


        }
        #endregion End of data monitor task mapping

        #region Private methods

        #region Schedule

        /// <summary>
        /// Encodes the schedule type as a frequency code. An unknown or null type is treated as
        /// daily, and GetScheduleType reverses the mapping.
        /// </summary>
        internal static int GetFrequencyType(string scheduleType)
        {
            switch (scheduleType)
            {
                case "D":
                    return 0x00000004;  //Daily
                case "W":
                    return 0x00000008;  //Weekly               
                case "M":
                    return 0x00000010;  //Monthly
                case "MR":
                    return 0x00000020;  //Monthly relative
                default:
                    return 0x00000004;  //Daily
            }
        }
        /// <summary>
        /// Decodes a weekday bitmask in which Sunday is 1 and each following day doubles, up to
        /// Saturday at 64. For example, 34 gives Monday and Friday; bits above 64 are ignored and 0
        /// gives an empty list.
        /// </summary>
        private static EntityObjects.DayNames GetDayNames(int freqInterval)
        {
            EntityObjects.DayNames endOfOneWeek = new EntityObjects.DayNames();

            //Day Name
            var sun = 0x00000001;
            var mon = 0x00000002;
            var tue = 0x00000004;
            var wed = 0x00000008;
            var thu = 0x00000010;
            var fri = 0x00000020;
            var sat = 0x00000040;

            // Days are added in Sunday-to-Saturday order whatever order the bits were set in.
            if ((sun & freqInterval) > 0)
            {
                endOfOneWeek.Add(EntityObjects.DayName.Sun);
            }
            if ((mon & freqInterval) > 0)
            {
                endOfOneWeek.Add(EntityObjects.DayName.Mon);
            }
            if ((tue & freqInterval) > 0)
            {
                endOfOneWeek.Add(EntityObjects.DayName.Tue);
            }
            if ((wed & freqInterval) > 0)
            {
                endOfOneWeek.Add(EntityObjects.DayName.Wed);
            }
            if ((thu & freqInterval) > 0)
            {
                endOfOneWeek.Add(EntityObjects.DayName.Thu);
            }
            if ((fri & freqInterval) > 0)
            {
                endOfOneWeek.Add(EntityObjects.DayName.Fri);
            }
            if ((sat & freqInterval) > 0)
            {
                endOfOneWeek.Add(EntityObjects.DayName.Sat);
            }
            return endOfOneWeek;
        }

        /// <summary>
        /// Chooses the meaning of frequencyInterval by schedule type: a weekday bitmask for W, the
        /// day interval for D, the day of the month for M and a weekday number for MR. Any other
        /// type gives 0.
        /// </summary>
        private static int GetFrequencyInterval(EntityObjects.Schedule schedule)
        {
            int FrequencyInterval = 0;
            //Day Name
            var sun = 0x00000001;
            var mon = 0x00000002;
            var tue = 0x00000004;
            var wed = 0x00000008;
            var thu = 0x00000010;
            var fri = 0x00000020;
            var sat = 0x00000040;
            // Each day is tested once with Contains, so a day listed twice still adds its bit only
            // once; Monday and Friday give 2 + 32 = 34.
            if (schedule.scheduleType == "W")
            {
                EntityObjects.WeeklyFrequency weeklyFreq = schedule.setWeekly;

                if (weeklyFreq.dayNames.Contains(EntityObjects.DayName.Sun))
                {
                    FrequencyInterval += sun;
                }
                if (weeklyFreq.dayNames.Contains(EntityObjects.DayName.Mon))
                {
                    FrequencyInterval += mon;
                }
                if (weeklyFreq.dayNames.Contains(EntityObjects.DayName.Tue))
                {
                    FrequencyInterval += tue;
                }
                if (weeklyFreq.dayNames.Contains(EntityObjects.DayName.Wed))
                {
                    FrequencyInterval += wed;
                }
                if (weeklyFreq.dayNames.Contains(EntityObjects.DayName.Thu))
                {
                    FrequencyInterval += thu;
                }
                if (weeklyFreq.dayNames.Contains(EntityObjects.DayName.Fri))
                {
                    FrequencyInterval += fri;
                }
                if (weeklyFreq.dayNames.Contains(EntityObjects.DayName.Sat))
                {
                    FrequencyInterval += sat;
                }
            }
            if (schedule.scheduleType == "D")
            {
                FrequencyInterval = schedule.setDailyInterval;
            }
            if (schedule.scheduleType == "M")
            {
                FrequencyInterval = schedule.setMonthly.specific.day;
            }
            if (schedule.scheduleType == "MR")
            {
                FrequencyInterval = GetMonthlyRelativeFrequencyInterval(schedule.setMonthly.relative.dayName);
            }
            return FrequencyInterval;
        }

        /// <summary>
        /// Monthly relative schedules number the weekdays 1 to 7 from Sunday instead of using bit
        /// flags, so Tuesday is 3 here but 4 in the weekly bitmask; an unknown day gives 0.
        /// </summary>
        private static int GetMonthlyRelativeFrequencyInterval(EntityObjects.DayName dayName)
        {
            switch (dayName)
            {
                case EntityObjects.DayName.Sun:
                    return 0x00000001;
                case EntityObjects.DayName.Mon:
                    return 0x00000002;
                case EntityObjects.DayName.Tue:
                    return 0x00000003;
                case EntityObjects.DayName.Wed:
                    return 0x00000004;
                case EntityObjects.DayName.Thu:
                    return 0x00000005;
                case EntityObjects.DayName.Fri:
                    return 0x00000006;
                case EntityObjects.DayName.Sat:
                    return 0x00000007;
                default:
                    return 0x00000000;
            }
        }
        /// <summary>
        /// Inverse of GetMonthlyRelativeFrequencyInterval; any value outside 1 to 7, including 0,
        /// comes back as Sunday.
        /// </summary>
        private static EntityObjects.DayName GetMonthlyRelativeDayName(int freqInterval)
        {
            switch (freqInterval)
            {
                case 0x00000001:
                    return EntityObjects.DayName.Sun;
                case 0x00000002:
                    return EntityObjects.DayName.Mon;
                case 0x00000003:
                    return EntityObjects.DayName.Tue;
                case 0x00000004:
                    return EntityObjects.DayName.Wed;
                case 0x00000005:
                    return EntityObjects.DayName.Thu;
                case 0x00000006:
                    return EntityObjects.DayName.Fri;
                case 0x00000007:
                    return EntityObjects.DayName.Sat;
                default:
                    return EntityObjects.DayName.Sun;
            }
        }

        /// <summary>
        /// Gets a time unit type from a subday schedule type
        /// </summary>
        /// <param name="subdayFrequency"></param>
        /// <returns></returns>
        private static int GetFrequencySubdayType(EntityObjects.SubDayFrequency subdayFrequency)
        {
            int frequencySubDayType = 0;
            // A positive occursOnce takes precedence over the recurring unit and gives 1.
            // Otherwise seconds, minutes and hours give 2, 4 and 8, and an unknown unit leaves 0,
            // which GetUnit later reads as hours.
            if (subdayFrequency.occursOnce > 0)//"OccursOnceAt"
            {
                frequencySubDayType = 0x00000001;
            }
            else //"OccursEvery"
            {
                switch (subdayFrequency.occursEvery.unit)
                {
                    case EntityObjects.TimeFrequencyUnit.SS://Seconds
                        frequencySubDayType = 0x00000002;
                        break;
                    case EntityObjects.TimeFrequencyUnit.MM://Minutes
                        frequencySubDayType = 0x00000004;
                        break;
                    case EntityObjects.TimeFrequencyUnit.HH://Hours
                        frequencySubDayType = 0x00000008;
                        break;
                    default:
                        break;
                }
            }
            return frequencySubDayType;
        }

        /// <summary>
        /// MapSchedule passes occursEvery here whether or not the schedule runs only once, so it
        /// must be non-null for every schedule.
        /// </summary>
        private static int GetFrequencySubdayInterval(EntityObjects.TimeFrequency timeFrequency)
        {
            return timeFrequency.interval;
        }

        /// <summary>
        /// Encodes the week of the month for MR schedules as 1, 2, 4, 8 or 16, from first through
        /// last, defaulting to first. Other schedule types get 0 and never read setMonthly here.
        /// </summary>
        private static int GetFrequencyRelativeInterval(EntityObjects.Schedule schedule)
        {
            if (schedule.scheduleType == "MR")
            {
                switch (schedule.setMonthly.relative.nthDayOfWeek)
                {
                    case EntityObjects.MonthlyRelativeWeek.First:
                        return 0x00000001;
                    case EntityObjects.MonthlyRelativeWeek.Second:
                        return 0x00000002;
                    case EntityObjects.MonthlyRelativeWeek.Third:
                        return 0x00000004;
                    case EntityObjects.MonthlyRelativeWeek.Fourth:
                        return 0x00000008;
                    case EntityObjects.MonthlyRelativeWeek.Last:
                        return 0x00000010;
                    default:
                        return 0x00000001;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Inverse of GetFrequencyRelativeInterval; values other than the five codes, including the
        /// 0 stored for non-MR schedules, come back as First.
        /// </summary>
        private static EntityObjects.MonthlyRelativeWeek GetFrequencyRelativeIntervalName(int freqRelativeInterval)
        {
            switch (freqRelativeInterval)
            {
                case 0x00000001:
                    return EntityObjects.MonthlyRelativeWeek.First;
                case 0x00000002:
                    return EntityObjects.MonthlyRelativeWeek.Second;
                case 0x00000004:
                    return EntityObjects.MonthlyRelativeWeek.Third;
                case 0x00000008:
                    return EntityObjects.MonthlyRelativeWeek.Fourth;
                case 0x00000010:
                    return EntityObjects.MonthlyRelativeWeek.Last;
                default:
                    return EntityObjects.MonthlyRelativeWeek.First;
            }
        }

        /// <summary>
        /// The recurrence factor holds the week interval for W, the month interval from the
        /// specific part for M and the relative interval for MR; daily schedules get 0.
        /// </summary>
        private static int GetFrequencyRecurrenceFactor(EntityObjects.Schedule schedule)
        {
            if (schedule.scheduleType == "W")
            {
                return schedule.setWeekly.interval;
            }
            else
            {
                if (schedule.scheduleType == "M")
                {
                    return schedule.setMonthly.specific.month;
                }
                else
                {
                    if (schedule.scheduleType == "MR")
                    {
                        return schedule.setMonthly.relative.interval;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }

        /// <summary>
        /// Gets a time in hhmmss format
        /// </summary>
        /// <param name="activityTime">~14:34:23</param>
        /// <param name="isStart"></param>
        /// <returns></returns>
        private static int GetTimeFromStr(string activityTime, bool isStart)
        {
            // Missing times become the start or end of the day. Otherwise the colons are removed,
            // so "14:34:23" becomes 143423 and "09:30:00" becomes 93000, which GetTimeInUnits
            // reads as 9:30:00. Any other non-digit makes int.Parse throw a FormatException.
            if (string.IsNullOrEmpty(activityTime))
            {
                return isStart ? 000000 : 240000;
            }
            else
            {
                return int.Parse(activityTime.Replace(":", ""));
            }
        }

        /// <summary>
        /// Missing dates become the open bounds 20000101 and 99991231. Otherwise the text must be
        /// digits apart from colons, because only colons are removed before int.Parse.
        /// </summary>
        private static int GetDateFromStr(string activityDate, bool isStart)
        {
            if (string.IsNullOrEmpty(activityDate))
                return isStart ? 20000101 : 99991231;
            else
                return int.Parse(activityDate.Replace(":", ""));
        }
        #endregion Schedule

        #region DbSchedulerMapper
        /// <summary>
        /// Decodes a frequency code back to D, W, M or MR. Unknown codes become daily, matching the
        /// default in GetFrequencyType.
        /// </summary>
        private static string GetScheduleType(int frequencyType)
        {
            switch (frequencyType)
            {
                case 0x00000004:
                    return "D";
                case 0x00000008:
                    return "W";
                case 0x00000010:
                    return "M";
                case 0x00000020:
                    return "MR";
                default:
                    return "D";
            }
        }

        /// <summary>
        /// Maps sub-day codes 2, 4 and 8 to seconds, minutes and hours; any other code, including 1
        /// for a single run, gives hours.
        /// </summary>
        private static EntityObjects.TimeFrequencyUnit GetUnit(int freqSubdayType)
        {
            switch (freqSubdayType)
            {
                case 0x00000002:
                    return EntityObjects.TimeFrequencyUnit.SS; //Seconds
                case 0x00000004:
                    return EntityObjects.TimeFrequencyUnit.MM; //Minutes
                case 0x00000008:
                    return EntityObjects.TimeFrequencyUnit.HH; //Hours
                default:
                    return EntityObjects.TimeFrequencyUnit.HH;
            }
        }
        #endregion DbSchedulerMapper

        #endregion Private methods
    }// Class ends
}
