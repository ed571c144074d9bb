// Part of the Jet OLE DB stand-in (see OleDb.cs): rewrites the Jet SQL forms that FactuDesk's
// statements use into SQLite's, and turns parameter values into what SQLite stores for them.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    internal static class JetSql
    {
        internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Jet text to SQLite text. String literals (single or double quoted) and #date# literals are
        /// kept apart while the rest is rewritten; every `?` or `@name` placeholder becomes a `?`,
        /// counted in <paramref name="parameterCount"/>, since Jet binds parameters by position.
        /// </summary>
        internal static string Rewrite(string sql, out int parameterCount)
        {
            var literals = new List<string>();
            var sb = new StringBuilder();
            parameterCount = 0;
            sql = sql ?? "";
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'' || c == '"')
                {
                    var lit = new StringBuilder();
                    int j = i + 1;
                    for (; j < sql.Length; j++)
                    {
                        if (sql[j] == c)
                        {
                            if (j + 1 < sql.Length && sql[j + 1] == c) { lit.Append(c); j++; continue; }
                            break;
                        }
                        lit.Append(sql[j]);
                    }
                    sb.Append(Keep(literals, "'" + lit.ToString().Replace("'", "''") + "'"));
                    i = j;
                }
                else if (c == '#' && TryDate(sql, i, out int end, out DateTime date))
                {
                    sb.Append(Keep(literals, "'" + date.ToString(DateFormat, CultureInfo.InvariantCulture) + "'"));
                    i = end;
                }
                else if (c == '?')
                {
                    sb.Append('?'); parameterCount++;
                }
                else if (c == '@' && i + 1 < sql.Length && (char.IsLetter(sql[i + 1]) || sql[i + 1] == '_'))
                {
                    int j = i + 1;
                    while (j < sql.Length && (char.IsLetterOrDigit(sql[j]) || sql[j] == '_')) j++;
                    sb.Append('?'); parameterCount++;
                    i = j - 1;
                }
                else sb.Append(c);
            }
            string s = sb.ToString();
            s = Regex.Replace(s, @"\bAUTOINCREMENT\s+PRIMARY\s+KEY\b", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"\bNOW\s*\(\s*\)", "datetime('now','localtime')", RegexOptions.IgnoreCase);
            s = Function(s, "ISNULL", a => "((" + a + ") IS NULL)");
            s = Function(s, "MONTH", a => "CAST(strftime('%m'," + a + ") AS INTEGER)");
            s = Function(s, "YEAR", a => "CAST(strftime('%Y'," + a + ") AS INTEGER)");
            Match top = Regex.Match(s, @"^\s*SELECT\s+TOP\s+(\d+)\s+", RegexOptions.IgnoreCase);
            if (top.Success)
            {
                s = "SELECT " + s.Substring(top.Length);
                s = Regex.Replace(s, @"\s*;?\s*$", "") + " LIMIT " + top.Groups[1].Value;
            }
            return Regex.Replace(s, "\u0001(\\d+)\u0001", m => literals[int.Parse(m.Groups[1].Value)]);
        }

        private static string Keep(List<string> literals, string text)
        {
            literals.Add(text);
            return "\u0001" + (literals.Count - 1) + "\u0001";
        }

        /// <summary>A Jet date literal as the code writes it: #yyyy/MM/dd# or #yyyy/MM/dd HH:mm:ss#.</summary>
        private static bool TryDate(string sql, int start, out int end, out DateTime date)
        {
            date = DateTime.MinValue;
            end = sql.IndexOf('#', start + 1);
            if (end < 0) return false;
            string text = sql.Substring(start + 1, end - start - 1).Trim();
            string[] formats = { "yyyy/MM/dd", "yyyy/MM/dd HH:mm:ss" };
            return DateTime.TryParseExact(text, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
        }

        /// <summary>Rewrites one-argument calls of a Jet function (nested parentheses allowed).</summary>
        private static string Function(string s, string name, Func<string, string> make)
        {
            var re = new Regex(@"\b" + name + @"\s*\(", RegexOptions.IgnoreCase);
            int from = 0;
            Match m;
            while ((m = re.Match(s, from)).Success)
            {
                int depth = 1, j = m.Index + m.Length, comma = -1;
                for (; j < s.Length && depth > 0; j++)
                {
                    if (s[j] == '(') depth++;
                    else if (s[j] == ')') depth--;
                    else if (s[j] == ',' && depth == 1) comma = j;
                }
                if (depth != 0 || comma >= 0) { from = m.Index + m.Length; continue; }
                string arg = s.Substring(m.Index + m.Length, j - 1 - (m.Index + m.Length));
                string repl = make(arg);
                s = s.Substring(0, m.Index) + repl + s.Substring(j);
                from = m.Index + 1;
            }
            return s;
        }

        /// <summary>A parameter value as SQLite keeps it: Jet's true is -1, dates are text in DateFormat.</summary>
        internal static object ToSqlite(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is bool) return (bool)value ? -1L : 0L;
            if (value is DateTime) return ((DateTime)value).ToString(DateFormat, CultureInfo.InvariantCulture);
            if (value is decimal) return Convert.ToDouble(value);
            if (value is Enum) return Convert.ToInt64(value);
            return value;
        }
    }
}
