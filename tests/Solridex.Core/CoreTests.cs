/*
 * Tests how values convert to text and back: injections for dates, enums and nullable ints, a
 * hand-written JSON serializer run through Newtonsoft-based reader and writer, and XML serializers
 * that refuse bad input. Injection tests apply a value, reverse the result and compare it with the
 * start. The JSON test writes a Person, checks the exact text and reads it back. It then reads a
 * looser document under a Swedish culture, which must be restored afterwards. XML cases share one
 * helper that puts the reader on the root element first.
 */
using System.Xml;
using Solridex.Core;
using Solridex.Core.Injections;
using Solridex.Core.Json;
using Solridex.Core.Json.Serializers;
using Solridex.Core.XmlSerializers;
using Xunit;

namespace Solridex.Tests.Core;

public class InjectionTests
{
    public enum Color { Red, Green }

    [Fact]
    public void ValuesGoThroughTheirInjectionsAndBack()
    {
        // A -5:30 offset checks that half-hour offsets survive the round trip.
        var moment = new DateTimeOffset(2018, 9, 19, 20, 41, 16, TimeSpan.FromHours(-5.5));
        var dates = DateTimeOffsetToRFC3339String.Instance;
        Assert.True(dates.TryReverse(dates.Apply(moment), out var date));
        Assert.Equal(moment, date);

        var colors = EnumToString<Color>.Create();
        Assert.Equal("Green", colors.Apply(Color.Green));
        // The default Create() accepts "green" for Green, but Create(false) refuses it.
        Assert.True(colors.TryReverse("green", out var color));
        Assert.Equal(Color.Green, color);

        var ints = NullableInt32ToString.Instance;
        Assert.True(ints.TryReverse(ints.Apply(-42), out var number));
        Assert.Equal(-42, number);
        // Null must also round-trip, so Apply(null) has to give text that TryReverse reads back as
        // null.
        Assert.True(ints.TryReverse(ints.Apply(null), out var none));
        Assert.Null(none);
    }

    [Theory]
    [InlineData("2018-09-19T20:41:16")]    // no offset
    [InlineData("2018-09-19T20:41:16Zx")]  // trailing characters
    [InlineData("2018-9a-19")]             // bad separator
    [InlineData("2018-09-19T20:41:16+99:00")] // offset out of range
    public void MalformedDatesAreRefused(string text)
    {
        // Each case gives false rather than throwing, so callers can branch on the result.
        Assert.False(DateTimeOffsetToRFC3339String.Instance.TryReverse(text, out _));
    }

    [Fact]
    public void RFC3339ReadsDateOnlyAndFractions()
    {
        Assert.Equal(new DateTimeOffset(2018, 9, 19, 0, 0, 0, TimeSpan.Zero), RFC3339Serializer.ParseDateTimeOffset("2018-09-19"));
        // A three-digit fraction gives 250 milliseconds directly.
        Assert.Equal(new DateTimeOffset(2018, 9, 19, 1, 2, 3, 250, TimeSpan.Zero), RFC3339Serializer.ParseDateTimeOffset("2018-09-19T01:02:03.250Z"));
        // Hours beyond 24 carry into days: 30 hours becomes 1 day and 6 hours.
        Assert.Equal(new TimeSpan(1, 6, 0, 0), RFC3339Serializer.ParseTimeSpan("30:00"));
        // 3000000000 is above Int32.MaxValue (2147483647), so the reverse fails.
        Assert.False(NullableInt32ToString.Instance.TryReverse("3000000000", out _));
        Assert.False(EnumToString<Color>.Create(false).TryReverse("green", out _));
    }

    [Fact]
    public void RFC3339FractionsOfAnyLengthAreReadAsMilliseconds()
    {
        Assert.Equal(new DateTimeOffset(2018, 9, 19, 1, 2, 3, 500, TimeSpan.Zero), RFC3339Serializer.ParseDateTimeOffset("2018-09-19T01:02:03.5Z"));
        // Seven fractional digits are cut down to 123 milliseconds, and the +02:00 offset is kept.
        Assert.Equal(new DateTimeOffset(2018, 9, 19, 1, 2, 3, 123, TimeSpan.FromHours(2)), RFC3339Serializer.ParseDateTimeOffset("2018-09-19T01:02:03.1234567+02:00"));
    }
}

public class JsonTests
{
    /// <summary>
    /// Age and Active are nullable so a JSON null can round-trip.
    /// </summary>
    private sealed class Person
    {
        public string Name;
        public int? Age;
        public bool? Active;
        public IReadOnlyCollection<string> Tags;
    }

