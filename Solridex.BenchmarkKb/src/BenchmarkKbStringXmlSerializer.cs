/*
 * Maps BenchmarkKbString to XML, where xsi:nil="true" stands for a null Value in both directions.
 * Serializing writes only content, attributes and the end tag, so the caller must already have
 * written the start element.
 */
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;

namespace Solridex.BenchmarkKb
{
    public class BenchmarkKbStringXmlSerializer : IXmlSerializer<BenchmarkKbString>
    {
        private const string NIL = "nil";

        public Task<BenchmarkKbString> DeserializeAsync(XmlReader xmlReader)
        {
            // Read the attribute first, because ReadElementContentAsString moves the reader past
            // the element.
            string nilValue = xmlReader.GetAttribute(NIL, BenchmarkKBHelper.XML_SCHEMA_NAMESPACE);
            string content = xmlReader.ReadElementContentAsString();
            BenchmarkKbString benchmarkString = new BenchmarkKbString();
            // Value stays null only when nil parses as true; nil="1" fails bool.TryParse, so the
            // content is kept.
            if (!bool.TryParse(nilValue, out bool isNil) || !isNil)
                benchmarkString.Value = content;

            return Task.FromResult(benchmarkString);
        }

        public Task SerializeAsync(BenchmarkKbString element, XmlWriter xmlWriter)
        {
            if (element != null)
            {
                if (element.Value != null)
                    xmlWriter.WriteString(element.Value);
                else
                {
                    // Declares the prefix if it is not in scope, so the nil attribute resolves.
                    if (xmlWriter.LookupPrefix(BenchmarkKBHelper.XML_SCHEMA_NAMESPACE) == null)
                        xmlWriter.WriteAttributeString("xmlns", BenchmarkKBHelper.XML_SCHEMA_PREFIX, null, BenchmarkKBHelper.XML_SCHEMA_NAMESPACE);

                    xmlWriter.WriteAttributeString(NIL, BenchmarkKBHelper.XML_SCHEMA_NAMESPACE, "true");
                }
            }

            xmlWriter.WriteEndElement();
            return Task.FromResult(0);
        }
    }
}
