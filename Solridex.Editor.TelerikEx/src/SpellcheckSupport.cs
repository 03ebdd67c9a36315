using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Editor.Common.Spellchecking;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.TextSearch;

namespace Solridex.Editor.TelerikEx;

/// <summary>Lets the UI thread run between steps of a long loop; throws once cancelled.</summary>
internal static class CooperativeExecution
{
    public static async Task Yield(CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        await Task.Yield();
        token.ThrowIfCancellationRequested();
    }
}

internal static class TaskExt
{
    /// <summary>Runs a task nobody awaits; its failure is observed so it is not rethrown later.</summary>
    public static void FireAndForget(Task task) => task.ContinueWith(t => _ = t.Exception, TaskContinuationOptions.OnlyOnFaulted);
}

internal class SpellcheckException : Exception
{
    public SpellcheckException(string message) : base(message) { }
}

/// <summary>A text index of a paragraph range no longer maps to the document.</summary>
internal class ParagraphRangeMapException : Exception
{
    public ParagraphRangeMapException(string message) : base(message) { }
}

/// <summary>An error a command handler only traces; the command just does nothing.</summary>
internal class NoncriticalEditorException : Exception
{
    public NoncriticalEditorException(string message) : base(message) { }
}

/// <summary>
/// A change outside the document content (an ignore list, a change-all rule) made undoable: it
/// runs now and goes on the document's undo history with its reverse.
/// </summary>
internal class UndoableCommand
{
    private readonly RadDocument _document;

    public UndoableCommand(RadDocument document) => _document = document;

    public void Execute(Action<RadDocument> execute, Action<RadDocument> undo)
    {
        execute(_document);
        _document.History.Push(() => undo(_document), () => execute(_document));
    }
}

/// <summary>The whole document's text, with character indexes mapped to positions and back.</summary>
internal class ContentTextMap
{
    private readonly DocumentTextMap _map;
    private readonly RadDocument _document;

    public ContentTextMap(RadDocument document)
    {
        _document = document;
        var start = new DocumentPosition(document);
        start.MoveToFirstPositionInDocument();
        var end = new DocumentPosition(document);
        end.MoveToLastPositionInDocument();
        _map = new DocumentTextMap(document);
        _map.InitMap(start, end);
    }

    public string Text => _map.Text;

    /// <summary>The position of the character at index; the text's end maps after its last character.</summary>
    public DocumentPosition PositionFromIndex(int index)
    {
        if (index == Text.Length && index > 0)
        {
            return _map.MapFromIndexInText(index - 1, 1)?.EndPosition;
        }
        return _map.MapFromIndexInText(index, 1)?.StartPosition;
    }

    /// <summary>The index of the first character at or after the position.</summary>
    public int IndexFromPosition(DocumentPosition position)
    {
        for (int i = 0; i < Text.Length; i++)
        {
            if (PositionFromIndex(i) >= position)
            {
                return i;
            }
        }
        return Text.Length;
    }
}
