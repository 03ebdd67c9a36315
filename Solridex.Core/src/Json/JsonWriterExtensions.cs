using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Solridex.Core.Json;

namespace Solridex.Core.Json
{

    [Obsolete("IJsonSerializer is obsolete. Please consider migrating to Utf8JsonReader.")]
    public static class JsonWriterExtensions
    {
        /// <summary>
        /// The property name is always written. The serializer runs only for a non-null value; null
        /// becomes a JSON null.
        /// </summary>
        public static async Task WritePropertyAsync<T>(this IJsonWriter writer, string name, T? value, IJsonSerializer<T> serializer) where T : class
        {
            writer.WritePropertyName(name);

            if (value == null)
                writer.WriteNull();
            else
                await serializer.SerializeAsync(value, writer);
        }

        /// <summary>
        /// The overload for nullable structs. The serializer is called only when value has a value.
        /// </summary>
        public static async Task WritePropertyAsync<T>(this IJsonWriter writer, string name, T? value, IJsonSerializer<T?> serializer) where T : struct
        {
            writer.WritePropertyName(name);

            if (value == null)
                writer.WriteNull();
            else
                await serializer.SerializeAsync(value, writer);
        }

        /// <summary>
        /// Writes a property for an array of objects.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="writer"></param>
        /// <param name="name">The name of the property.</param>
        /// <param name="items">The collection of items.</param>
        /// <param name="itemSerializer">The serializer for each item in collection.</param>
        public static async Task WritePropertyAsync<T>(this IJsonWriter writer, string name, IReadOnlyCollection<T>? items, IJsonSerializer<T> itemSerializer)
        {
            // A null collection writes "name": null; any other collection writes a JSON array.
            await writer.WritePropertyAsync<IReadOnlyCollection<T>>(name, items, ReadOnlyCollectionSerializer.Create(itemSerializer));
        }
    }

}
