/*
 * Collects SQL Server troubleshooting data: the server's authentication mode, whether the
 * BTS_ADMIN_USERS role holds SELECT on seven management-database tables, the 20 tables holding the
 * most data plus a version row, and the list of configured environments. Every method opens its
 * own short-lived connections, and the class has no fields, so calls share no state and can run in
 * any order. Most failures are caught and reported as ExceptionDetail entries, an Unknown or
 * Undefined status, or a null result, so callers get partial data instead of an exception.
 * GetDatabaseInformation calls GetSecurityLoginMode, and GetBizTalkMgmtDbPermissionCheck calls the
 * private IsSelectPermissionGiven once per table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System.Text;

namespace Zalvofen.RenreTro.Troubleshooter.Helper
{
    internal class SqlInstanceHelper
    {
        #region SQL Authentication Mode

        /// <summary>
        ///  Make sql connection
        /// </summary>
        /// <param name="sqlConnectionString">SQL Connection string</param>
        /// <returns>SqlAuthenticationMode</returns>
        internal static SqlAuthenticationMode GetSecurityLoginMode(string sqlConnectionString)
        {
            string connectionString = sqlConnectionString;
            // Any failure falls to the catch and yields Unknown: an unreachable server, a rejected
            // login, or a scalar that cannot be unboxed to int. The exception itself is dropped,
            // so callers cannot tell these causes apart.
            try
            {
                using (SqlConnection sqlConnection = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand = new SqlCommand("SELECT SERVERPROPERTY('IsIntegratedSecurityOnly')",
                        sqlConnection);
                    sqlConnection.Open();
                    // ExecuteScalar returns object, and this unboxing cast succeeds only when the
                    // value is a boxed int; anything else, including null, throws
                    // InvalidCastException or NullReferenceException into the catch below.
                    int securityMode = (int)sqlCommand.ExecuteScalar();
                    // 1 maps to Windows and any other value maps to Mixed, matching the 0/1
                    // meaning above.
                    if (securityMode == 1)
                        return SqlAuthenticationMode.Windows;
                    else
                        return SqlAuthenticationMode.Mixed;
                }
            }
            catch (Exception)
            {
                return SqlAuthenticationMode.Unknown;
            }
        }

        #endregion

        #region GetBizTalkMgmtDbPermissionCheck

        //New Function To Check all Permission
        /// <summary>
        /// Execute GetBizTalkMgmtDbPermissionCheck
        /// </summary>
        /// <param name="biztalkMgmtDb">biztalk Mgmt DB</param>
        /// <param name="biztalkMgmtSqlInstance">biztalk Mgmt Sql Instance</param>
        internal static BizTalkMgmtDbPermissionCheck GetBizTalkMgmtDbPermissionCheck(string biztalkMgmtDb, string biztalkMgmtSqlInstance)
        {
            // Every status starts as Undefined, so a check that never ran stays distinguishable
            // from one that ran and returned Fail.
            BizTalkMgmtDbPermissionCheck sqlPermissionResult = new BizTalkMgmtDbPermissionCheck()
            {
                adm_OtherDatabases = PermissionStatus.Undefined,
                adm_BackupHistory = PermissionStatus.Undefined,
                adm_Server2HostMapping = PermissionStatus.Undefined,
                adm_ServiceClass = PermissionStatus.Undefined,
                bts_dynamic_sendport_handlers = PermissionStatus.Undefined,
                bts_dynamicport_subids = PermissionStatus.Undefined,
                BizTalkDbVersion = PermissionStatus.Undefined,
                ExceptionDetails = new ExceptionDetailCollection()
            };

            // The seven checks run in sequence inside one try, so the first exception stops all
            // later ones. For example, if the third check (adm_Server2HostMapping) cannot connect,
            // the first two hold Success or Fail, the remaining five stay Undefined, and exactly
            // one ExceptionDetail is recorded.
            try
            {
                // Each call builds its own integrated-security connection from the instance and
                // database names alone. An empty or whitespace name throws NullReferenceException
                // here, which the catch records like any other error.
                bool IsOtherDatabasesPermissionGiven = SqlInstanceHelper.IsSelectPermissionGiven(biztalkMgmtSqlInstance, biztalkMgmtDb, "adm_OtherDatabases", "BTS_ADMIN_USERS");
                sqlPermissionResult.adm_OtherDatabases = IsOtherDatabasesPermissionGiven == true ?
                                                                                                 PermissionStatus.Success : PermissionStatus.Fail;

                bool IsBackupHistoryPermissionGiven = SqlInstanceHelper.IsSelectPermissionGiven(biztalkMgmtSqlInstance, biztalkMgmtDb, "adm_BackupHistory", "BTS_ADMIN_USERS");
                sqlPermissionResult.adm_BackupHistory = IsBackupHistoryPermissionGiven == true ?
                                                                                                 PermissionStatus.Success : PermissionStatus.Fail;

                bool IsServer2HostMappingPermissionGiven = SqlInstanceHelper.IsSelectPermissionGiven(biztalkMgmtSqlInstance, biztalkMgmtDb, "adm_Server2HostMapping", "BTS_ADMIN_USERS");
                sqlPermissionResult.adm_Server2HostMapping = IsServer2HostMappingPermissionGiven == true ?
                                                                                                 PermissionStatus.Success : PermissionStatus.Fail;

                bool IsServiceClassPermissionGiven = SqlInstanceHelper.IsSelectPermissionGiven(biztalkMgmtSqlInstance, biztalkMgmtDb, "adm_ServiceClass", "BTS_ADMIN_USERS");
                sqlPermissionResult.adm_ServiceClass = IsServiceClassPermissionGiven == true ?
                                                                                     PermissionStatus.Success : PermissionStatus.Fail;

                bool IsDynamicSendPortPermissionGiven = SqlInstanceHelper.IsSelectPermissionGiven(biztalkMgmtSqlInstance, biztalkMgmtDb, "bts_dynamic_sendport_handlers", "BTS_ADMIN_USERS");
                sqlPermissionResult.bts_dynamic_sendport_handlers = IsDynamicSendPortPermissionGiven == true ?
                                                                                                 PermissionStatus.Success : PermissionStatus.Fail;

                bool IsDynamicPortSubIdsPermissionGiven = SqlInstanceHelper.IsSelectPermissionGiven(biztalkMgmtSqlInstance, biztalkMgmtDb, "bts_dynamicport_subids", "BTS_ADMIN_USERS");
                sqlPermissionResult.bts_dynamicport_subids = IsDynamicPortSubIdsPermissionGiven == true ?
                                                                                                 PermissionStatus.Success : PermissionStatus.Fail;

                bool IsBizTalkDbVersionPermissionGiven = SqlInstanceHelper.IsSelectPermissionGiven(biztalkMgmtSqlInstance, biztalkMgmtDb, "BizTalkDbVersion", "BTS_ADMIN_USERS");
                sqlPermissionResult.BizTalkDbVersion = IsBizTalkDbVersionPermissionGiven == true ?
                PermissionStatus.Success : PermissionStatus.Fail;
            }
            catch (Exception ex)
            {
                sqlPermissionResult.ExceptionDetails.Add(new ExceptionDetail() { exceptionMessage = ex.Message, exceptionStack = ex.StackTrace });
            }
            // The result is returned in every case, never null; the caller must read the Undefined
            // statuses and ExceptionDetails to spot partial results.
            return sqlPermissionResult;
        }
        #endregion

        #region Top 20 Tables

        /// <summary>
        /// To Get Instance Name and DB Name and Top20 Heavy Table Information 
        /// </summary>
        /// <param name="sqlConnectionString">Connection String</param>
        internal static DatabaseConfiguration GetDatabaseInformation(string sqlConnectionString)
        {
            // The collection is created first so that both catch blocks below can append to it
            // without a null check.
            DatabaseConfiguration dbConfiguration = new DatabaseConfiguration() { exceptionDetails = new ExceptionDetailCollection() };
            // This connection is never opened explicitly; constructing it parses the connection
            // string into Database and DataSource. A malformed string throws here, outside any
            // try, and reaches the caller.
            SqlConnection sqlConn = new SqlConnection(sqlConnectionString);
            dbConfiguration.databaseName = sqlConn.Database;
            dbConfiguration.instanceName = sqlConn.DataSource;

            SqlCommand sqlConnCmd = new SqlCommand();
            sqlConnCmd.Connection = sqlConn;
            sqlConnCmd.CommandType = CommandType.Text;
            // Page counts become megabytes because pages are 8 KB: for example, 1,280 reserved
            // pages times 8.0 divided by 1024 gives 10 MB. Rows are summed only for index_id 0 or
            // 1, the heap or clustered index, so nonclustered indexes do not multiply the row
            // count. Index size is used minus data pages, and unused is reserved minus used, each
            // clamped at zero. System ('S') and internal ('IT') objects are excluded, and rows are
            // sorted by data pages so the 20 largest come first.
            sqlConnCmd.CommandText = @"SELECT TOP 20
                                    a3.name AS SchemaName,
                                    a2.name AS TableName,
                                    a1.rows as Row_Count,
                                    (a1.reserved )* 8.0 / 1024 AS reserved_mb,
                                    a1.data * 8.0 / 1024 AS data_mb,
                                    (CASE WHEN (a1.used ) > a1.data THEN (a1.used ) - a1.data ELSE 0 END) * 8.0 / 1024 AS index_size_mb,
                                    (CASE WHEN (a1.reserved ) > a1.used THEN (a1.reserved ) - a1.used ELSE 0 END) * 8.0 / 1024 AS unused_mb
                                FROM ( SELECT
                                            ps.object_id,
                                            SUM ( CASE WHEN (ps.index_id < 2) THEN row_count    ELSE 0 END ) AS [rows],
                                            SUM (ps.reserved_page_count) AS reserved,
                                            SUM (CASE   WHEN (ps.index_id < 2) THEN (ps.in_row_data_page_count + ps.lob_used_page_count + ps.row_overflow_used_page_count)
                                                        ELSE (ps.lob_used_page_count + ps.row_overflow_used_page_count) END
                                                ) AS data,
                                            SUM (ps.used_page_count) AS used
                                            FROM sys.dm_db_partition_stats ps
                                            GROUP BY ps.object_id
                                        ) AS a1
                                INNER JOIN sys.all_objects a2  ON ( a1.object_id = a2.object_id )
                                INNER JOIN sys.schemas a3 ON (a2.schema_id = a3.schema_id)
                                WHERE a2.type <> N'S' and a2.type <> N'IT'   
                                order by a1.data desc";
            // Fill opens the closed connection itself and closes it afterward, which is why
            // sqlConn is never opened here.
            SqlDataAdapter adapter = new SqlDataAdapter(sqlConnCmd);
            DataTable sqlData = new DataTable();
            try
            {
                adapter.Fill(sqlData);
            }
            catch (Exception ex)
            {
                // After a failure sqlData stays empty, so dbTopTables becomes an empty collection
                // rather than null.
                dbConfiguration.exceptionDetails.Add(new ExceptionDetail() { exceptionMessage = ex.Message, exceptionStack = ex.StackTrace });
            }

            TopTablesCollection topTables = new TopTablesCollection();
            foreach (DataRow row in sqlData.Rows)
            {
                TopTables top20 = new TopTables();
                // Every column is stored as the string that ToString gives. Decimal values such as
                // reserved_mb are therefore formatted with the current culture's rules.
                top20.schemaName = row["SchemaName"].ToString();
                top20.tableName = row["TableName"].ToString();
                top20.rowCount = row["Row_Count"].ToString();
                top20.reservedMb = row["reserved_mb"].ToString();
                top20.dataMb = row["data_mb"].ToString();
                top20.indexSizeMb = row["index_size_mb"].ToString();
                top20.unusedMb = row["unused_mb"].ToString();
                topTables.Add(top20);
            }
            dbConfiguration.dbTopTables = topTables;



            #region Get Database version

            // A separate connection is opened for this query. If the table is missing or the query
            // fails, the SqlException is recorded and the version fields keep their initial
            // values.
            string queryForDbVersionCheck = @"SELECT TOP 1
                                                  [DatabaseMajor],
                                                  [DatabaseMinor]
                                              FROM [dbo].[selvetro_admin_DBVersion]";
            try
            {
                using (var dbVersionSQLCon = new SqlConnection(sqlConnectionString))
                {
                    dbVersionSQLCon.Open();
                    using (SqlCommand dbVersionCmd = new SqlCommand(queryForDbVersionCheck, dbVersionSQLCon))
                    {
                        using (var dataReader = dbVersionCmd.ExecuteReader())
                        {
                            // With no rows, databaseMajor, databaseMinor and databaseVersion are
                            // left untouched. A SQL NULL turns into an empty string through
                            // Convert.ToString, so major 3 with a NULL minor gives "3.".
                            if (dataReader.HasRows)
                            {
                                while (dataReader.Read())
                                {
                                    dbConfiguration.databaseMajor = Convert.ToString(dataReader["DatabaseMajor"]);
                                    dbConfiguration.databaseMinor = Convert.ToString(dataReader["DatabaseMinor"]);
                                    // For example, DatabaseMajor 3 and DatabaseMinor 5 give
                                    // databaseVersion "3.5".
                                    dbConfiguration.databaseVersion = dbConfiguration.databaseMajor + "." + dbConfiguration.databaseMinor;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                dbConfiguration.exceptionDetails.Add(new ExceptionDetail() { exceptionMessage = ex.Message, exceptionStack = ex.StackTrace });
            }


            #endregion

            #region Get SQL Authentication Type

            // GetSecurityLoginMode opens yet another connection. Its failures show up only as
            // Unknown and are never added to exceptionDetails.
            dbConfiguration.dbSecurityMode = GetSecurityLoginMode(sqlConnectionString);
            #endregion

            return dbConfiguration;
        }
        #endregion

        #region GetConfiguredEnviroments

        /// <summary>
        /// Get Configured Enviroments
        /// </summary>
        /// <param name="connectionString">connection string</param>
        internal static ConfiguredEnviromentsCollection GetConfiguredEnviroments(string connectionString)
        {
            ConfiguredEnviromentsCollection colConfigEnviroments = new ConfiguredEnviromentsCollection();
            // One BizTalkInfo instance serves every row. Its two fields are overwritten just
            // before each GetBizTalkNTGroups call, so that call receives the current row's
            // instance and database.
            BizTalkInfo info = new BizTalkInfo();

            try
            {
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand = new SqlCommand("SELECT Name,BizTalkMgmtSqlInstance,BizTalkMgmtDb FROM dbo.selvetro_admin_BizTalkEnvironment", connection);

                    connection.Open();
                    // CloseConnection ties the connection's lifetime to the reader, so the Close
                    // at 254 also closes the connection; the using block then disposes it.
                    SqlDataReader dataReader = sqlCommand.ExecuteReader(CommandBehavior.CloseConnection);
                    while (dataReader.Read())
                    {
                        // GetString throws on a SQL NULL or a non-string column, and that
                        // exception ends the whole method through the catch below.
                        var enviromentName = dataReader.GetString(0);
                        var biztalkMgmtSqlInstance = dataReader.GetString(1);
                        var biztalkMgmtDb = dataReader.GetString(2);
                        info.bizTalkMgmtDb = biztalkMgmtDb;
                        info.bizTalkMgmtSqlInstance = biztalkMgmtSqlInstance;

                        colConfigEnviroments.Add(new ConfiguredEnviroments()
                        {
                            enviromentName = enviromentName,
                            databaseName = biztalkMgmtDb,
                            sqlInstanceName = biztalkMgmtSqlInstance,
                            ntGroups = BizTalkMgmtDbHelper.GetBizTalkNTGroups(info)
                        });

                    }
                    dataReader.Close();



                }
            }
            catch (Exception)
            {
                // Any failure, even on a later row, returns null and discards the rows already
                // collected. An empty table instead yields an empty collection, so callers must
                // handle both outcomes.
                return null;
            }
            return colConfigEnviroments;
        }



        #endregion

        #region IsSelectPermissionGiven


        /// <summary>
        /// Checks whether the select Permission Given
        /// </summary>
        /// <param name="sqlInstanceName">Sql Instance Name</param>
        /// <param name="sqlDatabaseName">Sql Database Name</param>
        /// <param name="tableName">Table Name</param>
        /// <param name="userRoleName">User Role Name</param>
        private static bool IsSelectPermissionGiven(string sqlInstanceName, string sqlDatabaseName, string tableName, string userRoleName)
        {

            #region Input Validation

            // Both names must be non-null and contain at least one non-whitespace character; a
            // name such as "  " fails and falls through to the throw at the end.
            if (!string.IsNullOrEmpty(sqlInstanceName) && !string.IsNullOrEmpty(sqlDatabaseName) &&
                        !string.IsNullOrWhiteSpace(sqlInstanceName) && !string.IsNullOrWhiteSpace(sqlDatabaseName))
            {
                #endregion
                StringBuilder getIsExistPermission = new StringBuilder();
                // class 1 selects object-level permissions, and minor_id 0 keeps grants on the
                // whole object rather than on one column. OBJECT_NAME compares by name only, so a
                // same-named table in any schema matches. USER_NAME turns the grantee id into the
                // principal name that is compared with the role.
                getIsExistPermission.AppendLine("SELECT count(*)FROM sys.database_permissions ");
                getIsExistPermission.AppendLine("WHERE class = 1  ");
                getIsExistPermission.AppendLine("AND minor_id = 0 ");
                getIsExistPermission.AppendLine("AND OBJECT_NAME(major_id) = @tableName ");
                getIsExistPermission.AppendLine("AND permission_name = 'SELECT' ");
                getIsExistPermission.AppendLine("AND USER_NAME(grantee_principal_id) = @userRoleName ");

                string query = getIsExistPermission.ToString();

                // The names are inserted as given. The connection uses the Windows identity of the
                // running process and waits at most 15 seconds to connect.
                string connectionString = string.Format("Data Source={0};Initial Catalog={1};Integrated Security=True;Connection Timeout=15",
                                                          sqlInstanceName, sqlDatabaseName);

                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    SqlCommand command = new SqlCommand(query, connection);
                    // A null table or role name is sent as DBNull, and an equality test against
                    // NULL is never true in SQL, so the count is 0 and the method returns false.
                    command.Parameters.AddWithValue("@tableName", (object)tableName ?? DBNull.Value);
                    command.Parameters.AddWithValue("@userRoleName", (object)userRoleName ?? DBNull.Value);
                    connection.Open();
                    // COUNT(*) yields an int, so the unboxing cast holds; any positive count, such
                    // as 2 matching rows, returns true.
                    int queryResult = (int)command.ExecuteScalar();
                    return queryResult != 0;
                }
            }
            // This line is reached only when validation fails. Connection and query errors raised
            // above are not caught here and propagate to the caller.
            throw new NullReferenceException("SQL Instance and Database Name cannot be null");
        }

        #endregion
    }
}
