/*
 * Runs the server side of the ShadowSync refresh grant. The standard refresh request is parsed by
 * the base ServerRefreshTokenFlow. Its fields are then copied into a
 * ShadowSyncRefreshTokenFlowTokenRequest, and the base flow's extension parameters are mapped onto
 * the ShadowSync properties through a key-to-setter table. Base failures and invalid parameters
 * turn into Failure results. GetTokenResponseAsync serializes a token into a success body.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solridex.ShadowSync.OAuth2.Flows.RefreshToken
{
    using Solridex.OAuth2;
    using Solridex.OAuth2.Flows;
    using System.Threading.Tasks;
    using Solridex.ShadowSync.OAuth2.Serializers;
    using Solridex.Core.Json;

    public class ShadowSyncServerRefreshTokenFlow : IServerAccessTokenRequestFlow<ShadowSyncRefreshTokenFlowTokenRequest, ShadowSyncAccessToken>
    {
        /// <summary>
        /// Shared by all instances; it parses the standard refresh-token fields before any
        /// ShadowSync mapping.
        /// </summary>
        private static readonly IServerAccessTokenRequestFlow<IRefreshTokenFlowAccessTokenRequest, IAccessToken> refreshTokenServerFlow =
            ServerRefreshTokenFlow.Create();

        public static IServerAccessTokenRequestFlow<ShadowSyncRefreshTokenFlowTokenRequest, ShadowSyncAccessToken> Create() => new ShadowSyncServerRefreshTokenFlow();

        public async Task<ChannelRequestResult<ShadowSyncRefreshTokenFlowTokenRequest>> GetTokenRequestAsync(ITokenChannelRequest tokenChannelRequest)
        {
            var refreshFlowTokenRequestResult = await refreshTokenServerFlow.GetTokenRequestAsync(tokenChannelRequest);

            IRefreshTokenFlowAccessTokenRequest request;
            ChannelParameters extensionParameters;
            // Only a Success result continues. A Failure keeps its reason behind a prefix, and any
            // other result kind gets a generic failure.
            switch (refreshFlowTokenRequestResult)
            {
                case ChannelRequestResult<IRefreshTokenFlowAccessTokenRequest>.Success success:
                    request = success.Request;
                    extensionParameters = success.ExtensionParameters;
                    break;

                case ChannelRequestResult<IRefreshTokenFlowAccessTokenRequest>.Failure refreshFailure:
                    return new ChannelRequestResult<ShadowSyncRefreshTokenFlowTokenRequest>.Failure("Failure result when parsing refresh flow token request: " + refreshFailure.Reason);

                default:
                    return new ChannelRequestResult<ShadowSyncRefreshTokenFlowTokenRequest>.Failure("Unexpected result when parsing refresh flow token request");
            }

            // Formats each reported entry as key(value); for example, platform with value x prints
            // as "platform(x)".
            static string printer(KeyValuePair<string, string> iterationPair) => iterationPair.Key + "(" + iterationPair.Value + ")";

            // The standard fields are copied from the base request. The ShadowSync fields start
            // null, so only parameters matched below fill them.
            var mappedRequest = new ShadowSyncRefreshTokenFlowTokenRequest
            {
                ClientId = request.ClientId,
                ClientSecret = request.ClientSecret,
                RefreshToken = request.RefreshToken,
                Scopes = request.Scopes,
                Endpoint = request.Endpoint,
                GrantType = request.GrantType,
                Platform = null,
                ApplicationVersion = null,
                Workstation = null,
                WorkstationParameters = null
            };
            // Keys are the parameter names the client flow sends, and each maps to the property it
            // sets.
            var shadowRequestTargetMiddleware = new Dictionary<string, Action<ShadowSyncRefreshTokenFlowTokenRequest, string>>
            {
                ["platform"] = (target, value) => target.Platform = value,
                ["application"] = (target, value) => target.Application = value,
                ["application_version"] = (target, value) => target.ApplicationVersion = value,
                ["workstation"] = (target, value) => target.Workstation = value,
                ["workstation_parameters"] = (target, value) => target.WorkstationParameters = value
            };

            var shadowExtensionParameters = new MutableChannelParameters();
            // Extension parameters are mapped onto mappedRequest through the table.
            // shadowExtensionParameters is passed as the third argument and becomes the extension
            // set of the success result.
            var invalidParameters = extensionParameters.TryMapSingleValuesToTarget(mappedRequest, shadowRequestTargetMiddleware, shadowExtensionParameters);
            // A null or empty result means every parameter was accepted. Otherwise the whole
            // request fails, and all reported entries are listed.
            if (invalidParameters != null && invalidParameters.Count != 0)
            {
                return new ChannelRequestResult<ShadowSyncRefreshTokenFlowTokenRequest>.Failure($"Invalid parameters: {string.Join(", ", invalidParameters.Select(printer))}");
            }

            return new ChannelRequestResult<ShadowSyncRefreshTokenFlowTokenRequest>.Success(mappedRequest, shadowExtensionParameters);
        }

        public async Task<BackChannelResponse> GetTokenResponseAsync(ShadowSyncAccessToken accessToken)
        {
            // The token is always returned as a Success response, with the serializer's document
            // string as its body.
            return new BackChannelResponse.Success(await new ShadowSyncAccessTokenSerializer().SerializeDocumentStringAsync(accessToken));
        }
    }
}
