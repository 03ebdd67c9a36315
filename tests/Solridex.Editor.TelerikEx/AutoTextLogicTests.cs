/*
 * Drives AutoTextLogic.OnWordEnded on a plain-text document with the caret placed at its end. The
 * logic takes the word before the caret and offers it to its listeners as an AutoTextWord. If a
 * listener sets a Replacement, the word is replaced in the document, OnAutoTextComplete is called
 * and the method returns true. Otherwise the text is left as it was and it returns false.
 */
using Solridex.Editor.Common;
using Solridex.Editor.TelerikEx;
using Solridex.Editor.TelerikEx.AutoText;
using Telerik.Windows.Documents.FormatProviders.Txt;
using Telerik.Windows.Documents.Model;
using Xunit;

namespace Solridex.Tests.TelerikEx;

public class AutoTextLogicTests
{
    /// <summary>
    /// Records every offered word. It sets a text replacement only for words found in its
    /// dictionary, and it counts completion calls.
    /// </summary>
    private sealed class Listener : IAutoTextListener
    {
        private readonly Dictionary<string, string> _entries;
        public Listener(Dictionary<string, string> entries) => _entries = entries;
        public List<AutoTextWord> Offered { get; } = new();
        public int Completed { get; private set; }

        public void OnAutoText(IEditor sender, AutoTextWord autoTextWord)
        {
            Offered.Add(autoTextWord);
            if (_entries.TryGetValue(autoTextWord.Word, out var text))
                autoTextWord.Replacement = new TextAutoTextReplacement(text);
        }

        public void OnAutoTextComplete(IEditor editor) => Completed++;
    }

    /// <summary>
    /// The caret is moved to the end, so the last word of the text is the one offered.
    /// </summary>
    private static (AutoTextLogic, RadDocument, Listener) Setup(string text)
    {
        // No editor control here: the look-up is driven directly, as the key hook would.
        var logic = new AutoTextLogic(null);
        var listener = new Listener(new Dictionary<string, string> { ["bp"] = "blood pressure", ["d/c"] = "discharge" });
        logic.AddAutoTextListener(listener);
        var document = new TxtFormatProvider().Import(text);
        document.CaretPosition.MoveToLastPositionInDocument();
        return (logic, document, listener);
    }

    [Fact]
    public void Word_before_the_caret_is_replaced_by_the_listeners_text()
    {
        var (logic, document, listener) = Setup("Check bp");

        Assert.True(logic.OnWordEnded(document, AutoTextKeyType.Space, new AutoTextSettings()));

        // The key that ended the word is handed on with the offered word.
        Assert.Equal("bp", Assert.Single(listener.Offered).Word);
        Assert.Equal(AutoTextKeyType.Space, listener.Offered[0].KeyType);
        Assert.Equal(1, listener.Completed);
        Assert.Equal("Check blood pressure", document.Sections.First.Blocks.OfType<Paragraph>().First().GetText());
    }

    [Theory]
    [InlineData("Check bpx", false, "bpx")]     // no entry: nothing replaced
    [InlineData("Check d/c", false, "c")]       // a slash splits the word unless special characters are allowed
    public void Word_without_an_entry_is_offered_but_left_alone(string text, bool allowSpecial, string offered)
    {
        var (logic, document, listener) = Setup(text);

        // Whether or not any word is matched, the word is still offered, but nothing is replaced,
        // the completion count stays 0 and the method returns false.
        Assert.False(logic.OnWordEnded(document, AutoTextKeyType.Period, new AutoTextSettings { AllowSpecialCharactersInTriggers = allowSpecial }));

        Assert.Equal(offered, Assert.Single(listener.Offered).Word);
        Assert.Equal(0, listener.Completed);
        Assert.Equal(text, document.Sections.First.Blocks.OfType<Paragraph>().First().GetText());
    }

    [Fact]
    public void Trigger_with_special_characters_is_replaced_when_allowed()
    {
        var (logic, document, _) = Setup("Plan d/c");

        // With special characters allowed, the whole of "d/c" is offered and matches its entry.
        // With them disallowed, only "c" after the slash would be offered.
        Assert.True(logic.OnWordEnded(document, AutoTextKeyType.Enter, new AutoTextSettings { AllowSpecialCharactersInTriggers = true }));

        Assert.Equal("Plan discharge", document.Sections.First.Blocks.OfType<Paragraph>().First().GetText());
    }
}
