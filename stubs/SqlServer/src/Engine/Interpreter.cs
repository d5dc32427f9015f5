// Part of the stand-in for SQL Server (a host program with no build here): the procedural part of T-SQL that batches and
// stored procedures use (DECLARE/SET, IF/ELSE, BEGIN/END, RETURN, EXEC, RAISERROR, transactions), parsed into statements
// that run one by one; SELECT/INSERT/UPDATE/DELETE are translated (Translator.cs) when they run.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SqlServer.Lite
{
    abstract class St { }
    class StDml : St { public int From; public StExec Exec; }
    class StDdl : St { public int From; }
    class StBlock : St { public List<St> Body = new List<St>(); }
    class StIf : St { public int Cond; public St Then, Else; }
    class StDeclare : St { public List<Decl> Vars = new List<Decl>(); }
    class Decl { public string Name; public Column Type; public int Init = -1, Table = -1; }
    class StSet : St { public string Var; public int Expr; }
    class StOption : St { public string Option, Value; }
    class StExec : St { public string Ret; public List<string> Proc; public List<Arg> Args = new List<Arg>(); }
    class Arg { public string Name, Text; public int Expr = -1; public bool Output; }
    class StReturn : St { public int Expr = -1; }
    class StRaise : St { public List<int> Args = new List<int>(); }
    class StTran : St { public string Kind; }

    /// <summary>Splits a token list into statements. Expressions and DML are kept as positions in the token list.</summary>
    class Parser
    {
        readonly List<Tok> T;
        int I;
        public Parser(List<Tok> tokens) { T = tokens; }
        Tok P { get { return T[I]; } }
        Tok At(int k) { return T[Math.Min(I + k, T.Count - 1)]; }
        bool Eat(string w) { if (P.Is(w)) { I++; return true; } return false; }
        SqlError Syntax() { return new Tr(T, I, null, null).Syntax(); }

        static readonly HashSet<string> Starts = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "SELECT", "INSERT", "UPDATE", "DELETE", "WITH", "DECLARE", "SET", "IF", "ELSE", "BEGIN", "END", "RETURN", "EXEC", "EXECUTE",
            "RAISERROR", "COMMIT", "ROLLBACK", "CREATE", "ALTER", "DROP", "TRUNCATE" };

        /// <summary>The statements of a batch; a batch that starts with a bare procedure name runs it.</summary>
        public List<St> Batch()
        {
            var list = new List<St>();
            if (P.IsName && !Starts.Contains(P.S) && (At(1).Kind != K.Op || At(1).IsOp(";") || At(1).IsOp("."))) list.Add(Exec());
            while (P.Kind != K.End)
            {
                if (P.IsOp(";")) { I++; continue; }
                list.Add(Statement());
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
            St st = Statement0();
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
                    I++;
                    if (Eat("TRAN") || Eat("TRANSACTION")) return new StTran { Kind = "BEGIN" };
                    return Block();
                case "IF":
                    {
                        I++;
                        var s = new StIf { Cond = Expr() };
                        s.Then = Statement();
                        while (P.IsOp(";")) I++;
                        if (Eat("ELSE")) s.Else = Statement();
                        return s;
                    }
                case "DECLARE": return Declare();
                case "SET": return Set();
                case "EXEC": case "EXECUTE": I++; return Exec();
                case "RETURN":
                    {
                        I++;
                        var s = new StReturn();
                        if (P.Kind != K.End && !P.IsOp(";") && !(P.Kind == K.Id && Starts.Contains(P.S))) s.Expr = Expr();
                        return s;
                    }
                case "RAISERROR":
                    {
                        I++;
                        var s = new StRaise();
                        if (!P.IsOp("(")) throw Syntax();
                        I++;
                        do s.Args.Add(Expr()); while (P.IsOp(",") && ++I > 0);
                        if (!P.IsOp(")")) throw Syntax();
                        I++;
                        return s;
                    }
                case "COMMIT": case "ROLLBACK":
                    {
                        string kind = P.S.ToUpperInvariant();
                        I++;
                        if (!Eat("TRAN")) Eat("TRANSACTION");
                        return new StTran { Kind = kind };
                    }
                case "CREATE": case "ALTER": case "DROP": case "TRUNCATE":
                    {
                        int at = I;
                        var tr = new Tr(T, I, null, null);
                        tr.Ddl();
                        I = tr.I;
                        return new StDdl { From = at };
                    }
            }
            // WHILE, PRINT, TRY...CATCH, GOTO and other statements not handled above are syntax
            // errors here, though SQL Server runs them.
            throw Syntax();
        }

        StBlock Block()
        {
            var b = new StBlock();
            while (!P.Is("END"))
            {
                if (P.Kind == K.End) throw Syntax();
                if (P.IsOp(";")) { I++; continue; }
                b.Body.Add(Statement());
            }
            I++;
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
                st.Exec = Exec();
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
                var tr = new Tr(T, I, null, null);
                if (P.Is("TABLE"))
                {
                    d.Table = ++tr.I;
                    tr.CreateTable("`t`", true);
                    I = tr.I;
                }
                else
                {
                    d.Type = tr.TypeSpec(false);
                    I = tr.I;
                    if (P.IsOp("=")) { I++; d.Init = Expr(); }
                }
                s.Vars.Add(d);
            } while (P.IsOp(",") && ++I > 0);
            return s;
        }

        /// <summary>SET @v = expr, or SET option ON/OFF (NOCOUNT, FMTONLY; the others are ignored).</summary>
        St Set()
        {
            I++;
            if (P.Kind == K.Var && !P.S.StartsWith("@@"))
            {
                var s = new StSet { Var = T[I++].S };
                if (!P.IsOp("=")) throw Syntax();
                I++;
                s.Expr = Expr();
                return s;
            }
            var o = new StOption { Option = P.S.ToUpperInvariant() };
            int start = I;
            while (P.Kind != K.End && !P.IsOp(";") && !(I > start && P.Kind == K.Id && Starts.Contains(P.S))) { o.Value = P.S.ToUpperInvariant(); I++; }
            return o;
        }

        /// <summary>EXEC [@status =] proc [[@p =] value [OUTPUT], ...], from the procedure's name on.</summary>
        StExec Exec()
        {
            var s = new StExec();
            if (P.Kind == K.Var && At(1).IsOp("=")) { s.Ret = P.S; I += 2; }
            var tr = new Tr(T, I, null, null);
            s.Proc = tr.Parts();
            I = tr.I;
            if (P.Kind == K.End || P.IsOp(";") || (P.Kind == K.Id && Starts.Contains(P.S) && !At(1).IsOp("="))) return s;
            do
            {
                var a = new Arg();
                if (P.Kind == K.Var && At(1).IsOp("=")) { a.Name = P.S; I += 2; }
                if ((P.Kind == K.Id && !P.Is("NULL")) || P.Kind == K.QId)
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

        /// <summary>CREATE PROCEDURE name @p type [= default] [OUTPUT], ... AS body: the parameters and the body.</summary>
        public static Proc Procedure(string text)
        {
            var t = Lexer.Scan(text);
            var p = new Parser(t);
            var proc = new Proc { Tokens = t };
            var tr = new Tr(t, 2, null, null);   // after CREATE PROCEDURE
            var name = tr.Parts();
            p.I = tr.I;
            proc.Name = name[name.Count - 1];
            while (p.P.Kind == K.Var)
            {
                var d = new Decl { Name = t[p.I++].S };
                tr = new Tr(t, p.I, null, null);
                d.Type = tr.TypeSpec(false);
                p.I = tr.I;
                if (p.P.IsOp("=")) { p.I++; d.Init = p.Expr(); }
                if (p.Eat("OUTPUT") || p.Eat("OUT")) proc.Outputs.Add(d.Name);
                proc.Params.Add(d);
                if (!p.P.IsOp(",")) break;
                p.I++;
            }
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

    /// <summary>Thrown when the client's attention stops a batch.</summary>
    class Cancelled : Exception { }

    partial class Session
    {
        /// <summary>Errors after which SQL Server goes on with the batch's next statement.</summary>
        static bool Continues(SqlError e)
        {
            switch (e.Number)
            {
                // Only these errors let the batch go on here; others, such as 8134 divide by zero,
                // end the whole batch, where SQL Server ends just that statement and runs the
                // rest.
                case 2627: case 2601: case 515: case 547: case 8152: case 2628: case 50000: case 3902: case 3903: case 2714: case 3701: return true;
            }
            return e.Number > 50000;
        }

        void Report(SqlError e)
        {
            Out.Add(new Message { Number = e.Number, Class = e.Class == 0 ? (byte)16 : e.Class, Text = e.Message });
        }

        /// <summary>Runs the statements; true when a RETURN ended them.</summary>
        internal bool RunList(List<St> list, Frame f)
        {
            foreach (var st in list)
            {
                if (cancelled) throw new Cancelled();
                try { if (Exec(st, f)) return true; }
                catch (SqlError e) when (Continues(e)) { Report(e); }
            }
            return false;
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

        /// <summary>Runs one statement; true when it is a RETURN.</summary>
        bool Exec(St st, Frame f)
        {
            switch (st)
            {
                case StDml d: ExecDml(d, f); break;
                case StDdl d: new Tr(f.T, d.From, this, f).Ddl(); break;
                case StBlock b: return RunList(b.Body, f);
                case StIf s:
                    if (Condition(f, s.Cond)) return Exec(s.Then, f);
                    return s.Else != null && Exec(s.Else, f);
                case StDeclare s:
                    // A variable exists here only once its DECLARE runs, so one declared in an IF
                    // branch that is not taken is unknown later (error 137); in SQL Server it is
                    // declared for the rest of the batch, holding NULL.
                    foreach (var d in s.Vars)
                    {
                        if (f.Vars.ContainsKey(d.Name)) throw new SqlError(134, "The variable name '" + d.Name + "' has already been declared. Variable names must be unique within a query batch or stored procedure.");
                        var v = new Var { Type = d.Type };
                        if (d.Table >= 0)
                        {
                            v.Table = d.Name + "$" + f.Id;
                            // Table variables are SQLite temporary tables, which a ROLLBACK
                            // undoes, while SQL Server's table variables keep their rows through a
                            // rollback.
                            NonQuery(new Tr(f.T, d.Table, this, f).CreateTable(Tr.Q(v.Table), true), f);
                            f.Tables.Add(v.Table);
                            SchemaChanged();
                        }
                        f.Vars[d.Name] = v;
                        if (d.Init >= 0) { Column t; var val = Eval(f, d.Init, out t); Assign(v, val, t); }
                    }
                    break;
                case StSet s:
                    {
                        var v = f.Get(s.Var);
                        Column t;
                        var val = Eval(f, s.Expr, out t);
                        Assign(v, val, t);
                        RowCount = 1;
                        break;
                    }
                case StOption o:
                    if (o.Option == "NOCOUNT") NoCount = o.Value == "ON";
                    else if (o.Option == "FMTONLY") FmtOnly = o.Value == "ON";
                    break;
                case StExec e: CallExec(e, f, null); break;
                case StReturn r:
                    if (r.Expr >= 0) { var v = Eval(f, r.Expr); f.Return = v == null ? 0 : (int)Convert.ToInt64(v); }
                    return true;
                case StRaise r:
                    {
                        // RAISERROR(message, severity, state): the message as error 50000.
                        int severity = (int)Convert.ToInt64(Eval(f, r.Args[1]));
                        // Only the message and severity are read: the state and substitution
                        // arguments are ignored, a numeric message id is not looked up in
                        // sys.messages, and every severity, even 10 or less, is thrown as error
                        // 50000, while SQL Server sends severities of 10 or less as informational
                        // messages.
                        throw new SqlError(50000, Types.StorageString(Eval(f, r.Args[0])), (byte)Math.Min(severity, 25));
                    }
                case StTran t: Tran(t.Kind); break;
            }
            return false;
        }

        internal void Tran(string kind)
        {
            switch (kind)
            {
                case "BEGIN":
                    if (TranCount == 0) NonQuery("BEGIN IMMEDIATE", null);
                    TranCount++;
                    break;
                case "COMMIT":
                    if (TranCount == 0) throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                    if (--TranCount == 0) NonQuery("COMMIT", null);
                    break;
                case "ROLLBACK":
                    if (TranCount == 0) throw new SqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                    NonQuery("ROLLBACK", null);
                    TranCount = 0;
                    break;
            }
        }

        void ExecDml(StDml d, Frame f)
        {
            var q = new Tr(f.T, d.From, this, f).Statement();
            if (d.Exec == null) { RunSql(q, f); return; }
            // INSERT ... EXEC: the rows of the procedure's result sets go into the table.
            var sets = new List<Result>();
            CallExec(d.Exec, f, sets);
            int n = 0;
            foreach (var rs in sets.OfType<ResultSet>())
            {
                if (q.Types != null && rs.Rows.Count > 0 && rs.Columns.Count != q.Types.Count) throw new SqlError(213, "Column name or number of supplied values does not match table definition.");
                n += InsertRows(q.InsertHead, q.Types, rs.Rows);
            }
            foreach (var m in sets.OfType<Message>()) Out.Add(m);
            RowCount = n;
            if (!NoCount) Out.Add(new RowCount { Count = n });
        }

        /// <summary>EXEC of a procedure from a batch or a procedure; sets is where its result sets go (INSERT ... EXEC).</summary>
        void CallExec(StExec e, Frame f, List<Result> sets)
        {
            var saveOut = Out;
            if (sets != null) Out = sets;
            try
            {
                var args = new List<ArgValue>();
                foreach (var a in e.Args)
                {
                    var av = new ArgValue { Name = a.Name, Output = a.Output };
                    if (a.Text != null) av.Value = a.Text;
                    else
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

        /// <summary>A batch of text run inside another (sp_executesql, sp_MSforeachtable), in its own frame.</summary>
        internal void RunNested(string text, string db, List<Decl> decls, List<ArgValue> args)
        {
            var t = Lexer.Scan(text);
            var stmts = new Parser(t).Batch();
            var f = new Frame { T = t, Db = db, Nested = true };
            if (decls != null) Bind(f, decls, args, "sp_executesql");
            try { RunList(stmts, f); }
            finally { DropFrame(f); }
            if (decls != null) ReturnOutputs(f, args, null);
        }

        void Bind(Frame f, List<Decl> decls, List<ArgValue> args, string proc)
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
                if (given.TryGetValue(d.Name, out a)) Assign(v, a.Value, a.Type);
                else if (d.Init >= 0) { Column t; var val = Eval(f, d.Init, out t); Assign(v, val, t); }
                else throw new SqlError(201, "Procedure or function '" + proc + "' expects parameter '" + d.Name + "', which was not supplied.");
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
            var f = new Frame { T = p.Tokens, Db = db, Nested = true };
            bool noCount = NoCount;
            try
            {
                Bind(f, p.Params, args, p.Name);
                RunList(p.Body, f);
            }
            finally { NoCount = noCount; DropFrame(f); }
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
        public bool Output, Returned;
        public Var Target;
    }
}
