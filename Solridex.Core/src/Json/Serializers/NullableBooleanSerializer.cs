/*
 * Shared serializer for nullable booleans. It reads JSON true and false, treats integral numbers
 * as booleans, and writes through IJsonWriter.WriteBoolean, which emits null for a missing value.
 */
using System;
using System.Threading.Tasks;

namespace Solridex.Core.Json.Serializers
{

    public class NullableBooleanSerializer : IJsonSerializer<bool?>
    {
        public static IJsonSerializer<bool?> Instance = new NullableBooleanSerializer();

        private NullableBooleanSerializer()
        { }

        async Task<bool?> IJsonSerializer<bool?>.DeserializeAsync(IJsonReader reader)
        {
            switch (reader.TokenType)
            {
                case JsonToken.Null:
                    return null;

                case JsonToken.Number:
                    // Integral numbers follow the C convention: 0 is false, and any other whole
                    // number, such as 2 or -1, is true. A fractional number boxed as double is
                    // rejected.
                    switch (reader.Value)
                    {
                        case long longValue:
                            return longValue != 0;

                        case int intValue:
                            return intValue != 0;

                        default:
                            throw new InvalidOperationException("Unexpected type for Integer token: " + reader.Value.GetType().Name);
                    }

                case JsonToken.Boolean:
                    // The Boolean token alone does not say true or false, so the boxed value from
                    // the reader decides.
                    var value = reader.Value;
                    if (value is bool actualValue)
                        return actualValue;
                    throw new InvalidOperationException($"Unexpected value for Boolean token: {value}");

                default:
                    throw new InvalidOperationException($"Unexpected token for deserialization: {reader.TokenType}");
            }
        }

        async Task IJsonSerializer<bool?>.SerializeAsync(bool? element, IJsonWriter writer)
        {
            writer.WriteBoolean(element);
            await Task.CompletedTask;
        }
    }

}
