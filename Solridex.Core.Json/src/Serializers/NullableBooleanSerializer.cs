using System.Threading.Tasks;

namespace Solridex.Core.Json.Serializers
{
    /// <summary>
    /// Provides serialization for nullable Boolean values to JSON.
    /// </summary>
    /// <remarks>
    /// The reason this serializer is needed is to handle the case of null, for which Read
    /// must return null and the underlying reader must advance to the next token.
    /// </remarks>
    public class NullableBooleanSerializer : IJsonSerializer<bool?>
    {
        /// <summary>
        /// An instance of NullableBooleanSerializer that can be shared.
        /// </summary>
        public static IJsonSerializer<bool?> Instance = new NullableBooleanSerializer();

        private NullableBooleanSerializer()
        {
        }

        async Task<bool?> IJsonSerializer<bool?>.DeserializeAsync(IJsonReader reader)
        {
            switch (reader.TokenType)
            {
                case JsonToken.Null:
                    return null;

                // Any integer is accepted as a boolean, where 0 is false and every other value is
                // true, so 2 reads as true.
                case JsonToken.Number:
                    object? value = reader.Value;
                    if (value is long longValue)
                    {
                        return longValue != 0;
                    }
                    else if (value is int intValue)
                    {
                        return intValue != 0;
                    }

                    // Floating-point numbers land here because Value is then not an integer type,
                    // so 1.0 is rejected.
                    throw new System.InvalidOperationException($"Unexpected type for Integer token: " + value.GetType().Name);

                case JsonToken.Boolean:
                    object? booleanValue = reader.Value;
                    if (booleanValue is bool boolValue)
                    {
                        return boolValue;
                    }

                    throw new System.InvalidOperationException($"Unexpected value for Boolean token: {booleanValue}");
            }

            throw new System.InvalidOperationException($"Unexpected token for deserialization: {reader.TokenType}");
        }

        Task IJsonSerializer<bool?>.SerializeAsync(bool? element, IJsonWriter writer)
        {
            // The writer receives null directly, which produces a JSON null.
            writer.WriteBoolean(element);
            return Task.CompletedTask;
        }
    }
}
