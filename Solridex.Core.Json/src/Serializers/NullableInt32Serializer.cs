using System.Threading.Tasks;

namespace Solridex.Core.Json.Serializers
{
    /// <summary>
    /// Provides serialization for nullable Int32 values to JSON.
    /// </summary>
    /// <remarks>
    /// The reason this serializer is needed is to handle the case of null, for which Read
    /// must return null and the underlying reader must advance to the next token.
    /// </remarks>
    public class NullableInt32Serializer : IJsonSerializer<int?>
    {
        /// <summary>
        /// An instance of NullableInt32Serializer that can be shared.
        /// </summary>
        public static IJsonSerializer<int?> Instance = new NullableInt32Serializer();

        private NullableInt32Serializer()
        {
        }

        async Task<int?> IJsonSerializer<int?>.DeserializeAsync(IJsonReader reader)
        {
            switch (reader.TokenType)
            {
                case JsonToken.Null:
                    return null;

                case JsonToken.Number:
                    object? value = reader.Value;
                    if (value is int intValue)
                    {
                        return intValue;
                    }
                    else if (value is long longValue)
                    {
                        // A checked cast makes an out-of-range value such as 3000000000 throw
                        // OverflowException instead of wrapping to a negative number.
                        return checked((int)longValue);
                    }

                    throw new System.InvalidOperationException($"Unexpected type for Integer token: " + value.GetType().Name);

                case JsonToken.Boolean:
                    // Booleans are accepted and mapped so that true gives 1 and false gives 0.
                    bool? boolValue = await (NullableBooleanSerializer.Instance).DeserializeAsync(reader);
                    return (boolValue ?? false) ? 1 : 0;
            }

            throw new System.InvalidOperationException($"Unexpected token for deserialization: {reader.TokenType}");
        }

        Task IJsonSerializer<int?>.SerializeAsync(int? element, IJsonWriter writer)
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
