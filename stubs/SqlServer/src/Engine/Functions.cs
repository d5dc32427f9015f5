// Part of the stand-in for SQL Server (a host program with no build here): the T-SQL built-in functions that SQLite does
// not have, registered as SQLite functions (TS_*): DATEADD, DATEDIFF, CONVERT, CHARINDEX, '+' on mixed operands...
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;
using Mono.Data.Sqlite;

namespace SqlServer.Lite
{
    /// <summary>A SQLite function whose failure ends the statement with the SQL Server error it raised.</summary>
    abstract class Fn : SqliteFunction
    {
        [ThreadStatic] public static SqlError Pending;
        [DllImport("sqlite3")] static extern void sqlite3_result_error(IntPtr ctx, byte[] msg, int n);
        static readonly FieldInfo Ctx = typeof(SqliteFunction).GetField("_context", BindingFlags.NonPublic | BindingFlags.Instance);
        protected static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public override object Invoke(object[] a)
        {
            try
            {
                for (int i = 0; i < a.Length; i++) if (a[i] is DBNull) a[i] = null;
                return Run(a);
            }
            catch (Exception e)
            {
                Pending = e as SqlError ?? new SqlError(8115, e.Message);
                var m = Encoding.UTF8.GetBytes(Pending.Message);
                sqlite3_result_error((IntPtr)Ctx.GetValue(this), m, m.Length);
                return null;
            }
        }

        protected abstract object Run(object[] a);

