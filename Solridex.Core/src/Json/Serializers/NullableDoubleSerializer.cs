/*
 * Shared serializer for nullable doubles. It accepts any boxed numeric type the reader may
 * produce, widens it to double, and writes null for a missing value.
 */
using System;
using System.Threading.Tasks;

namespace Solridex.Core.Json.Serializers
{

public class NullableDoubleSerializer : IJsonSerializer<double?>
{
    public static IJsonSerializer<double?> Instance = new NullableDoubleSerializer();

    private NullableDoubleSerializer()
    { }

    async Task<double?> IJsonSerializer<double?>.DeserializeAsync(IJsonReader reader)
    {
        switch (reader.TokenType)
        {
            case JsonToken.Null:
                return null;

            case JsonToken.Number:
                switch (reader.Value)
                {
                    case double doubleValue:
                        return doubleValue;
                    case float floatValue:
                        return floatValue;
                    case decimal decimalValue:
                        return Convert.ToDouble(decimalValue);
                    case long longValue:
                        return longValue;
                    case int intValue:
                        return intValue;
                    default:
                        throw new InvalidOperationException("Unexpected type for Number token: " + reader.Value.GetType().Name);
                }

            default:
                throw new InvalidOperationException($"Unexpected token for deserialization: {reader.TokenType}");
        }
    }

    async Task IJsonSerializer<double?>.SerializeAsync(double? element, IJsonWriter writer)
    {
        // Writes the value as a JSON number; null becomes JSON null.
        if (element.HasValue)
            writer.WriteNumber(element.Value);
        else
            writer.WriteNull();
        await Task.CompletedTask;
    }
}

}
