namespace Solridex.Core.Injections;

/// <summary>
/// <see cref="IReversibleInjection{TSource, TTarget}"/> implementation that converts between String and int objects.
/// </summary>
public class Int32ToString : IReversibleInjection<int, string>
{
    public static IReversibleInjection<int, string> Instance = new Int32ToString();

    private Int32ToString()
    {
    }

    string IInjection<int, string>.Apply(int source)
    {
        return source.ToString();
    }

    bool IReversibleInjection<int, string>.TryReverse(string target, out int source)
    {
        return int.TryParse(target, out source);
    }
}
