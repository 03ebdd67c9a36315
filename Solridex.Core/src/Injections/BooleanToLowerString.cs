namespace Solridex.Core.Injections;

/// <summary>
/// <see cref="IReversibleInjection{TSource, TTarget}"/> implementation that converts between String and bool objects.
/// </summary>
public class BooleanToLowerString : IReversibleInjection<bool, string>
{
    public static IReversibleInjection<bool, string> Instance = new BooleanToLowerString();

    private BooleanToLowerString()
    {
    }

    string IInjection<bool, string>.Apply(bool source)
    {
        // bool.ToString gives "True" or "False", so it is lowered to "true" or "false".
        return source.ToString().ToLowerInvariant();
    }

    bool IReversibleInjection<bool, string>.TryReverse(string target, out bool source)
    {
        // bool.TryParse ignores case, so "TRUE" and "true" both parse, and a null input fails.
        return bool.TryParse(target, out source);
    }
}
