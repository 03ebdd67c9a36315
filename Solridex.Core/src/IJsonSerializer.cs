namespace Solridex.Core;

/// <summary>
/// Base interface for custom JSON serialization and deserialization between <typeparamref name="TObject"/> and JSON.
/// </summary>
/// <typeparam name="TObject">The type of object this <see cref="IJsonSerializer{TObject}" /> can convert to and from JSON.</typeparam>
[Obsolete("Migrate to System.Text.Json.Utf8JsonReader/Writer")]
public interface IJsonSerializer<TObject>
{
    /// <summary>
    /// Deserializes an object of type <typeparamref name="TObject" /> from the input JSON <paramref name="reader" />.
    /// </summary>
    /// <param name="reader">The <see cref="IJsonReader" /> to use for deserialization.</param>
    /// <returns>The deserialized <typeparamref name="TObject"/>.</returns>
    Task<TObject> DeserializeAsync(IJsonReader reader);

    /// <summary>
    /// Serializes the given <typeparamref name="TObject" /> <paramref name="value" /> into the output JSON
    /// <paramref name="writer" />.
    /// </summary>
    /// <param name="value">The <typeparamref name="TObject" /> to serialize.</param>
    /// <param name="writer">The <see cref="IJsonWriter" /> to use for serialization.</param>
    /// <returns>An awaitable task.</returns>
    Task SerializeAsync(TObject value, IJsonWriter writer);
}
