using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;
using Solridex.ShadowSync.Model;
using Solridex.ShadowSync.Model.Serializers;
using Job = Solridex.InScribe.Subsystems.Job.Job;

namespace Solridex.InScribe.ZipArchives
{
    /// <summary>
    /// A transcription preview package: the job as a WorkItem in the "Data" entry and its
    /// transcription document in the "Content" entry. The caller's stream stays open on dispose.
    /// </summary>
    public class PreviewZipArchive : ZipArchive
    {
        private const string WORKITEM_ELEMENT = "WorkItem";
        private const string ZIPARCHIVE_DATA_ENTRY = "Data";
        private const string ZIPARCHIVE_CONTENT_ENTRY = "Content";

        public PreviewZipArchive(Stream stream)
            : base(stream, ZipArchiveMode.Update, true)
        {
        }

        public async Task SaveJobAsync(Job job)
        {
            var dataEntry = CreateEntry(ZIPARCHIVE_DATA_ENTRY);
            using (var dataEntryStream = dataEntry.Open())
            using (var xmlWriter = XmlWriter.Create(dataEntryStream, new XmlWriterSettings { Async = true }))
            {
                // The serializer writes the element's content and closes it.
                xmlWriter.WriteStartElement(WORKITEM_ELEMENT, XmlModelObjectSerializer.NAMESPACE_ShadowSync);
                await ((IXmlSerializer<WorkItem>)new XmlModelObjectSerializer()).SerializeAsync(ModelFactory.CreateWorkItem(job), xmlWriter);
            }

            var contentEntry = CreateEntry(ZIPARCHIVE_CONTENT_ENTRY);
            using (var contentEntryStream = contentEntry.Open())
            {
                if (job.HasDocument)
                    await job.SaveDocumentAsync(contentEntryStream);
            }
        }
    }
}
