/*
 * Reads the BizTalk management database to gather the NT group names used by hosts,
 * administrators, operators and SSO, and to list the BizTalk databases together with the physical
 * machine hosting each one. GetBizTalkNTGroups reads adm_Group, then adm_Host through
 * GetHostGroupNames, then follows adm_OtherDatabases to the SSO database to find the SSO admin
 * group; ADHelper compares these names with an account's groups. GetAllDatabases merges the
 * databases named in adm_Group and adm_OtherDatabases with message box databases found through
 * WMI, and resolves each server through GetPhysicalServerName. GetServerCheckInfo separately
 * gathers service and port probe results for one server.
 */
using Zalvofen.RenreTro.TroubleshooterWindows.Entities;
using System.Collections.Generic;
using Database = Zalvofen.RenreTro.TroubleshooterWindows.Entities.Database;
using System.Data;
using System.Data.SqlClient;
using System;
using System.Management;
using Microsoft.BizTalk.SnapIn.Framework;
using SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects;
using System.Linq;

namespace Zalvofen.RenreTro.TroubleshooterWindows.Helpers
{
    class BizTalkMgmtDbHelper
    {
        internal static BizTalkNTGroups GetBizTalkNTGroups(BizTalkInfo bizTalkInfo)
        {
            // A null BizTalkInfo, a blank management instance or database name, or any failure
            // while reading adm_Group or adm_Host each yields null rather than a partial result.
            if(bizTalkInfo == null) {
                return null;
            }

            BizTalkNTGroups ntGroups = null;
            if (!string.IsNullOrEmpty(bizTalkInfo.bizTalkMgmtSqlInstance) && !string.IsNullOrEmpty(bizTalkInfo.bizTalkMgmtDb))
            {
                ntGroups = new BizTalkNTGroups();
                // Both host group lists start empty, so GetHostGroupNames can add to them
                // directly.
                ntGroups.bizTalkApplicationUsers = new StringCollection();
                ntGroups.bizTalkIsolatedHostUsers = new StringCollection();
                string connString = string.Format("Data Source={0};Initial Catalog={1};Integrated Security=True;Connection Timeout=15", bizTalkInfo.bizTalkMgmtSqlInstance, bizTalkInfo.bizTalkMgmtDb);
                try
                {
                    using (SqlConnection sqlCon = new SqlConnection(connString))
                    {
                        // Open the connection
                        sqlCon.Open();
                        string Sql = "SELECT TOP(1) BizTalkAdminGroup, BizTalkOperatorGroup FROM adm_Group";
                        SqlCommand Command = new SqlCommand(Sql, sqlCon);
                        // CommandBehavior.CloseConnection closes the connection when the reader
                        // closes. TOP(1) returns at most one row; with no row, the administrator
                        // and operator names stay null.
                        SqlDataReader Reader = Command.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                        while (Reader.Read())
                        {
                            // BtsAdminGroup name is the 1st column
                            ntGroups.bizTalkServerAdministrators = Reader.GetString(0);
                            // BtsOperationGroup name is the 2nd column
                            ntGroups.bizTalkServerOperators = Reader.GetString(1);
                        }
                        Reader.Close();
                        // Host groups are read over a second connection built from the same
                        // string. An unknown host type thrown there lands in the catch below,
                        // which discards everything read so far.
                        ntGroups = GetHostGroupNames(connString, ntGroups);
                    }
                }
                catch (Exception)
                {
                    return null;
                }
                // The SSO lookup runs outside the try, so its connection or query failures
                // propagate to the caller instead of producing null.
                ntGroups.ssoAdministrators = GetSSOAdministratorGroupName(bizTalkInfo);
            }
            
            return ntGroups;
        }

