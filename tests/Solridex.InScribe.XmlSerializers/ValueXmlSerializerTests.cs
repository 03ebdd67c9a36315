/*
 * Round-trips single values through the XML value serializers. WriteAsync opens an element named v
 * and lets the serializer write its content and end tag, and ReadAsync positions a reader on that
 * element and hands it over. The tests cover round trips of dates, times, numbers, URIs, booleans,
 * integers and secure strings. They also cover inputs refused with FormatException, readers that
 * yield null or a default, and numbers under a comma-decimal culture. Several tests set
 * CurrentCulture, so their results depend on the culture the serializers see when they run.
 */
using System.Globalization;
using System.Net;
using System.Text;
using System.Xml;
using Solridex.Core;
using Solridex.InScribe.XmlSerializers;
using Xunit;

namespace Solridex.Tests.InScribeXmlSerializers
{
    public class ValueXmlSerializerTests
    {
        // The serializers write the content and end tag of an element the caller opened.
        static async Task<string> WriteAsync<T>(IXmlSerializer<T> serializer, T value)
        {
            var builder = new StringBuilder();
            // The builder holds the full text only once the writer is disposed and flushed, which
            // is why ToString comes after the using block.
            using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("v");
                await serializer.SerializeAsync(value, writer);
            }
            return builder.ToString();
        }

        static Task<T> ReadAsync<T>(IXmlSerializer<T> serializer, string xml)
        {
            var reader = XmlReader.Create(new StringReader(xml));
            // MoveToContent puts the reader on the v start element, the position the serializers
            // read from.
            reader.MoveToContent();
            return serializer.DeserializeAsync(reader);
        }

        static async Task<T> RoundTripAsync<T>(IXmlSerializer<T> serializer, T value) => await ReadAsync(serializer, await WriteAsync(serializer, value));

        [Fact]
        public async Task ValuesRoundTrip()
        {
            // The invariant culture fixes the decimal separator as '.' for this round trip.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // AddTicks gives the time a 0.1234567 s fraction. The full DateTime serializer must
            // keep it, the date-only one drops the time entirely, and the time-only one keeps
            // whole seconds.
            var moment = new DateTime(2020, 1, 31, 14, 5, 9).AddTicks(1234567);

            Assert.Equal(moment.Date, await RoundTripAsync(new DateOnlyXmlObjectSerializer(), moment));
            Assert.Equal(moment, await RoundTripAsync(new DateTimeXmlObjectSerializer(), moment));
            Assert.Equal(new TimeSpan(14, 5, 9), (await RoundTripAsync(new DateTimeWithoutDateXmlObjectSerializer(), moment)).Value.TimeOfDay);
            var offset = new DateTimeOffset(2020, 1, 31, 14, 5, 9, TimeSpan.FromHours(2));
            Assert.Equal(offset, await RoundTripAsync(new DateTimeOffsetParseXmlObjectSerializer(), offset));
            // The TimeSpan is written as a plain number of seconds, including the fraction.
            Assert.Equal("<v>120.5</v>", await WriteAsync(new TimeSpanInSecondsXmlSerializer(), TimeSpan.FromSeconds(120.5)));
            Assert.Equal(TimeSpan.FromSeconds(120.5), await RoundTripAsync(new TimeSpanInSecondsXmlSerializer(), TimeSpan.FromSeconds(120.5)));
            // Null survives the round trip as null rather than as zero.
            Assert.Null(await RoundTripAsync(new TimeSpanInSecondsXmlSerializer(), null));
            Assert.Equal(1234.5m, await RoundTripAsync<decimal?>(new DecimalCurrentCultureXmlSerializer(), 1234.5m));
            Assert.Equal(0.25, await RoundTripAsync<double?>(new DoubleCurrentCultureXmlSerializer(), 0.25));
            Assert.Equal(new Uri("jobs/1?x=2", UriKind.Relative), await RoundTripAsync<Uri>(new RelativeUriXmlObjectSerializer(), new Uri("jobs/1?x=2", UriKind.Relative)));
            Assert.True(await RoundTripAsync(new CheaterBooleanXmlObjectSerializer(), true));
            Assert.Equal(-42, await RoundTripAsync(new CheaterInt32XmlObjectSerializer(), -42));
            // The SecureString is unwrapped through NetworkCredential to compare its text.
            Assert.Equal("s3cret", new NetworkCredential("", await RoundTripAsync(new SecureStringXmlSerializer(), new NetworkCredential("", "s3cret").SecurePassword)).Password);
        }

