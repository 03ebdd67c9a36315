// Stands for an outside grammar checking engine (none is served and no part holds one): the editor
// hands it paragraphs to check. This stand-in knows no grammar rules and reports no findings.
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.GrammarCheck;

/// <summary>One problem the engine found in a checked text.</summary>
public record GrammarFinding(int Offset, int Length, string Message);

public class GrammarChecker
{
    /// <summary>The problems in <paramref name="text"/>; the stand-in finds none.</summary>
    public Task<IReadOnlyList<GrammarFinding>> CheckAsync(string text, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        return Task.FromResult<IReadOnlyList<GrammarFinding>>(new List<GrammarFinding>());
    }
}
