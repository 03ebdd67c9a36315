/*
 * Reads Atom feeds and entries from HTTP responses. Each entry's XML content becomes a WorkItem
 * through ModelAtomContentVisitor, and ContainerFactory then wraps that item with the entry's id
 * and links in a WorkItemContainer. Two tests send content over real HTTP to a LoopbackListener:
 * an echoed AtomHttpContent entry read back into a container, and a captured TranscriptionPackage
 * body reopened as a package.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using Solridex.Atom;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.ShadowSync;
using Solridex.ShadowSync.Model;
using Xunit;

namespace Solridex.Tests.ServiceProxy;

public class AtomContainerTests
{
    /// <summary>
    /// The XML namespace of the WorkItem element inside each entry's content.
    /// </summary>
    private const string ShadowSync = "http://solridex.com/ShadowSync";

    /// <summary>
    /// Two steps: the visitor turns the content into a WorkItem, and GetContainer, reached through
    /// the factory interface, attaches the entry's id and links.
    /// </summary>
    private static async Task<WorkItemContainer> ToContainerAsync(Entry entry)
    {
        var workItem = await entry.Content.ApplyVisitor(new ModelAtomContentVisitor<WorkItem>());
        return ((IContainerFactory<WorkItem, WorkItemContainer>)new ContainerFactory()).GetContainer(workItem, entry);
    }

    /// <summary>
    /// A feed response becomes one container per entry, each with its work item and the links
    /// that entry has; a link it lacks stays null.
    /// </summary>
    [Fact]
    public async Task WorkItemFeed_IsReadIntoContainersWithTheirLinks()
    {
        // Links are told apart by rel and title: "related" with Transcription, Dictation or
        // Package, and "edit-media" for the media link. Entry 1 has no Package link and entry 2
        // has only one.
        var feed = $@"<feed xmlns=""http://www.w3.org/2005/Atom""><id>http://127.0.0.1/pool</id><title>Pool</title>
<entry><id>http://127.0.0.1/wi/1</id><title>1</title>
 <link rel=""related"" title=""Transcription"" href=""http://127.0.0.1/wi/1/t"" />
 <link rel=""related"" title=""Dictation"" href=""http://127.0.0.1/wi/1/d"" />
 <link rel=""edit-media"" href=""http://127.0.0.1/wi/1/media"" type=""audio/mpeg"" />
 <content type=""application/xml""><WorkItem xmlns=""{ShadowSync}""><Priority>2</Priority><ReceiptCode>R-1</ReceiptCode></WorkItem></content></entry>
<entry><id>http://127.0.0.1/wi/2</id><title>2</title>
 <link rel=""related"" title=""Package"" href=""http://127.0.0.1/wi/2/p"" />
 <content type=""application/xml""><WorkItem xmlns=""{ShadowSync}""><ReceiptCode>R-2</ReceiptCode></WorkItem></content></entry></feed>";
        // The response is given the Atom media type before ReadAsFeedAsync parses it.
        using var response = new HttpResponseMessage { Content = new StringContent(feed, Encoding.UTF8, "application/atom+xml") };

        var containers = new List<WorkItemContainer>();
        foreach (var entry in (await response.ReadAsFeedAsync()).Entries)
        {
            containers.Add(await ToContainerAsync(entry));
        }

        // Receipt codes in feed order show that one container is made per entry, in order.
        Assert.Equal(new[] { "R-1", "R-2" }, containers.Select(c => c.Content.ReceiptCode));
        Assert.Equal(2, containers[0].Content.Priority);
        Assert.Equal(new Uri("http://127.0.0.1/wi/1"), containers[0].Id);
        Assert.Equal(new Uri("http://127.0.0.1/wi/1/t"), containers[0].TranscriptionURL);
        Assert.Equal(new Uri("http://127.0.0.1/wi/1/d"), containers[0].DictationURL);
        Assert.Equal(new Uri("http://127.0.0.1/wi/1/media"), containers[0].EditMediaURL);
        Assert.Null(containers[0].PackageURL);
        Assert.Equal(new Uri("http://127.0.0.1/wi/2/p"), containers[1].PackageURL);
        Assert.Null(containers[1].TranscriptionURL);
        Assert.Null(containers[1].EditMediaURL);
    }

    /// <summary>
    /// A work item sent to a loopback listener as AtomHttpContent, with the factory's model
    /// serializer, comes back in the echoed entry with its id and links.
    /// </summary>
    [Fact]
    public async Task ModelObject_SentAsAtomHttpContent_IsReadBack()
    {
        IContainerFactory<WorkItem, WorkItemContainer> factory = new ContainerFactory();
        // The work item is serialized with the factory's own model serializer as a WorkItem
        // element in the ShadowSync namespace. The "<" in Comments checks that escaping survives
        // the round trip.
        var entry = new Entry
        {
            Id = new Uri("http://127.0.0.1/wi/7"),
            Title = "7",
            Content = Content.Create(new WorkItem { ReceiptCode = "R-7", Comments = "a < b" }, factory.GetModelSerializer(), "WorkItem", ShadowSync),
        };
        // A related link titled "Work Item History" must come back as WorkItemHistoryURL.
        entry.Links.Add(new Link(new Uri("http://127.0.0.1/wi/7/history"), "related", "Work Item History"));
        // The listener writes the request body back as the response body, so the reply is the
        // entry that was sent.
        using var echo = new LoopbackListener((body, response) => response.OutputStream.WriteAsync(body).AsTask());
        using var client = new HttpClient();

        using var response = await client.PostAsync(echo.BaseUri, new AtomHttpContent(entry));
        var container = await ToContainerAsync(await response.ReadAsEntryAsync());

        Assert.Equal(entry.Id, container.Id);
        Assert.Equal("R-7", container.Content.ReceiptCode);
        Assert.Equal("a < b", container.Content.Comments);
        Assert.Equal(new Uri("http://127.0.0.1/wi/7/history"), container.WorkItemHistoryURL);
    }

    /// <summary>
    /// A transcription package sent to a loopback listener arrives as a package that opens to the
    /// same work item, content and content media type.
    /// </summary>
    [Fact]
    public async Task TranscriptionPackageBody_OpensAsThePackageItWasMadeFrom()
    {
        var package = new TranscriptionPackage(new WorkItem { ReceiptCode = "R-9" }, "<p>Seen today.</p>", TranscriptionPackage.HTMLMediaType);
        byte[] received = null;
        // The listener only keeps the request body and writes nothing back; the status is still
        // checked as OK.
        using var listener = new LoopbackListener((body, response) => { received = body; return Task.CompletedTask; });
        using var client = new HttpClient();

        using var response = await client.PostAsync(listener.BaseUri, new TranscriptionPackageHttpContent(package));
        // The captured bytes are reopened with ReadPackageAsync, and the work item, content and
        // content media type are compared with the original package.
        var read = await TranscriptionPackage.ReadPackageAsync(new MemoryStream(received));

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal("R-9", read.WorkItem.ReceiptCode);
        Assert.Equal(package.Content, read.Content);
        Assert.Equal(package.ContentMediaType, read.ContentMediaType);
    }
}
