/*
 * Acts as the sign-in server for the tests. AuthorizeAsync serves the authorize step: it parses
 * the request through ShadowSyncServerCodeFlow, validates it and answers with a redirect carrying
 * either a new code or an error. SendAsync is reached through any HttpClient built on this handler
 * and serves the token step: the code grant when grant_type is authorization_code, and the user
 * session grant for any other value. The validators call back into this same object through the
 * three explicit interface implementations to look up a client, a stored code or a session. Codes
 * that AuthorizeAsync issues live in codes until a successful exchange removes them; tests fill
 * Sessions directly.
 */
using Xunit;
using System.Net;
using System.Text;
using Solridex.Core.Json;
using Solridex.OAuth2;
using Solridex.OAuth2.Flows;
using Solridex.OAuth2.Validation;
using Solridex.ShadowSync.OAuth2;
using Solridex.ShadowSync.OAuth2.Channels;
using Solridex.ShadowSync.OAuth2.Flows.CodeFlow;
using Solridex.ShadowSync.OAuth2.Flows.UserSession;
using Solridex.ShadowSync.OAuth2.Serializers;
using Solridex.ShadowSync.OAuth2.Validation.CodeFlow;
using Solridex.ShadowSync.OAuth2.Validation.UserSession;

namespace Solridex.Tests.ShadowSyncOAuth2;

