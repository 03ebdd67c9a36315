/*
 * Converts enum values to and from their names, and each instance fixes at creation whether
 * parsing ignores case.
 */
namespace Solridex.Core.Injections;

/// <summary>
/// <see cref="IReversibleInjection{TSource, TTarget}"/> implementation that converts between String and enum objects.
/// </summary>
public class EnumToString<T> : IReversibleInjection<T, string>
    where T : struct
{
    private readonly bool ignoreCase;

    public static IReversibleInjection<T, string> Create()
    {
        // The parameterless factory parses case-insensitively, so "red" and "RED" would both match
        // a member named Red.
        return new EnumToString<T>(true);
    }

    public static IReversibleInjection<T, string> Create(bool ignoreCase)
    {
        return new EnumToString<T>(ignoreCase);
    }

    private EnumToString(bool ignoreCase)
    {
        this.ignoreCase = ignoreCase;
    }

    string IInjection<T, string>.Apply(T source)
    {
        // Enum.ToString gives the member name, or the number for a value with no named member.
        return source.ToString();
    }

    bool IReversibleInjection<T, string>.TryReverse(string target, out T source)
    {
        // Enum.TryParse also accepts numeric strings, and it throws at run time if T is a struct
        // that is not an enum.
        if (Enum.TryParse(target, this.ignoreCase, out T result))
        {
            source = result;
            return true;
        }

        source = default(T);
        return false;
    }
}
