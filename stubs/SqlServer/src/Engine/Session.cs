// Part of the stand-in for SQL Server (a host program with no build here): one connection's session. It keeps an SQLite
// connection to the login's database (WAL, busy timeout), ATTACHes the other databases a query names, runs batches and
// procedure calls through the interpreter, and reads results into the column types the client expects.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Mono.Data.Sqlite;

namespace SqlServer.Lite
{
    class ColInfo { public string Name; public Column Type; public bool NotNull, Identity; public int Pk; public string Default; }

    partial class Session : ISession
    {
        internal SqliteConnection Conn;
        internal readonly string MainDb, Login;
        internal string CtxDb;
        internal readonly int Spid;
        internal readonly DateTime LoginTime = DateTime.Now;
        internal long RowCount;
        internal int TranCount;
        internal bool NoCount, FmtOnly;
        internal List<Result> Out = new List<Result>();
        volatile bool cancelled;
        volatile SqliteCommand current;
        readonly List<string> attached = new List<string>();
        readonly Dictionary<string, List<ColInfo>> infos = new Dictionary<string, List<ColInfo>>(StringComparer.OrdinalIgnoreCase);
        int seenVersion;
        static int schemaVersion;
        static int nextSpid = 50;

        internal Session(string db, string login)
        {
            MainDb = CtxDb = db;
            Login = login ?? "";
            Spid = System.Threading.Interlocked.Increment(ref nextSpid);
            Conn = new SqliteConnection("Data Source=" + Engine.PathOf(db) + ";Version=3;Journal Mode=WAL;Default Timeout=60");
            Conn.Open();
            // A statement blocked by another connection's lock waits about 30 seconds and then
            // fails, whereas SQL Server by default waits with no limit.
            foreach (var p in new[] { "PRAGMA busy_timeout=30000", "PRAGMA synchronous=NORMAL" })
                using (var c = new SqliteCommand(p, Conn)) c.ExecuteNonQuery();
        }

        public string Database { get { return CtxDb; } }
        public bool InTransaction { get { return TranCount > 0; } }

        public BatchResult ExecuteBatch(string sql, IList<Parameter> parameters)
        {
            var r = Begin();
            Frame f = null;
            try
            {
                var t = Lexer.Scan(sql);
                var stmts = new Parser(t).Batch();
                f = new Frame { T = t, Db = CtxDb };
                if (parameters != null)
                    foreach (var p in parameters)
                        f.Vars["@" + p.Name.Trim().TrimStart('@')] = new Var { Type = p, Value = Types.ToStorage(p.Value) };
                RunList(stmts, f);
                if (parameters != null)
                    foreach (var p in parameters.Where(p => p.IsOutput))
                        r.OutputParameters.Add(OutParam(p, f.Vars["@" + p.Name.Trim().TrimStart('@')].Value));
            }
            catch (SqlError e) { Report(e); }
            catch (Cancelled) { }
            catch (Exception e) { Report(new SqlError(40000, "The SQL Server stand-in failed: " + e.Message)); }
            finally { if (f != null) DropFrame(f); End(); }
            return r;
        }

        public BatchResult ExecuteProcedure(string name, IList<Parameter> parameters)
        {
            var r = Begin();
            try
            {
                var parts = new Tr(Lexer.Scan(name), 0, null, null).Parts();
                var args = (parameters ?? new List<Parameter>()).Select(p => new ArgValue { Name = string.IsNullOrEmpty(p.Name) ? null : p.Name.Trim(), Value = Types.ToStorage(p.Value), Type = p, Output = p.IsOutput }).ToList();
                r.ReturnStatus = Call(parts, args, CtxDb);
                if (parameters != null)
                    for (int k = 0; k < parameters.Count; k++)
                        if (parameters[k].IsOutput) r.OutputParameters.Add(OutParam(parameters[k], args[k].Value));
            }
            catch (SqlError e) { Report(e); if (r.ReturnStatus == null) r.ReturnStatus = 0; }
            catch (Cancelled) { }
            catch (Exception e) { Report(new SqlError(40000, "The SQL Server stand-in failed: " + e.Message)); }
            finally { End(); }
            return r;
        }

        BatchResult Begin()
        {
            cancelled = false;
            var r = new BatchResult();
            Out = r.Results;
            return r;
        }

        void End() { Out = new List<Result>(); }

