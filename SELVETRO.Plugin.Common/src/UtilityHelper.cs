/*
 * Small text helpers for SQL queries and XML fragments.
 */
using System.Text.RegularExpressions;

namespace SELVETRO.Plugin.Common
{
    public class UtilityHelper
    {
        public static string StripComments(string sqlQuery)
        {
            try
            {
                // Matches block comments, including a block comment that contains other block
                // comments, and line comments up to and including their newline. Each matched text
                // is removed wherever it occurs, so 'a -- x\nb' becomes 'a b'. A final line
                // comment with no newline after it stays.
                Regex regex = new Regex(@"/\*(?>(?:(?!\*/|/\*).)*)(?>(?:/\*(?>(?:(?!\*/|/\*).)*)\*/(?>(?:(?!\*/|/\*).)*))*).*?\*/|--.*?\r?[\n]", RegexOptions.Singleline);

                for (var match = regex.Match(sqlQuery); match.Success; match = match.NextMatch())
                {
                    sqlQuery = sqlQuery.Replace(match.Value, "");
                }
            }
            catch (System.ArgumentException)
            {
            }

            return sqlQuery;
        }

        public static string ReadXMLSafe(string xmlData)
        {
            return "<![CDATA[" + xmlData + "]]> ";
        }

        public static string ValidateXMLData(string xmlData)
        {
            // Removes the two exact declaration forms, puts a single UTF-8 declaration in front
            // and appends a space.
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?> " + xmlData.Replace("<?xml version=\"1.0\"?>", string.Empty).Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", string.Empty) + " ";
        }
    }
}
