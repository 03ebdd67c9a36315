/*
 * Treats a stream as a zip archive with two entries: "Data", which holds a WorkItem serialized as
 * XML, and "Content", which holds the document. The work item is read by deserializing the Data
 * entry. The content is either returned as text or copied into a stream the caller supplies.
 */
using Solridex.Core;
using Solridex.ShadowSync.Model;
using Solridex.ShadowSync.Model.Serializers;
using System.IO.Compression;
using System.Xml;

namespace Solridex.InScribe.TrainingProxy
{
    internal class PreviewZipArchive : ZipArchive
    {
        private const string WORKITEM_ELEMENT = "WorkItem";
        private const string ZIPARCHIVE_DATA_ENTRY = "Data";
        private const string ZIPARCHIVE_CONTENT_ENTRY = "Content";

        /// <summary>
        /// Update mode requires a readable, writable and seekable stream. Passing true for
        /// leaveOpen means disposing the archive does not close the caller's stream.
        /// </summary>
        public PreviewZipArchive(Stream stream)
            : base(stream, ZipArchiveMode.Update, true)
        {
        }

        public async Task<WorkItem> GetDocumentWorkItem()
        {
            var dataEntry = GetEntry(ZIPARCHIVE_DATA_ENTRY);

            using (var dataEntryStream = dataEntry.Open())
            {
                var settings = new XmlReaderSettings { Async = true };
                using (var xmlReader = XmlReader.Create(dataEntryStream, settings))
                {
                    // IsStartElement skips to the first content node, so the deserializer starts
                    // on the WorkItem element; any other root element throws here.
                    if (!xmlReader.IsStartElement(WORKITEM_ELEMENT))
                        throw new InvalidOperationException("Unable to read job");

                    return await ((IXmlSerializer<WorkItem>)new XmlModelObjectSerializer()).DeserializeAsync(xmlReader);
                }
            }
        }

        public string GetDocumentContentString()
        {
            var documentEntry = GetEntry(ZIPARCHIVE_CONTENT_ENTRY);
            using (var documentEntryStream = documentEntry.Open())
            {
                // Entries opened in Update mode are seekable, which makes this rewind possible.
                documentEntryStream.Seek(0, SeekOrigin.Begin);
                using (StreamReader Sr = new StreamReader(documentEntryStream))
                {
                    return Sr.ReadToEnd();
                }
            }
        }

        public async Task GetDocumentAsync(Stream stream)
        {
            var documentEntry = GetEntry(ZIPARCHIVE_CONTENT_ENTRY);

            using (var documentEntryStream = documentEntry.Open())
            {
                documentEntryStream.Seek(0, SeekOrigin.Begin);
                // Writing starts at the destination's current position, and the destination is not
                // rewound afterwards.
                await documentEntryStream.CopyToAsync(stream);
            }
        }
    }
}
