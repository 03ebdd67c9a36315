namespace Solridex.OAuth2
{
    using System.Threading.Tasks;

    /// <summary>
    /// Client step that turns an authorization request into the channel request sent to the
    /// authorization endpoint.
    /// </summary>
    public interface IClientAuthorizationRequestFlow<TAuthorizationRequest>
    {
        Task<IChannelRequest> GetAuthorizationRequestAsync(TAuthorizationRequest authorizationRequest);
    }

    /// <summary>
    /// Client step that reads the authorization response from the redirect it received.
    /// </summary>
    public interface IClientAuthorizationResponseFlow<TAuthorizationResponse>
    {
        Task<ChannelRequestResult<TAuthorizationResponse>> GetAuthorizationResponseAsync(IChannelRequest channelRequest);
    }

    /// <summary>
    /// Client step that posts a token request over the back channel and reads the token.
    /// </summary>
    public interface IClientAccessTokenRequestFlow<TAccessTokenRequest, TAccessToken>
        where TAccessToken : IAccessToken
    {
        Task<AccessTokenResult<TAccessToken>> GetAccessTokenAsync(TAccessTokenRequest accessTokenRequest, ITokenChannelClient backChannel);
    }

    /// <summary>
    /// Client side of the authorization-code flow: request, response and token exchange.
    /// </summary>
    public interface IClientCodeAuthorizationFlow<TAuthorizationRequest, TAuthorizationResponse, TAccessTokenRequest, TAccessToken> :
        IClientAuthorizationRequestFlow<TAuthorizationRequest>,
        IClientAuthorizationResponseFlow<TAuthorizationResponse>,
        IClientAccessTokenRequestFlow<TAccessTokenRequest, TAccessToken>
        where TAccessToken : IAccessToken
    {
    }

    public interface IClientCredentialsFlow<TAccessTokenRequest, TAccessToken> :
        IClientAccessTokenRequestFlow<TAccessTokenRequest, TAccessToken>
        where TAccessToken : IAccessToken
    {
    }

    /// <summary>
    /// Server step that parses an incoming authorization request.
    /// </summary>
    public interface IServerAuthorizationRequestFlow<TAuthorizationRequest>
    {
        Task<ChannelRequestResult<TAuthorizationRequest>> GetAuthorizationRequestAsync(IChannelRequest channelRequest);
    }

    /// <summary>
    /// Server step that writes the authorization response as the redirect back to the client.
    /// </summary>
    public interface IServerAuthorizationResponseFlow<TAuthorizationResponse>
    {
        Task<IChannelRequest> GetAuthorizationResponseAsync(TAuthorizationResponse authorizationResponse);
    }

    /// <summary>
    /// Server step that parses a token request and writes the token response.
    /// </summary>
    public interface IServerAccessTokenRequestFlow<TAccessTokenRequest, TAccessToken>
        where TAccessToken : IAccessToken
    {
        Task<ChannelRequestResult<TAccessTokenRequest>> GetTokenRequestAsync(ITokenChannelRequest channelRequest);

        Task<BackChannelResponse> GetTokenResponseAsync(TAccessToken accessToken);
    }

    /// <summary>
    /// Server side of the authorization-code flow.
    /// </summary>
    public interface IServerCodeAuthorizationFlow<TAuthorizationRequest, TAuthorizationResponse, TAccessTokenRequest, TAccessToken> :
        IServerAuthorizationRequestFlow<TAuthorizationRequest>,
        IServerAuthorizationResponseFlow<TAuthorizationResponse>,
        IServerAccessTokenRequestFlow<TAccessTokenRequest, TAccessToken>
        where TAccessToken : IAccessToken
    {
    }

    public interface IServerCredentialsFlow<TAccessTokenRequest, TAccessToken> :
        IServerAccessTokenRequestFlow<TAccessTokenRequest, TAccessToken>
        where TAccessToken : IAccessToken
    {
    }
}
