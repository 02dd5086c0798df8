// Stand-in for SQL Server: runs parsed T-SQL (batches and stored procedures kept in the database) on SQLite.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    class Var { public string Type; public object Value = DBNull.Value; }
    class Scope { public Dictionary<string, Var> Vars = new Dictionary<string, Var>(); public int ReturnValue; }
    class Arg { public string Name; public object Value; public bool Output; }
    enum Flow { Next, Return, Break, Continue }

    partial class Session
    {
        string lastSql;
        static readonly ConcurrentDictionary<string, ProcDef> vrsProcCache = new ConcurrentDictionary<string, ProcDef>();

        Flow Run(List<Stmt> list, Scope sc, bool inProc)
        {
            foreach (var s in list) { var f = Run(s, sc, inProc); if (f != Flow.Next) return f; }
            return Flow.Next;
        }

        Flow Run(Stmt st, Scope sc, bool inProc)
        {
            switch (st)
            {
                case BlockStmt b: return Run(b.Body, sc, inProc);
                case IfStmt i:
                    if (Condition(i.Cond, sc)) return Run(i.Then, sc, inProc);
                    return i.Else != null ? Run(i.Else, sc, inProc) : Flow.Next;
                case WhileStmt wh:
                    while (Condition(wh.Cond, sc))
                    {
                        var f = Run(wh.Body, sc, inProc);
                        if (f == Flow.Break) break;
                        if (f == Flow.Return) return f;
                    }
                    return Flow.Next;
                case DeclareStmt d:
                    foreach (var v in d.Vars)
                    {
                        sc.Vars[v.Item1] = new Var { Type = v.Item2 };
                        if (v.Item3 != null) Assign(sc, v.Item1, Eval(v.Item3, sc));
                    }
                    return Flow.Next;
                case SetStmt s:
                    {
                        if (!sc.Vars.ContainsKey(s.Var)) throw new SqlError(137, "Must declare the scalar variable \"" + s.Var + "\".", 15);
                        var expr = s.Expr;
                        if (s.Op != "=") expr = new[] { new Token(Tk.Var, s.Var), new Token(Tk.Sym, s.Op.Substring(0, 1)), new Token(Tk.Sym, "(") }.Concat(expr).Concat(new[] { new Token(Tk.Sym, ")") }).ToList();
                        Assign(sc, s.Var, Eval(expr, sc));
                        return Flow.Next;
                    }
                case ReturnStmt r:
                    if (r.Expr != null) { var v = Eval(r.Expr, sc); sc.ReturnValue = v is DBNull ? 0 : Convert.ToInt32(v, CultureInfo.InvariantCulture); }
                    return Flow.Return;
                case ExecStmt e: Exec(e, sc); return Flow.Next;
                case SqlStmt q: Sql(q.Tokens, sc, inProc); return Flow.Next;
                case ProcStmt p: SaveProc(p); Done(inProc, 0, 0, false); return Flow.Next;
                case TranStmt t:
                    if (t.Op == "BEGIN") Begin(); else if (t.Op == "COMMIT") Commit(); else Rollback();
                    return Flow.Next;
                case TryStmt ts:
                    try { return Run(ts.Try, sc, inProc); }
                    catch (Exception ex) when (ex is SqlError || ex is SqliteException)
                    {
                        sc.Vars["@__error_message"] = new Var { Value = ex is SqlError ? ex.Message : ex.Message.Substring(ex.Message.IndexOf('\n') + 1).Trim() };
                        sc.Vars["@__error_number"] = new Var { Value = (long)(ex is SqlError se ? se.Number : Number(ex.Message)) };
                        return Run(ts.Catch, sc, inProc);
                    }
                case MiscStmt m: return Misc(m, sc, inProc);
            }
            return Flow.Next;
        }

        Flow Misc(MiscStmt m, Scope sc, bool inProc)
        {
            switch (m.Op)
            {
                case "SET":
                    // SET options other than NOCOUNT are read and then ignored here, while SQL
                    // Server applies them, for instance XACT_ABORT or ANSI_NULLS.
                    if (m.Args.Count > 1 && m.Args[0].Is("NOCOUNT")) noCount = m.Args[1].Is("ON");
                    break;
                case "USE": Use(m.Args[0].Text); break;
                case "CREATEDB": CreateDatabase(m.Args[0].Text); break;
                case "DROPDB": DropDatabase(m.Args[0].Text); break;
                case "DROPPROC":
                    foreach (var n in m.Args.Where(a => a.Text != "IF EXISTS"))
                    {
                        using (var c = new SqliteCommand("DELETE FROM __procs WHERE name = @n", Db))
                        {
                            c.Parameters.AddWithValue("@n", n.Text);
                            if (c.ExecuteNonQuery() == 0 && m.Args[0].Text != "IF EXISTS")
                                throw new SqlError(3701, "Cannot drop the procedure '" + n.Text + "', because it does not exist or you do not have permission.", 11);
                        }
                    }
                    break;
                case "PRINT": w.Message(false, 0, 1, 0, Values.Text(Eval(m.Args, sc))); break;
                case "RAISERROR": case "THROW":
                    {
                        var tree = Translator.Tree(m.Args);
                        var parts = new List<List<Token>> { new List<Token>() };
                        foreach (var t in m.Op == "RAISERROR" ? Flatten(tree[0].Kids) : m.Args) if (t.Is(",")) parts.Add(new List<Token>()); else parts[parts.Count - 1].Add(t);
                        if (m.Op == "THROW")
                        {
                            if (m.Args.Count == 0) throw new SqlError(Convert.ToInt32(sc.Vars["@__error_number"].Value), Values.Text(sc.Vars["@__error_message"].Value));
                            throw new SqlError(Convert.ToInt32(Eval(parts[0], sc)), Values.Text(Eval(parts[1], sc)));
                        }
                        string msg = Values.Text(Eval(parts[0], sc)); int sev = Convert.ToInt32(Eval(parts[1], sc));
                        // Each %-placeholder, with its flags and width, is replaced by the plain
                        // text of the next argument, and substitution starts at the fourth part
                        // because the state argument is skipped. SQL Server formats by the type
                        // letter and prints %% as one percent sign, which this loop does not.
                        for (int k = 3; k < parts.Count; k++)
                        {
                            int at = msg.IndexOf('%'); if (at < 0) break;
                            int end = at + 1; while (end < msg.Length && !char.IsLetter(msg[end])) end++;
                            msg = msg.Substring(0, at) + Values.Text(Eval(parts[k], sc)) + msg.Substring(Math.Min(end + 1, msg.Length));
                        }
                        // The error number is always 50000, the given state is dropped and
                        // severity is capped at 18, whereas SQL Server keeps the state and allows
                        // severities above 18 with WITH LOG.
                        if (sev > 10) throw new SqlError(50000, msg, (byte)Math.Min(sev, 18));
                        w.Message(false, 50000, 1, (byte)sev, msg);
                        break;
                    }
                case "BREAK": return Flow.Break;
                case "CONTINUE": return Flow.Continue;
            }
            return Flow.Next;
        }

        static IEnumerable<Token> Flatten(List<Node> nodes)
        {
            foreach (var n in nodes)
            {
                if (n.Kids == null) { yield return n.Tok; continue; }
                if (!n.Case) yield return new Token(Tk.Sym, "(");
                foreach (var t in Flatten(n.Kids)) yield return t;
                if (!n.Case) yield return new Token(Tk.Sym, ")");
            }
        }

        #region Values and expressions
        /// <summary>Stores a value in a variable, converted to the variable's declared type.</summary>
        void Assign(Scope sc, string name, object value)
        {
            if (!sc.Vars.TryGetValue(name, out var v)) throw new SqlError(137, "Must declare the scalar variable \"" + name + "\".", 15);
            v.Value = Coerce(value, v.Type);
        }

        static object Coerce(object value, string type) => type == null || value == null || value is DBNull ? value ?? DBNull.Value : Functions.Convert(type, value, null);

        object Eval(List<Token> expr, Scope sc)
        {
            var r = Translator.Expr(Translator.Tree(expr), this);
            return Scalar("SELECT " + Translator.Render(r), sc);
        }

        bool Condition(List<Token> cond, Scope sc)
        {
            var r = Translator.Expr(Translator.Tree(cond), this);
            return Convert.ToInt64(Scalar("SELECT CASE WHEN " + Translator.Render(r) + " THEN 1 ELSE 0 END", sc)) == 1;
        }

        object Scalar(string sql, Scope sc)
        {
            using (var c = Command(sql, sc)) { var v = c.ExecuteScalar(); Functions.Check(); return v ?? DBNull.Value; }
        }

        SqliteCommand Command(string sql, Scope sc)
        {
            Functions.Pending = null; lastSql = sql;
            if (sql.IndexOf("sys_databases", StringComparison.OrdinalIgnoreCase) >= 0) RefreshDatabases();
            var c = new SqliteCommand(sql, Db);
            if (sql.IndexOf('@') < 0) return c;
            foreach (var v in sc.Vars) if (sql.IndexOf(v.Key, StringComparison.Ordinal) >= 0) c.Parameters.AddWithValue(v.Key, v.Value.Value);
            Action<string, object> special = (n, val) => { if (sql.Contains(n) && !sc.Vars.ContainsKey(n)) c.Parameters.AddWithValue(n, val); };
            special("@__identity", identity); special("@__rowcount", rowCount); special("@__trancount", (long)tranCount);
            special("@__error_number", 0L); special("@__error_message", DBNull.Value);
            return c;
        }
        #endregion

        #region Statements
        void Done(bool inProc, int status, long count, bool withCount, int curCmd = 0)
        {
            if (withCount && !noCount) status |= TdsWriter.DoneCount;
            w.Done(inProc ? (byte)0xFF : (byte)0xFD, status | TdsWriter.DoneMore, curCmd, count);
        }

        void Sql(List<Token> tokens, Scope sc, bool inProc)
        {
            string kind = tokens[0].Text.ToUpperInvariant();
            if (kind == "CREATE" || kind == "ALTER" || kind == "DROP")
            {
                var ddl = Translator.Ddl(tokens, this) ?? new List<string> { Translator.Render(Translator.Expr(Translator.Tree(tokens), this)) };
                foreach (var s in ddl) Exec(s);
                Done(inProc, 0, 0, false);
                return;
            }
            var r = Translator.Expr(Translator.Tree(tokens), this, true);
            if (kind == "SELECT" || kind == "WITH")
            {
                int at = kind == "SELECT" ? 1 : -1;
                while (at > 0 && at < r.Count && (r[at].Is("DISTINCT") || r[at].Is("ALL"))) at++;
                if (at > 0 && at + 1 < r.Count && r[at].Tok != null && r[at].Tok.Kind == Tk.Var && r[at + 1].Is("=")) { AssignSelect(r, at, sc, inProc); return; }
                var hints = Translator.NameColumns(r);
                Query(Translator.Render(r), sc, inProc, hints);
                return;
            }
            using (var c = Command(Translator.Render(r), sc))
            {
                long n = c.ExecuteNonQuery();
                Functions.Check();
                rowCount = n;
                // Any INSERT that adds rows sets the identity value to SQLite's last rowid, even
                // for a table without an identity column. SQL Server reports an identity value
                // only when an identity column was filled.
                if (kind == "INSERT" && n > 0) identity = new SqliteCommand("SELECT last_insert_rowid()", Db).ExecuteScalar();
                Done(inProc, 0, n, kind == "INSERT" || kind == "UPDATE" || kind == "DELETE", kind == "INSERT" ? 0xC3 : kind == "DELETE" ? 0xC4 : 0xC5);
            }
        }

        /// <summary>SELECT @a = x, @b = y FROM ...: the variables take the values of the last row.</summary>
        void AssignSelect(List<Node> r, int at, Scope sc, bool inProc)
        {
            var targets = new List<string>(); var items = new List<Node>();
            int i = at;
            while (i < r.Count && !(r[i].Is("FROM") || r[i].Is("WHERE") || r[i].Is("ORDER") || r[i].Is("GROUP") || r[i].Is("LIMIT") || r[i].Is("UNION") || r[i].Is("HAVING")))
            {
                targets.Add(r[i].Tok.Text); i += 2;
                if (items.Count > 0) items.Add(new Node(new Token(Tk.Sym, ",")));
                while (i < r.Count && !r[i].Is(",") && !(r[i].Is("FROM") || r[i].Is("WHERE") || r[i].Is("ORDER") || r[i].Is("GROUP") || r[i].Is("LIMIT") || r[i].Is("UNION") || r[i].Is("HAVING"))) items.Add(r[i++]);
                if (i < r.Count && r[i].Is(",")) i++;
            }
            var sql = r.Take(at).Concat(items).Concat(r.Skip(i)).ToList();
            using (var c = Command(Translator.Render(sql), sc))
            using (var rd = c.ExecuteReader())
            {
                long n = 0;
                while (rd.Read())
                {
                    n++;
                    for (int k = 0; k < targets.Count; k++) Assign(sc, targets[k], Read(rd, k));
                }
                Functions.Check();
                rowCount = n;
                Done(inProc, 0, n, true, 0xC1);
            }
        }

        static object Read(SqliteDataReader rd, int k)
        {
            object v;
            try { v = rd.GetValue(k); } catch (Exception) { v = rd.GetString(k); }
            return Values.ToDb(v);
        }

        /// <summary>Runs a query and sends its rows, typed from the declared column types or else from the values.</summary>
        void Query(string sql, Scope sc, bool inProc, List<string> hints)
        {
            using (var c = Command(sql, sc))
            using (var rd = c.ExecuteReader())
            {
                // Every row is read before anything is written, so that column types can be picked
                // from the values. SQL Server streams rows, and their types come from the query
                // rather than the data.
                int n = rd.FieldCount; var rows = new List<object[]>();
                while (rd.Read())
                {
                    var row = new object[n];
                    for (int k = 0; k < n; k++) { try { row[k] = rd.GetValue(k); } catch (Exception) { row[k] = rd.GetString(k); } }
                    rows.Add(row);
                }
                Functions.Check();
                var cols = new List<KeyValuePair<string, SqlType>>();
                for (int k = 0; k < n; k++)
                {
                    var t = SqlType.FromDeclared(rd.GetDataTypeName(k)) ?? SqlType.FromDeclared(k < hints.Count ? hints[k] : null);
                    if (t == null)
                    {
                        var vals = rows.Select(x => x[k]).Where(x => x != null && !(x is DBNull)).ToList();
                        // A column with no declared type, no hint and only NULLs is sent as int,
                        // so its type can differ from the one SQL Server would report for the same
                        // expression.
                        t = vals.Count == 0 ? new SqlType(SqlType.IntN, 4) : SqlType.FromValue(vals[0]);
                        if (t.Code == SqlType.IntN && vals.Any(x => x is long l && (l > int.MaxValue || l < int.MinValue))) t.Len = 8;
                        // A datetime-typed column holding any non-canonical string is sent as
                        // nvarchar(max) instead, so the column's type depends on the rows
                        // returned.
                        if (t.Code == SqlType.DateTimeN && vals.Any(x => !(x is string s && Values.IsCanonicalDate(s)))) t = new SqlType(SqlType.NVarChar, -1) { Collation = SqlType.DefaultCollation };
                        // Computed numbers with a fraction come from money/decimal columns here: decimal, as SQL Server gives for them.
                        if ((t.Code == SqlType.IntN || t.Code == SqlType.FltN) && vals.Any(x => x is double))
                            t = SqlType.Decimal(38, vals.OfType<double>().Select(d => Enumerable.Range(0, 11).FirstOrDefault(n => Math.Round(d, n) == d || n == 10)).Max());
                    }
                    cols.Add(new KeyValuePair<string, SqlType>(rd.GetName(k), t));
                }
                w.ColMetadata(cols);
                foreach (var row in rows) { w.Byte(0xD1); for (int k = 0; k < n; k++) w.Value(cols[k].Value, row[k]); }
                rowCount = rows.Count;
                Done(inProc, 0, rows.Count, true, 0xC1);
            }
        }
        #endregion

        #region Procedures
        void SaveProc(ProcStmt p)
        {
            Parser.ParseProc(p.Name, p.Text);
            bool exists;
            using (var c = new SqliteCommand("SELECT COUNT(*) FROM __procs WHERE name = @n", Db)) { c.Parameters.AddWithValue("@n", p.Name); exists = Convert.ToInt64(c.ExecuteScalar()) > 0; }
            if (exists && p.Mode == "CREATE") throw new SqlError(2714, "There is already an object named '" + p.Name + "' in the database.");
            if (!exists && p.Mode == "ALTER") throw new SqlError(208, "Invalid object name '" + p.Name + "'.");
            using (var c = new SqliteCommand("INSERT OR REPLACE INTO __procs (name, def) VALUES (@n, @d)", Db))
            {
                c.Parameters.AddWithValue("@n", p.Name); c.Parameters.AddWithValue("@d", p.Text); c.ExecuteNonQuery();
            }
        }

        ProcDef LoadProc(string name)
        {
            string def;
            using (var c = new SqliteCommand("SELECT def FROM __procs WHERE name = @n", Db)) { c.Parameters.AddWithValue("@n", name); def = c.ExecuteScalar() as string; }
            if (def == null) throw new SqlError(2812, "Could not find stored procedure '" + name + "'.");
            return vrsProcCache.GetOrAdd(name.ToLowerInvariant() + "\n" + def, _ => Parser.ParseProc(name, def));
        }

        /// <summary>Runs a stored procedure; output arguments get the final values; returns the return status.</summary>
        int CallProc(string name, List<Arg> args)
        {
            var def = LoadProc(name); var sc = new Scope();
            foreach (var a in args.Where(a => a.Name != null))
                if (!def.Params.Any(p => p.Name == a.Name)) throw new SqlError(8145, a.Name + " is not a parameter for procedure " + name + ".");
            if (args.Count > def.Params.Count) throw new SqlError(8144, "Procedure or function " + name + " has too many arguments specified.");
            var bound = new Dictionary<ParamDef, Arg>();
            for (int i = 0; i < def.Params.Count; i++)
            {
                var p = def.Params[i];
                var a = args.FirstOrDefault(x => x.Name == p.Name) ?? (i < args.Count && args[i].Name == null ? args[i] : null);
                sc.Vars[p.Name] = new Var { Type = p.Type };
                if (a != null && !(a.Value is string s && s == "\u0001default")) { Assign(sc, p.Name, a.Value); bound[p] = a; }
                else if (p.Default != null) Assign(sc, p.Name, Eval(p.Default, sc));
                else throw new SqlError(201, "Procedure or function '" + name + "' expects parameter '" + p.Name + "', which was not supplied.");
            }
            bool savedNoCount = noCount;
            try { Run(def.Body, sc, true); }
            finally { noCount = savedNoCount; }
            // Output values are copied back whenever the caller marked an argument OUTPUT, without
            // checking that the parameter was declared OUTPUT. SQL Server refuses such a call with
            // error 8162.
            foreach (var b in bound) if (b.Value.Output) b.Value.Value = sc.Vars[b.Key.Name].Value;
            return sc.ReturnValue;
        }

        /// <summary>sp_executesql @stmt, @params, @p1 = ...: the statement runs in its own scope with the declared parameters.</summary>
        int ExecuteSql(List<Arg> args)
        {
            string sql = Values.Text(args[0].Value);
            var sc = new Scope(); var map = new Dictionary<string, Arg>();
            if (args.Count > 1 && args[1].Value is string decl && decl.Trim() != "")
            {
                var toks = Lexer.Lex(decl); int i = 0, k = 2;
                while (i < toks.Count)
                {
                    string name = toks[i++].Text; var type = toks[i++].Text;
                    if (i < toks.Count && toks[i].Is("(")) { while (!toks[i].Is(")")) type += toks[i++].Text; type += toks[i++].Text; }
                    while (i < toks.Count && !toks[i].Is(",")) i++;
                    i++;
                    sc.Vars[name] = new Var { Type = type };
                    var a = args.Skip(2).FirstOrDefault(x => x.Name == name) ?? (k < args.Count && args[k].Name == null ? args[k] : null); k++;
                    // A declared parameter with no supplied argument simply stays NULL here, while
                    // SQL Server fails the call with error 8178.
                    if (a != null) { Assign(sc, name, a.Value); map[name] = a; }
                }
            }
            Run(Parser.Parse(sql), sc, true);
            foreach (var m in map) if (m.Value.Output) m.Value.Value = sc.Vars[m.Key].Value;
            return 0;
        }

        void Exec(ExecStmt e, Scope sc)
        {
            if (e.Proc == null)
            {
                Run(Parser.Parse(Values.Text(Eval(e.Dynamic, sc))), new Scope(), true);
                return;
            }
            var args = e.Args.Select(a => new Arg
            {
                Name = a.Item1,
                Value = a.Item2.Count == 1 && a.Item2[0].Is("DEFAULT") ? "\u0001default" : a.Item2.Count == 1 && a.Item2[0].Kind == Tk.Word && !a.Item2[0].Is("NULL") ? a.Item2[0].Text : Eval(a.Item2, sc),
                Output = a.Item3
            }).ToList();
            int status = e.Proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) ? ExecuteSql(args) : CallProc(e.Proc, args);
            for (int i = 0; i < args.Count; i++) if (args[i].Output && e.Args[i].Item2.Count == 1 && e.Args[i].Item2[0].Kind == Tk.Var) Assign(sc, e.Args[i].Item2[0].Text, args[i].Value);
            if (e.RetVar != null) Assign(sc, e.RetVar, (long)status);
        }
        #endregion
    }
}