        [Theory]
        [InlineData("decimal", "12a")]
        [InlineData("double", "1.2.3x")]
        [InlineData("uri", "http://127.0.0.1/absolute")]
        public async Task MalformedValuesAreRefused(string kind, string text)
        {
            var xml = $"<v>{text}</v>";
            Func<Task> read = kind switch
            {
                "decimal" => () => ReadAsync<decimal?>(new DecimalCurrentCultureXmlSerializer(), xml),
                "double" => () => ReadAsync<double?>(new DoubleCurrentCultureXmlSerializer(), xml),
                _ => () => ReadAsync<Uri>(new RelativeUriXmlObjectSerializer(), xml),
            };
            // Each text is refused: a trailing letter, two separators, and an absolute URI where a
            // relative one is required.
            await Assert.ThrowsAsync<FormatException>(read);
        }

        [Fact]
        public async Task LenientReadersMapEmptyOrUnparsableTextToNullOrDefault()
        {
            // The date-only reader gives null for text that carries a time.
            Assert.Null(await ReadAsync(new DateOnlyXmlObjectSerializer(), "<v>2020-01-31 10:00</v>"));
            // The full DateTime reader accepts date-only text as midnight.
            Assert.Equal(new DateTime(2020, 1, 31), await ReadAsync(new DateTimeXmlObjectSerializer(), "<v>2020-01-31</v>"));
            Assert.Null(await ReadAsync(new DateTimeWithoutDateXmlObjectSerializer(), "<v>2pm</v>"));
            // "1" reads as false, so this reader does not take 1 for true.
            Assert.False(await ReadAsync(new CheaterBooleanXmlObjectSerializer(), "<v>1</v>"));
            // An empty element reads as 0 rather than null.
            Assert.Equal(0, await ReadAsync(new CheaterInt32XmlObjectSerializer(), "<v/>"));
            Assert.Null(await ReadAsync<decimal?>(new DecimalCurrentCultureXmlSerializer(), "<v></v>"));
            Assert.Null(await ReadAsync(new SecureStringXmlSerializer(), "<v/>"));
        }

        [Fact]
        public async Task CurrentCultureNumbersAreReadBeforeInvariantOnes()
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            // Under de-DE, "2,5" reads as 2.5 because the current culture is tried first.
            Assert.Equal(2.5, await ReadAsync<double?>(new DoubleCurrentCultureXmlSerializer(), "<v>2,5</v>"));
            // Writing uses '.' whatever the current culture.
            Assert.Equal("<v>2.5</v>", await WriteAsync<double?>(new DoubleCurrentCultureXmlSerializer(), 2.5));
        }

        [Fact]
        public async Task WrittenNumbersReadBackUnderACommaCulture()
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Assert.Equal(1.5, await RoundTripAsync<double?>(new DoubleCurrentCultureXmlSerializer(), 1.5));
            // 0.00001 has an exponent in its shortest text, so this checks that such output reads
            // back under a comma culture.
            Assert.Equal(0.00001, await RoundTripAsync<double?>(new DoubleCurrentCultureXmlSerializer(), 0.00001));
            Assert.Equal(1234.5m, await RoundTripAsync<decimal?>(new DecimalCurrentCultureXmlSerializer(), 1234.5m));
        }
    }
}
