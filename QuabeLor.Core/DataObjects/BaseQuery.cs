using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuabeLor.Core.Types;

namespace QuabeLor.Core.DataObjects
{
    /// <summary>A query of any type: what a join, an In or a Convert takes from another query.</summary>
    public abstract class BaseQuery
    {
        internal readonly Database Db;
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        internal string From;
        internal string MainName;
        internal readonly List<string> ColumnList = new List<string>();
        internal readonly List<string> WhereList = new List<string>();
        internal readonly List<string> JoinList = new List<string>();
        internal readonly List<string> GroupList = new List<string>();
        internal readonly List<string> OrderList = new List<string>();
        internal string HavingText;
        internal bool IsDistinct;
        internal int? Limit;
        internal int? Offset;

        internal BaseQuery(Database db)
        {
            Db = db;
        }

        /// <summary>The SQL text, before the dialect rewrite that Database applies to all SQL it runs.</summary>
        public string ToSql()
        {
            var sql = new StringBuilder("select ");
            if (IsDistinct) sql.Append("distinct ");
            sql.Append(ColumnList.Count > 0 ? string.Join(", ", ColumnList) : MainName + ".*");
            sql.Append(" from ").Append(From);
            foreach (var join in JoinList) sql.Append(' ').Append(join);
            if (WhereList.Count > 0) sql.Append(" where (").Append(string.Join(") and (", WhereList)).Append(')');
            if (GroupList.Count > 0) sql.Append(" group by ").Append(string.Join(", ", GroupList));
            if (HavingText != null) sql.Append(" having ").Append(HavingText);
            if (OrderList.Count > 0) sql.Append(" order by ").Append(string.Join(", ", OrderList));
            if (Limit.HasValue) sql.Append(" limit ").Append(Limit.Value);
            if (Offset.HasValue) sql.Append(" offset ").Append(Offset.Value);
            return sql.ToString();
        }

        /// <summary>The rows, each column set on the TOut property of its name (case is ignored).</summary>
        public List<TOut> ToList<TOut>() where TOut : new()
        {
            return Db.Fetch<TOut>(ToSql(), Values);
        }

        internal void AddValues(object values)
        {
            if (values == null) return;
            foreach (var p in values.GetType().GetProperties())
                Values[p.Name] = p.GetValue(values);
        }

        internal void AddValues(BaseQuery other)
        {
            foreach (var v in other.Values) Values[v.Key] = v.Value;
        }

        static int parameterCount;

        /// <summary>Adds value under a name no other query uses (queries join each other's values) and returns "@name".</summary>
        internal string NewParameter(object value)
        {
            var name = "__p" + System.Threading.Interlocked.Increment(ref parameterCount);
            Values[name] = value;
            return "@" + name;
        }
    }

