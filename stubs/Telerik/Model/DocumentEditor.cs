// Stand-in for Telerik's document editor (Telerik.Windows.Documents.Model.IDocumentEditor and
// RadDocumentEditor): the editing commands the project calls, done on the document content at
// the caret and selection. There is no undo history: undo groups only nest.
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Selection;

namespace Telerik.Windows.Documents.Model
{
    public interface IDocumentEditor
    {
        RadDocument Document { get; }
        void BeginUndoGroup();
        void EndUndoGroup(string displayText = null);
        void CancelUndoGroup();
        void Insert(string text);
        void InsertInline(Inline inline);
        void InsertParagraph();
        void InsertFragment(DocumentFragment fragment);
        void Delete(bool backspace);
        void InsertAnnotationRange(AnnotationRangeStart start, AnnotationRangeEnd end);
        void DeleteAnnotationRange(AnnotationRangeStart start);
        void InsertBookmark(string name);
        void DeleteBookmark(BookmarkRangeStart bookmark);
        void DeleteBookmark(string name);
        void ChangeSectionFirstPageNumber(int? number);
        void ChangeStyleName(string styleName);
    }

    public class RadDocumentEditor : IDocumentEditor
    {
        private int _undoDepth;

        public RadDocumentEditor(RadDocument document) => Document = document;

        public RadDocument Document { get; }

        // The stand-in does not guard read-only ranges, non-deletable ranges or protection; the
        // switches are kept for the callers that turn them off.
        public bool RespectReadOnlyRanges { get; set; } = true;
        public bool RespectNonDeletableRanges { get; set; } = true;
        public bool RespectDocumentProtection { get; set; } = true;

        private DocumentEditorCore Core => new(Document);

        public void BeginUndoGroup() => _undoDepth++;

        public void EndUndoGroup(string displayText = null) => EndUndoGroupIfOpen(displayText);

        internal bool EndUndoGroupIfOpen(string displayText)
        {
            if (_undoDepth == 0) return false;
            _undoDepth--;
            return true;
        }

        public void CancelUndoGroup()
        {
            if (_undoDepth > 0) _undoDepth--;
        }

        public void Insert(string text) => Core.InsertText(text, Document.CaretPosition);

        public void InsertInline(Inline inline) => Core.InsertInline(inline, Document.CaretPosition);

        public void InsertParagraph() => Core.InsertParagraph(Document.CaretPosition);

        /// <summary>The list paragraphs from the caret's on get a new list of the same style, so their numbering starts again.</summary>
        public void RestartListNumbering()
        {
            var paragraph = Document.CaretPosition.GetCurrentParagraph();
            var list = paragraph == null ? null : Document.ListManager.GetDocumentListById(paragraph.ListId);
            if (list == null) return;
            var rest = list.Paragraphs.SkipWhile(p => p != paragraph).ToList();
            var restarted = new DocumentList(new ListStyle(list.Style), Document);
            foreach (var p in rest) p.ListId = restarted.ID;
        }

        /// <summary>Cuts the range in two at the caret.</summary>
        public void SplitAnnotationRange(AnnotationRangeStart start) => SplitAnnotationRange(start, Document.CaretPosition);

        /// <summary>Cuts the range in two at the position: a new end closes the first part there and a new start opens the second.</summary>
        public void SplitAnnotationRange(AnnotationRangeStart start, DocumentPosition position)
        {
            var oldEnd = start.End;
            if (oldEnd == null) return;
            var newEnd = (AnnotationRangeEnd)oldEnd.CreateShallowCopy();
            var newStart = (AnnotationRangeStart)start.CreateShallowCopy();
            newStart.Id = System.Guid.NewGuid().ToString("N");
            Core.InsertInline(newStart, position);
            newStart.Parent.Children.AddBefore(newStart, newEnd);
            newEnd.PairWithStart(start);
            oldEnd.PairWithStart(newStart);
        }

        public void InsertFragment(DocumentFragment fragment) => Core.InsertFragment(fragment, Document.CaretPosition);

        public void Delete(bool backspace) => Core.Delete(backspace);

        /// <summary>Puts the markers around the selection, or both at the caret.</summary>
        public void InsertAnnotationRange(AnnotationRangeStart start, AnnotationRangeEnd end)
        {
            if (end.Start != start) end.PairWithStart(start);
            var range = Document.Selection.Ranges.FirstOrDefault(r => !r.IsEmpty);
            var startPos = new DocumentPosition(range?.StartPosition ?? Document.CaretPosition);
            var endPos = new DocumentPosition(range?.EndPosition ?? Document.CaretPosition);
            Core.InsertInline(end, endPos);
            Core.InsertInline(start, startPos);
            Document.CaretPosition.MoveToStartOfDocumentElement(end);
        }

        /// <summary>Removes the two markers, keeping the content between them.</summary>
        public void DeleteAnnotationRange(AnnotationRangeStart start)
        {
            start.End?.Parent?.Children.Remove(start.End);
            start.Parent?.Children.Remove(start);
        }

        public void InsertBookmark(string name)
        {
            var start = new BookmarkRangeStart(name);
            InsertAnnotationRange(start, new BookmarkRangeEnd());
        }

        public void DeleteBookmark(BookmarkRangeStart bookmark) => DeleteAnnotationRange(bookmark);

        public void DeleteBookmark(string name)
        {
            var bookmark = Document.GetBookmarkByName(name);
            if (bookmark != null) DeleteAnnotationRange(bookmark);
        }

        public void ChangeSectionFirstPageNumber(int? number)
        {
            var section = Document.CaretPosition.GetCurrentParagraph()?.GetParentOfType<Section>() ?? Document.Sections.First;
            if (section != null) section.FirstPageNumber = number;
        }

        /// <summary>Gives the selected paragraphs, or the caret's, the named style.</summary>
        public void ChangeStyleName(string styleName)
        {
            var paragraphs = Document.Selection.IsEmpty
                ? new[] { Document.CaretPosition.GetCurrentParagraph() }
                : Document.Selection.GetSelectedParagraphs().ToArray();
            foreach (var p in paragraphs.Where(p => p != null)) p.StyleName = styleName;
        }
    }
}
