using System;
using System.ComponentModel;
using SELVETRO.Plugin.DatabaseSize.Common.EntityObjects;

namespace SELVETRO.Plugin.DatabaseSize
{
    public static class DatabaseSizeExtensions
    {
        private static readonly string[] SizeSuffixes = { "bytes", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };

        /// <summary>
        /// Returns the text of the first DescriptionAttribute on the enum field, or the member name
        /// when none is present.
        /// </summary>
        public static string Description(this Enum value)
        {
            object[] attributes = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof (DescriptionAttribute), false);
            return attributes.Length > 0 ? ((DescriptionAttribute) attributes[0]).Description : value.ToString();
        }

        /// <summary>
        /// Scales by 1024 raised to the suffix's underlying integer value, after multiplying by 8.
        /// Example: 1,048,576 with a suffix valued 2 gives 1,048,576 * 8 / 1,048,576 = 8. Zero
        /// comes back unchanged, and Bytes only multiplied by 8.
        /// </summary>
        public static double convertbytetoUnits(this double value, DatabaseSizeSuffix suffix)
        {
            if (value == 0) return value;
            if (suffix == DatabaseSizeSuffix.bytes) return value * 8;
            return Math.Round(value * 8 / Math.Pow(1024, (int)suffix), 2);
        }
    }
}
