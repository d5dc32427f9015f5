/*
 * Converts schedule selections between day and hour flag objects and comma-separated strings, and
 * removes SQL comments from query text. The two ConvertToCSV overloads write day names and
 * two-digit hours in a fixed order. The two Is...Checked methods test whether a value is in such a
 * string. StripComments runs one regex over the whole query and deletes each matched comment.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    class DbMethodsHelper
    {

        /// <summary>
        /// Splits on commas and compares each trimmed item to the day, ignoring case, so "Mon, tue"
        /// matches "TUE"; a null or empty list gives false.
        /// </summary>
        internal static bool IsDayOfWeekChecked(string commaSeparatedDOW, string threeLetterDay)
        {
            if (String.IsNullOrEmpty(commaSeparatedDOW))
                return false;
            else
                return commaSeparatedDOW.Split(',').Where(r => r.Trim().ToUpper() == threeLetterDay.ToUpper()).Any();
        }

        /// <summary>
        /// Parses each trimmed item as an integer, so "07" from ConvertToCSV equals 7; a
        /// non-numeric or empty item makes Convert.ToInt32 throw instead of returning false.
        /// </summary>
        internal static bool IsTimeOfDayChecked(string commaSeparatedTOD, int timeOfDay)
        {
            if (String.IsNullOrEmpty(commaSeparatedTOD))
                return false;
            else
                return commaSeparatedTOD.Split(',').Where(r => Convert.ToInt32(r.Trim()) == timeOfDay).Any();
        }

        /// <summary>
        /// Converts day of week to comma seperated value
        /// </summary>
        internal static string ConvertToCSV(DaysOfWeek dow)
        {
            string returnValue = string.Empty;

            if (dow.Mon) returnValue += "Mon,";
            if (dow.Tue) returnValue += "Tue,";
            if (dow.Wed) returnValue += "Wed,";
            if (dow.Thu) returnValue += "Thu,";
            if (dow.Fri) returnValue += "Fri,";
            if (dow.Sat) returnValue += "Sat,";
            if (dow.Sun) returnValue += "Sun,";

            // Drops the trailing separator, so Mon and Fri give "Mon,Fri"; with no day set the
            // result stays empty.
            if (returnValue.EndsWith(","))
                returnValue = returnValue.TrimEnd(',');

            return returnValue;
        }
        /// <summary>
        /// converts time of the day into  a comma seperated value
        /// </summary>
        internal static string ConvertToCSV(TimeOfDays tod)
        {
            string returnValue = string.Empty;

            // Hours are zero-padded and ascending, so Zero, Nine and TwentyThree give "00,09,23".
            if (tod.Zero) returnValue += "00,";
            if (tod.One) returnValue += "01,";
            if (tod.Two) returnValue += "02,";
            if (tod.Three) returnValue += "03,";
            if (tod.Four) returnValue += "04,";
            if (tod.Five) returnValue += "05,";
            if (tod.Six) returnValue += "06,";
            if (tod.Seven) returnValue += "07,";
            if (tod.Eight) returnValue += "08,";
            if (tod.Nine) returnValue += "09,";
            if (tod.Ten) returnValue += "10,";
            if (tod.Eleven) returnValue += "11,";
            if (tod.Twelve) returnValue += "12,";
            if (tod.Thirteen) returnValue += "13,";
            if (tod.Fourteen) returnValue += "14,";
            if (tod.Fifteen) returnValue += "15,";
            if (tod.Sixteen) returnValue += "16,";
            if (tod.Seventeen) returnValue += "17,";
            if (tod.Eighteen) returnValue += "18,";
            if (tod.Nineteen) returnValue += "19,";
            if (tod.Twenty) returnValue += "20,";
            if (tod.TwentyOne) returnValue += "21,";
            if (tod.TwentyTwo) returnValue += "22,";
            if (tod.TwentyThree) returnValue += "23,";

            if (returnValue.EndsWith(","))
                returnValue = returnValue.TrimEnd(',');

            return returnValue;
        }

        public static string StripComments(string sqlQuery)
        {
            try
            {
                var blockComments = @"/\*(?>(?:(?!\*/|/\*).)*)(?>(?:/\*(?>(?:(?!\*/|/\*).)*)\*/(?>(?:(?!\*/|/\*).)*))*).*?\*/";
                var lineComments = @"--.*?\r?[\n]";

                var strippingRegex = new Regex(blockComments + '|' + lineComments,
                                                          RegexOptions.Singleline);

                for (var match = strippingRegex.Match(sqlQuery); match.Success; match = match.NextMatch())
                {
                    // Replace deletes every copy of the matched text, while NextMatch keeps
                    // walking the original string the match came from.
                    sqlQuery = sqlQuery.Replace(match.Value, "");
                }
            }
            catch (ArgumentException)
            {
            }

            // A null query makes Match throw ArgumentNullException, which the catch absorbs, so
            // null comes back unchanged.
            return sqlQuery;
        }
    }
}
