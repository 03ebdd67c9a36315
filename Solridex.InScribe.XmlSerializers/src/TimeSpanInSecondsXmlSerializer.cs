/*
 * Stores a nullable TimeSpan as a count of seconds and hands the number's text handling to
 * DoubleCurrentCultureXmlSerializer. Both directions map null to an empty element.
 */
using Solridex.Core;
using System;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.InScribe.XmlSerializers
{
    /// <summary>
    /// XML serialize a <see cref="TimeSpan"/> as a number representing seconds.
    /// </summary>
    public class TimeSpanInSecondsXmlSerializer : IXmlSerializer<TimeSpan?>
    {
        private IXmlSerializer<double?> internalSerializer;

        public TimeSpanInSecondsXmlSerializer()
        {
            internalSerializer = new DoubleCurrentCultureXmlSerializer();
        }

        public async Task<TimeSpan?> DeserializeAsync(XmlReader xmlReader)
        {
            var result = await internalSerializer.DeserializeAsync(xmlReader);
            if (result.HasValue)
            {
                // Fractions carry through: 1.5 becomes 1 second 500 milliseconds.
                return TimeSpan.FromSeconds(result.Value);
            }
            else
            {
                return null;
            }
        }

        public async Task SerializeAsync(TimeSpan? element, XmlWriter xmlWriter)
        {
            if (element.HasValue == false)
            {
                // A null value only closes the element the caller opened and skips the inner
                // serializer.
                xmlWriter.WriteEndElement();
                return;
            }

            // TotalSeconds keeps sub-second parts, so 90 minutes writes 5400 and 250 ms writes
            // 0.25.
            await internalSerializer.SerializeAsync(element.Value.TotalSeconds, xmlWriter);
        }
    }
}
