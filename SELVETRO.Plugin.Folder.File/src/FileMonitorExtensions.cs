/*
 * Extension helpers that turn enum values into display text, parse strings into enums, and express
 * byte counts in larger units, either as a string that picks its own unit or as a number in a
 * caller-chosen DirectorySizeSuffix.
 */
using System;
using System.ComponentModel;
using SELVETRO.Plugin.Folder.File.Common.EntityObjects;

namespace SELVETRO.Plugin.Folder.File
{
    public static class FileMonitorExtensions
    {
        /// <summary>
        /// Returns the member's DescriptionAttribute text, or the enum name when the member has
        /// none.
        /// </summary>
        public static string Description(this Enum value)
        {
            var attribute = value.GetType().GetField(value.ToString())
                .GetCustomAttributes(typeof (DescriptionAttribute), false);
            return attribute.Length > 0 ? ((DescriptionAttribute) attribute[0]).Description : value.ToString();
        }

        public static T ToEnum<T>(this string value)
        {
            // Case-insensitive parse of an enum name.
            return (T) Enum.Parse(typeof (T), value, true);
        }

        private static readonly string[] SizeSuffixes =
            {"bytes", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB"};

        public static string SizeSuffix(this long value)
        {
            if (value < 0)
            {
                return "-" + SizeSuffix(-value);
            }
            if (value == 0)
            {
                return "0.0 bytes";
            }

            // Floor of log base 1024 selects the suffix, e.g. 1536 gives mag 1, then 1536/1024
            // prints "1.5 KB".
            var mag = (int) Math.Log(value, 1024);
            var adjustedSize = (decimal) value / (1L << mag*10);

            return string.Format("{0:n1} {1}", adjustedSize, SizeSuffixes[mag]);
        }
        public static double convertbytetoUnits(this double value,DirectorySizeSuffix suffix)
        {
            if (value == 0)
                return 0;
            if(suffix==DirectorySizeSuffix.bytes)
            {
                return value;
            }
            // Divides by 1024 raised to the suffix's underlying integer, e.g. 2097152 with a
            // suffix valued 2 gives 2.0.
            double doublevalue = (double)value / Math.Pow(1024, Convert.ToInt32(suffix));
            return Math.Round(doublevalue, 1);
        }
    }
}
