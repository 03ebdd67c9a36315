using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Solridex.Core.Http;

/// <summary>
/// Provides factory methods for creating <see cref="JsonContent{T}"/> 
/// instances.
/// </summary>
public static class JsonContent
{
    /// <summary>
    /// Creates a new <see cref="JsonContent{T}"/> instance.
    /// </summary>
    /// <typeparam name="T">The type of content.</typeparam>
    /// <param name="item">The item to serialize to JSON.</param>
    /// <param name="serializer">The serializer to use for serializing.</param>
    /// <param name="factory">A factory for creating JSON writers.</param>
    /// <returns>
    /// A new <see cref="JsonContent{T}"/> instance.
    /// </returns>
    public static JsonContent<T> Create<T>(
        T item,
        IJsonSerializer<T> serializer,
        Func<TextWriter, IJsonWriter> factory) =>
        new(item, serializer, factory);
}

/// <summary>
/// Encapsulates an <see cref="HttpContent"/> that can serialize to JSON.
/// </summary>
/// <typeparam name="T">The type of content.</typeparam>
/// <remarks>
/// Serialization of the content occurs asynchronously.
/// </remarks>
public class JsonContent<T> : HttpContent
{
    private readonly T content;
    private readonly Func<TextWriter, IJsonWriter> factory;
    private readonly IJsonSerializer<T> serializer;

    /// <summary>
    /// Initializes a new <see cref="JsonContent{T}"/> instance.
    /// </summary>
    /// <param name="item">The item to serialize to JSON.</param>
    /// <param name="serializer">The serializer to use for serializing.</param>
    /// <param name="factory">A factory for creating JSON writers.</param>
    public JsonContent(
        T item,
        IJsonSerializer<T> serializer,
        Func<TextWriter, IJsonWriter> factory)
    {
        this.content = item;
        this.serializer = serializer;
        this.factory = factory;
        // Content-Type is fixed here and may be replaced through Headers before the request is
        // sent.
        this.Headers.ContentType = new MediaTypeHeaderValue("application/json");
    }

    /// <inheritdoc />
    protected override async Task SerializeToStreamAsync(Stream stream,
                                                         TransportContext? context)
    {
        // The final true leaves the request stream open after the writer is disposed, because
        // HttpClient owns that stream and may still need it; 1024 is the writer's buffer size in
        // characters.
        using var writer = new StreamWriter(stream, TextEncodings.UTF8,
                                            1024, true);
        // A new JSON writer is built per call, so the content can be serialized more than once,
        // for example on a retry or redirect, as long as the item is still valid.
        var jsonWriter = this.factory.Invoke(writer);
        // Disposing the StreamWriter on return flushes whatever the JSON writer left buffered, so
        // serialization must finish before the method exits.
        await this.serializer.SerializeAsync(this.content, jsonWriter);
    }

    /// <inheritdoc />
    protected override bool TryComputeLength(out long length)
    {
        // The length is unknown until the item is written, so the body is sent without a
        // precomputed Content-Length.
        length = -1L;
        return false;
    }
}
/// <summary>
/// Encapsulates an <see cref="HttpContent"/> that can serialize to JSON.
/// </summary>
/// <remarks>
/// Serialization of the content occurs asynchronously.
/// </remarks>
public class JsonReaderContent : HttpContent
{
    private IJsonReader jsonReader;
    private Func<TextWriter, IJsonWriter> factory;
    public JsonReaderContent(IJsonReader jsonReader,
                             Func<TextWriter, IJsonWriter> factory)
    {
        this.jsonReader = jsonReader;
        this.factory = factory;
    }

    /// <inheritdoc />
    protected override async Task SerializeToStreamAsync(Stream stream,
                                                         TransportContext?
                                                             context)
    {
        // The stream stays open for the same reason as in JsonContent<T>: the request pipeline
        // owns it.
        using var writer = new StreamWriter(stream, TextEncodings.UTF8,
                                            1024, true);
        var jsonWriter = this.factory.Invoke(writer);
        // The reader is consumed as it is copied, so this content can only be serialized once
        // unless the reader can be read again.
        await this.jsonReader.CopyToAsync(jsonWriter);
    }

    /// <inheritdoc />
    protected override bool TryComputeLength(out long length)
    {
        length = -1L;
        return false;
    }
}
