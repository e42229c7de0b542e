/*
 * Maps data objects to PostgreSQL rows. Each public method builds SQL from the type's TableMap
 * (table, key property, columns), collects parameters in a dictionary and passes both to Execute,
 * Scalar, Fetch or FetchColumn. Those run every statement on a fresh connection from Open. Command
 * rewrites the SQL and converts values with ToDbValue, and values read back go through
 * FromDbValue. Write methods catch exceptions and return error Results, while Now, NowUtc and
 * Execute let exceptions propagate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Npgsql;
using QuabeLor.Core.Types;

namespace QuabeLor.Core.DataObjects
{
    /// <summary>
    /// The school database (PostgreSQL through Npgsql): App.DB2. Every statement opens its own connection, which
    /// joins the ambient TransactionScope when there is one (GetTransationScope). All SQL goes through SqlDialect.
    /// </summary>
    public class Database
    {
        static readonly NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();

        public string ConnectionString { get; private set; }

        /// <summary>The operator whose data filters apply (SetDataFilters).</summary>
        public long DataFiltersOperadorID { get; private set; }

        public Database(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>The database's clock (local time), as GETDATE() in the SQL.</summary>
        public DateTime Now
        {
            // localtimestamp is never null, so the unboxing cast always has a DateTime to unwrap;
            // each read costs a database round trip.
            get { return (DateTime)Scalar("select localtimestamp", null); }
        }

        public DateTime NowUtc
        {
            get { return (DateTime)Scalar("select now() at time zone 'utc'", null); }
        }

        public BaseQuery<T> Query<T>() where T : class, new()
        {
            return new BaseQuery<T>(this);
        }

        /// <summary>Rows of a subquery named alias, read as T.</summary>
        public BaseQuery<T> Query<T>(BaseQuery query, string alias) where T : class, new()
        {
            // The subquery's SQL is embedded as text under alias, so its parameter values must
            // travel with it through AddValues.
            var result = new BaseQuery<T>(this, query.ToSql(), alias);
            result.AddValues(query);
            return result;
        }

        /// <summary>The row whose key is key, or null (logged as a warning when notifyOnNotFound).</summary>
        public T FindByKey<T>(object key, bool notifyOnNotFound = false) where T : class, new()
        {
            var query = Query<T>();
            var row = query.Where(query.MainName + "." + KeyOf<T>().Name + " = " + query.NewParameter(key)).FirstOrDefault();
            if (row == null && notifyOnNotFound) Log.Warn("{0} {1} não encontrado", typeof(T).Name, key);
            return row;
        }

        /// <summary>The rows whose column equals value.</summary>
        public BaseQuery<T> FindByReference<T>(string column, object value) where T : class, new()
        {
            var query = Query<T>();
            // column goes into the SQL text unchanged; only value is bound as a parameter.
            return query.Where(column + " = " + query.NewParameter(value));
        }

        /// <summary>Inserts obj (its key too when set), sets its key and returns it.</summary>
        public Result<long> Insert<T>(T obj) where T : class, new()
        {
            try
            {
                var map = TableMap.Get(typeof(T));
                // The key column is left out when its value converts to 0 (a null key also
                // converts to 0), so the database generates it; any other key, e.g. 1234, is
                // inserted as given.
                var columns = map.Columns.Where(p => p != map.Key || System.Convert.ToInt64(p.GetValue(obj)) != 0).ToList();
                var values = columns.ToDictionary(p => p.Name, p => p.GetValue(obj));
                var id = System.Convert.ToInt64(Scalar("insert into " + map.Table + " (" + string.Join(", ", columns.Select(p => p.Name)) + ") values ("
                    + string.Join(", ", columns.Select(p => "@" + p.Name)) + ") returning " + map.Key.Name, values));
                // The returned long is converted back to the key property's type, e.g. Int32 57
                // for an int key, so obj carries its stored key.
                map.Key.SetValue(obj, FromDbValue(id, map.Key.PropertyType));
                return Result<long>.NewOk(id);
            }
            catch (Exception e)
            {
                // Any failure, whether mapping, conversion or SQL, comes back as an error Result;
                // obj's key is set only after the insert succeeded.
                return Result<long>.Error(e.Message);
            }
        }

        /// <summary>Writes every mapped property of obj to its row.</summary>
        public Result<long> Update<T>(T obj) where T : class, new()
        {
            var map = TableMap.Get(typeof(T));
            var id = System.Convert.ToInt64(map.Key.GetValue(obj));
            var values = map.Columns.Where(p => p != map.Key).ToDictionary(p => p.Name, p => p.GetValue(obj));
            // The key is bound as @__key and left out of the SET list; when no row has that key,
            // Write returns an error.
            var result = Write<T>(values, map.Key.Name + " = @__key", new { __key = id });
            return result.Ok ? Result<long>.NewOk(id) : Result<long>.Error(result.Message);
        }

        /// <summary>Insert when obj has no key yet (or no row has its key: a key the caller gives, e.g. a user's ID), else Update.</summary>
        public Result<long> Save<T>(T obj) where T : class, new()
        {
            var key = System.Convert.ToInt64(KeyOf<T>().GetValue(obj));
            if (key == 0) return Insert(obj);
            var updated = Update(obj);
            // A failed update is returned as is when a row with the key exists, because the
            // failure had another cause. Otherwise obj is inserted under its own key. Example: ID
            // 1234 with no row gives an update that matches 0 rows and an Any that is false, so
            // Insert writes 1234.
            return updated.Ok || Query<T>().Where(TableMap.Get(typeof(T)).Table + "." + KeyOf<T>().Name + " = @__key").Parameters(new { __key = key }).Any() ? updated : Insert(obj);
        }

        /// <summary>Sets the columns named by the properties of values on the row whose key is key.</summary>
        public Result UpdateProperties<T>(object values, long key) where T : class, new()
        {
            // values is read through ToDictionary, so each public property name must be a column
            // of T's table.
            return Write<T>(ToDictionary(values), KeyOf<T>().Name + " = @__key", new { __key = key });
        }

        /// <summary>Sets the columns named by the properties of values on the rows that match where.</summary>
        public Result UpdateProperties<T>(object values, string where) where T : class, new()
        {
            return Write<T>(ToDictionary(values), where, null);
        }

        public Result SoftDelete<T>(T obj) where T : DataObject, new()
        {
            return SoftDeleteRange(new[] { obj });
        }

        /// <summary>Marks the row whose key is key deleted.</summary>
        public Result SoftDelete<T>(long key) where T : DataObject, new()
        {
            // The row stays; only its deleted column is set to true, and a key with no row gives
            // an error Result.
            return Write<T>(new Dictionary<string, object> { { "deleted", true } }, KeyOf<T>().Name + " = @__key", new { __key = key });
        }

        public Result SoftDeleteRange<T>(IEnumerable<T> objs) where T : DataObject, new()
        {
            // All IDs go as one array parameter matched with any(), so one statement marks them
            // all; an empty objs matches no row and gives an error Result.
            return Write<T>(new Dictionary<string, object> { { "deleted", true } }, KeyOf<T>().Name + " = any(@__keys)",
                new { __keys = objs.Select(o => o.ID).ToArray() });
        }

        /// <summary>Removes the row whose key is key.</summary>
        public Result Delete<T>(long key) where T : class, new()
        {
            return Delete<T>(KeyOf<T>().Name + " = @__key", new { __key = key });
        }

        /// <summary>Removes the rows that match where.</summary>
        public Result Delete<T>(string where, object parameters) where T : class, new()
        {
            try
            {
                var values = ToDictionary(parameters);
                // Unlike Write, a delete that matches no row still returns Ok, carrying the count
                // 0.
                return Result.NewOk(Execute("delete from " + TableMap.Get(typeof(T)).Table + " where " + where, values));
            }
            catch (Exception e)
            {
                return Result.Error(e.Message);
            }
        }

        /// <summary>A scope in which every statement commits together at Complete(), or rolls back at Dispose() without it.</summary>
        public TransactionScope GetTransationScope()
        {
            return new TransactionScope(TransactionScopeOption.Required, new TransactionOptions { IsolationLevel = IsolationLevel.ReadCommitted });
        }

        public void SetDataFilters(long operadorID)
        {
            DataFiltersOperadorID = operadorID;
        }

        Result Write<T>(Dictionary<string, object> set, string where, object parameters)
        {
            try
            {
                var values = ToDictionary(parameters);
                // Set values go under a __set_ prefix so a column named like a where parameter
                // cannot overwrite it. Example: set {deleted: true} with where "ID = @__key" gives
                // "update T set deleted = @__set_deleted where ID = @__key".
                foreach (var s in set) values["__set_" + s.Key] = s.Value;
                var count = Execute("update " + TableMap.Get(typeof(T)).Table + " set " + string.Join(", ", set.Keys.Select(k => k + " = @__set_" + k))
                    + " where " + where, values);
                // Zero changed rows is reported as an error naming the where text; this is how
                // Update and SoftDelete report a missing key.
                return count > 0 ? Result.NewOk(count) : Result.Error("No row matches " + where);
            }
            catch (Exception e)
            {
                return Result.Error(e.Message);
            }
        }

        static System.Reflection.PropertyInfo KeyOf<T>()
        {
            return TableMap.Get(typeof(T)).Key;
        }

        static Dictionary<string, object> ToDictionary(object values)
        {
            // Names compare case-insensitively; a null values object gives an empty dictionary,
            // which callers with no parameters rely on.
            var result = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            if (values != null)
                foreach (var p in values.GetType().GetProperties()) result[p.Name] = p.GetValue(values);
            return result;
        }

        NpgsqlConnection Open()
        {
            var connection = new NpgsqlConnection(ConnectionString);
            connection.Open();
            return connection;
        }

        NpgsqlCommand Command(NpgsqlConnection connection, string sql, IDictionary<string, object> values)
        {
            // All SQL, including the text built in this class, passes through SqlDialect.Rewrite
            // before it runs; ToDbValue turns null into DBNull and enums into numbers.
            var command = new NpgsqlCommand(SqlDialect.Rewrite(sql), connection);
            if (values != null)
                foreach (var v in values) command.Parameters.AddWithValue(v.Key, ToDbValue(v.Value));
            return command;
        }

        internal List<TOut> Fetch<TOut>(string sql, IDictionary<string, object> values) where TOut : new()
        {
            var map = TableMap.Get(typeof(TOut));
            var list = new List<TOut>();
            using (var connection = Open())
            using (var command = Command(connection, sql, values))
            using (var reader = command.ExecuteReader())
            {
                var props = new System.Reflection.PropertyInfo[reader.FieldCount];
                // Columns are matched to settable properties by lower-cased name once per result
                // set; a column with no property is left null here and skipped below.
                for (int i = 0; i < props.Length; i++) map.Settable.TryGetValue(reader.GetName(i).ToLowerInvariant(), out props[i]);
                while (reader.Read())
                {
                    var row = new TOut();
                    for (int i = 0; i < props.Length; i++)
                        if (props[i] != null && !reader.IsDBNull(i)) props[i].SetValue(row, FromDbValue(reader.GetValue(i), props[i].PropertyType));
                    list.Add(row);
                }
            }
            return list;
        }

        internal List<object> FetchColumn(string sql, IDictionary<string, object> values)
        {
            var list = new List<object>();
            using (var connection = Open())
            using (var command = Command(connection, sql, values))
            using (var reader = command.ExecuteReader())
                while (reader.Read()) list.Add(reader.IsDBNull(0) ? null : reader.GetValue(0));
            return list;
        }

        internal object Scalar(string sql, IDictionary<string, object> values)
        {
            using (var connection = Open())
            using (var command = Command(connection, sql, values))
            {
                var value = command.ExecuteScalar();
                // ExecuteScalar gives null when there is no row and DBNull for a NULL value; both
                // come back as null.
                return value is DBNull ? null : value;
            }
        }

        /// <summary>Runs statements with the named values as parameters; the number of rows they changed.</summary>
        public int Execute(string sql, object values)
        {
            return Execute(sql, ToDictionary(values));
        }

        internal int Execute(string sql, IDictionary<string, object> values)
        {
            using (var connection = Open())
            using (var command = Command(connection, sql, values))
                return command.ExecuteNonQuery();
        }

        internal static object ToDbValue(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is Enum) return System.Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()));
            return value;
        }

        internal static object FromDbValue(object value, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value)) return value;
            // A number from the database becomes the enum member with that value, e.g. a bigint 3
            // read into an int-based enum.
            if (target.IsEnum) return Enum.ToObject(target, System.Convert.ChangeType(value, Enum.GetUnderlyingType(target)));
            if (target == typeof(TimeSpan) && value is DateTime) return ((DateTime)value).TimeOfDay;
            if (target == typeof(DateTime) && value is TimeSpan) return DateTime.Today.Add((TimeSpan)value);
            // Text flags read as true only for 1 or true in any case; anything else is false.
            if (target == typeof(bool) && value is string) return (string)value == "1" || ((string)value).Equals("true", StringComparison.OrdinalIgnoreCase);
            // Everything else is converted with the invariant culture; e.g. a long 57 for an int
            // property gives 57, and a value out of range throws OverflowException.
            return System.Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
