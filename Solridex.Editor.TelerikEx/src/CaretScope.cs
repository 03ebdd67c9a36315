/*
 * Keeps the caret in place across document edits and groups those edits into one undo step, doing
 * all restoring in Dispose, so the edit must happen between construction and disposal. CaretScope
 * records an anchor position a short distance from the caret, plus the caret's offset from it, and
 * on Dispose moves the caret back to that offset from the anchor. UndoScope opens an undo group
 * and a selection update when it is built and closes both in Dispose. When the selection is empty,
 * it marks the caret with a uniquely named UndoScopeRangeStart/UndoScopeRangeEnd pair, moves the
 * caret back to that marker on Dispose and then deletes it.
 */
using System;
using Telerik.Windows.Documents;
namespace Solridex.Editor.TelerikEx
{

    public class CaretScope : IDisposable
    {
        /// <summary>
        /// Held weakly; if the editor has been collected by the time Dispose runs, nothing is
        /// restored.
        /// </summary>
        private readonly WeakReference<TelerikEditor> _editor;
        /// <summary>
        /// Set when the anchor fell back to the document start or end; Dispose then builds a new
        /// start or end position from editor.Document instead of reusing _unaffectedPosition.
        /// </summary>
        private readonly bool _unaffectedPositionIsDocumentStart;
        private readonly bool _unaffectedPositionIsDocumentEnd;
        private readonly DocumentPosition _unaffectedPosition;
        private readonly int _offsetFromUnaffectedPosition;

        public CaretScope(TelerikEditor editor, CaretScopeCacheMode caretCacheMode, DocumentPosition desiredCaretPosition = null)
        {
            _editor = new WeakReference<TelerikEditor>(editor);

            if (desiredCaretPosition == null)
            {
                desiredCaretPosition = new DocumentPosition(editor.Document.CaretPosition);
            }

            _unaffectedPosition = new DocumentPosition(desiredCaretPosition);

            // There is no default branch, so any other mode leaves the anchor at the caret
            // position and the offset at 0.
            switch (caretCacheMode)
            {
                case CaretScopeCacheMode.AnchorLeft:
                    // Moves two span boxes back. Because || short-circuits, a failure at either
                    // step (too near the start) sends the anchor to the document start, even after
                    // one step has succeeded.
                    if (!_unaffectedPosition.MoveToPreviousSpanBox() ||
                        !_unaffectedPosition.MoveToPreviousSpanBox())
                    {
                        _unaffectedPosition.MoveToDocumentStart();
                        _unaffectedPositionIsDocumentStart = true;
                    }

                    // Measured from the anchor; Dispose passes this value to
                    // MoveToSpanOffsetFromPosition together with the same anchor.
                    _offsetFromUnaffectedPosition = desiredCaretPosition.GetSpanOffsetFromPosition(_unaffectedPosition);
                    break;

                case CaretScopeCacheMode.AnchorRight:
                    var currentSpan = _unaffectedPosition.GetCurrentSpan();
                    // With no current span the anchor is not moved and stays at the caret position
                    // itself.
                    if (currentSpan != null)
                    {
                        if (!_unaffectedPosition.MoveToNextSpanBox() ||
                            !_unaffectedPosition.MoveToNextSpanBox())
                        {
                            _unaffectedPosition.MoveToDocumentEnd();
                            _unaffectedPositionIsDocumentEnd = true;
                        }
                    }

                    _offsetFromUnaffectedPosition = desiredCaretPosition.GetSpanOffsetFromPosition(_unaffectedPosition);
                    break;
            }
        }

        public void Dispose()
        {
            if (_editor.TryGetTarget(out var editor))
            {
                DocumentPosition unaffectedPosition;
                if (_unaffectedPositionIsDocumentStart)
                {
                    unaffectedPosition = new DocumentPosition(editor.Document);
                    unaffectedPosition.MoveToDocumentStart();
                }
                else if (_unaffectedPositionIsDocumentEnd)
                {
                    unaffectedPosition = new DocumentPosition(editor.Document);
                    unaffectedPosition.MoveToDocumentEnd();
                }
                else
                {
                    // Otherwise the anchor computed in the constructor is used as it is.
                    unaffectedPosition = _unaffectedPosition;
                }

                // Restore the caret position
                editor.Document.CaretPosition.MoveToSpanOffsetFromPosition(unaffectedPosition, _offsetFromUnaffectedPosition);
                // Clearing after the move leaves a bare caret with no selection.
                editor.Document.Selection.Clear();
            }
        }
    }

