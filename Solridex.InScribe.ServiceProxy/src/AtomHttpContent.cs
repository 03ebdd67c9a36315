/*
 * Sends an Atom Document as HTTP content by serializing it as XML straight onto the outgoing
 * stream when the content is written; TryComputeLength reports no known length, so the size is not
 * worked out in advance.
 */
namespace Solridex.InScribe.ServiceProxy
{
    using Solridex.Atom;
    using Solridex.Atom.Serializer;
    using System.Net;
    using System.Net.Http;
    using System.Threading.Tasks;
    using System.Xml;

    internal class AtomHttpContent : HttpContent
    {
        private readonly Document document;
        private AtomXmlSerializer serializer;

        public AtomHttpContent(Document document)
        {
            this.document = document;
            this.serializer = new AtomXmlSerializer();
        }

        protected override async Task SerializeToStreamAsync(System.IO.Stream stream, TransportContext context)
        {
            // CloseOutput false stops disposal of the writer from closing the stream that
            // HttpContent owns.
            using (var xmlWriter = XmlWriter.Create(stream, new XmlWriterSettings { CloseOutput = false, Async = true }))
            {
                await serializer.SerializeAsync(this.document, xmlWriter);
            }
        }
        protected override bool TryComputeLength(out long length)
        {
            length = 0;
            return false;
        }
    }
}