    private sealed class PersonSerializer : IJsonSerializer<Person>
    {
        public async Task<Person> DeserializeAsync(IJsonReader reader)
        {
            var person = new Person();
            // The callback runs once per property name. The default branch skips the value, so
            // unknown properties such as "extra" are ignored.
            await reader.DeserializePropertiesAsync(async (name, r) =>
            {
                switch (name)
                {
                    case "name": person.Name = await r.DeserializeStringAsync(); break;
                    case "age": person.Age = await r.DeserializeNullableInt32Async(); break;
                    case "active": person.Active = await r.DeserializeNullableBooleanAsync(); break;
                    case "tags": person.Tags = await r.DeserializeArrayAsync(StringSerializer.Instance); break;
                    default: await r.SkipAsync(); break;
                }
            });
            return person;
        }

        public async Task SerializeAsync(Person value, IJsonWriter writer)
        {
            writer.WriteStartObject();
            await writer.WritePropertyAsync("name", value.Name, StringSerializer.Instance);
            await writer.WritePropertyAsync("age", value.Age, NullableInt32Serializer.Instance);
            await writer.WritePropertyAsync("active", value.Active, NullableBooleanSerializer.Instance);
            // Given a collection and an element serializer, this writes the tags as a JSON array.
            await writer.WritePropertyAsync("tags", value.Tags, StringSerializer.Instance);
            writer.WriteEndObject();
        }
    }

    [Fact]
    public async Task AnObjectIsWrittenWithNewtonsoftAndReadBack()
    {
        var person = new Person { Name = "Ann \"Lee\"", Age = 41, Active = null, Tags = new[] { "a", "b" } };
        var text = new StringWriter();
        await new PersonSerializer().SerializeAsync(person, new NewtonsoftJsonWriter(text));
        // The output has no whitespace, escapes embedded quotes and writes null values as null.
        Assert.Equal("{\"name\":\"Ann \\\"Lee\\\"\",\"age\":41,\"active\":null,\"tags\":[\"a\",\"b\"]}", text.ToString());

        var read = await new PersonSerializer().DeserializeDocumentAsync(new NewtonsoftJsonReader(new StringReader(text.ToString())));
        Assert.Equal(person.Name, read.Name);
        Assert.Equal(41, read.Age);
        Assert.Null(read.Active);
        Assert.Equal(new[] { "a", "b" }, read.Tags);

        var culture = System.Globalization.CultureInfo.CurrentCulture;
        // Swedish culture uses a comma as the decimal separator, so this step checks that
        // number-to-text reading does not depend on the culture.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("sv-SE");
        try
        {
            // Fields are out of order, age is a boolean and tags are numbers. The asserts expect
            // true to become 1 and each number to be kept as text. 9007199254740993 is too large
            // for a double to hold exactly.
            var bridged = await new PersonSerializer().DeserializeDocumentStringAsync("{\"age\":true,\"extra\":{\"x\":[1]},\"name\":\"B\",\"tags\":[9007199254740993,2.5]}");
            Assert.Equal(1, bridged.Age);
            Assert.Equal("B", bridged.Name);
            // Numbers read as text keep every digit and a period, whatever the culture.
            Assert.Equal(new[] { "9007199254740993", "2.5" }, bridged.Tags);
        }
        finally
        {
            // The culture is restored in finally so later tests don't run under sv-SE.
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }

    [Theory]
    [InlineData("{\"age\":1.5}")]
    [InlineData("{\"age\":3000000000}")]
    [InlineData("{\"age\":\"7\"}")]
    public async Task NonIntegerAgesAreRefused(string json)
    {
        // A fraction, an Int32 overflow and a quoted string must all fail. Any exception type
        // passes.
        await Assert.ThrowsAnyAsync<Exception>(() =>
            new PersonSerializer().DeserializeDocumentAsync(new NewtonsoftJsonReader(new StringReader(json))));
    }
}

public class ValidatingXmlSerializerTests
{
    public enum Mode { Fast, Slow }

    private static Task<T> Read<T>(IXmlSerializer<T> serializer, string xml)
    {
        var reader = XmlReader.Create(new StringReader(xml));
        // The serializers expect the reader on the root element, so the reader first skips the
        // declaration and whitespace.
        reader.MoveToContent();
        return serializer.DeserializeAsync(reader);
    }

    [Fact]
    public async Task BadBooleansAndEnumsAreRefused()
    {
        Assert.True(await Read(new ValidatingBooleanSerializer(), "<on>True</on>"));
        // Lowercase "slow" is accepted for Slow.
        Assert.Equal(Mode.Slow, await Read(new ValidatingEnumSerializer<Mode>(), "<m>slow</m>"));

        var ex = await Assert.ThrowsAsync<InvalidOperationException>(() => Read(new ValidatingBooleanSerializer(), "<on>1</on>"));
        // The error message names the element, here 'on'.
        Assert.Contains("'on'", ex.Message);
        // An empty element has no value, so it is refused.
        await Assert.ThrowsAsync<InvalidOperationException>(() => Read(new ValidatingBooleanSerializer(), "<on/>"));
        await Assert.ThrowsAsync<InvalidOperationException>(() => Read(new ValidatingEnumSerializer<Mode>(), "<m>Medium</m>"));
    }
}
