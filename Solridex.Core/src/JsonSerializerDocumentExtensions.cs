namespace Solridex.Core;

/// <summary>
/// Reads a whole JSON document with an <see cref="IJsonSerializer{TObject}"/>.
/// </summary>
[Obsolete("IJsonSerializer is obsolete. Please consider migrating to Utf8JsonReader.")]
public static class JsonSerializerDocumentExtensions
{
    /// <summary>
    /// Moves a fresh reader onto the document's first token and deserializes the document from it.
    /// </summary>
    public static async Task<T> DeserializeDocumentAsync<T>(this IJsonSerializer<T> serializer, IJsonReader reader)
    {
        if (!await reader.ReadAsync())
            throw new InvalidOperationException("The JSON document is empty");
        return await serializer.DeserializeAsync(reader);
    }
}
