/*
 * Adds to the rich text editor control the handling of context-menu groups, feedback bookmarks,
 * spellchecking and time-code checks, clipboard restriction settings, highlighter tags and
 * word-wise keyboard movement. A dictionary of per-group flags is filled with true for every group
 * at initialization and read each time the context menu opens, so groups switched off through
 * SetContextMenuGroupsEnabled are removed from that menu. Bookmarks are start/end annotation pairs
 * found again by their Id. Dependency-property callbacks push new values into the spellchecker
 * options or the static ClipboardManagerEx holder, and caret-move commands are intercepted to turn
 * Next and Previous moves into word-by-word movement.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Solridex.Editor.Common;
using Solridex.Editor.Common.Spellchecking;
using Solridex.Editor.TelerikEx.AutoText;
using Solridex.Editor.TelerikEx.Cda;
using Solridex.Editor.TelerikEx.Extension;
using Solridex.Editor.TelerikEx.Feedback;
using Solridex.Editor.TelerikEx.Highlighter;
using Solridex.Editor.TelerikEx.Spellcheck;
using Solridex.Editor.TelerikEx.Utils;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.RichTextBoxUI.Menus;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.OpenXml.Docx;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.RichTextBoxCommands;
using Telerik.Windows.Documents.TextSearch;
using XmlWriter = System.Xml.XmlWriter;
using WritingMode = Telerik.Windows.Documents.Model.WritingMode;



namespace Solridex.Editor.TelerikEx
{
    public partial class TelerikEditor : RadRichTextBox, IEditor, ITelerikEditor
    {
        /// <summary>
        /// Writes the part of the document after the caret to the stream in the given format,
        /// leaving the stream at the end of what was written, and takes that part out of the
        /// document.
        /// </summary>
        public async Task SplitDocumentAsync(Stream stream, ContentFormat format)
        {
            // The provider for the requested format is built with UTF-8 encoding and exports the
            // document returned by CutFromCaret into the stream.
            GetFormatProvider(format, System.Text.Encoding.UTF8).Export(Document.CutFromCaret(), stream);
            // Task.Delay(0) returns an already completed task, so the export above runs wholly on
            // the caller's thread before the returned task completes.
            await Task.Delay(0);
        }

        public string GetEditorVersion()
        {
            // Reads the file version resource of the assembly that holds TelerikEditor;
            // FileVersion is null if that assembly carries no version resource.
            return FileVersionInfo.GetVersionInfo(Assembly.GetAssembly(typeof(TelerikEditor)).Location).FileVersion;
        }

        private void InitializeContextMenuSubsystem()
        {
            // Every declared enum value starts as enabled, so ContextMenu_Showing removes nothing
            // until a caller disables a group.
            foreach (ContextMenuGroups contextMenuGroup in System.Enum.GetValues(typeof(ContextMenuGroups)).Cast<ContextMenuGroups>())
            {
                this._contextMenuStates.Add(contextMenuGroup, true);
            }

            // The Showing handler is attached only while the editor is visible and is re-synced on
            // every visibility change; the call below covers the state at initialization, when no
            // change event has fired yet.
            this.IsVisibleChanged += (s, e) => this.SubscribeToContextMenu(this.ContextMenu_Showing, (bool)e.NewValue);
            this.SubscribeToContextMenu(this.ContextMenu_Showing, this.IsVisible);
        }

        /// <summary>
        /// The handler is removed first and added again only when subscribe is true, so repeated
        /// calls with true leave at most one subscription. The weak event manager keeps the menu
        /// from holding the editor alive through this subscription.
        /// </summary>
        internal void SubscribeToContextMenu(EventHandler<ContextMenuEventArgs> handler, bool subscribe)
        {
            // The hard cast throws InvalidCastException if the control's ContextMenu holds a
            // different menu type.
            ContextMenu contextMenu = (ContextMenu)this.ContextMenu;

            WeakEventManager<ContextMenu, ContextMenuEventArgs>.RemoveHandler(contextMenu, "Showing", handler);

            if (subscribe)
            {
                WeakEventManager<ContextMenu, ContextMenuEventArgs>.AddHandler(contextMenu, "Showing", handler);
            }
        }

        private void ContextMenu_Showing(object sender, ContextMenuEventArgs e)
        {
            // Only groups whose flag is false are processed; each is mapped to the menu's group
            // type, and the first group of that type, if present, is dropped from this showing's
            // collection. Further groups of the same type stay.
            foreach (ContextMenuGroups disabledGroup in this._contextMenuStates.Where(kvp => kvp.Value == false).Select(kvp => kvp.Key))
            {
                var groupType = this.GetTelerikContextMenuGroupType(disabledGroup);
                var groupToRemove = e.ContextMenuGroupCollection.Where(g => g.Type == groupType)
                                                                .FirstOrDefault();
                if (groupToRemove != null)
                {
                    e.ContextMenuGroupCollection.Remove(groupToRemove);
                }
            }
        }

        /// <summary>
        /// Maps the editor's own group enum to the menu's group type by numeric value; any value
        /// not listed, including combined flags, maps to 1000, which ContextMenu_Showing then
        /// searches for like any other type.
        /// </summary>
        private ContextMenuGroupType GetTelerikContextMenuGroupType(ContextMenuGroups contextMenuGroup)
        {
            switch (contextMenuGroup)
            {
                case ContextMenuGroups.ParagraphsOperations:
                    return (ContextMenuGroupType)1;
                case ContextMenuGroups.HyperlinkCommands:
                    return (ContextMenuGroupType)7;
                case ContextMenuGroups.ImageCommands:
                    return (ContextMenuGroupType)6;
                case ContextMenuGroups.Custom:
                    return (ContextMenuGroupType)8;
                case ContextMenuGroups.Spelling:
                    return (ContextMenuGroupType)3;
                case ContextMenuGroups.Identifiers:
                    return (ContextMenuGroupType)5;
                case ContextMenuGroups.SpellweaverPronunciation:
                    return (ContextMenuGroupType)10;
                case ContextMenuGroups.ExperimentalBuild:
                    return (ContextMenuGroupType)2;
                case ContextMenuGroups.ClipboardCommands:
                    return (ContextMenuGroupType)4;
                case ContextMenuGroups.TableCommands:
                    return (ContextMenuGroupType)9;
                default:
                    return (ContextMenuGroupType)1000;
            }
        }

        public bool IsContextMenuGroupEnabled(ContextMenuGroups contextMenuGroup)
        {
            // A group missing from the dictionary reads as disabled, because TryGetValue leaves
            // enabled at false when the key is absent.
            bool enabled = false;
            this._contextMenuStates.TryGetValue(contextMenuGroup, out enabled);
            return enabled;
        }

        /// <summary>
        /// contextMenuGroups is treated as a bit set: every declared enum value whose bits are all
        /// present in it gets the new state, so passing Spelling combined with Custom updates both
        /// entries. A declared member with value zero is matched by HasFlag for every argument.
        /// </summary>
        public void SetContextMenuGroupsEnabled(ContextMenuGroups contextMenuGroups, bool enabled)
        {
            foreach (ContextMenuGroups contextMenuGroup in System.Enum.GetValues(typeof(ContextMenuGroups)).Cast<ContextMenuGroups>())
            {
                if (contextMenuGroups.HasFlag(contextMenuGroup))
                {
                    this._contextMenuStates[contextMenuGroup] = enabled;
                }
            }
        }

        public void RemoveAllVoiceFragments()
        {
            base.Document.RemoveAllVoiceFragments();
        }

        public void AddBookmark(string id)
        {
            // The end marker is paired with the start marker before insertion, so both are
            // inserted as one annotation range carrying the id.
            var br = new FeedbackBookmarkRangeStart() { Id = id };
            var er = new FeedbackBookmarkRangeEnd();
            er.PairWithStart(br);

            var de = new RadDocumentEditor(this.Document);
            de.InsertAnnotationRange(br, er);

            // Selecting the new range right away leaves the freshly inserted bookmark selected for
            // the caller.
            this.GoToBookmark(id);
        }

        public void GoToBookmark(string id)
        {
            // When ids repeat only the first matching start marker is used; an unknown id leaves
            // the selection untouched.
            var startMarker = this.Document.GetAnnotationMarkersOfType<FeedbackBookmarkRangeStart>()
                .Where(b => b.Id == id)
                .FirstOrDefault();

            if (startMarker != null)
            {
                // Clearing first makes the bookmark range the sole selection instead of adding it
                // to an existing one.
                this.Document.Selection.Clear();
                this.Document.Selection.SelectAnnotationRange(startMarker);
            }
        }

        public void RemoveBookmark(string id)
        {
            // Collects every start marker with this id, so all bookmarks added under the same id
            // are deleted; ToList takes a snapshot before the deletions change the document's
            // markers.
            var startMarkers = this.Document.GetAnnotationMarkersOfType<FeedbackBookmarkRangeStart>()
                                            .Where(b => b.Id == id)
                                            .ToList();

            if (startMarkers != null)
            {
                var de = new RadDocumentEditor(this.Document);
                foreach (var marker in startMarkers)
                {
                    de.DeleteAnnotationRange(marker);
                }
            }
        }

        public void SetBookmarkEditable(string id)
        {
            // The method acts only when something is already selected; with an empty selection it
            // returns without changes.
            if (this.Document.Selection.IsEmpty)
            {
                return;
            }
            // Found by walking the document's child elements, unlike GoToBookmark's
            // annotation-marker lookup; the first match wins.
            var br = this.Document.EnumerateChildrenOfType<FeedbackBookmarkRangeStart>()
                                  .FirstOrDefault(i => i.Id == id);

            if (br != null)
            {
                // The two positions bound the bookmark's inside: start just after the start marker
                // and end just before its paired end marker, so the markers themselves fall
                // outside the added range.
                DocumentPosition startPosition = new DocumentPosition(this.Document.DocumentLayoutBox, true);
                startPosition.MoveToDocumentElementEnd(br);

                DocumentPosition endPosition = new DocumentPosition(this.Document.DocumentLayoutBox, true);
                endPosition.MoveToDocumentElementStart(br.End);

                // The range is added to the existing selection rather than replacing it, so the
                // selection can hold several ranges afterwards.
                this.Document.Selection.AddSelectionStart(startPosition);
                this.Document.Selection.AddSelectionEnd(endPosition);
            }
        }

        #region ISpellcheckable implementation

        public async Task CheckSpellingAsync(ISpellcheckConsumer consumer)
        {
            await this.SpellCheckAsyncImpl(consumer);
        }

        public async Task FixSlownessAsync()
        {
            await Task.FromResult(0);
        }

        /// <summary>
        /// Fetched anew through GetSpellcheckerOptionsImpl on every access rather than cached, so
        /// settings and dictionaries go to whatever that method returns at the time.
        /// </summary>
        private ISpellcheckerOptions SpellcheckerOptions { get { return this.GetSpellcheckerOptionsImpl(); } }



        public SpellcheckSettings SpellcheckSettings
        {
            get { return (SpellcheckSettings)GetValue(SpellcheckSettingsProperty); }
            set { SetValue(SpellcheckSettingsProperty, value); }
        }

        /// <summary>
        /// Reference-equal and null new values are skipped, so clearing the property leaves the
        /// last settings in the spellchecker options.
        /// </summary>
        private static void OnSpellcheckSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editor = d as TelerikEditor;
            if (editor == null)
                return;
            if (e.NewValue == e.OldValue)
                return;

            var newSettings = e.NewValue as SpellcheckSettings;
            if (newSettings == null)
                return;

            editor.SpellcheckerOptions.SetSettings(newSettings);
        }



        public IEnumerable<DictionaryFile> SpellcheckDictionaries
        {
            get { return (IEnumerable<DictionaryFile>)GetValue(SpellcheckDictionariesProperty); }
            set { SetValue(SpellcheckDictionariesProperty, value); }
        }

        /// <summary>
        /// Same pattern as the settings callback: setting the property to null keeps the previous
        /// dictionaries in the options.
        /// </summary>
        private static void OnSpellcheckDictionariesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editor = d as TelerikEditor;
            if (editor == null)
                return;
            if (e.NewValue == e.OldValue)
                return;

            var newDictionaries = e.NewValue as IEnumerable<DictionaryFile>;
            if (newDictionaries == null)
                return;

            editor.SpellcheckerOptions.SetDictionaries(newDictionaries);
        }



        /// <summary>
        /// Resolved from the service provider on each access; GetAllSpellingErrors reads it once
        /// per loop pass.
        /// </summary>
        public ISpellchecker SpellChecker { get { return this.GetService<ISpellcheckerFactory>().SpellcheckerEngine; } }

        /// <summary>
        /// Lazily yields errors for the whole document: the text is flattened once through a text
        /// map, then the spellchecker is asked repeatedly for the next problem from
        /// searchStartPosition, with ignore-all words passed in and ignore-once entries filtered
        /// afterwards. Nothing runs until the caller enumerates.
        /// </summary>
        public IEnumerable<SpellingErrorInfo> GetAllSpellingErrors()
        {
            IIgnoreAllWordsList ignoreAll = this.GetService<IIgnoreAllWordsList>();
            IIgnoreOnceWordsList ignoreOnce = this.GetService<IIgnoreOnceWordsList>();
            DocumentPosition documentStart = new DocumentPosition(this.Document);
            documentStart.MoveToFirstPositionInDocument();
            DocumentPosition documentEnd = new DocumentPosition(this.Document);
            documentEnd.MoveToLastPositionInDocument();
            DocumentTextMap fullDocumentTextMap = new DocumentTextMap(this.Document);
            // The map links indexes in the flattened text back to document positions, which the
            // ignore-once comparison below needs.
            fullDocumentTextMap.InitMap(documentStart, documentEnd);
            string text = fullDocumentTextMap.Text;
            int searchStartPosition = 0;
            while (searchStartPosition < text.Length)
            {
                CheckResult checkResult = this.SpellChecker.CheckText(text, ignoreAll.Words, (Dictionary<string, string>)null, searchStartPosition);
                // The next search starts right after the reported word; a hit at index 10 of
                // length 5 continues from index 15.
                searchStartPosition = checkResult.Position + checkResult.Word.Length;
                switch (checkResult.Status)
                {
                    // Success means no further problem from this point and MaxErrorsCount means
                    // the checker's limit is reached; either ends the enumeration.
                    case CheckResultStatus.Success:
                    case CheckResultStatus.MaxErrorsCount:
                        yield break;
                }
                bool containsCorrespondingIgnoreOnce = false;
                // An ignore-once entry suppresses only the occurrence whose mapped start position
                // equals its stored position; other occurrences of the same word are still
                // reported.
                foreach (IgnoreOnceWord word in ignoreOnce.Words.Where<IgnoreOnceWord>((Func<IgnoreOnceWord, bool>)(w => w.Word == checkResult.Word)))
                {
                    if (word.Position is DocumentPosition documentPosition && fullDocumentTextMap.MapFromIndexInText(checkResult.Position, checkResult.Word.Length).StartPosition == documentPosition)
                    {
                        containsCorrespondingIgnoreOnce = true;
                        break;
                    }
                }
                if (!containsCorrespondingIgnoreOnce)
                {
                    // Checker statuses are translated to the editor's reasons; UnknownWord and any
                    // status not named fall back to Misspelled.
                    yield return new SpellingErrorInfo()
                    {
                        Word = checkResult.Word,
                        Reason = checkResult.Status == CheckResultStatus.Misspelled
                        ? SpellingErrorReason.Misspelled
                        : (checkResult.Status == CheckResultStatus.UnknownWord
                        ? SpellingErrorReason.Misspelled
                        : (checkResult.Status == CheckResultStatus.WrongCasing
                        ? SpellingErrorReason.WrongCasing
                        : (checkResult.Status == CheckResultStatus.NumberShouldBeSpelledOut
                        ? SpellingErrorReason.NumberShouldBeSpelledOut
                        : (checkResult.Status == CheckResultStatus.Repeated
                        ? SpellingErrorReason.Repeated
                        : (checkResult.Status == CheckResultStatus.WrongHyphenation ? SpellingErrorReason.WrongHyphenation : SpellingErrorReason.Misspelled)))))
                    };

                }

            }
        }

        /// <summary>
        /// An OperationCanceledException from building or running the producer is swallowed, so a
        /// cancelled validation ends as a normally completed task rather than a cancelled one.
        /// </summary>
        public async Task ValidateTimeCodeAsync(ITimecodeValidationConsumer timecodeValidationConsumer, TimeSpan audioFileLength, CancellationToken token)
        {
            try
            {
                var timecodeValidationProducer = new TimecodeValidationProducer(this, timecodeValidationConsumer, audioFileLength, token);
                await timecodeValidationProducer.WorkAsync();
            }
            catch (OperationCanceledException) {}
        }

        /// <summary>
        /// Starting at the paragraph after the caret's, gathers paragraph text up to the next
        /// section title marker, and returns the section's start and end times only when that text
        /// holds exactly two time-field matches plus matches for both section start and end
        /// patterns; otherwise it returns null.
        /// </summary>
        internal TimeCodeValidationSection GetCurrentSectionTimeCodes()
        {
            var currentParagraphText = string.Empty;
            var position = new DocumentPosition(this.Document.CaretPosition);
            position.MoveToNextParagraphStart();
            while (position.GetCurrentInline() is not SectionTitleRangeStart)
            {
                var currentParagraph = position.GetCurrentParagraph();
                var currentParagraphRange = new ParagraphRange(currentParagraph);
                // Trimmed paragraph texts are joined without separators, so the patterns below see
                // one continuous string.
                currentParagraphText += currentParagraphRange.CachedText.Trim();
                position.MoveToNextParagraphStart();
                // Outside a table, the walk ends at a paragraph with no next sibling, where no
                // further title marker can follow.
                if (!position.IsPositionInsideTable && currentParagraph.NextSibling == null)
                {
                    break;
                }
            }

            if (string.IsNullOrEmpty(currentParagraphText))
            {
                return null;
            }
            // The first match is taken as the start time and the second as the end time, in text
            // order.
            var validTimeStampFields = VALID_MSECTIME_FIELDS_REGEX.Matches(currentParagraphText);
            if (validTimeStampFields.Count == 2 && SECTION_START_REGEX.IsMatch(currentParagraphText) && SECTION_END_REGEX.IsMatch(currentParagraphText))
            {
                return new TimeCodeValidationSection
                {
                    SectionHasValidTimeStamps = true,
                    SectionStartMilliSeconds = (int)GetTimesecFieldValue(validTimeStampFields[0].Value).TotalMilliseconds, // start timestamp - "{Start:0000}"
                    SectionEndMilliSeconds = (int)GetTimesecFieldValue(validTimeStampFields[1].Value).TotalMilliseconds   // end timestamp - "{End:0000}"
                };
            }
            return null;
        }

        private TimeSpan GetTimesecFieldValue(string timesecField)
        {
            // timestamp format = "{Start:123456}"  (timestamp in milliseconds)
            var indexOfColon = timesecField.IndexOf(":") + 1;
            // Takes the characters between the colon and the last character: for "{Start:123456}"
            // the colon is at index 6, so the substring starts at 7 with length 14 - 8 = 6, giving
            // "123456" and 123456 ms. int.Parse throws if that part is not a valid integer.
            return TimeSpan.FromMilliseconds(int.Parse(timesecField.Substring(indexOfColon, timesecField.Length - (indexOfColon + 1))));
        }
        #endregion


        #region CopyPaste restriction
        /// <summary>
        /// The new value is copied into the static ClipboardManagerEx flag, so the last editor to
        /// change it decides the value for all; a non-bool value reads as false.
        /// </summary>
        private static void OnDisableCopyPasteChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editor = d as TelerikEditor;
            if (editor == null)
                return;
            if (e.NewValue == e.OldValue)
                return;
            editor.DisableCopyPaste = (e.NewValue as bool?) ?? false ;
            ClipboardManagerEx.DisableCopyPaste = editor.DisableCopyPaste;
        }

        public bool DisableCopyPaste
        {
            get { return (bool)GetValue(DisableCopyPasteProperty); }
            set { SetValue(DisableCopyPasteProperty, value); }
        }

        /// <summary>
        /// Null values are ignored, so the static holder keeps the previous manager; a non-null
        /// manager is copied into ClipboardManagerEx.
        /// </summary>
        private static void OnClipboardManagerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editor = d as TelerikEditor;
            if (editor == null)
                return;
            if (e.NewValue == e.OldValue)
                return;
            var newManager = e.NewValue as IClipboardManager;
            if (newManager == null)
                return;
            editor.ClipboardManager = newManager;
            ClipboardManagerEx.ClipboardManager = (IClipboardManager)editor.ClipboardManager;
        }

        /// <summary>
        /// Values set here must implement IClipboardManager or be null, because the setter casts
        /// them before storing into ClipboardManagerEx.
        /// </summary>
        public object ClipboardManager
        {
            get { return GetValue(ClipboardManagerProperty); }
            set
            {
                SetValue(ClipboardManagerProperty, value);
                ClipboardManagerEx.ClipboardManager = (IClipboardManager)value;
            }
        }

        #endregion




        /// <summary>
        /// Tags are keyed by their lower-invariant form, while the stored Tag keeps the casing of
        /// the call that created it. Each change stamps LastUpdated and forces a layout pass so
        /// highlighting repaints.
        /// </summary>
        public void SetHighlighterColor(string tag, Color color)
        {
            var lowerTag = tag.ToLowerInvariant();
            if (this._highlighterTags.ContainsKey(lowerTag))
            {
                this._highlighterTags[lowerTag].Color = color;
                this._highlighterTags[lowerTag].LastUpdated = DateTime.Now;
            }
            else
            {
                this._highlighterTags.Add(lowerTag, new HighlighterTag() { Tag = tag, Color = color, LastUpdated = DateTime.Now });
            }
            base.UpdateEditorLayout();
        }

        /// <summary>
        /// Words are appended without a duplicate check and kept under the tag exactly as given,
        /// unlike colors and visibility; no layout refresh happens here.
        /// </summary>
        public void AddHighlighterWord(string tag, string word)
        {
            this._highlighterWords.Add(new HighlighterWord() { Tag = tag, Text = word });
        }

        public void ClearHighlighterWords(string tag)
        {
            // Tag matching here is case-sensitive; the matches are copied first so removal does
            // not disturb the enumeration.
            var wordsToRemove = this._highlighterWords.Where(w => w.Tag == tag).ToList();
            foreach (var wordToRemove in wordsToRemove)
            {
                this._highlighterWords.Remove(wordToRemove);
            }
        }

        /// <summary>
        /// A tag first created here keeps HighlighterTag's default color, just as one created by
        /// SetHighlighterColor keeps its default visibility.
        /// </summary>
        public void SetHighlighterVisibility(string tag, bool visible)
        {
            var lowerTag = tag.ToLowerInvariant();
            if (this._highlighterTags.ContainsKey(lowerTag))
            {
                this._highlighterTags[lowerTag].IsVisible = visible;
                this._highlighterTags[lowerTag].LastUpdated = DateTime.Now;
            }
            else
            {
                this._highlighterTags.Add(lowerTag, new HighlighterTag() { Tag = tag, IsVisible = visible, LastUpdated = DateTime.Now });
            }
            base.UpdateEditorLayout();
        }

        #region Keyboard control

        /// <summary>
        /// Next and Previous caret moves are always cancelled and replaced by word-wise movement,
        /// extending the selection when Shift is held. Down and Up are cancelled only with Shift
        /// alone on the last or first line, where the caret jumps to the document's end or start.
        /// </summary>
        private void HandleCommandExecutingForKeyboard(CommandExecutingEventArgs e)
        {
            if (e.Command is MoveCaretCommand)
            {
                var direction = e.CommandParameter as MoveCaretDirections?;
                if (direction.HasValue)
                {
                    if (direction.Value == MoveCaretDirections.Next)
                    {
                        e.Cancel = true;
                        // HasFlag accepts Shift together with other modifiers, while the Down and
                        // Up branches below require Shift alone.
                        if (System.Windows.Input.Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
                        {
                            EditorCommands.ExtendSelectionToNextWord.Execute(null, (RadRichTextBox)this);
                        }
                        else
                        {
                            EditorCommands.MoveToNextWord.Execute(null, (RadRichTextBox)this);
                        }
                    }
                    else if (direction.Value == MoveCaretDirections.Previous)
                    {
                        e.Cancel = true;
                        if (System.Windows.Input.Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
                        {
                            EditorCommands.ExtendSelectionToPreviousWord.Execute(null, (RadRichTextBox)this);
                        }
                        else
                        {
                            EditorCommands.MoveToPreviousWord.Execute(null, (RadRichTextBox)this);
                        }
                    }
                    else if (direction.Value == MoveCaretDirections.Down)
                    {
                        if (System.Windows.Input.Keyboard.Modifiers == ModifierKeys.Shift && this.Document.CaretPosition.IsOnLastLineOfDocument())
                        {
                            this.Document.CaretPosition.MoveToLastPositionInDocument();
                            e.Cancel = true;
                        }
                    }
                    else if (direction.Value == MoveCaretDirections.Up)
                    {
                        if (System.Windows.Input.Keyboard.Modifiers == ModifierKeys.Shift && this.Document.CaretPosition.IsOnFirstLineOfDocument())
                        {
                            this.Document.CaretPosition.MoveToFirstPositionInDocument();
                            e.Cancel = true;
                        }
                    }
                }
            }
        }

        internal void DeleteNextWord()
        {
            this.DeleteWordAtRight();
        }

        internal void DeletePreviousWord()
        {
            DeleteWordAtLeft();
        }

        /// <summary>
        /// Selects from the caret to the end of the document and deletes it as one undo step; the
        /// finally block closes the undo group even if Delete throws.
        /// </summary>
        internal void RemoveContentAfterCursor()
        {
            IDocumentEditor activeDocumentEditor = this.ActiveDocumentEditor;
            RadDocument document = activeDocumentEditor.Document;
            DocumentPosition caretPosition = new DocumentPosition(document.CaretPosition);
            activeDocumentEditor.BeginUndoGroup();
            try
            {
                document.Selection.Clear();
                // The selection is anchored at the caret before the caret moves, so the range
                // covers everything after it.
                document.Selection.SetSelectionStart(document.CaretPosition);
                document.CaretPosition.MoveToLastPositionInDocument();
                document.Selection.AddSelectionEnd(document.CaretPosition);
                activeDocumentEditor.Delete(false);
            }
            finally
            {
                activeDocumentEditor.EndUndoGroup();
            }
        }

        internal void MoveToNextWord()
        {
            MoveRightByWord();
        }
        internal void MoveToPreviousWord()
        {
            MoveLeftByWord();
        }

        internal void ExtendSelectionToNextWord()
        {
            MoveRightByWord(withSelection: true);
        }

        internal void ExtendSelectionToPreviousWord()
        {
            MoveLeftByWord(withSelection: true);
        }

        /// <summary>
        /// With withSelection, the selection is anchored at the caret when empty, otherwise it is
        /// cleared; the caret then moves to the start of the nearest preceding non-whitespace
        /// layout word, or Home when none is found.
        /// </summary>
        internal void MoveLeftByWord(bool withSelection = false)
        {
            this.BeginUndoGroup();
            try
            {
                if (withSelection)
                {
                    if (this.Document.Selection.IsEmpty)
                    {
                        this.Document.Selection.SetSelectionStart(this.Document.CaretPosition);
                    }
                }
                else
                {
                    this.Document.Selection.Clear();
                }

                // Whitespace layout words are filtered out, so runs of spaces never stop the
                // caret; the first remaining word is the target.
                var word = this.Document.WalkForWordList(false, new AutoTextLayoutWordComparator(false), false, 3, null).Where(w => w.LayoutWordType != LayoutWordType.WhiteSpace).FirstOrDefault();
                if (word == null)
                {
                    // word is beyond the head of the document
                    Commands.MoveCaretCommand.Execute(MoveCaretDirections.Home);
                }
                else
                {
                    // go to beginning of the word
                    this.Document.CaretPosition.MoveToPosition(word.StartPosition);
                }
            }
            finally
            {
                // Placed in finally so the selection end and the undo group are completed even if
                // the word walk throws.
                if (withSelection)
                {
                    this.Document.Selection.AddSelectionEnd(this.Document.CaretPosition);
                }

                this.EndUndoGroup();
                this.RefreshCaret();
            }
        }
        #endregion


    }
}
