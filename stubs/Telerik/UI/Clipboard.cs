// Stand-in for Telerik's clipboard helpers (Telerik.Windows.Documents.Base: ClipboardEx,
// ClipboardHandler, PasteSource): documents go to and come from the WPF clipboard through the
// registered format providers, the richest handler first.
using System.IO;
using System.Text;
using System.Windows;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Base
{
    public class ClipboardHandler
    {
        public IDocumentFormatProvider DocumentFormatProvider { get; set; }
        public string ClipboardDataFormat { get; set; }
        public Func<string, string> ClipboardStringFilter { get; set; }
    }

    /// <summary>Where pasted content came from.</summary>
    public sealed class PasteSource
    {
        private readonly string _name;
        private PasteSource(string name) => _name = name;

        public static readonly PasteSource InternalValue = new("Internal");
        public static readonly PasteSource ExternalValue = new("External");
        public static readonly PasteSource ExtendedValue = new("Extended");

        public override string ToString() => _name;
    }

    public static class ClipboardEx
    {
        /// <summary>
        /// Only RTF and plain-text handlers are registered, so HTML on the clipboard is never
        /// imported; Telerik's default list also holds an HTML handler.
        /// </summary>
        public static List<ClipboardHandler> ClipboardHandlers { get; } = new()
        {
            new ClipboardHandler { DocumentFormatProvider = DocumentFormatProvidersManager.GetProviderByExtension("rtf"), ClipboardDataFormat = DataFormats.Rtf },
            new ClipboardHandler { DocumentFormatProvider = DocumentFormatProvidersManager.GetProviderByExtension("txt"), ClipboardDataFormat = DataFormats.UnicodeText }
        };

        public static bool ContainsDocument() => ClipboardHandlers.Any(h => Clipboard.ContainsData(h.ClipboardDataFormat));

        public static string GetText() => Clipboard.ContainsText() ? Clipboard.GetText() : null;

        public static void SetText(string text) => Clipboard.SetText(text);

        public static void SetText(string text, IDataObject dataObject) => dataObject.SetData(DataFormats.UnicodeText, text);

        public static void SetDocument(DocumentFragment fragment)
        {
            var dataObject = new DataObject();
            SetDocument(fragment, dataObject);
            Clipboard.SetDataObject(dataObject);
        }

        /// <summary>Puts the fragment on the data object in every handler's format that can export.</summary>
        public static void SetDocument(DocumentFragment fragment, IDataObject dataObject)
        {
            var document = fragment.ToDocument();
            foreach (var handler in ClipboardHandlers.Where(h => h.DocumentFormatProvider?.CanExport == true))
            {
                using var stream = new MemoryStream();
                handler.DocumentFormatProvider.Export(document, stream);
                dataObject.SetData(handler.ClipboardDataFormat, Encoding.UTF8.GetString(stream.ToArray()));
            }
        }

        public static void SetDataObject(IDataObject dataObject) => Clipboard.SetDataObject(dataObject);

        public static DocumentFragment GetDocumentFromClipboard(string dataFormat, out PasteSource pasteSource, Func<string, string> clipboardStringFilter = null)
        {
            pasteSource = null;
            var handler = ClipboardHandlers.Find(h => h.ClipboardDataFormat == dataFormat);
            if (handler?.DocumentFormatProvider == null || !handler.DocumentFormatProvider.CanImport || Clipboard.GetData(dataFormat) is not string data)
                return null;
            if (clipboardStringFilter != null) data = clipboardStringFilter(data);
            // Every successful paste is reported as external here; Telerik reports content copied
            // from its own editor as internal.
            pasteSource = PasteSource.ExternalValue;
            return new DocumentFragment(handler.DocumentFormatProvider.Import(new MemoryStream(Encoding.UTF8.GetBytes(data))));
        }

        public static DocumentFragment GetDocument(out PasteSource pasteSource)
        {
            pasteSource = null;
            foreach (var handler in ClipboardHandlers)
            {
                var fragment = GetDocumentFromClipboard(handler.ClipboardDataFormat, out pasteSource, handler.ClipboardStringFilter);
                if (fragment != null) return fragment;
            }
            return null;
        }

        /// <summary>Drops the "Version:/StartHTML:..." header of the Windows HTML clipboard format.</summary>
        public static string StripHtmlClipboardFormatHeaders(string clipboardText)
        {
            if (clipboardText == null) return null;
            int start = clipboardText.IndexOf("<html", StringComparison.OrdinalIgnoreCase);
            if (start < 0) start = clipboardText.IndexOf('<');
            return start > 0 ? clipboardText.Substring(start) : clipboardText;
        }
    }
}
