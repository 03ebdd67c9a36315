/*
 * Implements the server side of the authorization code flow, mirroring ClientCodeFlow.
 * GetAuthorizationRequestAsync parses an incoming authorization request, and
 * GetAuthorizationResponseAsync builds the redirect carrying code or error back.
 * GetTokenRequestAsync parses the token request form and its credentials, and
 * GetTokenResponseAsync serializes the issued token as JSON. The parsers share one pattern: a
 * dictionary from parameter name to setter fills a mutable request object, and
 * TryMapSingleValuesToTarget reports invalid entries and collects the rest. Reported invalid
 * entries and credential errors become Failure results, while the redirect builder throws instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solridex.Core.Json;
using Solridex.OAuth2.Internal;

namespace Solridex.OAuth2.Flows
{
    public class ServerCodeFlow
        : IServerCodeAuthorizationFlow<
            ICodeFlowAuthorizationRequest,
            ICodeFlowAuthorizationResponse,
            ICodeFlowAccessTokenRequest,
            IAccessToken>
    {
        /// <summary>
        /// Returns the flow as its interface, through which the explicitly implemented methods are
        /// called.
        /// </summary>
        public static IServerCodeAuthorizationFlow<
                ICodeFlowAuthorizationRequest,
                ICodeFlowAuthorizationResponse,
                ICodeFlowAccessTokenRequest,
                IAccessToken>
            CreateAuthorizationFlow()
        {
            return new ServerCodeFlow();
        }

        Task<ChannelRequestResult<ICodeFlowAuthorizationRequest>>
            IServerAuthorizationRequestFlow<ICodeFlowAuthorizationRequest>.
            GetAuthorizationRequestAsync(IChannelRequest channelRequest)
        {
            // Parameters come from CombineAllParameters rather than the query alone, and are
            // parsed into a fresh request that keeps the incoming endpoint.
            var parameters = channelRequest.CombineAllParameters();
            var providedQueryParameters = new MutableChannelParameters();
            var requestTarget = new MutableCodeFlowAuthorizationRequest
            {
                Endpoint = channelRequest.Endpoint,
            };
            var typedParseMap =
                new Dictionary<
                    string,
                    Action<
                        MutableCodeFlowAuthorizationRequest,
                        string>>
                {
                    ["response_type"] = (target, value) =>
                    {
                        // response_type is checked but not stored, because
                        // MutableCodeFlowAuthorizationRequest fixes it to code; any other value
                        // throws.
                        if (value != "code")
                        {
                            throw new InvalidOperationException(
                                $"Invalid response_type for code flow: {value}");
                        }
                    },
                    ["client_id"] = (target, value) => target.ClientId = value,
                    ["redirect_uri"] = (target, value) =>
                        target.RedirectUri = new Uri(value),
                    ["scope"] = (target, value) =>
                    {
                        // The scope value must reverse into a list; a value that cannot be split
                        // throws an exception without a message.
                        if (!SpaceDelimitedStringInjection.Instance.TryReverse(value, out var scopes))
                        {
                            throw new InvalidOperationException();
                        }
                        target.Scopes = scopes;
                    },
                    ["state"] = (target, value) => target.State = value,
                    ["code_challenge_method"] = (target, value) =>
                        target.CodeChallengeMethod = value,
                    ["code_challenge"] =
                        (target, value) => target.CodeChallenge = value,
                };

            // Parameters the map does not consume land in providedQueryParameters and travel with
            // the Success result as extras.
            var invalidParameters = parameters.TryMapSingleValuesToTarget(
                requestTarget,
                typedParseMap,
                providedQueryParameters);

            // Any invalid entry fails the whole request, each listed as key(value) in the message.
            if (invalidParameters != null && invalidParameters.Count != 0)
            {
                return Task.FromResult<
                    ChannelRequestResult<ICodeFlowAuthorizationRequest>>(
                    new ChannelRequestResult<ICodeFlowAuthorizationRequest>.Failure(
                        $"Invalid parameters: {string.Join(", ", invalidParameters.Select(kv => $"{kv.Key}({kv.Value})"))}"));
            }

            return Task.FromResult<
                ChannelRequestResult<ICodeFlowAuthorizationRequest>>(
                new ChannelRequestResult<ICodeFlowAuthorizationRequest>.Success(
                    requestTarget,
                    providedQueryParameters));
        }

        Task<IChannelRequest> IServerAuthorizationResponseFlow<
            ICodeFlowAuthorizationResponse>.GetAuthorizationResponseAsync(
            ICodeFlowAuthorizationResponse authorizationResponse)
        {
            // code, state, error and error_description are each added only when non-null, so a
            // success redirect leaves out the error fields and an error redirect leaves out code.
            var queryParameters = new MutableChannelParameters();
            Insert("code", authorizationResponse.Code);
            Insert("state", authorizationResponse.State);
            Insert("error", authorizationResponse.Error);
            Insert("error_description", authorizationResponse.ErrorDescription);

            // The response's endpoint is split into base URI and existing query; an existing key
            // that the response also sets, e.g. state, throws instead of being sent twice.
            if (!authorizationResponse.Endpoint.TrySplitQuery(out var uriWithoutQueary, out var existingQueryParameters,
                out _))
            {
                throw new InvalidOperationException(
                    $"Unable to parse endpoint: {authorizationResponse.Endpoint}");
            }

            foreach (var existingQueryParameter in existingQueryParameters)
            {
                if (queryParameters.ContainsKey(existingQueryParameter.Key))
                {
                    throw new InvalidOperationException(
                        $"Request query contained duplicate parameter: {existingQueryParameter.Key}");
                }
                queryParameters.InsertAll(existingQueryParameter.Key, existingQueryParameter.Value);
            }

            // The redirect is a query request on the base URI carrying the response parameters and
            // the endpoint's own parameters together.
            var channelRequest = ChannelRequestFactory.Query(uriWithoutQueary, queryParameters);

            return Task.FromResult<IChannelRequest>(channelRequest);

            void Insert(string key, string? value)
            {
                if (value != null)
                {
                    queryParameters.Insert(key, value);
                }
            }
        }

        Task<ChannelRequestResult<ICodeFlowAccessTokenRequest>>
            IServerAccessTokenRequestFlow<
                ICodeFlowAccessTokenRequest,
                IAccessToken>.GetTokenRequestAsync(
                ITokenChannelRequest channelRequest)
        {
            // Token requests are mapped from the form; query entries are not mapped but copied
            // first into insertableForm, so they come back as extra parameters.
            var form = channelRequest.Form;
            var insertableForm = new MutableChannelParameters();
            foreach (var entry in channelRequest.Query.Flatten())
            {
                insertableForm.Insert(entry.Key, entry.Value);
            }
            // The new request starts with grant_type authorization_code from its constructor and
            // keeps the incoming endpoint.
            var requestTarget = new MutableCodeFlowAccessTokenRequest
            {
                Endpoint = channelRequest.Endpoint,
            };
            var typedParseMap =
                new Dictionary<
                    string,
                    Action<
                        MutableCodeFlowAccessTokenRequest,
                        string>>
                {
                    ["client_id"] = (target, value) => target.ClientId = value,
                    ["client_secret"] = (target, value) => target.ClientSecret = value,
                    ["redirect_uri"] = (target, value) =>
                        target.RedirectUri = new Uri(value),
                    ["grant_type"] = (target, value) =>
                    {
                        // Any other grant_type throws; when grant_type is absent, the lambda never
                        // runs and the constructor's authorization_code stays in place.
                        if (value != "authorization_code")
                        {
                            throw new InvalidOperationException(
                                "grant_type must be authorization_code");
                        }
                        target.GrantType = "authorization_code";
                    },
                    ["code"] = (target, value) => target.Code = value,
                    ["code_verifier"] =
                        (target, value) => target.CodeVerifier = value,
                };

            // Form entries the map does not consume join the query entries already in
            // insertableForm.
            var invalidParameters = form.TryMapSingleValuesToTarget(
                requestTarget,
                typedParseMap,
                insertableForm);

            if (invalidParameters != null && invalidParameters.Count != 0)
            {
                return Task.FromResult<
                    ChannelRequestResult<ICodeFlowAccessTokenRequest>>(
                    new ChannelRequestResult<ICodeFlowAccessTokenRequest>.Failure(
                        $"Invalid parameters: {string.Join(", ", invalidParameters.Select(kv => $"{kv.Key}({kv.Value})"))}"));
            }

            // Channel credentials are applied only after the form has been parsed into the
            // request; when TrySetCredentials fails, its message, or a default one if it gives
            // none, becomes the Failure.
            if (!requestTarget.TrySetCredentials(
                channelRequest.Credentials,
                out var credentialError))
            {
                return Task.FromResult<
                    ChannelRequestResult<ICodeFlowAccessTokenRequest>>(
                    new ChannelRequestResult<ICodeFlowAccessTokenRequest>.Failure(
                        credentialError ?? "Unable to set credentials"));
            }

            // Success carries the parsed request plus the query entries and unmapped form entries.
            return Task.FromResult<
                ChannelRequestResult<ICodeFlowAccessTokenRequest>>(
                new ChannelRequestResult<ICodeFlowAccessTokenRequest>.Success(
                    requestTarget,
                    insertableForm));
        }

        async Task<BackChannelResponse>
            IServerAccessTokenRequestFlow<
                ICodeFlowAccessTokenRequest,
                IAccessToken>.GetTokenResponseAsync(
            IAccessToken accessToken)
        {
            // Builds a MutableAccessToken from the given token so InternalSerializer can write it
            // as a JSON string for a successful back-channel reply.
            var mutableAccessToken = new MutableAccessToken(accessToken);
            return new BackChannelResponse.Success(
                await new InternalSerializer().SerializeDocumentStringAsync(
                    mutableAccessToken));
        }
    }
}
