using System.Threading.Tasks;

namespace Solridex.Core.Json.Serializers
{
    /// <summary>
    /// Provides serialization for nullable Int64 values to JSON.
    /// </summary>
    /// <remarks>
    /// The reason this serializer is needed is to handle the case of null, for which Read
    /// must return null and the underlying reader must advance to the next token.
    /// </remarks>
    public class NullableInt64Serializer : IJsonSerializer<long?>
    {
        /// <summary>
        /// An instance of NullableInt64Serializer that can be shared.
        /// </summary>
        public static IJsonSerializer<long?> Instance = new NullableInt64Serializer();

        private NullableInt64Serializer()
        {
        }

        async Task<long?> IJsonSerializer<long?>.DeserializeAsync(IJsonReader reader)
        {
            switch (reader.TokenType)
            {
                case JsonToken.Null:
                    return null;

                case JsonToken.Number:
                    object? value = reader.Value;
                    if (value is long longValue)
                    {
                        return longValue;
                    }
                    else if (value is int intValue)
                    {
                        // Integers that fit in 32 bits may arrive as int, so both widths are
                        // accepted.
                        return (long)intValue;
                    }

                    throw new System.InvalidOperationException($"Unexpected type for Integer token: " + value.GetType().Name);

                case JsonToken.Boolean:
                    bool? boolValue = await (NullableBooleanSerializer.Instance).DeserializeAsync(reader);
                    // Booleans map to 1 or 0, matching the Int32 serializer.
                    return (boolValue ?? false) ? 1 : 0;
            }

            throw new System.InvalidOperationException($"Unexpected token for deserialization: {reader.TokenType}");
        }

        Task IJsonSerializer<long?>.SerializeAsync(long? element, IJsonWriter writer)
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
