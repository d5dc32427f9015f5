/*
 * Holds a column's name and its type, both as plain strings.
 */
namespace Zalvofen.RenreTro.WCFService.Utility
{
    public class ActivityColumn
    {
        public string ColumnName { get; set; }
        public string ColumnType { get; set; }
    }
}
