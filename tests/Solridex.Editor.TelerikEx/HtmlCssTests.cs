/*
 * Checks the CSS model used by the HTML format provider. Declarations are parsed into a CssStyle
 * and computed against a parent style. ToString(root) writes the CSS back, merging four equal
 * border sides into one shorthand. Colours are reduced to one form, an invalid border shorthand is
 * ignored, decimals are written with a period under a comma culture, and em font sizes resolve
 * against the parent.
 */
using System.Globalization;
using Solridex.Editor.TelerikEx.FormatProviders.Html;
using Xunit;

namespace Solridex.Tests.TelerikEx;

// The HTML exporter and importer themselves need PresentationCore (fonts, colours) at run time, so
// only the CSS they write and read is tested here.
public class HtmlCssTests
{
    /// <summary>
    /// With no parent, the result is computed as a root style.
    /// </summary>
    private static CssStyle Computed(string declarations, CssStyle parent = null) =>
        new CssStyle(CssStyle.ParseCssDeclarations(declarations)).GetComputedStyle(parent);

    [Theory]
    // Four equal sides shorten to one border shorthand.
    [InlineData("display:table;border-top:1px solid #000000;border-right:1px solid #000000;border-bottom:1px solid #000000;border-left:1px solid #000000", "border:1px solid #000000;")]
    // Unequal sides keep one shorthand per side.
    [InlineData("display:table;border-top:2px dashed red;border-left:1px solid #000000", "border-top:2px dashed #FF0000;border-left:1px solid #000000;")]
    public void ExportedCssIsShortenedAndReadsBackToTheSameBorders(string declarations, string expected)
    {
        var root = Computed("font-size:12pt");
        var style = Computed(declarations, root);

        string css = style.ToString(root);

        // Both strings are parsed before comparing, so the check is on the declarations
        // themselves. Each of the twelve border longhands must then read back unchanged.
        Assert.Equal(CssStyle.ParseCssDeclarations(expected), CssStyle.ParseCssDeclarations(css));
        var reread = Computed(css, root);
        foreach (var side in new[] { "top", "right", "bottom", "left" })
        {
            foreach (var part in new[] { "width", "style", "color" })
            {
                Assert.Equal(style[$"border-{side}-{part}"], reread[$"border-{side}-{part}"]);
            }
        }
    }

    [Theory]
    [InlineData("red", "#FF0000")]
    [InlineData("#0a0", "#00AA00")]
    [InlineData("rgb(255, 128, 0)", "#FF8000")]
    [InlineData("rgba(0,0,0,0)", "transparent")]
    [InlineData("no-such-colour", "#000000")] // rejected: the inherited colour stays
    public void ColoursComputeToOneForm(string specified, string expected)
    {
        // The parent computed from an empty string gives the inherited colour #000000, which an
        // invalid value leaves in place.
        Assert.Equal(expected, Computed($"color:{specified}", Computed(string.Empty))["color"]);
    }

    [Fact]
    public void BorderShorthandWithAnUnknownPartIsIgnored()
    {
        // The unknown word "bogus" rejects the whole shorthand, so the left border keeps its
        // computed defaults and not the shorthand's values.
        var style = Computed("border:1px solid red bogus", Computed(string.Empty));

        Assert.Equal("none", style["border-left-style"]);
        Assert.Equal("3px", style["border-left-width"]);
    }

    [Fact]
    public void DecimalLengthsReadAndWriteWithAPeriodInAnyCulture()
    {
        var culture = CultureInfo.CurrentCulture;
        // sl-SI uses a comma as its decimal separator, so parsing or formatting that follows the
        // current culture would break "1.5" and "10.5pt".
        CultureInfo.CurrentCulture = new CultureInfo("sl-SI");
        try
        {
            var parent = Computed("line-height:1.5em", Computed(string.Empty));
            var style = Computed("font-size:10.5pt;line-height:1.5", parent);

            // An em line height stays in em, and a unitless line height stays unitless rather than
            // being resolved.
            Assert.Equal(("1.5em", "10.5pt", "1.5"), (parent["line-height"], style["font-size"], style["line-height"]));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void FontShorthandWithARelativeSizeIsApplied()
    {
        // A font size of 1.5em against a parent of 12pt is 18pt.
        var style = Computed("font:1.5em Arial", Computed("font-size:12pt"));

        Assert.Equal("18pt", style["font-size"]);
        Assert.Equal("Arial", style["font-family"]);
    }
}