        private static string GetSSOAdministratorGroupName(BizTalkInfo bizTalkInfo)
        {
            string ssoGroupName = null, ssoDatabaseName = null, sqlServer = null;
            if (!string.IsNullOrEmpty(bizTalkInfo.bizTalkMgmtSqlInstance) && !string.IsNullOrEmpty(bizTalkInfo.bizTalkMgmtDb))
            {
                string bizTalkMgmtDbString = string.Format("Data Source={0};Initial Catalog={1};Integrated Security=True;Connection Timeout=15", bizTalkInfo.bizTalkMgmtSqlInstance, bizTalkInfo.bizTalkMgmtDb);
                using (SqlConnection connection = new SqlConnection(bizTalkMgmtDbString))
                {
                    connection.Open();
                    // The SSO database can live on another server, so its name and server are
                    // first read from the adm_OtherDatabases row whose DefaultDatabaseName is
                    // 'SSO'.
                    String sql = "SELECT TOP(1) DatabaseName,ServerName FROM adm_OtherDatabases WHERE DefaultDatabaseName='SSO'";
                    SqlCommand command = new SqlCommand(sql, connection);
                    SqlDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                    while (reader.Read())
                    {
                        ssoDatabaseName = reader.GetString(0);
                        sqlServer = reader.GetString(1);
                    }
                    reader.Close();
                    connection.Close();
                }
            }
            // Without such a row both values stay null, the second query is skipped and the method
            // returns null.
            if (!string.IsNullOrEmpty(sqlServer) && !string.IsNullOrEmpty(ssoDatabaseName))
            {
                string ssoConnectionString = string.Format("Data Source={0};Initial Catalog={1};Integrated Security=True;Connection Timeout=15", sqlServer, ssoDatabaseName);
                using (SqlConnection connection = new SqlConnection(ssoConnectionString))
                {
                    connection.Open();
                    // The admin group is read from the SSO database's global info table; if the
                    // table has no row, the result is null.
                    String sql = "SELECT TOP(1) gi_SSOAdminGroup FROM dbo.SSOX_GlobalInfo";
                    SqlCommand command = new SqlCommand(sql, connection);
                    ssoGroupName = (string)command.ExecuteScalar();
                    connection.Close();
                }
            }
            return ssoGroupName;
        }

        private static BizTalkNTGroups GetHostGroupNames(string connString,  BizTalkNTGroups ntGroups)
        {
            using (SqlConnection sqlCon = new SqlConnection(connString))
            {
                // Open the connection
                sqlCon.Open();
                // DISTINCT on the (HostType, NTGroupName) pair means a group shared by several
                // hosts is added once, but a group used by both host types appears in both lists.
                var Sql = "SELECT DISTINCT HostType, NTGroupName FROM dbo.adm_Host";
                SqlCommand Command = new SqlCommand(Sql, sqlCon);
                SqlDataReader Reader = Command.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                while (Reader.Read())
                {
                    var hostType = Reader.GetInt32(0);
                    // adm_Host keeps 1 for an in-process host and 2 for an isolated one.
                    switch (hostType)
                    {
                        case 1:
                            var appGroup = Reader.GetString(1);
                            ntGroups.bizTalkApplicationUsers.Add(appGroup);
                            break;
                        case 2:
                            var isolatedGroup = Reader.GetString(1);
                            ntGroups.bizTalkIsolatedHostUsers.Add(isolatedGroup);
                            break;
                        // Any HostType other than 1 or 2 aborts the read; GetBizTalkNTGroups
                        // catches the exception and returns null.
                        default: throw new Exception("Unknown Host type");
                    }
                }
                Reader.Close();
            }
            return ntGroups;
        }

        public static ServerCheck GetServerCheckInfo(string serverName, bool isSqlServer)
        {
            ServerCheck serverCheck = new ServerCheck();
            serverCheck.serverName = serverName;
            // The status values come from ValidateEnviroment. Port 135, the RPC endpoint mapper,
            // is probed for every server, and port 1433, the default SQL Server port, only when
            // isSqlServer is true; otherwise port1433 keeps its default.
            serverCheck.msdtc = ValidateEnviroment.GetMSDTCServiceStatus(serverName);
            serverCheck.wmi = ValidateEnviroment.GetWMIServiceStatus(serverName);
            serverCheck.rpc = ValidateEnviroment.GetRPCServiceStatus(serverName);
            serverCheck.port135 = ValidateEnviroment.PingHost(serverName, 135);
            if (isSqlServer)
            {
                serverCheck.port1433 = ValidateEnviroment.PingHost(serverName, 1433);
            }
            serverCheck.isSqlServer = isSqlServer;
            return serverCheck;
        }

        /// <summary>
        /// Gets the databases.
        /// </summary>
        /// <returns>The databases.</returns>
        public static Databases GetAllDatabases(string _mgmtDbSQLInstanceName, string _mgmtDbName)
        {
            Databases retrievedDatabaseEntities = GetAllDatbasesExceptMsgBox(_mgmtDbSQLInstanceName, _mgmtDbName);
            Databases MsgBoxDatabases = GetAllMsgboxDatabasesInfo(_mgmtDbSQLInstanceName, _mgmtDbName);
            Databases databases = new Databases();
            // The null-conditional makes a null list compare as false, so it is skipped.
            // Management-side databases come first and message boxes follow. Failures in the first
            // call propagate, while the message box call returns whatever it gathered.
            if (retrievedDatabaseEntities?.Count > 0)
            {
                databases.AddRange(retrievedDatabaseEntities);
            }
            if (MsgBoxDatabases?.Count > 0)
            {
                databases.AddRange(MsgBoxDatabases);
            }
            return databases;
        }

