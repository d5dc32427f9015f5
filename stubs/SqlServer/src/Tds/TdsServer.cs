// Stand-in for SQL Server (a host program with no build here): the TDS listener. Accepts connections on 127.0.0.1 and
// [::1], a thread per connection that reads TDS packets, plain or in SMP frames when the client asked for MARS, and hands
// each logical session's messages to a TdsSession running on a thread of its own.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServer
{
    public static class TdsServer
    {
        public static void Run(int port)
        {
            var threads = new List<Thread>();
            foreach (var ip in new[] { IPAddress.Loopback, IPAddress.IPv6Loopback })
            {
                var listener = new TcpListener(ip, port);
                try { listener.Start(); }
                catch (SocketException e) when (ip.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    Console.Error.WriteLine("Not listening on [::1]: " + e.Message);
                    continue;
                }
                var t = new Thread(() =>
                {
                    while (true) new Thread(new Connection(listener.AcceptTcpClient()).Run) { IsBackground = true }.Start();
                });
                t.Start();
                threads.Add(t);
            }
            Console.WriteLine("SQL Server stand-in listening on port " + port + ", data in " + Engine.DataFolder);
            foreach (var t in threads) t.Join();
        }
    }

    /// <summary>One TCP connection. Its login's ISession is shared by its SMP (MARS) channels.</summary>
    class Connection
    {
        static int lastSpid = 50;
        public readonly int Spid = Interlocked.Increment(ref lastSpid);
        public readonly object SessionLock = new object();
        public ISession Session;
        public string Database, Login;
        public long TransactionId;
        /// <summary>The statements that sp_prepexec kept, by handle: statement and parameter declarations.</summary>
        public readonly Dictionary<int, string[]> Prepared = new Dictionary<int, string[]>();
        public int LastHandle;
        public int PacketSize = 4096;
        /// <summary>Set while a request runs on the session, so that an attention cancels only that.</summary>
        public volatile bool Busy;
        readonly TcpClient client;
        readonly Stream stream;
        readonly Dictionary<int, Channel> channels = new Dictionary<int, Channel>();

        public Connection(TcpClient client)
        {
            this.client = client;
            client.NoDelay = true;
            stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                var head = new byte[16];
                while (Read(head, 0, 1))
                {
                    if (head[0] == 0x53)
                    {   // SMP header: SMID, FLAGS, SID, LENGTH, SEQNUM, WNDW
                        if (!Read(head, 1, 15)) break;
                        byte flags = head[1];
                        int sid = BitConverter.ToUInt16(head, 2);
                        var payload = new byte[BitConverter.ToInt32(head, 4) - 16];
                        if (!Read(payload, 0, payload.Length)) break;
                        var ch = Channel(sid);
                        ch.Window(BitConverter.ToUInt32(head, 12));
                        if ((flags & 8) != 0) { ch.Received(payload); ch.Ack(); }
                        if ((flags & 4) != 0) { ch.Close(); lock (channels) channels.Remove(sid); }
                    }
                    else
                    {
                        if (!Read(head, 1, 7)) break;
                        var packet = new byte[head[2] << 8 | head[3]];
                        Buffer.BlockCopy(head, 0, packet, 0, 8);
                        if (!Read(packet, 8, packet.Length - 8)) break;
                        Channel(-1).Received(packet);
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                lock (channels) foreach (var ch in channels.Values) ch.Close();
                client.Close();
                lock (SessionLock) if (Session != null) Session.Dispose();
            }
        }

        Channel Channel(int sid)
        {
            Channel ch;
            lock (channels) if (!channels.TryGetValue(sid, out ch)) channels[sid] = ch = new Channel(this, sid);
            return ch;
        }

        bool Read(byte[] b, int at, int n)
        {
            for (int got; n > 0; at += got, n -= got)
                if ((got = stream.Read(b, at, n)) <= 0) return false;
            return true;
        }

        public void Write(byte[] b)
        {
            lock (stream) stream.Write(b, 0, b.Length);
        }

        public void Close() { client.Close(); }
    }

    /// <summary>A logical TDS session: the plain connection (sid -1) or one SMP session. Gathers packets into messages
    /// for its TdsSession; an attention cancels what runs at once. For SMP it keeps the sequence numbers and windows.</summary>
    class Channel
    {
        readonly Connection conn;
        readonly int sid;
        readonly BlockingCollection<Tuple<byte, byte, byte[]>> queue = new BlockingCollection<Tuple<byte, byte, byte[]>>();
        MemoryStream message;
        byte type, status;
        uint seq, window = 4, received;
        bool closed;

        public Channel(Connection conn, int sid)
        {
            this.conn = conn;
            this.sid = sid;
            new Thread(new TdsSession(conn, this).Run) { IsBackground = true }.Start();
        }

        /// <summary>One or more whole TDS packets from the reader thread.</summary>
        public void Received(byte[] b)
        {
            for (int at = 0, len; at + 8 <= b.Length; at += len)
            {
                len = b[at + 2] << 8 | b[at + 3];
                if (b[at] == 6)
                {
                    var s = conn.Session;
                    if (s != null && conn.Busy) s.Cancel();
                    queue.Add(Tuple.Create((byte)6, b[at + 1], new byte[0]));
                    continue;
                }
                if (message == null) { message = new MemoryStream(); type = b[at]; status = b[at + 1]; }
                message.Write(b, at + 8, len - 8);
                if ((b[at + 1] & 1) == 0) continue;
                queue.Add(Tuple.Create(type, status, message.ToArray()));
                message = null;
            }
        }

        /// <summary>The next message (type, status of its first packet, data), or null once the channel is closed.</summary>
        public Tuple<byte, byte, byte[]> Next()
        {
            try { return queue.Take(); }
            catch (InvalidOperationException) { return null; }
        }

        public void Close()
        {
            queue.CompleteAdding();
            lock (this) { closed = true; Monitor.PulseAll(this); }
        }

        public void Window(uint w)
        {
            lock (this) { window = w; Monitor.PulseAll(this); }
        }

        public void Ack()
        {
            lock (this) { received++; conn.Write(Smp(2, null)); }
        }

        public void Send(byte[] packet)
        {
            if (sid < 0) { conn.Write(packet); return; }
            lock (this)
            {
                while (seq >= window && !closed) Monitor.Wait(this);
                if (closed) throw new IOException("MARS session closed");
                seq++;
                conn.Write(Smp(8, packet));
            }
        }

        byte[] Smp(byte flags, byte[] packet)
        {
            int n = 16 + (packet == null ? 0 : packet.Length);
            var b = new byte[n];
            b[0] = 0x53;
            b[1] = flags;
            BitConverter.GetBytes((ushort)sid).CopyTo(b, 2);
            BitConverter.GetBytes(n).CopyTo(b, 4);
            BitConverter.GetBytes(seq).CopyTo(b, 8);
            BitConverter.GetBytes(received + 4).CopyTo(b, 12);
            if (packet != null) packet.CopyTo(b, 16);
            return b;
        }

        public void CloseConnection() { conn.Close(); }
    }
}
