/*
 * Reads the BizTalk Windows group names that ADHelper.GetUserPermissionsInfo matches an account's
 * groups against. Three lookups each open their own connection. The first reads the admin and
 * operator groups from adm_Group, and the second reads the host groups from adm_Host by host type.
 * The third finds the SSO database through adm_OtherDatabases and reads its admin group there. A
 * failure in the first two lookups makes the whole result null, while failures in the SSO lookup
 * are not caught in this class.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;
using System.Data;
using System.Data.SqlClient;

namespace Zalvofen.RenreTro.Troubleshooter.Helper
{
    internal class BizTalkMgmtDbHelper
    {
        #region GetBizTalkNTGroups
        /// <summary>
        /// Returns null for null input, for an empty instance or database name, or when either of
        /// the first two queries fails.
        /// </summary>
        internal static BizTalkNTGroups GetBizTalkNTGroups(BizTalkInfo bizTalkInfo)
        {
            if (bizTalkInfo == null)
            {
                return null;
            }

            BizTalkNTGroups bizTalkNTGroups = null;

            if (!string.IsNullOrEmpty(bizTalkInfo.bizTalkMgmtSqlInstance) && !string.IsNullOrEmpty(bizTalkInfo.bizTalkMgmtDb))
            {
                bizTalkNTGroups = new BizTalkNTGroups();
                // The collections are created up front so callers can iterate them even when
                // adm_Host has no rows.
                bizTalkNTGroups.bizTalkApplicationUsers = new StringCollection();
                bizTalkNTGroups.bizTalkIsolatedHostUsers = new StringCollection();

                var connectionString = string.Format("Data Source={0};Initial Catalog={1};Integrated Security=True;Connection Timeout=15", bizTalkInfo.bizTalkMgmtSqlInstance, bizTalkInfo.bizTalkMgmtDb);
                #region Get BizTalkAdmin and BizTalkOperator Groups
                try
                {
                    using (var conn = new SqlConnection(connectionString))
                    {
                        conn.Open();

                        // TOP(1) reads at most one row. With no rows, the admin and operator names
                        // stay null.
                        var cmd = new SqlCommand("SELECT TOP(1) BizTalkAdminGroup, BizTalkOperatorGroup FROM adm_Group", conn);

                        // CloseConnection closes the connection together with the reader, and the
                        // using block disposes it as well.
                        var reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);

                        while (reader.Read())
                        {
                            bizTalkNTGroups.bizTalkServerAdministrators = reader.GetString(0);
                            bizTalkNTGroups.bizTalkServerOperators = reader.GetString(1);
                        }

                        reader.Close();
                    }
                }
                catch (Exception)
                {
                    return null;
                }
                #endregion

                #region Get HostUserNTGroups
                try
                {
                    using (var conn = new SqlConnection(connectionString))
                    {
                        conn.Open();

                        // DISTINCT on the (type, group) pair adds a group shared by several hosts
                        // of one type only once.
                        var cmd = new SqlCommand("SELECT DISTINCT HostType, NTGroupName FROM dbo.adm_Host", conn);

                        var reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);

                        while (reader.Read())
                        {
                            var hostType = reader.GetInt32(0);

                            // Type 1 goes to the application users and type 2 to the isolated host
                            // users. Any other type throws, and the catch returns null, discarding
                            // the groups already read.
                            switch (hostType)
                            {
                                case 1:
                                    // GetString throws on a NULL NTGroupName, which also ends in a
                                    // null result.
                                    var appNtGroup = reader.GetString(1);
                                    bizTalkNTGroups.bizTalkApplicationUsers.Add(appNtGroup);
                                    break;
                                case 2:
                                    var isoHostNtGroup = reader.GetString(1);
                                    bizTalkNTGroups.bizTalkIsolatedHostUsers.Add(isoHostNtGroup);
                                    break;
                                default:
                                    throw new Exception("Unknown Host type");
                            }
                        }

                        reader.Close();
                    }
                }
                catch (Exception)
                {
                    return null;
                }
                #endregion

                #region Get SSO Administrator Group
                // Exceptions from this call are not caught here and propagate to the caller.
                bizTalkNTGroups.ssoAdministrators = GetSSOAdministratorGroupName(bizTalkInfo);
                #endregion


            }

            return bizTalkNTGroups;
        }
        #endregion

        /// <summary>
        /// The lookup takes two hops: the management database says where SSO lives, and the SSO
        /// database holds the admin group. Null is returned if either hop finds nothing.
        /// </summary>
        private static string GetSSOAdministratorGroupName(BizTalkInfo bizTalkInfo)
        {
            string ssoAdministratorGroupName = null;
           
            string databaseName = null;
            string serverName = null;

            if (!string.IsNullOrEmpty(bizTalkInfo.bizTalkMgmtSqlInstance) && !string.IsNullOrEmpty(bizTalkInfo.bizTalkMgmtDb))
            {
                var connectionString = string.Format("Data Source={0};Initial Catalog={1};Integrated Security=True;Connection Timeout=15", bizTalkInfo.bizTalkMgmtSqlInstance, bizTalkInfo.bizTalkMgmtDb);

                #region Get SSO Database Name and Sql instance from BizTalk management Db
                using (var conn = new SqlConnection(connectionString))
                {
                    conn.Open();

                    // The row is chosen by DefaultDatabaseName, because the actual SSO database
                    // name and server are read from the row itself.
                    var cmd = new SqlCommand("SELECT TOP(1) DatabaseName,ServerName FROM adm_OtherDatabases WHERE DefaultDatabaseName='SSO'", conn);

                    var reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);

                    while (reader.Read())
                    {
                        databaseName = reader.GetString(0);
                        serverName = reader.GetString(1);
                    }

                    reader.Close();
                }
                #endregion

                // When no SSO row was found, both values are still null and the second query is
                // skipped.
                if (!string.IsNullOrEmpty(serverName) && !string.IsNullOrEmpty(databaseName))
                {
                    connectionString = string.Format("Data Source={0};Initial Catalog={1};Integrated Security=True;Connection Timeout=15", serverName, databaseName);
                    #region Get SSO Administrator Group name from SSO
                    using (var conn = new SqlConnection(connectionString))
                    {
                        conn.Open();

                        var cmd = new SqlCommand("SELECT TOP(1) gi_SSOAdminGroup FROM dbo.SSOX_GlobalInfo", conn);
                        // With no rows, ExecuteScalar returns null, which the cast passes through.
                        // A NULL column value would make the cast throw.
                        ssoAdministratorGroupName = (string)cmd.ExecuteScalar();

                    }
                    #endregion
                }
            }

            return ssoAdministratorGroupName;
        }

    }
}
