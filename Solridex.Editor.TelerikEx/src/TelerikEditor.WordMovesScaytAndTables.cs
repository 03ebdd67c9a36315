/*
 * Adds keyboard word movement and word deletion, Tab and Shift+Tab handling across lists, tables
 * and sections, quick-text range splitting, spellcheck and SCAYT lifetime, a small service
 * registry and table commands to the editor. Several paths share state: the spellcheck operation
 * is used both by Word editing and by the spellcheck producer, so only one of them runs at a time.
 * SCAYT restarts are serialized through a semaphore. Caret and selection edits are wrapped in undo
 * groups or UndoScope blocks, so each command undoes as one step.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Solridex.Editor.Common;
using Solridex.Editor.Common.Spellchecking;
using Solridex.Editor.TelerikEx.AutoText;
using Solridex.Editor.TelerikEx.Cda;
using Solridex.Editor.TelerikEx.Keyboard;
using Solridex.Editor.TelerikEx.MSWord;
using Solridex.Editor.TelerikEx.QT;
using Solridex.Editor.TelerikEx.Spellcheck.Scayt;
using Solridex.Editor.TelerikEx.Utils;
using HtmlAgilityPack;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.RichTextBoxCommands;
using Telerik.Windows.Documents.Selection;
using IEditor = Solridex.Editor.Common.IEditor;
using Image = System.Windows.Controls.Image;
using Paragraph = Telerik.Windows.Documents.Model.Paragraph;

namespace Solridex.Editor.TelerikEx;

public partial class TelerikEditor : RadRichTextBox, IEditor, ITelerikEditor, IServiceProvider
{
    #region Internal Methods

    /// <summary>
    /// Moves the caret to the start of the next word, skipping whitespace, and extends the
    /// selection when withSelection is true. The finally block closes the undo group and extends
    /// the selection even if a step throws.
    /// </summary>
    internal void MoveRightByWord(bool withSelection = false)
    {
        BeginUndoGroup();
        try
        {
            if (!withSelection)
            {
                Document.Selection.Clear();
            }
            else
            {
                if (Document.Selection.IsEmpty)
                {
                    // Anchors a new selection at the caret before it moves, so the finally block's
                    // AddSelectionEnd spans the jump.
                    Document.Selection.SetSelectionStart(Document.CaretPosition);
                }
            }

            DocumentPosition? caretPosition = null;
            // Walks forward at most three layout words from the caret. For "foo| bar baz" with
            // words [foo, " ", bar], the count is over two, so the first non-whitespace word after
            // the first is chosen and the caret lands on "bar". With only [foo, " "], the second
            // entry is taken as is.
            var words = Document.WalkForWordList(true, new AutoTextLayoutWordComparator(), maximumWords: 3);
            var alternateWord = words.Count > 2
                ? words.Skip(1).Where(w => w.LayoutWordType != LayoutWordType.WhiteSpace).FirstOrDefault()
                : words.Skip(1).FirstOrDefault();
            if (alternateWord != null)
            {
                caretPosition = alternateWord.StartPosition;
            }
            else if (words.Count > 0)
            {
                var lastWord = words[0];
                // With no following word, the caret jumps to the end of the first word only at a
                // paragraph end or where no span follows. Otherwise the default one-step caret
                // move is used.
                if (lastWord.EndPosition.IsPositionAtParagraphEnd ||
                    lastWord.EndPosition.GetCurrentSpan() is null)
                {
                    caretPosition = lastWord.EndPosition;
                }
            }
            
            if (caretPosition == null)
            {
                Commands.MoveCaretCommand.Execute(MoveCaretDirections.Next);
            }
            else if (caretPosition.GetPreviousInline() is AnnotationRangeStart || 
                     caretPosition.GetPreviousInline() is AnnotationRangeEnd ||
                     caretPosition.GetNextInline() is AnnotationRangeStart || 
                     caretPosition.GetNextInline() is AnnotationRangeEnd)
            {
                // Next to an annotation range marker, the caret is placed from a layout point at
                // the target's X and the vertical center of its inline box, instead of moving to
                // the position object directly.
                var newPos = caretPosition.Location;
                newPos.Y = caretPosition.GetCurrentInlineBox().BoundingRectangle.Center.Y;
                Document.CaretPosition.SetPosition(newPos);
            }
            else 
            {
                Document.CaretPosition.MoveToPosition(caretPosition);
            }
        }
        finally
        {
            if (withSelection)
            {
                Document.Selection.AddSelectionEnd(Document.CaretPosition);
            }
            EndUndoGroup();
            RefreshCaret();
        }
    }

    /// <summary>
    /// Reports whether the inline at the given position lies inside a quick-text annotation range.
    /// </summary>
    private bool CheckIsCaretInQT(DocumentPosition pos)
    {
        var inline = pos.GetCurrentInline();
        return Document.IsInAnnotationRange<QTRangeStart>(inline, false);
    }

    /// <summary>
    /// Deletes back to the start of the previous word, like Ctrl+Backspace, then removes one
    /// leftover whitespace word so that no doubled space remains. All deletions share a single
    /// "Delete" undo step.
    /// </summary>
    public void DeleteWordAtLeft()
    {
        var editor = this;
        using (new UndoScope(this, "Delete", false))
        {
            // A selection is collapsed to its start first, so the word deletion measures from
            // there and does not delete the selection itself.
            if (!Document.Selection.IsEmpty)
            {
                Document.CaretPosition.MoveToPosition(Document.Selection.Ranges.First.StartPosition);
                Document.Selection.Clear();
            }

            if (Document.CaretPosition.IsFirstEditablePositionInParagraph())
            {
                // At the paragraph's first editable position there is no word to the left, so this
                // does a plain backward delete instead.
                editor.Delete(true);
                return;
            }
    
            var validator = new AutoTextLayoutWordComparator();
    
            // Walks backward at most three words; the first non-whitespace one sets where deletion
            // starts. If all are whitespace, deletion runs to the paragraph start.
            var words = Document.WalkForWordList(false, validator, maximumWords: 3)!;
            var prevWord = Document.WalkForWordList(true, validator)!;
            var word = words.Where(w => w.LayoutWordType != LayoutWordType.WhiteSpace).FirstOrDefault();
            DocumentPosition documentPosition;
            if (word == null)
            {
                documentPosition = new DocumentPosition(Document.CaretPosition);
                documentPosition.MoveToParagraphStart();
            }
            else
            {
                documentPosition = word.StartPosition;
            }
            editor.Document.Selection.SetSelectionStart(documentPosition);
            editor.Document.Selection.AddSelectionEnd(Document.CaretPosition);
            editor.Delete(false);
            
            // After the deletion, walks again in both directions (prevWord forward, words
            // backward) to look at the whitespace now on each side of the caret.
            prevWord = Document.WalkForWordList(true, validator)!;
            words = Document.WalkForWordList(false, validator)!;
            if (words.Count > 0)
            {
                // If the whitespace before the caret is followed by nothing or by more whitespace,
                // the one before is removed and the method stops, so at most one whitespace word
                // is removed here.
                if (words[0].LayoutWordType == LayoutWordType.WhiteSpace &&
                    (prevWord.Count == 0 || prevWord[0].LayoutWordType == LayoutWordType.WhiteSpace))
                {
                    Document.SelectLayoutWord(words[0]);
                    editor.Delete(false);
                    return;
                }
            }
            if (prevWord.Count > 0)
            {
                if (prevWord[0].LayoutWordType == LayoutWordType.WhiteSpace &&
                    (words.Count == 0 || words[0].LayoutWordType == LayoutWordType.WhiteSpace))
                {
                    Document.SelectLayoutWord(prevWord[0]);
                    editor.Delete(false);
                }
            }
        }
    }

    /// <summary>
    /// Deletes forward by word, like Ctrl+Delete. How far it deletes depends on what is at and
    /// before the caret, as the branches below trace.
    /// </summary>
    public void DeleteWordAtRight()
    {
        var editor = this;
        using (new UndoScope(this, "Delete", false))
        {
            if (!Document.Selection.IsEmpty)
            {
                Document.CaretPosition.MoveToPosition(Document.Selection.Ranges.First.StartPosition);
                Document.Selection.Clear();
            }

            if (Document.CaretPosition.IsLastEditablePositionInParagraph())
            {
                // At the paragraph's last editable position this is a plain forward delete, which
                // joins the next paragraph.
                editor.Delete(false);
                return;
            }
    
            var validator = new AutoTextLayoutWordComparator();
    
            // Walks forward at most three words and picks the first non-whitespace word after the
            // current one as the far boundary. The backward walk tells whether the caret touches
            // text on its left.
            var words = Document.WalkForWordList(true, validator, maximumWords: 3)!;
            var nextWord = Document.WalkForWordList(false, validator)!;
            var word = words.Skip(1).Where(w => w.LayoutWordType != LayoutWordType.WhiteSpace).FirstOrDefault();
            DocumentPosition documentPosition;
            if (word == null)
            {
                documentPosition = new DocumentPosition(Document.CaretPosition);
                // No later word: deletion runs to the paragraph end.
                documentPosition.MoveToParagraphEnd();
            }
            else if (words[0].LayoutWordType == LayoutWordType.WhiteSpace)
            {
                // Caret before whitespace, as in "|  foo bar": the spaces and "foo" are deleted up
                // to foo's end.
                documentPosition = word.EndPosition;
            }
            else if (nextWord.Count > 0 &&
                     nextWord[0].LayoutWordType != LayoutWordType.WhiteSpace)
            {
                // Text right before the caret, as in "fo|o bar": only "o" is deleted, to the end
                // of the current word, and the following space stays.
                documentPosition = words[0].EndPosition;
            }
            else
            {
                // Caret at a word start after whitespace or at paragraph start, as in " |foo bar":
                // "foo " is deleted up to the start of "bar".
                documentPosition = word.StartPosition;
            }
            editor.Document.Selection.SetSelectionStart(Document.CaretPosition);
            editor.Document.Selection.AddSelectionEnd(documentPosition);
            editor.Delete(false);
        }
    }

	/// <summary>
	/// Handles Tab. In a list outside CDA documents it indents the item. In a table it moves
	/// between cells. Otherwise it jumps to the next section position. As a last resort it moves
	/// keyboard focus to the next control, wrapping around.
	/// </summary>
	internal void TabForward()
	{
		var editor = ActiveDocumentEditor;
		var paragraph = editor.Document.CaretPosition.GetCurrentParagraph();
		if (!IsCdaDocument() && paragraph != null && paragraph.IsInList)
		{
			Commands.TabForwardCommand.Execute();
			editor.Document.Selection.Clear();
			return;
		}
		else if (editor.Document.CaretPosition.IsPositionInsideTable)
		{
			var cell = GetCurrentTableCell();
			if (cell != null)
			{
				// if we are at the last row and last cell than
				// move caret to last position in the of that table cell
				if (cell.IsLast && cell.Row.IsLast && IsCdaDocument())
				{
					// In a CDA document the last cell of the last row does not leave the table.
					// The caret goes to the cell's end and then falls through to the section logic
					// below.
					editor.Document.CaretPosition.MoveToLastPositionInTableCell();
				}
				else 
				{
					// if we are at the last cell, move caret to the end of paragraph
					// otherwise RadRichTextBox will place caret at the end of the table
					if (cell.IsLast && cell.Row.IsLast) 
					{
						editor.Document.Selection.Clear();
						editor.Document.CaretPosition.MoveToParagraphEnd();
					}
					
					Commands.TabForwardCommand.Execute();
					return;
				}
			}
		}

		var section = GetCurrentSection();
		if (section != null)
		{
			var currentPos = new DocumentPosition(editor.Document.CaretPosition);
			// ContainsPos with true means the caret is within the section's bounds. The caret
			// moves to the next paragraph's first position only if that position is actually after
			// the current one.
			if (section.ContainsPos(currentPos, true))
			{
				// first available position in the next paragraph..
				var nextPos = new DocumentPosition(currentPos);
				nextPos.MoveToFirstPositionInNextParagraph();
				//... and to check that it goes outside of the end of the section
				// this part is relevant for the last paragraph in the section
				if (nextPos.CompareTo(currentPos) > 0)
				{
					editor.Document.CaretPosition.MoveToPosition(nextPos);
					editor.Document.Selection.Clear();
					return;
				}
			}
			else if (section.End.FindNextInlineOfType<SectionTitleRangeStart>() is
			         {} otherSection && !ReferenceEquals(section, otherSection))
			{
				// Outside the current section, the caret jumps to the end of the next section
				// title start found after this section, unless that is the same element.
				editor.Document.CaretPosition.MoveToEndOfDocumentElement(otherSection);
				editor.Document.Selection.Clear();
				return;
			}
		}

		// No editor-level target was found, so Tab leaves the editor and moves focus to the next
		// element, wrapping at the end of the tab order.
		var tr = new TraversalRequest(FocusNavigationDirection.Next);
		tr.Wrapped = true;
		if (System.Windows.Input.Keyboard.FocusedElement is UIElement elementWithFocus)
		{
			elementWithFocus.MoveFocus(tr);
		}
	}
	
	/// <summary>
	/// Mirrors TabForward for Shift+Tab: outdents list items outside CDA documents, moves to
	/// previous cells, then to the previous section, then moves focus to the previous control.
	/// </summary>
	internal void TabBackward()
	{
		var editor = ActiveDocumentEditor;
		var paragraph = editor.Document.CaretPosition.GetCurrentParagraph();
		if (!IsCdaDocument() && paragraph != null && paragraph.IsInList)
		{
			Commands.TabBackwardCommand.Execute();
			editor.Document.Selection.Clear();
			return;
		}
		else if (editor.Document.CaretPosition.IsPositionInsideTable)
		{
			var cell = GetCurrentTableCell();
			if (cell != null)
			{
				// In a CDA document the first cell of the first row keeps the caret in the table
				// at the cell's first position, then continues to the section logic.
				if (cell.IsFirst && cell.Row.IsFirst && IsCdaDocument())
				{
					editor.Document.CaretPosition.MoveToFirstPositionInTableCell();
				}
				else
				{
					Commands.TabBackwardCommand.Execute();
					return;
				}
			}
		}

		var section = GetCurrentSection();
		if (section != null)
		{
			var currentPos = new DocumentPosition(editor.Document.CaretPosition);
			// check the boundaries of the section with the title are
			// the position is inside the title then search for the previous section
			if (section.ContainsPos(currentPos, true))
			{
				// Finds the previous section through the nearest earlier title end marker's Start.
				// This is skipped when that marker belongs to the current section.
				if (section.FindPreviousInlineOfType<SectionTitleRangeEnd>()?.Start is { } prevSection &&
				    !ReferenceEquals(section, prevSection))
				{
					// try position at the start of the previous section
					// then check position is at the end of the previous section
					// if not then move to the first available position
					var tuneUpPos = new DocumentPosition(currentPos);
					tuneUpPos.MoveToEndOfDocumentElement(prevSection.End);
					// Tries the first position after the previous section's end. If that lands on
					// the current section's own start, the caret goes to the previous section's
					// end element instead.
					tuneUpPos.MoveToFirstPositionInNextParagraph();
					if (tuneUpPos.GetCurrentInline() == section)
					{
						tuneUpPos.MoveToEndOfDocumentElement(prevSection);
					}
					editor.Document.CaretPosition.MoveToPosition(tuneUpPos);
					editor.Document.Selection.Clear();
					return;
				}
			}
			else 
			{
				var startOfSectionPos = new DocumentPosition(currentPos);
				// If the caret is outside the section's bounds, Shift+Tab first returns it to the
				// end of the current section element.
				startOfSectionPos.MoveToEndOfDocumentElement(section);
				editor.Document.CaretPosition.MoveToPosition(startOfSectionPos);
				editor.Document.Selection.Clear();
				return;
			}
		}

		var tr = new TraversalRequest(FocusNavigationDirection.Previous);
		tr.Wrapped = true;
		if (System.Windows.Input.Keyboard.FocusedElement is UIElement elementWithFocus)
		{
			elementWithFocus.MoveFocus(tr);
		}
	}

	#endregion

	#region Word Editing

	/// <summary>
	/// Raised instead of starting a second Word session when the shared spellcheck operation is
	/// already pending.
	/// </summary>
	internal event EventHandler? FocusToWordRequested;

	/// <summary>
	/// Editing in Word is offered only while the loaded content format is RTF.
	/// </summary>
	internal bool CanEditWithWord => _currentContentType == ContentFormat.RTF;

	private void EditWithWord_CanExecute(object sender, CanExecuteRoutedEventArgs e)
	{
		e.CanExecute = CanEditWithWord;
	}

	/// <summary>
	/// Runs an EditWithWordLogic session inside the shared spellcheck operation, so a spellcheck
	/// run and a Word session exclude each other. Cancellation is silent. Other errors go to every
	/// registered listener, because this async void method cannot return them.
	/// </summary>
	private async void EditWithWord()
	{
		try
		{
			if (_spellcheckOperation.IsPending)
			{
				(FocusToWordRequested)?.Invoke(this, EventArgs.Empty);
				return;
			}
			await _spellcheckOperation.RunAsync(async token =>
			{
				try
				{
					using var api = new EditWithWordLogic(this);
					await api.StartAsync(token);
				}
				catch (OperationCanceledException) {}
				return Empty.Value;
			});
		}
		catch (OperationCanceledException) {}
		catch (Exception e)
		{
			foreach (var listener in _listeners)
			{
				listener.OnException(this, e);
			}
		}
	}

	#endregion
	
	#region QT

	private void InitializeEditorQTSubsystem()
	{
		PreviewEditorKeyDown += qt_PreviewEditorKeyDown;
	}
	
	/// <summary>
	/// Before a visible character is typed inside a quick-text range, the range is split at the
	/// caret. With a selection, it splits only when the first selection range starts at the caret,
	/// ending at the range's far side.
	/// </summary>
	private void qt_PreviewEditorKeyDown(object? sender, PreviewEditorKeyEventArgs e)
	{
		if (KeyboardHelpers.IsKeyVisibleCharacter(e.Key, ((KeyboardEventArgs)e.OriginalArgs).KeyboardDevice))
		{
			var inline = Document.CaretPosition.GetCurrentInline();
			QTRangeStart? qtStart = null;
		
			// check that the current position is in the QT range
			if (Document.IsInAnnotationRange<QTRangeStart>(inline, r => 
			    {
				    qtStart = r; 
				    return true;
			    }, false) && qtStart is not null)
			{
				if (Document.Selection.IsEmpty)
				{
					SplitAnnotationRange(qtStart);
				}
				else
				{
					// check selection only for the first range because we can operate with 
					// the only position here
					var range = Document.Selection.Ranges.First;
					if (range is not null && range.StartPosition == Document.CaretPosition)
					{
						SplitAnnotationRange(qtStart, range.IsReversed ? range.StartPosition : range.EndPosition);
					}
				}
			}
		}
	}
	#endregion

	#region Spellcheck

	#region SCAYT

	/// <summary>
	/// Overlay layer that SCAYT uses to draw its markup; it is set only within this class.
	/// </summary>
	internal ScaytUILayer? ScaytUILayer { get; private set; }

	/// <summary>
	/// Property-changed callback for IsScaytEnabled. Any real change restarts SCAYT, which either
	/// stops it or starts it again depending on the new value.
	/// </summary>
	internal static void IsScaytEnabledPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		if (e.NewValue != e.OldValue)
		{
			((TelerikEditor)d).RestartScayt();
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether to enable SCAYT check.
	/// </summary>
	public bool IsScaytEnabled
	{
		get => (bool)GetValue(IsScaytEnabledProperty);
		set => SetValue(IsScaytEnabledProperty, value);
	}

	private void ToggleScayt_Executed(object sender, ExecutedRoutedEventArgs e)
	{
		IsScaytEnabled = !IsScaytEnabled;
	}

	/// <summary>
	/// Serializes restarts with a semaphore. It cancels and awaits any running SCAYT pass, logging
	/// every failure except cancellation, then starts a new pass if enabled. The new pass is
	/// fire-and-forget, so the semaphore is released while it runs.
	/// </summary>
	internal async void RestartScayt()
	{
		await _scaytSemaphore.WaitAsync();
		try
		{
			if (_scaytOperation.IsPending)
			{
				_scaytOperation.Cancel();
				try
				{
					await _scaytOperation.CurrentTask;
				}
				catch (Exception e)
				{
					if (e is not OperationCanceledException)
					{
						_scaytTraceSource.TraceEvent(TraceEventType.Error, 0, e.ToString());
					}
				}
			}
			if (IsScaytEnabled)
			{
				TaskExt.FireAndForget(StartScaytAsync());
			}
		}
		finally
		{
			_scaytSemaphore.Release();
		}
	}

	/// <summary>
	/// Runs one ScaytManager inside the SCAYT operation and keeps it in _scaytManager so layout
	/// boxes can be queried. Errors other than cancellation are traced, not rethrown.
	/// </summary>
	private async Task StartScaytAsync()
	{
		await _scaytOperation.RunAsync(async token =>
		{
			try
			{
				using var scaytLogic = new ScaytManager(this, token);
				_scaytManager = scaytLogic;
				await scaytLogic.WorkAsync();
			}
			catch (Exception e)
			{
				if (e is not OperationCanceledException)
				{
					_scaytTraceSource.TraceEvent(TraceEventType.Error, 0, e.ToString());
				}
			}
			return Empty.Value;
		});
	}

	/// <summary>
	/// Returns no boxes until a SCAYT pass has created a manager.
	/// </summary>
	internal IEnumerable<LayoutBox> GetSpellingErrorLayoutBoxes()
	{
		if (_scaytManager == null)
		{
			return Enumerable.Empty<LayoutBox>();
		}
		return _scaytManager.GetBadWordLayoutBoxes();
	}

	#endregion

	#region Hunspell

	/// <summary>
	/// Registering the same service type again replaces the earlier instance without disposing it.
	/// </summary>
	private void RegisterService(Type serviceType, object service) => _services[serviceType] = service;

	/// <summary>
	/// Disposes every registered service that implements IDisposable, then empties the registry.
	/// </summary>
	private void RemoveAllServices()
	{
		foreach (var service in _services.Values)
		{
			(service as IDisposable)?.Dispose();
		}
		_services.Clear();
	}

	/// <summary>
	/// Returns null for any type that has not been registered, as IServiceProvider callers expect.
	/// </summary>
	object? IServiceProvider.GetService(Type serviceType)
	{
		return _services.TryGetValue(serviceType, out var service) ? service : null;
	}

	internal void ResetSpellcheckHostServices()
	{
		// Aborts a reset that is still queued, so rapid calls leave only the latest one to run on
		// the dispatcher.
		_resetOperation?.Abort();
		_resetOperation = this.Dispatcher.InvokeAsync(delegate
		{
			// Restarts the engine and clears the ignore-all and ignore-once lists, so results from
			// the old document are not reused.
			this.GetService<ISpellcheckerFactory>().SpellcheckerEngine.Restart();
			this.GetService<IIgnoreAllWordsList>().Reset();
			this.GetService<IIgnoreOnceWordsList>().Reset();
		});
	}

	private void InitializeEditorSpellcheckSubsystem()
	{
		RegisterService(typeof(ISpellcheckerFactory), new SpellcheckerFactory());
		// One SpellcheckHostServices instance serves both the ignore-all and ignore-once
		// interfaces.
		var list = new SpellcheckHostServices(this);
		RegisterService(typeof(IIgnoreAllWordsList), list);
		RegisterService(typeof(IIgnoreOnceWordsList), list);
		SpellcheckDictionaries = new List<DictionaryFile>();
		// Any document change cancels a running spellcheck (or Word session) and resets the
		// spellcheck services.
		DocumentChanged += (_, _) =>
		{
			_spellcheckOperation.Cancel();
			ResetSpellcheckHostServices();
		};
	}

	private ISpellcheckerOptions GetSpellcheckerOptionsImpl()
	{
		return this.GetService<ISpellcheckerFactory>().SpellcheckerOptions;
	}
	
	/// <summary>
	/// Feeds spellcheck results to the consumer through the shared operation. Cancellation ends
	/// quietly, and other exceptions go to the listeners.
	/// </summary>
	private async Task SpellCheckAsyncImpl(ISpellcheckConsumer consumer)
	{
		await _spellcheckOperation.RunAsync(async token =>
		{
			try
			{
				using var spellcheckLogic = new SpellcheckProducer(this, consumer, token);
				await spellcheckLogic.WorkAsync();
			}
			catch (OperationCanceledException) {}
			catch (Exception e)
			{
				foreach (var listener in _listeners)
				{
					listener.OnException(this, e);
				}
			}
			return Empty.Value;
		});
	}
	
	#endregion
	
	#endregion
	#region Table

	/// <summary>
	/// CanExecute stays false while read-only, because it is set only in the editable branch.
	/// </summary>
	private void MergeCellDown_CanExecute(object sender, CanExecuteRoutedEventArgs e)
	{
		if (!IsReadOnly)
		{
			var cell = GetCurrentTableCell();
			e.CanExecute = cell is not null && GetMergeDownTargetCell(cell) is not null;
		}
	}

	private void MergeCellDown_Executed(object sender, ExecutedRoutedEventArgs e)
	{
		// The null-forgiving operators rely on CanExecute having confirmed a current cell and a
		// merge target below it.
		var cell = GetCurrentTableCell()!;
		var targetCell = GetMergeDownTargetCell(cell)!;
		using (new UndoScope(this, "Merge Cell Down", true))
		{
			Document.Selection.Clear();
			// Selects exactly the current cell and its target so that MergeTableCells joins just
			// these two, all in one undo step.
			Document.Selection.AddTableCellToSelection(cell);
			Document.Selection.AddTableCellToSelection(targetCell);
			MergeTableCells();
		}
	}

	private void DeleteCell_CanExecute(object sender, CanExecuteRoutedEventArgs e)
	{
		e.CanExecute = !IsReadOnly && GetCurrentTableCell() is not null;
	}

	private void DeleteCell_Executed(object sender, ExecutedRoutedEventArgs e)
	{
	}

	private void InsertCellAfter_CanExecute(object sender, CanExecuteRoutedEventArgs e)
	{
		e.CanExecute = !IsReadOnly && GetCurrentTableCell() is not null;
	}

	private void InsertCellAfter_Executed(object sender, ExecutedRoutedEventArgs e)
	{
	}

	private void InsertCellBefore_CanExecute(object sender, CanExecuteRoutedEventArgs e)
	{
		e.CanExecute = !IsReadOnly && GetCurrentTableCell() is not null;
	}

	private void InsertCellBefore_Executed(object sender, ExecutedRoutedEventArgs e)
	{
	}

	private void SplitCellVertically_CanExecute(object sender, CanExecuteRoutedEventArgs e)
	{
		e.CanExecute = !IsReadOnly && GetCurrentTableCell() is not null;
	}

	private void SplitCellVertically_Executed(object sender, ExecutedRoutedEventArgs e)
	{
	}

	private void MergeCellRight_CanExecute(object sender, CanExecuteRoutedEventArgs e)
	{
		if (!IsReadOnly)
		{
			var cell = GetCurrentTableCell();
			// Enabled only when a right-hand merge target exists for the caret's cell.
			e.CanExecute = cell is not null && GetMergeRightTargetCell(cell) is not null;
		}
	}

	private void MergeCellRight_Executed(object sender, ExecutedRoutedEventArgs e)
	{
		var cell = GetCurrentTableCell()!;
		var targetCell = GetMergeRightTargetCell(cell)!;
		using (new UndoScope(this, "Merge Cell Right", true))
		{
			Document.Selection.Clear();
			Document.Selection.AddTableCellToSelection(cell);
			Document.Selection.AddTableCellToSelection(targetCell);
			MergeTableCells();
		}
	}

	private void ShowCellProperties_CanExecute(object sender, CanExecuteRoutedEventArgs e)
	{
		e.CanExecute = !IsReadOnly && GetCurrentTableCell() is not null;
	}

	private void ShowCellProperties_Executed(object sender, ExecutedRoutedEventArgs e)
	{
		ShowTablePropertiesDialog("CellProperties");
	}

	private void ShowTableProperties_CanExecute(object sender, CanExecuteRoutedEventArgs e)
	{
		e.CanExecute = !IsReadOnly && GetCurrentTableCell() is not null;
	}

	private void ShowTableProperties_Executed(object sender, ExecutedRoutedEventArgs e)
	{
		ShowTablePropertiesDialog("TableProperties");
	}

	/// <summary>
	/// Queues a dispatcher action that selects the tab item named "tabItem" plus tabName, such as
	/// tabItemCellProperties, then shows the dialog. Because the action is queued, it runs after
	/// showing has begun. If the dialog, tab control or item is not found, the tab selection is
	/// left unchanged.
	/// </summary>
	private void ShowTablePropertiesDialog(string tabName)
	{
		Dispatcher.InvokeAsync(() =>
		{
			if (TablePropertiesDialog is TablePropertiesDialog dlg &&
			    dlg.ChildrenOfType<RadTabControl>().FirstOrDefault() is { } tab &&
			    tab.ChildrenOfType<RadTabItem>()
				    .Where(c => c.Name == $"tabItem{tabName}")
				    .FirstOrDefault() is { } tabItem)
			{
				tab.SelectedItem = tabItem;
			}
		});
		ShowTablePropertiesDialog();
	}

	/// <summary>
	/// Walks up the parents from the caret's inline to the first TableCell. It returns null when
	/// the caret is not inside a table.
	/// </summary>
	private TableCell? GetCurrentTableCell()
	{
		DocumentElement? parent = Document.CaretPosition.GetCurrentInline();
		do
		{
			parent = parent!.Parent as DocumentElement;
			if (parent is TableCell cell)
			{
				return cell;
			}
		} while (parent is not null);

		return null;
	}

	#endregion
}
