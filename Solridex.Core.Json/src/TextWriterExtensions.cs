using System.IO;
using System.Threading.Tasks;

namespace Solridex.Core.Json
{
    /// <summary>
    /// Extension methods for simplifying Writing of objects to a TextWriter.
    /// </summary>
    public static class TextWriterExtensions
    {
        /// <summary>
        /// Serializes an object model to JSON and writes the result to the TextWriter.
        /// </summary>
        /// <typeparam name="T">The type of model to serialize.</typeparam>
        /// <param name="writer">The TextWriter to write to.</param>
        /// <param name="model">The model to serialize.</param>
        /// <param name="serializer">The serializer to use.</param>
        /// <returns>A task that completes when the JSON has been written.</returns>
        public static async Task SerializeJsonAsync<T>(this TextWriter writer, T model, IJsonSerializer<T> serializer)
        {
            // The JSON writer is neither flushed nor disposed, so any buffering in the supplied
            // TextWriter is left to the caller to flush.
            NewtonsoftJsonWriter jsonWriter = new NewtonsoftJsonWriter(writer);
            await serializer.SerializeAsync(model, jsonWriter);
        }
    }
}
