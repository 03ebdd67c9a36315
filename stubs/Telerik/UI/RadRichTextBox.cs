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

namespace Telerik.Windows.Controls
{
    public class RadRichTextBox : Control
    {
        private RadDocument _document;

        public RadRichTextBox()
        {
            Document = new RadDocument();
            Commands = new RichTextBoxCommands(this);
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
                _document = value ?? new RadDocument();
                ActiveDocumentEditor = new RadDocumentEditor(_document);
                DocumentChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public IDocumentEditor ActiveDocumentEditor { get; private set; }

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

        /// <summary>Runs a command the way the control does: the executing hook may cancel it.</summary>
        public void ExecuteCommand(ICommand command, object parameter)
        {
            var executing = new CommandExecutingEventArgs(command, parameter);
            OnCommandExecuting(executing);
            if (executing.Cancel) return;
            command.Execute(executing.CommandParameter);
            OnCommandExecuted(new CommandExecutedEventArgs(command, executing.CommandParameter));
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
