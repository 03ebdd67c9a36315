/*
 * Builds enum serializers by wrapping EnumToString or NullableEnumToString converters in a
 * StringInjectionSerializer, passing ignoreCase through. Each call creates a new serializer.
 */
using Solridex.Core.Injections;

namespace Solridex.Core.Json.Serializers
{
public class EnumSerializer
{
    public static IJsonSerializer<T> Create<T>(bool ignoreCase = false) where T : struct
    {
        return new StringInjectionSerializer<T>(EnumToString<T>.Create(ignoreCase));
    }

    public static IJsonSerializer<T?> CreateNullable<T>(bool ignoreCase = false) where T : struct
    {
        return new StringInjectionSerializer<T?>(NullableEnumToString<T>.Create(ignoreCase));
    }
}

}
