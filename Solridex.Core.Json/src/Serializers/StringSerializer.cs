using System.Threading.Tasks;

namespace Solridex.Core.Json.Serializers
{
    /// <summary>
    /// Provides an implementation of <see cref="IJsonSerializer{T}"/> for string.
    /// </summary>
    public class StringSerializer : IJsonSerializer<string>
    {
        /// <summary>
        /// Represents an instance of the StringSerializer for sharing.
        /// </summary>
        public static IJsonSerializer<string> Instance = new StringSerializer();

        private StringSerializer()
        {
        }

        async Task<string> IJsonSerializer<string>.DeserializeAsync(IJsonReader reader)
        {
            switch (reader.TokenType)
            {
                case JsonToken.Null:
                    return null;

                case JsonToken.String:
                    return reader.Value as string;

                case JsonToken.Number:
                    // An integer keeps all its digits; other numbers pass through double. The text
                    // uses the invariant culture's number format.
                    return reader.Value is long or int ? System.Convert.ToString(reader.Value, System.Globalization.CultureInfo.InvariantCulture) : System.Convert.ToString(await NullableDoubleSerializer.Instance.DeserializeAsync(reader), System.Globalization.CultureInfo.InvariantCulture);

                case JsonToken.Boolean:
                    // Booleans come back as lowercase "true" or "false", matching JSON literals
                    // rather than bool.ToString().
                    return ((await NullableBooleanSerializer.Instance.DeserializeAsync(reader)) ?? false) ? "true" : "false";
            }

            throw new System.InvalidOperationException($"Unexpected token for deserialization: {reader.TokenType}");
        }

        Task IJsonSerializer<string>.SerializeAsync(string element, IJsonWriter writer)
        {
            writer.WriteString(element);
            return Task.CompletedTask;
        }
    }
}
