using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

using Solridex.Editor.Common;
using Solridex.Editor.TelerikEx.Cda;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Selection;

namespace Solridex.Editor.TelerikEx;

public partial class TelerikEditor
{
    /// <summary>
    /// Imports content asynchronously into the editor.
    /// </summary>
    /// <param name="stream">The stream containing the content to import.</param>
    public async Task ImportAsync(Stream stream, ContentFormat contentType, System.Text.Encoding encoding)
    {
        _currentContentType = contentType;
        RadDocument document = GetFormatProvider(contentType, encoding).Import(stream);
        // Continuations run asynchronously so the awaiting code does not resume inline inside the
        // DocumentChanged handler.
        TaskCompletionSource<Utils.Empty> tcs = new(TaskCreationOptions.RunContinuationsAsynchronously);
        void OnDocumentChanged(object sender, EventArgs e)
        {
            tcs.TrySetResult(Utils.Empty.Value);
        }
        // The handler is attached before Document is assigned, because the change event may be
        // raised during that assignment.
        DocumentChanged += OnDocumentChanged;
        try
        {
            Document = document;

            // Completes only once DocumentChanged fires; if the assignment never raises it, this
            // await never returns.
            await tcs.Task;
        }
        finally
        {
            // Detached in finally so an exception while setting Document does not leave the
            // handler subscribed.
            DocumentChanged -= OnDocumentChanged;
        }
    }

    /// <summary>
    /// Exports the selected content into a stream asynchronously.
    /// </summary>
    /// <param name="format">The format to export.</param>
    /// <param name="stream">The stream to export to.</param>
    /// <returns>Task that represents the operation</returns>
    public async Task ExportSelectionAsync(ContentFormat format, Stream stream)
    {
        // The export range always runs from the selection start, or from the caret when nothing is
        // selected, to the end of the document.
        SelectionRange selectionRange = new SelectionRange();
        if (Document.Selection.IsEmpty)
        {
            selectionRange.StartPosition = new DocumentPosition(Document.CaretPosition);
        }
        else
        {
            selectionRange.StartPosition = new DocumentPosition(Document.Selection.Ranges.First.StartPosition);
        }
        selectionRange.EndPosition = new DocumentPosition(Document);
        selectionRange.EndPosition.MoveToLastPositionInDocument();

        List<Paragraph> sectionTitles = new List<Paragraph>();

        if (format == ContentFormat.CDA)
        {
            // if selection start is at the first position in the paragraph and the previous paragraph holds a section title, move it to the previous paragraph
            if (selectionRange.StartPosition.IsFirstEditablePositionInParagraph())
            {
                Paragraph startParagraph = selectionRange.StartPosition.GetParagraph();
                if (startParagraph != null && ParagraphContainsSectionTitle(startParagraph.PreviousSibling))
                {
                    selectionRange.StartPosition.MoveToFirstPositionInPreviousParagraph();
                }
            }
            // if selection start is at the last position in the paragraph, move it to the first position in the next paragraph
            if (selectionRange.StartPosition.IsLastEditablePositionInParagraph())
            {
                Paragraph endParagraph = selectionRange.StartPosition.GetParagraph();
                if (endParagraph != null && ParagraphContainsSectionTitle(endParagraph.NextSibling))
                {
                    selectionRange.StartPosition.MoveToFirstPositionInNextParagraph();
                }
            }

            // no need to add the title if it's the last position in the document
            if (!selectionRange.StartPosition.IsLastEditablePositionInDocument())
            {
                // Walks a copy so the ancestor search does not move the real export start.
                var clonedStartPos = new DocumentPosition(selectionRange.StartPosition);
                var section = GetSection(clonedStartPos);
                // Only sections with a strictly lower level than any title already taken are kept,
                // so each enclosing level contributes one title.
                var minLevel = int.MaxValue;
                while (section != null)
                {
                    var sectionParagraph = section.Parent as Paragraph;
                    if (sectionParagraph != null)
                    {
                        if (section.SectionLevel < minLevel)
                        {
                            minLevel = section.SectionLevel;
                            // the section title is at the selection start, which means that there are no section parents for the selection
                            if (selectionRange.StartPosition.GetParagraph() == sectionParagraph)
                            {
                                selectionRange.StartPosition.MoveToInline(section);
                                selectionRange.StartPosition.MoveToFirstPositionInParagraph();
                            }
                            else
                            {
                                // A deep copy is taken so that inserting it into the exported
                                // document leaves the source paragraph untouched.
                                var paragraph = sectionParagraph.CreateDeepCopy() as Paragraph;
                                sectionTitles.Add(paragraph);
                            }
                        }
                    }

                    // Level 0 is treated as the outermost section, so no further ancestors are
                    // searched.
                    if (section.SectionLevel == 0)
                    {
                        // do not go any further
                        break;
                    }

                    clonedStartPos.MoveToInline(section);
                    // Stepping to the end of the previous paragraph lets GetSection find the next
                    // enclosing section above this title.
                    clonedStartPos.MoveToLastPositionInPreviousParagraph();
                    section = GetSection(clonedStartPos);
                }
            }
        }
        // The export is built through the live selection, so the current selection is replaced
        // here.
        Document.Selection.Clear();
        Document.Selection.AddSelectionStart(selectionRange.StartPosition);
        Document.Selection.AddSelectionEnd(selectionRange.EndPosition);
        var doc = Document.Selection.CreateDocumentFromSelection(includeStructureAnnotations: false);
        doc.Style = new Telerik.Windows.Documents.Model.Styles.StyleDefinition(Document.Style);
        // Titles were collected innermost first; each one is inserted at the front, so the
        // outermost ends up first in the export.
        foreach (var section in sectionTitles)
        {
            var firstBlock = doc.Sections?.First?.Blocks?.First;
            if (firstBlock != null)
            {
                doc.Sections.First.Blocks.AddBefore(firstBlock, section);
            }
            else
            {
                doc.Sections.First.Blocks.Add(section);
            }
        }

        GetFormatProvider(format, System.Text.Encoding.UTF8).Export(doc, stream);
        // After export the editor still selects the exported range, so everything from the start
        // point to the end of the document is deleted.
        if (!Document.Selection.IsEmpty)
        {
            Delete(false);
        }

        await Task.CompletedTask;
    }

    internal enum ToggleCaseState
    {
        AllLowerCase = 0,
        TitleCase = 1,
        AllUpperCase = 2,
    }
}