        public static void RegisterAll()
        {
            foreach (var t in typeof(Fn).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(Fn)) && !t.IsAbstract)) RegisterFunction(t);
        }

        protected static string Part(object p)
        {
            // Only month, day, hour (or hh), minute, second and millisecond are known here; year,
            // quarter, week and short forms such as mm or dd, which SQL Server accepts, raise
            // error 155.
            switch (Convert.ToString(p, Inv).ToLowerInvariant())
            {
                case "month": return "m";
                case "day": return "d";
                case "hour": case "hh": return "h";
                case "minute": return "mi";
                case "second": return "s";
                case "millisecond": return "ms";
                default: throw new SqlError(155, "'" + p + "' is not a recognized datepart option.");
            }
        }

        protected static string Str(object o) { return o == null ? null : Types.StorageString(o); }
    }

    [SqliteFunction(Name = "TS_CONVERT", Arguments = 4, FuncType = FunctionType.Scalar)]
    class FConvert : Fn
    {
        protected override object Run(object[] a)
        {
            return Types.Convert2(a[1], Types.Parse((string)a[0]), a[2] == null ? 0 : Convert.ToInt32(a[2], Inv), Convert.ToInt64(a[3], Inv) != 0);
        }
    }

    [SqliteFunction(Name = "TS_DATEADD", Arguments = 3, FuncType = FunctionType.Scalar)]
    class FDateAdd : Fn
    {
        protected override object Run(object[] a)
        {
            if (a[1] == null || a[2] == null) return null;
            var d = Types.AsDate(a[2]);
            long n = (long)Math.Truncate(Convert.ToDouble(a[1] is string s ? double.Parse(s, Inv) : a[1], Inv));
            switch (Part(a[0]))
            {
                case "m": d = d.AddMonths((int)n); break;
                case "h": d = d.AddHours(n); break;
                case "mi": d = d.AddMinutes(n); break;
                case "s": d = d.AddSeconds(n); break;
                case "ms": d = d.AddMilliseconds(n); break;
                default: d = d.AddDays(n); break;
            }
            return Types.DateToString(d);
        }
    }

    [SqliteFunction(Name = "TS_ADDDAYS", Arguments = 2, FuncType = FunctionType.Scalar)]
    class FAddDays : Fn
    {
        protected override object Run(object[] a)
        {
            if (a[0] == null || a[1] == null) return null;
            return Types.DateToString(Types.AsDate(a[0]).AddDays(Convert.ToDouble(a[1], Inv)));
        }
    }

    [SqliteFunction(Name = "TS_DATEDIFF", Arguments = 3, FuncType = FunctionType.Scalar)]
    class FDateDiff : Fn
    {
        protected override object Run(object[] a)
        {
            if (a[1] == null || a[2] == null) return null;
            DateTime x = Types.AsDate(a[1]), y = Types.AsDate(a[2]);
            switch (Part(a[0]))
            {
                case "m": return (long)(y.Year * 12 + y.Month - x.Year * 12 - x.Month);
                case "h": return y.Ticks / TimeSpan.TicksPerHour - x.Ticks / TimeSpan.TicksPerHour;
                case "mi": return y.Ticks / TimeSpan.TicksPerMinute - x.Ticks / TimeSpan.TicksPerMinute;
                case "s": return y.Ticks / TimeSpan.TicksPerSecond - x.Ticks / TimeSpan.TicksPerSecond;
                case "ms": return y.Ticks / TimeSpan.TicksPerMillisecond - x.Ticks / TimeSpan.TicksPerMillisecond;
                default: return (long)(y.Date - x.Date).Days;
            }
        }
    }

    /// <summary>'+' when the operand types are known only at run time: numbers add, strings join.</summary>
    [SqliteFunction(Name = "TS_PLUS", Arguments = 2, FuncType = FunctionType.Scalar)]
    class FPlus : Fn
    {
        protected override object Run(object[] a)
        {
            object x = a[0], y = a[1];
            if (x == null || y == null) return null;
            if (x is string xs && y is string ys) return xs + ys;
            if (x is byte[] xb && y is byte[] yb) return xb.Concat(yb).ToArray();
            x = Num(x); y = Num(y);
            if (x is long lx && y is long ly) return lx + ly;
            return Convert.ToDouble(x, Inv) + Convert.ToDouble(y, Inv);
        }

        static object Num(object o)
        {
            if (!(o is string s)) return o;
            long l; double d;
            // A string that parses as a decimal joins the sum as a double, so '1.5' + 1 gives 2.5
            // here, where SQL Server converts the string to int and fails with error 245.
            if (long.TryParse(s.Trim(), NumberStyles.AllowLeadingSign, Inv, out l)) return l;
            if (double.TryParse(s.Trim(), NumberStyles.Float, Inv, out d)) return d;
            throw new SqlError(245, "Conversion failed when converting the nvarchar value '" + s + "' to data type int.");
        }
    }

    /// <summary>'/' and '%' whose divisor is not a constant: division by zero is SQL Server's error 8134.</summary>
    [SqliteFunction(Name = "TS_DIV", Arguments = 3, FuncType = FunctionType.Scalar)]
    class FDiv : Fn
    {
        protected override object Run(object[] a)
        {
            if (a[0] == null || a[1] == null) return null;
            bool mod = Convert.ToInt64(a[2], Inv) != 0;
            if (a[0] is long x && a[1] is long y)
            {
                if (y == 0) throw new SqlError(8134, "Divide by zero error encountered.");
                return mod ? x % y : x / y;
            }
            double dx = Convert.ToDouble(a[0] is string s ? double.Parse(s, Inv) : a[0], Inv), dy = Convert.ToDouble(a[1] is string t ? double.Parse(t, Inv) : a[1], Inv);
            if (dy == 0) throw new SqlError(8134, "Divide by zero error encountered.");
            // For non-integer operands this is the IEEE remainder: 5.5 % 2 gives -0.5 here, where
            // SQL Server's % gives 1.5.
            return mod ? Math.IEEERemainder(dx, dy) : dx / dy;
        }
    }

    [SqliteFunction(Name = "TS_CHARINDEX", Arguments = 2, FuncType = FunctionType.Scalar)]
    class FCharIndex : Fn
    {
        protected override object Run(object[] a)
        {
            string f = Str(a[0]), s = Str(a[1]);
            return f == null || s == null ? null : (object)(long)(s.IndexOf(f, StringComparison.OrdinalIgnoreCase) + 1);
        }
    }

    [SqliteFunction(Name = "TS_REPLACE", Arguments = 3, FuncType = FunctionType.Scalar)]
    class FReplace : Fn
    {
        protected override object Run(object[] a)
        {
            string s = Str(a[0]), f = Str(a[1]), r = Str(a[2]);
            if (s == null || f == null || r == null) return null;
            return f.Length == 0 ? s : Regex.Replace(s, Regex.Escape(f), r.Replace("$", "$$"), RegexOptions.IgnoreCase);
        }
    }

    [SqliteFunction(Name = "TS_NEWID", Arguments = 0, FuncType = FunctionType.Scalar)]
    class FNewId : Fn
    {
        /// <summary>
        /// The GUID text is lower-case here, while SQL Server gives a NEWID() converted to a string
        /// in upper case.
        /// </summary>
        protected override object Run(object[] a) { return Guid.NewGuid().ToString(); }
    }

    /// <summary>The xml type's value('xpath', 'type') method.</summary>
    [SqliteFunction(Name = "TS_XMLVALUE", Arguments = 2, FuncType = FunctionType.Scalar)]
    class FXmlValue : Fn
    {
        protected override object Run(object[] a)
        {
            string x = Str(a[0]);
            if (string.IsNullOrEmpty(x)) return null;
            XPathNavigator nav;
            try { nav = new XPathDocument(new StringReader(x)).CreateNavigator(); }
            catch (XmlException e) { throw new SqlError(9400, "XML parsing: " + e.Message); }
            // The text of the first XPath match comes back as a string with no type argument,
            // while SQL Server's value() takes XQuery, requires a single node and converts to the
            // named type.
            var it = nav.Select(Str(a[1]));
            return it.MoveNext() ? it.Current.Value : null;
        }
    }

    /// <summary>msdb.dbo.agent_datetime(run_date yyyymmdd, run_time hhmmss).</summary>
    [SqliteFunction(Name = "TS_AGENTDT", Arguments = 2, FuncType = FunctionType.Scalar)]
    class FAgentDateTime : Fn
    {
        protected override object Run(object[] a)
        {
            if (a[0] == null || a[1] == null) return null;
            long d = Convert.ToInt64(a[0], Inv), t = Convert.ToInt64(a[1], Inv);
            if (d == 0) return null;
            return Types.DateToString(new DateTime((int)(d / 10000), (int)(d / 100 % 100), (int)(d % 100), (int)(t / 10000), (int)(t / 100 % 100), (int)(t % 100)));
        }
    }

    /// <summary>FILEPROPERTY(file, 'SpaceUsed'): the 8 KB pages in use in a database file (data: the SQLite file; log: its WAL).</summary>
    [SqliteFunction(Name = "TS_FILEPROPERTY", Arguments = 2, FuncType = FunctionType.Scalar)]
    class FFileProperty : Fn
    {
        protected override object Run(object[] a)
        {
            string n = Str(a[0]);
            if (n == null || !"SpaceUsed".Equals(Str(a[1]), StringComparison.OrdinalIgnoreCase)) return null;
            foreach (var db in Engine.Databases())
            {
                if (string.Equals(n, db, StringComparison.OrdinalIgnoreCase)) return Catalog.UsedPages(Engine.PathOf(db));
                if (string.Equals(n, db + "_log", StringComparison.OrdinalIgnoreCase)) return Catalog.Pages(Engine.PathOf(db) + "-wal");
            }
            return null;
        }
    }
}
