/*
 * Converts nullable enum values to and from member names; null maps to a null string, and a null
 * string reverses successfully to null. Each instance fixes whether parsing ignores case, and the
 * parameterless Create ignores it.
 */
namespace Solridex.Core.Injections;

/// <summary>
/// <see cref="IReversibleInjection{TSource, TTarget}"/> implementation that converts between String and enum? objects.
/// </summary>
public class NullableEnumToString<T> : IReversibleInjection<T?, string>
    where T : struct
{
    private readonly bool ignoreCase;

    public static IReversibleInjection<T?, string> Create()
    {
        return new NullableEnumToString<T>(true);
    }

    public static IReversibleInjection<T?, string> Create(bool ignoreCase)
    {
        return new NullableEnumToString<T>(ignoreCase);
    }

    private NullableEnumToString(bool ignoreCase)
    {
        this.ignoreCase = ignoreCase;
    }

    string IInjection<T?, string>.Apply(T? source)
    {
        // A null source gives null; otherwise the enum's ToString gives the member name, or the
        // number for an unnamed value.
        return source?.ToString();
    }

    bool IReversibleInjection<T?, string>.TryReverse(string target, out T? source)
    {
        if (target is null)
        {
            source = null;
            return true;
        }

        // Text that matches no member and is not numeric fails and leaves source null; a numeric
        // string parses even if no member has that value.
        if (Enum.TryParse(target, this.ignoreCase, out T result))
        {
            source = result;
            return true;
        }

        source = null;
        return false;
    }
}
