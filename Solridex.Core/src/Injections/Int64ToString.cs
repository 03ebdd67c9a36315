namespace Solridex.Core.Injections;

/// <summary>
/// <see cref="IReversibleInjection{TSource, TTarget}"/> implementation that converts between String and long objects.
/// </summary>
public class Int64ToString : IReversibleInjection<long, string>
{
    public static IReversibleInjection<long, string> Instance = new Int64ToString();

    private Int64ToString()
    {
    }

    string IInjection<long, string>.Apply(long source)
    {
        return source.ToString();
    }

    bool IReversibleInjection<long, string>.TryReverse(string target, out long source)
    {
        return long.TryParse(target, out source);
    }
}
