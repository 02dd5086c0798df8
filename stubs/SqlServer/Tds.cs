// Stand-in for SQL Server: the TDS 7.4 wire format (packets, tokens, data types) that System.Data.SqlClient speaks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>A SQL Server data type as TDS describes it: type code, max length (-1 = max/PLP), precision, scale, collation.</summary>
    class SqlType
    {
        /// <summary>
        /// Column types follow the declared type with SQL Server's rules simplified: only the type
        /// codes listed below are produced, and several declared types map onto a wider or
        /// different wire type than SQL Server would send.
        /// </summary>
        public byte Code; public int Len; public byte Prec, Scale; public byte[] Collation;
        public const byte IntN = 0x26, BitN = 0x68, DecN = 0x6A, NumN = 0x6C, FltN = 0x6D, DateTimeN = 0x6F, Guid = 0x24, VarBin = 0xA5, VarChar = 0xA7, Bin = 0xAD, Char = 0xAF,
            NVarChar = 0xE7, NChar = 0xEF, Text = 0x23, NText = 0x63, Image = 0x22;
        public static readonly byte[] DefaultCollation = { 0x15, 0x04, 0x10, 0x00, 0x00 }; // Polish_CI_AS

        public SqlType(byte code, int len, byte prec = 0, byte scale = 0) { Code = code; Len = len; Prec = prec; Scale = scale; }
        public bool IsPlp => (Code == VarBin || Code == VarChar || Code == NVarChar) && Len == -1;
        public bool IsLong => Code == Text || Code == NText || Code == Image;
        public bool IsString => Code == VarChar || Code == Char || Code == NVarChar || Code == NChar || Code == Text || Code == NText;

        /// <summary>Maps a declared T-SQL type name ("decimal(18,2)", "nvarchar(max)") to the type sent to the client; null when unknown.</summary>
        public static SqlType FromDeclared(string decl)
        {
            if (string.IsNullOrEmpty(decl)) return null;
            string name = decl.ToLowerInvariant().Trim(), args = "";
            int p = name.IndexOf('(');
            if (p >= 0) { args = name.Substring(p + 1).TrimEnd(')', ' '); name = name.Substring(0, p).Trim(); }
            string[] a = args.Split(',');
            int n = args.Length == 0 ? 1 : (a[0].Trim() == "max" ? -1 : int.Parse(a[0].Trim(), CultureInfo.InvariantCulture));
            switch (name)
            {
                case "int": case "integer": return new SqlType(IntN, 4);
                case "bigint": return new SqlType(IntN, 8);
                case "smallint": return new SqlType(IntN, 2);
                case "tinyint": return new SqlType(IntN, 1);
                case "bit": return new SqlType(BitN, 1);
                case "decimal": case "numeric":
                    return Decimal(args.Length == 0 ? 18 : n, a.Length > 1 ? int.Parse(a[1].Trim(), CultureInfo.InvariantCulture) : 0);
                // Money and smallmoney go out as decimal(19,4) and decimal(10,4), unlike SQL
                // Server, which sends them with the MONEYN type, so clients see decimal columns
                // instead of money columns.
                case "money": return Decimal(19, 4);
                case "smallmoney": return Decimal(10, 4);
                case "float": case "double": return new SqlType(FltN, 8);
                case "real": return new SqlType(FltN, 4);
                // Date, smalldatetime and datetime2 are all sent as the 8-byte datetime type,
                // unlike SQL Server, which uses its own date and datetime2 types and a 4-byte
                // smalldatetime; values keep only datetime's range and its 1/300-second steps.
                case "datetime": case "smalldatetime": case "date": case "datetime2": return new SqlType(DateTimeN, 8);
                case "char": case "varchar": case "nchar": case "nvarchar": case "sysname":
                    // Char and varchar are sent as nvarchar with twice the declared length in
                    // bytes (varchar(50) gives 100), and lengths over 4000 become nvarchar(max),
                    // unlike SQL Server, which keeps varchar as an 8-bit type.
                    return new SqlType(NVarChar, n < 0 || n > 4000 ? -1 : (name == "sysname" ? 128 : n) * 2) { Collation = DefaultCollation };
                case "text": case "ntext": case "xml": case "uniqueidentifier":
                    // Uniqueidentifier goes out as nvarchar of 72 bytes (36 characters), and text,
                    // ntext and xml go out as nvarchar(max), unlike SQL Server, which sends a
                    // binary GUID type, TEXT/NTEXT with text pointers, and its XML type.
                    return new SqlType(NVarChar, name == "uniqueidentifier" ? 72 : -1) { Collation = DefaultCollation };
                case "binary": case "varbinary": case "image": case "timestamp": case "rowversion":
                    return new SqlType(VarBin, name == "image" || n < 0 || n > 8000 ? -1 : (name == "timestamp" || name == "rowversion" ? 8 : n));
            }
            return null;
        }

        public static SqlType Decimal(int prec, int scale) => new SqlType(DecN, prec <= 9 ? 5 : prec <= 19 ? 9 : prec <= 28 ? 13 : 17, (byte)prec, (byte)scale);

        /// <summary>The type of a computed value (no declared type): SQLite gives long, double, string or byte[].</summary>
        public static SqlType FromValue(object v)
        {
            if (v is long l) return new SqlType(IntN, l >= int.MinValue && l <= int.MaxValue ? 4 : 8);
            if (v is int) return new SqlType(IntN, 4);
            if (v is double || v is float) return new SqlType(FltN, 8);
            if (v is decimal) return Decimal(38, 10);
            if (v is bool) return new SqlType(BitN, 1);
            if (v is DateTime) return new SqlType(DateTimeN, 8);
            if (v is byte[]) return new SqlType(VarBin, -1);
            if (v is string s && Values.IsCanonicalDate(s)) return new SqlType(DateTimeN, 8);
            return new SqlType(NVarChar, -1) { Collation = DefaultCollation };
        }
    }

    /// <summary>Conversions between the values SQLite keeps (long, double, string, byte[]) and .NET values.</summary>
    static class Values
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        public static bool IsCanonicalDate(string s) => s.Length == 23 && s[4] == '-' && s[10] == ' ' && s[19] == '.' && DateTime.TryParseExact(s, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out _);

        /// <summary>A client value as SQLite stores it.</summary>
        public static object ToDb(object v)
        {
            switch (v)
            {
                case null: case DBNull _: return DBNull.Value;
                case bool b: return b ? 1L : 0L;
                case DateTime d: return d.ToString(DateFormat, CultureInfo.InvariantCulture);
                case decimal m: return decimal.Truncate(m) == m && Math.Abs(m) < long.MaxValue ? (object)(long)m : (double)m;
                case float f: return (double)f;
                case Guid g: return g.ToString();
                case byte _: case short _: case int _: return Convert.ToInt64(v);
                default: return v;
            }
        }

        public static DateTime ToDate(object v)
        {
            if (v is DateTime d) return d;
            if (v is string s)
            {
                s = s.Trim();
                if (s.Length == 0) return new DateTime(1900, 1, 1);
                string[] formats = { DateFormat, "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyyMMdd", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.fff", "yyyyMMdd HH:mm:ss" };
                if (DateTime.TryParseExact(s, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
                return DateTime.Parse(s, CultureInfo.InvariantCulture);
            }
            if (v is long || v is double) return new DateTime(1900, 1, 1).AddDays(Convert.ToDouble(v));
            throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
        }

        /// <summary>Converts a value for output in the given type (the value may come from SQLite or from the client).</summary>
        public static object ForType(SqlType t, object v)
        {
            if (v == null || v is DBNull) return null;
            var ci = CultureInfo.InvariantCulture;
            switch (t.Code)
            {
                case SqlType.IntN: case SqlType.BitN:
                    if (v is string s && double.TryParse(s, NumberStyles.Float, ci, out double dv)) v = dv;
                    if (v is double dd) v = Math.Truncate(dd);
                    return Convert.ToInt64(v, ci);
                case SqlType.DecN: case SqlType.NumN: return Math.Round(Convert.ToDecimal(v, ci), t.Scale, MidpointRounding.AwayFromZero);
                case SqlType.FltN: return Convert.ToDouble(v, ci);
                case SqlType.DateTimeN: return ToDate(v);
                case SqlType.VarBin: case SqlType.Bin: case SqlType.Image: return v is byte[] b ? b : v is string bs ? Encoding.Unicode.GetBytes(bs) : BitConverter.GetBytes(Convert.ToInt64(v));
                case SqlType.Guid: return v is Guid g ? g : new Guid(v.ToString());
                default: return Text(v);
            }
        }

        public static string Text(object v)
        {
            switch (v)
            {
                case DateTime d: return d.ToString(DateFormat, CultureInfo.InvariantCulture);
                case bool b: return b ? "1" : "0";
                case double f: return f.ToString("R", CultureInfo.InvariantCulture);
                case byte[] bytes: return Encoding.Unicode.GetString(bytes);
                case IFormattable x: return x.ToString(null, CultureInfo.InvariantCulture);
                default: return v.ToString();
            }
        }
    }

    /// <summary>An error that goes back to the client as an ERROR token (class 16 unless said).</summary>
    class SqlError : Exception
    {
        public readonly int Number; public readonly byte Class, State;
        public SqlError(int number, string message, byte cls = 16, byte state = 1) : base(message) { Number = number; Class = cls; State = state; }
    }

    /// <summary>Reads one client message (a run of packets up to end-of-message) and parses its data.</summary>
    class TdsReader
    {
        readonly byte[] data; int pos;
        public TdsReader(byte[] d, int start = 0) { data = d; pos = start; }
        public bool Eof => pos >= data.Length;
        public int Pos { get => pos; set => pos = value; }
        public byte Byte() => data[pos++];
        public ushort UShort() { pos += 2; return BitConverter.ToUInt16(data, pos - 2); }
        public int Int() { pos += 4; return BitConverter.ToInt32(data, pos - 4); }
        public long Long() { pos += 8; return BitConverter.ToInt64(data, pos - 8); }
        public byte[] Bytes(int n) { var b = new byte[n]; Array.Copy(data, pos, b, 0, n); pos += n; return b; }
        public string Ucs2(int chars) { pos += chars * 2; return Encoding.Unicode.GetString(data, pos - chars * 2, chars * 2); }
        public string BVarChar() => Ucs2(Byte());

        /// <summary>Reads a whole message from the socket: (type, status of the first packet, payload).</summary>
        public static bool ReadMessage(Stream s, out byte type, out byte status, out byte[] payload)
        {
            var ms = new MemoryStream(); var hdr = new byte[8]; type = 0; status = 0; payload = null; bool first = true;
            while (true)
            {
                if (!Fill(s, hdr, 8)) return false;
                int len = (hdr[2] << 8) | hdr[3];
                var body = new byte[len - 8];
                if (!Fill(s, body, body.Length)) return false;
                if (first) { type = hdr[0]; status = hdr[1]; first = false; }
                ms.Write(body, 0, body.Length);
                if ((hdr[1] & 1) != 0) break;
            }
            payload = ms.ToArray();
            return true;
        }

        static bool Fill(Stream s, byte[] b, int n)
        {
            for (int o = 0; o < n;) { int r = s.Read(b, o, n - o); if (r <= 0) return false; o += r; }
            return true;
        }

        public SqlType TypeInfo()
        {
            byte c = Byte();
            switch (c)
            {
                case SqlType.IntN: case SqlType.BitN: case SqlType.FltN: case SqlType.DateTimeN: case SqlType.Guid:
                    return new SqlType(c, Byte());
                case SqlType.DecN: case SqlType.NumN: { int l = Byte(); byte p = Byte(); return new SqlType(c, l, p, Byte()); }
                case SqlType.VarBin: case SqlType.Bin: case SqlType.VarChar: case SqlType.Char: case SqlType.NVarChar: case SqlType.NChar:
                    {
                        int l = UShort(); var t = new SqlType(c, l == 0xFFFF ? -1 : l);
                        if (t.IsString) t.Collation = Bytes(5);
                        return t;
                    }
                case SqlType.Text: case SqlType.NText: case SqlType.Image:
                    {
                        var t = new SqlType(c, Int());
                        if (c != SqlType.Image) t.Collation = Bytes(5);
                        return t;
                    }
            }
            throw new SqlError(8009, "Unsupported parameter type 0x" + c.ToString("X2"));
        }

        public object Value(SqlType t)
        {
            switch (t.Code)
            {
                case SqlType.IntN: case SqlType.BitN: case SqlType.FltN: case SqlType.DateTimeN: case SqlType.Guid: case SqlType.DecN: case SqlType.NumN:
                    {
                        int n = Byte();
                        if (n == 0) return null;
                        int start = pos; pos += n;
                        return Fixed(t, n, start);
                    }
            }
            byte[] raw;
            if (t.IsPlp)
            {
                long total = Long();
                if (total == -1) return null;
                var ms = new MemoryStream();
                for (int chunk; (chunk = Int()) > 0;) ms.Write(Bytes(chunk), 0, chunk);
                raw = ms.ToArray();
            }
            else if (t.IsLong)
            {
                int n = Int();
                if (n == -1) return null;
                raw = Bytes(n);
            }
            else
            {
                int n = UShort();
                if (n == 0xFFFF) return null;
                raw = Bytes(n);
            }
            if (t.Code == SqlType.NVarChar || t.Code == SqlType.NChar || t.Code == SqlType.NText) return Encoding.Unicode.GetString(raw);
            if (t.IsString) return CodePage(t.Collation).GetString(raw);
            return raw;
        }

        static Encoding CodePage(byte[] collation)
        {
            int lcid = collation == null ? 0x415 : (collation[0] | collation[1] << 8 | (collation[2] & 0x0F) << 16);
            try { return Encoding.GetEncoding(CultureInfo.GetCultureInfo(lcid).TextInfo.ANSICodePage); }
            catch { return Encoding.GetEncoding(1252); }
        }

        object Fixed(SqlType t, int n, int p)
        {
            switch (t.Code)
            {
                case SqlType.IntN: return n == 1 ? data[p] : n == 2 ? BitConverter.ToInt16(data, p) : n == 4 ? BitConverter.ToInt32(data, p) : (object)BitConverter.ToInt64(data, p);
                case SqlType.BitN: return data[p] != 0;
                case SqlType.FltN: return n == 4 ? BitConverter.ToSingle(data, p) : BitConverter.ToDouble(data, p);
                case SqlType.DateTimeN:
                    return n == 4 ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(data, p)).AddMinutes(BitConverter.ToUInt16(data, p + 2))
                        : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(data, p)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(data, p + 4) * 10 / 3.0));
                case SqlType.Guid: { var g = new byte[16]; Array.Copy(data, p, g, 0, 16); return new Guid(g); }
                case SqlType.DecN: case SqlType.NumN:
                    {
                        int lo = n > 1 ? BitConverter.ToInt32(data, p + 1) : 0, mid = n > 5 ? BitConverter.ToInt32(data, p + 5) : 0, hi = n > 9 ? BitConverter.ToInt32(data, p + 9) : 0;
                        return new decimal(lo, mid, hi, data[p] == 0, t.Scale);
                    }
            }
            return null;
        }
    }

    /// <summary>Builds a server response (token stream) and sends it as packets of type 4.</summary>
    class TdsWriter
    {
        readonly MemoryStream ms = new MemoryStream();
        public int PacketSize = 4096;
        public void Byte(byte b) => ms.WriteByte(b);
        public void Bytes(byte[] b) => ms.Write(b, 0, b.Length);
        public void UShort(int v) { ms.WriteByte((byte)v); ms.WriteByte((byte)(v >> 8)); }
        public void Int(int v) => Bytes(BitConverter.GetBytes(v));
        public void Long(long v) => Bytes(BitConverter.GetBytes(v));
        public void BVarChar(string s) { s = s ?? ""; Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void UsVarChar(string s) { UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        public void Flush(Stream s, byte type = 4)
        {
            byte[] all = ms.ToArray(); ms.SetLength(0);
            int max = PacketSize - 8, id = 1, off = 0;
            do
            {
                int n = Math.Min(max, all.Length - off);
                var pkt = new byte[n + 8];
                // Bytes 4 to 7 of each header stay zero, so no SPID or window is sent, unlike SQL
                // Server, which puts the session's SPID in bytes 4 and 5 of its response packets.
                pkt[0] = type; pkt[1] = (byte)(off + n >= all.Length ? 1 : 0); pkt[2] = (byte)((n + 8) >> 8); pkt[3] = (byte)(n + 8); pkt[6] = (byte)id++;
                Array.Copy(all, off, pkt, 8, n);
                s.Write(pkt, 0, pkt.Length);
                off += n;
            } while (off < all.Length);
            s.Flush();
        }

        /// <summary>A token with a USHORT length that is filled in afterwards.</summary>
        public void Token(byte token, Action body)
        {
            Byte(token); long at = ms.Position; UShort(0); body();
            long end = ms.Position; ms.Position = at; UShort((int)(end - at - 2)); ms.Position = end;
        }

        public void EnvChange(byte type, string newValue, string oldValue) => Token(0xE3, () => { Byte(type); BVarChar(newValue); BVarChar(oldValue); });
        public void EnvChange(byte type, byte[] newValue, byte[] oldValue) => Token(0xE3, () =>
        {
            Byte(type); Byte((byte)newValue.Length); Bytes(newValue); Byte((byte)oldValue.Length); Bytes(oldValue);
        });

        public void Message(bool error, int number, byte state, byte cls, string text, string proc = "") => Token(error ? (byte)0xAA : (byte)0xAB, () =>
        {
            // The server name is always "SQLSTANDIN" and the line number always 1, unlike SQL
            // Server, which reports its own server name and the batch line that raised the
            // message.
            Int(number); Byte(state); Byte(cls); UsVarChar(text); BVarChar("SQLSTANDIN"); BVarChar(proc); Int(1);
        });

        public const int DoneMore = 1, DoneError = 2, DoneCount = 0x10, DoneAttn = 0x20;
        public void Done(byte token, int status, int curCmd, long count) { Byte(token); UShort(status); UShort(curCmd); Long(count); }

        public void TypeInfo(SqlType t)
        {
            Byte(t.Code);
            switch (t.Code)
            {
                case SqlType.IntN: case SqlType.BitN: case SqlType.FltN: case SqlType.DateTimeN: case SqlType.Guid: Byte((byte)t.Len); break;
                case SqlType.DecN: case SqlType.NumN: Byte((byte)t.Len); Byte(t.Prec); Byte(t.Scale); break;
                case SqlType.Text: case SqlType.NText: case SqlType.Image: Int(t.Len); if (t.Code != SqlType.Image) Bytes(t.Collation ?? SqlType.DefaultCollation); break;
                default: UShort(t.Len == -1 ? 0xFFFF : t.Len); if (t.IsString) Bytes(t.Collation ?? SqlType.DefaultCollation); break;
            }
        }

        public void ColMetadata(IList<KeyValuePair<string, SqlType>> cols)
        {
            Byte(0x81); UShort(cols.Count);
            foreach (var c in cols)
            {
                // Every column is flagged nullable with user type 0, whatever its declaration,
                // unlike SQL Server, which reports each column's real nullability.
                Int(0); UShort(0x0009); TypeInfo(c.Value);
                // Text, ntext and image columns name their table as the single part "t", unlike
                // SQL Server, which sends the real table name.
                if (c.Value.IsLong) { Byte(1); UsVarChar("t"); }
                BVarChar(c.Key);
            }
        }

        /// <summary>Writes one value in the given type; null is sent as SQL NULL.</summary>
        public void Value(SqlType t, object v)
        {
            v = Values.ForType(t, v);
            switch (t.Code)
            {
                case SqlType.IntN: case SqlType.BitN:
                    if (v == null) { Byte(0); return; }
                    Byte((byte)t.Len); long l = (long)v;
                    if (t.Len == 1) Byte((byte)l); else if (t.Len == 2) UShort((int)l); else if (t.Len == 4) Int((int)l); else Long(l);
                    return;
                case SqlType.FltN:
                    if (v == null) { Byte(0); return; }
                    Byte((byte)t.Len); if (t.Len == 4) Bytes(BitConverter.GetBytes((float)(double)v)); else Bytes(BitConverter.GetBytes((double)v));
                    return;
                case SqlType.DecN: case SqlType.NumN:
                    {
                        if (v == null) { Byte(0); return; }
                        decimal d = (decimal)v, mag = decimal.Truncate(Math.Abs(d) * (decimal)Math.Pow(10, t.Scale));
                        int[] bits = decimal.GetBits(mag);
                        Byte((byte)t.Len); Byte((byte)(d < 0 ? 0 : 1));
                        for (int i = 0; i < (t.Len - 1) / 4; i++) Int(i < 3 ? bits[i] : 0);
                        return;
                    }
                case SqlType.DateTimeN:
                    {
                        if (v == null) { Byte(0); return; }
                        var dt = (DateTime)v; var basis = new DateTime(1900, 1, 1);
                        int days = (int)Math.Floor((dt - basis).TotalDays);
                        Byte(8); Int(days); Int((int)Math.Round((dt - basis.AddDays(days)).TotalMilliseconds * 0.3));
                        return;
                    }
                case SqlType.Guid:
                    if (v == null) { Byte(0); return; }
                    Byte(16); Bytes(((Guid)v).ToByteArray());
                    return;
            }
            byte[] raw = v == null ? null : v is byte[] b ? b : (t.Code == SqlType.VarChar || t.Code == SqlType.Char || t.Code == SqlType.Text)
                ? Encoding.GetEncoding(1250).GetBytes((string)v) : Encoding.Unicode.GetBytes((string)v);
            if (t.IsPlp)
            {
                if (raw == null) { Long(-1); return; }
                Long(raw.Length);
                if (raw.Length > 0) { Int(raw.Length); Bytes(raw); }
                Int(0);
            }
            else if (t.IsLong)
            {
                if (raw == null) { Byte(0); return; }
                // The text pointer and timestamp are written as zeros, unlike SQL Server, which
                // sends real values for each long column.
                Byte(16); Bytes(new byte[16]); Bytes(new byte[8]); Int(raw.Length); Bytes(raw);
            }
            else
            {
                if (raw == null) { UShort(0xFFFF); return; }
                if (raw.Length > t.Len) Array.Resize(ref raw, t.Len);
                UShort(raw.Length); Bytes(raw);
            }
        }
    }
}
