// Part of the stand-in for SQL Server (a host program with no build here): the procedural part of T-SQL that batches and
// stored procedures use (DECLARE/SET, IF/ELSE, WHILE, BEGIN/END, TRY/CATCH, RETURN, EXEC, RAISERROR, transactions), parsed
// into statements that run one by one; SELECT/INSERT/UPDATE/DELETE are translated (Translator.cs) when they run.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SqlServer.Lite
{
    abstract class St { public int Line; }
    class StDml : St { public int From; public StExec Exec; }
    class StDdl : St { public int From; }
    class StBlock : St { public List<St> Body = new List<St>(); }
    class StIf : St { public int Cond; public St Then, Else; }
    class StWhile : St { public int Cond; public St Body; }
    class StDeclare : St { public List<Decl> Vars = new List<Decl>(); }
    class Decl { public string Name; public Column Type; public int Init = -1, Table = -1; }
    class StSet : St { public string Var, Op; public int Expr; }
    class StOption : St { public string Option, Value; }
    class StExec : St { public string Ret; public List<string> Proc; public List<Arg> Args = new List<Arg>(); public int Dynamic = -1; }
    class Arg { public string Name, Text; public int Expr = -1; public bool Output, Default; }
    class StReturn : St { public int Expr = -1; }
    class StPrint : St { public int Expr; }
    class StRaise : St { public List<int> Args = new List<int>(); }
    class StThrow : St { public List<int> Args = new List<int>(); }
    class StTry : St { public StBlock Try, Catch; }
    class StTran : St { public string Kind, Name; }
    class StUse : St { public string Db; }
    class StFlow : St { public bool Break; }
    class StWait : St { public int Expr; }
    class StNop : St { }

    /// <summary>Splits a token list into statements. Expressions and DML are kept as positions in the token list.</summary>
    class Parser
    {
        readonly List<Tok> T;
        int I;
        public Parser(List<Tok> tokens, int start = 0) { T = tokens; I = start; }
        Tok P { get { return T[I]; } }
        Tok At(int k) { return T[Math.Min(I + k, T.Count - 1)]; }
        bool Eat(string w) { if (P.Is(w)) { I++; return true; } return false; }
        SqlError Syntax() { return new Tr(T, I, null, null).Syntax(); }

        static readonly HashSet<string> Starts = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "SELECT", "INSERT", "UPDATE", "DELETE", "WITH", "DECLARE", "SET", "IF", "ELSE", "WHILE", "BEGIN", "END", "RETURN", "EXEC", "EXECUTE",
            "PRINT", "RAISERROR", "THROW", "COMMIT", "ROLLBACK", "SAVE", "USE", "CREATE", "ALTER", "DROP", "TRUNCATE", "GRANT", "DENY", "REVOKE",
            "BREAK", "CONTINUE", "WAITFOR", "GOTO", "MERGE", "DBCC", "CHECKPOINT" };

        public List<St> Batch()
        {
            var list = new List<St>();
            bool first = true;
            while (P.Kind != K.End)
            {
                if (P.IsOp(";")) { I++; continue; }
                if (first && P.IsName && !Starts.Contains(P.S) && (At(1).Kind == K.End || At(1).IsOp(";") || At(1).IsOp(".") || At(1).Kind != K.Op))
                    list.Add(Exec(P.Line));
                else list.Add(Statement());
                first = false;
            }
            return list;
        }

        /// <summary>Where the expression that starts here ends.</summary>
        int Expr()
        {
            int at = I;
            var tr = new Tr(T, I, null, null);
            tr.Expr();
            I = tr.I;
            return at;
        }

        St Statement()
        {
            int line = P.Line;
            St st = Statement0();
            st.Line = line;
            if (P.IsOp(";")) I++;
            return st;
        }

        St Statement0()
        {
            if (P.IsOp("(")) return Dml();
            if (!P.IsName || P.Kind == K.QId) throw Syntax();
            switch (P.S.ToUpperInvariant())
            {
                case "SELECT": case "INSERT": case "UPDATE": case "DELETE": case "WITH": return Dml();
                case "BEGIN":
                    if (At(1).Is("TRAN") || At(1).Is("TRANSACTION") || At(1).Is("DISTRIBUTED"))
                    {
                        I++; Eat("DISTRIBUTED"); I++;
                        return new StTran { Kind = "BEGIN", Name = TranName() };
                    }
                    if (At(1).Is("TRY"))
                    {
                        I += 2;
                        var tr = new StTry { Try = Block("TRY") };
                        if (!(P.Is("BEGIN") && At(1).Is("CATCH"))) throw Syntax();
                        I += 2;
                        tr.Catch = Block("CATCH");
                        return tr;
                    }
                    I++;
                    return Block(null);
                case "IF":
                    {
                        I++;
                        var s = new StIf { Cond = Expr() };
                        s.Then = Statement();
                        while (P.IsOp(";")) I++;
                        if (Eat("ELSE")) s.Else = Statement();
                        return s;
                    }
                case "WHILE":
                    {
                        I++;
                        var s = new StWhile { Cond = Expr() };
                        s.Body = Statement();
                        return s;
                    }
                case "DECLARE": return Declare();
                case "SET": return Set();
                case "EXEC": case "EXECUTE": I++; return Exec(P.Line);
                case "RETURN":
                    {
                        I++;
                        var s = new StReturn();
                        if (P.Kind != K.End && !P.IsOp(";") && !(P.Kind == K.Id && Starts.Contains(P.S))) s.Expr = Expr();
                        return s;
                    }
                case "PRINT": I++; return new StPrint { Expr = Expr() };
                case "RAISERROR":
                    {
                        I++;
                        var s = new StRaise();
                        if (!P.IsOp("(")) throw Syntax();
                        I++;
                        do s.Args.Add(Expr()); while (P.IsOp(",") && ++I > 0);
                        if (!P.IsOp(")")) throw Syntax();
                        I++;
                        if (Eat("WITH")) { do I++; while (P.IsOp(",") && ++I > 0); }
                        return s;
                    }
                case "THROW":
                    {
                        I++;
                        var s = new StThrow();
                        if (P.Kind != K.End && !P.IsOp(";") && !(P.Kind == K.Id && Starts.Contains(P.S)))
                            do s.Args.Add(Expr()); while (P.IsOp(",") && ++I > 0);
                        return s;
                    }
                case "COMMIT": case "ROLLBACK":
                    {
                        string kind = P.S.ToUpperInvariant();
                        I++;
                        if (!Eat("TRAN") && !Eat("TRANSACTION")) Eat("WORK");
                        return new StTran { Kind = kind, Name = TranName() };
                    }
                case "SAVE":
                    I++;
                    if (!Eat("TRAN")) if (!Eat("TRANSACTION")) throw Syntax();
                    return new StTran { Kind = "SAVE", Name = TranName() };
                case "USE": I++; return new StUse { Db = T[I++].S };
                case "BREAK": I++; return new StFlow { Break = true };
                case "CONTINUE": I++; return new StFlow();
                case "WAITFOR":
                    I++;
                    if (!Eat("DELAY")) throw new SqlError(40000, "The SQL Server stand-in supports only WAITFOR DELAY.");
                    return new StWait { Expr = Expr() };
                case "CREATE": case "ALTER": case "DROP": case "TRUNCATE": case "GRANT": case "DENY": case "REVOKE":
                    {
                        int at = I;
                        var tr = new Tr(T, I, null, null);
                        tr.Ddl();
                        I = tr.I;
                        return new StDdl { From = at };
                    }
                case "DBCC": case "CHECKPOINT":
                    I++;
                    while (P.Kind != K.End && !P.IsOp(";") && !(P.Kind == K.Id && Starts.Contains(P.S))) I++;
                    return new StNop();
                case "MERGE": throw new SqlError(40000, "The SQL Server stand-in does not support MERGE.");
                case "GOTO": throw new SqlError(40000, "The SQL Server stand-in does not support GOTO.");
            }
            throw Syntax();
        }

        string TranName()
        {
            if (P.Kind == K.Var || (P.IsName && !Starts.Contains(P.S) && !P.Is("ELSE"))) return T[I++].S;
            return null;
        }

        StBlock Block(string kind)
        {
            var b = new StBlock();
            while (!P.Is("END"))
            {
                if (P.Kind == K.End) throw Syntax();
                if (P.IsOp(";")) { I++; continue; }
                b.Body.Add(Statement());
            }
            I++;
            if (kind != null && !Eat(kind)) throw Syntax();
            return b;
        }

        St Dml()
        {
            var st = new StDml { From = I };
            var tr = new Tr(T, I, null, null);
            var q = tr.Statement();
            I = tr.I;
            if (q.ExecFrom >= 0)
            {
                I = q.ExecFrom + 1;
                st.Exec = Exec(P.Line);
            }
            return st;
        }

        St Declare()
        {
            I++;
            var s = new StDeclare();
            do
            {
                if (P.Kind != K.Var) throw Syntax();
                var d = new Decl { Name = T[I++].S };
                Eat("AS");
                if (P.Is("TABLE"))
                {
                    I++;
                    d.Table = I;
                    new Tr(T, I, null, null).CreateTable("`t`", true);
                    SkipParens();
                }
                else if (P.Is("CURSOR")) throw new SqlError(40000, "The SQL Server stand-in does not support cursors.");
                else
                {
                    var tr = new Tr(T, I, null, null);
                    d.Type = tr.TypeSpec(false);
                    I = tr.I;
                    if (P.IsOp("=")) { I++; d.Init = Expr(); }
                }
                s.Vars.Add(d);
            } while (P.IsOp(",") && ++I > 0);
            return s;
        }

        void SkipParens()
        {
            int d = 0;
            do { if (P.IsOp("(")) d++; else if (P.IsOp(")")) d--; I++; } while (d > 0 && P.Kind != K.End);
        }

        St Set()
        {
            I++;
            if (P.Kind == K.Var && !P.S.StartsWith("@@"))
            {
                var s = new StSet { Var = T[I++].S };
                if (P.Kind != K.Op || !(P.S == "=" || P.S.Length == 2 && P.S[1] == '=' && "+-*/%&|^".IndexOf(P.S[0]) >= 0)) throw Syntax();
                s.Op = T[I++].S;
                s.Expr = Expr();
                return s;
            }
            var o = new StOption { Option = P.S.ToUpperInvariant() };
            int start = I;
            while (P.Kind != K.End && !P.IsOp(";") && !(I > start && P.Kind == K.Id && Starts.Contains(P.S))) { o.Value = P.S.ToUpperInvariant(); I++; }
            if (o.Option == "IDENTITY_INSERT" || o.Option == "ROWCOUNT") o.Value = T[I - 1].S.ToUpperInvariant();
            return o;
        }

        StExec Exec(int line)
        {
            var s = new StExec { Line = line };
            if (P.IsOp("("))
            {
                I++;
                s.Dynamic = Expr();
                if (!P.IsOp(")")) throw Syntax();
                I++;
                return s;
            }
            if (P.Kind == K.Var && At(1).IsOp("=")) { s.Ret = P.S; I += 2; }
            if (P.Kind == K.Var) throw new SqlError(40000, "The SQL Server stand-in does not support EXEC of a procedure named by a variable.");
            var tr = new Tr(T, I, null, null);
            s.Proc = new List<string>();
            while (P.IsOp(".")) { s.Proc.Add(null); I++; }
            if (!P.IsName) throw Syntax();
            s.Proc.Add(T[I++].S);
            while (P.IsOp(".")) { I++; if (P.IsOp(".")) { s.Proc.Add(null); continue; } s.Proc.Add(T[I++].S); }
            if (P.Kind == K.End || P.IsOp(";") || (P.Kind == K.Id && Starts.Contains(P.S) && !At(1).IsOp("="))) return s;
            do
            {
                var a = new Arg();
                if (P.Kind == K.Var && At(1).IsOp("=")) { a.Name = P.S; I += 2; }
                if (P.Is("DEFAULT")) { a.Default = true; I++; }
                else if ((P.Kind == K.Id && !P.Is("NULL") && !P.S.StartsWith("@")) || P.Kind == K.QId)
                {
                    var parts = new List<string> { T[I++].S };
                    while (P.IsOp(".") && At(1).IsName) { I++; parts.Add(T[I++].S); }
                    a.Text = string.Join(".", parts);
                }
                else a.Expr = Expr();
                if (Eat("OUTPUT") || Eat("OUT")) a.Output = true;
                s.Args.Add(a);
            } while (P.IsOp(",") && ++I > 0);
            return s;
        }

        /// <summary>CREATE PROCEDURE name [(] @p type [= default] [OUTPUT], ... [)] [WITH ...] AS: the parameters and the body.</summary>
        public static Proc Procedure(string text)
        {
            var t = Lexer.Scan(text);
            var p = new Parser(t);
            var proc = new Proc { Tokens = t };
            if (p.Eat("CREATE") || p.Eat("ALTER")) { if (p.Eat("OR")) p.Eat("ALTER"); }
            if (!p.Eat("PROCEDURE") && !p.Eat("PROC")) throw p.Syntax();
            var name = new List<string> { t[p.I++].S };
            while (p.P.IsOp(".")) { p.I++; name.Add(t[p.I++].S); }
            proc.Name = name[name.Count - 1];
            bool paren = p.P.IsOp("(");
            if (paren) p.I++;
            while (p.P.Kind == K.Var)
            {
                var d = new Decl { Name = t[p.I++].S };
                p.Eat("AS");
                var tr = new Tr(t, p.I, null, null);
                d.Type = tr.TypeSpec(false);
                p.I = tr.I;
                p.Eat("VARYING");
                if (p.P.IsOp("=")) { p.I++; d.Init = p.Expr(); }
                bool output = p.Eat("OUTPUT") || p.Eat("OUT");
                p.Eat("READONLY");
                proc.Params.Add(d);
                if (output) proc.Outputs.Add(d.Name);
                if (!p.P.IsOp(",")) break;
                p.I++;
            }
            if (paren) { if (!p.P.IsOp(")")) throw p.Syntax(); p.I++; }
            if (p.Eat("WITH")) { do p.I++; while (p.P.IsOp(",") && ++p.I > 0); }
            if (p.Eat("FOR")) p.Eat("REPLICATION");
            if (!p.Eat("AS")) throw p.Syntax();
            proc.Body = new List<St>();
            while (p.P.Kind != K.End)
            {
                if (p.P.IsOp(";")) { p.I++; continue; }
                proc.Body.Add(p.Statement());
            }
            return proc;
        }
    }

    class Proc
    {
        public string Name;
        public List<Tok> Tokens;
        public List<Decl> Params = new List<Decl>();
        public HashSet<string> Outputs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public List<St> Body;
    }

    class Var { public Column Type; public object Value; public string Table; }

    /// <summary>A batch's or a procedure's variables, its tokens and the database it runs in.</summary>
    class Frame
    {
        static int next;
        public readonly int Id = System.Threading.Interlocked.Increment(ref next);
        public List<Tok> T;
        public string Db;
        public Dictionary<string, Var> Vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
        public List<string> Tables = new List<string>();
        public SqlError Caught;
        public int? Return;
        public object Identity;  // SCOPE_IDENTITY()
        public bool Nested;     // a procedure or dynamic SQL: the #temp tables it creates end with it
        public Var Get(string name)
        {
            Var v;
            if (!Vars.TryGetValue(name, out v)) throw new SqlError(137, "Must declare the scalar variable \"" + name + "\".");
            return v;
        }
    }

    enum Flow { Next, Break, Continue, Return }

    /// <summary>An error raised by THROW: unlike RAISERROR, it ends the batch.</summary>
    class Thrown : SqlError { public Thrown(int n, string m) : base(n, m, 16) { } }

    /// <summary>Thrown when the client's attention stops a batch.</summary>
    class Cancelled : Exception { }

    partial class Session
    {
        internal int TryDepth;

        static bool Continues(SqlError e)
        {
            if (e is Thrown) return false;
            switch (e.Number)
            {
                case 2627: case 2601: case 515: case 547: case 8152: case 2628: case 50000: case 3902: case 3903: case 2714: case 3701: return true;
            }
            return e.Number > 50000;
        }

        void Report(SqlError e)
        {
            Out.Add(new Message { Number = e.Number, Class = e.Class == 0 ? (byte)16 : e.Class, Text = e.Message });
            LastError = e.Number;
        }

        internal Flow RunList(List<St> list, Frame f)
        {
            foreach (var st in list)
            {
                if (cancelled) throw new Cancelled();
                Flow r;
                try { r = Exec(st, f); }
                catch (SqlError e) when (TryDepth == 0 && !XactAbort && Continues(e)) { Report(e); continue; }
                if (r != Flow.Next) return r;
            }
            return Flow.Next;
        }

        /// <summary>The value of the expression at token position at, in stored form, with its type.</summary>
        internal object Eval(Frame f, int at, out Column type)
        {
            var tr = new Tr(f.T, at, this, f);
            var x = tr.Expr();
            type = x.T;
            if (x.Null) return null;
            if (x.Num && !x.S.Contains("(")) { long l; if (long.TryParse(x.S, out l)) return l; }
            var q = new Sql { Text = "SELECT " + x.S, Params = tr.Params };
            return Scalar(q, f);
        }

        internal object Eval(Frame f, int at) { Column t; return Eval(f, at, out t); }

        bool Condition(Frame f, int at)
        {
            var tr = new Tr(f.T, at, this, f);
            var x = tr.Expr();
            var v = Scalar(new Sql { Text = "SELECT CASE WHEN " + x.S + " THEN 1 ELSE 0 END", Params = tr.Params }, f);
            return Convert.ToInt64(v) == 1;
        }

        internal void Assign(Var v, object value, Column from)
        {
            v.Value = v.Type == null ? value : Types.Convert2(value, v.Type, 0, Types.IsDate(from) || (from == null && Types.IsDate(v.Type)));
        }

        Flow Exec(St st, Frame f)
        {
            switch (st)
            {
                case StDml d: ExecDml(d, f); LastError = 0; return Flow.Next;
                case StDdl d: new Tr(f.T, d.From, this, f).Ddl(); LastError = 0; return Flow.Next;
                case StBlock b: return RunList(b.Body, f);
                case StIf s:
                    if (Condition(f, s.Cond)) return Exec(s.Then, f);
                    return s.Else != null ? Exec(s.Else, f) : Flow.Next;
                case StWhile s:
                    while (Condition(f, s.Cond))
                    {
                        if (cancelled) throw new Cancelled();
                        var r = Exec(s.Body, f);
                        if (r == Flow.Break) break;
                        if (r == Flow.Return) return r;
                    }
                    return Flow.Next;
                case StDeclare s:
                    foreach (var d in s.Vars)
                    {
                        if (f.Vars.ContainsKey(d.Name)) throw new SqlError(134, "The variable name '" + d.Name + "' has already been declared. Variable names must be unique within a query batch or stored procedure.");
                        var v = new Var { Type = d.Type };
                        if (d.Table >= 0)
                        {
                            v.Table = d.Name + "$" + f.Id;
                            var tr = new Tr(f.T, d.Table, this, f);
                            foreach (var sql in tr.CreateTable(Tr.Q(v.Table), true)) NonQuery(sql, f);
                            f.Tables.Add(v.Table);
                            SchemaChanged();
                        }
                        f.Vars[d.Name] = v;
                        if (d.Init >= 0) { Column t; var val = Eval(f, d.Init, out t); Assign(v, val, t); }
                    }
                    return Flow.Next;
                case StSet s:
                    {
                        var v = f.Get(s.Var);
                        if (v.Table != null) throw new SqlError(137, "Must declare the scalar variable \"" + s.Var + "\".");
                        Column t;
                        var val = Eval(f, s.Expr, out t);
                        if (s.Op != "=")
                        {
                            var q = new Sql { Text = "SELECT " + (s.Op == "+=" && (Types.IsString(v.Type) || val is string) ? "@a || @b" : "@a " + s.Op[0] + " @b") };
                            val = Scalar2(q.Text, v.Value, val);
                        }
                        Assign(v, val, t);
                        RowCount = 1;
                        return Flow.Next;
                    }
                case StOption o: SetOption(o); return Flow.Next;
                case StExec e: CallExec(e, f, null); return Flow.Next;
                case StReturn r:
                    if (r.Expr >= 0) { var v = Eval(f, r.Expr); f.Return = v == null ? 0 : (int)Convert.ToInt64(v); }
                    return Flow.Return;
                case StPrint p:
                    Out.Add(new Message { Number = 0, Class = 0, Text = Types.StorageString(Eval(f, p.Expr)) ?? "" });
                    return Flow.Next;
                case StRaise r: Raise(r, f); return Flow.Next;
                case StThrow t:
                    if (t.Args.Count == 0)
                    {
                        if (f.Caught == null) throw new SqlError(10704, "To rethrow an error, a THROW statement must be used inside a CATCH block.");
                        throw f.Caught;
                    }
                    {
                        int n = (int)Convert.ToInt64(Eval(f, t.Args[0]));
                        throw new Thrown(n, Types.StorageString(Eval(f, t.Args[1])));
                    }
                case StTry t:
                    {
                        TryDepth++;
                        Flow r;
                        try { r = Exec(t.Try, f); }
                        catch (SqlError e)
                        {
                            TryDepth--;
                            var prev = f.Caught;
                            f.Caught = e;
                            LastError = e.Number;
                            try { return Exec(t.Catch, f); }
                            finally { f.Caught = prev; }
                        }
                        TryDepth--;
                        return r;
                    }
                case StTran t: Tran(t.Kind, t.Name); return Flow.Next;
                case StUse u:
                    {
                        string db = Engine.Find(u.Db);
                        if (db == null) throw new SqlError(911, "Database '" + u.Db + "' does not exist. Make sure that the name is entered correctly.");
                        Attach(db);
                        f.Db = db;
                        if (NestLevel == 0) CtxDb = db;
                        Out.Add(new Message { Number = 5701, Class = 0, Text = "Changed database context to '" + db + "'." });
                        return Flow.Next;
                    }
                case StFlow fl: return fl.Break ? Flow.Break : Flow.Continue;
                case StWait w:
                    {
                        var v = Types.StorageString(Eval(f, w.Expr));
                        var until = DateTime.Now + TimeSpan.Parse(v);
                        while (DateTime.Now < until) { if (cancelled) throw new Cancelled(); System.Threading.Thread.Sleep(20); }
                        return Flow.Next;
                    }
                case StNop _: return Flow.Next;
            }
            throw new InvalidOperationException(st.GetType().Name);
        }

        void Raise(StRaise r, Frame f)
        {
            object msg = Eval(f, r.Args[0]);
            int severity = r.Args.Count > 1 ? (int)Convert.ToInt64(Eval(f, r.Args[1])) : 16;
            var args = r.Args.Skip(3).Select(a => Eval(f, a)).ToList();
            int number = 50000;
            string text;
            if (msg is long l) { number = (int)l; text = "Error " + l + " was raised."; }
            else text = Format(Types.StorageString(msg), args);
            if (severity <= 10) { Out.Add(new Message { Number = number, Class = (byte)severity, Text = text }); return; }
            throw new SqlError(number, text, (byte)Math.Min(severity, 25));
        }

        /// <summary>RAISERROR's printf-style message: %s, %d, %i, %u and %%.</summary>
        static string Format(string s, List<object> args)
        {
            var sb = new System.Text.StringBuilder();
            int a = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '%' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
                int j = i + 1;
                if (s[j] == '%') { sb.Append('%'); i = j; continue; }
                while (j < s.Length && "-+ #0123456789.lhI".IndexOf(s[j]) >= 0) j++;
                if (j < s.Length && "sdiuxXo".IndexOf(s[j]) >= 0)
                {
                    sb.Append(a < args.Count ? (args[a] == null ? "(null)" : Types.StorageString(args[a])) : "(null)");
                    a++;
                    i = j;
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        void SetOption(StOption o)
        {
            bool on = o.Value == "ON";
            switch (o.Option)
            {
                case "NOCOUNT": NoCount = on; break;
                case "FMTONLY": FmtOnly = on; break;
                case "XACT_ABORT": XactAbort = on; break;
            }
        }

        internal void Tran(string kind, string name)
        {
            switch (kind)
            {
                case "BEGIN":
                    if (TranCount == 0) NonQuery("BEGIN IMMEDIATE", null);
                    TranCount++;
                    break;
                case "COMMIT":
                    if (TranCount == 0) throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                    if (--TranCount == 0) { NonQuery("COMMIT", null); Savepoints.Clear(); }
                    break;
                case "ROLLBACK":
                    if (TranCount == 0) throw new SqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                    if (name != null && Savepoints.Contains(name)) { NonQuery("ROLLBACK TO " + Tr.Q(name), null); break; }
                    NonQuery("ROLLBACK", null);
                    TranCount = 0;
                    Savepoints.Clear();
                    break;
                case "SAVE":
                    if (TranCount == 0) throw new SqlError(628, "Cannot issue SAVE TRANSACTION when there is no active transaction.");
                    NonQuery("SAVEPOINT " + Tr.Q(name), null);
                    Savepoints.Add(name);
                    break;
            }
        }

        readonly HashSet<string> Savepoints = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        void ExecDml(StDml d, Frame f)
        {
            var tr = new Tr(f.T, d.From, this, f);
            var q = tr.Statement();
            if (d.Exec != null) { InsertExec(q, d.Exec, f); return; }
            if (q.IntoTable != null) { SelectInto(q, f); return; }
            RunSql(q, f);
        }

        /// <summary>INSERT ... EXEC: the rows of the procedure's result sets go into the table.</summary>
        void InsertExec(Sql q, StExec e, Frame f)
        {
            var sets = new List<Result>();
            CallExec(e, f, sets);
            int n = 0;
            foreach (var rs in sets.OfType<ResultSet>())
            {
                if (rs.Rows.Count == 0) continue;
                int cols = rs.Columns.Count;
                if (q.Types != null && cols != q.Types.Count) throw new SqlError(213, "Column name or number of supplied values does not match table definition.");
                string sql = q.InsertHead + " VALUES (" + string.Join(", ", Enumerable.Range(0, cols).Select(k => "@__v" + k)) + ")";
                foreach (var row in rs.Rows)
                {
                    var vals = row.Select((v, k) => q.Types != null && q.Types[k] != null ? Types.Convert2(Types.ToStorage(v), q.Types[k], 0, v is DateTime) : Types.ToStorage(v)).ToArray();
                    NonQuery(sql, null, vals);
                    n++;
                }
            }
            foreach (var m in sets.OfType<Message>()) Out.Add(m);
            RowCount = n;
            if (!NoCount) Out.Add(new RowCount { Count = n });
        }

        void SelectInto(Sql q, Frame f)
        {
            string name = Tr.Q(q.IntoTable);
            bool typed = q.Names.All(a => !string.IsNullOrEmpty(a) && a != "*") && q.Types.All(t => t != null);
            if (typed)
            {
                NonQuery("CREATE TEMP TABLE " + name + " (" + string.Join(", ", q.Names.Select((a, k) => Tr.Q(a) + " " + Types.Decl(Tr.TypeName(q.Types[k])) + (Types.IsString(q.Types[k]) ? " COLLATE NOCASE" : ""))) + ")", f);
                RowCount = NonQuery("INSERT INTO " + name + " " + q.Text, f, null, q.Params);
            }
            else RowCount = NonQuery("CREATE TEMP TABLE " + name + " AS " + q.Text, f, null, q.Params);
            if (f.Nested) f.Tables.Add(q.IntoTable);
            SchemaChanged();
            if (!NoCount) Out.Add(new RowCount { Count = (int)RowCount });
        }

        /// <summary>EXEC of a procedure from a batch or a procedure; sets is where its result sets go (INSERT ... EXEC).</summary>
        void CallExec(StExec e, Frame f, List<Result> sets)
        {
            var saveOut = Out;
            if (sets != null) Out = sets;
            try
            {
                if (e.Dynamic >= 0)
                {
                    string text = Types.StorageString(Eval(f, e.Dynamic));
                    RunNested(text, f.Db, null, null);
                    return;
                }
                var args = new List<ArgValue>();
                foreach (var a in e.Args)
                {
                    var av = new ArgValue { Name = a.Name, Output = a.Output, Default = a.Default };
                    if (a.Text != null) av.Value = a.Text;
                    else if (a.Expr >= 0)
                    {
                        av.Value = Eval(f, a.Expr, out av.Type);
                        if (a.Output)
                        {
                            var tk = f.T[a.Expr];
                            if (tk.Kind != K.Var) throw new SqlError(179, "Cannot use the OUTPUT option when passing a constant to a stored procedure.");
                            av.Target = f.Get(tk.S);
                        }
                    }
                    args.Add(av);
                }
                int status = Call(e.Proc, args, f.Db);
                foreach (var av in args) if (av.Target != null && av.Returned) Assign(av.Target, av.Value, av.Type);
                if (e.Ret != null) f.Get(e.Ret).Value = (long)status;
            }
            finally { Out = saveOut; }
        }

        /// <summary>A batch of text run inside another (EXEC(@sql), sp_executesql), in its own frame.</summary>
        internal Frame RunNested(string text, string db, List<Decl> decls, List<ArgValue> args)
        {
            var t = Lexer.Scan(text);
            var stmts = new Parser(t).Batch();
            var f = new Frame { T = t, Db = db, Nested = true };
            if (decls != null) Bind(f, decls, args, "sp_executesql", null);
            NestLevel++;
            try { RunList(stmts, f); }
            finally { NestLevel--; DropFrame(f); }
            if (decls != null) ReturnOutputs(f, args, null);
            return f;
        }

        void Bind(Frame f, List<Decl> decls, List<ArgValue> args, string proc, HashSet<string> outputs)
        {
            int pos = 0;
            var given = new Dictionary<string, ArgValue>(StringComparer.OrdinalIgnoreCase);
            foreach (var a in args)
            {
                if (a.Name == null || a.Name == "")
                {
                    if (given.Count > pos) throw new SqlError(119, "Must pass parameter number " + (pos + 1) + " and subsequent parameters as '@name = value'. After the form '@name = value' has been used, all subsequent parameters must be passed in the form '@name = value'.");
                    if (pos >= decls.Count) throw new SqlError(8144, "Procedure or function " + proc + " has too many arguments specified.");
                    a.Name = decls[pos].Name;
                    pos++;
                }
                if (!decls.Any(d => d.Name.Equals(a.Name, StringComparison.OrdinalIgnoreCase))) throw new SqlError(8145, a.Name + " is not a parameter for procedure " + proc + ".");
                given[a.Name] = a;
            }
            foreach (var d in decls)
            {
                var v = new Var { Type = d.Type };
                f.Vars[d.Name] = v;
                ArgValue a;
                if (given.TryGetValue(d.Name, out a) && !a.Default) Assign(v, a.Value, a.Type);
                else if (d.Init >= 0) { Column t; var val = Eval(f, d.Init, out t); Assign(v, val, t); }
                else if (a == null || a.Default) throw new SqlError(201, "Procedure or function '" + proc + "' expects parameter '" + d.Name + "', which was not supplied.");
            }
        }

        void ReturnOutputs(Frame f, List<ArgValue> args, HashSet<string> outputs)
        {
            foreach (var a in args)
                if (a.Output && (outputs == null || outputs.Contains(a.Name)))
                {
                    var v = f.Vars[a.Name];
                    a.Value = v.Value; a.Type = v.Type; a.Returned = true;
                }
        }

        /// <summary>Runs a procedure (a stored one, or a system procedure of the engine) and gives its return status.</summary>
        internal int Call(List<string> name, List<ArgValue> args, string db)
        {
            string proc = name[name.Count - 1];
            if (name.Count >= 3 && name[name.Count - 3] != null) db = Engine.Find(name[name.Count - 3]) ?? throw new SqlError(911, "Database '" + name[name.Count - 3] + "' does not exist. Make sure that the name is entered correctly.");
            int? sys = Catalog.SystemProcedure(this, proc, args, db);
            if (sys != null) return sys.Value;
            string text = ProcText(db, proc) ?? (proc.StartsWith("sp_", StringComparison.OrdinalIgnoreCase) ? ProcText("master", proc) : null);
            if (text == null) throw new SqlError(2812, "Could not find stored procedure '" + string.Join(".", name.Where(n => n != null)) + "'.");
            var p = Procs.GetOrAdd(text, Parser.Procedure);
            if (NestLevel >= 32) throw new SqlError(217, "Maximum stored procedure, function, trigger, or view nesting level exceeded (limit 32).");
            var f = new Frame { T = p.Tokens, Db = db, Nested = true };
            bool noCount = NoCount;
            NestLevel++;
            try
            {
                Bind(f, p.Params, args, p.Name, p.Outputs);
                RunList(p.Body, f);
            }
            finally { NestLevel--; NoCount = noCount; DropFrame(f); }
            ReturnOutputs(f, args, p.Outputs);
            return f.Return ?? 0;
        }

        static readonly System.Collections.Concurrent.ConcurrentDictionary<string, Proc> Procs = new System.Collections.Concurrent.ConcurrentDictionary<string, Proc>();

        void DropFrame(Frame f)
        {
            foreach (var t in f.Tables)
                try { NonQuery("DROP TABLE IF EXISTS temp." + Tr.Q(t), null); } catch (SqlError) { }
            if (f.Tables.Count > 0) SchemaChanged();
        }
    }

    class ArgValue
    {
        public string Name;
        public object Value;
        public Column Type;
        public bool Output, Default, Returned;
        public Var Target;
    }
}
