using System;
using System.Threading.Tasks;
using Solridex.Core.Json.Serializers;

namespace Solridex.Core.Json
{
    /// <summary>
    /// Extension methods for instances of <see cref="IJsonReader"/>.
    /// </summary>
    public static class JsonReaderExtensions
    {
        /// <summary>
        /// Deserializes the reader's current array as a <see cref="System.Collections.Generic.IReadOnlyCollection{T}"/>.
        /// </summary>
        /// <typeparam name="T">The item type that will be deserialized.</typeparam>
        /// <param name="reader">The reader to deserialize from.</param>
        /// <param name="itemSerializer">The serializer to use for individual items.</param>
        /// <returns>The deserialized object.</returns>
        public static Task<System.Collections.Generic.IReadOnlyCollection<T>> DeserializeArrayAsync<T>(this IJsonReader reader, IJsonSerializer<T> itemSerializer)
        {
            return ReadOnlyCollectionSerializer.Create(itemSerializer).DeserializeAsync(reader);
        }

        /// <summary>
        /// Deserializes each property name/value pair of the reader's current object.
        /// </summary>
        /// <param name="reader">The reader to deserialize from.</param>
        /// <param name="propertyHandlerAsync">An action to execute for each property name/value pair.</param>
        /// <returns>A task that completes when all properties have been deserialized.</returns>
        public static async Task DeserializePropertiesAsync(this IJsonReader reader, Func<string, IJsonReader, Task> propertyHandlerAsync)
        {
            // Callers must position the reader on the object's opening brace before calling; this
            // method does not advance to it first.
            if (reader.TokenType != JsonToken.StartObject)
            {
                throw new InvalidOperationException("JsonReader is not positioned at a StartObject token.");
            }

            // Each pass reads one token that must be either the closing brace or a property name;
            // any other token at this level is rejected.
            while (true)
            {
                // Running out of input before the closing brace means the object was truncated, so
                // this is treated as an error rather than a normal end.
                if (!await reader.ReadAsync())
                {
                    throw new InvalidOperationException("Unable to read from JsonReader.");
                }

                switch (reader.TokenType)
                {
                    case JsonToken.EndObject:
                        return;
                    case JsonToken.PropertyName:
                        string? propertyName = reader.Value as string;
                        if (propertyName == null)
                        {
                            throw new InvalidOperationException("JsonReader failed to provide name for the current PropertyName token.");
                        }

                        // The handler receives the reader already moved onto the property's value,
                        // not on the name token.
                        if (!await reader.ReadAsync())
                        {
                            throw new InvalidOperationException("Unable to read next token after PropertyName.");
                        }

                        // The handler must consume the whole value, leaving the reader on its last
                        // token (for example, the closing bracket of a nested array), or the next
                        // read lands mid-value and the loop throws.
                        await propertyHandlerAsync(propertyName, reader);
                        break;

                    // Comments and other unsupported tokens never reach here, because the reader
                    // skips them before exposing a token.
                    default:
                        throw new InvalidOperationException($"Unexpected token: {reader.TokenType}");
                }
            }
        }

        /// <summary>
        /// Deserializes the current JSON value as a string.
        /// </summary>
        /// <param name="reader">The reader to deserialize from.</param>
        /// <returns>The deserialized string, or null if the current value is null.</returns>
        public static Task<string> DeserializeStringAsync(this IJsonReader reader)
        {
            return StringSerializer.Instance.DeserializeAsync(reader);
        }

        /// <summary>
        /// Deserializes the current JSON value as an RFC3339 date.
        /// </summary>
        /// <param name="reader">The reader to deserialize from.</param>
        /// <returns>The deserialized DateTimeOffset, or null if the current value is null.</returns>
        public static Task<DateTimeOffset?> DeserializeNullableDateTimeOffsetAsync(this IJsonReader reader)
        {
            return RFC3339DateTimeOffsetSerializer.Instance.DeserializeAsync(reader);
        }

        /// <summary>
        /// Deserializes the current JSON value as a nullable Int32.
        /// </summary>
        /// <param name="reader">The reader to deserialize from.</param>
        /// <returns>The deserialized Int32, or null if the current value is null.</returns>
        public static Task<int?> DeserializeNullableInt32Async(this IJsonReader reader)
        {
            return NullableInt32Serializer.Instance.DeserializeAsync(reader);
        }

        /// <summary>
        /// Deserializes the current JSON value as a nullable Int64.
        /// </summary>
        /// <param name="reader">The reader to deserialize from.</param>
        /// <returns>The deserialized Int64, or null if the current value is null.</returns>
        public static Task<long?> DeserializeNullableInt64Async(this IJsonReader reader)
        {
            return NullableInt64Serializer.Instance.DeserializeAsync(reader);
        }

        /// <summary>
        /// Deserializes the current JSON value as a nullable Double.
        /// </summary>
        /// <param name="reader">The reader to deserialize from.</param>
        /// <returns>The deserialized Double, or null if the current value is null.</returns>
        public static Task<double?> DeserializeNullableDoubleAsync(this IJsonReader reader)
        {
            return NullableDoubleSerializer.Instance.DeserializeAsync(reader);
        }

        /// <summary>
        /// Deserializes the current JSON value as an absolute Uri.
        /// </summary>
        /// <param name="reader">The reader to deserialize from.</param>
        /// <returns>The deserialized Uri, or null if the current value is null.</returns>
        public static Task<Uri> DeserializeAbsoluteUriAsync(this IJsonReader reader)
        {
            return AbsoluteUriSerializer.Instance.DeserializeAsync(reader);
        }

        /// <summary>
        /// Deserializes the current JSON value as a nullable Boolean.
        /// </summary>
        /// <param name="reader">The reader to deserialize from.</param>
        /// <returns>The deserialized Boolean, or null if the current value is null.</returns>
        public static Task<bool?> DeserializeNullableBooleanAsync(this IJsonReader reader)
        {
            return NullableBooleanSerializer.Instance.DeserializeAsync(reader);
        }
    }
}
