// Part of the stand-in for SQL Server (a host program with no build here): the engine's entry point. Each database is an
// SQLite file <DataFolder>/<Database>.db (name matched case-insensitively); Open gives a session on one, RunScript runs a
// T-SQL script (batches split on GO lines) into one, creating it when it is new.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using SqlServer.Lite;

namespace SqlServer
{
    public static class Engine
    {
        public static string DataFolder;
        static readonly object Gate = new object();
        static bool ready;
        static readonly List<Session> sessions = new List<Session>();

        static void Init()
        {
            lock (Gate)
            {
                if (ready) return;
                Fn.RegisterAll();
                ready = true;
            }
        }

        public static ISession Open(string database, string login)
        {
            Init();
            string db = Find(database);
            if (db == null) throw new SqlError(4060, "Cannot open database \"" + database + "\" requested by the login. The login failed.", 11);
            var s = new Session(db, login);
            lock (sessions) sessions.Add(s);
            return s;
        }

        public static void RunScript(string database, string scriptPath)
        {
            Init();
            if (Find(database) == null) Create(database);
            string text = File.ReadAllText(scriptPath);
            // Only a line of GO alone, with an optional trailing comment, ends a batch; sqlcmd's
            // GO n, which repeats a batch, is left in the batch text here.
            var batches = Regex.Split(text, @"^[ \t]*GO[ \t]*(?:--[^\n]*)?\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            using (var s = Open(database, "sa"))
            {
                int line = 1;
                foreach (var b in batches)
                {
                    if (b.Trim().Length > 0)
                    {
                        var r = s.ExecuteBatch(b, null);
                        var e = r.Results.OfType<Message>().FirstOrDefault(m => m.IsError);
                        if (e != null) throw new SqlError(e.Number, e.Text + " (" + Path.GetFileName(scriptPath) + ", batch starting at line " + line + ")", e.Class);
                    }
                    line += b.Count(c => c == '\n') + 1;
                }
            }
        }

        internal static string Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            return Databases().FirstOrDefault(d => d.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        internal static IEnumerable<string> Databases()
        {
            return Directory.GetFiles(DataFolder, "*.db").Select(f => Path.GetFileNameWithoutExtension(f)).OrderBy(n => n, StringComparer.OrdinalIgnoreCase).ToList();
        }

        internal static string PathOf(string db) { return Path.Combine(DataFolder, db + ".db"); }

        static readonly string[] SystemDbs = { "master", "tempdb", "model", "msdb" };

        internal static int DatabaseId(string db)
        {
            int k = Array.FindIndex(SystemDbs, d => d.Equals(db, StringComparison.OrdinalIgnoreCase));
            if (k >= 0) return k + 1;
            // User databases are numbered from 5 in sorted name order, so an id can shift when
            // another database is created, while SQL Server fixes a database_id when the database
            // is created.
            return 5 + Databases().Where(d => !SystemDbs.Contains(d, StringComparer.OrdinalIgnoreCase)).ToList().FindIndex(d => d.Equals(db, StringComparison.OrdinalIgnoreCase));
        }

        internal static void Create(string name)
        {
            using (var c = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + PathOf(name) + ";Version=3;Journal Mode=WAL;Default Timeout=60"))
            {
                c.Open();
                using (var cmd = new Mono.Data.Sqlite.SqliteCommand("PRAGMA journal_mode=WAL", c)) cmd.ExecuteNonQuery();
            }
        }

        internal static void Closed(Session s) { lock (sessions) sessions.Remove(s); }
        internal static List<Session> Sessions() { lock (sessions) return sessions.ToList(); }
    }
}
