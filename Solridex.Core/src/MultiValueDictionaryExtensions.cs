namespace Solridex.Core;

/// <summary>
/// Helpers for dictionaries that hold several values per key (used by Solridex.OAuth2's
/// ChannelParameters).
/// </summary>
public static class MultiValueDictionaryExtensions
{
    /// <summary>
    /// Appends the values to the key's list, creating the list when the key is new.
    /// </summary>
    public static void InsertAll<TKey, TValue>(this Dictionary<TKey, List<TValue>> target, TKey key, IEnumerable<TValue> values)
    {
        if (target.TryGetValue(key, out var list))
            list.AddRange(values);
        else
            target[key] = values.ToList();
    }

    /// <summary>
    /// Appends every entry of the source, mapping each source value to its list of values.
    /// </summary>
    public static void InsertAll<TKey, TSource, TValue>(this Dictionary<TKey, List<TValue>> target, IEnumerable<KeyValuePair<TKey, TSource>> source, Func<TSource, IEnumerable<TValue>> selector)
    {
        foreach (var entry in source)
            target.InsertAll(entry.Key, selector(entry.Value));
    }

    /// <summary>
    /// One pair per value: {a: [1, 2]} gives (a,1), (a,2).
    /// </summary>
    public static IEnumerable<KeyValuePair<TKey, TValue>> Flatten<TKey, TValues, TValue>(this IEnumerable<KeyValuePair<TKey, TValues>> source, Func<TValues, IEnumerable<TValue>> selector)
    {
        foreach (var entry in source)
            foreach (var value in selector(entry.Value))
                yield return new KeyValuePair<TKey, TValue>(entry.Key, value);
    }
}
