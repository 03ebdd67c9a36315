/*
 * Converts between Uri and its string form through one shared instance, and null passes through
 * unchanged in both directions.
 */
namespace Solridex.Core.Injections;

/// <summary>
/// <see cref="IReversibleInjection{TSource, TTarget}"/> implementation that converts between String and Uri objects.
/// </summary>
public class AbsoluteUriToString : IReversibleInjection<Uri, string>
{
    public static IReversibleInjection<Uri, string> Instance = new AbsoluteUriToString();

    private AbsoluteUriToString()
    {
    }

    string IInjection<Uri, string>.Apply(Uri source)
    {
        return source?.ToString();
    }

    bool IReversibleInjection<Uri, string>.TryReverse(string target, out Uri source)
    {
        if (target is null)
        {
            source = null;
            // A null string counts as a successful reverse, matching Apply, which maps a null Uri
            // to null.
            return true;
        }

        // Any non-null string must parse as an absolute URI; otherwise the method returns false
        // and source is null.
        return Uri.TryCreate(target, UriKind.Absolute, out source);
    }
}
