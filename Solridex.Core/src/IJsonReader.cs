namespace Solridex.Core;

/// <summary>
/// JSON Reader type that encompasses a subset of System.Text.Json.Utf8JsonReader functionality that can be easily
/// implemented for simple implementation and usability.
/// </summary>
[Obsolete("Migrate to System.Text.Json.Utf8JsonReader")]
public interface IJsonReader
{
    /// <summary>
    /// Skips the children of the current JSON token.
    /// </summary>
    Task SkipAsync();

    /// <summary>
    /// Reads the next JSON token as value.
    /// </summary>
    Task<bool> ReadAsync();

    /// <summary>
    /// Gets the value.
    /// </summary>
    object Value { get; }

    /// <summary>
    /// Gets the type of the token.
    /// </summary>
    JsonToken TokenType { get; }
}
