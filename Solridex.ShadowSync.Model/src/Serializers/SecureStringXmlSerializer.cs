/*
 * Converts element text to and from SecureString through NetworkCredential: reading returns the
 * text's secure password form, or null when it is empty; writing unwraps a non-empty value to
 * plain text and filters it with RemoveInvalidXmlCharacters.
 */
using System.Net;
using System.Security;
using System.Threading.Tasks;
using System.Xml;


using Solridex.Core;

namespace Solridex.ShadowSync.Model.Serializers {
	public class SecureStringXmlSerializer : IXmlSerializer<SecureString>{
		public Task<SecureString> DeserializeAsync (XmlReader xmlReader)
		{
			var unusedLocalName = xmlReader.LocalName;
			var str = xmlReader.ReadElementContentAsString();
			var network = new NetworkCredential(string.Empty, str);
			if (network.SecurePassword.Length > 0)
			{
				return Task.FromResult(network.SecurePassword);
			}
			else
			{
				return Task.FromResult<SecureString>(null);
			}
		}

		public Task SerializeAsync (SecureString element, XmlWriter xmlWriter)
		{
			if (element != null && element.Length > 0)
			{
				var network = new NetworkCredential(string.Empty, element);
				xmlWriter.WriteString(network.Password.RemoveInvalidXmlCharacters());
			}
			// The end element is written for null and empty input too, so the caller must already
			// have opened the element.
			xmlWriter.WriteEndElement();
			return Task.FromResult(0);
		}
	}
}
