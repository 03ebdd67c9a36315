/*
 * Wraps plain text in a RadDocument through Telerik's TxtFormatProvider, importing once at
 * construction and exposing the result read-only.
 */
using Telerik.Windows.Documents.FormatProviders.Txt;
using Telerik.Windows.Documents.Model;

namespace Solridex.Editor.TelerikEx.AutoText;

public class TextAutoTextReplacement : IAutoTextReplacement
{
    private readonly RadDocument _document;

    public TextAutoTextReplacement(string text)
    {
        var formatProvider = new TxtFormatProvider();
        _document = formatProvider.Import(text);
    }

    public RadDocument Document => _document;
}
