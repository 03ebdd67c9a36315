/*
 * Serializes a model to JSON in memory, then writes the resulting text to a TextWriter.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Solridex.Core.Json
{

public static class TextWriterExtensions
{
    [Obsolete("IJsonSerializer is obsolete. Please consider migrating to Utf8JsonReader.")]
    public static async Task SerializeJsonAsync<T>(this TextWriter writer, T model, IJsonSerializer<T> serializer)
    {
        byte[] bytes;
        await using (var memoryStream = new MemoryStream())
        {
            // The JSON writer is disposed before ToArray so its buffered output is flushed into
            // the stream first.
            using (var jsonWriter = new BridgingJsonWriter(memoryStream))
                await serializer.SerializeAsync(model, jsonWriter);
            bytes = memoryStream.ToArray();
        }
        var json = System.Text.Encoding.UTF8.GetString(bytes);
        writer.Write(json);
    }
}

}
