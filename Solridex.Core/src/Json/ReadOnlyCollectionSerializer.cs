/*
 * Builds an array serializer from an item serializer. Reading collects one item per array element
 * into a list, and writing emits each item between StartArray and EndArray. Null maps to JSON null
 * in both directions.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solridex.Core.Json
{
    [Obsolete("IJsonSerializer is obsolete. Please consider migrating to Utf8JsonReader.")]
    public static class ReadOnlyCollectionSerializer
    {
        public static IJsonSerializer<IReadOnlyCollection<T>> Create<T>(IJsonSerializer<T> itemSerializer)
        {
            return new ReadOnlyCollectionSerializer<T>(itemSerializer);
        }
    }
    
    [Obsolete("IJsonSerializer is obsolete. Please consider migrating to Utf8JsonReader.")]
    public class ReadOnlyCollectionSerializer<T> : IJsonSerializer<IReadOnlyCollection<T>>
    {
        private readonly IJsonSerializer<T> itemSerializer;

        public ReadOnlyCollectionSerializer(IJsonSerializer<T> itemSerializer)
        {
            this.itemSerializer = itemSerializer;
        }

        async Task<IReadOnlyCollection<T>?> IJsonSerializer<IReadOnlyCollection<T>>.DeserializeAsync(IJsonReader reader)
        {
            var items = new List<T>();

            switch (reader.TokenType)
            {
                case JsonToken.StartArray:
                    break;

                case JsonToken.Null:
                    return null;

                default:
                    throw new InvalidOperationException("IJsonReader is not positioned at a StartArray token.");
            }

            // Tokens are read one at a time. For [1,2], the loop sees Number 1, Number 2 and then
            // EndArray, and returns a two-item list. For [], it returns an empty list rather than
            // null.
            while (true)
            {
                if (!await reader.ReadAsync())
                    throw new InvalidOperationException("Unable to read from JsonReader.");

                switch (reader.TokenType)
                {
                    case JsonToken.EndArray:
                        return items;

                    // Tokens that cannot start an element are rejected. Any other token is handed
                    // to the item serializer, which must leave the reader on the element's last
                    // token.
                    case JsonToken.None:
                    case JsonToken.EndObject:
                    case JsonToken.PropertyName:
                        throw new InvalidOperationException($"Unexpected token: {reader.TokenType}");
                }

                var item = await itemSerializer.DeserializeAsync(reader);
                items.Add(item);
            }
        }

        async Task IJsonSerializer<IReadOnlyCollection<T>>.SerializeAsync(IReadOnlyCollection<T>? value, IJsonWriter writer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            writer.WriteStartArray();

            // Items are written in enumeration order. A null item is passed on as is, so the item
            // serializer decides how it is written.
            foreach (var item in value)
                await itemSerializer.SerializeAsync(item, writer);

            writer.WriteEndArray();
        }
    }

}
