/*
 * Bundles a WorkItem and a text transcription into one Open Packaging Conventions package, and
 * unpacks such a package again. WritePackageAsync stores the WorkItem as XML under /WorkItem and
 * the text under /Transcription, labelling the second part with the content's full media type
 * string. ReadPackageAsync requires both parts, rebuilds the media type from the transcription
 * part's content type, and decodes the text with that type's charset. A package therefore
 * round-trips only when the media type it was written with carries a charset the reader can
 * resolve.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;
using Solridex.ShadowSync.Model;
using Solridex.ShadowSync.Model.Serializers;

namespace Solridex.ShadowSync
{
    public class TranscriptionPackage
    {
        #region Static Members

        public static readonly string MediaType = "application/vnd.solridex.transcriptionpackage";
        /// <summary>
        /// These part names are shared by the writer and the reader, and a package missing either
        /// part is rejected on read.
        /// </summary>
        public static readonly Uri WorkItemUri = new("/WorkItem", UriKind.Relative);
        public static readonly Uri TranscriptionUri = new("/Transcription", UriKind.Relative);
        private static readonly string XmlMimeType = "application/xml";
        private static readonly string HtmlMimeType = "text/html";

        /// <summary>
        /// Both presets carry the charset "utf-8", so their ToString gives for example "text/html;
        /// charset=utf-8", which ReadPackageAsync needs in order to pick a decoder.
        /// </summary>
        public static readonly MediaTypeHeaderValue HTMLMediaType = new MediaTypeHeaderValue(HtmlMimeType) { CharSet = Encoding.UTF8.WebName };
        public static readonly MediaTypeHeaderValue XMLMediaType = new MediaTypeHeaderValue(XmlMimeType) { CharSet = Encoding.UTF8.WebName };

        private static readonly IXmlSerializer<WorkItem> XmlModelObjectSerializer = new XmlModelObjectSerializer();
        private const string WorkItemRootElement = "WorkItem";
        private const string WorkItemNamespace = @"http://solridex.com/ShadowSync";

        #endregion

        #region Constructors

        /// <summary>
        /// Only ReadPackageAsync uses this constructor, and it then fills the properties one at a
        /// time through the private setters.
        /// </summary>
        private TranscriptionPackage()
        {
        }

        public TranscriptionPackage(WorkItem workItem, string content, MediaTypeHeaderValue contentMediaType)
        {
            this.WorkItem = workItem;
            this.Content = content;
            this.ContentMediaType = contentMediaType;
        }

        #endregion

        #region Properties

        public WorkItem WorkItem { get; private set; }

        public MediaTypeHeaderValue ContentMediaType { get; private set; }

        public string Content { get; private set; }

        #endregion

        #region Methods

        public static async Task WritePackageAsync(Stream outputStream, TranscriptionPackage transcriptionPackage)
        {
            // FileMode.Create with write access starts a new package in the stream, which may be write-only
            // (an HTTP request body); disposing the package flushes every part to it.
            using (Package package = Package.Open(outputStream, FileMode.Create, FileAccess.Write))
            {
                PackagePart packagePart = package.CreatePart(
                    WorkItemUri,
                    XmlMimeType);

                using (Stream stream = packagePart.GetStream())
                using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Async = true }))
                {
                    // The root element is opened here in the ShadowSync namespace, and the
                    // serializer then writes the WorkItem into it.
                    writer.WriteStartElement(WorkItemRootElement, WorkItemNamespace);
                    await XmlModelObjectSerializer.SerializeAsync(transcriptionPackage.WorkItem, writer);
                }

                // The part's content type is the whole media type header, parameters included, so
                // the charset travels with the part.
                packagePart = package.CreatePart(
                    TranscriptionUri,
                    transcriptionPackage.ContentMediaType.ToString());

                using (Stream stream = packagePart.GetStream())
                using (StreamWriter xmlWriter = new(stream))
                {
                    await xmlWriter.WriteAsync(transcriptionPackage.Content);
                }
            }
        }

        public static async Task<TranscriptionPackage> ReadPackageAsync(Stream inputStream)
        {
            TranscriptionPackage transcriptionPackage = new();

            using (Package package = Package.Open(inputStream))
            {
                // The WorkItem part is checked and fully deserialized before the Transcription
                // part is looked for, so a package missing only the transcription fails after that
                // parse.
                if (!package.PartExists(WorkItemUri))
                {
                    throw new InvalidOperationException("Missing WorkItem part");
                }

                using (Stream dataStream = package.GetPart(WorkItemUri).GetStream())
                using (XmlReader reader = XmlReader.Create(dataStream, new XmlReaderSettings { Async = true }))
                {
                    transcriptionPackage.WorkItem = await XmlModelObjectSerializer.DeserializeAsync(reader);
                }

                if (!package.PartExists(TranscriptionUri))
                {
                    throw new InvalidOperationException("Missing Transcription part");
                }

                PackagePart part = package.GetPart(TranscriptionUri);
                // The stored content type is parsed back into a header value, so "text/html;
                // charset=utf-8" yields MediaType "text/html" and CharSet "utf-8".
                if (!MediaTypeHeaderValue.TryParse(part.ContentType, out MediaTypeHeaderValue contentMediaType))
                {
                    throw new InvalidOperationException("Invalid Content Type.");
                }

                transcriptionPackage.ContentMediaType = contentMediaType;

                using (Stream dataStream = part.GetStream())
                {
                    // A content type with no charset parameter is rejected rather than decoded
                    // with a guessed encoding.
                    string charset = contentMediaType.CharSet ?? throw new InvalidOperationException("Character set was null");

                    Encoding encoding = null;
                    // Encoding.GetEncoding throws for names it does not recognise, and the catch
                    // turns that into the same InvalidOperationException used for the other
                    // malformed-package cases above, naming the bad charset.
                    try
                    {
                        encoding = Encoding.GetEncoding(charset);
                    }
                    catch (Exception)
                    {
                        throw new InvalidOperationException($"Unknown charset: {charset}");
                    }


                    using (StreamReader streamReader = new(dataStream, encoding))
                    {
                        // The whole transcription part is read into memory as a single string.
                        transcriptionPackage.Content = await streamReader.ReadToEndAsync();
                    }
                }
            }

            return transcriptionPackage;
        }

        #endregion
    }
}
