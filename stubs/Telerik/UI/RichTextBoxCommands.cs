// Stand-in for Telerik's rich text box commands (Telerik.Windows.Documents.RichTextBoxCommands and
// the control's Commands collection): each command runs plainly against the owner's document and
// goes through the owner's CommandExecuting / CommandExecuted hooks. Dialog commands show nothing.
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Base;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Lists;
using UnderlineTypes = Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders.UnderlineTypes;
using BaselineAlignment = Telerik.Windows.Documents.Model.BaselineAlignment;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    public abstract class RichTextBoxCommandBase : ICommand
    {
        protected RichTextBoxCommandBase(RadRichTextBox owner) => Owner = owner;

        public RadRichTextBox Owner { get; }

        protected RadDocument Document => Owner.Document;

        /// <summary>
        /// Handlers are dropped on subscribe, so this stub never raises CanExecuteChanged and bound
        /// buttons never re-query CanExecute. The library's commands raise it when their state can
        /// change.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public virtual bool CanExecute(object parameter) => !Owner.IsReadOnly;

        /// <summary>Runs the command through the owner, whose executing hook may cancel it.</summary>
        public void Execute(object parameter) => Owner.RunCommand(this, parameter, ExecuteOverride);

        public void Execute() => Execute(null);

        protected abstract void ExecuteOverride(object parameter);
    }

    /// <summary>A command that changes nothing in the document (dialogs, spell checking UI).</summary>
    public class NoOpCommand : RichTextBoxCommandBase
    {
        public NoOpCommand(RadRichTextBox owner) : base(owner) { }
        protected override void ExecuteOverride(object parameter) { }
    }

    public class UndoCommand : RichTextBoxCommandBase
    {
        public UndoCommand(RadRichTextBox owner) : base(owner) { }
        public override bool CanExecute(object parameter) => Document.History.CanUndo;
        protected override void ExecuteOverride(object parameter) => Document.History.Undo();
    }

    public class MultipleUndoCommand : UndoCommand
    {
        public MultipleUndoCommand(RadRichTextBox owner) : base(owner) { }
    }

    public class RedoCommand : RichTextBoxCommandBase
    {
        public RedoCommand(RadRichTextBox owner) : base(owner) { }
        public override bool CanExecute(object parameter) => Document.History.CanRedo;
        protected override void ExecuteOverride(object parameter) => Document.History.Redo();
    }

    public class CopyCommand : RichTextBoxCommandBase
    {
        public CopyCommand(RadRichTextBox owner) : base(owner) { }
        public override bool CanExecute(object parameter) => !Document.Selection.IsEmpty;
        protected override void ExecuteOverride(object parameter) => ClipboardEx.SetDocument(new DocumentFragment(Document.Selection));
    }

    public class CutCommand : RichTextBoxCommandBase
    {
        public CutCommand(RadRichTextBox owner) : base(owner) { }
        public override bool CanExecute(object parameter) => base.CanExecute(parameter) && !Document.Selection.IsEmpty;
        protected override void ExecuteOverride(object parameter)
        {
            ClipboardEx.SetDocument(new DocumentFragment(Document.Selection));
            Owner.ActiveDocumentEditor.Delete(false);
        }
    }

    public class PasteCommand : RichTextBoxCommandBase
    {
        public PasteCommand(RadRichTextBox owner) : base(owner) { }
        protected override void ExecuteOverride(object parameter)
        {
            var fragment = parameter as DocumentFragment ?? ClipboardEx.GetDocument(out _);
            if (fragment != null) Owner.ActiveDocumentEditor.InsertFragment(fragment);
        }
    }

    public class SelectAllCommand : RichTextBoxCommandBase
    {
        public SelectAllCommand(RadRichTextBox owner) : base(owner) { }
        public override bool CanExecute(object parameter) => true;
        protected override void ExecuteOverride(object parameter) => Document.Selection.SelectAll();
    }

    public class DeleteCommand : RichTextBoxCommandBase
    {
        public DeleteCommand(RadRichTextBox owner) : base(owner) { }
        /// <summary>The parameter is true for a backspace.</summary>
        protected override void ExecuteOverride(object parameter) => Owner.ActiveDocumentEditor.Delete(parameter is true);
    }

    public class InsertTextCommand : RichTextBoxCommandBase
    {
        public InsertTextCommand(RadRichTextBox owner) : base(owner) { }
        protected override void ExecuteOverride(object parameter) => Owner.ActiveDocumentEditor.Insert(parameter as string ?? string.Empty);
    }

    public class InsertPageBreakCommand : RichTextBoxCommandBase
    {
        public InsertPageBreakCommand(RadRichTextBox owner) : base(owner) { }
        protected override void ExecuteOverride(object parameter) => Owner.ActiveDocumentEditor.InsertInline(new Break(BreakType.PageBreak));
    }

    public enum MoveCaretDirections
    {
        Previous, Next, PreviousWord, NextWord, Up, Down, Home, End, DocumentStart, DocumentEnd, PageUp, PageDown,
    }

    public class MoveCaretCommand : RichTextBoxCommandBase
    {
        public MoveCaretCommand(RadRichTextBox owner) : base(owner) { }
        public override bool CanExecute(object parameter) => true;
        protected override void ExecuteOverride(object parameter)
        {
            var caret = Document.CaretPosition;
            // A parameter that is not a MoveCaretDirections value leaves the caret where it is. Up
            // and Down jump to the first position of the neighbouring paragraph, and PageUp and
            // PageDown jump to the document's ends. The library's control moves by line and by
            // page instead.
            switch (parameter as MoveCaretDirections?)
            {
                case MoveCaretDirections.Previous: caret.MoveToPrevious(); break;
                case MoveCaretDirections.Next: caret.MoveToNext(); break;
                case MoveCaretDirections.PreviousWord: caret.MoveToPreviousWordStart(); break;
                case MoveCaretDirections.NextWord: caret.MoveToNextWordStart(); break;
                case MoveCaretDirections.Up: caret.MoveToFirstPositionInPreviousParagraph(); break;
                case MoveCaretDirections.Down: caret.MoveToFirstPositionInNextParagraph(); break;
                case MoveCaretDirections.Home: caret.MoveToCurrentLineStart(); break;
                case MoveCaretDirections.End: caret.MoveToCurrentLineEnd(); break;
                case MoveCaretDirections.DocumentStart: case MoveCaretDirections.PageUp: caret.MoveToFirstPositionInDocument(); break;
                case MoveCaretDirections.DocumentEnd: case MoveCaretDirections.PageDown: caret.MoveToLastPositionInDocument(); break;
            }
        }
    }

    /// <summary>Flips one span property over the selection (or the caret's span) and reports the new state.</summary>
    public class ToggleSpanPropertyCommand : RichTextBoxCommandBase
    {
        private readonly Func<Span, bool> _get;
        private readonly Action<Span, bool> _set;

        public ToggleSpanPropertyCommand(RadRichTextBox owner, Func<Span, bool> get, Action<Span, bool> set) : base(owner)
        {
            _get = get;
            _set = set;
        }

        public event EventHandler<StylePropertyChangedEventArgs<bool>> ToggleStateChanged;

        protected override void ExecuteOverride(object parameter)
        {
            var spans = Document.Selection.SelectedOrCaretSpans().ToList();
            var old = spans.Count > 0 && spans.All(_get);
            var value = parameter is bool b ? b : !old;
            spans.ForEach(s => _set(s, value));
            ToggleStateChanged?.Invoke(this, new StylePropertyChangedEventArgs<bool>(string.Empty, old, value));
        }
    }

    /// <summary>Puts the caret's paragraphs in a list of the command's kind, or takes them out of it.</summary>
    public class ToggleListCommand : RichTextBoxCommandBase
    {
        private readonly bool _bulleted;

        public ToggleListCommand(RadRichTextBox owner, bool bulleted) : base(owner) => _bulleted = bulleted;

        public event EventHandler<StylePropertyChangedEventArgs<bool>> ToggleStateChanged;

        protected override void ExecuteOverride(object parameter)
        {
            var selection = Document.Selection;
            var old = _bulleted ? selection.IsBulletedList : selection.IsNumberedList;
            var paragraphs = selection.IsEmpty ? new[] { selection.CaretParagraph } : selection.GetSelectedParagraphs().ToArray();
            DocumentList list = old ? null : _bulleted ? new BulletedList(Document) : new NumberedList(Document);
            foreach (var p in paragraphs.Where(p => p != null))
            {
                if (list != null) list.AddParagraph(p);
                else Document.ListManager.GetDocumentListById(p.ListId)?.RemoveParagraph(p);
            }
            ToggleStateChanged?.Invoke(this, new StylePropertyChangedEventArgs<bool>(string.Empty, old, !old));
        }
    }

    public class ToggleBulletsCommand : ToggleListCommand
    {
        public ToggleBulletsCommand(RadRichTextBox owner) : base(owner, true) { }
    }

    public class ToggleNumberedCommand : ToggleListCommand
    {
        public ToggleNumberedCommand(RadRichTextBox owner) : base(owner, false) { }
    }

    public class ChangeFontFamilyCommand : RichTextBoxCommandBase
    {
        public ChangeFontFamilyCommand(RadRichTextBox owner) : base(owner) { }

        public event EventHandler<StylePropertyChangedEventArgs<FontFamily>> FontFamilyChanged;

        protected override void ExecuteOverride(object parameter)
        {
            var family = parameter as FontFamily ?? (parameter is string name ? new FontFamily(name) : null);
            if (family == null) return;
            var old = Document.Selection.FontFamily;
            foreach (var s in Document.Selection.SelectedOrCaretSpans().ToList()) s.FontFamily = family;
            FontFamilyChanged?.Invoke(this, new StylePropertyChangedEventArgs<FontFamily>("FontFamily", old, family));
        }
    }

    public class ChangeFontSizeCommand : RichTextBoxCommandBase
    {
        public ChangeFontSizeCommand(RadRichTextBox owner) : base(owner) { }

        public event EventHandler<StylePropertyChangedEventArgs<double>> FontSizeChanged;

        protected override void ExecuteOverride(object parameter)
        {
            if (parameter == null) return;
            var size = Convert.ToDouble(parameter);
            var old = Document.Selection.FontSize;
            foreach (var s in Document.Selection.SelectedOrCaretSpans().ToList()) s.FontSize = size;
            FontSizeChanged?.Invoke(this, new StylePropertyChangedEventArgs<double>("FontSize", old, size));
        }
    }

    public class ChangeTextAlignmentCommand : RichTextBoxCommandBase
    {
        public ChangeTextAlignmentCommand(RadRichTextBox owner) : base(owner) { }

        public event EventHandler<StylePropertyChangedEventArgs<RadTextAlignment?>> TextAlignmentChanged;

        protected override void ExecuteOverride(object parameter)
        {
            if (parameter is not RadTextAlignment alignment) return;
            var selection = Document.Selection;
            var old = selection.CaretParagraph?.TextAlignment;
            var paragraphs = selection.IsEmpty ? new[] { selection.CaretParagraph } : selection.GetSelectedParagraphs().ToArray();
            foreach (var p in paragraphs.Where(p => p != null)) p.TextAlignment = alignment;
            TextAlignmentChanged?.Invoke(this, new StylePropertyChangedEventArgs<RadTextAlignment?>("TextAlignment", old, alignment));
        }
    }

    /// <summary>Moves the selected paragraphs' left indent by one step (negative to outdent).</summary>
    public class ChangeParagraphLeftIndentCommand : RichTextBoxCommandBase
    {
        private readonly double _step;

        public ChangeParagraphLeftIndentCommand(RadRichTextBox owner, double step) : base(owner) => _step = step;

        protected override void ExecuteOverride(object parameter)
        {
            var selection = Document.Selection;
            var paragraphs = selection.IsEmpty ? new[] { selection.CaretParagraph } : selection.GetSelectedParagraphs().ToArray();
            foreach (var p in paragraphs.Where(p => p != null)) p.LeftIndent = Math.Max(0, p.LeftIndent + _step);
        }
    }

    public class ClearFormattingCommand : RichTextBoxCommandBase
    {
        public ClearFormattingCommand(RadRichTextBox owner) : base(owner) { }
        protected override void ExecuteOverride(object parameter)
        {
            foreach (var s in Document.Selection.SelectedOrCaretSpans().ToList()) s.Properties.Clear();
        }
    }

    public class ToggleFormattingSymbolsCommand : RichTextBoxCommandBase
    {
        public ToggleFormattingSymbolsCommand(RadRichTextBox owner) : base(owner) { }
        public override bool CanExecute(object parameter) => true;
        protected override void ExecuteOverride(object parameter) => Owner.ShowFormattingSymbols = !Owner.ShowFormattingSymbols;
    }

    public class InsertTableCommand : RichTextBoxCommandBase
    {
        public InsertTableCommand(RadRichTextBox owner) : base(owner) { }
        /// <summary>The parameter is the new table.</summary>
        protected override void ExecuteOverride(object parameter)
        {
            if (parameter is Table table) Owner.ActiveDocumentEditor.InsertTable(table);
        }
    }

    public class TableCommand : RichTextBoxCommandBase
    {
        private readonly Action<IDocumentEditor> _action;

        public TableCommand(RadRichTextBox owner, Action<IDocumentEditor> action) : base(owner) => _action = action;

        public override bool CanExecute(object parameter) => base.CanExecute(parameter) && Document.CaretPosition.IsPositionInsideTable;

        protected override void ExecuteOverride(object parameter) => _action(Owner.ActiveDocumentEditor);
    }

    public class ToggleSpellCheckingCommand : RichTextBoxCommandBase
    {
        public ToggleSpellCheckingCommand(RadRichTextBox owner) : base(owner) { }
        public override bool CanExecute(object parameter) => true;
        protected override void ExecuteOverride(object parameter) => Owner.IsSpellCheckingEnabled = !Owner.IsSpellCheckingEnabled;
    }

    public class ShowSpellCheckingDialogCommand : NoOpCommand
    {
        public ShowSpellCheckingDialogCommand(RadRichTextBox owner) : base(owner) { }
    }

    public class OpenContextMenuOnNextSpellingErrorCommand : NoOpCommand
    {
        public OpenContextMenuOnNextSpellingErrorCommand(RadRichTextBox owner) : base(owner) { }
    }

    /// <summary>The control's commands, one instance each.</summary>
    public class RichTextBoxCommands
    {
        public RichTextBoxCommands(RadRichTextBox owner)
        {
            UndoCommand = new UndoCommand(owner);
            RedoCommand = new RedoCommand(owner);
            CutCommand = new CutCommand(owner);
            CopyCommand = new CopyCommand(owner);
            PasteCommand = new PasteCommand(owner);
            SelectAllCommand = new SelectAllCommand(owner);
            DeleteCommand = new DeleteCommand(owner);
            InsertTextCommand = new InsertTextCommand(owner);
            MoveCaretCommand = new MoveCaretCommand(owner);
            ChangeFontFamilyCommand = new ChangeFontFamilyCommand(owner);
            ChangeFontSizeCommand = new ChangeFontSizeCommand(owner);
            ChangeTextAlignmentCommand = new ChangeTextAlignmentCommand(owner);
            ToggleBoldCommand = new(owner, s => s.FontWeight == FontWeights.Bold, (s, v) => s.FontWeight = v ? FontWeights.Bold : FontWeights.Normal);
            ToggleItalicCommand = new(owner, s => s.FontStyle == FontStyles.Italic, (s, v) => s.FontStyle = v ? FontStyles.Italic : FontStyles.Normal);
            ToggleUnderlineCommand = new(owner, s => s.Underline, (s, v) => s.UnderlineDecoration = v ? UnderlineTypes.Line : UnderlineTypes.None);
            ToggleStrikethroughCommand = new(owner, s => s.Strikethrough, (s, v) => s.Strikethrough = v);
            ToggleSubscriptCommand = new(owner, s => s.BaselineAlignment == BaselineAlignment.Subscript, (s, v) => s.BaselineAlignment = v ? BaselineAlignment.Subscript : BaselineAlignment.Baseline);
            ToggleSuperscriptCommand = new(owner, s => s.BaselineAlignment == BaselineAlignment.Superscript, (s, v) => s.BaselineAlignment = v ? BaselineAlignment.Superscript : BaselineAlignment.Baseline);
            ToggleBulletsCommand = new ToggleBulletsCommand(owner);
            ToggleNumberedCommand = new ToggleNumberedCommand(owner);
            ClearFormattingCommand = new ClearFormattingCommand(owner);
            InsertPageBreakCommand = new InsertPageBreakCommand(owner);
            ToggleFormattingSymbolsCommand = new ToggleFormattingSymbolsCommand(owner);
            IncrementParagraphLeftIndentCommand = new(owner, 24);
            DecrementParagraphLeftIndentCommand = new(owner, -24);
            // Tab forward and back only shift the left indent by the same step as the indent
            // commands. The library's tab commands insert a tab character in plain text instead.
            TabForwardCommand = new(owner, 24);
            TabBackwardCommand = new(owner, -24);
            InsertTableCommand = new InsertTableCommand(owner);
            ShowInsertTableDialogCommand = new NoOpCommand(owner);
            ShowTableBordersDialogCommand = new NoOpCommand(owner);
            DeleteTableCommand = new(owner, e => e.DeleteTable());
            DeleteTableRowCommand = new(owner, e => e.DeleteTableRow());
            DeleteTableColumnCommand = new(owner, e => e.DeleteTableColumn());
            InsertTableRowAboveCommand = new(owner, e => e.InsertTableRowAbove());
            InsertTableRowBelowCommand = new(owner, e => e.InsertTableRowBelow());
            InsertTableColumnToTheLeftCommand = new(owner, e => e.InsertTableColumnToTheLeft());
            InsertTableColumnToTheRightCommand = new(owner, e => e.InsertTableColumnToTheRight());
            MergeTableCellsCommand = new(owner, e => e.MergeTableCells());
            UnmergeTableCellsCommand = new(owner, e => e.UnmergeTableCells());
            ToggleSpellCheckingCommand = new ToggleSpellCheckingCommand(owner);
            ShowSpellCheckingDialogCommand = new ShowSpellCheckingDialogCommand(owner);
            OpenContextMenuOnNextSpellingErrorCommand = new OpenContextMenuOnNextSpellingErrorCommand(owner);
        }

        public UndoCommand UndoCommand { get; }
        public RedoCommand RedoCommand { get; }
        public CutCommand CutCommand { get; }
        public CopyCommand CopyCommand { get; }
        public PasteCommand PasteCommand { get; }
        public SelectAllCommand SelectAllCommand { get; }
        public DeleteCommand DeleteCommand { get; }
        public InsertTextCommand InsertTextCommand { get; }
        public MoveCaretCommand MoveCaretCommand { get; }
        public ChangeFontFamilyCommand ChangeFontFamilyCommand { get; }
        public ChangeFontSizeCommand ChangeFontSizeCommand { get; }
        public ChangeTextAlignmentCommand ChangeTextAlignmentCommand { get; }
        public ToggleSpanPropertyCommand ToggleBoldCommand { get; }
        public ToggleSpanPropertyCommand ToggleItalicCommand { get; }
        public ToggleSpanPropertyCommand ToggleUnderlineCommand { get; }
        public ToggleSpanPropertyCommand ToggleStrikethroughCommand { get; }
        public ToggleSpanPropertyCommand ToggleSubscriptCommand { get; }
        public ToggleSpanPropertyCommand ToggleSuperscriptCommand { get; }
        public ToggleBulletsCommand ToggleBulletsCommand { get; }
        public ToggleNumberedCommand ToggleNumberedCommand { get; }
        public ClearFormattingCommand ClearFormattingCommand { get; }
        public InsertPageBreakCommand InsertPageBreakCommand { get; }
        public ToggleFormattingSymbolsCommand ToggleFormattingSymbolsCommand { get; }
        public ChangeParagraphLeftIndentCommand IncrementParagraphLeftIndentCommand { get; }
        public ChangeParagraphLeftIndentCommand DecrementParagraphLeftIndentCommand { get; }
        public ChangeParagraphLeftIndentCommand TabForwardCommand { get; }
        public ChangeParagraphLeftIndentCommand TabBackwardCommand { get; }
        public InsertTableCommand InsertTableCommand { get; }
        public NoOpCommand ShowInsertTableDialogCommand { get; }
        public NoOpCommand ShowTableBordersDialogCommand { get; }
        public TableCommand DeleteTableCommand { get; }
        public TableCommand DeleteTableRowCommand { get; }
        public TableCommand DeleteTableColumnCommand { get; }
        public TableCommand InsertTableRowAboveCommand { get; }
        public TableCommand InsertTableRowBelowCommand { get; }
        public TableCommand InsertTableColumnToTheLeftCommand { get; }
        public TableCommand InsertTableColumnToTheRightCommand { get; }
        public TableCommand MergeTableCellsCommand { get; }
        public TableCommand UnmergeTableCellsCommand { get; }
        public ToggleSpellCheckingCommand ToggleSpellCheckingCommand { get; }
        public ShowSpellCheckingDialogCommand ShowSpellCheckingDialogCommand { get; }
        public OpenContextMenuOnNextSpellingErrorCommand OpenContextMenuOnNextSpellingErrorCommand { get; }
    }
}
