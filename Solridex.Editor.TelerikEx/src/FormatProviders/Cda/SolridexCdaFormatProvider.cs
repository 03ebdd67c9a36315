using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.Model;

namespace Solridex.Editor.TelerikEx.FormatProviders.Cda
{
    /// <summary>
    /// Represents a format provider that could export and import Solridex CDA Document to RadDocument.
    /// </summary>
    public class SolridexCdaFormatProvider : DocumentFormatProviderBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SolridexCdaFormatProvider" /> class.
        /// </summary>
        public SolridexCdaFormatProvider(Encoding encoding)
        {
            this.Encoding = encoding;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SolridexCdaFormatProvider" /> class.
        /// </summary>
        public SolridexCdaFormatProvider()
            : this(Encoding.UTF8)
        {
        }

        /// <summary>
        /// Gets or sets the encoding.
        /// </summary>
        public Encoding Encoding { get; set; }

        /// <summary>
        /// States the way a document can be exported.
        /// Return true if the Export method is used.
        /// </summary>
        public override bool CanExport
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// States the way a document can be imported.
        /// Return true if the Import method is used.
        /// </summary>
        public override bool CanImport
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the description of the supported files.
        /// </summary>
        public override string FilesDescription
        {
            get
            {
                return "Solridex CDA Transcriptions and Templates";
            }
        }

        /// <summary>
        /// Gets the name of the format provider.
        /// </summary>
        public override string Name
        {
            get
            {
                return "SolridexCdaFormatProvider";
            }
        }

        /// <summary>
        /// Gets the supported file extensions by this format provider.
        /// </summary>
        /// <value>The supported extensions.</value>
        public override IEnumerable<string> SupportedExtensions
        {
            get
            {
                return new string[] { ".xml" };
            }
        }

        /// <summary>
        /// Exports a document to a stream.
        /// </summary>
        /// <param name="document">The document to export.</param>
        /// <param name="output">The output, which the document will be saved into.</param>
        public override void Export(RadDocument document, Stream output)
        {
            // A new converter per call keeps exports independent of each other.
            RadDocumentToSolridexCdaConverter2 converter = new RadDocumentToSolridexCdaConverter2();
            converter.ConvertFrom(document, output, this.Encoding);
        }

        /// <summary>
        /// Imports a document from a stream.
        /// </summary>
        /// <param name="input">The input that will be imported.</param>
        public override RadDocument Import(Stream input)
        {
            // Rejected early because CopyTo below would otherwise fail with a less clear error.
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            /* Create the xml from the input */
            XDocument doc = new XDocument();
            // Buffering lets an empty input be accepted: the empty XDocument is passed on instead
            // of a load error.
            using (MemoryStream ms = new MemoryStream())
            {
                input.CopyTo(ms);
                if (ms.Length > 0)
                {
                    ms.Seek(0, SeekOrigin.Begin);

                    // Unlike the template parser, all whitespace is kept here so spacing inside
                    // the narrative text survives import; no resolver means external references
                    // are not fetched.
                    using (XmlReader reader = new XmlTextReader(ms) { WhitespaceHandling = WhitespaceHandling.All, EntityHandling = EntityHandling.ExpandEntities, XmlResolver = null })
                    {
                        doc = XDocument.Load(reader, LoadOptions.None);
                    }
                }
            }

            SolridexCdaToRadDocumentConverter2 converter = new SolridexCdaToRadDocumentConverter2();
            // Document mode is always used; templates read through this provider are converted as
            // ordinary documents.
            return converter.ConvertFrom(doc, Solridex.Editor.TelerikEx.FormatProviders.Cda.SolridexCdaToRadDocumentConverter2Mode.Document);
        }
    }
}
