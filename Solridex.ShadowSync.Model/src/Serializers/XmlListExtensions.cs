using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;
using Solridex.Core.XmlSerializers;

namespace Solridex.ShadowSync.Model.Serializers
{
    /// <summary>
    /// Element readers that XmlModelSerializer uses beside those of Solridex.Core. Each call
    /// consumes the whole element the reader is on.
    /// </summary>
    internal static class XmlReaderModelExtensions
    {
        /// <summary>
        /// Reads an RFC 3339 date as written by ToAtomDateString; an empty element gives null.
        /// </summary>
        public static DateTimeOffset? ReadElementContentAsAtomDateTimeOffset(this XmlReader xmlReader)
        {
            return RFC3339Serializer.ParseDateTimeOffset(xmlReader.ReadElementContentAsString());
        }

        /// <summary>
        /// Reads a time span in the forms ToAtomString writes ("mm:ss" or "hh:mm:ss").
        /// </summary>
        public static TimeSpan? ReadElementContentAsAtomTimeSpan(this XmlReader xmlReader)
        {
            return ((IXmlSerializer<TimeSpan?>)new TimeSpanSerializer()).DeserializeAsync(xmlReader).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Parses with the invariant culture, as the prices are written; text that does not parse gives null.
        /// </summary>
        public static decimal? ReadElementContentAsNullableDecimal(this XmlReader xmlReader)
        {
            return decimal.TryParse(xmlReader.ReadElementContentAsString(), NumberStyles.Number, CultureInfo.InvariantCulture, out var result) ? result : null;
        }

        /// <summary>
        /// Reads the list element the reader is on: each child named itemName in itemNamespace is
        /// read by readItem, which must consume it; other children are skipped.
        /// </summary>
        public static List<T> ReadElementContentAsList<T>(this XmlReader xmlReader, string itemName, string itemNamespace, Func<XmlReader, T> readItem)
        {
            return xmlReader.ReadElementContentAsListAsync(itemName, itemNamespace, x => Task.FromResult(readItem(x))).GetAwaiter().GetResult();
        }

        public static async Task<List<T>> ReadElementContentAsListAsync<T>(this XmlReader xmlReader, string itemName, string itemNamespace, Func<XmlReader, Task<T>> readItem)
        {
            var list = new List<T>();
            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();
            var isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmpty)
                return list;
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.LocalName == itemName && xmlReader.NamespaceURI == itemNamespace)
                            list.Add(await readItem(xmlReader));
                        else
                            xmlReader.Skip();
                        break;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return list;
                    default:
                        xmlReader.Skip();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Writes lists as one element per item inside the list element the caller opened.
    /// </summary>
    internal static class XmlWriterExtensions
    {
        public static void WriteList<T>(this XmlWriter xmlWriter, IEnumerable<T> items, string itemName, string itemNamespace, Action<XmlWriter, T> writeItem)
        {
            foreach (var item in items)
            {
                xmlWriter.WriteStartElement(itemName, itemNamespace);
                writeItem(xmlWriter, item);
                xmlWriter.WriteEndElement();
            }
        }

        public static async Task WriteListAsync<T>(this XmlWriter xmlWriter, IEnumerable<T> items, string itemName, string itemNamespace, Func<T, XmlWriter, Task> writeItem)
        {
            foreach (var item in items)
            {
                xmlWriter.WriteStartElement(itemName, itemNamespace);
                await writeItem(item, xmlWriter);
                xmlWriter.WriteEndElement();
            }
        }

        public static void WriteUri(this XmlWriter xmlWriter, Uri uri)
        {
            xmlWriter.WriteString(uri.ToString().RemoveInvalidXmlCharacters());
        }
    }
}
