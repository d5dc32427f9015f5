// Part of the stand-in for SQL Server (a host program with no build here): the translation of INSERT, UPDATE, DELETE
// (with OUTPUT, TOP and the T-SQL FROM joins) and of CREATE TABLE / INDEX into SQLite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServer.Lite
{
    partial class Tr
    {
        Column ColType(Src src, string col)
        {
            Column c = null;
            if (src != null && src.Cols != null) src.Cols.TryGetValue(col, out c);
            return c;
        }

        /// <summary>OUTPUT INSERTED.x / DELETED.x, which SQLite gives as RETURNING.</summary>
        string Output(Sql r, Src src, string pseudo)
        {
            if (!Eat("OUTPUT")) return "";
            var items = new List<string>();
            r.Types = new List<Column>();
            do
            {
                if (!(Kw("INSERTED") || Kw("DELETED")) || !At(1).IsOp(".")) throw NotHere("OUTPUT of expressions");
                if (!Kw(pseudo)) throw NotHere("OUTPUT DELETED in UPDATE");
                I += 2;
                string item;
                if (EatOp("*")) { item = "*"; r.Types.Add(null); }
                else { string col = Name(); item = Q(col); r.Types.Add(ColType(src, col)); }
                if (Eat("AS") || IsAlias(P) || P.Kind == K.Str) item += " AS " + Q(T[I++].S);
                items.Add(item);
            } while (EatOp(","));
            if (Kw("INTO")) throw NotHere("OUTPUT ... INTO");
            r.Rows = true;
            return " RETURNING " + string.Join(", ", items);
        }

        string Insert(Sql r)
        {
            Need("INSERT");
            Eat("INTO");
            if (Kw("TOP")) throw NotHere("INSERT TOP");
            Src src;
            string tbl = TableName(Parts(), out src);
            Hints();
            r.Verb = "INSERT"; r.Table = src.Table; r.TableDb = src.Db;
            List<string> cols = null;
            if (P.IsOp("(") && !(At(1).Is("SELECT") || At(1).Is("WITH")))
            {
                I++;
                cols = new List<string>();
                do { var p = Parts(); cols.Add(p[p.Count - 1]); } while (EatOp(","));
                NeedOp(")");
            }
            string returning = Output(r, src, "INSERTED");
            if (cols == null && !Dry && !Kw("DEFAULT"))
            {
                var info = S.TableInfo(src.Db, src.Table);
                if (info.Any(c => c.Identity)) cols = info.Where(c => !c.Identity).Select(c => c.Name).ToList();
            }
            var types = cols == null ? (src.Cols == null ? null : S.TableInfo(src.Db, src.Table).Select(c => c.Type).ToList()) : cols.Select(c => ColType(src, c)).ToList();
            string head = "INSERT INTO " + tbl + (cols != null ? " (" + string.Join(", ", cols.Select(Q)) + ")" : "");
            string body;
            if (Eat("VALUES"))
            {
                var rows = new List<string>();
                do
                {
                    NeedOp("(");
                    var vals = new List<string>();
                    do
                    {
                        int k = vals.Count;
                        if (Kw("DEFAULT")) throw NotHere("DEFAULT in VALUES");
                        var x = Expr();
                        vals.Add(Coerce(x, types != null && k < types.Count ? types[k] : null).S);
                    } while (EatOp(","));
                    NeedOp(")");
                    rows.Add("(" + string.Join(", ", vals) + ")");
                } while (EatOp(","));
                body = " VALUES " + string.Join(", ", rows);
            }
            else if (Kw("SELECT") || Kw("WITH") || P.IsOp("("))
            {
                var q = new Sql { Expect = types };
                if (Kw("WITH"))
                {
                    var tr = new Tr(T, I, S, F) { Sc = Sc };
                    var st = tr.Statement();
                    I = tr.I; Params.UnionWith(tr.Params);
                    body = " " + st.Text;
                }
                else body = " " + Query(q);
            }
            else if (Kw("EXEC") || Kw("EXECUTE"))
            {
                r.ExecFrom = I;
                r.InsertHead = head;
                r.Types = types;
                return head;
            }
            else if (Eat("DEFAULT")) { Need("VALUES"); body = " DEFAULT VALUES"; }
            else throw Syntax();
            return head + body + returning;
        }

        /// <summary>Where the next depth-0 keyword among the words is, before the statement ends; -1 if none.</summary>
        int FindAhead(params string[] words)
        {
            int depth = 0, caseDepth = 0;
            for (int k = I; k < T.Count; k++)
            {
                var t = T[k];
                if (t.Kind == K.End || t.IsOp(";")) return -1;
                if (t.IsOp("(")) depth++;
                else if (t.IsOp(")")) { if (--depth < 0) return -1; }
                else if (depth == 0)
                {
                    if (t.Is("CASE")) caseDepth++;
                    else if (t.Is("END") && caseDepth > 0) caseDepth--;
                    else if (caseDepth == 0)
                    {
                        foreach (var w in words) if (t.Is(w)) return k;
                        if (t.Is("WHERE") || t.Is("SELECT") || t.Is("INSERT") || t.Is("UPDATE") || t.Is("DELETE") || t.Is("IF") || t.Is("ELSE") ||
                            t.Is("BEGIN") || t.Is("END") || t.Is("DECLARE") || t.Is("SET") && k > I || t.Is("EXEC") || t.Is("EXECUTE") || t.Is("RETURN") ||
                            t.Is("WHILE") || t.Is("PRINT")) return -1;
                    }
                }
            }
            return -1;
        }

        string Update(Sql r)
        {
            Need("UPDATE");
            r.Verb = "UPDATE";
            string limit = null;
            if (Eat("TOP")) { NeedOp("("); limit = Expr().S; NeedOp(")"); }
            var parts = Parts();
            Hints();
            if (!Kw("SET")) throw Syntax();
            var scope = new Scope { Up = Sc };
            int setAt = I;
            I++;
            int fromAt = FindAhead("FROM");
            I = setAt;
            if (fromAt >= 0)
            {
                if (parts.Count == 1) UpdName = parts[0];
                I = fromAt + 1;
                var outer = Sc; Sc = scope;
                From(scope);
                Sc = outer;
                I = setAt;
            }
            Src target = UpdTarget;
            string tname;
            if (target != null) { tname = target.SqlName; r.Table = target.Table; r.TableDb = target.Db; }
            else
            {
                UpdName = null;
                tname = TableName(parts, out target);
                scope.Srcs.Insert(0, target);
                r.Table = target.Table; r.TableDb = target.Db;
            }
            var save = Sc; Sc = scope;
            try
            {
                Need("SET");
                var cols = new List<string>();
                var vals = new List<string>();
                do
                {
                    if (P.Kind == K.Var) throw NotHere("assigning variables in UPDATE");
                    var cp = Parts();
                    string col = cp[cp.Count - 1];
                    string op = P.S;
                    if (!(EatOp("=") || EatOp("+=") || EatOp("-=") || EatOp("*=") || EatOp("/="))) throw Syntax();
                    var x = Expr();
                    if (op != "=")
                    {
                        var cur = Column(new List<string> { col });
                        x = op == "+=" ? Plus(cur, x) : Arith(cur, op.Substring(0, 1), x);
                    }
                    cols.Add(Q(col));
                    vals.Add(Coerce(x, ColType(target, col)).S);
                } while (EatOp(","));
                string returning = Output(r, target, "INSERTED");
                string from = null, where = null;
                if (Eat("FROM"))
                {
                    var s2 = new Scope { Up = save };
                    Sc = s2;
                    var keep = UpdTarget;
                    from = From(s2);
                    UpdTarget = keep;
                    Sc = scope;
                }
                if (Eat("WHERE")) where = Expr().S;
                if (Kw("OPTION") && At(1).IsOp("(")) { I++; SkipParens(); }
                var sb = new StringBuilder("UPDATE " + tname);
                if (UpdTarget != null)
                {
                    // The target is one of the FROM's tables: each value is read from the joined row of the same rowid.
                    string a = Q(UpdTarget.Alias), cond = " WHERE " + a + ".rowid = `__t`.rowid" + (where != null ? " AND (" + where + ")" : "");
                    sb.Append(" AS `__t` SET ").Append(string.Join(", ", cols.Select((c, k) => c + " = (SELECT " + vals[k] + " FROM " + from + cond + " LIMIT 1)")));
                    sb.Append(" WHERE `__t`.rowid IN (SELECT " + a + ".rowid FROM " + from + (where != null ? " WHERE " + where : "") + ")");
                }
                else
                {
                    sb.Append(" SET ").Append(string.Join(", ", cols.Select((c, k) => c + " = " + vals[k])));
                    if (from != null) sb.Append(" FROM ").Append(from);
                    if (where != null) sb.Append(" WHERE ").Append(where);
                }
                sb.Append(returning);
                if (limit != null) sb.Append(" LIMIT ").Append(limit);
                return sb.ToString();
            }
            finally { Sc = save; UpdTarget = null; UpdName = null; }
        }

        string Delete(Sql r)
        {
            Need("DELETE");
            r.Verb = "DELETE";
            string limit = null;
            if (Eat("TOP")) { NeedOp("("); limit = Expr().S; NeedOp(")"); }
            Eat("FROM");
            var parts = Parts();
            Hints();
            var scope = new Scope { Up = Sc };
            var save = Sc;
            try
            {
                if (Kw("OUTPUT") || !Kw("FROM"))
                {
                    Src target;
                    string tname = TableName(parts, out target);
                    r.Table = target.Table; r.TableDb = target.Db;
                    scope.Srcs.Add(target);
                    Sc = scope;
                    string returning = Output(r, target, "DELETED");
                    if (Kw("FROM")) throw NotHere("OUTPUT in DELETE ... FROM");
                    var sb = new StringBuilder("DELETE FROM " + tname);
                    if (Eat("WHERE")) sb.Append(" WHERE ").Append(Expr().S);
                    if (Kw("OPTION") && At(1).IsOp("(")) { I++; SkipParens(); }
                    sb.Append(returning);
                    if (limit != null) sb.Append(" LIMIT ").Append(limit);
                    return sb.ToString();
                }
                Need("FROM");
                if (parts.Count == 1) UpdName = parts[0];
                Sc = scope;
                string from = From(scope);
                var t = UpdTarget;
                string del, inner;
                if (t != null) { del = t.SqlName; inner = "SELECT " + Q(t.Alias) + ".rowid FROM " + from; r.Table = t.Table; r.TableDb = t.Db; }
                else
                {
                    UpdName = null;
                    Src target;
                    del = TableName(parts, out target);
                    scope.Srcs.Add(target);
                    r.Table = target.Table; r.TableDb = target.Db;
                    inner = "SELECT " + del + ".rowid FROM " + del + ", " + from;
                }
                if (Eat("WHERE")) inner += " WHERE " + Expr().S;
                if (Kw("OPTION") && At(1).IsOp("(")) { I++; SkipParens(); }
                if (limit != null) inner += " LIMIT " + limit;
                return "DELETE FROM " + del + " WHERE rowid IN (" + inner + ")";
            }
            finally { Sc = save; UpdTarget = null; UpdName = null; }
        }

        // ---------------------------------------------------------------- DDL

        /// <summary>CREATE TABLE name (...), or the body of DECLARE @t TABLE (...) when sqlName is given. Returns the
        /// statements to run (the CREATE and the identity seed).</summary>
        public List<string> CreateTable(string sqlName, bool temp)
        {
            var outSql = new List<string>();
            string tableName = null;
            if (sqlName == null)
            {
                var parts = Parts();
                Src src;
                sqlName = TableName(parts, out src);
                tableName = src.Table;
                temp = src.Db == "temp";
            }
            NeedOp("(");
            var defs = new List<string>();
            string identity = null;
            long seed = 1;
            do
            {
                if (P.IsOp(")")) break;
                if (Eat("CONSTRAINT")) Name();
                if (Kw("PRIMARY") || Kw("UNIQUE") || Kw("FOREIGN") || Kw("CHECK") || Kw("INDEX"))
                {
                    string c = TableConstraint();
                    if (c != null) defs.Add(c);
                    continue;
                }
                bool isId, isPkCol;
                string col;
                defs.Add(ColDef(out col, out isId, out isPkCol, ref seed));
                if (isId)
                {
                    if (identity != null) throw new SqlError(2744, "Multiple identity columns specified for table. Only one identity column per table is allowed.");
                    identity = col;
                }
            } while (EatOp(","));
            NeedOp(")");
            WithOn();
            if (identity != null)
            {
                // An identity is SQLite's rowid: another primary key becomes a unique constraint.
                for (int k = 0; k < defs.Count; k++)
                {
                    if (defs[k].StartsWith("PRIMARY KEY ("))
                    {
                        if (defs[k] == "PRIMARY KEY (" + Q(identity) + ")") { defs.RemoveAt(k); k--; }
                        else defs[k] = "UNIQUE" + defs[k].Substring(11);
                    }
                    else if (defs[k].EndsWith(" PRIMARY KEY") || defs[k].Contains(" PRIMARY KEY "))
                        if (!defs[k].Contains("AUTOINCREMENT")) defs[k] = defs[k].Replace(" PRIMARY KEY", " UNIQUE");
                }
            }
            outSql.Add("CREATE " + (temp ? "TEMP " : "") + "TABLE " + sqlName + " (" + string.Join(", ", defs) + ")");
            if (identity != null && seed != 1 && tableName != null)
            {
                string db = sqlName.StartsWith("`") && sqlName.Contains("`.`") ? sqlName.Substring(0, sqlName.IndexOf("`.`") + 1) + "." : "";
                outSql.Add("INSERT INTO " + db + "sqlite_sequence (name, seq) VALUES (" + Lit(tableName) + ", " + (seed - 1) + ")");
            }
            return outSql;
        }

        /// <summary>A column definition: name, type, IDENTITY, NULL/NOT NULL, DEFAULT, PRIMARY KEY, UNIQUE, REFERENCES.</summary>
        string ColDef(out string col, out bool isId, out bool isPkCol, ref long seed)
        {
            col = Name();
            if (Kw("AS")) throw NotHere("computed columns");
            var text = new StringBuilder();
            var type = TypeSpec(false, text);
            var d = new StringBuilder(Q(col) + " ");
            bool notNull = false;
            isId = false; isPkCol = false;
            string rest = "";
            while (true)
            {
                if (Eat("IDENTITY"))
                {
                    isId = true;
                    if (EatOp("("))
                    {
                        seed = long.Parse(Unary().S.Replace("(", "").Replace(")", ""), CultureInfo.InvariantCulture);
                        NeedOp(","); Unary(); NeedOp(")");
                    }
                }
                else if (Eat("NOT")) { if (Eat("FOR")) Need("REPLICATION"); else { Need("NULL"); notNull = true; } }
                else if (Eat("NULL")) { }
                else if (Eat("CONSTRAINT")) Name();
                else if (Eat("DEFAULT")) rest += " DEFAULT (" + Coerce(Expr(), type).S + ")";
                else if (Eat("PRIMARY")) { Need("KEY"); Eat("CLUSTERED"); Eat("NONCLUSTERED"); Eat("ASC"); Eat("DESC"); isPkCol = true; WithOn(); }
                else if (Eat("UNIQUE")) { Eat("CLUSTERED"); Eat("NONCLUSTERED"); rest += " UNIQUE"; WithOn(); }
                else if (Eat("FOREIGN")) Need("KEY");
                else if (Eat("REFERENCES")) rest += " " + References();
                else if (Eat("CHECK")) SkipParens();
                else if (Eat("COLLATE")) Name();
                else if (Eat("ROWGUIDCOL") || Eat("SPARSE") || Eat("FILESTREAM")) { }
                else break;
            }
            if (isId) return d.Append("INTEGER PRIMARY KEY AUTOINCREMENT").ToString();
            d.Append(Types.Decl(text.ToString()));
            if (notNull || isPkCol) d.Append(" NOT NULL");
            if (Types.IsString(type) || type.Type == SqlType.UniqueIdentifier) d.Append(" COLLATE NOCASE");
            if (isPkCol) d.Append(" PRIMARY KEY");
            return d.Append(rest).ToString();
        }

        void WithOn()
        {
            while (true)
            {
                if (Kw("WITH") && At(1).IsOp("(")) { I++; SkipParens(); }
                else if (Kw("ON") && (At(1).IsName) && !At(2).IsOp("(")) { I += 2; }
                else if (Kw("TEXTIMAGE_ON")) { I += 2; }
                else return;
            }
        }

        string ColumnList()
        {
            NeedOp("(");
            var cols = new List<string>();
            do { cols.Add(Q(Name())); Eat("ASC"); Eat("DESC"); } while (EatOp(","));
            NeedOp(")");
            return "(" + string.Join(", ", cols) + ")";
        }

        string References()
        {
            Src src;
            var parts = Parts();
            string obj = parts[parts.Count - 1], schema = parts.Count > 1 ? parts[parts.Count - 2] : null;
            if (schema != null && !schema.Equals("dbo", StringComparison.OrdinalIgnoreCase)) obj = schema + "." + obj;
            string s = "REFERENCES " + Q(obj) + (P.IsOp("(") ? " " + ColumnList() : "");
            while (Kw("ON") && (At(1).Is("DELETE") || At(1).Is("UPDATE")))
            {
                I++;
                string what = T[I++].S.ToUpperInvariant();
                string act;
                if (Eat("CASCADE")) act = "CASCADE";
                else if (Eat("NO")) { Need("ACTION"); act = "NO ACTION"; }
                else { Need("SET"); act = "SET " + T[I++].S.ToUpperInvariant(); }
                s += " ON " + what + " " + act;
            }
            Eat("NOT"); if (Kw("FOR")) { I++; Need("REPLICATION"); }
            return s;
        }

        string TableConstraint()
        {
            if (Eat("PRIMARY"))
            {
                Need("KEY"); Eat("CLUSTERED"); Eat("NONCLUSTERED");
                string c = "PRIMARY KEY " + ColumnList();
                WithOn();
                return c;
            }
            if (Eat("UNIQUE")) { Eat("CLUSTERED"); Eat("NONCLUSTERED"); string c = "UNIQUE " + ColumnList(); WithOn(); return c; }
            if (Eat("FOREIGN")) { Need("KEY"); string cols = ColumnList(); Need("REFERENCES"); return "FOREIGN KEY " + cols + " " + References(); }
            if (Eat("CHECK")) { SkipParens(); return null; }
            Need("INDEX"); Name(); Eat("UNIQUE"); Eat("CLUSTERED"); Eat("NONCLUSTERED"); ColumnList(); WithOn();
            return null;
        }

        /// <summary>CREATE [UNIQUE] [CLUSTERED] INDEX name ON table (cols), after CREATE.</summary>
        public string CreateIndex()
        {
            bool unique = Eat("UNIQUE");
            Eat("CLUSTERED"); Eat("NONCLUSTERED");
            Eat("INDEX");
            string name = Name();
            Need("ON");
            Src src;
            TableName(Parts(), out src);
            string cols = ColumnList();
            if (Eat("INCLUDE")) SkipParens();
            string where = "";
            if (Eat("WHERE"))
            {
                var save = Sc;
                Sc = new Scope { Up = null }; Sc.Srcs.Add(src);
                where = " WHERE " + Expr().S;
                Sc = save;
            }
            WithOn();
            return "CREATE " + (unique ? "UNIQUE " : "") + "INDEX " + DbPrefix(src) + Q(src.Table + "$" + name) + " ON " + Q(src.Table) + " " + cols + where;
        }

        static string DbPrefix(Src src) { return src.Db == null || src.Db == "main" ? "" : Q(src.Db) + "."; }

        /// <summary>The table that SqlBulkCopy's "insert bulk" names.</summary>
        public string BulkTarget(out Src src) { return TableName(Parts(), out src); }

        // ---------------------------------------------------------------- DDL statements

        void Run(string sql) { if (!Dry) S.NonQuery(sql, F); }

        void ToStatementEnd()
        {
            int d = 0;
            while (P.Kind != K.End && !(d == 0 && (P.IsOp(";") || (P.Kind == K.Id && StatementWords.Contains(P.S)))))
            {
                if (P.IsOp("(")) d++; else if (P.IsOp(")")) d--;
                I++;
            }
        }

        static readonly HashSet<string> StatementWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "SELECT", "INSERT", "UPDATE", "DELETE", "DECLARE", "SET", "IF", "WHILE", "BEGIN", "END", "RETURN", "EXEC", "EXECUTE", "PRINT",
            "RAISERROR", "THROW", "COMMIT", "ROLLBACK", "SAVE", "USE", "CREATE", "ALTER", "DROP", "TRUNCATE", "GRANT", "DENY", "REVOKE", "GO" };

        /// <summary>CREATE/ALTER/DROP/TRUNCATE/GRANT: parsed (and, with a session, run) from here; I ends after it.</summary>
        public void Ddl()
        {
            string verb = T[I++].S.ToUpperInvariant();
            if (verb == "TRUNCATE")
            {
                Need("TABLE");
                Src src;
                string t = TableName(Parts(), out src);
                Run("DELETE FROM " + t);
                if (!Dry && src.Db != "temp") S.TryNonQuery("DELETE FROM " + DbPrefix(src) + "sqlite_sequence WHERE name = " + Lit(src.Table));
                return;
            }
            if (verb == "GRANT" || verb == "DENY" || verb == "REVOKE") { Grant(verb); return; }
            if (verb == "CREATE" && Eat("OR")) { Need("ALTER"); verb = "CREATE OR ALTER"; }
            string what = P.S.ToUpperInvariant();
            if (what == "UNIQUE" || what == "CLUSTERED" || what == "NONCLUSTERED") what = "INDEX";
            else I++;
            if (what == "PROC") what = "PROCEDURE";
            if (verb == "DROP")
            {
                bool ifExists = false;
                if (Kw("IF") && At(1).Is("EXISTS")) { I += 2; ifExists = true; }
                do
                {
                    var parts = Parts();
                    string sql;
                    if (what == "TABLE" || what == "VIEW")
                    {
                        Src src;
                        string t = TableName(parts, out src);
                        sql = "DROP " + what + (ifExists ? " IF EXISTS " : " ") + t;
                    }
                    else if (what == "INDEX")
                    {
                        string table, name = parts[parts.Count - 1];
                        Src src;
                        if (Eat("ON")) TableName(Parts(), out src);
                        else TableName(parts.GetRange(0, parts.Count - 1), out src);
                        table = src.Table;
                        sql = "DROP INDEX " + (ifExists ? "IF EXISTS " : "") + DbPrefix(src) + Q(table + "$" + name);
                    }
                    else if (what == "PROCEDURE" || what == "SCHEMA" || what == "USER" || what == "ROLE")
                    {
                        if (!Dry && !S.DropObject(F.Db, what, parts[parts.Count - 1]) && !ifExists)
                            throw new SqlError(3701, "Cannot drop the " + what.ToLowerInvariant() + " '" + parts[parts.Count - 1] + "', because it does not exist or you do not have permission.");
                        continue;
                    }
                    else if (what == "DATABASE") throw NotHere("DROP DATABASE");
                    else throw NotHere("DROP " + what);
                    try { Run(sql); }
                    catch (SqlError e) when (e.Number == 208 || e.Number == 3701)
                    {
                        throw new SqlError(3701, "Cannot drop the " + what.ToLowerInvariant() + " '" + parts[parts.Count - 1] + "', because it does not exist or you do not have permission.");
                    }
                } while (EatOp(","));
                if (!Dry) S.SchemaChanged();
                return;
            }
            switch (what)
            {
                case "TABLE":
                    {
                        if (verb == "ALTER") { AlterTable(); break; }
                        string temp = P.S;
                        foreach (var sql in CreateTable(null, false)) Run(sql);
                        if (!Dry && temp.StartsWith("#") && F.Nested) F.Tables.Add(temp);
                        break;
                    }
                case "INDEX":
                    Run(CreateIndex());
                    break;
                case "VIEW":
                    {
                        Src src;
                        string name = TableName(Parts(), out src);
                        if (P.IsOp("(")) throw NotHere("column lists in CREATE VIEW");
                        if (Eat("WITH")) Name();
                        Need("AS");
                        var q = Statement();
                        if (verb != "CREATE") Run("DROP VIEW IF EXISTS " + name);
                        Run("CREATE VIEW " + name + " AS " + q.Text);
                        break;
                    }
                case "PROCEDURE":
                    {
                        int start = I - 2;
                        var parts = Parts();
                        while (P.Kind != K.End) I++;
                        if (!Dry)
                        {
                            string text = "CREATE PROCEDURE " + string.Join(" ", T.GetRange(start + 2, I - start - 2).Select(Render));
                            Parser.Procedure(text);
                            S.SaveObject(parts.Count > 2 && parts[0] != null ? parts[0] : F.Db, "P", parts[parts.Count - 1], text, verb == "CREATE");
                        }
                        break;
                    }
                case "SCHEMA":
                    {
                        string name = Name();
                        if (Eat("AUTHORIZATION")) Name();
                        if (!Dry) S.SaveObject(F.Db, "SCHEMA", name, null, true);
                        break;
                    }
                case "USER": case "ROLE":
                    {
                        string name = Name();
                        if (verb == "ALTER" && what == "ROLE")
                        {
                            bool add = Eat("ADD");
                            if (!add) Need("DROP");
                            Need("MEMBER");
                            string member = Name();
                            if (!Dry) { if (add) S.SaveObject(F.Db, "MEMBER", name, member, false); else S.DropObject(F.Db, "MEMBER", name, member); }
                            break;
                        }
                        ToStatementEnd();
                        if (!Dry && verb != "ALTER") S.SaveObject(F.Db, what, name, null, true);
                        break;
                    }
                case "DATABASE":
                    {
                        string name = Name();
                        ToStatementEnd();
                        if (!Dry && verb == "CREATE") Engine.Create(name);
                        break;
                    }
                case "LOGIN":
                    ToStatementEnd();
                    break;
                default:
                    throw NotHere(verb + " " + what);
            }
            if (!Dry) S.SchemaChanged();
        }

        public static string Render(Tok t)
        {
            switch (t.Kind)
            {
                case K.Str: return Lit(t.S);
                case K.QId: return "[" + t.S.Replace("]", "]]") + "]";
                default: return t.S;
            }
        }

        void AlterTable()
        {
            Src src;
            string t = TableName(Parts(), out src);
            if (Eat("WITH")) { if (!Eat("CHECK")) Need("NOCHECK"); }
            if (Eat("CHECK") || Eat("NOCHECK")) { Need("CONSTRAINT"); Name(); return; }
            if (Eat("ADD"))
            {
                do
                {
                    string cname = null;
                    if (Eat("CONSTRAINT")) cname = Name();
                    if (Eat("DEFAULT"))
                    {
                        var x = Expr();
                        Need("FOR");
                        string col = Name();
                        if (!Dry) S.AlterColumnSql(src.Db, src.Table, col, " DEFAULT (" + Coerce(x, ColType(src, col)).S + ")");
                    }
                    else if (Kw("PRIMARY") || Kw("UNIQUE"))
                    {
                        I++;
                        if (T[I - 1].Is("PRIMARY")) Need("KEY");
                        Eat("CLUSTERED"); Eat("NONCLUSTERED");
                        string cols = ColumnList();
                        WithOn();
                        Run("CREATE UNIQUE INDEX " + DbPrefix(src) + Q(src.Table + "$" + (cname ?? "pk")) + " ON " + Q(src.Table) + " " + cols);
                    }
                    else if (Eat("FOREIGN"))
                    {
                        Need("KEY");
                        string cols = ColumnList();
                        Need("REFERENCES");
                        string r = References();
                        if (!Dry) S.AlterColumnSql(src.Db, src.Table, null, "FOREIGN KEY " + cols + " " + r);
                    }
                    else if (Eat("CHECK")) SkipParens();
                    else
                    {
                        Eat("COLUMN");
                        long seed = 1;
                        bool isId, isPk;
                        string col;
                        string def = ColDef(out col, out isId, out isPk, ref seed);
                        if (isId || isPk) throw NotHere("adding an identity or primary key column");
                        Run("ALTER TABLE " + t + " ADD COLUMN " + def);
                    }
                } while (EatOp(","));
                return;
            }
            if (Eat("DROP"))
            {
                do
                {
                    if (Eat("CONSTRAINT")) { Name(); continue; }
                    Eat("COLUMN");
                    Run("ALTER TABLE " + t + " DROP COLUMN " + Q(Name()));
                } while (EatOp(","));
                return;
            }
            throw NotHere("this form of ALTER TABLE");
        }

        void Grant(string verb)
        {
            var perms = new List<string>();
            do
            {
                var words = new List<string>();
                while (P.Kind == K.Id && !P.Is("ON") && !P.Is("TO") && !P.Is("FROM")) words.Add(T[I++].S.ToUpperInvariant());
                perms.Add(string.Join(" ", words));
            } while (EatOp(","));
            string obj = null;
            if (Eat("ON"))
            {
                if (P.IsName && At(1).IsOp("::")) I += 2;
                var parts = Parts();
                obj = parts[parts.Count - 1];
                if (P.IsOp("(")) SkipParens();
            }
            if (!Eat("TO")) Need("FROM");
            var who = new List<string>();
            do who.Add(Name()); while (EatOp(","));
            if (Kw("WITH")) { I++; Name(); Name(); }
            Eat("CASCADE");
            if (Kw("AS")) { I++; Name(); }
            if (Dry || obj == null) return;
            foreach (var p in perms)
                foreach (var w in who)
                {
                    if (verb == "GRANT") S.SaveObject(F.Db, "GRANT", obj, p + "|" + w, false);
                    else S.DropObject(F.Db, "GRANT", obj, p + "|" + w);
                }
        }
    }
}