namespace Solridex.ShadowSync.Model
{
    /// <summary>
    /// What a phone-dictation prompt asks the caller to key in.
    /// </summary>
    public enum EmulationPromptType
    {
        Numeric,
        AlphaNumeric
    }
}
