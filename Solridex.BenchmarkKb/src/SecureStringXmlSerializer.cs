/*
 * Converts a SecureString to and from plain element text, going through NetworkCredential in both
 * directions. SerializeAsync writes the text into an element the caller has opened and then closes
 * it; DeserializeAsync reads the element's text and moves past its end tag.
 */
using Solridex.Core;
using System.Net;
using System.Security;
using System.Xml;

namespace Solridex.BenchmarkKb
{
    public class SecureStringXmlSerializer : IXmlSerializer<SecureString>
    {
        public System.Threading.Tasks.Task<SecureString> DeserializeAsync(XmlReader xmlReader)
        {
            var localName = xmlReader.LocalName;
            var data = xmlReader.ReadElementContentAsString();
            var networkCredential = new NetworkCredential(string.Empty, data);
            // Empty element text gives null, so an empty SecureString comes back as null after a
            // round trip.
            if (networkCredential.SecurePassword.Length > 0)
            {
                return System.Threading.Tasks.Task.FromResult(networkCredential.SecurePassword);
            }

            return System.Threading.Tasks.Task.FromResult<SecureString>(null);
        }

        public System.Threading.Tasks.Task SerializeAsync(SecureString element, XmlWriter xmlWriter)
        {
            // A null or zero-length value writes no text, leaving only the end tag.
            if ((element != null && element.Length > 0))
            {
                var networkCredential = new NetworkCredential(string.Empty, element);
                xmlWriter.WriteString(networkCredential.Password);
            }

            xmlWriter.WriteEndElement();
            return System.Threading.Tasks.Task.FromResult(0);
        }
    }
}
