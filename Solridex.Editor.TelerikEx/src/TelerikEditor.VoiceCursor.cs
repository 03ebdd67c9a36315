/*
 * Tracks a voice cursor across spans that carry voice fragments, which hold start and end times in
 * milliseconds, and loads documents into the editor. On each document change the editor records
 * whether any span has a fragment and drops the cached fragments. When fragments exist, it scans
 * them for the overall time bounds that MoveVoiceCursor checks before searching for the fragments
 * at a playback time. A new set of fragments goes to HighlightVoiceFragments, which remembers its
 * last fragment and, while the cursor is attached, selects that span under a flag so the resulting
 * SelectionChanged is not read as user input. The document-setting methods await the next
 * DocumentChanged event before they return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Solridex.Editor.Common;
using Solridex.Editor.Common.VoiceCursor;
using Solridex.Editor.TelerikEx.Utils;
using Solridex.Editor.TelerikEx.VoiceCursor;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Color = System.Windows.Media.Color;

namespace Solridex.Editor.TelerikEx
{

    public partial class TelerikEditor : RadRichTextBox, Common.IEditor, ITelerikEditor, IServiceProvider
    {
        /// <summary>
        /// Exception with a fixed message for a document position that does not suit the requested
        /// operation.
        /// </summary>
        private class InvalidLocationException : ApplicationException
        {
            public InvalidLocationException() : base("Invalid document location for this operation.")
            {

            }
        }

        /// <summary>
        /// Immutable pair of the original command parameter and a CheckNow flag, both fixed by the
        /// constructor.
        /// </summary>
        internal class CanExecuteCommandParameter
        {
            public object OriginalParameter { get; private set; }
            public bool CheckNow { get; private set; }

            public CanExecuteCommandParameter(object originalParameter, bool checkNow)
            {
                OriginalParameter = originalParameter;
                CheckNow = checkNow;
            }
        }

        /// <summary>
        /// The target row is the one right below the cell's span: a cell at grid row 2 with RowSpan
        /// 2 looks for grid row 4. The target cell must start at the same grid column and have the
        /// same column span. Returns null when no such row or cell exists, as for a cell in the
        /// last row.
        /// </summary>
        private TableCell GetMergeDownTargetCell(TableCell currentCell)
        {
            var sourceRow = currentCell.Row;
            var table = sourceRow.Table;

            // Locate the index of the target row
            int targetRowIndex = sourceRow.GridRowIndex + currentCell.RowSpan;

            // Find the row in the table with the matching index
            var targetRow = table.Rows.Where(r => r.GridRowIndex == targetRowIndex).FirstOrDefault();

            if (targetRow != null)
            {
                // Locate the cell in this target row at the same GridColumnIndex.
                return targetRow.Cells.Where(c => c.GridColumnIndex == currentCell.GridColumnIndex && c.ColumnSpan == currentCell.ColumnSpan).FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// The target column is right after the cell's span: column 1 with ColumnSpan 2 looks for
        /// column 3 in the same row. The cell found there must have the same row span. Returns null
        /// when there is none, as for the rightmost cell.
        /// </summary>
        private TableCell GetMergeRightTargetCell(TableCell currentCell)
        {
            var sourceRow = currentCell.Row;

            // Locate the target column index
            int targetColumnIndex = currentCell.GridColumnIndex + currentCell.ColumnSpan;

            return sourceRow.Cells.Where(c => c.GridColumnIndex == targetColumnIndex && c.RowSpan == currentCell.RowSpan).FirstOrDefault();
        }

        /// <summary>
        /// Hooks the handlers that keep the voice-cursor state in step with selection and document
        /// changes.
        /// </summary>
        private void InitializeEditorVoiceCursorSubsystem()
        {
            this.SelectionChanged += voiceCursor_SelectionChanged;
            this.DocumentChanged += voiceCursor_DocumentChanged;
        }

        /// <summary>
        /// IsASR becomes true if at least one span carries a voice fragment. The cached fragments
        /// are cleared so no cursor or highlight refers to spans found before the change.
        /// </summary>
        private void voiceCursor_DocumentChanged(object sender, EventArgs e)
        {
            IsASR = Document.EnumerateChildrenOfType<Span>()
                .Where(s => s.GetVoiceFragment() != null)
                .Any();

            _lastFoundVoiceFragment = null;
            _currentVoiceFragments.Clear();

            //Get ASR Annotation Timestamps for Voice Cursor performance
            if (IsASR)
            {
                // The time bounds are only needed when fragments exist, so a document without them
                // skips the second scan.
                GetVoiceCursorTimeStamps();
            }
        }

        /// <summary>
        /// Double-clicks inside a section title are ignored, and only double-clicks on a text block
        /// count. Every listener gets the fragment at the caret, and none are notified when there
        /// is no fragment.
        /// </summary>
        private void HandleMouseDoubleClickForVoiceCursor(MouseButtonEventArgs e)
        {
            // Early exit if within section title (navigation or user defined)
            if (IsInsideSectionTitle())
            {
                return;
            }

            if (e.OriginalSource is IRadTextBlock)
            {
                var fragment = GetVoiceCursorFragmentAtCaret();
                if (fragment != null)
                {
                    foreach (var listener in _listeners)
                    {
                        listener.OnVoiceCursorFragmentDoubleClick(this, fragment);
                    }
                }
            }
        }

        /// <summary>
        /// SelectCurrentVoiceFragment sets _voiceCursorUpdatingSelection while it selects, so only
        /// other selection changes detach the cursor.
        /// </summary>
        private void voiceCursor_SelectionChanged(object sender, EventArgs e)
        {
            //check if changed by event
            if (!_voiceCursorUpdatingSelection)
            {
                //else its user input
                IsVoiceCursorAttached = false;
            }
        }

        public bool IsVoiceCursorAttached
        {
            get => (bool)GetValue(IsVoiceCursorAttachedProperty);
            set => SetValue(IsVoiceCursorAttachedProperty, value);
        }

        /// <summary>
        /// Highlighting the current fragments again lets the new value take effect at once:
        /// attaching selects the last fragment's span immediately.
        /// </summary>
        private static void OnIsVoiceCursorAttachedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is TelerikEditor editor))
            {
                return;
            }

            //check next
            if (e.NewValue == e.OldValue)
            {
                return;
            }

            editor.HighlightVoiceFragments(editor._currentVoiceFragments);
        }

        public Color VoiceCursorColor
        {
            get => (Color)GetValue(VoiceCursorColorProperty);
            set => SetValue(VoiceCursorColorProperty, value);
        }

        public Color VoiceCursorBorderColor
        {
            get => (Color)GetValue(VoiceCursorBorderColorProperty);
            set => SetValue(VoiceCursorBorderColorProperty, value);
        }

        public VoiceCursorSearchDirection VoiceCursorSearchDirection
        {
            get => (VoiceCursorSearchDirection)GetValue(VoiceCursorSearchDirectionProperty);
            set => SetValue(VoiceCursorSearchDirectionProperty, value);
        }

        /// <summary>
        /// Copies the property value into _voiceCursorSearchDirection, the field that
        /// GetVoiceCursorFragmentAtCaret reads for its sibling search.
        /// </summary>
        private static void VoiceCursorSearchDirectionPropertyPropertyChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            if (!(d is TelerikEditor editor))
            {
                return;
            }

            //check next
            if (e.NewValue == e.OldValue)
            {
                return;
            }

            if (e.NewValue is VoiceCursorSearchDirection direction)
            {
                editor._voiceCursorSearchDirection = direction;
            }
        }

        /// <summary>
        /// Set only by the document-change handler.
        /// </summary>
        public bool IsASR { get; private set; }

        /// <summary>
        /// Gives the last highlighted fragment, not the one at the caret, or null if nothing has
        /// been highlighted since the last document change.
        /// </summary>
        public VoiceCursorFragment GetVoiceCursor()
        {
            return this._lastFoundVoiceFragment?.GetVoiceCursorFragment();
        }

        /// <summary>
        /// Returns null when the document has no fragments, when there is no span box near the
        /// position, or when neither sibling search finds a fragment.
        /// </summary>
        public VoiceCursorFragment GetVoiceCursorFragmentAtCaret()
        {
            // If ASR is not enabled, then do not get ASR Cursor
            if (!IsASR)
            {
                return null;
            }

            var pos = new DocumentPosition(Document.CaretPosition);

            // Check if a mouse is used to place the cursor (by a click).
            if (!Document.Selection.IsEmpty)
            {
                // Get the beginning of the mouse selection
                pos.MoveToPosition(Document.Selection.Ranges.First.StartPosition);
            }

            // See if there is a voice fragment attached to the span.
            // By default we expect it on the current layoutbox, but if we are not inside a span,
            // then use the previous one.

            RadVoiceFragment voice_fragment = null;

            DocumentElement element_for_voice_search = null;

            // At the start of a span box use the previous span, unless it ends in a space.
            if (pos.GetIndexInCurrentSpanBox() == 0)
            {
                // With the caret right after "hello" at the start of the next box, this gives the
                // fragment of "hello". With "hello " the trailing space means the word is
                // finished, so the search moves on to the caret's own span.
                var span = (pos.GetPreviousInlineBox() as SpanLayoutBox)?.AssociatedSpan;

                if (span != null && !span.Text.EndsWith(" "))
                {
                    voice_fragment = span.GetVoiceFragment();
                }
            }

            //Try to get if zero unsuccessful
            if (voice_fragment == null)
            {
                //Get SPAN at Carat
                var carat_span_layout = pos.GetCurrentSpanBox() ?? pos.GetPreviousSpanBox() ?? pos.GetNextSpan();

                if (carat_span_layout == null)
                {
                    return null;
                }

                // Convert to Span
                var carat_span = carat_span_layout.AssociatedSpan;
                // Kept so the second pass starts from the same span as the first.
                element_for_voice_search = carat_span;

                // Search for a voice fragment
                for (DocumentElement element_in_search = carat_span; element_in_search != null;)
                {

                    if (element_in_search is Span s)
                    {
                        voice_fragment = s.GetVoiceFragment();

                        if (voice_fragment != null) break;
                    }

                    // Get next element - search direction depends on setting
                    if (_voiceCursorSearchDirection == VoiceCursorSearchDirection.Backward)
                    {
                        element_in_search = element_in_search.PreviousSibling;
                    }
                    else
                    {
                        element_in_search = element_in_search.NextSibling;
                    }
                }
            }

            //Attempt to search in alternative search direction
            if (voice_fragment == null)
            {
                //Attempt to search in alternative search direction
                for (DocumentElement element_in_search = element_for_voice_search; element_in_search != null;)
                {
                    if (element_in_search is Span s)
                    {
                        voice_fragment = s.GetVoiceFragment();

                        if (voice_fragment != null) break;
                    }

                    if (_voiceCursorSearchDirection == VoiceCursorSearchDirection.Backward)
                    {
                        element_in_search = element_in_search.NextSibling;
                    }
                    else
                    {
                        element_in_search = element_in_search.PreviousSibling;
                    }
                }
            }

            //Return null if respective search fails to pickup any Voice Cursor.
            return voice_fragment?.GetVoiceCursorFragment();
        }

        /// <summary>
        /// Returns every fragment whose half-open range [Start, End) holds the time. If none does,
        /// it returns the fragments with the latest start among those already ended, so the cursor
        /// stays on the most recent word during a pause. With A 0–500 and B 600–900: time 300 gives
        /// [A], 550 gives [A], 700 gives [B]. A time before every start gives an empty list.
        /// </summary>
        protected IList<RadVoiceFragment> FindVoiceFragments(TimeSpan time)
        {
            var foundFragments = new List<RadVoiceFragment>();
            var nextFragments = new List<RadVoiceFragment>();

            var timeMillis = time.TotalMilliseconds;

            foreach (var span in Document.EnumerateChildrenOfType<Span>())
            {
                var fragment = span.GetVoiceFragment();
                if (fragment == null)
                    continue;

                var currentFragmentStart = timeMillis >= fragment.StartMillis;
                if (!currentFragmentStart)
                {
                    continue;
                }
                var currentFragmentEnd = timeMillis < fragment.EndMillis;
                var isPause = !currentFragmentEnd; //we are in a pause, in the spaces between found fragments

                if (!isPause)
                {
                    foundFragments.Add(fragment);
                }
                else //is pause
                {
                    //should advance the cursor
                    if (!nextFragments.Any() || fragment.StartMillis > nextFragments.First().StartMillis)
                    {
                        nextFragments.Clear();
                        nextFragments.Add(fragment);
                    }
                    else if (nextFragments.Any() && fragment.StartMillis == nextFragments.First().StartMillis)
                    {
                        nextFragments.Add(fragment);
                    }
                }

            }

            if (foundFragments.Any())
                return foundFragments;
            else
                return nextFragments;
        }

        /// <summary>
        /// Sets firstAsrSpanStartTime to the smallest fragment start and raises
        /// lastAsrSpanStartTime to the largest fragment end. The first fragment found always sets
        /// the start.
        /// </summary>
        public void GetVoiceCursorTimeStamps()
        {
            var isFirstTimeStamp = true;

            foreach (var span in Document.EnumerateChildrenOfType<Span>())
            {
                var fragment = span.GetVoiceFragment();

                if (fragment != null)
                {
                    if (isFirstTimeStamp || fragment.StartMillis < firstAsrSpanStartTime)
                    {
                        firstAsrSpanStartTime = fragment.StartMillis;
                        isFirstTimeStamp = false;
                    }

                    if (fragment.EndMillis > lastAsrSpanStartTime)
                    {
                        lastAsrSpanStartTime = fragment.EndMillis;
                    }
                }
            }
        }

        /// <summary>
        /// Searches only when ShouldMoveVoiceCursor allows it. The list is replaced and highlighted
        /// only if the new set differs in content or order, so repeated calls inside the same words
        /// do not select the span again. Returns the cursor of the first current fragment, or null
        /// if there is none.
        /// </summary>
        public VoiceCursorFragment MoveVoiceCursor(TimeSpan time)
        {
            if (ShouldMoveVoiceCursor(time))
            {
                var nextFragments = FindVoiceFragments(time);

                if (!nextFragments.SequenceEqual(_currentVoiceFragments))
                {
                    _currentVoiceFragments.Clear();
                    _currentVoiceFragments.AddRange(nextFragments);
                    HighlightVoiceFragments(_currentVoiceFragments);
                }
            }

            return _currentVoiceFragments
                .FirstOrDefault()?.GetVoiceCursorFragment();
        }

        /// <summary>
        /// False outside the overall time bounds, which leaves the current fragments as they are.
        /// False also while the time lies in any current fragment, with the end included here. With
        /// bounds 0–900 and current A 0–500, time 300 gives false and 550 gives true.
        /// </summary>
        private bool ShouldMoveVoiceCursor(TimeSpan time)
        {
            var timeMillis = time.TotalMilliseconds;

            if (timeMillis < firstAsrSpanStartTime || timeMillis > lastAsrSpanStartTime)
            {
                return false;
            }

            foreach (var fragMent in _currentVoiceFragments)
            {
                if (timeMillis >= fragMent.StartMillis && timeMillis <= fragMent.EndMillis)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Does nothing when no fragment has been found or its span no longer belongs to a
        /// document.
        /// </summary>
        public void SelectCurrentVoiceFragment()
        {
            var currentVoiceSpan = _lastFoundVoiceFragment?.Span;
            if (currentVoiceSpan?.GetRootDocument() == null)
            {
                return;
            }

            // this will trigger a SelectionChanged event
            this._voiceCursorUpdatingSelection = true;

            // Move position to the beginning of the tag/site.
            this.Document.CaretPosition.MoveToStartOfDocumentElement(_lastFoundVoiceFragment.Span);
            // Cleared before the new selection is built, so the result covers just the fragment's
            // span.
            this.Document.Selection.Clear();

            var beginPosition = new DocumentPosition(this.Document);
            beginPosition.MoveToStartOfDocumentElement(_lastFoundVoiceFragment.Span);

            var endPosition = new DocumentPosition(this.Document);
            endPosition.MoveToAfterEndOfDocumentElement(_lastFoundVoiceFragment.Span);

            // Select the whole span.
            this.Document.Selection.SetSelectionStart(beginPosition);
            this.Document.Selection.AddSelectionEnd(endPosition);

            // Reset afterwards so the next user selection detaches the cursor again.
            this._voiceCursorUpdatingSelection = false;
        }

        public void ClearVoiceCursor()
        {
            _currentVoiceFragments.Clear();
            HighlightVoiceFragments(_currentVoiceFragments);
        }

        /// <summary>
        /// Scrolls as little as needed. With VerticalOffset 100, ViewportHeight 400 and a box
        /// spanning 450–520, the bottom check scrolls to 120. A box above the view is aligned to
        /// the top instead.
        /// </summary>
        internal void ScrollLayoutBoxIntoView(LayoutBox layoutBox)
        {
            //scroll up if needed
            if (layoutBox.ControlBoundingRectangle.Top < VerticalOffset)
            {
                this.ScrollToVerticalOffset(layoutBox.ControlBoundingRectangle.Top);
            }

            //scroll down if needed
            if (layoutBox.ControlBoundingRectangle.Bottom > VerticalOffset + ViewportHeight)
            {
                this.ScrollToVerticalOffset(layoutBox.ControlBoundingRectangle.Bottom - ViewportHeight);
            }
        }

        /// <summary>
        /// An empty set keeps the previous _lastFoundVoiceFragment. UpdateEditorLayout still runs
        /// for an empty set, which ClearVoiceCursor relies on.
        /// </summary>
        private void HighlightVoiceFragments(IList<RadVoiceFragment> fragments)
        {
            if (fragments.Count > 0)
            {
                _lastFoundVoiceFragment = fragments.Last();

                if (IsVoiceCursorAttached)
                {
                    SelectCurrentVoiceFragment();
                }
            }

            UpdateEditorLayout();
        }

        /// <summary>
        /// Hands out the live field, so it changes with later moves and clears.
        /// </summary>
        internal IEnumerable<RadVoiceFragment> GetCurrentVoiceRanges()
        {
            return _currentVoiceFragments;
        }

        /// <summary>
        /// The command handlers below forward straight to the editor's matching navigation,
        /// deletion, tab and edit methods.
        /// </summary>
        private void OnMoveToStartExecuted(object s, ExecutedRoutedEventArgs e)
        {
            this.MoveToStart();
        }

        private void OnMoveToEndExecuted(object s, ExecutedRoutedEventArgs e)
        {
            this.MoveToEnd();
        }

        private void OnMoveToPreviousWordExecuted(object s, ExecutedRoutedEventArgs e)
        {
            this.MoveToPreviousWord();
            
        }

        private void OnMoveToNextWordExecuted(object s, ExecutedRoutedEventArgs e)
        {
            this.MoveToNextWord();

        }

        private void OnExtendSelectionToPreviousWordExecuted(object s, ExecutedRoutedEventArgs e)
        {
            this.ExtendSelectionToPreviousWord();
        }

        private void OnExtendSelectionToNextWordExecuted(object s, ExecutedRoutedEventArgs e)
        {
            this.ExtendSelectionToNextWord();
        }

        private void OnRemoveContentAfterCursorExecuted(object s, ExecutedRoutedEventArgs e)
        {
            RemoveContentAfterCursor();
        }

        private void OnDeletePreviousWordExecuted(object s, ExecutedRoutedEventArgs e)
        {
            DeletePreviousWord();
        }

        private void OnDeleteNextWordExecuted(object s, ExecutedRoutedEventArgs e)
        {
            DeleteNextWord();
        }

        private void OnTabForwardExecuted(object s, ExecutedRoutedEventArgs e)
        {
            TabForward();
        }

        private void OnTabBackwardExecuted(object s, ExecutedRoutedEventArgs e)
        {
            TabBackward();
        }

        private void OnEditWithWordExecuted(object s, ExecutedRoutedEventArgs e)
        {
            EditWithWord();
        }

        /// <summary>
        /// The null-conditional call means nothing happens when no manager exists.
        /// </summary>
        private void OnUnloadedDisposeScaytManager(object sender, RoutedEventArgs e)
        {
            ((IDisposable)_scaytManager)?.Dispose();
        }

        /// <summary>
        /// Reloads an empty document with the default styles and waits until it has been set.
        /// </summary>
        public async Task InitWorker(ContentFormat contentType)
        {
            // RunContinuationsAsynchronously makes the awaiting code resume outside the
            // DocumentChanged handler instead of inline while the event is raised.
            TaskCompletionSource<Empty> tcs = new TaskCompletionSource<Empty>(TaskCreationOptions.RunContinuationsAsynchronously);

            // TrySetResult tolerates the event being raised more than once.
            void OnDocumentChanged(object a, System.EventArgs b) => tcs.TrySetResult(Empty.Value);

            try
            {
                // Reload the current document
                this._currentContentType = contentType;
                // Subscribed before the document is assigned so the change event cannot be missed.
                this.DocumentChanged += OnDocumentChanged;
                var empty_document = new RadDocument();
                SolridexDefaultStyles.SetSolridexNormalStyles(empty_document);
                this.Document = empty_document;

                await tcs.Task;
            }
            finally
            {
                // Runs even if setting the document throws, so no stale handler stays attached.
                this.DocumentChanged -= OnDocumentChanged;
            }
        }

        /// <summary>
        /// Imports the content and sets it as the document, waiting until it has been set.
        /// </summary>
        /// <seealso cref="SetNormalDocument(ContentFormat)"/>
        public async Task SetContentAsync(ContentFormat contentType, string content)
        {
            // The provider comes from the contentType argument, so the format of the given
            // content decides how it is parsed.
            var formatProvider = this.GetFormatProvider(contentType, System.Text.Encoding.UTF8);

            // Encoded as UTF-8 to match the encoding passed to the format provider.
            byte[] data_buffer = System.Text.Encoding.UTF8.GetBytes(content);
            // Importing before subscribing means a parse failure throws before any handler is
            // attached.
            var doc = formatProvider.Import(data_buffer);

            TaskCompletionSource<Utils.Empty> tcs = new TaskCompletionSource<Utils.Empty>(TaskCreationOptions.RunContinuationsAsynchronously);

            void OnDocumentChanged(object a, System.EventArgs b) => tcs.TrySetResult(Utils.Empty.Value);

            try
            {
                this.DocumentChanged += OnDocumentChanged;

                this.Document = doc;

                await tcs.Task;
            }
            finally
            {
                this.DocumentChanged -= OnDocumentChanged;
            }
        }

        /// <summary>
        /// Sets a new empty document with the default styles.
        /// </summary>
        /// <seealso cref="SetContentAsync(ContentFormat, string)"/>
        public async Task SetNormalDocument(ContentFormat contentType)
        {
            // The content type is recorded before the document is replaced.
            this._currentContentType = contentType;

            var empty_document = new RadDocument();
            SolridexDefaultStyles.SetSolridexNormalStyles(empty_document);

            TaskCompletionSource<Utils.Empty> tcs = new TaskCompletionSource<Utils.Empty>(TaskCreationOptions.RunContinuationsAsynchronously);

            void OnDocumentChanged(object a, System.EventArgs b) => tcs.TrySetResult(Utils.Empty.Value);

            try
            {
                this.DocumentChanged += OnDocumentChanged;

                this.Document = empty_document;

                await tcs.Task;
            }
            finally
            {
                this.DocumentChanged -= OnDocumentChanged;
            }
        }
    }
}
