/*
 * Provides the editing behaviour behind the rich text editor's formatting commands. It tidies up
 * after deletes near horizontal rules and list items, tracks a dirty flag, and copies style-change
 * events from the Telerik commands onto Selection. It routes WPF commands to mapped rich text box
 * commands and handles alignment, font size, zoom and case toggling. Case toggling works in
 * stages: GetNextToggleCaseState picks the next case from the selected text, and QT annotation
 * ranges are split at the selection edges. SetCaseForFragment then rewrites a copy of the text,
 * the original is deleted and the copy is reinserted. The caret and selection are rebuilt from
 * span offsets measured against an anchor position recorded before the delete.
 */
using Telerik.Windows.Documents.Model.Styles;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.RichTextBoxCommands;
using Telerik.Windows.Documents.Selection;
using Solridex.Editor.Common;
using Solridex.Editor.TelerikEx.Cda;
using Solridex.Editor.TelerikEx.FormatProviders;
using Solridex.Editor.TelerikEx.HorizontalRule;
using Solridex.Editor.TelerikEx.QT;

namespace Solridex.Editor.TelerikEx
{
    /// <summary>
    /// Editor component wrapping the Telerik rich text box.
    /// </summary>
    public partial class TelerikEditor : RadRichTextBox, IEditor, ITelerikEditor, IServiceProvider
    {
        #region Methods

        /// <summary>
        /// Disposes any caret scope still held in _deleteCaretScope. For a backward delete, it then
        /// decides whether the list paragraph now holding the caret stays in its list.
        /// </summary>
        private void OnPostDelete(bool deletePrevious)
        {
            if (_deleteCaretScope != null)
            {
                _deleteCaretScope.Dispose();
            }
            // The field is cleared even when it was already null, so a later call never disposes
            // the same scope twice.
            _deleteCaretScope = null;

            if (deletePrevious)
            {
                var paragraph = Document.CaretPosition.GetCurrentParagraph();
                // Reassociate the paragraph with the list if we removed the HR/bullet.
                if (paragraph is not null && paragraph.IsInList && Document.CaretPosition.IsPositionAtParagraphStart)
                {
                    // When _isListItem is true the ListId is written back unchanged; otherwise -1
                    // detaches the paragraph from its list. This only happens when the caret sits
                    // at the very start of a list paragraph.
                    paragraph.ListId = _isListItem ? paragraph.ListId: -1;
                }
            }
        }

