/*
 * Enables or disables a SQL Server Agent job by name by calling msdb's sp_update_job with @enabled
 * set to 1 or 0. Each call opens its own integrated-security connection to msdb on the given
 * instance. That connection string comes from a private helper with a fixed 10-second connection
 * timeout, not from DatabaseAccessManager.
 */
using System.Data;
using System.Data.SqlClient;

namespace Zalvofen.RenreTro.Common.Database
{
    public class SQLJobsHelper
    {
        public static void StartJob(string sqlServerInstanceName, string jobName)
        {
            using (var sqlConnection =
                new SqlConnection(ConstructConnectionString(sqlServerInstanceName, Constant.msdb)))
            {
                sqlConnection.Open();
                using (var sqlCmd = new SqlCommand(Constant.SpSQLJobUpdate, sqlConnection))
                {
                    sqlCmd.CommandType = CommandType.StoredProcedure;
                    sqlCmd.Parameters.AddWithValue("@job_name", jobName);
                    sqlCmd.Parameters.AddWithValue("@enabled ", 1);
                    // Errors raised by sp_update_job, such as an unknown job name, surface as
                    // SqlException.
                    sqlCmd.ExecuteNonQuery();
                }
            }
        }

        public static void StopJob(string sqlServerInstanceName, string jobName)
        {
            using (var sqlConnection =
                new SqlConnection(ConstructConnectionString(sqlServerInstanceName, Constant.msdb)))
            {
                sqlConnection.Open();
                using (var sqlCmd = new SqlCommand(Constant.SpSQLJobUpdate, sqlConnection))
                {
                    sqlCmd.CommandType = CommandType.StoredProcedure;
                    sqlCmd.Parameters.AddWithValue("@job_name", jobName);
                    sqlCmd.Parameters.AddWithValue("@enabled ", 0);
                    sqlCmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// For example, instance "srv" with Constant.msdb gives Data
        /// Source=srv;Database=msdb;Connection Timeout=10;INTEGRATED SECURITY=sspi.
        /// </summary>
        static string ConstructConnectionString(string dbServer, string db)
        {
            return string.Format("Data Source={0};Database={1};Connection Timeout={2};INTEGRATED SECURITY=sspi", dbServer, db, 10);
        }
    }
}
