/*
 * Static facade over the rich text editor's clipboard. By default it forwards each call to
 * Telerik's ClipboardEx; when DisableCopyPaste is on, it routes through the assigned
 * IClipboardManager instead. In that mode, copying keeps the fragment in memory under a new GUID
 * label and puts only that GUID and an RTF export on the data object. Pasting first matches the
 * GUID to hand back the stored fragment, then tries the RTF, HTML and Unicode text handlers in
 * that order, then an image. The static constructor builds the handler list and registers the
 * code-page encodings that the RTF import needs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Telerik.Windows.Documents.Base;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.Model;

namespace Solridex.Editor.TelerikEx.Extension
{
    public static partial class ClipboardManagerEx
    {
        #region Fields

        /// <summary>
        /// Setting this alone is not enough; DisableCopyPaste also requires a ClipboardManager to
        /// be assigned.
        /// </summary>
        private static bool _disableCopyPaste = false;

        /// <summary>
        /// Serializes SetDocument writes, which replace the shared CopiedDocumentFragment.
        /// </summary>
        private static readonly object lockObject = new object();
        /// <summary>
        /// Name of the custom clipboard format whose data is the GUID label of the fragment kept in
        /// memory.
        /// </summary>
        private static readonly string RadDocumentGUID = "RadDocumentGUID";
        /// <summary>
        /// Holds at most one fragment. Each copy replaces it, and a paste whose GUID does not match
        /// clears it.
        /// </summary>
        private static LabeledDocumentFragment? CopiedDocumentFragment;

        #endregion Fields

        #region Set/Get Clipboard and DataObject
        /// <summary>
        /// Filled once by the static constructor; the order RTF, HTML, Unicode text sets paste
        /// priority in GetDocument.
        /// </summary>
        static List<ClipboardHandler> _ClipboardHandlers = new List<ClipboardHandler>();
        #region DisableCopyPaste
        public static bool DisableCopyPaste
        {
            // Without a ClipboardManager every call takes the ClipboardEx path, whatever
            // _disableCopyPaste holds.
            get { return _disableCopyPaste && ClipboardManager is not null; }
            set { _disableCopyPaste = value; }
        }
        #endregion

        public static IClipboardManager ClipboardManager { get; set; }

        /// <summary>
        /// Returns null and ignores assignments while no ClipboardManager is set.
        /// </summary>
        public static IDataObject ClipboardDataObjectInstance
        {
            get
            {
                return ClipboardManager?.GetDataObject();
            }
            set
            {
                ClipboardManager?.SetDataObject(value);
            }
        }
        /// <summary>
        /// Returns the local handler list in the custom mode and Telerik's list otherwise.
        /// </summary>
        public static List<ClipboardHandler> ClipboardHandlers
        {
            get
            {
                if (DisableCopyPaste)
                {
                    return _ClipboardHandlers;
                }
                return (ClipboardEx.ClipboardHandlers);
            }
            private set => _ClipboardHandlers = value;
        }

        #endregion Set/Get Clipboard and DataObject
        #region Clear
        public static void Clear()
        {
            if (DisableCopyPaste)
            {
                ClipboardManager.Clear();
            }
            else
            {
                System.Windows.Clipboard.Clear();
            }
        }

        #endregion

        #region ContainsText
        /// <summary>
        /// True only when GetText returns a non-empty string; the key event args are not used.
        /// </summary>
        public static bool ContainsText(System.Windows.Input.KeyEventArgs pasteKeyEventArgs)
        {
            return !string.IsNullOrEmpty(GetText(pasteKeyEventArgs));
        }

        #endregion ContainsText

        static ClipboardManagerEx()
        {
            FillFormatProviderOrderList();
            // On .NET Core and later, code page 1252, used by the RTF paste path, is only
            // available once CodePagesEncodingProvider is registered.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        #region ContainsDocument(System.Windows.Input.KeyEventArgs pasteKeyEventArgs)
        /// <summary>
        /// Determines whether the clipboard contains document that can be imported.
        /// </summary>
        /// <param name="pasteKeyEventArgs">The paste key event args.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static bool ContainsDocument(System.Windows.Input.KeyEventArgs pasteKeyEventArgs)
        {
            return ContainsDocument();
        }
        #endregion

        #region ContainsDocument()
        /// <summary>
        /// Determines whether the clipboard contains document that can be imported.
        /// </summary>
        public static bool ContainsDocument()
        {
            if (DisableCopyPaste)
            {
                string[] formats = ClipboardDataObjectInstance.GetFormats();

                // The GUID format counts as a document even if the stored fragment no longer
                // matches it; in that case GetDocumentFromClipboard returns null for it.
                if (formats.Contains(RadDocumentGUID))
                {
                    return true;
                }

                foreach (ClipboardHandler format in ClipboardHandlers)
                {
                    if (formats.Contains(format.ClipboardDataFormat))
                        return true;
                }

                // A bitmap also counts, matching the image fallback in GetDocument.
                if (formats.Contains(DataFormats.Bitmap))
                    return true;

                return false;
            }
            else return (ClipboardEx.ContainsDocument());
        }
        #endregion

        #region SetText(System.Windows.Input.KeyEventArgs e, string textData)
        /// <summary>
        /// Puts information from string on the clipboard.
        /// </summary>
        /// <param name="textData">The text data.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void SetText(System.Windows.Input.KeyEventArgs e, string textData)
        {
            SetText(textData);
        }
        #endregion

        #region SetText(string textData)
        /// <summary>
        /// Puts information from string on the clipboard.
        /// </summary>
        /// <param name="textData">The text data.</param>
        public static void SetText(string textData)
        {
            if (DisableCopyPaste)
            {
                ClipboardManager.SetText(textData);
            }
            else
            {
                ClipboardEx.SetText(textData);
            }
        }
        #endregion    

        #region SetText(System.Windows.Input.KeyEventArgs e, string textData, System.Windows.DataObject dataObject)
        /// <summary>
        /// Puts information from string on the clipboard.
        /// </summary>
        /// <param name="textData">The text data.</param>
        /// <param name="dataObject">The data object.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void SetText(System.Windows.Input.KeyEventArgs e, string textData, DataObject dataObject)
        {
            SetText(textData, dataObject);
        }
        #endregion

        #region SetText(string textData, System.Windows.DataObject dataObject)
        /// <summary>
        /// Puts information from string on the clipboard.
        /// </summary>
        /// <param name="textData">The text data.</param>
        /// <param name="dataObject">The data object.</param>
        public static void SetText(string textData, DataObject dataObject)
        {
            // In the custom mode the text goes only into the given data object, under both Text
            // and UnicodeText. The clipboard itself is untouched until the caller passes the
            // object to SetDataObject.
            if (DisableCopyPaste)
            {
                dataObject.SetData(DataFormats.Text, textData);
                dataObject.SetData(DataFormats.UnicodeText, textData);
            }
            else
            {
                ClipboardEx.SetText(textData, dataObject);
            }
        }
        #endregion

        #region SetDocument(DocumentFragment documentFragment)
        /// <summary>
        /// Sets the specified document fragment to clipboard.
        /// </summary>
        /// <param name="documentFragment">The document fragment.</param>
        public static void SetDocument(DocumentFragment documentFragment)
        {
            if (DisableCopyPaste)
            {
                // A fresh DataObject is filled with the GUID and RTF, then handed to
                // ClipboardManager.SetDataObject through the property setter.
                DataObject dataObject = new DataObject();
                SetDocument(documentFragment, dataObject);
                ClipboardDataObjectInstance = dataObject;
            }
            else
            {
                ClipboardEx.SetDocument(documentFragment);
            }
        }
        public static void SetDocument(DocumentFragment documentFragment, IDataObject dataObject)
        {
            if (DisableCopyPaste)
            {
                lock (lockObject)
                {
                    // Each write swallows its own exceptions, so a failed RTF export still leaves
                    // the GUID, and vice versa. The data object may end up with both, one or
                    // neither format.
                    try
                    {
                        SetDocumentFragmentData(documentFragment, dataObject);
                    }
                    catch { }
                    try
                    {
                        SetRtfData(documentFragment, dataObject);
                    }
                    catch { }
                }
            }
            else
            {
                ClipboardEx.SetDocument(documentFragment, dataObject);
            }
        }
        #endregion
        /// <summary>
        /// Each copy gets a new GUID. The fragment reference is kept in memory, and only the GUID
        /// string goes into the data object.
        /// </summary>
        private static void SetDocumentFragmentData(DocumentFragment documentFragment, IDataObject dataObject)
        {
            string guid = Guid.NewGuid().ToString();
            CopiedDocumentFragment = new LabeledDocumentFragment(guid, documentFragment);

            dataObject.SetData(RadDocumentGUID, guid);
        }

        /// <summary>
        /// Builds a temporary RadDocument in FlowNoWrap layout, inserts the fragment with an
        /// editor, exports RTF into memory and reads it back as a string. If no RTF provider is
        /// registered or it cannot export, no RTF entry is added.
        /// </summary>
        private static void SetRtfData(DocumentFragment documentFragment, IDataObject dataObject)
        {
            string? rtfData = null;
            IDocumentFormatProvider format = DocumentFormatProvidersManager.GetProviderByExtension("rtf");
            if (format is not null && format.CanExport)
            {
                RadDocument exportDocument = new RadDocument();
                exportDocument.LayoutMode = DocumentLayoutMode.FlowNoWrap;
                exportDocument.MeasureAndArrangeInDefaultSize();

                RadDocumentEditor exportEditor = new RadDocumentEditor(exportDocument);
                exportEditor.InsertFragment(documentFragment);

                using (MemoryStream stream = new MemoryStream())
                {
                    format.Export(exportDocument, stream);

                    stream.Seek(0, SeekOrigin.Begin);

                    var reader = new StreamReader(stream);
                    rtfData = reader.ReadToEnd();
                }
            }

            if (rtfData is not null)
            {
                dataObject.SetData(DataFormats.Rtf, rtfData);
            }
        }

        public static void SetDataObject(IDataObject dataObject)
        {
            if (DisableCopyPaste)
            {
                ClipboardDataObjectInstance = dataObject;
            }
            else
            {
                ClipboardEx.SetDataObject(dataObject);
            }
        }

        /// <summary>
        /// Provider lookups may return null. A handler with no provider is still listed but is
        /// skipped at import time.
        /// </summary>
        private static void FillFormatProviderOrderList()
        {
            var rtfClipboardHandler = new ClipboardHandler();
            rtfClipboardHandler.DocumentFormatProvider = DocumentFormatProvidersManager.GetProviderByExtension("rtf");
            rtfClipboardHandler.ClipboardDataFormat = DataFormats.Rtf;
            _ClipboardHandlers.Add(rtfClipboardHandler);

            var htmlClipboardHandler = new ClipboardHandler();
            htmlClipboardHandler.DocumentFormatProvider = DocumentFormatProvidersManager.GetProviderByExtension("html");
            htmlClipboardHandler.ClipboardDataFormat = DataFormats.Html;
            htmlClipboardHandler.ClipboardStringFilter = StripHtmlClipboardFormatHeaders;
            _ClipboardHandlers.Add(htmlClipboardHandler);

            var textClipboardHandler = new ClipboardHandler();
            textClipboardHandler.DocumentFormatProvider = DocumentFormatProvidersManager.GetProviderByExtension("txt");
            textClipboardHandler.ClipboardDataFormat = DataFormats.UnicodeText;
            _ClipboardHandlers.Add(textClipboardHandler);
        }

        #region GetText(System.Windows.Input.KeyEventArgs e)
        /// <returns>The clipboard text.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string? GetText(System.Windows.Input.KeyEventArgs e)
        {
            return GetText();
        }
        #endregion

        #region GetText()
        /// <returns>The clipboard text.</returns>
        public static string? GetText()
        {
            if (DisableCopyPaste)
            {
                // UnicodeText is preferred; Text is used only when UnicodeText is missing or not a
                // string.
                return (ClipboardDataObjectInstance.GetData(DataFormats.UnicodeText) as string ??
                    ClipboardDataObjectInstance.GetData(DataFormats.Text) as string);
            }
            else
            {
                return ClipboardEx.GetText();
            }
        }

        #endregion

        #region GetDocumentFromClipboard(string dataFormat, out PasteSource? pasteSource, Func<string, string>? clipboardStringFilter = null)
        /// <summary>
        /// formatExtension is ignored; only dataFormat and the filter are passed on.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static DocumentFragment? GetDocumentFromClipboard(string dataFormat, string formatExtension, Func<string, string>? clipboardStringFilter = null)
        {
            return GetDocumentFromClipboard(dataFormat, clipboardStringFilter);
        }

        public static DocumentFragment? GetDocumentFromClipboard(string dataFormat, Func<string, string>? clipboardStringFilter = null)
        {
            return GetDocumentFromClipboard(dataFormat, out PasteSource? _, clipboardStringFilter);
        }

        public static DocumentFragment? GetDocumentFromClipboard(string dataFormat, out PasteSource? pasteSource, Func<string, string>? clipboardStringFilter = null)
        {
            if (DisableCopyPaste)
            {
                // pasteSource stays null unless a branch below sets it.
                pasteSource = null;
                string? docString = null;
                // Only string data is used; a missing entry or any other data type returns null.
                if (ClipboardDataObjectInstance.GetData(dataFormat) is string data)
                {
                    docString = data;
                }
                if (docString is null)
                    return null;

                if (clipboardStringFilter is not null)
                {
                    // The filter runs before every use of the string, including the GUID
                    // comparison.
                    docString = clipboardStringFilter(docString);
                }

                if (dataFormat == RadDocumentGUID)
                {
                    // GUID path: a matching label returns the stored fragment as InternalValue. A
                    // different label marks ExternalValue, drops the stored fragment and falls
                    // through to return null. With nothing stored, the result is null and
                    // pasteSource stays null.
                    if (CopiedDocumentFragment is not null)
                    {
                        if (CopiedDocumentFragment.Label == docString)
                        {
                            pasteSource = PasteSource.InternalValue;
                            return CopiedDocumentFragment.Fragment;
                        }
                        else
                        {
                            pasteSource = PasteSource.ExternalValue;
                            CopiedDocumentFragment = null;
                        }
                    }
                }
                else
                {
                    RadDocument? document = null;
                    // A format with no matching handler, or a handler whose provider is null or
                    // cannot import, leaves document null.
                    ClipboardHandler? handler = ClipboardHandlers.Find(i => i.ClipboardDataFormat == dataFormat);
                    if (handler is not null && handler.DocumentFormatProvider is not null && handler.DocumentFormatProvider.CanImport)
                    {
                        // Writes the string through a StreamWriter with its default encoding and
                        // imports the stream. Any import exception is swallowed and leaves
                        // document null.
                        var textFromat = () =>
                        {
                            using (MemoryStream stream = new MemoryStream())
                            {
                                var streamWriter = new StreamWriter(stream);
                                streamWriter.Write(docString);
                                streamWriter.Flush();

                                stream.Seek(0, SeekOrigin.Begin);

                                try
                                {
                                    document = handler.DocumentFormatProvider.Import(stream);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        };

                        // This literal equals DataFormats.Rtf. The RTF string is encoded as code
                        // page 1252 bytes before import, and the stream path is used only if
                        // getting that encoding throws ArgumentException or NotSupportedException.
                        // Other exceptions from this Import call are not caught here.
                        if (handler.ClipboardDataFormat == "Rich Text Format")
                        {
                            /* Remarks: System.IO.StreamReader uses the BOM provided by Clipboard inside the stream
                             * (when there is no BOM it uses the UTF-8 default encoding). Its behavior is different in memory
                             * with ASCII strings containing accented chars. We are going to neutralize the aforementioned
                             * default capture by predefining the RTF one. (RTF = code page 1252) */
                            try
                            {
                                Encoding rtfEncoding = Encoding.GetEncoding(1252); //Western European
                                document = handler.DocumentFormatProvider.Import(rtfEncoding.GetBytes(docString));
                            }
                            catch (ArgumentException) { textFromat(); }
                            catch (NotSupportedException) { textFromat(); }
                        }
                        else
                        {
                            textFromat();
                        }
                    }

                    if (document is not null)
                    {
                        bool isLastParagraphClosed = true;

                        bool isDocumentCreatedFromText = IsDocumentCreatedFromTextDataFormat(handler);
                        if (!isDocumentCreatedFromText)
                        {
                            // Only non-text imports are marked ExtendedValue; documents from text
                            // formats keep pasteSource null.
                            pasteSource = PasteSource.ExtendedValue;
                        }

                        Paragraph? lastP = document.Sections.Last.Blocks.Last as Paragraph;
                        // The last paragraph is reported as not closed when it is tagged
                        // "unclosed" or the document came from a text format. The tag is cleared
                        // so it does not stay in the pasted content.
                        if (lastP is not null
                            && (lastP.Tag == "unclosed" // only html paste can set tag to unclosed
                            || isDocumentCreatedFromText))
                        {
                            isLastParagraphClosed = false;
                            lastP.Tag = null;
                        }

                        DocumentFragment fragment = new DocumentFragment(document);
                        // IsLastParagraphClosed is written through reflection. The null-forgiving
                        // operator means that, if no such property were found, the call would
                        // throw NullReferenceException.
                        fragment
                            .GetType()
                            .GetProperty(nameof(fragment.IsLastParagraphClosed))!
                            .SetValue(fragment, isLastParagraphClosed);

                        return fragment;
                    }
                }

                return null;
            }
            else
            {
                return ClipboardEx.GetDocumentFromClipboard(dataFormat, out pasteSource, clipboardStringFilter);
            }
        }
        #endregion

        /// <summary>
        /// A handler counts as text-based only for these four formats; a null handler counts as not
        /// text.
        /// </summary>
        private static bool IsDocumentCreatedFromTextDataFormat(ClipboardHandler? handler)
        {
            if (handler is null)
                return false;

            return handler.ClipboardDataFormat == DataFormats.UnicodeText
                || handler.ClipboardDataFormat == DataFormats.Text
                || handler.ClipboardDataFormat == DataFormats.OemText
                || handler.ClipboardDataFormat == DataFormats.Locale;
        }

        #region GetDocument()
        /// <returns>The document from clipboard or null.</returns>
        public static DocumentFragment? GetDocument()
        {
            return GetDocument(out PasteSource? _);
        }
        #endregion

        #region GetDocument(out PasteSource? pasteSource)
        /// <returns>The document from clipboard or null.</returns>
        public static DocumentFragment? GetDocument(out PasteSource? pasteSource)
        {
            // Order of attempts: the in-memory GUID fragment, then each handler in list order,
            // then an image. When the image fallback is reached, pasteSource holds null from the
            // last failed handler call.
            if (DisableCopyPaste)
            {
                DocumentFragment? documentFragment = null;

                documentFragment = GetDocumentFromClipboard(RadDocumentGUID, out pasteSource);

                if (documentFragment is null)
                {
                    foreach (ClipboardHandler handler in ClipboardHandlers)
                    {
                        documentFragment = GetDocumentFromClipboard(handler.ClipboardDataFormat, out pasteSource, handler.ClipboardStringFilter);
                        if (documentFragment is not null)
                            break;
                    }
                }
                if (documentFragment is null)
                {
                    documentFragment = GetImageFromClipboard();
                }

                return documentFragment;
            }
            else
            {
                return ClipboardEx.GetDocument(out pasteSource);
            }
        }
        #endregion

        /// <summary>
        /// Forwarded to Telerik, which the HTML handler uses to strip the clipboard HTML headers
        /// before import.
        /// </summary>
        public static string StripHtmlClipboardFormatHeaders(string clipboardText)
        {
            return ClipboardEx.StripHtmlClipboardFormatHeaders(clipboardText);
        }

        /// <summary>
        /// Pairs the GUID label written to the clipboard with the fragment it stands for, so a
        /// paste can tell its own copy from foreign data.
        /// </summary>
        private class LabeledDocumentFragment
        {
            public string Label { get; private set; }
            public DocumentFragment Fragment { get; private set; }

            public LabeledDocumentFragment(string label, DocumentFragment fragment)
            {
                Label = label;
                Fragment = fragment;
            }
        }
    }
}
