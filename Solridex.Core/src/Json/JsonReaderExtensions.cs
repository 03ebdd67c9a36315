/*
 * Helpers that drive an IJsonReader token by token. DeserializePropertiesAsync walks one JSON
 * object and hands each property's value to a callback. The other methods delegate to shared
 * serializer instances for arrays, strings, dates, numbers, URIs and booleans.
 * DeserializePropertiesAsync and the array helper start from the token the reader is already on
 * rather than reading first.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Solridex.Core.Json.Serializers;

namespace Solridex.Core.Json
{
    [Obsolete("IJsonReader is obsolete. Please consider migrating to Utf8JsonReader.")]
    public static class JsonReaderExtensions
    {
        /// <summary>
        /// Deserializes JSON.
        /// </summary>
        /// <param name="reader">The JSON reader.</param>
        /// <param name="itemSerializer">The element serializer.</param>
        /// <returns>The read-only collection.</returns>
        public static async Task<IReadOnlyCollection<T>> DeserializeArrayAsync<T>(this IJsonReader reader, IJsonSerializer<T> itemSerializer)
        {
            // Wraps the item serializer, so the reader must be on StartArray or Null; null input
            // gives a null result.
            var collectionSerializer = ReadOnlyCollectionSerializer.Create(itemSerializer);
            return await collectionSerializer.DeserializeAsync(reader);
        }

        /// <summary>
        /// Deserializes JSON.
        /// </summary>
        /// <param name="reader">The JSON reader.</param>
        /// <param name="propertyHandlerAsync">The handler for each property.</param>
        public static async Task DeserializePropertiesAsync(this IJsonReader reader, Func<string, IJsonReader, Task> propertyHandlerAsync)
        {
            // The caller must already have read up to the object's StartObject; this method does
            // not read it.
            if (reader.TokenType != JsonToken.StartObject)
                throw new InvalidOperationException("JsonReader is not positioned at a StartObject token.");

            // Each pass reads exactly one token after the previous property's value. The handler
            // must therefore leave the reader on the last token of its value (the scalar itself,
            // or its closing EndObject or EndArray), or the next token seen here will be wrong.
            // For {"a":1,"b":[2]}, the loop sees PropertyName a and the handler gets Number 1. It
            // then sees PropertyName b and the handler gets StartArray, and finally EndObject ends
            // the loop.
            while (true)
            {
                if (!await reader.ReadAsync())
                    throw new InvalidOperationException("Unable to read from JsonReader.");

                switch (reader.TokenType)
                {
                    case JsonToken.EndObject:
                        return;

                    case JsonToken.PropertyName:
                        var name = reader.Value as string;
                        if (name is null)
                            throw new InvalidOperationException("JsonReader failed to provide name for the current PropertyName token.");

                        // Moves onto the value so the handler starts on its first token, which is
                        // how the serializers expect to be called.
                        if (!await reader.ReadAsync())
                            throw new InvalidOperationException("Unable to read next token after PropertyName.");

                        await propertyHandlerAsync(name, reader);
                        break;

                    default:
                        throw new InvalidOperationException($"Unexpected token: {reader.TokenType}");
                }
            }
        }

        public static async Task<string?> DeserializeStringAsync(this IJsonReader reader)
        {
            return await StringSerializer.Instance.DeserializeAsync(reader);
        }

        public static async Task<DateTimeOffset?> DeserializeNullableDateTimeOffsetAsync(this IJsonReader reader)
        {
            return await RFC3339DateTimeOffsetSerializer.Instance.DeserializeAsync(reader);
        }

        public static async Task<int?> DeserializeNullableInt32Async(this IJsonReader reader)
        {
            return await NullableInt32Serializer.Instance.DeserializeAsync(reader);
        }

        public static async Task<long?> DeserializeNullableInt64Async(this IJsonReader reader)
        {
            return await NullableInt64Serializer.Instance.DeserializeAsync(reader);
        }

        public static async Task<double?> DeserializeNullableDoubleAsync(this IJsonReader reader)
        {
            return await NullableDoubleSerializer.Instance.DeserializeAsync(reader);
        }

        public static async Task<Uri?> DeserializeAbsoluteUriAsync(this IJsonReader reader)
        {
            return await AbsoluteUriSerializer.Instance.DeserializeAsync(reader);
        }

        public static async Task<bool?> DeserializeNullableBooleanAsync(this IJsonReader reader)
        {
            return await NullableBooleanSerializer.Instance.DeserializeAsync(reader);
        }
    }

}
