/*
 * Builds a SQL Server connection string for the management database, using Windows integrated
 * authentication and a 7-second connection timeout, and keeps it per instance.
 */
namespace SELVETRO.Plugin.Env.HostInstances
{
    class ExplorerOMManager
    {
        private readonly string connectionString = string.Empty;

        internal ExplorerOMManager(SELVETRO.Plugin.Common.BizTalkEnvironmentSetting setting)
        {
            connectionString = ConstructConnectionString(setting.MgmtDbSqlInstanceName, setting.MgmtDbName);
        }

        private static string ConstructConnectionString(string dbServer, string db)
        {
            return string.Format("Data Source={0};Database={1};Connection Timeout={2};INTEGRATED SECURITY=sspi", dbServer, db, 7);
        }

    }
}
