/*
 * Adapts System.Text.Json's Utf8JsonReader to the IJsonReader interface. Utf8JsonReader is a ref
 * struct and cannot be kept in a field, so the class keeps only the whole UTF-8 buffer, the reader
 * state and a running byte offset. Each call to TokenType, ReadAsync or SkipAsync builds a fresh
 * Utf8JsonReader over the unread rest of the buffer. ReadAsync and SkipAsync then save the new
 * state and offset. Value is set only by ReadAsync, so it reflects the last token read, not one
 * reached by SkipAsync.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Solridex.Core.Json
{


public class BridgingJsonReader : IJsonReader
{
    private readonly byte[] bytes;
    /// <summary>
    /// The state and offset mean something only once hasState is set. bytesConsumed is absolute: it
    /// is the sum of the slice-relative BytesConsumed of each short-lived reader.
    /// </summary>
    private JsonReaderState currentState;
    private bool hasState;
    private long bytesConsumed;

    public BridgingJsonReader(byte[] bytes)
    {
        this.bytes = bytes;
    }

    public BridgingJsonReader(TextReader textReader)
    {
        // Read the entire content as bytes
        var content = textReader.ReadToEnd();
        // The whole text is read up front so it can later be sliced by byte offset.
        bytes = System.Text.Encoding.UTF8.GetBytes(content);
    }

    public object? Value { get; private set; }

    /// <summary>
    /// Maps the current token to a boxed CLR value. Numbers take the narrowest type that fits, so
    /// 42 becomes int, 3000000000 becomes long and 1.5 becomes double.
    /// </summary>
    static object? GetObjectValueFromReader(Utf8JsonReader reader)
    {
        return reader.TokenType switch
        {
            JsonTokenType.None or JsonTokenType.StartObject or JsonTokenType.EndObject
                or JsonTokenType.StartArray or JsonTokenType.EndArray => null,

            JsonTokenType.PropertyName or JsonTokenType.String => reader.GetString(),
            JsonTokenType.True => true,
            JsonTokenType.False => false,
            JsonTokenType.Null => null,

            JsonTokenType.Number => reader.TryGetInt32(out int intValue) ? (object)intValue :
                                  reader.TryGetInt64(out long longValue) ? (object)longValue :
                                  reader.TryGetDouble(out double doubleValue) ? (object)doubleValue :
                                  reader.TryGetDecimal(out decimal decimalValue) ? (object)decimalValue :
                                  throw new InvalidOperationException("Cannot access numeric Value for token type: " + reader.TokenType),
            
            _ => throw new InvalidOperationException("Unsupported access to Value for token type: " + reader.TokenType),
        };
    }

    Utf8JsonReader GetUtf8JsonReader()
    {
        if (!hasState)
        {
            // First read: initialize normally
            var options = new JsonReaderOptions
            {
                AllowTrailingCommas = true,
                CommentHandling = JsonCommentHandling.Skip
            };

            return new Utf8JsonReader(bytes, options);
        }
        else
        {
            // Subsequent reads: use saved state and slice bytes
            var slicedBytes = bytes.AsSpan((int)bytesConsumed);

            return new Utf8JsonReader(slicedBytes, isFinalBlock: true, state: currentState);
        }
    }

    public JsonToken TokenType
    {
        get
        {
            // Before any read this reports None. After a read it reports the token restored from
            // the saved state, without moving.
            var utf8Reader = GetUtf8JsonReader();
            
            return utf8Reader.TokenType switch
            {
                JsonTokenType.None => JsonToken.None,
                JsonTokenType.StartObject => JsonToken.StartObject,
                JsonTokenType.EndObject => JsonToken.EndObject,
                JsonTokenType.StartArray => JsonToken.StartArray,
                JsonTokenType.EndArray => JsonToken.EndArray,
                JsonTokenType.PropertyName => JsonToken.PropertyName,
                JsonTokenType.Comment => JsonToken.None, // Comments are skipped in bridging
                JsonTokenType.String => JsonToken.String,
                JsonTokenType.Number => JsonToken.Number,
                JsonTokenType.True or JsonTokenType.False => JsonToken.Boolean,
                JsonTokenType.Null => JsonToken.Null,
                _ => throw new SwitchExpressionException(utf8Reader.TokenType)
            };
        }
    }

    public Task<bool> ReadAsync()
    {
        var utf8Reader = GetUtf8JsonReader();
        
        // Reads one token; false means the end of the data was reached.
        var result = utf8Reader.Read();
        Value = GetObjectValueFromReader(utf8Reader);
        
        currentState = utf8Reader.CurrentState;
        hasState = true;
        // Adding the slice-relative count keeps the offset absolute for the next slice.
        bytesConsumed += utf8Reader.BytesConsumed;
        
        return Task.FromResult(result);
    }

    public Task SkipAsync()
    {
        var utf8Reader = GetUtf8JsonReader();

        // Skip moves past the whole value or container of the current token, for example to the
        // matching EndObject. Value is left as it was.
        utf8Reader.Skip();

        currentState = utf8Reader.CurrentState;
        hasState = true;
        bytesConsumed += utf8Reader.BytesConsumed;

        return Task.CompletedTask;
    }
}

}
