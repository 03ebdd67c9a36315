/*
 * Converts a SecureString to and from plain element text through NetworkCredential's password
 * conversion. Empty values map to null in both directions. Serialize writes the content and then
 * closes an element that the caller has already opened.
 */
using Solridex.Core;
using System.Net;
using System.Security;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.InScribe.XmlSerializers
{
    public class SecureStringXmlSerializer : IXmlSerializer<SecureString>
    {
        public Task<SecureString> DeserializeAsync(XmlReader xmlReader)
        {
            var localName = xmlReader.LocalName;
            var value = xmlReader.ReadElementContentAsString();
            var userCredentialObject = new NetworkCredential(string.Empty, value);

            // Zero-length content yields null, so an empty element comes back as null rather than
            // as an empty SecureString.
            return Task.FromResult(userCredentialObject.SecurePassword.Length == 0 ? null : userCredentialObject.SecurePassword);
        }

        public Task SerializeAsync(SecureString element, XmlWriter xmlWriter)
        {
            if (element != null && element.Length > 0)
            {
                var userCredentialObject = new NetworkCredential(string.Empty, element);
                // The secret is written as readable text in the XML.
                xmlWriter.WriteString(userCredentialObject.Password);
            }

            xmlWriter.WriteEndElement();
            return Task.FromResult(0);
        }
    }
}
