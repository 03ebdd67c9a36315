namespace Solridex.ShadowSync.Model
{
    /// <summary>
    /// How new phone-dictation audio is recorded; Append is the default.
    /// </summary>
    public enum RecordingMethod
    {
        Append,
        Insert,
        Overwrite
    }
}
