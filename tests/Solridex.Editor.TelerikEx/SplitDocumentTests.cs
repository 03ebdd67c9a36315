using System.IO;
using System.Text;
using Solridex.Editor.TelerikEx;
using Telerik.Windows.Documents.FormatProviders.Txt;
using Telerik.Windows.Documents.Model;
using Xunit;

namespace Solridex.Tests.TelerikEx;

// The editor's SplitDocumentAsync writes CutFromCaret's document with the format's provider; the
// main window loads the new job from that stream. The HTML and RTF providers need PresentationCore
// at run time, so plain text stands for them here.
public class SplitDocumentTests
{
    [Fact]
    public void The_text_after_the_caret_goes_to_the_new_document_and_leaves_the_source()
    {
        var document = new TxtFormatProvider().Import("Chest pain on exertion. Plan: stress test.");
        document.CaretPosition.MoveToPosition(new ContentTextMap(document).PositionFromIndex(24));

        using var stream = new MemoryStream();
        new TxtFormatProvider().Export(document.CutFromCaret(), stream);

        Assert.Equal("Plan: stress test.", Encoding.UTF8.GetString(stream.ToArray()).TrimStart('\uFEFF'));
        Assert.Equal("Chest pain on exertion. ", new TxtFormatProvider().Export(document));
    }
}
