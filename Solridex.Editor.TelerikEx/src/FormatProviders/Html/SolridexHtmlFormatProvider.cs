/*
 * Reads and writes RadDocument as HTML for the editor. Export merges adjacent spans with the same
 * style, then has RadDocumentToHtmlConverter write an XML fragment straight to the stream. Import
 * parses the stream with HtmlAgilityPack, wraps either the whole document or one content div in a
 * VisitableHtmlNode, and lets HtmlToRadDocumentConverter build the result. Both directions use the
 * Encoding property, which defaults to UTF-8.
 */
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.Model;
using TelerikFormatProviders = Telerik.Windows.Documents.FormatProviders;

namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    public class SolridexHtmlFormatProvider : DocumentFormatProviderBase
    {
        /// <summary>
        /// When set, Import converts only the transcription-content div, if one exists, instead of
        /// the whole page.
        /// </summary>
        private bool _pasteContentOnly;

        public SolridexHtmlFormatProvider(Encoding encoding)
        {
            this.Encoding = encoding;
        }

        public SolridexHtmlFormatProvider()
            : this(Encoding.UTF8)
        {
        }

        public SolridexHtmlFormatProvider(bool pasteContentOnly)
            : this(Encoding.UTF8)
        {
            _pasteContentOnly = pasteContentOnly;
        }

        public Encoding Encoding { get; set; }

        public override bool CanExport
        {
            get { return true; }
        }

        public override bool CanImport
        {
            get { return true; }
        }

        public override string Name
        {
            get { return "SolridexHtmlFormatProvider"; }
        }

        public override IEnumerable<string> SupportedExtensions
        {
            get { return new string[] { ".html", ".htm" }; }
        }

        public override string FilesDescription
        {
            get { return "Solridex HTML Transcriptions and Templates"; }
        }

        public override void Export(RadDocument document, Stream output)
        {
            if (output == null)
            {
                throw new ArgumentNullException("output");
            }

            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            // This changes the caller's document in place before any output is written.
            document.MergeSpansWithSameStyles();
            // Fragment conformance with no declaration writes bare markup, and it lets more than
            // one top-level element appear. CloseOutput false leaves the caller's stream open
            // after the writer is disposed.
            XmlWriterSettings settings = new XmlWriterSettings()
            {
                CheckCharacters = false,
                CloseOutput = false,
                ConformanceLevel = ConformanceLevel.Fragment,
                Encoding = this.Encoding,
                OmitXmlDeclaration = true,
                Indent = false,
                NamespaceHandling = NamespaceHandling.OmitDuplicates
            };

            using (XmlWriter writer = XmlWriter.Create(output, settings))
            {
                var conv = new RadDocumentToHtmlConverter(writer);
                document.Accept(conv);
            }
        }

        public override RadDocument Import(Stream input)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }
            HtmlDocument doc = new HtmlDocument();
            // Removes the library's special handling of form elements, which is a process-wide
            // static table, so a form parses as an ordinary element that contains its children.
            HtmlNode.ElementsFlags.Remove("form");
            doc.OptionWriteEmptyNodes = true;
            doc.Load(input, this.Encoding);

            foreach (var error in doc.ParseErrors)
            {
            }
            VisitableHtmlNode visitableNode = null;
            // The XPath compares the whole class attribute for equality, so a div with extra
            // classes is not found. When several match, only the first is used.
            var div = doc.DocumentNode.SelectSingleNode("//div[@class='transcription-content']");
            if (_pasteContentOnly && div != null)
            {
                visitableNode = new VisitableHtmlNode(div);
            }
            else
            {
                visitableNode = new VisitableHtmlNode(doc);
            }

            HtmlToRadDocumentConverter converter = new HtmlToRadDocumentConverter();
            visitableNode.Accept(converter);
            return converter.GetDocument();
        }
    }
}
