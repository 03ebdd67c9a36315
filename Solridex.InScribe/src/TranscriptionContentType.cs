using System;

namespace Solridex.InScribe
{
    /// <summary>
    /// Content-type ids a transcription can have beside the service's HTML and CDA ones
    /// (ServiceProxy.ContentTypes); the main window compares a job's content type against these.
    /// </summary>
    public static class TranscriptionContentType
    {
        public const string RtfUriString = "http://atom.solridex.com/ContentType/RTF";

        public static readonly Uri Rtf = new Uri(RtfUriString);
    }
}
