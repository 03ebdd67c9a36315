/*
 * Declares the editor contract around a Telerik RadRichTextBox, along with the small types it
 * works with. The editor loads, saves and creates documents asynchronously in a given
 * ContentFormat, runs spellchecking, moves a voice cursor by time position, and notifies auto-text
 * listeners. Auto-text replacements expose their content as a ready RadDocument, and listeners
 * receive OnAutoText with an AutoTextWord as well as a separate OnAutoTextComplete call.
 */
using System.Windows.Media;
using Telerik.Windows.Controls;
using Solridex.Editor.Common;
using Solridex.Editor.Common.Spellchecking;
using Solridex.Editor.Common.VoiceCursor;
using Solridex.Editor.TelerikEx.AutoText;

namespace Solridex.Editor.TelerikEx;

public interface ITelerikEditor
{
    Task LoadDocumentAsync(Stream stream, ContentFormat contentType);
    /// <summary>
    /// The overload without a ContentFormat leaves the choice of format to the implementation.
    /// </summary>
    Task SaveDocumentAsync(Stream stream);
    Task SaveDocumentAsync(Stream stream, ContentFormat contentType);
    Task CreateNewDocumentAsync(ContentFormat contentType);

    Task CheckSpellingAsync(ISpellcheckConsumer consumer);
    bool ShowFormattingSymbols { get; set; }

    bool IsScaytEnabled { get; set; }

    Color VoiceCursorColor { get; set; }
    Color VoiceCursorBorderColor { get; set; }

    VoiceCursorFragment GetVoiceCursorFragmentAtCaret();
    bool IsVoiceCursorAttached { get; set; }
    /// <summary>
    /// Takes a TimeSpan and returns a VoiceCursorFragment, linking the document text to a time
    /// position.
    /// </summary>
    VoiceCursorFragment MoveVoiceCursor(TimeSpan time);
    VoiceCursorFragment GetVoiceCursor();
    void SelectCurrentVoiceFragment();
    public VoiceCursorSearchDirection VoiceCursorSearchDirection { get; set; }
    void ClearVoiceCursor();

    RadRichTextBox RadRichTextBox { get; }
    void AddAutoTextListener(IAutoTextListener autoTextListener);
    void RemoveAutoTextListener(IAutoTextListener autoTextListener);
    AutoTextSettings AutoTextSettings { get; set; }
    IEnumerable<SpellingErrorInfo> GetAllSpellingErrors();

    bool IsContextMenuGroupEnabled(ContextMenuGroups contextMenuGroup);

    void SetContextMenuGroupsEnabled(ContextMenuGroups contextMenuGroups, bool enabled);

    void RemoveAllVoiceFragments();

    void SetBookmarkEditable(string id);
}

public interface IAutoTextReplacement
{
    Telerik.Windows.Documents.Model.RadDocument Document { get; }
}

public enum SpellingErrorReason
{
    Misspelled,
    Uncapitalized,
    MixedCase,
    MixedDigits,
    DoubleWord,
    WrongCasing,
    NumberShouldBeSpelledOut,
    WrongHyphenation,
    Repeated
}

public enum VoiceCursorSearchDirection
{
    Backward,
    Forward
}

public interface IAutoTextListener
{
    void OnAutoText(IEditor sender, AutoTextWord autoTextWord);
    void OnAutoTextComplete(IEditor editor);
}

/// <summary>
/// Declared without an access modifier, so it is internal to this assembly.
/// </summary>
enum InsertDocumentFormattingOption
{
    KeepSourceFormatting,
    MatchDestinationFormatting,
    KeepTextOnly
}
