using System;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.V2.Managers.Database
{
    /// <summary>
    /// The BAM primary import database of an environment, as the management database's adm_OtherDatabases names it.
    /// </summary>
    internal class BAMPrimaryImportDb
    {
        internal string BAMSqlInstanceName { get; private set; }
        internal string BAMDatabaseName { get; private set; }

        internal BAMPrimaryImportDb(BizTalkEnvironmentSetting setting)
        {
            var table = new BusinessService.Managers.Database.DatabaseManager().ExecuteSQLQuery(setting.mgmtDbSqlInstanceName, setting.mgmtDbName,
                "SELECT TOP 1 ServerName, DatabaseName FROM adm_OtherDatabases WITH (NOLOCK) WHERE DefaultDatabaseName = 'BAMPrimaryImport'");
            if (table != null && table.Rows.Count > 0)
            {
                BAMSqlInstanceName = Convert.ToString(table.Rows[0]["ServerName"]);
                BAMDatabaseName = Convert.ToString(table.Rows[0]["DatabaseName"]);
            }
        }
    }
}
