/*
 * Models the parts of an outgoing request, an endpoint plus query and form parameters, and the
 * multi-valued parameter collection they use. ChannelParameters stores each key with an ordered
 * list of values and exposes them read-only. MutableChannelParameters adds insert methods that
 * append to an existing key's list instead of replacing it. ITokenChannelRequest adds client
 * credentials for token endpoints.
 */
namespace Solridex.OAuth2
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Solridex.Core;

    public interface IChannelRequest
    {
        Uri Endpoint { get; }

        ChannelParameters Query { get; }

        ChannelParameters Form { get; }
    }

    public class ChannelParameters : IReadOnlyDictionary<string, IReadOnlyList<string>>
    {
        /// <summary>
        /// Maps each key to its values in insertion order; it is shared with derived classes so
        /// that they can insert.
        /// </summary>
        protected Dictionary<string, List<string>> storage;

        protected ChannelParameters()
        {
            this.storage = new Dictionary<string, List<string>>();
        }

        /// <summary>
        /// A null source yields an empty set.
        /// </summary>
        public ChannelParameters(ChannelParameters? source)
        {
            this.storage = new Dictionary<string, List<string>>();

            if (source == null)
                return;

            foreach (var (key, value) in source)
            {
                storage.InsertAll(key, value);
            }
        }

        protected ChannelParameters(IReadOnlyDictionary<string, IEnumerable<string>> source)
        {
            this.storage = new Dictionary<string, List<string>>();

            this.storage.InsertAll(source, (IEnumerable<string> i) => i);
        }

        /// <summary>
        /// Turns each entry value into strings with func. The object initializer replaces the
        /// storage that the protected constructor created.
        /// </summary>
        public static ChannelParameters Convert<TSourceEntry>(IReadOnlyDictionary<string, TSourceEntry> source, Func<TSourceEntry, IEnumerable<string>> func)
        {
            var newStorage = new Dictionary<string, List<string>>();
            foreach (var entry in source)
            {
                newStorage.InsertAll(entry.Key, func(entry.Value));
            }

            return new ChannelParameters()
            {
                storage = newStorage,
            };
        }

        public static ChannelParameters Convert<TSourceEntry>(IEnumerable<TSourceEntry> source, Func<TSourceEntry, (string, IEnumerable<string>)> func)
        {
            var newStorage = new Dictionary<string, List<string>>();
            foreach (var entry in source)
            {
                var entryMapping = func(entry);

                newStorage.InsertAll(entryMapping.Item1, entryMapping.Item2);
            }

            return new ChannelParameters()
            {
                storage = newStorage,
            };
        }

        /// <summary>
        /// Keys come from keyFunc, and each key's values come from valuesFunc, which is called with
        /// the same source and that key.
        /// </summary>
        public static ChannelParameters Convert<TSource>(TSource source, Func<TSource, IEnumerable<string>> keyFunc, Func<TSource, string, IEnumerable<string>> valuesFunc)
        {
            var newStorage = new Dictionary<string, List<string>>();

            var keys = keyFunc(source);
            foreach (var currentKey in keys)
            {
                var values = valuesFunc(source, currentKey);

                newStorage.InsertAll(currentKey, values);
            }

            return new ChannelParameters()
            {
                storage = newStorage,
            };
        }

        /// <summary>
        /// Single-valued form of the overload above: each value is wrapped in a one-element array
        /// and passed to the multi-valued overload.
        /// </summary>
        public static ChannelParameters Convert<TSource>(TSource source, Func<TSource, IEnumerable<string>> keyFunc, Func<TSource, string, string> valueFunc)
        {
            return Convert(source, keyFunc, (s, k) => new[] { valueFunc(s, k) });
        }

        public int Count => storage.Count;

        public IEnumerable<string> Keys => storage.Keys;

        public IEnumerable<IReadOnlyList<string>> Values => storage.Values;

        /// <summary>
        /// Throws KeyNotFoundException for a missing key; TryGetValue probes without throwing.
        /// </summary>
        public IReadOnlyList<string> this[string key] => storage[key];

        public IEnumerator<KeyValuePair<string, IReadOnlyList<string>>> GetEnumerator()
        {
            // The pairs expose the stored lists themselves as IReadOnlyList, so callers see later
            // inserts made through a mutable instance.
            return storage.Select(i => new KeyValuePair<string, IReadOnlyList<string>>(i.Key, i.Value)).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator yields KeyValuePair<string, List<string>> items rather
            // than the IReadOnlyList pairs of the generic enumerator.
            return ((IDictionary<string, List<string>>)storage).GetEnumerator();
        }

        public bool ContainsKey(string key)
        {
            return storage.ContainsKey(key);
        }

        public bool TryGetValue(string key, out IReadOnlyList<string> value)
        {
            if (storage.TryGetValue(key, out var currentList))
            {
                value = currentList;
                return true;
            }

            value = null;
            return false;
        }

        /// <summary>
        /// Delegates to a Core helper; HttpClientBackChannelClient uses the result as URL-encoded
        /// form content.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> Flatten()
        {
            return storage.Flatten(i => i);
        }

        /// <summary>
        /// Shared instance used wherever parameters are missing. It is a plain ChannelParameters
        /// with no public insert methods, so callers cannot add to it.
        /// </summary>
        public static readonly ChannelParameters Empty = new ChannelParameters();
    }

    public class MutableChannelParameters : ChannelParameters
    {
        public MutableChannelParameters()
        {
        }

        public MutableChannelParameters(ChannelParameters source)
            : base(source)
        {
        }

        /// <summary>
        /// Appends to an existing key's list, so inserting scope=a and then scope=b leaves scope
        /// with [a, b].
        /// </summary>
        public void Insert(string key,string value)
        {
            if (storage.TryGetValue(key, out var currentList))
            {
                currentList.Add(value);
                return;
            }

            storage[key] = new List<string> { value };
        }

        public void Insert(KeyValuePair<string,string> item)
        {
            Insert(item.Key, item.Value);
        }

        /// <summary>
        /// A new key gets its own list built from values; an existing key has the values appended
        /// in order.
        /// </summary>
        public void InsertAll(string key, IEnumerable<string> values)
        {
            if (storage.TryGetValue(key, out var currentList))
            {
                currentList.AddRange(values);
                return;
            }

            storage[key] = values.ToList();
        }

        public void InsertAll(KeyValuePair<string, IEnumerable<string>> item)
        {
            InsertAll(item.Key, item.Value);
        }

        public void InsertAll(IEnumerable<KeyValuePair<string,IEnumerable<string>>> items)
        {
            foreach (var currentItem in items)
            {
                InsertAll(currentItem.Key, currentItem.Value);
            }
        }

        /// <summary>
        /// A null source is ignored, so callers can merge optional parameter sets without a check.
        /// </summary>
        public void InsertAll(ChannelParameters source)
        {
            if (source == null)
                return;

            foreach (var currentItem in source)
            {
                InsertAll(currentItem.Key, currentItem.Value);
            }
        }
    }

    public interface ITokenChannelRequest : IChannelRequest
    {
        ClientCredentials Credentials { get; }
    }

    /// <summary>
    /// Holds a client id and secret, both read-only after construction. HttpClientBackChannelClient
    /// sends them as a Basic Authorization header.
    /// </summary>
    public class ClientCredentials
    {
        private readonly string clientId, clientSecret;

        public ClientCredentials(string clientId, string clientSecret)
        {
            this.clientId = clientId;
            this.clientSecret = clientSecret;
        }

        public string ClientId => clientId;

        public string ClientSecret => clientSecret;
    }
}
