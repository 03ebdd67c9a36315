using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Layout;

namespace Solridex.Editor.TelerikEx.Utils;

/// <summary>
/// A run of characters of one LayoutWordType, which may cover several span boxes; StartIndex is in
/// the first box and EndIndex (inclusive) in the last.
/// </summary>
public class LayoutWord
{
    public LayoutWord(SpanLayoutBox spanLayoutBox, LayoutWordType type)
    {
        SpanLayoutBoxes.Add(spanLayoutBox);
        LayoutWordType = type;
    }

    public LayoutWord(LayoutWord other)
    {
        SpanLayoutBoxes.AddRange(other.SpanLayoutBoxes);
        LayoutWordType = other.LayoutWordType;
        StartIndex = other.StartIndex;
        EndIndex = other.EndIndex;
    }

    public List<SpanLayoutBox> SpanLayoutBoxes { get; } = new();

    public LayoutWordType LayoutWordType { get; set; }

    public int StartIndex { get; set; }

    public int EndIndex { get; set; }

    /// <summary>The characters from StartIndex in the first box to EndIndex in the last.</summary>
    public string Text
    {
        get
        {
            if (SpanLayoutBoxes.Count == 1)
            {
                return SpanLayoutBoxes[0].Text.Substring(StartIndex, EndIndex - StartIndex + 1);
            }
            var first = SpanLayoutBoxes[0].Text.Substring(StartIndex);
            var middle = string.Concat(SpanLayoutBoxes.Skip(1).Take(SpanLayoutBoxes.Count - 2).Select(b => b.Text));
            var last = SpanLayoutBoxes[^1].Text.Substring(0, EndIndex + 1);
            return first + middle + last;
        }
    }

    /// <summary>The position before the first character.</summary>
    public DocumentPosition StartPosition
    {
        get
        {
            var box = SpanLayoutBoxes[0];
            var pos = new DocumentPosition(box.AssociatedDocumentElement.GetRootDocument());
            pos.MoveToInline(box, StartIndex);
            return pos;
        }
    }

    /// <summary>The position after the last character.</summary>
    public DocumentPosition EndPosition
    {
        get
        {
            var box = SpanLayoutBoxes[^1];
            var pos = new DocumentPosition(box.AssociatedDocumentElement.GetRootDocument());
            pos.MoveToInline(box, EndIndex);
            pos.MoveToNext();
            return pos;
        }
    }
}