/// <summary>
/// Test host of the ShadowSync sign-in server: it joins the part's server flows, validators and
/// HttpMessage channels, and keeps its clients, codes, refresh tokens and sessions in memory. The
/// token endpoint is served in memory through an HttpMessageHandler, so no socket is opened.
/// </summary>
internal sealed class ShadowSyncAuthServer : HttpMessageHandler,
    IAuthorizationRequestValidatorCallback<ShadowSyncAuthorizeRequestClientData>,
    ICodeGrantTokenRequestValidatorCallback<ShadowSyncTokenRequestClientData, ShadowSyncCodeGrantData>,
    IUserSessionTokenRequestValidatorCallback<UserSessionTokenRequestClientData, UserSessionTokenRequestSessionData>
{
    /// <summary>
    /// The only client id the callbacks accept; any other id makes them return null.
    /// </summary>
    public const string ClientId = "inscribe-desktop";
    public static readonly Uri AuthorizeEndpoint = new("http://127.0.0.1/oauth/authorize");
    public static readonly Uri TokenEndpoint = new("http://127.0.0.1/oauth/token");
    /// <summary>
    /// The only redirect registered for the client. The tests expect an authorization request that
    /// names another redirect to be refused with no redirect at all.
    /// </summary>
    public static readonly Uri Redirect = new("http://127.0.0.1/signin/callback");
    public static readonly Uri UserEndpoint = new("http://127.0.0.1/users/42");

    /// <summary>
    /// Codes waiting to be exchanged, keyed by code text. An entry is added on a successful
    /// authorization and removed only after a successful exchange, so expired or failed codes stay
    /// in the dictionary.
    /// </summary>
    private readonly Dictionary<string, ShadowSyncCodeGrantData> codes = new();
    /// <summary>
    /// Public so that a test can register a session under its key string before asking for a token.
    /// </summary>
    public readonly Dictionary<string, UserSessionTokenRequestSessionData> Sessions = new();
    /// <summary>
    /// Added to the current time when a code is issued. A test sets it to -1 second, so the code
    /// has already expired by the time it is exchanged.
    /// </summary>
    public TimeSpan CodeLifetime = TimeSpan.FromMinutes(5);

    /// <summary>
    /// Serves GET /oauth/authorize: validates the request and redirects back with a code, or with
    /// the validator's error.
    /// </summary>
    public async Task<HttpResponseMessage> AuthorizeAsync(HttpRequestMessage request)
    {
        // The channel writes its reply into this response object, which is returned at the end, so
        // the channel must be built around it.
        var response = new HttpResponseMessage();
        var channel = new HttpMessageChannel(request, response);
        var parsed = await ShadowSyncServerCodeFlow.Create().GetAuthorizationRequestAsync(await channel.ReceiveAsync());
        // The test fails here if the request cannot be parsed; no HTTP error is produced for that
        // case.
        var authorizationRequest = Assert.IsType<ChannelRequestResult<ShadowSyncCodeFlowAuthorizationRequest>.Success>(parsed).Request;

        var validation = await AuthorizationRequestValidator.OAuth2Async(authorizationRequest, this);
        // State is copied from the request before the branch, so both the success redirect and the
        // error redirect carry it back to the client.
        var redirect = new MutableCodeFlowAuthorizationResponse { State = authorizationRequest.State };
        switch (validation)
        {
            case AuthorizationRequestValidationResult<ShadowSyncAuthorizeRequestClientData, ValidatedOAuth2RequestData>.Success success:
                redirect.Endpoint = success.Data.Redirect;
                // A new GUID in N format (32 hex digits, no dashes) is both the code and its key
                // in codes.
                redirect.Code = Guid.NewGuid().ToString("N");
                // Stores what the token validator checks later: the PKCE method and challenge that
                // the verifier must match, the redirect the token request must repeat, the granted
                // scopes and the expiry. The login hint becomes the subject.
                codes[redirect.Code] = new ShadowSyncCodeGrantData
                {
                    ExpirationDate = DateTimeOffset.Now + CodeLifetime,
                    CodeChallengeMethod = success.Data.CodeChallengeMethod,
                    CodeChallenge = success.Data.CodeChallenge,
                    Subject = authorizationRequest.LoginHint,
                    Scopes = success.Data.ValidScopes,
                    OriginalRedirectUri = success.Data.Redirect,
                };
                break;
            // The validator found a redirect it may use, so the error goes back to the client
            // inside the redirect instead of as an HTTP error status.
            case AuthorizationRequestValidationResult<ShadowSyncAuthorizeRequestClientData, ValidatedOAuth2RequestData>.CallbackWithError error:
                redirect.Endpoint = error.Redirect;
                redirect.Error = error.ErrorCode;
                redirect.ErrorDescription = error.ErrorDescription;
                break;
            default:
                // No registered redirect to answer to.
                return new HttpResponseMessage(HttpStatusCode.BadRequest);
        }

        // A new flow instance formats the redirect, and the channel writes it into response. The
        // client later reads the Location header from that response.
        await channel.SendAsync(await ShadowSyncServerCodeFlow.Create().GetAuthorizationResponseAsync(redirect));
        return response;
    }

    /// <summary>
    /// Serves POST /oauth/token for the code and user session grants.
    /// </summary>
    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        // Starts as 200 OK with the request attached. The failure path below changes only the
        // status and the content of this same object.
        var response = new HttpResponseMessage(HttpStatusCode.OK) { RequestMessage = request };
        var channel = new HttpMessageTokenChannel(request, response);
        var tokenChannelRequest = await channel.ReceiveAsync();

        (string Error, string Message)? failure;
        // Stays null when validation fails; the failure path returns before anything would send
        // it.
        BackChannelResponse reply = null;
        // Single requires exactly one grant_type value. Any value other than authorization_code is
        // treated as a user session request.
        switch (tokenChannelRequest.Form["grant_type"].Single())
        {
            case "authorization_code":
            {
                var flow = ShadowSyncServerCodeFlow.Create();
                var parsed = Assert.IsType<ChannelRequestResult<ShadowSyncCodeFlowTokenRequest>.Success>(await flow.GetTokenRequestAsync(tokenChannelRequest));
                var result = await ShadowSyncCodeFlowTokenRequestValidator.ValidateCodeGrantAsync(parsed.Request, this);
                // Only the error code and the internal message are kept. The internal message
                // becomes the error description in which the tests look for words such as expired
                // or redirect_uri.
                failure = result is TokenRequestValidationResult<ShadowSyncTokenRequestClientData, ShadowSyncCodeGrantData>.Error e ? (e.ErrorCode, e.InternalMessage) : null;
                if (failure is null)
                {
                    // The code is removed only after a successful exchange, so it works once: a
                    // second exchange finds no grant record and fails with invalid_grant, while a
                    // failed exchange leaves the code in place.
                    codes.Remove(parsed.Request.Code);
                    // The cast assumes that any result which is not an Error is a Success; any
                    // other result type would throw here.
                    var grant = ((TokenRequestValidationResult<ShadowSyncTokenRequestClientData, ShadowSyncCodeGrantData>.Success)result).GrantData;
                    reply = await flow.GetTokenResponseAsync(IssueToken(grant.Scopes));
                }
                break;
            }
            default:
            {
                var flow = ServerUserSessionFlow.Create();
                var parsed = Assert.IsType<ChannelRequestResult<IUserSessionAccessTokenRequest>.Success>(await flow.GetTokenRequestAsync(tokenChannelRequest));
                var result = await UserSessionTokenRequestValidator.ValidateTokenRequestAsync(parsed.Request, this);
                // The issued token carries the scopes the validator accepted, not the scopes the
                // request asked for.
                failure = result is UserSessionTokenRequestValidationResult<UserSessionTokenRequestClientData, UserSessionTokenRequestSessionData, UserSessionTokenRequestValidatedData>.Error e ? (e.ErrorCode, e.InternalMessage) : null;
                if (result is UserSessionTokenRequestValidationResult<UserSessionTokenRequestClientData, UserSessionTokenRequestSessionData, UserSessionTokenRequestValidatedData>.Success success)
                    reply = await flow.GetTokenResponseAsync(IssueToken(success.ValidatedData.ValidScopes));
                break;
            }
        }

        // The error JSON is written by the same access token serializer the client uses to read
        // replies, with Error and ErrorDescription set, so the client reads it as an error token.
        if (failure is { } f)
        {
            // The token channel writes successes only; an error reply is a 400 with the error JSON.
            var errorJson = await new ShadowSyncAccessTokenSerializer().SerializeDocumentStringAsync(new ShadowSyncAccessToken { Error = f.Error, ErrorDescription = f.Message });
            response.StatusCode = HttpStatusCode.BadRequest;
            response.Content = new StringContent(errorJson, Encoding.UTF8, "application/json");
            return response;
        }

        await channel.SendAsync(reply);
        return response;
    }

    /// <summary>
    /// Each call makes a fresh random access token and refresh token with a fixed one-hour lifetime
    /// (3600 seconds) plus the user endpoint. Nothing is stored, so the server never checks these
    /// tokens again.
    /// </summary>
    private ShadowSyncAccessToken IssueToken(List<string> scopes)
    {
        return new ShadowSyncAccessToken
        {
            AccessToken = Guid.NewGuid().ToString("N"),
            TokenType = "bearer",
            ExpiresIn = 3600,
            RefreshToken = Guid.NewGuid().ToString("N"),
            Scopes = scopes,
            UserEndpoint = UserEndpoint,
        };
    }

    /// <summary>
    /// An ordinal match against the single known id; null or any other text counts as unknown.
    /// </summary>
    private static bool Known(string clientId) => clientId == ClientId;

    /// <summary>
    /// For the authorize step the client registers one redirect and the scopes shadowsync and
    /// openid, and the validator checks the request against these.
    /// </summary>
    Task<ShadowSyncAuthorizeRequestClientData> IAuthorizationRequestValidatorCallback<ShadowSyncAuthorizeRequestClientData>.GetClientAsync(string requestClientId) =>
        Task.FromResult(Known(requestClientId)
            ? new ShadowSyncAuthorizeRequestClientData { ClientId = ClientId, Redirects = new() { Redirect }, Scopes = new() { "shadowsync", "openid" } }
            : null);

    Task<ShadowSyncTokenRequestClientData> ICodeGrantTokenRequestValidatorCallback<ShadowSyncTokenRequestClientData, ShadowSyncCodeGrantData>.GetClientAsync(string tokenRequestClientId) =>
        Task.FromResult(Known(tokenRequestClientId) ? new ShadowSyncTokenRequestClientData { ClientId = ClientId } : null);

    /// <summary>
    /// Client and redirect are not used in the lookup: whatever code is stored is returned, and the
    /// validator compares the request against the grant data. An unknown or already used code gives
    /// null.
    /// </summary>
    Task<ShadowSyncCodeGrantData> ICodeGrantTokenRequestValidatorCallback<ShadowSyncTokenRequestClientData, ShadowSyncCodeGrantData>.GetCodeGrantAsync(ShadowSyncTokenRequestClientData clientData, Uri redirectUri, string accessCode) =>
        Task.FromResult(codes.GetValueOrDefault(accessCode));

    /// <summary>
    /// This client allows only the shadowsync scope, so a session request for profile is expected
    /// to fail with invalid_request.
    /// </summary>
    Task<UserSessionTokenRequestClientData> IUserSessionTokenRequestValidatorCallback<UserSessionTokenRequestClientData, UserSessionTokenRequestSessionData>.GetClientAsync(string tokenRequestClientId) =>
        Task.FromResult(Known(tokenRequestClientId) ? new UserSessionTokenRequestClientData { ClientId = ClientId, Scopes = new() { "shadowsync" } } : null);

    /// <summary>
    /// An unregistered session key gives null, which the validator turns into an error reply.
    /// </summary>
    Task<UserSessionTokenRequestSessionData> IUserSessionTokenRequestValidatorCallback<UserSessionTokenRequestClientData, UserSessionTokenRequestSessionData>.GetSessionAsync(string authorizationString) =>
        Task.FromResult(Sessions.GetValueOrDefault(authorizationString));
}
