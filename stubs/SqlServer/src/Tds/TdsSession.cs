// Stand-in for SQL Server (a host program with no build here): one logical TDS session. Answers PRELOGIN and LOGIN7, and
// runs SQL batches, RPCs (sp_executesql, a prepared command's sp_prepexec and sp_execute, and procedures), transaction
// manager requests, bulk loads and attentions through the connection's ISession (src/Engine), writing the response tokens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServer
{
    class TdsSession
    {
        const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
        const ushort More = 0x01, Error = 0x02, Count = 0x10, Attention = 0x20;
        static readonly string[] ProcIds = { "", "sp_cursor", "sp_cursoropen", "sp_cursorprepare", "sp_cursorexecute",
            "sp_cursorprepexec", "sp_cursorunprepare", "sp_cursorfetch", "sp_cursoroption", "sp_cursorclose", "sp_executesql",
            "sp_prepare", "sp_execute", "sp_prepexec", "sp_prepexecrpc", "sp_unprepare" };
        /// <summary>The version the stand-in announces: 13.0.4001 (SQL Server 2016 SP1).</summary>
        static readonly byte[] Version = { 13, 0, 0x0F, 0xA1 };
        static readonly Regex InsertBulk = new Regex(@"^\s*insert\s+bulk\s+(.+?)\s*\(", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        readonly Connection conn;
        readonly Channel channel;
        byte packetId;
        string bulkTable;

        public TdsSession(Connection conn, Channel channel)
        {
            this.conn = conn;
            this.channel = channel;
        }

        public void Run()
        {
            try
            {
                for (var m = channel.Next(); m != null; m = channel.Next())
                {
                    var w = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
                    var r = new TdsReader(m.Item3);
                    if ((m.Item2 & 0x08) != 0 && conn.Session != null) Reset();
                    switch (m.Item1)
                    {
                        case 18: PreLogin(r, w); break;
                        case 16: if (!Login(r, w)) { Send(w); channel.CloseConnection(); return; } break;
                        case 1: Batch(r, w); break;
                        case 3: Rpc(r, w); break;
                        case 14: TransactionRequest(r, w); break;
                        case 7: BulkLoad(r, w); break;
                        case 6: WriteDone(w, Done, Attention, 0, 0); break;
                        default: throw new IOException("TDS packet type " + m.Item1 + " is not served");
                    }
                    Send(w);
                }
            }
            catch (Exception e)
            {
                if (!(e is IOException || e is ObjectDisposedException)) Console.Error.WriteLine(e);
                channel.CloseConnection();
            }
        }

        /// <summary>The response in packets of the negotiated size.</summary>
        void Send(BinaryWriter w)
        {
            var data = ((MemoryStream)w.BaseStream).ToArray();
            int at = 0;
            do
            {
                int n = Math.Min(conn.PacketSize - 8, data.Length - at);
                var p = new byte[n + 8];
                p[0] = 4;
                p[1] = (byte)(at + n == data.Length ? 1 : 0);
                p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
                p[4] = (byte)(conn.Spid >> 8); p[5] = (byte)conn.Spid;
                p[6] = ++packetId;
                Buffer.BlockCopy(data, at, p, 8, n);
                channel.Send(p);
                at += n;
            } while (at < data.Length);
        }

        void PreLogin(TdsReader r, BinaryWriter w)
        {
            byte mars = 0;
            for (int i = 0; r.D[i] != 0xFF; i += 5)
                if (r.D[i] == 4) mars = r.D[r.D[i + 1] << 8 | r.D[i + 2]];
            // VERSION 13.0.4001, ENCRYPTION not supported, INSTOPT ok, THREADID, MARS as asked
            var options = new[] { Version.Concat(new byte[2]).ToArray(), new byte[] { 2 }, new byte[] { 0 }, new byte[0], new[] { mars } };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; offset += options[i++].Length)
            {
                w.Write((byte)i);
                w.Write((byte)(offset >> 8)); w.Write((byte)offset);
                w.Write((byte)0); w.Write((byte)options[i].Length);
            }
            w.Write((byte)0xFF);
            foreach (var o in options) w.Write(o);
        }

        bool Login(TdsReader r, BinaryWriter w)
        {
            Func<int, string> field = at => Encoding.Unicode.GetString(r.D, BitConverter.ToUInt16(r.D, at), BitConverter.ToUInt16(r.D, at + 2) * 2);
            int size = BitConverter.ToInt32(r.D, 8);
            bool integrated = (r.D[25] & 0x80) != 0;   // OptionFlags2 fIntSecurity: the SSPI token is taken as it comes
            // Under integrated security the login is the name of the account running this stub,
            // and in either case no password or token reaches Engine.Open, so nothing is
            // authenticated here, while SQL Server authenticates every login.
            string login = integrated ? Environment.UserName : field(40), database = field(68);
            // An empty database in LOGIN7 falls back to master here, while SQL Server uses the
            // login's default database.
            if (database == "") database = "master";
            try
            {
                lock (conn.SessionLock)
                    if (conn.Session == null)
                    {
                        conn.Session = Engine.Open(database, login);
                        conn.Database = database;
                        conn.Login = login;
                    }
            }
            catch (SqlError e)
            {
                WriteMessage(w, new Message { Number = e.Number, Class = e.Class, Text = e.Message });
                WriteDone(w, Done, Error, 0, 0);
                return false;
            }
            WriteEnvChange(w, 1, conn.Session.Database, "master");
            Token(w, 0xE3, b => { b.Write((byte)7); b.Write((byte)5); b.Write(TdsTypes.Collation); b.Write((byte)0); });
            // The language asked for in LOGIN7 is never read, and us_english is always announced,
            // while SQL Server uses the requested language or the login's default one.
            WriteEnvChange(w, 2, "us_english", "");
            Token(w, 0xAD, b =>
            {
                b.Write((byte)1);
                b.Write(new byte[] { 0x74, 0, 0, 4 });   // TDS 7.4
                BVarChar(b, "Microsoft SQL Server");
                b.Write(Version);
            });
            conn.PacketSize = size < 512 || size > 32767 ? 4096 : size;
            WriteEnvChange(w, 4, conn.PacketSize.ToString(), "4096");
            WriteDone(w, Done, 0, 0, 0);
            return true;
        }

        /// <summary>RESETCONNECTION on a pooled connection's first request: a fresh session on the login's database.</summary>
        void Reset()
        {
            lock (conn.SessionLock)
            {
                conn.Session.Dispose();
                conn.Session = Engine.Open(conn.Database, conn.Login);
            }
        }

        void Batch(TdsReader r, BinaryWriter w)
        {
            r.SkipAllHeaders();
            string sql = r.Unicode((r.D.Length - r.P) / 2);
            var bulk = InsertBulk.Match(sql);
            // Only the table name is taken from INSERT BULK; its column list and WITH options are
            // ignored, and the rows are read against the COLMETADATA of the bulk message alone,
            // while SQL Server applies the statement's options.
            if (bulk.Success) { bulkTable = bulk.Groups[1].Value; WriteDone(w, Done, 0, 0, 0); return; }
            Execute(w, s => s.ExecuteBatch(sql, new List<Parameter>()), null, sql);
        }

        void Rpc(TdsReader r, BinaryWriter w)
        {
            r.SkipAllHeaders();
            while (r.More)
            {
                int n = r.U16();
                string proc = n == 0xFFFF ? (n = r.U16()) < ProcIds.Length ? ProcIds[n] : "#" + n : r.Unicode(n);
                r.U16();   // option flags
                var ps = new List<Parameter>();
                string noValue = null;   // the first parameter sent without value (status bit 2, SqlClient's for a null Value)
                while (r.More && r.D[r.P] != 0x80 && r.D[r.P] != 0xFF && r.D[r.P] != 0xFE)
                {
                    string name = r.BVarChar();
                    byte status = r.U8();
                    var p = TdsTypes.ReadTypeInfo(r);
                    p.Name = name.Length == 0 || name[0] == '@' ? name : "@" + name;
                    p.IsOutput = (status & 1) != 0;
                    if ((status & 2) != 0 && noValue == null) noValue = p.Name;
                    p.Value = TdsTypes.ReadValue(r, p);
                    ps.Add(p);
                }
                if (r.More) r.P++;   // batch separator between RPCs
                bool prepexec = proc.Equals("sp_prepexec", StringComparison.OrdinalIgnoreCase), execute = proc.Equals("sp_execute", StringComparison.OrdinalIgnoreCase);
                if (prepexec || execute || proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                {
                    // sp_executesql: statement, declarations, values; sp_prepexec: handle, declarations, statement, values, and
                    // the statement is kept under a new handle (per connection, as SQL Server keeps them); sp_execute: handle, values.
                    int at = prepexec ? 2 : 0;
                    var text = execute ? null : new[] { ps.Count > at ? (string)ps[at].Value : "", ps.Count > 1 ? (string)ps[1].Value : "" };
                    var args = ps.Skip(execute ? 1 : prepexec ? 3 : 2).ToList();
                    Execute(w, s =>
                    {
                        if (execute && !conn.Prepared.TryGetValue(Convert.ToInt32(ps[0].Value), out text))
                            throw new SqlError(8179, "Could not find prepared statement with handle " + ps[0].Value + ".");
                        // As SQL Server, a parameterized query's parameter without value is refused.
                        string query = "(" + text[1] + ")" + text[0];
                        if (noValue != null) throw new SqlError(8178, "The parameterized query '" + query.Substring(0, Math.Min(64, query.Length)) + "' expects the parameter '" + noValue + "', which was not supplied.");
                        if (prepexec) conn.Prepared[(int)(ps[0].Value = ++conn.LastHandle)] = text;
                        return s.ExecuteBatch(text[0], args);
                    }, ps, execute ? proc + " " + ps[0].Value : text[0], r.More);
                }
                else Execute(w, s => s.ExecuteProcedure(proc, ps), ps, proc, r.More);
            }
        }

        void TransactionRequest(TdsReader r, BinaryWriter w)
        {
            r.SkipAllHeaders();
            int request = r.U16();
            Execute(w, s =>
            {
                // Only begin, commit and rollback are served. The begin request's isolation level
                // and name, and the options of commit and rollback, are never read. Every other
                // request, such as a save point or a distributed transaction, fails with error
                // 8501, while SQL Server serves them all.
                if (request == 5) s.BeginTransaction();
                else if (request == 7) s.CommitTransaction();
                else if (request == 8) s.RollbackTransaction();
                else throw new SqlError(8501, "Distributed transactions (request " + request + ") are not served by this SQL Server stand-in.");
                return new BatchResult();
            }, null, "transaction request " + request, false, request == 8 ? (byte)10 : (byte)9);
        }

        void BulkLoad(TdsReader r, BinaryWriter w)
        {
            var columns = new List<WireParameter>();
            var rows = new List<object[]>();
            while (r.More)
            {
                byte token = r.U8();
                if (token == 0x81)
                    for (int n = r.U16(); n > 0; n--)
                    {
                        r.P += 6;   // user type, flags
                        var c = TdsTypes.ReadTypeInfo(r);
                        if (c.Tds == 0x22 || c.Tds == 0x23 || c.Tds == 0x63) for (int k = r.U8(); k > 0; k--) r.USVarChar();
                        c.Name = r.BVarChar();
                        columns.Add(c);
                    }
                else if (token == 0xD1) rows.Add(columns.Select(c => TdsTypes.ReadValue(r, c)).ToArray());
                else if (token == 0xD2)
                {
                    var nulls = r.Bytes((columns.Count + 7) / 8);
                    rows.Add(columns.Select((c, i) => (nulls[i / 8] & 1 << i % 8) != 0 ? null : TdsTypes.ReadValue(r, c)).ToArray());
                }
                else break;   // DONE
            }
            string table = bulkTable;
            bulkTable = null;
            Execute(w, s =>
            {
                if (table == null) throw new SqlError(4819, "A bulk load came without an INSERT BULK statement.");
                s.BulkInsert(table, columns.Cast<Column>().ToList(), rows);
                var result = new BatchResult();
                result.Results.Add(new RowCount { Count = rows.Count });
                return result;
            }, null, "insert bulk " + table);
        }

        /// <summary>Runs a request on the session and writes its results; rpc holds a procedure call's parameters (null for a
        /// batch). Database and transaction changes go out as ENVCHANGE tokens.</summary>
        void Execute(BinaryWriter w, Func<ISession, BatchResult> run, List<Parameter> rpc, string what, bool more = false, byte endTx = 17)
        {
            BatchResult result = null;
            Message failure = null;
            string dbBefore, dbAfter;
            bool txBefore, txAfter;
            lock (conn.SessionLock)
            {
                var s = conn.Session;
                dbBefore = s.Database;
                txBefore = s.InTransaction;
                conn.Busy = true;
                try { result = run(s); }
                catch (SqlError e) { failure = new Message { Number = e.Number, Class = e.Class, Text = e.Message }; }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    failure = new Message { Number = 0, Text = e.GetType().Name + ": " + e.Message };
                }
                conn.Busy = false;
                dbAfter = s.Database;
                txAfter = s.InTransaction;
            }
            bool error = false;
            byte done = rpc == null ? Done : DoneInProc;
            if (result != null)
                foreach (var res in result.Results)
                {
                    var rs = res as ResultSet;
                    var m = res as Message;
                    if (rs != null && rs.Columns.Count > 0)
                    {
                        WriteColumns(w, rs.Columns);
                        foreach (var row in rs.Rows)
                        {
                            w.Write((byte)0xD1);
                            for (int i = 0; i < rs.Columns.Count; i++) TdsTypes.WriteValue(w, rs.Columns[i], row[i]);
                        }
                        WriteDone(w, done, More | Count, 0xC1, rs.Rows.Count);
                    }
                    else if (res is RowCount) WriteDone(w, done, More | Count, 0xC5, ((RowCount)res).Count);
                    else if (m != null)
                    {
                        WriteMessage(w, m);
                        if (m.IsError) { error = true; WriteDone(w, done, More | Error, 0, 0); Log(m, what); }
                    }
                }
            if (failure != null) { WriteMessage(w, failure); error = true; Log(failure, what); }
            if (!string.Equals(dbBefore, dbAfter, StringComparison.OrdinalIgnoreCase)) WriteEnvChange(w, 1, dbAfter, dbBefore);
            if (txAfter && !txBefore)
            {
                conn.TransactionId++;
                Token(w, 0xE3, b => { b.Write((byte)8); b.Write((byte)8); b.Write(conn.TransactionId); b.Write((byte)0); });
            }
            else if (txBefore && !txAfter)
                Token(w, 0xE3, b => { b.Write(endTx); b.Write((byte)0); b.Write((byte)8); b.Write(conn.TransactionId); });
            ushort status = (ushort)((error ? Error : 0) | (more ? More : 0));
            if (rpc == null) { WriteDone(w, Done, status, 0, 0); return; }
            if (result != null)
            {
                w.Write((byte)0x79);
                w.Write(result.ReturnStatus ?? 0);
                for (int i = 0; i < rpc.Count; i++)
                {
                    if (!rpc[i].IsOutput) continue;
                    var p = rpc[i];
                    var back = result.OutputParameters.FirstOrDefault(o => string.Equals(o.Name, p.Name, StringComparison.OrdinalIgnoreCase));
                    w.Write((byte)0xAC);
                    w.Write((ushort)i);
                    BVarChar(w, p.Name);
                    w.Write((byte)1);
                    w.Write(0);
                    w.Write((ushort)1);
                    TdsTypes.WriteTypeInfo(w, p);
                    TdsTypes.WriteValue(w, p, back != null ? back.Value : p.Value);
                }
            }
            WriteDone(w, DoneProc, status, 0, 0);
        }

        static void Log(Message m, string what)
        {
            Console.Error.WriteLine("Error " + m.Number + ": " + m.Text + "\n  in: " + what);
        }

        static void WriteColumns(BinaryWriter w, List<Column> columns)
        {
            w.Write((byte)0x81);
            w.Write((ushort)columns.Count);
            foreach (var c in columns)
            {
                w.Write(0);
                w.Write((ushort)(c.Nullable ? 1 : 0));
                TdsTypes.WriteTypeInfo(w, c);
                BVarChar(w, c.Name ?? "");
            }
        }

        static void WriteDone(BinaryWriter w, byte token, ushort status, ushort command, long count)
        {
            w.Write(token);
            w.Write(status);
            w.Write(command);
            w.Write(count);
        }

        static void WriteMessage(BinaryWriter w, Message m)
        {
            Token(w, m.IsError ? (byte)0xAA : (byte)0xAB, b =>
            {
                b.Write(m.Number);
                b.Write(m.State);
                b.Write(m.Class);
                b.Write((ushort)(m.Text ?? "").Length);
                b.Write(Encoding.Unicode.GetBytes(m.Text ?? ""));
                BVarChar(b, Environment.MachineName);
                BVarChar(b, "");
                b.Write(m.Line);
            });
        }

        static void WriteEnvChange(BinaryWriter w, byte type, string now, string before)
        {
            Token(w, 0xE3, b => { b.Write(type); BVarChar(b, now); BVarChar(b, before); });
        }

        /// <summary>A token with a 2-byte length before its body.</summary>
        static void Token(BinaryWriter w, byte token, Action<BinaryWriter> body)
        {
            var m = new MemoryStream();
            body(new BinaryWriter(m, Encoding.Unicode));
            w.Write(token);
            w.Write((ushort)m.Length);
            m.WriteTo(w.BaseStream);
        }

        static void BVarChar(BinaryWriter w, string s)
        {
            w.Write((byte)s.Length);
            w.Write(Encoding.Unicode.GetBytes(s));
        }
    }
}
