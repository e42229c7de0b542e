using System;
using System.Collections.Generic;

namespace QuabeLor.Core.Extensions
{
    public static class Extensions
    {
        /// <summary>Runs <paramref name="action"/> on the list while holding its lock (lists shared between threads).</summary>
        public static void Locked<T>(this List<T> list, Action<List<T>> action)
        {
            lock (list) action(list);
        }

        /// <summary>A new dictionary with the entries of <paramref name="me"/>, then those of <paramref name="others"/>
        /// (which win on equal keys).</summary>
        public static Dictionary<TKey, TValue> MergeLeft<TKey, TValue>(this Dictionary<TKey, TValue> me, IDictionary<TKey, TValue> others)
        {
            var result = new Dictionary<TKey, TValue>(me, me.Comparer);
            foreach (var pair in others) result[pair.Key] = pair.Value;
            return result;
        }

        /// <summary>"utilizador" → "Utilizador": the text with its first letter in upper case.</summary>
        public static string ToUpperCaseFirstLetter(this string text)
        {
            return string.IsNullOrEmpty(text) ? text : char.ToUpperInvariant(text[0]) + text.Substring(1);
        }

        /// <summary>"True" → "true": the text with its first letter in lower case.</summary>
        public static string ToLowerCaseFirstLetter(this string text)
        {
            return string.IsNullOrEmpty(text) ? text : char.ToLowerInvariant(text[0]) + text.Substring(1);
        }
    }
}
