using System.Collections.Generic;
using System.IO.Compression;
using System.Xml;

namespace Solridex.InScribe.ZipArchives
{
    /// <summary>
    /// The content type of one archive entry, as listed in the archive's content-types entry.
    /// </summary>
    public class ZipArchiveEntryContentType
    {
        /// <summary>
        /// The entry's name with a leading slash, as in "/Job".
        /// </summary>
        public string PartName { get; set; }

        public string ContentType { get; set; }
    }

    public static class ZipArchiveContentTypeExtensions
    {
        private const string CONTENT_TYPES_ENTRY = "[Content_Types].xml";
        private const string NS_CONTENT_TYPES = "http://schemas.openxmlformats.org/package/2006/content-types";

        public static ZipArchiveEntryContentType ToZipArchiveEntryContentType(this ZipArchiveEntry entry, string contentType)
        {
            return new ZipArchiveEntryContentType { PartName = "/" + entry.FullName, ContentType = contentType };
        }

        /// <summary>
        /// Writes the content-types entry listing every given entry.
        /// </summary>
        public static void CreateContentTypeEntry(this ZipArchive zipArchive, IEnumerable<ZipArchiveEntryContentType> contentTypes)
        {
            var entry = zipArchive.CreateEntry(CONTENT_TYPES_ENTRY);
            using (var stream = entry.Open())
            using (var xmlWriter = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true }))
            {
                xmlWriter.WriteStartElement("Types", NS_CONTENT_TYPES);
                foreach (var contentType in contentTypes)
                {
                    xmlWriter.WriteStartElement("Override", NS_CONTENT_TYPES);
                    xmlWriter.WriteAttributeString("PartName", contentType.PartName);
                    xmlWriter.WriteAttributeString("ContentType", contentType.ContentType);
                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();
            }
        }
    }
}
