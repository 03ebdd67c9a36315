/*
 * Wraps the generic client code flow and adds ShadowSync parameters to it. For the authorization
 * step, the base flow builds the request, its parameters are copied, and the extra non-null values
 * are appended to the query on the same endpoint. For the token step, the form is built here from
 * the request's fields, client identification is attached, the form is posted over the back
 * channel, and the JSON reply is deserialized into a `ShadowSyncAccessToken`. Parsing of the
 * authorization response is passed unchanged to the base flow.
 */
using Solridex.Core;
using Solridex.OAuth2;
using Solridex.OAuth2.Flows;
using Solridex.ShadowSync.OAuth2.Serializers;

namespace Solridex.ShadowSync.OAuth2.Flows.CodeFlow;

public class ShadowSyncClientCodeFlow :
    IClientCodeAuthorizationFlow<
        ShadowSyncCodeFlowAuthorizationRequest,
        ICodeFlowAuthorizationResponse,
        ShadowSyncCodeFlowTokenRequest,
        ShadowSyncAccessToken>
{
    /// <summary>
    /// A single static base flow is shared by every instance, which carry no state of their own.
    /// </summary>
    private static readonly IClientCodeAuthorizationFlow<ICodeFlowAuthorizationRequest, ICodeFlowAuthorizationResponse, ICodeFlowAccessTokenRequest, IAccessToken> codeFlow
        = ClientCodeFlow.CreateAuthorizationFlow();

    public static IClientCodeAuthorizationFlow<ShadowSyncCodeFlowAuthorizationRequest, ICodeFlowAuthorizationResponse, ShadowSyncCodeFlowTokenRequest, ShadowSyncAccessToken> Create()
    {
        return new ShadowSyncClientCodeFlow();
    }

    public async Task<IChannelRequest> GetAuthorizationRequestAsync(ShadowSyncCodeFlowAuthorizationRequest authorizationRequest)
    {
        var grantRequest = await codeFlow.GetAuthorizationRequestAsync(authorizationRequest);
        // `CombineAllParameters` gathers the base request's parameters into one mutable set, so
        // the extras below end up in the same query.
        var query = new MutableChannelParameters(grantRequest.CombineAllParameters());

        // Null values are left out. A key the base flow already produced throws instead of being
        // overwritten.
        AddQueryParameter("solridex-usertype", authorizationRequest.UserType, query);
        AddQueryParameter("login_hint", authorizationRequest.LoginHint, query);
        AddQueryParameter("display", authorizationRequest.Display, query);

        AddQueryParameter("platform", authorizationRequest.Platform, query);
        AddQueryParameter("application", authorizationRequest.Application, query);
        AddQueryParameter("application_version", authorizationRequest.ApplicationVersion, query);
        AddQueryParameter("workstation", authorizationRequest.Workstation, query);

        return ChannelRequestFactory.Query(
            grantRequest.Endpoint,
            query);
    }

    public async Task<ChannelRequestResult<ICodeFlowAuthorizationResponse>> GetAuthorizationResponseAsync(IChannelRequest channelRequest)
    {
        return await codeFlow.GetAuthorizationResponseAsync(channelRequest);
    }

    public async Task<AccessTokenResult<ShadowSyncAccessToken>> GetAccessTokenAsync(ShadowSyncCodeFlowTokenRequest accessTokenRequest, ITokenChannelClient backChannel)
    {
        // Only the authorization_code grant is accepted, and the check comes before any parameter
        // is built.
        if (accessTokenRequest.GrantType != "authorization_code")
            throw new InvalidOperationException("Expected grant_type: authorization_code, Actual: " + accessTokenRequest.GrantType);

        // The token form is built here from scratch; the base flow is not used for this step.
        var parameters = new MutableChannelParameters();
        AddRequestParameter("grant_type", accessTokenRequest.GrantType, parameters);
        AddRequestParameter("code", accessTokenRequest.Code, parameters);
        AddRequestParameter("code_verifier", accessTokenRequest.CodeVerifier, parameters);
        AddRequestParameter("redirect_uri", accessTokenRequest.RedirectUri.ToString(), parameters);

        AddRequestParameter("platform", accessTokenRequest.Platform, parameters);
        AddRequestParameter("application", accessTokenRequest.Application, parameters);
        AddRequestParameter("application_version", accessTokenRequest.ApplicationVersion, parameters);
        AddRequestParameter("workstation", accessTokenRequest.Workstation, parameters);
        AddRequestParameter("workstation_parameters", accessTokenRequest.WorkstationParameters, parameters);

        // The token request is a form POST to the request's endpoint with no query parameters.
        var tokenRequest = ChannelRequestFactory.AsTokenChannelRequest(ChannelRequestFactory.Form(accessTokenRequest.Endpoint, ChannelParameters.Empty, parameters));

        var clientId = accessTokenRequest.ClientId;
        // With both an id and a secret, client credentials are attached to the token request. With
        // only an id, a client_id parameter is added. With no id, no client identification is
        // added.
        if (clientId != null)
        {
            var clientSecret = accessTokenRequest.ClientSecret;
            if (clientSecret != null)
            {
                tokenRequest = ChannelRequestFactory.AsTokenChannelRequest(tokenRequest, new ClientCredentials(clientId, clientSecret));
            }
            else
            {
                AddRequestParameter("client_id", clientId, parameters);
            }
        }

        var tokenResponse = await backChannel.PostAsync(tokenRequest);

        // Success and Error replies are both read as JSON through the same serializer. The Error
        // result carries the deserialized object, and any other reply becomes a Failure with a
        // fixed message.
        switch (tokenResponse)
        {
            case BackChannelResponse.Success success:
            {
                var token = await GetJsonDataAccessToken(() => success.JsonReader);
                return new AccessTokenResult<ShadowSyncAccessToken>.Success(token, token.ExtensionParameters);
            }
            case BackChannelResponse.Error error:
            {
                var error2 = await GetJsonDataAccessToken(() => error.JsonReader);
                return new AccessTokenResult<ShadowSyncAccessToken>.Error(error2);
            }
            default:
                return new AccessTokenResult<ShadowSyncAccessToken>.Failure("Access token request was not successful");
        }
    }

    /// <summary>
    /// Skips null values and throws on a key already present, unlike `AddRequestParameter`, which
    /// only skips nulls.
    /// </summary>
    private static void AddQueryParameter(string key, string? value, MutableChannelParameters query)
    {
        if (value != null)
        {
            if (query.ContainsKey(key))
                throw new InvalidOperationException("Request query contained duplicate parameter: " + key);

            query.Insert(key, value);
        }
    }

    private static void AddRequestParameter(string key, string? value, MutableChannelParameters parameters)
    {
        if (value != null)
        {
            parameters.Insert(key, value);
        }
    }

    /// <summary>
    /// Reads the reply through the given callback. A null reader throws instead of producing an
    /// empty token, and a new serializer is created on each call.
    /// </summary>
    internal static async Task<ShadowSyncAccessToken> GetJsonDataAccessToken(Func<Core.IJsonReader?> getJsonReader)
    {
        var reader = getJsonReader();
        if (reader == null)
            throw new InvalidOperationException("Access token response does not have JSON");

        return await new ShadowSyncAccessTokenSerializer().DeserializeDocumentAsync(reader);
    }
}
