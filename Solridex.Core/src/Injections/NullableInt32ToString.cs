/*
 * Converts int? values to strings and back; null passes through in both directions, while text
 * that is not an int fails with a null source.
 */
namespace Solridex.Core.Injections;

/// <summary>
/// <see cref="IReversibleInjection{TSource, TTarget}"/> implementation that converts between String and int? objects.
/// </summary>
public class NullableInt32ToString : IReversibleInjection<int?, string>
{
    public static IReversibleInjection<int?, string> Instance = new NullableInt32ToString();

    private NullableInt32ToString()
    {
    }

    string IInjection<int?, string>.Apply(int? source)
    {
        return source?.ToString();
    }

    bool IReversibleInjection<int?, string>.TryReverse(string target, out int? source)
    {
        if (target is null)
        {
            source = null;
            return true;
        }

        // int.TryParse rejects values outside the int range, so "2147483648" fails; parsing and
        // Apply's ToString both use the current culture.
        if (int.TryParse(target, out var value))
        {
            source = value;
            return true;
        }

        source = null;
        return false;
    }
}
