/*
 * Keeps values in memory for the life of the process, grouped into named scopes of keyed entries
 * and shared through the static CacheLogic.Cache. Reads return a Result instead of throwing.
 * Nothing expires; entries go only when their whole scope is dropped by prefix.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using QuabeLor.Core.Types;

namespace SIGE.Business.Apps
{
    public static class CacheLogic
    {
        /// <summary>The process's cache.</summary>
        public static readonly ScopedCache Cache = new ScopedCache();
    }

    /// <summary>An in-memory cache of values by scope and key (e.g. an operator's data filters).</summary>
    public class ScopedCache
    {
        private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, object>> _scopes =
            new ConcurrentDictionary<string, ConcurrentDictionary<string, object>>();

        public Result<T> Get<T>(string scope, string key)
        {
            ConcurrentDictionary<string, object> values;
            object value;
            // A stored value of another type, or a stored null, fails the is T test and reads as
            // not cached.
            if (_scopes.TryGetValue(scope, out values) && values.TryGetValue(key, out value) && value is T)
                return Result.NewOk((T)value);
            return Result.Error<T>("Not cached: " + scope + "/" + key);
        }

        public void AddOrUpdate<T>(string scope, string key, T value)
        {
            _scopes.GetOrAdd(scope, s => new ConcurrentDictionary<string, object>())[key] = value;
        }

        /// <summary>Drops every scope whose name starts with the prefix.</summary>
        public void DeleteScopeStartWith(string prefix)
        {
            ConcurrentDictionary<string, object> removed;
            // Prefix matching is ordinal and case-sensitive, so an empty prefix drops every scope;
            // the key list is copied before any removal.
            foreach (var scope in _scopes.Keys.Where(k => k.StartsWith(prefix, StringComparison.Ordinal)).ToList())
                _scopes.TryRemove(scope, out removed);
        }
    }
}
