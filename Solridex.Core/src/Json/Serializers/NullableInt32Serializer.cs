/*
 * Reads and writes int? values through IJsonReader and IJsonWriter, working on the reader's
 * current token. JSON null gives null, numbers must arrive as int or long, and Booleans become 1
 * or 0.
 */
namespace Solridex.Core.Json.Serializers;

/// <summary>
/// JSON serializer implementation for handling <c>int?</c> values.
/// </summary>
public class NullableInt32Serializer : IJsonSerializer<int?>
{
    public static IJsonSerializer<int?> Instance = new NullableInt32Serializer();

    private NullableInt32Serializer()
    {
    }

    async Task<int?> IJsonSerializer<int?>.DeserializeAsync(IJsonReader reader)
    {
        // A long is narrowed with checked, so 3000000000 throws OverflowException instead of
        // wrapping; any other value type, such as double, throws InvalidOperationException. A null
        // Boolean result counts as false and gives 0.
        var value = reader.TokenType switch
        {
            JsonToken.Null => (int?)null,
            JsonToken.Number => reader.Value switch
            {
                int i => i,
                long i => checked((int) i),
                var unhandled => throw new InvalidOperationException("Unexpected type for Integer token: " + unhandled.GetType().Name),
            },
            JsonToken.Boolean => (await NullableBooleanSerializer.Instance.DeserializeAsync(reader)).GetValueOrDefault() ? 1 : 0,
            var unhandled => throw new InvalidOperationException($"Unexpected token for deserialization: {unhandled}"),
        };
        return value;
    }

    Task IJsonSerializer<int?>.SerializeAsync(int? element, IJsonWriter writer)
    {
        if (element.HasValue)
        {
            // The cast selects the int? overload of WriteNumber.
            writer.WriteNumber((int?)element.Value);
        }
        else
        {
            writer.WriteNull();
        }
        return Task.CompletedTask;
    }
}
