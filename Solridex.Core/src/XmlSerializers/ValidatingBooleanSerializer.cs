/*
 * Reads an XML element as a required Boolean. It fails with the element's name when the text is
 * empty or not a Boolean. Writing puts the value in as element text and then closes the element.
 */
using System;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.Core.XmlSerializers
{

    public class ValidatingBooleanSerializer : IXmlSerializer<bool>
    {
        public async Task<bool> DeserializeAsync(XmlReader xmlReader)
        {
            string name = xmlReader.LocalName;
            string str = xmlReader.ReadElementContentAsString();
            if (string.IsNullOrEmpty(str))
            {
                throw new InvalidOperationException(string.Format("Element '{0}' requires a value for Boolean.", name));
            }
            // bool.TryParse accepts True or False in any letter case and ignores surrounding
            // whitespace; 1 and 0 are rejected.
            if (!bool.TryParse(str, out bool result))
            {
                throw new InvalidOperationException(string.Format("Element '{0}' contains unexpected Boolean value: {1}", name, str));
            }
            return await Task.FromResult(result);
        }

        public async Task SerializeAsync(bool element, XmlWriter xmlWriter)
        {
            xmlWriter.WriteString(element.ToString());
            xmlWriter.WriteEndElement();
            await Task.CompletedTask;
        }
    }

}
