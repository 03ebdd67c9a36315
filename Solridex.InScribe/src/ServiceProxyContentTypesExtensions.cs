using System;
using Solridex.InScribe.ServiceProxy;

namespace Solridex.InScribe
{
    /// <summary>
    /// Maps the transcription formats the service knows (ServiceProxy.ContentTypes: HTML and CDA)
    /// between their content type URIs and media types. An unknown value gives null, so callers
    /// fall back to the default, HTML. Partial: the window half may add its editor mappings.
    /// </summary>
    public static partial class ServiceProxyContentTypesExtensions
    {
        public static Uri GetTranscriptionContentTypeUri(string mediaType)
        {
            return ContentTypes.TryGetUriByMimeType(mediaType, out Uri uri) ? uri : null;
        }

        public static Uri GetDefaultTranscriptionContentType() => ContentTypes.HTMLUri;

        public static string GetTranscriptionMediaType(Uri contentType)
        {
            return ContentTypes.TryGetMimeType(contentType, out string mediaType) ? mediaType : null;
        }

        public static string GetDefaultTranscriptionMediaType() => ContentTypes.HTMLMediaType;
    }
}
