/*
 * Manages CDA section structure in the rich text editor. Sections are marked by
 * SectionTitleRangeStart/SectionTitleRangeEnd annotation pairs around a title paragraph. The code
 * promotes and demotes section levels, rewrites section markers and titles, and inserts parsed CDA
 * templates, either merging their sections into matching existing sections or appending them as
 * new ones. Most steps move Document.CaretPosition and then insert at the caret, so the caret is
 * the state handed from one step to the next. Other members choose clipboard handlers by content
 * type, strip horizontal rules, page breaks and styling from fragments, and gate routed commands
 * through a CanExecute re-check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
using System.Xml.Linq;

using Telerik.Windows.Controls;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders.OpenXml.Docx;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Media;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Selection;

using Solridex.Editor.Common;
using Solridex.Editor.Common.CDA;
using Solridex.Editor.TelerikEx.Cda;
using Solridex.Editor.TelerikEx.Extension;
using Solridex.Editor.TelerikEx.FormatProviders.Cda;
using Solridex.Editor.TelerikEx.FormatProviders.Generic;
using Solridex.Editor.TelerikEx.HorizontalRule;

namespace Solridex.Editor.TelerikEx
{
  public partial class TelerikEditor
  {
    #region Sections

    /// <summary>
    /// Throws InvalidLocationException when no inline is found at or near the caret, and does
    /// nothing when the caret is not inside a section. The level changes by one and the section is
    /// rebuilt inside one UndoScope, so the marker and title rewrite undoes as a single step and
    /// the caret is restored afterwards.
    /// </summary>
    internal void ChangeSectionLevel(bool promote)
    {
      if (GetCurrentOrNearestInline() == null)
      {
        throw new InvalidLocationException();
      }

      var currentSection = GetCurrentSection();
      if (currentSection != null)
      {
        // Demote is allowed only from level 0 or below, so a demoted section goes from 0 to 1 and
        // no further. Promote is refused at 0 or below, so a level 2 section would become 1.
        if ((promote && currentSection.SectionLevel <= 0) ||
            (!promote && currentSection.SectionLevel >= 1))
        {
          return;
        }

        using (new UndoScope(this, promote ? "Promote Section" : "Demote Section", restoreCaretPosition: true))
        {
          var newSectionLevel = currentSection.SectionLevel + (promote ? -1 : 1);
          // Keeps the code, code system, code system name and current title text, so only the
          // level changes. UpdateSectionProperties replaces the markers instead of editing them in
          // place.
          UpdateSectionProperties(currentSection, currentSection.Code, currentSection.CodeSystem, currentSection.CodeSystemName, newSectionLevel, currentSection.GetInnerText());
        }
      }
    }

    private void DemoteSection_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      // When CdaCanExecuteHandled reports the event as dealt with, whatever it set on e stands.
      if (CdaCanExecuteHandled(e))
      {
        return;
      }

      var currentSection = GetCurrentSection();
      // Enabled only for a level-0 section. With no current section the comparison is null == 0,
      // which is false.
      e.CanExecute = currentSection?.SectionLevel == 0;
    }

    private void DemoteSection_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      // CanExecuteNow re-queries the command and, when it is disabled, reports it and marks the
      // event handled.
      if (!CanExecuteNow(e))
      {
        return;
      }

      e.Handled = true;
      ChangeSectionLevel(false);
    }

    /// <summary>
    /// Writes the dialog values back into sectionData only when the user confirmed and the data is
    /// dirty, or when dirty tracking is off. Returns false on cancel or when nothing changed, and
    /// then leaves sectionData as it was.
    /// </summary>
    private bool ShowSectionDialog(string dialogTitle, CDASection sectionData, IEnumerable<CDASection> allSections, IEnumerable<CDASection> filteredSections, bool trackDirty = true)
    {
      // Launch the dialog in-place immediately.
      var vm = new EditSectionDialogViewModel(sectionData, allSections, filteredSections, trackDirty)
      {
        OperationTitle = dialogTitle,
        IsFiltered = true
      };

      var dialog = new EditSectionDialog(vm);
      var result = dialog.ShowDialog();
      if (result.HasValue && result.Value)
      {
        if (!trackDirty || vm.IsDirty)
        {
          // A null code is stored as "0", the value that FindMergeSection and IsSectionMapped
          // treat as having no code. Other null fields become empty strings.
          sectionData.Code = (vm.Code ?? "0").Trim();
          sectionData.CodeSystem = (vm.CodeSystem ?? "").Trim();
          sectionData.CodeSystemName = (vm.CodeSystemName ?? "").Trim();
          sectionData.Title = (vm.Title ?? "").Trim();

          return true;
        }
      }

      return false;
    }

    private bool ParagraphContainsSectionTitle(DocumentElement paragraph)
    {
      // A null paragraph yields false through the null-conditional call.
      return paragraph?.GetSection() != null;
    }

    private bool ParagraphIsEmpty(Paragraph paragraph)
    {
      // Empty means exactly one child, and that child is a Span whose text is null or empty. No
      // children at all, or any other single inline, counts as not empty.
      if (paragraph?.Children.Count == 1)
      {
        var span = paragraph.Children.First as Span;
        return (span != null && string.IsNullOrEmpty(span.Text));
      }

      return false;
    }

    /// <summary>
    /// Applies only to CDA documents and only to the first selection range. It nudges the start
    /// forward off an empty span just after a title end marker, and the end backward off a title
    /// start marker, so the selection stays clear of the title line.
    /// </summary>
    private void MoveSelectionOffSectionTitleLine()
    {
      if (IsCdaDocument())
      {
        var selectionRange = Document.Selection.Ranges.FirstOrDefault();
        if (selectionRange != null)
        {
          var inline = selectionRange.StartPosition.GetCurrentInline();

          var span = inline as Span;
          if (span != null && string.IsNullOrEmpty(span.Text) && inline.PreviousSibling is SectionTitleRangeEnd)
          {
            selectionRange.StartPosition.MoveToNext();
          }

          if (selectionRange.EndPosition.GetCurrentInline() is SectionTitleRangeStart)
          {
            selectionRange.EndPosition.MoveToPrevious();
            // After stepping back, the end may land just after an annotation range end at the
            // paragraph's last editable position. One more step moves past it.
            if (selectionRange.EndPosition.IsLastEditablePositionInParagraph() && selectionRange.EndPosition.GetPreviousInline() is AnnotationRangeEnd)
            {
              // Skip over empty range ends.
              selectionRange.EndPosition.MoveToPrevious();
            }
          }

          // The adjusted positions are reapplied to a cleared selection. When they have crossed or
          // met, for example when the whole selection was the title boundary, only the caret is
          // placed at the start.
          Document.Selection.Clear();
          if (selectionRange.EndPosition <= selectionRange.StartPosition)
          {
            Document.CaretPosition.MoveToPosition(selectionRange.StartPosition);
          }
          else
          {
            Document.Selection.SetSelectionStart(selectionRange.StartPosition);
            Document.Selection.AddSelectionEnd(selectionRange.EndPosition);
          }
        }
      }
    }

    /// <summary>
    /// Parses the template stream, then inserts it in up to three phases: a leading unnamed
    /// section, sections merged into matching existing ones (document templates only), and any
    /// leftovers appended as new sections. currentSection is captured before any insertion, so
    /// later phases still refer to the section the caret started in.
    /// </summary>
    private void InsertCda(Stream stream, Encoding encoding)
    {
      var cdaTemplateParser = new CdaTemplateParser();
      var cdaTemplate = cdaTemplateParser.Parse(stream);

      var currentSection = GetCurrentSection();
      var firstSection = cdaTemplate.Sections.FirstOrDefault();
      // An unnamed first section has neither title nor code. Its content is plain text for the
      // caret location, not a new section.
      if (firstSection != null && string.IsNullOrWhiteSpace(firstSection.Title) && string.IsNullOrWhiteSpace(firstSection.Code))
      {
        // Unnamed section must be inserted before insertion point.
        if (ParagraphContainsSectionTitle(GetCurrentParagraph()))
        {
          // Text typed on a title line would land inside the title, so the caret moves to the
          // start of that section's content.
          Document.CaretPosition.MoveToPosition(GetPositionAtStartOfSectionContent(currentSection));
        }

        InsertCdaText(firstSection.Content);

        // Removed so the later phases do not insert it again as a section.
        cdaTemplate.Sections.RemoveAt(0);
      }

      if (cdaTemplate.IsDocumentTemplate)
      {
        var processedSections = new List<CdaTemplateSection>();

        // Merge sections
        foreach (var section in cdaTemplate.Sections)
        {
          // A null parent restricts the match to level-0 sections.
          var destSection = FindMergeSection(null, section.Code, section.Title);
          if (destSection != null)
          {
            // Merged content goes at the end of the matching section's content, in a fresh Normal
            // paragraph with no list formatting.
            Document.CaretPosition.MoveToPosition(GetPositionAtEndOfSectionContent(destSection));
            InsertParagraphForCda(false);

            InsertCdaText(section.Content);

            // Now try to merge child sections under the existing section.
            if (section.ChildSections.Any())
            {
              // Matched children are collected here and removed after the loop, so ChildSections
              // is not changed while it is being enumerated.
              var processedChildSections = new List<CdaTemplateSection>();

              foreach (var childSection in section.ChildSections)
              {
                // In merge mode, we should expect to find a (sub)section destination section.
                var childSectionDestination = FindMergeSection(destSection, childSection.Code, childSection.Title);
                if (childSectionDestination != null)
                {
                  Document.CaretPosition.MoveToPosition(GetPositionAtEndOfSectionContent(childSectionDestination));
                  InsertParagraphForCda(false);

                  InsertCdaText(childSection.Content);

                  processedChildSections.Add(childSection);
                }
              }

              // remove processed child sections before continuing to new-section processing.
              foreach (var processedChildSection in processedChildSections)
              {
                section.ChildSections.Remove(processedChildSection);
              }

              // Insert any remaining child sections at the end of the section.
              if (section.ChildSections.Any())
              {
                // Unmatched children go at the end of the merged section. Each
                // AddSectionAtTheCaret/InsertCdaText pair continues from the caret left by the
                // previous insertion.
                Document.CaretPosition.MoveToPosition(GetPositionAtEndOfSectionContent(destSection));

                // OK to add any remaining child sections as new sections.
                foreach (var childSection in section.ChildSections)
                {
                  AddSectionAtTheCaret(new CDASection { Code = childSection.Code, CodeSystem = childSection.CodeSystem, CodeSystemName = childSection.CodeSystemName, Title = childSection.Title }, isSubSection: true, trackDirty: false);

                  InsertCdaText(childSection.Content);
                }
              }
            }

            processedSections.Add(section);
          }
        }

        // Merged top-level sections are dropped so that only unmatched ones reach the append
        // phase.
        foreach (var processedSection in processedSections)
        {
          cdaTemplate.Sections.Remove(processedSection);
        }
      }

      // Insert any remaining at the end of the document or section
      if (cdaTemplate.Sections.Any())
      {
        // With no current section, GetPositionAtEndOfSectionContent gives the end of the document.
        Document.CaretPosition.MoveToPosition(GetPositionAtEndOfSectionContent(currentSection));

        // OK to add any remaining sections as new sections.
        foreach (var section in cdaTemplate.Sections)
        {
          // trackDirty false lets AddSectionAtTheCaret accept the template values as they are.
          AddSectionAtTheCaret(new CDASection { Code = section.Code, CodeSystem = section.CodeSystem, CodeSystemName = section.CodeSystemName, Title = section.Title }, isSubSection: false, trackDirty: false);

          InsertCdaText(section.Content);

          foreach (var childSection in section.ChildSections)
          {
            AddSectionAtTheCaret(new CDASection { Code = childSection.Code, CodeSystem = childSection.CodeSystem, CodeSystemName = childSection.CodeSystemName, Title = childSection.Title }, isSubSection: true, trackDirty: false);
            InsertCdaText(childSection.Content);
          }
        }
      }
    }

    /// <summary>
    /// Parses a CDA fragment string without whitespace-only nodes and with entities expanded. With
    /// XmlResolver set to null, external references are not fetched. Malformed XML makes
    /// XDocument.Load throw before anything is inserted. The converted fragment is inserted at the
    /// caret and takes on the destination's formatting.
    /// </summary>
    private void InsertCdaText(string cda)
    {
      XDocument cdaDocument;
      using (XmlTextReader xmlTextReader = new XmlTextReader(new StringReader(cda)))
      {
        xmlTextReader.WhitespaceHandling = WhitespaceHandling.None;
        xmlTextReader.EntityHandling = EntityHandling.ExpandEntities;
        xmlTextReader.XmlResolver = null;
        cdaDocument = XDocument.Load(xmlTextReader);
      }

      var converter = new SolridexCdaToRadDocumentConverter2();
      var doc = converter.ConvertFrom(cdaDocument, SolridexCdaToRadDocumentConverter2Mode.TextFragment);

      InsertDocument(doc, InsertDocumentFormattingOption.MatchDestinationFormatting);
    }

    /// <summary>
    /// Searches in two passes and returns the first hit in document order. The first pass matches
    /// by code, skipped when the code is blank or "0"; the second matches exact, case-sensitive
    /// title text. With no parent, only level-0 sections qualify; otherwise the section's parent
    /// must be that exact marker. Example: code "0" and title "Plan" skips the code pass and
    /// returns the first top-level section titled "Plan", or null.
    /// </summary>
    private SectionTitleRangeStart FindMergeSection(SectionTitleRangeStart parentSection, string code, string title)
    {
      if (!string.IsNullOrWhiteSpace(code) && code != "0")
      {
        foreach (var section in Document.GetAnnotationMarkersOfType<SectionTitleRangeStart>())
        {
          // match top-level id
          if (parentSection == null)
          {
            if (section.SectionLevel == 0 && section.Code == code)
            {
              return section;
            }
          }
          // match sub-level id
          else
          {
            if (section.GetParentSection() == parentSection && section.Code == code)
            {
              return section;
            }
          }
        }
      }

      if (!string.IsNullOrWhiteSpace(title))
      {
        foreach (var section in Document.GetAnnotationMarkersOfType<SectionTitleRangeStart>())
        {
          // match top-level title
          if (parentSection == null)
          {
            if (section.SectionLevel == 0 && string.Equals(title, section.GetInnerText()))
            {
              return section;
            }
          }
          // match sub-level title
          else
          {
            if (section.GetParentSection() == parentSection && string.Equals(title, section.GetInnerText()))
            {
              return section;
            }
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Position at start of section content is just after the end of the section title, or the start of the document.
    /// </summary>
    private DocumentPosition GetPositionAtStartOfSectionContent(SectionTitleRangeStart section)
    {
      // A null section means the caret is outside any section, so content starts at the very
      // beginning of the document.
      var position = new DocumentPosition(Document);
      if (section == null)
      {
        position.MoveToFirstPositionInDocument();
      }
      else
      {
        // Moves past the title's end marker and then one position further, so insertion lands
        // after the title rather than inside its range.
        position.MoveToAfterEndOfDocumentElement(section.End);
        position.MoveToNext();
      }

      return position;
    }

    /// <summary>
    /// Position at end of section content is before the next section of the same or a higher level, or the end of the document.
    /// </summary>
    private DocumentPosition GetPositionAtEndOfSectionContent(SectionTitleRangeStart section)
    {
      // find the next section of the same or a higher level
      var position = new DocumentPosition(Document);
      // Example: for a level-0 section followed by two level-1 subsections and then another
      // level-0 section, the loop skips both subsections and stops at the second level-0 marker,
      // so child sections count as part of the content. A null section also gives next as null.
      var next = section?.GetNextSection(null);
      while (next != null && next.SectionLevel > section.SectionLevel)
      {
        next = next.GetNextSection(null);
      }

      if (next == null)
      {
        // No later section at the same or a higher level means the content runs to the end of the
        // document.
        position.MoveToLastPositionInDocument();
      }
      else
      {
        position.MoveToBeforeStartOfDocumentElement(next);
      }

      return position;
    }

    private void ApplyStyleToCurrentParagraph(string styleName)
    {
      // The editor ignores read-only ranges, non-deletable ranges and document protection, so the
      // style change goes through even where those would block it.
      var editor = new RadDocumentEditor(Document) { RespectReadOnlyRanges = false, RespectNonDeletableRanges = false, RespectDocumentProtection = false };
      editor.ChangeStyleName(styleName);

      // Direct font size, style and weight on the spans would override the style, so they are
      // cleared to let the new style show.
      foreach (var span in GetCurrentParagraph().EnumerateChildrenOfType<Span>())
      {
        span.ClearValue(Span.FontSizeProperty);
        span.ClearValue(Span.FontStyleProperty);
        span.ClearValue(Span.FontWeightProperty);
      }
    }

    private void InsertParagraphForCda(bool insertBefore = false)
    {
      // InsertParagraph leaves the caret in the new paragraph.
      InsertParagraph();
      if (insertBefore)
      {
        // Insertion point is in new paragraph, move to previous. 
        Document.CaretPosition.MoveToLastPositionInPreviousParagraph();
      }

      // A paragraph created by splitting may inherit list membership and a title style from its
      // neighbor. Both are reset here to a plain Normal paragraph.
      GetCurrentParagraph().ClearValue(Paragraph.ListIdProperty);
      ApplyStyleToCurrentParagraph(RadDocumentDefaultStyles.NormalStyleName);
    }

    /// <summary>
    /// Action only to be taken where the caret is in the first paragraph (title) of the given section.
    /// </summary>
    private void UpdateSectionProperties(SectionTitleRangeStart currentSection, string code, string codeSystem, string codeSystemName, int sectionLevel, string title)
    {
      // make sure we START with clean selection
      Document.Selection.Clear();

      // prepare new section for insertion
      var newSection = new SectionTitleRangeStart
      {
        Code = code,
        CodeSystem = codeSystem,
        CodeSystemName = codeSystemName,
        SectionLevel = sectionLevel,
        IsMapped = IsSectionMapped(code)
      };

      // The end marker is paired with the new start before insertion so the two are inserted as
      // one range.
      var newSectionEnd = new SectionTitleRangeEnd();
      newSectionEnd.PairWithStart(newSection);

      // replace the old section
      Document.CaretPosition.MoveToStartOfDocumentElement(currentSection);
      // The old markers are removed first so the title can be rewritten without an old and a new
      // range nesting.
      this.DeleteAnnotationRange(currentSection);

      // select entire title paragraph 
      var titlePosition = new DocumentPosition(Document.CaretPosition);
      // The selection covers the whole title paragraph so the following delete clears the old
      // title text.
      titlePosition.MoveToFirstPositionInParagraph();
      Document.Selection.SetSelectionStart(titlePosition);

      // move to end and extend selection
      titlePosition.MoveToLastPositionInParagraph();
      Document.Selection.AddSelectionEnd(titlePosition);

      // simple delete text AND proceed to complete delete annotation
      this.Delete(true);

      // insert new title
      this.Insert(title);

      // select entire title paragraph 
      titlePosition.MoveToFirstPositionInParagraph();
      // After the new title is inserted the paragraph is selected again, so the new markers wrap
      // exactly the new title.
      Document.Selection.SetSelectionStart(titlePosition);
      titlePosition.MoveToLastPositionInParagraph();
      Document.Selection.AddSelectionEnd(titlePosition);

      // insert section markers at selection
      this.InsertAnnotationRange(newSection, newSectionEnd);

      // The title style depends on the level, so a demoted title gets the subsection title style.
      ApplyStyleToCurrentParagraph(SolridexDefaultStyles.GetCdaTitleStyleName(sectionLevel));
    }

    private bool IsSectionMapped(string code)
    {
      // A blank code or "0" is never mapped, whatever _mappedSections holds.
      return !string.IsNullOrEmpty(code) && code != "0" && _mappedSections.Contains(code);
    }

    private void UpdateSectionMappedStatus()
    {
      // IsMapped is stored on each marker. This recomputes it for every section start marker from
      // the current _mappedSections.
      foreach (var sectionTitleRangeStart in this.Document.EnumerateChildrenOfType<SectionTitleRangeStart>())
      {
        sectionTitleRangeStart.IsMapped = this.IsSectionMapped(sectionTitleRangeStart.Code);
      }
    }

    public bool SelectionContainsTitle()
    {
      // With no selection, only the caret's paragraph is checked.
      if (Document.Selection.IsEmpty)
      {
        return ParagraphContainsSectionTitle(GetCurrentParagraph());
      }

      // A selection also counts when it contains a start or end marker, even one that starts
      // outside a title paragraph.
      return ParagraphContainsSectionTitle(GetCurrentParagraph()) ||
             Document.Selection.ContainsAnnotationMarkersOfType<SectionTitleRangeStart>() ||
             Document.Selection.ContainsAnnotationMarkersOfType<SectionTitleRangeEnd>();
    }
    #endregion

    private void StripUnsupportedContent(DocumentFragment fragment)
    {
      // ToList snapshots the markers because the loop removes them from the fragment.
      foreach (var ruleRangeStart in fragment.EnumerateChildrenOfType<HorizontalRuleRangeStart>().ToList())
      {
        var children = new List<Inline>();
        Inline range = ruleRangeStart;
        // Walks siblings from the start marker up to the end marker and collects everything in
        // between, so the rule's whole content is removed. If the end is not a later sibling, the
        // walk stops at null and the end marker is still removed.
        while (range != null && range != ruleRangeStart.End)
        {
          children.Add(range);
          range = range.NextSibling as Inline;
        }

        children.Add(ruleRangeStart.End);
        foreach (var child in children)
        {
          child.RemoveFromParent();
        }
      }

      foreach (var pageBreak in fragment.EnumerateChildrenOfType<Break>().ToList())
      {
        // Other break types, such as line breaks, are kept.
        if (pageBreak.BreakType == BreakType.PageBreak)
        {
          pageBreak.RemoveFromParent();
        }
      }

      foreach (var paragraph in fragment.EnumerateChildrenOfType<Paragraph>())
      {
        var style = paragraph.StyleName;
        // Only paragraphs styled "Title" or "Subsection Title" keep their style. Every other
        // paragraph becomes Normal, and its spans lose direct size, font, color, highlight and
        // underline color.
        if (style != "Title" && style != "Subsection Title")
        {
          paragraph.StyleName = RadDocumentDefaultStyles.NormalStyleName;
          foreach (var span in paragraph.EnumerateChildrenOfType<Span>())
          {
            span.ClearValue(Span.FontSizeProperty);
            span.ClearValue(Span.FontFamilyProperty);
            span.ClearValue(Span.ForeColorProperty);
            span.ClearValue(Span.HighlightColorProperty);
            span.ClearValue(Span.UnderlineColorProperty);
          }
        }
      }
    }

    private void DeleteCurrentParagraphIfEmpty()
    {
      var paragraph = GetCurrentParagraph();
      var text = GetCurrentParagraph().GetText();
      // Only a paragraph with empty text is removed.
      if (string.IsNullOrEmpty(text))
      {
        var startUnderPosition = new DocumentPosition(Document);
        startUnderPosition.MoveToStartOfDocumentElement(paragraph);

        var endUnderPosition = new DocumentPosition(Document);
        endUnderPosition.MoveToEndOfDocumentElement(paragraph);

        // The selection runs from the paragraph's start to its end before the first delete.
        Document.Selection.SetSelectionStart(startUnderPosition);
        Document.Selection.AddSelectionEnd(endUnderPosition);

        this.Delete(false);

        // A second delete follows. Its argument depends on whether the paragraph has a following
        // sibling.
        if (paragraph.NextSibling != null)
        {
          this.Delete(false);
        }
        else
        {
          this.Delete(true);
        }
      }
    }

    internal bool IsInsideTopLevelSectionTitle()
    {
      if (!IsInsideSectionTitle())
      {
        return false;
      }

      // IsInsideSectionTitle has already passed, and the section found here is taken to be
      // non-null.
      var section = this.GetSection(Document.CaretPosition);
      if (section.SectionLevel > 0)
      {
        return false;
      }

      return true;
    }

    private void SetClipboardHandlers()
    {
      // CDA and CDAR2 content use the Solridex handlers and everything else uses the defaults. The
      // shared handler list is cleared before it is refilled, so handlers from a previous content
      // type do not remain.
      if (_currentContentType == ContentFormat.CDA || _currentContentType == ContentFormat.CDAR2)
      {
        ClipboardManagerEx.ClipboardHandlers.Clear();
        ClipboardManagerEx.ClipboardHandlers.AddRange(TelerikEditor.SolridexClipboardHandlers);
      }
      else
      {
        ClipboardManagerEx.ClipboardHandlers.Clear();
        ClipboardManagerEx.ClipboardHandlers.AddRange(TelerikEditor.DefaultClipboardHandlers);
      }

      // Ensure our handlers mark some pastes for QT-wrapping.
      var richtextFormatPasteProviders = ClipboardManagerEx.ClipboardHandlers.Select(ch => ch.DocumentFormatProvider).OfType<SolridexPasteFormatProvider>();
      foreach (var richtextFormatProvider in richtextFormatPasteProviders)
      {
        richtextFormatProvider.MarkAsQT = IsCopyPriorTranscriptionAsQTEnabled;
      }
    }

    private bool IsCanExecuteNow(CanExecuteRoutedEventArgs e)
    {
      // True only when the parameter is a CanExecuteCommandParameter with CheckNow set. A null
      // event or any other parameter gives false.
      return (e?.Parameter as CanExecuteCommandParameter)?.CheckNow ?? false;
    }

    private bool CanExecuteNow(ExecutedRoutedEventArgs e)
    {
      // Asks the command again with CheckNow true, so a command that was enabled when invoked but
      // is disabled now is caught.
      if (!e.Command.CanExecute(new CanExecuteCommandParameter(e.Parameter, true)))
      {
        if (ReportDisabledCommand.CanExecute(e, this))
        {
          ReportDisabledCommand.Execute(e, this);
        }
        // Marking the event handled stops it from routing further once the command is found to be
        // disabled.
        e.Handled = true;
        return false;
      }

      return true;
    }

    /// <summary>
    /// Exposes the editor itself typed as RadRichTextBox.
    /// </summary>
    public RadRichTextBox RadRichTextBox => this;
  }
}
