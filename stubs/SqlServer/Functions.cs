// Stand-in for SQL Server: T-SQL built-in functions and conversions, registered as SQLite functions.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Registers T-SQL built-ins as SQLite functions. Each one stores an error in Pending instead
    /// of throwing, and Check rethrows it once SQLite returns.
    /// </summary>
    static class Functions
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static bool Null(object v) => v == null || v is DBNull;

        public static void Register()
        {
            foreach (var t in typeof(Functions).GetNestedTypes(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public))
                if (t.IsSubclassOf(typeof(SqliteFunction)) && !t.IsAbstract) SqliteFunction.RegisterFunction(t);
        }

        /// <summary>CONVERT/CAST: the value as SQLite keeps values of the target type.</summary>
        public static object Convert(string type, object v, object style)
        {
            if (Null(v)) return DBNull.Value;
            var t = SqlType.FromDeclared(type);
            if (t == null) return v;
            switch (t.Code)
            {
                case SqlType.IntN:
                    if (v is string s)
                    {
                        if (long.TryParse(s.Trim(), NumberStyles.Integer, Inv, out long l)) return l;
                        throw new SqlError(245, "Conversion failed when converting the varchar value '" + s + "' to data type " + type + ".");
                    }
                    return (long)Math.Truncate(System.Convert.ToDouble(v, Inv));
                case SqlType.BitN:
                    // Any string other than "true" or a nonzero number gives 0 here, whereas SQL
                    // Server raises a conversion error for a string such as 'abc'.
                    if (v is string b) return b.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) || (double.TryParse(b, NumberStyles.Float, Inv, out double bd) && bd != 0) ? 1L : 0L;
                    return System.Convert.ToDouble(v, Inv) != 0 ? 1L : 0L;
                case SqlType.DecN: case SqlType.FltN:
                    {
                        double d;
                        if (v is string ds && !double.TryParse(ds.Trim(), NumberStyles.Float, Inv, out d))
                            throw new SqlError(8114, "Error converting data type varchar to " + type + ".");
                        d = v is string ? double.Parse(((string)v).Trim(), NumberStyles.Float, Inv) : System.Convert.ToDouble(v, Inv);
                        if (t.Code == SqlType.DecN) d = Math.Round(d, t.Scale, MidpointRounding.AwayFromZero);
                        return d == Math.Truncate(d) && t.Scale == 0 && t.Code == SqlType.DecN ? (object)(long)d : d;
                    }
                case SqlType.DateTimeN:
                    {
                        DateTime d = v is string ds && style != null && !Null(style) ? ParseStyled(ds, System.Convert.ToInt32(style)) : Values.ToDate(v);
                        if (type.StartsWith("date") && !type.StartsWith("datetime")) d = d.Date;
                        return d.ToString(Values.DateFormat, Inv);
                    }
                // Strings always become UTF-16 bytes here, so 'a' gives 0x6100, while SQL Server
                // converts a varchar 'a' to 0x61.
                case SqlType.VarBin: return v is byte[] ? v : Encoding.Unicode.GetBytes(Values.Text(v));
                default:
                    {
                        string txt = v is string str && Values.IsCanonicalDate(str) && style != null && !Null(style) ? FormatStyled(Values.ToDate(str), System.Convert.ToInt32(style)) : Values.Text(v);
                        int max = t.Len > 0 && t.Code == SqlType.NVarChar && type.Contains("(") ? t.Len / 2 : -1;
                        return max > 0 && txt.Length > max ? txt.Substring(0, max) : txt;
                    }
            }
        }

        static readonly string[] Styles = { "101:MM/dd/yyyy", "102:yyyy.MM.dd", "103:dd/MM/yyyy", "104:dd.MM.yyyy", "105:dd-MM-yyyy", "108:HH:mm:ss", "110:MM-dd-yyyy",
            "111:yyyy/MM/dd", "112:yyyyMMdd", "120:yyyy-MM-dd HH:mm:ss", "121:yyyy-MM-dd HH:mm:ss.fff", "126:yyyy-MM-ddTHH:mm:ss.fff", "23:yyyy-MM-dd", "20:yyyy-MM-dd HH:mm:ss" };
        static string StyleFormat(int style) => Styles.Select(x => x.Split(new[] { ':' }, 2)).Where(x => x[0] == style.ToString()).Select(x => x[1]).FirstOrDefault() ?? Values.DateFormat;
        static string FormatStyled(DateTime d, int style) => d.ToString(StyleFormat(style), Inv);
        static DateTime ParseStyled(string s, int style) => DateTime.TryParseExact(s.Trim(), StyleFormat(style), Inv, DateTimeStyles.None, out var d) ? d : Values.ToDate(s);

        static long Part(string part, DateTime d)
        {
            switch (part)
            {
                case "year": case "yy": case "yyyy": return d.Year;
                case "quarter": case "qq": case "q": return (d.Month - 1) / 3 + 1;
                case "month": case "mm": case "m": return d.Month;
                case "dayofyear": case "dy": case "y": return d.DayOfYear;
                case "day": case "dd": case "d": return d.Day;
                case "week": case "wk": case "ww": return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(d, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
                case "weekday": case "dw": return (long)d.DayOfWeek + 1;
                case "hour": case "hh": return d.Hour;
                case "minute": case "mi": case "n": return d.Minute;
                case "second": case "ss": case "s": return d.Second;
                case "millisecond": case "ms": return d.Millisecond;
            }
            throw new SqlError(155, "'" + part + "' is not a recognized datepart option.");
        }

        static DateTime Add(string part, long n, DateTime d)
        {
            switch (part)
            {
                case "year": case "yy": case "yyyy": return d.AddYears((int)n);
                case "quarter": case "qq": case "q": return d.AddMonths((int)n * 3);
                case "month": case "mm": case "m": return d.AddMonths((int)n);
                case "week": case "wk": case "ww": return d.AddDays(7 * n);
                case "hour": case "hh": return d.AddHours(n);
                case "minute": case "mi": case "n": return d.AddMinutes(n);
                case "second": case "ss": case "s": return d.AddSeconds(n);
                case "millisecond": case "ms": return d.AddMilliseconds(n);
                // An unrecognized datepart adds days here, whereas SQL Server rejects it with an
                // error. Diff below likewise counts days for one.
                default: return d.AddDays(n);
            }
        }

        static long Diff(string part, DateTime a, DateTime b)
        {
            switch (part)
            {
                case "year": case "yy": case "yyyy": return b.Year - a.Year;
                case "quarter": case "qq": case "q": return (b.Year - a.Year) * 4 + (b.Month - 1) / 3 - (a.Month - 1) / 3;
                case "month": case "mm": case "m": return (b.Year - a.Year) * 12 + b.Month - a.Month;
                case "week": case "wk": case "ww": return (long)Math.Floor((b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).TotalDays / 7);
                // Hours, minutes and seconds count whole elapsed units here, so 10:59 to 11:01
                // gives 0 hours. SQL Server's DATEDIFF counts boundaries crossed and gives 1.
                case "hour": case "hh": return (long)Math.Floor((b - a).TotalHours);
                case "minute": case "mi": case "n": return (long)Math.Floor((b - a).TotalMinutes);
                case "second": case "ss": case "s": return (long)Math.Floor((b - a).TotalSeconds);
                case "millisecond": case "ms": return (long)(b - a).TotalMilliseconds;
                default: return (long)(b.Date - a.Date).TotalDays;
            }
        }

        static string Str(object v) => Values.Text(v);

        /// <summary>An error raised inside a function is kept here and thrown once SQLite returns.</summary>
        [ThreadStatic] public static Exception Pending;
        public static void Check() { var e = Pending; Pending = null; if (e != null) throw e; }

        abstract class Fn : SqliteFunction
        {
            public override object Invoke(object[] a) { try { return Call(a); } catch (Exception e) { Pending = Pending ?? e; return DBNull.Value; } }
            protected abstract object Call(object[] a);
        }

        [SqliteFunction(Name = "__plus", Arguments = 2, FuncType = FunctionType.Scalar)]
        class Plus : Fn
        {
            protected override object Call(object[] a)
            {
                if (Null(a[0]) || Null(a[1])) return DBNull.Value;
                bool s0 = a[0] is string, s1 = a[1] is string;
                if (s0 && s1) return (string)a[0] + (string)a[1];
                if (s0 && Values.IsCanonicalDate((string)a[0])) return Values.ToDate(a[0]).AddDays(System.Convert.ToDouble(a[1], Inv)).ToString(Values.DateFormat, Inv);
                double x = System.Convert.ToDouble(a[0], Inv), y = System.Convert.ToDouble(a[1], Inv);
                if ((a[0] is long || s0) && (a[1] is long || s1) && x + y == Math.Truncate(x + y)) return (long)(x + y);
                return x + y;
            }
        }

        [SqliteFunction(Name = "__convert", Arguments = -1, FuncType = FunctionType.Scalar)]
        class ConvertFn : Fn { protected override object Call(object[] a) => Convert((string)a[0], a[1], a.Length > 2 ? a[2] : null); }

        [SqliteFunction(Name = "__left", Arguments = 2, FuncType = FunctionType.Scalar)]
        class Left : Fn
        {
            /// <summary>
            /// A negative length is clamped to 0 here and in Right, where SQL Server raises an
            /// invalid length error.
            /// </summary>
            protected override object Call(object[] a) { if (Null(a[0])) return DBNull.Value; var s = Str(a[0]); int n = System.Convert.ToInt32(a[1]); return s.Substring(0, Math.Min(Math.Max(n, 0), s.Length)); }
        }

        [SqliteFunction(Name = "__right", Arguments = 2, FuncType = FunctionType.Scalar)]
        class Right : Fn
        {
            protected override object Call(object[] a) { if (Null(a[0])) return DBNull.Value; var s = Str(a[0]); int n = Math.Min(Math.Max(System.Convert.ToInt32(a[1]), 0), s.Length); return s.Substring(s.Length - n); }
        }

        [SqliteFunction(Name = "__len", Arguments = 1, FuncType = FunctionType.Scalar)]
        class Len : Fn { protected override object Call(object[] a) => Null(a[0]) ? (object)DBNull.Value : (long)Str(a[0]).TrimEnd(' ').Length; }

        [SqliteFunction(Name = "__charindex", Arguments = -1, FuncType = FunctionType.Scalar)]
        class CharIndex : Fn
        {
            protected override object Call(object[] a)
            {
                if (Null(a[0]) || Null(a[1])) return DBNull.Value;
                int start = a.Length > 2 && !Null(a[2]) ? Math.Max(System.Convert.ToInt32(a[2]) - 1, 0) : 0; var s = Str(a[1]);
                return start > s.Length ? 0L : (long)(s.IndexOf(Str(a[0]), start, StringComparison.OrdinalIgnoreCase) + 1);
            }
        }

        [SqliteFunction(Name = "__concat", Arguments = -1, FuncType = FunctionType.Scalar)]
        class Concat : Fn { protected override object Call(object[] a) => string.Concat(a.Where(x => !Null(x)).Select(Str)); }

        [SqliteFunction(Name = "__quotename", Arguments = -1, FuncType = FunctionType.Scalar)]
        class QuoteName : Fn { protected override object Call(object[] a) => Null(a[0]) ? (object)DBNull.Value : "[" + Str(a[0]).Replace("]", "]]") + "]"; }

        [SqliteFunction(Name = "__replicate", Arguments = 2, FuncType = FunctionType.Scalar)]
        class Replicate : Fn { protected override object Call(object[] a) => Null(a[0]) ? (object)DBNull.Value : string.Concat(Enumerable.Repeat(Str(a[0]), Math.Max(0, System.Convert.ToInt32(a[1])))); }

        [SqliteFunction(Name = "__space", Arguments = 1, FuncType = FunctionType.Scalar)]
        class Space : Fn { protected override object Call(object[] a) => new string(' ', Math.Max(0, System.Convert.ToInt32(a[0]))); }

        [SqliteFunction(Name = "__str", Arguments = -1, FuncType = FunctionType.Scalar)]
        class StrFn : Fn
        {
            protected override object Call(object[] a)
            {
                if (Null(a[0])) return DBNull.Value;
                int len = a.Length > 1 ? System.Convert.ToInt32(a[1]) : 10, dec = a.Length > 2 ? System.Convert.ToInt32(a[2]) : 0;
                // A number wider than len comes back whole, where SQL Server fills the result with
                // asterisks, so STR(12345, 3) gives '***' there.
                return System.Convert.ToDouble(a[0], Inv).ToString("F" + dec, Inv).PadLeft(len);
            }
        }

        [SqliteFunction(Name = "__isnumeric", Arguments = 1, FuncType = FunctionType.Scalar)]
        class IsNumeric : Fn { protected override object Call(object[] a) => !Null(a[0]) && (!(a[0] is string s) || double.TryParse(s, NumberStyles.Float, Inv, out _)) ? 1L : 0L; }

        [SqliteFunction(Name = "__newid", Arguments = 0, FuncType = FunctionType.Scalar)]
        class NewId : Fn { protected override object Call(object[] a) => Guid.NewGuid().ToString().ToUpperInvariant(); }

        [SqliteFunction(Name = "__objname", Arguments = 1, FuncType = FunctionType.Scalar)]
        class ObjName : Fn { protected override object Call(object[] a) => Null(a[0]) ? (object)DBNull.Value : Translator.ObjName(Str(a[0])); }

        [SqliteFunction(Name = "__datepart", Arguments = 2, FuncType = FunctionType.Scalar)]
        class DatePart : Fn { protected override object Call(object[] a) => Null(a[1]) ? (object)DBNull.Value : Part(Str(a[0]), Values.ToDate(a[1])); }

        /// <summary>
        /// Every datepart comes back as its number in text, so March gives "3" where SQL Server's
        /// DATENAME gives "March".
        /// </summary>
        [SqliteFunction(Name = "__datename", Arguments = 2, FuncType = FunctionType.Scalar)]
        class DateName : Fn { protected override object Call(object[] a) => Null(a[1]) ? (object)DBNull.Value : Part(Str(a[0]), Values.ToDate(a[1])).ToString(Inv); }

        [SqliteFunction(Name = "__dateadd", Arguments = 3, FuncType = FunctionType.Scalar)]
        class DateAdd : Fn
        {
            protected override object Call(object[] a) => Null(a[1]) || Null(a[2]) ? (object)DBNull.Value : Add(Str(a[0]), System.Convert.ToInt64(a[1], Inv), Values.ToDate(a[2])).ToString(Values.DateFormat, Inv);
        }

        [SqliteFunction(Name = "__datediff", Arguments = 3, FuncType = FunctionType.Scalar)]
        class DateDiff : Fn
        {
            protected override object Call(object[] a) => Null(a[1]) || Null(a[2]) ? (object)DBNull.Value : Diff(Str(a[0]), Values.ToDate(a[1]), Values.ToDate(a[2]));
        }
    }
}
