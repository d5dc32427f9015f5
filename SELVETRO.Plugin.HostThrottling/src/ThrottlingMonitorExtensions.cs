/*
 * Enum and number helpers that map enum values to and from their DescriptionAttribute text, parse
 * enum names case-insensitively, and convert a seconds count into the unit chosen by
 * ThrottlingTimeUnit.
 */
using System;
using System.Reflection;
using System.Data.SqlClient;
using System.Data;
using SELVETRO.Plugin.HostThrottling.Common;

namespace SELVETRO.Plugin.HostThrottling
{
    using System;
    using System.ComponentModel;

    public static class ThrottlingMonitorExtensions
    {
        public static string Description(this Enum value)
        {
            var attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }

        /// <summary>
        /// Fields with a DescriptionAttribute match only on that text, and fields without one match
        /// on their name. The first match in field order wins, and no match throws
        /// ArgumentException.
        /// </summary>
        public static T GetValueFromDescription<T>(this string description)
        {
            var type = typeof(T);
            if (!type.IsEnum) throw new InvalidOperationException();
            foreach (var field in type.GetFields())
            {
                if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                {
                    if (attribute.Description == description)
                        return (T)field.GetValue(null);
                }
                else
                {
                    if (field.Name == description)
                        return (T)field.GetValue(null);
                }
            }
            throw new ArgumentException("Not found.", nameof(description));
        }


        /// <summary>
        /// Parsing ignores case, so "abc" and "ABC" give the same value. An unknown name throws
        /// from Enum.Parse.
        /// </summary>
        public static T ToEnum<T>(this string value){
            return (T)Enum.Parse(typeof(T), value, true);
        }
        /// <summary>
        /// Seconds and Minutes truncate toward zero to whole numbers, while Hours rounds to one
        /// decimal. For example, 150 seconds gives 150, 2 and 0.0, and 5400 seconds gives 1.5
        /// hours. Any unit outside the switch returns 0.
        /// </summary>
        public static double ConvertTime(this double seconds, ThrottlingTimeUnit timeUnit){
            double convertedtime = 0.0;
            switch(timeUnit)
            {
                case ThrottlingTimeUnit.Seconds:
                    {
                        convertedtime = (int)seconds;
                        break;
                    }
                case ThrottlingTimeUnit.Minutes:
                    {
                        convertedtime = (int)TimeSpan.FromSeconds(seconds).TotalMinutes;
                        break;
                    }
                case ThrottlingTimeUnit.Hours:
                    {
                        convertedtime = Math.Round(TimeSpan.FromSeconds(seconds).TotalHours, 1);
                        break;
                    }
            }
            return convertedtime;
        }
    }
}
