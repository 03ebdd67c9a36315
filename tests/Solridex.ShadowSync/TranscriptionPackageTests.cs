/*
 * Writes a TranscriptionPackage holding a WorkItem and HTML content to a memory stream, rewinds
 * the stream and reads the package back. It checks that the content, its media type and the work
 * item fields survive. The comment and the content contain non-ASCII characters, so the test also
 * covers how the package handles text encoding.
 */
using Solridex.ShadowSync;
using Solridex.ShadowSync.Model;
using Xunit;

namespace Solridex.Tests.ShadowSync;

public class TranscriptionPackageTests
{
    [Fact]
    public async Task PackageGivesBackTheWorkItemAndContent()
    {
        var workItem = new WorkItem
        {
            TranscriptionID = 77,
            Comments = "Bitte prüfen",
            DueDate = new DateTimeOffset(2022, 1, 2, 3, 4, 5, TimeSpan.Zero),
            Dictation = new DictationInfo { ReceiptCode = "R-1" },
        };
        const string html = "<html><body><p>Blood pressure 120/80 – stable ✓</p></body></html>";

        using var stream = new MemoryStream();
        await TranscriptionPackage.WritePackageAsync(stream, new TranscriptionPackage(workItem, html, TranscriptionPackage.HTMLMediaType));
        // Writing leaves the position at the end of the stream, so without rewinding the reader
        // would start at the end.
        stream.Position = 0;
        var package = await TranscriptionPackage.ReadPackageAsync(stream);

        Assert.Equal(html, package.Content);
        Assert.Equal("text/html", package.ContentMediaType.MediaType);
        Assert.Equal(77, package.WorkItem.TranscriptionID);
        Assert.Equal("Bitte prüfen", package.WorkItem.Comments);
        Assert.Equal(workItem.DueDate, package.WorkItem.DueDate);
        Assert.Equal("R-1", package.WorkItem.Dictation.ReceiptCode);
    }
}
