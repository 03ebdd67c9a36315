/*
 * Customizes a Telerik rich text editor: the constructor sets the theme, caret, UI layers and
 * editor subsystems, and the overrides intercept keyboard, mouse and command events. Paste is the
 * longest path: the clipboard fragment is checked, its alignment and list membership are adapted
 * to the caret's paragraph, redundant single-cell wrapper tables are flattened, and the result is
 * written back to the clipboard before the base paste reads it. Deletion always runs as
 * OnPreDelete, then the base delete, then OnPostDelete, with OnPreDelete able to veto it and
 * leaving _isListItem and _deleteCaretScope for the later steps. The Insert key state captured in
 * OnKeyDown is read later when text is inserted, and _listeners receive section-title clicks.
 */
using Solridex.Editor.Common;
using Solridex.Editor.TelerikEx.AutoText;
using Solridex.Editor.TelerikEx.Cda;
using Solridex.Editor.TelerikEx.Extension;
using Solridex.Editor.TelerikEx.Highlighter;
using Solridex.Editor.TelerikEx.HorizontalRule;
using Solridex.Editor.TelerikEx.QT;
using Solridex.Editor.TelerikEx.Utils;
using Solridex.Editor.TelerikEx.VoiceCursor;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.RichTextBoxCommands;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.UI;
using Telerik.Windows.Documents.UI.Layers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Documents.Layout;
using PropertyPath = System.Windows.PropertyPath;

#pragma warning disable 1591
namespace Solridex.Editor.TelerikEx
{
    public partial class TelerikEditor : RadRichTextBox, IEditor, ITelerikEditor, IServiceProvider
    {
        /// <summary>
        /// Creates the caret and theme, then assigns the UI layers builder and initializes the
        /// subsystems before the spell checking, mini toolbar, layout and selection settings are
        /// applied.
        /// </summary>
        public TelerikEditor()
        {
            // A synchronous caret factory replaces the default one.
            this.CaretFactory = new SynchronousCaretFactory();

            // Set default style => default style is Windows7
            StyleManager.ApplicationTheme = new Windows7Theme();
            this.UpdateBindings();

            this.UILayersBuilder = new CustomUILayersBuilder(this);
            this.InitializeEditorCdaSubsystem();
            this.InitializeEditorQTSubsystem();
            this.InitializeEditorVoiceCursorSubsystem();

            this.InitializeEditorSpellcheckSubsystem();
            this.InitializeEditorAutoTextSubsystem();
            this.InitializeContextMenuSubsystem();

            this.IsSpellCheckingEnabled = false;    // Far from optimal, but we need to call it after all internal stuff has been set up.
            this.IsSelectionMiniToolBarEnabled = false;
            this.LayoutMode = Telerik.Windows.Documents.Model.DocumentLayoutMode.Paged;
            // A fresh SelectionState replaces whatever selection state was set during
            // initialization.
            this.Selection = new SelectionState();
            // Publishes this control's clipboard manager through the static ClipboardManagerEx,
            // which the paste and copy code below use; the cast throws if the manager does not
            // implement IClipboardManager.
            ClipboardManagerEx.ClipboardManager = (IClipboardManager)ClipboardManager;

        }

        /// <summary>
        /// Wraps a command handler so failures are logged to the editor trace source. A
        /// cancellation is logged as information and swallowed. Any other exception is logged as an
        /// error, then swallowed if it is a NoncriticalEditorException and rethrown unchanged
        /// otherwise.
        /// </summary>
        internal static ExecutedRoutedEventHandler GetSafeHandler(ExecutedRoutedEventHandler handler)
        {
            return new ExecutedRoutedEventHandler(
                (s, e) =>
                {
                    try
                    {
                        handler(s, e);
                    }
                    catch (OperationCanceledException)
                    {
                        s_editorTraceSource.TraceEvent(TraceEventType.Information, 0, $"Cancellation while executing command '{e.Command}'");
                    }
                    catch (Exception ex)
                    {
                        s_editorTraceSource.TraceEvent(TraceEventType.Error, 0, $"Error executing command '{e.Command}': {ex.Message}");
                        if (ex is NoncriticalEditorException)
                            return;
                        // A bare throw keeps the original stack trace of the failing handler.
                        throw;
                    }
                });
        }

