using System.Net.Http;
using System.Net.Http.Headers;

namespace Solridex.Core.Http.Extensions;

/// <summary>
/// Provides useful extension methods for <see cref="HttpRequestMessage"/>
/// instances.
/// </summary>
public static class HttpRequestMessageExtensions
{
    public static void AddAcceptEncoding(this HttpRequestMessage request, 
                                         string encoding)
    {
        // No quality value is set, so the encoding carries the default preference; calling twice
        // with the same value adds a duplicate entry.
        request.Headers.AcceptEncoding.Add(new StringWithQualityHeaderValue(encoding));
    }
}
