using System.Globalization;

namespace Solridex.Core.Json.Serializers;

/// <summary>
/// JSON serializer implementation for handling strings.
/// </summary>
public class StringSerializer : IJsonSerializer<string>
{
    public static IJsonSerializer<string> Instance = new StringSerializer();

    private StringSerializer()
    {
    }

    async Task<string> IJsonSerializer<string>.DeserializeAsync(IJsonReader reader)
    {
        // Numbers are formatted with the invariant culture, so 3 comes back as "3". Integers keep
        // all their digits; other numbers are read as double.
        var value = reader.TokenType switch
        {
            JsonToken.Null => null,
            JsonToken.String => reader.Value as string,
            JsonToken.Number => reader.Value is long or int ? Convert.ToString(reader.Value, CultureInfo.InvariantCulture) : Convert.ToString(await NullableDoubleSerializer.Instance.DeserializeAsync(reader), CultureInfo.InvariantCulture),
            JsonToken.Boolean => (await NullableBooleanSerializer.Instance.DeserializeAsync(reader)).GetValueOrDefault() ? "true" : "false",
            var unhandled => throw new InvalidOperationException($"Unexpected token for deserialization: {unhandled}"),
        };
        return value;
    }

    Task IJsonSerializer<string>.SerializeAsync(string element, IJsonWriter writer)
    {
        writer.WriteString(element);
        return Task.CompletedTask;
    }
}
