using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace Solridex.Core.Http.Extensions;

/// <summary>
/// Provides convenient extension methods for <see cref="HttpResponseMessage"/>
/// instances.
/// </summary>
public static class HttpResponseMessageExtensions
{
    /// <summary>
    /// Deserializes the JSON content of the HTTP response into
    /// <typeparamref name="T"/> asynchronously.
    /// </summary>
    /// <typeparam name="T">The type of object.</typeparam>
    /// <param name="response">The HTTP response message.</param>
    /// <param name="serializer">The serializer to use.</param>
    /// <param name="factory">
    /// The factory instance for creating JSON readers for a TextReader.
    /// </param>
    /// <returns>
    /// A <see cref="Task{TResult}"/> indicating when the operation has
    /// completed and the promised object is available.
    /// </returns>
    public static async Task<T> DeserializeJsonContentAsync<T>(
        this HttpResponseMessage response,
        IJsonSerializer<T> serializer,
        Func<TextReader, IJsonReader> factory)
    {
        // The response stream is disposed when this method returns, so the serializer must read
        // the whole document before it completes.
        using var stream = await response.Content.ReadAsStreamAsync();
        // With no encoding given, the StreamReader decodes as UTF-8 unless a byte-order mark says
        // otherwise; the response's charset header is not used.
        using var reader = new StreamReader(stream);
        var jsonReader = factory.Invoke(reader);
        // The JSON reader is not disposed here, and the reader and stream it reads from stay open
        // only until this call finishes.
        return await serializer.DeserializeDocumentAsync(jsonReader);
    }
}
