/*
 * Implements the client side of the OAuth 2.0 authorization code flow as three steps used in
 * order. GetAuthorizationRequestAsync turns an authorization request into a query-string channel
 * request. GetAuthorizationResponseAsync parses the redirect that comes back into a typed
 * response. GetAccessTokenAsync posts the code to the token endpoint as a form and deserializes
 * the JSON reply. The methods are explicit interface implementations, reached through the
 * interface returned by CreateAuthorizationFlow, and the class keeps no fields between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solridex.Core;
using Solridex.Core.Json;
using Solridex.OAuth2.Internal;

namespace Solridex.OAuth2.Flows
{
    public class ClientCodeFlow : IClientCodeAuthorizationFlow<
        ICodeFlowAuthorizationRequest,
        ICodeFlowAuthorizationResponse,
        ICodeFlowAccessTokenRequest,
        IAccessToken>
    {
        /// <summary>
        /// Returns the flow typed as its interface, so the explicitly implemented methods can be
        /// called without a cast.
        /// </summary>
        public static IClientCodeAuthorizationFlow<
            ICodeFlowAuthorizationRequest,
            ICodeFlowAuthorizationResponse,
            ICodeFlowAccessTokenRequest,
            IAccessToken> CreateAuthorizationFlow()
        {
            return new ClientCodeFlow();
        }

        Task<IChannelRequest> IClientAuthorizationRequestFlow<
            ICodeFlowAuthorizationRequest>.GetAuthorizationRequestAsync(
            ICodeFlowAuthorizationRequest authorizationRequest)
        {
            // Flow parameters are inserted first; the endpoint's own query is merged in afterwards
            // so key collisions can be detected.
            var queryParameters = new MutableChannelParameters();

            // Insert skips null values, so unset fields such as state or the PKCE challenge are
            // left out of the URL; response_type is always present.
            Insert("response_type", "code");
            Insert("client_id", authorizationRequest.ClientId);
            Insert("redirect_uri", authorizationRequest.RedirectUri?.ToString());
            Insert("state", authorizationRequest.State);
            // Scopes become one scope value through SpaceDelimitedStringInjection; ServerCodeFlow
            // turns it back into a list with TryReverse.
            Insert("scope", SpaceDelimitedStringInjection.Instance.Apply(authorizationRequest.Scopes));
            Insert("code_challenge_method", authorizationRequest.CodeChallengeMethod);
            Insert("code_challenge", authorizationRequest.CodeChallenge);

            var endpoint = authorizationRequest.Endpoint;
            // The null check runs after the parameters are built, and a missing endpoint throws
            // rather than producing a result.
            if (endpoint == null)
            {
                throw new InvalidOperationException("Endpoint is null");
            }

            // TrySplitQuery separates the endpoint into its base URI and the query it already
            // carries; the request is rebuilt on the base URI with both sets of parameters.
            if (!endpoint.TrySplitQuery(out var uriWithoutQueary, out var existingQueryParameters,
                out _))
            {
                throw new InvalidOperationException($"Unable to parse endpoint: {endpoint}");
            }

            foreach (var existingQueryParameter in existingQueryParameters)
            {
                // A key present both in the endpoint query and among the flow parameters throws,
                // e.g. an endpoint already carrying client_id while ClientId is set.
                if (queryParameters.ContainsKey(existingQueryParameter.Key))
                {
                    throw new InvalidOperationException(
                        $"Request query contained duplicate parameter: {existingQueryParameter.Key}");
                }
                // InsertAll keeps every value the endpoint query had for that key.
                queryParameters.InsertAll(existingQueryParameter.Key, existingQueryParameter.Value);
            }

            return Task.FromResult<IChannelRequest>(ChannelRequestFactory.Query(uriWithoutQueary,
                queryParameters));

            void Insert(string key, string? value)
            {
                if (value != null)
                {
                    queryParameters.Insert(key, value);
                }
            }
        }

        Task<
                ChannelRequestResult<ICodeFlowAuthorizationResponse>>
            IClientAuthorizationResponseFlow<ICodeFlowAuthorizationResponse>.
            GetAuthorizationResponseAsync(IChannelRequest channelRequest)
        {
            // The authorization response must arrive in the query; a non-empty form body fails at
            // once, while a null or empty form is accepted.
            var form = channelRequest.Form;
            if (form != null && form.Count > 0)
            {
                return Task.FromResult<ChannelRequestResult<ICodeFlowAuthorizationResponse>>(
                    new ChannelRequestResult<ICodeFlowAuthorizationResponse>.Failure(
                        "Unexpected form body for authorization response"));
            }

            var query = channelRequest.Query;
            // Collects query parameters the map below does not consume; they are returned
            // alongside the parsed response.
            var queryRemaining = new MutableChannelParameters();

            var responseTarget = new MutableCodeFlowAuthorizationResponse
            {
                Endpoint = channelRequest.Endpoint,
            };
            var typedParseMap =
                new Dictionary<string, Action<MutableCodeFlowAuthorizationResponse, string>>
                {
                    ["code"] = (target, value) => target.Code = value,
                    ["state"] = (target, value) => target.State = value,
                    ["error"] = (target, value) => target.Error = value,
                    ["error_description"] = (target, value) =>
                        target.ErrorDescription = value,
                };

            var invalidParameters = query.TryMapSingleValuesToTarget(
                responseTarget,
                typedParseMap,
                queryRemaining);

            // Any entry reported by the mapper fails the whole response, each listed as key(value)
            // in one message.
            if (invalidParameters != null && invalidParameters.Count != 0)
            {
                return Task.FromResult<ChannelRequestResult<ICodeFlowAuthorizationResponse>>(
                    new ChannelRequestResult<ICodeFlowAuthorizationResponse>.Failure(
                        $"Invalid parameters: {string.Join(", ", invalidParameters.Select(kv => $"{kv.Key}({kv.Value})"))}"));
            }

            // Success carries the typed response plus the unconsumed query parameters.
            return Task.FromResult<ChannelRequestResult<ICodeFlowAuthorizationResponse>>(
                new ChannelRequestResult<ICodeFlowAuthorizationResponse>.Success(
                    responseTarget,
                    queryRemaining));
        }

        async Task<AccessTokenResult<IAccessToken>>
            IClientAccessTokenRequestFlow<ICodeFlowAccessTokenRequest, IAccessToken>.
            GetAccessTokenAsync(
                ICodeFlowAccessTokenRequest tokenRequestParameters,
                ITokenChannelClient backChannel)
        {
            // Every exception in the body, including the grant_type and endpoint checks and a
            // reply without JSON, becomes a Failure result, so callers get errors through the
            // result rather than as throws.
            try
            {
                // The grant type must already be authorization_code;
                // MutableCodeFlowAccessTokenRequest sets this in its constructor.
                if (tokenRequestParameters.GrantType != "authorization_code")
                {
                    throw new InvalidOperationException(
                        $"Expected grant_type: authorization_code, Actual: {tokenRequestParameters.GrantType}");
                }

                var parameters = new MutableChannelParameters();

                Insert("grant_type", tokenRequestParameters.GrantType);
                Insert("code", tokenRequestParameters.Code);
                Insert("code_verifier", tokenRequestParameters.CodeVerifier);
                Insert(
                    "redirect_uri",
                    tokenRequestParameters.RedirectUri?.ToString());

                // The request is a form post with no query parameters, wrapped as a token channel
                // request; a null endpoint throws NullReferenceException, which the catch reports
                // as Failure.
                var tokenChannelRequest = ChannelRequestFactory.AsTokenChannelRequest(
                    ChannelRequestFactory.Form(
                        tokenRequestParameters.Endpoint
                        ?? throw new NullReferenceException(
                            $"Cannot create a {nameof(IChannelRequest)} for {nameof(ClientCodeFlow)}.GetAccessTokenAsync because endpoint is null"),
                        ChannelParameters.Empty,
                        parameters));

                var clientId = tokenRequestParameters.ClientId;
                // Client identification depends on what is set: with both ClientId and
                // ClientSecret the request is rewrapped with ClientCredentials, with only ClientId
                // a client_id parameter is inserted, and with neither nothing is added.
                if (clientId != null)
                {
                    var clientSecret = tokenRequestParameters.ClientSecret;
                    if (clientSecret != null)
                    {
                        var clientCredentials =
                            new ClientCredentials(clientId, clientSecret);
                        tokenChannelRequest =
                            ChannelRequestFactory.AsTokenChannelRequest(
                                tokenChannelRequest,
                                clientCredentials);
                    }
                    else
                    {
                        Insert("client_id", clientId);
                    }
                }

                var backChannelResponse =
                    await backChannel.PostAsync(tokenChannelRequest);

                // A Success reply's JSON becomes the token, and the token's extension parameters
                // are passed on as the result's extras.
                if (backChannelResponse is BackChannelResponse.Success success)
                {
                    var token = await GetTokenAsync(() => success.JsonReader);

                    return new AccessTokenResult<IAccessToken>.Success(
                        token,
                        token.ExtensionParameters);
                }
                else if (backChannelResponse is BackChannelResponse.Error error)
                {
                    // We do not know that this is an OAuth error response
                    return new AccessTokenResult<IAccessToken>.Error(
                        await GetTokenAsync(() => error.JsonReader));
                }
                else
                {
                    // Any reply that is neither Success nor Error becomes a generic Failure.
                    return new AccessTokenResult<IAccessToken>.Failure(
                        "Access token request was not successful");
                }

                void Insert(string key, string? value)
                {
                    if (value != null)
                    {
                        parameters.Insert(key, value);
                    }
                }
            }
            catch (Exception ex)
            {
                return new AccessTokenResult<IAccessToken>.Failure(
                    $"Unexpected exception in GetAccessTokenAsync: {ex}");
            }
        }

        /// <summary>
        /// Takes a reader factory so the reader is fetched only after the reply type is known. A
        /// null reader throws, which GetAccessTokenAsync catches. Both the Success and Error
        /// branches use it, so error bodies go through the same access token deserializer.
        /// </summary>
        internal static async Task<MutableAccessToken> GetTokenAsync(
            Func<IJsonReader?> getJsonReader)
        {
            var reader = getJsonReader();
            if (reader == null)
            {
                throw new InvalidOperationException(
                    "Access token response does not have JSON");
            }

            return await new InternalSerializer().DeserializeDocumentAsync(reader);
        }
    }
}
