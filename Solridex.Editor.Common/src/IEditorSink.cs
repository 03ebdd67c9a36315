/*
 * Receives callbacks from an editor it was registered with: spellcheck, exceptions, double clicks
 * on voice cursor fragments and clicks on CDA section titles.
 */
using Solridex.Editor.Common.CDA;
using Solridex.Editor.Common.VoiceCursor;

namespace Solridex.Editor.Common;

public interface IEditorSink
{
    void OnSpellCheck(IEditor editor);

    void OnException(IEditor sender, System.Exception exception);

    void OnVoiceCursorFragmentDoubleClick(IEditor sender, VoiceCursorFragment voiceCursorFragment);

    /// <summary>
    /// Both section times are nullable, so a title click can arrive with either bound missing.
    /// </summary>
    void OnCdaSectionTitleClick(IEditor sender, CDASection section, System.TimeSpan? sectionStartTime, System.TimeSpan? sectionEndTime);
}
