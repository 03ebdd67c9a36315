/*
 * Nullable counterpart of the enum element serializer. An empty element reads as null and a null
 * value is written as an empty element, so null round-trips. Other text must parse as the enum,
 * ignoring case.
 */
using System;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.Core.XmlSerializers
{

    public class ValidatingNullableEnumSerializer<T> : IXmlSerializer<T?> where T : struct
    {
        public async Task<T?> DeserializeAsync(XmlReader xmlReader)
        {
            string name = xmlReader.LocalName;
            string str = xmlReader.ReadElementContentAsString();
            if (string.IsNullOrEmpty(str))
            {
                return await Task.FromResult((T?)null);
            }

            if (!Enum.TryParse<T>(str, true, out T value))
            {
                throw new InvalidOperationException(string.Format("Element '{0}' contains unexpected value for enum type '{1}': {2}", name, typeof(T).FullName, str));
            }
            return await Task.FromResult<T?>(value);
        }

        public async Task SerializeAsync(T? element, XmlWriter xmlWriter)
        {
            // Only a present value writes text. The element is closed in both cases, so the caller
            // must have opened it.
            if (element != null)
                xmlWriter.WriteString(element.Value.ToString());
            xmlWriter.WriteEndElement();
            await Task.CompletedTask;
        }
    }

}
