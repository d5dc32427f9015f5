/*
 * Extension helpers shared by the plug-ins. They cover enum display text and case-insensitive
 * parsing, readable byte sizes, scaling a byte count by a power of 1024 chosen through an enum
 * value, and serialization that passes straight to MonitorConfigSerializer. The methods do not
 * depend on one another, and the only state is the fixed suffix table used by SizeSuffix.
 */
using System;
using System.ComponentModel;

namespace SELVETRO.Plugin.Common
{
    /// <summary>
    /// Helpers the plug-ins call as extension methods (same logic as the folder monitor's own copy).
    /// </summary>
    public static class PluginExtensions
    {
        /// <summary>
        /// Looks up the field named after the enum member and reads its DescriptionAttribute; a
        /// member without one falls back to its own name.
        /// </summary>
        public static string Description(this Enum value)
        {
            var attribute = value.GetType().GetField(value.ToString())
                .GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attribute.Length > 0 ? ((DescriptionAttribute)attribute[0]).Description : value.ToString();
        }

        public static T ToEnum<T>(this string value)
        {
            // Matching ignores case, so "healthy" and "Healthy" give the same member; a string
            // naming no member makes Enum.Parse throw.
            return (T)Enum.Parse(typeof(T), value, true);
        }

        private static readonly string[] SizeSuffixes =
            {"bytes", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB"};

        public static string SizeSuffix(this long value)
        {
            if (value < 0)
            {
                // A negative size is formatted as its absolute value with a leading minus sign.
                return "-" + SizeSuffix(-value);
            }
            if (value == 0)
            {
                return "0.0 bytes";
            }

            // mag is the whole part of the base-1024 logarithm and indexes SizeSuffixes. For
            // example, 1,572,864 gives mag 2, is divided by 1 << 20 and prints as "1.5 MB".
            var mag = (int)Math.Log(value, 1024);
            var adjustedSize = (decimal)value / (1L << mag * 10);

            return string.Format("{0:n1} {1}", adjustedSize, SizeSuffixes[mag]);
        }

        /// <summary>
        /// The suffix's enum value is the 1024 exponent (bytes = 0 returns the value as it is).
        /// </summary>
        public static double convertbytetoUnits(this double value, Enum suffix)
        {
            if (value == 0)
                return 0;
            if (Convert.ToInt32(suffix) == 0)
            {
                return value;
            }
            // For example, 3,145,728 with a suffix whose value is 2 gives 3,145,728 / 1024² = 3.0;
            // every scaled result is rounded to one decimal place.
            double doublevalue = (double)value / Math.Pow(1024, Convert.ToInt32(suffix));
            return Math.Round(doublevalue, 1);
        }

        /// <summary>
        /// Both serialization helpers pass through to MonitorConfigSerializer with the format the
        /// caller picks.
        /// </summary>
        public static string Serialize<T>(this T data, PluginDataFormat format)
        {
            return MonitorConfigSerializer.Serialize(data, format);
        }

        public static T Deserialize<T>(this string data, PluginDataFormat format)
        {
            return MonitorConfigSerializer.Deserialize<T>(data, format);
        }
    }
}
