// Stand-in for Telerik's DocumentTextMap (Telerik.Windows.Documents.TextSearch): the plain text
// between two document positions, with each character mapped back to its caret position so a
// found index turns into a TextRange. Span characters count as themselves, a line break and a
// paragraph end as '\n'; annotation markers and other inlines give no character.
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.TextSearch
{
    public class DocumentTextMap
    {
        private readonly RadDocument _document;
        private readonly List<(Paragraph paragraph, int offset)> _stops = new();

        public DocumentTextMap(RadDocument document) => _document = document;

        public string Text { get; private set; } = string.Empty;

        public void InitMap(DocumentPosition start, DocumentPosition end)
        {
            _stops.Clear();
            var sb = new System.Text.StringBuilder();
            if (start != null && end != null && start < end)
            {
                var layout = _document.Layout;
                var (sp, so) = start.Resolve();
                var (ep, eo) = end.Resolve();
                int a = layout.ParagraphIndex[sp], b = layout.ParagraphIndex[ep];
                for (int i = a; i <= b; i++)
                {
                    var p = layout.Paragraphs[i].AssociatedParagraph;
                    var text = DocumentEditorCore.ParagraphStopText(layout, p);
                    int from = i == a ? so : 0, to = i == b ? eo : text.Length;
                    for (int k = from; k < to; k++)
                    {
                        if (text[k] == '\uFFFC') continue;
                        sb.Append(text[k] == '\v' ? '\n' : text[k]);
                        _stops.Add((p, k));
                    }
                }
            }
            Text = sb.ToString();
        }

        /// <summary>The range of length characters from index, or null when it leaves the text.</summary>
        public TextRange MapFromIndexInText(int index, int length)
        {
            if (index < 0 || length < 0 || index + length > _stops.Count || (length == 0 && index >= _stops.Count)) return null;
            var first = _stops[index];
            var start = new DocumentPosition(_document);
            start.Set(first.paragraph, first.offset);
            var end = new DocumentPosition(_document);
            if (length == 0) end.Set(first.paragraph, first.offset);
            else
            {
                var last = _stops[index + length - 1];
                end.Set(last.paragraph, last.offset + 1);
            }
            return new TextRange(start, end);
        }
    }
}