        internal static Databases GetAllDatbasesExceptMsgBox(string _mgmtDbSQLInstanceName, string _mgmtDbName)
        {
            DatabaseManager dbMgr = new DatabaseManager();
            Databases retrievedDatabaseEntities = new Databases();

            // Fill BizTalk Management Database
            Database entity = new Database() { name = _mgmtDbName, sqlInstanceName = _mgmtDbSQLInstanceName, sqlPhysicalServerName = GetPhysicalServerName(_mgmtDbSQLInstanceName, _mgmtDbName), biztalkDatabaseType = BizTalkDatabaseType.BizTalkMgmtDb };
            retrievedDatabaseEntities.Add(entity);

            // Fill BizTalk adm_group table info (RuleEngine,BAM,DTA)
            string sqlQuery = "SELECT * FROM adm_Group WITH (NOLOCK)";
            System.Data.DataTable dbMgmtAdmGroupInfo = dbMgr.ExecuteSQLQuery(_mgmtDbSQLInstanceName, _mgmtDbName, sqlQuery);
            if (dbMgmtAdmGroupInfo.Rows.Count > 0)
            {
                // Only the first adm_Group row is used. A rules engine, BAM or tracking database
                // is added only when both its server and database names are non-empty;
                // Convert.ToString turns a DBNull column into an empty string, so unset pairs are
                // skipped.
                DataRow dbRow = dbMgmtAdmGroupInfo.Rows[0];
                entity = new Database();
                string ruleEngineServer = Convert.ToString(dbRow["RuleEngineDBServerName"]);
                string ruleEngineDB = Convert.ToString(dbRow["RuleEngineDBName"]);

                if (!String.IsNullOrEmpty(ruleEngineServer) && !String.IsNullOrEmpty(ruleEngineDB))
                {
                    entity = new Database { biztalkDatabaseType = BizTalkDatabaseType.BizTalkRulesEngineDb, sqlInstanceName = ruleEngineServer, name = ruleEngineDB, sqlPhysicalServerName = GetPhysicalServerName(ruleEngineServer, ruleEngineDB) };
                    retrievedDatabaseEntities.Add(entity);
                }

                string bamServer = Convert.ToString(dbRow["BamDBServerName"]);
                string bamDB = Convert.ToString(dbRow["BamDBName"]);
                if (!String.IsNullOrEmpty(bamServer) && !String.IsNullOrEmpty(bamDB))
                {
                    entity = new Database { biztalkDatabaseType = BizTalkDatabaseType.BAMPrimaryImportDb, sqlPhysicalServerName = GetPhysicalServerName(bamServer, bamDB), name = bamDB, sqlInstanceName = bamServer };                    
                    retrievedDatabaseEntities.Add(entity);
                }

                string dtaServer = Convert.ToString(dbRow["TrackingDBServerName"]);
                string dtaDB = Convert.ToString(dbRow["TrackingDBName"]);
                if (!String.IsNullOrEmpty(dtaServer) && !String.IsNullOrEmpty(dtaDB))
                {
                    entity = new Database { biztalkDatabaseType = BizTalkDatabaseType.BizTalkDTADb, sqlPhysicalServerName = GetPhysicalServerName(dtaServer, dtaDB), name = dtaDB, sqlInstanceName = dtaServer };
                    retrievedDatabaseEntities.Add(entity);
                }
            }

            // Fill other database info, SSO,EDI
            sqlQuery = "SELECT DefaultDatabaseName, DatabaseName, ServerName, BTSServerName FROM adm_OtherDatabases WITH (NOLOCK)";
            dbMgmtAdmGroupInfo = dbMgr.ExecuteSQLQuery(_mgmtDbSQLInstanceName, _mgmtDbName, sqlQuery);
            if (dbMgmtAdmGroupInfo.Rows.Count > 0)
            {
                foreach (DataRow dbRow in dbMgmtAdmGroupInfo.Rows)
                {
                    // Trim here and ToUpper below normalize the type name, so " sso " becomes
                    // "SSO" and maps to SSODb. A name that matches no branch keeps the default
                    // biztalkDatabaseType, but the database is still added.
                    string defaultGroupName = Convert.ToString(dbRow["DefaultDatabaseName"]).Trim();
                    string dbName = Convert.ToString(dbRow["DatabaseName"]);
                    string serverName = Convert.ToString(dbRow["ServerName"]);

                    // Databases already listed, compared by upper-cased name, are skipped, so a
                    // name repeated across rows or matching an earlier entry is added once.
                    if (!retrievedDatabaseEntities.Where(r => r.name.ToUpper() == dbName.ToUpper()).Any())
                    {
                        entity = new Database { sqlPhysicalServerName = GetPhysicalServerName(serverName, dbName), name = dbName, sqlInstanceName = serverName };
                        defaultGroupName = defaultGroupName.ToUpper();
                        if (defaultGroupName == "SSO")
                        {
                            entity.biztalkDatabaseType = BizTalkDatabaseType.SSODb;
                        }
                        else if (defaultGroupName == "HWS Administration DB")
                        {
                            entity.biztalkDatabaseType = BizTalkDatabaseType.BizTalkHwsDb;
                        }
                        else if (defaultGroupName == "BAM Alerts Instance DB")
                        {
                            entity.biztalkDatabaseType = BizTalkDatabaseType.BAMAlertsNSMain;
                        }
                        else if (defaultGroupName == "BAM Alerts Application DB")
                        {
                            entity.biztalkDatabaseType = BizTalkDatabaseType.BAMAlertsApplication;
                        }
                        else if (defaultGroupName == "EDI")
                        {
                            entity.biztalkDatabaseType = BizTalkDatabaseType.BizTalkEDIdb;
                        }

                        retrievedDatabaseEntities.Add(entity);
                    }
                }
            }
            return retrievedDatabaseEntities;
        }

