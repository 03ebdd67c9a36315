/*
 * Drives sign-in end to end against ShadowSyncAuthServer. The client flows build the requests; the
 * browser step calls the server's AuthorizeAsync directly, and the token step reaches the server's
 * SendAsync through an HttpClient that uses the server as its handler. AuthorizeAsync must run
 * first to get a code and a PKCE verifier, which ExchangeAsync then trades for a token. Other
 * tests call the authorization validator directly with the server as its callback, or run the user
 * session flow against sessions the test registers. xUnit builds a new instance per test, so codes
 * and sessions never carry over between tests.
 */
using Xunit;
using System.Security.Cryptography;
using Solridex.OAuth2;
using Solridex.OAuth2.CodeChallenges;
using Solridex.OAuth2.Flows;
using Solridex.OAuth2.Validation;
using Solridex.ShadowSync.OAuth2;
using Solridex.ShadowSync.OAuth2.Flows.CodeFlow;
using Solridex.ShadowSync.OAuth2.Flows.UserSession;
using Solridex.ShadowSync.OAuth2.Validation.UserSession;
using Server = Solridex.Tests.ShadowSyncOAuth2.ShadowSyncAuthServer;

namespace Solridex.Tests.ShadowSyncOAuth2;

public class ShadowSyncSignInTests
{
    private readonly Server server = new();
    private readonly ITokenChannelClient backChannel;

    public ShadowSyncSignInTests()
    {
        // Because the server is the HttpClient's handler, token requests stay in the process and
        // land in the server's SendAsync.
        backChannel = new HttpClientBackChannelClient(new HttpClient(server));
    }

    /// <summary>
    /// Client authorization request -> server flow and validator -> redirect with code -> client
    /// reads the code. Returns the code and the PKCE verifier.
    /// </summary>
    private async Task<(string Code, string Verifier)> AuthorizeAsync(Uri redirect)
    {
        // 32 random bytes encode to 43 base64url characters, which is the shortest verifier length
        // PKCE allows.
        var verifier = WebUtilitiesBase64Url(RandomNumberGenerator.GetBytes(32));
        // The challenge is the S256 hash of the verifier. The server stores it with the code, and
        // the token step must present a verifier that hashes to it.
        var request = new ShadowSyncCodeFlowAuthorizationRequest
        {
            Endpoint = Server.AuthorizeEndpoint,
            ClientId = Server.ClientId,
            RedirectUri = redirect,
            Scopes = new() { "shadowsync" },
            State = "state-1",
            CodeChallengeMethod = "S256",
            CodeChallenge = CodeChallengeFactory.CreateCodeChallengeGenerator("S256").GenerateCodeChallenge(verifier),
            LoginHint = "dr.smith",
            Platform = ShadowSyncPlatforms.Windows,
            Application = ShadowSyncApplications.Windows.InScribe,
            ApplicationVersion = "1.0",
            Workstation = "WS1",
        };
        var flow = ShadowSyncClientCodeFlow.Create();
        // The flow turns the typed request into a channel request; its endpoint with query is the
        // URI a browser would open.
        var channelRequest = await flow.GetAuthorizationRequestAsync(request);

        // The browser leg: GET the authorize URI, follow the Location back to the client.
        var authorizeResponse = await server.AuthorizeAsync(new HttpRequestMessage(HttpMethod.Get, channelRequest.GetEndpointWithQuery()));
        var location = authorizeResponse.Headers.Location;
        Assert.NotNull(location);
        // The Location header is read as the callback the browser would land on.
        var parsed = await flow.GetAuthorizationResponseAsync(ChannelRequestFactory.Uri(location));
        var response = Assert.IsType<ChannelRequestResult<ICodeFlowAuthorizationResponse>.Success>(parsed).Request;
        Assert.Equal(Server.Redirect, response.Endpoint);
        // Validate turns the callback into a code and a state, or an error. The test expects
        // success and the same state it sent.
        var grant = Assert.IsType<CodeGrantValidationResult.Success>(CodeGrantValidator.Validate(response, true));
        Assert.Equal("state-1", grant.State);
        return (grant.Code, verifier);

        // WebEncoders.Base64UrlEncode uses the URL-safe alphabet without padding, which matches
        // the characters a PKCE verifier may contain.
        static string WebUtilitiesBase64Url(byte[] bytes) => Microsoft.AspNetCore.WebUtilities.WebEncoders.Base64UrlEncode(bytes);
    }

    /// <summary>
    /// The defaults make a valid exchange, so each test row changes only one argument to cause one
    /// fault.
    /// </summary>
    private Task<AccessTokenResult<ShadowSyncAccessToken>> ExchangeAsync(string code, string verifier, Uri redirect = null, string clientId = Server.ClientId) =>
        ShadowSyncClientCodeFlow.Create().GetAccessTokenAsync(new ShadowSyncCodeFlowTokenRequest
        {
            Endpoint = Server.TokenEndpoint,
            ClientId = clientId,
            Code = code,
            CodeVerifier = verifier,
            RedirectUri = redirect ?? Server.Redirect,
            Platform = ShadowSyncPlatforms.Windows,
            Application = ShadowSyncApplications.Windows.InScribe,
            ApplicationVersion = "1.0",
            Workstation = "WS1",
        }, backChannel);

