/*
 * Reads an XML element as a required enum value, ignoring case, and writes the enum's name as the
 * element text before closing the element.
 */
using System;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.Core.XmlSerializers
{

    public class ValidatingEnumSerializer<T> : IXmlSerializer<T> where T : struct
    {
        public async Task<T> DeserializeAsync(XmlReader xmlReader)
        {
            string name = xmlReader.LocalName;
            string str = xmlReader.ReadElementContentAsString();
            if (string.IsNullOrEmpty(str))
            {
                throw new InvalidOperationException(string.Format("Element '{0}' requires a value for enum type '{1}'.", name, typeof(T).FullName));
            }

            // With ignoreCase true, red matches Red. Enum.TryParse also accepts a numeric string
            // such as 7, even when no member has that value.
            if (!Enum.TryParse<T>(str, true, out T value))
            {
                throw new InvalidOperationException(string.Format("Element '{0}' contains unexpected value for enum type '{1}': {2}", name, typeof(T).FullName, str));
            }
            return await Task.FromResult(value);
        }

        public async Task SerializeAsync(T element, XmlWriter xmlWriter)
        {
            xmlWriter.WriteString(element.ToString());
            xmlWriter.WriteEndElement();
            await Task.CompletedTask;
        }
    }

}
