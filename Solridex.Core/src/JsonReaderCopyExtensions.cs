namespace Solridex.Core;

/// <summary>
/// Copies JSON from an <see cref="IJsonReader"/> to an <see cref="IJsonWriter"/> (used by
/// Solridex.Core.Http's JsonReaderContent).
/// </summary>
[Obsolete("IJsonReader is obsolete. Please consider migrating to Utf8JsonReader.")]
public static class JsonReaderCopyExtensions
{
    /// <summary>
    /// Writes the value the reader is on, with all its children, and leaves the reader on that
    /// value's last token. A fresh reader is first moved onto the document's first token.
    /// </summary>
    public static async Task CopyToAsync(this IJsonReader reader, IJsonWriter writer)
    {
        if (reader.TokenType == JsonToken.None && !await reader.ReadAsync())
            throw new InvalidOperationException("The JSON document is empty");

        var depth = 0;
        do
        {
            switch (reader.TokenType)
            {
                case JsonToken.StartObject: writer.WriteStartObject(); depth++; break;
                case JsonToken.EndObject: writer.WriteEndObject(); depth--; break;
                case JsonToken.StartArray: writer.WriteStartArray(); depth++; break;
                case JsonToken.EndArray: writer.WriteEndArray(); depth--; break;
                case JsonToken.PropertyName: writer.WritePropertyName((string)reader.Value); break;
                case JsonToken.Null: writer.WriteNull(); break;
                case JsonToken.String: writer.WriteString((string)reader.Value); break;
                case JsonToken.Boolean: writer.WriteBoolean((bool)reader.Value); break;
                case JsonToken.Number:
                    switch (reader.Value)
                    {
                        case int i: writer.WriteNumber(i); break;
                        case long l: writer.WriteNumber(l); break;
                        default: writer.WriteNumber(Convert.ToDouble(reader.Value, System.Globalization.CultureInfo.InvariantCulture)); break;
                    }
                    break;
            }
        }
        while (depth > 0 && await reader.ReadAsync());

        if (depth > 0)
            throw new InvalidOperationException("The JSON document ended early");
    }
}
