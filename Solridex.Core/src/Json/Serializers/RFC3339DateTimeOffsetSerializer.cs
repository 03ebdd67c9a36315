using Solridex.Core.Injections;

namespace Solridex.Core.Json.Serializers;

/// <summary>
/// JSON implementation of <see cref="IJsonSerializer{TObject}"/> for deserializing and serializing RFC 3339
/// <see cref="DateTimeOffset"/> objects.
/// </summary>
public static class RFC3339DateTimeOffsetSerializer
{
    /// <summary>
    /// Reads and writes DateTimeOffset? as a JSON string, going through the RFC 3339 injection.
    /// </summary>
    public static IJsonSerializer<DateTimeOffset?> Instance = new StringInjectionSerializer<DateTimeOffset?>(NullableDateTimeOffsetToRFC3339String.Instance);
}
