// Stands for an outside grammar checking engine (none is served and no part holds one): the editor
// hands it paragraphs to check. This stand-in knows two plain rules: a word written twice in a row,
// and a sentence that starts with a lower-case letter.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.GrammarCheck;

/// <summary>One problem the engine found in a checked text.</summary>
public record GrammarFinding(int Offset, int Length, string Message);

public class GrammarChecker
{
    // The same word twice, with only white space between ("the the", "The the").
    private static readonly Regex DoubledWord = new(@"\b(\w+)\s+\1\b", RegexOptions.IgnoreCase);

    // The first word of the text or of a sentence after ".", "!" or "?" when it begins in lower case.
    private static readonly Regex LowerCaseSentenceStart = new(@"(?<=^\s*|[.!?]\s+)\p{Ll}\w*");

    /// <summary>The problems in <paramref name="text"/>, in the order they stand in it.</summary>
    public Task<IReadOnlyList<GrammarFinding>> CheckAsync(string text, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var findings = DoubledWord.Matches(text).Select(m => new GrammarFinding(m.Index, m.Length, $"The word \"{m.Groups[1].Value}\" is repeated."))
            .Concat(LowerCaseSentenceStart.Matches(text).Select(m => new GrammarFinding(m.Index, m.Length, "A sentence should start with a capital letter.")))
            .OrderBy(i => i.Offset)
            .ToList();
        return Task.FromResult<IReadOnlyList<GrammarFinding>>(findings);
    }
}
