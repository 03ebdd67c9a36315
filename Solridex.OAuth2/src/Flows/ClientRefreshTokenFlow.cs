/*
 * Requests a new access token with a refresh token. The request must carry grant_type
 * refresh_token and is turned into a form post with the refresh token and scope. It is identified
 * with client credentials or a client_id parameter, then posted over the back channel. The JSON
 * reply is deserialized into a MutableAccessToken for both success and error replies, and any
 * exception comes back as a Failure result instead of propagating.
 */
using System;
using System.Threading.Tasks;
using Solridex.Core;
using Solridex.OAuth2.Internal;

namespace Solridex.OAuth2.Flows
{
    public class ClientRefreshTokenFlow :
        IClientAccessTokenRequestFlow<
            IRefreshTokenFlowAccessTokenRequest,
            IAccessToken>
    {
        /// <summary>
        /// Returns the flow as its interface type; unlike the code flow, GetAccessTokenAsync is
        /// also public on the class itself.
        /// </summary>
        public static
            IClientAccessTokenRequestFlow<
                IRefreshTokenFlowAccessTokenRequest,
                IAccessToken> Create()
        {
            return new ClientRefreshTokenFlow();
        }

        public async Task<AccessTokenResult<IAccessToken>>
            GetAccessTokenAsync(
                IRefreshTokenFlowAccessTokenRequest accessTokenRequest,
                ITokenChannelClient backChannel)
        {
            try
            {
                if (accessTokenRequest.GrantType != "refresh_token")
                {
                    throw new InvalidOperationException(
                        $"Expected grant_type: refresh_token, Actual: {accessTokenRequest.GrantType}");
                }

                var parameters = new MutableChannelParameters();

                // grant_type is inserted directly, not through the null-skipping Insert, because
                // the check above has already proved it equals refresh_token.
                parameters.Insert("grant_type", accessTokenRequest.GrantType);
                Insert("refresh_token", accessTokenRequest.RefreshToken);
                // Scope is sent only when SpaceDelimitedStringInjection yields a non-null value
                // for the scope list.
                Insert(
                    "scope",
                    SpaceDelimitedStringInjection.Instance.Apply(
                        accessTokenRequest.Scopes));

                // Unlike the code flow, the endpoint is passed on without a null check here; any
                // exception that results ends in the catch below.
                var tokenChannelRequest = ChannelRequestFactory.AsTokenChannelRequest(
                    ChannelRequestFactory.Form(
                        accessTokenRequest.Endpoint,
                        ChannelParameters.Empty,
                        parameters));

                var clientId = accessTokenRequest.ClientId;
                // With both id and secret, ClientCredentials are attached to the request; with an
                // id alone, client_id is inserted as a parameter; with neither, nothing is added.
                if (clientId != null)
                {
                    var clientSecret = accessTokenRequest.ClientSecret;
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
                // The message embeds the full exception text, stack trace included.
                return new AccessTokenResult<IAccessToken>.Failure(
                    $"Unexpected exception in {nameof (GetAccessTokenAsync)}: {ex}");
            }
        }

        /// <summary>
        /// Same helper as ClientCodeFlow.GetTokenAsync: a null reader throws, otherwise
        /// InternalSerializer reads the document.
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
