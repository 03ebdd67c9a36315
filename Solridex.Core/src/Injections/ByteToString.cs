namespace Solridex.Core.Injections;

/// <summary>
/// <see cref="IReversibleInjection{TSource, TTarget}"/> implementation that converts between String and byte objects.
/// </summary>
public class ByteToString : IReversibleInjection<byte, string>
{
    public static IReversibleInjection<byte, string> Instance = new ByteToString();

    private ByteToString()
    {
    }

    string IInjection<byte, string>.Apply(byte source)
    {
        // This gives plain digits, from "0" to "255".
        return source.ToString();
    }

    bool IReversibleInjection<byte, string>.TryReverse(string target, out byte source)
    {
        // Null, empty text and values over 255 all return false.
        return byte.TryParse(target, out source);
    }
}
