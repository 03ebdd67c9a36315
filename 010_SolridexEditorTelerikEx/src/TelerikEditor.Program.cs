using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Model;

namespace Solridex.Editor.TelerikEx;

/// <summary>
/// What the program's main window asks of the editor around a template insert: copies of the
/// document, replacing it (guarded by a one-time token), settling pending edits, selecting the
/// first bracketed field and restarting spell checking.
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
    /// Shows <paramref name="document"/> in place of the current one; the token must be the last
    /// one read from OneTimeSecurityToken, which is then used up.
    /// </summary>
    public void LoadDocument(RadDocument document, object securityToken)
    {
        if (securityToken == null || !ReferenceEquals(securityToken, _issuedSecurityToken))
        {
            throw new System.UnauthorizedAccessException("The document can only be replaced with the editor's current one-time token.");
        }
        _issuedSecurityToken = null;
        Document = document;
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
}
