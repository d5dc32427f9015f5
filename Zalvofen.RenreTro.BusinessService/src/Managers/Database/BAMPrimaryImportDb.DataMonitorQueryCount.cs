using System;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database
{
    // For the monitor engine's DataMonitoringHelper (BAM data-monitor query): the view name is the
    // query's querySubType ("[bam_<view>_<activity>_View]"), the condition is CompositeFilter.GetWhereClauseString.
    internal partial class BAMPrimaryImportDb
    {
        internal int GetCountForBAMQuery(string viewName, string whereClause)
        {
            var query = string.Format("SELECT COUNT(*) FROM {0} WITH (NOLOCK){1}", viewName,
                string.IsNullOrWhiteSpace(whereClause) ? string.Empty : " WHERE " + whereClause);
            var table = new DatabaseManager().ExecuteSQLQuery(BAMSqlInstanceName, BAMDatabaseName, query);
            return table == null || table.Rows.Count == 0 ? 0 : Convert.ToInt32(table.Rows[0][0]);
        }
    }
}