    /// <summary>
    /// Each row gives one fault, the OAuth error expected for it and a word the error description
    /// must contain.
    /// </summary>
    [Theory]
    [InlineData("redirect", "invalid_request", "redirect_uri")]
    [InlineData("verifier", "invalid_request", "code_challenge")]
    [InlineData("expired", "invalid_grant", "expired")]
    [InlineData("reused", "invalid_grant", "grant record")]
    [InlineData("client", "invalid_request", "client data")]
    public async Task CodeExchange_Errors_AreAnsweredWithTheirOAuthError(string fault, string error, string reason)
    {
        // This must be set before authorizing, because the lifetime is applied when the code is
        // issued; -1 second makes the code expired at once.
        if (fault == "expired")
            server.CodeLifetime = TimeSpan.FromSeconds(-1);
        var (code, verifier) = await AuthorizeAsync(Server.Redirect);
        // A first exchange must succeed and use up the code, so the exchange below finds no grant
        // record.
        if (fault == "reused")
            Assert.IsType<AccessTokenResult<ShadowSyncAccessToken>.Success>(await ExchangeAsync(code, verifier));

        // Appending x changes the verifier, so its S256 hash no longer matches the stored
        // challenge.
        var result = await ExchangeAsync(code,
            fault == "verifier" ? verifier + "x" : verifier,
            fault == "redirect" ? new Uri("http://127.0.0.1/other") : null,
            fault == "client" ? "unknown" : Server.ClientId);

        var errorToken = Assert.IsType<AccessTokenResult<ShadowSyncAccessToken>.Error>(result).ErrorAccessToken;
        Assert.Equal(error, errorToken.Error);
        Assert.Contains(reason, errorToken.ErrorDescription);
    }

    /// <summary>
    /// An unregistered redirect or an unknown client is expected to end in FatalError. With a valid
    /// client and redirect, the plain method or a missing method is expected to come back on the
    /// redirect as invalid_request.
    /// </summary>
    [Theory]
    [InlineData("http://127.0.0.1/elsewhere", Server.ClientId, "S256", null)]
    [InlineData("http://127.0.0.1/signin/callback", "unknown", "S256", null)]
    [InlineData("http://127.0.0.1/signin/callback", Server.ClientId, "plain", "invalid_request")]
    [InlineData("http://127.0.0.1/signin/callback", Server.ClientId, null, "invalid_request")]
    public async Task AuthorizationRequest_Errors(string redirect, string clientId, string method, string redirectedError)
    {
        // Calls the validator directly, with no HTTP round trip. The cast picks the authorization
        // callback among the three interfaces the server implements.
        var result = await AuthorizationRequestValidator.OAuth2Async(new MutableCodeFlowAuthorizationRequest
        {
            ClientId = clientId,
            RedirectUri = new Uri(redirect),
            Scopes = new() { "shadowsync" },
            CodeChallengeMethod = method,
            CodeChallenge = method is null ? null : "challenge",
        }, (IAuthorizationRequestValidatorCallback<Solridex.ShadowSync.OAuth2.Validation.CodeFlow.ShadowSyncAuthorizeRequestClientData>)server);

        if (redirectedError is null)
            // Unknown client or unregistered redirect: nothing to redirect the error to.
            Assert.IsType<AuthorizationRequestValidationResult<Solridex.ShadowSync.OAuth2.Validation.CodeFlow.ShadowSyncAuthorizeRequestClientData, ValidatedOAuth2RequestData>.FatalError>(result);
        else
            Assert.Equal(redirectedError, Assert.IsType<AuthorizationRequestValidationResult<Solridex.ShadowSync.OAuth2.Validation.CodeFlow.ShadowSyncAuthorizeRequestClientData, ValidatedOAuth2RequestData>.CallbackWithError>(result).ErrorCode);
    }

    [Theory]
    [InlineData(true, "shadowsync", null)]
    [InlineData(false, "shadowsync", "invalid_request")]
    [InlineData(true, "profile", "invalid_request")]
    public async Task UserSessionFlow_ExchangesAKnownSessionForAToken(bool knownSession, string scope, string error)
    {
        // A fresh GUID, so when knownSession is false no stored session can match it.
        var sessionKey = Guid.NewGuid();
        if (knownSession)
            server.Sessions[sessionKey.ToString()] = new UserSessionTokenRequestSessionData { SessionKey = sessionKey, UserId = 7 };

        // The server's GetSessionAsync receives this key string and looks the session up by it.
        var result = await ClientUserSessionFlow.Create().GetAccessTokenAsync(new MutableUserSessionAccessTokenRequest
        {
            Endpoint = Server.TokenEndpoint,
            ClientId = Server.ClientId,
            SessionKey = sessionKey.ToString(),
            Scopes = new() { scope },
            Platform = ShadowSyncPlatforms.Windows,
            Application = ShadowSyncApplications.Windows.InScribe,
            ApplicationVersion = "1.0",
            Workstation = "WS1",
        }, backChannel);

        if (error is null)
        {
            // A successful token carries the user endpoint and a refresh token set by the server's
            // IssueToken.
            var token = Assert.IsType<AccessTokenResult<ShadowSyncAccessToken>.Success>(result).AccessToken;
            Assert.Equal(Server.UserEndpoint, token.UserEndpoint);
            Assert.NotNull(token.RefreshToken);
        }
        else
            Assert.Equal(error, Assert.IsType<AccessTokenResult<ShadowSyncAccessToken>.Error>(result).ErrorAccessToken.Error);
    }
}
