/*
 * Sends a token request as an HTTP POST through a supplied HttpClient and classifies the reply.
 * The request carries the query on its URI and the form as URL-encoded content. When credentials
 * are present, it also carries a Basic Authorization header built by
 * BasicAuthorizationStringInjection. A 200 reply becomes Success and a 400 reply becomes Error,
 * each only when the body is declared as application/json; anything else becomes Failure with a
 * reason.
 */
namespace Solridex.OAuth2
{
    using Solridex.Core;
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;

    public class HttpClientBackChannelClient : ITokenChannelClient
    {
        private HttpClient backChannel;

        public HttpClientBackChannelClient(HttpClient backChannel)
        {
            this.backChannel = backChannel;
        }

        public async Task<BackChannelResponse> PostAsync(ITokenChannelRequest channelRequest)
        {
            var tokenRequest = new HttpRequestMessage();
            tokenRequest.Method = HttpMethod.Post;
            // GetEndpointWithQuery throws if the request has no endpoint; that exception
            // propagates and is not turned into a Failure.
            tokenRequest.RequestUri = channelRequest.GetEndpointWithQuery();

            var form = channelRequest.Form;
            if (form == null)
            {
                return new BackChannelResponse.Failure("ITokenChannelRequest did not provide a value for Form.");
            }

            // The form is flattened into key and value pairs before being URL-encoded as the
            // request body.
            tokenRequest.Content = new FormUrlEncodedContent(form.Flatten());

            var credentials = channelRequest.Credentials;
            if (credentials != null)
            {
                var authorizationString = BasicAuthorizationStringInjection.Instance.Apply(new BasicAuthorizationValues
                {
                    User = credentials.ClientId,
                    Pass = credentials.ClientSecret,
                });

                // The header text is parsed into scheme and parameter because the Authorization
                // header property takes an AuthenticationHeaderValue.
                if (AuthenticationHeaderValue.TryParse(authorizationString, out var authorizationHeaderValue) == false)
                {
                    return new BackChannelResponse.Failure("Unable to generate an authorization header that is compatible with AuthenticationHeaderValue");
                }

                tokenRequest.Headers.Authorization = authorizationHeaderValue;
            }

            // Exceptions from SendAsync propagate to the caller.
            var tokenHttpResponse = await backChannel.SendAsync(tokenRequest);
            switch (tokenHttpResponse.StatusCode)
            {
                case HttpStatusCode.OK:
                    var successJsonString = await GetJsonFromHttpResponse(tokenHttpResponse);
                    if (successJsonString == null)
                    {
                        return new BackChannelResponse.Failure("Backchannel success response did not have JSON content");
                    }

                    return new BackChannelResponse.Success(successJsonString);
                
                // RFC 6749 uses status 400 for token error responses, so this JSON body is
                // returned as an Error rather than a Failure.
                case HttpStatusCode.BadRequest:
                    var errorJsonString = await GetJsonFromHttpResponse(tokenHttpResponse);
                    if (errorJsonString == null)
                    {
                        return new BackChannelResponse.Failure("Backchannel success response did not have JSON content");
                    }

                    return new BackChannelResponse.Error(errorJsonString);
                
                default:
                    return new BackChannelResponse.Failure($"Backchannel response with unexpected HTTP Status: {tokenHttpResponse.StatusCode}");
            }

            // Returns null when there is no content or the media type is not exactly
            // application/json. Parameters such as charset are not part of MediaType, so
            // "application/json; charset=utf-8" still passes.
            async Task<string> GetJsonFromHttpResponse(HttpResponseMessage httpResponse)
            {
                var content = httpResponse.Content;
                if (content == null)
                {
                    return null;
                }

                var mediaTypeHeaderValue = content.Headers.ContentType;
                if (mediaTypeHeaderValue == null || mediaTypeHeaderValue.MediaType != "application/json")
                {
                    return null;
                }

                return await content.ReadAsStringAsync();
            }
        }
    }
}
