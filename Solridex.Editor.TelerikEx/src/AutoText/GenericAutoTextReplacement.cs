/*
 * Imports a stream into a RadDocument once, at construction, through a
 * SolridexGenericFormatProvider built around the supplied provider, and exposes that document.
 */
using Solridex.Editor.TelerikEx.FormatProviders.Generic;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.Model;

namespace Solridex.Editor.TelerikEx.AutoText;

public class GenericAutoTextReplacement : IAutoTextReplacement
{
    private readonly RadDocument _document;

    public GenericAutoTextReplacement(DocumentFormatProviderBase formatProvider, Stream stream)
    {
        var formatProvider1 = new SolridexGenericFormatProvider(formatProvider);
        // The stream is read here, so it must be readable when the constructor runs.
        _document = formatProvider1.Import(stream);
    }

    public RadDocument Document => _document;
}
