using System;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Solridex.Editor.Common.Spellchecking;
using Solridex.Editor.TelerikEx.Cda;
using Solridex.Editor.TelerikEx.Utils;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.RichTextBoxUI.Menus;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.TextSearch;

namespace Solridex.Editor.TelerikEx.Spellcheck.Scayt
{
    internal class ScaytManager : IObservableUILayerSink, IDisposable
    {
        private const int UPDATE_WORDS_INTERVAL = 100;

        // ReSharper disable once NotAccessedField.Local

        // the indicator of when the main task should stop
        private CancellationTokenSource _cts;
        private bool _disposed;

        // editor and document
        private TelerikEditor _editor;
        private RadDocument _document;
        private ContextMenu _contextMenu;

        // spellchecking
        private ISpellchecker _spellCheckerEngine;
        private readonly IIgnoreAllWordsList _hostIgnoreAllWordsList;
        private readonly IIgnoreOnceWordsList _hostIgnoreOnceWordsList;

        // SCAYT
        private readonly HashSet<ParagraphRange> _paragraphRanges = new HashSet<ParagraphRange>();
        private readonly HashSet<BadWord> _badWords = new HashSet<BadWord>();

        // infrastructure
        private Task _mainTask, _cancellationTask;

        // last change position
        private DocumentPosition _lastChangePos;

        // keep track of pending scheduled task and ability to cancel it
        private DispatcherOperation _pendingUpdate;

        // events
        private event EventHandler ViewChanged;
        private event EventHandler ParagraphRangesChanged;
        private event EventHandler BadWordsChanged;

        private CancellationToken Token => _cts.Token;

        public ScaytManager(TelerikEditor editor, CancellationToken token)
        {
            // store reference to editor and document
            _editor = editor;
            _document = _editor.Document;
            _editor.DocumentChanging += _editor_DocumentChanging;

            // initialize spellchecking 
            _spellCheckerEngine = editor.GetService<ISpellcheckerFactory>().SpellcheckerEngine;

            // initialize links to host's dictionaries
            _hostIgnoreAllWordsList = editor.GetService<IIgnoreAllWordsList>();
            _hostIgnoreAllWordsList.Changed += _hostIgnoreAllWordsList_Changed;
            _hostIgnoreOnceWordsList = editor.GetService<IIgnoreOnceWordsList>();
            _hostIgnoreOnceWordsList.Changed += _hostIgnoreOnceWordsList_Changed;

            // subscribe to document change events
            _document.DocumentContentChanged += _document_DocumentContentChanged;
            _document.CaretPosition.LocationChanged += CaretPosition_LocationChanged;
            _document.CaretPosition.PositionChanged += CaretPosition_PositionChanged;

            // subscribe to context menu events
            _contextMenu = (ContextMenu)_editor.ContextMenu;
            _contextMenu.Showing += _contextMenu_Showing;

            // subscribe to layout mode events
            DependencyPropertyDescriptor.FromProperty(RadRichTextBox.LayoutModeProperty, _editor.GetType()).AddValueChanged(_editor, LayoutModeChangedHandler);

            // observe layer changes
            ObserveScaytUILayers();
            CustomUILayersBuilder.UILayersChanged += UILayersChangedEventHandler;

            // initialize and start the main task and make a fake wait task which stops after cancellation
            _cts = CancellationTokenSource.CreateLinkedTokenSource(token);
            // This delay never finishes on its own. It only ends in the cancelled state once the
            // linked source is cancelled.
            _cancellationTask = Task.Delay(-1, _cts.Token);
        }

        private CustomUILayersBuilder CustomUILayersBuilder => (CustomUILayersBuilder)_editor.UILayersBuilder;

        /// <summary>
        /// UI layers have changed, so we need to update the observation of our own layer
        /// </summary>
        private void UILayersChangedEventHandler(object sender, EventArgs e)
        {
            // we need to begin observing any ScaytUILayer
            ObserveScaytUILayers();
        }

        /// <summary>
        /// Update the view at some later time. Provides debouncing of updates with rapid changes, e.g. when dragging selection.
        /// </summary>
        private void ScheduleUpdateView(bool clear = false, bool now = false)
        {
            // Any pending update is aborted first, so a burst of calls leads to a single queued
            // repaint.
            if (_pendingUpdate != null)
            {
                _pendingUpdate.Abort();
                _pendingUpdate = null;
            }

            // Even after an immediate update, a queued one is still posted. Dispose relies on this
            // for a repaint once its state is cleared.
            if (now)
            {
                UpdateView(clear);
            }

            _pendingUpdate = Dispatcher.CurrentDispatcher.InvokeAsync(() => { UpdateView(clear); });
        }

        private bool IsValidActivePresenter()
        {
            return _editor?.ActiveEditorPresenter != null;
        }

