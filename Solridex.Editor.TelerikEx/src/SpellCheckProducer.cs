/*
 * Runs an interactive spell-check over the editor's RadDocument. It scans each paragraph's cached
 * text with the spell-check engine, shows each flagged word to a consumer UI, waits for the user's
 * answer and applies it as an undoable edit or as a change to an ignore or change-all list.
 * WorkAsync starts MainLoopAsync, then in its finally block tells the consumer to finish and puts
 * the caret back. The loop coordinates with the document, the engine and the UI through
 * TaskCompletionSources. It checks their state between awaits, and when it sees a document or
 * engine change it rebuilds the paragraph map and starts the scan again.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Solridex.Editor.Common;
using Solridex.Editor.Common.Spellchecking;
using Solridex.Editor.TelerikEx.Cda;
using Solridex.Editor.TelerikEx.Utils;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.TextSearch;

namespace Solridex.Editor.TelerikEx
{
    /// <summary>
    /// Serves as the spell-check producer handed to an ISpellcheckConsumer. The consumer answers UI
    /// requests through the explicit ISpellcheckProducer members, and service lookups are forwarded
    /// to the editor.
    /// </summary>
    class SpellcheckProducer : IDisposable, ISpellcheckProducer, IServiceProvider
    {
        #region consts

        /// <summary>
        /// Timeout for waiting for the documnet/engine change notification.
        /// </summary>
        const int CHANGE_TIMEOUT = 500;

        /// <summary>
        /// Timeout for waiting for dialog to close.
        /// </summary>
        const int CLOSE_DIALOG_TIMEOUT = 500;

        #endregion

        #region Fields

        /// <summary>
        /// Used to resolve services, as the target of the Undo command and as the owner of the
        /// UndoScopes opened for ChangeAll and IgnoreAll.
        /// </summary>
        private readonly TelerikEditor _editor;

        /// <summary>
        /// Taken once from the editor's ISpellcheckerFactory in the constructor. Its Changed event
        /// completes _engineChangeTcs, which forces a full rescan.
        /// </summary>
        private readonly ISpellchecker _spellCheckerEngine;

        /// <summary>
        /// Passed to every CheckText call so that the engine can skip these words. The IgnoreAll
        /// action adds to it through AddToIgnoreAll, and its undo removes from it again.
        /// </summary>
        readonly IIgnoreAllWordsList _hostIgnoreAllWordsList;

        /// <summary>
        /// An entry suppresses a flagged word only when the word text, the double-word flag and the
        /// start position all match. Entries that are no longer intact are dropped on each
        /// paragraph-map rebuild.
        /// </summary>
        readonly IIgnoreOnceWordsList _hostIgnoreOnceWordsList;

        /// <summary>
        /// The handlers are attached in the constructor and detached in Dispose.
        /// </summary>
        private readonly RadDocument _document;

        /// <summary>
        /// Receives the OnStart, OnShowUI, OnBadWord, OnTextChanged, OnSuspended,
        /// OnWordAddedToDictionary and OnFinish notifications. It answers them through
        /// ContinueWithUI or ContinueWithAction.
        /// </summary>
        private readonly ISpellcheckConsumer _consumer;

        /// <summary>
        /// Linked to the constructor's token, so cancelling either that token or this source stops
        /// the loop at its next cancellation check or wait.
        /// </summary>
        readonly CancellationTokenSource _cts;

        /// <summary>
        /// Set once by WorkAsync. The IsSucceeded, IsCompleted, IsFaulted and Error members
        /// dereference it, so they need WorkAsync to have been called first.
        /// </summary>
        Task _mainTask;

        /// <summary>
        /// Makes a second Dispose call return without doing anything.
        /// </summary>
        bool _disposed;

        /// <summary>
        /// Opened by the ChangeAll and IgnoreAll actions and left open across later check results
        /// whose status is ChangeAll or CorrectedDouble. It is disposed when any other status
        /// arrives, or in Dispose.
        /// </summary>
        IDisposable _currentUndoScope;

        /// <summary>
        /// A delay that never elapses and ends only by being cancelled with Token. Adding it to
        /// Task.WhenAny(...).Unwrap() makes every UI wait throw OperationCanceledException as soon
        /// as cancellation is requested.
        /// </summary>
        readonly Task _cancellationTask;

        /// <summary>
        /// Mutable struct field. ContinueWithAction fills it before completing the UI request, and
        /// the loop reads it after the bad-word wait. ContinueWithUI leaves it unchanged, and the
        /// loop overwrites it for NoResponse and for automatic changes.
        /// </summary>
        UserResponse _userResponse;

        /*
        Note: Do not modify its value outside of this class.
        Use CompleteUiRequest/CancelUiRequest to complete the Task and the WaitForUiResponseAsync() to wait on it.
        */
        /// <summary>
        /// Used to wait on UI response and to set result for it.
        /// </summary>
        TaskCompletionSource<Empty> _uiRequestTcs;

        /*
        Note: Do not modify its value outside of this class besides using ResetDocChangeTcs() to initialize it to working completion source.
        Use WaitForDocChangeAsync() to wait on it.
        */
        /// <summary>
        /// Used to wait on document chage and to set result for it.
        /// </summary>
        TaskCompletionSource<Empty> _docChangeTcs;

        /*
        Note: Do not modify its value outside of this class besides using ResetEngineChangeTcs() to initialize it to working completion source.
        Note: It used not to wait, but to check if the engine was switched since the spell-check was started.
        */
        /// <summary>
        /// Used to check if the engine was changed and to set result for it.
        /// </summary>
        TaskCompletionSource<Empty> _engineChangeTcs;

        /*
         Note: Do not modify its value outside of this class besides using ResetSuspenedTcs() to initialize it to working completion source.
         Use CheckForSuspendRequest() to check if it is set.
         */
        /// <summary>
        /// Used to check if suspend/resume is necessary.
        /// </summary>
        TaskCompletionSource<Empty> _suspendTcs;

        /*
         Note: Do not modify its value outside of this class besides using ResetResumeTcs() to set it to null.
         */
        /// <summary>
        /// Used to wait for resume if suspended.
        /// </summary>
        TaskCompletionSource<Empty> _resumeTcs;

        /// <summary>
        /// Holds one entry per document paragraph, in enumeration order. Its indices serve as the
        /// scan cursor, and RebuildParagraphMapAsync repopulates it.
        /// </summary>
        readonly List<ParagraphRange> _paragraphRanges = new List<ParagraphRange>();

        #endregion

        #region Properties

        CancellationToken Token => _cts.Token;

        /// <summary>
        /// Stays null until WorkAsync starts the loop.
        /// </summary>
        public Task MainTask => _mainTask;

        #endregion

        #region Constructor

        System.Diagnostics.TraceSource traceSource = new System.Diagnostics.TraceSource("SpellCheck");

        /// <summary>
        /// Only _docChangeTcs is created here. The suspend, resume, UI and engine sources are first
        /// set in MainLoopAsync, so Suspend throws and the engine handler does nothing until the
        /// loop has started.
        /// </summary>
        public SpellcheckProducer(TelerikEditor editor, ISpellcheckConsumer consumer, CancellationToken token)
        {
            _spellCheckerEngine = editor.GetService<ISpellcheckerFactory>().SpellcheckerEngine;

            _editor = editor;

            _document = _editor.Document;
            _document.DocumentContentChanged += Document_DocumentContentChanged;
            _document.CaretPosition.LocationChanged += CaretPosition_LocationChanged;
            _document.CaretPosition.PositionChanged += CaretPosition_PositionChanged;
            _document.DocumentElementAdded += _document_DocumentElementAdded;
            _document.DocumentElementRemoved += _document_DocumentElementRemoved;

            _spellCheckerEngine.Changed += _spellCheckerEngine_Changed;

            _hostIgnoreAllWordsList = editor.GetService<IIgnoreAllWordsList>();
            _hostIgnoreOnceWordsList = editor.GetService<IIgnoreOnceWordsList>();

            _consumer = consumer;
            // A linked source, so the producer can cancel itself through RequestCancellation
            // without cancelling the caller's token.
            _cts = CancellationTokenSource.CreateLinkedTokenSource(token);

            // Created once so that every wait can race against the same cancellation task.
            _cancellationTask = Task.Delay(Timeout.Infinite, Token);

            // Gives Document_DocumentContentChanged a source to complete even for edits made
            // before MainLoopAsync runs.
            ResetDocChangeTcs();
        }

        /// <summary>
        /// The null-conditional call is needed because _engineChangeTcs is null before
        /// MainLoopAsync. After that, only the first change matters until the source is reset.
        /// </summary>
        private void _spellCheckerEngine_Changed(object sender, EventArgs e)
        {
            _engineChangeTcs?.TrySetResult(Empty.Value);
        }
        #endregion

        #region completion sources management

        /// <summary>
        /// Cancels the old source so that any await on it ends instead of hanging, then creates a
        /// fresh one. RunContinuationsAsynchronously keeps awaiting code from running inline inside
        /// TrySetResult, which is called from document event handlers.
        /// </summary>
        void ResetDocChangeTcs()
        {
            _docChangeTcs?.TrySetCanceled();
            _docChangeTcs = new TaskCompletionSource<Empty>(TaskCreationOptions.RunContinuationsAsynchronously);
        }
        /// <summary>
        /// Same pattern as ResetDocChangeTcs. Change notifications from before this call stop
        /// counting toward NeedRescan.
        /// </summary>
        void ResetEngineChangeTcs()
        {
            _engineChangeTcs?.TrySetCanceled();
            _engineChangeTcs = new TaskCompletionSource<Empty>(TaskCreationOptions.RunContinuationsAsynchronously);
        }
        /// <summary>
        /// Replaces the suspend flag so that a suspend request which has already been handled does
        /// not trigger again.
        /// </summary>
        void ResetSuspenedTcs()
        {
            _suspendTcs?.TrySetCanceled();
            _suspendTcs = new TaskCompletionSource<Empty>(TaskCreationOptions.RunContinuationsAsynchronously);
        }
        /// <summary>
        /// Null means no suspension is in progress, in which case Resume does nothing.
        /// </summary>
        void ResetResumeTcs()
        {
            // Note: _suspendTcs is cancellation, so it's not safe to use it to restore status quo, because we don't know if cancellation or resume was requested.
            _resumeTcs?.TrySetCanceled();
            _resumeTcs = null;
        }
        /// <summary>
        /// Leaves no request outstanding, so the following StartUiRequest cannot throw because of a
        /// request abandoned by a document change.
        /// </summary>
        void ResetUiRequestTcs()
        {
            // Note: if someone is waiting on it, they should be unblocked.
            // It's not our responsibility to recover from this situation, so we just cancel it.
            _uiRequestTcs?.TrySetCanceled();
            _uiRequestTcs = null;
        }

        public void RequestCancellation()
        {
            _cts.Cancel();
        }

        /// <summary>
        /// True only when a request exists and has not yet been completed or cancelled.
        /// </summary>
        private bool IsUiRequestPending()
        {
            return _uiRequestTcs != null && !_uiRequestTcs.Task.IsCompleted;
        }

        /// <summary>
        /// Allows at most one outstanding UI request. A completed or cancelled earlier source is
        /// simply replaced.
        /// </summary>
        private void StartUiRequest()
        {
            if (IsUiRequestPending())
                throw new InvalidOperationException();
            _uiRequestTcs = new TaskCompletionSource<Empty>(TaskCreationOptions.RunContinuationsAsynchronously);
        }

        /// <summary>
        /// Throws when nothing is pending, for example when the consumer answers the same request
        /// twice.
        /// </summary>
        private void CompleteUiRequest()
        {
            if (!IsUiRequestPending())
                throw new InvalidOperationException();
            _uiRequestTcs.TrySetResult(Empty.Value);
        }

        /// <summary>
        /// Ends the pending request as cancelled, so an await on it through Unwrap throws
        /// TaskCanceledException.
        /// </summary>
        private void CancelUiRequest()
        {
            if (!IsUiRequestPending())
                throw new InvalidOperationException();
            _uiRequestTcs.TrySetCanceled();
        }

        #endregion

        #region async helpers

        /// <summary>
        /// Called after each CheckText and after each paragraph of the map rebuild. It throws if
        /// Token is cancelled during the yield and blocks for as long as the host keeps the scan
        /// suspended.
        /// </summary>
        async Task YieldAndProcessSuspendRequestAsync()
        {
            await CooperativeExecution.Yield(Token);

			while (CheckForSuspendRequest())
            {
                await ProcessSuspendResumeAsync();
            }
		}

        /// <summary>
        /// Awaits document changed completion with the given timeout.
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns>
        /// The value of <see cref="CheckForDocChanged"/> upon completion of the task.
        /// </returns>
        async Task<bool> WaitForDocChangeAsync(int timeout = Timeout.Infinite)
        {
            // Unwrap makes the await rethrow if the winning task was cancelled, for example the
            // delay when Token is cancelled. With timeout 500 and no edit, the delay wins after
            // 500 ms and the method returns false; with the default Infinite, it waits for an edit
            // or for cancellation.
            await Task.WhenAny(_docChangeTcs.Task, Task.Delay(timeout, Token)).Unwrap();

            return CheckForDocChanged();
        }

        /// <summary>
        /// Awaits UI response /or/ document changed.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException"></exception>
        async Task WaitForUiResponseAsync(bool ignoreDocChanges = false)
        {
            // Loops until a UI answer arrives, or, when document changes are not ignored, until
            // the document changes. Suspension is handled inside the loop, so a suspend request
            // never ends the wait.
            while (true)
            {
                if (_uiRequestTcs == null)
                    throw new InvalidOperationException();

                if (ignoreDocChanges)
                {
                    // Used around the OnShowUI and OnTextChanged round trips that follow a
                    // document change. Further edits during these round trips do not end the wait.
                    await Task.WhenAny(_uiRequestTcs.Task, _suspendTcs.Task, _cancellationTask).Unwrap();
                }
                else
                {
                    await Task.WhenAny(_docChangeTcs.Task, _uiRequestTcs.Task, _suspendTcs.Task, _cancellationTask).Unwrap();
                }

                // Clearing the source after the answer arrives lets the next StartUiRequest create
                // a new one.
                if (CheckForUiResponse())
                {
                    ResetUiRequestTcs();
                    break;
                }

                if (CheckForSuspendRequest())
                {
                    await ProcessSuspendResumeAsync();
                }

                // Returns with the UI request still pending. The caller then sees NeedRescan, and
                // the next pass clears the request before it starts a new one.
                if (!ignoreDocChanges && CheckForDocChanged())
                {
                    break;
                }

                // Yields once before going back to waiting.
                await CooperativeExecution.Yield(Token);
            }
        }

        /// <summary>
        /// Handle suspend/resume: if suspend was requested, notify the consumer and await resume request again.
        /// </summary>
        /// <returns></returns>
        async Task ProcessSuspendResumeAsync()
        {
            // Throws here before any suspension starts if cancellation was already requested.
            ThrowIfCancellationRequested();
            if (CheckForSuspendRequest())
            {
                // The local copy lets the cancellation callback end exactly this source, even
                // after _resumeTcs has been reset to null.
                var resumetcs = _resumeTcs = new TaskCompletionSource<Empty>(TaskCreationOptions.RunContinuationsAsynchronously);
                _consumer.OnSuspended();

                // If cancellation is requested while suspended, the callback cancels the resume
                // source, and the await throws OperationCanceledException instead of waiting for a
                // Resume that may never come.
                using (Token.Register(() => resumetcs.TrySetCanceled(), useSynchronizationContext: true))
                {
                    await resumetcs.Task;
                }

                // A fresh suspend source and a null resume source put the producer back in the
                // not-suspended state. Callers that loop on CheckForSuspendRequest then stop.
                ResetSuspenedTcs();
                ResetResumeTcs();
            }
        }
        #endregion

        #region checks for changes

        /// <summary>
        /// True when the document or the engine has changed since the matching source was last
        /// reset. This is the only condition that abandons the current scan pass.
        /// </summary>
        bool NeedRescan()
        {
            return CheckForDocChanged() || CheckForEngineChanged();
        }

        /// <summary>
        /// Checks if the doc version has changed since it was saved on spell-check start.
        /// </summary>
        /// <returns>true when version has changed.</returns>
        bool CheckForDocChanged()
        {
            // Only RanToCompletion counts, which is reached through TrySetResult in the
            // content-changed handler. A source cancelled by a reset has already been replaced.
            return _docChangeTcs.Task.Status == TaskStatus.RanToCompletion;
        }

        /// <summary>
        /// Checks if the spellcheck engine has changed since it was saved on spell-check start.
        /// </summary>
        /// <returns></returns>
        bool CheckForEngineChanged()
        {
            // Must only be called after MainLoopAsync has created _engineChangeTcs, otherwise it
            // throws NullReferenceException.
            return _engineChangeTcs.Task.Status == TaskStatus.RanToCompletion;
        }
        /// <summary>
        /// Checks if UI response arrived.
        /// </summary>
        /// <returns></returns>
        bool CheckForUiResponse()
        {
            return _uiRequestTcs != null && _uiRequestTcs.Task.Status == TaskStatus.RanToCompletion;
        }

        /// <summary>
        /// Checks if suspend was requested.
        /// </summary>
        /// <returns></returns>
        bool CheckForSuspendRequest()
        {
            // Reads _suspendTcs without a null check, so it relies on MainLoopAsync having run
            // ResetSuspenedTcs.
            return _suspendTcs.Task.Status == TaskStatus.RanToCompletion;
        }

        void ThrowIfCancellationRequested()
        {
            Token.ThrowIfCancellationRequested();
        }
        #endregion

        #region MainLoop

        /*
         * Note: this method is called after a document change was handled and saved new tcs in _docChangeTcs.
         * I.e. if it needs spell-check restarting, it should use _docChangeTcs that was reset on the handler,
         * not a locally cached value of _docChangeTcs that corresponded to handling of previous modification.
         */
        async Task RebuildParagraphMapAsync()
        {
            // Takes a snapshot of the old ranges so that scan progress can be copied onto the
            // rebuilt entries.
            var oldParagraphRanges = new ParagraphRange[_paragraphRanges.Count];
            _paragraphRanges.CopyTo(oldParagraphRanges);

            bool docChanged;
            do
            {
                // Each attempt starts from an empty list and a fresh document-change source. An
                // edit seen mid-enumeration restarts the enumeration from the first paragraph.
                docChanged = false;
                _paragraphRanges.Clear();

                /*
                 * We reset _docChangeTcs here, as we're going to spell-check from the scratch,
                 * and we need only consider document changes from thios moment.
                 */
                // Also, it will be this value that will be signalized by document change event if there's a change.
                ResetDocChangeTcs();

                // Every paragraph in the document gets a new ParagraphRange, which caches its
                // current text.
                var paragraphs = _document.EnumerateChildrenOfType<Paragraph>();
                foreach (var paragraph in paragraphs)
                {
                    var pr = new ParagraphRange(paragraph);
                    _paragraphRanges.Add(pr);

                    // Progress carries over only when the same paragraph still has exactly the
                    // same cached text. For example, a completed paragraph that was not edited
                    // stays completed and is skipped, while an edited paragraph is scanned again
                    // from offset 0.
                    var oldpr = oldParagraphRanges.FirstOrDefault(pr2 => pr2.Paragraph.Equals(pr.Paragraph));
                    if (oldpr != null && string.Equals(oldpr.CachedText, pr.CachedText))
                    {
                        pr.ScanStartPos = oldpr.ScanStartPos;
                        pr.ScanCurPos = oldpr.ScanCurPos;
                        pr.IsCompleted = oldpr.IsCompleted;
                    }

                    await YieldAndProcessSuspendRequestAsync();

                    // Breaking here on any document or engine change makes the outer do-while
                    // re-enumerate all paragraphs.
                    if ((docChanged = NeedRescan()))
                        break;
                }
            } while (docChanged);

            // Some of the IgnoreOnce words could be messed up because of document change.
            foreach (var iw in _hostIgnoreOnceWordsList.Words.Where(iw => !_hostIgnoreOnceWordsList.IsIntact(iw)).ToArray())
            {
                _hostIgnoreOnceWordsList.Remove(iw);
            }
        }

        /// <summary>
        /// Moves the caret to the end of the range and selects from the start of the range to its
        /// end. For a double word, the start moves back to the end of the previous word when
        /// exactly one space lies between the two, so deleting the selection also removes that
        /// separator.
        /// </summary>
        void SelectRange(TextRange range, bool isDoubleWord = false)
        {
            // Moving the caret first places the view and the caret at the flagged word before the
            // selection is set.
            _document.CaretPosition.MoveToPosition(range.EndPosition);
            var rangeEndPos = new DocumentPosition(range.EndPosition);

            // HACK: This is the workaround to force caret move so that initial selection would be empty.
            rangeEndPos.MoveToPrevious();
            rangeEndPos.MoveToNext();

            var rangeStartPos = new DocumentPosition(range.StartPosition);

            // For example, with the range on the second "the" in "the the", the start becomes the
            // end of the first "the" if the text between is " ". Otherwise the original range
            // start is kept.
            if (isDoubleWord)
            {
                rangeStartPos.MoveToPreviousWordStart();
                rangeStartPos.MoveToCurrentWordEnd();
                if (!string.Equals(" ", rangeStartPos.GetTextBetweenPositions(range.StartPosition)))
                {
                    rangeStartPos = range.StartPosition;
                }
            }

            _document.Selection.SetSelectionStart(rangeStartPos);
            _document.Selection.AddSelectionEnd(rangeEndPos);
        }

        /// <summary>
        /// Returns the index of the first paragraph that is not completed, starting at the
        /// paragraph that holds the caret. It returns -1 when every paragraph from that index
        /// onward is completed.
        /// </summary>
        private int ParagraphRangeFromCaretPos()
        {
            var tpos = -1;
            var it = _document.CaretPosition;
            var caretParagraph = it.GetParagraph();

            // Looks the caret's paragraph up by identity first, because it is the direct match.
            if (caretParagraph != null)
            {
                tpos = _paragraphRanges.FindIndex(pr => pr.Paragraph == caretParagraph);
            }

            if (tpos < 0)
            {
                // Falls back to a position test when the caret's paragraph is not in the map, and
                // to index 0 when neither test finds one.
                tpos = Math.Max(0, _paragraphRanges.FindIndex(p => p.ContainsPos(it)));
            }

            // For example, with the caret in paragraph 3, paragraphs 3 and 4 completed and
            // paragraph 5 not, the result is 5.
            return _paragraphRanges.FindIndex(tpos, p => !p.IsCompleted);

        }

        /// <summary>
        /// Turns the caret into a character offset in paraRange.CachedText. It walks the span boxes
        /// from the paragraph start up to the caret's box and adds up their text lengths. It
        /// returns -1 when the caret lies outside the paragraph or the range is empty, and 0 when
        /// the layout boxes cannot be resolved.
        /// </summary>
        internal int TextPosFromCaretPos(ParagraphRange paraRange)
        {
            var pos = new DocumentPosition(_document.CaretPosition);

            var startPos = new DocumentPosition(paraRange.Range.StartPosition);
            var endPos = new DocumentPosition(paraRange.Range.EndPosition);

            // The last clause rejects ranges whose start is not strictly before their end, such as
            // an empty paragraph.
            if (pos.CompareTo(startPos) < 0 || pos.CompareTo(endPos) > 0 || startPos.CompareTo(endPos) >= 0)
                return -1;

            // From here on endPos stands for the caret, not for the paragraph end.
            endPos = new DocumentPosition(pos);

            var startBox = startPos.GetCurrentInlineBox();
            var endBox = endPos.GetCurrentInlineBox();

            // Positions on non-span boxes have no character index, so both ends are advanced to
            // the next span box.
            if (!(startBox is SpanLayoutBox))
            {
                startPos.MoveToNextSpanBox();
                startBox = startPos.GetCurrentSpanBox();
            }
            if (!(endBox is SpanLayoutBox))
            {
                endPos = new DocumentPosition(endPos);
                endPos.MoveToNextSpanBox();
                endBox = endPos.GetCurrentSpanBox();
            }

            // An invalid layout, for example one not yet updated after an edit, falls back to the
            // start of the paragraph.
            if (startBox?.IsValidPosition != true || endBox?.IsValidPosition != true)
            {
                return 0;
            }

            var pos2 = new DocumentPosition(startPos);

            var paraStartInd = endPos.GetIndexInCurrentSpanBox();
            var baseNode = endBox.Node;
            var currentIndex = pos2.GetIndexInCurrentSpanBox();

            var runStartInd = currentIndex;
            while (startBox.Node != baseNode)
            {
                // A line-break box counts as two characters to match the "\r\n" used for it in the
                // cached text.
                if (startBox is FormattingSymbolLayoutBox fsBox && fsBox.IsLineBreak)
                {
                    // Note: because of line break text replaced with "\r\n" - need more chars.
                    runStartInd += "\r\n".Length;
                }
                else
                {
                    runStartInd += startBox.Text.Length;
                }
                // Running out of span boxes before reaching the caret's box falls back to offset
                // 0.
                if (pos2.MoveToNextSpanBox() == false)
                    return 0;
                startBox = pos2.GetCurrentSpanBox();
                if (startBox?.IsValidPosition != true)
                    return 0;
                // Every box after the first is counted from its own start.
                currentIndex = 0;
            }

            // For example, if the paragraph starts at index 0 of the box "Hello " and the caret is
            // at index 2 of the next box, the sum is 6 and the result is 8. In a single box,
            // starting at 0 with the caret at 4 gives 4.
            var caretIndex = paraStartInd - currentIndex;
            if (caretIndex < 0)
                return runStartInd;

            return runStartInd + caretIndex;
        }

        /// <summary>
        /// Each pass of the outer loop resets the change sources, rebuilds the paragraph map and
        /// scans from the caret. It wraps around through the paragraphs that are not completed
        /// until all of them are done or a change forces another pass.
        /// </summary>
        private async Task MainLoopAsync()
        {
            // Cache will be used to record whether was there change notification since the spell-check started.
            ResetSuspenedTcs();
            // The remaining sources are created here. Engine changes before this point are
            // therefore ignored, and Suspend becomes usable from here on.
            ResetResumeTcs();
            ResetUiRequestTcs();
            ResetDocChangeTcs();
            ResetEngineChangeTcs();

            // Runs once per spell-check run, before any ChangeAll entry is added by this run.
            _spellCheckerEngine.ResetChangeAll();

            //To change selection to caret position
            var selection = _document.Selection;
            // A non-empty selection collapses to the start of its first range, so scanning starts
            // from there.
            if (!selection.IsEmpty)
            {
                var pos = new DocumentPosition(
                    selection.Ranges.FirstOrDefault()?.StartPosition);
                selection.Clear();
                _document.CaretPosition.MoveToPosition(pos);
            }

            // Word must be selected to start with
            _document.CaretPosition.MoveToCurrentWordStart();

            bool needRescan;
            do
            {
                needRescan = false;

                ThrowIfCancellationRequested();

                if (CheckForSuspendRequest())
                {
                    await ProcessSuspendResumeAsync();
                }

                // On doc change, re-populate, put the UI in "WhenIdle" mode.
                if (CheckForDocChanged())
                {
                    // Make sure that no UI request is going on, it would not be visible otherwise.
                    ResetUiRequestTcs();
                    // Make sure UI request is now pending and blocks us
                    StartUiRequest();
                    // After a change, the consumer gets two round trips, OnShowUI and then
                    // OnTextChanged. Each must be answered before scanning continues, and further
                    // edits do not end these waits.
                    _consumer.OnShowUI(this);
                    await WaitForUiResponseAsync(ignoreDocChanges: true);

                    // Cannot throw, because the previous wait only returns after the answer has
                    // cleared the request.
                    StartUiRequest();
                    _consumer.OnTextChanged();
                    await WaitForUiResponseAsync(ignoreDocChanges: true);
                }

                // Edits made so far, including the one that triggered this pass, no longer count
                // as a change.
                ResetDocChangeTcs();

                // Clearing the map leaves RebuildParagraphMapAsync no progress to copy, so every
                // paragraph is scanned again with the changed engine.
                if (CheckForEngineChanged())
                {
                    _paragraphRanges.Clear();
                }

                ResetEngineChangeTcs();

                await RebuildParagraphMapAsync();

                // A selection still set here, for example the last word shown, moves the caret to
                // its start so that scanning resumes at that word.
                if (!_document.Selection.IsEmpty)
                {
                    _document.CaretPosition.MoveToPosition(_document.Selection.Ranges.FirstOrDefault()?.StartPosition);
                }

                // Start scanning where we left off
                var currentParaRangeIndex = ParagraphRangeFromCaretPos();
                // Ends when ParagraphRangeFromCaretPos or the wrap-around search returns -1, or
                // earlier when needRescan breaks out.
                while (currentParaRangeIndex >= 0)
                {
                    ThrowIfCancellationRequested();

                    var paraRange = _paragraphRanges[currentParaRangeIndex];

                    // Heading text can not be changed!
                    var isHeader = false;
                    // A paragraph that holds a section-title start with level 0 or above is marked
                    // completed without being scanned.
                    if (paraRange.Paragraph.Inlines.OfType<SectionTitleRangeStart>().Any(s => s.SectionLevel >= 0))
                    {
                        isHeader = true;
                        paraRange.IsCompleted = true;
                    }

                    if (!isHeader)
                    {
                        //scan each word in the paragraph
                        _document.CaretPosition.MoveToCurrentWordStart();

                        // Try to start at the same relative paragraph pos...
                        var tpos = TextPosFromCaretPos(paraRange);

                        // Starts at the caret's offset only when it lies inside the paragraph and
                        // not at or after an earlier partial start. For example, with ScanStartPos
                        // 10 and the caret at 15 the scan restarts at 0, while with ScanStartPos 0
                        // and the caret at 15 it starts at 15.
                        if (tpos < 0 || tpos > 0 &&
                            paraRange.ScanStartPos > 0 &&
                            tpos >= paraRange.ScanStartPos)
                            tpos = 0;

                        // A non-zero start keeps the paragraph from being marked completed at the
                        // end, so it is visited again after the wrap-around to cover its
                        // beginning.
                        paraRange.ScanStartPos = tpos;

                        paraRange.ScanCurPos = tpos;

                        // A single CheckText call reports the first issue at or after ScanCurPos.
                        // Each branch below either moves ScanCurPos forward or edits the text and
                        // recomputes it.
                        while (!needRescan && paraRange.ScanCurPos < paraRange.CachedText.Length)
                        {
                            // Ignore-all words are passed on each call, so words added by
                            // IgnoreAll in this run are skipped from then on.
                            var badWord = _spellCheckerEngine.CheckText(
                                            paraRange.CachedText,
                                            _hostIgnoreAllWordsList.Words,
                                            startIndex: paraRange.ScanCurPos);

                            await YieldAndProcessSuspendRequestAsync();

                            // If anything changed, we need to rescan.
                            if ((needRescan = NeedRescan()))
                                break;

                            // The result can only be discarded when ChangeAll is the result of a CheckText
                            if (badWord.Status != CheckResultStatus.ChangeAll && badWord.Status != CheckResultStatus.CorrectedDouble)
                            {
                                if (_currentUndoScope != null)
                                {
                                    _currentUndoScope.Dispose();
                                    _currentUndoScope = null;
                                }
                            }

                            switch (badWord.Status)
                            {
                                // Nothing else to report in the rest of the paragraph, so the
                                // cursor jumps to its end.
                                case CheckResultStatus.Correct:
                                case CheckResultStatus.CorrectedDouble:
                                    paraRange.ScanCurPos = paraRange.CachedText.Length;
                                    break;
                                case CheckResultStatus.Misspelled:
                                case CheckResultStatus.ChangeAll:
                                case CheckResultStatus.AlwaysIgnore:
                                case CheckResultStatus.Ignore:
                                case CheckResultStatus.CapitalizationError:
                                case CheckResultStatus.Double:
                                    {
                                        var wordLengthToMap = badWord.Word.Length;

                                        // Maps the character offset and length of the flagged word
                                        // back to a document range, which is used for matching,
                                        // selecting and replacing.
                                        var range = paraRange.Map.MapFromIndexInText(badWord.Position,
                                            wordLengthToMap);

                                        // An ignore-once entry counts only for this exact
                                        // occurrence: the same text, the same double-word flag and
                                        // the same start position.
                                        var ignoreOnce = _hostIgnoreOnceWordsList.Words.Any(iw =>
                                            iw.IsDoubleWord == (badWord.Status == CheckResultStatus.Double) &&
                                            range.StartPosition.CompareTo((DocumentPosition)iw.Position) == 0 &&
                                            string.Equals(iw.Word, badWord.Word));

                                        if (ignoreOnce)
                                        {
                                            paraRange.ScanCurPos = badWord.Position + badWord.Word.Length;
                                            break;
                                        }

                                        // A doubled word gets an empty replacement, which means it
                                        // is to be deleted.
                                        if (badWord.Status == CheckResultStatus.Double)
                                        {
                                            badWord.Replacement = string.Empty;
                                        }
                                        else if (badWord.Status != CheckResultStatus.ChangeAll)
                                        {
                                            // Whitespace-only suggestions are dropped, and a null
                                            // list becomes an empty one, so the consumer always
                                            // gets a usable list.
                                            badWord.Suggestions = _spellCheckerEngine.GetSuggestions(badWord.Word);
                                            if (badWord.Suggestions != null)
                                                badWord.Suggestions.RemoveAll(s => string.IsNullOrWhiteSpace(s));
                                            else
                                                badWord.Suggestions = new List<string>();

                                            {
                                                // Make sure the replacement word is the first of the suggestions
                                                if (badWord.Word == badWord.Replacement
                                                    &&
                                                    badWord.Suggestions.Any())
                                                {
                                                    badWord.Replacement = badWord.Suggestions[0];
                                                }
                                            }
                                        }

                                        // Automatic ChangeAll results skip the UI entirely. Every
                                        // other result takes two round trips, OnShowUI and then
                                        // OnBadWord, with the word selected in between.
                                        if (badWord.Status != CheckResultStatus.ChangeAll)
                                        {
                                            StartUiRequest();
                                            _consumer.OnShowUI(this);
                                            await WaitForUiResponseAsync();

                                            // A change while the UI was open abandons this result,
                                            // and the pending request is cleared on the next pass.
                                            if ((needRescan = NeedRescan()))
                                                break;

                                            SelectRange(range);

                                            StartUiRequest();
                                            _consumer.OnBadWord(badWord);
                                            await WaitForUiResponseAsync();

                                            if ((needRescan = NeedRescan()))
                                                break;
                                            // If the consumer only called ContinueWithUI, the
                                            // default answer deletes a doubled word and otherwise
                                            // applies Change with the current NewWord.
                                            if (_userResponse.Action == SpellcheckAction.NoResponse)
                                            {
                                                if (badWord.Status == CheckResultStatus.Double)
                                                {
                                                    _userResponse.Action = SpellcheckAction.ChangeOnce;
                                                    _userResponse.NewWord = string.Empty;
                                                }
                                                else
                                                {
                                                    _userResponse.Action = SpellcheckAction.Change;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Applies the engine's stored replacement without
                                            // asking the user.
                                            _userResponse.Action = SpellcheckAction.AutoChange;
                                            _userResponse.NewWord = badWord.Replacement;
                                        }

                                        var replaceWord = true;

                                        switch (_userResponse.Action)
                                        {
                                            // replaceWord stays true, so the selection is still
                                            // overwritten with NewWord, or deleted if NewWord is
                                            // empty.
                                            case SpellcheckAction.AddToUserDictionary:
                                                AddToDictionary(_userResponse.NewWord);
                                                _consumer.OnWordAddedToDictionary();
                                                break;
                                            case SpellcheckAction.Change:
                                            case SpellcheckAction.AutoChange:
                                                break;

                                            // Records oldWord to newWord in the engine through an
                                            // undoable command whose undo removes the mapping and
                                            // puts the caret back. The scope stays open in
                                            // _currentUndoScope while the automatic ChangeAll
                                            // results that follow are applied.
                                            case SpellcheckAction.ChangeAll:
                                                _currentUndoScope = new UndoScope(_editor, "ChangeAll");
                                                {
                                                    var oldWord = badWord.Word;
                                                    var newWord = _userResponse.NewWord;
                                                    var caretPos = new DocumentPosition(range.StartPosition);

                                                    new UndoableCommand(_editor.Document)
                                                        .Execute(_ => AddToChangeAll(oldWord, newWord),
                                                                   _ =>
                                                                   {
                                                                       RemoveFromChangeAll(oldWord);
                                                                       _editor.Document.CaretPosition.MoveToPosition(caretPos);
                                                                   });
                                                }
                                                break;
                                            // An empty NewWord makes the replacement step below
                                            // delete the selection.
                                            case SpellcheckAction.ChangeOnce:
                                                _userResponse.NewWord = string.Empty;
                                                break;

                                            // The ignore-once record is added as an undoable
                                            // command inside its own UndoScope. Its undo removes
                                            // the record and moves the caret back to the word.
                                            case SpellcheckAction.IgnoreOnce:
                                                using (var us = new UndoScope(_editor, "IgnoreOnce"))
                                                {
                                                    var ignoreWord = new IgnoreOnceWord
                                                    {
                                                        Word = badWord.Word,
                                                        IsDoubleWord = badWord.Status == CheckResultStatus.Double,
                                                        Position = new DocumentPosition(range.StartPosition)
                                                    };

                                                    new UndoableCommand(_editor.Document)
                                                        .Execute(_ => _hostIgnoreOnceWordsList.Add(ignoreWord),
                                                                _ =>
                                                                {
                                                                    _hostIgnoreOnceWordsList.Remove(ignoreWord);
                                                                    _editor.Document.CaretPosition.MoveToPosition((DocumentPosition)ignoreWord.Position);
                                                                });

                                                    _userResponse.NewWord = badWord.Word;
                                                    _document.Selection.Clear();
                                                    // Moves past the word without editing it. The later
                                                    // ignore-once match stops this occurrence from being
                                                    // flagged again.
                                                    paraRange.ScanCurPos = badWord.Position + badWord.Word.Length;
                                                    _document.CaretPosition.MoveToPosition(range.EndPosition);
                                                }
                                                replaceWord = false;
                                                break;

                                            // Records nothing, so a later pass over the same text
                                            // flags the word again.
                                            case SpellcheckAction.Ignore:
                                                _userResponse.NewWord = badWord.Word;
                                                _document.Selection.Clear();
                                                paraRange.ScanCurPos = badWord.Position + badWord.Word.Length;
                                                _document.CaretPosition.MoveToPosition(range.EndPosition);
                                                replaceWord = false;
                                                break;

                                            // Adds the word both to the ignore-all list and, for
                                            // this position, to the ignore-once list. The undo
                                            // reverses both and moves the caret back.
                                            case SpellcheckAction.IgnoreAll:
                                                _currentUndoScope = new UndoScope(_editor, "IgnoreAll");
                                                {
                                                    var ignoreWord = new IgnoreOnceWord
                                                    {
                                                        Word = badWord.Word,
                                                        IsDoubleWord = badWord.Status == CheckResultStatus.Double,
                                                        Position = new DocumentPosition(range.StartPosition)
                                                    };

                                                    new UndoableCommand(_editor.Document)
                                                        .Execute(_ =>
                                                        {
                                                            AddToIgnoreAll(ignoreWord.Word);
                                                            _hostIgnoreOnceWordsList.Add(ignoreWord);
                                                        },
                                                        _ =>
                                                        {
                                                            _hostIgnoreOnceWordsList.Remove(ignoreWord);
                                                            RemoveFromIgnoreAll(ignoreWord.Word);
                                                            _editor.Document.CaretPosition.MoveToPosition((DocumentPosition)ignoreWord.Position);
                                                        });

                                                    _userResponse.NewWord = badWord.Word;
                                                    _document.Selection.Clear();
                                                    paraRange.ScanCurPos = badWord.Position + badWord.Word.Length;
                                                    _document.CaretPosition.MoveToPosition(range.EndPosition);
                                                }
                                                replaceWord = false;
                                                break;

                                            // Undo edits the document. A change seen within
                                            // CHANGE_TIMEOUT restarts the pass so that the scan
                                            // positions are worked out again.
                                            case SpellcheckAction.Undo:
                                                var cmd = ApplicationCommands.Undo;
                                                if (cmd.CanExecute(null, _editor))
                                                {
                                                    cmd.Execute(null, _editor);
                                                    if (await WaitForDocChangeAsync(CHANGE_TIMEOUT))
                                                    {
                                                        // force the scanning position to be recalculated....
                                                        needRescan = true;
                                                    }
                                                }
                                                replaceWord = false;
                                                break;

                                            // Any action not handled above, including NoResponse
                                            // that reaches this point, ends the run with an
                                            // exception.
                                            default:
                                                throw new InvalidOperationException($"Unknown SpellCheck UI action: {_userResponse.Action}");
                                        }

                                        if (replaceWord)
                                        {
                                            // The checks for read-only ranges, non-deletable
                                            // ranges and document protection are turned off, so
                                            // the replacement is applied even in such ranges.
                                            var rdEditor = new RadDocumentEditor(_document)
                                            {
                                                RespectReadOnlyRanges = false,
                                                RespectNonDeletableRanges = false,
                                                RespectDocumentProtection = false
                                            };

                                            // Each replacement or deletion is wrapped in its own
                                            // "Spellcheck" undo scope.
                                            using (var us = new UndoScope(rdEditor, "Spellcheck"))
                                            {
                                                _document.CaretPosition.MoveToPosition(range.EndPosition);
                                                SelectRange(range, isDoubleWord: badWord.Status == CheckResultStatus.Double);
                                                if (string.IsNullOrEmpty(_userResponse.NewWord))
                                                {
                                                    rdEditor.Delete(true);
                                                }
                                                else
                                                {
                                                    rdEditor.Insert(_userResponse.NewWord);
                                                }
                                            }

                                            // Only a change that is actually observed within
                                            // CHANGE_TIMEOUT is absorbed. A timeout leaves the
                                            // source as it is.
                                            if (await WaitForDocChangeAsync(CHANGE_TIMEOUT))
                                            {
                                                // It's expected that the document will change as a result of the above code.
                                                // So we reset _docChangeTcs once we have made sure we know about the change.
                                                // Then, by the time we reach it in the next 'do' loop as implicity CheckForDocChanged(),
                                                // we will be able to confirm that the doc had been changed by the above code only.
                                                ResetDocChangeTcs();
                                            }

                                            // If the paragraph still has valid content, its text
                                            // is cached again and scanning continues from the word
                                            // at the caret. Otherwise the whole map is rebuilt.
                                            if (paraRange.HasValidContent)
                                            {
                                                paraRange.Repopulate();
                                                _document.CaretPosition.MoveToCurrentWordStart();
                                                paraRange.ScanCurPos = TextPosFromCaretPos(paraRange);
                                            }
                                            else
                                                needRescan = true;
                                        }

                                        if (needRescan)
                                            break;

                                        break;
                                    }
                                // Engine errors and unknown statuses end the run with a
                                // SpellcheckException, which reaches the caller of WorkAsync.
                                case CheckResultStatus.EngineError:
                                    throw new SpellcheckException($"Spellcheck engine returned an error: {badWord.Status}, word: {badWord.Word}");
                                default:
                                    throw new SpellcheckException($"Spellcheck engine returned unknown result for word: {badWord.Word}");
                            }
                        }

                        if (needRescan)
                            break;

                        // Marked completed only when it was scanned from offset 0 through to the
                        // end.
                        if (paraRange.ScanStartPos == 0 && paraRange.ScanCurPos >= paraRange.CachedText.Length)
                            paraRange.IsCompleted = true;
                    }

                    bool predicate(ParagraphRange pr) => !pr.IsCompleted;

                    // Searches forward for the next paragraph that is not completed, then wraps to
                    // index 0. For example, with 5 paragraphs, the current index 3 and only
                    // paragraph 1 still open, the forward search returns -1 and the wrap returns
                    // 1.
                    currentParaRangeIndex = _paragraphRanges.FindIndex(currentParaRangeIndex + 1, predicate);
                    if (currentParaRangeIndex < 0)
                        currentParaRangeIndex = _paragraphRanges.FindIndex(0, predicate);
                }

            } while (needRescan);
        }

        #endregion

        #region support methods

        /// <summary>
        /// May be called only once. It notifies OnStart, runs the loop and always notifies
        /// OnFinish. If the run was not cancelled, it puts the caret back at the start position or
        /// as close to it as it can.
        /// </summary>
        public async Task WorkAsync()
        {
            if (_mainTask != null)
                throw new InvalidOperationException();

            var cancelled = false;

            // Save the position on spell-check start
            var positionMap = new ContentTextMap(_document);
            var savedPos = new DocumentPosition(_document.CaretPosition);
            // The text index and the word are kept so the caret can be placed again even if the
            // saved position becomes invalid through edits.
            var savedPosIndex = positionMap.IndexFromPosition(savedPos);
            var savedCurrentWord = savedPos.GetCurrentWord();

            _consumer.OnStart(this);
            try
            {
                _mainTask = MainLoopAsync();
                await _mainTask;
            }
            catch (OperationCanceledException)
            {
                // Cancellation ends the run quietly, while any other exception propagates after
                // the finally block.
                cancelled = true;
            }
            finally
            {
                // A fresh request gives the consumer something to complete when it closes after
                // OnFinish. The wait gives up after CLOSE_DIALOG_TIMEOUT.
                ResetUiRequestTcs();

                // Make sure UI closes at the end, as if it is yet open, the latest change request will hang.
                StartUiRequest();

                _consumer.OnFinish(this);

                await Task.WhenAny(_uiRequestTcs.Task, Task.Delay(CLOSE_DIALOG_TIMEOUT));

                if (!cancelled)
                {
                    // Go to the saved location on spell-check start.
                    var savedCaretPos = new DocumentPosition(_document);

                    // If the saved position is still valid, it is used directly. If the word there
                    // is no longer the same, the caret goes to the start of the current word.
                    if (savedPos.GetCurrentInlineBox()?.IsValidPosition == true)
                    {
                        savedCaretPos.MoveToPosition(savedPos);

                        if (savedCaretPos.GetCurrentWord() != savedCurrentWord)
                        {
                            savedCaretPos.MoveToCurrentWordStart();
                        }

                        _document.CaretPosition.MoveToPosition(savedCaretPos);
                    }
                    else
                    {
                        positionMap = new ContentTextMap(_document);
                        // The saved index is clamped to the current text length. For example, an
                        // index of 120 in a document now 80 characters long becomes 80, and if no
                        // position maps, the caret goes to the end of the document.
                        if (savedPosIndex > positionMap.Text.Length)
                            savedPosIndex = positionMap.Text.Length;

                        var indexPos = positionMap.PositionFromIndex(savedPosIndex);
                        if (indexPos != null)
                        {
                            savedCaretPos.MoveToPosition(indexPos);
                            if (savedCaretPos.GetCurrentWord() != savedCurrentWord)
                            {
                                savedCaretPos.MoveToCurrentWordStart();
                            }
                        }
                        else
                        {
                            savedCaretPos.MoveToLastPositionInDocument();
                        }

                        _document.CaretPosition.MoveToPosition(savedCaretPos);
                    }
                }
            }
        }

        private void CaretPosition_PositionChanged(object sender, EventArgs e)
        {
        }

        private void CaretPosition_LocationChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Completes the current source. Later edits before the next reset do nothing, because
        /// TrySetResult succeeds only once.
        /// </summary>
        private void Document_DocumentContentChanged(object sender, EventArgs e)
        {
            _docChangeTcs.TrySetResult(Empty.Value);
        }


        private void FirstLayoutBox_ElementStructureChanged(object sender, EventArgs e)
        {
        }

        private void _document_DocumentElementRemoved(object sender, DocumentElementRemovedEventArgs e)
            {
            }

        private void _document_DocumentElementAdded(object sender, DocumentElementAddedEventArgs e)
        {
        }

        #endregion

        #region ISpellcheckHost

        void ISpellcheckProducer.Restart()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Completes the pending request without touching _userResponse.
        /// </summary>
        void ISpellcheckProducer.ContinueWithUI()
        {
            CompleteUiRequest();
        }

        /// <summary>
        /// Stores the answer before completing the request, so the loop reads the new values when
        /// it resumes.
        /// </summary>
        void ISpellcheckProducer.ContinueWithAction(SpellcheckAction action, string word)
        {
            _userResponse.Action = action;
            _userResponse.NewWord = word;
            CompleteUiRequest();
        }

        /// <summary>
        /// The loop then stops with OperationCanceledException, and WorkAsync does not restore the
        /// caret.
        /// </summary>
        void ISpellcheckProducer.Cancel(SpellcheckCursor cursorPosition)
        {
            RequestCancellation();
        }

        IList<string> ISpellcheckProducer.GetSuggestions(string word)
        {
            return _spellCheckerEngine.GetSuggestions(word);
        }

        public void AddToDictionary(string word)
        {
            _spellCheckerEngine.AddToUserDictionary(word);
        }

        /// <summary>
        /// Maps word to its replacement word2 in the engine, so that later CheckText calls report
        /// ChangeAll for it.
        /// </summary>
        public void AddToChangeAll(string word, string word2)
        {
            _spellCheckerEngine.AddToChangeAll(word, word2);
        }

        public void RemoveFromChangeAll(string word)
        {
            _spellCheckerEngine.RemoveFromChangeAll(word);
        }

        public void AddToIgnoreAll(string word)
        {
            _hostIgnoreAllWordsList.Add(word);
        }

        public void RemoveFromIgnoreAll(string word)
        {
            _hostIgnoreAllWordsList.Remove(word);
        }

        /// <summary>
        /// Only Undo depends on the editor's state. Every other action is reported as available.
        /// </summary>
        bool ISpellcheckProducer.CanExecuteAction(SpellcheckAction action)
        {
            switch (action)
            {
                case SpellcheckAction.Undo:
                    {
                        return ApplicationCommands.Undo.CanExecute(null, _editor);
                    }

                default:
                    {
                        return true;
                    }
            }
        }

        public void RemoveFromDictionary(string word)
        {
            _spellCheckerEngine.RemoveFromUserDictionary(word);
        }

        bool ISpellcheckProducer.IsSucceeded => _mainTask.Status == TaskStatus.RanToCompletion;

        bool ISpellcheckProducer.IsCompleted => _mainTask.IsCompleted;

        bool ISpellcheckProducer.IsCancellationRequested => _cts.IsCancellationRequested;

        bool ISpellcheckProducer.IsFaulted => _mainTask.IsFaulted;

        Exception ISpellcheckProducer.Error => _mainTask.Exception;

        ISpellcheckerOptions ISpellcheckProducer.SpellcheckerOptions => _editor.GetService<ISpellcheckerFactory>().SpellcheckerOptions;

        #endregion

        #region internal producer API

        /// <summary>
        /// Throws until MainLoopAsync has created the suspend source. After that, the loop reacts
        /// at its next yield or wait, notifies OnSuspended and blocks until Resume or cancellation.
        /// </summary>
        void ISpellcheckProducer.Suspend()
        {
            if (_suspendTcs == null)
            {
                throw new InvalidOperationException();
            }

            _suspendTcs.TrySetResult(Empty.Value);
        }

        /// <summary>
        /// Does nothing unless a suspension is in progress.
        /// </summary>
        void ISpellcheckProducer.Resume()
        {
            if (_resumeTcs != null)
                _resumeTcs.TrySetResult(Empty.Value);
        }

        #endregion

        #region IDispose & IServiceProvider

        /// <summary>
        /// Disposes any open ChangeAll or IgnoreAll undo scope and detaches every handler that the
        /// constructor attached.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (_disposed)
                return;

            _disposed = true;

            if (_currentUndoScope != null)
            {
                _currentUndoScope.Dispose();
                _currentUndoScope = null;
            }

            _spellCheckerEngine.Changed -= _spellCheckerEngine_Changed;
            _document.DocumentContentChanged -= Document_DocumentContentChanged;
            _document.CaretPosition.LocationChanged -= CaretPosition_LocationChanged;
            _document.CaretPosition.PositionChanged -= CaretPosition_PositionChanged;
            _document.DocumentElementAdded -= _document_DocumentElementAdded;
            _document.DocumentElementRemoved -= _document_DocumentElementRemoved;
        }

        /// <summary>
        /// Forwards the lookup to the editor, so consumers can resolve the editor's services
        /// through the producer.
        /// </summary>
        public object GetService(Type serviceType)
        {
            return ((IServiceProvider)_editor)?.GetService(serviceType);
        }

        #endregion

        /// <summary>
        /// The last answer from the consumer: the action to take and the word to insert, where an
        /// empty word means the selection is deleted.
        /// </summary>
        struct UserResponse
        {
            public SpellcheckAction Action;
            public string NewWord;
        }
    }
}
