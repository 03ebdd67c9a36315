using System;
using System.Threading.Tasks;

namespace Solridex.Core.Json.Serializers
{
    /// <summary>
    /// Provides serialization for nullable Double values to JSON.
    /// </summary>
    /// <remarks>
    /// The reason this serializer is needed is to handle the case of null, for which Read
    /// must return null and the underlying reader must advance to the next token.
    /// </remarks>
    public class NullableDoubleSerializer : IJsonSerializer<double?>
    {
        /// <summary>
        /// An instance of NullableDoubleSerializer that can be shared.
        /// </summary>
        public static IJsonSerializer<double?> Instance = new NullableDoubleSerializer();

        private NullableDoubleSerializer()
        {
        }

        async Task<double?> IJsonSerializer<double?>.DeserializeAsync(IJsonReader reader)
        {
            switch (reader.TokenType)
            {
                case JsonToken.Null:
                    return null;

                case JsonToken.Number:
                    object? numberValue = reader.Value;
                    // Integers arrive as long or int and floats as double or decimal depending on
                    // the reader, so every numeric type is widened here.
                    switch (numberValue)
                    {
                        case double doubleValue:
                            return doubleValue;
                        case float floatValue:
                            return (double)floatValue;
                        case decimal decimalValue:
                            // Converting from decimal can lose precision beyond about 15 to 17
                            // significant digits.
                            return Convert.ToDouble(decimalValue);
                        case long longValue:
                            return (double)longValue;
                        case int intValue:
                            return (double)intValue;
                    }

                    throw new System.InvalidOperationException($"Unexpected type for Number token: " + numberValue.GetType().Name);
            }

            throw new System.InvalidOperationException($"Unexpected token for deserialization: {reader.TokenType}");
        }

        Task IJsonSerializer<double?>.SerializeAsync(double? element, IJsonWriter writer)
        {
            if (element != null)
            {
                writer.WriteNumber(element.Value);
            }
            else
            {
                writer.WriteNull();
            }

            return Task.CompletedTask;
        }
    }
}
