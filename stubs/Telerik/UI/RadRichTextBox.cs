// Stand-in for Telerik's rich text box control (Telerik.Windows.Controls.RadRichTextBox): a plain
// WPF Control that holds its document and editor and raises the document-changed events. There
// is no layout or rendering.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls.RichTextBoxUI.Menus;
using Telerik.Windows.Documents.RichTextBoxCommands;
using Telerik.Windows.Documents.UI.Layers;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Controls
{
    public class RadRichTextBox : Control
    {
        private RadDocument _document;

        public RadRichTextBox()
        {
            ActiveEditorPresenter = new DocumentPresenter(this);
            Document = new RadDocument();
            Commands = new RichTextBoxCommands(this);
            Telerik.Licensing.TrialWatermark.Show(this);
        }

        public RichTextBoxCommands Commands { get; }

        public bool IsSpellCheckingEnabled
        {
            get => Document.IsSpellCheckingEnabled;
            set => Document.IsSpellCheckingEnabled = value;
        }

        public RadDocument Document
        {
            get => _document;
            set
            {
                DocumentChanging?.Invoke(this, EventArgs.Empty);
                if (_document != null)
                {
                    _document.DocumentContentChanged -= Document_DocumentContentChanged;
                    _document.Selection.SelectionChanged -= Selection_SelectionChanged;
                }
                _document = value ?? new RadDocument();
                _document.DocumentContentChanged += Document_DocumentContentChanged;
                _document.Selection.SelectionChanged += Selection_SelectionChanged;
                ActiveDocumentEditor = new RadDocumentEditor(_document);
                DocumentChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Document_DocumentContentChanged(object sender, EventArgs e) => DocumentContentChanged?.Invoke(this, e);

        private void Selection_SelectionChanged(object sender, EventArgs e) => SelectionChanged?.Invoke(this, e);

        /// <summary>Raised when the content of the current document changes.</summary>
        public event EventHandler DocumentContentChanged;

        /// <summary>Raised when the selection of the current document changes.</summary>
        public event EventHandler SelectionChanged;

        public IDocumentEditor ActiveDocumentEditor { get; private set; }

        private RadDocumentEditor Editor => (RadDocumentEditor)ActiveDocumentEditor;

        /// <summary>The view of the document; the stand-in has one that draws nothing.</summary>
        public DocumentPresenter ActiveEditorPresenter { get; }

        public System.Windows.Media.Brush EnforcedPermissionRangeBrush { get; set; }

        public ICaretFactory CaretFactory { get; set; }

        public bool IsSelectionEnabled { get; set; } = true;

        public bool IsSelectionMiniToolBarEnabled { get; set; } = true;

        public StyleDefinition CurrentEditingStyle => Document.Style;

        /// <summary>The application commands the control binds; removing one leaves it to the host.</summary>
        public IList<RoutedUICommand> RegisteredApplicationCommands { get; } = new List<RoutedUICommand>
        {
            ApplicationCommands.Copy, ApplicationCommands.Cut, ApplicationCommands.Paste, ApplicationCommands.Undo,
            ApplicationCommands.Redo, ApplicationCommands.SelectAll, ApplicationCommands.Delete,
            ApplicationCommands.Print, ApplicationCommands.PrintPreview
        };

        public static readonly DependencyProperty ScaleFactorProperty = DependencyProperty.Register(
            nameof(ScaleFactor), typeof(Size), typeof(RadRichTextBox), new PropertyMetadata(new Size(1, 1)));

        public Size ScaleFactor
        {
            get => (Size)GetValue(ScaleFactorProperty);
            set => SetValue(ScaleFactorProperty, value);
        }

        // No layout: the scroll offset is kept, the viewport is the control's size.
        public double VerticalOffset { get; private set; }

        public double ViewportHeight => ActualHeight;

        public double ViewportWidth => ActualWidth;

        public void ScrollToVerticalOffset(double offset) => VerticalOffset = Math.Max(0, offset);

        /// <summary>Nothing is laid out or drawn, so there is nothing to refresh.</summary>
        public void UpdateEditorLayout() { }

        /// <summary>
        /// Both overloads are empty in this stub, so nothing is re-measured; the library's control
        /// updates the editor's layout when they are called.
        /// </summary>
        public void UpdateEditorLayout(bool invalidateMeasure) { }

        /// <summary>Nothing is rendered in the background, so there is nothing to stop.</summary>
        public void Stop_RenderDocument() { }

        public ITablePropertiesDialog TablePropertiesDialog { get; set; }

        public void ShowTablePropertiesDialog()
        {
            TablePropertiesDialog ??= new TablePropertiesDialog();
            TablePropertiesDialog.ShowDialog(this);
        }

        public bool IsReadOnly { get; set; }

        public bool ShowFormattingSymbols
        {
            get => Document.ShowFormattingSymbols;
            set => Document.ShowFormattingSymbols = value;
        }

        public static readonly DependencyProperty LayoutModeProperty = DependencyProperty.Register(
            nameof(LayoutMode), typeof(DocumentLayoutMode), typeof(RadRichTextBox), new PropertyMetadata(DocumentLayoutMode.Paged));

        public DocumentLayoutMode LayoutMode
        {
            get => (DocumentLayoutMode)GetValue(LayoutModeProperty);
            set => SetValue(LayoutModeProperty, value);
        }

        /// <summary>The control's own context menu; it hides the WPF one.</summary>
        public new IContextMenu ContextMenu { get; set; } = new Telerik.Windows.Controls.RichTextBoxUI.Menus.ContextMenu();

        /// <summary>Builds the decoration layers; setting it builds them at once.</summary>
        public UILayersBuilder UILayersBuilder
        {
            get => _uiLayersBuilder;
            set
            {
                _uiLayersBuilder = value;
                _uiLayersBuilder?.BuildUILayers();
            }
        }

        private UILayersBuilder _uiLayersBuilder = new();

        /// <summary>Raised for each key before the control handles it; a handler can mark it handled.</summary>
        public event EventHandler<PreviewEditorKeyEventArgs> PreviewEditorKeyDown;

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            var args = new PreviewEditorKeyEventArgs(e);
            PreviewEditorKeyDown?.Invoke(this, args);
            e.Handled |= args.SuppressDefaultAction;
            base.OnPreviewKeyDown(e);
        }

        /// <summary>Runs one of the control's own commands between the executing and executed hooks.</summary>
        internal void RunCommand(ICommand command, object parameter, Action<object> execute)
        {
            var executing = new CommandExecutingEventArgs(command, parameter);
            OnCommandExecuting(executing);
            if (executing.Cancel) return;
            execute(executing.CommandParameter);
            OnCommandExecuted(new CommandExecutedEventArgs(command, executing.CommandParameter));
        }

        protected virtual void OnCommandExecuting(CommandExecutingEventArgs e) => CommandExecuting?.Invoke(this, e);

        protected virtual void OnCommandExecuted(CommandExecutedEventArgs e) => CommandExecuted?.Invoke(this, e);

        public event EventHandler<CommandExecutingEventArgs> CommandExecuting;
        public event EventHandler<CommandExecutedEventArgs> CommandExecuted;

        public event EventHandler DocumentChanging;
        public event EventHandler DocumentChanged;

        public void Insert(string text) => ActiveDocumentEditor.Insert(text);

        public void InsertFragment(DocumentFragment fragment) => ActiveDocumentEditor.InsertFragment(fragment);

        public void Delete(bool backspace) => ActiveDocumentEditor.Delete(backspace);

        public void InsertInline(Inline inline) => ActiveDocumentEditor.InsertInline(inline);

        public void InsertParagraph() => ActiveDocumentEditor.InsertParagraph();

        public void InsertPageBreak() => ActiveDocumentEditor.InsertInline(new Break(BreakType.PageBreak));

        public void BeginUndoGroup() => ActiveDocumentEditor.BeginUndoGroup();

        /// <summary>Closes the open undo group; false when none was open.</summary>
        public bool EndUndoGroup(string displayText = null) => Editor.EndUndoGroupIfOpen(displayText);

        public void ChangeStyleName(string styleName) => ActiveDocumentEditor.ChangeStyleName(styleName);

        public void InsertAnnotationRange(AnnotationRangeStart start, AnnotationRangeEnd end) => ActiveDocumentEditor.InsertAnnotationRange(start, end);

        public void DeleteAnnotationRange(AnnotationRangeStart start) => ActiveDocumentEditor.DeleteAnnotationRange(start);

        public void SplitAnnotationRange(AnnotationRangeStart start) => Editor.SplitAnnotationRange(start);

        public void SplitAnnotationRange(AnnotationRangeStart start, DocumentPosition position) => Editor.SplitAnnotationRange(start, position);

        public void MergeTableCells() => ActiveDocumentEditor.MergeTableCells();
    }

    public class PreviewEditorKeyEventArgs : EventArgs
    {
        public PreviewEditorKeyEventArgs(KeyEventArgs originalArgs) => OriginalArgs = originalArgs;

        public KeyEventArgs OriginalArgs { get; }
        public Key Key => OriginalArgs.Key;
        /// <summary>Set to keep the control from handling the key.</summary>
        public bool SuppressDefaultAction { get; set; }
    }
}