        /// <summary>
        /// Check if the task should do any work
        /// </summary>
        private bool IsActive()
        {
            // No bad words are reported before WorkAsync has started the main task, or after it
            // ends or is cancelled.
            if (_disposed || _editor == null || _mainTask == null || _mainTask.IsCompleted || _cts.IsCancellationRequested)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Observe changes on each UI layer that is a ScaytUILayer. We want to know when their bounds change so
        /// that we can repaint them. The UILayersBuilder instance becomes available after the editor is fully initialized,
        /// so the call to this method initially has no effect but we install a UILayersChanged handler that calls it
        /// again, after the editor is fully initialized.
        /// </summary>
        private void ObserveScaytUILayers(bool observe = true)
        {
            foreach (ScaytUILayer layer in GetObservableUILayers())
            {
                layer.SetNotificationSink(observe ? this : null);
            }
        }

        /// <summary>
        /// UI layer view changed
        /// </summary>
        private void ScaytUILayerViewChangedHandler(object s, EventArgs e)
        {
            if (_disposed)
            {
                return;
            }

            ViewChanged?.Invoke(this, EventArgs.Empty);
        }

        private void LayoutModeChangedHandler(object s, EventArgs e)
        {
            if (_disposed)
            {
                return;
            }

            ObserveScaytUILayers();
            ViewChanged?.Invoke(this, EventArgs.Empty);
            ScheduleUpdateView();
        }

        private void _hostIgnoreAllWordsList_Changed(object sender, EventArgs e)
        {
            if (_disposed)
            {
                return;
            }

            ScheduleUpdateView();
        }

        private void _hostIgnoreOnceWordsList_Changed(object sender, EventArgs e)
        {
            if (_disposed)
            {
                return;
            }

            ScheduleUpdateView();
        }

        //
        // RUNTIME
        //

        private IEnumerable<ParagraphRange> RangesFromParagraphs(IEnumerable<Paragraph> paragraphs)
        {
            foreach (Paragraph paragraph in paragraphs.Where(p => !p.IsDeleted && !p.IsEmpty && p.Parent != null))
            {
                ParagraphRange pr = new ParagraphRange(paragraph);
                // An existing range is reused only if its paragraph, both ends and cached text all
                // match. Reusing it keeps its ScanStartPos and IsCompleted state, so an unchanged
                // paragraph is not rescanned.
                yield return _paragraphRanges.FirstOrDefault(pr2 => pr2.Paragraph == pr.Paragraph && pr2.Range.StartPosition.CompareTo(pr.Range.StartPosition) == 0
                    && pr2.Range.EndPosition.CompareTo(pr.Range.EndPosition) == 0
                    && string.Equals(pr2.CachedText, pr.CachedText)) ?? pr;
            }
        }

        private IEnumerable<Paragraph> GetCurrentParagraph()
        {
            var p = _document.CaretPosition.GetParagraph();
            if (p != null)
            {
                yield return p;
            }
        }

        private IEnumerable<ScaytUILayer> GetObservableUILayers()
        {
            return CustomUILayersBuilder.GetObservableUILayers().OfType<ScaytUILayer>();
        }

        /// <summary>
        /// Forget all bad words and paragraph ranges and repaint
        /// </summary>
        private void Restart()
        {
            _badWords.Clear();
            _paragraphRanges.Clear();
            UpdateView(true);
        }

        /// <summary>
        /// Get layout boxes belonging to bad words
        /// </summary>
        internal IEnumerable<LayoutBox> GetBadWordLayoutBoxes()
        {
            if (!IsActive())
            {
                return Enumerable.Empty<LayoutBox>();
            }

            if (_badWords.Any())
            {
                return GetBadWords().SelectMany(w => w.LayoutBoxes);
            }

            return Enumerable.Empty<LayoutBox>();
        }

        /// <summary>
        /// Get layout boxes that comprise given document positions`
        /// </summary>
        private static IEnumerable<LayoutBox> GetSpanBoxesBetween(DocumentPosition begin, DocumentPosition end)
        {
            InlineLayoutBox b = begin.GetCurrentInlineBox();
            InlineLayoutBox endBox = end.GetCurrentInlineBox();

            // When a position is not on a span box, it is moved to the next span box so that both
            // ends refer to text boxes.
            if (!(b is SpanLayoutBox))
            {
                begin = new DocumentPosition(begin);
                begin.MoveToNextSpanBox();
                b = begin.GetCurrentSpanBox();
            }

            if (!(endBox is SpanLayoutBox))
            {
                end = new DocumentPosition(end);
                end.MoveToNextSpanBox();
                endBox = end.GetCurrentSpanBox();
            }

            // Both ends are in the same span, or neither resolved. At most one box is returned.
            if (b?.Node == endBox?.Node)
            {
                if (b != null)
                {
                    yield return b;
                }

                yield break;
            }

            DocumentPosition current = new DocumentPosition(begin);
            while (b?.Node != endBox?.Node)
            {
                if (b != null)
                {
                    yield return b;
                }

                // The walk ends at the last span box even if the end node is never reached.
                if (!current.MoveToNextSpanBox())
                {
                    break;
                }

                b = current.GetCurrentSpanBox();
            }
        }

        /// <summary>
        /// Get BadWord that contains given document position, if any
        /// </summary>
        private BadWord BadWordFromPosition(DocumentPosition pos)
        {
            return GetBadWords().FirstOrDefault(w => w.TextRange.ContainsPos(pos));
        }

        private IEnumerable<BadWord> GetBadWords()
        {
            // Words that are being edited, that were ignored, or that are on an ignore list are
            // left out. Repeated words are not covered by the ignore-all list. An ignore-once
            // entry matches only the same word and kind at the same start position, and only while
            // it is intact.
            return _badWords.Where(w =>
            {
                if (!w.IsBeingEdited && !w.IsIgnored)
                {
                    if (!w.IsDoubleWord && _hostIgnoreAllWordsList.Words.Contains(w.Word))
                    {
                        return false;
                    }

                    if (_hostIgnoreOnceWordsList.Words.Any(w2 => string.Compare(w.Word, w2.Word) == 0 && w.IsDoubleWord == w2.IsDoubleWord
                        && w.TextRange.StartPosition.CompareTo((DocumentPosition)w2.Position) == 0 && _hostIgnoreOnceWordsList.IsIntact(w2)))
                    {
                        return false;
                    }

                    return true;
                }

                return false;
            });
        }

        //
        // DATA
        //

        public async Task WorkAsync()
        {
            // This may be called only once per instance. A second call throws.
            if (_mainTask != null)
            {
                throw new InvalidOperationException(nameof(_mainTask));
            }

            _mainTask = MainTaskAsync();
            await _mainTask;
        }

        //
        // MAIN TASK
        //

        private async Task BuildParagraphRangesAsync()
        {
            TaskCompletionSource<Empty> changedTcs = null;
            // On cancellation the current wait is cancelled, which ends the loop with an exception
            // that Task.WhenAll in the main task passes on.
            using (Token.Register(() => changedTcs?.TrySetCanceled(), true))
            {
                // An engine change or an added dictionary word makes every earlier result stale,
                // so all state is dropped before the next pass.
                EventHandler engineChangedHandler = (a, b) =>
                {
                    Restart();
                    changedTcs?.TrySetResult(Empty.Value);
                };
                EventHandler viewChangedHandler = (a, b) => { changedTcs?.TrySetResult(Empty.Value); };
                _spellCheckerEngine.Changed += engineChangedHandler;
                _spellCheckerEngine.WordAdded += engineChangedHandler;
                ViewChanged += viewChangedHandler;
                try
                {
                    while (true)
                    {
                        Token.ThrowIfCancellationRequested();
                        // A fresh completion source is made for each pass. Handlers that fire
                        // during the pass complete this one, so the wait below returns at once and
                        // no change is lost.
                        changedTcs = new TaskCompletionSource<Empty>(TaskCreationOptions.RunContinuationsAsynchronously);

                        if (IsValidActivePresenter())
                        {
                            var updateContextsInfo =
                                from layer in GetObservableUILayers()
                                where layer.IsVisible()
                                select layer.LastUpdateContext
                                into updateContext
                                where updateContext?.Presenter?.Owner == _editor
                                select updateContext;

                            foreach (var ctx in updateContextsInfo)
                            {
                                var paragraphs = ctx.GetVisibleLayoutBoxes<ParagraphLayoutBox>().Select(box => box.AssociatedParagraph).ToArray();
                                if (paragraphs.Any())
                                {
                                    // The caret's paragraph is always included, even when it is
                                    // off screen, so the word being typed is still checked.
                                    var pr1 = GetCurrentParagraph();
                                    var paragraphSelection = pr1.Union(paragraphs);
                                    ParagraphRange[] paragraphRanges = RangesFromParagraphs(paragraphSelection).ToArray();
                                    // The set is replaced, not merged, so paragraphs that scrolled
                                    // out of view stop being scanned.
                                    _paragraphRanges.Clear();
                                    _paragraphRanges.UnionWith(paragraphRanges);
                                    ParagraphRangesChanged?.Invoke(this, EventArgs.Empty);
                                }
                            }

                            await CooperativeExecution.Yield(Token);
                        }

                        // This waits for an engine change or a view change before the visible
                        // paragraphs are collected again.
                        await changedTcs.Task;
                    }
                }
                finally
                {
                    _spellCheckerEngine.Changed -= engineChangedHandler;
                    _spellCheckerEngine.WordAdded -= engineChangedHandler;
                    ViewChanged -= viewChangedHandler;
                }
            }
        }

        // Scan paragraph ranges and collects bad words, creating a BadWord instance for each bad word found.
        // This works as follows:
        // 1) For each paragraph in the set of paragraph ranges
        // 2) subject the text block representing the range to the spell engine to find miss-spelled words
        // 3) collect new ones, letting the UI know should this happen
        // This is repeated until spell engine reports that it's done.
        // Stops when all paragraphs have been scanned.
        private async Task ScanAllParagraphRangesAsync()
        {
            TaskCompletionSource<Empty> changedTcs = null;
            using (Token.Register(() => changedTcs?.TrySetCanceled(), true))
            {
                EventHandler restartHandler = (s, a) => { changedTcs?.TrySetResult(Empty.Value); };
                ParagraphRangesChanged += restartHandler;

                try
                {
                    while (true)
                    {
                        Token.ThrowIfCancellationRequested();
                        changedTcs = new TaskCompletionSource<Empty>(TaskCreationOptions.RunContinuationsAsynchronously);

                        // iterate the paragraphs intersecting the visible layout area
                        var prs = _paragraphRanges.ToArray();

                        foreach (var paragraphRange in prs)
                        {
                            Token.ThrowIfCancellationRequested();
                            if (!paragraphRange.IsCompleted)
                            {
                                try
                                {
                                    await ScanParagraphRangeAsync(paragraphRange, changedTcs.Task);
                                }
                                // ReSharper disable once EmptyGeneralCatchClause
                                catch (ParagraphRangeMapException)
                                {
                                    // ignored
                                }
                            }

                            if (changedTcs.Task.IsCompleted)
                            {
                                break;
                            }
                        }

                        await changedTcs.Task;
                        await CooperativeExecution.Yield(Token);
                    }
                }
                finally
                {
                    ParagraphRangesChanged -= restartHandler;
                }
            }
        }

        // reusable method for scanning a paragraph and creating bad words
        private async Task ScanParagraphRangeAsync(ParagraphRange paragraphRange, Task changedTask)
        {
            bool more = true;
            bool changed = false; // did range change during our operation?

            EventHandler onChanged = (a, b) => { changed = true; };
            ViewChanged += onChanged;

            try
            {
                // remove all already existing bad words for the associated paragraph - if we find new ones, it is because the range changed
                _badWords.RemoveWhere(w => w.Parent == paragraphRange.Paragraph);
                bool initialProvideSuggestions;
                CheckResult result;
                while (more)
                {
                    // task handling
                    // ReSharper disable once MethodSupportsCancellation
                    await CooperativeExecution.Yield(Token);
                    // This check runs after each yield, because the paragraph may have become
                    // empty or gained a section title while the loop was paused.
                    if (paragraphRange.Paragraph.IsEmpty || paragraphRange.Paragraph.Inlines.OfType<SectionTitleRangeStart>().Any(s => s.SectionLevel >= 0))
                    {
                        // empty paragraphs don't need spell-checking and prevent scayt-manager
                        // from reverting text selection to original for cases where codewords
                        // are also at the beginning of paragraphs.
                        return;
                    }

                    // Stop only when something changed and this range is no longer current or its
                    // text is different. A change that leaves the range current and intact lets
                    // the scan go on from ScanStartPos.
                    if ((changed || changedTask.IsCompleted) && (!_paragraphRanges.Contains(paragraphRange) || !paragraphRange.IsIntact))
                    {
                        return;
                    }

                    changed = false;

                    // Suggestions are switched off only for this call and then restored in the
                    // finally block, so a failing check cannot leave the engine in that state.
                    // Suggestions are fetched later, when the menu opens.
                    initialProvideSuggestions = _spellCheckerEngine.ProvideSuggestions;
                    _spellCheckerEngine.ProvideSuggestions = false; // Be fast.
                    try
                    {
                        result = _spellCheckerEngine.CheckText(paragraphRange.CachedText, _hostIgnoreAllWordsList.Words, null, paragraphRange.ScanStartPos);
                    }
                    finally
                    {
                        _spellCheckerEngine.ProvideSuggestions = initialProvideSuggestions;
                    }

                    switch (result.Status)
                    {
                        // Pause is treated like Done: the paragraph is marked completed and is not
                        // resumed from ScanStartPos.
                        case CheckResultStatus.Done:
                        case CheckResultStatus.Pause:
                            more = false;
                            break;
                        case CheckResultStatus.DoNotIndex:
                        case CheckResultStatus.ExcludedWord:
                        case CheckResultStatus.Punctuator:
                        case CheckResultStatus.SingleLetter:
                        case CheckResultStatus.SingleWord:
                        case CheckResultStatus.DoubleWord:
                            var wordLen = result.Word.Length;
                            // The engine's position and length index into the paragraph's cached
                            // text. The map turns them into document positions, and a failed
                            // mapping throws ParagraphRangeMapException, which the scan loop
                            // catches so it can move on to the next paragraph.
                            TextRange textRange = paragraphRange.Map.MapFromIndexInText(result.Position, wordLen);
                            if (textRange == null)
                            {
                                throw new ParagraphRangeMapException("SCAYT mapping");
                            }

                            var isDoubleWord = result.Status == CheckResultStatus.DoubleWord;
                            // A word already found at the same paragraph, offset, text, kind and
                            // document span is not added again. Without this check, rescans would
                            // raise BadWordsChanged for every word on every pass.
                            if (!_badWords.Any(w => w.Parent == paragraphRange.Paragraph && w.Position == result.Position && string.Equals(w.Word, result.Word)
                                && w.IsDoubleWord == isDoubleWord && w.TextRange.StartPosition.CompareTo(textRange.StartPosition) == 0
                                && w.TextRange.EndPosition.CompareTo(textRange.EndPosition) == 0 && w.IsIntact))
                            {
                                BadWord badWord = new BadWord
                                {
                                    Word = result.Word,
                                    Position = result.Position,
                                    TextRange = textRange,
                                    IsDoubleWord = isDoubleWord,
                                    IsBeingEdited = textRange.ContainsPos(_document.CaretPosition),
                                    Suggestions = null
                                };
                                _badWords.Add(badWord);
                                BadWordsChanged?.Invoke(this, EventArgs.Empty);
                            }

                            // Resume after the flagged word. With a word at position 10 of length
                            // 5, the next check starts at 15. Once this reaches the cached text
                            // length, the paragraph is finished.
                            paragraphRange.ScanStartPos = result.Position + result.Word.Length;
                            if (paragraphRange.ScanStartPos >= paragraphRange.CachedText.Length)
                            {
                                more = false;
                            }

                            break;
                        case CheckResultStatus.Error:
                            throw new SpellcheckException($"Spellcheck engine returned an error: {result.Status}, word: {result.Word}");
                        case CheckResultStatus.Sink:
                        default:
                            throw new SpellcheckException($"Spellcheck engine returned unknown result for word: {result.Word}");
                    }
                }

                if (!more)
                {
                    paragraphRange.IsCompleted = true;
                }
            }
            finally
            {
                ViewChanged -= onChanged;
            }
        }

        private async Task UpdateBadWordsAsync()
        {
            TaskCompletionSource<Empty> changedTcs = null;
            using (Token.Register(() => changedTcs?.TrySetCanceled(), true))
            {
                EventHandler updateWordsHandler = (a, b) => { changedTcs?.TrySetResult(Empty.Value); };
                _document.DocumentContentChanged += updateWordsHandler;
                BadWordsChanged += updateWordsHandler;

                try
                {
                    while (true)
                    {
                        // The delay starts before the pass, so passes happen at most once every
                        // UPDATE_WORDS_INTERVAL milliseconds, and only after a content or bad-word
                        // change has also arrived.
                        var delay = Task.Delay(UPDATE_WORDS_INTERVAL, Token);
                        changedTcs = new TaskCompletionSource<Empty>(TaskCreationOptions.RunContinuationsAsynchronously);

                        foreach (var badWord in _badWords.ToArray())
                        {
                            Token.ThrowIfCancellationRequested();

                            // ignore out of date bad words (this will happen when document is changed in such a way
                            // that a bad word (typically) is split into two or more entirely new bad words)
                            if (!badWord.IsIntact)
                            {
                                _badWords.Remove(badWord);
                                continue;
                            }

                            if (badWord.IsBeingEdited)
                            {
                                if (!badWord.TextRange.ContainsPos(_document.CaretPosition))
                                {
                                    badWord.IsBeingEdited = false;
                                }
                            }
                            else
                            {
                                // A non-null _lastChangePos means the content changed after the
                                // last caret location change, so the caret entering a word here
                                // counts as typing in it.
                                if (_lastChangePos != null)
                                {
                                    if (badWord.TextRange.ContainsPos(_document.CaretPosition))
                                    {
                                        badWord.IsBeingEdited = true;
                                    }
                                }
                            }
                        }

                        ScheduleUpdateView();

                        // All three must finish: the yield, a change signal and the minimum
                        // interval.
                        await Task.WhenAll(CooperativeExecution.Yield(Token), changedTcs.Task, delay);
                    }
                }
                finally
                {
                    BadWordsChanged -= updateWordsHandler;
                    _document.DocumentContentChanged -= updateWordsHandler;
                }
            }
        }

        private void UpdateView(bool clear)
        {
            _editor?.UpdateEditorLayout(false);
        }

        // Main task
        // Stops when _mainTaskCancellation guard is cancelled (along with any subsidiary tasks)
        private async Task MainTaskAsync()
        {
            try
            {
                // If any of the three loops fails or is cancelled, WhenAll waits for the other two
                // before the finally block runs.
                await Task.WhenAll(BuildParagraphRangesAsync(), ScanAllParagraphRangesAsync(), UpdateBadWordsAsync());
            }
            finally
            {
                // After dispose, the word list is already cleared and a repaint is already
                // scheduled, and the editor may be gone.
                if (!_disposed)
                {
                    _badWords.Clear();
                    UpdateView(true);
                }
            }
        }

        // Document position has changed. If this is related to editing then LastChangePos will not have been set
        // because changes preceded the position change. Therefore if LastChangePos is still not set (null) then
        // we know this change related to navigation, so the update task is told to check which words are being edited.
        private void CaretPosition_PositionChanged(object sender, EventArgs e)
        {
            if (_disposed)
            {
                return;
            }

            // The content-changed handler sets _lastChangePos and the location-changed handler
            // clears it. Null here therefore means the caret moved by navigation, so being-edited
            // flags are checked again.
            if (_lastChangePos == null)
            {
                // not a change relating to editing
                BadWordsChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        // Document position has changed. We can handle this.
        private void CaretPosition_LocationChanged(object sender, EventArgs e)
        {
            if (_disposed)
            {
                return;
            }

            _lastChangePos = null;
        }

        // Document content has changed. 
        private void _document_DocumentContentChanged(object sender, EventArgs e)
        {
            if (_disposed)
            {
                return;
            }

            _lastChangePos = new DocumentPosition(_document.CaretPosition);
        }

        // remove ignored words from list of bad words
        private void ForgetIgnoredWord(BadWord badWord)
        {
            bool changed = false;
            if (badWord.IsDoubleWord)
            {
                badWord.IsIgnored = true;
            }
            else
            {
                changed = _badWords.Remove(badWord);
                // Ignoring a single word also removes every other intact occurrence of the same
                // text. A repeated word is only flagged as ignored, so that occurrence alone is
                // hidden.
                if (_badWords.RemoveWhere(w => !w.IsDoubleWord && string.Compare(w.Word, badWord.Word) == 0 && w.IsIntact) > 0)
                {
                    changed = true;
                }
            }

            // When nothing was removed, no loop is woken, so the view is repainted directly.
            if (changed)
            {
                BadWordsChanged?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                ScheduleUpdateView();
            }
        }

        // remove misspelled words from list of bad words
        private void ForgetWord(BadWord badWord)
        {
            if (_badWords.Remove(badWord))
            {
                BadWordsChanged?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                ScheduleUpdateView();
            }
        }

        /// <summary>
        /// User wants to delete a bad word
        /// </summary>
        private void DeleteWord(BadWord badWord)
        {
            ReplaceWord(badWord, string.Empty);
        }

        /// <summary>
        /// User wants to replace a bad word with a different one
        /// </summary>
        private void ReplaceWord(BadWord badWord, string replacement)
        {
            // The spellcheck edit bypasses read-only ranges, non-deletable ranges and document
            // protection.
            RadDocumentEditor editor = new RadDocumentEditor(_document)
            {
                RespectReadOnlyRanges = false,
                RespectNonDeletableRanges = false,
                RespectDocumentProtection = false
            };

            // In SCAYT word wasn't deleted (or replaced) as undo point.
            // Need to wrap it with UndoScope
            using (new UndoScope(editor, "Spellcheck", false))
            {
                DocumentSelection selection = _document.Selection;
                selection.BeginUpdate();
                try
                {
                    // clear any existing selection - the set value shouldn't intersect with it
                    selection.Clear();

                    // create a DocumentPosition that is the end of the bad word
                    DocumentPosition end = new DocumentPosition(badWord.TextRange.EndPosition);

                    // force if it's at the end
                    end.MoveToPrevious();
                    end.MoveToNext();

                    // deal with double-words by extending the scope of the delete operation to include the double space
                    // why is end likely be in the middle of the following word. Need to do the MoveToNextWordStart() operation,
                    // but it's invalid if there is no next word start - only by checking whether the preceding 'dead' characters
                    // contain a space can we survey where we are
                    DocumentPosition start = new DocumentPosition(badWord.TextRange.StartPosition);
                    // For a repeated word, the start is moved back to the end of the previous
                    // word, so that the single space between them is deleted too. With a different
                    // gap, the original start is kept.
                    if (badWord.IsDoubleWord)
                    {
                        start.MoveToPreviousWordStart();
                        start.MoveToCurrentWordEnd();
                        if (!string.Equals(" ", start.GetTextBetweenPositions(badWord.TextRange.StartPosition)))
                        {
                            // revert to original scope
                            start = badWord.TextRange.StartPosition;
                        }
                    }

                    // set the Primary (Caret) position to the end point for delete
                    _document.CaretPosition.MoveToPosition(end);

                    // set the Secondary (Selection Start) positions to the start point for delete
                    selection.SetSelectionStart(start);

                    // set the extent of the selection end point
                    selection.AddSelectionEnd(end);

                    // An empty or null replacement deletes the word.
                    if (string.IsNullOrEmpty(replacement))
                    {
                        editor.Delete(true);
                    }
                    else
                    {
                        editor.Insert(replacement);
                    }

                    selection.Clear();
                    ForgetWord(badWord);
                }
                finally
                {
                    selection.EndUpdate();
                }
            }
        }

        /// <summary>
        /// User wants to ignore a bad word (or all bad words)
        /// </summary>
        private void IgnoreWord(BadWord badWord)
        {
            if (!badWord.IsIntact)
            {
                return;
            }

            // The undo action moves the caret back to the start of the ignored word.
            var ignoreWord = new IgnoreOnceWord
            {
                Word = badWord.Word,
                IsDoubleWord = badWord.IsDoubleWord,
                Position = new DocumentPosition(badWord.TextRange.StartPosition)
            };
            UndoableCommand command = new UndoableCommand(_editor.Document);
            if (badWord.IsDoubleWord)
            {
                command.Execute(doc =>
                {
                    _hostIgnoreOnceWordsList.Add(ignoreWord);
                    ForgetIgnoredWord(badWord);
                }, doc =>
                {
                    _hostIgnoreOnceWordsList.Remove(ignoreWord);
                    _editor.Document.CaretPosition.MoveToPosition((DocumentPosition)ignoreWord.Position);
                    // Undo clears every word and range so the restored word is found again.
                    // ViewChanged wakes the range builder.
                    Restart();
                    ViewChanged?.Invoke(this, EventArgs.Empty);
                });
            }
            else
            {
                command.Execute(doc =>
                {
                    _hostIgnoreAllWordsList.Add(ignoreWord.Word);
                    ForgetIgnoredWord(badWord);
                }, doc =>
                {
                    _hostIgnoreAllWordsList.Remove(ignoreWord.Word);
                    _editor.Document.CaretPosition.MoveToPosition((DocumentPosition)ignoreWord.Position);
                    Restart();
                    ViewChanged?.Invoke(this, EventArgs.Empty);
                });
            }
        }

        /// <summary>
        /// Add a bad word to the dictionary, so it is never encountered again
        /// </summary>
        private void AddWord(BadWord badWord)
        {
            if (!badWord.IsIntact)
            {
                return;
            }

            // The engine raises WordAdded, which restarts the scanning loop.
            _spellCheckerEngine.AddToUserDictionary(badWord.Word);
            ForgetWord(badWord);
        }

        //
        // EVENT HANDLERS
        //

        // a context menu event
        private void _contextMenu_Showing(object sender, ContextMenuEventArgs e)
        {
            if (_disposed)
            {
                return;
            }

            if (IsActive())
            {
                // The menu is offered only with no selection, for the bad word under the caret.
                if (_document.Selection.IsEmpty)
                {
                    // get bad word for caret position
                    DocumentPosition caretPos = _document.CaretPosition;
                    BadWord badWord = BadWordFromPosition(caretPos);
                    if (badWord == null || badWord.IsIgnored)
                    {
                        return;
                    }

                    ContextMenuGroup group = new ContextMenuGroup();

                    if (badWord.IsDoubleWord)
                    {
                        // add a menu item to help correct the problem
                        RadMenuItem correctRepeatedWordItem = new RadMenuItem
                        {
                            Header = "Delete Repeated Word"
                        };
                        correctRepeatedWordItem.Click += (a, b) => { DeleteWord(badWord); };
                        group.Add(correctRepeatedWordItem);
                    }
                    else
                    {
                        // Suggestions are fetched once and cached on the word. A null result is
                        // treated as empty, and blank entries are dropped.
                        if (badWord.Suggestions == null)
                        {
                            // Fetch suggestions on click, we can't wait until the background thread brings them to us on time.
                            badWord.Suggestions = (_spellCheckerEngine.GetSuggestions(badWord.Word) ?? Enumerable.Empty<string>()).Where(s => !string.IsNullOrWhiteSpace(s)).ToArray();
                        }

                        if (badWord.Suggestions.Any())
                        {
                            // add a menu item for each suggestion
                            foreach (var item in badWord.Suggestions)
                            {
                                RadMenuItem menuItem = new RadMenuItem
                                {
                                    Header = item
                                };
                                menuItem.Click += (a, b) => { ReplaceWord(badWord, item); };
                                group.Add(menuItem);
                            }

                            // add a separator
                            group.Add(new RadMenuItem() { IsSeparator = true });
                        }
                    }

                    // add an "ignore" menu item
                    RadMenuItem ignoreItem = new RadMenuItem
                    {
                        Header = badWord.IsDoubleWord ? "Ignore Repeated Word" : "Ignore All"
                    };
                    ignoreItem.Click += (a, b) => { IgnoreWord(badWord); };
                    group.Add(ignoreItem);

                    if (!badWord.IsDoubleWord)
                    {
                        // add an "Add to dictionary" menu item
                        RadMenuItem addWordItem = new RadMenuItem
                        {
                            Header = "Add to Dictionary"
                        };
                        addWordItem.Click += (a, b) => { AddWord(badWord); };
                        group.Add(addWordItem);
                    }

                    // Inserted at index 0, so the spelling items come before the editor's own menu
                    // groups.
                    e.ContextMenuGroupCollection.Insert(0, group);
                }
            }
        }

        /// <summary>
        /// Document is going to be replaced, and likely the editor will be reused with a new ScaytManager, so get rid of this one
        /// </summary>
        private void _editor_DocumentChanging(object sender, EventArgs e)
        {
            if (_disposed)
            {
                return;
            }

            // The document is about to change, so this manager disposes itself.
            Dispose();
        }

        public void Dispose()
        {
            // protect against multiple dispose calls
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            // Clearing the events first stops any loop that is still running from reacting to
            // changes during teardown.
            ViewChanged = null;
            BadWordsChanged = null;
            ParagraphRangesChanged = null;

            // stop handling layers change event
            CustomUILayersBuilder.UILayersChanged -= UILayersChangedEventHandler;

            // editor document is going to be replaced, so cancel subscriptions and clean up
            _editor.DocumentChanging -= _editor_DocumentChanging;

            // unhook from host's dictionaries
            _hostIgnoreAllWordsList.Changed -= _hostIgnoreAllWordsList_Changed;
            _hostIgnoreOnceWordsList.Changed -= _hostIgnoreOnceWordsList_Changed;

            // unsubscribe to document change events
            _document.DocumentContentChanged -= _document_DocumentContentChanged;
            _document.CaretPosition.LocationChanged -= CaretPosition_LocationChanged;
            _document.CaretPosition.PositionChanged -= CaretPosition_PositionChanged;

            // unsubscribe from context menu events
            _contextMenu.Showing -= _contextMenu_Showing;

            // unsubscribe from layout mode events
            DependencyPropertyDescriptor.FromProperty(RadRichTextBox.LayoutModeProperty, _editor.GetType()).RemoveValueChanged(_editor, LayoutModeChangedHandler);

            // Clear the list of bad words and repaint for an empty list of bad words
            _badWords.Clear();

            // Stop observing ScaytLayers for bound changes
            ObserveScaytUILayers(false);
            // This repaints now and again later, so the editor redraws with no bad words.
            ScheduleUpdateView(true, true);

            // when the main task completes, we will no longer need many of the following fields, so objects can be collected as required
            void Action(Task a)
            {
                _contextMenu = null;
                _document = null;
                _editor = null;
                _paragraphRanges.Clear();
            }

            // While the main task is running, the references are released on the UI context only
            // after it ends, so its finally blocks can still use them. Cancel comes after the
            // continuation is attached.
            if (_mainTask != null && !_mainTask.IsCompleted)
            {
                // wait for the task to end
                _mainTask.ContinueWith(Action, CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.FromCurrentSynchronizationContext());

                // signal the task to stop
                _cts?.Cancel();
            }
            else
            {
                Action(null);
            }
        }

        void IObservableUILayerSink.OnViewChanged(IObservableUILayer layer)
        {
            ViewChanged?.Invoke(this, EventArgs.Empty);
        }

        //
        // INNER TYPE
        //

        private class BadWord
        {
            private string _cachedText;
            private TextRange _range;

            public Paragraph Parent { get; private set; }
            public string Word { get; set; }
            public int Position { get; set; }
            public LayoutBox[] LayoutBoxes { get; private set; }

            public TextRange TextRange
            {
                get => _range;
                set
                {
                    _range = value;
                    // Setting the range also captures the paragraph, the first span box, the text
                    // and the layout boxes. IsIntact compares against this snapshot.
                    SpanLayoutBox = _range.StartPosition.GetCurrentSpanBox();
                    Parent = _range.StartPosition.GetCurrentParagraphBox().AssociatedParagraph;
                    _cachedText = _range.StartPosition.GetTextBetweenPositions(_range.EndPosition, false);
                    LayoutBoxes = ScaytManager.GetSpanBoxesBetween(_range.StartPosition, _range.EndPosition).ToArray();
                }
            }

            public SpanLayoutBox SpanLayoutBox { get; private set; }
            public IEnumerable<string> Suggestions { get; set; }

            public bool IsDoubleWord { get; set; }
            public bool IsIgnored { get; set; }
            public bool IsBeingEdited { get; set; }

            public bool IsIntact
            {
                get
                {
                    // A word is stale if its paragraph is deleted, its first span was removed, or
                    // its text is no longer the same.
                    if (Parent.IsDeleted || SpanLayoutBox.IsRemoved)
                    {
                        return false;
                    }

                    return string.Compare(_cachedText, _range.StartPosition.GetTextBetweenPositions(_range.EndPosition, false)) == 0;
                }
            }
        } // BadWord
    } // ScaytManager
}
