namespace Solridex.Editor.Common
{
    /// <summary>
    /// Output formats for document content; values start at 1, so 0 is no defined format.
    /// </summary>
    public enum ContentFormat
    {
        HTML = 1,
        CDA = 2,
        RTF = 3,
        DOCX = 4,
        XAML = 5,
        /// <summary>
        /// Content handed in as a string without a format of its own; the generic provider reads it.
        /// </summary>
        Generic = 6,
        /// <summary>
        /// CDA Release 2, the release the CDA provider reads and writes: the same format as CDA.
        /// </summary>
        CDAR2 = CDA
    }
}
