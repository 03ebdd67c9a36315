using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.GrammarCheck;
using Telerik.Windows.Documents.FormatProviders.Rtf;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.TextSearch;

namespace Solridex.Editor.TelerikEx;

/// <summary>
/// What the program's main window asks of the editor around a template insert: copies of the
/// document, replacing it (guarded by a one-time token), settling pending edits, selecting the
/// first bracketed field, restarting spell checking, loading the template into the document and
/// checking the grammar of the paragraphs not yet checked.
/// </summary>
public partial class TelerikEditor
{
    private object _issuedSecurityToken;

    /// <summary>The view holding the document shown.</summary>
    public RadRichTextBox TextView => this;

    /// <summary>The document being edited.</summary>
    public RadDocument EditText => Document;

    /// <summary>
    /// A new token on every read; only the last one issued lets LoadDocument replace the document,
    /// and only once.
    /// </summary>
    public object OneTimeSecurityToken => _issuedSecurityToken = new object();

    /// <summary>A separate copy of the current document.</summary>
    public RadDocument CopyDocument() => Document.CreateDeepCopy();

    /// <summary>
    /// Shows <paramref name="document"/> in place of the current one, with the caret before the
    /// same character of its text as it stood; the token must be the last one read from
    /// OneTimeSecurityToken, which is then used up.
    /// </summary>
    public void LoadDocument(RadDocument document, object securityToken)
    {
        if (securityToken == null || !ReferenceEquals(securityToken, _issuedSecurityToken))
        {
            throw new System.UnauthorizedAccessException("The document can only be replaced with the editor's current one-time token.");
        }
        _issuedSecurityToken = null;
        int caret = TextMap(Document, Document.CaretPosition).Text.Length;
        Document = document;
        var end = new DocumentPosition(document);
        end.MoveToLastPositionInDocument();
        document.CaretPosition.MoveToPosition(TextMap(document, end).MapFromIndexInText(caret, 0)?.StartPosition ?? end);
    }

    /// <summary>The text of the document from its start to <paramref name="end"/>.</summary>
    private static DocumentTextMap TextMap(RadDocument document, DocumentPosition end)
    {
        var start = new DocumentPosition(document);
        start.MoveToFirstPositionInDocument();
        var map = new DocumentTextMap(document);
        map.InitMap(start, end);
        return map;
    }

    /// <summary>Closes any open undo group and lays the document out, so a copy taken next holds every edit.</summary>
    public Task SaveDocumentStateAsync(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        EndUndoGroup();
        UpdateEditorLayout();
        return Task.CompletedTask;
    }

    /// <summary>Selects the first bracketed field of the document, if there is one.</summary>
    public void SelectFirstPlaceholder()
    {
        var start = new DocumentPosition(Document);
        start.MoveToFirstPositionInDocument();
        var end = new DocumentPosition(Document);
        end.MoveToLastPositionInDocument();
        SelectNextBracketedField(start, end);
    }

    /// <summary>Checks the (new) document's spelling again when checking as you type is on.</summary>
    public void RegisterSpellCheck()
    {
        if (IsScaytEnabled)
        {
            RestartScayt();
        }
    }

    private readonly GrammarChecker _grammarChecker = new GrammarChecker();
    private readonly HashSet<string> _grammarCheckedParagraphs = new HashSet<string>();

    /// <summary>
    /// Puts <paramref name="fragment"/> (RTF) into the document at the caret, in place of what is
    /// selected. <paramref name="startIndex"/> and <paramref name="endIndex"/> are where the caller
    /// found the body in the transcription it exported in the job's format (HTML or RTF), the end
    /// pushed past it by one and the fragment's length; they tell the caller that there is a body
    /// to insert into, and the fragment goes where the user stands in it. The template insert
    /// passes every option off and no caller asks for the others: only the plain load is done.
    /// </summary>
    public Task LoadDocumentFragmentAsync(string fragment, int startIndex, int endIndex, bool selectFragment, bool moveCaretToEnd, FindAndReplaceTypes findAndReplace, bool keepCurrentStyles, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        InsertDocument(new RtfFormatProvider().Import(fragment), InsertDocumentFormattingOption.MatchDestinationFormatting);
        return Task.CompletedTask;
    }

    /// <summary>The text of each paragraph whose grammar has not been checked in its present form.</summary>
    public IReadOnlyList<string> GetPendingGrammarChecks() =>
        Document.EnumerateChildrenOfType<Paragraph>()
            .Select(p => string.Concat(p.EnumerateChildrenOfType<Span>().Select(s => s.Text)))
            .Where(text => !string.IsNullOrWhiteSpace(text) && !_grammarCheckedParagraphs.Contains(text))
            .Distinct()
            .ToList();

    /// <summary>Raised for each paragraph checked, with what the grammar checker found in it.</summary>
    public event System.Action<string, IReadOnlyList<GrammarFinding>> GrammarChecked;

    /// <summary>
    /// Hands the pending paragraphs to the grammar checker, tells the GrammarChecked listeners
    /// what it found in each and returns it all.
    /// </summary>
    public async Task<IReadOnlyList<GrammarFinding>> CheckDocumentGrammarAsync(IEnumerable<string> pending, CancellationToken cancellationToken = default)
    {
        var findings = new List<GrammarFinding>();
        foreach (string text in pending)
        {
            var found = await _grammarChecker.CheckAsync(text, cancellationToken);
            findings.AddRange(found);
            _grammarCheckedParagraphs.Add(text);
            GrammarChecked?.Invoke(text, found);
        }
        return findings;
    }
}

/// <summary>Which find-and-replace pass runs over a loaded fragment.</summary>
public enum FindAndReplaceTypes
{
    None,
}
