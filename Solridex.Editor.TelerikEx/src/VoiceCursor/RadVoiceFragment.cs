using System.Text.RegularExpressions;
using Solridex.Editor.Common.VoiceCursor;
using Telerik.Windows.Documents.Model;

namespace Solridex.Editor.TelerikEx.VoiceCursor;

/// <summary>
/// A recognized word in the document: the span and the stretch of dictation audio behind it. The
/// timing lives in the span's tag as "asr_{start}_{end}" (milliseconds), a form that is also a
/// valid bookmark name, so exports can carry it in bookmarks.
/// </summary>
public class RadVoiceFragment
{
    public static readonly Regex VOICE_BOOKMARK_REGEX = new(@"asr_(?<start>\d+)_(?<end>\d+)");

    public RadVoiceFragment(Span span, int startMillis, int endMillis)
    {
        Span = span;
        StartMillis = startMillis;
        EndMillis = endMillis;
    }

    public Span Span { get; }

    public int StartMillis { get; }

    public int EndMillis { get; }

    public static string GetSpanTag(int startMillis, int endMillis) => $"asr_{startMillis}_{endMillis}";

    public VoiceCursorFragment GetVoiceCursorFragment() => new() { StartMillis = StartMillis, EndMillis = EndMillis };
}
