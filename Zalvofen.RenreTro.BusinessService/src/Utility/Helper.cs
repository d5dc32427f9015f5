/*
 * Static date and time utilities. They convert between UTC, machine-local time and a configured
 * system time zone. They parse and format values with Convert.ToDateTime and fixed patterns, and
 * they pack dates and times as yyyymmdd and hhmmss integers. GetConfiguredSystemRegionalSetting
 * reads the system time zone id and format from the admin database, writes machine defaults back
 * when either is empty, and builds a SystemRegionalSetting. The regional-setting methods then look
 * up the zone by that id. GetTimeInUnitsPrivate splits integer times by their digit count, and
 * ConstructTimeSpanFromInt and ConstructDateTimeFromInt build on it.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    public static class Helper
    {
        /// <summary>
        /// baseDate has Kind Unspecified, so GetMilliSeconds only subtracts ticks. The result
        /// counts from 1970-01-01 in whatever clock the argument uses, with no conversion to UTC.
        /// </summary>
        private static DateTime baseDate = new DateTime(1970, 1, 1);
        public static string UTCZoneId = "UTC";

        public static double GetMilliSeconds(this DateTime dateTimeObj)
        {
            return (dateTimeObj - baseDate).TotalMilliseconds;
        }

        public static DateTime GetTimeStamp()
        {
            return DateTime.UtcNow;
        }

        public static DateTime GetLocalTimeStamp()
        {
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, TimeZoneInfo.Local);
        }

        /// <summary>
        /// ConvertTimeFromUtc throws ArgumentException when dt.Kind is Local. Utc and Unspecified
        /// values are both read as UTC.
        /// </summary>
        public static DateTime ConvertToLocalTime(this DateTime dt)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(dt, TimeZoneInfo.Local);
        }

        /// <summary>
        /// The offset is taken at the current local time, so it includes daylight saving when
        /// active. For example, a zone with a base of UTC+1 in summer time gives 120.
        /// </summary>
        public static double GetLocalUTCOffSetMinutes()
        {
            var localTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, TimeZoneInfo.Local);
            return TimeZoneInfo.Local.GetUtcOffset(localTime).TotalMinutes;
        }
        /// <summary>
        /// A local clock time that falls in a spring-forward gap makes ConvertTimeToUtc throw
        /// ArgumentException, as does a value whose Kind is Utc.
        /// </summary>
        public static DateTime ConvertToUTCTime(DateTime dt)
        {
            return TimeZoneInfo.ConvertTimeToUtc(dt, TimeZoneInfo.Local);
        }

        public static DateTime ConvertToUTCTime(string dateTime, string timeZoneId)
        {
            // The string is parsed with the current culture and has Kind Unspecified, so it is
            // read as a clock time in timeZoneId. An unknown id throws TimeZoneNotFoundException.
            return TimeZoneInfo.ConvertTimeToUtc(ConvertToDateTime(dateTime), TimeZoneInfo.FindSystemTimeZoneById(timeZoneId));
        }

        public static DateTime ConvertDateTimeToBizTalkDb(DateTime dt)
        {
            return System.Convert.ToDateTime(dt);
        }

        public static DateTime ConvertDateTimeToBizTalkDb(string dt)
        {
            return System.Convert.ToDateTime(dt);
        }

        public static DateTime ConvertDateTimeToBizTalkDb(object dt)
        {
            // Convert.ToDateTime(object) returns DateTime.MinValue for null. A DBNull value throws
            // InvalidCastException.
            return System.Convert.ToDateTime(dt);
        }

        public static DateTime ConvertDateTimeFromBizTalkDb(string dt)
        {
            return System.Convert.ToDateTime(dt);
        }

        public static DateTime ConvertDateTimeFromBizTalkDb(object dt)
        {
            return System.Convert.ToDateTime(dt);
        }

        public static DateTime ConvertToDateTime(this string dt)
        {
            return System.Convert.ToDateTime(dt);
        }

        internal static List<DateTime> ConvertTo(List<string> list)
        {
            // Each string is parsed with the current culture. The first one that cannot be parsed
            // throws FormatException and stops the whole list.
            return list.Select(System.Convert.ToDateTime).ToList();
        }

        /// <summary>
        /// Begin is expected to be the later time, because the span is begin minus end. A negative
        /// span falls through to the empty string. Each check uses only one TimeSpan component, so
        /// smaller units are dropped. For example, 1h30m gives
        /// "1 hours ago".
        /// </summary>
        internal static string DateDiffInWords(DateTime dateTimeBegin, DateTime dateTimeEnd)
        {
            var totalHours = dateTimeBegin.Subtract(dateTimeEnd);
            // The checks run from the largest unit down and stop at the first match. For example,
            // a span of 1 day 20 hours hits Days == 1 and returns "Yesterday". In the first
            // branch, the month abbreviation follows the current culture.
            if (totalHours.Days > 10)
            {
                return $"{dateTimeEnd.ToString("MMM dd")} '{dateTimeEnd.ToString("yy")} at {dateTimeEnd.ToString("HH:mm")}";
            }
            else if (totalHours.Days > 1)
            {
                return $"{Convert.ToInt32(totalHours.Days)} days ago";
            }
            else if (totalHours.Days == 1)
            {
                return "Yesterday";
            }
            else if (totalHours.Hours >= 1)
            {
                return $"{Convert.ToInt32(totalHours.Hours)} hours ago";
            }
            else if (totalHours.Minutes >= 1)
            {
                return $"{Convert.ToInt32(totalHours.Minutes)} minutes ago";
            }
            else if (totalHours.Seconds >= 1)
            {
                return $"{Convert.ToInt32(totalHours.Seconds)} seconds ago";
            }
            else
            {
                return string.Empty;
            }
        }

        internal static string ConvertToDateTimeWithMilliseconds(object dt)
        {
            // The value is treated as UTC and shifted to machine-local time, so a DateTime whose
            // Kind is Local throws in ConvertToLocalTime.
            return ConvertToDateTimeWithMilliseconds(Helper.ConvertToLocalTime(Convert.ToDateTime(dt)));
        }

        private static string ConvertToDateTimeWithMilliseconds(DateTime dt)
        {
            DateTimeFormatInfo datetimeFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat;
            // ToString(provider) uses the culture's general "G" pattern, so whether fractional
            // seconds appear depends on that pattern.
            return dt.ToString(datetimeFormat);
        }

        public static DateTime DateTimeMinimumValue()
        {
            // The result is one day after DateTime.MinValue, so subtracting up to a day from it
            // stays in range.
            DateTime date = DateTime.MinValue;
            return date.AddDays(1);
        }

        public static string ConvertToUTCDateTimeString(this DateTime dateTime)
        {
            // SpecifyKind relabels the value as UTC without moving its clock, so ToUniversalTime
            // changes nothing. The clock digits are printed as given, to the millisecond, with no
            // zone suffix. For example, a local 14:05:09.123 prints with "T14:05:09.123".
            DateTime dt = DateTime.SpecifyKind(dateTime, DateTimeKind.Utc);
            return dt.ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff''");
        }

        public static string ConvertToUTCDateTimeString(object dateTime)
        {
            return ConvertToUTCDateTimeString(Convert.ToDateTime(dateTime));
        }

        public static string ConvertToUTCDateTimeString(string dateTime)
        {
            return ConvertToUTCDateTimeString(Convert.ToDateTime(dateTime));
        }

        public static string GetBaseUTCDateTimeString()
        {
            // new DateTime() equals DateTime.MinValue, so this yields "0001-01-01T00:00:00.000".
            return ConvertToUTCDateTimeString(new DateTime());
        }

        public static DateTime ConvertUTCDateStringToDateTime(string dateTime)
        {
            // Strings from ConvertToUTCDateTimeString carry no zone suffix, so they parse with
            // Kind Unspecified and the same clock digits.
            return Convert.ToDateTime(dateTime);
        }

        internal static string GetLocalTimeZoneId()
        {
            return TimeZoneInfo.Local.Id;
        }

        internal static string GetLocalDateTimeFormat()
        {
            DateTimeFormatInfo datetimeFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat;
            return datetimeFormat.FullDateTimePattern;
        }

        internal static string GetDefaultTimeZoneId()
        {
            return Helper.GetLocalTimeZoneId();
        }

        internal static string GetDefaultUtcOffsetString()
        {
            return Helper.GetUTCOffsetString(Helper.GetLocalTimeZoneId());
        }

        internal static string GetDefaultDateTimeFormatString()
        {
            // The first entry of the list is "MM-DD-YYYY HH:mm:ss", so the order of that list
            // decides the default.
            return GetDefaultDateTimeFormatList().First();
        }

        internal static string GetUTCOffsetString(string timeZoneId)
        {
            // The offset is taken at the current instant, so it includes daylight saving when
            // active. An unknown id throws TimeZoneNotFoundException.
            var offset = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId).GetUtcOffset(DateTime.UtcNow);
            // The "hhmm" TimeSpan format drops the sign, so the sign is taken from Hours. For
            // example, -05:30 gives "-0530". An offset with zero whole hours, such as -00:30, gets
            // "+".
            return (offset.Hours < 0 ? "-" : "+") + offset.ToString("hhmm");
        }
        internal static string GetDefaultBaseOffsetString()
        {
            return Helper.GetBaseOffsetTString(Helper.GetLocalTimeZoneId());
        }

        internal static string GetBaseOffsetTString(string timeZoneId)
        {
            // BaseUtcOffset is the standard offset, so unlike GetUTCOffsetString the result
            // ignores daylight saving.
            var offset = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId).BaseUtcOffset;
            return (offset.Hours < 0 ? "-" : "+") + offset.ToString("hhmm");
        }

        internal static TimezoneInfoList GetTimezoneInfoList()
        {
            var timezoneinfoList = new TimezoneInfoList();
            var timeZones = TimeZoneInfo.GetSystemTimeZones();
            foreach (var timeZone in timeZones)
            {
                var offset = timeZone.BaseUtcOffset;
                // TimeSpan.ToString gives "hh:mm:ss". Trimming trailing zeros stops at the last
                // colon, and removing the colons leaves hhmm. For example, 05:30:00 becomes
                // "05:30:" and then "0530", and -05:00:00 becomes "-0500". Positive offsets get no
                // "+" sign.
                var offSetString = offset.ToString().TrimEnd(new[] { '0' }).Replace(":", "").TrimEnd();
                timezoneinfoList.Add(new TimezoneInfo() { timezoneId = timeZone.Id, timezoneDescription = timeZone.DisplayName, utcOffset = offSetString });
            }
            return timezoneinfoList;
        }

        internal static DateTimeFormatList GetDefaultDateTimeFormatList()
        {
            var datetimeformatList = new DateTimeFormatList();
            datetimeformatList = new DateTimeFormatList() { "MM-DD-YYYY HH:mm:ss", "DD-MM-YYYY HH:mm:ss", "YYYY-DD-MM HH:mm:ss", "MM-DD-YYYY hh:mm:ss tt", "DD-MM-YYYY hh:mm:ss tt", "YYYY-DD-MM hh:mm:ss tt" };
            return datetimeformatList;
        }

        internal static DateTime ConvertTimeByZoneId(string zoneId)
        {
            // An empty or null zoneId falls back to the machine's zone. An unknown id throws
            // TimeZoneNotFoundException.
            return TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, string.IsNullOrEmpty(zoneId) ? TimeZoneInfo.Local.Id : zoneId);
        }

        public static SystemRegionalSetting GetConfiguredSystemRegionalSetting()
        {
            // When the stored id is empty, the machine default is written back, so later calls
            // read it from the database. The date-time format below is handled the same way.
            string _timeZoneId = B360Database.AdminDb.GetSystemTimeZoneId();
            if(string.IsNullOrEmpty(_timeZoneId))
            {
                _timeZoneId = Helper.GetDefaultTimeZoneId();
                B360Database.AdminDb.UpdateSystemTimeZoneId(_timeZoneId);
            }
            string _dateTimeFormat = B360Database.AdminDb.GetSystemDateTimeFormat();
            if (string.IsNullOrEmpty(_dateTimeFormat))
            {
                _dateTimeFormat = Helper.GetDefaultDateTimeFormatString();
                B360Database.AdminDb.UpdateSystemDateTimeFormat(_dateTimeFormat);
            }
            // The offset string reflects daylight saving at the moment of this call, not a fixed
            // standard offset.
            string _timezoneOffset = Helper.GetUTCOffsetString(_timeZoneId);

            string _usTime = Helper.ConvertToUTCDateTimeString(System.DateTime.UtcNow);
            SystemRegionalSetting setting = new SystemRegionalSetting { currentUTCTime = _usTime, datetimeFormat = _dateTimeFormat };
            setting.timezone = new TimezoneInfo { timezoneId = _timeZoneId, utcOffset = _timezoneOffset, timezoneDescription = string.Empty };
            // currentUTCTime is parsed again and converted into the configured zone.
            // ConvertToUTCDateTimeString then prints that zone's clock digits without shifting
            // them, so currentSystemTime holds wall-clock time in the configured zone.
            string _currentSystemTime = ConvertToUTCDateTimeString(GetSystemDateTimeByRegionalSetting(setting));
            setting.currentSystemTime = _currentSystemTime;
            return setting;
        }

        public static DateTime GetSystemDateTimeByRegionalSetting(SystemRegionalSetting regionalSetting)
        {
            // The string is parsed with the current culture, and its Kind is forced to Utc so that
            // ConvertTimeFromUtc accepts it.
            DateTime currentTime = DateTime.SpecifyKind(DateTime.Parse(regionalSetting.currentUTCTime), DateTimeKind.Utc);
            TimeZoneInfo timezone = TimeZoneInfo.FindSystemTimeZoneById(regionalSetting.timezone.timezoneId);
            return TimeZoneInfo.ConvertTimeFromUtc(currentTime, timezone);
        }

        public static DateTime GetUtcDateTimeByRegionalSetting(DateTime dateTime, SystemRegionalSetting regionalSetting)
        {
            TimeZoneInfo timezone = TimeZoneInfo.FindSystemTimeZoneById(regionalSetting.timezone.timezoneId);
            // A clock time skipped by a daylight-saving change throws ArgumentException. A
            // DateTime with Kind Local also throws unless the zone is the machine's.
            return TimeZoneInfo.ConvertTimeToUtc(dateTime, timezone);
        }

        public static DateTime GetDateTimeByRegionalSetting(DateTime dateTime, SystemRegionalSetting regionalSetting)
        {
            TimeZoneInfo timezone = TimeZoneInfo.FindSystemTimeZoneById(regionalSetting.timezone.timezoneId);
            // ConvertTime reads an Unspecified value as machine-local time and converts it from
            // there into the configured zone.
            return TimeZoneInfo.ConvertTime(dateTime, timezone);
        }

        public static bool IsValidDateTime(DateTime dateTime, SystemRegionalSetting regionalSetting)
        {
            TimeZoneInfo timezone = TimeZoneInfo.FindSystemTimeZoneById(regionalSetting.timezone.timezoneId);
            // IsInvalidTime is true only for clock times skipped by a spring-forward change. For
            // example, 02:30 on a day when clocks jump from 02:00 to 03:00 gives false here.
            if(!timezone.IsInvalidTime(dateTime))
               { return true; } else { return false; }
        }
        public static DateTime AdjustDateTimeForDSTChange(DateTime dateTime, SystemRegionalSetting regionalSetting)
        {
            TimeZoneInfo timezone = TimeZoneInfo.FindSystemTimeZoneById(regionalSetting.timezone.timezoneId);
            // This adds the gap between the offset one day later and the standard offset. For
            // example, a zone with a base of +1h and +2h on the next day moves the value forward
            // one hour, and it adds nothing when no daylight saving applies then.
            return dateTime.Add(timezone.GetUtcOffset(dateTime.AddDays(1)) - timezone.BaseUtcOffset);
        }

        public static DateTime AdjustBackwardDateTimeDSTChanges(DateTime dateTime, SystemRegionalSetting regionalSetting)
        {
            TimeZoneInfo tz = TimeZoneInfo.FindSystemTimeZoneById(regionalSetting.timezone.timezoneId);
            TimeSpan offset = tz.BaseUtcOffset;
            TimeSpan offsetForAny = tz.GetUtcOffset(dateTime.AddDays(1));
            // The absolute gap is always subtracted. In the same example, 1 hour is taken off
            // whichever of the two offsets is larger.
            TimeSpan tsForAny = offset > offsetForAny ? offset - offsetForAny : offsetForAny - offset; ;
            return dateTime.Subtract(tsForAny);
        }

        public static int GetTimeFromString(string activityTime, bool isStart)
        {
            if (string.IsNullOrEmpty(activityTime))
            {
                // The two defaults, 0 and 240000, span the whole day when the bound is missing.
                if (isStart) { return 000000; }
                else { return 240000; }
            }
            // Only colons are removed, so "09:30:00" gives 93000, and any other non-digit
            // character throws FormatException.
            return Int32.Parse(activityTime.Replace(":", ""));
        }

        /// <summary>
        /// Empty bounds default to 20000101 for the start and 99991230 for the end, the last date
        /// whose end of day (240000) still fits a DateTime. Only colons are removed, so a date with
        /// dashes throws.
        /// </summary>
        public static int GetDateFromString(string activityDate, bool isStart)
        {
            if (string.IsNullOrEmpty(activityDate))
            {
                if (isStart)
                { return 20000101; }
                else { return 99991230; }
            }
            return Int32.Parse(activityDate.Replace(":", ""));
        }

        public static DateTime ConstructDateTimeFromInt(int yyyymmdd, int hhmmss)
        {
            // The value needs at least eight digits, read as four, two and two. For example,
            // 20000101 gives year 2000, month 1 and day 1. Shorter values throw
            // ArgumentOutOfRangeException from Substring.
            int year = Int32.Parse(yyyymmdd.ToString(CultureInfo.InvariantCulture).Substring(0, 4));
            int month = Int32.Parse(yyyymmdd.ToString(CultureInfo.InvariantCulture).Substring(4, 2));
            int day = Int32.Parse(yyyymmdd.ToString(CultureInfo.InvariantCulture).Substring(6, 2));
            DateTime datetime = new DateTime(year, month, day);
            // An hhmmss of 240000 becomes a one-day span, which moves the result to midnight of
            // the following day.
            return datetime.Add(ConstructTimeSpanFromInt(hhmmss));
        }

        public static int GetTimeInUnits(int time, string unit)
        {
            return GetTimeInUnitsPrivate(time, unit);
        }
        public static int GetTimeInUnitsPrivate(int time, string unit)
        {
            int hh = 0, mm = 0, ss = 0;
            // Leading zeros vanish in the integer, so the digit count picks the layout. Six digits
            // are read as hhmmss, five as hmmss, three or four as minutes and seconds with no
            // hour, and one or two as seconds alone. For example, 93000 gives hour "9", minutes
            // "30" and seconds "00".
            var len = time.ToString(CultureInfo.InvariantCulture).Length;
            switch (unit)
            {
                case "hh":
                    if (len >= 5)
                    {
                        var hrString = (time.ToString(CultureInfo.InvariantCulture).Length > 5) ? time.ToString(CultureInfo.InvariantCulture).Substring(0, 2) : time.ToString(CultureInfo.InvariantCulture).Substring(0, 1);
                        hh = int.Parse(hrString);
                    }
                    return hh;
                case "mm":
                    if (len >= 5)
                    {
                        var minString = (time.ToString(CultureInfo.InvariantCulture).Length > 5) ? time.ToString(CultureInfo.InvariantCulture).Substring(2, 2) : time.ToString(CultureInfo.InvariantCulture).Substring(1, 2);
                        mm = int.Parse(minString);
                    }
                    else if (len >= 3 && len <= 4)
                    {
                        var minString = (len > 3) ? time.ToString(CultureInfo.InvariantCulture).Substring(0, 2) : time.ToString(CultureInfo.InvariantCulture).Substring(0, 1);
                        mm = int.Parse(minString);
                    }
                    return mm;
                case "ss":
                    if (len >= 5)
                    {
                        var secString = (len > 5) ? time.ToString(CultureInfo.InvariantCulture).Substring(4, 2) : time.ToString(CultureInfo.InvariantCulture).Substring(3, 2);
                        ss = int.Parse(secString);
                    }
                    else if (len >= 3 && len <= 4)
                    {
                        var secString = (len > 3) ? time.ToString(CultureInfo.InvariantCulture).Substring(2, 2) : time.ToString(CultureInfo.InvariantCulture).Substring(1, 2);
                        ss = int.Parse(secString);
                    }
                    else if (len >= 1 && len <= 2)
                    {
                        var secString = (len > 1) ? time.ToString(CultureInfo.InvariantCulture).Substring(0, 2) : time.ToString(CultureInfo.InvariantCulture).Substring(0, 1);
                        ss = int.Parse(secString);
                    }
                    return ss;
            }
            // Only "hh", "mm" and "ss" are recognised; any other unit returns 0.
            return 0;
        }

        public static TimeSpan ConstructTimeSpanFromInt(int hhmmss)
        {
            int h = GetTimeInUnits(hhmmss, "hh");
            int m = GetTimeInUnits(hhmmss, "mm");
            int s = GetTimeInUnits(hhmmss, "ss");
            // The TimeSpan constructor normalises its parts, so 240000 gives 24:00:00, one full
            // day.
            return new TimeSpan(h, m, s);
        }

        public static DateTime GetSystemDateTime()
        {
            // Each call reads the admin database through GetConfiguredSystemRegionalSetting, and
            // may write defaults there.
            return Helper.GetSystemDateTimeByRegionalSetting(Helper.GetConfiguredSystemRegionalSetting());
        }

    }
}
