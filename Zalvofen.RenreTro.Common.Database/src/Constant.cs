/*
 * Holds the database name and stored procedure name that SQLJobsHelper uses to update Agent jobs.
 */
namespace Zalvofen.RenreTro.Common.Database
{
    public class Constant
    {
        public const string msdb = "msdb";
        public const string SpSQLJobUpdate = "sp_update_job";
    }
}
