/*
 * Checks that PreviewZipArchive writes a job as a zip holding two entries. The "Data" entry
 * carries the job as a ShadowSync WorkItem XML element, and the "Content" entry carries the job's
 * document bytes as they were loaded.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.ZipArchives;
using Solridex.ShadowSync.Model;
using Solridex.ShadowSync.Model.Serializers;
using Xunit;

namespace Solridex.Tests.InScribe
{
    public class PreviewZipArchiveTests
    {
        [Fact]
        public async Task PreviewPackageHoldsTheJobAsWorkItemAndItsDocument()
        {
            var job = new Job { TranscriptionID = 12, Comments = "stat", Author = new Uri("http://127.0.0.1/users/3") };
            await job.LoadDocumentAsync(new MemoryStream(new byte[] { 1, 2, 3 }));

            using var stream = new MemoryStream();
            // The archive is disposed at the end of this block, so writing is finished before the
            // same stream is rewound and opened again for reading.
            using (var archive = new PreviewZipArchive(stream))
            {
                await archive.SaveJobAsync(job);
            }
            // Writing left the position at the end of the stream, and ZipArchive in Read mode
            // needs to start from the beginning.
            stream.Seek(0, SeekOrigin.Begin);

            using var read = new ZipArchive(stream, ZipArchiveMode.Read);
            // Async = true is required because the serializer reads with XmlReader's async
            // methods, which throw on a reader created without it.
            using (var reader = XmlReader.Create(read.GetEntry("Data").Open(), new XmlReaderSettings { Async = true }))
            {
                // IsStartElement moves to the first content node and checks both the local name
                // and the ShadowSync namespace.
                Assert.True(reader.IsStartElement("WorkItem", XmlModelObjectSerializer.NAMESPACE_ShadowSync));
                var workItem = await ((IXmlSerializer<WorkItem>)new XmlModelObjectSerializer()).DeserializeAsync(reader);
                // Transcription ID 12, "stat" and the author URI from the job must all appear on
                // the deserialized WorkItem.
                Assert.Equal((12, "stat", job.Author), (workItem.TranscriptionID.Value, workItem.Comments, workItem.Author));
            }
            var content = new MemoryStream();
            // The document bytes {1, 2, 3} must come back unchanged from the "Content" entry.
            read.GetEntry("Content").Open().CopyTo(content);
            Assert.Equal(new byte[] { 1, 2, 3 }, content.ToArray());
        }
    }
}
