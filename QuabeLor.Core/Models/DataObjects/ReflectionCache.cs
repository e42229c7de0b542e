/*
 * Caches each runtime type's public instance properties so reflection runs once per type. Get keys
 * on the object's actual type, so a derived instance gets its own entry, and the concurrent
 * dictionary lets threads share it without locks.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace QuabeLor.Core.Models.DataObjects
{
    /// <summary>The public instance properties of a type, read by reflection once per type.</summary>
    public class ReflectionCache
    {
        private static readonly ConcurrentDictionary<Type, ReflectionCache> Types = new ConcurrentDictionary<Type, ReflectionCache>();

        private ReflectionCache(Type type)
        {
            Properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
        }

        public PropertyInfo[] Properties { get; private set; }

        public static ReflectionCache Get(object obj)
        {
            return Types.GetOrAdd(obj.GetType(), t => new ReflectionCache(t));
        }
    }
}
