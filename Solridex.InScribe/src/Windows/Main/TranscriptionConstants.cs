namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// Empty documents a template is inserted into when the job has no transcription yet. The
    /// main window inserts at a fixed offset: 27 in the RTF one, 34 in the HTML one, which is where
    /// each document's body starts.
    /// </summary>
    public static class TranscriptionConstants
    {
        public const string EmptyRtf = @"{\rtf1\ansi\deff0\uc1\pard }";

        public const string EmptySimpleHtml = "<html>\r\n<head></head>\r\n<body>\r\n<p></p>\r\n</body>\r\n</html>";
    }
}