        static Parameter OutParam(Parameter p, object value)
        {
            return new Parameter { Name = p.Name, Type = p.Type, Length = p.Length, Precision = p.Precision, Scale = p.Scale, IsOutput = true, Value = Types.ToClr(value, p) };
        }

        public void BeginTransaction() { Tran("BEGIN"); }
        public void CommitTransaction() { Tran("COMMIT"); }
        public void RollbackTransaction() { Tran("ROLLBACK"); }

        public void BulkInsert(string table, IList<Column> columns, IList<object[]> rows)
        {
            var t = Lexer.Scan(table);
            Src src;
            string name = new Tr(t, 0, this, new Frame { T = t, Db = CtxDb }).BulkTarget(out src);
            var info = TableInfo(src.Db, src.Table);
            var types = columns.Select(c => info.FirstOrDefault(i => i.Name.Equals(c.Name, StringComparison.OrdinalIgnoreCase))?.Type).ToList();
            bool own = TranCount == 0;
            if (own) NonQuery("BEGIN IMMEDIATE", null);
            try
            {
                InsertRows("INSERT INTO " + name + " (" + string.Join(", ", columns.Select(c => Tr.Q(c.Name))) + ")", types, rows);
                if (own) NonQuery("COMMIT", null);
            }
            catch { if (own) TryNonQuery("ROLLBACK"); throw; }
            RowCount = rows.Count;
        }

        /// <summary>Rows of a bulk load or of INSERT ... EXEC after head "INSERT INTO t (cols)", each value converted to its
        /// column's type where types gives it.</summary>
        internal int InsertRows(string head, List<Column> types, IList<object[]> rows)
        {
            foreach (var row in rows)
                NonQuery(head + " VALUES (" + string.Join(", ", row.Select((v, k) => "@__v" + k)) + ")", null,
                    row.Select((v, k) => types != null && types[k] != null ? Types.Convert2(Types.ToStorage(v), types[k], 0, v is DateTime) : Types.ToStorage(v)).ToArray());
            return rows.Count;
        }

