/*
 * Shared singleton serializers for nullable 32-bit and 64-bit integers. Both accept only Null and
 * Number tokens and rely on the reader boxing whole numbers as int or long, as BridgingJsonReader
 * does. A fractional number such as 1.5 arrives as double and is rejected. Writing is synchronous;
 * the awaited completed task only satisfies the async signature.
 */
using System;
using System.Threading.Tasks;

namespace Solridex.Core.Json.Serializers
{

public class NullableInt32Serializer :
    IJsonSerializer<int?>
{
    public static NullableInt32Serializer Instance = new NullableInt32Serializer();

    private NullableInt32Serializer()
    { }

    async Task<int?> IJsonSerializer<int?>.DeserializeAsync(IJsonReader reader)
    {
        switch (reader.TokenType)
        {
            case JsonToken.Null:
                return null;

            case JsonToken.Number:
                // Convert.ToInt32 throws OverflowException for a long outside the int range, such
                // as 3000000000. With BridgingJsonReader, every boxed long is outside that range.
                switch (reader.Value)
                {
                    case long longValue:
                        return Convert.ToInt32(longValue);

                    case int intValue:
                        return intValue;

                    default:
                        throw new InvalidOperationException("Unexpected type for Number token: " + reader.Value?.GetType()?.Name);
                }

            default:
                throw new InvalidOperationException($"Unexpected token for deserialization: {reader.TokenType}");
        }
    }

    async Task IJsonSerializer<int?>.SerializeAsync(int? element, IJsonWriter writer)
    {
        if (element.HasValue)
            writer.WriteNumber(element.Value);
        else
            writer.WriteNull();
        await Task.CompletedTask;
    }
}

public class NullableInt64Serializer :
    IJsonSerializer<long?>
{
    public static NullableInt64Serializer Instance = new NullableInt64Serializer();

    private NullableInt64Serializer()
    { }

    async Task<long?> IJsonSerializer<long?>.DeserializeAsync(IJsonReader reader)
    {
        switch (reader.TokenType)
        {
            case JsonToken.Null:
                return null;

            case JsonToken.Number:
                // Both boxed widths are accepted, so the value round-trips whichever type the
                // reader chose for it.
                switch (reader.Value)
                {
                    case long longValue:
                        return longValue;

                    case int intValue:
                        return intValue;

                    default:
                        throw new InvalidOperationException("Unexpected type for Number token: " + reader.Value?.GetType()?.Name);
                }

            default:
                throw new InvalidOperationException($"Unexpected token for deserialization: {reader.TokenType}");
        }
    }

    /// <summary>
    /// Null is written as JSON null, not left out.
    /// </summary>
    async Task IJsonSerializer<long?>.SerializeAsync(long? element, IJsonWriter writer)
    {
        if (element.HasValue)
            writer.WriteNumber(element.Value);
        else
            writer.WriteNull();
        await Task.CompletedTask;
    }
}

}
