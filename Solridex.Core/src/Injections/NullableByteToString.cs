/*
 * Converts byte? values to decimal strings and back; a null string reverses successfully to null,
 * while unparsable text fails.
 */
namespace Solridex.Core.Injections;

/// <summary>
/// <see cref="IReversibleInjection{TSource, TTarget}"/> implementation that converts between String and byte? objects.
/// </summary>
public class NullableByteToString : IReversibleInjection<byte?, string>
{
    public static IReversibleInjection<byte?, string> Instance = new NullableByteToString();

    private NullableByteToString()
    {
    }

    string IInjection<byte?, string>.Apply(byte? source)
    {
        return source?.ToString();
    }

    bool IReversibleInjection<byte?, string>.TryReverse(string target, out byte? source)
    {
        if (target is null)
        {
            source = null;
            return true;
        }

        // Values outside 0 to 255, such as "256" or "-1", fail to parse and leave source null.
        if (byte.TryParse(target, out var value))
        {
            source = value;
            return true;
        }

        source = null;
        return false;
    }
}
