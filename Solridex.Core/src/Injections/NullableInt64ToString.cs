/*
 * Converts long? values to strings and back; null passes through in both directions, while text
 * that is not a long fails with a null source.
 */
namespace Solridex.Core.Injections;

/// <summary>
/// <see cref="IReversibleInjection{TSource, TTarget}"/> implementation that converts between String and long objects.
/// </summary>
public class NullableInt64ToString : IReversibleInjection<long?, string>
{
    public static IReversibleInjection<long?, string> Instance = new NullableInt64ToString();

    private NullableInt64ToString()
    {
    }

    string IInjection<long?, string>.Apply(long? source)
    {
        return source?.ToString();
    }

    bool IReversibleInjection<long?, string>.TryReverse(string target, out long? source)
    {
        if (target is null)
        {
            source = null;
            return true;
        }

        // long.TryParse rejects values outside the long range, so "9223372036854775808" fails;
        // parsing and Apply's ToString both use the current culture.
        if (long.TryParse(target, out var value))
        {
            source = value;
            return true;
        }

        source = null;
        return false;
    }
}