        /// <summary>
        /// When selecting a horizontal rule via delete markers check the entire container paragraph.
        /// </summary>
        private void CheckHorizontalRuleParagraph(bool deletePrevious)
        {
            // Only an empty selection (a bare caret) is widened; an existing user selection is
            // left as it is.
            if (Document.Selection.IsEmpty)
            {
                // Serves as a lower bound: the selection is widened only when the previous
                // paragraph starts after this position.
                var paragraphStart = new DocumentPosition(Document);
                var startPosition = new DocumentPosition(Document.CaretPosition);
                var endPosition = new DocumentPosition(Document.CaretPosition);

                if (deletePrevious)
                {
                    var position = new DocumentPosition(Document.CaretPosition);
                    // Steps one position back from the caret to inspect the element that a
                    // backward delete would remove.
                    position.MoveToPrevious();
                    DocumentElement document = position.GetCurrentInline();
                    var box = position.GetCurrentInlineBox();

                    // If that element is a paragraph-end formatting symbol, the check moves to the
                    // inline before it. This lets a rule marker that ends the previous paragraph
                    // still be found.
                    if (box is not null && box.IsFormattingSymbol)
                    {
                        if (box is FormattingSymbolLayoutBox formattingSymbolLayoutBox && formattingSymbolLayoutBox.IsParagraphEnd)
                        {
                            document = document.PreviousSibling;
                        }
                    }

                    // Only a horizontal rule end marker directly before the caret triggers the
                    // wider selection.
                    if (document is HorizontalRuleRangeEnd)
                    {
                        // if the caret is in a list and we delete the HR a zero length span not containing the HR indention is deleted.
                        if (startPosition.GetParagraph().IsInList)
                        {
                            // Inside a list the selection is left empty, so the delete goes ahead
                            // without being widened.
                            return;
                        }

                        startPosition.MoveToCurrentLineStart();

                        // The selection is widened only when the caret is at the start of its
                        // line; a caret in mid-line leaves the selection empty.
                        if (startPosition == Document.CaretPosition)
                        {
                            startPosition.MoveToFirstPositionInPreviousParagraph();

                            // If the rule's paragraph is at the very top of the document, no
                            // earlier paragraph end exists to anchor the selection, so nothing is
                            // selected.
                            if (startPosition > paragraphStart)
                            {
                                // startPosition, already in the rule's paragraph, moves one
                                // paragraph further back. endPosition moves to the end of the
                                // rule's paragraph. The selection therefore runs from the end of
                                // the paragraph before the rule to the end of the rule's
                                // paragraph, covering the whole container paragraph.
                                startPosition.MoveToLastPositionInPreviousParagraph();
                                endPosition.MoveToLastPositionInPreviousParagraph();
                                Document.Selection.SetSelectionStart(startPosition);
                                Document.Selection.AddSelectionEnd(endPosition);
                            }
                        }
                    }
                }
                else
                {
                    var position = new DocumentPosition(Document.CaretPosition);
                    // For a forward delete, the element just after the caret is inspected instead.
                    position.MoveToNext();

                    if (position.GetCurrentInline() is HorizontalRuleRangeEnd)
                    {
                        // Selects from the end of the current paragraph to the end of the next
                        // one, so the rule's paragraph and the break before it are removed
                        // together.
                        startPosition.MoveToLastPositionInParagraph();
                        endPosition.MoveToFirstPositionInNextParagraph();
                        endPosition.MoveToLastPositionInParagraph();
                        Document.Selection.SetSelectionStart(startPosition);
                        Document.Selection.AddSelectionEnd(endPosition);
                    }
                }
            }
        }

        private void TelerikEditor_DocumentContentChanged(object sender, EventArgs e)
        {
            // Any content edit marks the editor dirty; replacing the whole document (below) clears
            // the flag.
            IsDirty = true;
        }

        private void TelerikEditor_DocumentChanged(object sender, EventArgs e)
        {
            IsDirty = false;
        }

        private void ChangeFontFamilyCommand_FontFamilyChanged(object sender, StylePropertyChangedEventArgs<FontFamily> e)
        {
            // Families are compared by their Source string, so equal families held in different
            // instances do not cause a reassignment; the ?. operators make a null on either side
            // compare safely.
            if (!string.Equals(Selection.FontFamily?.Source, e.NewValue?.Source))
            {
                Selection.FontFamily = e.NewValue;
            }
        }

        private void ChangeFontSizeCommand_FontSizeChanged(object sender, StylePropertyChangedEventArgs<double> e)
        {
            // The event value is in DIPs while Selection.FontSize holds points; for example, 16
            // DIP becomes 12 pt before the comparison.
            double newSize = Unit.DipToPoint(e.NewValue);
            if (Selection.FontSize != newSize)
            {
                Selection.FontSize = newSize;
            }
        }

        private void ToggleUnderlineCommand_ToggleStateChanged(object sender, StylePropertyChangedEventArgs<bool> e)
        {
            // Each toggle handler copies the command's new state onto Selection directly, with no
            // change check.
            Selection.IsUnderline = e.NewValue;
        }

        private void ToggleSuperscriptCommand_ToggleStateChanged(object sender, StylePropertyChangedEventArgs<bool> e)
        {
            Selection.IsSuperscript = e.NewValue;
        }

        private void ToggleSubscriptCommand_ToggleStateChanged(object sender, StylePropertyChangedEventArgs<bool> e)
        {
            Selection.IsSubscript = e.NewValue;
        }

        private void ToggleStrikethroughCommand_ToggleStateChanged(object sender, StylePropertyChangedEventArgs<bool> e)
        {
            Selection.IsStrike = e.NewValue;
        }

        private void ToggleNumberedCommand_ToggleStateChanged(object sender, StylePropertyChangedEventArgs<bool> e)
        {
            Selection.IsNumberedList = e.NewValue;
        }