    /// <summary>
    /// The query builder behind App.DB2.Query&lt;T&gt;(): each call adds to the SQL text and returns the same query;
    /// ToList, FirstOrDefault, Page, Count, Any, Scalar and ToValueList run it. Values go only through Parameters.
    /// The rows of a DataObject type that are soft-deleted (deleted = true) are left out, also in joins.
    /// </summary>
    public class BaseQuery<T> : BaseQuery, IEnumerable<T> where T : class, new()
    {
        /// <summary>Runs the query (as ToList) when it is enumerated.</summary>
        public IEnumerator<T> GetEnumerator()
        {
            return ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal BaseQuery(Database db, string from = null, string alias = null) : base(db)
        {
            var map = TableMap.Get(typeof(T));
            From = from == null ? map.Table : "(" + from + ") " + alias;
            MainName = from == null ? map.Table : alias;
            if (from == null && map.SoftDelete) WhereList.Add(map.Table + ".deleted = false");
        }

        public BaseQuery<T> Where(string condition)
        {
            WhereList.Add(condition);
            return this;
        }

        public BaseQuery<T> Parameters(object values)
        {
            AddValues(values);
            return this;
        }

        /// <summary>Sets the select list (each item a column or an expression, "x as Name" for a projection).</summary>
        public BaseQuery<T> Columns(params string[] columns)
        {
            ColumnList.Clear();
            ColumnList.AddRange(columns);
            return this;
        }

        /// <summary>More columns, after those already chosen (the table's own when none were).</summary>
        public BaseQuery<T> AddColumns(params string[] columns)
        {
            if (ColumnList.Count == 0) ColumnList.Add(MainName + ".*");
            ColumnList.AddRange(columns);
            return this;
        }

        /// <summary>The last condition, or this one.</summary>
        public BaseQuery<T> WhereOR(string condition)
        {
            if (WhereList.Count == 0) return Where(condition);
            WhereList[WhereList.Count - 1] = "(" + WhereList[WhereList.Count - 1] + ") or (" + condition + ")";
            return this;
        }

        public BaseQuery<T> OrderBy(params string[] columns)
        {
            OrderList.AddRange(columns);
            return this;
        }

        public BaseQuery<T> OrderByDescending(params string[] columns)
        {
            OrderList.AddRange(columns.Select(c => c + " desc"));
            return this;
        }

        public BaseQuery<T> GroupBy(params string[] columns)
        {
            GroupList.AddRange(columns);
            return this;
        }

        public BaseQuery<T> Having(string condition)
        {
            HavingText = condition;
            return this;
        }

        public BaseQuery<T> Distinct()
        {
            IsDistinct = true;
            return this;
        }

        /// <summary>SQL Server's WITH (NOLOCK): PostgreSQL readers never wait for writers, so nothing to add.</summary>
        public BaseQuery<T> WithNoLock()
        {
            return this;
        }

        public BaseQuery<T> Top(int rows)
        {
            Limit = rows;
            return this;
        }

        /// <summary>Joins the table of TJ (under alias when given). inner, readOnly and Join change nothing in the SQL.</summary>
        public BaseQuery<T> InnerJoin<TJ>(string on, string alias = "", bool inner = true, bool readOnly = true) where TJ : class, new()
        {
            return AddJoin<TJ>("inner join", on, alias);
        }

        public BaseQuery<T> InnerJoin<TJ>(string on, bool Join) where TJ : class, new()
        {
            return AddJoin<TJ>("inner join", on, "");
        }

        /// <summary>The form some callers name joinType (it changes nothing in the SQL).</summary>
        public BaseQuery<T> InnerJoin<TJ>(string on, bool? joinType) where TJ : class, new()
        {
            return AddJoin<TJ>("inner join", on, "");
        }

        /// <summary>The form some callers name runSql and noLock (nullable only to keep positional calls on the form above).</summary>
        public BaseQuery<T> InnerJoin<TJ>(string on, string alias, bool? runSql, bool noLock) where TJ : class, new()
        {
            return AddJoin<TJ>("inner join", on, alias);
        }

        public BaseQuery<T> InnerJoin<TJ>(TJ table, string on) where TJ : class, new()
        {
            return AddJoin<TJ>("inner join", on, "");
        }

        /// <summary>Joins a subquery as alias.</summary>
        public BaseQuery<T> InnerJoin<TJ>(BaseQuery<TJ> query, string alias, string on) where TJ : class, new()
        {
            return AddJoin("inner join", query, alias, on);
        }

        public BaseQuery<T> LeftJoin<TJ>(string on, string alias = "", bool inner = true, bool readOnly = true) where TJ : class, new()
        {
            return AddJoin<TJ>("left join", on, alias);
        }

        public BaseQuery<T> LeftJoin<TJ>(string on, bool Join) where TJ : class, new()
        {
            return AddJoin<TJ>("left join", on, "");
        }

        public BaseQuery<T> LeftJoin<TJ>(TJ table, string on) where TJ : class, new()
        {
            return AddJoin<TJ>("left join", on, "");
        }

        public BaseQuery<T> LeftJoin<TJ>(BaseQuery<TJ> query, string alias, string on) where TJ : class, new()
        {
            return AddJoin("left join", query, alias, on);
        }

        BaseQuery<T> AddJoin<TJ>(string kind, string on, string alias)
        {
            var map = TableMap.Get(typeof(TJ));
            var name = string.IsNullOrEmpty(alias) ? map.Table : alias;
            if (map.SoftDelete) on = "(" + on + ") and " + name + ".deleted = false";
            JoinList.Add(kind + " " + map.Table + (string.IsNullOrEmpty(alias) ? "" : " " + alias) + " on " + on);
            return this;
        }

        BaseQuery<T> AddJoin(string kind, BaseQuery query, string alias, string on)
        {
            JoinList.Add(kind + " (" + query.ToSql() + ") " + alias + " on " + on);
            AddValues(query);
            return this;
        }

        /// <summary>column in (values); an empty list matches nothing.</summary>
        public BaseQuery<T> In<TV>(string column, IEnumerable<TV> values)
        {
            WhereList.Add(column + " = any(" + NewParameter(ToArray(values)) + ")");
            return this;
        }

        public BaseQuery<T> NotIn<TV>(string column, IEnumerable<TV> values)
        {
            WhereList.Add("not (" + column + " = any(" + NewParameter(ToArray(values)) + "))");
            return this;
        }

        /// <summary>column in (the subquery's rows).</summary>
        public BaseQuery<T> In<TQ>(string column, BaseQuery<TQ> query) where TQ : class, new()
        {
            WhereList.Add(column + " in (" + query.ToSql() + ")");
            AddValues(query);
            return this;
        }

        static Array ToArray<TV>(IEnumerable<TV> values)
        {
            var type = Nullable.GetUnderlyingType(typeof(TV)) ?? typeof(TV);
            if (type.IsEnum) type = Enum.GetUnderlyingType(type);
            var list = values.Where(v => v != null).Select(v => Database.ToDbValue(v)).ToList();
            var array = Array.CreateInstance(type, list.Count);
            for (int i = 0; i < list.Count; i++) array.SetValue(list[i], i);
            return array;
        }

        /// <summary>This query as a subquery named alias, read as TOut (e.g. to filter or page on the projected columns).</summary>
        public FinalQuery<TOut> Convert<TOut>(string alias = "_Converted") where TOut : class, new()
        {
            var query = new FinalQuery<TOut>(Db, ToSql(), alias);
            query.AddValues(this);
            return query;
        }

        public List<T> ToList()
        {
            return ToList<T>();
        }


        public T FirstOrDefault()
        {
            return FirstOrDefault<T>();
        }

        public TOut FirstOrDefault<TOut>() where TOut : new()
        {
            Limit = 1;
            return ToList<TOut>().FirstOrDefault();
        }

        /// <summary>Page number page (the first is 1) of linesPerPage rows.</summary>
        public Page<T> Page(int linesPerPage, int page)
        {
            return Page<T>(linesPerPage, page);
        }

        public Page<TOut> Page<TOut>(int linesPerPage, int page) where TOut : new()
        {
            Limit = linesPerPage;
            Offset = linesPerPage * (page - 1);
            var result = new Page<TOut>();
            result.AddRange(ToList<TOut>());
            return result;
        }

        public int Count()
        {
            return System.Convert.ToInt32(Db.Scalar("select count(*) from (" + ToSql() + ") _count", Values));
        }

        public bool Any()
        {
            return (bool)Db.Scalar("select exists(" + ToSql() + ")", Values);
        }

        /// <summary>The first column of the first row, or default when there is none or it is null.</summary>
        public TV Scalar<TV>()
        {
            var value = Db.Scalar(ToSql(), Values);
            return value == null ? default(TV) : (TV)Database.FromDbValue(value, typeof(TV));
        }

        /// <summary>The values of column (or of the first column set with Columns, when column is empty).</summary>
        public List<TV?> ToValueList<TV>(string column, bool distinct = false) where TV : struct
        {
            if (!string.IsNullOrEmpty(column) && ColumnList.Count == 0) Columns(column);
            if (distinct) IsDistinct = true;
            return Db.FetchColumn(ToSql(), Values).Select(v => v == null ? (TV?)null : (TV)Database.FromDbValue(v, typeof(TV))).ToList();
        }

        /// <summary>The values of column (or of the first column set with Columns, when column is empty) as text.</summary>
        public List<string> ToValueList(string column, bool distinct = false)
        {
            if (!string.IsNullOrEmpty(column) && ColumnList.Count == 0) Columns(column);
            if (distinct) IsDistinct = true;
            return Db.FetchColumn(ToSql(), Values).Select(v => v == null ? null : System.Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)).ToList();
        }

        /// <summary>ID and Name pairs: idColumn (the key when null) and nameColumn (Nome when empty), ordered by name when ordered.</summary>
        public List<NamedItem> ToNamedItemList(string nameColumn = "Nome", string idColumn = null, bool ordered = true)
        {
            if (string.IsNullOrEmpty(nameColumn)) nameColumn = "Nome";
            Columns((idColumn ?? MainName + "." + TableMap.Get(typeof(T)).Key.Name) + " as ID", nameColumn + " as Name");
            if (ordered) OrderBy("2");
            return ToList<NamedItem>();
        }
    }

    /// <summary>A query over another's rows read as T (BaseQuery.Convert).</summary>
    public class FinalQuery<T> : BaseQuery<T> where T : class, new()
    {
        internal FinalQuery(Database db, string from, string alias) : base(db, from, alias)
        {
        }
    }

    /// <summary>One page of rows (BaseQuery.Page).</summary>
    public class Page<T> : List<T>
    {
    }
}
