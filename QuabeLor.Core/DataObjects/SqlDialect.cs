using System.Text.RegularExpressions;

namespace QuabeLor.Core.DataObjects
{
    /// <summary>
    /// The few T-SQL forms of the code that PostgreSQL functions and operators (database/functions.sql) can't take
    /// as they are, rewritten in the SQL text just before it runs:
    /// DATEADD(d, ...) quotes its datepart; CAST(... AS BIT) casts to boolean; COALESCE(column, 0 or 1) is ISNULL
    /// (which also takes a bit column with 0/1);
    /// "a COLLATE Latin1_general_CI_AI like b COLLATE Latin1_general_CI_AI" becomes "a ~~~ b" (like, ignoring case and accents);
    /// "(SELECT [distinct] x FROM ... FOR XML PATH(''))" becomes "(SELECT string_agg([distinct] x, '') FROM ...)".
    /// </summary>
    public static class SqlDialect
    {
        const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;
        static readonly Regex DateAdd = new Regex(@"\bdateadd\s*\(\s*([a-z]+)\s*,", Options);
        static readonly Regex CoalesceBit = new Regex(@"\bcoalesce\s*\(([^(),]+),\s*([01])\s*\)", Options);
        static readonly Regex AsBit = new Regex(@"\bas\s+bit\b", Options);
        static readonly Regex CollateLike = new Regex(@"\s+collate\s+latin1_general_ci_ai\s+like\s+", Options);
        static readonly Regex Collate = new Regex(@"\s+collate\s+latin1_general_ci_ai\b", Options);
        static readonly Regex ForXml = new Regex(@"\s*for\s+xml\s+path\s*\(\s*''\s*\)", Options);
        static readonly Regex Select = new Regex(@"^\s*select\s+(distinct\s+)?", Options);

        public static string Rewrite(string sql)
        {
            sql = DateAdd.Replace(sql, "dateadd('$1',");
            sql = CoalesceBit.Replace(sql, "isnull($1, $2)");
            sql = AsBit.Replace(sql, "as boolean");
            sql = Collate.Replace(CollateLike.Replace(sql, " ~~~ "), "");
            for (var m = ForXml.Match(sql); m.Success; m = ForXml.Match(sql))
            {
                int open = m.Index - 1;
                for (int depth = 0; open >= 0; open--)
                {
                    if (sql[open] == ')') depth++;
                    else if (sql[open] == '(' && depth-- == 0) break;
                }
                var inner = sql.Substring(open + 1, m.Index - open - 1);
                var select = Select.Match(inner);
                int from = TopLevelFrom(inner, select.Length);
                var aggregated = "select string_agg(" + select.Groups[1].Value + "(" + inner.Substring(select.Length, from - select.Length).Trim()
                    + ")::text, '') " + inner.Substring(from);
                sql = sql.Substring(0, open + 1) + aggregated + sql.Substring(m.Index + m.Length);
            }
            return sql;
        }

        static int TopLevelFrom(string sql, int start)
        {
            int depth = 0;
            bool quoted = false;
            for (int i = start; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'') quoted = !quoted;
                else if (quoted) continue;
                else if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (depth == 0 && string.Compare(sql, i, "from", 0, 4, true) == 0 && !char.IsLetterOrDigit(sql[i - 1])
                    && (i + 4 == sql.Length || !char.IsLetterOrDigit(sql[i + 4])))
                    return i;
            }
            return sql.Length;
        }
    }
}
