// Stand-in for SQL Server (a host program with no build here): the TDS wire types. Reads the TYPE_INFO and values of RPC
// parameters and bulk-load rows, and writes the TYPE_INFO and values of result columns and output parameters.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServer
{
    /// <summary>A parameter or bulk column as the client described it: the TDS type byte and its declared length.</summary>
    class WireParameter : Parameter
    {
        public byte Tds;
        public int MaxLen;
    }

    /// <summary>Reads little-endian TDS fields from a message.</summary>
    class TdsReader
    {
        public readonly byte[] D;
        public int P;
        public TdsReader(byte[] d) { D = d; }
        public bool More { get { return P < D.Length; } }
        public byte U8() { return D[P++]; }
        public ushort U16() { P += 2; return BitConverter.ToUInt16(D, P - 2); }
        public int I32() { P += 4; return BitConverter.ToInt32(D, P - 4); }
        public byte[] Bytes(int n) { var b = new byte[n]; Buffer.BlockCopy(D, P, b, 0, n); P += n; return b; }
        public string Unicode(int chars) { P += chars * 2; return Encoding.Unicode.GetString(D, P - chars * 2, chars * 2); }
        public string BVarChar() { return Unicode(U8()); }
        public string USVarChar() { return Unicode(U16()); }
        public void SkipAllHeaders() { P += BitConverter.ToInt32(D, P); }
    }

    static class TdsTypes
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly DateTime Base1900 = new DateTime(1900, 1, 1);
        // SQL_Latin1_General_CP1_CI_AS: LCID 1033, case/kana/width insensitive, sort id 52; its code page is 1252.
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        static readonly Encoding Ansi = Encoding.GetEncoding(1252);

        public static WireParameter ReadTypeInfo(TdsReader r)
        {
            var c = new WireParameter { Tds = r.U8() };
            switch (c.Tds)
            {
                case 0x26: c.MaxLen = r.U8(); c.Type = c.MaxLen == 1 ? SqlType.TinyInt : c.MaxLen == 2 ? SqlType.SmallInt : c.MaxLen == 4 ? SqlType.Int : SqlType.BigInt; break;
                case 0x68: c.MaxLen = r.U8(); c.Type = SqlType.Bit; break;
                case 0x6D: c.MaxLen = r.U8(); c.Type = c.MaxLen == 4 ? SqlType.Real : SqlType.Float; break;
                case 0x6E: c.MaxLen = r.U8(); c.Type = SqlType.Money; break;
                case 0x6F: c.MaxLen = r.U8(); c.Type = c.MaxLen == 4 ? SqlType.SmallDateTime : SqlType.DateTime; break;
                case 0x24: c.MaxLen = r.U8(); c.Type = SqlType.UniqueIdentifier; break;
                case 0x6A: case 0x6C: c.MaxLen = r.U8(); c.Precision = r.U8(); c.Scale = r.U8(); c.Type = SqlType.Decimal; break;
                case 0x28: c.Type = SqlType.Date; break;
                case 0x29: c.Scale = r.U8(); c.Type = SqlType.Time; break;
                case 0x2A: c.Scale = r.U8(); c.Type = SqlType.DateTime2; break;
                case 0x2B: c.Scale = r.U8(); c.Type = SqlType.DateTimeOffset; break;
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                    c.MaxLen = r.U16();
                    // The 5-byte collation sent with each string parameter or bulk column is
                    // skipped. Non-Unicode strings are later decoded as code page 1252 whatever
                    // collation the client sent, while SQL Server uses the sent collation.
                    if (c.Tds != 0xA5 && c.Tds != 0xAD) r.P += 5;
                    c.Type = c.Tds == 0xA7 ? SqlType.VarChar : c.Tds == 0xAF ? SqlType.Char : c.Tds == 0xE7 ? SqlType.NVarChar
                        : c.Tds == 0xEF ? SqlType.NChar : c.Tds == 0xA5 ? SqlType.VarBinary : SqlType.Binary;
                    c.Length = c.MaxLen == 0xFFFF ? -1 : c.Tds == 0xE7 || c.Tds == 0xEF ? c.MaxLen / 2 : c.MaxLen;
                    break;
                case 0x23: case 0x63: case 0x22:
                    c.MaxLen = r.I32();
                    if (c.Tds != 0x22) r.P += 5;
                    c.Type = c.Tds == 0x23 ? SqlType.Text : c.Tds == 0x63 ? SqlType.NText : SqlType.Image;
                    c.Length = -1;
                    break;
                case 0xF1:
                    c.Type = SqlType.Xml; c.Length = -1;
                    // A typed XML value's schema collection names are read and dropped, so the
                    // value is never validated against a schema, unlike in SQL Server.
                    if (r.U8() != 0) { r.BVarChar(); r.BVarChar(); r.USVarChar(); }
                    break;
                // Types with no case above, such as sql_variant, CLR user-defined types and
                // table-valued parameters, fail here, while SQL Server accepts them.
                default: throw new SqlError(8009, "The TDS type 0x" + c.Tds.ToString("X2") + " is not supported by this SQL Server stand-in.");
            }
            return c;
        }

        /// <summary>A value as RPC parameters and bulk rows carry it (text, ntext and image by a 4-byte length).</summary>
        public static object ReadValue(TdsReader r, WireParameter c)
        {
            byte[] b;
            int n;
            switch (c.Tds)
            {
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                    if (c.MaxLen == 0xFFFF) b = ReadPlp(r);
                    else b = (n = r.U16()) == 0xFFFF ? null : r.Bytes(n);
                    break;
                case 0x23: case 0x63: case 0x22: b = (n = r.I32()) == -1 ? null : r.Bytes(n); break;
                case 0xF1: b = ReadPlp(r); break;
                default: b = (n = r.U8()) == 0 ? null : r.Bytes(n); break;
            }
            return b == null ? null : Decode(b, c);
        }

        static byte[] ReadPlp(TdsReader r)
        {
            if (BitConverter.ToUInt64(r.D, r.P) == ulong.MaxValue) { r.P += 8; return null; }
            r.P += 8;
            var m = new MemoryStream();
            for (int n = r.I32(); n > 0; n = r.I32()) { m.Write(r.D, r.P, n); r.P += n; }
            return m.ToArray();
        }

        static object Decode(byte[] b, Column c)
        {
            int scale = c.Scale;
            switch (c.Type)
            {
                case SqlType.Bit: return b[0] != 0;
                case SqlType.TinyInt: return b[0];
                case SqlType.SmallInt: return BitConverter.ToInt16(b, 0);
                case SqlType.Int: return BitConverter.ToInt32(b, 0);
                case SqlType.BigInt: return BitConverter.ToInt64(b, 0);
                case SqlType.Real: return BitConverter.ToSingle(b, 0);
                case SqlType.Float: return b.Length == 4 ? BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                case SqlType.Money:
                    return b.Length == 4 ? BitConverter.ToInt32(b, 0) / 10000m
                        : ((long)BitConverter.ToInt32(b, 0) << 32 | BitConverter.ToUInt32(b, 4)) / 10000m;
                case SqlType.DateTime: case SqlType.SmallDateTime:
                    return b.Length == 4 ? Base1900.AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2))
                        : Base1900.AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) * 10 / 3.0));   // 1/300 s, read to the millisecond as SQL Server shows it
                case SqlType.Decimal:
                    return new decimal(BitConverter.ToInt32(b, 1), b.Length > 5 ? BitConverter.ToInt32(b, 5) : 0,
                        b.Length > 9 ? BitConverter.ToInt32(b, 9) : 0, b[0] == 0, (byte)scale);
                case SqlType.UniqueIdentifier: return new Guid(b);
                case SqlType.Date: return DateTime.MinValue.AddDays(Int(b, 0, 3));
                case SqlType.Time: return new TimeSpan(Int(b, 0, b.Length) * Pow10(7 - scale));
                case SqlType.DateTime2:
                    return DateTime.MinValue.AddDays(Int(b, b.Length - 3, 3)).AddTicks(Int(b, 0, b.Length - 3) * Pow10(7 - scale));
                case SqlType.DateTimeOffset:
                    var off = TimeSpan.FromMinutes(BitConverter.ToInt16(b, b.Length - 2));
                    var utc = DateTime.MinValue.AddDays(Int(b, b.Length - 5, 3)).AddTicks(Int(b, 0, b.Length - 5) * Pow10(7 - scale));
                    return new DateTimeOffset(utc.Add(off).Ticks, off);
                case SqlType.NChar: case SqlType.NVarChar: case SqlType.NText: case SqlType.Xml:
                    return Encoding.Unicode.GetString(b).TrimStart('\uFEFF');
                case SqlType.Char: case SqlType.VarChar: case SqlType.Text: return Ansi.GetString(b);
                default: return b;
            }
        }

        static long Int(byte[] b, int at, int n)
        {
            long v = 0;
            for (int i = n - 1; i >= 0; i--) v = v << 8 | b[at + i];
            return v;
        }

        static long Pow10(int n) { long v = 1; while (n-- > 0) v *= 10; return v; }

        // ---- writing: each SqlType's TDS type; strings and binaries longer than 8000 bytes (or max) go as PLP ----

        static bool Wide(SqlType t) { return t == SqlType.NChar || t == SqlType.NVarChar || t == SqlType.NText; }

        /// <summary>Bytes a string or binary column declares; -1 for max (PLP).</summary>
        static int MaxBytes(Column c)
        {
            // Text, ntext and image columns go out as varchar(max), nvarchar(max) and
            // varbinary(max) with PLP values, unlike SQL Server, which sends the legacy types with
            // text pointers.
            if (c.Type == SqlType.Text || c.Type == SqlType.NText || c.Type == SqlType.Image || c.Length <= 0) return -1;
            int n = Wide(c.Type) ? c.Length * 2 : c.Length;
            return n > 8000 ? -1 : n;
        }

        static byte TimeScale(Column c) { return c.Scale == 0 || c.Scale > 7 ? (byte)7 : c.Scale; }

        public static void WriteTypeInfo(BinaryWriter w, Column c)
        {
            switch (c.Type)
            {
                case SqlType.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
                case SqlType.TinyInt: w.Write((byte)0x26); w.Write((byte)1); break;
                case SqlType.SmallInt: w.Write((byte)0x26); w.Write((byte)2); break;
                case SqlType.Int: w.Write((byte)0x26); w.Write((byte)4); break;
                case SqlType.BigInt: w.Write((byte)0x26); w.Write((byte)8); break;
                case SqlType.Money: w.Write((byte)0x6E); w.Write((byte)8); break;
                case SqlType.Float: w.Write((byte)0x6D); w.Write((byte)8); break;
                case SqlType.Real: w.Write((byte)0x6D); w.Write((byte)4); break;
                // A smalldatetime column is announced and sent as an 8-byte datetime, while SQL
                // Server sends it with length 4.
                case SqlType.DateTime: case SqlType.SmallDateTime: w.Write((byte)0x6F); w.Write((byte)8); break;
                case SqlType.UniqueIdentifier: w.Write((byte)0x24); w.Write((byte)16); break;
                case SqlType.Decimal:
                    // Every decimal is declared and sent with 17 bytes, and with precision 38 when
                    // none is set. SQL Server sizes the value by its precision: 5, 9, 13 or 17
                    // bytes.
                    w.Write((byte)0x6A); w.Write((byte)17); w.Write(c.Precision == 0 ? (byte)38 : c.Precision); w.Write(c.Scale); break;
                case SqlType.Date: w.Write((byte)0x28); break;
                case SqlType.Time: w.Write((byte)0x29); w.Write(TimeScale(c)); break;
                case SqlType.DateTime2: w.Write((byte)0x2A); w.Write(TimeScale(c)); break;
                case SqlType.DateTimeOffset: w.Write((byte)0x2B); w.Write(TimeScale(c)); break;
                case SqlType.Xml: w.Write((byte)0xF1); w.Write((byte)0); break;
                default:
                    int n = MaxBytes(c);
                    bool fixedLen = n > 0 && (c.Type == SqlType.Char || c.Type == SqlType.NChar || c.Type == SqlType.Binary);
                    bool binary = c.Type == SqlType.Binary || c.Type == SqlType.VarBinary || c.Type == SqlType.Image;
                    w.Write(binary ? (byte)(fixedLen ? 0xAD : 0xA5) : Wide(c.Type) ? (byte)(fixedLen ? 0xEF : 0xE7) : (byte)(fixedLen ? 0xAF : 0xA7));
                    w.Write((ushort)(n < 0 ? 0xFFFF : n));
                    // Every string column and output parameter carries this one fixed collation,
                    // while SQL Server sends each column's own collation.
                    if (!binary) w.Write(Collation);
                    break;
            }
        }

        public static void WriteValue(BinaryWriter w, Column c, object v)
        {
            if (v is DBNull) v = null;
            switch (c.Type)
            {
                case SqlType.Bit: Len(w, v, 1); if (v != null) w.Write(ToBool(v)); break;
                case SqlType.TinyInt: Len(w, v, 1); if (v != null) w.Write(Convert.ToByte(v, Inv)); break;
                case SqlType.SmallInt: Len(w, v, 2); if (v != null) w.Write(Convert.ToInt16(v, Inv)); break;
                case SqlType.Int: Len(w, v, 4); if (v != null) w.Write(Convert.ToInt32(v, Inv)); break;
                case SqlType.BigInt: Len(w, v, 8); if (v != null) w.Write(Convert.ToInt64(v, Inv)); break;
                case SqlType.Float: Len(w, v, 8); if (v != null) w.Write(Convert.ToDouble(v, Inv)); break;
                case SqlType.Real: Len(w, v, 4); if (v != null) w.Write(Convert.ToSingle(v, Inv)); break;
                case SqlType.UniqueIdentifier: Len(w, v, 16); if (v != null) w.Write(ToGuid(v).ToByteArray()); break;
                case SqlType.Money:
                    Len(w, v, 8);
                    if (v == null) break;
                    long m = (long)decimal.Round(Convert.ToDecimal(v, Inv) * 10000m);
                    w.Write((int)(m >> 32)); w.Write((uint)m);
                    break;
                case SqlType.Decimal:
                    Len(w, v, 17);
                    if (v == null) break;
                    var d = decimal.Truncate(decimal.Round(Convert.ToDecimal(v, Inv), c.Scale, MidpointRounding.AwayFromZero) * Pow10(c.Scale));
                    var bits = decimal.GetBits(d);
                    w.Write((byte)(d < 0 ? 0 : 1)); w.Write(bits[0]); w.Write(bits[1]); w.Write(bits[2]); w.Write(0);
                    break;
                case SqlType.DateTime: case SqlType.SmallDateTime:
                    Len(w, v, 8);
                    if (v == null) break;
                    var dt = ToDateTime(v);
                    long t300 = (long)Math.Round(dt.TimeOfDay.Ticks * 3 / 100000.0);
                    var day = dt.Date;
                    if (t300 >= 25920000) { t300 = 0; day = day.AddDays(1); }
                    w.Write((int)(day - Base1900).TotalDays); w.Write((uint)t300);
                    break;
                case SqlType.Date:
                    Len(w, v, 3);
                    if (v != null) Int(w, (long)(ToDateTime(v).Date - DateTime.MinValue).TotalDays, 3);
                    break;
                case SqlType.Time: case SqlType.DateTime2: case SqlType.DateTimeOffset:
                    byte s = TimeScale(c);
                    int tn = s <= 2 ? 3 : s <= 4 ? 4 : 5;
                    Len(w, v, tn + (c.Type == SqlType.Time ? 0 : 3) + (c.Type == SqlType.DateTimeOffset ? 2 : 0));
                    if (v == null) break;
                    DateTimeOffset o = c.Type == SqlType.DateTimeOffset ? ToDateTimeOffset(v) : default(DateTimeOffset);
                    DateTime at = c.Type == SqlType.DateTimeOffset ? o.UtcDateTime : c.Type == SqlType.DateTime2 ? ToDateTime(v) : default(DateTime);
                    long ticks = c.Type == SqlType.Time ? (v is TimeSpan ? (TimeSpan)v : v is DateTime ? ((DateTime)v).TimeOfDay
                        : TimeSpan.Parse(v.ToString(), Inv)).Ticks : at.TimeOfDay.Ticks;
                    Int(w, ticks / Pow10(7 - s), tn);
                    if (c.Type != SqlType.Time) Int(w, (long)(at.Date - DateTime.MinValue).TotalDays, 3);
                    if (c.Type == SqlType.DateTimeOffset) w.Write((short)o.Offset.TotalMinutes);
                    break;
                default:
                    byte[] b = v == null ? null : ToBytes(c, v);
                    if (c.Type != SqlType.Xml && MaxBytes(c) > 0)
                    {
                        w.Write((ushort)(b == null ? 0xFFFF : b.Length));
                        if (b != null) w.Write(b);
                    }
                    else if (b == null) w.Write(ulong.MaxValue);
                    else
                    {
                        w.Write((ulong)b.Length);
                        if (b.Length > 0) { w.Write(b.Length); w.Write(b); }
                        w.Write(0);
                    }
                    break;
            }
        }

        static byte[] ToBytes(Column c, object v)
        {
            if (v is byte[]) return (byte[])v;
            if (c.Type == SqlType.Binary || c.Type == SqlType.VarBinary || c.Type == SqlType.Image)
                return v is Guid ? ((Guid)v).ToByteArray() : Encoding.UTF8.GetBytes(ToText(v));
            return (Wide(c.Type) || c.Type == SqlType.Xml ? Encoding.Unicode : Ansi).GetBytes(ToText(v));
        }

        static void Len(BinaryWriter w, object v, int n) { w.Write((byte)(v == null ? 0 : n)); }

        static void Int(BinaryWriter w, long v, int n) { for (int i = 0; i < n; i++, v >>= 8) w.Write((byte)v); }

        static bool ToBool(object v)
        {
            var s = v as string;
            return v is bool ? (bool)v : s != null ? s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) : Convert.ToInt64(v, Inv) != 0;
        }

        static Guid ToGuid(object v) { return v is Guid ? (Guid)v : v is byte[] ? new Guid((byte[])v) : Guid.Parse(v.ToString()); }

        static DateTime ToDateTime(object v)
        {
            return v is DateTime ? (DateTime)v : v is DateTimeOffset ? ((DateTimeOffset)v).DateTime
                : DateTime.Parse(v.ToString(), Inv, DateTimeStyles.AllowWhiteSpaces);
        }

        static DateTimeOffset ToDateTimeOffset(object v)
        {
            return v is DateTimeOffset ? (DateTimeOffset)v : v is DateTime ? new DateTimeOffset((DateTime)v, TimeSpan.Zero)
                : DateTimeOffset.Parse(v.ToString(), Inv, DateTimeStyles.AssumeUniversal);
        }

        static string ToText(object v)
        {
            return v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff", Inv) : v is bool ? ((bool)v ? "1" : "0")
                : Convert.ToString(v, Inv);
        }
    }
}
