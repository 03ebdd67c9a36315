/*
 * An HTTP message handler that follows 302, 303 and 307 redirects itself, using its own inner
 * HttpClientHandler with automatic redirection turned off. It resends the same request object,
 * rewritten to the new location, until a non-redirect response arrives or the redirect budget runs
 * out.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.ServiceProxy
{
    internal class RedirectingMessageHandler
        : DelegatingHandler
    {
        public int MaxAutomaticRedirections { get; set; }

        public RedirectingMessageHandler()
        {
            MaxAutomaticRedirections = 10;
            var handler = new HttpClientHandler() {
                AllowAutoRedirect = false
            };
            InnerHandler = handler;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // With the default of 10 the loop sends at most 11 times and follows up to 10
            // redirects; a value of 0 or less throws on the first redirect.
            var remainingRedirections = MaxAutomaticRedirections;
            do {
                var response = await base.SendAsync(request, cancellationToken);

                var status = response.StatusCode;
                if (status == HttpStatusCode.Found || status == HttpStatusCode.SeeOther) {
                    // These redirects require that the verb becomes a 'Get', which carries no body
                    request.Method = HttpMethod.Get;
                    request.Content = null;
                    request.RequestUri = ResolveLocation(request.RequestUri, response.Headers.Location);
                } else if (status == HttpStatusCode.RedirectKeepVerb) {
                    // This redirect requires the full handling
                    request.RequestUri = ResolveLocation(request.RequestUri, response.Headers.Location);
                } else {
                    // Every other status, including 301 and 308, goes back to the caller
                    // unchanged.
                    return response;
                };
            } while (remainingRedirections-- > 0);

            throw new InvalidOperationException("Exceeded the maximum number of redirections");
        }

        private static Uri ResolveLocation(Uri current, Uri location)
        {
            if (location == null || location.IsAbsoluteUri || current == null) {
                return location;
            }
            return new Uri(current, location);
        }
    }
}
