/*
 * Runs the client side of a refresh_token grant. It builds form parameters from the request,
 * leaving out null values, then picks how to send the client identity, posts the form over the
 * token back channel and reads the reply. Success and error bodies are both parsed with
 * ShadowSyncAccessTokenSerializer. Any other response kind becomes a Failure result.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Solridex.Core;
using Solridex.OAuth2;
using Solridex.ShadowSync.OAuth2.Serializers;

namespace Solridex.ShadowSync.OAuth2.Flows.RefreshToken;

public class ShadowSyncClientRefreshTokenFlow : IClientAccessTokenRequestFlow<ShadowSyncRefreshTokenFlowTokenRequest, ShadowSyncAccessToken>
{
    public static IClientAccessTokenRequestFlow<ShadowSyncRefreshTokenFlowTokenRequest, ShadowSyncAccessToken> Create() => new ShadowSyncClientRefreshTokenFlow();

    /// <summary>
    /// Used for both success and error bodies. A null JSON reader throws InvalidOperationException
    /// instead of returning a result.
    /// </summary>
    private async Task<ShadowSyncAccessToken> GetAccessTokenAsync(Func<Solridex.Core.IJsonReader> getJsonReader)
    {
        var jsonReader = getJsonReader() ?? throw new InvalidOperationException("Access token response does not have JSON");
        return await new ShadowSyncAccessTokenSerializer().DeserializeDocumentAsync(jsonReader);
    }

    public async Task<AccessTokenResult<ShadowSyncAccessToken>> GetAccessTokenAsync(ShadowSyncRefreshTokenFlowTokenRequest accessTokenRequest, ITokenChannelClient backChannel)
    {
        // A wrong grant type is treated as a caller error: this throws and never reaches the
        // network.
        if (accessTokenRequest.GrantType != "refresh_token")
            throw new InvalidOperationException($"Expected grant_type: refresh_token, Actual: {accessTokenRequest.GrantType}");

        var parameters = new MutableChannelParameters();

        void InsertIfNotNull(string key, string? value)
        {
            if (value is not null) parameters.Insert(key, value);
        }

        parameters.Insert("grant_type", accessTokenRequest.GrantType);
        InsertIfNotNull("refresh_token", accessTokenRequest.RefreshToken);
        // The scope list is joined with spaces, so ["read","write"] becomes "read write". If the
        // injection returns null, no scope parameter is sent.
        InsertIfNotNull("scope", ((IInjection<List<string>, string>)SpaceDelimitedStringInjection.Instance).Apply(accessTokenRequest.Scopes));
        InsertIfNotNull("platform", accessTokenRequest.Platform);
        InsertIfNotNull("application", accessTokenRequest.Application);
        InsertIfNotNull("application_version", accessTokenRequest.ApplicationVersion);
        InsertIfNotNull("workstation", accessTokenRequest.Workstation);
        InsertIfNotNull("workstation_parameters", accessTokenRequest.WorkstationParameters);

        // The request has an empty query, and every parameter goes in the form body.
        var request = ChannelRequestFactory.Form(accessTokenRequest.Endpoint, ChannelParameters.Empty, parameters).AsTokenChannelRequest();

        // When both id and secret are set, they are attached to the token request as client
        // credentials. When only an id is set, client_id is inserted into the form parameters.
        // With no id, neither happens.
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

        var tokenResponse = await backChannel.PostAsync(request);

        switch (tokenResponse)
        {
            case BackChannelResponse.Success success:
                var accessToken = await GetAccessTokenAsync(() => success.JsonReader);
                // The success result carries the extension parameters that the serializer
                // collected on the deserialized token.
                return new AccessTokenResult<ShadowSyncAccessToken>.Success(accessToken, accessToken.ExtensionParameters);

            case BackChannelResponse.Error error:
                // An error body is parsed into the same token type, so error fields are read
                // through ShadowSyncAccessToken.
                return new AccessTokenResult<ShadowSyncAccessToken>.Error(await GetAccessTokenAsync(() => error.JsonReader));

            default:
                // Any response that is neither Success nor Error becomes a plain Failure with a
                // fixed message.
                return new AccessTokenResult<ShadowSyncAccessToken>.Failure("Access token request was not successful");
        }
    }
}
