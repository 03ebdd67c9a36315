using Solridex.Core.Injections;

namespace Solridex.Core.Json.Serializers
{
    /// <summary>
    /// Provides serialization of enum values from C# to JSON strings using a provided set of valid values.
    /// </summary>
    /// <remarks>
    /// This serializer requires a list of valid enum values be provided at construction. Serialization
    /// produces an exception if an input doesn't match one of these values.
    /// </remarks>
    public class EnumSerializer
    {
        /// <summary>
        /// Create a serializer for an enumeration of type T.
        /// </summary>
        /// <typeparam name="T">The enumeration type to produce serializer for.</typeparam>
        /// <param name="ignoreCase">If true, casing will be ignored when converting from string to the enum value.</param>
        /// <returns>An IJsonSerializer of type T that serializes to/from strings.</returns>
        public static IJsonSerializer<T> Create<T>(bool ignoreCase = false) where T : struct
        {
            // A non-nullable enum serializer cannot represent JSON null; nulls need the
            // CreateNullable variant.
            return new StringInjectionSerializer<T>(EnumToString<T>.Create(ignoreCase));
        }

        /// <summary>
        /// Create a serializer for a nullable enumeration of type T.
        /// </summary>
        /// <typeparam name="T">The enumeration type to produce serializer for.</typeparam>
        /// <param name="ignoreCase">If true, casing will be ignored when converting from string to the enum value.</param>
        /// <returns>An IJsonSerializer of type T? that serializes to/from strings.</returns>
        public static IJsonSerializer<T?> CreateNullable<T>(bool ignoreCase = false) where T : struct
        {
            // The value is written and read as a string via the name conversion, so a renamed enum
            // member changes the JSON.
            return new StringInjectionSerializer<T?>(NullableEnumToString<T>.Create(ignoreCase));
        }
    }
}
