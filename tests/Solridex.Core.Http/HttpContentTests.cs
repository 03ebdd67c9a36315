/*
 * Tests the HTTP content helpers with a small Note type. XmlContent wraps a serializer's output in
 * a named root element and can declare extra namespaces on that root. JsonContent writes through a
 * writer factory, and DeserializeJsonContentAsync reads a response back through a reader factory.
 * JsonReaderContent copies everything a JSON reader yields to a writer.
 */
using System.Xml;
using System.Xml.Linq;
using Solridex.Core;
using Solridex.Core.Http;
using Solridex.Core.Http.Extensions;
using Solridex.Core.Json;
using Xunit;

namespace Solridex.Tests.CoreHttp
{
    public class HttpContentTests
    {
        /// <summary>
        /// The same namespace is used for the Note root and for its Title and Count children.
        /// </summary>
        const string Ns = "urn:test:note";

        public class Note
        {
            public string Title { get; set; }
            public int Count { get; set; }
        }

        // Writes and reads the children of the Note element that XmlContent opens.
        class NoteXmlSerializer : IXmlSerializer<Note>
        {
            /// <summary>
            /// Reads the whole element at the reader's position, so the caller must already be on
            /// the Note start tag. The explicit casts give a null Title when that element is
            /// missing and throw when Count is missing.
            /// </summary>
            public async Task<Note> DeserializeAsync(XmlReader xmlReader)
            {
                var element = (XElement)await XNode.ReadFromAsync(xmlReader, CancellationToken.None);
                return new Note { Title = (string)element.Element(XName.Get("Title", Ns)), Count = (int)element.Element(XName.Get("Count", Ns)) };
            }

            public Task SerializeAsync(Note element, XmlWriter xmlWriter)
            {
                xmlWriter.WriteElementString("Title", Ns, element.Title);
                xmlWriter.WriteElementString("Count", Ns, element.Count.ToString());
                return Task.CompletedTask;
            }
        }

        class NoteJsonSerializer : IJsonSerializer<Note>
        {
            /// <summary>
            /// The callback runs once for each property; unknown names are ignored, and .Value
            /// throws if count is null.
            /// </summary>
            public async Task<Note> DeserializeAsync(IJsonReader reader)
            {
                var note = new Note();
                await reader.DeserializePropertiesAsync(async (name, r) =>
                {
                    if (name == "title") note.Title = await r.DeserializeStringAsync();
                    if (name == "count") note.Count = (await r.DeserializeNullableInt32Async()).Value;
                });
                return note;
            }

            public Task SerializeAsync(Note value, IJsonWriter writer)
            {
                writer.WriteStartObject();
                writer.WritePropertyName("title");
                writer.WriteString(value.Title);
                writer.WritePropertyName("count");
                writer.WriteNumber(value.Count);
                writer.WriteEndObject();
                return Task.CompletedTask;
            }
        }

        [Fact]
        public async Task NoteSentAsXmlAndJsonContentIsReadBackFromTheResponse()
        {
            // The umlaut, the ampersand and the angle brackets check both escaping and the text
            // encoding in each format.
            var note = new Note { Title = "Röntgen & <CT>", Count = 3 };

            var xml = new HttpResponseMessage { Content = XmlContent.Create(note, new NoteXmlSerializer(), "Note", Ns) };
            Assert.Equal(CommonMediaTypes.ApplicationXml, xml.Content.Headers.ContentType.MediaType);
            using (var reader = XmlReader.Create(await xml.Content.ReadAsStreamAsync(), new XmlReaderSettings { Async = true }))
            {
                // Moving to content skips the XML declaration, so ReadFromAsync starts on the Note
                // element.
                await reader.MoveToContentAsync();
                var fromXml = await new NoteXmlSerializer().DeserializeAsync(reader);
                Assert.Equal((note.Title, note.Count), (fromXml.Title, fromXml.Count));
            }

            var json = new HttpResponseMessage { Content = JsonContent.Create(note, new NoteJsonSerializer(), w => new NewtonsoftJsonWriter(w)) };
            Assert.Equal(CommonMediaTypes.ApplicationJson, json.Content.Headers.ContentType.MediaType);
            var fromJson = await json.DeserializeJsonContentAsync(new NoteJsonSerializer(), r => new BridgingJsonReader(r));
            Assert.Equal((note.Title, note.Count), (fromJson.Title, fromJson.Count));
        }

        [Fact]
        public async Task RootNamespacesAreDeclaredOnTheRootAndTheFirstUriForAPrefixWins()
        {
            var content = XmlContent.Create(new Note { Title = "t" }, new NoteXmlSerializer(), "Note", Ns);
            content.AddRootNamespace("a", "urn:first");
            // The second URI for prefix "a" must not replace the first; the attribute checked
            // below has to stay "urn:first".
            content.AddRootNamespace("a", "urn:second");

            var root = XElement.Parse(await content.ReadAsStringAsync());

            Assert.Equal(XName.Get("Note", Ns), root.Name);
            Assert.Equal("urn:first", root.Attribute(XNamespace.Xmlns + "a").Value);
        }

        [Fact]
        public async Task JsonReaderContentCopiesTheWholeDocument()
        {
            // 3000000000 does not fit in an Int32, and the nested empty object tests depth. The
            // compact output must match the input exactly, so number forms, literal types and the
            // absence of whitespace are all preserved.
            const string json = "{\"a\":[1,3000000000,1.5,true,null,\"x\"],\"b\":{\"c\":{}}}";
            var content = new JsonReaderContent(new BridgingJsonReader(new StringReader(json)), w => new NewtonsoftJsonWriter(w));

            Assert.Equal(json, await content.ReadAsStringAsync());
        }
    }
}
