/*
 * Stores and reads, per environment, the name of a standby SQL instance kept in a configuration
 * table, using one connection string read from application configuration. The getter runs a scalar
 * query keyed by the environment's id. The updater deletes the row when given an empty name;
 * otherwise it calls the getter to choose between an insert and an update. Each call builds a
 * parameterised command and hands it to a new DatabaseManager.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.Data;
using System.Configuration;
namespace Zalvofen.RenreTro.BusinessService.Managers.Database
{
    internal class RenreTroDb
    {
        /// <summary>
        /// Read once, when the class is first used; if the named entry is missing from
        /// configuration, type initialisation throws and every member of this class fails.
        /// </summary>
        private static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        internal static string GetStandbySqlInstanceName(BizTalkEnvironmentSetting environment)
        {
            // Only the table name is interpolated into the text; the environment id travels as a
            // typed uniqueidentifier parameter.
            SqlCommand sqlCommand = new SqlCommand($"SELECT [DRSQLInstanceName] FROM {SqlTableNames.selvetro_admin_DRConfiguration} WHERE EnvironmentId = @environmentId");
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            var DatabaseManager = new DatabaseManager();
            var res = DatabaseManager.ExecuteScalar(RenreTroConnectionString, sqlCommand);
            // A stored NULL comes back as an empty string, which UpdateStandbySqlInstanceName
            // reads as no name being stored.
            if (res is DBNull)
            {
                return string.Empty;
            }
            return (string)res;
        }

        internal static void UpdateStandbySqlInstanceName(BizTalkEnvironmentSetting environment, string standbySqlInstanceName)
        {
            var DatabaseManager = new DatabaseManager();
            // A null or empty name clears the setting by removing the environment's row instead of
            // storing a blank value.
            if (string.IsNullOrEmpty(standbySqlInstanceName))
            {
                var sqlCommand = new SqlCommand($"DELETE FROM {SqlTableNames.selvetro_admin_DRConfiguration} WHERE [EnvironmentId]=@environmentId");
                sqlCommand.Parameters.Add("@environmentId", System.Data.SqlDbType.UniqueIdentifier);
                sqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
                DatabaseManager.ExecuteNonQuery(RenreTroConnectionString, sqlCommand);
            }
            else
            {
                // An empty result from the getter leads to an insert; a stored name such as
                // "SQLDR01" leads to the update below.
                if (string.IsNullOrEmpty(GetStandbySqlInstanceName(environment)))
                {
                    var sqlCommand = new SqlCommand($"INSERT INTO {SqlTableNames.selvetro_admin_DRConfiguration} ([EnvironmentId],[DRSQLInstanceName]) VALUES(@environmentId,@standbySqlInstanceName)");
                    sqlCommand.Parameters.Add("@environmentId", System.Data.SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
                    sqlCommand.Parameters.Add("@standbySqlInstanceName", System.Data.SqlDbType.NVarChar);
                    sqlCommand.Parameters["@standbySqlInstanceName"].Value = standbySqlInstanceName;
                    DatabaseManager.ExecuteNonQuery(RenreTroConnectionString, sqlCommand);
                }
                else
                {
                    // Overwrites the existing name in place, keyed by the same environment id.
                    SqlCommand sqlCommand = new SqlCommand($"UPDATE {SqlTableNames.selvetro_admin_DRConfiguration} SET [DRSQLInstanceName]=@standbySqlInstanceName WHERE EnvironmentId= @environmentId");
                    sqlCommand.Parameters.Add("@environmentId", System.Data.SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
                    sqlCommand.Parameters.Add("@standbySqlInstanceName", System.Data.SqlDbType.NVarChar);
                    sqlCommand.Parameters["@standbySqlInstanceName"].Value = standbySqlInstanceName;
                    DatabaseManager.ExecuteNonQuery(RenreTroConnectionString, sqlCommand);
                }
            }
        }
    }
}