        private void ToggleBulletsCommand_ToggleStateChanged(object sender, StylePropertyChangedEventArgs<bool> e)
        {
            Selection.IsBulletedList = e.NewValue;
        }

        private void ToggleBoldCommand_ToggleStateChanged(object sender, StylePropertyChangedEventArgs<bool> e)
        {
            Selection.IsBold = e.NewValue;
        }

        private void ToggleItalicCommand_ToggleStateChanged(object sender, StylePropertyChangedEventArgs<bool> e)
        {
            Selection.IsItalic = e.NewValue;
        }

        private void ChangeTextAlignmentCommand_TextAlignmentChanged(object sender, StylePropertyChangedEventArgs<RadTextAlignment?> e)
        {
            // Exactly one of the four flags is set for a known alignment. Left alone uses
            // GetValueOrDefault, so a null alignment is compared as the enum's default value,
            // while Center, Justify and Right are false for null.
            Selection.IsAlignCenter = e.NewValue == RadTextAlignment.Center;
            Selection.IsAlignJustify = e.NewValue == RadTextAlignment.Justify;
            Selection.IsAlignLeft = e.NewValue.GetValueOrDefault() == RadTextAlignment.Left;
            Selection.IsAlignRight = e.NewValue == RadTextAlignment.Right;
        }

        private void RichTextBoxCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // If a command is not in _mappedRichTextBoxCommands or is mapped to null, e.CanExecute
            // is left untouched.
            if (this._mappedRichTextBoxCommands.TryGetValue(e.Command, out var richTextBoxCommand) && richTextBoxCommand != null)
            {
                e.CanExecute = richTextBoxCommand.CanExecute(e.Parameter);
            }
        }