        static readonly System.Reflection.FieldInfo Native = typeof(SqliteConnection).GetField("_sql", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

        /// <summary>Stops the running statement (sqlite3_interrupt on the connection) and the batch.</summary>
        public void Cancel()
        {
            cancelled = true;
            var sql = Conn == null ? null : Native.GetValue(Conn);
            if (sql != null && current != null)
                try { sql.GetType().GetMethod("Cancel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).Invoke(sql, null); }
                catch (Exception) { }
        }

        public void Dispose()
        {
            Engine.Closed(this);
            if (Conn != null) { Conn.Dispose(); Conn = null; }
        }

        // ---------------------------------------------------------------- running SQLite statements

        internal static string ParamName(string var)
        {
            var sb = new System.Text.StringBuilder("@v_");
            foreach (char c in var.Substring(1).ToLowerInvariant()) sb.Append(char.IsLetterOrDigit(c) && c < 128 ? c : '_');
            return sb.ToString();
        }

        SqliteCommand Command(string text, Frame f, object[] values, HashSet<string> pars)
        {
            var cmd = new SqliteCommand(text, Conn) { CommandTimeout = 60 };
            if (pars != null && f != null)
                foreach (var p in pars)
                {
                    var v = f.Get(p);
                    cmd.Parameters.Add(new SqliteParameter(ParamName(p), v.Value ?? DBNull.Value));
                }
            if (values != null)
                for (int k = 0; k < values.Length; k++) cmd.Parameters.Add(new SqliteParameter("@__v" + k, values[k] ?? DBNull.Value));
            return cmd;
        }

        internal SqlError Map(Exception ex)
        {
            var p = Fn.Pending;
            Fn.Pending = null;
            if (p != null) return p;
            if (cancelled) throw new Cancelled();
            string m = ex.Message;
            int nl = m.LastIndexOf('\n');
            if (nl >= 0) m = m.Substring(nl + 1);
            Func<string, string> after = pre => m.Substring(pre.Length).Trim();
            if (m.StartsWith("no such table: ")) return new SqlError(208, "Invalid object name '" + after("no such table: ").Replace("main.", "") + "'.");
            if (m.StartsWith("no such column: ")) return new SqlError(207, "Invalid column name '" + after("no such column: ") + "'.");
            if (m.StartsWith("ambiguous column name: ")) return new SqlError(209, "Ambiguous column name '" + after("ambiguous column name: ") + "'.");
            if (m.StartsWith("UNIQUE constraint failed: "))
            {
                string c = after("UNIQUE constraint failed: ");
                string t = c.Split('.')[0];
                // Every UNIQUE failure, from a primary key or from any other unique index or
                // constraint, becomes error 2627 on a key named PK_ plus the table, showing the
                // failed column names; SQL Server gives the duplicate values, names the real
                // constraint and reports unique index violations as 2601.
                return new SqlError(2627, "Violation of PRIMARY KEY constraint 'PK_" + t + "'. Cannot insert duplicate key in object 'dbo." + t + "'. The duplicate key value is (" + c + ").", 14);
            }
            if (m.StartsWith("NOT NULL constraint failed: "))
            {
                var c = after("NOT NULL constraint failed: ").Split('.');
                // The schema is always given as dbo and the database as the session's current one,
                // whatever table the insert named, unlike SQL Server, which names the table's own
                // database and schema.
                return new SqlError(515, "Cannot insert the value NULL into column '" + c[c.Length - 1] + "', table '" + CtxDb + ".dbo." + c[0] + "'; column does not allow nulls. INSERT fails.");
            }
            if (m.Contains("already exists")) return new SqlError(2714, "There is already an object named '" + m.Split(' ').Skip(1).FirstOrDefault()?.Trim('"') + "' in the database.");
            if (m.StartsWith("no such view")) return new SqlError(3701, "Cannot drop the object '" + m.Substring(m.IndexOf(':') + 1).Trim() + "', because it does not exist or you do not have permission.");
            if (m.Contains("syntax error")) return new SqlError(102, "Incorrect syntax (" + m + ").");
            // Any SQLite locked or busy error becomes 1222, which SQL Server raises only once a
            // LOCK_TIMEOUT has been set.
            if (m.Contains("database is locked") || m.Contains("database table is locked")) return new SqlError(1222, "Lock request time out period exceeded.");
            if (m.Contains("interrupted")) throw new Cancelled();
            return new SqlError(40000, m);
        }

        /// <summary>Runs a statement that gives no rows (or whose rows are not wanted); returns the rows it changed.</summary>
        internal int NonQuery(string text, Frame f, object[] values = null, HashSet<string> pars = null)
        {
            using (var cmd = Command(text, f, values, pars))
            {
                current = cmd;
                Fn.Pending = null;
                try { return cmd.ExecuteNonQuery(); }
                catch (SqliteException e) { throw Map(e); }
                finally { current = null; }
            }
        }

        internal void TryNonQuery(string text) { try { NonQuery(text, null); } catch (SqlError) { } }

        internal object Scalar(Sql q, Frame f)
        {
            var rs = Query(q.Text, f, null, q.Params, null, false);
            return rs.Rows.Count == 0 ? null : rs.Rows[0][0];
        }

        static object Read(SqliteDataReader r, int i)
        {
            if (r.IsDBNull(i)) return null;
            try { return r.GetValue(i); }
            catch (Exception)
            {
                try { return r.GetString(i); }
                catch (Exception) { try { return r.GetDouble(i); } catch (Exception) { return null; } }
            }
        }

        /// <summary>A query's rows. With clr, the values are the .NET types of the columns' types; else stored forms.</summary>
        internal ResultSet Query(string text, Frame f, object[] values, HashSet<string> pars, List<Column> types, bool clr)
        {
            using (var cmd = Command(text, f, values, pars))
            {
                current = cmd;
                Fn.Pending = null;
                var rs = new ResultSet();
                try
                {
                    using (var r = cmd.ExecuteReader())
                    {
                        int n = r.FieldCount;
                        while (r.Read())
                        {
                            var row = new object[n];
                            for (int i = 0; i < n; i++) row[i] = Read(r, i);
                            rs.Rows.Add(row);
                            if (cancelled) throw new Cancelled();
                        }
                        if (Fn.Pending != null) throw Map(null);
                        for (int i = 0; i < n; i++)
                        {
                            Column t = types != null && i < types.Count ? types[i] : null;
                            if (t == null) t = Types.Parse(r.GetDataTypeName(i));
                            // With no declared type, the column's type comes from its first
                            // non-null value, and is int when every value is null, whereas SQL
                            // Server types a result column from its expression even when no rows
                            // come back.
                            if (t == null) { var v = rs.Rows.Select(x => x[i]).FirstOrDefault(x => x != null); t = v == null ? Types.Of(SqlType.Int) : Types.FromValue(v); }
                            rs.Columns.Add(Types.ForResult(t, r.GetName(i)));
                        }
                    }
                }
                catch (SqliteException e) { throw Map(e); }
                finally { current = null; }
                foreach (var row in rs.Rows)
                    for (int i = 0; i < row.Length; i++)
                    {
                        row[i] = clr ? ToClr(row[i], rs.Columns[i]) : (row[i] is DBNull ? null : Types.ToStorage(row[i]));
                        var c = rs.Columns[i];
                        if (c.Length > 0 && (row[i] is string str && str.Length > c.Length || row[i] is byte[] b && b.Length > c.Length))
                        {
                            c.Length = -1;
                            if (c.Type == SqlType.Char || c.Type == SqlType.NChar || c.Type == SqlType.Binary) c.Type = c.Type == SqlType.Char ? SqlType.VarChar : c.Type == SqlType.NChar ? SqlType.NVarChar : SqlType.VarBinary;
                        }
                    }
                return rs;
            }
        }

        static object ToClr(object v, Column c)
        {
            try { return Types.ToClr(v, c); }
            catch (FormatException) { throw new SqlError(241, "Conversion failed when converting the value '" + v + "' to data type " + c.Type.ToString().ToLowerInvariant() + "."); }
            catch (OverflowException) { throw new SqlError(8115, "Arithmetic overflow error converting the value '" + v + "' to data type " + c.Type.ToString().ToLowerInvariant() + "."); }
        }

        /// <summary>A translated SELECT/INSERT/UPDATE/DELETE: its rows go to the client, or into variables.</summary>
        internal void RunSql(Sql q, Frame f)
        {
            var types = q.Types != null && (q.Names == null || !q.Names.Contains("*")) ? q.Types : null;
            if (q.Verb == "SELECT" && q.Assign != null)
            {
                var rs = Query(q.Text, f, null, q.Params, null, false);
                foreach (var row in rs.Rows)
                    for (int k = 0; k < q.Assign.Count; k++) Assign(f.Get(q.Assign[k]), row[k], q.Types[k]);
                RowCount = rs.Rows.Count;
                return;
            }
            if (q.Rows)
            {
                if (FmtOnly && q.Verb != "SELECT") return;
                var rs = Query(q.Text, f, null, q.Params, types, true);
                RowCount = rs.Rows.Count;
                if (q.Verb == "INSERT") NoteIdentity(q, f);
                if (FmtOnly) rs.Rows.Clear();
                Out.Add(rs);
                return;
            }
            if (FmtOnly) return;
            int n = NonQuery(q.Text, f, null, q.Params);
            RowCount = n;
            if (q.Verb == "INSERT") NoteIdentity(q, f);
            if (!NoCount) Out.Add(new RowCount { Count = n });
        }

        void NoteIdentity(Sql q, Frame f)
        {
            if (q.Table != null && TableInfo(q.TableDb, q.Table).Any(c => c.Identity))
                f.Identity = Query("SELECT last_insert_rowid()", null, null, null, null, false).Rows[0][0];
        }

        // ---------------------------------------------------------------- databases and their tables

        /// <summary>The schema name under which a database is reached from this connection (null: the main one).</summary>
        internal string Attach(string db)
        {
            if (db == null || db.Equals(MainDb, StringComparison.OrdinalIgnoreCase)) return null;
            string known = attached.FirstOrDefault(a => a.Equals(db, StringComparison.OrdinalIgnoreCase));
            if (known != null) return known;
            string name = Engine.Find(db);
            if (name == null) throw new SqlError(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
            if (name.Equals(MainDb, StringComparison.OrdinalIgnoreCase)) return null;
            if (attached.Contains(name, StringComparer.OrdinalIgnoreCase)) return name;
            // SQL Server lets a transaction reach any database; here a database first named inside
            // a transaction gives an error instead.
            if (TranCount > 0) throw new SqlError(40000, "The SQL Server stand-in cannot reach database '" + name + "' for the first time inside a transaction; use it before BEGIN TRANSACTION.");
            // At most nine other databases stay attached, and reaching a tenth detaches the
            // oldest, a limit SQL Server does not have on names in other databases.
            if (attached.Count >= 9) { TryNonQuery("DETACH DATABASE " + Tr.Q(attached[0])); attached.RemoveAt(0); }
            NonQuery("ATTACH DATABASE " + Tr.Lit(Engine.PathOf(name)) + " AS " + Tr.Q(name), null);
            attached.Add(name);
            return name;
        }

        internal void SchemaChanged()
        {
            System.Threading.Interlocked.Increment(ref schemaVersion);
            infos.Clear();
        }

        /// <summary>The columns of a table (db: "main", "temp" or an attached name); empty if there is no such table.</summary>
        internal List<ColInfo> TableInfo(string db, string table)
        {
            if (seenVersion != schemaVersion) { infos.Clear(); seenVersion = schemaVersion; }
            string key = (db ?? "main") + "." + table;
            List<ColInfo> list;
            if (infos.TryGetValue(key, out list)) return list;
            list = new List<ColInfo>();
            var rs = Query("PRAGMA " + Tr.Q(db ?? "main") + ".table_info(" + Tr.Q(table) + ")", null, null, null, null, false);
            foreach (var row in rs.Rows)
            {
                string decl = row[2] as string ?? "";
                var c = new ColInfo { Name = (string)row[1], Type = Types.Parse(decl), NotNull = Convert.ToInt64(row[3]) != 0, Default = row[4] as string, Pk = (int)Convert.ToInt64(row[5]) };
                // Only a column declared exactly INTEGER and first in the primary key counts as an
                // identity column, whereas SQL Server marks identity by the IDENTITY property on
                // any integer column.
                c.Identity = decl == "INTEGER" && c.Pk == 1;
                list.Add(c);
            }
            infos[key] = list;
            return list;
        }

        internal Dictionary<string, Column> Columns(string db, string table)
        {
            var info = TableInfo(db, table);
            if (info.Count == 0) return null;
            var d = new Dictionary<string, Column>(StringComparer.OrdinalIgnoreCase);
            foreach (var c in info) if (c.Type != null) d[c.Name] = c.Type;
            return d;
        }

        string Schema(string db) { string a = Attach(db); return a == null ? "main" : a; }

        /// <summary>What the engine keeps beside the tables, in __objects: procedures (P, with their text) and schemas
        /// (SCHEMA). The rows (name, text, created) of a kind, or of one name.</summary>
        internal List<object[]> Stored(string db, string kind, string name = null)
        {
            string s = Tr.Q(Schema(db));
            if (Query("SELECT 1 FROM " + s + ".sqlite_master WHERE name = '__objects'", null, null, null, null, false).Rows.Count == 0) return new List<object[]>();
            return Query("SELECT name, text, created FROM " + s + ".__objects WHERE kind = @__v0 AND (@__v1 IS NULL OR name = @__v1) ORDER BY rowid", null, new object[] { kind, name }, null, null, false).Rows;
        }

        /// <summary>The text of a stored procedure, or null.</summary>
        internal string ProcText(string db, string name)
        {
            try { return (string)Stored(db, "P", name).FirstOrDefault()?[1]; }
            catch (SqlError) { return null; }
        }

        string Objects(string db)
        {
            string s = Tr.Q(Schema(db));
            NonQuery("CREATE TABLE IF NOT EXISTS " + s + ".__objects (kind TEXT NOT NULL, name TEXT NOT NULL COLLATE NOCASE, text TEXT COLLATE NOCASE, created TEXT)", null);
            return s + ".__objects";
        }

        internal void SaveObject(string db, string kind, string name, string text, bool unique)
        {
            string t = Objects(db);
            if (unique && Stored(db, kind, name).Count > 0) throw new SqlError(2714, "There is already an object named '" + name + "' in the database.");
            NonQuery("DELETE FROM " + t + " WHERE kind = @__v0 AND name = @__v1", null, new object[] { kind, name });
            NonQuery("INSERT INTO " + t + " (kind, name, text, created) VALUES (@__v0, @__v1, @__v2, @__v3)", null, new object[] { kind, name, text, Types.DateToString(DateTime.Now) });
        }

        internal bool DropProcedure(string db, string name)
        {
            return NonQuery("DELETE FROM " + Objects(db) + " WHERE kind = 'P' AND name = @__v0", null, new object[] { name }) > 0;
        }
    }
}
