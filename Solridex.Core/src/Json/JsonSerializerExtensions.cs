using System;
using System.IO;
using System.Threading.Tasks;
using Solridex.Core;

namespace Solridex.Core.Json
{

    [Obsolete("IJsonSerializer is obsolete. Please consider migrating to Utf8JsonReader.")]
    public static class JsonSerializerExtensions
    {
        /// <summary>
        /// Serializes data object to JSON document string.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="serializer"></param>
        /// <param name="data">The data object.</param>
        /// <returns>JSON string of the document.</returns>
        public static async Task<string> SerializeDocumentStringAsync<T>(this IJsonSerializer<T> serializer, T data)
        {
            // The bytes are copied only after BridgingJsonWriter is disposed. Disposing flushes
            // its buffer, so copying earlier could give partial JSON.
            byte[] bytes;
            await using (var stringWriter = new MemoryStream())
            {
                using (var jsonWriter = new BridgingJsonWriter(stringWriter))
                    await serializer.SerializeAsync(data, jsonWriter);
                bytes = stringWriter.ToArray();
            }
            var result = System.Text.Encoding.UTF8.GetString(bytes);
            return result;
        }

        /// <summary>
        /// Deserializes JSON document string to data object.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="serializer"></param>
        /// <param name="json">The JSON string.</param>
        /// <returns>Data object.</returns>
        public static async Task<T?> DeserializeDocumentStringAsync<T>(this IJsonSerializer<T> serializer, string json)
        {
            // BridgingJsonReader copies the whole string into bytes when it is constructed, so
            // disposing the StringReader later does not affect reading.
            using var stringReader = new StringReader(json);
            var jsonReader = new BridgingJsonReader(stringReader);
            var result = await serializer.DeserializeDocumentAsync(jsonReader);
            return result;
        }
    }

}
