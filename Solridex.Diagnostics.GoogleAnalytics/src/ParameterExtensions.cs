/*
 * Helpers that append key/value pairs to the list Tracker.Build form-encodes; they differ only in
 * which values they drop.
 */
using System;
using System.Collections.Generic;

namespace Solridex.Diagnostics.GoogleAnalytics
{
    static class ParameterExtensions
    {
        /// <summary>
        /// Adds the pair unconditionally, even when the value is null.
        /// </summary>
        public static void AddRequiredParameter(this List<KeyValuePair<string, string>> list, string key, string value)
        {
            list.Add(new KeyValuePair<string, string>(key, value));
        }

        /// <summary>
        /// Calls toString only when a value is present, so a null Size, for example, yields no pair
        /// at all.
        /// </summary>
        public static void AddOptionalParameter<T>(this List<KeyValuePair<string, string>> list, string key, T? nullable, Func<T, string> toString) where T : struct
        {
            if (nullable.HasValue)
            {
                var value = toString(nullable.Value);
                list.Add(new KeyValuePair<string, string>(key, value));
            }
        }

        /// <summary>
        /// Null and empty strings are skipped, so this overload never sends a key with a blank
        /// value.
        /// </summary>
        public static void AddOptionalParameter(this List<KeyValuePair<string, string>> list, string key, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                list.Add(new KeyValuePair<string, string>(key, value));
            }
        }
    }
}
