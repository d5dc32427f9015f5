/*
 * Translates schedules and monitoring tasks between the objects the service receives and the row
 * objects it stores, and back again. A schedule is flattened into numeric fields: the type code
 * decides how frequencyInterval, frequencyRecurrenceFactor and frequencyRelativeInterval are read,
 * and each private getter fills one field from the matching section of the Schedule. Reading a row
 * back runs the same codes through inverse lookups and fills the sections the type does not use
 * with fixed values. Task mappings copy fields one to one, except that saving first resolves an
 * alarm name to an id through SchedulerDb. The class keeps no state, so its methods can be called
 * in any order.
 */
using System;
using System.Globalization;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.V2.Managers.Database;
using Zalvofen.RenreTro.BusinessService.V2.Scheduler.DataAccessObjects;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.V2.Scheduler
{
    /// <summary>
    /// Converts between the screen-side Schedule and the stored ScheduleData row, using numeric
    /// frequency codes: type 4/8/16/32 for daily/weekly/monthly/monthly-relative.
    /// </summary>
    class SchedulerMapper
    {
        #region Mapper
        /// <summary>
        /// Reads setSubday, setSubday.occursEvery and setDuration unconditionally, so all three
        /// must be non-null for every schedule type. Missing dates fall back through
        /// GetDateFromStr.
        /// </summary>
        internal static ScheduleData MapSchedule(Schedule schedule, string environmentId)
        {
            // Each initializer calls a getter that reads only the section its type needs. For
            // example, a weekly schedule on Monday and Wednesday, every 2 weeks, repeating every 3
            // hours, gives frequencyType 8, frequencyInterval 10, frequencySubDayType 8,
            // frequencySubDayInterval 3, frequencyRelativeInterval 0 and frequencyRecurrenceFactor
            // 2. When isAllDay is true, the window is forced to 0 to 240000 and the occursEvery
            // times are not parsed at all, so they may then be empty or non-numeric.
            ScheduleData scheduleData = new ScheduleData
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
                activeStartTime = schedule.setDuration.isAllDay ? 0 : GetTimeFromStr(schedule.setSubday.occursEvery.startTime, true),
                activeEndTime = schedule.setDuration.isAllDay ? 240000 : GetTimeFromStr(schedule.setSubday.occursEvery.endTime, false),
                activeIsAllDay = schedule.setDuration.isAllDay,
                summary = schedule.summary,
                environmentId = environmentId
            };
            // The id is copied unchanged from scheduleId and no new id is made here, so a schedule
            // that is mapped again keeps the same row id.
            return scheduleData;
        }
        /// <summary>
        /// Only types D, W, M and MR fill setSubday, setWeekly, setMonthly and setOnce;
        /// GetScheduleType never returns anything else, so every result has them set. The sections
        /// left unused by the type get fixed placeholder values.
        /// </summary>
        internal static Schedule MapScheduleData(ScheduleData scheduleData)
        {
            // Only the name, type, id and summary are set here. The type string from
            // GetScheduleType then picks which of the three branches below fills the other
            // sections, and exactly one branch runs.
            Schedule schedule = new Schedule
            {
                scheduleName = scheduleData.name,
                scheduleType = GetScheduleType(scheduleData.frequencyType),
                scheduleId = scheduleData.id,
                summary = scheduleData.summary,
            };

            // The sub-day unit comes back from the stored code through GetUnit. A one-time code 1
            // yields occursOnce 1 and unit Hour, and saving again turns occursOnce 1 back into
            // code 1 before the unit is looked at, so that pair survives a round trip.
            if (schedule.scheduleType == "D")
            {
                // occursOnce is 1 only for sub-day type 1. Times are copied as packed integers
                // turned into strings, e.g. 93000, not "09:30:00".
                schedule.setSubday = new SubDayFrequency
                {
                    isRecurring = true,
                    occursOnce = scheduleData.frequencySubDayType == 1 ? 1 : 0,
                    occursEvery = new TimeFrequency
                    {
                        unit = GetUnit(scheduleData.frequencySubDayType),
                        startTime = scheduleData.activeStartTime.ToString(CultureInfo.InvariantCulture),
                        endTime = scheduleData.activeEndTime.ToString(CultureInfo.InvariantCulture),
                        interval = scheduleData.frequencySubDayInterval
                    }
                };
                // Placeholder weekly data for a daily schedule; GetFrequencyInterval ignores it
                // for type D.
                DayNames dayNames = new DayNames()
                {
                    DayName.Monday,
                    DayName.Friday
                };
                schedule.setWeekly = new WeeklyFrequency()
                {
                    dayNames = dayNames,
                    interval = 1
                };
                // The monthly zeros are never stored back for a daily schedule, because
                // GetFrequencyInterval and GetFrequencyRecurrenceFactor read setMonthly only for
                // types M and MR.
                schedule.setMonthly = new MonthlyFrequency()
                {
                    relative = new MonthlyRelativeFrequency()
                    {
                        dayName = DayName.Monday,
                        interval = 0,
                        nthDayOfWeek = MonthlyRelativeWeek.First
                    },
                    specific = new MonthlySpecificFrequency()
                    {
                        day = 0,
                        month = 0
                    }
                };
                // setOnce is filled with zeros in every branch, and MapSchedule never reads it
                // when saving.
                schedule.setOnce = new DaySpecificFrequency()
                {
                    startTime = 0,
                    startDate = 0
                };
                // Only the daily branch restores setDailyInterval; for the other types it keeps
                // its default.
                schedule.setDailyInterval = scheduleData.frequencyInterval;
            }


            // For a weekly row, frequencyInterval holds the day bitmask and
            // frequencyRecurrenceFactor holds the week interval. For example, a stored 42 (2+8+32)
            // gives Monday, Wednesday and Friday.
            if (schedule.scheduleType == "W")
            {
                // The sub-day section is rebuilt the same way as in the daily branch, with start
                // and end times copied as packed integers such as 93000.
                schedule.setSubday = new SubDayFrequency
                {
                    isRecurring = true,
                    occursOnce = scheduleData.frequencySubDayType == 1 ? 1 : 0,
                    occursEvery = new TimeFrequency
                    {
                        unit = GetUnit(scheduleData.frequencySubDayType),
                        startTime = scheduleData.activeStartTime.ToString(),
                        endTime = scheduleData.activeEndTime.ToString(),
                        interval = scheduleData.frequencySubDayInterval
                    }
                };
                // GetDayNames adds days in Sunday-to-Saturday order, so the list comes back in
                // that order whatever order it was saved in.
                schedule.setWeekly = new WeeklyFrequency()
                {
                    dayNames = GetDayNames(scheduleData.frequencyInterval),
                    interval = scheduleData.frequencyRecurrenceFactor
                };
                // The monthly and one-time sections get the same fixed placeholders as in the
                // daily branch, and saving a weekly schedule reads neither.
                schedule.setMonthly = new MonthlyFrequency()
                {
                    relative = new MonthlyRelativeFrequency()
                    {
                        dayName = DayName.Monday,
                        interval = 0,
                        nthDayOfWeek = MonthlyRelativeWeek.First
                    },
                    specific = new MonthlySpecificFrequency()
                    {
                        day = 0,
                        month = 0
                    }
                };
                schedule.setOnce = new DaySpecificFrequency()
                {
                    startTime = 0,
                    startDate = 0
                };
            }


            // M and MR share one branch, and the conditional expressions below choose which
            // monthly part holds real data. For M, frequencyInterval is the day of the month and
            // frequencyRecurrenceFactor is the month interval, so day 15 every 3 months is stored
            // as 15 and 3.
            if (schedule.scheduleType == "M" || schedule.scheduleType == "MR")
            {
                schedule.setSubday = new SubDayFrequency
                {
                    isRecurring = true,
                    occursOnce = scheduleData.frequencySubDayType == 1 ? 1 : 0,
                    occursEvery = new TimeFrequency
                    {
                        unit = GetUnit(scheduleData.frequencySubDayType),
                        startTime = scheduleData.activeStartTime.ToString(),
                        endTime = scheduleData.activeEndTime.ToString(),
                        interval = scheduleData.frequencySubDayInterval
                    }
                };
                // The weekly section gets the same Monday and Friday placeholder as the daily
                // branch. Saving ignores it, since setWeekly is read only for type W.
                DayNames dayNames = new DayNames()
                {
                    DayName.Monday,
                    DayName.Friday
                };
                schedule.setWeekly = new WeeklyFrequency()
                {
                    dayNames = dayNames,
                    interval = 1
                };
                // MR fills only the relative part and M only the specific part; the other part
                // gets zero placeholders. For MR, frequencyInterval is a day number from 1 to 7,
                // not a bitmask.
                schedule.setMonthly = new MonthlyFrequency()
                {
                    relative =
                        schedule.scheduleType != "MR"
                            ? new MonthlyRelativeFrequency()
                            {
                                dayName = DayName.Monday,
                                interval = 0,
                                nthDayOfWeek = MonthlyRelativeWeek.First
                            }
                            : new MonthlyRelativeFrequency()
                            {
                                dayName = GetMonthlyRelativeDayName(scheduleData.frequencyInterval),
                                interval = scheduleData.frequencyRecurrenceFactor,
                                nthDayOfWeek = GetFrequencyRelativeIntervalName(scheduleData.frequencyRelativeInterval)
                            },
                    specific =
                        schedule.scheduleType != "M"
                            ? new MonthlySpecificFrequency()
                            {
                                day = 0,
                                month = 0
                            }
                            : new MonthlySpecificFrequency()
                            {
                                day = scheduleData.frequencyInterval,
                                month = scheduleData.frequencyRecurrenceFactor
                            }
                };

                schedule.setOnce = new DaySpecificFrequency()
                {
                    startTime = 0,
                    startDate = 0
                };
            }

            // Dates go back as yyyymmdd integer strings, which GetDateFromStr parses unchanged on
            // the next save.
            schedule.setDuration = new ActivePeriod
            {
                startDate = scheduleData.activeStartDate.ToString(CultureInfo.InvariantCulture),
                endDate = scheduleData.activeEndDate.ToString(CultureInfo.InvariantCulture),
                isAllDay = scheduleData.activeIsAllDay
            };
            // The result can go straight back into MapSchedule, because every branch sets
            // setSubday together with its occursEvery, and setDuration is always set after the
            // branches.
            return schedule;
        }
        /// <summary>
        /// Looks up the alarm id by name within the environment before mapping, so every save makes
        /// a database call. The id is stored as returned.
        /// </summary>
        internal static ProcessMonitorTaskData MapProcesssMonitorTask(ProcessMonitorTask processMonitorTask, string alarmName, string environmentId)
        {
            var alarmId = SchedulerDb.GetAlarmId(alarmName, environmentId);
            ProcessMonitorTaskData processMonitorTaskData = new ProcessMonitorTaskData
            {
                messageCount = processMonitorTask.messageCount,
                messageOperator = processMonitorTask.messageOperator,
                name = processMonitorTask.name,
                alarmId = alarmId,
                monitoringPorts = processMonitorTask.monitoringPorts
            };
            return processMonitorTaskData;
        }
        internal static ProcessMonitorTask MapProcessMonitorTaskData(ProcessMonitorTaskData processMonitorTaskData)
        {
            // The row's alarmId is not carried over. On the next save, MapProcesssMonitorTask must
            // be given the alarm name again so it can look the id up.
            ProcessMonitorTask processMonitorTask = new ProcessMonitorTask
            {
                messageCount = processMonitorTaskData.messageCount,
                messageOperator = processMonitorTaskData.messageOperator,
                monitoringPorts = processMonitorTaskData.monitoringPorts,
                name = processMonitorTaskData.name
            };
            return processMonitorTask;
        }
        /// <summary>
        /// Same alarm lookup as the process monitor mapping. All other fields are copied one to one
        /// and must stay in step with MapDataMonitorTaskData.
        /// </summary>
        internal static DataMonitorTaskData MapDataMonitorTask(DataMonitorTask dataMonitorTask, string alarmName, string environmentId)
        {
            var alarmId = SchedulerDb.GetAlarmId(alarmName, environmentId);
            // The field list mirrors MapDataMonitorTaskData except for alarmId, which is set here
            // from the lookup and not read back by the reverse mapping.
            DataMonitorTaskData dataMonitorTaskData = new DataMonitorTaskData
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
                commaSeperatedContextProperties = dataMonitorTask.commaSeperatedContextProperties
            };

            
            return dataMonitorTaskData;
        }
        internal static DataMonitorTask MapDataMonitorTaskData(DataMonitorTaskData dataMonitorTaskData)
        {
            // The nineteen fields set here are the same as those set in MapDataMonitorTask, minus
            // alarmId. A field added to one side must be added to the other, or it is lost on a
            // round trip.
            DataMonitorTask dataMonitorTask = new DataMonitorTask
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

                sendPayloadInNotification = dataMonitorTaskData.sendPayloadInNotification
                
            };
            return dataMonitorTask;
        }
        #endregion

        #region Getter


        #region FrequencyType
        /// <summary>
        /// Unknown types are stored as daily (4), the same fallback GetScheduleType uses in
        /// reverse.
        /// </summary>
        internal static int GetFrequencyType(string scheduleType)
        {
            // The codes 4, 8, 16 and 32 are distinct powers of two, and GetScheduleType maps the
            // same four values back to D, W, M and MR.
            switch (scheduleType)
            {
                case "D":
                    return 4;
                case "W":
                    return 8;
                case "M":
                    return 16;
                case "MR":
                    return 32;
                // A null or unrecognised type string such as "X" is saved as 4 and reads back as
                // "D". GetFrequencyInterval and GetFrequencyRecurrenceFactor give 0 for it, since
                // their checks match only the four known strings.
                default:
                    return 4;
            }

        }
        #endregion

        #region FrequencyInterval

        /// <summary>
        /// Reverse of the weekly bitmask in GetFrequencyInterval: Sunday=1 through Saturday=64.
        /// Bits above 64 are ignored, and 0 gives an empty list.
        /// </summary>
        private static DayNames GetDayNames(int freqInterval)
        {
            // Each weekday owns one bit, so each test with & is independent of the others. For
            // example, 65 (1+64) gives Sunday and Saturday, and 127 gives all seven days.
            DayNames days = new DayNames();
            int Sunday = 1;
            int Monday = 2;
            int Tuesday = 4;
            int Wednesday = 8;
            int Thursday = 16;
            int Friday = 32;
            int Saturday = 64;
            int s = Sunday & freqInterval;
            if (s > 0)
                days.Add(DayName.Sunday);
            int m = Monday & freqInterval;
            if (m > 0)
                days.Add(DayName.Monday);
            int t = Tuesday & freqInterval;
            if (t > 0)
                days.Add(DayName.Tuesday);
            int w = Wednesday & freqInterval;
            if (w > 0)
                days.Add(DayName.Wednesday);
            int th = Thursday & freqInterval;
            if (th > 0)
                days.Add(DayName.Thursday);
            int f = Friday & freqInterval;
            if (f > 0)
                days.Add(DayName.Friday);
            int sa = Saturday & freqInterval;
            if (sa > 0)
                days.Add(DayName.Saturday);
            return days;
        }

        /// <summary>
        /// The meaning depends on type: W gives a weekday bitmask (Mon+Wed = 2+8 = 10), D gives the
        /// day interval, M gives the day of the month, and MR gives a day number from 1 to 7.
        /// setWeekly or setMonthly must be non-null for its type.
        /// </summary>
        private static int GetFrequencyInterval(Schedule schedule)
        {
            // Starts at 0, which is the value stored for any type other than D, W, M or MR.
            int frequencyInterval = 0;
            int Sunday = 1;
            int Monday = 2;
            int Tuesday = 4;
            int Wednesday = 8;
            int Thursday = 16;
            int Friday = 32;
            int Saturday = 64;
            // Each weekday adds its bit at most once, because Contains is checked per day rather
            // than summing the list's entries. A list holding Monday twice still gives 2, and an
            // empty list gives 0.
            if (schedule.scheduleType == "W")
            {
                WeeklyFrequency W = schedule.setWeekly;
                if (W.dayNames.Contains(DayName.Sunday))
                {
                    frequencyInterval = frequencyInterval + Sunday;
                }
                if (W.dayNames.Contains(DayName.Monday))
                {
                    frequencyInterval = frequencyInterval + Monday;
                }
                if (W.dayNames.Contains(DayName.Tuesday))
                {
                    frequencyInterval = frequencyInterval + Tuesday;
                }
                if (W.dayNames.Contains(DayName.Wednesday))
                {
                    frequencyInterval = frequencyInterval + Wednesday;
                }
                if (W.dayNames.Contains(DayName.Thursday))
                {
                    frequencyInterval = frequencyInterval + Thursday;
                }
                if (W.dayNames.Contains(DayName.Friday))
                {
                    frequencyInterval = frequencyInterval + Friday;
                }
                if (W.dayNames.Contains(DayName.Saturday))
                {
                    frequencyInterval = frequencyInterval + Saturday;
                }
            }
            // The daily interval passes through as given, for example 3 for every third day, and
            // MapScheduleData restores it into setDailyInterval.
            if (schedule.scheduleType == "D")
            {
                frequencyInterval = schedule.setDailyInterval;
            }

            if (schedule.scheduleType == "M")
            {
                // The day of the month is stored unchanged, and MapScheduleData puts it back into
                // specific.day.
                frequencyInterval = schedule.setMonthly.specific.day;
            }

            if (schedule.scheduleType == "MR")
            {
                // For MR the weekday is stored as a sequential number, so Wednesday gives 4. A
                // weekly schedule would use the bit value 8 for Wednesday instead.
                frequencyInterval = GetMonthlyRelativeFrequencyInterval(schedule.setMonthly.relative.dayName);
            }
            return frequencyInterval;
        }

        /// <summary>
        /// A sequential day number from 1 to 7, unlike the weekly bitmask. Must stay the inverse of
        /// GetMonthlyRelativeDayName.
        /// </summary>
        private static int GetMonthlyRelativeFrequencyInterval(DayName dayName)
        {
            // A DayName outside the seven cases is stored as 0, which GetMonthlyRelativeDayName
            // reads back as Sunday.
            switch (dayName)
            {
                case DayName.Sunday:
                    return 1;
                case DayName.Monday:
                    return 2;
                case DayName.Tuesday:
                    return 3;
                case DayName.Wednesday:
                    return 4;
                case DayName.Thursday:
                    return 5;
                case DayName.Friday:
                    return 6;
                case DayName.Saturday:
                    return 7;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Values outside 1 to 7 become Sunday, so a bad stored value is silently read as Sunday.
        /// </summary>
        private static DayName GetMonthlyRelativeDayName(int freqInterval)
        {
            switch (freqInterval)
            {
                case 1:
                    return DayName.Sunday;
                case 2:
                    return DayName.Monday;
                case 3:
                    return DayName.Tuesday;
                case 4:
                    return DayName.Wednesday;
                case 5:
                    return DayName.Thursday;
                case 6:
                    return DayName.Friday;
                case 7:
                    return DayName.Saturday;
                default:
                    return DayName.Sunday;
            }
        }

        #endregion

        #region FrequencySubDayType

        /// <summary>
        /// occursOnce takes priority over the unit. Codes: 1 once, 2 seconds, 4 minutes, 8 hours;
        /// any other unit gives 0, which GetUnit reads back as Hour.
        /// </summary>
        private static int GetFrequencySubdayType(SubDayFrequency subdayFrequency)
        {
            // Starts at 0, so a unit matched by none of the cases stays 0.
            int frequencySubdayType = 0;
            // Any positive occursOnce wins. A sub-day with occursOnce 1 and unit Minute stores 1,
            // and the minute unit is not kept.
            if (subdayFrequency.occursOnce > 0)
            {
                frequencySubdayType = 1;
            }
            else
            {
                // This branch reads occursEvery.unit, so occursEvery must be non-null whenever
                // occursOnce is 0. MapSchedule also reads occursEvery.interval directly.
                switch (subdayFrequency.occursEvery.unit)
                {
                    case TimeFrequencyUnit.Second:
                        frequencySubdayType = 2;
                        break;
                    case TimeFrequencyUnit.Minute:
                        frequencySubdayType = 4;
                        break;
                    case TimeFrequencyUnit.Hour:
                        frequencySubdayType = 8;
                        break;
                }
            }
            return frequencySubdayType;
        }

        #endregion

        #region FrequencySubDayInterval

        private static int GetFrequencySubdayInterval(TimeFrequency timeFrequency)
        {
            // Copied as is. The unit that gives it meaning is stored separately in
            // frequencySubDayType, so an interval of 15 with unit Minute becomes 15 and 4.
            return timeFrequency.interval;
        }

        #endregion

        #region FrequencyRelativeInterval

        /// <summary>
        /// Week of the month as bit values 1/2/4/8/16 for First to Fifth. Non-MR schedules store 0;
        /// unknown values store 1 (First).
        /// </summary>
        static int GetFrequencyRelativeInterval(Schedule schedule)
        {
            // For MR, setMonthly.relative must be non-null. Other types never touch setMonthly
            // here.
            if (schedule.scheduleType == "MR")
            {
                int frequencyRelativeInterval;

                // Weeks are stored as single bit values, so Third is 4 and not 3.
                // GetFrequencyRelativeIntervalName expects exactly these five values.
                switch (schedule.setMonthly.relative.nthDayOfWeek)
                {
                    case MonthlyRelativeWeek.First:
                        frequencyRelativeInterval = 1;
                        break;
                    case MonthlyRelativeWeek.Second:
                        frequencyRelativeInterval = 2;
                        break;
                    case MonthlyRelativeWeek.Third:
                        frequencyRelativeInterval = 4;
                        break;
                    case MonthlyRelativeWeek.Fourth:
                        frequencyRelativeInterval = 8;
                        break;
                    case MonthlyRelativeWeek.Fifth:
                        frequencyRelativeInterval = 16;
                        break;
                    default:
                        frequencyRelativeInterval = 1;
                        break;
                }
                return frequencyRelativeInterval;
            }
            else
            {
                return 0;
            }


        }

        static MonthlyRelativeWeek GetFrequencyRelativeIntervalName(int freqRelativeInterval)
        {
            // Inverse of GetFrequencyRelativeInterval. A value that is not one of the five bits,
            // such as 3 or 0, reads back as First.
            switch (freqRelativeInterval)
            {
                case 1:
                    return MonthlyRelativeWeek.First;
                case 2:
                    return MonthlyRelativeWeek.Second;
                case 4:
                    return MonthlyRelativeWeek.Third;
                case 8:
                    return MonthlyRelativeWeek.Fourth;
                case 16:
                    return MonthlyRelativeWeek.Fifth;
                default:
                    return MonthlyRelativeWeek.First;
            }
        }

        #endregion

        #region FrequencyRecurrenceFactor

        /// <summary>
        /// Recurrence means every N weeks for W, or every N months for M and MR; 0 for daily.
        /// </summary>
        static int GetFrequencyRecurrenceFactor(Schedule schedule)
        {
            // Each type reads only its own section, so only that section must be non-null. For
            // example, an MR schedule on the first Monday every 2 months returns relative.interval
            // 2.
            if (schedule.scheduleType == "W")
            {
                return schedule.setWeekly.interval;
            }
            if (schedule.scheduleType == "M")
            {
                return schedule.setMonthly.specific.month;
            }
            if (schedule.scheduleType == "MR")
            {
                return schedule.setMonthly.relative.interval;
            }
            return 0;
        }

        #endregion
        /// <summary>
        /// Strips colons, so "09:30:00" becomes 93000; that packed form is what SchedulerHelper
        /// splits by digit count. Non-numeric text makes int.Parse throw.
        /// </summary>
        private static int GetTimeFromStr(string activityTime, bool isStart)
        {
            // Null or empty gives the same bounds MapSchedule uses for all-day schedules: 0 for
            // the start and 240000 for the end.
            if (string.IsNullOrEmpty(activityTime))
            {
                return isStart ? 0 : 240000;
            }
            // Only colons are removed, so "09:30:00" gives 93000 and "09:30" gives 930, because
            // int.Parse drops the leading zero. The digit count of the result then decides how the
            // value is split later.
            var time = int.Parse(activityTime.Replace(":", ""));
            return time;
        }
        /// <summary>
        /// Empty dates default to 20000101 for the start and 99991231 (no end) for the end. "2015:01:01"
        /// becomes 20150101.
        /// </summary>
        private static int GetDateFromStr(string activityDate, bool isStart)
        {
            // Empty values get the far-apart defaults, so a schedule with no dates is active from
            // 20000101 to 99991231.
            if (string.IsNullOrEmpty(activityDate))
            {
                return isStart ? 20000101 : 99991231;
            }
            else
            {
                // Colons are the only separator removed. A dashed date such as "2015-01-01" keeps
                // its dashes, and int.Parse throws a FormatException on it.
                var date = int.Parse(activityDate.Replace(":", ""));
                return date;
            }
        }

        /// <summary>
        /// Any code other than 4, 8, 16 or 32 reads back as daily, so a stored 1 or 64 gives "D".
        /// </summary>
        private static string GetScheduleType(int frequencyType)
        {
            switch (frequencyType)
            {
                case 4:
                    return "D";
                case 8:
                    return "W";
                case 16:
                    return "M";
                case 32:
                    return "MR";
            }
            return "D";
        }

        /// <summary>
        /// Codes 2/4/8 map to seconds, minutes and hours; every other code, including once (1),
        /// falls back to Hour.
        /// </summary>
        private static TimeFrequencyUnit GetUnit(int freqSubdayType)
        {
            // A stored 0 also gives Hour, so after a round trip through MapScheduleData and
            // MapSchedule it is saved again as 8. A one-time code 1 reads back as Hour with
            // occursOnce 1, which keeps code 1 on the next save.
            switch (freqSubdayType)
            {
                case 2:
                    return TimeFrequencyUnit.Second;
                case 4:
                    return TimeFrequencyUnit.Minute;
                case 8:
                    return TimeFrequencyUnit.Hour;
            }
            return TimeFrequencyUnit.Hour;
        }



        #endregion
    }
}
