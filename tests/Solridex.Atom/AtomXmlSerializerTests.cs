/*
 * Tests round-trip Atom serialization through AtomXmlSerializer: WriteAsync serializes a Document
 * into a string, and ReadAsync parses that string back into a Document. The first test builds a
 * feed with two entries and checks that the title, dates, author, links, an element extension,
 * plain text and raw XML content all come back. The date theory pins how Updated is written:
 * midnight UTC as a bare date, other UTC times with Z, and other offsets kept. The last theory
 * expects entries with no id, no title or a non-plain title to fail with an
 * InvalidOperationException.
 */
using System.Text;
using System.Xml;
using Solridex.Atom;
using Solridex.Atom.Serializer;
using Xunit;

namespace Solridex.Tests.Atom
{
    public class AtomXmlSerializerTests
    {
        /// <summary>
        /// Async must be set on the writer because the serializer calls the async XmlWriter
        /// methods. Disposing the writer before ToString flushes its buffered output into the
        /// builder; without the using block the string could be cut short.
        /// </summary>
        static async Task<string> WriteAsync(Document document)
        {
            var builder = new StringBuilder();
            using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { Async = true, OmitXmlDeclaration = true }))
            {
                await new AtomXmlSerializer().SerializeAsync(document, writer);
            }
            return builder.ToString();
        }

        /// <summary>
        /// The reader also needs Async, because DeserializeAsync reads with the async XmlReader
        /// API.
        /// </summary>
        static async Task<Document> ReadAsync(string xml)
        {
            using var reader = XmlReader.Create(new StringReader(xml), new XmlReaderSettings { Async = true });
            return await new AtomXmlSerializer().DeserializeAsync(reader);
        }

        [Fact]
        public async Task EntriesWithTextAndXmlContentLinksAndAuthorRoundTrip()
        {
            // The escaped ampersand and the default namespace must survive unchanged, because the
            // last assertion compares XmlString to this exact text.
            const string patient = "<Patient xmlns=\"urn:test:model\"><Name>Doe &amp; Co</Name></Patient>";
            var feed = new Feed { Id = new Uri("urn:uuid:feed-1"), Title = "Jobs", Updated = new DateTimeOffset(2020, 5, 1, 0, 0, 0, TimeSpan.Zero) };
            feed.Entries.Add(new Entry
            {
                Id = new Uri("urn:uuid:entry-1"),
                Title = "Note",
                Updated = new DateTimeOffset(2020, 5, 1, 10, 0, 0, TimeSpan.FromHours(2)),
                Author = new Person("Dr. Smith"),
                Links = { new Link(new Uri("http://127.0.0.1/jobs/1"), "alternate"), new Link(new Uri("http://127.0.0.1/jobs/1/audio"), "edit-media", "Audio", "audio/wav") },
                ElementExtensions = { new ElementExtension("Priority", "urn:test:ext", 3) },
                Content = new TextContent("a < b"),
            });
            feed.Entries.Add(new Entry { Id = new Uri("urn:uuid:entry-2"), Title = "Patient", Updated = feed.Updated, Content = new XmlStringContent("application/xml", patient) });

            // The deserializer returns a Document, and it must recognise a feed root and build a
            // Feed from it.
            var read = Assert.IsType<Feed>(await ReadAsync(await WriteAsync(feed)));

            Assert.Equal("Jobs", read.Title.ToString());
            Assert.Equal(feed.Updated, read.Updated);
            Assert.Equal(2, read.Entries.Count);
            var first = read.Entries[0];
            Assert.Equal(new Uri("urn:uuid:entry-1"), first.Id);
            // DateTimeOffset equality compares the UTC instant, so the +02:00 value passes as long
            // as 08:00Z comes back, even if it uses a different offset.
            Assert.Equal(feed.Entries[0].Updated, first.Updated);
            Assert.Equal("Dr. Smith", first.Author.Name);
            // A null Title or MediaType interpolates as empty, so "alternate|||uri" checks that
            // the first link got only a rel and a URI back, in the order written.
            Assert.Equal(new[] { "alternate|||http://127.0.0.1/jobs/1", "edit-media|Audio|audio/wav|http://127.0.0.1/jobs/1/audio" },
                first.Links.Select(l => $"{l.Rel}|{l.Title}|{l.MediaType}|{l.Uri}"));
            var extension = Assert.Single(first.ElementExtensions);
            // The extension value was the integer 3 and is read back as the string "3".
            Assert.Equal(("urn:test:ext", "Priority", "3"), (extension.Namespace, extension.LocalName, extension.Value));
            var text = Assert.IsType<TextContent>(first.Content);
            // Plain text content comes back with a null Type, and the "<" arrives unescaped.
            Assert.Equal(("a < b", (string)null), (text.Text, text.Type));
            var xml = Assert.IsType<XmlStringContent>(read.Entries[1].Content);
            Assert.Equal("application/xml", xml.Type);
            Assert.Equal(patient, xml.XmlString);
        }

        [Theory]
        [InlineData("2020-05-01T00:00:00+00:00", "2020-05-01")]
        [InlineData("2020-05-01T10:30:00+00:00", "2020-05-01T10:30:00Z")]
        [InlineData("2020-05-01T10:30:00+02:00", "2020-05-01T10:30:00+02:00")]
        public async Task UpdatedIsWrittenAsAnAtomDate(string updated, string expected)
        {
            var xml = await WriteAsync(new Entry { Id = new Uri("urn:x"), Title = "t", Updated = DateTimeOffset.Parse(updated) });
            Assert.Contains($"<updated>{expected}</updated>", xml);
            Assert.Equal(DateTimeOffset.Parse(updated), (await ReadAsync(xml)).Updated);
        }

        /// <summary>
        /// A Text subclass with no plain-text content, used to trigger the "Only plain text"
        /// refusal.
        /// </summary>
        class HtmlText : Text { }

        /// <summary>
        /// Each case pairs an invalid entry with a fragment that the exception message must
        /// contain.
        /// </summary>
        public static TheoryData<Entry, string> InvalidEntries => new()
        {
            { new Entry { Title = "t" }, "missing id" },
            { new Entry { Id = new Uri("urn:x") }, "without a title" },
            { new Entry { Id = new Uri("urn:x"), Title = new HtmlText() }, "Only plain text" },
        };

        [Theory]
        [MemberData(nameof(InvalidEntries))]
        public async Task EntriesWithoutIdOrPlainTitleAreRefused(Entry entry, string message)
        {
            // The exception comes out of SerializeAsync inside WriteAsync, so nothing has to be
            // read back.
            var error = await Assert.ThrowsAsync<InvalidOperationException>(() => WriteAsync(entry));
            Assert.Contains(message, error.Message);
        }
    }
}