        #region Command and Key handling

        /// <summary>
        /// Records whether Insert (overwrite) mode is toggled on, so InsertTextCommand handling in
        /// OnCommandExecuting can delete the next character before typing over it.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            this.isInsertKeyPressed = e.KeyboardDevice.IsKeyToggled(Key.Insert);
            base.OnKeyDown(e);
        }

        /// <summary>
        /// CDA and voice-cursor double-click handling only happens inside the viewport, in that
        /// order; the base handler always runs afterwards.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            if (this.IsCursorInsideViewPort())
            {
                HandleMouseDoubleClickForCda(e);
                HandleMouseDoubleClickForVoiceCursor(e);
            }

            base.OnMouseDoubleClick(e);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Redraws the caret on clicks inside the viewport, so its size matches the new
            // position.
            if (IsCursorInsideViewPort())
            {
                RefreshCaret();
            }

            base.OnMouseLeftButtonDown(e);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (IsCursorInsideViewPort())
            {
                RefreshCaret();

                HandleMouseClickForCdaSectionTitle(e);
            }

            base.OnMouseLeftButtonUp(e);
        }

        /// <summary>
        /// Reports a click inside a CDA section title to every listener, passing the section's
        /// codes and, when present, its time range. Nothing is sent when the caret is outside a
        /// title or no section is found there.
        /// </summary>
        private void HandleMouseClickForCdaSectionTitle(MouseButtonEventArgs e)
        {
            if (!this.IsInsideSectionTitle())
            {
                return;
            }

            var section = this.GetSection(this.Document.CaretPosition);
            var timeCodes = this.GetCurrentSectionTimeCodes();
            if (section != null)
            {
                var cdaSection = new global::Solridex.Editor.Common.CDA.CDASection
                {
                    // A section ID that is not an integer becomes 0, so "12" gives 12 while "A1"
                    // gives 0.
                    SectionId = int.TryParse(section.SectionId, out var sectionId) ? sectionId : 0,
                    Code = section.Code,
                    CodeSystem = section.CodeSystem,
                    CodeSystemName = section.CodeSystemName,
                    SectionLevel = section.SectionLevel
                };

                // Both times stay null when the section has no time codes; otherwise the
                // millisecond values become TimeSpans, for example 1500 becomes 1.5 seconds.
                TimeSpan? timeCodesSectionStartMilliSeconds = null;
                TimeSpan? timeCodesSectionEndMilliSeconds = null;
                if (timeCodes != null)
                {
                    timeCodesSectionStartMilliSeconds = TimeSpan.FromMilliseconds(timeCodes.SectionStartMilliSeconds);
                    timeCodesSectionEndMilliSeconds = TimeSpan.FromMilliseconds(timeCodes.SectionEndMilliSeconds);
                }

                foreach (var listener in this._listeners)
                {
                    listener.OnCdaSectionTitleClick(this, cdaSection, timeCodesSectionStartMilliSeconds, timeCodesSectionEndMilliSeconds);
                }
            }
        }

        protected override void OnCommandExecuting(CommandExecutingEventArgs e)
        {
            // The built-in spell checking commands are always cancelled, leaving spell checking to
            // the editor's own subsystem.
            if (e.Command is OpenContextMenuOnNextSpellingErrorCommand ||
                e.Command is ShowSpellCheckingDialogCommand ||
                e.Command is ToggleSpellCheckingCommand)
            {
                e.Cancel = true;
                return;
            }

            if (e.Command is PasteCommand)
            {
                SetClipboardHandlers();

                // Paste content is read from the clipboard, normalized, and written back so the
                // base paste command picks up the adjusted version.
                DocumentFragment frg = ClipboardManagerEx.GetDocument();
                if (frg != null)
                {
                    // Reject tiny or invalid documents:
                    var inlines = frg.EnumerateChildrenOfType<Inline>().ToList();
                    // A fragment with no inlines, or with only a single image, cancels the paste
                    // entirely.
                    if (inlines.Count == 0 ||
                        inlines.Count == 1 && inlines[0] is ImageInline)  // ignore images too - no picture support.
                    {
                        e.Cancel = true;
                        return;
                    }

                    // When the last inline sits in a list paragraph (ListId above -1), the
                    // fragment's IsLastParagraphClosed property is set through reflection. That
                    // flag, read back from the clipboard later, decides whether a Delete(true)
                    // follows the paste.
                    if (inlines.Last().Parent is Paragraph && ((Paragraph)inlines.Last().Parent).ListId > -1)
                        frg.GetType().GetProperty("IsLastParagraphClosed").SetValue(frg, true, null);

                    RadDocument doc = frg.ToDocument();

                    var allPasteParagraphs = doc.EnumerateChildrenOfType<Paragraph>();
                    // List paragraphs are always left aligned; other paragraphs take the alignment
                    // currently reported by the selection, falling back to left when none of the
                    // four flags is set.
                    foreach (var paras in allPasteParagraphs)
                    {
                        if (paras.IsInList)
                        {
                            paras.TextAlignment = RadTextAlignment.Left;
                            continue;
                        }
                        if (this.Selection.IsAlignLeft)
                            paras.TextAlignment = RadTextAlignment.Left;
                        else if (this.Selection.IsAlignRight)
                            paras.TextAlignment = RadTextAlignment.Right;
                        else if (this.Selection.IsAlignCenter)
                            paras.TextAlignment = RadTextAlignment.Center;
                        else if (this.Selection.IsAlignJustify)
                            paras.TextAlignment = RadTextAlignment.Justify;
                        else
                            paras.TextAlignment = RadTextAlignment.Left;
                    }

                    // List handling only runs when the pasted document contains lists. The caret
                    // paragraph's list level and ID decide how pasted lists join the target
                    // document, defaulting to 0 when no paragraph is found.
                    List<DocumentList> listsInPaste = doc.ListManager.GetAllDocumentLists().ToList();
                    if (listsInPaste.Count > 0)
                    {
                        int listLevel = 0;
                        int listId = 0;
                        bool isEmptyNonListParagraph = false;
                        var currentCursorParagraph = this.Document.CaretPosition.GetParagraph();
                        if (currentCursorParagraph != null)
                        {
                            listLevel = currentCursorParagraph.ListLevel;
                            listId = currentCursorParagraph.ListId;
                            isEmptyNonListParagraph = !currentCursorParagraph.IsInList && currentCursorParagraph.IsEmpty;
                        }

                        // Each target list that is not already in the pasted document gets a list
                        // with the same ID in it, bulleted or numbered to match the target list's
                        // format at the caret's list level. The new instance is discarded, so the
                        // call is kept only for what the constructor does with doc and the ID.
                        foreach (var list in this.Document.ListManager.GetAllDocumentLists())
                        {
                            if (doc.ListManager.GetDocumentListById(list.ID) != null)
                                continue;

                            _ = new DocumentList(list.Style.Levels[listLevel].NumberingFormat == ListNumberingFormat.Bullet
                                   ? DefaultListStyles.CreateDefaultBulletedListStyle()
                                   : DefaultListStyles.CreateDefaultNumberedListStyle(), doc, list.ID);
                        }

                        var editor = new RadDocumentEditor(doc);
                        foreach (var list in listsInPaste)
                        {
                            if (list.FirstParagraph == null)
                                continue;

                            // A pasted list that starts the pasted content is merged into the
                            // caret's list when the caret is in a list (listId above 0) and not on
                            // an empty non-list paragraph. For example, with the caret in list 3
                            // and a paste starting with list 7, list 7's paragraphs move to list 3
                            // so numbering continues. Any other list restarts its numbering at its
                            // first paragraph.
                            if (listId > 0 && !isEmptyNonListParagraph && list.FirstParagraph.PreviousSibling == null)
                            {
                                if (list.ID == listId)
                                    continue;

                                // The paragraphs are copied to a list first because reassigning
                                // ListId can change the list's own paragraph collection during
                                // enumeration.
                                foreach (var para in list.Paragraphs.ToList())
                                {
                                    para.ListId = listId;
                                }

                                continue;
                            }

                            editor.Document.CaretPosition.MoveToStartOfDocumentElement(list.FirstParagraph);
                            editor.RestartListNumbering();
                        }
                    }

                    // Puts the whole normalized document on the clipboard, both as a document
                    // fragment and as plain text, in one data object.
                    doc.Selection.SelectAll();
                    DataObject data = new DataObject();
                    ClipboardManagerEx.SetDocument(new DocumentFragment(doc.Selection), data);
                    ClipboardManagerEx.SetText(doc.Selection.ToString(), data);
                    ClipboardManagerEx.SetDataObject(data);

                    // check at least 2 table blocks / rows in table
                    var hasToFixToOneTable = false;
                    // Detects pasted content that is a single 1x1 table followed by an empty
                    // paragraph: either two blocks with the table first, or four blocks with the
                    // table second. Only these shapes trigger flattening.
                    if (doc.Sections.Count == 1 && doc.Sections.First.Blocks.Count == 4)
                    {
                        var table = doc.Sections.First.Blocks.Skip(1).First() as Table;
                        if (table != null)
                        {
                            var paragraph = doc.Sections.First.Blocks.Last as Paragraph;
                            if (paragraph != null && paragraph.IsEmpty && table.Rows.Count == 1 && table.Rows.First.Cells.Count == 1)
                            {
                                hasToFixToOneTable = true;
                            }
                        }
                    }
                    else if (doc.Sections.Count == 1 && doc.Sections.First.Blocks.Count == 2)
                    {
                        var table = doc.Sections.First.Blocks.First as Table;
                        if (table != null)
                        {
                            var paragraph = doc.Sections.First.Blocks.Last as Paragraph;
                            if (paragraph != null && paragraph.IsEmpty && table.Rows.Count == 1 && table.Rows.First.Cells.Count == 1)
                            {
                                hasToFixToOneTable = true;
                            }
                        }
                    }

                    if (hasToFixToOneTable)
                    {
                        var blocksToAdd = new List<Block>();
                        // Each 1x1 table in the first section is replaced by the blocks found at
                        // the bottom of its nesting; every other block is kept as is and in order.
                        foreach (var block in doc.Sections.First.Blocks)
                        {
                            // fix the table pasting for in one selection, from 2 tables to one
                            var table = block as Table;
                            if (table != null && table.Rows.Count == 1 && table.Rows.First.Cells.Count == 1)
                            {
                                this.GetNestedTableBlocks(table.Rows.First.Cells.First.Blocks, blocksToAdd);
                            }
                            else
                            {
                                blocksToAdd.Add(block);
                            }
                        }

                        if (blocksToAdd.Count > 0)
                        {
                            // The flattened blocks go into a new section of a new document, and
                            // the clipboard is overwritten again with that content.
                            var section = new Section();
                            var docu = new RadDocument();
                            foreach (var block in blocksToAdd)
                            {
                                section.Children.Add(block);
                            }

                            docu.Sections.Add(section);
                            docu.Selection.SelectAll();
                            var frgSingleTable = new DocumentFragment(docu.Selection);
                            data = new DataObject();
                            ClipboardManagerEx.SetDocument(frgSingleTable, data);
                            ClipboardManagerEx.SetText(frgSingleTable.GetText(), data);
                            ClipboardManagerEx.SetDataObject(data);
                        }
                    }
                }

                // Opens an undo group that stays open past this method: the callback queued on the
                // dispatcher runs after the current command has executed, so the paste and any
                // following delete undo together as one "Paste" step.
                this.BeginUndoGroup();
                HandlePasteCommandExecutingForCda();

                frg = ClipboardManagerEx.GetDocument();
                // Reads the flag from the fragment now on the clipboard, which may be one of the
                // rebuilt fragments rather than the one flagged earlier.
                var deleteAfterPaste = frg is { IsLastParagraphClosed: true };

                // With copy/paste disabled, the base paste is cancelled and the fragment is
                // inserted directly; the undo group is still closed by the queued callback.
                if (this.DisableCopyPaste)
                {
                    // We don't allow normal copy/paste.
                    e.Cancel = true;
                    if (frg != null)
                        this.RadRichTextBox.InsertFragment(frg);
                }
                this.Dispatcher.InvokeAsync(() =>
                {
                    try
                    {
                        if (deleteAfterPaste)
                        {
                            // Revert to default Delete() action (with notification to the subscribers).
                            Delete(true);
                        }
                    }
                    finally
                    {
                        // Closing the group in finally keeps the group balanced even when the
                        // trailing delete throws.
                        this.EndUndoGroup("Paste");
                    }
                });
            }
            else if (e.Command is DeleteCommand)
            {
                // The command parameter is the deletePrevious flag; a false result from
                // OnPreDelete cancels the deletion.
                e.Cancel = !OnPreDelete((bool)e.CommandParameter);
            }
            else if (e.Command is Telerik.Windows.Documents.RichTextBoxCommands.InsertTextCommand)
            {
                HandleInsertTextCommandExecutingForCda(e);
                // In overwrite mode the character after the caret is removed before the new text
                // is inserted.
                if (this.isInsertKeyPressed)
                    this.RadRichTextBox.Delete(false);
            }
            else if (e.Command is CutCommand)
            {
                // The selection is first moved off a section title line. With copy/paste disabled,
                // the selection is deleted only if the custom copy succeeded, and the base cut is
                // cancelled.
                MoveSelectionOffSectionTitleLine();
                if (this.DisableCopyPaste)
                {
                    if (this.ExecuteCopyCommand())
                    {
                        this.RadRichTextBox.Delete(false);
                    }

                    e.Cancel = this.DisableCopyPaste;
                }
            }
            else if (e.Command is CopyCommand)
            {
                // With copy/paste disabled, copying uses ExecuteCopyCommand and the base copy is
                // cancelled.
                if (this.DisableCopyPaste)
                {
                    this.ExecuteCopyCommand();
                    e.Cancel = this.DisableCopyPaste;
                }
            }
            else if (e.Command is SelectAllCommand)
            {
                HandleSelectAllCommandExecutingForCda(e);
            }

            // Keyboard handling runs for every command, including ones cancelled above, before the
            // base class sees the event.
            this.HandleCommandExecutingForKeyboard(e);
            base.OnCommandExecuting(e);
        }

        /// <summary>
        /// Copies the selection to the clipboard as plain text and as a document fragment in one
        /// data object. It returns false on an empty selection or when any step throws, and true
        /// once the data object is set.
        /// </summary>
        private bool ExecuteCopyCommand()
        {
            if (this.Document.Selection.IsEmpty)
            {
                return false;
            }

            try
            {
                var dataObject = new DataObject();

                var fragment = this.Document.Selection.CopySelectedDocumentElements(true);
                ClipboardManagerEx.SetText(this.Document.Selection.GetSelectedText(), dataObject);
                ClipboardManagerEx.SetDocument(fragment, dataObject);

                ClipboardManagerEx.SetDataObject(dataObject);
                return true;
            }
            catch 
            { 
            }

            return false;
        }

        /// <summary>
        /// Collects the innermost blocks of nested 1x1 tables, inspecting only the first block of
        /// each collection. For example, a 1x1 table holding another 1x1 table that holds two
        /// paragraphs yields those two paragraphs; once the first block is not such a table, every
        /// block of that collection is appended.
        /// </summary>
        private void GetNestedTableBlocks(BlockCollection blockCollection, List<Block> blocks)
        {
            var table = blockCollection.First as Table;
            if (table != null && table.Rows.Count == 1 && table.Rows.First.Cells.Count == 1)
            {
                var cellBlocks = table.Rows.First.Cells.First.Blocks;
                this.GetNestedTableBlocks(cellBlocks, blocks);
            }
            else
            {
                foreach (var block in blockCollection)
                {
                    blocks.Add(block);
                }
            }
        }

        protected override void OnCommandExecuted(CommandExecutedEventArgs e)
        {
            if (this.IsCdaDocument())
            {
                if (e.Command is UndoCommand ||
                    e.Command is MultipleUndoCommand)
                {
                    // after UNDO,CdaTitle is set to list again (when deleting - see per character DELETE),
                    // in spite ListId was cleared (code in OnPreDelete - CheckCdaDeleteCommand).

                    // at the moment we clear the CdaTitle list formatting here again after UNDO/monoUNDO
                    // (before the fire at "UpdateCdaSectionTitlePositions" in OnPostDelete).
                    var paragraphs = this.Document.EnumerateChildrenOfType<Paragraph>();
                    foreach (var p in paragraphs)
                    {
                        // Only paragraphs styled as CDA titles at levels 0 and 1 lose their list
                        // ID.
                        if (p.StyleName == SolridexDefaultStyles.GetCdaTitleStyleName(0) ||
                            p.StyleName == SolridexDefaultStyles.GetCdaTitleStyleName(1))
                        {
                            p.ClearValue(Paragraph.ListIdProperty);
                        }
                        // NOTE:
                        // linking to the list is done further through "ApplyHeadingNumbering" called from "OnPostDelete"
                        // because "proper"  CdaTitle from paragraphs may be not ready here - the list should not contain them yet (?!)
                    }
                }
            }
            
            // The post-delete step receives the same deletePrevious flag that OnPreDelete
            // received.
            if (e.Command is DeleteCommand)
            {
                this.OnPostDelete((bool)e.CommandParameter);
            }

            if (e.Command is UndoCommand ||
                e.Command is MultipleUndoCommand)
            {
                // After an undo, a selection whose first range encloses exactly one horizontal
                // rule, with its start marker right after the range start and its end marker right
                // before the range end, is cleared.
                if (this.Document.Selection.ContainsAnnotationMarkersOfType<HorizontalRuleRangeStart>())
                {
                    var range = this.Document.Selection.Ranges.First();

                   

                    var startPosition = range.StartPosition;
                    startPosition.MoveToNextInline();
                    var startInline = startPosition.GetCurrentInline();

                    var endPosition = range.EndPosition;
                    endPosition.MoveToPreviousInline();
                    var endInline = endPosition.GetCurrentInline();

                    if (startInline is HorizontalRuleRangeStart && endInline is HorizontalRuleRangeEnd)
                        this.Document.Selection.Clear();
                }
            }

            if (e.Command is InsertTextCommand ||
                e.Command is ToggleBulletsCommand ||
                e.Command is ToggleNumberedCommand)
            {
                // force spacing before & after to 0 when inserting text
                var currentParagraph = this.GetCurrentParagraph();
                // Spacing is zeroed only for paragraphs outside a list; list paragraphs keep their
                // spacing after insert text, bullets or numbering.
                if (currentParagraph != null && !currentParagraph.IsInList)
                {
                    currentParagraph.SpacingBefore = 0;
                    currentParagraph.SpacingAfter = 0;
                }
            }

            if (e.Command is InsertTableCommand)
            {
                // Inserting a table rebuilds the UI.
                this.RecreateUI();
            }

            if (e.Command is MoveCaretCommand)
            {
                // After a caret move the view is scrolled to the caret before the caret is
                // redrawn.
                this.ActiveEditorPresenter.UpdateScrollOffsetFromDocumentPosition(this.Document.CaretPosition);
                this.RefreshCaret();
            }

            base.OnCommandExecuted(e);
        }

        /// <summary>
        /// Hides, resizes and shows the caret so its height matches the current position; does
        /// nothing while no editor presenter is active.
        /// </summary>
        private void RefreshCaret()
        {
            if (this.ActiveEditorPresenter != null)
            {
                this.ActiveEditorPresenter.HideCaret();
                this.ActiveEditorPresenter.UpdateCaretSize();
                this.ActiveEditorPresenter.ShowCaret();
            }
        }

        #endregion Command and Key handling

        private readonly List<HighlighterWord> _highlighterWords = new List<HighlighterWord>();

        private readonly Dictionary<string, HighlighterTag> _highlighterTags = new Dictionary<string, HighlighterTag>();

        /// <summary>
        /// Sinks notified of editor events, such as CDA section title clicks; a HashSet keeps each
        /// sink once.
        /// </summary>
        private HashSet<IEditorSink> _listeners = new HashSet<IEditorSink>();

        #region IEditor

        /// <summary>
        /// Content format defaults to RTF.
        /// </summary>
        private ContentFormat _currentContentType = ContentFormat.RTF;

        private HashSet<string> _mappedSections = new HashSet<string>();

        private IDictionary<ContextMenuGroups, bool> _contextMenuStates = new Dictionary<ContextMenuGroups, bool>();

        private readonly AsyncOperation<Empty> _editWithWordOperation = new AsyncOperation<Empty>();

        private TraceSource _scaytTraceSource = new TraceSource("SCAYT");
        private readonly AsyncOperation<Empty> _scaytOperation = new AsyncOperation<Empty>();

        /// <summary>
        /// An initial count of 1 lets only one holder in at a time.
        /// </summary>
        private readonly SemaphoreSlim _scaytSemaphore = new SemaphoreSlim(1);

        /// <summary>
        /// Service instances keyed by their type.
        /// </summary>
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        private readonly AsyncOperation<Empty> _spellcheckOperation = new AsyncOperation<Empty>();

        private readonly List<RadVoiceFragment> _currentVoiceFragments = new List<RadVoiceFragment>();

        /// <summary>
        /// Runs before each deletion and returns false to cancel it when the CDA check rejects it.
        /// It then handles horizontal rule paragraphs, records whether the affected paragraph is a
        /// list item in _isListItem, and stores a left-anchored caret scope at the position where
        /// the deletion starts.
        /// </summary>
        private bool OnPreDelete(bool deletePrevious)
        {
            if (!this.HandlePreDeleteForCda(deletePrevious))
            {
                // cancel deletion
                return false;
            }

            this.CheckHorizontalRuleParagraph(deletePrevious);

            var range = new DocumentPosition(this.Document.CaretPosition);

            if (!this.Document.Selection.IsEmpty)
            { 
                // With a selection, the scope anchors at the start of the first selected range.
                range.MoveToPosition(this.Document.Selection.Ranges.First.StartPosition);
                if (deletePrevious)
                {
                    var para = this.Document.Selection.GetSelectedParagraphs().FirstOrDefault();
                    this._isListItem = para.IsInList;
                }
            }
            else
            {
                if (deletePrevious)
                {
                    var paragraph = range.GetCurrentParagraph();
                    this._isListItem = paragraph != null && paragraph.IsInList;
                    // Because && binds tighter than ||, the position steps back one place unless
                    // it is at the start of a list paragraph; for example, Backspace at the start
                    // of a list item keeps the position, while mid-word it moves back one
                    // character.
                    if (paragraph != null && !paragraph.IsInList || !range.IsPositionAtParagraphStart)
                    {
                        range.MoveToPrevious();
                    }

                    // Keeps stepping back until the position is on a span, falling back to the
                    // document start when no earlier position exists.
                    while (range.GetCurrentSpan() == null)
                    {
                        if (!range.MoveToPrevious())
                        {
                            range.MoveToDocumentStart();
                            break;
                        }
                    }
                }
            }

            // Replaces any earlier scope with one anchored at the computed position.
            this._deleteCaretScope = new CaretScope(this, CaretScopeCacheMode.AnchorLeft, range);

            return true;
        }

        /// <summary>
        /// Public delete that follows the same sequence as the command path: a deletion vetoed by
        /// OnPreDelete skips both the base delete and OnPostDelete.
        /// </summary>
        public void Delete(bool deletePrevious)
        {
            if (this.OnPreDelete(deletePrevious))
            {
                base.Delete(deletePrevious);
                this.OnPostDelete(deletePrevious);
            }
        }

        #endregion IEditor
    }
}
