// Part of the stand-in for SQL Server (a host program with no build here): the translation of INSERT, UPDATE, DELETE
// (with INSERT's OUTPUT and the T-SQL FROM joins) and of CREATE TABLE, VIEW and PROCEDURE into SQLite.
using System;
using System.Collections.Generic;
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

        /// <summary>INSERT's OUTPUT INSERTED.x, which SQLite gives as RETURNING.</summary>
        string Output(Sql r, Src src)
        {
            if (!Eat("OUTPUT")) return "";
            var items = new List<string>();
            r.Types = new List<Column>();
            do
            {
                // Only the INSERTED.column form is read here, so INSERTED.*, expressions, aliases
                // and OUTPUT ... INTO are not accepted, while SQL Server allows all of them.
                Need("INSERTED"); NeedOp(".");
                string col = Name();
                r.Types.Add(ColType(src, col));
                items.Add(Q(col));
            } while (EatOp(","));
            r.Rows = true;
            return " RETURNING " + string.Join(", ", items);
        }

        string Insert(Sql r)
        {
            Need("INSERT");
            Eat("INTO");
            Src src;
            string tbl = TableName(Parts(), out src);
            r.Verb = "INSERT"; r.Table = src.Table; r.TableDb = src.Db;
            List<string> cols = null;
            if (P.IsOp("("))
            {
                I++;
                cols = new List<string>();
                do { var p = Parts(); cols.Add(p[p.Count - 1]); } while (EatOp(","));
                NeedOp(")");
            }
            string returning = Output(r, src);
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
                        vals.Add(Coerce(Expr(), types != null && k < types.Count ? types[k] : null).S);
                    } while (EatOp(","));
                    NeedOp(")");
                    rows.Add("(" + string.Join(", ", vals) + ")");
                } while (EatOp(","));
                body = " VALUES " + string.Join(", ", rows);
            }
            else if (Kw("SELECT")) body = " " + Query(new Sql { Expect = types });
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

        /// <summary>Where the next depth-0 word is before the statement ends (a SELECT's FROM, an UPDATE's FROM); -1 if none.</summary>
        int FindAhead(string word)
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
                        if (t.Is(word)) return k;
                        if (t.Kind == K.Id && StatementEnds.Contains(t.S)) return -1;
                    }
                }
            }
            return -1;
        }

        static readonly HashSet<string> StatementEnds = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "WHERE", "UNION", "ORDER", "GROUP", "SELECT", "INSERT", "UPDATE", "DELETE", "IF", "ELSE", "BEGIN", "END", "DECLARE", "SET",
            "EXEC", "EXECUTE", "RETURN" };

        string Update(Sql r)
        {
            Need("UPDATE");
            r.Verb = "UPDATE";
            var parts = Parts();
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
                    var cp = Parts();
                    string col = cp[cp.Count - 1];
                    NeedOp("=");
                    cols.Add(Q(col));
                    vals.Add(Coerce(Expr(), ColType(target, col)).S);
                } while (EatOp(","));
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
                return sb.ToString();
            }
            finally { Sc = save; UpdTarget = null; UpdName = null; }
        }

        string Delete(Sql r)
        {
            Need("DELETE");
            r.Verb = "DELETE";
            Eat("FROM");
            var parts = Parts();
            var scope = new Scope { Up = Sc };
            var save = Sc;
            try
            {
                if (!Eat("FROM"))
                {
                    Src target;
                    string tname = TableName(parts, out target);
                    r.Table = target.Table; r.TableDb = target.Db;
                    scope.Srcs.Add(target);
                    Sc = scope;
                    return "DELETE FROM " + tname + (Eat("WHERE") ? " WHERE " + Expr().S : "");
                }
                if (parts.Count == 1) UpdName = parts[0];
                Sc = scope;
                // DELETE alias FROM t alias JOIN ...: the rows of the alias's table that the join gives.
                string from = From(scope);
                var t = UpdTarget ?? throw Syntax();
                r.Table = t.Table; r.TableDb = t.Db;
                string inner = "SELECT " + Q(t.Alias) + ".rowid FROM " + from + (Eat("WHERE") ? " WHERE " + Expr().S : "");
                return "DELETE FROM " + t.SqlName + " WHERE rowid IN (" + inner + ")";
            }
            finally { Sc = save; UpdTarget = null; UpdName = null; }
        }

        // ---------------------------------------------------------------- DDL

        /// <summary>CREATE TABLE name (...), or the body of DECLARE @t TABLE (...) when sqlName is given: columns, and
        /// PRIMARY KEY (...) and UNIQUE (...) constraints.</summary>
        public string CreateTable(string sqlName, bool temp)
        {
            if (sqlName == null)
            {
                Src src;
                sqlName = TableName(Parts(), out src);
                temp = src.Db == "temp";
            }
            NeedOp("(");
            var defs = new List<string>();
            do
            {
                // Only PRIMARY KEY and UNIQUE are read as table constraints here, so a named
                // CONSTRAINT, CHECK or FOREIGN KEY clause is not parsed as one, while SQL Server
                // accepts all of these.
                if (Eat("PRIMARY")) { Need("KEY"); defs.Add("PRIMARY KEY " + ColumnList()); }
                else if (Eat("UNIQUE")) defs.Add("UNIQUE " + ColumnList());
                else defs.Add(ColDef());
            } while (EatOp(","));
            NeedOp(")");
            return "CREATE " + (temp ? "TEMP " : "") + "TABLE " + sqlName + " (" + string.Join(", ", defs) + ")";
        }

        /// <summary>A column: name, type, IDENTITY (SQLite's rowid), NULL/NOT NULL, DEFAULT, PRIMARY KEY, UNIQUE.</summary>
        string ColDef()
        {
            string col = Name();
            var text = new StringBuilder();
            var type = TypeSpec(false, text);
            bool notNull = false, pk = false, id = false;
            string rest = "";
            while (true)
            {
                // The seed and increment are skipped, and the column always becomes INTEGER
                // PRIMARY KEY AUTOINCREMENT whatever its declared type. SQL Server honours them:
                // IDENTITY(100,5) gives 100, 105, 110.
                if (Eat("IDENTITY")) { id = true; if (P.IsOp("(")) SkipParens(); }
                else if (Eat("NOT")) { Need("NULL"); notNull = true; }
                else if (Eat("NULL")) { }
                else if (Eat("DEFAULT")) rest += " DEFAULT (" + Coerce(Expr(), type).S + ")";
                else if (Eat("PRIMARY")) { Need("KEY"); pk = true; }
                else if (Eat("UNIQUE")) rest += " UNIQUE";
                else break;
            }
            if (id) return Q(col) + " INTEGER PRIMARY KEY AUTOINCREMENT";
            return Q(col) + " " + Types.Decl(text.ToString()) + (notNull || pk ? " NOT NULL" : "")
                + (Types.IsString(type) || type.Type == SqlType.UniqueIdentifier ? " COLLATE NOCASE" : "") + (pk ? " PRIMARY KEY" : "") + rest;
        }

        string ColumnList()
        {
            NeedOp("(");
            var cols = new List<string>();
            do cols.Add(Q(Name())); while (EatOp(","));
            NeedOp(")");
            return "(" + string.Join(", ", cols) + ")";
        }

        /// <summary>The table that SqlBulkCopy's "insert bulk" names.</summary>
        public string BulkTarget(out Src src) { return TableName(Parts(), out src); }

        // ---------------------------------------------------------------- DDL statements

        void Run(string sql) { if (!Dry) S.NonQuery(sql, F); }

        static SqlError CannotDrop(string what, List<string> parts)
        {
            return new SqlError(3701, "Cannot drop the " + what.ToLowerInvariant() + " '" + parts[parts.Count - 1] + "', because it does not exist or you do not have permission.");
        }

        /// <summary>CREATE TABLE/VIEW/PROCEDURE/SCHEMA, ALTER TABLE/VIEW/PROCEDURE, DROP TABLE/VIEW/PROCEDURE [IF EXISTS] and
        /// TRUNCATE TABLE: parsed (and, with a session, run) from here; I ends after it.</summary>
        public void Ddl()
        {
            string verb = T[I++].S.ToUpperInvariant(), what = T[I++].S.ToUpperInvariant();
            if (what == "PROC") what = "PROCEDURE";
            if (verb == "TRUNCATE")
            {
                if (what != "TABLE") throw Syntax();
                Src src;
                string t = TableName(Parts(), out src);
                Run("DELETE FROM " + t);
                // A table in temp keeps its sequence, so its IDENTITY goes on counting after
                // TRUNCATE. SQL Server reseeds the identity of every truncated table.
                if (!Dry && src.Db != "temp") S.TryNonQuery("DELETE FROM " + (src.Db == "main" ? "" : Q(src.Db) + ".") + "sqlite_sequence WHERE name = " + Lit(src.Table));
                return;
            }
            if (verb == "DROP")
            {
                bool ifExists = Kw("IF") && At(1).Is("EXISTS");
                if (ifExists) I += 2;
                var parts = Parts();
                if (what == "PROCEDURE")
                {
                    // Only the last part of the name is looked up, always in the session's current
                    // database, so schema and database parts are ignored. SQL Server resolves
                    // them.
                    if (!Dry && !S.DropProcedure(F.Db, parts[parts.Count - 1]) && !ifExists) throw CannotDrop(what, parts);
                    return;
                }
                if (what != "TABLE" && what != "VIEW") throw NotHere("DROP " + what);
                Src src;
                string t = TableName(parts, out src);
                try { Run("DROP " + what + (ifExists ? " IF EXISTS " : " ") + t); }
                catch (SqlError e) when (e.Number == 208 || e.Number == 3701) { throw CannotDrop(what, parts); }
                if (!Dry) S.SchemaChanged();
                return;
            }
            switch (verb + " " + what)
            {
                case "CREATE TABLE":
                    {
                        string temp = P.S;
                        Run(CreateTable(null, false));
                        if (!Dry && temp.StartsWith("#") && F.Nested) F.Tables.Add(temp);
                        break;
                    }
                case "ALTER TABLE": AlterTable(); break;
                case "CREATE VIEW": case "ALTER VIEW":
                    {
                        Src src;
                        string name = TableName(Parts(), out src);
                        Need("AS");
                        var q = Statement();
                        if (verb == "ALTER") Run("DROP VIEW IF EXISTS " + name);
                        Run("CREATE VIEW " + name + " AS " + q.Text);
                        break;
                    }
                case "CREATE PROCEDURE": case "ALTER PROCEDURE":
                    {
                        int start = I;
                        var parts = Parts();
                        I = T.Count - 1;   // the body runs to the end of the batch
                        if (!Dry)
                        {
                            string text = "CREATE PROCEDURE " + string.Join(" ", T.GetRange(start, I - start).Select(Render));
                            Parser.Procedure(text);
                            S.SaveObject(parts.Count > 2 && parts[0] != null ? parts[0] : F.Db, "P", parts[parts.Count - 1], text, verb == "CREATE");
                        }
                        break;
                    }
                case "CREATE SCHEMA":
                    {
                        // Only the schema name is read here. The AUTHORIZATION clause and nested
                        // schema elements that SQL Server accepts are not read.
                        string name = Name();
                        if (!Dry) S.SaveObject(F.Db, "SCHEMA", name, null, true);
                        break;
                    }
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

        /// <summary>ALTER TABLE t ADD [COLUMN] col type ..., ... or ALTER TABLE t DROP COLUMN col, ...</summary>
        void AlterTable()
        {
            Src src;
            string t = TableName(Parts(), out src);
            bool add = Eat("ADD");
            // Only ADD and DROP COLUMN are handled here, so ALTER TABLE ... ALTER COLUMN fails
            // with a syntax error, while SQL Server supports it.
            if (!add) { Need("DROP"); Need("COLUMN"); }
            do
            {
                if (add) { Eat("COLUMN"); Run("ALTER TABLE " + t + " ADD COLUMN " + ColDef()); }
                else Run("ALTER TABLE " + t + " DROP COLUMN " + Q(Name()));
            } while (EatOp(","));
        }
    }
}
