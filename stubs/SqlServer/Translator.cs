// Stand-in for SQL Server: rewrites T-SQL statements and expressions into the SQLite dialect.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>A token or a parenthesised group (Kids != null); Case marks a CASE ... END kept together.</summary>
    class Node
    {
        public Token Tok; public List<Node> Kids; public bool Case;
        public Node(Token t) { Tok = t; }
        public Node(List<Node> kids, bool isCase = false) { Kids = kids; Case = isCase; }
        public bool Is(string w) => Tok != null && Tok.Is(w);
        public bool IsWord => Tok != null && Tok.IsIdent;
        public static Node Raw(string s) => new Node(new Token(Tk.Raw, s));
        public static Node Word(string s) => new Node(new Token(Tk.Word, s));
    }

    static class Translator
    {
        public const string Now = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";
        static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "AND", "OR", "NOT", "THEN", "WHEN", "ELSE", "END", "CASE", "AS", "FROM", "WHERE", "SELECT", "ON", "IS", "IN", "LIKE", "BETWEEN",
            "ORDER", "GROUP", "BY", "HAVING", "SET", "VALUES", "JOIN", "INNER", "LEFT", "RIGHT", "OUTER", "CROSS", "FULL", "LIMIT", "UNION", "ALL",
            "EXISTS", "DISTINCT", "INTO", "ASC", "DESC", "ESCAPE", "COLLATE", "INSERT", "UPDATE", "DELETE", "TOP", "OVER", "PARTITION", "WITH", "EXCEPT", "INTERSECT" };
        static readonly HashSet<string> Hints = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "NOLOCK", "ROWLOCK", "UPDLOCK", "READPAST", "HOLDLOCK", "TABLOCK", "TABLOCKX", "XLOCK", "PAGLOCK", "READUNCOMMITTED", "READCOMMITTED", "REPEATABLEREAD", "SERIALIZABLE", "NOWAIT" };
        static readonly string[] TextTypes = { "char", "varchar", "nchar", "nvarchar", "text", "ntext", "sysname" };

        /// <summary>Groups tokens by parentheses and CASE ... END.</summary>
        public static List<Node> Tree(IList<Token> t)
        {
            int i = 0; return Level(t, ref i, false);
        }

        static List<Node> Level(IList<Token> t, ref int i, bool inCase)
        {
            var r = new List<Node>();
            while (i < t.Count)
            {
                var x = t[i++];
                if (x.Is("(")) r.Add(new Node(Level(t, ref i, false)));
                else if (x.Is(")")) return r;
                else if (x.Is("CASE")) { var k = Level(t, ref i, true); k.Insert(0, new Node(x)); r.Add(new Node(k, true)); }
                else if (x.Is("END") && inCase) { r.Add(new Node(x)); return r; }
                else r.Add(new Node(x));
            }
            return r;
        }

        public static string Render(IEnumerable<Node> list)
        {
            var sb = new StringBuilder();
            foreach (var n in list)
            {
                if (sb.Length > 0) sb.Append(' ');
                if (n.Kids != null) sb.Append(n.Case ? "(" + Render(n.Kids) + ")" : "(" + Render(n.Kids) + ")");
                else sb.Append(Sql(n.Tok));
            }
            return sb.ToString();
        }

        static string Sql(Token x)
        {
            switch (x.Kind)
            {
                case Tk.Str: return "'" + x.Text.Replace("'", "''") + "'";
                case Tk.Quoted: return "\"" + x.Text.Replace("\"", "\"\"") + "\"";
                case Tk.Blob: return "X'" + (x.Text.Length % 2 == 1 ? "0" : "") + x.Text + "'";
                default: return x.Text;
            }
        }

        static string Lit(string s) => "'" + s.Replace("'", "''") + "'";

        /// <summary>Translates an expression (or a whole DML statement when top is set) level by level.</summary>
        public static List<Node> Expr(List<Node> list, Session s, bool top = false)
        {
            var r = new List<Node>();
            for (int i = 0; i < list.Count; i++)
            {
                var n = list[i];
                if (n.Kids != null) { r.Add(new Node(Expr(n.Kids, s), n.Case)); continue; }
                var t = n.Tok; var next = i + 1 < list.Count ? list[i + 1] : null;
                bool call = next != null && next.Kids != null && !next.Case;
                string w = t.Kind == Tk.Word ? t.Text.ToUpperInvariant() : null;
                if (t.Kind == Tk.Var)
                {
                    switch (t.Text)
                    {
                        case "@@identity": r.Add(new Node(new Token(Tk.Var, "@__identity"))); break;
                        case "@@rowcount": r.Add(new Node(new Token(Tk.Var, "@__rowcount"))); break;
                        case "@@trancount": r.Add(new Node(new Token(Tk.Var, "@__trancount"))); break;
                        case "@@error": r.Add(new Node(new Token(Tk.Var, "@__error_number"))); break;
                        // Both give one fixed text here, unlike SQL Server, where @@VERSION
                        // describes the server's version and build and @@SERVERNAME gives the
                        // server's name.
                        case "@@version": case "@@servername": r.Add(Node.Raw("'SQL Server stand-in'")); break;
                        // @@SPID is always 1 here, unlike SQL Server, which gives the session ID
                        // of the current connection.
                        case "@@spid": r.Add(Node.Raw("1")); break;
                        default: r.Add(n); break;
                    }
                    continue;
                }
                if ((t.Kind == Tk.Word || t.Kind == Tk.Quoted) && t.Text.Equals("dbo", StringComparison.OrdinalIgnoreCase) && next != null && next.Is(".")) { i++; continue; }
                if (t.Kind == Tk.Word && next != null && next.Is(".") && i + 2 < list.Count && list[i + 2].IsWord
                    && (w == "INFORMATION_SCHEMA" || w == "SYS"))
                {
                    r.Add(Node.Raw((w == "SYS" ? "sys_" : "information_schema_") + list[i + 2].Tok.Text.ToLowerInvariant())); i += 2; continue;
                }
                if (w == "SYSOBJECTS") { r.Add(Node.Raw("sys_sysobjects")); continue; }
                // COLLATE and the collation name after it are dropped, so the named collation has
                // no effect, unlike SQL Server, which applies it to the expression.
                if (w == "COLLATE" && next != null) { i++; continue; }
                // Table hints in WITH (...) are dropped, as are lone hint groups below, unlike SQL
                // Server, where they change locking.
                if (w == "WITH" && call && next.Kids.All(k => k.Is(",") || (k.IsWord && Hints.Contains(k.Tok.Text)))) { i++; continue; }
                if (w == "CURRENT_TIMESTAMP") { r.Add(Node.Raw(Now)); continue; }
                // Always 'sa' here, unlike SQL Server, which returns the login of the current
                // connection.
                if (w == "SYSTEM_USER") { r.Add(Node.Raw("'sa'")); continue; }
                if (call && w != null && Function(w, next.Kids, r, s)) { i++; continue; }
                if (t.Kind == Tk.Sym && t.Text == "!<") { r.Add(new Node(new Token(Tk.Sym, ">="))); continue; }
                if (t.Kind == Tk.Sym && t.Text == "!>") { r.Add(new Node(new Token(Tk.Sym, "<="))); continue; }
                r.Add(n);
            }
            // A table hint group alone, e.g. "t (NOLOCK)".
            r.RemoveAll(x => x.Kids != null && !x.Case && x.Kids.Count == 1 && x.Kids[0].IsWord && Hints.Contains(x.Kids[0].Tok.Text));
            // EXISTS((SELECT ...)) and IN((SELECT ...)): one level of parentheses too many for SQLite.
            foreach (var x in r) if (x.Kids != null && x.Kids.Count == 1 && x.Kids[0].Kids != null && x.Kids[0].Kids.Count > 0 && x.Kids[0].Kids[0].Is("SELECT")) x.Kids = x.Kids[0].Kids;
            Top(r);
            if (top) { Dml(r); Dates(r, s); }
            return Plus(r);
        }

        static List<List<Node>> Args(List<Node> kids)
        {
            var r = new List<List<Node>> { new List<Node>() };
            foreach (var k in kids) if (k.Is(",")) r.Add(new List<Node>()); else r[r.Count - 1].Add(k);
            return r;
        }

        static bool Function(string w, List<Node> kids, List<Node> r, Session s)
        {
            var a = Args(kids);
            Func<int, string> arg = k => Render(Expr(a[k], s));
            switch (w)
            {
                // GETUTCDATE gives local time here, since Now asks SQLite for 'localtime', unlike
                // SQL Server, which returns the current UTC time.
                case "GETDATE": case "SYSDATETIME": case "GETUTCDATE": r.Add(Node.Raw(Now)); return true;
                case "ISNULL": r.Add(Node.Raw("IFNULL")); r.Add(new Node(Expr(kids, s))); return true;
                case "SCOPE_IDENTITY": r.Add(new Node(new Token(Tk.Var, "@__identity"))); return true;
                case "ERROR_MESSAGE": r.Add(new Node(new Token(Tk.Var, "@__error_message"))); return true;
                case "ERROR_NUMBER": r.Add(new Node(new Token(Tk.Var, "@__error_number"))); return true;
                // Any database ID argument is ignored and the session's Database is always given,
                // unlike SQL Server, where DB_NAME(id) names the database with that ID.
                case "DB_NAME": r.Add(Node.Raw(Lit(s.Database))); return true;
                // Always 'sa' with any argument ignored, unlike SQL Server, where these return the
                // current login or database user, or the name for the ID passed in.
                case "SUSER_SNAME": case "USER_NAME": case "SUSER_NAME": r.Add(Node.Raw("'sa'")); return true;
                case "HOST_NAME": r.Add(Node.Raw(Lit(Environment.MachineName))); return true;
                case "NEWID": r.Add(Node.Raw("__newid()")); return true;
                case "LEFT": case "RIGHT": case "LEN": case "CHARINDEX": case "CONCAT": case "QUOTENAME": case "REPLICATE": case "STR": case "SPACE": case "ISNUMERIC":
                    r.Add(Node.Raw("__" + w.ToLowerInvariant())); r.Add(new Node(Expr(kids, s))); return true;
                case "YEAR": case "MONTH": case "DAY":
                    r.Add(Node.Raw("__datepart('" + w.ToLowerInvariant() + "', " + arg(0) + ")")); return true;
                case "DATEADD": case "DATEDIFF": case "DATEPART": case "DATENAME":
                    r.Add(Node.Raw("__" + w.ToLowerInvariant() + "('" + a[0][0].Tok.Text.ToLowerInvariant() + "', " + string.Join(", ", Enumerable.Range(1, a.Count - 1).Select(arg)) + ")"));
                    return true;
                case "CONVERT":
                    r.Add(Node.Raw("__convert(" + Lit(TypeText(a[0])) + ", " + string.Join(", ", Enumerable.Range(1, a.Count - 1).Select(arg)) + ")")); return true;
                case "CAST":
                    {
                        int at = kids.FindLastIndex(k => k.Is("AS"));
                        r.Add(Node.Raw("__convert(" + Lit(TypeText(kids.Skip(at + 1).ToList())) + ", " + Render(Expr(kids.Take(at).ToList(), s)) + ")")); return true;
                    }
                case "OBJECT_ID":
                    {
                        string filter = a.Count > 1 ? " AND type = " + arg(1) : "";
                        string name = a[0].Count == 1 && a[0][0].Tok != null && a[0][0].Tok.Kind == Tk.Str ? Lit(ObjName(a[0][0].Tok.Text)) : "__objname(" + arg(0) + ")";
                        r.Add(Node.Raw("(SELECT object_id FROM sys_objects WHERE name = " + name + filter + ")")); return true;
                    }
                case "IDENT_CURRENT":
                    r.Add(Node.Raw("(SELECT seq FROM sqlite_sequence WHERE name = " + Lit(ObjName(a[0][0].Tok.Text)) + ")")); return true;
            }
            return false;
        }

        /// <summary>"[dbo].[x]" or "dbo.x" -> "x".</summary>
        public static string ObjName(string s)
        {
            var parts = Lexer.Lex(s).Where(x => !x.Is(".")).ToList();
            return parts.Count == 0 ? s : parts[parts.Count - 1].Text;
        }

        static string TypeText(List<Node> t) => string.Concat(t.Select(n => n.Kids != null ? "(" + Render(n.Kids).Replace(" ", "") + ")" : n.Tok.Text)).ToLowerInvariant();

        /// <summary>TOP n after SELECT becomes LIMIT n at the end of the same level.</summary>
        static void Top(List<Node> r)
        {
            int i = r.FindIndex(n => n.Is("TOP"));
            if (i < 1 || !(r[i - 1].Is("SELECT") || r[i - 1].Is("DISTINCT"))) return;
            var count = r[i + 1]; r.RemoveRange(i, 2);
            r.Add(Node.Word("LIMIT")); r.Add(count);
        }

        /// <summary>INSERT without INTO, DELETE without FROM, TRUNCATE TABLE.</summary>
        static void Dml(List<Node> r)
        {
            if (r[0].Is("INSERT") && !r[1].Is("INTO")) r.Insert(1, Node.Word("INTO"));
            if (r[0].Is("DELETE") && !r[1].Is("FROM")) r.Insert(1, Node.Word("FROM"));
            // TRUNCATE TABLE becomes a plain DELETE FROM, which leaves SQLite's sqlite_sequence
            // counter as it was, unlike SQL Server, where TRUNCATE TABLE resets an identity column
            // to its seed.
            if (r[0].Is("TRUNCATE")) { r.RemoveRange(0, 2); r.InsertRange(0, new[] { Node.Word("DELETE"), Node.Word("FROM") }); }
        }

        /// <summary>A string literal put into a datetime column by INSERT ... VALUES or UPDATE ... SET is converted as CAST converts it, as SQL Server does on the way in.</summary>
        static void Dates(List<Node> r, Session s)
        {
            bool insert = r[0].Is("INSERT");
            int at = insert || r[0].Is("UPDATE") ? r.FindIndex(n => n.Is(insert ? "VALUES" : "SET")) : -1;
            if (at < 0) return;
            var found = new List<Tuple<List<Node>, int, int>>(); // list, place of the literal, place of its column in the INSERT (-1: the name before "=")
            if (insert)
            {
                foreach (var row in r.Skip(at + 1).Where(n => n.Kids != null))
                    for (int k = 0, col = 0; k < row.Kids.Count; k++) if (row.Kids[k].Is(",")) col++; else if (Lone(row.Kids, k)) found.Add(Tuple.Create(row.Kids, k, col));
            }
            else
                for (int i = at + 3; i < r.Count && !r[i].Is("FROM") && !r[i].Is("WHERE"); i++) if (r[i - 1].Is("=") && r[i - 2].IsWord && Lone(r, i)) found.Add(Tuple.Create(r, i, -1));
            if (found.Count == 0) return;
            var types = s.ColumnTypes(r.Take(at).Last(n => n.Kids == null && n.Tok.IsIdent).Tok.Text);
            var names = insert && r[at - 1].Kids != null ? Args(r[at - 1].Kids).Select(a => a.Last().Tok.Text).ToList() : types.Select(t => t.Key).ToList();
            foreach (var f in found)
            {
                string column = f.Item3 < 0 ? f.Item1[f.Item2 - 2].Tok.Text : names.ElementAtOrDefault(f.Item3);
                string type = types.FirstOrDefault(c => c.Key.Equals(column, StringComparison.OrdinalIgnoreCase)).Value;
                if (SqlType.FromDeclared(type)?.Code == SqlType.DateTimeN) f.Item1[f.Item2] = Node.Raw("__convert(" + Lit(type.ToLowerInvariant()) + ", " + Sql(f.Item1[f.Item2].Tok) + ")");
            }
        }

        /// <summary>A string literal that is a whole value: after "(", "," or "=", before ")", ",", WHERE or FROM.</summary>
        static bool Lone(List<Node> list, int k) => list[k].Tok?.Kind == Tk.Str && (k == 0 || list[k - 1].Is(",") || list[k - 1].Is("="))
            && (k + 1 == list.Count || list[k + 1].Is(",") || list[k + 1].Is("WHERE") || list[k + 1].Is("FROM"));

        static bool Boundary(Node n) => n.Tok != null && ((n.Tok.Kind == Tk.Sym && !"+-*/%.".Contains(n.Tok.Text)) || (n.Tok.Kind == Tk.Word && Keywords.Contains(n.Tok.Text)));

        /// <summary>T-SQL "+" also joins strings: each sum that has a "+" becomes __plus(a, b), decided on the values at run time.</summary>
        static List<Node> Plus(List<Node> r)
        {
            var res = new List<Node>();
            for (int i = 0; i < r.Count;)
            {
                if (Boundary(r[i])) { res.Add(r[i++]); continue; }
                int j = i; while (j < r.Count && !Boundary(r[j])) j++;
                var run = r.GetRange(i, j - i); i = j;
                var terms = new List<List<Node>> { new List<Node>() }; var ops = new List<string>();
                for (int k = 0; k < run.Count; k++)
                {
                    var x = run[k];
                    bool binary = (x.Is("+") || x.Is("-")) && terms[terms.Count - 1].Count > 0 && !"+-*/%".Contains(run[k - 1].Tok?.Text ?? "#");
                    if (binary) { ops.Add(x.Tok.Text); terms.Add(new List<Node>()); } else terms[terms.Count - 1].Add(x);
                }
                if (!ops.Contains("+")) { res.AddRange(run); continue; }
                string acc = Render(terms[0]);
                for (int k = 0; k < ops.Count; k++) acc = ops[k] == "+" ? "__plus(" + acc + ", " + Render(terms[k + 1]) + ")" : "(" + acc + ") - " + Render(terms[k + 1]);
                res.Add(Node.Raw(acc));
            }
            return res;
        }

        /// <summary>Gives unnamed computed columns of the outer SELECT an empty name, and turns "name = expr" into "expr AS name".</summary>
        public static List<string> NameColumns(List<Node> r)
        {
            var hints = new List<string>();
            int start = 1;
            while (start < r.Count && (r[start].Is("DISTINCT") || r[start].Is("ALL"))) start++;
            int end = start;
            while (end < r.Count && !(r[end].Is("FROM") || r[end].Is("WHERE") || r[end].Is("UNION") || r[end].Is("ORDER") || r[end].Is("GROUP") || r[end].Is("LIMIT") || r[end].Is("INTO") || r[end].Is("HAVING") || r[end].Is("EXCEPT") || r[end].Is("INTERSECT"))) end++;
            var items = new List<List<Node>> { new List<Node>() };
            for (int i = start; i < end; i++) if (r[i].Is(",")) items.Add(new List<Node>()); else items[items.Count - 1].Add(r[i]);
            var outList = new List<Node>();
            foreach (var it in items)
            {
                if (outList.Count > 0) outList.Add(new Node(new Token(Tk.Sym, ",")));
                if (it.Count >= 3 && it[0].IsWord && it[1].Is("=")) { outList.AddRange(it.Skip(2)); outList.Add(Node.Word("AS")); outList.Add(it[0]); continue; }
                outList.AddRange(it);
                string raw = it.Count > 0 && it[0].Tok != null && it[0].Tok.Kind == Tk.Raw ? it[0].Tok.Text : "";
                hints.Add(it.Count > 0 && it.Last().Is("*") && (it.Count == 1 || it[it.Count - 2].Is(".")) ? "*" : raw.StartsWith("__convert('") ? raw.Substring(11, raw.IndexOf('\'', 11) - 11) : null);
                bool colRef = it.Count > 0 && (it.Last().Is("*") || it.Select((n, k) => k % 2 == 0 ? n.IsWord : n.Is(".")).All(b => b));
                var last = it.Count > 0 ? it.Last() : null; var prev = it.Count > 1 ? it[it.Count - 2] : null;
                bool alias = prev != null && last.Tok != null && (last.IsWord || last.Tok.Kind == Tk.Str) && (prev.Is("AS") || !(prev.Tok != null && prev.Tok.Kind == Tk.Sym));
                if (!colRef && !alias && it.Count > 0) { outList.Add(Node.Word("AS")); outList.Add(new Node(new Token(Tk.Quoted, ""))); }
            }
            r.RemoveRange(start, end - start); r.InsertRange(start, outList);
            return hints.Contains("*") ? new List<string>() : hints;
        }

        /// <summary>CREATE TABLE / ALTER TABLE / CREATE INDEX / CREATE VIEW / DROP: SQLite forms; null when nothing is to be done.</summary>
        public static List<string> Ddl(List<Token> tokens, Session s)
        {
            var r = Tree(tokens);
            string a0 = r[0].Tok.Text.ToUpperInvariant(), a1 = r.Count > 1 && r[1].Tok != null ? r[1].Tok.Text.ToUpperInvariant() : "";
            if (a0 == "CREATE" && a1 == "TABLE")
            {
                int g = r.FindIndex(n => n.Kids != null);
                return new List<string> { "CREATE TABLE " + Name(r.GetRange(2, g - 2)) + " (" + string.Join(", ", Columns(r[g].Kids, s)) + ")" };
            }
            if (a0 == "ALTER" && a1 == "TABLE")
            {
                string table = Name(r.GetRange(2, 1 + (r.Count > 4 && r[3].Is(".") ? 2 : 0)));
                int i = r.FindIndex(3, n => n.Is("ADD") || n.Is("DROP") || n.Is("ALTER"));
                // ALTER COLUMN, a CONSTRAINT clause or an added PRIMARY KEY, FOREIGN KEY, UNIQUE
                // or CHECK gives no statement, unlike SQL Server, which applies them to the table.
                if (i < 0 || r[i].Is("ALTER") || r[i + 1].Is("CONSTRAINT") || (r[i].Is("ADD") && (r[i + 1].Is("PRIMARY") || r[i + 1].Is("FOREIGN") || r[i + 1].Is("UNIQUE") || r[i + 1].Is("CHECK"))))
                    return new List<string>();
                if (r[i].Is("DROP")) { int c = r[i + 1].Is("COLUMN") ? i + 2 : i + 1; return new List<string> { "ALTER TABLE " + table + " DROP COLUMN " + Render(r.GetRange(c, 1)) }; }
                int from = r[i + 1].Is("COLUMN") ? i + 2 : i + 1;
                return Columns(r.GetRange(from, r.Count - from), s, true).Select(c => "ALTER TABLE " + table + " ADD COLUMN " + c).ToList();
            }
            if ((a0 == "CREATE" || a0 == "ALTER") && a1 == "VIEW")
            {
                int asAt = r.FindIndex(n => n.Is("AS"));
                string name = Name(r.GetRange(2, asAt - 2));
                var sel = Expr(r.GetRange(asAt + 1, r.Count - asAt - 1), s);
                var list = new List<string> { "CREATE VIEW " + name + " AS " + Render(sel) };
                if (a0 == "ALTER") list.Insert(0, "DROP VIEW IF EXISTS " + name);
                return list;
            }
            if (a0 == "CREATE" && r.Any(n => n.Is("INDEX")))
            {
                int on = r.FindIndex(n => n.Is("ON")), g = r.FindIndex(on, n => n.Kids != null);
                string name = Name(r.GetRange(r.FindIndex(n => n.Is("INDEX")) + 1, on - r.FindIndex(n => n.Is("INDEX")) - 1));
                return new List<string> { "CREATE " + (r[1].Is("UNIQUE") ? "UNIQUE " : "") + "INDEX " + name + " ON " + Name(r.GetRange(on + 1, g - on - 1)) + " (" + Render(r[g].Kids) + ")" };
            }
            if (a0 == "DROP" && a1 == "INDEX")
            {
                var names = r.Skip(2).Where(n => n.IsWord && !n.Is("IF") && !n.Is("EXISTS")).ToList();
                int on = r.FindIndex(n => n.Is("ON"));
                return new List<string> { "DROP INDEX IF EXISTS \"" + (on > 0 ? r[on - 1].Tok.Text : names.Last().Tok.Text) + "\"" };
            }
            return null;
        }

        static string Name(List<Node> n) => "\"" + ObjName(string.Join("", n.Select(x => x.Kids != null ? "" : Parser.Render(x.Tok)))) + "\"";

        /// <summary>Column definitions and table constraints of CREATE TABLE (or ALTER TABLE ADD).</summary>
        static List<string> Columns(List<Node> kids, Session s, bool alter = false)
        {
            var defs = Args(kids); var cols = new List<string>(); var constraints = new List<string>();
            string identity = null;
            foreach (var d in defs)
            {
                int k = 0;
                if (d[0].Is("CONSTRAINT")) k = 2;
                if (d[k].Is("PRIMARY") || d[k].Is("UNIQUE"))
                {
                    var g = d.First(n => n.Kids != null);
                    var names = Args(g.Kids).Select(x => "\"" + x[0].Tok.Text + "\"").ToList();
                    constraints.Add((d[k].Is("PRIMARY") ? "PRIMARY KEY" : "UNIQUE") + " (" + string.Join(", ", names) + ")");
                    continue;
                }
                // FOREIGN KEY and CHECK table constraints are dropped, and column REFERENCES
                // clauses are skipped below, unlike SQL Server, which enforces them on writes.
                if (d[k].Is("FOREIGN") || d[k].Is("CHECK")) continue;
                var sb = new StringBuilder("\"" + d[0].Tok.Text + "\" ");
                string type = d[1].Tok.Text.ToLowerInvariant(); int i = 2;
                if (i < d.Count && d[i].Kids != null) { type += "(" + Render(d[i].Kids).Replace(" ", "").ToLowerInvariant().Replace("max", "-1") + ")"; i++; }
                bool isIdentity = d.Any(n => n.Is("IDENTITY")), collate = false;
                // An IDENTITY column becomes INTEGER PRIMARY KEY AUTOINCREMENT whatever its
                // declared type, and a PRIMARY KEY table constraint on other columns turns into
                // UNIQUE below, unlike SQL Server, where an identity column need not be the key.
                if (isIdentity) { identity = d[0].Tok.Text; sb.Append("INTEGER PRIMARY KEY AUTOINCREMENT"); }
                else sb.Append(type);
                for (; i < d.Count; i++)
                {
                    var n = d[i];
                    // The seed and increment of IDENTITY(seed, increment) are skipped, unlike SQL
                    // Server, which starts numbering at the seed and steps by the increment.
                    if (n.Is("IDENTITY")) { if (i + 1 < d.Count && d[i + 1].Kids != null) i++; }
                    else if (n.Is("CONSTRAINT")) i++;
                    else if (n.Is("NOT") || n.Is("NULL")) { if (!isIdentity) sb.Append(' ').Append(n.Tok.Text); }
                    else if (n.Is("PRIMARY")) { i++; while (i + 1 < d.Count && (d[i + 1].Is("CLUSTERED") || d[i + 1].Is("NONCLUSTERED"))) i++; if (!isIdentity) sb.Append(" PRIMARY KEY"); }
                    else if (n.Is("UNIQUE")) { if (!alter) sb.Append(" UNIQUE"); }
                    else if (n.Is("COLLATE")) { i++; collate = true; sb.Append(" COLLATE NOCASE"); }
                    else if (n.Is("DEFAULT"))
                    {
                        var v = d[++i];
                        string e = Render(Expr(v.Kids != null ? new List<Node> { v } : d.GetRange(i, d[i].IsWord && i + 1 < d.Count && d[i + 1].Kids != null ? 2 : 1), s));
                        if (v.Kids == null && d[i].IsWord && i + 1 < d.Count && d[i + 1].Kids != null) i++;
                        bool constant = !e.Contains("strftime") && !e.Contains("__");
                        // On ALTER TABLE ADD a default that is not constant is left out, unlike
                        // SQL Server, which applies it to new rows.
                        if (!alter || constant) sb.Append(" DEFAULT ").Append(v.Kids != null || constant ? e : "(" + e + ")");
                    }
                    else if (n.Is("REFERENCES")) { i++; if (i + 1 < d.Count && d[i + 1].Kids != null) i++; while (i + 1 < d.Count && d[i + 1].Is("ON")) i += 3; }
                }
                if (!isIdentity && !collate && TextTypes.Any(x => type.StartsWith(x))) sb.Append(" COLLATE NOCASE");
                cols.Add(sb.ToString());
            }
            foreach (var c in constraints)
            {
                if (identity != null && c == "PRIMARY KEY (\"" + identity + "\")") continue;
                cols.Add(identity != null && c.StartsWith("PRIMARY") ? "UNIQUE" + c.Substring(11) : c);
            }
            return cols;
        }
    }
}
