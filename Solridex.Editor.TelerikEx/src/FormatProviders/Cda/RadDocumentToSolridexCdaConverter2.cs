using System.Text;
using System.Xml;
using System.Xml.Linq;

using Solridex.Editor.TelerikEx.FormatProviders.Cda.Export;

using Telerik.Windows.Documents.Model;

namespace Solridex.Editor.TelerikEx.FormatProviders.Cda
{
    /// <summary>
    /// Converts a RadDocument to the structured body of a CDA document: the export scopes split it
    /// into sections at the section title markers and build the narrative of each.
    /// </summary>
    public class RadDocumentToSolridexCdaConverter2
    {
        public XDocument ConvertFrom(RadDocument document)
        {
            var scope = new StructuredBodyExportScope();
            document.Accept(scope);
            return new XDocument(scope.BuildStructuredBody().ToXml());
        }

        public void ConvertFrom(RadDocument document, Stream output, Encoding encoding)
        {
            var settings = new XmlWriterSettings { Encoding = encoding, CloseOutput = false, Indent = false };
            using (var writer = XmlWriter.Create(output, settings))
            {
                ConvertFrom(document).Save(writer);
            }
        }
    }
}
