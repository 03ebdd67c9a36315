/*
 * Builds an auto-text replacement document from HTML given either as a string or as a stream; the
 * import happens once, in the constructor.
 */
using Solridex.Editor.TelerikEx.FormatProviders.Html;
using Telerik.Windows.Documents.Model;

namespace Solridex.Editor.TelerikEx.AutoText;

public class HtmlAutoTextReplacement : IAutoTextReplacement
{
    private readonly RadDocument _document;

    public HtmlAutoTextReplacement(string html)
    {
        // The string is turned into UTF-8 bytes and read by a provider set to UTF-8, so both sides
        // agree on the encoding.
        var solridexHtmlFormatProvider1 = new SolridexHtmlFormatProvider(System.Text.Encoding.UTF8);
        _document = solridexHtmlFormatProvider1.Import(System.Text.Encoding.UTF8.GetBytes(html));
    }

    public HtmlAutoTextReplacement(Stream stream, System.Text.Encoding encoding)
    {
        var solridexHtmlFormatProvider = new SolridexHtmlFormatProvider(encoding);
        _document = solridexHtmlFormatProvider.Import(stream);
    }

    public RadDocument Document => _document;
}