        private void RichTextBoxCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Unmapped or null-mapped commands are ignored, matching the CanExecute handler above.
            if (this._mappedRichTextBoxCommands.TryGetValue(e.Command, out var richTextBoxCommand) && richTextBoxCommand != null)
            {
                richTextBoxCommand.Execute(e.Parameter);
            }
        }

        private void ToggleCase_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ToggleCase();
        }

        public void ToggleCase()
        {
            // Does nothing on an empty document or when SelectionContainsTitle reports a title.
            // Otherwise a bare caret works on the word around it, and a real selection works on
            // that selection.
            if (Document.IsEmpty || SelectionContainsTitle())
            {
                return;
            }

            if (Document.Selection.IsEmpty)
            {
                ToggleCaseForEmptySelection();
            }
            else
            {
                ToggleCaseForSelection();
            }
        }

        /// <summary>
        /// Toggles the case of the word under the caret by replacing it with a recased copy, then
        /// puts the caret back at the same offset inside the word.
        /// </summary>
        private void ToggleCaseForEmptySelection()
        {
            if (!Document.Selection.IsEmpty)
            {
                return;
            }

            using (var p = new DocumentPosition(Document.CaretPosition))
            {
                var wordSelection = new DocumentSelection(Document);

                using (var startPosition = new DocumentPosition(p))
                using (var endPosition = new DocumentPosition(p))
                {
                    // At a paragraph end the caret is after the last word, so the start moves back
                    // to take that word.
                    if (p.IsPositionAtParagraphEnd)
                    {
                        startPosition.MoveToPreviousWordStart();
                    }
                    else if (startPosition.GetCurrentInline() is CustomMarkupRangeEnd)
                    {
                        // on the custom tag range end (chunk type tag and excerpt type tags)
                        startPosition.MoveToNextWordStart();
                        // Both ends skip past the range end marker, so the word after the tag is
                        // the one recased.
                        endPosition.MoveToNextWordStart();
                    }
                    else
                    {
                        startPosition.MoveToCurrentWordStart();

                        // A colon word means the caret is on the tag's separator symbol, so the
                        // recasing moves on to the following word.
                        if (startPosition.GetCurrentWord() == ":")
                        {
                            // on the symbol in the custom tag (field type tag and the display type tag)
                            startPosition.MoveToNextWordStart();
                            endPosition.MoveToNextWordStart();
                        }
                    }

                    // The end always extends to the end of the word it sits in, whichever branch
                    // moved it.
                    endPosition.MoveToCurrentWordEnd();
                    wordSelection.SetSelectionStart(startPosition);
                    wordSelection.AddSelectionEnd(endPosition);
                }

                // For example, a caret between two spaces gives equal start and end, so there is
                // nothing to recase.
                if (wordSelection.IsEmpty)
                {
                    return;
                }

                // A null state means the word has no A–Z or a–z letters, such as "123", so the
                // document is left unchanged.
                var newCaseState = GetNextToggleCaseState(wordSelection.GetSelectedText());
                if (!newCaseState.HasValue)
                {
                    return;
                }

                // All splits, the delete and the insert below become one undo step named "Toggle
                // Case".
                using (new UndoScope(this, "Toggle Case", false))
                {
                    Inline firstContainer = wordSelection.Ranges.First.StartPosition.GetCurrentInline();
                    // ToArray takes a snapshot because SplitAnnotationRange changes the annotation
                    // markers during the loop. After each split the start moves past the split
                    // range's end marker, so the part before the word is left out of the copy.
                    foreach (QTRangeStart annotationRangeStart in Document.GetContainingAnnotationRanges<QTRangeStart>(firstContainer, false).ToArray())
                    {
                        this.SplitAnnotationRange(annotationRangeStart, wordSelection.Ranges.First.StartPosition);
                        wordSelection.Ranges.First.StartPosition.MoveToDocumentElementEnd(annotationRangeStart.End);
                    }

                    // The same split is applied at the word's end, leaving QT ranges that cross
                    // the end boundary outside the recased text.
                    Inline lastContainer = wordSelection.Ranges.Last.EndPosition.GetCurrentInline();
                    foreach (QTRangeStart annotationRangeStart in Document.GetContainingAnnotationRanges<QTRangeStart>(lastContainer, false).ToArray())
                    {
                        this.SplitAnnotationRange(annotationRangeStart, wordSelection.Ranges.Last.EndPosition);
                        wordSelection.Ranges.Last.EndPosition.MoveToDocumentElementEnd(annotationRangeStart.End);
                    }

                    // previousPos is an anchor one step before the word. At the document start no
                    // such step exists, so the anchor falls back to the start and the flag is set.
                    bool documentStartPosition = false;
                    var previousPos = new DocumentPosition(wordSelection.Ranges.First.StartPosition);
                    if (!previousPos.MoveToPrevious())
                    {
                        previousPos.MoveToDocumentStart();
                        documentStartPosition = true;
                    }

                    // If the anchor is not inside a span, it steps back once more, so span offsets
                    // are measured from text.
                    if (previousPos.GetCurrentSpan() == null)
                    {
                        previousPos.MoveToPrevious();
                    }
                    // Records how far the original caret p lies from the anchor in span terms.
                    // This offset is reapplied after the reinsert so the caret returns to the same
                    // character.
                    int previousPosFromInsertPosition = p.GetSpanOffsetFromPosition(previousPos);

                    // The copy is recased in its own document, so the live document changes only
                    // through the delete and insert that follow.
                    RadDocument workingFragment = SetCaseForFragment(new DocumentFragment(wordSelection, true), newCaseState);

                    // The editor's selection is set to the word so that Delete removes exactly the
                    // text being replaced.
                    Document.Selection.SetSelectionStart(wordSelection.Ranges.First.StartPosition);
                    Document.Selection.AddSelectionEnd(wordSelection.Ranges.Last.EndPosition);

                    // The layout box and index at the word start, and the caret's screen location,
                    // are captured before deletion. They are used to detect whether the delete
                    // moved the caret somewhere else.
                    InlineLayoutBox documentStartInlineBox = Document.Selection.Ranges.First.StartPosition.GetCurrentInlineBox();
                    int documentStartIndexInInlineBox = Document.Selection.Ranges.First.StartPosition.GetIndexInCurrentSpanBox();
                    PointF lastCaretLocation = new PointF(Document.CaretPosition.Location.X, Document.CaretPosition.Location.Y);
                    Delete(false);

                    InlineLayoutBox currentInlineBox = Document.CaretPosition.GetCurrentInlineBox();
                    int indexInCurrentSpanBox = Document.CaretPosition.GetIndexInCurrentSpanBox();

                    // These corrections apply only when the caret did not land back on the
                    // recorded box and index.
                    if (currentInlineBox != documentStartInlineBox || indexInCurrentSpanBox != documentStartIndexInInlineBox)
                    {
                        if (documentStartPosition)
                        {
                            // We are at the beginning of the document and the deletion succeeded so we are not going to move the caret to the start
                            // since that will shift our verbiage (overlapping).
                            previousPos.Reset();
                            previousPos.MoveToDocumentStart();
                        }

                        // A smaller X after deletion means the caret wrapped onto another line.
                        // The caret is moved back to the recorded box offset so the text is
                        // reinserted where it was removed.
                        if (lastCaretLocation.X > Document.CaretPosition.Location.X)
                        {
                            // The base line has changed so the caret moved to the next or previous line.
                            // Move back to the original pre-delete line (since this is typically at a word boundary where a space
                            // is inserted, deleted and then added back).
                            Document.CaretPosition.MoveToOffsetFromLayoutBoxStart(documentStartInlineBox, documentStartIndexInInlineBox);
                        }
                    }

                    // The recased copy is inserted at the caret with its own formatting kept, so
                    // only letter case differs from the removed text.
                    InsertDocument(workingFragment, InsertDocumentFormattingOption.KeepSourceFormatting);
                    // At the document start the anchor is reset to the start again, because the
                    // content it pointed at was replaced.
                    if (documentStartPosition)
                    {
                        // We are at the beginning of the document so we are not going to move the caret to the start
                        // since that will shift our verbiage (overlapping).
                        previousPos.Reset();
                        previousPos.MoveToDocumentStart();
                    }
                    // For example, a caret 3 characters into "hello" sits 3 characters into
                    // "Hello" afterwards.
                    Document.CaretPosition.MoveToSpanOffsetFromPosition(previousPos, previousPosFromInsertPosition);
                }
            }
        }

        /// <summary>
        /// Toggles the case of the current selection with the same split, copy, delete and reinsert
        /// approach, then reselects the reinserted text.
        /// </summary>
        private void ToggleCaseForSelection()
        {
            if (Document.Selection.IsEmpty)
            {
                return;
            }

            var selectionEnd = new DocumentPosition(Document.Selection.Ranges.Last.EndPosition);
            // A selection ending on a section title start marker is pulled back one position, so
            // the title marker is not recased or deleted.
            if (Document.Selection.Ranges.Last.EndPosition.GetCurrentInline() is SectionTitleRangeStart)
            {
                selectionEnd.MoveToPrevious();
            } 
            // If pulling the end back leaves nothing selected, the method stops before any undo
            // group is opened.
            if (selectionEnd <= Document.Selection.Ranges.First.StartPosition)
            {
                return;
            }

            Document.Selection.Ranges.Last.EndPosition.MoveToPosition(selectionEnd);

            var newCaseState = GetNextToggleCaseState(this.Document.Selection.GetSelectedText());
            if (!newCaseState.HasValue)
            {
                return;
            }

            // Every early return comes before this call, so once the group is opened the matching
            // EndUndoGroup at the end is reached unless an exception is thrown.
            this.BeginUndoGroup();

            Inline firstContainer = Document.Selection.Ranges.First.StartPosition.GetCurrentInline();
            // ToArray takes a snapshot because splitting changes the markers. The start then moves
            // past each split range's end marker, keeping the outside part of the annotation out
            // of the recased text.
            foreach (QTRangeStart annotationRangeStart in Document.GetContainingAnnotationRanges<QTRangeStart>(firstContainer, false).ToArray())
            {
                this.SplitAnnotationRange(annotationRangeStart, Document.Selection.Ranges.First.StartPosition);
                Document.Selection.Ranges.First.StartPosition.MoveToDocumentElementEnd(annotationRangeStart.End);
            }

            Inline lastContainer = Document.Selection.Ranges.Last.EndPosition.GetCurrentInline();
            // The same split is done at the selection end, for QT ranges that cross that boundary.
            foreach (QTRangeStart annotationRangeStart in Document.GetContainingAnnotationRanges<QTRangeStart>(lastContainer, false).ToArray())
            {
                this.SplitAnnotationRange(annotationRangeStart, Document.Selection.Ranges.Last.EndPosition);
                Document.Selection.Ranges.Last.EndPosition.MoveToDocumentElementEnd(annotationRangeStart.End);
            }


            bool documentStartPosition = false;
            var previousPosition = new DocumentPosition(Document.Selection.Ranges.First.StartPosition);
            // The anchor is the previous span box. If there is none, the document start is used
            // and the flag records that case.
            if (!previousPosition.MoveToPreviousSpanBox())
            {
                previousPosition.MoveToDocumentStart();
                documentStartPosition = true;
            }

            // Stores the selection start's span offset from the anchor, so the start can be found
            // again after the content is replaced.
            int docStartPositionOffset = Document.Selection.Ranges.First.StartPosition.GetSpanOffsetFromPosition(previousPosition);

            // Bookends on spz ranges will not be duplicated in a fragment
            // Simulate spz end / new start bookends by making a new range of original selection range
            var workingFragmentSelection = new DocumentSelection(Document);
            // A new selection over the first range's start and end is copied, rather than the live
            // selection object itself.
            workingFragmentSelection.SetSelectionStart(Document.Selection.Ranges.First.StartPosition);
            workingFragmentSelection.AddSelectionEnd(Document.Selection.Ranges.First.EndPosition);
            RadDocument workingFragment = SetCaseForFragment(new DocumentFragment(workingFragmentSelection, true), newCaseState);

            RadDocumentEditor workingFragmentEditor = new RadDocumentEditor(workingFragment);
            // The QT markers copied into the fragment are deleted. This way the reinserted text
            // brings no annotation markers back into the document; ToArray snapshots the markers
            // before deleting them.
            foreach (QTRangeStart marker in workingFragment.GetAnnotationMarkersOfType<QTRangeStart>().ToArray())
            {
                workingFragmentEditor.DeleteAnnotationRange(marker);
            }

            // The start box and index are recorded before deleting, to check afterwards whether
            // the caret drifted away from the deletion point.
            InlineLayoutBox documentStartInlineBox = Document.Selection.Ranges.First.StartPosition.GetCurrentInlineBox();
            int documentStartIndexInInlineBox = Document.Selection.Ranges.First.StartPosition.GetIndexInCurrentSpanBox();
            this.Delete(false);

            InlineLayoutBox currentInlineBox = this.Document.CaretPosition.GetCurrentInlineBox();
            int indexInCurrentSpanBox = this.Document.CaretPosition.GetIndexInCurrentSpanBox();

            if (currentInlineBox != documentStartInlineBox || indexInCurrentSpanBox != documentStartIndexInInlineBox)
            {
                if (documentStartPosition)
                {
                    // We are at the beginning of the document and the deletion succeeded so we are not going to move the caret to the start
                    // since that will shift our verbiage (overlapping).
                    previousPosition.Reset();
                    previousPosition.MoveToDocumentStart();
                }
                // Moves the caret back to the selection start, measured from the anchor, so the
                // insert lands where the text was removed.
                this.Document.CaretPosition.MoveToSpanOffsetFromPosition(previousPosition, docStartPositionOffset);
            }

            // will drop any annotation ranges not in the workingFragment
            this.InsertDocument(workingFragment, InsertDocumentFormattingOption.KeepSourceFormatting);
            // Finds the start of the reinserted text again: the document start in the flagged
            // case, otherwise the stored offset from the anchor.
            var lastCaretPosition = new DocumentPosition(Document);
            if (documentStartPosition)
            {
                lastCaretPosition.MoveToDocumentStart();
            }
            else
            {
                lastCaretPosition.MoveToSpanOffsetFromPosition(previousPosition, docStartPositionOffset);
            }
            // The new selection runs from that start to the caret position after insertion, so the
            // recased text stays selected for another toggle.
            Document.Selection.SetSelectionStart(lastCaretPosition);
            Document.Selection.AddSelectionEnd(Document.CaretPosition);

            this.EndUndoGroup("Toggle Case");
        }

        /// <summary>
        /// Copies the fragment into a standalone document and rewrites its span text. TitleCase is
        /// produced in two passes: everything is lowercased first, then the first letter or digit
        /// of each word is uppercased. Any other state leaves the text unchanged.
        /// </summary>
        private static RadDocument SetCaseForFragment(DocumentFragment fragment, ToggleCaseState? newCaseState)
        {
            RadDocument workingFragment = fragment.ToDocument();
            // ToArray snapshots the spans before their text is changed.
            foreach (Span span in workingFragment.EnumerateChildrenOfType<Span>().ToArray())
            {
                // divide the work on subsequent ranges
                string newCaseText = newCaseState switch
                {
                    ToggleCaseState.TitleCase => span.Text.ConvertToLowerCase(),
                    ToggleCaseState.AllUpperCase => span.Text.ConvertToUpperCase(),
                    ToggleCaseState.AllLowerCase => span.Text.ConvertToLowerCase(),
                    _ => span.Text,
                };
                // Text is assigned only when it actually changed.
                if (newCaseText != span.Text)
                {
                    span.Text = newCaseText;
                }
            }

            // fix up the title case conversion
            if (newCaseState == ToggleCaseState.TitleCase)
            {
                using (var currentPosition = new DocumentPosition(workingFragment))
                using (var currentWordEnd = new DocumentPosition(workingFragment))
                using (var fragmentEnd = new DocumentPosition(workingFragment))
                {
                    // The loop walks the fragment word by word until currentPosition reaches
                    // fragmentEnd. For example, "hello world" after lowercasing becomes "Hello
                    // World".
                    fragmentEnd.MoveToDocumentEnd();
                    currentPosition.MoveToDocumentStart();
                    do
                    {
                        currentPosition.MoveToCurrentWordStart();

                        // currentWordEnd marks the next word start, or the document end for the
                        // last word; the loop jumps there at the end of each pass.
                        if (!currentWordEnd.MoveToNextWordStart())
                        {
                            currentWordEnd.MoveToDocumentEnd();
                        }

                        SpanLayoutBox spanBox = currentPosition.GetCurrentSpanBox();
                        // The word may start on a non-span box such as a marker. The position
                        // advances through span boxes, but not beyond this word, until it finds
                        // text.
                        while (spanBox is null && currentPosition < currentWordEnd && currentPosition.MoveToNextSpanBox())
                        {
                            spanBox = currentPosition.GetCurrentSpanBox();
                        }

                        if (spanBox is not null)
                        {
                            int indexInCurrentSpanBox = currentPosition.GetIndexInCurrentSpanBox();
                            char letter = spanBox.Text[indexInCurrentSpanBox];

                            // Leading characters that are neither letters nor digits are skipped,
                            // so "(abc" capitalises "a". The skipping stops at the word end.
                            while (!char.IsLetterOrDigit(letter) && currentPosition.MoveToNext() && currentPosition < currentWordEnd)
                            {
                                spanBox = currentPosition.GetCurrentSpanBox();
                                if (spanBox is not null)
                                {
                                    indexInCurrentSpanBox = currentPosition.GetIndexInCurrentSpanBox();
                                    letter = spanBox.Text[indexInCurrentSpanBox];
                                }
                            }

                            // Only a lowercase character is changed, and formatting-symbol boxes
                            // such as paragraph ends are never edited.
                            if (char.IsLower(letter) && spanBox is not null && !spanBox.IsFormattingSymbol)
                            {
                                char newLetter = char.ToUpper(letter);
                                var sb = new StringBuilder(spanBox.Text);
                                // Replaces just the one character at the found index, leaving any
                                // later copies of the same letter in the box unchanged.
                                _ = sb.Replace(letter, newLetter, indexInCurrentSpanBox, 1);
                                spanBox.Text = sb.ToString();
                            }
                        }

                        // Moves on to the next word's start, which ends the loop once it reaches
                        // fragmentEnd.
                        currentPosition.MoveToPosition(currentWordEnd);
                    }
                    while (currentPosition < fragmentEnd);
                }
            }
            return workingFragment;
        }

        /// <summary>
        /// Works out the current case from the text and returns the next state in the cycle
        /// TitleCase to AllUpperCase to AllLowerCase and back to TitleCase.
        /// </summary>
        private static ToggleCaseState? GetNextToggleCaseState(string selectedText)
        {
            ToggleCaseState? currentState = null;
            // The patterns are tested in order and may match anywhere in the text. For example,
            // "Hello WORLD" counts as TitleCase, "HELLO" as AllUpperCase and "hello" as
            // AllLowerCase. Text with no A–Z or a–z letters gives null.
            if (Regex.IsMatch(selectedText, "[A-Z]{1}[a-z]+"))
            {
                currentState = ToggleCaseState.TitleCase;
            }
            else if (Regex.IsMatch(selectedText, "[A-Z]+"))
            {
                currentState = ToggleCaseState.AllUpperCase;
            }
            else if (Regex.IsMatch(selectedText, "[a-z]+"))
            {
                currentState = ToggleCaseState.AllLowerCase;
            }

            return currentState switch
            {
                ToggleCaseState.TitleCase => ToggleCaseState.AllUpperCase,
                ToggleCaseState.AllUpperCase => ToggleCaseState.AllLowerCase,
                ToggleCaseState.AllLowerCase => ToggleCaseState.TitleCase,
                _ => null,
            };
        }

        private void SetZoomLevel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // A missing parameter is ignored; any other parameter must be a boxed double, or the
            // cast below throws.
            if (e.Parameter is null)
            {
                return;
            }

            ZoomLevel = (double)e.Parameter;

            // The UI is rebuilt after the zoom change so the new ZoomLevel is applied.
            RecreateUI();
        }

        #region Cannot Executes

        /// <summary>
        /// Handles the CanExecute event of the 'AlignText' command.
        /// </summary>
        private void AlignText_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // When the editor is read-only or holds a CDA document, or the command is not one of
            // the four align commands, newAlignment stays null. e.CanExecute then keeps its
            // default of false, which disables the command.
            RadTextAlignment? newAlignment = null;

            if (!IsReadOnly && !IsCdaDocument())
            {
                newAlignment = e.Command switch
                {
                    var x when x == EditorCommands.AlignLeft => RadTextAlignment.Left,
                    var x when x == EditorCommands.AlignCenter => RadTextAlignment.Center,
                    var x when x == EditorCommands.AlignRight => RadTextAlignment.Right,
                    var x when x == EditorCommands.AlignJustify => RadTextAlignment.Justify,
                    _ => null,
                };
            }

            if (newAlignment != null)
            {
                // Whether the command can run is decided by the Telerik alignment command for the
                // chosen alignment.
                e.CanExecute = Commands.ChangeTextAlignmentCommand.CanExecute((RadTextAlignment)newAlignment);
            }
        }

        #endregion Cannot Executes

        #region Executes

        /// <summary>
        /// Handles the Executed event of the 'AlignText' command.
        /// </summary>
        private void AlignText_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Uses the same command-to-alignment mapping as the CanExecute handler; unknown
            // commands do nothing.
            RadTextAlignment? newAlignment = e.Command switch
            {
                var x when x == EditorCommands.AlignLeft => RadTextAlignment.Left,
                var x when x == EditorCommands.AlignCenter => RadTextAlignment.Center,
                var x when x == EditorCommands.AlignRight => RadTextAlignment.Right,
                var x when x == EditorCommands.AlignJustify => RadTextAlignment.Justify,
                _ => null,
            };

            if (newAlignment != null)
            {
                Commands.ChangeTextAlignmentCommand.Execute((RadTextAlignment)newAlignment);
            }
        }

        /// <summary>
        /// Sets the font size's value
        /// </summary>
        private void SetFontSize_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            object param = e.Parameter;
            // A double parameter is taken as points and converted to DIPs for
            // ChangeFontSizeCommand, so 12 becomes 16. Other parameter types are passed through
            // unchanged.
            if (e.Parameter is double @double)
            {
                param = Unit.PointToDip(@double);
            }

            Commands.ChangeFontSizeCommand.Execute(param);
        }

        /// <summary>
        /// Determines whether a Horizontal Rule can be inserted into the document.
        /// </summary>
        private void InsertHorizontalRule_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Inserting a rule is allowed only in an editable document that is not a CDA document.
            e.CanExecute = !IsReadOnly && !IsCdaDocument();
        }

        #endregion Executes

        #endregion Methods
    }
}
