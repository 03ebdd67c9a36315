/*
 * Reads and writes a Uri as the text content of an XML element, and reading accepts only relative
 * URIs. Deserialize takes the element's local name before it reads the content, so the error can
 * name the element. Empty content becomes null. Serialize writes only the text and the end
 * element, so the caller must already have opened the element.
 */
using Solridex.Core;
using System;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.InScribe.XmlSerializers
{
    public class RelativeUriXmlObjectSerializer : IXmlSerializer<Uri>
    {
        Task<Uri> IXmlSerializer<Uri>.DeserializeAsync(XmlReader xmlReader)
        {
            // Captured first because ReadElementContentAsString moves the reader past the element.
            string xmlElement = xmlReader.LocalName;
            string deserializedElementValue = xmlReader.ReadElementContentAsString();

            if (string.IsNullOrEmpty(deserializedElementValue))
            {
                return Task.FromResult<Uri>(null);
            }
            else if(Uri.TryCreate(deserializedElementValue, UriKind.Relative, out Uri createdResult))
            {
                return Task.FromResult(createdResult);
            }
            else
            {
                // An absolute URI fails the relative check and lands here.
                throw new FormatException(string.Format("Invalid Format: {0}, {1}", xmlElement, deserializedElementValue));
            }
        }

        Task IXmlSerializer<Uri>.SerializeAsync(Uri element, XmlWriter xmlWriter)
        {
            if (element != null)
            {
                xmlWriter.WriteString(element.ToString());
            }
            // Written even for null, leaving an empty element that Deserialize reads back as null.
            xmlWriter.WriteEndElement();
            return Task.FromResult(0);
        }
    }
}
