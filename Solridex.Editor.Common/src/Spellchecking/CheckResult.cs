using System.Collections.Generic;

namespace Solridex.Editor.Common.Spellchecking;

/// <summary>
/// One finding of ISpellchecker.CheckText: the word at Position in the checked text and its status.
/// Word is never null, so Position + Word.Length always points past the finding.
/// </summary>
public class CheckResult
{
    public string Word { get; set; } = string.Empty;

    public int Position { get; set; }

    public CheckResultStatus Status { get; set; }

    /// <summary>
    /// Filled when suggestions are asked for; a change-list hit carries its replacement instead.
    /// </summary>
    public List<string> Suggestions { get; set; }

    public string Replacement { get; set; }
}
