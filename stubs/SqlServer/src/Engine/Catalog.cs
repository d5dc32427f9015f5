// Part of the stand-in for SQL Server (a host program with no build here): SQL Server's own catalog, served from what the
// stand-in holds: sys.database_files (the SQLite file and its WAL, with their sizes), sys.objects/columns/schemas,
// sys.dm_db_partition_stats (SQLite's dbstat), the open sessions, INFORMATION_SCHEMA, SERVERPROPERTY, and the system
// procedures the code calls (sp_executesql, sp_spaceused, ...). The stand-in keeps no users, roles or grants: a database
// has SQL Server's built-in principals only, so role members and permissions are empty.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SqlServer.Lite
{
    static class Catalog
    {
        public static string ServerName { get { return Environment.MachineName; } }

        /// <summary>The server the stand-in is: the version it announces at login (13.0.4001, SQL Server 2016 SP1), not
        /// clustered, taking SQL and integrated logins, named after this machine.</summary>
        public static object ServerProperty(string name)
        {
            switch ((name ?? "").ToLowerInvariant())
            {
                case "productversion": return "13.0.4001.0";
                case "productlevel": return "SP1";
                case "edition": return "Developer Edition (64-bit)";
                case "isclustered": case "isintegratedsecurityonly": return 0L;
                case "servername": case "computernamephysicalnetbios": return ServerName;
                default: return null;
            }
        }

        public static long Pages(string path) { return File.Exists(path) ? (new FileInfo(path).Length + 8191) / 8192 : 0; }

        /// <summary>The 8 KB pages of an SQLite file that hold data: the file less its free pages (header fields).</summary>
        public static long UsedPages(string path)
        {
            if (!File.Exists(path)) return 0;
            var h = new byte[40];
            using (var f = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)) f.Read(h, 0, 40);
            long pageSize = (h[16] << 8) | h[17];
            if (pageSize == 1) pageSize = 65536;
            long free = ((long)h[36] << 24) | ((long)h[37] << 16) | ((long)h[38] << 8) | h[39];
            return Math.Max(0, (new FileInfo(path).Length - free * pageSize + 8191) / 8192);
        }

        /// <summary>
        /// An object_id is this hash of the lowercased name plus 1000, kept within 30 bits: the
        /// same name always gives the same id, and a rename gives a new one, whereas SQL Server
        /// assigns ids at creation and keeps them across a rename.
        /// </summary>
        static long Hash(string s)
        {
            uint h = 2166136261;
            foreach (char c in s.ToLowerInvariant()) { h ^= c; h *= 16777619; }
            return 1000 + (h & 0x3FFFFFFF);
        }

        class Obj { public string Name, Schema, Type, Created; public long Id; }

        static List<Obj> Objects(Session s, string db)
        {
            string sc = Tr.Q(s.Attach(db) ?? "main");
            var list = new List<Obj>();
            string made = Types.DateToString(File.GetCreationTime(Engine.PathOf(Engine.Find(db) ?? db)));   // tables: the file's
            foreach (var r in s.Query("SELECT name, type FROM " + sc + ".sqlite_master WHERE type IN ('table','view') AND name NOT LIKE 'sqlite\\_%' ESCAPE '\\' AND substr(name, 1, 2) <> '__'", null, null, null, null, false).Rows)
                list.Add(Make((string)r[0], (string)r[1] == "table" ? "U" : "V", made));
            foreach (var r in s.Stored(db, "P")) list.Add(Make((string)r[0], "P", (string)r[2]));
            return list;
        }

        static Obj Make(string name, string type, string created)
        {
            int dot = name.IndexOf('.');
            return new Obj { Name = dot > 0 ? name.Substring(dot + 1) : name, Schema = dot > 0 ? name.Substring(0, dot) : "dbo", Type = type, Id = Hash(name), Created = created };
        }

        static List<string> Schemas(Session s, string db)
        {
            var names = new List<string> { "dbo", "guest", "INFORMATION_SCHEMA", "sys" };
            foreach (var n in Objects(s, db).Select(o => o.Schema).Concat(s.Stored(db, "SCHEMA").Select(r => (string)r[0])))
                if (!names.Contains(n, StringComparer.OrdinalIgnoreCase)) names.Add(n);
            return names;
        }

        /// <summary>The built-in principals of a database: name, principal_id, type, type_desc, default_schema_name.</summary>
        static readonly object[][] Principals = {
            new object[] { "public", 0L, "R", "DATABASE_ROLE", null }, new object[] { "dbo", 1L, "S", "SQL_USER", "dbo" },
            new object[] { "guest", 2L, "S", "SQL_USER", "guest" }, new object[] { "INFORMATION_SCHEMA", 3L, "S", "SQL_USER", null },
            new object[] { "sys", 4L, "S", "SQL_USER", null }, new object[] { "db_owner", 16384L, "R", "DATABASE_ROLE", null },
            new object[] { "db_datareader", 16390L, "R", "DATABASE_ROLE", null }, new object[] { "db_datawriter", 16391L, "R", "DATABASE_ROLE", null } };

        static readonly Dictionary<string, string> Columns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["sys.database_files"] = "file_id int, file_guid uniqueidentifier, type tinyint, type_desc nvarchar(60), data_space_id int, name nvarchar(128), physical_name nvarchar(260), state tinyint, state_desc nvarchar(60), size int, max_size int, growth int, is_media_read_only bit, is_read_only bit, is_sparse bit, is_percent_growth bit",
            ["sys.filegroups"] = "name nvarchar(128), data_space_id int, type char(2), type_desc nvarchar(60), is_default bit, is_system bit, filegroup_guid uniqueidentifier, log_filegroup_id int, is_read_only bit",
            ["sys.schemas"] = "name nvarchar(128), schema_id int, principal_id int",
            ["sys.objects"] = "name nvarchar(128), object_id int, principal_id int, schema_id int, parent_object_id int, type char(2), type_desc nvarchar(60), create_date datetime, modify_date datetime, is_ms_shipped bit, is_published bit, is_schema_published bit",
            ["sys.columns"] = "object_id int, name nvarchar(128), column_id int, system_type_id tinyint, user_type_id int, max_length smallint, precision tinyint, scale tinyint, collation_name nvarchar(128), is_nullable bit, is_identity bit, is_computed bit",
            ["sys.dm_db_partition_stats"] = "partition_id bigint, object_id int, index_id int, partition_number int, in_row_data_page_count bigint, in_row_used_page_count bigint, in_row_reserved_page_count bigint, lob_used_page_count bigint, lob_reserved_page_count bigint, row_overflow_used_page_count bigint, row_overflow_reserved_page_count bigint, used_page_count bigint, reserved_page_count bigint, row_count bigint",
            ["sys.database_principals"] = "name nvarchar(128), principal_id int, type char(1), type_desc nvarchar(60), default_schema_name nvarchar(128), create_date datetime, modify_date datetime, owning_principal_id int, is_fixed_role bit",
            ["sys.database_role_members"] = "role_principal_id int, member_principal_id int",
            ["sys.database_permissions"] = "class tinyint, class_desc nvarchar(60), major_id int, minor_id int, grantee_principal_id int, grantor_principal_id int, type char(4), permission_name nvarchar(128), state char(1), state_desc nvarchar(60)",
            ["sys.dm_exec_sessions"] = "session_id smallint, login_time datetime, host_name nvarchar(128), program_name nvarchar(128), host_process_id int, client_interface_name nvarchar(32), login_name nvarchar(128), nt_user_name nvarchar(128), status nvarchar(30), database_id smallint, is_user_process bit, last_request_start_time datetime",
            ["INFORMATION_SCHEMA.TABLES"] = "TABLE_CATALOG nvarchar(128), TABLE_SCHEMA nvarchar(128), TABLE_NAME nvarchar(128), TABLE_TYPE varchar(10)",
            ["INFORMATION_SCHEMA.COLUMNS"] = "TABLE_CATALOG nvarchar(128), TABLE_SCHEMA nvarchar(128), TABLE_NAME nvarchar(128), COLUMN_NAME nvarchar(128), ORDINAL_POSITION int, COLUMN_DEFAULT nvarchar(4000), IS_NULLABLE varchar(3), DATA_TYPE nvarchar(128), CHARACTER_MAXIMUM_LENGTH int, CHARACTER_OCTET_LENGTH int, NUMERIC_PRECISION tinyint, NUMERIC_SCALE int, DATETIME_PRECISION smallint, COLLATION_NAME nvarchar(128)",
        };

        /// <summary>Fills a temp table with a catalog view's rows for the database and gives its name.</summary>
        public static string Materialize(Session s, string db, string schema, string view)
        {
            string key = schema + "." + view;
            // sys.all_objects gives the same rows as sys.objects, so none of SQL Server's system
            // objects appear in it.
            string basis = key.Equals("sys.all_objects", StringComparison.OrdinalIgnoreCase) ? "sys.objects" : key;
            string cols;
            if (!Columns.TryGetValue(basis, out cols)) throw new SqlError(208, "Invalid object name '" + key + "'.");
            db = Engine.Find(db) ?? throw new SqlError(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
            string name = key.ToLowerInvariant() + "@" + db;
            var rows = Rows(s, db, basis.ToLowerInvariant());
            string q = Tr.Q(name);
            s.NonQuery("DROP TABLE IF EXISTS temp." + q, null);
            s.NonQuery("CREATE TEMP TABLE " + q + " (" + string.Join(", ", cols.Split(',').Select(c => c.Trim()).Select(c => Tr.Q(c.Substring(0, c.IndexOf(' '))) + c.Substring(c.IndexOf(' ')) + (c.Contains("char") ? " COLLATE NOCASE" : ""))) + ")", null);
            int n = cols.Split(',').Length;
            string ins = "INSERT INTO temp." + q + " VALUES (" + string.Join(", ", Enumerable.Range(0, n).Select(k => "@__v" + k)) + ")";
            foreach (var r in rows) s.NonQuery(ins, null, r.Select(Types.ToStorage).ToArray());
            s.SchemaChanged();
            return name;
        }

        /// <summary>A database's file: its SQLite file (ROWS), or its write-ahead log (LOG).</summary>
        static object[] FileRow(string db, bool log)
        {
            string path = Engine.PathOf(db) + (log ? "-wal" : "");
            long size = Math.Max(Pages(path), log ? 64 : 1);
            return new object[] { log ? 2 : 1, null, log ? 1 : 0, log ? "LOG" : "ROWS", log ? 0 : 1, log ? db + "_log" : db, path, 0, "ONLINE", size, log ? 268435456 : -1, 8192, false, false, false, false };
        }

        static List<object[]> Rows(Session s, string db, string view)
        {
            var rows = new List<object[]>();
            switch (view)
            {
                case "sys.database_files":
                    rows.Add(FileRow(db, false));
                    rows.Add(FileRow(db, true));
                    break;
                case "sys.filegroups":
                    rows.Add(new object[] { "PRIMARY", 1, "FG", "ROWS_FILEGROUP", true, false, null, null, false });
                    break;
                // A schema's id is its place in the list, so dbo, guest, INFORMATION_SCHEMA and
                // sys are 1 to 4 and others follow; the role-named schemas such as db_owner that
                // SQL Server has are absent, and principal 1 owns every schema.
                case "sys.schemas":
                    {
                        var names = Schemas(s, db);
                        for (int k = 0; k < names.Count; k++) rows.Add(new object[] { names[k], k + 1, 1 });
                        break;
                    }
                case "sys.objects":
                    {
                        var schemas = Schemas(s, db);
                        foreach (var o in Objects(s, db))
                            rows.Add(new object[] { o.Name, o.Id, null, schemas.FindIndex(x => x.Equals(o.Schema, StringComparison.OrdinalIgnoreCase)) + 1, 0, o.Type,
                                o.Type == "U" ? "USER_TABLE" : o.Type == "V" ? "VIEW" : "SQL_STORED_PROCEDURE", o.Created, o.Created, false, false, false });
                        break;
                    }
                case "sys.columns":
                case "information_schema.columns":
                    {
                        string sc = s.Attach(db) ?? "main";
                        foreach (var o in Objects(s, db).Where(o => o.Type != "P"))
                        {
                            string table = o.Schema == "dbo" ? o.Name : o.Schema + "." + o.Name;
                            int k = 0;
                            foreach (var c in s.TableInfo(sc, table))
                            {
                                k++;
                                var t = c.Type ?? Types.Of(SqlType.NVarChar, -1);
                                string tn = c.Identity ? "int" : t.Type.ToString().ToLowerInvariant();
                                int len = t.Length < 0 ? -1 : t.Length * (t.Type == SqlType.NChar || t.Type == SqlType.NVarChar ? 2 : 1);
                                // For INFORMATION_SCHEMA.COLUMNS, DATETIME_PRECISION is 3 for
                                // every date and time type, where SQL Server gives 0 for date and
                                // 7 for datetime2 by default.
                                if (view == "sys.columns")
                                    rows.Add(new object[] { o.Id, c.Name, k, TypeId(tn), TypeId(tn), len == 0 ? Size(t.Type) : len, t.Precision, t.Scale,
                                        Types.IsString(t) ? "SQL_Latin1_General_CP1_CI_AS" : null, !c.NotNull && c.Pk == 0, c.Identity, false });
                                else
                                    rows.Add(new object[] { db, o.Schema, o.Name, c.Name, k, c.Default, c.NotNull || c.Pk > 0 ? "NO" : "YES", tn,
                                        Types.IsString(t) ? (object)t.Length : null, Types.IsString(t) ? (object)(len) : null, Types.IsNumeric(t) ? (object)(t.Precision == 0 ? 10 : t.Precision) : null,
                                        Types.IsNumeric(t) ? (object)t.Scale : null, Types.IsDate(t) ? (object)3 : null, Types.IsString(t) ? "SQL_Latin1_General_CP1_CI_AS" : null });
                            }
                        }
                        break;
                    }
                case "information_schema.tables":
                    foreach (var o in Objects(s, db).Where(o => o.Type != "P")) rows.Add(new object[] { db, o.Schema, o.Name, o.Type == "U" ? "BASE TABLE" : "VIEW" });
                    break;
                case "sys.dm_db_partition_stats":
                    {
                        string sc = s.Attach(db) ?? "main";
                        var pages = s.Query("SELECT s.name, m.tbl_name, m.type, sum(s.pgsize) FROM dbstat(" + Tr.Lit(sc) + ") s JOIN " + Tr.Q(sc) + ".sqlite_master m ON m.name = s.name GROUP BY s.name", null, null, null, null, false).Rows;
                        foreach (var o in Objects(s, db).Where(o => o.Type == "U"))
                        {
                            string table = o.Schema == "dbo" ? o.Name : o.Schema + "." + o.Name;
                            long count = Convert.ToInt64(s.Query("SELECT count(*) FROM " + Tr.Q(sc) + "." + Tr.Q(table), null, null, null, null, false).Rows[0][0]);
                            int index = 0;
                            foreach (var p in pages.Where(p => table.Equals((string)p[1], StringComparison.OrdinalIgnoreCase)).OrderBy(p => (string)p[2] == "table" ? 0 : 1))
                            {
                                long pg = (Convert.ToInt64(p[3]) + 8191) / 8192;
                                int id = index == 0 ? 0 : index + 1;
                                // Each b-tree becomes one partition whose in-row, used and
                                // reserved counts are all its dbstat bytes rounded up to 8 KB
                                // pages, e.g. 12,288 bytes gives (12288 + 8191) / 8192 = 2, so
                                // reserved never exceeds used as it can in SQL Server.
                                rows.Add(new object[] { o.Id * 100 + id, o.Id, id, 1, pg, pg, pg, 0, 0, 0, 0, pg, pg, count });
                                index++;
                            }
                        }
                        break;
                    }
                // Of the fixed database roles only db_owner, db_datareader and db_datawriter are
                // listed, while SQL Server also has db_accessadmin, db_ddladmin and others; every
                // principal's dates are the database file's creation time.
                case "sys.database_principals":
                    var created = File.GetCreationTime(Engine.PathOf(db));
                    foreach (var p in Principals) rows.Add(new object[] { p[0], p[1], p[2], p[3], p[4], created, created, (string)p[2] == "R" ? (object)1L : null, (long)p[1] >= 16384 });
                    break;
                case "sys.dm_exec_sessions":
                    // Every session shows this machine as host_name, an empty program_name and no
                    // host_process_id, whatever client opened it, and counts as a user process.
                    foreach (var x in Engine.Sessions())
                        rows.Add(new object[] { x.Spid, x.LoginTime, Environment.MachineName, "", null, "ODS", x.Login, x.Login, x == s ? "running" : "sleeping", Engine.DatabaseId(x.CtxDb), true, x.LoginTime });
                    break;
            }
            return rows;
        }

        /// <summary>
        /// decimal always gets 16 and date, time and datetimeoffset 8, whereas SQL Server's
        /// max_length is 5 to 17 for decimal by precision, 3 for date, 5 for time(7) and 10 for
        /// datetimeoffset(7).
        /// </summary>
        static int Size(SqlType t)
        {
            switch (t)
            {
                case SqlType.Bit: case SqlType.TinyInt: return 1;
                case SqlType.SmallInt: return 2;
                case SqlType.Int: case SqlType.Real: case SqlType.SmallDateTime: return 4;
                case SqlType.UniqueIdentifier: case SqlType.Decimal: return 16;
                default: return 8;
            }
        }

        static int TypeId(string t)
        {
            switch (t)
            {
                case "bit": return 104; case "tinyint": return 48; case "smallint": return 52; case "int": return 56; case "bigint": return 127;
                case "decimal": return 106; case "money": return 60; case "float": return 62; case "real": return 59; case "datetime": return 61;
                case "smalldatetime": return 58; case "date": return 40; case "time": return 41; case "datetime2": return 42; case "datetimeoffset": return 43;
                case "uniqueidentifier": return 36; case "char": return 175; case "varchar": return 167; case "nchar": return 239; case "nvarchar": return 231;
                case "text": return 35; case "ntext": return 99; case "binary": return 173; case "varbinary": return 165; case "image": return 34; case "xml": return 241;
                default: return 231;
            }
        }

        /// <summary>OBJECT_ID('[schema.]name'): a table, view or procedure of the database, or a #temp table.</summary>
        public static object ObjectId(Session s, string db, string text)
        {
            var parts = new Tr(Lexer.Scan(text), 0, null, null).Parts();
            string obj = parts[parts.Count - 1], schema = parts.Count > 1 ? parts[parts.Count - 2] : null;
            if (parts.Count > 2 && parts[parts.Count - 3] != null) db = parts[parts.Count - 3];
            if (obj.StartsWith("#"))
                return s.Query("SELECT 1 FROM temp.sqlite_master WHERE name = @__v0", null, new object[] { obj }, null, null, false).Rows.Count > 0 ? (object)Hash("#" + obj) : null;
            if (Engine.Find(db) == null) return null;
            var o = Objects(s, db).FirstOrDefault(x => x.Name.Equals(obj, StringComparison.OrdinalIgnoreCase) && (schema == null || x.Schema.Equals(schema, StringComparison.OrdinalIgnoreCase)));
            return o == null ? null : (object)o.Id;
        }

        static string Arg(List<ArgValue> args, int k, string name)
        {
            var a = args.FirstOrDefault(x => name.Equals(x.Name, StringComparison.OrdinalIgnoreCase)) ?? (k < args.Count && args[k].Name == null ? args[k] : null);
            return a == null ? null : Types.StorageString(a.Value);
        }

        static string Kb(long kb) { return kb + " KB"; }

        /// <summary>The system procedures the engine runs itself; null when the name is none of them.</summary>
        public static int? SystemProcedure(Session s, string name, List<ArgValue> args, string db)
        {
            switch (name.ToLowerInvariant())
            {
                case "sp_executesql":
                    {
                        string stmt = Arg(args, 0, "@stmt") ?? Arg(args, 0, "@statement");
                        if (stmt == null) throw new SqlError(201, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.");
                        string decl = Arg(args, 1, "@params");
                        var decls = new List<Decl>();
                        if (!string.IsNullOrWhiteSpace(decl))
                        {
                            var p = Parser.Procedure("CREATE PROCEDURE p " + decl + " AS RETURN");
                            decls = p.Params;
                        }
                        var rest = args.Where((a, k) => !(a.Name == null ? k < 2 : a.Name.Equals("@stmt", StringComparison.OrdinalIgnoreCase) || a.Name.Equals("@statement", StringComparison.OrdinalIgnoreCase) || a.Name.Equals("@params", StringComparison.OrdinalIgnoreCase))).ToList();
                        s.RunNested(stmt, db, decls, rest);
                        return 0;
                    }
                case "sp_tablecollations_100":   // SqlBulkCopy asks it before a bulk load
                    {
                        string obj = Arg(args, 0, "@object");
                        var t = Lexer.Scan(obj ?? "");
                        var tr = new Tr(t, 0, s, new Frame { T = t, Db = db });
                        Src src;
                        tr.BulkTarget(out src);
                        var rs = new ResultSet();
                        rs.Columns.Add(new Column { Name = "colid", Type = SqlType.SmallInt });
                        rs.Columns.Add(new Column { Name = "name", Type = SqlType.NVarChar, Length = 128 });
                        rs.Columns.Add(new Column { Name = "tds_collation_100", Type = SqlType.Binary, Length = 5 });
                        rs.Columns.Add(new Column { Name = "collation_100", Type = SqlType.NVarChar, Length = 128 });
                        short k = 0;
                        // Both collation columns are NULL for every column, string or not, where
                        // SQL Server gives string columns their collation.
                        foreach (var c in s.TableInfo(src.Db, src.Table)) rs.Rows.Add(new object[] { ++k, c.Name, DBNull.Value, DBNull.Value });
                        s.Out.Add(rs);
                        return 0;
                    }
                case "sp_spaceused":
                    {
                        // data is what the tables' b-trees hold and index_size their indexes' (SQLite's dbstat); for the
                        // database, reserved is the file's pages in use and unused the part of them no table or index holds.
                        string obj = Arg(args, 0, "@objname");
                        var rs = new ResultSet();
                        if (obj != null)
                        {
                            long id = Convert.ToInt64(ObjectId(s, db, obj) ?? throw new SqlError(15009, "The object '" + obj + "' does not exist in database '" + db + "' or is invalid for this operation."));
                            var mine = Rows(s, db, "sys.dm_db_partition_stats").Where(r => Convert.ToInt64(r[1]) == id).ToList();
                            long data = mine.Where(r => Convert.ToInt64(r[2]) < 2).Sum(r => Convert.ToInt64(r[11])), all = mine.Sum(r => Convert.ToInt64(r[11]));
                            foreach (var c in new[] { "name", "rows", "reserved", "data", "index_size", "unused" }) rs.Columns.Add(new Column { Name = c, Type = SqlType.NVarChar, Length = 128 });
                            var on = Lexer.Scan(obj).Where(x => x.IsName).Select(x => x.S).LastOrDefault() ?? obj;
                            // For an object, reserved is the pages in use and unused is always 0
                            // KB, while SQL Server reports the reserved space beyond what is used.
                            rs.Rows.Add(new object[] { on, mine.Select(r => Convert.ToInt64(r[13])).FirstOrDefault().ToString().PadLeft(11), Kb(all * 8), Kb(data * 8), Kb((all - data) * 8), "0 KB" });
                            s.Out.Add(rs);
                            return 0;
                        }
                        string path = Engine.PathOf(db), sc = s.Attach(db) ?? "main";
                        long pages = Pages(path), used = UsedPages(path);
                        var inv = System.Globalization.CultureInfo.InvariantCulture;
                        foreach (var c in new[] { "database_name", "database_size", "unallocated space" }) rs.Columns.Add(new Column { Name = c, Type = SqlType.NVarChar, Length = 128 });
                        rs.Rows.Add(new object[] { db, ((pages + Pages(path + "-wal")) * 8 / 1024.0).ToString("0.00", inv) + " MB", ((pages - used) * 8 / 1024.0).ToString("0.00", inv) + " MB" });
                        s.Out.Add(rs);
                        var kb = s.Query("SELECT total(CASE WHEN m.type = 'table' THEN s.pgsize END) / 1024, total(CASE WHEN m.type = 'index' THEN s.pgsize END) / 1024 FROM dbstat(" + Tr.Lit(sc) + ") s JOIN " + Tr.Q(sc) + ".sqlite_master m ON m.name = s.name", null, null, null, null, false).Rows[0];
                        long dataKb = (long)Convert.ToDouble(kb[0]), indexKb = (long)Convert.ToDouble(kb[1]);
                        rs = new ResultSet();
                        foreach (var c in new[] { "reserved", "data", "index_size", "unused" }) rs.Columns.Add(new Column { Name = c, Type = SqlType.VarChar, Length = 18 });
                        rs.Rows.Add(new object[] { Kb(used * 8), Kb(dataKb), Kb(indexKb), Kb(Math.Max(0, used * 8 - dataKb - indexKb)) });
                        s.Out.Add(rs);
                        return 0;
                    }
                case "sp_msforeachtable":
                    {
                        // Only @command1 and @replacechar are read; SQL Server's procedure also
                        // takes @command2, @command3, @whereand, @precommand and @postcommand.
                        string cmd = Arg(args, 0, "@command1");
                        string rep = Arg(args, 1, "@replacechar") ?? "?";
                        foreach (var o in Objects(s, db).Where(o => o.Type == "U"))
                        {
                            string q = Tr.Lit("[" + o.Schema + "].[" + o.Name + "]");
                            s.RunNested(cmd.Replace("[" + rep + "]", q).Replace("'" + rep + "'", q).Replace(rep, q), db, null, null);
                        }
                        return 0;
                    }
            }
            return null;
        }
    }
}
