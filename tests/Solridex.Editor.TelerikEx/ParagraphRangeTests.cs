using Solridex.Editor.TelerikEx;
using Telerik.Windows.Documents.Model;
using Xunit;

namespace Solridex.Tests.TelerikEx;

public class ParagraphRangeTests
{
    // A spellcheck finding is an index into the paragraph's cached text; the map must turn it
    // back into the document range holding that word, across span boundaries.
    [Theory]
    [InlineData("teh", 5)]
    [InlineData("word", 9)]
    public void MapFromIndexInText_FindsTheWordsRange(string word, int index)
    {
        var document = new RadDocument();
        var section = new Section();
        var paragraph = new Paragraph();
        paragraph.Inlines.Add(new Span("Some "));
        paragraph.Inlines.Add(new Span("teh wo"));
        paragraph.Inlines.Add(new Span("rd here"));
        section.Blocks.Add(paragraph);
        document.Sections.Add(section);

        var range = new ParagraphRange(paragraph);

        Assert.Equal("Some teh word here", range.CachedText);
        Assert.Equal(word, range.Map.MapFromIndexInText(index, word.Length).Text);
        Assert.True(range.IsIntact);
        paragraph.Inlines.Add(new Span("!"));
        Assert.False(range.IsIntact);
    }
}
