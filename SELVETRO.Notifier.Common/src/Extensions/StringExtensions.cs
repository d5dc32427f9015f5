/*
 * Provides a case-insensitive ordinal string comparison for the extension classes' name lookups.
 */
using System;

namespace SELVETRO.Notifier.Common.Extensions
{
    public static class StringExtensions
    {
        public static bool CaseInsensitiveEquals(this string actualValue, string valueToCompare)
        {
            // Calling this on a null receiver throws `NullReferenceException`, because `Equals` is
            // an instance call.
            return actualValue.Equals(valueToCompare, StringComparison.OrdinalIgnoreCase);
        }
    }
}
