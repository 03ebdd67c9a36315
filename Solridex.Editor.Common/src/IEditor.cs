/*
 * Defines the contract of a document editor: loading, creating and saving documents in a given
 * content format and encoding, inserting text, HTML, templates and fields, and stepping through
 * fields. Spellchecking and time code validation hand control to consumer objects, which get a
 * producer to steer the run. Events reach IEditorSink listeners registered through AddListener. It
 * also exposes view state such as zoom, read-only mode, the voice cursor, bookmarks, context menu
 * groups and tagged highlighters.
 */
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using Solridex.Editor.Common.CDA;
using Solridex.Editor.Common.Fields;
using Solridex.Editor.Common.Spellchecking;
using Solridex.Editor.Common.VoiceCursor;

namespace Solridex.Editor.Common;

public interface IEditor
{
    Task LoadDocumentAsync(Stream stream, ContentFormat contentType, Encoding encoding);

    /// <summary>
    /// Unlike the overload below it, this one takes no content format, so the format written is
    /// left to the implementation.
    /// </summary>
    Task SaveDocumentAsync(Stream stream, Encoding encoding);

    Task SaveDocumentAsync(Stream stream, ContentFormat contentType, Encoding encoding);

    Task CreateNewDocumentAsync(ContentFormat contentType);

    Task CreateNewDocumentAsync(Stream documentTemplateStream, ContentFormat contentType, Encoding encoding);

    void InsertText(string text);

    void InsertHTML(string html);

    Task InsertTemplateAsync(Stream stream, Encoding encoding, bool processFields);

    /// <summary>
    /// Pair with RemoveListener, which stops the IEditorSink callbacks for a listener added here.
    /// </summary>
    void AddListener(IEditorSink listener);

    void RemoveListener(IEditorSink listener);

    void InsertField(Field field);

    /// <summary>
    /// Moves to the next field as an awaitable, cancellable task and returns it. GetCurrentField
    /// reads the field now selected without moving.
    /// </summary>
    Task<Field> SelectNextFieldAsync(CancellationToken cancellationToken);

    Field GetCurrentField();

    Task RemoveRemainingFieldsAsync(CancellationToken cancellationToken);

    void MoveToStart();

    /// <summary>
    /// The consumer is handed an ISpellcheckProducer in its callbacks and drives the check through
    /// it.
    /// </summary>
    Task CheckSpellingAsync(ISpellcheckConsumer consumer);

    void AddDictionary(string dictionaryPath);

    void SetCdaOptions(CDAOptions cdaOptions);

    bool HasVisibleContent
    {
        get;
    }

    bool IsDirty
    {
        get;
    }
    bool IsASR
    {
        get;
    }

    /// <summary>
    /// Returns the selected text as a string, while Selection exposes the selection as a
    /// SelectionState.
    /// </summary>
    string GetSelectedText();

    bool IsReadOnly
    {
        get; set;
    }

    SelectionState Selection
    {
        get;
    }
    bool ShowFormattingSymbols
    {
        get;
        set;
    }

    double ZoomLevel
    {
        get;
        set;
    }

    bool IsScaytEnabled
    {
        get;
        set;
    }
    bool IsAutoCapitalizationEnabled
    {
        get;
        set;
    }

    Color VoiceCursorColor
    {
        get;
        set;
    }
    /// <summary>
    /// The voice cursor members work in VoiceCursorFragment units: they read the fragment at the
    /// caret or the current cursor, or move to the fragment for a given time.
    /// </summary>
    VoiceCursorFragment GetVoiceCursorFragmentAtCaret();

    bool IsVoiceCursorAttached
    {
        get;
        set;
    }

    VoiceCursorFragment MoveVoiceCursor(System.TimeSpan time);

    VoiceCursorFragment GetVoiceCursor();

    bool ContainsText(string text);

    Task SplitDocumentAsync(Stream output, ContentFormat format);

    /// <summary>
    /// Bookmarks are keyed by the id string, and GoToBookmark and RemoveBookmark take the same id
    /// given here.
    /// </summary>
    void AddBookmark(string id);

    void RemoveBookmark(string id);

    void GoToBookmark(string id);

    bool IsContextMenuGroupEnabled(ContextMenuGroups contextMenuGroup);

    /// <summary>
    /// Enables or disables the given groups in one call, while IsContextMenuGroupEnabled reads back
    /// a single group.
    /// </summary>
    void SetContextMenuGroupsEnabled(ContextMenuGroups contextMenuGroups, bool enabled);

    /// <summary>
    /// Errors go to the consumer together with a producer it can use to continue or cancel.
    /// audioFileLength gives the length of the audio that the time codes refer to.
    /// </summary>
    Task ValidateTimeCodeAsync(ITimecodeValidationConsumer timecodeValidationConsumer, System.TimeSpan audioFileLength, CancellationToken cancellationToken);
    /// <summary>
    /// The highlighter methods are keyed by tag: the color, word list and visibility set for a tag
    /// apply to the words added under that same tag.
    /// </summary>
    void SetHighlighterColor(string tag, Color color);
    void AddHighlighterWord(string tag, string word);
    void ClearHighlighterWords(string tag);
    void SetHighlighterVisibility(string tag, bool visible);
}
