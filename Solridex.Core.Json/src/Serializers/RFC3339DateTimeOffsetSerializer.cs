using System;
using Solridex.Core.Injections;

namespace Solridex.Core.Json.Serializers
{
    /// <summary>
    /// Provides serialization for RFC3339 formatted dates in a nullable DateTimeOffset.
    /// </summary>
    public static class RFC3339DateTimeOffsetSerializer
    {
        /// <summary>
        /// Gets an instance of a serializer that can be shared.
        /// </summary>
        public static IJsonSerializer<DateTimeOffset?> Instance = new StringInjectionSerializer<DateTimeOffset?>(NullableDateTimeOffsetToRFC3339String.Instance);
    }
}
