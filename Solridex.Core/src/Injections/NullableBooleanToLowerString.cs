/*
 * Converts bool? values to "true", "false" or null and back, and null is a valid value in both
 * directions.
 */
namespace Solridex.Core.Injections;

/// <summary>
/// <see cref="IReversibleInjection{TSource, TTarget}"/> implementation that converts between String and bool? objects.
/// </summary>
public class NullableBooleanToLowerString : IReversibleInjection<bool?, string>
{
    public static IReversibleInjection<bool?, string> Instance = new NullableBooleanToLowerString();

    private NullableBooleanToLowerString()
    {
    }

    string IInjection<bool?, string>.Apply(bool? source)
    {
        // bool.ToString yields "True" or "False", so lowering gives "true" or "false"; a null
        // source stays null.
        return source?.ToString().ToLowerInvariant();
    }

    bool IReversibleInjection<bool?, string>.TryReverse(string target, out bool? source)
    {
        if (target is null)
        {
            source = null;
            return true;
        }

        // bool.TryParse ignores case, so "TRUE" also parses; empty or other text returns false
        // with a null source.
        if (bool.TryParse(target, out var value))
        {
            source = value;
            return true;
        }

        source = null;
        return false;
    }
}
