/*
 * Checks that a writer from NewtonsoftJsonWriter.Create writes compact JSON to the stream as soon
 * as the closing token is written, with no flush or dispose before the stream is read.
 */
using System.Text;
using Solridex.Core;
using Solridex.Core.Json;
using Xunit;

namespace Solridex.Tests.CoreJson;

public class NewtonsoftJsonWriterTests
{
    [Fact]
    public void Json_written_through_Create_reaches_the_stream()
    {
        var stream = new MemoryStream();
        IJsonWriter writer = NewtonsoftJsonWriter.Create(stream);
        writer.WriteStartObject();
        writer.WritePropertyName("name");
        writer.WriteString("Ann");
        writer.WritePropertyName("tags");
        writer.WriteStartArray();
        writer.WriteNumber(41);
        writer.WriteEndArray();
        writer.WriteEndObject();

        Assert.Equal("{\"name\":\"Ann\",\"tags\":[41]}", Encoding.UTF8.GetString(stream.ToArray()));
    }
}
