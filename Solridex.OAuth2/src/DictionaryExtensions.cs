/*
 * Maps single-valued parameters onto a target object through per-key setter actions and reports
 * the keys that could not be mapped.
 */
namespace Solridex.OAuth2
{
    using Solridex.Core;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class DictionaryExtensions
    {
        /// <summary>
        /// Returns null when no key failed; otherwise returns a map from key to failure text. Keys
        /// with more than one value, and keys whose setter throws, are recorded as failures. Keys
        /// without a setter are copied to unmappedValues when it is given and are otherwise
        /// dropped.
        /// </summary>
        public static IReadOnlyDictionary<string, string>? TryMapSingleValuesToTarget<T>(this ChannelParameters source,
            T target,
            Dictionary<string, Action<T, string>> mappings,
            MutableChannelParameters? unmappedValues)
        {
            var mapFailures = new Dictionary<string, string>();

            foreach (var current in source)
            {
                string currentKey = current.Key;
                var currentValue = current.Value;
                if (currentValue == null)
                {
                    // Keys with a null value list are skipped, counting neither as mapped nor as
                    // failed.
                    continue;
                }

                if (currentValue.Count > 1)
                {
                    mapFailures.Add(currentKey, "multiple values are not allowed");
                    continue;
                }

                var singleValue = currentValue.Single();
                if (mappings.TryGetValue(currentKey, out var mapFunction))
                {
                    try
                    {
                        mapFunction(target, singleValue);
                    }
                    catch (Exception exception)
                    {
                        // The failure text includes the whole exception string, as produced by
                        // Exception.ToString.
                        mapFailures.Add(currentKey, $"string mapping caused an exception: {exception}");
                    }

                    continue;
                }

                unmappedValues?.Insert(currentKey, singleValue);
            }

            if (mapFailures.Count == 0)
                return null;

            return mapFailures;
        }
    }
}
