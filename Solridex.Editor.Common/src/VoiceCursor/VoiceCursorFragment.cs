namespace Solridex.Editor.Common.VoiceCursor;

/// <summary>
/// The stretch of dictation audio behind a recognized word, in milliseconds from the start.
/// </summary>
public class VoiceCursorFragment
{
    public int StartMillis { get; set; }

    public int EndMillis { get; set; }
}
