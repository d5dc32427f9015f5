/*
 * Pairs a column name with a list of string options.
 */
using System.Collections.Generic;

namespace Zalvofen.RenreTro.WCFService.Utility
{
    public class FilterOption
    {
        public string ColumnName { get; set; }
        /// <summary>
        /// There is no initializer, so this is null until assigned.
        /// </summary>
        public List<string> Options { get; set; }
    }
}
