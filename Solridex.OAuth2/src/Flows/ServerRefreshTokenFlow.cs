/*
 * Parses a refresh-token request from a token channel request and serializes the access token
 * issued for it. GetTokenRequestAsync seeds extension parameters from the query, then maps form
 * fields onto a mutable request through a table of per-field setters. It fails with a message
 * naming each invalid parameter, then fails if the channel credentials can't be applied, and
 * otherwise succeeds with the request and the extension parameters. GetTokenResponseAsync wraps
 * the token in MutableAccessToken and returns its serialized document string as a successful
 * back-channel response. The flow keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solridex.Core.Json;
using Solridex.OAuth2.Internal;

namespace Solridex.OAuth2.Flows
{
    /// <summary>
    /// Server side of the refresh-token grant: parses the token request that
    /// ClientRefreshTokenFlow posts and writes the token response.
    /// </summary>
    public class ServerRefreshTokenFlow :
        IServerAccessTokenRequestFlow<
            IRefreshTokenFlowAccessTokenRequest,
            IAccessToken>
    {
        /// <summary>
        /// Hands out the flow typed as the generic server interface, so callers need not name this
        /// class.
        /// </summary>
        public static
            IServerAccessTokenRequestFlow<
                IRefreshTokenFlowAccessTokenRequest,
                IAccessToken> Create()
        {
            return new ServerRefreshTokenFlow();
        }

        public Task<ChannelRequestResult<IRefreshTokenFlowAccessTokenRequest>> GetTokenRequestAsync(
            ITokenChannelRequest channelRequest)
        {
            // As in the code flow, query entries and unknown form fields come back as extension
            // parameters.
            var extensionParameters = new MutableChannelParameters();
            // Query entries are never mapped to request fields; only form fields can set ClientId,
            // GrantType, RefreshToken or Scopes.
            foreach (var entry in channelRequest.Query.Flatten())
            {
                extensionParameters.Insert(entry.Key, entry.Value);
            }

            // Endpoint comes from the channel request, not from any form field.
            var requestTarget = new MutableRefreshTokenFlowAccessTokenRequest
            {
                Endpoint = channelRequest.Endpoint,
            };
            // Each key is a form field name; its action parses the value and stores it on the
            // request.
            var typedParseMap =
                new Dictionary<string, Action<MutableRefreshTokenFlowAccessTokenRequest, string>>
                {
                    ["client_id"] = (target, value) => target.ClientId = value,
                    ["client_secret"] = (target, value) => target.ClientSecret = value,
                    ["grant_type"] = (target, value) =>
                    {
                        // The comparison is exact and case-sensitive, so "Refresh_Token" or
                        // "password" throws.
                        if (value != "refresh_token")
                        {
                            throw new InvalidOperationException("grant_type must be refresh_token");
                        }
                        target.GrantType = "refresh_token";
                    },
                    ["refresh_token"] = (target, value) => target.RefreshToken = value,
                    ["scope"] = (target, value) =>
                    {
                        // The scope value is split by SpaceDelimitedStringInjection; a value it
                        // cannot reverse throws instead of leaving Scopes unset.
                        if (!SpaceDelimitedStringInjection.Instance.TryReverse(value, out var scopes))
                        {
                            throw new InvalidOperationException();
                        }
                        target.Scopes = scopes;
                    },
                };

            var invalidParameters = channelRequest.Form.TryMapSingleValuesToTarget(
                requestTarget,
                typedParseMap,
                extensionParameters);

            // Null and empty results both count as success. Each invalid entry prints as
            // Key(Value), e.g. "Invalid parameters: grant_type(password)".
            if (invalidParameters != null && invalidParameters.Count != 0)
            {
                return Task.FromResult<ChannelRequestResult<IRefreshTokenFlowAccessTokenRequest>>(
                    new ChannelRequestResult<IRefreshTokenFlowAccessTokenRequest>.Failure(
                        $"Invalid parameters: {string.Join(", ", invalidParameters.Select(kv => $"{kv.Key}({kv.Value})"))}"));
            }

            // Credentials are checked only after every form field has parsed; a null error text
            // falls back to "Unable to set credentials".
            if (!requestTarget.TrySetCredentials(channelRequest.Credentials, out var credentialError))
            {
                return Task.FromResult<ChannelRequestResult<IRefreshTokenFlowAccessTokenRequest>>(
                    new ChannelRequestResult<IRefreshTokenFlowAccessTokenRequest>.Failure(
                        credentialError ?? "Unable to set credentials"));
            }

            // Nothing here awaits, so the results are wrapped in completed tasks.
            return Task.FromResult<ChannelRequestResult<IRefreshTokenFlowAccessTokenRequest>>(
                new ChannelRequestResult<IRefreshTokenFlowAccessTokenRequest>.Success(
                    requestTarget,
                    extensionParameters));
        }

        public async Task<BackChannelResponse> GetTokenResponseAsync(IAccessToken accessToken)
        {
            return new BackChannelResponse.Success(
                await new InternalSerializer().SerializeDocumentStringAsync(
                    new MutableAccessToken(accessToken)));
        }
    }
}
