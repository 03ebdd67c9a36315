/*
 * Wires the editor's routed commands, keyboard gestures and control events to their handlers and
 * to the rich text box's own command objects, and replaces default mouse-wheel scrolling with a
 * fixed step. UpdateBindings fills a lookup from application and editor commands to the control's
 * commands and registers one shared pair of execute and can-execute handlers for a list of them.
 * It gives the remaining commands dedicated handlers or inline lambdas, then subscribes to the
 * control commands' formatting-state events. It also removes several file and print commands from
 * the control's registered application commands. Zoom stays in step through a two-way binding of
 * the scale factor to ZoomLevel, and the wheel handler attached last scrolls in 60-unit steps
 * unless Control is held.
 */
using Solridex.Editor.Common;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Telerik.Windows.Controls;
using WindowsBinding = System.Windows.Data.Binding;

namespace Solridex.Editor.TelerikEx
{
  // ReSharper disable once InheritdocConsiderUsage
  /// <inheritdoc cref="IEditor" />
  public partial class TelerikEditor : RadRichTextBox, IEditor, ITelerikEditor, IServiceProvider
  {
    /// <summary>
    /// Every call adds bindings, gestures and event subscriptions on top of any already present, so
    /// a second call would register each handler twice.
    /// </summary>
    private void UpdateBindings()
    {
      // Pairs each application or editor command with the matching command object from the
      // control's Commands collection; a new dictionary replaces the field on every call. Some
      // keys here, such as SetFontSize, InsertPageBreak, BulletedList and NumberedList, are left
      // out of the shared-handler list below and get dedicated bindings instead.
      _mappedRichTextBoxCommands = new Dictionary<ICommand, ICommand>
      {
        { ApplicationCommands.Undo, Commands.UndoCommand },
        { ApplicationCommands.Redo, Commands.RedoCommand },
        { ApplicationCommands.Cut, Commands.CutCommand },
        { ApplicationCommands.Copy, Commands.CopyCommand },
        { ApplicationCommands.Paste, Commands.PasteCommand },
        { ApplicationCommands.SelectAll, Commands.SelectAllCommand },
        { EditorCommands.SetFontFamily, Commands.ChangeFontFamilyCommand },
        { EditorCommands.SetFontSize, Commands.ChangeFontSizeCommand },
        { EditorCommands.Bold, Commands.ToggleBoldCommand },
        { EditorCommands.Italic, Commands.ToggleItalicCommand },
        { EditorCommands.Underline, Commands.ToggleUnderlineCommand },
        { EditorCommands.Strike, Commands.ToggleStrikethroughCommand },
        { EditorCommands.Subscript, Commands.ToggleSubscriptCommand },
        { EditorCommands.Superscript, Commands.ToggleSuperscriptCommand },
        { EditorCommands.RemoveFormat, Commands.ClearFormattingCommand },
        { EditorCommands.InsertPageBreak, Commands.InsertPageBreakCommand },
        { EditorCommands.ShowGlyphs, Commands.ToggleFormattingSymbolsCommand },
        { EditorCommands.BulletedList, Commands.ToggleBulletsCommand },
        { EditorCommands.NumberedList, Commands.ToggleNumberedCommand },
        { EditorCommands.InsertTable, Commands.ShowInsertTableDialogCommand },
        { EditorCommands.DeleteTable, Commands.DeleteTableCommand },
        { EditorCommands.DeleteRow, Commands.DeleteTableRowCommand },
        { EditorCommands.InsertRowBefore, Commands.InsertTableRowAboveCommand },
        { EditorCommands.InsertRowAfter, Commands.InsertTableRowBelowCommand },
        { EditorCommands.DeleteColumn, Commands.DeleteTableColumnCommand },
        { EditorCommands.InsertColumnBefore, Commands.InsertTableColumnToTheLeftCommand },
        { EditorCommands.InsertColumnAfter, Commands.InsertTableColumnToTheRightCommand },
        { EditorCommands.MergeCell, Commands.MergeTableCellsCommand },
        { EditorCommands.SplitCellHorizontally, Commands.UnmergeTableCellsCommand },
        { EditorCommands.ShowTableBorderProperties, Commands.ShowTableBordersDialogCommand }
      };

      // Commands in this array all share RichTextBoxCommandBinding_Executed and
      // RichTextBoxCommandBinding_CanExecute. Indent and Outdent appear here although they have no
      // entry in the dictionary above, and they are bound again with their own handlers further
      // down.
      var mappedCommands = new RoutedUICommand[]
      {
        ApplicationCommands.Undo,
        ApplicationCommands.Redo,
        ApplicationCommands.Cut,
        ApplicationCommands.Copy,
        ApplicationCommands.Paste,
        ApplicationCommands.SelectAll,
        EditorCommands.SetFontFamily,
        EditorCommands.Bold,
        EditorCommands.Italic,
        EditorCommands.Underline,
        EditorCommands.Strike,
        EditorCommands.Subscript,
        EditorCommands.Superscript,
        EditorCommands.ShowGlyphs,
        EditorCommands.RemoveFormat,
        EditorCommands.Outdent,
        EditorCommands.Indent,
        EditorCommands.InsertTable,
        EditorCommands.DeleteTable,
        EditorCommands.DeleteRow,
        EditorCommands.InsertRowBefore,
        EditorCommands.InsertRowAfter,
        EditorCommands.DeleteColumn,
        EditorCommands.InsertColumnBefore,
        EditorCommands.InsertColumnAfter,
        EditorCommands.MergeCell,
        EditorCommands.SplitCellHorizontally,
        EditorCommands.ShowTableBorderProperties
      };
      foreach (RoutedUICommand command in mappedCommands)
      {
        CommandBindings.Add(new CommandBinding(command, RichTextBoxCommandBinding_Executed, RichTextBoxCommandBinding_CanExecute));
      }

      // SetFontSize keeps the shared can-execute check but has its own execute handler, while the
      // alignment commands below share one pair of handlers among all four.
      CommandBindings.Add(new CommandBinding(EditorCommands.SetFontSize, SetFontSize_Executed, RichTextBoxCommandBinding_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.AlignLeft, AlignText_Executed, AlignText_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.AlignCenter, AlignText_Executed, AlignText_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.AlignRight, AlignText_Executed, AlignText_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.AlignJustify, AlignText_Executed, AlignText_CanExecute));
      // ToggleCase uses the NotReadOnly check, which is also used by the word-deletion bindings
      // below.
      CommandBindings.Add(new CommandBinding(EditorCommands.ToggleCase, ToggleCase_Executed, NotReadOnly_CanExecute));
      // Bindings created without a can-execute handler, like SetZoomLevel and ToggleScayt here and
      // most of the lambdas below, are treated by WPF as always executable whenever an execute
      // handler is present.
      CommandBindings.Add(new CommandBinding(EditorCommands.SetZoomLevel, SetZoomLevel_Executed));
      CommandBindings.Add(new CommandBinding(EditorCommands.ToggleScayt, ToggleScayt_Executed));
      CommandBindings.Add(new CommandBinding(EditorCommands.SectionProperties, SectionProperties_Executed, SectionProperties_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.RemoveSection, RemoveSection_Executed, RemoveSection_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.RemoveSectionContents, RemoveSectionContents_Executed, RemoveSectionContents_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.AddSection, AddSection_Executed, AddSection_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.AddSubsection, AddSubsection_Executed, AddSubsection_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.MoveSectionUp, MoveSectionUp_Executed, MoveSectionUp_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.MoveSectionContentUp, MoveSectionContentUp_Executed, MoveSectionContentUp_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.MoveSectionDown, MoveSectionDown_Executed, MoveSectionDown_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.MoveSectionContentDown, MoveSectionContentDown_Executed, MoveSectionContentDown_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.PromoteSection, PromoteSection_Executed, PromoteSection_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.DemoteSection, DemoteSection_Executed, DemoteSection_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.InsertPageBreak, InsertPageBreak_Executed, InsertPageBreak_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.InsertHorizontalRule, InsertHorizontalRule_Executed, InsertHorizontalRule_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.Indent, Indent_Executed, Indent_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.Outdent, Outdent_Executed, Outdent_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.DeleteCell, DeleteCell_Executed, DeleteCell_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.MergeCellRight, MergeCellRight_Executed, MergeCellRight_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.MergeCellDown, MergeCellDown_Executed, MergeCellDown_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.SplitCellVertically, SplitCellVertically_Executed, SplitCellVertically_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.InsertCellBefore, InsertCellBefore_Executed, InsertCellBefore_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.InsertCellAfter, InsertCellAfter_Executed, InsertCellAfter_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.ShowCellProperties, ShowCellProperties_Executed, ShowCellProperties_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.ShowTableProperties, ShowTableProperties_Executed, ShowTableProperties_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.NumberedList, NumberedList_Executed, NumberedList_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.BulletedList, BulletedList_Executed, BulletedList_CanExecute));

      // Caret movement and selection commands are forwarded straight to editor methods; the sender
      // and event arguments are ignored.
      CommandBindings.Add(new CommandBinding(EditorCommands.GoToStart, (s, e) => MoveToStart()));
      CommandBindings.Add(new CommandBinding(EditorCommands.GoToEnd, (s, e) => MoveToEnd()));
      CommandBindings.Add(new CommandBinding(EditorCommands.MoveToPreviousWord, (s, e) => MoveToPreviousWord()));
      CommandBindings.Add(new CommandBinding(EditorCommands.MoveToNextWord, (s, e) => MoveToNextWord()));
      CommandBindings.Add(new CommandBinding(EditorCommands.ExtendSelectionToPreviousWord, (s, e) => ExtendSelectionToPreviousWord()));
      CommandBindings.Add(new CommandBinding(EditorCommands.ExtendSelectionToNextWord, (s, e) => ExtendSelectionToNextWord()));
      // RemoveContentAfterCursor carries no wrapper around its lambda, while the two word-deletion
      // lambdas that follow are passed through GetSafeHandler before binding.
      CommandBindings.Add(new CommandBinding(EditorCommands.RemoveContentAfterCursor, (s, e) => RemoveContentAfterCursor(), NotReadOnly_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.DeletePreviousWord, GetSafeHandler((s, e) => DeletePreviousWord()), NotReadOnly_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.DeleteNextWord, GetSafeHandler((s, e) => DeleteNextWord()), NotReadOnly_CanExecute));
      CommandBindings.Add(new CommandBinding(EditorCommands.TabForward, (s, e) => TabForward()));
      CommandBindings.Add(new CommandBinding(EditorCommands.TabBackward, (s, e) => TabBackward()));
      CommandBindings.Add(new CommandBinding(EditorCommands.EditWithWord, (s, e) => EditWithWord(), EditWithWord_CanExecute));

      // KeyGesture compares the exact modifier set, so Ctrl+Delete triggers DeleteNextWord here
      // and Ctrl+Shift+Delete triggers only RemoveContentAfterCursor further down.
      InputBindings.Add(new InputBinding(EditorCommands.DeleteNextWord, new KeyGesture(Key.Delete, ModifierKeys.Control)));
      InputBindings.Add(new InputBinding(EditorCommands.DeletePreviousWord, new KeyGesture(Key.Back, ModifierKeys.Control)));
      // Plain Tab and Shift+Tab are routed to the editor's own tab methods rather than being left
      // to default keyboard handling.
      InputBindings.Add(new InputBinding(EditorCommands.TabForward, new KeyGesture(Key.Tab, ModifierKeys.None)));
      InputBindings.Add(new InputBinding(EditorCommands.TabBackward, new KeyGesture(Key.Tab, ModifierKeys.Shift)));
      InputBindings.Add(new InputBinding(EditorCommands.RemoveContentAfterCursor, new KeyGesture(Key.Delete, ModifierKeys.Control | ModifierKeys.Shift)));

      // These subscriptions let the editor react when the control's font, toggle and alignment
      // commands report a state change, for example when the caret moves into bold text. The
      // handler bodies determine what is raised or updated.
      Commands.ChangeFontFamilyCommand.FontFamilyChanged += ChangeFontFamilyCommand_FontFamilyChanged;
      Commands.ChangeFontSizeCommand.FontSizeChanged += ChangeFontSizeCommand_FontSizeChanged;
      Commands.ToggleBoldCommand.ToggleStateChanged += ToggleBoldCommand_ToggleStateChanged;
      Commands.ToggleItalicCommand.ToggleStateChanged += ToggleItalicCommand_ToggleStateChanged;
      Commands.ToggleBulletsCommand.ToggleStateChanged += ToggleBulletsCommand_ToggleStateChanged;
      Commands.ToggleNumberedCommand.ToggleStateChanged += ToggleNumberedCommand_ToggleStateChanged;
      Commands.ToggleStrikethroughCommand.ToggleStateChanged += ToggleStrikethroughCommand_ToggleStateChanged;
      Commands.ToggleSubscriptCommand.ToggleStateChanged += ToggleSubscriptCommand_ToggleStateChanged;
      Commands.ChangeTextAlignmentCommand.TextAlignmentChanged += ChangeTextAlignmentCommand_TextAlignmentChanged;
      Commands.ToggleSuperscriptCommand.ToggleStateChanged += ToggleSuperscriptCommand_ToggleStateChanged;
      Commands.ToggleUnderlineCommand.ToggleStateChanged += ToggleUnderlineCommand_ToggleStateChanged;

      // Save, Open, New, Print and PrintPreview are taken out of the control's
      // RegisteredApplicationCommands collection.
      var unusedApplicationCommands = new RoutedUICommand[]
      {
        ApplicationCommands.Save,
        ApplicationCommands.Open,
        ApplicationCommands.New,
        ApplicationCommands.Print,
        ApplicationCommands.PrintPreview
      };
      foreach (RoutedUICommand command in unusedApplicationCommands)
      {
        RegisteredApplicationCommands.Remove(command);
      }

      // Binds ScaleFactor to this control's own ZoomLevel through DoubleToSizeConverter. TwoWay
      // mode means a zoom change from either property updates the other, so the zoom command and
      // the control's scale stay consistent.
      SetBinding(ScaleFactorProperty, new WindowsBinding
      {
        RelativeSource = new RelativeSource(RelativeSourceMode.Self),
        Path = new PropertyPath("ZoomLevel"),
        Mode = BindingMode.TwoWay,
        Converter = new DoubleToSizeConverter()
      });

      // Document, size and wheel events are hooked last, after the commands and the zoom binding
      // are in place.
      DocumentContentChanged += TelerikEditor_DocumentContentChanged;
      DocumentChanged += TelerikEditor_DocumentChanged;
      SizeChanged += TelerikEditor_SizeChanged;
      MouseWheel += TelerikEditor_MouseWheel;
    }

    /// <summary>
    /// Replaces wheel scrolling with a fixed offset change per event, independent of how far the
    /// wheel turned.
    /// </summary>
    private void TelerikEditor_MouseWheel(object sender, MouseWheelEventArgs e)
    {
      // With Control held the event is left unhandled, so other handlers for Ctrl+wheel still
      // receive it.
      if ((KeyboardModifiers.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
      {
        return;
      }

      // Step in device-independent units. A Delta of -240 (two notches in one event) still moves
      // only 60, the same as -120.
      int scrollStep = 60;
      // A negative Delta means the wheel turned toward the user, so the vertical offset grows and
      // the content scrolls down.
      if (e.Delta < 0)
      {
        RadRichTextBox.ScrollToVerticalOffset(RadRichTextBox.VerticalOffset + scrollStep);
        // Marking the event handled stops the default wheel scrolling from also moving the view.
        e.Handled = true;
        return;
      }

      // A Delta of exactly zero matches neither branch, so the event is left unhandled and the
      // offset is unchanged.
      if (e.Delta > 0)
      {
        RadRichTextBox.ScrollToVerticalOffset(RadRichTextBox.VerticalOffset - scrollStep);
        e.Handled = true;
      }
    }
  }

}