    /// <summary>
    /// Start marker of the temporary pair that UndoScope inserts; Name holds the key UndoScope
    /// searches for and is XAML-serializable along with the marker.
    /// </summary>
    public class UndoScopeRangeStart : Telerik.Windows.Documents.Model.AnnotationRangeStart
    {
        [Telerik.Windows.Documents.Model.XamlSerializable("")]
        public string Name { get; set; }

        public override bool SkipPositionBefore => false;

        protected override void CopyContentFromOverride(Telerik.Windows.Documents.Model.DocumentElement fromElement)
        {
        }

        protected override void CopyPropertiesFromOverride(Telerik.Windows.Documents.Model.DocumentElement fromElement)
        {
            base.CopyPropertiesFromOverride(fromElement);

            // The cast throws InvalidCastException if fromElement is not an UndoScopeRangeStart.
            var range = (UndoScopeRangeStart)fromElement;
            Name = range.Name;
        }

        protected override Telerik.Windows.Documents.Model.DocumentElement CreateNewElementInstance()
        {
            return new UndoScopeRangeStart();
        }
    }

    public class UndoScopeRangeEnd : Telerik.Windows.Documents.Model.AnnotationRangeEnd
    {
        public override bool SkipPositionBefore => true;

        protected override void CopyContentFromOverride(Telerik.Windows.Documents.Model.DocumentElement fromElement)
        {
        }

        protected override Telerik.Windows.Documents.Model.DocumentElement CreateNewElementInstance()
        {
            return new UndoScopeRangeEnd();
        }

        /// <summary>
        /// Makes the end marker pair with the custom start type rather than a plain one.
        /// </summary>
        protected override Telerik.Windows.Documents.Model.AnnotationRangeStart CreateRangeStartInstance()
        {
            return new UndoScopeRangeStart();
        }
    }

    public class UndoScope : IDisposable
    {
        private readonly string _bookmarkName;
        private readonly Telerik.Windows.Documents.Model.IDocumentEditor _documentEditor;
        private readonly string _groupDisplayText;

        public UndoScope(TelerikEditor editor, string groupDisplayText = "", bool restoreCaretPosition = true)
            :this(editor.ActiveDocumentEditor, groupDisplayText, restoreCaretPosition)
        {
        }

        public UndoScope(Telerik.Windows.Documents.Model.IDocumentEditor documentEditor, string groupDisplayText = "", bool restoreCaretPosition = true)
        {
            _documentEditor = documentEditor;
            _groupDisplayText = groupDisplayText;

            // Dispose closes the selection update and then this undo group, in reverse order, so
            // each UndoScope must be disposed exactly once.
            _documentEditor.BeginUndoGroup();

            _documentEditor.Document.Selection.BeginUpdate();

            if (restoreCaretPosition && _documentEditor.Document.Selection.IsEmpty)
            {
                // Format "N" gives 32 hex digits with no hyphens; a new GUID keeps this scope's
                // marker apart from any other in the document.
                _bookmarkName = System.Guid.NewGuid().ToString("N");

                var start = new UndoScopeRangeStart { Name = _bookmarkName };
                var end = new UndoScopeRangeEnd();
                end.PairWithStart(start);

                // Inserted inside the undo group, so the marker, its later removal and the wrapped
                // edit share one undo step.
                _documentEditor.InsertAnnotationRange(start, end);
            }
            else
            {
                // Temporary workaround for a Telerik issue
                _documentEditor.ChangeSectionFirstPageNumber(_documentEditor.Document.Sections.First.FirstPageNumber);
            }
        }

        public void Dispose()
        {
            // Only scopes that inserted a marker search for one.
            if (!string.IsNullOrEmpty(_bookmarkName))
            {
                UndoScopeRangeStart rangeStart = null;

                // A linq could not find the temporary anchor, so do it manually
                var anchors = _documentEditor.Document.GetAnnotationMarkersOfType<UndoScopeRangeStart>();
                foreach (var anchor in anchors)
                {
                    if (anchor.Name == _bookmarkName)
                    {
                        rangeStart = anchor;
                        break;
                    }
                }

                // If the edit removed the marker, the caret stays wherever the edit left it.
                if (rangeStart != null)
                {
                    // Restore the caret position
                    _documentEditor.Document.CaretPosition.MoveToStartOfDocumentElement(rangeStart);

                    // Delete the temporary anchor
                    _documentEditor.DeleteAnnotationRange(rangeStart);
                }
            }

            _documentEditor.Document.Selection.EndUpdate();

            _documentEditor.EndUndoGroup(_groupDisplayText);
        }
    }
}
