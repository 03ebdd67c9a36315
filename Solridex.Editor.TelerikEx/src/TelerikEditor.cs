/*
 * Extends a Telerik rich text box with bracketed field navigation, AutoText setup and CDA section
 * editing commands. The field methods look for "[" followed by "]" between two document positions
 * through SelectNextBracketedField. That method selects the match and moves the caret, and callers
 * then read or delete the selection. In CDA documents, GetOverlappingCdaSectionRanges makes the
 * search skip section title annotation ranges. Section commands find the section at the caret by
 * walking back through sibling block elements, and wrap their edits in UndoScope so each edit
 * undoes as one step. Command CanExecute handlers go through CdaCanExecuteHandled, which disables
 * them in read-only or non-CDA documents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Solridex.Editor.Common;
using Solridex.Editor.Common.CDA;
using Solridex.Editor.Common.Fields;
using Solridex.Editor.TelerikEx.AutoText;
using Solridex.Editor.TelerikEx.Cda;
using Solridex.Editor.TelerikEx.FormatProviders.Cda;
using Solridex.Editor.TelerikEx.Spellcheck;
using Solridex.Editor.TelerikEx.Spellcheck.Scayt;
using Solridex.Editor.TelerikEx.VoiceCursor;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.TextSearch;
using Telerik.Windows.Documents.UI;
using System.Windows.Input;
using System.Diagnostics;

namespace Solridex.Editor.TelerikEx
{
    /// <summary>
    /// Custom Rich Text editor with added functionality reflecting Solridex Editor's primary use in medical documentation
    /// development and generation.
    /// </summary>
    /// <remarks>
    /// We've historically referred to <see cref="TelerikEditor"/> as the SolridexEditor as it facilitates the SolridexEditor
    /// feature set.
    /// </remarks>
    public partial class TelerikEditor : RadRichTextBox, global::Solridex.Editor.Common.IEditor, ITelerikEditor, IServiceProvider
    {
        #region Fields & Constants

        #region AutoText

        /// <summary>
        /// Created in InitializeEditorAutoTextSubsystem with a reference to this editor. Until that
        /// runs the field is null, and the listener methods below would throw
        /// NullReferenceException.
        /// </summary>
        private AutoTextLogic _autoTextLogic;


        #endregion AutoText

        #region Fields

        /// <summary>
        /// Undo unit name used by the obsolete WalkForFields when it removes fields.
        /// </summary>
        private const string REMOVE_ALL_FIELDS_UNDO_UNIT_NAME = "Remove All Fields";


        #endregion Fields

        #region Members

        private bool isInsertKeyPressed;

        private Dictionary<ICommand, ICommand> _mappedRichTextBoxCommands;

        private CaretScope _deleteCaretScope;

        private bool _isListItem;
        /// <summary>
        /// HandleSectionProperties reads this for the list of available sections and treats a null
        /// value as an empty list.
        /// </summary>
        private CDAOptions _cdaOptions;

        #endregion Members

        #region Regex


        #endregion Regex

        #region Dependency Properties


        #endregion Dependency Properties

        #region Scayt Spellcheck

        internal ScaytManager _scaytManager;


        #endregion Scayt Spellcheck

        #region Interactive Spellcheck

        private DispatcherOperation _resetOperation;

        #endregion Interactive Spellcheck

        #region VoiceCursor

        private TelerikEx.VoiceCursor.RadVoiceFragment _lastFoundVoiceFragment;
        private bool _voiceCursorUpdatingSelection;

        private VoiceCursorSearchDirection _voiceCursorSearchDirection;
        //constant for Left and Right Voice Cursor search

        private double firstAsrSpanStartTime;
        private double lastAsrSpanStartTime;


        #endregion VoiceCursor

        #endregion Fields & Constants

        #region Constructors

        #endregion Constructors

        #region Editor functionality

        #region Misc functionality

        #endregion Misc functionality

        #region ClipboardManager

        #region ClipboardManager Setup

        #endregion ClipboardManager Setup

        #endregion ClipboardManager

        #endregion Editor functionality

        #region Auto Text

        #region Initialization

        /// <summary>
        /// Handles initialization of SolridexEditor AutoText subsystem configuration and tracking.
        /// </summary>
        private void InitializeEditorAutoTextSubsystem()
        {
            // configure defaults
            AutoTextSettings = new AutoTextSettings();
            // After this assignment, AddAutoTextListener and RemoveAutoTextListener can forward to
            // the logic object.
            _autoTextLogic = new AutoTextLogic(this);
        }

        #endregion Initialization

        /// <summary>
        /// Listener registration lives entirely in AutoTextLogic; the editor only forwards the
        /// call.
        /// </summary>
        public void AddAutoTextListener(IAutoTextListener autoTextListener)
        {
            _autoTextLogic.AddAutoTextListener(autoTextListener);
        }
        public void RemoveAutoTextListener(IAutoTextListener autoTextListener)
        {
            _autoTextLogic.RemoveAutoTextListener(autoTextListener);
        }

        #region Properties

        /// <summary>
        /// Gets or Sets the current configuration of auto text options within the editor.
        /// </summary>
        /// <seealso cref="AutoTextSettingsProperty"/> 
        public AutoTextSettings AutoTextSettings
        {
            // Backed by AutoTextSettingsProperty, so bindings and styles can set it, and each
            // change runs IsAutoTextSettingsPropertyPropertyChanged.
            get { return (AutoTextSettings)GetValue(AutoTextSettingsProperty); }
            set { SetValue(AutoTextSettingsProperty, value); }
        }

        #endregion Properties

        #region Dependency Property Callbacks

        /// <summary>
        /// Handles logic run when <see cref="AutoTextSettingsProperty"/> is set.
        /// </summary>
        /// <param name="d">The <see cref="DependencyObject"/> that had the property changed.</param>
        /// <param name="e">
        /// The <see cref="DependencyPropertyChangedEventArgs"/> instance containing properties changed data.
        /// </param>
        private static void IsAutoTextSettingsPropertyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static, so it receives the changed object as a parameter; objects
            // that are not editors are ignored.
            if (d is not TelerikEditor editor)
            {
                return;
            }
                
            // A null assignment is replaced with a new default instance, so AutoTextSettings reads
            // non-null after the callback. The reassignment re-enters this callback with a
            // non-null value, which then does nothing.
            if (e.NewValue == null)
            {
                editor.AutoTextSettings = new AutoTextSettings();
            }
        }
        #endregion Dependency Property Callbacks

        #endregion Auto Text

        #region Fields

        /// <summary>
        /// Inserts the provided field as a structured field.
        /// </summary>
        public void InsertField(Field field)
        {
            // The field is turned into its bracketed text form and inserted as ordinary text.
            // SelectNextBracketedField later finds it again by its brackets.
            string fieldStr = BracketedFieldParser.GetFieldString(field);
            this.Insert(fieldStr);
        }

        #region Remove All Fields

        /// <summary>
        /// Removes remaining fields. Removes fields from the first field detected to the last field detected.
        /// </summary>
        public Task RemoveRemainingFieldsAsync(System.Threading.CancellationToken cancellationToken)
        {
            // Start by removing all fields starting at the top of the document.
            DocumentPosition start = new DocumentPosition(this.Document);
            // Start and end begin as fresh positions in the document and are then moved to its two
            // ends, so the whole document is searched.
            DocumentPosition end = new DocumentPosition(this.Document);
            start.MoveToFirstPositionInDocument();
            end.MoveToLastPositionInDocument();

            // All deletions fall inside one undo group, so a single undo restores every removed
            // field.
            base.BeginUndoGroup();

            // Each pass selects the next "[...]" pair after start and deletes it. The loop ends
            // when no complete pair lies before end.
            while (this.SelectNextBracketedField(start, end))
            {
                this.Delete(false);
                // Searching resumes at the caret when the selection is empty after the delete,
                // otherwise at the end of the last selection range. Text before that point is not
                // searched again.
                start.MoveToPosition(this.Document.Selection.IsEmpty ? this.Document.CaretPosition : this.Document.Selection.Ranges.Last.EndPosition);
            }
                

            base.EndUndoGroup();

            // All the work is done synchronously; the completed task only satisfies the
            // asynchronous signature.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Selects the next structured field. Wraps around to the start if necessary.
        /// </summary>
        public Task<Field> SelectNextFieldAsync(System.Threading.CancellationToken cancellationToken)
        {
            // Stays null when no field is found anywhere in the document.
            Field containedField = null;

            // The search starts after the current selection, so a field that is already selected
            // is not found again. Repeated calls therefore step forward through the fields.
            DocumentPosition start = new DocumentPosition(this.Document.CaretPosition);
            if (!this.Document.Selection.IsEmpty)
                start.MoveToPosition(this.Document.Selection.Ranges.Last.EndPosition);

            DocumentPosition end = new DocumentPosition(start); // copy starting point 
            end.MoveToLastPositionInDocument(); // set end as the end of the document

            // First pass: from the starting point to the end of the document.
            bool fieldFound = this.SelectNextBracketedField(start, end);

            // If we haven't found anything, it may have been because of the start point of the search beyond the first
            //  field in the document. Wrap around and try the whole document again to see if we find something.
            if (!fieldFound)
            {
                // Second pass: from the top of the document back to the original starting point.
                // Example: if the caret is past the last field in a document with fields near the
                // top, the first pass fails and this pass selects the first field.
                end.MoveToPosition(start); // original starting point is now our ending point
                start.MoveToFirstPositionInDocument(); // start over from the first point

                fieldFound = this.SelectNextBracketedField(start, end);
            }

            // Grab the selection and return it to the caller.
            if (fieldFound)
                containedField = this.GetCurrentField();
            else
                // If no fields found, issue a File->Goto End command 
                GoToEnd();

            // When a field was found, the task holds the field parsed from the selection left by
            // SelectNextBracketedField. Otherwise it holds null and the caret has been moved to
            // the end of the document.
            return Task.FromResult(containedField);
        }

        /// <summary>
        /// Returns every match of the pattern between the two positions as a list. The pattern goes
        /// to DocumentTextSearch unchanged; the bracket searches in this class pass regular
        /// expression escapes to the same API.
        /// </summary>
        internal List<TextRange> GetMSecTimeFields(DocumentPosition startPosition, DocumentPosition endPosition, string pattern)
        {
            DocumentTextSearch search = new DocumentTextSearch(this.Document);
            return search.FindAll(pattern, startPosition, endPosition).ToList();
        }

        #endregion Remove All Fields

        /// <summary>
        /// Function returns the field associated at the caret position.
        /// </summary>
        /// <returns> A Field object representing the field associated at the caret position, or null if none was found.
        /// </returns>
        public Field GetCurrentField()
        {
            // Reads the current selection as plain text, so the result depends on a field having
            // been selected first, normally by SelectNextBracketedField.
            string potentialField = this.Document.Selection.GetSelectedText(false);

            // If we didn't select a field, something is wrong. Return null
            if (!potentialField.StartsWith("[") || !potentialField.EndsWith("]"))
                return null;

            // Strip the brackets from the field string.
            if (potentialField.Length == 2)
                potentialField = string.Empty;
            else
                potentialField = potentialField.Substring(1, potentialField.Length - 2);
            
            // Example: "[Name]" has length 6, Substring(1, 4) yields "Name", and that is what gets
            // parsed. "[]" parses an empty string instead.
            return BracketedFieldParser.Parse(potentialField);
        }

        #endregion Fields

        #region Inline Editor Logic

        /// <summary>
        /// With error set to true, any call to this method fails to compile. It keeps the older
        /// range-based walk, which SelectNextBracketedField now replaces.
        /// </summary>
        [Obsolete("This method will be removed in a future update. Use SelectNextBracketedField instead.", true)]
        private bool WalkForFields(bool removeFoundFields)
        {
            // In remove mode, one undo scope groups the deletions under
            // REMOVE_ALL_FIELDS_UNDO_UNIT_NAME. In find mode the variable is null, and a using
            // statement with a null resource does nothing.
            using var undoScope = removeFoundFields ? new UndoScope(this, REMOVE_ALL_FIELDS_UNDO_UNIT_NAME, true) : null;
            List<TextRange> searchRanges = new();
            if (IsCdaDocument())
            {
                // In CDA documents the search ranges are the gaps between section title
                // annotations, so text inside titles is never searched.
                var sectionsCollection = this.Document.GetAnnotationMarkersOfType<SectionTitleRangeStart>();

                if (removeFoundFields)
                {
                    DocumentPosition start = new DocumentPosition(Document);
                    DocumentPosition end = new DocumentPosition(Document);
                    start.MoveToFirstPositionInDocument();

                    // Each section adds the gap from the end of the previous title, or from the
                    // document start, up to just before that section's title begins.
                    foreach (var section in sectionsCollection)
                    {
                        end = new DocumentPosition(Document);
                        end.MoveToBeforeStartOfDocumentElement(section);
                        searchRanges.Add(new TextRange(start, end));

                        start = new DocumentPosition(Document);
                        start.MoveToAfterEndOfDocumentElement(section.End);
                    }

                    end = new DocumentPosition(Document);
                    end.MoveToLastPositionInDocument();
                    searchRanges.Add(new TextRange(start, end));
                }
                else
                {
                    List<TextRange> outsideSearchRanges = new();

                    var sections = this.Document.GetAnnotationMarkersOfType<SectionTitleRangeStart>();

                    // Find mode starts after the first selection range, or at the caret when there
                    // is no selection.
                    var start = (this.Document.Selection.Ranges.FirstOrDefault()?.EndPosition ?? this.Document.CaretPosition);
                    DocumentPosition end = new DocumentPosition(Document);
                    DocumentPosition currentPosition = new DocumentPosition(Document);
                    currentPosition.MoveToFirstPositionInDocument();

                    foreach (var section in sections)
                    {
                        end = new DocumentPosition(Document);
                        end.MoveToBeforeStartOfDocumentElement(section);
                        // Gaps that end before start are saved for later. The gap that contains
                        // start is split at start, and gaps after start are searched first.
                        // Example: with the caret in the second of three gaps, the search order is
                        // the rest of gap two, gap three, the final tail, then gap one and the
                        // first part of gap two.
                        if (currentPosition < start)
                            if (end < start)
                                outsideSearchRanges.Add(new TextRange(currentPosition, end));
                            else
                            {
                                outsideSearchRanges.Add(new TextRange(currentPosition, start));
                                searchRanges.Add(new TextRange(start, end));
                            }
                        else
                            searchRanges.Add(new TextRange(currentPosition, end));


                        currentPosition = new DocumentPosition(Document);
                        currentPosition.MoveToAfterEndOfDocumentElement(section.End);
                    }

                    end = new DocumentPosition(Document);
                    end.MoveToLastPositionInDocument();
                    searchRanges.Add(new TextRange(currentPosition, end));

                    // The ranges before the starting point go last, which gives a forward search
                    // that wraps to the top.
                    searchRanges.AddRange(outsideSearchRanges);
                }
            }
            else
            {
                // when not in cda
                if (removeFoundFields)
                {
                    DocumentPosition start = new DocumentPosition(Document);
                    start.MoveToFirstPositionInDocument();
                    DocumentPosition end = new DocumentPosition(Document);
                    end.MoveToLastPositionInDocument();
                    searchRanges.Add(new TextRange(start, end));
                }
                else
                {
                    // Outside CDA, find mode searches from the starting point to the end, then
                    // from the top back to the starting point.
                    var start = this.Document.Selection.Ranges.FirstOrDefault()?.EndPosition ?? this.Document.CaretPosition;
                    DocumentPosition end = new DocumentPosition(Document);
                    end.MoveToLastPositionInDocument();
                    searchRanges.Add(new TextRange(start, end));

                    end = new DocumentPosition(Document);
                    end.MoveToFirstPositionInDocument();
                    searchRanges.Add(new TextRange(end, start));
                }
            }
            DocumentTextSearch search = new DocumentTextSearch(Document);
            foreach (TextRange searchRange in searchRanges)
            {
                DocumentPosition currentPos = searchRange.StartPosition;
                // In find mode the first hit returns true and stays selected. In remove mode each
                // hit is deleted and the search continues from the caret within the same range.
                while (this.SelectNextBracketedField(currentPos, searchRange.EndPosition))
                {
                    if (!removeFoundFields)
                        return true;
                    
                    Delete(false);
                    currentPos = this.Document.CaretPosition;
                }
            }
            return false;
        }

        /// <summary>
        /// Selects all content between two document positions representing a structured field.
        /// </summary>
        /// <param name="start">Starting point of the search.</param>
        /// <param name="end">Ending point of the search, inclusive</param>
        /// <returns>Returns true if a bracketed structured field was found, false otherwise.</returns>
        private bool SelectNextBracketedField(DocumentPosition start, DocumentPosition end)
        {
            DocumentTextSearch search = new DocumentTextSearch(this.Document);

            // CDA section title ranges that overlap the search window; the list is empty for
            // non-CDA documents.
            var ignoredRangesCollection = GetOverlappingCdaSectionRanges(start, end).ToArray();
            TextRange containedField = null;
            DocumentPosition currentPosition = new DocumentPosition(start);
            while (containedField == null)
            {
                // Stops once the scan position reaches end, including after a skip past a title
                // range that ends beyond end.
                if (currentPosition >= end)
                    return false;

                // The bracket is escaped because the search pattern is a regular expression.
                var firstBracket = search.Find(@"\[", currentPosition, end);
                if (firstBracket == null)
                    return false;

                // The closing bracket is the first "]" after the opening one. Example: "[a] [b]"
                // yields "[a]", and "[a[b]]" yields "[a[b]".
                var secondBracket = search.Find(@"\]", firstBracket.EndPosition, end);
                if (secondBracket == null)
                    return false;

                containedField = new TextRange(firstBracket.StartPosition, secondBracket.EndPosition);

                foreach (var ignoredRange in ignoredRangesCollection)
                {
                    // A candidate that touches a section title range is dropped, and scanning
                    // resumes at that range's end. A field therefore never includes title text.
                    if (containedField.Intersects(ignoredRange))
                    {
                        currentPosition = ignoredRange.EndPosition;
                        containedField = null;
                        break;
                    }
                }
            }
            

            // Grab the selection and return it to the caller.
            if (containedField != null)
            {
                // The caret moves to the start of the field and the selection is replaced with
                // exactly the field range, which GetCurrentField and the delete callers rely on.
                Document.CaretPosition.MoveToPosition(containedField.StartPosition);

                Document.Selection.Clear();
                Document.Selection.AddSelectionStart(containedField.StartPosition);
                Document.Selection.AddSelectionEnd(containedField.EndPosition);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Each section range runs from just before its title start marker to just after its end
        /// marker. Only ranges that intersect the span from start to end are kept.
        /// </summary>
        private List<TextRange> GetOverlappingCdaSectionRanges(DocumentPosition start, DocumentPosition end)
        {
            var ignoredRangesCollection = new List<TextRange>();

            if (IsCdaDocument())
            {
                var searchRange = new TextRange(start, end);
                
                var sections = this.Document.GetAnnotationMarkersOfType<SectionTitleRangeStart>();
                
                foreach (var section in sections)
                {
                    var sectionStartPosition = new DocumentPosition(Document);
                    sectionStartPosition.MoveToBeforeStartOfDocumentElement(section);

                    var sectionEndPosition = new DocumentPosition(Document);
                    sectionEndPosition.MoveToAfterEndOfDocumentElement(section.End);
                    
                    var sectionRange = new TextRange(sectionStartPosition, sectionEndPosition);

                    if (sectionRange.Intersects(searchRange)) 
                        ignoredRangesCollection.Add(sectionRange);
                }
            }

            return ignoredRangesCollection;
        }

        /// <summary>
        /// Goes to the end of the file.
        /// </summary>
        private void GoToEnd()
        {
            this.Document.CaretPosition.MoveToLastPositionInDocument();
        }

        #endregion Inline Editor Logic

        #region Html Render Mode logic

        /// <summary>
        /// Handles initialization of SolridexEditor HTML Render Mode system. Sets event handlers for document
        /// changes.
        /// </summary>
        private void InitializeEditorCdaSubsystem()
        {
            // Runs on every document change. For CDA content it hides the permission highlight,
            // moves the caret to the first top-level block that is not a section title, and
            // refreshes the section mapped status.
            DocumentChanged += (_, _) =>
            {
                if (IsCdaDocument())
                {
                    var presenter = ActiveEditorPresenter;
                    if (presenter != null)
                    {
                        // A transparent brush stops enforced permission ranges from being drawn
                        // highlighted.
                        presenter.Owner.EnforcedPermissionRangeBrush = Brushes.Transparent;
                    }

                    if (!Document.IsEmpty)
                    {
                        // Example: a document that begins with a title paragraph followed by body
                        // text puts the caret at the body text. If every block holds a title, the
                        // caret is left where it is.
                        var firstFloatingElement =
                            Document.Sections.First.Children
                                .FirstOrDefault(el => !ParagraphContainsSectionTitle(el));
                        
                        if (firstFloatingElement != null)
                            Document.CaretPosition.MoveToStartOfDocumentElement(firstFloatingElement);
                    }

                    this.UpdateSectionMappedStatus();
                }
            };

            
        }

        private void HandleSectionProperties()
        {
            // Returns without showing the dialog when there is no inline near the caret or the
            // caret is not inside a section.
            var currentInline = GetCurrentOrNearestInline();
            if (currentInline == null)
                return;

            var document = this.Document;
            var contents = GetCurrentSection();
            if (contents == null)
                return;

            // The title is taken from the text of the first following inline that is a
            // SectionTitleRangeEnd, and is empty when there is none.
            var endRange = contents.FindNextInlineOfType<Span>(i => i is SectionTitleRangeEnd);

            var availableSections = (_cdaOptions?.AvailableSections ?? Enumerable.Empty<CDASection>()).ToList();
            var filteredSections =
                GetFilteredCdaSections(currentInline, contents.SectionLevel).ToList();

            var sectionModel = new CDASection
            {
                Title = endRange != null ? endRange.Text : String.Empty,
                Code = contents.Code ?? string.Empty,
                CodeSystem = contents.CodeSystem ?? string.Empty,
                CodeSystemName = contents.CodeSystemName ?? string.Empty
            };

            // Empty option lists fall back to the current section alone, so the dialog always has
            // at least one choice.
            if (!availableSections.Any())
            {
                availableSections.Add(sectionModel);
            }

            if (!filteredSections.Any())
            {
                filteredSections.Add(sectionModel);
            }


            // The dialog edits sectionModel in place. The section is rewritten only when the
            // dialog returns true, as one undo unit, with its level kept and the title normalized.
            if (ShowSectionDialog("Edit Section", sectionModel, allSections: availableSections, filteredSections: filteredSections))
            {
                using (new UndoScope(this, "Section Properties", true))
                {
                    UpdateSectionProperties(
                        contents,
                        sectionModel.Code,
                        sectionModel.CodeSystem,
                        sectionModel.CodeSystemName,
                        contents.SectionLevel,
                        SolridexCdaToRadDocumentConverter2.NormalizeTitleText(sectionModel.Title));
                }
            };
        }

        internal Inline GetCurrentOrNearestInline()
        {
            var caretPosition = Document.CaretPosition;
            // The result is never the paragraph-end symbol span; see GetNearestInline.
            return GetNearestInline(caretPosition);
        }

        internal Inline GetNearestInline(DocumentPosition position)
        {
            var document = Document;
            var inline = position.GetCurrentInline();
            // When the position is on the span that is the paragraph's last child and whose first
            // layout box is the paragraph symbol, the inline before it is used instead, so the
            // result is real content.
            if (inline is Span span && span.Parent.Children.Last() == span && ((SpanLayoutBox)span.FirstLayoutBox).IsParagraphSymbol)
            {
                var docPosition = new DocumentPosition(document);
                docPosition.MoveToStartOfDocumentElement(span);
                docPosition.MoveToPreviousInline();
                inline = docPosition.GetCurrentInline();
            }

            if (inline != null)
            {
                return inline;
            }


            // This fallback reads the caret's paragraph box rather than the position argument, and
            // returns that paragraph's last inline, or null.
            var paragraphLayout = document.CaretPosition.GetCurrentParagraphBox();
            if (paragraphLayout == null)
            {
                return null;
            }

            var paragraph = paragraphLayout.AssociatedParagraph;
            if (paragraphLayout == null)
            {
                return null;
            }

            return paragraph.Inlines.LastOrDefault();
        }

        internal SectionTitleRangeStart GetCurrentSection()
        {
            var caretPosition = Document.CaretPosition;
            return GetSection(caretPosition);
        }

        internal SectionTitleRangeStart GetNextSection()
        {
            return GetNextSection(Document.CaretPosition);
        }

        /// <summary>
        /// Returns the section after the one containing the position. When the position is in no
        /// section, it returns the first section in the document.
        /// </summary>
        internal SectionTitleRangeStart GetNextSection(DocumentPosition position)
        {
            var section = GetSection(position);
            if (section != null)
                return section.GetNextSection();
            else
                return Document.GetAnnotationMarkersOfType<SectionTitleRangeStart>().FirstOrDefault();
        }

        internal SectionTitleRangeStart GetSection(DocumentPosition position)
        {
            // The search starts from the table box containing the position when there is one,
            // otherwise from the paragraph box. It then walks back through previous siblings until
            // one reports a section. Example: the caret in the third paragraph after a title
            // paragraph finds that title.
            var lastOb = position.GetCurrentTableBox()?.AssociatedDocumentElement ??
                         position.GetCurrentParagraphBox()?.AssociatedDocumentElement as DocumentElement;
            for (var ob = lastOb; ob != null; ob = ob.PreviousSibling)
            {
                var section = ob.GetSection();
                if (section != null)
                {
                    return section;
                }
            }

            return null;
        }

        internal bool IsCdaDocument()
        {
            // Content counts as CDA only when the current content type is ContentFormat.CDA.
            return _currentContentType == ContentFormat.CDA;
        }

        /// <summary>
        /// Returns true once it has set e.CanExecute itself. It sets false for read-only or non-CDA
        /// editors, or true (or the extra criteria) when IsCanExecuteNow is false. A false return
        /// tells the caller to apply its own rule.
        /// </summary>
        private bool CdaCanExecuteHandled(System.Windows.Input.CanExecuteRoutedEventArgs e, Func<bool> additionalCriteria = null)
        {
            if (IsReadOnly || !IsCdaDocument())
            {
                e.CanExecute = false;
                return true;
            }
            if (!IsCanExecuteNow(e))
            {
                if (additionalCriteria == null)
                {
                    e.CanExecute = true;
                }
                else
                {
                    e.CanExecute = additionalCriteria();
                }
                return true;
            }
            return false;
        }

        internal bool IsInsideSectionTitle()
        {
            if (!IsCdaDocument())
            {
                return false;
            }
            var currentInline = GetCurrentOrNearestInline();
            // True only when the nearest inline lies inside a SectionTitleRangeStart annotation
            // range.
            return currentInline != null && Document.IsInAnnotationRange<SectionTitleRangeStart>(currentInline);
        }

        internal bool IsInsideSection()
        {
            if (!IsCdaDocument())
            {
                return false;
            }

            var currentSection = GetCurrentSection();

            return currentSection != null;
        }

        internal bool IsInsideTable()
        {
            // True when the caret is in a table or when any selection range is a cell, row or
            // table range.
            return Document.CaretPosition.IsPositionInsideTable || Document.Selection.Ranges.Any(r => r.RangeType == SelectionRangeType.Cell || r.RangeType == SelectionRangeType.Row || r.RangeType == SelectionRangeType.Table);
        }

        private void HandleMouseDoubleClickForCda(System.Windows.Input.MouseButtonEventArgs e)
        {
            // A double click on a section title in an editable CDA document opens the section
            // dialog and consumes the click.
            if (IsCdaDocument() && IsInsideSectionTitle() && !IsReadOnly)
            {
                HandleSectionProperties();
                e.Handled = true;
            }
        }

        private void SectionProperties_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            if (CdaCanExecuteHandled(e))
            {
                return;
            }

            e.CanExecute = IsInsideSection();
        }

        private void SectionProperties_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            if (!CanExecuteNow(e))
            {
                return;
            }

            HandleSectionProperties();
        }

        private void RemoveSection_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            if (CdaCanExecuteHandled(e))
            {
                return;
            }

            // Requires an empty selection as well as a current section.
            e.CanExecute = Document.Selection.IsEmpty && IsInsideSection();
        }

        public void RemoveCdaSection()
        {
            var document = Document;
            // Clearing the selection leaves the caret as the only position used by the lookups
            // below.
            document.Selection.Clear();

            if (GetCurrentOrNearestInline() == null)
            {
                // Throws when there is no inline near the caret, so a section lookup is not
                // attempted from an empty location.
                throw new InvalidLocationException();
            }

            var contents = GetCurrentSection();
            if (contents != null)
            {
                // A separate editor that ignores read-only ranges, non-deletable ranges and
                // document protection, so the protected section annotation can be deleted.
                var editor = new RadDocumentEditor(document) { RespectReadOnlyRanges = false, RespectNonDeletableRanges = false, RespectDocumentProtection = false };
                using (new UndoScope(editor, "Remove Section", true))
                {
                    // The inner content is copied, the whole annotation range is deleted, and the
                    // copy is inserted back. The body survives while the section wrapper is
                    // removed.
                    contents.SelectInnerContent();

                    var fragment = document.Selection.CopySelectedDocumentElements();

                    document.Selection.SelectAnnotationRange(contents);

                    editor.Delete(true);

                    InsertFragment(fragment);

                    // The caret's paragraph is selected from first to last position and reset to
                    // the Normal style.
                    var startPosition = new DocumentPosition(document.CaretPosition);
                    startPosition.MoveToFirstPositionInParagraph();
                    document.Selection.SetSelectionStart(startPosition);

                    var endPosition = new DocumentPosition(document.CaretPosition);
                    endPosition.MoveToLastPositionInParagraph();
                    document.Selection.AddSelectionEnd(endPosition);

                    ChangeStyleName(RadDocumentDefaultStyles.NormalStyleName);
                }
            }
        }

        private void RemoveSection_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            if (!CanExecuteNow(e))
            {
                return;
            }

            // Marks the command handled before the removal, which can throw
            // InvalidLocationException.
            e.Handled = true;

            RemoveCdaSection();
        }

        private void RemoveSectionContents_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            if (CdaCanExecuteHandled(e))
            {
                return;
            }

            e.CanExecute = Document.Selection.IsEmpty && IsInsideSection();
        }

        public void RemoveCdaSectionContents()
        {
            var document = Document;

            document.Selection.Clear();

            if (GetCurrentOrNearestInline() == null)
            {
                throw new InvalidLocationException();
            }

            var contents = GetCurrentSection();
            if (contents != null)
            {
                var selectionStart = new DocumentPosition(document);
                var selectionEnd = new DocumentPosition(document);

                // Removal begins just before the section's start marker, so the title goes along
                // with the body.
                selectionStart.MoveToBeforeStartOfDocumentElement(contents);

                var nextSection = contents.GetNextSection();
                // Deeper sections, which have a higher SectionLevel, are skipped so their content
                // goes with the parent. Example: level 1 A, level 2 A.1, level 1 B removes
                // everything from A up to just before B. Without a following section, removal runs
                // to the end of the document.
                while (nextSection != null && nextSection.SectionLevel > contents.SectionLevel)
                {
                    nextSection = nextSection.GetNextSection();
                }
                if (nextSection == null)
                {
                    selectionEnd.MoveToLastPositionInDocument();
                }
                else
                {
                    selectionEnd.MoveToBeforeStartOfDocumentElement(nextSection);
                }

                using (new UndoScope(this, "Remove Section Contents", false))
                {
                    // The range from the section start to the stop point is selected and then
                    // deleted inside one undo scope.
                    document.Selection.SetSelectionStart(selectionStart);
                    document.Selection.AddSelectionEnd(selectionEnd);

                    Delete(true);
                }
            }
        }

        private void RemoveSectionContents_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            if (!CanExecuteNow(e))
            {
                return;
            }

            // Marks the command handled before the removal, which can throw
            // InvalidLocationException.
            e.Handled = true;

            RemoveCdaSectionContents();
        }
        
        #endregion Html Render Mode logic
    }
}
