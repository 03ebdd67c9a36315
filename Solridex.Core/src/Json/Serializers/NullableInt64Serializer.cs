/*
 * Reads and writes long? values through IJsonReader and IJsonWriter, working on the reader's
 * current token. JSON null gives null, numbers must arrive as long or int, and Booleans become 1
 * or 0.
 */
namespace Solridex.Core.Json.Serializers;

/// <summary>
/// JSON serializer implementation for handling <c>long?</c> values.
/// </summary>
public class NullableInt64Serializer : IJsonSerializer<long?>
{
    public static IJsonSerializer<long?> Instance = new NullableInt64Serializer();

    private NullableInt64Serializer()
    {
    }

    async Task<long?> IJsonSerializer<long?>.DeserializeAsync(IJsonReader reader)
    {
        // An int widens to long without loss, so no overflow check is needed; other value types
        // throw. A null Boolean result gives 0, and tokens other than Null, Number and Boolean,
        // such as String, throw InvalidOperationException.
        var value = reader.TokenType switch
        {
            JsonToken.Null => (long?)null,
            JsonToken.Number => reader.Value switch
            {
                long i => i,
                int i => i,
                var unhandled => throw new InvalidOperationException("Unexpected type for Integer token: " + unhandled.GetType().Name),
            },
            JsonToken.Boolean => (await NullableBooleanSerializer.Instance.DeserializeAsync(reader)).GetValueOrDefault() ? 1 : 0,
            var unhandled => throw new InvalidOperationException($"Unexpected token for deserialization: {unhandled}"),
        };
        return value;
    }

    Task IJsonSerializer<long?>.SerializeAsync(long? element, IJsonWriter writer)
    {
        if (element.HasValue)
        {
            // The cast selects the long? overload of WriteNumber.
            writer.WriteNumber((long?)element.Value);
        }
        else
        {
            writer.WriteNull();
        }
        return Task.CompletedTask;
    }
}
