/*
 * Builds one SQL condition string from a FilterDescriptor. GetQuery picks a template by operator:
 * the text-match operators put the escaped value inside a LIKE pattern, and the comparison
 * operators quote the value through GetTypeWiseValueString according to its member type. Column
 * names go through GetToSQLMember, which wraps them in square brackets. All embedded text passes
 * through EscapeSqlText, which doubles the delimiter that would close the literal or identifier.
 * Operators without a case yield an empty string.
 */
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Linq;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    internal static class FilterDescriptorHelper
    {
        internal static string GetQuery(this FilterDescriptor filterDescriptor)
        {
            string query = string.Empty;
            // Three-part template of column, operator and value, used by the comparison cases. The
            // LIKE cases replace it with their own two-part pattern.
            string format = "{0} {1} {2}";

            switch (filterDescriptor.filterOperator)
            {
                case FilterOperator.Contains:
                    // Single quotes in the value are doubled, so O'Neil on member Name gives
                    // [Name] like '%O''Neil%'.
                    format = "{0} like '%{1}%'";
                    query = string.Format(format, GetToSQLMember(filterDescriptor), EscapeSqlText(filterDescriptor.value, "'"));
                    break;
                case FilterOperator.DoesNotContain:
                    format = "{0} not like '%{1}%'";
                    query = string.Format(format, GetToSQLMember(filterDescriptor), EscapeSqlText(filterDescriptor.value, "'"));
                    break;
                case FilterOperator.EndsWith:
                    format = "{0} like '%{1}'";
                    query = string.Format(format, GetToSQLMember(filterDescriptor), EscapeSqlText(filterDescriptor.value, "'"));
                    break;
                // Produces the same equality test as IsEqualTo.
                case FilterOperator.IsContainedIn:
                    query = string.Format(format, GetToSQLMember(filterDescriptor), "=", GetTypeWiseValueString(filterDescriptor));
                    break;
                case FilterOperator.IsEqualTo:
                    query = string.Format(format, GetToSQLMember(filterDescriptor), "=", GetTypeWiseValueString(filterDescriptor));
                    break;
                case FilterOperator.IsGreaterThan:
                    query = string.Format(format, GetToSQLMember(filterDescriptor), ">", GetTypeWiseValueString(filterDescriptor));
                    break;
                case FilterOperator.IsGreaterThanOrEqualTo:
                    query = string.Format(format, GetToSQLMember(filterDescriptor), ">=", GetTypeWiseValueString(filterDescriptor));
                    break;
                case FilterOperator.IsLessThan:
                    query = string.Format(format, GetToSQLMember(filterDescriptor), "<", GetTypeWiseValueString(filterDescriptor));
                    break;
                case FilterOperator.IsLessThanOrEqualTo:
                    query = string.Format(format, GetToSQLMember(filterDescriptor), "<=", GetTypeWiseValueString(filterDescriptor));
                    break;
                case FilterOperator.IsNotEqualTo:
                    query = string.Format(format, GetToSQLMember(filterDescriptor), "!=", GetTypeWiseValueString(filterDescriptor));
                    break;
                case FilterOperator.StartsWith:
                    format = "{0} like '{1}%'";
                    query = string.Format(format, GetToSQLMember(filterDescriptor), EscapeSqlText(filterDescriptor.value, "'"));
                    break;
                // Unhandled operators leave query empty, so the caller receives string.Empty.
                default:
                    break;
            }

            return query;
        }

        internal static string GetTypeWiseValueString(this FilterDescriptor filterDescriptor)
        {
            // String values get the N prefix for a Unicode literal, so abc becomes N'abc'.
            if (filterDescriptor.memberType == FilterMemberType.String)
            {
                return string.Format("N'{0}'", EscapeSqlText(filterDescriptor.value, "'"));
            }
            else if (filterDescriptor.memberType == FilterMemberType.DateTime)
            {
                // Logs the raw value and the thread cultures, since Convert.ToDateTime parses the
                // value using the current culture.
                LoggingHelper.Info(LoggingArea.General, "Query DT Issue, incoming value :" + filterDescriptor.value);
                LoggingHelper.Info(LoggingArea.General, "Query DT Issue, Current Culture :" + System.Threading.Thread.CurrentThread.CurrentCulture.ToString());
                LoggingHelper.Info(LoggingArea.General, "Query DT Issue, Current UI Culture :" + System.Threading.Thread.CurrentThread.CurrentUICulture.ToString());
                // The round-trip "o" format has the shape yyyy-MM-ddTHH:mm:ss.fffffff. Cutting at
                // the first '.' keeps only whole seconds, and it also drops any time-zone offset
                // that follows the fraction.
                var toStr = Convert.ToDateTime(filterDescriptor.value).ToString("o");
                if (toStr.Contains('.'))
                {
                    var place = toStr.IndexOf('.');
                    toStr = toStr.Substring(0, place);
                }
                return string.Format("'{0}'", toStr);
            }
            // Any other member type is still emitted as a quoted text literal with its quotes
            // doubled.
            return string.Format("'{0}'", EscapeSqlText(filterDescriptor.value, "'"));
        }

        /// <summary>
        /// Returns the Sql Member
        /// </summary>
        internal static string GetToSQLMember(this FilterDescriptor filterDescriptor)
        {
            // A ']' in the name is doubled, so member a]b becomes [a]]b].
            return string.Format("[{0}]", EscapeSqlText(filterDescriptor.member, "]"));
        }

        private static string EscapeSqlText(object value, string character)
        {
            string text = Convert.ToString(value);
            // Convert.ToString turns a null object into an empty string, so this returns null only
            // when the value's own ToString gives null.
            return text == null ? null : text.Replace(character, character + character);
        }
    }
}
