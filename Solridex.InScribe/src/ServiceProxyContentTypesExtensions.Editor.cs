using System;
using Solridex.Editor.Common;
using Solridex.InScribe.ServiceProxy;

namespace Solridex.InScribe
{
    /// <summary>
    /// The editor half: a transcription content type URI as the editor's content format and
    /// back, and as the service's numeric id. Unknown or missing types count as HTML.
    /// </summary>
    public static partial class ServiceProxyContentTypesExtensions
    {
        public static ContentFormat GetEditorContentType(this Uri contentType)
        {
            if (contentType == ContentTypes.CDAUri)
                return ContentFormat.CDA;
            if (contentType == TranscriptionContentType.Rtf)
                return ContentFormat.RTF;
            return ContentFormat.HTML;
        }

        public static Uri GetServiceProxyContentType(this ContentFormat contentFormat)
        {
            return contentFormat switch
            {
                ContentFormat.CDA => ContentTypes.CDAUri,
                ContentFormat.RTF => TranscriptionContentType.Rtf,
                _ => ContentTypes.HTMLUri,
            };
        }

        /// <summary>The service's id of the content type, or null when it is missing or unknown.</summary>
        public static int? GetTranscriptionContentTypeId(this Uri contentType)
        {
            return contentType != null && ContentTypes.TryGetValue(contentType, out int id) ? id : null;
        }

        public static int GetDefaultTranscriptionContentTypeId() => ContentTypes.HTML;
    }
}
