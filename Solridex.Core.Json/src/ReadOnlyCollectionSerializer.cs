using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solridex.Core.Json
{
    /// <summary>
    /// Provides serialization for IReadOnlyCollection objects from JSON arrays using a provided serializer for the items.
    /// </summary>
    public static class ReadOnlyCollectionSerializer
    {
        /// <summary>
        /// Creates an IJsonSerializer for objects of type IReadOnlyCollection&lt;T&gt;.
        /// </summary>
        /// <typeparam name="T">The type of object that the parent serializer can handle.</typeparam>
        /// <param name="itemSerializer">The serializer to use for the items of the collection.</param>
        /// <returns>An IJsonSerializer for IReadOnlyCollection&lt;T&gt; objects.</returns>
        public static IJsonSerializer<IReadOnlyCollection<T>> Create<T>(IJsonSerializer<T> itemSerializer)
        {
            return new ReadOnlyCollectionSerializer<T>(itemSerializer);
        }
    }

    /// <summary>
    /// Provides serialization for IReadOnlyCollection objects from JSON arrays using a provided serializer for the items.
    /// </summary>
    /// <typeparam name="T">The type of object that the parent serializer can handle.</typeparam>
    public class ReadOnlyCollectionSerializer<T> : IJsonSerializer<IReadOnlyCollection<T>>
    {
        private readonly IJsonSerializer<T> itemSerializer;

        /// <summary>
        /// Initializes an instance of the <see cref="ReadOnlyCollectionSerializer&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="itemSerializer">The serializer to use for the items of the collection.</param>
        public ReadOnlyCollectionSerializer(IJsonSerializer<T> itemSerializer)
        {
            this.itemSerializer = itemSerializer;
        }

        async Task<IReadOnlyCollection<T>> IJsonSerializer<IReadOnlyCollection<T>>.DeserializeAsync(IJsonReader reader)
        {
            // Read until we get to the start array.
            List<T> items = new List<T>();

            // The reader must already rest on the array start or on null; a JSON null yields null
            // rather than an empty collection.
            switch (reader.TokenType)
            {
                case JsonToken.StartArray:
                    break;
                case JsonToken.Null:
                    return null;
                default:
                    throw new System.InvalidOperationException($"{nameof(IJsonReader)} is not positioned at a StartArray token.");
            }

            while (true)
            {
                if (!await reader.ReadAsync())
                {
                    throw new System.InvalidOperationException("Unable to read from JsonReader.");
                }

                // Only tokens that cannot begin a value are rejected; anything else, including a
                // nested array or object, is handed to the item serializer.
                switch (reader.TokenType)
                {
                    case JsonToken.EndArray:
                        return items;

                    case JsonToken.None:
                    case JsonToken.EndObject:
                    case JsonToken.PropertyName:
                        throw new System.InvalidOperationException($"Unexpected token: {reader.TokenType}");
                }

                // The item serializer starts on the item's first token and must leave the reader
                // on its last, so the next read moves to the following item or the closing
                // bracket.
                T item = await this.itemSerializer.DeserializeAsync(reader);
                items.Add(item);
            }
        }

        async Task IJsonSerializer<IReadOnlyCollection<T>>.SerializeAsync(IReadOnlyCollection<T>? value, IJsonWriter writer)
        {
            if (value == null)
            {
                // Null is written as JSON null and an empty collection as [], so the two
                // round-trip differently.
                writer.WriteNull();
                return;
            }

            writer.WriteStartArray();

            foreach (T item in value)
            {
                await this.itemSerializer.SerializeAsync(item, writer);
            }

            writer.WriteEndArray();
        }
    }
}
