using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solridex.Core.Json
{
    /// <summary>
    /// Extension methods for instances of <see cref="IJsonWriter"/>.
    /// </summary>
    public static class JsonWriterExtensions
    {
        /// <summary>
        /// Writes a Property with value serialized using a provided serializer.
        /// </summary>
        /// <typeparam name="T">The type of value being written.</typeparam>
        /// <param name="writer">The writer to write to.</param>
        /// <param name="name">The name of the property.</param>
        /// <param name="value">The value to serialize and write.</param>
        /// <param name="serializer">The serializer to use.</param>
        /// <returns>A task that completes when the property has been written.</returns>
        public static async Task WritePropertyAsync<T>(this IJsonWriter writer, string name, T? value, IJsonSerializer<T> serializer) where T : class
        {
            // The name is always written first, so the property appears with an explicit null when
            // the value is absent rather than being omitted.
            writer.WritePropertyName(name);

            // Null is handled here so item serializers never receive a null reference for class
            // types.
            if (value == null)
            {
                writer.WriteNull();
            }
            else
            {
                await serializer.SerializeAsync(value, writer);
            }
        }

        /// <summary>
        /// Writes a Property with nullable value serialized using a provided serializer.
        /// </summary>
        /// <typeparam name="T">The type of value being written.</typeparam>
        /// <param name="writer">The writer to write to.</param>
        /// <param name="name">The name of the property.</param>
        /// <param name="value">The value to serialize and write.</param>
        /// <param name="serializer">The serializer to use.</param>
        /// <returns>A task that completes when the property has been written.</returns>
        public static async Task WritePropertyAsync<T>(this IJsonWriter writer, string name, T? value, IJsonSerializer<T?> serializer) where T : struct
        {
            writer.WritePropertyName(name);

            // The struct overload exists because a nullable value type cannot satisfy the class
            // constraint; the check is on HasValue.
            if (value == null)
            {
                writer.WriteNull();
            }
            else
            {
                await serializer.SerializeAsync(value, writer);
            }
        }

        /// <summary>
        /// Writes out a Property with a nullable IReadOnlyCollection value.
        /// </summary>
        /// <typeparam name="T">The item type for the collection.</typeparam>
        /// <param name="writer">The writer to write to.</param>
        /// <param name="name">The name of the property.</param>
        /// <param name="items">A collection of items to serialize and write.</param>
        /// <param name="itemSerializer">The serializer to use for items.</param>
        /// <returns>A task that completes when the property has been written.</returns>
        public static Task WritePropertyAsync<T>(this IJsonWriter writer, string name, IReadOnlyCollection<T>? items, IJsonSerializer<T> itemSerializer)
        {
            // A null collection reaches the class overload above and is written as null, never as
            // an empty array.
            return writer.WritePropertyAsync(name, items, ReadOnlyCollectionSerializer.Create(itemSerializer));
        }
    }
}
