using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Solridex.Core.Json
{
    /// <summary>
    /// Extension methods for instances of <see cref="IJsonSerializer{T}"/>.
    /// </summary>
    public static class JsonSerializerExtensions
    {
        /// <summary>
        /// Serializes an instance of T to create an entire JSON document.
        /// </summary>
        /// <typeparam name="T">The type to serialize from.</typeparam>
        /// <param name="serializer">The serializer to use.</param>
        /// <param name="data">The data to serialize.</param>
        /// <returns>A JSON document, as a string.</returns>
        public static async Task<string> SerializeDocumentStringAsync<T>(this IJsonSerializer<T> serializer, T data)
        {
            // The writer is never flushed or disposed here, so the result relies on the inner
            // writer pushing text straight into the builder.
            StringBuilder sb = new StringBuilder();
            using StringWriter stringWriter = new StringWriter(sb);
            NewtonsoftJsonWriter jsonWriter = new NewtonsoftJsonWriter(stringWriter);
            await serializer.SerializeAsync(data, jsonWriter);

            // The builder is read while the string writer is still open, which works because the
            // builder holds the text.
            return sb.ToString();
        }

        /// <summary>
        /// Deserializes an instance of T from a JSON document string.
        /// </summary>
        /// <typeparam name="T">The type to deserialize into.</typeparam>
        /// <param name="serializer">The seriailizer to use.</param>
        /// <param name="json">The JSON string to parse from.</param>
        /// <returns>The deserialized data.</returns>
        public static async Task<T> DeserializeDocumentStringAsync<T>(this IJsonSerializer<T> serializer, string json)
        {
            using StringReader stringReader = new StringReader(json);
            NewtonsoftJsonReader jsonReader = new NewtonsoftJsonReader(stringReader);
            // The whole read must finish before the string reader is disposed at the end of this
            // method, so the await must stay inside the using scope.
            return await serializer.DeserializeDocumentAsync(jsonReader);
        }
    }
}
