/*
 * Extension methods that read an HTTP response body either as an Atom document, parsed by the Atom
 * XML serializer, or as raw text paired with its media type. The entry and feed readers both call
 * ReadAsDocumentAsync and only narrow its result.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Atom;
using Solridex.Atom.Serializer;
using Solridex.InScribe.ServiceProxy.Data;

namespace Solridex.InScribe.ServiceProxy
{
    internal static class HttpResponseMessageExtensions
    {
        public static async Task<Document> ReadAsDocumentAsync(this HttpResponseMessage response)
        {
            var content = response.Content;
            // A response with no content object throws below instead of yielding an empty
            // document.
            if (content is not null) {
                using var stream = await content.ReadAsStreamAsync();
                // Async must be enabled because an asynchronous deserializer consumes this reader,
                // and XmlReader rejects async calls otherwise.
                using var reader = XmlReader.Create(stream, new XmlReaderSettings { Async = true });

                var serializer = new AtomXmlSerializer();

                var result = await serializer.DeserializeAsync( reader );

                return result;
            }

            throw new InvalidOperationException("Response returned no content");
        }

        public static async Task<Entry?> ReadAsEntryAsync(this HttpResponseMessage response)
        {
            var result = await response.ReadAsDocumentAsync();
            // Returns null when the parsed document is not an Entry, such as when it is a feed.
            return result as Entry;
        }

        public static async Task<Feed?> ReadAsFeedAsync(this HttpResponseMessage response)
        {
            var result = await response.ReadAsDocumentAsync();
            return result as Feed;
        }

        public static async Task<StringMediaContent> ReadAsStringMediaContentAsync(this HttpResponseMessage response)
        {
            var stringContent = await response.Content.ReadAsStringAsync();
            var mediaType = response.Content.Headers.ContentType;

            // MediaType holds only the type, such as text/plain, without parameters like charset.
            if (mediaType is null || mediaType.MediaType is null) {
                throw new InvalidOperationException("No content type header for string media content");
            }

            return new StringMediaContent {
                ContentString = stringContent,
                MediaType = mediaType.MediaType
            };
        }

    }
}
