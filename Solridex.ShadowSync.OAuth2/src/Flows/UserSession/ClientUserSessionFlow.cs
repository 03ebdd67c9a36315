/*
 * Runs the client side of the user_session grant. A session key, scopes and ShadowSync application
 * fields become a form POST over the token back channel. Null values are not sent. A client id
 * goes out as credentials when a secret is also present, and as a form parameter otherwise. The
 * reply is parsed with ShadowSyncAccessTokenSerializer into a Success or Error result; any other
 * response becomes a Failure.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Solridex.Core;
using Solridex.OAuth2;
using Solridex.ShadowSync.OAuth2.Serializers;

namespace Solridex.ShadowSync.OAuth2.Flows.UserSession;

public class ClientUserSessionFlow : IClientAccessTokenRequestFlow<MutableUserSessionAccessTokenRequest, ShadowSyncAccessToken>
{
    public static IClientAccessTokenRequestFlow<MutableUserSessionAccessTokenRequest, ShadowSyncAccessToken> Create() => new ClientUserSessionFlow();

    /// <summary>
    /// Shared by the success and error branches. It throws when the response carries no JSON
    /// reader.
    /// </summary>
    private async Task<ShadowSyncAccessToken> GetAccessTokenAsync(Func<Solridex.Core.IJsonReader> getJsonReader)
    {
        var jsonReader = getJsonReader() ?? throw new InvalidOperationException("Access token response does not have JSON");
        return await new ShadowSyncAccessTokenSerializer().DeserializeDocumentAsync(jsonReader);
    }

    public async Task<AccessTokenResult<ShadowSyncAccessToken>> GetAccessTokenAsync(MutableUserSessionAccessTokenRequest accessTokenRequest, ITokenChannelClient backChannel)
    {
        // The request type sets "user_session" in its constructor, so this throws only when a
        // caller has overwritten GrantType.
        if (accessTokenRequest.GrantType != "user_session")
            throw new InvalidOperationException($"Expected grant_type: user_session, Actual: {accessTokenRequest.GrantType}");

        var parameters = new MutableChannelParameters();

        void InsertIfNotNull(string key, string? value)
        {
            if (value is not null) parameters.Insert(key, value);
        }

        parameters.Insert("grant_type", accessTokenRequest.GrantType);
        InsertIfNotNull("session_key", accessTokenRequest.SessionKey);
        // Scopes are sent as one space-separated string. The parameter is skipped when the joined
        // value is null.
        InsertIfNotNull("scope", ((IInjection<List<string>, string>)SpaceDelimitedStringInjection.Instance).Apply(accessTokenRequest.Scopes));
        InsertIfNotNull("platform", accessTokenRequest.Platform);
        InsertIfNotNull("application", accessTokenRequest.Application);
        InsertIfNotNull("application_version", accessTokenRequest.ApplicationVersion);
        InsertIfNotNull("workstation", accessTokenRequest.Workstation);
        InsertIfNotNull("workstation_parameters", accessTokenRequest.WorkstationParameters);

        // The form starts with an empty query and every parameter in the body.
        var request = ChannelRequestFactory.Form(accessTokenRequest.Endpoint, ChannelParameters.Empty, parameters).AsTokenChannelRequest();

        // A secret without an id is ignored, and no client identity is sent in that case.
        if (accessTokenRequest.ClientId is { } clientId)
        {
            if (accessTokenRequest.ClientSecret is { } clientSecret)
            {
                var credentials = new ClientCredentials(clientId, clientSecret);
                request = request.AsTokenChannelRequest(credentials);
            }
            else
            {
                InsertIfNotNull("client_id", clientId);
            }
        }

        // This is the only network call; its response kind decides which result is returned.
        var tokenResponse = await backChannel.PostAsync(request);

        switch (tokenResponse)
        {
            case BackChannelResponse.Success success:
                var accessToken = await GetAccessTokenAsync(() => success.JsonReader);
                // Extension parameters come from the deserialized token, not from the raw
                // response.
                return new AccessTokenResult<ShadowSyncAccessToken>.Success(accessToken, accessToken.ExtensionParameters);
            
            case BackChannelResponse.Error error:
                // Error bodies are read as the same token type, so a body without JSON throws here
                // too.
                return new AccessTokenResult<ShadowSyncAccessToken>.Error(await GetAccessTokenAsync(() => error.JsonReader));
            
            default:
                return new AccessTokenResult<ShadowSyncAccessToken>.Failure("Access token request was not successful");
        }
    }
}
