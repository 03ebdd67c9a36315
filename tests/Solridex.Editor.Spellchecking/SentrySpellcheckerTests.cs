using Solridex.Editor.Common.Spellchecking;
using Solridex.Editor.Spellchecking.Sentry;
using Solridex.Editor.Spellchecking.Spellchecking.Sentry;
using Xunit;

namespace Solridex.Tests.EditorSpellchecking;

// The engine's licence key stays in force and this build holds none, so every path stops at the
// engine's refusal; these tests check that refusal and what is (not) left behind.
public class SentrySpellcheckerTests
{
    [Fact]
    public void SpellcheckWithoutLicenceKeyIsRefused()
    {
        using var spellchecker = new SentrySpellchecker();
        var ex = Assert.Throws<SpellcheckEngineException>(() => spellchecker.CheckText("teh patient", Array.Empty<string>()));
        Assert.Equal(SpellingCheckerEngine.UnlicensedError, ex.ErrorCode);
        // A refused session is not kept half-open: the next request is refused the same way.
        Assert.Throws<SpellcheckEngineException>(() => spellchecker.GetSuggestions("teh"));
    }

    [Fact]
    public void CompilingAWordListIsRefusedAndLeavesNoCompiledFile()
    {
        var words = Path.Combine(Path.GetTempPath(), "sentry-test-" + Guid.NewGuid().ToString("N") + ".tlx");
        File.WriteAllLines(words, new[] { "patient", "fever" });
        try
        {
            var ex = Assert.Throws<SpellcheckEngineException>(() => new CachedJitCompiledDictionary(words, "en-US"));
            Assert.Equal(SpellingCheckerEngine.UnlicensedError, ex.ErrorCode);
            Assert.Empty(Directory.GetFiles(Path.GetTempPath(), Path.GetFileNameWithoutExtension(words) + "-*.clx"));
        }
        finally
        {
            File.Delete(words);
        }
    }

    [Fact]
    public void LexiconNeedsAnOpenSession()
    {
        var ex = Assert.Throws<SpellcheckEngineException>(() => new SsceLex(0, "words.clx"));
        Assert.Equal(SpellingCheckerEngine.InvalidSessionError, ex.ErrorCode);
        Assert.Contains("dictionary: words.clx", ex.Message);
    }
}
