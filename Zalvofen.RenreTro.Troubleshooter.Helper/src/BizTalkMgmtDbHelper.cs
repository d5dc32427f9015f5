/*
 * Builds the set of Windows group names that BizTalk expects, in the BizTalkNTGroups shape that
 * ADHelper.GetUserPermissionsInfo matches against. GetBizTalkNTGroups reads the administrator and
 * operator groups from adm_Group and the host groups from adm_Host in the management database. It
 * then calls GetSSOAdministratorGroupName, which finds the SSO database's name and server in
 * adm_OtherDatabases and reads the SSO administrator group from that database. Every connection
 * uses Integrated Security with a 15 second connection timeout.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.Troubleshooter.Helper
{
    class BizTalkMgmtDbHelper
    {
        /// <summary>
        /// Returns null when bizTalkInfo is null, when its instance or database name is empty, or
        /// when either management-database query fails.
        /// </summary>
        internal static BizTalkNTGroups GetBizTalkNTGroups(BizTalkInfo bizTalkInfo)
        {
            if (bizTalkInfo == null)
                return null;
            BizTalkNTGroups ntGroups = null;
            if (!string.IsNullOrEmpty(bizTalkInfo.bizTalkMgmtSqlInstance) && !string.IsNullOrEmpty(bizTalkInfo.bizTalkMgmtDb))
            {
                // The two host collections are created before querying, so they are non-null even
                // when adm_Host has no rows.
                ntGroups = new BizTalkNTGroups();
                ntGroups.bizTalkApplicationUsers = new StringCollection();
                ntGroups.bizTalkIsolatedHostUsers = new StringCollection();

                //Create connection string
                string connectionString
                    = string.Format(
                        "Data Source={0};Initial Catalog={1};Integrated Security=True;Connection Timeout=15",
                        bizTalkInfo.bizTalkMgmtSqlInstance, bizTalkInfo.bizTalkMgmtDb);
                
                try
                {
                    using (var sqlConnection = new SqlConnection(connectionString))
                    {
                        sqlConnection.Open();
                        string sql = "SELECT TOP(1) BizTalkAdminGroup, BizTalkOperatorGroup FROM adm_Group";
                        var command = new SqlCommand(sql, sqlConnection);
                        // CloseConnection closes the connection when the reader is closed, which
                        // is why the same connection is opened again before the second query.
                        SqlDataReader dataReader = command.ExecuteReader(CommandBehavior.CloseConnection);
                        // TOP(1) yields at most one row; if there is none, both group names stay
                        // null.
                        while (dataReader.Read())
                        {
                            ntGroups.bizTalkServerAdministrators = dataReader.GetString(0);
                            ntGroups.bizTalkServerOperators = dataReader.GetString(1);
                        }
                        dataReader.Close();

                        sqlConnection.Open();
                        sql = "SELECT DISTINCT HostType, NTGroupName FROM dbo.adm_Host";
                        command = new SqlCommand(sql, sqlConnection);
                        SqlDataReader dataReader1 = command.ExecuteReader(CommandBehavior.CloseConnection);
                        while (dataReader1.Read())
                        {
                            // Host type 1 rows go to the application users list and type 2 rows go
                            // to the isolated host list. DISTINCT drops duplicate pairs of type
                            // and group.
                            switch (dataReader1.GetInt32(0))
                            {
                                case 1: /*outbound 1 inprocess */
                                    string btsAppUser = dataReader1.GetString(1);
                                    ntGroups.bizTalkApplicationUsers.Add(btsAppUser);
                                    break;
                                case 2: /*outbound 2 isolated*/
                                    string btsHostUser = dataReader1.GetString(1);
                                    ntGroups.bizTalkIsolatedHostUsers.Add(btsHostUser);
                                    break;
                                default:
                                    // Any other host type aborts the read and, through the catch
                                    // below, makes the whole result null.
                                    throw new Exception("Unknown Host type");
                            }
                        }
                        dataReader1.Close();
                    }
                }
                catch (Exception)
                {                    
                    // Partial results are discarded, and the SSO lookup is not attempted.
                    return null;
                }
                // Called outside the try, so failures in the SSO lookup reach the caller instead
                // of turning into null.
                ntGroups.ssoAdministrators = GetSSOAdministratorGroupName(bizTalkInfo);
            }
            return ntGroups;
        }

        /// <summary>
        /// Runs two lookups in sequence. The management database names the SSO database and its
        /// server, and that database is queried only when both are found; otherwise the result is
        /// null.
        /// </summary>
        private static string GetSSOAdministratorGroupName(BizTalkInfo bizTalkInfo)
        {
            string administratorName = null;
            string ssoDatabaseName = null;
            string ssoDatabaseServerName = null;

            if (!string.IsNullOrEmpty(bizTalkInfo.bizTalkMgmtSqlInstance) && !string.IsNullOrEmpty(bizTalkInfo.bizTalkMgmtDb))
            {
                //Create connection string
                string sqlConnectionString = string.Format("Data Source={0};Initial Catalog={1};Integrated Security=True;Connection Timeout=15", bizTalkInfo.bizTalkMgmtSqlInstance, bizTalkInfo.bizTalkMgmtDb);

                using (SqlConnection sqlConnection = new SqlConnection(sqlConnectionString))
                {
                    sqlConnection.Open();
                    SqlCommand sqlCommand = new SqlCommand("SELECT TOP(1) DatabaseName,ServerName FROM adm_OtherDatabases WHERE DefaultDatabaseName='SSO'", sqlConnection);
                    SqlDataReader dataReader = sqlCommand.ExecuteReader(CommandBehavior.CloseConnection);
                    // TOP(1) leaves at most one row. No row leaves both names null, which skips
                    // the second query.
                    while (dataReader.Read())
                    {
                        ssoDatabaseName = dataReader.GetString(0);
                        ssoDatabaseServerName = dataReader.GetString(1);
                    }
                    dataReader.Close();
                }
            }

            if (!string.IsNullOrEmpty(ssoDatabaseServerName) && !string.IsNullOrEmpty(ssoDatabaseName))
            {
                //Create connection string
                string sqlConnectionString = string.Format("Data Source={0};Initial Catalog={1};Integrated Security=True;Connection Timeout=15", ssoDatabaseServerName, ssoDatabaseName);
                using (SqlConnection sqlConnection = new SqlConnection(sqlConnectionString))
                {
                    sqlConnection.Open();
                    SqlCommand sqlCommand = new SqlCommand("SELECT TOP(1) gi_SSOAdminGroup FROM dbo.SSOX_GlobalInfo", sqlConnection);
                    // Returns null when SSOX_GlobalInfo has no rows.
                    administratorName = (string)sqlCommand.ExecuteScalar();
                }
            }

            return administratorName;
        }
    }
}
