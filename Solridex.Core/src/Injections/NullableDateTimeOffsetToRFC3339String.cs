/*
 * Converts DateTimeOffset? values to and from RFC 3339 strings via RFC3339Serializer, and a
 * missing value maps to a null string. Reverse succeeds with whatever the parser returns,
 * including no value, and fails only when the parser throws.
 */
using Solridex.Core.XmlSerializers;

namespace Solridex.Core.Injections;

/// <summary>
/// <see cref="IReversibleInjection{TSource, TTarget}"/> implementation that converts between String and RFC3339 string
/// objects.
/// </summary>
public class NullableDateTimeOffsetToRFC3339String : IReversibleInjection<DateTimeOffset?, string>
{
    public static IReversibleInjection<DateTimeOffset?, string> Instance = new NullableDateTimeOffsetToRFC3339String();

    private NullableDateTimeOffsetToRFC3339String()
    {
    }

    string IInjection<DateTimeOffset?, string>.Apply(DateTimeOffset? source)
    {
        if (source.HasValue)
        {
            return RFC3339Serializer.GetString(source.Value);
        }

        return null;
    }

    bool IReversibleInjection<DateTimeOffset?, string>.TryReverse(string target, out DateTimeOffset? source)
    {
        try
        {
            // The target goes to the parser without a null or empty check, so the result for such
            // strings depends on ParseDateTimeOffset.
            source = RFC3339Serializer.ParseDateTimeOffset(target);
            return true;
        }
        catch
        {
            // On failure the out value is default(DateTimeOffset) as a present value, not null, so
            // only the return value tells failure from success.
            source = default(DateTimeOffset);
            return false;
        }
    }
}
