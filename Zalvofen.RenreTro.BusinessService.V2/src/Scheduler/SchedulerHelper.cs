/*
 * Turns integer-encoded dates and times into DateTime values. ConstructDateTimeFromInt splits a
 * yyyymmdd integer's decimal digits into year, month and day. It then adds a TimeSpan built by
 * splitting an hhmmss integer. The time split is positional on the digit string, so an integer
 * that lost its leading zeros is read by its length: six digits are hhmmss, five are hmmss, four
 * or three are mmss or mss, and one or two are seconds only.
 */
using System.Globalization;
using System;
namespace Zalvofen.RenreTro.BusinessService.V2.Scheduler
{
    public class SchedulerHelper
    {

        /// <summary>
        /// Expects exactly eight digits, e.g. 12340506 gives year 1234, month 5, day 6. Fewer
        /// digits make Substring throw, and an impossible month or day makes the DateTime
        /// constructor throw.
        /// </summary>
        public static DateTime ConstructDateTimeFromInt(int yyyymmdd, int hhmmss)
        {
            var year = int.Parse(yyyymmdd.ToString(CultureInfo.InvariantCulture).Substring(0, 4));
            var month = int.Parse(yyyymmdd.ToString(CultureInfo.InvariantCulture).Substring(4, 2));
            var date = int.Parse(yyyymmdd.ToString(CultureInfo.InvariantCulture).Substring(6, 2));
            var dateTime = new DateTime(year, month, date);
            var dateNTime = dateTime.Add(ConstructTimeSpanFromInt(hhmmss));
            return dateNTime;
        }

        /// <summary>
        /// Public entry point that forwards unchanged to the private digit-splitting routine.
        /// </summary>
        public static int GetTimeInUnits(int time, string unit)
        {
            return GetTimeInUnitsPrivate(time, unit);
        }

        /// <summary>
        /// Unknown unit strings return 0. Example 93015 (length 5): hh reads "9", mm reads "30", ss
        /// reads "15". For 4530 (length 4), hour is 0, minute 45 and second 30.
        /// </summary>
        private static int GetTimeInUnitsPrivate(int time, string unit)
        {
            var hour = 0;
            var min = 0;
            var sec = 0;
            var length = time.ToString(CultureInfo.InvariantCulture).Length;
            switch (unit)
            {
                case "hh":
                    if (length >= 5)
                    {
                        var hh = time.ToString(CultureInfo.InvariantCulture).Length > 5 ? time.ToString(CultureInfo.InvariantCulture).Substring(0, 2) : time.ToString(CultureInfo.InvariantCulture).Substring(0, 1);
                        hour = int.Parse(hh);
                    }
                    return hour;
                case "mm":
                    if (length >= 5)
                    {
                        var mm = time.ToString(CultureInfo.InvariantCulture).Length > 5 ? time.ToString(CultureInfo.InvariantCulture).Substring(2, 2) : time.ToString(CultureInfo.InvariantCulture).Substring(1, 2);
                        min = int.Parse(mm);
                    }
                    else
                    {
                        if (length >= 3 && length <= 4)
                        {
                            min = int.Parse(length > 3 ? time.ToString(CultureInfo.InvariantCulture).Substring(0, 2) : time.ToString(CultureInfo.InvariantCulture).Substring(0, 1));
                        }
                    }
                    return min;
                case "ss":
                    if (length >= 5)
                    {
                        var ss = length > 5 ? time.ToString(CultureInfo.InvariantCulture).Substring(4, 2) : time.ToString(CultureInfo.InvariantCulture).Substring(3, 2);
                        sec = int.Parse(ss);
                    }
                    else
                    {
                        if (length >= 3 && length <= 4)
                        {
                            sec = int.Parse(length > 3 ? time.ToString(CultureInfo.InvariantCulture).Substring(2, 2) : time.ToString(CultureInfo.InvariantCulture).Substring(1, 2));
                        }
                        else if (length >= 1 && length <= 2)
                        {
                            sec = int.Parse(length > 1 ? time.ToString(CultureInfo.InvariantCulture).Substring(0, 2) : time.ToString(CultureInfo.InvariantCulture).Substring(0, 1));
                        }

                    }
                    return sec;
            }
            return 0;
        }

        private static TimeSpan ConstructTimeSpanFromInt(int hhmmss)
        {
            // The variable named ss holds the hour part and hh holds the second part; the TimeSpan
            // constructor still receives them in hours, minutes, seconds order.
            int ss = GetTimeInUnits(hhmmss, "hh");
            int mm = GetTimeInUnits(hhmmss, "mm");
            int hh = GetTimeInUnits(hhmmss, "ss");
            return new TimeSpan(ss, mm, hh);
        }
    }
}
