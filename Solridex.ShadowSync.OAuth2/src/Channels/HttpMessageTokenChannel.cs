/*
 * Adapts an HttpRequestMessage and HttpResponseMessage pair, both held from construction, to a
 * token channel server. ReceiveAsync turns the incoming request into a token channel request. It
 * takes the path-only URI as the endpoint, reads query parameters, takes Basic credentials from
 * the Authorization header, then picks a form, query or bare-URI request by method and parameters.
 * SendAsync marks the response as not to be stored or cached, and writes a JSON body only for
 * success responses.
 */
using Solridex.Core.Http;
using Solridex.Core.Json;
using Solridex.OAuth2;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Formatting;
using System.Threading.Tasks;

namespace Solridex.ShadowSync.OAuth2.Channels
{
    public class HttpMessageTokenChannel : ITokenChannelServer
    {
        private HttpRequestMessage requestMessage;
        private HttpResponseMessage responseMessage;

        public HttpMessageTokenChannel(HttpRequestMessage requestMessage, HttpResponseMessage responseMessage)
        {
            this.requestMessage = requestMessage;
            this.responseMessage = responseMessage;
        }

        /// <summary>
        /// Rebuilds the header as "Scheme Parameter" and reverses it as a Basic value. Returns
        /// false with null credentials when there is no header or it does not parse.
        /// </summary>
        private bool TryGetClientCredentials(HttpRequestMessage requestMessage, out ClientCredentials clientCredentials)
        {

            // check the header
            AuthenticationHeaderValue authenticationHeaderValue = requestMessage.Headers.Authorization;
            if (authenticationHeaderValue != null)
            {
                var headerString = authenticationHeaderValue.Scheme + " " + authenticationHeaderValue.Parameter;
                if (BasicAuthorizationStringInjection.Instance.TryReverse(headerString, out BasicAuthorizationValues? value) && value.HasValue)
                {
                    clientCredentials = new ClientCredentials(value.Value.User, value.Value.Pass);
                    return true;
                }
            }

            clientCredentials = null;
            return false;
        }

        public async Task<ITokenChannelRequest> ReceiveAsync()
        {
            // separate URI-endpoint and channel parameters
            var endpoint = new Uri(requestMessage.RequestUri.GetLeftPart(UriPartial.Path));
            // An unsplittable URI falls back to empty parameters, so the count check below still
            // works.
            if (!requestMessage.RequestUri.TrySplitQuery(out System.Uri _, out ChannelParameters queryChannelParameters, out string _))
                queryChannelParameters = ChannelParameters.Empty;

            if (!TryGetClientCredentials(requestMessage, out ClientCredentials clientCredentials))
                clientCredentials = null;

            // A POST always reads its body as form data, even when the query also has parameters.
            // Both sets go into the form request.
            if (requestMessage.Method == HttpMethod.Post)
            {
                var formChannelParameters = ChannelParameters.Convert(await requestMessage.Content.ReadAsFormDataAsync(), i => i.AllKeys, (i, key) => i.GetValues(key));

                // create token request
                return ChannelRequestFactory.Form(endpoint, queryChannelParameters, formChannelParameters).AsTokenChannelRequest(clientCredentials);
            }
            else if (queryChannelParameters != null && queryChannelParameters.Count > 0)
            {
                // A non-POST request with at least one query parameter becomes a query request.
                return ChannelRequestFactory.Query(endpoint, queryChannelParameters).AsTokenChannelRequest(clientCredentials);
            }

            // With no body and no query parameters, only the endpoint is sent on. Credentials may
            // still be null here.
            return ChannelRequestFactory.Uri(endpoint).AsTokenChannelRequest(clientCredentials);
        }

        public Task SendAsync(BackChannelResponse response)
        {
            responseMessage.Headers.CacheControl = new CacheControlHeaderValue()
            {
                NoStore = true
            };
            responseMessage.Headers.Add("Pragma", "no-cache");

            switch (response)
            {
                case BackChannelResponse.Success success:

                    // Wraps the success's JSON reader as the response content, with a writer
                    // factory used to write it out.
                    var jsonReaderContent = new JsonReaderContent(success.JsonReader, writer => new NewtonsoftJsonWriter(writer));
                    jsonReaderContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    responseMessage.Content = jsonReaderContent;
                    return Task.CompletedTask;

                default:

                    // Any response kind other than Success throws, and the response gets no
                    // content.
                    throw new InvalidOperationException("No endpoint specified for request channel");
            }
        }
    }
}
