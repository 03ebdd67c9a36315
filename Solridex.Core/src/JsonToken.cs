namespace Solridex.Core;

/// <summary>
/// Enumeration defining available JSON token types.
/// </summary>
[Obsolete("Migrate to System.Text.Json.JsonTokenType")]
public enum JsonToken
{
    /// <summary>
    /// Not set to a value.
    /// </summary>
    None = 0,

    /// <summary>
    /// An object start.
    /// </summary>
    StartObject = 1,

    /// <summary>
    /// An object end.
    /// </summary>
    EndObject = 2,

    /// <summary>
    /// An array start.
    /// </summary>
    StartArray = 3,

    /// <summary>
    /// An array end.
    /// </summary>
    EndArray = 4,

    /// <summary>
    /// A property name.
    /// </summary>
    PropertyName = 5,

    /// <summary>
    /// A null token.
    /// </summary>
    Null = 6,

    /// <summary>
    /// A number token.
    /// </summary>
    Number = 7,

    /// <summary>
    /// A string token;
    /// </summary>
    String = 8,

    /// <summary>
    /// A Boolean token.
    /// </summary>
    Boolean = 9,
}
