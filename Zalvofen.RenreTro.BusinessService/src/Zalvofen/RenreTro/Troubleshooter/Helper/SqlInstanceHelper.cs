/*
 * Runs diagnostic queries against SQL Server for the troubleshooter. GetDatabaseInformation uses
 * one connection string to read the largest tables, the product schema version and, through
 * GetSecurityLoginMode, the server's authentication mode. GetConfiguredEnviroments lists the
 * environments stored in the product database, with NT groups for each from BizTalkMgmtDbHelper.
 * GetBizTalkMgmtDbPermissionCheck checks SELECT rights on BizTalk management tables through
 * IsSelectPermissionGiven, which connects with Windows integrated security. Each query opens its
 * own connection, and query failures come back as Unknown statuses, recorded exception details or
 * a null result.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace Zalvofen.RenreTro.Troubleshooter.Helper
{
    /// <summary>
    /// Provides methods to query the SQL Instance.
    /// </summary>
    internal class SqlInstanceHelper
    {
        /// <summary>
        /// Gets the type of the SQL authentication.
        /// </summary>
        /// <param name="sqlConnectionString">The SQL connection string.</param>
        /// <returns></returns>
        internal static SqlAuthenticationMode GetSecurityLoginMode(string sqlConnectionString)
        {
            string sqlInstance = sqlConnectionString;

            try
            {
                using (SqlConnection sqlConnection = new SqlConnection(sqlInstance))
                {
                    // SERVERPROPERTY('IsIntegratedSecurityOnly') returns 1 when the server accepts
                    // only Windows authentication and 0 for mixed mode.
                    SqlCommand sqlCommand = new SqlCommand("SELECT SERVERPROPERTY('IsIntegratedSecurityOnly')", sqlConnection);
                    sqlConnection.Open();
                    // A nonzero result maps to enum value 0 and zero maps to 1. Any failure to
                    // connect, run the query or unbox the result falls to the catch and gives
                    // Unknown.
                    int authenticationResult = ((int)sqlCommand.ExecuteScalar() != 0) ? 0 : 1;
                    return (SqlAuthenticationMode)authenticationResult;
                }
            }
            catch (Exception)
            {
                return SqlAuthenticationMode.Unknown;
            }
        }


        /// <summary>
        /// Gets the biz talk MGMT database permission check.
        /// </summary>
        /// <param name="biztalkMgmtDb">The biztalk MGMT database.</param>
        /// <param name="biztalkMgmtSqlInstance">The biztalk MGMT SQL instance.</param>
        /// <returns></returns>
        internal static BizTalkMgmtDbPermissionCheck GetBizTalkMgmtDbPermissionCheck(string biztalkMgmtDb, string biztalkMgmtSqlInstance)
        {
            // Every table starts as Unknown, so a status still Unknown afterwards means its check
            // never ran.
            BizTalkMgmtDbPermissionCheck bizTalkMgmtDbPermissionCheck = new BizTalkMgmtDbPermissionCheck
            {
                adm_OtherDatabases = PermissionStatus.Unknown,
                adm_BackupHistory = PermissionStatus.Unknown,
                adm_Server2HostMapping = PermissionStatus.Unknown,
                adm_ServiceClass = PermissionStatus.Unknown,
                bts_dynamic_sendport_handlers = PermissionStatus.Unknown,
                bts_dynamicport_subids = PermissionStatus.Unknown,
                BizTalkDbVersion = PermissionStatus.Unknown,
                ExceptionDetails = new ExceptionDetailCollection()
            };
            // The seven checks run in order, each over its own connection. The first exception
            // ends the sequence: earlier tables keep their results and later ones stay Unknown. A
            // blank instance or database name makes the first check throw, leaving all seven
            // Unknown with one recorded exception.
            try
            {
                var grantedPermission = IsSelectPermissionGiven(biztalkMgmtSqlInstance, biztalkMgmtDb, "adm_OtherDatabases", "BTS_ADMIN_USERS");
                // A granted permission maps to enum value 0 and a missing one to 1. Every check
                // asks about the BTS_ADMIN_USERS role.
                bizTalkMgmtDbPermissionCheck.adm_OtherDatabases = (PermissionStatus)(grantedPermission ? 0 : 1);

                var grantedPermission2 = IsSelectPermissionGiven(biztalkMgmtSqlInstance, biztalkMgmtDb, "adm_BackupHistory", "BTS_ADMIN_USERS");
                bizTalkMgmtDbPermissionCheck.adm_BackupHistory = (PermissionStatus)(grantedPermission2 ? 0 : 1);

                var grantedPermission3 = IsSelectPermissionGiven(biztalkMgmtSqlInstance, biztalkMgmtDb, "adm_Server2HostMapping", "BTS_ADMIN_USERS");
                bizTalkMgmtDbPermissionCheck.adm_Server2HostMapping = (PermissionStatus)(grantedPermission3 ? 0 : 1);

                var grantedPermission4 = IsSelectPermissionGiven(biztalkMgmtSqlInstance, biztalkMgmtDb, "adm_ServiceClass", "BTS_ADMIN_USERS");
                bizTalkMgmtDbPermissionCheck.adm_ServiceClass = (PermissionStatus)(grantedPermission4 ? 0 : 1);

                var grantedPermission5 = IsSelectPermissionGiven(biztalkMgmtSqlInstance, biztalkMgmtDb, "bts_dynamic_sendport_handlers", "BTS_ADMIN_USERS");
                bizTalkMgmtDbPermissionCheck.bts_dynamic_sendport_handlers = (PermissionStatus)(grantedPermission5 ? 0 : 1);

                var grantedPermission6 = IsSelectPermissionGiven(biztalkMgmtSqlInstance, biztalkMgmtDb, "bts_dynamicport_subids", "BTS_ADMIN_USERS");
                bizTalkMgmtDbPermissionCheck.bts_dynamicport_subids = (PermissionStatus)(grantedPermission6 ? 0 : 1);

                var grantedPermission7 = IsSelectPermissionGiven(biztalkMgmtSqlInstance, biztalkMgmtDb, "BizTalkDbVersion", "BTS_ADMIN_USERS");
                bizTalkMgmtDbPermissionCheck.BizTalkDbVersion = (PermissionStatus)(grantedPermission7 ? 0 : 1);
            }
            catch (Exception ex)
            {
                bizTalkMgmtDbPermissionCheck.ExceptionDetails.Add(new ExceptionDetail
                {
                    exceptionMessage = ex.Message,
                    exceptionStack = ex.StackTrace
                });
            }

            return bizTalkMgmtDbPermissionCheck;
        }

        /// <summary>
        /// Gets the database information.
        /// </summary>
        /// <param name="sqlConnectionString">The SQL connection string.</param>
        /// <returns></returns>
        internal static DatabaseConfiguration GetDatabaseInformation(string sqlConnectionString)
        {
            DatabaseConfiguration databaseConfiguration = new DatabaseConfiguration();
            databaseConfiguration.exceptionDetails = new ExceptionDetailCollection();
            // The connection is only parsed here. Database and DataSource come from the string's
            // Initial Catalog and Data Source without contacting the server, so they are filled
            // even if every query fails. A malformed string throws from this constructor, outside
            // any try.
            SqlConnection sqlConnection = new SqlConnection(sqlConnectionString);
            databaseConfiguration.databaseName = sqlConnection.Database;
            databaseConfiguration.instanceName = sqlConnection.DataSource;

            SqlDataAdapter adapter = new SqlDataAdapter();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = sqlConnection;
            cmd.CommandType = CommandType.Text;
            // Keeps the top 20 user tables by data pages, skipping system ('S') and internal
            // ('IT') tables. Rows and in-row pages count only for index_id below 2; LOB and
            // row-overflow pages count for every index. Pages are 8 KB, so pages * 8.0 / 1024
            // gives MB, e.g. 1280 pages give 10 MB. Index size is used minus data, and unused is
            // reserved minus used, each floored at 0.
            cmd.CommandText = "SELECT TOP 20\r\n                                    a3.name AS SchemaName,\r\n                                    a2.name AS TableName,\r\n                                    a1.rows as Row_Count,\r\n                                    (a1.reserved )* 8.0 / 1024 AS reserved_mb,\r\n                                    a1.data * 8.0 / 1024 AS data_mb,\r\n                                    (CASE WHEN (a1.used ) > a1.data THEN (a1.used ) - a1.data ELSE 0 END) * 8.0 / 1024 AS index_size_mb,\r\n                                    (CASE WHEN (a1.reserved ) > a1.used THEN (a1.reserved ) - a1.used ELSE 0 END) * 8.0 / 1024 AS unused_mb\r\n                                FROM ( SELECT\r\n                                            ps.object_id,\r\n                                            SUM ( CASE WHEN (ps.index_id < 2) THEN row_count    ELSE 0 END ) AS [rows],\r\n                                            SUM (ps.reserved_page_count) AS reserved,\r\n                                            SUM (CASE   WHEN (ps.index_id < 2) THEN (ps.in_row_data_page_count + ps.lob_used_page_count + ps.row_overflow_used_page_count)\r\n                                                        ELSE (ps.lob_used_page_count + ps.row_overflow_used_page_count) END\r\n                                                ) AS data,\r\n                                            SUM (ps.used_page_count) AS used\r\n                                            FROM sys.dm_db_partition_stats ps\r\n                                            GROUP BY ps.object_id\r\n                                        ) AS a1\r\n                                INNER JOIN sys.all_objects a2  ON ( a1.object_id = a2.object_id )\r\n                                INNER JOIN sys.schemas a3 ON (a2.schema_id = a3.schema_id)\r\n                                WHERE a2.type <> N'S' and a2.type <> N'IT'   \r\n                                order by a1.data desc";

            DataTable topTables = new DataTable();
            adapter.SelectCommand = cmd;
            try
            {
                // Fill opens and closes the connection itself. On failure the table stays empty,
                // so dbTopTables becomes an empty collection and the error is recorded.
                adapter.Fill(topTables);
            }
            catch (Exception ex)
            {
                databaseConfiguration.exceptionDetails.Add(new ExceptionDetail
                {
                    exceptionMessage = ex.Message,
                    exceptionStack = ex.StackTrace
                });
            }
            TopTablesCollection topTablesCollection = new TopTablesCollection();
            // Numeric columns are stored as text from ToString, formatted with the current
            // culture.
            foreach (DataRow row in topTables.Rows)
            {
                TopTables topTable = new TopTables();
                topTable.schemaName = row["SchemaName"].ToString();
                topTable.tableName = row["TableName"].ToString();
                topTable.rowCount = row["Row_Count"].ToString();
                topTable.reservedMb = row["reserved_mb"].ToString();
                topTable.dataMb = row["data_mb"].ToString();
                topTable.indexSizeMb = row["index_size_mb"].ToString();
                topTable.unusedMb = row["unused_mb"].ToString();
                topTablesCollection.Add(topTable);
            }
            databaseConfiguration.dbTopTables = topTablesCollection;

            //Get database version
            string versionQuery = "SELECT TOP 1\r\n                                                  [DatabaseMajor],\r\n                                                  [DatabaseMinor]\r\n                                              FROM [dbo].[selvetro_admin_DBVersion]";
            // TOP 1 returns at most one row; e.g. major 3 and minor 12 give "3.12". A missing
            // table or a failed connection leaves the version fields unset and records the error.
            try
            {
                using (SqlConnection sqlConnection1 = new SqlConnection(sqlConnectionString))
                {
                    sqlConnection1.Open();
                    using (SqlCommand cmd1 = new SqlCommand(versionQuery, sqlConnection1))
                    {
                        using (SqlDataReader reader = cmd1.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    databaseConfiguration.databaseMajor = Convert.ToString(reader["DatabaseMajor"]);
                                    databaseConfiguration.databaseMinor = Convert.ToString(reader["DatabaseMinor"]);
                                    databaseConfiguration.databaseVersion = databaseConfiguration.databaseMajor + "." + databaseConfiguration.databaseMinor;
                                }
                            }
                        }
                    }
                }
            }
            
            catch (Exception ex)
            {
                databaseConfiguration.exceptionDetails.Add(new ExceptionDetail
                {
                    exceptionMessage = ex.Message,
                    exceptionStack = ex.StackTrace
                });
            }
            //Get database security mode
            databaseConfiguration.dbSecurityMode = GetSecurityLoginMode(sqlConnectionString);
            // The security mode read just above uses yet another connection, and its failures show
            // only as Unknown, never in exceptionDetails.
            return databaseConfiguration;
        }

        /// <summary>
        /// Returns one entry per row of the environment table. Any exception, including a NULL in
        /// one of the three columns (GetString cannot read NULL), makes the whole result null
        /// rather than a partial list.
        /// </summary>
        internal static ConfiguredEnviromentsCollection GetConfiguredEnviroments(string connectionString)
        {
            ConfiguredEnviromentsCollection configuredEnviroments = new ConfiguredEnviromentsCollection();
            // One BizTalkInfo instance is reused for every row. Its database and instance are
            // overwritten before each GetBizTalkNTGroups call, so each call sees the current row's
            // values.
            BizTalkInfo btInfo = new BizTalkInfo();
            try
            {
                using (SqlConnection Conn = new SqlConnection(connectionString))
                {
                    SqlCommand SQLCmd = new SqlCommand("SELECT Name,BizTalkMgmtSqlInstance,BizTalkMgmtDb FROM dbo.selvetro_admin_BizTalkEnvironment", Conn);
                    Conn.Open();
                    // CloseConnection closes the connection when the reader closes, and the using
                    // block disposes it as well. Column indexes 0 to 2 follow the order of the
                    // SELECT list.
                    SqlDataReader sqlReader = SQLCmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (sqlReader.Read())
                    {
                        string enviromentName = sqlReader.GetString(0);
                        string mgmtInstance = sqlReader.GetString(1);
                        string mgmtDatabase = sqlReader.GetString(2);
                        btInfo.bizTalkMgmtDb = mgmtDatabase;
                        btInfo.bizTalkMgmtSqlInstance = mgmtInstance;
                        configuredEnviroments.Add(new ConfiguredEnviroments { enviromentName = enviromentName, databaseName = mgmtDatabase, sqlInstanceName = mgmtInstance, ntGroups = BizTalkMgmtDbHelper.GetBizTalkNTGroups(btInfo) });
                    }
                    sqlReader.Close();
                }

            }
            catch (Exception)
            {
                return null;
            }
            return configuredEnviroments;
        }

        /// <summary>
        /// Determines whether the given permission for the specified table is select for user role.
        /// </summary>
        /// <param name="sqlInstanceName">Name of the SQL instance.</param>
        /// <param name="sqlDatabaseName">Name of the SQL database.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="userRoleName">Name of the user role.</param>
        /// <returns>
        /// 	<c>true</c> if [is permission given for table] [the specified SQL instance name]; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="System.NullReferenceException">SQL Instance and Database Name cannot be null</exception>
        private static bool IsSelectPermissionGiven(string sqlInstanceName, string sqlDatabaseName, string tableName, string userRoleName)
        {
            // A blank or whitespace instance or database name skips the query and throws
            // NullReferenceException at the end, which GetBizTalkMgmtDbPermissionCheck catches and
            // records.
            if (!string.IsNullOrEmpty(sqlInstanceName) && !string.IsNullOrEmpty(sqlDatabaseName) &&
                !string.IsNullOrWhiteSpace(sqlInstanceName) && !string.IsNullOrWhiteSpace(sqlDatabaseName))
            {
                StringBuilder sqlQuery = new StringBuilder();
                // Counts object-level rows (class 1) covering the whole table (minor_id 0, not
                // single columns) whose permission is SELECT and whose grantee is the named
                // principal. Rights held only through other roles or memberships are not counted
                // and give false.
                sqlQuery.AppendLine("SELECT count(*)" + "FROM sys.database_permissions ");
                sqlQuery.AppendLine("WHERE class = 1  ");
                sqlQuery.AppendLine("AND minor_id = 0 ");
                sqlQuery.AppendLine("AND OBJECT_NAME(major_id) = @tableName ");
                sqlQuery.AppendLine("AND permission_name = 'SELECT' ");
                sqlQuery.AppendLine("AND USER_NAME(grantee_principal_id) = @userRoleName ");

                string query = sqlQuery.ToString();

                // Connects as the process's Windows identity with a 15-second connect timeout, not
                // with the product's stored connection string.
                string connectionsString = String.Format("Data Source={0};" + "Initial Catalog={1};" + "Integrated Security=True;" + "Connection Timeout=15",
                    sqlInstanceName, sqlDatabaseName);

                using (SqlConnection conn = new SqlConnection(connectionsString))
                {
                    SqlCommand SQLCmd = new SqlCommand(query, conn);
                    // Table and role names go in as parameters, and a null name is sent as an
                    // empty string.
                    SQLCmd.Parameters.AddWithValue("@tableName", tableName ?? string.Empty);
                    SQLCmd.Parameters.AddWithValue("@userRoleName", userRoleName ?? string.Empty);
                    conn.Open();
                    // count(*) returns an int, so the unboxing succeeds; one matching row is
                    // enough for true.
                    return (int)SQLCmd.ExecuteScalar() != 0;
                }
            }
            throw new NullReferenceException("SQL Instance and Database Name cannot be null");
        }
    }
}
