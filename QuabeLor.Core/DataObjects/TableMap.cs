/*
 * Builds, once per type, the reflection map the data layer uses to read and write rows, and caches
 * it for the process's life. Later calls for the same type get the same instance, so callers share
 * its lists.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace QuabeLor.Core.DataObjects
{
    /// <summary>How a class maps to its table: the name from [Table] (else the class name), the key ([Key], else ID),
    /// the columns (public read-write properties of simple types, less [NotMapped]).</summary>
    internal class TableMap
    {
        /// <summary>
        /// Concurrent first calls may each run the factory, but only one map is stored and
        /// returned.
        /// </summary>
        static readonly ConcurrentDictionary<Type, TableMap> maps = new ConcurrentDictionary<Type, TableMap>();

        public string Table;
        public PropertyInfo Key;
        public List<PropertyInfo> Columns;
        public bool SoftDelete;
        /// <summary>Every settable simple property by lower-case name: where a row's columns go.</summary>
        public Dictionary<string, PropertyInfo> Settable;

        public static TableMap Get(Type type)
        {
            return maps.GetOrAdd(type, t =>
            {
                // Passing false means a [Table] on a base class does not name a subclass's table.
                var table = t.GetCustomAttribute<TableAttribute>(false);
                var props = t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && IsSimple(p.PropertyType)).ToList();
                var columns = props.Where(p => p.GetCustomAttribute<NotMappedAttribute>() == null).ToList();
                var settable = new Dictionary<string, PropertyInfo>();
                // Unlike Columns, this keeps [NotMapped] properties too, such as an overridden ID.
                foreach (var p in props) settable[p.Name.ToLowerInvariant()] = p;
                // When ID is overridden as [NotMapped], it is not among the columns, so the key
                // falls to the [Key] property; with neither, Key is null.
                return new TableMap
                {
                    Table = table != null ? table.Name : t.Name,
                    Key = columns.FirstOrDefault(p => p.GetCustomAttribute<KeyAttribute>() != null)
                          ?? columns.FirstOrDefault(p => p.Name.Equals("ID", StringComparison.OrdinalIgnoreCase)),
                    Columns = columns,
                    SoftDelete = typeof(DataObject).IsAssignableFrom(t),
                    Settable = settable
                };
            });
        }

        static bool IsSimple(Type type)
        {
            // A nullable type counts as simple when its underlying type does, so int? maps like
            // int.
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(byte[]);
        }
    }
}
