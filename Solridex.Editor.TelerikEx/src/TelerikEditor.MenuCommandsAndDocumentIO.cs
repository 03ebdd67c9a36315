/*
 * Holds the editor's menu-command handlers, its option properties and its document input and
 * output. The handlers insert horizontal rules and page breaks, toggle lists and change indents,
 * and CDA documents disable or narrow several of these commands. Dependency-property callbacks
 * copy each boolean option onto several AutoTextSettings flags at once. Loading, saving and
 * inserting all get a provider from GetFormatProvider for a ContentFormat. Template and HTML
 * insertion go through InsertDocument, which adjusts list numbering and leading paragraphs in the
 * incoming document before InsertFragment can restyle it to the caret's formatting.
 * _currentContentType is set by CreateNewDocumentAsync and read by saving, template insertion and
 * the indent checks.
 */
using Solridex.Editor.Common;
using Solridex.Editor.Common.CDA;
using Solridex.Editor.TelerikEx.Automation;
using Solridex.Editor.TelerikEx.FormatProviders.Cda;
using Solridex.Editor.TelerikEx.FormatProviders.Generic;
using Solridex.Editor.TelerikEx.FormatProviders.Html;
using Solridex.Editor.TelerikEx.Highlighter;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Automation.Peers;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.OpenXml.Docx;
using Telerik.Windows.Documents.FormatProviders.Rtf;
using Telerik.Windows.Documents.FormatProviders.Xaml;
using Solridex.Editor.Common.Spellchecking;
using Telerik.Windows.Documents.TextSearch;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Lists;
using System.Windows.Input;
using Telerik.Windows.Documents.Layout;
using Solridex.Editor.TelerikEx.AutoText;
using Telerik.Windows.Documents.Model.Styles;
using Solridex.Editor.TelerikEx.HorizontalRule;

namespace Solridex.Editor.TelerikEx
{
    public partial class TelerikEditor: RadRichTextBox, IEditor, ITelerikEditor, IServiceProvider
    {
		#region Menu Commands

		/// <summary>
		/// Builds a one-paragraph RadDocument holding a paired HorizontalRuleRangeStart and
		/// HorizontalRuleRangeEnd, wraps it as a DocumentFragment and inserts it at the caret, so
		/// the rule always lands in a paragraph of its own.
		/// </summary>
		private void InsertHorizontalRule_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var rangeStart = new HorizontalRuleRangeStart();
            var rangeEnd = new HorizontalRuleRangeEnd();
            var paragraph = new Paragraph();
            paragraph.Inlines.Add(rangeStart);
            paragraph.Inlines.Add(rangeEnd);

			// Pairing ties the end marker to its start marker so the two act as one range around
			// the rule.
			rangeEnd.PairWithStart(rangeStart);

            var section = new Section();
            section.Blocks.Add(paragraph);

            var document = new RadDocument();
            document.Sections.Add(section);

			var df = new DocumentFragment(document);

			// Despite the names, endPosition is the first position of the caret's paragraph and
			// startPosition is its last. Both are compared with the caret below to tell whether it
			// sits at the start or at the end of its paragraph.
			var endPosition = new DocumentPosition(Document.CaretPosition);
			endPosition.MoveToFirstPositionInParagraph();

            var startPosition = new DocumentPosition(Document.CaretPosition);
            startPosition.MoveToLastPositionInParagraph();

            // Everything up to EndUndoGroup, including caret moves and paragraph splits, undoes as
            // a single step.
            BeginUndoGroup();
			DocumentList list = this.GetCurrentList();

			if (list != null)
			{
				// If the caret is at the end of a list paragraph, it moves to the start of the
				// next paragraph. If there was one to move to, endPosition follows it, the check
				// below finds the caret at a paragraph start, and no extra paragraph is created.
				if (startPosition == Document.CaretPosition)
				{
					Document.CaretPosition.MoveToFirstPositionInNextParagraph(); 
					if (Document.CaretPosition > startPosition)
					{
					    endPosition.MoveToPosition(Document.CaretPosition);
					}
				}
			}

			// A caret past the start of its paragraph gets a paragraph break first. For example,
			// with "abc|def", the text is split so the rule goes between "abc" and "def" instead
			// of inside them.
			if (endPosition < Document.CaretPosition)
			{
				ActiveDocumentEditor.InsertParagraph();
			}

            ActiveDocumentEditor.InsertFragment(df);

