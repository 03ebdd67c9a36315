/*
 * Forwards IJsonWriter calls directly to a Utf8JsonWriter over the given stream, and the nullable
 * overloads turn a missing value into JSON null. The Utf8JsonWriter buffers its output, so the
 * stream may not hold everything until Dispose, which flushes before releasing the writer. Callers
 * such as SerializeJsonAsync dispose it before reading the stream.
 */
using System;
using System.IO;
using System.Text.Json;

namespace Solridex.Core.Json
{


public class BridgingJsonWriter : IJsonWriter, IDisposable
{
    private Utf8JsonWriter jsonWriter;

    public BridgingJsonWriter(Stream stream)
    {
        // Default writer options are used, so output is compact. The writer throws
        // InvalidOperationException when a call would produce invalid JSON, such as a value
        // without a property name inside an object.
        jsonWriter = new Utf8JsonWriter(stream);
    }

    public void Dispose()
    {
        jsonWriter.Dispose();
    }

    public void WriteBoolean(bool? value)
    {
        if (value == null)
        {
            jsonWriter.WriteNullValue();
            return;
        }

        var actualValue = value.GetValueOrDefault();
        jsonWriter.WriteBooleanValue(actualValue);
    }

    public void WriteEndArray()
    {
        jsonWriter.WriteEndArray();
    }

    public void WriteEndObject()
    {
        jsonWriter.WriteEndObject();
    }

    public void WriteNull()
    {
        jsonWriter.WriteNullValue();
    }

    public void WriteNumber(int? value)
    {
        if (value == null)
        {
            jsonWriter.WriteNullValue();
            return;
        }

        var actualValue = value.GetValueOrDefault();
        jsonWriter.WriteNumberValue(actualValue);
    }

    public void WriteNumber(long? value)
    {
        if (value == null)
        {
            jsonWriter.WriteNullValue();
            return;
        }

        var actualValue = value.GetValueOrDefault();
        jsonWriter.WriteNumberValue(actualValue);
    }

    public void WriteNumber(double? value)
    {
        if (value == null)
        {
            jsonWriter.WriteNullValue();
            return;
        }

        var actualValue = value.GetValueOrDefault();
        jsonWriter.WriteNumberValue(actualValue);
    }

    public void WritePropertyName(string name)
    {
        // The name must be followed by exactly one value call before the next name or the end of
        // the object.
        jsonWriter.WritePropertyName(name);
    }

    public void WriteStartArray()
    {
        jsonWriter.WriteStartArray();
    }

    public void WriteStartObject()
    {
        jsonWriter.WriteStartObject();
    }

    public void WriteString(string? value)
    {
        if (value != null)
            jsonWriter.WriteStringValue(value);
        else
            jsonWriter.WriteNullValue();
    }
}

}
