using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.TextSearch;

namespace Solridex.Editor.TelerikEx;

/// <summary>
/// A paragraph's text taken at one moment, with the map from text indexes back to document
/// positions, and how far a spellcheck scan of it has come.
/// </summary>
internal class ParagraphRange
{
    public ParagraphRange(Paragraph paragraph)
    {
        Paragraph = paragraph;
        Repopulate();
    }

    /// <summary>Takes the paragraph's range, text map and text afresh, after an edit inside it.</summary>
    public void Repopulate()
    {
        var paragraph = Paragraph;
        var document = paragraph.GetRootDocument();
        var start = new DocumentPosition(document);
        start.MoveToStartOfDocumentElement(paragraph);
        var end = new DocumentPosition(document);
        end.MoveToEndOfDocumentElement(paragraph);
        Range = new TextRange(start, end);
        Map = new DocumentTextMap(document);
        Map.InitMap(start, end);
        CachedText = Map.Text;
    }

    public Paragraph Paragraph { get; }

    public TextRange Range { get; private set; }

    public DocumentTextMap Map { get; private set; }

    public string CachedText { get; private set; }

    /// <summary>Where the next check of CachedText starts.</summary>
    public int ScanStartPos { get; set; }

    public int ScanCurPos { get; set; }

    public bool IsCompleted { get; set; }

    /// <summary>The paragraph is still in the document and its text is what was cached.</summary>
    /// <summary>False once the paragraph has left the document.</summary>
    public bool HasValidContent => !Paragraph.IsDeleted;

    public bool IsIntact => !Paragraph.IsDeleted && string.Equals(CachedText, new ParagraphRange(Paragraph).CachedText);

    public bool ContainsPos(DocumentPosition position) => Range.ContainsPos(position);
}
