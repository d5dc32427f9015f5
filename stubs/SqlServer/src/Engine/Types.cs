// Part of the stand-in for SQL Server (a host program with no build here): T-SQL types, the storage forms the SQLite files
// keep (uniqueidentifier as lowercase text, dates as 'yyyy-MM-dd HH:mm:ss.fff' with datetime in whole 1/300 s, bit as 0/1,
// decimal as REAL), the .NET values that result columns carry, and the conversions of CAST/CONVERT.
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServer.Lite
{
    static class Types
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly Regex DatePattern = new Regex(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}$");

        /// <summary>A T-SQL (or SQLite) type name such as "nvarchar(256)", "decimal(18,2)", "varchar(max)"; null if unknown.</summary>
        public static Column Parse(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            var m = Regex.Match(name.Trim(), @"^\[?([A-Za-z_0-9 ]+?)\]?\s*(?:\(\s*(max|-?\d+)\s*(?:,\s*(\d+)\s*)?\))?$", RegexOptions.IgnoreCase);
            if (!m.Success) return null;
            string b = m.Groups[1].Value.ToLowerInvariant().Trim();
            int len = m.Groups[2].Success ? (m.Groups[2].Value.ToLowerInvariant() == "max" ? -1 : int.Parse(m.Groups[2].Value)) : 0;
            int scale = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 0;
            var c = new Column();
            switch (b)
            {
                case "bit": c.Type = SqlType.Bit; break;
                case "tinyint": c.Type = SqlType.TinyInt; break;
                case "smallint": c.Type = SqlType.SmallInt; break;
                case "int": case "integer": c.Type = SqlType.Int; break;
                case "bigint": c.Type = SqlType.BigInt; break;
                case "decimal": case "numeric":
                    c.Type = SqlType.Decimal; c.Precision = (byte)(len > 0 ? len : 18); c.Scale = (byte)scale; break;
                case "money": c.Type = SqlType.Money; c.Precision = 19; c.Scale = 4; break;
                case "float": c.Type = len > 0 && len <= 24 ? SqlType.Real : SqlType.Float; break;
                case "real": c.Type = SqlType.Real; break;
                case "datetime": c.Type = SqlType.DateTime; break;
                case "smalldatetime": c.Type = SqlType.SmallDateTime; break;
                case "date": c.Type = SqlType.Date; break;
                case "time": c.Type = SqlType.Time; c.Scale = (byte)(m.Groups[2].Success ? len : 7); break;
                case "datetime2": c.Type = SqlType.DateTime2; c.Scale = (byte)(m.Groups[2].Success ? len : 7); break;
                case "datetimeoffset": c.Type = SqlType.DateTimeOffset; c.Scale = (byte)(m.Groups[2].Success ? len : 7); break;
                case "uniqueidentifier": c.Type = SqlType.UniqueIdentifier; break;
                case "char": c.Type = SqlType.Char; c.Length = len; break;
                case "varchar": c.Type = SqlType.VarChar; c.Length = len; break;
                case "nchar": c.Type = SqlType.NChar; c.Length = len; break;
                case "nvarchar": c.Type = SqlType.NVarChar; c.Length = len; break;
                case "sysname": c.Type = SqlType.NVarChar; c.Length = 128; break;
                case "text": c.Type = SqlType.Text; c.Length = -1; break;
                case "ntext": c.Type = SqlType.NText; c.Length = -1; break;
                case "xml": c.Type = SqlType.Xml; c.Length = -1; break;
                case "binary": c.Type = SqlType.Binary; c.Length = len; break;
                case "varbinary": case "blob": c.Type = SqlType.VarBinary; c.Length = b == "blob" ? -1 : len; break;
                case "image": c.Type = SqlType.Image; c.Length = -1; break;
                default: return null;
            }
            return c;
        }

        public static Column Of(SqlType t, int length = 0) { return new Column { Type = t, Length = length }; }

        public static bool IsString(Column c) { return c != null && (c.Type >= SqlType.Char && c.Type <= SqlType.NText || c.Type == SqlType.Xml); }
        public static bool IsDate(Column c) { return c != null && c.Type >= SqlType.DateTime && c.Type <= SqlType.DateTimeOffset && c.Type != SqlType.Time; }
        public static bool IsNumeric(Column c) { return c != null && c.Type <= SqlType.Real; }

        /// <summary>The SQLite declared type a T-SQL type keeps ("varchar(max)" becomes "varchar(-1)").</summary>
        public static string Decl(string tsqlType) { return Regex.Replace(tsqlType, @"\(\s*max\s*\)", "(-1)", RegexOptions.IgnoreCase); }

        /// <summary>Fills the length of a string or binary column that has none (result metadata).</summary>
        public static Column ForResult(Column c, string name)
        {
            var r = new Column { Name = name ?? "", Type = c.Type, Length = c.Length, Precision = c.Precision, Scale = c.Scale };
            if (r.Length == 0 && (IsString(r) || r.Type == SqlType.Binary || r.Type == SqlType.VarBinary)) r.Length = -1;
            if (r.Length > ((r.Type == SqlType.NVarChar || r.Type == SqlType.NChar) ? 4000 : 8000)) r.Length = -1;
            if (r.Type == SqlType.Decimal && r.Precision == 0) { r.Precision = 38; r.Scale = 10; }
            return r;
        }

        /// <summary>The type of a value when nothing declares it.</summary>
        public static Column FromValue(object v)
        {
            if (v is long l) return Of(l >= int.MinValue && l <= int.MaxValue ? SqlType.Int : SqlType.BigInt);
            if (v is int || v is short || v is byte) return Of(SqlType.Int);
            if (v is double || v is float) return Of(SqlType.Float);
            if (v is decimal) return new Column { Type = SqlType.Decimal, Precision = 38, Scale = 10 };
            if (v is bool) return Of(SqlType.Bit);
            if (v is DateTime) return Of(SqlType.DateTime);
            if (v is Guid) return Of(SqlType.UniqueIdentifier);
            if (v is byte[]) return Of(SqlType.VarBinary, -1);
            if (v is string s && DatePattern.IsMatch(s)) return Of(SqlType.DateTime);
            return Of(SqlType.NVarChar, -1);
        }

        /// <summary>A .NET value (a parameter's, or a result read back) in the form the SQLite files keep.</summary>
        public static object ToStorage(object v)
        {
            switch (v)
            {
                case null: case DBNull _: return null;
                case Guid g: return g.ToString();
                case DateTime d: return d.ToString(DateFormat, Inv);
                case DateTimeOffset o: return o.ToString("yyyy-MM-dd HH:mm:ss.fffffff zzz", Inv);
                case TimeSpan t: return new DateTime(1900, 1, 1).Add(t).ToString("HH:mm:ss.fffffff", Inv);
                case bool b: return b ? 1L : 0L;
                case byte _: case sbyte _: case short _: case ushort _: case int _: case uint _: case long _: return Convert.ToInt64(v, Inv);
                // Decimal and money values are kept as double here, so digits beyond double's
                // roughly 15 to 17 significant digits are lost, while SQL Server keeps decimal
                // exact up to 38 digits.
                case decimal m: return (double)m;
                case float f: return (double)f;
                case double _: case string _: case byte[] _: return v;
                case char[] c: return new string(c);
                default: return Convert.ToString(v, Inv);
            }
        }

        /// <summary>A stored (or read) value as the .NET type that a column of the type carries on the wire.</summary>
        public static object ToClr(object v, Column c)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            switch (c.Type)
            {
                case SqlType.Bit: return v is string bs ? (bs.Trim() == "1" || bs.Trim().Equals("true", StringComparison.OrdinalIgnoreCase)) : Convert.ToDouble(v, Inv) != 0;
                case SqlType.TinyInt: return (byte)ToLong(v);
                case SqlType.SmallInt: return (short)ToLong(v);
                case SqlType.Int: return (int)ToLong(v);
                case SqlType.BigInt: return ToLong(v);
                case SqlType.Decimal: case SqlType.Money:
                    {
                        decimal d = v is string ds ? decimal.Parse(ds, NumberStyles.Float, Inv) : v is double dd ? (decimal)dd : Convert.ToDecimal(v, Inv);
                        // Math.Round on a decimal rounds halves to even in this stub (2.125 at
                        // scale 2 gives 2.12), whereas SQL Server rounds halves away from zero
                        // when fitting a value to a decimal scale (2.13).
                        return Math.Round(d, Math.Min((int)c.Scale, 28));
                    }
                case SqlType.Float: return v is string fs ? double.Parse(fs, NumberStyles.Float, Inv) : Convert.ToDouble(v, Inv);
                case SqlType.Real: return v is string rs ? float.Parse(rs, NumberStyles.Float, Inv) : Convert.ToSingle(v, Inv);
                case SqlType.DateTime: case SqlType.SmallDateTime: case SqlType.Date: case SqlType.DateTime2:
                    {
                        DateTime d = v is DateTime dt ? dt : ParseDate(StorageString(v), 0);
                        return c.Type == SqlType.Date ? d.Date : d;
                    }
                case SqlType.Time: return v is DateTime tt ? tt.TimeOfDay : ParseDate(StorageString(v), 0).TimeOfDay;
                case SqlType.DateTimeOffset: return v is DateTimeOffset o ? o : DateTimeOffset.Parse(StorageString(v), Inv);
                case SqlType.UniqueIdentifier: return v is Guid g ? g : v is byte[] gb && gb.Length == 16 ? new Guid(gb) : Guid.Parse(StorageString(v));
                case SqlType.Binary: case SqlType.VarBinary: case SqlType.Image:
                    return v is byte[] b ? b : Encoding.Unicode.GetBytes(StorageString(v));
                default: return StorageString(v);
            }
        }

        static long ToLong(object v)
        {
            if (v is string s) return (long)Math.Truncate(double.Parse(s, NumberStyles.Float, Inv));
            if (v is double d) return (long)Math.Truncate(d);
            if (v is bool b) return b ? 1 : 0;
            return Convert.ToInt64(v, Inv);
        }

        public static string StorageString(object v)
        {
            var s = ToStorage(v);
            if (s is double d) return d.ToString("0.###############", Inv);
            if (s is byte[] b) return Encoding.UTF8.GetString(b);
            return Convert.ToString(s, Inv);
        }

        static readonly string[] DateFormats = {
            "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm", "yyyy-MM-ddTHH:mm", "yyyy-MM-dd", "yyyyMMdd",
            "yyyyMMdd HH:mm:ss.FFFFFFF", "yyyyMMdd HH:mm", "HH:mm:ss.FFFFFFF", "HH:mm", "yyyy-MM-ddTHH:mm:ss.FFFFFFFK", "yyyy-MM-dd HH:mm:ss.FFFFFFF zzz" };

        /// <summary>Parses a date string as CONVERT does with a style (103 dd/mm/yyyy, else ISO forms).</summary>
        public static DateTime ParseDate(string s, int style)
        {
            s = s.Trim();
            if (s.Length == 0) return new DateTime(1900, 1, 1);   // SQL Server reads an empty string as 1900-01-01
            DateTime d;
            string[] f = style == 103 ? new[] { "dd/MM/yyyy", "d/M/yyyy", "dd/MM/yyyy HH:mm:ss", "dd/MM/yyyy HH:mm:ss.FFF" } : DateFormats;
            if (DateTime.TryParseExact(s, f, Inv, DateTimeStyles.AllowWhiteSpaces, out d)) return d;
            if (DateTime.TryParseExact(s, DateFormats, Inv, DateTimeStyles.AllowWhiteSpaces, out d)) return d;
            if (DateTime.TryParse(s, Inv, DateTimeStyles.AllowWhiteSpaces, out d)) return d;
            throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
        }

        static readonly DateTime Base = new DateTime(1900, 1, 1);

        /// <summary>A stored value used as a date: text is parsed, a number counts days from 1900-01-01.</summary>
        public static DateTime AsDate(object v)
        {
            if (v is string s) return ParseDate(s, 0);
            if (v is long l) return Base.AddDays(l);
            if (v is double d) return Base.AddDays(d);
            if (v is DateTime dt) return dt;
            throw new SqlError(206, "Operand type clash: varbinary is incompatible with datetime");
        }

        public static string DateToString(DateTime d) { return d.ToString(DateFormat, Inv); }

        /// <summary>CAST/CONVERT of a stored value to a T-SQL type, giving a stored value. fromDate: the source is a date.</summary>
        public static object Convert2(object v, Column t, int style, bool fromDate)
        {
            if (v == null || v is DBNull) return null;
            string vs = v as string;
            switch (t.Type)
            {
                case SqlType.Bit: case SqlType.TinyInt: case SqlType.SmallInt: case SqlType.Int: case SqlType.BigInt:
                    {
                        long r;
                        if (vs != null)
                        {
                            string x = vs.Trim();
                            if (t.Type == SqlType.Bit && x.Equals("true", StringComparison.OrdinalIgnoreCase)) r = 1;
                            else if (t.Type == SqlType.Bit && x.Equals("false", StringComparison.OrdinalIgnoreCase)) r = 0;
                            else if (!long.TryParse(x, NumberStyles.AllowLeadingSign, Inv, out r))
                            {
                                double dv;
                                // The day count is truncated toward zero here, while SQL Server
                                // rounds a datetime to the nearest whole day when casting it to
                                // int, so an afternoon time gives the next day there.
                                if (t.Type != SqlType.Bit && fromDate) return (long)(ParseDate(x, 0) - Base).TotalDays;
                                if (t.Type == SqlType.Bit && double.TryParse(x, NumberStyles.Float, Inv, out dv)) r = dv != 0 ? 1 : 0;
                                else throw new SqlError(245, "Conversion failed when converting the nvarchar value '" + vs + "' to data type " + t.Type.ToString().ToLowerInvariant() + ".");
                            }
                        }
                        else if (v is double d) r = (long)Math.Truncate(d);
                        else if (v is long l) r = l;
                        else throw new SqlError(529, "Explicit conversion from data type varbinary to " + t.Type.ToString().ToLowerInvariant() + " is not allowed.");
                        return t.Type == SqlType.Bit ? (r != 0 ? 1L : 0L) : r;
                    }
                case SqlType.Decimal: case SqlType.Money: case SqlType.Float: case SqlType.Real:
                    {
                        double d;
                        if (vs != null)
                        {
                            if (!double.TryParse(vs.Trim(), NumberStyles.Float, Inv, out d))
                                throw new SqlError(8114, "Error converting data type nvarchar to " + t.Type.ToString().ToLowerInvariant() + ".");
                        }
                        else if (v is byte[]) throw new SqlError(529, "Explicit conversion from data type varbinary to float is not allowed.");
                        else d = Convert.ToDouble(v, Inv);
                        if (t.Type == SqlType.Decimal || t.Type == SqlType.Money) d = Math.Round(d, t.Type == SqlType.Money ? 4 : t.Scale, MidpointRounding.AwayFromZero);
                        return d;
                    }
                case SqlType.DateTime: case SqlType.SmallDateTime: case SqlType.Date: case SqlType.DateTime2:
                    {
                        DateTime d = vs != null ? ParseDate(vs, style) : AsDate(v);
                        if (t.Type == SqlType.Date) d = d.Date;
                        if (t.Type == SqlType.DateTime) d = d.Date.AddMilliseconds(Math.Round(Math.Round(d.TimeOfDay.Ticks * 3 / 100000.0) * 10 / 3.0));   // whole 1/300 s
                        return DateToString(d);
                    }
                case SqlType.Time: return (vs != null ? ParseDate(vs, style) : AsDate(v)).ToString("HH:mm:ss.fffffff", Inv);
                case SqlType.DateTimeOffset: return vs != null ? DateTimeOffset.Parse(vs, Inv).ToString("yyyy-MM-dd HH:mm:ss.fffffff zzz", Inv) : Convert2(v, Of(SqlType.DateTime), style, fromDate);
                case SqlType.UniqueIdentifier:
                    {
                        Guid g;
                        if (v is byte[] gb && gb.Length == 16) return new Guid(gb).ToString();
                        if (vs == null || !Guid.TryParse(vs.Trim(), out g)) throw new SqlError(8169, "Conversion failed when converting from a character string to uniqueidentifier.");
                        return g.ToString();
                    }
                case SqlType.Binary: case SqlType.VarBinary: case SqlType.Image:
                    if (v is byte[]) return v;
                    // Every string becomes UTF-16LE bytes here, as an nvarchar does in SQL Server;
                    // a varchar there converts to single-byte code-page bytes instead.
                    if (vs != null) return Encoding.Unicode.GetBytes(vs);
                    { var b = BitConverter.GetBytes(Convert.ToInt64(v, Inv)); Array.Reverse(b); return b; }
                default:
                    {
                        string s;
                        if (fromDate && vs != null) s = FormatDate(ParseDate(vs, 0), style);
                        else s = StorageString(v);
                        int len = t.Length;
                        // A target with no length (Length 0 from Parse) is never cut here, while
                        // SQL Server's CAST or CONVERT to char or varchar without a length cuts
                        // the result at 30 characters.
                        if (len > 0 && s.Length > len) s = s.Substring(0, len);
                        return s;
                    }
            }
        }

        public static string FormatDate(DateTime d, int style)
        {
            switch (style)
            {
                case 103: return d.ToString("dd/MM/yyyy", Inv);
                case 120: return d.ToString("yyyy-MM-dd HH:mm:ss", Inv);
                // Only styles 103 and 120 have their own formats here; every other style, such as
                // 101 or 112, falls to this "mon dd yyyy hh:miAM" form, while SQL Server formats
                // each style its own way.
                default: return d.ToString("MMM", Inv) + " " + d.Day.ToString(Inv).PadLeft(2) + " " + d.Year + " " + d.ToString("h:mmtt", Inv).PadLeft(7);
            }
        }
    }
}
