/*
 * Reads and writes a job as a zip archive over a caller's stream. SaveJobAsync writes the job XML
 * entry first, then the document, dictation and correction dictation entries the job holds, and
 * last a "[Content_Types].xml" entry listing each saved entry with its content type. GetJobAsync
 * reads the job XML back first, because the entry loaders are methods on the deserialized job. It
 * then fills in whichever optional entries are present; the content-types entry is never read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;
using Solridex.InScribe.Subsystems.Storage;
using Job = Solridex.InScribe.Subsystems.Job.Job;

namespace Solridex.InScribe.ZipArchives
{
    /// <summary>
    /// A job archive: the job's XML (JobXmlObjectSerializer) plus its transcription document,
    /// dictation and correction dictation, each in its own entry when the job holds it.
    /// </summary>
    public class JobZipArchive : ZipArchive
    {
        /// <summary>
        /// Root element name, written on save and required on load.
        /// </summary>
        private const string JOB_ELEMENT = "Job";

        private const string ZIPARCHIVE_JOB_ENTRY = "Job";
        private const string ZIPARCHIVE_DOCUMENT_ENTRY = "Document";
        private const string ZIPARCHIVE_DICTATION_ENTRY = "Dictation";
        private const string ZIPARCHIVE_CORRECTIONDICTATION_ENTRY = "CorrectionDictation";
        private const string ZIP_ARCHIVE_XML_FORMAT = "text/xml";
        private const string ZIP_ARCHIVE_OCTET_FORMAT = "application/octet-stream";

        /// <summary>
        /// Update mode lets one archive both create and read entries, and needs a stream that can
        /// be read, written and seeked; leaveOpen true leaves the caller's stream open after the
        /// archive is disposed.
        /// </summary>
        public JobZipArchive(Stream stream)
            : base(stream, ZipArchiveMode.Update, true)
        {
        }

        public async Task SaveJobAsync(Job job)
        {
            var jobEntry = CreateEntry(ZIPARCHIVE_JOB_ENTRY);
            using (var partStream = jobEntry.Open())
            using (var xmlWriter = XmlWriter.Create(partStream, new XmlWriterSettings { Indent = true, Async = true }))
            {
                IXmlSerializer<Job> serializer = new JobXmlObjectSerializer();
                // The root element is opened here, so the serializer writes into it; XmlWriter
                // closes any elements still open when it is disposed.
                xmlWriter.WriteStartElement(JOB_ELEMENT, JobXmlObjectSerializer.NAMESPACE_Jobs);
                await serializer.SerializeAsync(job, xmlWriter);
            }

            // The job entry always heads the list as text/xml, e.g. PartName "/Job".
            var contentTypes = new List<ZipArchiveEntryContentType> { jobEntry.ToZipArchiveEntryContentType(ZIP_ARCHIVE_XML_FORMAT) };

            if (job.HasDocument)
            {
                // The document is always listed as octet-stream, whatever its format.
                contentTypes.Add(await SaveEntryAsync(ZIPARCHIVE_DOCUMENT_ENTRY, job.SaveDocumentAsync, ZIP_ARCHIVE_OCTET_FORMAT));
            }
            if (job.HasDictation)
            {
                // With DictationMediaType null, the entry is listed as "application/octet-stream".
                contentTypes.Add(await SaveEntryAsync(ZIPARCHIVE_DICTATION_ENTRY, job.SaveDictationAsync, job.DictationMediaType ?? ZIP_ARCHIVE_OCTET_FORMAT));
            }
            if (job.HasCorrectionDictation)
            {
                contentTypes.Add(await SaveEntryAsync(ZIPARCHIVE_CORRECTIONDICTATION_ENTRY, job.SaveCorrectionDictationAsync, job.CorrectionDictationMediaType ?? ZIP_ARCHIVE_OCTET_FORMAT));
            }

            // Written last so it can list every entry saved above; it does not list itself.
            this.CreateContentTypeEntry(contentTypes);
        }

        private async Task<ZipArchiveEntryContentType> SaveEntryAsync(string entryName, Func<Stream, Task> save, string contentType)
        {
            var entry = CreateEntry(entryName);
            using (var partStream = entry.Open())
            {
                // The entry stream is disposed before the content type is built, so the delegate's
                // writes end before the next entry is created.
                await save(partStream);
            }
            return entry.ToZipArchiveEntryContentType(contentType);
        }

        public async Task<Job> GetJobAsync()
        {
            // A missing job entry and a wrong root element give the same error.
            var jobEntry = GetEntry(ZIPARCHIVE_JOB_ENTRY) ?? throw new InvalidOperationException("Unable to read job.");

            Job job;
            using (var partStream = jobEntry.Open())
            using (var xmlReader = XmlReader.Create(partStream, new XmlReaderSettings { Async = true }))
            {
                // IsStartElement skips the declaration and whitespace, then compares the first
                // element's name with "Job".
                if (!xmlReader.IsStartElement(JOB_ELEMENT))
                {
                    throw new InvalidOperationException("Unable to read job.");
                }
                IXmlSerializer<Job> serializer = new JobXmlObjectSerializer();
                job = await serializer.DeserializeAsync(xmlReader);
            }

            // Missing entries are skipped, so an archive holding only the job XML loads as a job
            // without document or dictations.
            await LoadEntryAsync(ZIPARCHIVE_DOCUMENT_ENTRY, job.LoadDocumentAsync);
            await LoadEntryAsync(ZIPARCHIVE_DICTATION_ENTRY, job.LoadDictationAsync);
            await LoadEntryAsync(ZIPARCHIVE_CORRECTIONDICTATION_ENTRY, job.LoadCorrectionDictationAsync);
            return job;
        }

        private async Task LoadEntryAsync(string entryName, Func<Stream, Task> load)
        {
            // GetEntry returns null for an absent entry; that is the only case in which the loader
            // is not called.
            var entry = GetEntry(entryName);
            if (entry != null)
            {
                using var partStream = entry.Open();
                await load(partStream);
            }
        }
    }
}