            // The paragraph holding the rule is taken out of the list. That is the current
            // paragraph when its first inline is the inserted range start; otherwise it is the
            // paragraph before it.
            if (list != null)  // bullets and numbered list need to have above level, or removed
			{
			    Paragraph currentParagraph = this.GetCurrentParagraph(); // after insert re-acquire current paragraph
				Paragraph paraToRemove = currentParagraph.PreviousSibling as Paragraph;

				if (currentParagraph.Inlines.First() == rangeStart)
				{
					paraToRemove = currentParagraph;
				}

                list.RemoveParagraph(paraToRemove, false);
				// The list id is reset to the property's default value after removal, so the
				// paragraph no longer carries the list's id.
				paraToRemove.ListId = Paragraph.ListIdProperty.DefaultValue.Value;

			}

            EndUndoGroup();
        }

		/// <summary>
		/// Page breaks are disabled in read-only mode and in CDA documents.
		/// </summary>
		private void InsertPageBreak_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = !this.IsReadOnly && !this.IsCdaDocument();
		}

		/// <summary>
		/// Follows the same caret logic as horizontal-rule insertion, but inserts the break with
		/// the base control's InsertPageBreak, and inside a list it adds one more paragraph after
		/// the break.
		/// </summary>
		private void InsertPageBreak_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			var endPosition = new DocumentPosition(Document.CaretPosition);
			endPosition.MoveToFirstPositionInParagraph();

			var startPosition = new DocumentPosition(Document.CaretPosition);
			startPosition.MoveToLastPositionInParagraph();

			DocumentList list = this.GetCurrentList();

			BeginUndoGroup();

			if (list != null)
			{
				if (startPosition == Document.CaretPosition) // if the caret is at the end of the list
				{
					Document.CaretPosition.MoveToFirstPositionInNextParagraph(); // move to end of new paragraph that we will be adding
					if (Document.CaretPosition > startPosition) // if caret moved, update start position
					{
						endPosition.MoveToPosition(Document.CaretPosition); // include new paragraph in scope
					}
				}
			}

			if (endPosition < Document.CaretPosition)  //we can't insert page break in empty paragraph, so add one if not already in an empty paragraph
			{
				ActiveDocumentEditor.InsertParagraph();
			}

			base.InsertPageBreak();

			if (list != null)  // lists need their paragraph level below, or it gets copied to the new paragraph
			{
				ActiveDocumentEditor.InsertParagraph();
			}

			if (list != null)  // bullets and numbered list need to have above level, or removed
			{
			    Paragraph currentParagraph = this.GetCurrentParagraph(); // after breaks are inserted, get new current paragraph
				Paragraph paraToRemove = currentParagraph.PreviousSibling as Paragraph;  
				// The paragraph to take out of the list is the current one when it starts with a
				// page break; otherwise it is its previous sibling.
				Break br = currentParagraph.Inlines.First() as Break;

				if (br != null && br.BreakType == BreakType.PageBreak)
				{
					paraToRemove = currentParagraph;
				}

				list.RemoveParagraph(paraToRemove, false);
				paraToRemove.ListId = Paragraph.ListIdProperty.DefaultValue.Value;
			}

			EndUndoGroup();
		}

		/// <summary>
		/// Returns the DocumentList that the caret's paragraph belongs to, looked up by ListId, or
		/// null when that paragraph is not in a list.
		/// </summary>
		private DocumentList GetCurrentList()
		{
			DocumentList currentList = null;
			Paragraph currentParagraph = this.GetCurrentParagraph();

			if (currentParagraph.IsInList)
			{
				currentList = Document.ListManager.GetDocumentListById(currentParagraph.ListId); 
			}
			return currentList;
		}

		/// <summary>
		/// In CDA documents, indenting is offered only inside list paragraphs. Elsewhere in CDA,
		/// e.CanExecute is never assigned and keeps its default of false. Other formats defer to
		/// Telerik's increment-indent command.
		/// </summary>
		private void Indent_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			if (this._currentContentType == ContentFormat.CDA)
			{
				Paragraph p = GetCurrentParagraph();
				if (p != null && p.IsInList)
				{
					e.CanExecute = this.Commands.IncrementParagraphLeftIndentCommand.CanExecute(false);
				}
			}
			else
			{
				e.CanExecute = this.Commands.IncrementParagraphLeftIndentCommand.CanExecute(false);
			}
		}

		private void Indent_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			this.Commands.IncrementParagraphLeftIndentCommand.Execute();
		}

		/// <summary>
		/// Mirrors Indent_CanExecute, using the decrement-indent command.
		/// </summary>
		private void Outdent_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			if (this._currentContentType == ContentFormat.CDA)
			{
				Paragraph p = GetCurrentParagraph();
				if (p != null && p.IsInList)
				{
					e.CanExecute = this.Commands.DecrementParagraphLeftIndentCommand.CanExecute(false);
				}
			}
			else
			{
				e.CanExecute = this.Commands.DecrementParagraphLeftIndentCommand.CanExecute(false);
			}
		}

		private void Outdent_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			this.Commands.DecrementParagraphLeftIndentCommand.Execute();
		}

		/// <summary>
		/// The caret's paragraph, found through RadDocumentExt.GetParagraph; the list and indent
		/// handlers read it.
		/// </summary>
		private Paragraph GetCurrentParagraph()
		{
			return RadDocumentExt.GetParagraph(Document.CaretPosition);
		}

		/// <summary>
		/// Numbered lists are disabled in every CDA document. Bulleted lists below are blocked in
		/// CDA only inside a section title.
		/// </summary>
		private void NumberedList_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			if (IsCdaDocument())
			{
				e.CanExecute = false;
			}
			else
			{
				e.CanExecute = this.Commands.ToggleNumberedCommand.CanExecute(e.Parameter);
			}
		}

		private void NumberedList_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			this.Commands.ToggleNumberedCommand.Execute(e.Parameter);
		}

		private void BulletedList_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			if (this.IsCdaDocument() && this.IsInsideSectionTitle())
			{
				e.CanExecute = false;
			}
			else
			{
				e.CanExecute = this.Commands.ToggleBulletsCommand.CanExecute(e.Parameter);
			}
		}

		private void BulletedList_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			this.Commands.ToggleBulletsCommand.Execute(e.Parameter);
		}

		/// <summary>
		/// Shared guard that enables a command whenever the editor is not read-only.
		/// </summary>
		private void NotReadOnly_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = !this.IsReadOnly;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Read-only views over the highlighter collections for other classes in this assembly.
		/// </summary>
		internal IEnumerable<HighlighterWord> HighlighterWords => _highlighterWords;

		internal IDictionary<string, HighlighterTag> HighlighterTags => _highlighterTags;
		
		public void AddListener(IEditorSink listener)
		{
			_listeners.Add(listener);
		}

		public void RemoveListener(IEditorSink listener)
		{
			_listeners.Remove(listener);
		}

		public bool IsDirty {  get; private set;  }

		public bool HasVisibleContent
		{
			get
			{
				if (this.Document == null)
				{
					return false;
				}

				// for something to be visible is at least a paragraph symbol
				// so it cannot be empty
				return this.Document.IsEmpty == false;
			}
		}

		public bool IsAutoCapitalizationEnabled
		{
			get { return (bool)GetValue(IsAutoCapitalizationEnabledProperty); }
			set { SetValue(IsAutoCapitalizationEnabledProperty, value); }
		}

		/// <summary>
		/// Setting the flag writes the same value to six AutoTextSettings options covering
		/// capitalization, punctuation replacement and trimming on Enter. Senders that are not a
		/// TelerikEditor, and new values that are not bool, are ignored.
		/// </summary>
		private static void IsAutoCapitalizationEnabledPropertyPropertyChanged(
			DependencyObject d,
			DependencyPropertyChangedEventArgs e)
		{
			if (d is not TelerikEditor telerikEditor)
			{
				return;
			}

			if (e.NewValue == e.OldValue)
			{
				return;
			}

			if (e.NewValue is bool isAutoCapitalizationEnabled)
			{
				telerikEditor.AutoTextSettings.AutoCapitalizeFirstLetterAsYouType = isAutoCapitalizationEnabled;
				telerikEditor.AutoTextSettings.AutoCapitalizeFirstLetterWhenHittingEnter = isAutoCapitalizationEnabled;
				telerikEditor.AutoTextSettings.CorrectCapitalizationAfterRemovingPunctuation = isAutoCapitalizationEnabled;
				telerikEditor.AutoTextSettings.AutoReplacePunctuation = isAutoCapitalizationEnabled;
				telerikEditor.AutoTextSettings.RemovePunctuationWhenHittingEnter = isAutoCapitalizationEnabled;
				telerikEditor.AutoTextSettings.RemoveSpacesWhenHittingEnter = isAutoCapitalizationEnabled;
			}
		}

		public SelectionState Selection
		{
			get { return (SelectionState)GetValue(SelectionProperty); }
			set { SetValue(SelectionProperty, value); }
		}

		public double ZoomLevel
		{
			get { return (double)GetValue(ZoomLevelProperty); }
			set { SetValue(ZoomLevelProperty, value); }
		}

		public bool ControlLeftMovesToBeginningOfPreviousWord
		{
			get { return (bool)GetValue(ControlLeftMovesToBeginningOfPreviousWordProperty); }
			set { SetValue(ControlLeftMovesToBeginningOfPreviousWordProperty, value); }
		}

		public bool ControlRightMovesToBeginningOfNextWord
		{
			get { return (bool)GetValue(ControlRightMovesToBeginningOfNextWordProperty); }
			set { SetValue(ControlRightMovesToBeginningOfNextWordProperty, value); }
		}

		public bool IsCopyPriorTranscriptionAsQTEnabled
		{
			get { return (bool)GetValue(IsCopyPriorTranscriptionAsQTEnabledProperty); }
			set { SetValue(IsCopyPriorTranscriptionAsQTEnabledProperty, value); }
		}

		public bool IsDoubleSpaceAfterSentenceEnabled
		{
			get { return (bool)GetValue(IsDoubleSpaceAfterSentenceEnabledProperty); }
			set { SetValue(IsDoubleSpaceAfterSentenceEnabledProperty, value); }
		}
		
		/// <summary>
		/// Setting the flag writes the same value to four AutoTextSettings spacing options, so
		/// double spacing after sentences and extra-space suppression turn on and off together.
		/// </summary>
		private static void IsDoubleSpaceAfterSentenceEnabledPropertyPropertyChanged(
			DependencyObject d,
			DependencyPropertyChangedEventArgs e)
		{
			if (d is not TelerikEditor telerikEditor)
			{
				return;
			}

			if (e.NewValue == e.OldValue)
			{
				return;
			}

			if (e.NewValue is bool isDoubleSpaceAfterSentenceEnabled)
			{
				telerikEditor.AutoTextSettings.DoubleSpaceSentences = isDoubleSpaceAfterSentenceEnabled;
				telerikEditor.AutoTextSettings.SuppressExtraSpaces = isDoubleSpaceAfterSentenceEnabled;
				telerikEditor.AutoTextSettings.CorrectSpacingAfterRemovingPunctuation = isDoubleSpaceAfterSentenceEnabled;
				telerikEditor.AutoTextSettings.RemoveSpacesAsYouType = isDoubleSpaceAfterSentenceEnabled;
			}
		}
		#endregion

        #region Methods

		/// <summary>
		/// Divides the mouse position by ZoomLevel before comparing it with the viewport size. For
		/// example, at zoom 2 a mouse X of 800 is compared as 400. Only the right and bottom bounds
		/// are tested.
		/// </summary>
		private bool IsCursorInsideViewPort()
		{
			var position = Mouse.GetPosition(this);
			return position.X / ZoomLevel <= this.ViewportWidth && position.Y / ZoomLevel <= this.ViewportHeight;
		}

        /// <summary>
        /// Any size change rebuilds the active presenter's UI; if there is no presenter yet,
        /// nothing happens.
        /// </summary>
        private void TelerikEditor_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			this.RecreateUI();
		}

		private void RecreateUI()
		{
			if (this.ActiveEditorPresenter != null)
			{
				this.ActiveEditorPresenter.RecreateUI();
			}
		}

        /// <summary>
        /// The custom automation peer is returned only in device-test or accessibility automation
        /// mode; in every other mode the control keeps the base peer.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            var mode = AutomationManager.AutomationMode;
            if ((mode == AutomationMode.DeviceTestAutomation) || (mode == AutomationMode.SupportsA11yAutomation))
            {
                return new TelerikEditorAutomationPeer(this);
            }
            else
            {
                return base.OnCreateAutomationPeer();
            }
        }
        #endregion

		/// <summary>
		/// Asynchronously loads a document in-place.
		/// </summary>
		/// <param name="stream">The source content.</param>
		/// <param name="contentType">The type of content being loaded.</param>
		/// <param name="encoding">The specific character encoding of the content being loaded.</param>
		public async Task LoadDocumentAsync(Stream stream, ContentFormat contentType, Encoding encoding)
		{
            // Stops rendering, then imports synchronously with the provider for contentType. There
            // is no await, so the task completes synchronously. _currentContentType is not changed
            // here, so later saves keep using the previous type.
            this.Stop_RenderDocument();

            this.Document = this.GetFormatProvider(contentType, encoding).Import(stream); 
        }

        /// <summary>
        /// Passes a null encoding; what each provider does with null is up to that provider.
        /// </summary>
        public async Task LoadDocumentAsync(Stream stream, ContentFormat contentType)
		{
			await LoadDocumentAsync(stream, contentType, null);
        }

		/// <summary>
		/// Encodes the string as UTF-8 and loads it as Generic, which GetFormatProvider reads as
		/// RTF.
		/// </summary>
		public async Task LoadContentAsync(string content)
		{
            await this.LoadDocumentAsync(new MemoryStream(Encoding.UTF8.GetBytes(content)), ContentFormat.Generic);
        }

        /// <summary>
        /// Only contentType is used: it is recorded for later saves and indent checks, and the
        /// document is replaced with an empty RadDocument. The template stream and the encoding are
        /// not read.
        /// </summary>
        public async Task CreateNewDocumentAsync(Stream documentTemplateStream, ContentFormat contentType, Encoding encoding)
		{
			this._currentContentType = contentType;
			this.Document = new RadDocument();

			await Task.CompletedTask;
		}

		public async Task CreateNewDocumentAsync(ContentFormat contentType)
		{
            await CreateNewDocumentAsync(null, contentType, Encoding.UTF8);
        }

        /// <summary>
        /// Saves in the format last recorded by CreateNewDocumentAsync.
        /// </summary>
        public async Task SaveDocumentAsync(Stream stream)
		{
            await SaveDocumentAsync(stream, this._currentContentType);
		}
		public async Task SaveDocumentAsync(Stream stream, ContentFormat contentType)
		{
			await SaveDocumentAsync(stream, contentType, null);
		}

		public async Task SaveDocumentAsync(Stream stream, System.Text.Encoding encoding)
		{
            await SaveDocumentAsync(stream, _currentContentType, encoding);
        }

        /// <summary>
        /// Exports synchronously into the caller's stream; the awaited FromResult just completes at
        /// once.
        /// </summary>
        public async Task SaveDocumentAsync(Stream stream, ContentFormat contentType, Encoding encoding)
		{
			GetFormatProvider(contentType, encoding).Export(Document, stream);

			await Task.FromResult<int>(0);
		}

		/// <summary>
		/// Creates a new provider on each call. CDA and HTML receive the encoding. RTF, DOCX and
		/// Generic wrap a Telerik provider in SolridexGenericFormatProvider, and XAML uses
		/// Telerik's provider directly, so those four ignore the encoding. Any other value throws
		/// ArgumentException.
		/// </summary>
		internal IDocumentFormatProvider GetFormatProvider(ContentFormat contentType, Encoding encoding)
		{
			if (contentType == ContentFormat.CDA)
			{
				return new SolridexCdaFormatProvider(encoding);
			}
			else if (contentType == ContentFormat.HTML)
			{
				return new SolridexHtmlFormatProvider(encoding);
			}
			else if (contentType == ContentFormat.RTF)
			{
				return new SolridexGenericFormatProvider(new RtfFormatProvider());
			}
			else if (contentType == ContentFormat.DOCX)
			{
				return new SolridexGenericFormatProvider(new DocxFormatProvider());
			}
			else if (contentType == ContentFormat.XAML)
			{
				return new XamlFormatProvider();
			}
			else if (contentType == ContentFormat.Generic)
			{
				// A string without a format of its own is read as RTF, keeping its voice fragments.
				return new SolridexGenericFormatProvider(new RtfFormatProvider());
			}
			else
			{
				throw new ArgumentException($"'{contentType.ToString()}' is not a supported content format", "contentType");
			}
		}

        #region Implementation of `IEditor`
        public bool ContainsText(string text)
        {
            if (Document == null)
                return false;

            // Escapes the text so that characters such as "." or "(" match literally in
            // DocumentTextSearch.Find; any found range counts as a match. A null text makes
            // Regex.Escape throw.
            var cleanText = Regex.Escape(text);
		    var textSearch = new DocumentTextSearch(Document);
            var searchResult = textSearch.Find(cleanText);

            return searchResult != null;
        }

        /// <summary>
        /// Returns an empty string when no document is loaded.
        /// </summary>
        public string GetSelectedText()
        {
            if (Document is null)
                return string.Empty;
            return Document.Selection.GetSelectedText();
        }

        /// <summary>
        /// Registers the file as an active, non-user dictionary, named after the file without its
        /// extension and stored with its full path. For example, "dicts/med.dic" becomes the
        /// dictionary "med".
        /// </summary>
        public void AddDictionary(string dictionaryPath)
        {
           var dict = new Common.Spellchecking.DictionaryFile
            {
                Name = Path.GetFileNameWithoutExtension(dictionaryPath),
                FilePath = Path.GetFullPath(dictionaryPath),
                IsActive = true,
                IsUserDefaultDictionary = false,
                IsUserDictionary = false
            };
            SpellChecker.AddDictionary(dict);
        }
		#endregion

		/// <summary>
		/// Stores the options and rebuilds _mappedSections from scratch, adding each section code
		/// once even if several sections share it. Clearing first drops codes that are no longer
		/// available, and mapped status is then refreshed against the new set.
		/// </summary>
		public void SetCdaOptions(CDAOptions cdaOptions)
		{
			this._cdaOptions = cdaOptions;

			this._mappedSections.Clear();
			foreach (CDASection section in this._cdaOptions.AvailableSections)
			{
				if(!this._mappedSections.Contains(section.Code))
				{
					this._mappedSections.Add(section.Code);
				}
			}

			this.UpdateSectionMappedStatus();
		}

        /// <summary>
        /// Always parses as UTF-8 HTML, whatever the current content type, and adapts the result to
        /// the formatting at the caret.
        /// </summary>
        public void InsertHTML(string html)
        {
            var radDoc = GetFormatProvider(ContentFormat.HTML, Encoding.UTF8).Import(Encoding.UTF8.GetBytes(html));
            InsertDocument(radDoc, InsertDocumentFormattingOption.MatchDestinationFormatting);
        }

        /// <summary>
        /// Asynchronously inserts the provided content (as a template) at the current cursor position.
        /// </summary>
        /// <param name="stream">The source content.</param>
        /// <param name="encoding">The specific character encoding of the content being loaded.</param>
        /// <param name="processFields">True if the {bracketed fields} should be be processed and selected.</param>
        public async Task InsertTemplateAsync(Stream stream, Encoding encoding, bool processFields)
        {
            // The whole template insertion, including deleting any selection, undoes as one step
            // named "Insert Template".
            using (new UndoScope(this, "Insert Template", false))
            {
                // Remembers where the template begins, so that the field search afterwards starts
                // at the inserted content.
                var startFieldPosition = new DocumentPosition(Document.CaretPosition);

                // Si no hay selección, no hay nada que eliminar
                if (!Document.Selection.IsEmpty)
                {
                    // With a selection, the template replaces it: the start moves to the
                    // selection's start and the selection is deleted. If that empties the
                    // document, the start is taken from the caret instead.
                    startFieldPosition.MoveToPosition(Document.Selection.Ranges.First.StartPosition);
                    Delete(false);
                    if (Document.IsEmpty)
                    {
                        startFieldPosition.MoveToPosition(Document.CaretPosition);
                    }
                }

                // The start is anchored before the document changes and restored from that anchor
                // before fields are searched, because insertion shifts the content around it.
                startFieldPosition.AnchorToCurrentBoxIndex();
                // CDA content goes through InsertCda; every other type is imported with the
                // current type's provider and inserted to match the destination formatting.
                if (_currentContentType == ContentFormat.CDA)
                {
                    InsertCda(stream, encoding);
                }
                else
                {
                    var radDoc = GetFormatProvider(_currentContentType, encoding).Import(stream);

                    InsertDocument(radDoc, InsertDocumentFormattingOption.MatchDestinationFormatting);
                }

                if (processFields)
                {
                    // select first bracket {thing}
                    startFieldPosition.RestorePositionFromBoxIndex();
                    // After insertion the caret sits at the end of the new content, so the field
                    // search covers the range from the template start to the caret.
                    var endField = new DocumentPosition(Document.CaretPosition);
                    SelectNextBracketedField(startFieldPosition, endField);
                }
            }
            await Task.CompletedTask;
        }

        /// <summary>
        /// Prepares an incoming document before inserting it at the caret. List handling runs only
        /// when the incoming document has lists, and it uses the caret paragraph's list id and
        /// level to decide where numbering restarts.
        /// </summary>
        internal void InsertDocument(Telerik.Windows.Documents.Model.RadDocument insertion, InsertDocumentFormattingOption formattingOption)
        {
            var insertionLists = insertion.ListManager.GetAllDocumentLists().ToList();
            if (insertionLists.Count > 0)
            {
                var level = 0;
                var listId = 0;
                var firstParaIsList = false;

                var currentParagraph = RadDocumentExt.GetParagraph(Document.CaretPosition);
                if (currentParagraph != null)
                {
                    level = currentParagraph.ListLevel;
                    listId = currentParagraph.ListId;
                    firstParaIsList = !currentParagraph.IsInList; // if it's not in a list, we want to (re)start the new list numbering
                }

                // For each list in the current document whose ID has no list in the incoming
                // document, a default list with the same ID is built against the incoming
                // document. It is bulleted when the current list's level at the caret's level uses
                // bullet numbering, and numbered otherwise.
                foreach (var list in Document.ListManager.GetAllDocumentLists())
                {
                    var insertionList = insertion.ListManager.GetDocumentListById(list.ID);
                    if (insertionList == null)
                    {
                        DocumentList currentList;
                        if (list.Style.Levels[level].NumberingFormat == ListNumberingFormat.Bullet)
                        {
                            currentList = new DocumentList(DefaultListStyles.CreateDefaultBulletedListStyle(), insertion, list.ID);
                        }
                        else
                            currentList = new DocumentList(DefaultListStyles.CreateDefaultNumberedListStyle(), insertion, list.ID);
                    }
                }

                // Restart all always, should already be handled by Insert fragment, but the above analysis needs fix
                var editor = new RadDocumentEditor(insertion);
                // Restarts numbering of an incoming list when the caret paragraph's list id is 0,
                // when the caret paragraph is not in a list, or when the list's first paragraph is
                // not first among its siblings. A list that opens the insertion while the caret is
                // inside a list keeps its numbering.
                foreach (var list in insertionLists)
                {
                    if (list.FirstParagraph != null)
                    {
                        if (listId == 0 || firstParaIsList || list.FirstParagraph.PreviousSibling != null)
                        {
                            editor.Document.CaretPosition.MoveToStartOfDocumentElement(list.FirstParagraph);
                            editor.RestartListNumbering();
                        }
                    }       
                }
            }

            //Add paragraphs if necessary to help with pasting.
            var firstPara = insertion.Sections.First.Blocks.FirstOrDefault() as Paragraph;
            var lastPara = insertion.Sections.First.Blocks.LastOrDefault() as Paragraph;
            var startPosition = new DocumentPosition(Document.CaretPosition);
            startPosition.MoveToFirstPositionInParagraph();
            // If the incoming content opens with a list paragraph and the caret is not at a
            // paragraph start, an empty paragraph is put in front, so the list item begins after a
            // paragraph break.
            if (firstPara != null && firstPara.IsInList && startPosition < Document.CaretPosition)
            {
                insertion.Sections.First.Blocks.AddBefore(firstPara, new Paragraph());
            }

            DocumentFragment df = null;
            if (lastPara != null && lastPara.IsInList) // lists need their paragraph level below, or it gets copied to the new paragraph, this flag needs set before insert
            {
                df = new DocumentFragment(insertion);// because we inserted extra paragraphs, insert just the relevant fragment
            }
            else
            {
                insertion.Selection.SelectAll();
                // The fragment is built from a select-all over the incoming document's selection.
                df = new DocumentFragment(insertion.Selection);
            }

            InsertFragment(df, formattingOption);
        }

        /// <summary>
        /// With MatchDestinationFormatting, the fragment is restyled to the editing style found at
        /// the caret before it is handed to the base control's InsertFragment; any other option
        /// inserts it unchanged.
        /// </summary>
        internal void InsertFragment(DocumentFragment fragment, InsertDocumentFormattingOption formattingOption)
        {
            if (formattingOption == InsertDocumentFormattingOption.MatchDestinationFormatting)
            {
                StyleDefinition styleDefinition = this.GetCurrentEditingStyle();
                RadDocumentExt.MatchDestinationFormatting(fragment, styleDefinition);
            }
            else
            {
                // keep source formatting
            }
            base.InsertFragment(fragment);
        }

        /// <summary>
        /// Finds formatting to copy, in order: the span box at the caret unless it is a paragraph
        /// symbol, then the previous span box, the next span, and the paragraph box. The style
        /// comes from the local properties of that box's element. If none is found, the control's
        /// CurrentEditingStyle is used.
        /// </summary>
        private Telerik.Windows.Documents.Model.Styles.StyleDefinition GetCurrentEditingStyle()
        {
            var position = new DocumentPosition(this.Document.CaretPosition);
            LayoutBox currentSpanBox = position.GetCurrentSpanBox();
            if (currentSpanBox == null || ((SpanLayoutBox)currentSpanBox).IsParagraphSymbol)
            {
                currentSpanBox = position.GetPreviousSpanBox();
            }

            if (currentSpanBox == null)
            {
                currentSpanBox = position.GetNextSpan();
            }

            if (currentSpanBox == null)
            {
                currentSpanBox = position.GetCurrentParagraphBox();
            }

            if (currentSpanBox != null)
            {
                return currentSpanBox.AssociatedDocumentElement.ExtractStyleFromLocalProperties();
            }

            return this.CurrentEditingStyle;
        }

        /// <summary>
        /// Null or empty text deletes the selection if there is one and otherwise does nothing.
        /// Text with no selection is inserted at the caret.
        /// </summary>
        public void InsertText(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                if (!this.Document.Selection.IsEmpty)
                {
                    this.Delete(true);
                }
            }
            else
            {
                if (!this.Document.Selection.IsEmpty)
                {
                    // Before deleting, the code records the first selected span, the start's
                    // inline box, its index in that box and its on-screen location, so it can
                    // rebuild both the caret and the selection afterwards.
                    var normalSpan = this.Document.Selection.GetSelectedBoxes<SpanLayoutBox>().FirstOrDefault()?.AssociatedSpan;
                    var inlineLayoutBox = this.Document.Selection.Ranges.First.StartPosition.GetCurrentInlineBox();
                    var currentIndex = this.Document.Selection.Ranges.First.StartPosition.GetIndexInCurrentSpanBox();
                    var startLocation = this.Document.Selection.Ranges.First.StartPosition.Location;

                    this.Delete(false);

                    // If the span box is empty, move to the span box where it was (if existent) and then to the offset index. GetCurrentSpanBox returns the next spanbox.
                    var currentSpanLayoutBox = this.Document.CaretPosition.GetCurrentSpanBox();
                    var currentIndex2 = this.Document.CaretPosition.GetIndexInCurrentSpanBox();
                    var currentLocation2 = this.Document.CaretPosition.Location;

                    // The caret is moved back to the recorded box and index only if it is still on
                    // the same visual line (same Y) but in another box or at another index.
                    if (startLocation.Y == currentLocation2.Y)
                    {
                        if (currentSpanLayoutBox != inlineLayoutBox || currentIndex2 != currentIndex)
                        {
                            this.Document.CaretPosition.MoveToOffsetFromLayoutBoxStart(inlineLayoutBox, currentIndex);
                        }
                    }

                    if (normalSpan != null)
                    {
                        // A deep copy of the first selected span keeps its formatting for the
                        // replacement text; without such a span, plain Insert is used.
                        var s = normalSpan.CreateDeepCopy() as Span;
                        s.Text = text;
                        base.InsertInline(s);
                    }
                    else
                    {
                        this.Insert(text);
                    }

                    // Selects the new text, from the recorded start offset to the caret left after
                    // insertion, so it stays selected as the old text was.
                    var startPosition = new DocumentPosition(Document);
                    startPosition.MoveToOffsetFromLayoutBoxStart(inlineLayoutBox, currentIndex);
                    this.Document.Selection.SetSelectionStart(startPosition);
                    this.Document.Selection.AddSelectionEnd(this.Document.CaretPosition);
                }
                else
                {
                    this.Insert(text);
                }
            }
        }

        public void MoveToStart()
        {
            // Moves only the caret; the selection is left as it is.
            Document.CaretPosition.MoveToFirstPositionInDocument();
        }

        public void MoveToEnd()
        {
            Document.CaretPosition.MoveToLastPositionInDocument();
        }

        #region this is just for the Solridex.Editor project
        /// <summary>
        /// Returns an empty string whatever HTML is passed in.
        /// </summary>
        public string PreparePriorTranscriptionForView(string priorTranscriptionHTML)
        {
            return string.Empty;
        }

		#endregion
    }
}
