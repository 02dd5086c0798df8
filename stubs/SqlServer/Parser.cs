// Stand-in for SQL Server: splits T-SQL text into tokens and statements (control flow, DECLARE/SET, EXEC, plain SQL).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// Splits T-SQL text into tokens, parses them into statement objects with plain SQL kept as
    /// token lists, and parses a stored procedure's text into parameters and body.
    /// </summary>
    enum Tk { Word, Quoted, Str, Num, Var, Sym, Blob, Raw }

    class Token
    {
        public Tk Kind; public string Text;
        public Token(Tk k, string t) { Kind = k; Text = t; }
        public bool Is(string word) => (Kind == Tk.Word || Kind == Tk.Sym) && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
        public bool IsIdent => Kind == Tk.Word || Kind == Tk.Quoted;
        public override string ToString() => Text;
    }

    static class Lexer
    {
        public static List<Token> Lex(string s)
        {
            var r = new List<Token>(); int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
                if (c == '/' && i + 1 < n && s[i + 1] == '*')
                {
                    int depth = 0;
                    do
                    {
                        if (s[i] == '/' && i + 1 < n && s[i + 1] == '*') { depth++; i += 2; }
                        else if (s[i] == '*' && i + 1 < n && s[i + 1] == '/') { depth--; i += 2; }
                        else i++;
                    } while (i < n && depth > 0);
                    // An unclosed block comment runs silently to the end of the text here, while
                    // SQL Server reports a missing end comment mark.
                    continue;
                }
                if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\''))
                {
                    if (c != '\'') i++;
                    var sb = new StringBuilder(); i++;
                    while (i < n) { if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } break; } sb.Append(s[i++]); }
                    // An unclosed string likewise runs to the end of the text instead of raising
                    // SQL Server's unclosed quotation mark error.
                    i++; r.Add(new Token(Tk.Str, sb.ToString())); continue;
                }
                if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"'; var sb = new StringBuilder(); i++;
                    while (i < n) { if (s[i] == close) { if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; } break; } sb.Append(s[i++]); }
                    i++; r.Add(new Token(Tk.Quoted, sb.ToString())); continue;
                }
                if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X'))
                {
                    int st = i += 2; while (i < n && Uri.IsHexDigit(s[i])) i++;
                    r.Add(new Token(Tk.Blob, s.Substring(st, i - st))); continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
                {
                    int st = i; while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if (i < n && (s[i] == 'e' || s[i] == 'E') && i + 1 < n && (char.IsDigit(s[i + 1]) || s[i + 1] == '-' || s[i + 1] == '+')) { i += 2; while (i < n && char.IsDigit(s[i])) i++; }
                    r.Add(new Token(Tk.Num, s.Substring(st, i - st))); continue;
                }
                if (c == '@' || c == '#' || char.IsLetter(c) || c == '_')
                {
                    int st = i; i++;
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$')) i++;
                    string w = s.Substring(st, i - st);
                    r.Add(new Token(c == '@' ? Tk.Var : Tk.Word, c == '@' ? w.ToLowerInvariant() : w)); continue;
                }
                string two = i + 1 < n ? s.Substring(i, 2) : "";
                if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "+=" || two == "-=" || two == "*=" || two == "/=" || two == "||" || two == "!<" || two == "!>")
                { r.Add(new Token(Tk.Sym, two)); i += 2; continue; }
                r.Add(new Token(Tk.Sym, c.ToString())); i++;
            }
            return r;
        }
    }

    abstract class Stmt { }
    class BlockStmt : Stmt { public List<Stmt> Body = new List<Stmt>(); }
    class IfStmt : Stmt { public List<Token> Cond; public Stmt Then, Else; }
    class WhileStmt : Stmt { public List<Token> Cond; public Stmt Body; }
    class DeclareStmt : Stmt { public List<Tuple<string, string, List<Token>>> Vars = new List<Tuple<string, string, List<Token>>>(); }
    class SetStmt : Stmt { public string Var, Op; public List<Token> Expr; }
    class ReturnStmt : Stmt { public List<Token> Expr; }
    class ExecStmt : Stmt { public string RetVar; public string Proc; public List<Token> Dynamic; public List<Tuple<string, List<Token>, bool>> Args = new List<Tuple<string, List<Token>, bool>>(); }
    class SqlStmt : Stmt { public List<Token> Tokens; }
    class ProcStmt : Stmt { public string Name, Mode, Text; }
    class TranStmt : Stmt { public string Op; }
    class MiscStmt : Stmt { public string Op; public List<Token> Args; }
    class TryStmt : Stmt { public Stmt Try, Catch; }
    class NoopStmt : Stmt { }

    /// <summary>A stored procedure's parameters and body.</summary>
    class ProcDef
    {
        public string Name;
        public List<ParamDef> Params = new List<ParamDef>();
        public List<Stmt> Body;
    }
    class ParamDef { public string Name, Type; public List<Token> Default; public bool Output; }

    class Parser
    {
        static readonly HashSet<string> Starters = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "SELECT", "INSERT", "UPDATE", "DELETE", "SET", "IF", "ELSE", "BEGIN", "END", "DECLARE", "RETURN", "EXEC", "EXECUTE", "PRINT",
            "WHILE", "CREATE", "ALTER", "DROP", "USE", "TRUNCATE", "RAISERROR", "COMMIT", "ROLLBACK", "WITH", "BREAK", "CONTINUE", "GRANT", "THROW", "MERGE" };

        readonly List<Token> t; readonly string source; int p;
        Parser(List<Token> tokens, string src) { t = tokens; source = src; }

        public static List<Stmt> Parse(string sql)
        {
            var ps = new Parser(Lexer.Lex(sql), sql); var list = new List<Stmt>();
            while (!ps.End) { var s = ps.Statement(); if (s != null) list.Add(s); }
            return list;
        }

        /// <summary>Parses "CREATE PROCEDURE name @a int = 0, @b varchar(10) OUTPUT AS body" as stored.</summary>
        public static ProcDef ParseProc(string name, string text)
        {
            var ps = new Parser(Lexer.Lex(text), text); var def = new ProcDef { Name = name };
            bool paren = ps.Accept("(");
            while (!ps.End && ps.Cur.Kind == Tk.Var)
            {
                var pd = new ParamDef { Name = ps.Next().Text };
                ps.Accept("AS");
                pd.Type = ps.TypeName();
                if (ps.Accept("=")) pd.Default = ps.Until(x => x.Is(",") || x.Is("OUTPUT") || x.Is("OUT") || x.Is("AS") || x.Is(")") || x.Is("READONLY"));
                while (ps.Cur != null && (ps.Cur.Is("OUTPUT") || ps.Cur.Is("OUT") || ps.Cur.Is("READONLY"))) { if (!ps.Cur.Is("READONLY")) pd.Output = true; ps.p++; }
                def.Params.Add(pd);
                if (!ps.Accept(",")) break;
            }
            if (paren) ps.Accept(")");
            // Procedure options after WITH, such as RECOMPILE, are skipped and have no effect
            // here.
            if (ps.Accept("WITH")) while (!ps.End && !ps.Cur.Is("AS")) ps.p++;
            if (!ps.Accept("AS")) throw new SqlError(102, "Incorrect syntax near the procedure parameters of '" + name + "'.", 15);
            def.Body = new List<Stmt>();
            while (!ps.End) { var s = ps.Statement(); if (s != null) def.Body.Add(s); }
            return def;
        }

        bool End => p >= t.Count;
        Token Cur => p < t.Count ? t[p] : null;
        Token Peek(int k) => p + k < t.Count ? t[p + k] : null;
        Token Next() => t[p++];
        bool Accept(string w) { if (Cur != null && Cur.Is(w)) { p++; return true; } return false; }
        void Expect(string w) { if (!Accept(w)) throw new SqlError(102, "Incorrect syntax near '" + (Cur?.Text ?? w) + "'.", 15); }

        List<Token> Until(Func<Token, bool> stop)
        {
            var r = new List<Token>(); int depth = 0, cases = 0;
            while (!End)
            {
                var c = Cur;
                if (depth == 0 && cases == 0 && stop(c)) break;
                if (c.Is("(")) depth++; else if (c.Is(")")) { if (depth == 0) break; depth--; }
                else if (c.Is("CASE")) cases++; else if (c.Is("END") && cases > 0) cases--;
                r.Add(Next());
            }
            return r;
        }

        bool IsStarter(Token c) => c.Kind == Tk.Word && Starters.Contains(c.Text);

        /// <summary>An expression ends where the next statement begins.</summary>
        List<Token> Expr() => Until(x => IsStarter(x) || x.Is(";"));

        string TypeName()
        {
            var sb = new StringBuilder(Next().Text);
            if (Cur != null && Cur.Is("(")) { do sb.Append(Cur.Text); while (!Next().Is(")")); }
            return sb.ToString();
        }

        string ObjectName()
        {
            string name = Next().Text;
            // Only the last part of a dotted name is kept, so dbo.p and other.p name the same
            // object here. SQL Server keeps them apart by schema.
            while (Cur != null && Cur.Is(".")) { p++; name = Next().Text; }
            return name;
        }

        Stmt Statement()
        {
            var c = Cur;
            if (c.Is(";")) { p++; return null; }
            if (c.Kind != Tk.Word) throw new SqlError(102, "Incorrect syntax near '" + c.Text + "'.", 15);
            switch (c.Text.ToUpperInvariant())
            {
                case "BEGIN":
                    p++;
                    if (Accept("TRAN") || Accept("TRANSACTION")) { if (Cur != null && Cur.IsIdent && !IsStarter(Cur)) p++; return new TranStmt { Op = "BEGIN" }; }
                    if (Accept("TRY"))
                    {
                        var tr = new TryStmt { Try = Block("TRY") }; Expect("BEGIN"); Expect("CATCH"); tr.Catch = Block("CATCH"); return tr;
                    }
                    return Block(null);
                case "IF":
                    {
                        p++; var s = new IfStmt { Cond = Expr() }; s.Then = Statement();
                        while (Cur != null && Cur.Is(";")) p++;
                        if (Accept("ELSE")) s.Else = Statement();
                        return s;
                    }
                case "WHILE": { p++; var s = new WhileStmt { Cond = Expr() }; s.Body = Statement(); return s; }
                case "DECLARE":
                    {
                        p++; var s = new DeclareStmt();
                        do
                        {
                            string name = Next().Text; Accept("AS"); string type = TypeName();
                            s.Vars.Add(Tuple.Create(name, type, Accept("=") ? Until(x => x.Is(",") || IsStarter(x) || x.Is(";")) : null));
                        } while (Accept(","));
                        return s;
                    }
                case "SET":
                    {
                        p++;
                        if (Cur.Kind == Tk.Var)
                        {
                            var s = new SetStmt { Var = Next().Text, Op = Next().Text };
                            s.Expr = Expr(); return s;
                        }
                        var args = Until(x => IsStarter(x) || x.Is(";"));
                        return new MiscStmt { Op = "SET", Args = args };
                    }
                case "RETURN":
                    p++;
                    return new ReturnStmt { Expr = End || IsStarter(Cur) || Cur.Is(";") ? null : Expr() };
                case "EXEC": case "EXECUTE":
                    {
                        p++; var s = new ExecStmt();
                        if (Cur.Is("(")) { p++; s.Dynamic = Until(_ => false); Expect(")"); return s; }
                        if (Cur.Kind == Tk.Var && Peek(1) != null && Peek(1).Is("=")) { s.RetVar = Next().Text; p++; }
                        if (Cur.Kind == Tk.Var) { s.Dynamic = new List<Token> { Next() }; return s; }
                        s.Proc = ObjectName();
                        while (!End && !IsStarter(Cur) && !Cur.Is(";"))
                        {
                            string name = null;
                            if (Cur.Kind == Tk.Var && Peek(1) != null && Peek(1).Is("=")) { name = Next().Text; p++; }
                            var e = Until(x => x.Is(",") || IsStarter(x) || x.Is(";") || x.Is("OUTPUT") || x.Is("OUT"));
                            bool output = Accept("OUTPUT") || Accept("OUT");
                            s.Args.Add(Tuple.Create(name, e, output));
                            if (!Accept(",")) break;
                        }
                        return s;
                    }
                case "CREATE": case "ALTER":
                    {
                        string mode = c.Text.ToUpperInvariant(); int start = p; p++;
                        if (mode == "CREATE" && Accept("OR")) { Expect("ALTER"); mode = "CREATE OR ALTER"; }
                        if (Accept("PROCEDURE") || Accept("PROC"))
                        {
                            string name = ObjectName();
                            string text = p < t.Count ? SourceFrom(p) : "";
                            p = t.Count;
                            return new ProcStmt { Name = name, Mode = mode, Text = text };
                        }
                        if (Cur.Is("DATABASE") && mode == "CREATE") { p++; return new MiscStmt { Op = "CREATEDB", Args = new List<Token> { Next() } }; }
                        p = start; return Sql();
                    }
                case "DROP":
                    if (Peek(1) != null && (Peek(1).Is("PROCEDURE") || Peek(1).Is("PROC")))
                    {
                        p += 2; var args = new List<Token>();
                        if (Cur.Is("IF") && Peek(1).Is("EXISTS")) { p += 2; args.Add(new Token(Tk.Word, "IF EXISTS")); }
                        do args.Add(new Token(Tk.Word, ObjectName())); while (Accept(","));
                        return new MiscStmt { Op = "DROPPROC", Args = args };
                    }
                    if (Peek(1) != null && Peek(1).Is("DATABASE")) { p += 2; return new MiscStmt { Op = "DROPDB", Args = new List<Token> { Next() } }; }
                    return Sql();
                case "USE": p++; return new MiscStmt { Op = "USE", Args = new List<Token> { Next() } };
                case "COMMIT": case "ROLLBACK":
                    p++;
                    if (Accept("TRAN") || Accept("TRANSACTION") || Accept("WORK")) { if (Cur != null && Cur.IsIdent && !IsStarter(Cur)) p++; }
                    return new TranStmt { Op = c.Text.ToUpperInvariant() };
                case "PRINT": case "RAISERROR": case "THROW": { p++; return new MiscStmt { Op = c.Text.ToUpperInvariant(), Args = Expr() }; }
                case "BREAK": case "CONTINUE": p++; return new MiscStmt { Op = c.Text.ToUpperInvariant() };
                // GRANT is parsed and discarded, so no permission is recorded.
                case "GRANT": p++; Expr(); return new NoopStmt();
                // GO is a batch separator of client tools that SQL Server itself rejects as
                // syntax. Here it is skipped as an empty statement wherever a statement may begin.
                case "GO": p++; return null;
            }
            return Sql();
        }

        BlockStmt Block(string kind)
        {
            var b = new BlockStmt();
            while (!End && !Cur.Is("END")) { var s = Statement(); if (s != null) b.Body.Add(s); }
            Expect("END");
            if (kind != null) Expect(kind);
            return b;
        }

        /// <summary>A plain SQL statement (SELECT, INSERT, UPDATE, DELETE, DDL) up to where the next statement begins.</summary>
        Stmt Sql()
        {
            var r = new List<Token> { Next() };
            string kind = r[0].Text.ToUpperInvariant();
            bool setSeen = false, selectSeen = kind == "SELECT", valuesSeen = false;
            int depth = 0, cases = 0;
            while (!End)
            {
                var c = Cur;
                if (depth == 0 && cases == 0)
                {
                    if (c.Is(";")) break;
                    if (IsStarter(c))
                    {
                        string w = c.Text.ToUpperInvariant(), prev = r[r.Count - 1].Text.ToUpperInvariant();
                        bool cont = false;
                        if (w == "SELECT") cont = prev == "UNION" || prev == "ALL" || prev == "EXCEPT" || prev == "INTERSECT" || ((kind == "INSERT" || kind == "WITH") && !selectSeen && !valuesSeen);
                        else if (w == "SET") cont = kind == "UPDATE" && !setSeen;
                        else if (w == "WITH") cont = Peek(1) != null && Peek(1).Is("(");
                        else if (w == "DELETE" || w == "UPDATE") cont = prev == "ON";
                        else if (w == "INSERT" || w == "UPDATE" || w == "DELETE") cont = kind == "WITH" && !selectSeen;
                        if (!cont) break;
                        if (w == "SET") setSeen = true; if (w == "SELECT") selectSeen = true;
                    }
                    if (c.Is("VALUES")) valuesSeen = true;
                }
                if (c.Is("(")) depth++; else if (c.Is(")")) depth--;
                else if (c.Is("CASE")) cases++; else if (c.Is("END") && cases > 0) cases--;
                r.Add(Next());
            }
            return new SqlStmt { Tokens = r };
        }

        /// <summary>Original text from token index i to the end (a procedure's text is stored as written).</summary>
        string SourceFrom(int i)
        {
            // Re-lexing is cheap; rebuild from tokens so that the stored text needs no positions.
            var sb = new StringBuilder();
            // The text is rebuilt from tokens, so comments, line breaks and spacing are lost.
            // Every string comes back as N'...' and double-quoted names come back bracketed,
            // whereas SQL Server keeps a procedure's definition as written.
            for (; i < t.Count; i++) sb.Append(Render(t[i])).Append(' ');
            return sb.ToString();
        }

        public static string Render(Token x)
        {
            switch (x.Kind)
            {
                case Tk.Str: return "N'" + x.Text.Replace("'", "''") + "'";
                case Tk.Quoted: return "[" + x.Text.Replace("]", "]]") + "]";
                case Tk.Blob: return "0x" + x.Text;
                default: return x.Text;
            }
        }
    }
}
