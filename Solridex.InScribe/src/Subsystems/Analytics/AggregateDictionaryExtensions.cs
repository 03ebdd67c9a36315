/*
 * Fetches an aggregate by key from a dictionary, creating one with its Key set and storing it on
 * first lookup, so later calls for that key reuse it.
 */
using System.Collections.Generic;

namespace Solridex.InScribe.Subsystems.Analytics
{
    static class AggregateDictionaryExtensions
    {
        public static T GetAggregate<TKey, T>(this Dictionary<TKey, T> dictionary, TKey key) where T : IAggregate<TKey>, new()
        {
            key.ToString();
            if (!dictionary.TryGetValue(key, out T aggregate))
            {
                aggregate = new T() { Key = key };
                dictionary[key] = aggregate;
            }

            return aggregate;
        }
    }
}
