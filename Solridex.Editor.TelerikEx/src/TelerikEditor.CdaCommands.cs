/*
 * Adds CDA-specific behaviour to the editor: handlers that run before Select All, Paste, Delete
 * and text insertion, and routed-command handlers that add, move and promote sections. A section
 * starts at a SectionTitleRangeStart/SectionTitleRangeEnd annotation pair around a title
 * paragraph, and its content runs to the next section's start marker or to the end of the
 * document. The pre-command handlers return at once when IsCdaDocument() is false, so ordinary
 * documents keep the default behaviour. Moving a section copies its range as a fragment, deletes
 * it and inserts it at the target position, all inside one undo scope with IsSelectionEnabled off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Solridex.Editor.Common;
using Solridex.Editor.Common.CDA;
using Solridex.Editor.TelerikEx.AutoText;
using Solridex.Editor.TelerikEx.Cda;
using Solridex.Editor.TelerikEx.Extension;
using Solridex.Editor.TelerikEx.Utils;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.RichTextBoxCommands;
using Telerik.Windows.Documents.Selection;

namespace Solridex.Editor.TelerikEx;

public partial class TelerikEditor
{

    #region Handle change from other RichtextBoxCommand


    /// <summary>
    /// Narrows Select All to the body of the section holding the caret, from the paragraph after
    /// the current title to the start of the next title. With no current section the range starts
    /// at the document start, and with no next section it ends at the document end. The default
    /// command is cancelled only when this range is non-empty.
    /// </summary>
    private void HandleSelectAllCommandExecutingForCda(CommandExecutingEventArgs e)
    {
        if (!IsCdaDocument())
        {
            return;
        }
        var currSection = GetCurrentSection();
        var nextSection = GetNextSection();
        // Without a title before or after the caret, e is left untouched and the normal Select All
        // runs.
        if (currSection is null && nextSection is null)
        {
            return;
        }

        DocumentPosition sectionContentStart = new(Document);
        DocumentPosition sectionContentEnd = new(Document);

        if (currSection is null)
        {
            sectionContentStart.MoveToFirstPositionInDocument();
        }
        else
        {
            // Content starts in the paragraph after the title's end marker, so the title line
            // itself is never selected.
            sectionContentStart.MoveToEndOfDocumentElement(currSection.End);
            sectionContentStart.MoveToFirstPositionInNextParagraph();
        }
        if (nextSection is null)
        {
            sectionContentEnd.MoveToLastPositionInDocument();
        }
        else
        {
            sectionContentEnd.MoveToStartOfDocumentElement(nextSection);
        }

        // When the title is directly followed by the next title, start is not before end, nothing
        // is selected and the default command is not cancelled.
        if (sectionContentStart < sectionContentEnd)
        {
            Document.Selection.SetSelectionStart(sectionContentStart);
            Document.Selection.AddSelectionEnd(sectionContentEnd);
            e.Cancel = true;
        }
    }

    /// <summary>
    /// Filters the clipboard and then adjusts the caret or selection so a paste does not land
    /// inside a section title or take over a title paragraph.
    /// </summary>
    private void HandlePasteCommandExecutingForCda()
    {
        if (!IsCdaDocument())
        {
            return;
        }
        DocumentFragment? doc = ClipboardManagerEx.GetDocument();
        if (doc is null)
        {
            return;
        }

        // The clipboard is rewritten with the filtered fragment plus the original plain text in a
        // new DataObject, so the paste that follows uses the stripped content.
        StripUnsupportedContent(doc);
        DataObject dataObject = new();
        ClipboardManagerEx.SetDocument(doc, dataObject);
        ClipboardManagerEx.SetText(ClipboardManagerEx.GetText(), dataObject);
        ClipboardManagerEx.SetDataObject(dataObject);

        // With an empty selection, only a caret inside a title paragraph needs handling; anywhere
        // else the paste goes ahead unchanged.
        if (Document.Selection.IsEmpty)
        {
            var caretParagraph = GetCurrentParagraph();
            if (ParagraphContainsSectionTitle(caretParagraph))
            {
                Inline? curInline = Document.CaretPosition.GetCurrentInline();
                // If the next empty paragraph after a title is painted then an empty span is created so load the paste in there and following code will remove the title
                if (curInline is Span currSpan)
                {
                    // An empty span directly after the title's end marker means the caret sits on
                    // the line just past the title.
                    if (string.IsNullOrEmpty(currSpan.Text)
                       && currSpan.PreviousSibling is SectionTitleRangeEnd)
                    {
                        // Caret is within the empty span after a title because the paragraph was painted.
                        InsertParagraphForCda(false);
                        return;
                    }
                }
                else if (curInline is SectionTitleRangeStart)
                {
                    // Caret is at the start of the paragraph (likely because the paragraph was not painted).
                    InsertParagraphForCda(true);
                    return;
                }
            }
        }
        else
        {
            // Both positions start as copies of the selection start: startPosition is moved to the
            // line start to test for a title marker, while altStart stays put to test whether the
            // selection begins on a paragraph mark.
            DocumentPosition altStart = new(Document.Selection.Ranges.First.StartPosition);
            DocumentPosition startPosition = new(Document.Selection.Ranges.First.StartPosition);

            // The title checks run only when the move to the line start succeeds.
            if (startPosition.MoveToCurrentLineStart())
            {
                if (startPosition.GetCurrentInline() is SectionTitleRangeStart)
                {
                    if (altStart.GetCurrentInlineBox() is FormattingSymbolLayoutBox paraMark
                       && paraMark.IsParagraphEnd
                       && IsInsideSectionTitle())
                    {
                        // Paste replaces an empty paragraph at the end of the last title line with an unstyled span so put the paragraph back in place.
                        Document.Selection.Clear();
                        InsertParagraphForCda(true);
                    }
                }
            }

            // Handle pasting a title at caret and replacing another title.
            MoveSelectionOffSectionTitleLine();
            // The selection may have been cleared or moved above, so the range is read again and
            // the method stops when none is left.
            var selectionRange = Document.Selection.Ranges.FirstOrDefault();
            if (selectionRange is null)
            {
                return;
            }

            Inline? cur = selectionRange.StartPosition.GetCurrentInline();
            Inline? end = selectionRange.EndPosition.GetCurrentInline();
            // Set when the paragraph at the selection start or at the selection end holds a
            // section title.
            bool deleteParagraph = false;

            if (ParagraphContainsSectionTitle(cur?.Parent))
            {
                deleteParagraph = true;
            }
            else
            {
                DocumentPosition pos = new(selectionRange.EndPosition);
                if (ParagraphContainsSectionTitle(pos.GetCurrentInline()?.Parent))
                {
                    deleteParagraph = true;
                }
            }
            // The selection is deleted and the paragraph left at the caret is reset to the Normal
            // style, so the pasted content is not placed in a title-styled paragraph.
            if (deleteParagraph)
            {
                Delete(true);
                ApplyStyleToCurrentParagraph(RadDocumentDefaultStyles.NormalStyleName);
            }


        }
    }

    /// <returns>When returning true, the method continues and handles the document end down logic. When false, the method cancels the command.</returns>
    private bool HandlePreDeleteForCda(bool deletePrevious)
    {
        if (!IsCdaDocument())
        {
            return true;
        }

        // With an empty selection the delete crosses a paragraph boundary only at the first
        // (backspace) or last (delete) editable position, so both paragraphs stay null everywhere
        // else.
        if (Document.Selection.IsEmpty)
        {
            // prev holds the caret's paragraph and after holds the neighbour the key would merge
            // it with: the previous paragraph when deletePrevious is true, the next one otherwise.
            Paragraph? prev = null;
            Paragraph? after = null;
            if (deletePrevious)
            {
                if (Document.CaretPosition.IsFirstEditablePositionInParagraph()
                    && new DocumentPosition(Document.CaretPosition) is { } dp)
                {
                    prev = dp.GetCurrentParagraphBox()?.AssociatedDocumentElement as Paragraph;
                    dp.MoveToFirstPositionInPreviousParagraph();
                    after = dp.GetCurrentParagraphBox()?.AssociatedDocumentElement as Paragraph;
                }
            }
            else
            {
                if (Document.CaretPosition.IsLastEditablePositionInParagraph()
                    && new DocumentPosition(Document.CaretPosition) is { } dp)
                {
                    prev = dp.GetCurrentParagraphBox()?.AssociatedDocumentElement as Paragraph;
                    dp.MoveToFirstPositionInNextParagraph();
                    after = dp.GetCurrentParagraphBox()?.AssociatedDocumentElement as Paragraph;
                }
            }

            // Because && binds tighter than ||, this reads as two cases: the caret paragraph is a
            // title and the neighbour is not empty, or the neighbour is a title and the caret
            // paragraph is not empty. Either case also needs the caret paragraph's ListId to be
            // -1. A match returns false so the delete is cancelled and a title does not merge with
            // body text.
            if (ParagraphContainsSectionTitle(prev) && !ParagraphIsEmpty(after) && prev!.ListId == -1
                || ParagraphContainsSectionTitle(after) && !ParagraphIsEmpty(prev) && prev!.ListId == -1)
            {
                return false;
            }
        }
        else
        {
            // With a selection, the selection is shifted off any title line and the delete is then
            // allowed.
            MoveSelectionOffSectionTitleLine();
        }

        return true;
    }

    /// <summary>
    /// Runs only while the caret is in a paragraph holding a section title. Enter ("\r\n") is
    /// allowed and followed by a deferred style repair; any other inserted text is cancelled.
    /// </summary>
    private void HandleInsertTextCommandExecutingForCda(CommandExecutingEventArgs eventArgs)
    {
        if (!IsCdaDocument())
        {
            return;
        }
        Paragraph? curP = Document.CaretPosition.GetCurrentParagraphBox()?.AssociatedDocumentElement as Paragraph;
        if (!ParagraphContainsSectionTitle(curP))
        {
            return;
        }

        string? charToInsert = Convert.ToString(eventArgs.CommandParameter);
        if (string.Equals("\r\n", charToInsert))
        {
            // The undo group opened here is closed in the finally of the deferred callback, so the
            // Enter and the style reset undo together as one "Typing" step.
            BeginUndoGroup();
            // Dispatcher.InvokeAsync queues the work to run after this handler returns, so it sees
            // the paragraph split that the Enter command performs.
            _ = Dispatcher.InvokeAsync(() =>
            {
                try
                {
                    Paragraph? pToSpit = null;
                    curP = Document.CaretPosition.GetCurrentParagraphBox()?.AssociatedDocumentElement as Paragraph;
                    // If the caret paragraph still holds the title after the split, the paragraph
                    // split off is the one before it and that one is reset; otherwise the caret
                    // paragraph itself is reset.
                    if (ParagraphContainsSectionTitle(curP))
                    {
                        DocumentPosition pos = new(Document.CaretPosition);
                        pos.MoveToFirstPositionInPreviousParagraph();
                        pToSpit = pos.GetCurrentParagraphBox()?.AssociatedDocumentElement as Paragraph;
                    }
                    else
                    {
                        pToSpit = curP;
                    }

                    // The paragraph is reset to the Normal style and the caret is then put back at
                    // the start of curP.
                    if (pToSpit is not null)
                    {
                        Document.CaretPosition.MoveToStartOfDocumentElement(pToSpit);
                        ApplyStyleToCurrentParagraph(RadDocumentDefaultStyles.NormalStyleName);
                        Document.CaretPosition.MoveToStartOfDocumentElement(curP!);
                    }
                }
                finally
                {
                    _ = EndUndoGroup("Typing");
                }
            });
        }
        else
        {
            eventArgs.Cancel = true;
        }
    }

    /// <summary>
    /// If CdaCanExecuteHandled reports that it handled e, its result stands; otherwise the command
    /// is enabled. The lambda passed to it requires the caret to be outside a table.
    /// </summary>
    private void AddSection_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        if (CdaCanExecuteHandled(e, () =>
        {
            return !IsInsideTable();
        }))
        {
            return;
        }
        e.CanExecute = true;
    }

    /// <summary>
    /// Every field starts empty, so the Add Section dialog opens blank; AddSectionAtTheCaret may
    /// set Title from the selected text.
    /// </summary>
    private static CDASection GetDefaultCdaSectionData() => new() { Title = "", Code = "", CodeSystem = "", CodeSystemName = "" };

    /// <summary>
    /// The title text is read from the Span that directly follows the start marker; a missing
    /// marker or any other sibling gives an empty string.
    /// </summary>
    private static string GetSectionTitle(SectionTitleRangeStart? sectionStart)
    {
        if (sectionStart?.NextSibling is Span cdaTitle)
        {
            return cdaTitle.Text;
        }
        return string.Empty;
    }

    /// <summary>
    /// Picks the sections offered in the dialog, meaning the available sections whose
    /// ParentSectionId equals the parent found here. Level 0 always uses parent 0. For a deeper
    /// level the loop walks back through earlier titles until it finds one at sectionLevel - 1 and
    /// looks it up in AvailableSections: by Code when the code parses to a positive integer,
    /// otherwise by the title's inner text. If the title has no match, the parent stays 0.
    /// </summary>
    private IEnumerable<CDASection> GetFilteredCdaSections(Inline current, int sectionLevel)
    {
        // Without CDA options there is nothing to offer, so an empty sequence is returned.
        if (_cdaOptions is null)
        {
            return Enumerable.Empty<CDASection>();
        }
        int parentSectionId = 0;
        if (sectionLevel > 0)
        {
            // Use current to search back for a title
            while (true)
            {
                SectionTitleRangeStart? previousTitle = current.FindPreviousInlineOfType<SectionTitleRangeStart>();
                if (previousTitle is not { })
                {
                    break;
                }

                // Titles at any other level are skipped, and the search goes on from that title
                // (current = previousTitle).
                if (previousTitle.SectionLevel == sectionLevel - 1)
                {
                    // Found the parent section
                    if (int.TryParse(previousTitle.Code, out int tc) && tc > 0)
                    {
                        // Mapped Section
                        var parentSection = _cdaOptions.AvailableSections.Where(s => s.Code == previousTitle.Code).FirstOrDefault();
                        if (parentSection is null)
                        {
                            // USer formatted title with no code, no direct parent.
                            break;
                        }
                        parentSectionId = parentSection.SectionId;
                    }
                    else
                    {
                        var parentSection = _cdaOptions.AvailableSections.Where(s => s.Title == previousTitle.GetInnerText()).FirstOrDefault();
                        if (parentSection is null)
                        {
                            // USer formatted title with no code, no direct parent.
                            break;
                        }
                        parentSectionId = parentSection.SectionId;
                    }
                    break;
                }
                current = previousTitle;
            }
        }

        // For example, a level-1 request beneath a level-0 title that matches a section with
        // SectionId 5 returns the sections whose ParentSectionId is 5.
        return _cdaOptions.AvailableSections.Where(s => s.ParentSectionId == parentSectionId);
    }

    /// <summary>
    /// Builds a new section at the caret, or at the selection start. In order it: finds the section
    /// the caret is in and moves to the end of its content, optionally prompts with the dialog,
    /// removes the selection or a line break, inserts the title paragraph, styles it, wraps it in a
    /// new annotation pair, and restores list membership.
    /// </summary>
    private void AddSectionAtTheCaret(CDASection sectionData, bool isSubSection = false, bool prompt = true, bool trackDirty = false)
    {
        IsVoiceCursorAttached = false;
        RadDocument document = Document;
        var docPosition = new DocumentPosition(document.CaretPosition);
        if (!Document.Selection.IsEmpty)
        {
            docPosition.MoveToPosition(Document.Selection.Ranges.First.StartPosition);
        }

        // The layout box just before the insertion point decides two later steps: a paragraph mark
        // means the point already starts a paragraph, so no extra paragraph is added, and a line
        // break is deleted before the title is inserted.
        var prevL = docPosition.GetPreviousVisualLayoutBox() as FormattingSymbolLayoutBox;
        bool addedNewParagraph = false;
        if (prevL is not null)
        {
            // added paragraph only support if there was a paragraph mark just before the insertion point.
            if (prevL.IsParagraphEnd)
            {
                addedNewParagraph = true;
            }
        }

        // Throws InvalidLocationException when no inline exists at or near the caret.
        var curInline = GetCurrentOrNearestInline() ?? throw new InvalidLocationException();

        // With these three flags off, editor.Delete can remove content even inside read-only or
        // non-deletable ranges or in a protected document.
        RadDocumentEditor editor = new(document) 
        { 
            RespectReadOnlyRanges = false,
            RespectNonDeletableRanges = false,
            RespectDocumentProtection = false,
        };

        using (new UndoScope(editor, "Add Section", false))
        {
            bool usingCurrentSectionRange = false;
            // Recorded before the document changes so the new title paragraph can be put back into
            // the same list at the end.
            bool wasInList = GetCurrentParagraph()?.IsInList is true;
            DocumentPosition checkCaret = new(document);

            SectionTitleRangeStart? currSectionStart = GetCurrentSection();
            // Only two levels are created here: 0 for a section and 1 for a subsection.
            var sectionLevel = isSubSection is true ? 1 : 0;

            // The containing section is the caret's start marker itself, the start paired with an
            // end marker at the caret, or the last of the title ranges that contain the inline.
            SectionTitleRangeStart? containingSection = curInline as SectionTitleRangeStart;
            if (containingSection is null)
            {
                if (curInline is SectionTitleRangeEnd rangeEnd)
                {
                    containingSection = (SectionTitleRangeStart)rangeEnd.Start;
                }
                else
                {
                    containingSection = document.GetContainingAnnotationRanges<SectionTitleRangeStart>(curInline, true).LastOrDefault();
                }
            }

            // Inside an existing section the new one is placed after that section's content: the
            // selection is cleared and the caret moves to the content's end.
            if (containingSection is not null)
            {
                // Add the new section at the end of the section the caret is in.
                document.Selection.Clear();
                Document.CaretPosition.MoveToPosition(GetPositionAtEndOfSectionContent(containingSection));
                usingCurrentSectionRange = true;
            }

            // Outside any section, the selected text becomes the default title shown in the
            // dialog.
            if (!usingCurrentSectionRange && !document.Selection.IsEmpty)
            {
                // We still needs this for CDA Paragraphs to template section title details.
                sectionData.Title = document.Selection.GetSelectedText();
            }

            if (prompt is true)
            {
                IEnumerable<CDASection> availableSections = this._cdaOptions?.AvailableSections ?? Enumerable.Empty<CDASection>();
                IEnumerable<CDASection> filteredSections = GetFilteredCdaSections(curInline, sectionLevel);
                // The dialog receives every available section plus the subset filtered for this
                // level; a false result returns without inserting anything.
                if (ShowSectionDialog("Add Section", sectionData, availableSections, filteredSections, trackDirty) is false)
                {
                    return;
                }
            }

            // The selected text is deleted only outside a section, because in the other case the
            // selection was already cleared and the caret moved.
            if (!usingCurrentSectionRange && !document.Selection.IsEmpty)
            {
                // Drop current selection, but if we are using the current section range for the case of adding a new section at the end of a section, leave the content.
                editor.Delete(false);
            }

            // The caret inline is read again because the caret moves and deletions above may have
            // changed it.
            curInline = GetCurrentOrNearestInline() ?? throw new InvalidLocationException();

            // IsMapped comes from the chosen code, and the level is stored on the start marker;
            // the end marker is paired with it before insertion.
            SectionTitleRangeStart curRangeStart = new() { Code = sectionData.Code, CodeSystem = sectionData.CodeSystem, CodeSystemName = sectionData.CodeSystemName, SectionLevel = sectionLevel, IsMapped = IsSectionMapped(sectionData.Code) };
            SectionTitleRangeEnd curRangeEnd = new() { };
            curRangeEnd.PairWithStart(curRangeStart);

            if (prevL is not null && prevL.IsLineBreak)
            {
                // Remove the line break at the caret if we are at it.
                editor.Delete(true);
            }

            // When the insertion point is not at a paragraph start, one paragraph break is
            // inserted first; the InsertParagraphForCda(true) call that follows always runs and
            // creates the paragraph that becomes the title.
            if (addedNewParagraph is false)
            {
                InsertParagraphForCda();
            }
            InsertParagraphForCda(true);

            // The title text is inserted and the paragraph takes the CDA title style for its
            // level.
            Paragraph curP = GetCurrentParagraph()!;
            Insert(sectionData.Title);
            ApplyStyleToCurrentParagraph(SolridexDefaultStyles.GetCdaTitleStyleName(sectionLevel));

            // The whole title paragraph, from its first to its last position, is selected so
            // InsertAnnotationRange wraps exactly that line.
            DocumentPosition checkDocStart = new(document.CaretPosition);
            checkDocStart.MoveToFirstPositionInParagraph();
            document.Selection.SetSelectionStart(checkDocStart);
            checkDocStart.MoveToLastPositionInParagraph();
            document.Selection.AddSelectionEnd(checkDocStart);
            InsertAnnotationRange(curRangeStart, curRangeEnd);

            // Remove white space before the autotext that naturally comes from the title paragraph.
            document.CaretPosition.MoveToFirstPositionInNextParagraph();
            // The first layout word found from the new caret position is checked, and it is
            // deleted only when the comparator classes it as white space.
            var wordComp = new AutoTextLayoutWordComparator();
            var list = document.WalkForWordList(true, wordComp, false, 1);
            if (list.Count > 0 && wordComp.GetLayoutWordType(list[0].Text) == LayoutWordType.WhiteSpace)
            {
                document.SelectLayoutWord(list[0]);
                Delete(true);
            }

            // If the caret paragraph had been in a list and the paragraph after the new one is in
            // a list, the new paragraph is added to that same list by ListId.
            if (wasInList is true)
            {
                curP = GetCurrentParagraph();
                if (curP?.NextSibling is not null)
                {
                    // When using Application.TemplateSection it usually ends with a paragraph mark that takes on the list style (bullets) of the original paragraph.
                    // We must apply the same list id to the starting paragraph mark.
                    if (curP.NextSibling is Paragraph oldP && oldP!.IsInList)
                    {
                        document.ListManager.GetDocumentListById(oldP.ListId)?.AddParagraph(curP);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Inserts a top-level section with the given data and no dialog.
    /// </summary>
    internal void InsertSection(CDASection sectionData)
    {
        AddSectionAtTheCaret(sectionData, prompt: false);
    }

    /// <summary>
    /// After the CanExecuteNow gate, the event is marked handled and a top-level section is added
    /// from blank data with the dialog.
    /// </summary>
    private void AddSection_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        if (!CanExecuteNow(e))
        {
            return;
        }
        e.Handled = true;

        CDASection sectionData = GetDefaultCdaSectionData();
        AddSectionAtTheCaret(sectionData, prompt: true);
    }

    private void AddSubsection_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        if (CdaCanExecuteHandled(e, () =>
        {
            return !IsInsideTable();
        }))
        {
            return;
        }
        e.CanExecute = true;
    }

    /// <summary>
    /// Same as AddSection_Executed, but creates a level-1 subsection.
    /// </summary>
    private void AddSubsection_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        if (!CanExecuteNow(e))
        {
            return;
        }
        e.Handled = true;
        CDASection sectionData = GetDefaultCdaSectionData();
        AddSectionAtTheCaret(sectionData, isSubSection: true, prompt: true);
    }

    /// <summary>
    /// Enabled only when the caret is in a section and a section of any level comes before it.
    /// </summary>
    private void MoveSectionUp_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        if (CdaCanExecuteHandled(e, null))
        {
            return;
        }
        SectionTitleRangeStart? start = GetCurrentSection();
        var prev = start?.GetPreviousSection();
        e.CanExecute = start is not null && prev is not null;
    }

    private void MoveSectionUp_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        if (!CanExecuteNow(e))
        {
            return;
        }
        MoveSectionUp(false);
        e.Handled = true;
    }
    private void MoveSectionContentUp_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        if (CdaCanExecuteHandled(e, null))
        {
            return;
        }
        var start = GetCurrentSection();
        // Requires an earlier section at the same or a shallower level.
        var prev = start?.GetPreviousSection(s => s.SectionLevel <= start.SectionLevel);
        e.CanExecute = start is not null && prev is not null;
    }

    private void MoveSectionContentUp_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        if (!CanExecuteNow(e))
        {
            return;
        }
        MoveSectionUp(true);
        e.Handled = true;
    }

    /// <summary>
    /// Moves the current section up past the previous section by cut and reinsert. With
    /// includeSubsections on a level-0 section, both the previous and the next boundaries are
    /// searched among level-0 sections only, so the subsections move as one block; otherwise only
    /// the range from this title to the next title of any level moves. Selection is off for the
    /// whole operation and switched back on in finally, even if it fails.
    /// </summary>
    internal void MoveSectionUp(bool includeSubsections)
    {
        try
        {
            IsSelectionEnabled = false;
            // Relies on a current section existing, which the CanExecute handlers check.
            var start = GetCurrentSection()!;
            bool multi = includeSubsections && start.SectionLevel == 0;
            SectionTitleRangeStart? prev;
            if (multi)
            {
                prev = start.GetPreviousSection(s => s.SectionLevel == start.SectionLevel);
            }
            else
            {
                prev = start.GetPreviousSection();
            }
            if (prev != null)
            {
                using (new UndoScope(this, "", true))
                {
                    bool isLastSection = false;
                    DocumentPosition checkCaret = new(Document);

                    // The target is the start of the previous title, which lies before the range
                    // removed below.
                    checkCaret.MoveToStartOfDocumentElement(prev);

                    DocumentPosition sectionStart = new(Document);
                    sectionStart.MoveToStartOfDocumentElement(start);

                    DocumentPosition sectionEnd = new(Document);
                    var next = multi ? start.GetNextSection(s => s.SectionLevel == start.SectionLevel) : start.GetNextSection();
                    if (next != null)
                    {
                        sectionEnd.MoveToStartOfDocumentElement(next);
                    }
                    else
                    {
                        // With no following section the range runs to the end of the document, and
                        // the last-section handling below applies.
                        sectionEnd.MoveToLastPositionInDocument();
                        isLastSection = true;
                    }

                    Document.Selection.SetSelectionStart(sectionStart);
                    Document.Selection.AddSelectionEnd(sectionEnd);
                    // The elements are copied before Delete removes them, and an empty paragraph
                    // left at the cut point is then removed.
                    var content = Document.Selection.CopySelectedDocumentElements();
                    Delete(true);
                    DeleteCurrentParagraphIfEmpty();

                    Document.CaretPosition.MoveToPosition(checkCaret);
                    // When the moved block came from the end of the document, a paragraph is
                    // inserted at the target before the fragment goes in.
                    if (isLastSection is true)
                    {
                        InsertParagraphForCda(true);
                    }
                    InsertFragment(content);
                    // After inserting, the caret goes to the document end; if the last paragraph
                    // is in a list, the paragraph that was current after the insert joins that
                    // list, and Delete(true) is then issued there.
                    if (isLastSection is true)
                    {
                        // Need an addition paragraph mark at the end to preserve the CDA title style.
                        Paragraph curP = GetCurrentParagraph()!;
                        Document.CaretPosition.MoveToLastPositionInDocument();
                        // When using Application.TemplateSection it usually ends with a paragraph mark that takes on the list style (bullets) of the original paragraph.
                        // We must apply the same list id to the starting paragraph mark.
                        var p = GetCurrentParagraph();
                        if (p!.IsInList)
                        {
                            Document.ListManager.GetDocumentListById(p.ListId)?.AddParagraph(curP);
                        }
                        Delete(true);
                    }
                    // Removes an empty paragraph that may remain at the caret after the insert.
                    DeleteCurrentParagraphIfEmpty();
                }
            }
        }
        finally
        {
            IsSelectionEnabled = true;
        }
    }

    /// <summary>
    /// Enabled only when the caret is in a section and another section follows it.
    /// </summary>
    private void MoveSectionDown_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        if (CdaCanExecuteHandled(e, null))
        {
            return;
        }
        var start = GetCurrentSection();
        var next = start?.GetNextSection();
        e.CanExecute = start is not null && next is not null;
    }

    private void MoveSectionDown_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        if (!CanExecuteNow(e))
        {
            return;
        }
        MoveSectionDown(false);
        e.Handled = true;
    }

    private void MoveSectionContentDown_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        if (CdaCanExecuteHandled(e, null))
        {
            return;
        }
        var start = GetCurrentSection();
        // Requires a later section at the same or a shallower level.
        var next = start?.GetNextSection(s => s.SectionLevel <= start.SectionLevel);
        e.CanExecute = start is not null && next is not null;
    }

    private void MoveSectionContentDown_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        if (!CanExecuteNow(e))
        {
            return;
        }
        MoveSectionDown(true);
        e.Handled = true;
    }

    /// <summary>
    /// Moves the current section down past the next one. The range from this title to the next
    /// boundary (a level-0 section when multi is set) is cut and reinserted before next2, the
    /// section after that boundary, or at the end of the document when there is none.
    /// </summary>
    internal void MoveSectionDown(bool includeSubsections)
    {
        try
        {
            IsSelectionEnabled = false;
            var start = GetCurrentSection()!;
            bool multi = includeSubsections && start.SectionLevel == 0;
            SectionTitleRangeStart? next;
            if (multi)
            {
                next = start.GetNextSection(s => s.SectionLevel == start.SectionLevel);
            }
            else
            {
                next = start.GetNextSection();
            }

            if (next != null)
            {
                using (new UndoScope(this, "", true))
                {
                    bool isLastSection = false;
                    DocumentPosition checkCaret = new(Document);

                    // checkCaret has caret on the trailing paragraph mark
                    // before moving the section down, so that we can
                    // properly handle the end of the document case.
                    DocumentPosition sectionStart = new(Document);
                    sectionStart.MoveToStartOfDocumentElement(start);
                    DocumentPosition sectionEnd = new(Document);
                    sectionEnd.MoveToStartOfDocumentElement(next);

                    // next2 uses the same level filter as next, so in multi mode a whole level-0
                    // block including subsections is skipped over.
                    var next2 = multi ? next.GetNextSection(s => s.SectionLevel == start.SectionLevel) : next.GetNextSection();

                    if (next2 != null)
                    {
                        checkCaret.MoveToStartOfDocumentElement(next2);
                    }
                    else
                    {
                        checkCaret.MoveToLastPositionInDocument();
                        isLastSection = true;
                    }

                    Document.Selection.SetSelectionStart(sectionStart);
                    Document.Selection.AddSelectionEnd(sectionEnd);
                    // Copy, delete and empty-paragraph removal happen before the caret moves to
                    // checkCaret, so the insert point is taken from a position recorded before the
                    // cut.
                    var content = Document.Selection.CopySelectedDocumentElements();
                    Delete(true);
                    DeleteCurrentParagraphIfEmpty();

                    Document.CaretPosition.MoveToPosition(checkCaret);
                    // At the end of the document a paragraph is inserted first, and after the
                    // fragment goes in, Delete(true) is issued from the document's last position.
                    if (isLastSection is true)
                    {
                        InsertParagraphForCda();
                    }
                    InsertFragment(content);
                    if (isLastSection is true)
                    {
                        // Need an addition paragraph mark at the end to preserve the CDA title style.
                        Document.CaretPosition.MoveToLastPositionInDocument();
                        Delete(true);
                    }

                    DeleteCurrentParagraphIfEmpty();
                }
            }
        }
        finally
        {

            IsSelectionEnabled = true;
        }
    }

    /// <summary>
    /// Promotion is offered only for level-1 sections.
    /// </summary>
    private void PromoteSection_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        if (CdaCanExecuteHandled(e, null))
        {
            return;
        }
        SectionTitleRangeStart? start = GetCurrentSection();
        e.CanExecute = start?.SectionLevel == 1;
    }

    private void PromoteSection_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        if (!CanExecuteNow(e))
        {
            return;
        }
        e.Handled = true;
        // The level change itself is done by ChangeSectionLevel, with true for promotion.
        ChangeSectionLevel(true);
    }

    #endregion

}
