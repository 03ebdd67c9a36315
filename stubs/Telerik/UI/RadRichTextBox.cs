// Stand-in for Telerik's rich text box control (Telerik.Windows.Controls.RadRichTextBox): a plain
// WPF Control that holds its document and editor and raises the document-changed events. There
// is no layout or rendering.
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Controls
{
    public class RadRichTextBox : Control
    {
        private RadDocument _document;

        public RadRichTextBox()
        {
            Document = new RadDocument();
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

        public event EventHandler DocumentChanging;
        public event EventHandler DocumentChanged;

        public void Insert(string text) => ActiveDocumentEditor.Insert(text);

        public void InsertFragment(DocumentFragment fragment) => ActiveDocumentEditor.InsertFragment(fragment);

        public void Delete(bool backspace) => ActiveDocumentEditor.Delete(backspace);
    }
}
