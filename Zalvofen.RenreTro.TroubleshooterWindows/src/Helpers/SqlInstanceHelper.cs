/*
 * Queries SQL Server catalogs to gather troubleshooting data about the RenreTro database and the
 * BizTalk management databases it is configured against. GetDatabaseInformation collects the
 * largest tables, the stored RenreTro schema version and the server's login mode, and records any
 * failure in its result instead of throwing. GetConfiguredEnviroments reads the environment list
 * from the RenreTro database. GetAllServerChecks walks that list to build one check per distinct
 * BizTalk server name and per distinct physical SQL host. The class keeps no static fields, and
 * each shown method creates its own connections.
 */
using Zalvofen.RenreTro.TroubleshooterWindows.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace Zalvofen.RenreTro.TroubleshooterWindows.Helpers
{
    class SqlInstanceHelper
    {
        /// <summary>
        /// Opens a connection with the caller's connection string and asks the server whether only
        /// Windows authentication is allowed.
        /// </summary>
        internal static SqlAuthenticationMode GetSecurityLoginMode(string sqlConnectionString)
        {
            var connectionString = sqlConnectionString;
            string query = "SELECT SERVERPROPERTY('IsIntegratedSecurityOnly')";
            try
            {
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    SqlCommand cmd = new SqlCommand(query, connection);
                    connection.Open();
                    // SERVERPROPERTY returns a sql_variant, so a null result or a non-int value
                    // makes this cast throw, and the catch below then returns Unknown.
                    int secValue = (int)cmd.ExecuteScalar();
                    int ret;
                    // IsIntegratedSecurityOnly is 1 for Windows-only logins and 0 for mixed mode,
                    // so 1 becomes enum value 0 and 0 becomes enum value 1.
                    if (secValue != 0)
                    {
                        ret = 0;
                    }
                    else
                    {
                        ret = 1;
                    }
                    return (SqlAuthenticationMode)ret;
                }
            }
            catch (Exception)
            {
                // A connection failure, a timeout or a failed cast all end here, so callers never
                // see an exception from this method.
                return SqlAuthenticationMode.Unknown;
            }

        }

        /// <summary>
        /// Reports, for seven named management-database objects, whether SELECT is granted to the
        /// BTS_ADMIN_USERS role, as Ok, NotOk or Unknown.
        /// </summary>
        internal static BizTalkMgmtDbPermissionCheck GetBizTalkMgmtDbPermissionCheck(string biztalkMgmtDb, string biztalkMgmtSqlInstance)
        {
            // Every field starts as Unknown, so a check that never runs because an earlier one
            // threw stays distinguishable from a real NotOk.
            BizTalkMgmtDbPermissionCheck dbpermissionCheck = new BizTalkMgmtDbPermissionCheck();
            dbpermissionCheck.adm_OtherDatabases = PermissionStatus.Unknown;
            dbpermissionCheck.adm_BackupHistory = PermissionStatus.Unknown;
            dbpermissionCheck.adm_Server2HostMapping = PermissionStatus.Unknown;
            dbpermissionCheck.adm_ServiceClass = PermissionStatus.Unknown;
            dbpermissionCheck.bts_dynamic_sendport_handlers = PermissionStatus.Unknown;
            dbpermissionCheck.bts_dynamicport_subids = PermissionStatus.Unknown;
            dbpermissionCheck.BizTalkDbVersion = PermissionStatus.Unknown;
            dbpermissionCheck.ExceptionDetails = new ExceptionDetailCollection();

            // All seven checks share one try in a fixed order. If the third check throws, the
            // first two keep their Ok or NotOk values, the last five stay Unknown, and the
            // exception is recorded.
            try
            {
                bool adm_OtherDatabases_Check = IsSelectPermissionGiven(biztalkMgmtSqlInstance, biztalkMgmtDb, "adm_OtherDatabases", "BTS_ADMIN_USERS");
                dbpermissionCheck.adm_OtherDatabases = (adm_OtherDatabases_Check == true ? PermissionStatus.Ok : PermissionStatus.NotOk);

                bool adm_BackupHistory_Check = IsSelectPermissionGiven(biztalkMgmtSqlInstance, biztalkMgmtDb, "adm_BackupHistory", "BTS_ADMIN_USERS");
                dbpermissionCheck.adm_BackupHistory = (adm_BackupHistory_Check == true ? PermissionStatus.Ok : PermissionStatus.NotOk);

                bool adm_Server2HostMapping_Check = IsSelectPermissionGiven(biztalkMgmtSqlInstance, biztalkMgmtDb, "adm_Server2HostMapping", "BTS_ADMIN_USERS");
                dbpermissionCheck.adm_Server2HostMapping = (adm_Server2HostMapping_Check == true ? PermissionStatus.Ok : PermissionStatus.NotOk);

                bool adm_ServiceClass_Check = IsSelectPermissionGiven(biztalkMgmtSqlInstance, biztalkMgmtDb, "adm_ServiceClass", "BTS_ADMIN_USERS");
                dbpermissionCheck.adm_ServiceClass = (adm_ServiceClass_Check == true ? PermissionStatus.Ok : PermissionStatus.NotOk);

                bool bts_dynamic_sendport_handlers_Check = IsSelectPermissionGiven(biztalkMgmtSqlInstance, biztalkMgmtDb, "bts_dynamic_sendport_handlers", "BTS_ADMIN_USERS");
                dbpermissionCheck.bts_dynamic_sendport_handlers = (bts_dynamic_sendport_handlers_Check == true ? PermissionStatus.Ok : PermissionStatus.NotOk);

                bool bts_dynamicport_subids_Check = IsSelectPermissionGiven(biztalkMgmtSqlInstance, biztalkMgmtDb, "bts_dynamicport_subids", "BTS_ADMIN_USERS");
                dbpermissionCheck.bts_dynamicport_subids = (bts_dynamicport_subids_Check == true ? PermissionStatus.Ok : PermissionStatus.NotOk);

                bool BizTalkDbVersion_Check = IsSelectPermissionGiven(biztalkMgmtSqlInstance, biztalkMgmtDb, "BizTalkDbVersion", "BTS_ADMIN_USERS");
                dbpermissionCheck.BizTalkDbVersion = (BizTalkDbVersion_Check == true ? PermissionStatus.Ok : PermissionStatus.NotOk);
            }
            catch (Exception exception)
            {
                dbpermissionCheck.ExceptionDetails.Add(new ExceptionDetail { exceptionMessage = exception.Message, exceptionStack = exception.StackTrace });

            }
            return dbpermissionCheck;
        }

        /// <summary>
        /// Counts SELECT grants on one object to one principal in the given database, and returns
        /// true when at least one grant exists.
        /// </summary>
        private static bool IsSelectPermissionGiven(string sqlInstanceName, string sqlDatabaseName, string tableName, string userRoleName)
        {
            bool permissionGiven;
            string connectionString = null;
            // Null, empty or whitespace-only instance or database names are rejected before any
            // connection is attempted.
            if (!string.IsNullOrEmpty(sqlInstanceName) && !string.IsNullOrEmpty(sqlDatabaseName) && !string.IsNullOrWhiteSpace(sqlInstanceName) && !string.IsNullOrWhiteSpace(sqlDatabaseName))
            {
                StringBuilder sqlStatement = new StringBuilder();
                // class 1 means object or column permissions, and minor_id 0 keeps only grants on
                // the whole object, not on single columns.
                sqlStatement.AppendLine("SELECT count(*)FROM sys.database_permissions ");
                sqlStatement.AppendLine("WHERE class = 1  ");
                sqlStatement.AppendLine("AND minor_id = 0 ");
                sqlStatement.AppendLine("AND OBJECT_NAME(major_id) = @tableName ");
                sqlStatement.AppendLine("AND permission_name = 'SELECT' ");
                sqlStatement.AppendLine("AND USER_NAME(grantee_principal_id) = @userRoleName ");
                string queryString = sqlStatement.ToString();
                // Connects with the current Windows identity, not with a caller-supplied
                // connection string, and gives up after 15 seconds when opening the connection.
                connectionString = ($"Data Source={sqlInstanceName};Initial Catalog={sqlDatabaseName};Integrated Security=True;Connection Timeout=15");
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    SqlCommand cmd = new SqlCommand(queryString, connection);
                    // A null table or role name is sent as DBNull. The equality test then never
                    // matches, so the count is 0 and the result is false.
                    cmd.Parameters.AddWithValue("@tableName", (object)tableName ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@userRoleName", (object)userRoleName ?? DBNull.Value);
                    connection.Open();
                    int recordExists = (int)cmd.ExecuteScalar();
                    permissionGiven = recordExists == 0 ? false : true;
                }
            }
            else
            {
                // This exception reaches GetBizTalkMgmtDbPermissionCheck's catch, which records it
                // and leaves the remaining checks Unknown.
                throw new NullReferenceException(string.Format("{0}", "SQL Instance and Database Name cannot be null"));
            }
            return permissionGiven;
        }

        /// <summary>
        /// Runs three independent steps: top tables, RenreTro version and login mode. A failure in
        /// one step is added to exceptionDetails and does not stop the later steps.
        /// </summary>
        internal static DatabaseConfiguration GetDatabaseInformation(string sqlConnectionString)
        {
            DatabaseConfiguration dbValue = new DatabaseConfiguration { exceptionDetails = new ExceptionDetailCollection() };
            // Database and DataSource are parsed from the connection string, so they are filled in
            // even when the server cannot be reached.
            SqlConnection sqlConnection = new SqlConnection(sqlConnectionString);
            dbValue.databaseName = sqlConnection.Database;
            dbValue.instanceName = sqlConnection.DataSource;
            // Pages are 8 KB, so page counts times 8.0 / 1024 give MB; for example, 1280 pages
            // give 10.0 MB. Rows are summed only for index_id 0 or 1 (heap or clustered index), so
            // nonclustered index rows are not counted twice. System tables ('S') and internal
            // tables ('IT') are excluded, and the 20 tables with the most data pages are returned.
            var query = @"SELECT TOP 20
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
            DataTable dt = new DataTable();
            try
            {
                var da = new SqlDataAdapter(new SqlCommand
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text,
                    CommandText = query
                });
                // SqlDataAdapter.Fill opens the closed connection itself and closes it again
                // afterwards.
                da.Fill(dt);
            }
            catch (Exception exception)
            {
                // After a failed query dt has no rows, so dbTopTables becomes an empty collection
                // rather than null.
                dbValue.exceptionDetails.Add(new ExceptionDetail { exceptionMessage = exception.Message, exceptionStack = exception.StackTrace });
            }
            #region Find Top Tables
            var topTableCollection = new TopTablesCollection();
            // Every value is stored as its string form, including the numeric sizes.
            foreach (DataRow dataRow in dt.Rows)
            {
                var topTables = new TopTables
                {
                    schemaName = dataRow["SchemaName"].ToString(),
                    tableName = dataRow["TableName"].ToString(),
                    rowCount = dataRow["Row_Count"].ToString(),
                    reservedMb = dataRow["reserved_mb"].ToString(),
                    dataMb = dataRow["data_mb"].ToString(),
                    indexSizeMb = dataRow["index_size_mb"].ToString(),
                    unusedMb = dataRow["unused_mb"].ToString()
                };
                topTableCollection.Add(topTables);
            }
            dbValue.dbTopTables = topTableCollection;
            #endregion Find Top Tables
            #region Find RenreTro version
            // Reads the schema version on a fresh connection. If the table has no rows, the three
            // version fields keep their defaults.
            var sqlQuery = @"SELECT TOP 1
                                                  [DatabaseMajor],
                                                  [DatabaseMinor]
                                              FROM [dbo].[selvetro_admin_DBVersion]";
            try
            {
                using (SqlConnection connection = new SqlConnection(sqlConnectionString))
                {
                    connection.Open();
                    using (SqlCommand sqlCommand = new SqlCommand(sqlQuery, connection))
                    {
                        using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                        {
                            if (sqlDataReader.HasRows)
                            {
                                // TOP 1 yields at most one row. Major 3 and minor 12 give
                                // databaseVersion "3.12".
                                while (sqlDataReader.Read())
                                {
                                    dbValue.databaseMajor = Convert.ToString(sqlDataReader["DatabaseMajor"]);
                                    dbValue.databaseMinor = Convert.ToString(sqlDataReader["DatabaseMinor"]);
                                    dbValue.databaseVersion = dbValue.databaseMajor + "." + dbValue.databaseMinor;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                dbValue.exceptionDetails.Add(new ExceptionDetail { exceptionMessage = exception.Message, exceptionStack = exception.StackTrace });
            }
            #endregion Find RenreTro version
            // Uses its own connection and returns Unknown on failure, so it needs no entry in
            // exceptionDetails.
            dbValue.dbSecurityMode = GetSecurityLoginMode(sqlConnectionString);
            return dbValue;
        }

        /// <summary>
        /// Lists the BizTalk environments stored in the RenreTro database, each with the NT groups
        /// read from that environment's management database.
        /// </summary>
        internal static ConfiguredEnviromentsCollection GetConfiguredEnviroments(string connectionString)
        {
            var _configenviroments = new ConfiguredEnviromentsCollection();
            var _bizTalkInfo = new BizTalkInfo();
            try
            {
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    SqlCommand command = new SqlCommand("SELECT Name,BizTalkMgmtSqlInstance,BizTalkMgmtDb FROM dbo.selvetro_admin_BizTalkEnvironment", connection);
                    connection.Open();
                    // CloseConnection closes the connection when the reader is closed; the using
                    // block disposes it as well.
                    SqlDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                    while (reader.Read())
                    {
                        // GetString throws on a NULL column, so one NULL value in any row sends
                        // the whole call to the catch.
                        var _name = reader.GetString(0);
                        var _sqlInstance = reader.GetString(1);
                        var _database = reader.GetString(2);
                        // One BizTalkInfo instance is reused for every row; its two fields are
                        // overwritten before each group lookup.
                        _bizTalkInfo.bizTalkMgmtDb = _database;
                        _bizTalkInfo.bizTalkMgmtSqlInstance = _sqlInstance;
                        var ntGroups = BizTalkMgmtDbHelper.GetBizTalkNTGroups(_bizTalkInfo);
                        _configenviroments.Add(new ConfiguredEnviroments { enviromentName = _name, databaseName = _database, sqlInstanceName = _sqlInstance, ntGroups = ntGroups });
                    }
                    reader.Close();
                }
            }
            catch (Exception)
            {
                // Any failure returns null, not the environments read so far, so callers must
                // handle a null result.
                return null;
            }
            return _configenviroments;
        }

        /// <summary>
        /// Builds the list of servers to check across all environments. The same machine can appear
        /// twice, once as a BizTalk server and once as a SQL host, because duplicates are only
        /// checked within each role.
        /// </summary>
        internal static ServerChecks GetAllServerChecks(ConfiguredEnviromentsCollection configEnvironments)
        {
            ServerChecks serverChecks = new ServerChecks();
            try
            {
                // configEnvironments must not be null; a null collection makes this foreach throw,
                // and the exception is rethrown.
                foreach (var environment in configEnvironments)
                {
                    var sqlInstanceName = environment.sqlInstanceName;
                    var databaseName = environment.databaseName;

                    List<string> biztalkServers = GetBizTalkServerList(sqlInstanceName, databaseName);

                    // A null list compares as false here, so environments whose lookup returned
                    // null are skipped.
                    if (biztalkServers?.Count > 0)
                    {
                        foreach (string serverName in biztalkServers)
                        {
                            // BizTalk server names are matched exactly, including case.
                            if (!serverChecks.Any(serverCheck => serverCheck.serverName == serverName && serverCheck.isSqlServer == false))
                            {
                                serverChecks.Add(BizTalkMgmtDbHelper.GetServerCheckInfo(serverName, false));
                            }
                        }
                    }

                    SqlServerInstances sqlServers = GetSQLServerList(sqlInstanceName, databaseName);

                    if (sqlServers?.Count > 0)
                    {
                        foreach (SqlServerInstance sqlServer in sqlServers)
                        {
                            // SQL hosts reported as "UNKNOWN" are skipped, and names are compared
                            // ignoring case, so "SQL01" and "sql01" produce a single check.
                            if (sqlServer.physicalServerName != "UNKNOWN" && !serverChecks.Any(serverCheck => serverCheck.serverName.ToLower() == sqlServer.physicalServerName.ToLower() && serverCheck.isSqlServer == true))
                            {
                                serverChecks.Add(BizTalkMgmtDbHelper.GetServerCheckInfo(sqlServer.physicalServerName, true));
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Any failure ends the whole call, and the checks built so far are not returned.
                throw ex;
            }
            return serverChecks;
        }

        /// <summary>
        /// Asks DatabaseManager to run adm_Server_Enum against the given management database and
        /// returns its Name column as a list.
        /// </summary>
        public static List<string> GetBizTalkServerList(string _mgmtDbSQLInstanceName, string _mgmtDbName)
        {
            DatabaseManager dbManager = new DatabaseManager();
            return dbManager.ExecuteSQLQueryToList(_mgmtDbSQLInstanceName, _mgmtDbName, "adm_Server_Enum", "Name");
        }

        /// <summary>
        /// Turns the databases registered in the management database into one SqlServerInstance per
        /// distinct instance name.
        /// </summary>
        public static SqlServerInstances GetSQLServerList(string _mgmtDbSQLInstanceName, string _mgmtDbName)
        {
            SqlServerInstances listOfSQLServerInstances = new SqlServerInstances();
            Databases databases = BizTalkMgmtDbHelper.GetAllDatabases(_mgmtDbSQLInstanceName, _mgmtDbName);
            List<string> sqlServerInstanceNames = GetUniqueSqlServerInstanceNames(databases);
            if (sqlServerInstanceNames.Count > 0)
            {
                foreach (string sqlInstanceName in sqlServerInstanceNames)
                {
                    SqlServerInstance instance = GetSqlServerInstance(sqlInstanceName, databases);
                    listOfSQLServerInstances.Add(instance);
                }
            }
            return listOfSQLServerInstances;
        }

        /// <summary>
        /// Distinct ignores case and keeps the first spelling it sees, so "SQL01" followed by
        /// "sql01" yields only "SQL01".
        /// </summary>
        public static List<string> GetUniqueSqlServerInstanceNames(Databases databases)
        {
            return databases.Select(o => o.sqlInstanceName).Distinct(StringComparer.CurrentCultureIgnoreCase).ToList();
        }

        internal static SqlServerInstance GetSqlServerInstance(string sqlInstanceName, Databases dbs)
        {
            // This is an exact, case-sensitive match. Names from GetUniqueSqlServerInstanceNames
            // are always found, because Distinct returns a spelling taken from the list itself.
            if (dbs.Any(db => db.sqlInstanceName == sqlInstanceName))
            {
                var sqlInstance = new SqlServerInstance
                {
                    name = sqlInstanceName,
                    physicalServerName = dbs.Find(db => db.sqlInstanceName == sqlInstanceName).sqlPhysicalServerName
                };
                return sqlInstance;
            }

            // Returned only for a name not present in dbs; its name and physicalServerName are
            // left unset.
            return new SqlServerInstance();
        }
    }
}
