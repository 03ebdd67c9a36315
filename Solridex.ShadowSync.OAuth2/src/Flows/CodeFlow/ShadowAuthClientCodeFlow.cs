/*
 * Builds authorization requests for the OpenID code flow, with extra ShadowSync query parameters.
 * The shared static OpenID flow produces the base request. GetAuthorizationRequestAsync copies
 * that request's parameters into one mutable query, appends the ShadowSync fields that are set,
 * and rebuilds a query request to the same endpoint. Parsing the authorization response and
 * exchanging the code for a token are passed straight to the OpenID flow.
 */
using System;
using System.Threading.Tasks;
using Solridex.Core.Json;
using Solridex.OAuth2;
using Solridex.OAuth2.Flows;
using Solridex.OAuth2.OpenId;
using Solridex.ShadowSync.OAuth2.Serializers;

namespace Solridex.ShadowSync.OAuth2.Flows.CodeFlow;

public class ShadowAuthClientCodeFlow : IClientCodeAuthorizationFlow<ShadowAuthCodeFlowAuthorizationRequest, IOpenIdCodeFlowAuthorizationResponse, IOpenIdCodeFlowAccessTokenRequest, IOpenIdAccessToken>
{
    /// <summary>
    /// One OpenID flow instance is shared by every ShadowAuthClientCodeFlow. Each method casts it
    /// to the narrower flow interface it needs.
    /// </summary>
    private static readonly IClientCodeAuthorizationFlow<IOpenIdCodeFlowAuthorizationRequest, IOpenIdCodeFlowAuthorizationResponse, IOpenIdCodeFlowAccessTokenRequest, IOpenIdAccessToken> openIdFlow = OpenIdClientCodeFlow.CreateAuthenticationFlow();

    public static IClientCodeAuthorizationFlow<ShadowAuthCodeFlowAuthorizationRequest, IOpenIdCodeFlowAuthorizationResponse, IOpenIdCodeFlowAccessTokenRequest, IOpenIdAccessToken> Create() => new ShadowAuthClientCodeFlow();

    public async Task<IChannelRequest> GetAuthorizationRequestAsync(ShadowAuthCodeFlowAuthorizationRequest authorizationRequest)
    {
        // The ShadowSync request derives from MutableOpenIdCodeFlowAuthorizationRequest, so the
        // OpenID flow receives it directly and builds the standard code-flow parameters from it.
        var request = await ((IClientAuthorizationRequestFlow<IOpenIdCodeFlowAuthorizationRequest>)openIdFlow).GetAuthorizationRequestAsync(authorizationRequest);
        // All parameters of the base request are merged into one mutable collection, so the
        // ShadowSync values can be appended and the result sent as a single query.
        var query = new MutableChannelParameters(request.CombineAllParameters());

        void InsertIfNotNull(string key, string? value)
        {
            if (value is not null)
            {
                // If the base request already holds a key such as "platform", this throws instead
                // of sending the parameter twice. A null value skips both the check and the
                // insert.
                if (query.ContainsKey(key))
                    throw new InvalidOperationException($"Request query contained duplicate parameter: {key}");

                query.Insert(key, value);
            }
        }

        InsertIfNotNull("solridex-usertype", authorizationRequest.UserType);
        InsertIfNotNull("platform", authorizationRequest.Platform);
        InsertIfNotNull("application", authorizationRequest.Application);
        InsertIfNotNull("application_version", authorizationRequest.ApplicationVersion);
        InsertIfNotNull("workstation", authorizationRequest.Workstation);

        // The request sent back is always a query request to the original endpoint, whatever shape
        // the OpenID flow produced.
        return ChannelRequestFactory.Query(request.Endpoint, query);
    }

    public async Task<ChannelRequestResult<IOpenIdCodeFlowAuthorizationResponse>> GetAuthorizationResponseAsync(IChannelRequest channelRequest) =>
        await ((IClientAuthorizationResponseFlow<IOpenIdCodeFlowAuthorizationResponse>)openIdFlow).GetAuthorizationResponseAsync(channelRequest);

    public async Task<AccessTokenResult<IOpenIdAccessToken>> GetAccessTokenAsync(IOpenIdCodeFlowAccessTokenRequest accessTokenRequest, ITokenChannelClient tokenChannelClient) =>
        await ((IClientAccessTokenRequestFlow<IOpenIdCodeFlowAccessTokenRequest, IOpenIdAccessToken>)openIdFlow).GetAccessTokenAsync(accessTokenRequest, tokenChannelClient);
}