        internal static Databases GetAllMsgboxDatabasesInfo(string _mgmtDbSQLInstanceName, string _mgmtDbName)
        {
            Databases retrievedDatabaseEntities = new Databases();
            try
            {
                var wmiReader = new WmiProvider(_mgmtDbSQLInstanceName, _mgmtDbName);

                var wmiQueryResult = wmiReader.SelectRemote("MSBTS_MsgBoxSetting");
                // One Database is added for each MSBTS_MsgBoxSetting instance that WmiProvider
                // returns, with the server and database names read as strings from the WMI
                // properties.
                foreach(ManagementObject WmiObject in wmiQueryResult)
                {
                    String msgBoxDbServerName = (string)WmiObject["MsgBoxDBServerName"];
                    String msgBoxDbName = (string)WmiObject["MsgBoxDBName"];

                    Database database = new Database() { biztalkDatabaseType = BizTalkDatabaseType.BizTalkMsgboxDb, name = msgBoxDbName, sqlInstanceName = msgBoxDbServerName, sqlPhysicalServerName = GetPhysicalServerName(msgBoxDbServerName, msgBoxDbName) };
                    retrievedDatabaseEntities.Add(database);                    
                }
            }
            catch (Exception)
            {
            }
            // Any failure is swallowed, and the list holds whatever was added before it, possibly
            // nothing.
            return retrievedDatabaseEntities;
        }

        internal static string GetPhysicalServerName(string sqlInstanceName, string dbName)
        {
            try {
                String physicalServerName;
                // The parameterless DatabaseManager uses integrated security with the 7-second
                // Constants.TIMEOUT_IN_SECONDS connection timeout.
                DatabaseManager dbMgr = new DatabaseManager();
                // ComputerNamePhysicalNetBIOS names the machine the instance runs on, which can
                // differ from the instance name, for example "HOST" for "HOST\INST". When it comes
                // back NULL or empty, SERVERPROPERTY('servername') is used instead.
                var sqlQuery = "SELECT SERVERPROPERTY('ComputerNamePhysicalNetBIOS') as PhyicalServerName";
                var response = dbMgr.ExecuteScalar(sqlInstanceName, dbName, sqlQuery);

                if (response is DBNull)
                {
                    physicalServerName = string.Empty;
                }
                else
                {
                    physicalServerName = Convert.ToString(response);
                }
                if (string.IsNullOrEmpty(physicalServerName))
                {
                    sqlQuery = "SELECT SERVERPROPERTY('servername') as PhyicalServerName";
                    response = dbMgr.ExecuteScalar(sqlInstanceName, dbName, sqlQuery);
                    physicalServerName = response is DBNull ? string.Empty : Convert.ToString(response);
                }
                return physicalServerName;
            }
            catch (Exception) {
                // Any connection or query failure returns the literal "UNKNOWN" instead of null,
                // so callers always get a string.
                return "UNKNOWN";
            }
        }
    }
}
