/*
 * Reads the current UTC time and converts times between UTC and this machine's local time zone;
 * nothing is stored between calls.
 */
using System;

namespace SELVETRO.Plugin.Common
{
    public class DateTimeHelper
    {
        public static DateTime GetUTCDateTime()
        {
            return DateTime.UtcNow;
        }

        public static DateTime ConvertToLocalTime(DateTime dt)
        {
            // A value whose Kind is Local throws ArgumentException here.
            return TimeZoneInfo.ConvertTimeFromUtc(dt, TimeZoneInfo.Local);
        }

        public static DateTime ConvertToUTCTime(DateTime dt)
        {
            return TimeZoneInfo.ConvertTimeToUtc(dt, TimeZoneInfo.Local);
        }
    }
}
