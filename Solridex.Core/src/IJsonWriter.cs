namespace Solridex.Core;

/// <summary>
/// JSON Writer type that encompasses a subset of System.Text.Json.Utf8JsonWriter functionality that can be easily
/// implemented for simple implementation and usability.
/// </summary>
[Obsolete("Migrate to System.Text.Json.Utf8JsonWriter")]
public interface IJsonWriter
{
    /// <summary>
    /// Writes an object start "{".
    /// </summary>
    void WriteStartObject();

    /// <summary>
    /// Writes an object end "}".
    /// </summary>
    void WriteEndObject();

    /// <summary>
    /// Writes an array start "[".
    /// </summary>
    void WriteStartArray();

    /// <summary>
    /// Writes an array end "]"
    /// </summary>
    void WriteEndArray();

    /// <summary>
    /// Writes a property name ("propertyname": value).
    /// </summary>
    /// <param name="name">The name of the property to write.</param>
    void WritePropertyName(string name);

    /// <summary>
    /// Writes a null value.
    /// </summary>
    void WriteNull();

    /// <summary>
    /// Writes an integer value.
    /// </summary>
    /// <param name="value">The value to write.</param>
    void WriteNumber(int? value);

    /// <summary>
    /// Writes a long value.
    /// </summary>
    /// <param name="value">The value to write.</param>
    void WriteNumber(long? value);

    /// <summary>
    /// Writes a double value.
    /// </summary>
    /// <param name="value">The value to write.</param>
    void WriteNumber(double? value);

    /// <summary>
    /// Writes a Boolean value.
    /// </summary>
    /// <param name="value">The value to write.</param>
    void WriteBoolean(bool? value);

    /// <summary>
    /// Writes a String value.
    /// </summary>
    /// <param name="value">The value to write.</param>
    void WriteString(string value);
}
