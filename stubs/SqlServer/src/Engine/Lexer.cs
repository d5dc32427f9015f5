// Part of the stand-in for SQL Server (a host program with no build here): the T-SQL tokenizer. It keeps [bracketed]
// names, N'' strings, @variables, @@functions, #temp names and numbers, and drops comments.
using System;
using System.Collections.Generic;
using System.Text;

namespace SqlServer.Lite
{
    enum K { Id, QId, Str, Num, Var, Op, End }

    class Tok
    {
        public K Kind;
        public string S;
        public bool Is(string word) { return Kind == K.Id && string.Equals(S, word, StringComparison.OrdinalIgnoreCase); }
        public bool IsOp(string op) { return Kind == K.Op && S == op; }
        public bool IsName { get { return Kind == K.Id || Kind == K.QId; } }
        public override string ToString() { return Kind == K.QId ? "[" + S + "]" : Kind == K.Str ? "'" + S + "'" : S; }
    }

    static class Lexer
    {
        /// <summary>
        /// Compound assignment operators such as += and -=, and !&lt; and !&gt;, come out as two
        /// one-character tokens here, unlike SQL Server, which reads each as one operator.
        /// </summary>
        static readonly string[] Ops2 = { "<=", ">=", "<>", "!=" };

        public static List<Tok> Scan(string sql)
        {
            var list = new List<Tok>();
            int i = 0, n = sql.Length;
            while (true)
            {
                while (i < n)
                {
                    char c = sql[i];
                    if (char.IsWhiteSpace(c)) i++;
                    else if (c == '-' && i + 1 < n && sql[i + 1] == '-') { while (i < n && sql[i] != '\n') i++; }
                    else if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                    {
                        int depth = 0;
                        do
                        {
                            if (sql[i] == '/' && i + 1 < n && sql[i + 1] == '*') { depth++; i += 2; }
                            else if (sql[i] == '*' && i + 1 < n && sql[i + 1] == '/') { depth--; i += 2; }
                            else i++;
                        } while (depth > 0 && i < n);
                    }
                    else break;
                }
                var t = new Tok();
                list.Add(t);
                if (i >= n) { t.Kind = K.End; t.S = ""; return list; }
                char ch = sql[i];
                if ((ch == 'N' || ch == 'n') && i + 1 < n && sql[i + 1] == '\'') { i++; ch = '\''; }
                if (ch == '\'' || ch == '[')
                {
                    char close = ch == '[' ? ']' : ch;
                    var sb = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= n) throw new SqlError(105, "Unclosed quotation mark after the character string '" + sb + "'.");
                        if (sql[i] == close)
                        {
                            if (i + 1 < n && sql[i + 1] == close) { sb.Append(close); i += 2; continue; }
                            i++;
                            break;
                        }
                        sb.Append(sql[i++]);
                    }
                    t.Kind = ch == '\'' ? K.Str : K.QId;
                    t.S = sb.ToString();
                }
                else if (char.IsDigit(ch) || (ch == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    // 0x1F is read as the number 0 and the name x1F, unlike SQL Server's binary
                    // constant.
                    int s = i;
                    while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n && (char.IsDigit(sql[i + 1]) || ((sql[i + 1] == '-' || sql[i + 1] == '+') && i + 2 < n && char.IsDigit(sql[i + 2]))))
                    {
                        i += 2;
                        while (i < n && char.IsDigit(sql[i])) i++;
                    }
                    t.Kind = K.Num; t.S = sql.Substring(s, i - s);
                }
                else if (char.IsLetter(ch) || ch == '_' || ch == '#' || ch == '@')
                {
                    int s = i;
                    i++;
                    if (ch == '@' && i < n && sql[i] == '@') i++;
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '#' || sql[i] == '$' || sql[i] == '@')) i++;
                    t.S = sql.Substring(s, i - s);
                    t.Kind = ch == '@' ? K.Var : K.Id;
                }
                else
                {
                    t.Kind = K.Op;
                    string two = i + 1 < n ? sql.Substring(i, 2) : null;
                    if (two != null && Array.IndexOf(Ops2, two) >= 0) { t.S = two; i += 2; }
                    else { t.S = ch.ToString(); i++; }
                }
            }
        }
    }
}
