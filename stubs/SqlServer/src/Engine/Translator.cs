// Part of the stand-in for SQL Server (a host program with no build here): rewrites the T-SQL statements that the project
// sends (SELECT, INSERT, UPDATE, DELETE, CREATE TABLE/VIEW) into SQLite's dialect, parsing them from tokens. It knows
// the types of what it emits, so that '+' joins strings or adds numbers, literals meet bit and date columns in their stored
// form, and result columns carry the declared type. What it does not know answers an SQL error.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServer.Lite
{
    /// <summary>An emitted expression: SQLite text, its T-SQL type when known, and what it was.</summary>
    class X
    {
        public string S;
        public Column T;
        public string Lit;      // the value of a string literal
        public bool Null, Num, Col;
        public string Name;     // the column name it refers to
        public X(string s, Column t = null) { S = s; T = t; }
    }

    /// <summary>A table in a FROM clause and how to find its columns' types.</summary>
    class Src
    {
        public string Alias, Table, Db, SqlName;
        public Dictionary<string, Column> Cols;
    }

    class Scope
    {
        public Scope Up;
        public List<Src> Srcs = new List<Src>();
        public Column Find(string qual, string col, out Src found)
        {
            for (var s = this; s != null; s = s.Up)
                foreach (var src in s.Srcs)
                {
                    if (qual != null && !string.Equals(qual, src.Alias, StringComparison.OrdinalIgnoreCase)) continue;
                    Column c;
                    if (src.Cols != null && src.Cols.TryGetValue(col, out c)) { found = src; return c; }
                    if (qual != null) { found = src; return null; }
                }
            found = null;
            return null;
        }
    }

    /// <summary>A translated statement.</summary>
    class Sql
    {
        public string Text, Verb, Table, TableDb;
        public List<Column> Types = new List<Column>();
        public List<string> Assign, Names;
        public HashSet<string> Params = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public bool Rows;
        public int ExecFrom = -1;           // INSERT ... EXEC: where the EXEC statement starts
        public string InsertHead;
        public List<Column> Expect;         // INSERT ... SELECT: the target columns' types
    }

    partial class Tr
    {
        readonly List<Tok> T;
        public int I;
        readonly Session S;
        readonly Frame F;
        bool Dry { get { return S == null; } }
        Scope Sc;
        Dictionary<string, Dictionary<string, Column>> Ctes = new Dictionary<string, Dictionary<string, Column>>(StringComparer.OrdinalIgnoreCase);
        public HashSet<string> Params = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        Src UpdTarget;   // UPDATE ... FROM where the target is one of the FROM's tables

        static readonly HashSet<string> Reserved = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "SELECT", "FROM", "WHERE", "GROUP", "ORDER", "BY", "HAVING", "UNION", "ALL", "EXCEPT", "INTERSECT", "JOIN", "INNER", "LEFT",
            "RIGHT", "FULL", "OUTER", "CROSS", "ON", "AS", "AND", "OR", "NOT", "IN", "IS", "NULL", "LIKE", "BETWEEN", "EXISTS", "CASE",
            "WHEN", "THEN", "ELSE", "END", "INTO", "VALUES", "SET", "INSERT", "UPDATE", "DELETE", "WITH", "OPTION", "FOR", "OUTPUT",
            "DECLARE", "IF", "BEGIN", "WHILE", "RETURN", "EXEC", "EXECUTE", "PRINT", "RAISERROR", "THROW", "COMMIT", "ROLLBACK", "SAVE",
            "USE", "GO", "CREATE", "ALTER", "DROP", "TRUNCATE", "APPLY", "PIVOT", "UNPIVOT", "TOP", "DISTINCT", "COLLATE", "ESCAPE",
            "GOTO", "BREAK", "CONTINUE", "DEFAULT", "MERGE", "WAITFOR", "GRANT", "DENY", "REVOKE", "OPEN", "CLOSE", "FETCH", "DEALLOCATE",
            "OFFSET", "WINDOW", "TRAN", "TRANSACTION", "DBCC", "CHECKPOINT", "KILL", "READTEXT", "WRITETEXT", "UPDATETEXT", "BULK", "OVER" };

        public Tr(List<Tok> tokens, int start, Session s, Frame f)
        {
            T = tokens; I = start; S = s; F = f;
        }

        Tok P { get { return T[I]; } }
        Tok At(int k) { return T[Math.Min(I + k, T.Count - 1)]; }
        bool Kw(string w) { return P.Is(w); }
        bool Eat(string w) { if (P.Is(w)) { I++; return true; } return false; }
        bool EatOp(string o) { if (P.IsOp(o)) { I++; return true; } return false; }
        void Need(string w) { if (!Eat(w)) throw Syntax(); }
        void NeedOp(string o) { if (!EatOp(o)) throw Syntax(); }
        public SqlError Syntax() { return P.Kind == K.End ? new SqlError(102, "Incorrect syntax near the end of the statement.") : new SqlError(102, "Incorrect syntax near '" + P + "'."); }
        static SqlError NotHere(string what) { return new SqlError(40000, "The SQL Server stand-in does not support " + what + "."); }
        public static string Q(string name) { return "`" + name.Replace("`", "``") + "`"; }
        public static string Lit(string s) { return "'" + s.Replace("'", "''") + "'"; }
        bool IsAlias(Tok t) { return t.Kind == K.QId || (t.Kind == K.Id && !Reserved.Contains(t.S) && !t.S.StartsWith("@")); }

        string Name()
        {
            if (!P.IsName && !(P.Kind == K.Var && !P.S.StartsWith("@@"))) throw Syntax();
            return T[I++].S;
        }

        /// <summary>A dotted name such as [db].[dbo].[name] or db..name; empty parts are null.</summary>
        public List<string> Parts()
        {
            var parts = new List<string>();
            while (P.IsOp(".") && parts.Count < 3) { parts.Add(null); I++; }
            parts.Add(Name());
            while (P.IsOp("."))
            {
                I++;
                if (P.IsOp(".")) { parts.Add(null); continue; }
                if (P.IsOp("*")) break;
                parts.Add(Name());
            }
            return parts;
        }

        /// <summary>A balanced (...) skipped.</summary>
        void SkipParens()
        {
            NeedOp("(");
            for (int d = 1; d > 0; I++)
            {
                if (P.Kind == K.End) throw Syntax();
                if (P.IsOp("(")) d++;
                else if (P.IsOp(")")) d--;
            }
        }

        // ---------------------------------------------------------------- names of tables

        /// <summary>The SQLite name of a table that a T-SQL name (db.schema.table, #temp, @table) refers to.</summary>
        string TableName(List<string> parts, out Src src)
        {
            string obj = parts[parts.Count - 1], schema = parts.Count > 1 ? parts[parts.Count - 2] : null, db = parts.Count > 2 ? parts[parts.Count - 3] : null;
            src = new Src { Alias = obj, Table = obj };
            if (obj.StartsWith("@"))
            {
                var v = Dry ? null : F.Get(obj);
                if (!Dry && v.Table == null) throw new SqlError(1087, "Must declare the table variable \"" + obj + "\".");
                src.Table = Dry ? obj : v.Table; src.Db = "temp";
                if (!Dry) src.Cols = S.Columns("temp", src.Table);
                return Q(src.Table);
            }
            if (obj.StartsWith("#"))
            {
                src.Db = "temp";
                if (!Dry) src.Cols = S.Columns("temp", obj);
                return Q(obj);
            }
            if (schema != null && (schema.Equals("sys", StringComparison.OrdinalIgnoreCase) || schema.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase)))
            {
                if (Dry) return Q(obj);
                src.Table = Catalog.Materialize(S, db ?? F.Db, schema, obj);
                src.Db = "temp"; src.Cols = S.Columns("temp", src.Table);
                return Q(src.Table);
            }
            if (parts.Count == 1 && Ctes.ContainsKey(obj)) { src.Cols = Ctes[obj]; return Q(obj); }
            if (schema != null && !schema.Equals("dbo", StringComparison.OrdinalIgnoreCase)) src.Table = obj = schema + "." + obj;
            if (Dry) return Q(obj);
            string alias = S.Attach(db ?? F.Db);
            src.Db = alias ?? "main";
            src.Cols = S.Columns(src.Db, obj);
            return (alias == null ? "" : Q(alias) + ".") + Q(obj);
        }

        // ---------------------------------------------------------------- statements

        /// <summary>SELECT, INSERT, UPDATE or DELETE, with a WITH clause before it.</summary>
        public Sql Statement()
        {
            var r = new Sql();
            string with = "";
            if (Eat("WITH"))
            {
                var ctes = new List<string>();
                do
                {
                    string name = Name();
                    // A column list after the CTE name, as in WITH name (a, b) AS (...), fails
                    // here with a syntax error, while SQL Server accepts it.
                    Need("AS");
                    NeedOp("(");
                    Ctes[name] = null;
                    var q = new Sql();
                    string body = Query(q);
                    NeedOp(")");
                    var map = new Dictionary<string, Column>(StringComparer.OrdinalIgnoreCase);
                    for (int k = 0; k < q.Types.Count; k++)
                        if (q.Assign[k] != null && q.Types[k] != null) map[q.Assign[k]] = q.Types[k];
                    Ctes[name] = map;
                    ctes.Add(Q(name) + " AS (" + body + ")");
                } while (EatOp(","));
                with = "WITH " + string.Join(", ", ctes) + " ";
            }
            if (Kw("SELECT") || P.IsOp("("))
            {
                r.Verb = "SELECT";
                r.Text = with + Query(r, true);
                r.Rows = r.Assign == null || r.Assign.All(a => a == null || !a.StartsWith("@"));
                if (!r.Rows && r.Assign.Any(a => a == null || !a.StartsWith("@"))) throw new SqlError(141, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.");
                r.Names = r.Assign;
                if (r.Rows) r.Assign = null;
            }
            else if (Kw("INSERT")) r.Text = with + Insert(r);
            else if (Kw("UPDATE")) r.Text = with + Update(r);
            else if (Kw("DELETE")) r.Text = with + Delete(r);
            else throw Syntax();
            Params.UnionWith(r.Params);
            r.Params = Params;
            return r;
        }

        // ---------------------------------------------------------------- queries

        /// <summary>A query expression: terms joined by UNION [ALL], then ORDER BY.
        /// r.Types/r.Assign get the first term's item types and names (or assigned variables).</summary>
        string Query(Sql r, bool top = false)
        {
            var sb = new StringBuilder();
            string limit;
            string first = Term(r, out limit, top);
            bool compound = false;
            var terms = new List<string> { first };
            var limits = new List<string> { limit };
            var ops = new List<string>();
            // Only UNION and UNION ALL are read as set operators between terms here; EXCEPT and
            // INTERSECT, which SQL Server supports, are not taken up.
            while (Eat("UNION"))
            {
                string op = Eat("ALL") ? "UNION ALL" : "UNION";
                ops.Add(op);
                string l;
                terms.Add(Term(new Sql(), out l, false));
                limits.Add(l);
                compound = true;
            }
            string tail = "";
            // ORDER BY is read without the OFFSET ... FETCH clause that SQL Server allows after
            // it; those words are left unread here.
            if (Kw("ORDER") && At(1).Is("BY"))
            {
                I += 2;
                var items = new List<string>();
                do
                {
                    var x = Expr();
                    string dir = Eat("DESC") ? " DESC" : (Eat("ASC") ? " ASC" : "");
                    items.Add(x.S + dir);
                } while (EatOp(","));
                tail = " ORDER BY " + string.Join(", ", items);
            }
            // Query hints in OPTION (...) are skipped unread here, where SQL Server would apply
            // them to the query plan.
            if (Kw("OPTION") && At(1).IsOp("(")) { I++; SkipParens(); }
            if (!compound)
            {
                sb.Append(first).Append(tail);
                if (limit != null) sb.Append(" LIMIT ").Append(limit);
                return sb.ToString();
            }
            for (int k = 0; k < terms.Count; k++)
            {
                if (k > 0) sb.Append(' ').Append(ops[k - 1]).Append(' ');
                sb.Append(limits[k] != null ? "SELECT * FROM (" + terms[k] + " LIMIT " + limits[k] + ")" : terms[k]);
            }
            return sb.Append(tail).ToString();
        }

        /// <summary>One SELECT (or a query in parentheses). Its TOP comes back as limit.</summary>
        string Term(Sql r, out string limit, bool top)
        {
            limit = null;
            if (P.IsOp("("))
            {
                I++;
                string inner = Query(r);
                NeedOp(")");
                return "SELECT * FROM (" + inner + ")";
            }
            Need("SELECT");
            var sb = new StringBuilder("SELECT ");
            if (Eat("DISTINCT")) sb.Append("DISTINCT ");
            else Eat("ALL");
            if (Eat("TOP"))
            {
                // TOP takes only a number, a variable or a parenthesized expression here; TOP ...
                // PERCENT and WITH TIES, which SQL Server supports, are not read.
                if (P.IsOp("(")) { I++; limit = Expr().S; NeedOp(")"); }
                else if (P.Kind == K.Num || P.Kind == K.Var) limit = Primary().S;
                else throw Syntax();
            }
            // The FROM clause is read first, so that the select list knows the types of the columns it names.
            int listStart = I;
            var scope = new Scope { Up = Sc };
            int fromAt = FindAhead("FROM");
            if (fromAt >= 0)
            {
                I = fromAt + 1; var outer = Sc; Sc = scope;
                From(scope);
                Sc = outer; I = listStart;
            }
            var saveSc = Sc;
            Sc = scope;
            try
            {
                r.Types = new List<Column>();
                r.Assign = new List<string>();
                var items = new List<string>();
                do items.Add(SelectItem(r)); while (EatOp(","));
                sb.Append(string.Join(", ", items));
                if (Eat("FROM"))
                {
                    scope.Srcs.Clear();
                    sb.Append(" FROM ").Append(From(scope));
                }
                if (Eat("WHERE")) sb.Append(" WHERE ").Append(Expr().S);
                if (Kw("GROUP") && At(1).Is("BY"))
                {
                    I += 2;
                    var g = new List<string>();
                    do g.Add(Expr().S); while (EatOp(","));
                    sb.Append(" GROUP BY ").Append(string.Join(", ", g));
                }
                if (Eat("HAVING")) sb.Append(" HAVING ").Append(Expr().S);
                return sb.ToString();
            }
            finally { Sc = saveSc; }
        }

        string SelectItem(Sql r)
        {
            if (P.IsOp("*")) { I++; r.Types.Add(null); r.Assign.Add("*"); return "*"; }
            if (P.IsName && At(1).IsOp(".") && At(2).IsOp("*")) { string q = Name(); I += 2; r.Types.Add(null); r.Assign.Add("*"); return Q(q) + ".*"; }
            if (P.Kind == K.Var && !P.S.StartsWith("@@") && At(1).IsOp("="))
            {
                string v = T[I].S;
                I += 2;
                var x = Expr();
                r.Types.Add(x.T);
                r.Assign.Add(v);
                return x.S;
            }
            string alias = null;
            if ((P.IsName || P.Kind == K.Str) && At(1).IsOp("=") && !Reserved.Contains(P.S)) { alias = T[I].S; I += 2; }
            var e = Expr();
            if (r.Expect != null && r.Types.Count < r.Expect.Count) e = Coerce(e, r.Expect[r.Types.Count]);
            if (alias == null)
            {
                if (Eat("AS")) { if (P.Kind == K.Str || P.IsName) alias = T[I++].S; else throw Syntax(); }
                else if (P.Kind == K.Str || IsAlias(P)) alias = T[I++].S;
            }
            r.Types.Add(e.T);
            // A column in parentheses, (col), keeps the column's name, as in SQL Server.
            r.Assign.Add(alias ?? e.Name ?? "");
            if (alias != null) return e.S + " AS " + Q(alias);
            return e.Col ? e.S : e.S + " AS " + Q(e.Name ?? "");
        }

        // ---------------------------------------------------------------- FROM

        string From(Scope scope)
        {
            var sb = new StringBuilder(TableSource(scope));
            while (EatOp(",")) sb.Append(", ").Append(TableSource(scope));
            return sb.ToString();
        }

        string TableSource(Scope scope)
        {
            var sb = new StringBuilder(TablePrimary(scope));
            while (IsJoin()) sb.Append(Join(scope));
            return sb.ToString();
        }

        bool IsJoin()
        {
            // Only JOIN, INNER JOIN and LEFT [OUTER] JOIN count as joins here; RIGHT, FULL and
            // CROSS JOIN and CROSS or OUTER APPLY, all valid in SQL Server, are not recognized.
            return Kw("JOIN") || (Kw("INNER") && At(1).Is("JOIN")) || (Kw("LEFT") && (At(1).Is("JOIN") || At(1).Is("OUTER")));
        }

        /// <summary>[INNER] JOIN or LEFT [OUTER] JOIN, also nested: LEFT JOIN a LEFT JOIN b ON ... ON ...</summary>
        string Join(Scope scope)
        {
            string kind = Eat("LEFT") ? "LEFT JOIN" : "JOIN";
            Eat("INNER"); Eat("OUTER");
            Need("JOIN");
            string right = TablePrimary(scope);
            bool nested = false;
            while (IsJoin()) { right += Join(scope); nested = true; }
            if (nested) right = "(" + right + ")";
            Need("ON");
            return " " + kind + " " + right + " ON " + Expr().S;
        }

        /// <summary>Table hints, WITH (NOLOCK) and the like, skipped.</summary>
        void Hints()
        {
            while (Kw("WITH") && At(1).IsOp("(")) { I++; SkipParens(); }
        }

        string TablePrimary(Scope scope)
        {
            string sql;
            Src src;
            if (EatOp("("))
            {
                // A derived table: its columns' types are its select list's.
                var q = new Sql();
                var save = Sc; Sc = scope.Up;
                string inner = Query(q);
                Sc = save;
                NeedOp(")");
                src = new Src { Cols = new Dictionary<string, Column>(StringComparer.OrdinalIgnoreCase) };
                for (int k = 0; k < q.Types.Count; k++)
                    if (q.Types[k] != null && !string.IsNullOrEmpty(q.Assign[k])) src.Cols[q.Assign[k]] = q.Types[k];
                sql = "(" + inner + ")";
            }
            else sql = TableName(Parts(), out src);
            Hints();
            Eat("AS");
            if (IsAlias(P) || P.Kind == K.Str) src.Alias = T[I++].S;
            Hints();
            src.SqlName = sql;
            scope.Srcs.Add(src);
            if (UpdTarget == null && UpdName != null && (string.Equals(src.Alias, UpdName, StringComparison.OrdinalIgnoreCase))) UpdTarget = src;
            return sql + (src.Alias != null && src.Alias != src.Table ? " AS " + Q(src.Alias) : "");
        }

        string UpdName;

        // ---------------------------------------------------------------- expressions

        public X Expr() { return Or(); }

        X Or()
        {
            var l = And();
            while (Eat("OR")) l = new X(l.S + " OR " + And().S);
            return l;
        }

        X And()
        {
            var l = Not();
            while (Eat("AND")) l = new X(l.S + " AND " + Not().S);
            return l;
        }

        X Not()
        {
            if (Eat("NOT")) return new X("NOT " + Not().S);
            return Pred();
        }

        X Pred()
        {
            if (Kw("EXISTS") && At(1).IsOp("("))
            {
                I += 2;
                string q = Sub();
                NeedOp(")");
                return new X("EXISTS (" + q + ")");
            }
            var l = AddSub();
            while (true)
            {
                if (P.Kind == K.Op && (P.S == "=" || P.S == "<>" || P.S == "!=" || P.S == "<" || P.S == ">" || P.S == "<=" || P.S == ">="))
                {
                    string op = T[I++].S;
                    var r = AddSub();
                    l = Compare(l, op, r);
                    continue;
                }
                if (Kw("IS"))
                {
                    I++;
                    bool not = Eat("NOT");
                    Need("NULL");
                    l = new X(l.S + (not ? " IS NOT NULL" : " IS NULL"));
                    continue;
                }
                bool neg = false;
                int save = I;
                if (Kw("NOT") && (At(1).Is("LIKE") || At(1).Is("IN") || At(1).Is("BETWEEN"))) { I++; neg = true; }
                string n = neg ? "NOT " : "";
                if (Eat("LIKE"))
                {
                    l = new X(l.S + " " + n + "LIKE " + AddSub().S);
                    continue;
                }
                if (Eat("IN"))
                {
                    NeedOp("(");
                    if (Kw("SELECT")) { l = new X(l.S + " " + n + "IN (" + Sub() + ")"); NeedOp(")"); continue; }
                    var items = new List<string>();
                    do items.Add(Coerce(AddSub(), l.T).S); while (EatOp(","));
                    NeedOp(")");
                    l = new X(l.S + " " + n + "IN (" + string.Join(", ", items) + ")");
                    continue;
                }
                if (Eat("BETWEEN"))
                {
                    var a = Coerce(AddSub(), l.T);
                    Need("AND");
                    var b = Coerce(AddSub(), l.T);
                    l = new X(l.S + " " + n + "BETWEEN " + a.S + " AND " + b.S);
                    continue;
                }
                I = save;
                return l;
            }
        }

        X Compare(X l, string op, X r)
        {
            X a = Coerce(l, r.T), b = Coerce(r, l.T);
            string s = a.S + " " + op + " " + b.S;
            if (!l.Col && !r.Col && (Types.IsString(l.T) || Types.IsString(r.T)) && !(l.Null || r.Null)) s += " COLLATE NOCASE";
            return new X(s);
        }

        /// <summary>A value meeting a column of another type: literals take the stored form of bit, date and
        /// uniqueidentifier columns; other strings are converted when they run.</summary>
        X Coerce(X x, Column target)
        {
            double d;
            if (target != null && target.Type == SqlType.Bit && x.Num && double.TryParse(x.S, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return new X(d != 0 ? "1" : "0", target);
            if (target == null || x.Null || !(Types.IsString(x.T) || x.Lit != null)) return x;
            if (target.Type == SqlType.Bit || Types.IsDate(target) || target.Type == SqlType.UniqueIdentifier || (Types.IsNumeric(target) && x.Lit == null))
            {
                if (x.Lit != null && !Dry)
                {
                    try { return new X(Value(Types.Convert2(x.Lit, target, 0, false)), target); }
                    catch (SqlError) { }
                }
                if (Types.IsNumeric(target) && target.Type != SqlType.Bit) return x;
                return new X("TS_CONVERT(" + Lit(TypeName(target)) + ", " + x.S + ", 0, 0)", target);
            }
            return x;
        }

        public static string Value(object v)
        {
            if (v == null) return "NULL";
            if (v is string s) return Lit(s);
            if (v is long l) return l.ToString(CultureInfo.InvariantCulture);
            if (v is double d) return d.ToString("R", CultureInfo.InvariantCulture);
            if (v is byte[] b) return "X'" + BitConverter.ToString(b).Replace("-", "") + "'";
            return Lit(Convert.ToString(v, CultureInfo.InvariantCulture));
        }

        public static string TypeName(Column c)
        {
            string n = c.Type.ToString().ToLowerInvariant();
            if (c.Type == SqlType.Decimal) return n + "(" + c.Precision + "," + c.Scale + ")";
            if (c.Length != 0 && (Types.IsString(c) || c.Type == SqlType.Binary || c.Type == SqlType.VarBinary) && c.Type != SqlType.Text && c.Type != SqlType.NText && c.Type != SqlType.Xml)
                return n + "(" + (c.Length < 0 ? "max" : c.Length.ToString(CultureInfo.InvariantCulture)) + ")";
            return n;
        }

        X AddSub()
        {
            var l = MulDiv();
            while (P.Kind == K.Op && (P.S == "+" || P.S == "-" || P.S == "&" || P.S == "|"))
            {
                string op = T[I++].S;
                var r = MulDiv();
                if (op == "+") l = Plus(l, r);
                else if (op == "-" && Types.IsDate(l.T) && !Types.IsDate(r.T)) l = new X("TS_ADDDAYS(" + l.S + ", -(" + r.S + "))", l.T);
                else l = Arith(l, op, r);
            }
            return l;
        }

        X Plus(X l, X r)
        {
            Column lt = l.T, rt = r.T;
            bool ls = Types.IsString(lt) || l.Lit != null, rs = Types.IsString(rt) || r.Lit != null;
            if (ls && rs) return new X("(" + l.S + " || " + r.S + ")", Types.Of(SqlType.NVarChar, -1));
            if (Types.IsDate(lt) && Types.IsNumeric(rt)) return new X("TS_ADDDAYS(" + l.S + ", " + r.S + ")", lt);
            if (Types.IsDate(rt) && Types.IsNumeric(lt)) return new X("TS_ADDDAYS(" + r.S + ", " + l.S + ")", rt);
            if (Types.IsNumeric(lt) && Types.IsNumeric(rt)) return Arith(l, "+", r);
            if ((ls && r.Null) || (rs && l.Null)) return new X("NULL", Types.Of(SqlType.NVarChar, -1)) { Null = true };
            return new X("TS_PLUS(" + l.S + ", " + r.S + ")", ls ? (Types.IsNumeric(rt) ? rt : lt) : rs ? (Types.IsNumeric(lt) ? lt : rt) : lt ?? rt);
        }

        X Arith(X l, string op, X r) { return new X("(" + l.S + " " + op + " " + r.S + ")", Wider(l.T, r.T)) { Num = l.Num && r.Num }; }

        static Column Wider(Column a, Column b)
        {
            if (a == null) return b;
            if (b == null) return a;
            if (!Types.IsNumeric(a) || !Types.IsNumeric(b)) return a;
            if (a.Type == SqlType.Float || b.Type == SqlType.Float) return Types.Of(SqlType.Float);
            if (a.Type == SqlType.Decimal || b.Type == SqlType.Decimal || a.Type == SqlType.Money || b.Type == SqlType.Money)
                return new Column { Type = SqlType.Decimal, Precision = 38, Scale = (byte)Math.Max(a.Scale, b.Scale) };
            return a.Type >= b.Type ? a : b;
        }

        X MulDiv()
        {
            var l = Unary();
            while (P.Kind == K.Op && (P.S == "*" || P.S == "/" || P.S == "%"))
            {
                string op = T[I++].S;
                var r = Unary();
                if (op == "*" || (r.Num && r.S.Trim('0', '.') != "")) l = Arith(l, op, r);
                else l = new X("TS_DIV(" + l.S + ", " + r.S + ", " + (op == "%" ? 1 : 0) + ")", Wider(l.T, r.T));
            }
            return l;
        }

        X Unary()
        {
            if (EatOp("-")) { var x = Unary(); return new X("-" + x.S, x.T) { Num = x.Num }; }
            if (EatOp("+")) return Unary();
            if (EatOp("~")) { var x = Unary(); return new X("~" + x.S, x.T); }
            return Primary();
        }

        X Var(string name)
        {
            if (Dry) return new X("NULL");
            var v = F.Get(name);
            string p = Session.ParamName(name);
            Params.Add(name);
            return new X(p, v.Type);
        }

        string Sub()
        {
            var save = Sc;
            try
            {
                var q = new Sql();
                string s = Query(q);
                SubTypes = q.Types;
                return s;
            }
            finally { Sc = save; }
        }

        List<Column> SubTypes;

        X Primary()
        {
            var t = P;
            switch (t.Kind)
            {
                case K.Num:
                    I++;
                    if (t.S.IndexOfAny(new[] { 'e', 'E' }) >= 0) return new X(double.Parse(t.S, CultureInfo.InvariantCulture).ToString("0.0###############E+0", CultureInfo.InvariantCulture), Types.Of(SqlType.Float)) { Num = true };
                    if (t.S.Contains("."))
                    {
                        int scale = t.S.Length - t.S.IndexOf('.') - 1;
                        return new X(t.S.StartsWith(".") ? "0" + t.S : t.S, new Column { Type = SqlType.Decimal, Precision = (byte)Math.Min(38, Math.Max(t.S.Length - 1, 1)), Scale = (byte)scale }) { Num = true };
                    }
                    long lv;
                    if (!long.TryParse(t.S, out lv)) return new X(t.S, new Column { Type = SqlType.Decimal, Precision = 38 }) { Num = true };
                    return new X(t.S, Types.Of(lv > int.MaxValue ? (lv > long.MaxValue ? SqlType.Decimal : SqlType.BigInt) : SqlType.Int)) { Num = true };
                case K.Str:
                    I++;
                    return new X(Lit(t.S), Types.Of(SqlType.VarChar, Math.Max(t.S.Length, 1))) { Lit = t.S };
                case K.Var:
                    I++;
                    if (t.S.StartsWith("@@")) return Global(t.S);
                    return Var(t.S);
                case K.Op:
                    if (t.S == "(")
                    {
                        I++;
                        if (Kw("SELECT"))
                        {
                            string q = Sub();
                            var types = SubTypes;
                            NeedOp(")");
                            return new X("(" + q + ")", types != null && types.Count == 1 ? types[0] : null);
                        }
                        var x = Expr();
                        if (P.IsOp(",")) throw Syntax();
                        NeedOp(")");
                        var px = new X("(" + x.S + ")", x.T) { Lit = x.Lit, Num = x.Num, Null = x.Null, Name = x.Col ? x.Name : null };
                        if (P.IsOp(".") && At(1).IsName && At(2).IsOp("(")) return XmlMethod(px);
                        return px;
                    }
                    throw Syntax();
                case K.Id:
                case K.QId:
                    if (t.Kind == K.Id)
                    {
                        if (t.Is("NULL")) { I++; return new X("NULL") { Null = true }; }
                        if (t.Is("CASE")) return Case();
                        if (Reserved.Contains(t.S) && !At(1).IsOp("(")) throw Syntax();
                    }
                    int start = I;
                    var parts = Parts();
                    if (P.IsOp("(") && parts.Count > 1 && parts[parts.Count - 1].Equals("value", StringComparison.OrdinalIgnoreCase) && !Reserved.Contains(parts[0]))
                    {
                        I--; I--;
                        return XmlMethod(Column(parts.GetRange(0, parts.Count - 1)));
                    }
                    if (P.IsOp("(")) return Function(parts);
                    if (P.IsOp(".") && At(1).IsOp("*")) throw Syntax();
                    return Column(parts);
            }
            throw Syntax();
        }

        X Column(List<string> parts)
        {
            string col = parts[parts.Count - 1];
            string qual = parts.Count > 1 ? parts[parts.Count - 2] : null;
            if (parts.Any(p => p == null)) throw Syntax();
            Src src = null;
            Column c = Sc == null ? null : Sc.Find(qual, col, out src);
            if (qual == null && UpdTarget != null && src == UpdTarget) qual = UpdTarget.Alias;
            string s = (qual != null ? Q(qual) + "." : "") + Q(col);
            return new X(s, c) { Col = true, Name = col };
        }

        X XmlMethod(X target)
        {
            NeedOp(".");
            string m = Name();
            if (!m.Equals("value", StringComparison.OrdinalIgnoreCase)) throw NotHere("the xml method " + m + "()");
            NeedOp("(");
            var path = Expr();
            NeedOp(",");
            var type = Expr();
            NeedOp(")");
            var c = type.Lit != null ? Types.Parse(type.Lit) : null;
            return new X("TS_CONVERT(" + Lit(c != null ? TypeName(c) : "nvarchar(max)") + ", TS_XMLVALUE(" + target.S + ", " + path.S + "), 0, 0)", c);
        }

        X Now(bool utc)
        {
            return new X("TS_CONVERT('datetime', " + (utc ? "strftime('%Y-%m-%d %H:%M:%f','now')" : "strftime('%Y-%m-%d %H:%M:%f','now','localtime')") + ", 0, 0)", Types.Of(SqlType.DateTime));
        }

        X Global(string name)
        {
            if (Dry) return new X("NULL");
            object v;
            Column c = Types.Of(SqlType.Int);
            // Only @@ROWCOUNT, @@TRANCOUNT and @@SERVERNAME are known here; others, such as
            // @@IDENTITY, @@ERROR or @@VERSION, raise error 137, while SQL Server returns their
            // values.
            switch (name.ToUpperInvariant())
            {
                case "@@ROWCOUNT": v = S.RowCount; break;
                case "@@TRANCOUNT": v = (long)S.TranCount; break;
                case "@@SERVERNAME": v = Catalog.ServerName; c = Types.Of(SqlType.NVarChar, 128); break;
                default: throw new SqlError(137, "Must declare the scalar variable \"" + name + "\".");
            }
            return new X(Value(v), c) { Null = v == null };
        }

        X Case()
        {
            Need("CASE");
            var sb = new StringBuilder("CASE");
            X subject = null;
            if (!Kw("WHEN")) { subject = Expr(); sb.Append(' ').Append(subject.S); }
            Column type = null;
            while (Eat("WHEN"))
            {
                var w = Expr();
                if (subject != null) w = Coerce(w, subject.T);
                Need("THEN");
                var th = Expr();
                if (type == null) type = th.T;
                sb.Append(" WHEN ").Append(w.S).Append(" THEN ").Append(th.S);
            }
            if (Eat("ELSE")) { var e = Expr(); if (type == null) type = e.T; sb.Append(" ELSE ").Append(e.S); }
            Need("END");
            return new X(sb.Append(" END").ToString(), type);
        }

        List<X> Args()
        {
            NeedOp("(");
            var a = new List<X>();
            if (EatOp(")")) return a;
            do a.Add(Expr()); while (EatOp(","));
            NeedOp(")");
            return a;
        }

        string DatePart()
        {
            if (P.Kind == K.Str || P.IsName) return Lit(T[I++].S);
            throw Syntax();
        }

        X Fn(string sql, Column type) { return new X(sql, type); }

        X Function(List<string> parts)
        {
            string name = parts[parts.Count - 1].ToUpperInvariant();
            List<X> a;
            Column INT = Types.Of(SqlType.Int), STR = Types.Of(SqlType.NVarChar, 4000);
            switch (name)
            {
                case "COUNT":
                    {
                        NeedOp("(");
                        string s = EatOp("*") ? "*" : Expr().S;
                        NeedOp(")");
                        return new X("count(" + s + ")", INT);
                    }
                case "SUM": case "AVG": case "MIN": case "MAX":
                    {
                        NeedOp("(");
                        var x = Expr();
                        NeedOp(")");
                        var t = x.T;
                        // SUM over a bit column yields int here, while SQL Server rejects SUM over
                        // bit with an error; widening tinyint and smallint to int matches SQL
                        // Server.
                        if (name == "SUM" && t != null && (t.Type == SqlType.Bit || t.Type == SqlType.TinyInt || t.Type == SqlType.SmallInt)) t = INT;
                        if ((name == "SUM" || name == "AVG") && t != null && t.Type == SqlType.Decimal) t = new Column { Type = SqlType.Decimal, Precision = 38, Scale = name == "AVG" ? (byte)Math.Max((int)t.Scale, 6) : t.Scale };
                        return new X(name.ToLowerInvariant() + "(" + x.S + ")", t);
                    }
                case "ROW_NUMBER":
                    Args();
                    // ROW_NUMBER's OVER takes only ORDER BY here (see Over), so PARTITION BY,
                    // which is valid in SQL Server, gives a syntax error.
                    return Over(new X("row_number()", Types.Of(SqlType.BigInt)));
                case "CAST":
                    {
                        NeedOp("(");
                        var x = Expr();
                        Need("AS");
                        var c = TypeSpec(true);
                        NeedOp(")");
                        return Cast(x, c, "NULL");
                    }
                case "CONVERT":
                    {
                        NeedOp("(");
                        var c = TypeSpec(true);
                        NeedOp(",");
                        var x = Expr();
                        string style = EatOp(",") ? Expr().S : "NULL";
                        NeedOp(")");
                        return Cast(x, c, style);
                    }
                case "ISNULL":
                    a = Args();
                    return new X("ifnull(" + a[0].S + ", " + Coerce(a[1], a[0].T).S + ")", a[0].T ?? a[1].T);
                case "RTRIM": a = Args(); return Fn("rtrim(" + a[0].S + ")", StrType(a[0]));
                case "REPLACE": a = Args(); return Fn("TS_REPLACE(" + a[0].S + ", " + a[1].S + ", " + a[2].S + ")", StrType(a[0]));
                case "CHARINDEX": a = Args(); return Fn("TS_CHARINDEX(" + a[0].S + ", " + a[1].S + ")", INT);
                case "GETDATE": Args(); return Now(false);
                case "GETUTCDATE": Args(); return Now(true);
                case "DATEADD":
                    NeedOp("("); { string part = DatePart(); NeedOp(","); var n = Expr(); NeedOp(","); var d = DateArg(); NeedOp(")"); return Fn("TS_DATEADD(" + part + ", " + n.S + ", " + d.S + ")", Types.IsDate(d.T) ? d.T : Types.Of(SqlType.DateTime)); }
                case "DATEDIFF":
                    NeedOp("("); { string part = DatePart(); NeedOp(","); var x = DateArg(); NeedOp(","); var y = DateArg(); NeedOp(")"); return Fn("TS_DATEDIFF(" + part + ", " + x.S + ", " + y.S + ")", INT); }
                case "NEWID": Args(); return Fn("TS_NEWID()", Types.Of(SqlType.UniqueIdentifier));
                case "SCOPE_IDENTITY": Args(); return new X(Dry ? "NULL" : Value(F.Identity), new Column { Type = SqlType.Decimal, Precision = 38 });
                case "AGENT_DATETIME": a = Args(); return Fn("TS_AGENTDT(" + a[0].S + ", " + a[1].S + ")", Types.Of(SqlType.DateTime));
                case "FILEPROPERTY": a = Args(); return Fn("TS_FILEPROPERTY(" + a[0].S + ", " + a[1].S + ")", INT);
                // SQL Server's SERVERPROPERTY returns sql_variant; here the result becomes an int
                // or nvarchar(128) literal fixed at translation. Only a string-literal argument
                // reaches Catalog.ServerProperty; a variable passes null.
                case "SERVERPROPERTY": { a = Args(); var v = Catalog.ServerProperty(a[0].Lit); return Literal(v, v is long ? INT : Types.Of(SqlType.NVarChar, 128)); }
                // Every login of the stand-in is a sysadmin: it has no logins or server roles of its own.
                case "IS_SRVROLEMEMBER": Args(); return new X("1", INT);
                // DB_NAME ignores its argument here and always gives the current database's name,
                // while SQL Server's DB_NAME(id) returns the name of the database with that id.
                case "DB_NAME": Args(); return new X(Lit(Dry ? "" : F.Db), Types.Of(SqlType.NVarChar, 128));
                case "OBJECT_ID":
                    a = Args();
                    if (Dry) return new X("NULL", INT);
                    // Only a string-literal name reaches Catalog.ObjectId here; any other
                    // expression passes null, and a second object-type argument is ignored. SQL
                    // Server evaluates any expression and filters by that type.
                    return Literal(Catalog.ObjectId(S, F.Db, a[0].Lit), INT);
                case "OBJECT_NAME":
                    a = Args();
                    if (Dry) return new X("NULL", STR);
                    // A second database-id argument to OBJECT_NAME is ignored here, so the name is
                    // always looked up in the current database, unlike SQL Server.
                    return new X("(SELECT name FROM " + Q(Catalog.Materialize(S, F.Db, "sys", "objects")) + " WHERE object_id = " + a[0].S + ")", Types.Of(SqlType.NVarChar, 128));
                case "USER_NAME":
                    a = Args();
                    if (Dry) return new X("NULL", STR);
                    return new X("(SELECT name FROM " + Q(Catalog.Materialize(S, F.Db, "sys", "database_principals")) + " WHERE principal_id = " + a[0].S + ")", Types.Of(SqlType.NVarChar, 128));
            }
            // Schema-qualified calls such as dbo.f(...) also end here with error 195, while SQL
            // Server resolves them as user-defined functions.
            throw new SqlError(195, "'" + parts[parts.Count - 1] + "' is not a recognized built-in function name.");
        }

        static Column StrType(X x) { return Types.IsString(x.T) ? x.T : Types.Of(SqlType.NVarChar, 4000); }
        X Literal(object v, Column c) { return new X(Value(v), c) { Null = v == null }; }

        X DateArg()
        {
            var d = Expr();
            return d.Lit != null ? Coerce(d, Types.Of(SqlType.DateTime)) : d;
        }

        /// <summary>OVER (ORDER BY ...) after ROW_NUMBER().</summary>
        X Over(X f)
        {
            Need("OVER");
            NeedOp("(");
            Need("ORDER"); Need("BY");
            var o = new List<string>();
            do { var x = Expr(); o.Add(x.S + (Eat("DESC") ? " DESC" : (Eat("ASC") ? " ASC" : ""))); } while (EatOp(","));
            NeedOp(")");
            return new X(f.S + " OVER (ORDER BY " + string.Join(", ", o) + ")", f.T);
        }

        X Cast(X x, Column c, string style)
        {
            // A cast to xml passes the value through unchanged here, where SQL Server parses it
            // and raises an error on text that is not well-formed XML.
            if (c.Type == SqlType.Xml) return new X(x.S, c);
            if (x.Lit != null && !Dry && style == "NULL")
            {
                try { return new X(Value(Types.Convert2(x.Lit, c, 0, false)), c) { Lit = Types.IsString(c) ? x.Lit : null }; }
                catch (SqlError) { }
            }
            return new X("TS_CONVERT(" + Lit(TypeName(c)) + ", " + x.S + ", " + style + ", " + (Types.IsDate(x.T) ? 1 : 0) + ")", c);
        }

        /// <summary>A type name: int, nvarchar(256), varchar(max), decimal(18, 2). In CAST/CONVERT strings default to 30.</summary>
        public Column TypeSpec(bool cast, StringBuilder text = null)
        {
            var parts = Parts();
            string n = parts[parts.Count - 1];
            string args = "";
            if (P.IsOp("("))
            {
                I++;
                var a = new List<string>();
                do
                {
                    if (P.Is("max")) { I++; a.Add("max"); }
                    else if (P.Kind == K.Num) a.Add(T[I++].S);
                    else throw Syntax();
                } while (EatOp(","));
                NeedOp(")");
                args = "(" + string.Join(",", a) + ")";
            }
            var c = Types.Parse(n + args);
            if (c == null) throw new SqlError(2715, "Column, parameter, or variable: cannot find data type " + n + ".");
            if (text != null) text.Append(n + args);
            if (cast && args == "" && (Types.IsString(c) && c.Type != SqlType.Text && c.Type != SqlType.NText && c.Type != SqlType.Xml || c.Type == SqlType.VarBinary || c.Type == SqlType.Binary)) c.Length = 30;
            return c;
        }
    }
}
