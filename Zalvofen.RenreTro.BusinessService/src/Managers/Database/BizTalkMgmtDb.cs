/*
 * Reads one BizTalk group's configuration from its management database and turns the rows into
 * entity objects. Every SQL call goes through Query, QueryToList or a new DatabaseManager against
 * the instance and database names taken from the environment setting at construction. Apart from
 * those fields the methods share no state, so they can be called in any order. Some methods reach
 * further: suspended-instance counts visit every message box listed in adm_MessageBox through
 * BizTalkMsgBoxDb, database entries ask Environment for file sizes and the physical server, and
 * version and edition come from the registry of the first server. The search methods build a
 * parameterized WHERE clause from optional LIKE filters, cap rows with TOP, then drop rows whose
 * application is not in an allowed list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using zalvofen = Zalvofen.RenreTro.BusinessService.Utility;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database
{
    /// <summary>
    /// Reads the BizTalk management database (applications, ports, orchestrations, adapters, servers,
    /// other databases and backup history) of one environment.
    /// </summary>
    public class BizTalkMgmtDb
    {
        /// <summary>
        /// Kept whole because it is handed on to BizTalkGroupGeneral, BizTalkApplication and the
        /// WMI message-box lookup.
        /// </summary>
        private readonly BizTalkEnvironmentSetting setting;
        private readonly string mgmtDbSqlInstanceName;
        private readonly string mgmtDbName;

        /// <summary>
        /// The instance and database names are read from the setting once, here, so later
        /// reassignment of those setting fields does not change which database this object queries.
        /// </summary>
        public BizTalkMgmtDb(BizTalkEnvironmentSetting setting)
        {
            this.setting = setting;
            mgmtDbSqlInstanceName = setting.mgmtDbSqlInstanceName;
            mgmtDbName = setting.mgmtDbName;
        }

        /// <summary>
        /// Static so callers without an instance can read one column of adm_Group. The column name
        /// is formatted into the statement between brackets. A missing row or a NULL value gives an
        /// empty string, never null.
        /// </summary>
        internal static string GetAdmGroupProperty(string propertyName, string mgmtDbSqlInstanceName, string mgmtDbName)
        {
            var result = new DatabaseManager().ExecuteScalar(mgmtDbSqlInstanceName, mgmtDbName, string.Format("SELECT TOP 1 [{0}] FROM adm_Group WITH (NOLOCK)", propertyName));
            return result == null || result == DBNull.Value ? string.Empty : Convert.ToString(result);
        }

        /// <summary>
        /// Shared by every DataTable query in the class. Callers treat a null table the same as an
        /// empty one.
        /// </summary>
        private DataTable Query(SqlCommand command)
        {
            return new DatabaseManager().ExecuteSQLQuery(mgmtDbSqlInstanceName, mgmtDbName, command);
        }

        /// <summary>
        /// Reads the column named "Name", which is why every list query below aliases its column AS
        /// Name.
        /// </summary>
        private List<string> QueryToList(string query)
        {
            return new DatabaseManager().ExecuteSQLQueryToList(mgmtDbSqlInstanceName, mgmtDbName, query, "Name");
        }

        internal List<string> GetApplicationNames()
        {
            return QueryToList("SELECT nvcName AS Name FROM bts_application WITH (NOLOCK) ORDER BY nvcName");
        }

        public List<string> GetBizTalkServerNames()
        {
            return QueryToList("SELECT Name FROM adm_Server WITH (NOLOCK) ORDER BY Name");
        }

        internal List<string> GetAdapterNames()
        {
            return QueryToList("SELECT Name FROM adm_Adapter WITH (NOLOCK) ORDER BY Name");
        }

        internal List<string> GetTransformSourceSchemaNames()
        {
            // DISTINCT because one schema can be the input of many maps. Without it the list would
            // repeat the schema once per map.
            return QueryToList("SELECT DISTINCT indoc_docspec_name AS Name FROM bt_MapSpec WITH (NOLOCK) ORDER BY indoc_docspec_name");
        }

        internal List<string> GetTransformTargetSchemaNames()
        {
            return QueryToList("SELECT DISTINCT outdoc_docspec_name AS Name FROM bt_MapSpec WITH (NOLOCK) ORDER BY outdoc_docspec_name");
        }

        internal List<string> GetTransformAssemblyNames()
        {
            // The join keeps only assemblies that hold at least one map, and DISTINCT collapses an
            // assembly with several maps into one name.
            return QueryToList("SELECT DISTINCT a.nvcFullName AS Name FROM bts_assembly a WITH (NOLOCK) JOIN bt_MapSpec m WITH (NOLOCK) ON m.assemblyid = a.nID ORDER BY a.nvcFullName");
        }

        internal List<string> GetPipelineAssemblyNames()
        {
            return QueryToList("SELECT DISTINCT a.nvcFullName AS Name FROM bts_assembly a WITH (NOLOCK) JOIN bts_pipeline p WITH (NOLOCK) ON p.nAssemblyID = a.nID ORDER BY a.nvcFullName");
        }

        internal List<string> GetSchemaAssemblyNames()
        {
            return QueryToList("SELECT DISTINCT a.nvcFullName AS Name FROM bts_assembly a WITH (NOLOCK) JOIN bt_DocumentSpec d WITH (NOLOCK) ON d.assemblyid = a.nID ORDER BY a.nvcFullName");
        }

        /// <summary>
        /// The management instance and every instance named in adm_Group, adm_MessageBox and adm_OtherDatabases.
        /// </summary>
        public List<string> GetSqlServerInstanceNames()
        {
            // UNION, not UNION ALL, so SQL already drops identical names. The later SELECTs take
            // the alias Name from the first one, which QueryToList needs.
            var names = QueryToList("SELECT TrackingDBServerName AS Name FROM adm_Group WITH (NOLOCK) UNION SELECT SubscriptionDBServerName FROM adm_Group WITH (NOLOCK) " +
                                    "UNION SELECT RuleEngineDBServerName FROM adm_Group WITH (NOLOCK) UNION SELECT DBServerName FROM adm_MessageBox WITH (NOLOCK) " +
                                    "UNION SELECT ServerName FROM adm_OtherDatabases WITH (NOLOCK)");
            // The management instance is not stored in these tables, so it is appended by hand.
            names.Add(mgmtDbSqlInstanceName);
            // Blank entries, such as an unset server column, are removed. Names differing only in
            // case collapse to one, keeping the first: "SQL01" and "sql01" give a single "SQL01".
            return names.Where(name => !string.IsNullOrEmpty(name)).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        }

        internal string GetBizTalkAdministratorsGroup()
        {
            return GetAdmGroupProperty("BizTalkAdminGroup", mgmtDbSqlInstanceName, mgmtDbName);
        }

        /// <summary>
        /// Version and edition are read from the registry of the first BizTalk server of the group.
        /// </summary>
        internal string GetBizTalkVersion()
        {
            // GetProductInfo queries the server list and the registry on each call, and
            // GetBizTalkEdition repeats that work.
            var productInfo = GetProductInfo();
            return productInfo == null ? string.Empty : productInfo.version;
        }

        internal BizTalkEdition GetBizTalkEdition()
        {
            var productInfo = GetProductInfo();
            BizTalkEdition edition;
            // Only the first word of the edition text is parsed, ignoring case. For example,
            // "Enterprise Edition" is tried as "Enterprise". Any text that does not parse, or a
            // group with no server, gives BizTalkEdition.Unknown.
            return productInfo != null && Enum.TryParse((productInfo.edition ?? string.Empty).Split(' ')[0], true, out edition) ? edition : BizTalkEdition.Unknown;
        }

        /// <summary>
        /// The hosts of the group (adm_Host); HostType 1 is in-process, 2 isolated.
        /// </summary>
        internal BizTalkHosts GetBizTalkHosts()
        {
            var hosts = new BizTalkHosts();
            var table = Query(new SqlCommand("SELECT Name, HostType, NTGroupName, IsDefault FROM adm_Host WITH (NOLOCK) ORDER BY Name"));
            if (table == null) return hosts;
            foreach (DataRow row in table.Rows)
            {
                // HostType 2 maps to Isolated. Any other value, including 1, maps to InProcess.
                hosts.Add(new BizTalkHost
                {
                    name = Convert.ToString(row["Name"]),
                    hostType = Convert.ToInt32(row["HostType"]) == 2 ? BizTalkHostType.Isolated : BizTalkHostType.InProcess,
                    NTGroupName = Convert.ToString(row["NTGroupName"]),
                    isDefault = Convert.ToBoolean(row["IsDefault"])
                });
            }
            return hosts;
        }

        private ProductInfo GetProductInfo()
        {
            // Server names come back ordered by Name, so this is the alphabetically first server.
            // With no servers it returns null, and both callers handle that.
            var serverName = GetBizTalkServerNames().FirstOrDefault();
            return serverName == null ? null : Registry.Environment.GetBizTalkServerProductInfo(serverName);
        }

        /// <summary>
        /// The CLR namespace (prefix, e.g. "BTS") and target namespace of every deployed property schema.
        /// </summary>
        public Dictionary<string, string> GetContextPropertyPrefixNamespaces()
        {
            var prefixNamespaces = new Dictionary<string, string>();
            var table = Query(new SqlCommand("SELECT DISTINCT clr_namespace, target_namespace FROM bt_DocumentSpec WITH (NOLOCK) WHERE is_property_schema = 1"));
            if (table == null) return prefixNamespaces;
            foreach (DataRow row in table.Rows)
            {
                // The indexer is used rather than Add, so a clr_namespace listed with two target
                // namespaces keeps the later row instead of throwing.
                prefixNamespaces[Convert.ToString(row["clr_namespace"])] = Convert.ToString(row["target_namespace"]);
            }
            return prefixNamespaces;
        }

        /// <summary>
        /// The group's general settings: name, management database, SSO server (adm_OtherDatabases 'SSO') and
        /// global tracking (adm_Group.GlobalTrackingOption = 1).
        /// </summary>
        internal BizTalkGroupGeneral GetBizTalkGroupGeneral()
        {
            // Management names and empty sub-objects are set before any query. An empty adm_Group
            // or a missing SSO row still yields a usable object.
            var groupGeneral = new BizTalkGroupGeneral(setting)
            {
                mgmtSqlServerName = mgmtDbSqlInstanceName,
                mgmtSqlDbName = mgmtDbName,
                windowsGroups = new BizTalkGroupWindowsGroups(),
                performance = new BizTalkGroupPerformance()
            };
            var group = Query(new SqlCommand("SELECT TOP 1 Name, GlobalTrackingOption FROM adm_Group WITH (NOLOCK)"));
            if (group != null && group.Rows.Count > 0)
            {
                groupGeneral.name = Convert.ToString(group.Rows[0]["Name"]);
                // Only the value 1 counts as global tracking on; any other value is false.
                groupGeneral.globalTracking = Convert.ToInt32(group.Rows[0]["GlobalTrackingOption"]) == 1;
            }
            // When no row has DefaultDatabaseName 'SSO', ssoServerName is left at its default.
            var sso = Query(new SqlCommand("SELECT TOP(1) ServerName FROM adm_OtherDatabases WITH (NOLOCK) WHERE DefaultDatabaseName = 'SSO'"));
            if (sso != null && sso.Rows.Count > 0)
            {
                groupGeneral.ssoServerName = Convert.ToString(sso.Rows[0]["ServerName"]);
            }
            return groupGeneral;
        }

        /// <summary>
        /// The result is a list of (server, database) pairs rather than a dictionary, so one server
        /// hosting several message boxes does not collide on a key.
        /// </summary>
        private List<KeyValuePair<string, string>> GetMessageBoxes()
        {
            var messageBoxes = new List<KeyValuePair<string, string>>();
            var table = Query(new SqlCommand("SELECT DBServerName, DBName FROM adm_MessageBox WITH (NOLOCK)"));
            if (table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    messageBoxes.Add(new KeyValuePair<string, string>(Convert.ToString(row["DBServerName"]), Convert.ToString(row["DBName"])));
                }
            }
            return messageBoxes;
        }

        internal Dictionary<string, int> GetSuspendedInstancesCountForAllApplicationsInAllMessageBoxes()
        {
            var result = new Dictionary<string, int>();
            foreach (var messageBox in GetMessageBoxes())
            {
                // Each message box returns its own application-to-count map.
                foreach (var count in new BizTalkMsgBoxDb(messageBox.Key, messageBox.Value).GetSuspendedInstancesCountGroupedByApplication())
                {
                    // Counts are summed per application across boxes. For example, application "A"
                    // with 3 suspended in one box and 2 in another gives 5.
                    result[count.Key] = (result.ContainsKey(count.Key) ? result[count.Key] : 0) + count.Value;
                }
            }
            return result;
        }

        internal int GetSuspendedInstancesCountInAllMessageBoxes(string applicationName, out string timeLastInstanceSuspended)
        {
            int count = 0;
            DateTime? lastSuspendedTime = null;
            foreach (var messageBox in GetMessageBoxes())
            {
                DateTime? lastInMessageBox;
                // Counts add up across boxes. Each box also reports its own latest suspension
                // time, if any.
                count += new BizTalkMsgBoxDb(messageBox.Key, messageBox.Value).GetSuspendedInstancesCount(applicationName, out lastInMessageBox);
                // Keeps the latest time seen. A box that reports no time leaves the running value
                // unchanged.
                if (lastInMessageBox.HasValue && (!lastSuspendedTime.HasValue || lastInMessageBox > lastSuspendedTime))
                {
                    lastSuspendedTime = lastInMessageBox;
                }
            }
            // An empty string means no box reported a suspended instance time.
            timeLastInstanceSuspended = lastSuspendedTime.HasValue ? zalvofen.Helper.ConvertToUTCDateTimeString(lastSuspendedTime.Value) : string.Empty;
            return count;
        }

        /// <summary>
        /// Null application names means every application. The status counts the application's started orchestrations,
        /// send ports and send port groups and its enabled receive locations: Started when all of them are, PartiallyStarted
        /// when some are, Stopped when none is, and NotApplicable for an application that has none of them.
        /// </summary>
        internal BizTalkApplicationCollection GetAllBizTalkApplicationInfoInEnvironment(List<string> applicationNames)
        {
            var applications = new BizTalkApplicationCollection();
            // The derived table s yields one row per artifact, with Started 1 or 0. Orchestrations
            // reach their application through their assembly, and receive locations through their
            // receive port. The LEFT JOIN keeps applications without artifacts. For those,
            // COUNT(s.Started) is 0 and SUM is NULL, hence the ISNULL.
            var command = new SqlCommand("SELECT a.nvcName, a.nvcDescription, a.isDefault, a.isSystem, COUNT(s.Started) AS Artifacts, ISNULL(SUM(s.Started), 0) AS Started FROM bts_application a WITH (NOLOCK) LEFT JOIN (" +
                                         "SELECT asm.nApplicationID, CASE WHEN o.nOrchestrationStatus = @orchestrationStarted THEN 1 ELSE 0 END AS Started FROM bts_orchestration o WITH (NOLOCK) JOIN bts_assembly asm WITH (NOLOCK) ON asm.nID = o.nAssemblyID " +
                                         "UNION ALL SELECT nApplicationID, CASE WHEN nPortStatus = @portStarted THEN 1 ELSE 0 END FROM bts_sendport WITH (NOLOCK) " +
                                         "UNION ALL SELECT nApplicationID, CASE WHEN nPortStatus = @portStarted THEN 1 ELSE 0 END FROM bts_sendportgroup WITH (NOLOCK) " +
                                         "UNION ALL SELECT p.nApplicationID, CASE WHEN l.Disabled = 0 THEN 1 ELSE 0 END FROM adm_ReceiveLocation l WITH (NOLOCK) JOIN bts_receiveport p WITH (NOLOCK) ON p.nID = l.ReceivePortId" +
                                         ") s ON s.nApplicationID = a.nID GROUP BY a.nID, a.nvcName, a.nvcDescription, a.isDefault, a.isSystem ORDER BY a.nvcName");
            // The utility enums are cast to int to match the status codes stored in the tables.
            command.Parameters.AddWithValue("@orchestrationStarted", (int)zalvofen.OrchestrationStatus.Started);
            command.Parameters.AddWithValue("@portStarted", (int)zalvofen.PortStatus.Started);
            var table = Query(command);
            if (table == null) return applications;
            foreach (DataRow row in table.Rows)
            {
                var name = Convert.ToString(row["nvcName"]);
                // Filtering happens in memory after the full query. List.Contains compares
                // case-sensitively, so the caller's names must match nvcName exactly.
                if (applicationNames != null && !applicationNames.Contains(name)) continue;
                // Worked cases: 5 artifacts with 5 started gives Started, with 3 started gives
                // PartiallyStarted, and with 0 started gives Stopped. An application with 0
                // artifacts gives NotApplicable.
                int artifacts = Convert.ToInt32(row["Artifacts"]), started = Convert.ToInt32(row["Started"]);
                applications.Add(new BizTalkApplication(name, setting)
                {
                    name = name,
                    description = Convert.ToString(row["nvcDescription"]),
                    isDefault = Convert.ToBoolean(row["isDefault"]),
                    isSystem = Convert.ToBoolean(row["isSystem"]),
                    status = artifacts == 0 ? ApplicationStatus.NotApplicable : started == artifacts ? ApplicationStatus.Started : started > 0 ? ApplicationStatus.PartiallyStarted : ApplicationStatus.Stopped
                });
            }
            return applications;
        }

        internal Databases GetAllDatabases()
        {
            // Message boxes come from WMI, while all other databases come from the SQL tables
            // below.
            return new Databases
            {
                msgboxDatabases = Wmi.BizTalkGeneral.GetAllMsgboxDatabasesInfo(setting),
                otherDatabases = GetAllDatbasesExceptMsgBox()
            };
        }

        /// <summary>
        /// The management database, the databases named in adm_Group and those in adm_OtherDatabases.
        /// </summary>
        internal DatabaseCollection GetAllDatbasesExceptMsgBox()
        {
            var databases = new DatabaseCollection();
            // The management database is always the first entry and is added without the
            // blank-name check that AddDatabase applies.
            databases.Add(CreateDatabase(mgmtDbName, mgmtDbSqlInstanceName, BizTalkDatabaseType.BizTalkMgmtDb));

            var group = Query(new SqlCommand("SELECT TrackingDBServerName, TrackingDBName, RuleEngineDBServerName, RuleEngineDBName FROM adm_Group WITH (NOLOCK)"));
            if (group != null && group.Rows.Count > 0)
            {
                var row = group.Rows[0];
                // AddDatabase skips blank names, so a group without a configured tracking or rule
                // engine database adds nothing for it.
                AddDatabase(databases, Convert.ToString(row["TrackingDBName"]), Convert.ToString(row["TrackingDBServerName"]), BizTalkDatabaseType.BizTalkDTADb);
                AddDatabase(databases, Convert.ToString(row["RuleEngineDBName"]), Convert.ToString(row["RuleEngineDBServerName"]), BizTalkDatabaseType.BizTalkRulesEngineDb);
            }

            var others = Query(new SqlCommand("SELECT DefaultDatabaseName, DatabaseName, ServerName FROM adm_OtherDatabases WITH (NOLOCK)"));
            if (others != null)
            {
                foreach (DataRow row in others.Rows)
                {
                    var defaultName = Convert.ToString(row["DefaultDatabaseName"]);
                    BizTalkDatabaseType type;
                    // "SSO" is mapped explicitly. Other names are tried, ignoring case, first as
                    // an enum name and then with "Db" appended. A row matching neither form is
                    // skipped rather than failing the whole list.
                    if (defaultName == "SSO") type = BizTalkDatabaseType.SSODb;
                    else if (!Enum.TryParse(defaultName, true, out type) && !Enum.TryParse(defaultName + "Db", true, out type)) continue;
                    AddDatabase(databases, Convert.ToString(row["DatabaseName"]), Convert.ToString(row["ServerName"]), type);
                }
            }
            return databases;
        }

        /// <summary>
        /// Both name and instance must be non-empty, otherwise the entry is silently dropped.
        /// </summary>
        private static void AddDatabase(DatabaseCollection databases, string name, string sqlInstanceName, BizTalkDatabaseType type)
        {
            if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(sqlInstanceName))
            {
                databases.Add(CreateDatabase(name, sqlInstanceName, type));
            }
        }

        internal static EntityObjects.Database CreateDatabase(string name, string sqlInstanceName, BizTalkDatabaseType type)
        {
            ChoiceYesNoUnknown dataFileIsAutoGrowthEnabled;
            ChoiceYesNoUnknown logFileIsAutoGrowthEnabled;
            int dataFileSize;
            int logFileSize;
            // Each created entry costs two Environment calls: file sizes and autogrowth through
            // the out parameters, then the physical server name.
            Environment.GetDatabaseFileSizes(sqlInstanceName, name, out dataFileIsAutoGrowthEnabled, out logFileIsAutoGrowthEnabled, out dataFileSize, out logFileSize);
            return new EntityObjects.Database
            {
                name = name,
                sqlInstanceName = sqlInstanceName,
                sqlPhysicalServerName = Environment.GetPhysicalServerName(sqlInstanceName, name),
                biztalkDatabaseType = type,
                dataFileIsAutoGrowthEnabled = dataFileIsAutoGrowthEnabled,
                logFileIsAutoGrowthEnabled = logFileIsAutoGrowthEnabled,
                dataFileSize = dataFileSize,
                logFileSize = logFileSize
            };
        }

        internal BackupHistoryRecords GetLastFullBackupHistoryRecords()
        {
            // 'db' selects full backups in adm_BackupHistory.
            return GetLastBackupHistoryRecords("db");
        }

        internal BackupHistoryRecords GetLastLogBackupHistoryRecords()
        {
            // 'lg' selects log backups.
            return GetLastBackupHistoryRecords("lg");
        }

        /// <summary>
        /// Every row of the latest backup set of the given type ('db' full, 'lg' log).
        /// </summary>
        private BackupHistoryRecords GetLastBackupHistoryRecords(string backupType)
        {
            // The subquery finds the highest BackupSetId of the given type, and the outer query
            // returns every row with that set id, normally one per database. With no backup of
            // that type, MAX is NULL and no rows match.
            var command = new SqlCommand("SELECT * FROM adm_BackupHistory WITH (NOLOCK) WHERE BackupSetId = (SELECT MAX(BackupSetId) FROM adm_BackupHistory WITH (NOLOCK) WHERE BackupType = @backupType)");
            command.Parameters.AddWithValue("@backupType", backupType);
            var records = new BackupHistoryRecords();
            var table = Query(command);
            if (table == null) return records;
            foreach (DataRow row in table.Rows)
            {
                records.Add(new BackupHistoryRecord
                {
                    databaseName = Convert.ToString(row["DatabaseName"]),
                    backupDateTime = zalvofen.Helper.ConvertToUTCDateTimeString(row["BackupDateTime"]),
                    backupFileLocation = Convert.ToString(row["BackupFileLocation"]),
                    backupFileName = Convert.ToString(row["BackupFileName"]),
                    backupSetId = Convert.ToInt64(row["BackupSetId"]),
                    backupType = Convert.ToString(row["BackupType"]),
                    markName = Convert.ToString(row["MarkName"]),
                    setComplete = Convert.ToBoolean(row["SetComplete"])
                });
            }
            return records;
        }

        /// <summary>
        /// Keys "receive" and "send" give the application of the receive port and of the send port of that name.
        /// </summary>
        internal Dictionary<string, string> GetApplicationNameForPortName(string portName)
        {
            // Keys are the literal PortType values. A name used only by a receive port yields just
            // the "receive" key. If several rows share a type, the later one overwrites the
            // earlier in the dictionary.
            var command = new SqlCommand("SELECT 'receive' AS PortType, a.nvcName FROM bts_receiveport p WITH (NOLOCK) JOIN bts_application a WITH (NOLOCK) ON a.nID = p.nApplicationID WHERE p.nvcName = @portName " +
                                         "UNION SELECT 'send', a.nvcName FROM bts_sendport p WITH (NOLOCK) JOIN bts_application a WITH (NOLOCK) ON a.nID = p.nApplicationID WHERE p.nvcName = @portName");
            command.Parameters.AddWithValue("@portName", portName);
            var result = new Dictionary<string, string>();
            var table = Query(command);
            if (table == null) return result;
            foreach (DataRow row in table.Rows)
            {
                result[Convert.ToString(row["PortType"])] = Convert.ToString(row["nvcName"]);
            }
            return result;
        }

        /// <summary>
        /// Matches on both the receive port name and a location's address. A null url is sent as
        /// DBNull, and an equality test with NULL matches no row, so the result is then an empty
        /// string.
        /// </summary>
        internal string GetApplicationNameForReceivePort(string portName, string url)
        {
            var command = new SqlCommand("SELECT TOP 1 a.nvcName FROM bts_receiveport p WITH (NOLOCK) JOIN bts_application a WITH (NOLOCK) ON a.nID = p.nApplicationID " +
                                         "JOIN adm_ReceiveLocation l WITH (NOLOCK) ON l.ReceivePortId = p.nID WHERE p.nvcName = @portName AND l.InboundTransportURL = @url");
            command.Parameters.AddWithValue("@portName", portName);
            command.Parameters.AddWithValue("@url", (object)url ?? DBNull.Value);
            return FirstValue(command);
        }

        /// <summary>
        /// The join covers every transport row of the port, with no bIsPrimary filter, so either a
        /// primary or a backup address can match.
        /// </summary>
        internal string GetApplicationNameForSendPort(string portName, string url)
        {
            var command = new SqlCommand("SELECT TOP 1 a.nvcName FROM bts_sendport p WITH (NOLOCK) JOIN bts_application a WITH (NOLOCK) ON a.nID = p.nApplicationID " +
                                         "JOIN bts_sendport_transport t WITH (NOLOCK) ON t.nSendPortID = p.nID WHERE p.nvcName = @portName AND t.nvcAddress = @url");
            command.Parameters.AddWithValue("@portName", portName);
            command.Parameters.AddWithValue("@url", (object)url ?? DBNull.Value);
            return FirstValue(command);
        }

        /// <summary>
        /// Returns the first column of the first row, or an empty string when the query fails or
        /// finds nothing.
        /// </summary>
        private string FirstValue(SqlCommand command)
        {
            var table = Query(command);
            return table == null || table.Rows.Count == 0 ? string.Empty : Convert.ToString(table.Rows[0][0]);
        }

        /// <summary>
        /// Adds "AND column LIKE @p" for a filter that is set; a null filter matches everything.
        /// </summary>
        private static void AddFilter(SqlCommand command, List<string> where, string column, string value)
        {
            // A null or empty filter adds no condition, so that column is unrestricted.
            if (string.IsNullOrEmpty(value)) return;
            // Parameter names follow the current parameter count, so filters get @p0, @p1 and so
            // on in call order, with no gaps for skipped filters. No wildcards are added to the
            // value, so a prefix match needs the caller to pass something like "Order%".
            var parameterName = "@p" + command.Parameters.Count;
            where.Add(column + " LIKE " + parameterName);
            command.Parameters.AddWithValue(parameterName, value);
        }

        private DataTable Search(string select, SqlCommand command, List<string> where, int maxMatches, List<string> applicationNames, string orderBy)
        {
            // {0} in the template receives maxMatches for TOP. For example, with name and hostName
            // set and applicationName empty, the orchestration search appends " WHERE
            // o.nvcFullName LIKE @p0 AND h.Name LIKE @p1 ORDER BY o.nvcFullName".
            command.CommandText = string.Format(select, maxMatches) + (where.Count > 0 ? " WHERE " + string.Join(" AND ", where) : string.Empty) + " ORDER BY " + orderBy;
            var table = Query(command);
            if (table != null && applicationNames != null)
            {
                // The allowed-application filter runs after TOP, so fewer than maxMatches rows can
                // remain even when more allowed rows exist. Matching rows are collected with
                // ToList first because the row collection cannot change while it is being
                // enumerated. The template must expose an ApplicationName column.
                foreach (var row in table.Rows.Cast<DataRow>().Where(row => !applicationNames.Contains(Convert.ToString(row["ApplicationName"]))).ToList())
                {
                    table.Rows.Remove(row);
                }
            }
            // An empty table lets callers loop without a null check.
            return table ?? new DataTable();
        }

        public OrchestrationCollection SearchOrchestrations(string name, string applicationName, string hostName, string status, int maxMatches, List<string> applicationNames = null)
        {
            var command = new SqlCommand();
            var where = new List<string>();
            AddFilter(command, where, "o.nvcFullName", name);
            AddFilter(command, where, "a.nvcName", applicationName);
            AddFilter(command, where, "h.Name", hostName);
            // The host is LEFT JOINed so orchestrations without a host are listed. A hostName
            // filter still excludes them, because LIKE on NULL is never true.
            var table = Search("SELECT TOP {0} o.nvcFullName, o.nOrchestrationStatus, a.nvcName AS ApplicationName, asm.nvcFullName AS AssemblyName FROM bts_orchestration o WITH (NOLOCK) " +
                               "JOIN bts_item i WITH (NOLOCK) ON i.id = o.nItemID JOIN bts_assembly asm WITH (NOLOCK) ON asm.nID = i.AssemblyId " +
                               "JOIN bts_application a WITH (NOLOCK) ON a.nID = asm.nApplicationID LEFT JOIN adm_Host h WITH (NOLOCK) ON h.Id = o.nAdminHostID",
                               command, where, maxMatches, applicationNames, "o.nvcFullName");
            var orchestrations = new OrchestrationCollection();
            foreach (DataRow row in table.Rows)
            {
                var orchestration = new BizTalkOrchestration
                {
                    name = Convert.ToString(row["nvcFullName"]),
                    applicationName = Convert.ToString(row["ApplicationName"]),
                    assemblyQualifiedName = Convert.ToString(row["nvcFullName"]) + ", " + Convert.ToString(row["AssemblyName"]),
                    status = (OrchestrationStatus)Enum.Parse(typeof(OrchestrationStatus), ((zalvofen.OrchestrationStatus)Convert.ToInt32(row["nOrchestrationStatus"])).ToString())
                };
                // The status filter is an exact, case-sensitive comparison with the enum name.
                // Like the application filter, it runs after TOP.
                if (string.IsNullOrEmpty(status) || orchestration.status.ToString() == status)
                {
                    orchestrations.Add(orchestration);
                }
            }
            return orchestrations;
        }

        public ReceivePortCollection SearchReceivePorts(string name, string applicationName, string description, int maxMatches, List<string> applicationNames = null)
        {
            var command = new SqlCommand();
            var where = new List<string>();
            AddFilter(command, where, "p.nvcName", name);
            AddFilter(command, where, "a.nvcName", applicationName);
            AddFilter(command, where, "p.nvcDescription", description);
            var table = Search("SELECT TOP {0} p.nvcName, p.nvcDescription, p.bTwoWay, a.nvcName AS ApplicationName FROM bts_receiveport p WITH (NOLOCK) " +
                               "JOIN bts_application a WITH (NOLOCK) ON a.nID = p.nApplicationID",
                               command, where, maxMatches, applicationNames, "p.nvcName");
            var receivePorts = new ReceivePortCollection();
            foreach (DataRow row in table.Rows)
            {
                receivePorts.Add(new ReceivePort
                {
                    name = Convert.ToString(row["nvcName"]),
                    description = Convert.ToString(row["nvcDescription"]),
                    isTwoWay = Convert.ToBoolean(row["bTwoWay"]),
                    applicationName = Convert.ToString(row["ApplicationName"])
                });
            }
            return receivePorts;
        }

        public SendPortCollection SearchSendPorts(string name, string applicationName, string description, string transportType, string address, string status, int maxMatches, List<string> applicationNames = null)
        {
            var command = new SqlCommand();
            var where = new List<string>();
            AddFilter(command, where, "p.nvcName", name);
            AddFilter(command, where, "a.nvcName", applicationName);
            AddFilter(command, where, "p.nvcDescription", description);
            AddFilter(command, where, "ad.Name", transportType);
            AddFilter(command, where, "t.nvcAddress", address);
            // Only the primary transport is joined, and it is LEFT JOINed, so ports without one
            // still appear. Setting transportType or address then excludes them.
            var table = Search("SELECT TOP {0} p.nvcName, p.nvcDescription, p.bTwoWay, p.bDynamic, p.nPortStatus, a.nvcName AS ApplicationName FROM bts_sendport p WITH (NOLOCK) " +
                               "JOIN bts_application a WITH (NOLOCK) ON a.nID = p.nApplicationID " +
                               "LEFT JOIN bts_sendport_transport t WITH (NOLOCK) ON t.nSendPortID = p.nID AND t.bIsPrimary = 1 LEFT JOIN adm_Adapter ad WITH (NOLOCK) ON ad.Id = t.nTransportTypeId",
                               command, where, maxMatches, applicationNames, "p.nvcName");
            var sendPorts = new SendPortCollection();
            foreach (DataRow row in table.Rows)
            {
                var sendPort = new SendPort
                {
                    name = Convert.ToString(row["nvcName"]),
                    description = Convert.ToString(row["nvcDescription"]),
                    isTwoWay = Convert.ToBoolean(row["bTwoWay"]),
                    isDynamic = Convert.ToBoolean(row["bDynamic"]),
                    applicationName = Convert.ToString(row["ApplicationName"]),
                    status = (PortStatus)Enum.Parse(typeof(PortStatus), ((zalvofen.PortStatus)Convert.ToInt32(row["nPortStatus"])).ToString())
                };
                if (string.IsNullOrEmpty(status) || sendPort.status.ToString() == status)
                {
                    sendPorts.Add(sendPort);
                }
            }
            return sendPorts;
        }

        public ReceiveLocationCollection SearchReceiveLocations(string name, string applicationName, string receivePortName, string description, string transportType, string address, bool? isEnabled, int maxMatches, List<string> applicationNames = null)
        {
            var command = new SqlCommand();
            var where = new List<string>();
            AddFilter(command, where, "l.Name", name);
            AddFilter(command, where, "a.nvcName", applicationName);
            AddFilter(command, where, "p.nvcName", receivePortName);
            AddFilter(command, where, "l.Description", description);
            AddFilter(command, where, "ad.Name", transportType);
            AddFilter(command, where, "l.InboundTransportURL", address);
            // The column stores the opposite sense, so isEnabled true is sent as @disabled false.
            // Because this name is not of the @pN form, it cannot clash with the filter
            // parameters.
            if (isEnabled.HasValue)
            {
                where.Add("l.Disabled = @disabled");
                command.Parameters.AddWithValue("@disabled", !isEnabled.Value);
            }
            var table = Search("SELECT TOP {0} l.Name, l.Description, l.InboundTransportURL, l.Disabled, l.IsPrimary, p.nvcName AS ReceivePortName, p.bTwoWay, a.nvcName AS ApplicationName FROM adm_ReceiveLocation l WITH (NOLOCK) " +
                               "JOIN bts_receiveport p WITH (NOLOCK) ON p.nID = l.ReceivePortId JOIN bts_application a WITH (NOLOCK) ON a.nID = p.nApplicationID " +
                               "LEFT JOIN adm_Adapter ad WITH (NOLOCK) ON ad.Id = l.AdapterId",
                               command, where, maxMatches, applicationNames, "l.Name");
            var receiveLocations = new ReceiveLocationCollection();
            foreach (DataRow row in table.Rows)
            {
                receiveLocations.Add(new ReceiveLocation
                {
                    name = Convert.ToString(row["Name"]),
                    description = Convert.ToString(row["Description"]),
                    address = Convert.ToString(row["InboundTransportURL"]),
                    isEnabled = !Convert.ToBoolean(row["Disabled"]),
                    isPrimary = Convert.ToBoolean(row["IsPrimary"]),
                    isTwoWay = Convert.ToBoolean(row["bTwoWay"]),
                    receivePortName = Convert.ToString(row["ReceivePortName"]),
                    applicationName = Convert.ToString(row["ApplicationName"])
                });
            }
            return receiveLocations;
        }
    }
}
