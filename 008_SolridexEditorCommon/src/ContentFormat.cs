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
        XAML = 5
    }
}
