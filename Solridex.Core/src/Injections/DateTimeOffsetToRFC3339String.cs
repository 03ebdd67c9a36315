/*
 * Converts DateTimeOffset values to and from RFC 3339 strings, delegating both directions to
 * RFC3339Serializer through one shared instance. Parsing never throws out of TryReverse: empty
 * input, a parser exception or a parse with no value all end as false with
 * default(DateTimeOffset).
 */
using Solridex.Core.XmlSerializers;

namespace Solridex.Core.Injections;

/// <summary>
/// <see cref="IReversibleInjection{TSource, TTarget}"/> implementation that converts between String and RFC3339 string
/// objects.
/// </summary>
public class DateTimeOffsetToRFC3339String : IReversibleInjection<DateTimeOffset, string>
{
    public static IReversibleInjection<DateTimeOffset, string> Instance = new DateTimeOffsetToRFC3339String();

    private DateTimeOffsetToRFC3339String()
    {
    }

    string IInjection<DateTimeOffset, string>.Apply(DateTimeOffset source)
    {
        return RFC3339Serializer.GetString(source);
    }

    bool IReversibleInjection<DateTimeOffset, string>.TryReverse(string target, out DateTimeOffset source)
    {
        // Null and empty strings fail before the parser is called, because a non-nullable result
        // cannot hold "no value".
        if (string.IsNullOrEmpty(target))
        {
            source = default(DateTimeOffset);
            return false;
        }

        try
        {
            var result = RFC3339Serializer.ParseDateTimeOffset(target);
            if (result.HasValue)
            {
                source = result.Value;
                return true;
            }
        }
        catch
        {
            // Do nothing
        }

        // Reached when the parser returns no value or throws.
        source = default(DateTimeOffset);
        return false;
    }
}
