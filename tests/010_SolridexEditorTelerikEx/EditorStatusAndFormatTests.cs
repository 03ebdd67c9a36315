using Solridex.Editor.Common;
using Solridex.Editor.Common.Spellchecking;
using Solridex.InScribe;
using Solridex.InScribe.ServiceProxy;
using Telerik.Licensing;
using Xunit;

namespace Solridex.Tests.TelerikEx;

// The editor itself is a WPF control, so these go through what its lines rest on.
public class EditorStatusAndFormatTests
{
    // The engine wrapper reports a doubled word as DoubleWord and the end of the text as EndOfFile.
    // SCAYT (DoubleWord, Done), the producer (Double, Correct) and GetAllSpellingErrors (Repeated,
    // Success) must read the same statuses, or they stop on "unknown result" or never end.
    [Fact]
    public void A_doubled_word_and_the_end_of_a_check_read_alike_in_every_spellcheck_loop()
    {
        Assert.Equal(CheckResultStatus.DoubleWord, CheckResultStatus.Double);
        Assert.Equal(CheckResultStatus.DoubleWord, CheckResultStatus.Repeated);
        Assert.Equal(CheckResultStatus.EndOfFile, CheckResultStatus.Done);
        Assert.Equal(CheckResultStatus.EndOfFile, CheckResultStatus.Correct);
        Assert.Equal(CheckResultStatus.EndOfFile, CheckResultStatus.Success);
    }

    [Fact]
    public void CDAR2_content_is_handled_as_CDA()
    {
        Assert.Equal(ContentFormat.CDA, ContentFormat.CDAR2);
        Assert.Equal(ContentTypes.CDAUri, ContentFormat.CDAR2.GetServiceProxyContentType());
    }

    [Fact]
    public void The_editors_licence_key_leaves_the_product_unlicensed()
    {
        TelerikLicensing.Register("<TELERIK_LICENSE_KEY>");

        Assert.False(TelerikLicensing.IsLicensed);
        Assert.Contains("not valid", TelerikLicensing.LicenseMessage);
    }
}
