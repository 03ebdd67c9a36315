/*
 * Client side of the OpenID Connect authorization code flow, built as a wrapper around the plain
 * OAuth2 client code flow held in codeFlow. To build an authorization request, it lets the base
 * flow produce its request and then appends the OpenID parameters login_hint, nonce, prompt and
 * display. Parsing the authorization response and the token response both delegate to the base
 * flow and copy its result into the OpenID types. For tokens, the id_token is lifted out of the
 * base flow's extension parameters into IdToken, and a token response without one is a failure.
 * Result cases are mapped one to one, and unknown result types are reported as failures.
 */
using Solridex.OAuth2.Flows;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solridex.OAuth2.OpenId
{
    /// <summary>
    /// An Open ID implementation of a <see cref="IClientCodeAuthorizationFlow{TAuthorizationRequest, TAuthorizationResponse, TAccessTokenRequest, TAccessToken}"/>
    /// </summary>
    public class OpenIdClientCodeFlow : IClientCodeAuthorizationFlow<IOpenIdCodeFlowAuthorizationRequest,
                                                                     IOpenIdCodeFlowAuthorizationResponse,
                                                                     IOpenIdCodeFlowAccessTokenRequest,
                                                                     IOpenIdAccessToken>
    {
        /// <summary>
        /// Creates a new instance of an Open ID Code Flow client
        /// </summary>
        public static IClientCodeAuthorizationFlow<IOpenIdCodeFlowAuthorizationRequest,
                                                   IOpenIdCodeFlowAuthorizationResponse,
                                                   IOpenIdCodeFlowAccessTokenRequest,
                                                   IOpenIdAccessToken> CreateAuthenticationFlow()
            => new OpenIdClientCodeFlow();

        /// <summary>
        /// The plain OAuth2 code flow that every method delegates to. The constructor sets it to a
        /// new instance for each OpenIdClientCodeFlow.
        /// </summary>
        private readonly IClientCodeAuthorizationFlow<ICodeFlowAuthorizationRequest,
                                                      ICodeFlowAuthorizationResponse,
                                                      ICodeFlowAccessTokenRequest,
                                                      IAccessToken> codeFlow;

        async Task<IChannelRequest> IClientAuthorizationRequestFlow<IOpenIdCodeFlowAuthorizationRequest>.GetAuthorizationRequestAsync(IOpenIdCodeFlowAuthorizationRequest authorizationRequest)
        {
            // A null response type is accepted and left to the base flow. Any value other than
            // "code", such as "id_token", throws before anything is built.
            if (authorizationRequest.ResponseType is not null && authorizationRequest.ResponseType != "code")
                throw new InvalidOperationException("Invalid response Type: " + authorizationRequest.ResponseType);

            // The OpenID request is passed as a plain code flow request, so the base flow builds
            // the endpoint and the standard OAuth2 parameters from it.
            var codeFlowRequest = await codeFlow.GetAuthorizationRequestAsync(authorizationRequest);

            // All of the base request's parameters are copied into one mutable collection so the
            // OpenID parameters can be added alongside them.
            var query
                = new MutableChannelParameters(codeFlowRequest.CombineAllParameters());

            // Each OpenID parameter is added only when it is set. TryInsertUniqueKey returns false
            // when the key is already in the collection, and that is treated as an error instead
            // of sending two values for one name.
            if (authorizationRequest.LoginHint is not null)
            {
                if (!query.TryInsertUniqueKey("login_hint", authorizationRequest.LoginHint))
                    throw new InvalidOperationException("Request query contained duplicate parameter: login_hint");
            }

            if (authorizationRequest.Nonce is not null)
            {
                if (!query.TryInsertUniqueKey("nonce", authorizationRequest.Nonce))
                    throw new InvalidOperationException("Request query contained duplicate parameter: nonce");
            }

            if (authorizationRequest.Prompt is not null)
            {
                if (!query.TryInsertUniqueKey("prompt", authorizationRequest.Prompt))
                    throw new InvalidOperationException("Request query contained duplicate parameter: prompt");
            }

            if (authorizationRequest.Display is not null)
            {
                if (!query.TryInsertUniqueKey("display", authorizationRequest.Display))
                    throw new InvalidOperationException("Request query contained duplicate parameter: display");
            }

            // The result is always a query-style request to the base request's endpoint, whatever
            // shape the base flow gave its own request.
            return ChannelRequestFactory.Query(codeFlowRequest.Endpoint, query);
        }

        async Task<ChannelRequestResult<IOpenIdCodeFlowAuthorizationResponse>> IClientAuthorizationResponseFlow<IOpenIdCodeFlowAuthorizationResponse>.GetAuthorizationResponseAsync(IChannelRequest channelRequest)
        {
            // The base flow parses the incoming request, and its result is then re-wrapped in the
            // OpenID result type.
            var result = await codeFlow.GetAuthorizationResponseAsync(channelRequest);

            switch (result)
            {
                // The base response fields are copied into a new OpenID response. Extension
                // parameters that the base flow did not recognise are passed through unchanged.
                case ChannelRequestResult<ICodeFlowAuthorizationResponse>.Success success:
                    var resp = success.Request;
                    var query = success.ExtensionParameters;

                    return new ChannelRequestResult<IOpenIdCodeFlowAuthorizationResponse>.Success(
                                new MutableOpenIdCodeFlowAuthorizationResponse
                                {
                                    Code = resp.Code,
                                    Endpoint = resp.Endpoint,
                                    Error = resp.Error,
                                    ErrorDescription = resp.ErrorDescription,
                                    State = resp.State
                                }, query);

                // Failure reasons are kept but prefixed, so the caller can tell the failure arose
                // in the wrapped code flow.
                case ChannelRequestResult<ICodeFlowAuthorizationResponse>.Failure failure:
                    return new ChannelRequestResult<IOpenIdCodeFlowAuthorizationResponse>.Failure("Failure result when parsing code flow authorization resposne: " + failure.Reason);

                default:
                    return new ChannelRequestResult<IOpenIdCodeFlowAuthorizationResponse>.Failure("Unexpected result when parsing code flow authorization resposne");
            }
        }

        async Task<AccessTokenResult<IOpenIdAccessToken>> IClientAccessTokenRequestFlow<IOpenIdCodeFlowAccessTokenRequest, IOpenIdAccessToken>.GetAccessTokenAsync(IOpenIdCodeFlowAccessTokenRequest tokenRequest, ITokenChannelClient backChannel)
        {
            // The base flow performs the back-channel token exchange. The id_token is read from
            // its extension parameters, not from the base token.
            var result = await codeFlow.GetAccessTokenAsync(tokenRequest, backChannel);
            switch (result)
            {
                case AccessTokenResult<IAccessToken>.Success success:
                    var accessToken = success.AccessToken;
                    // A success without a token object is reported as a failure rather than
                    // producing an empty OpenID token.
                    if (accessToken is null)
                        return new AccessTokenResult<IOpenIdAccessToken>.Failure("Unexpected success despite missing access token");
                    var extensionParameters = new Dictionary<string, string>();
                    var parameters = success.ExtensionParameters;
                    // id_token is required: a null extension collection, or one without that key,
                    // fails the whole exchange.
                    if (parameters is null || !parameters.TryGetValue("id_token", out var idToken))
                        return new AccessTokenResult<IOpenIdAccessToken>.Failure("Access token did not contain an id_token");
                    // Every other extension parameter is copied to a new dictionary, so id_token
                    // is not reported twice. For example, {id_token: "x", foo: "bar"} gives
                    // IdToken "x" and extensions {foo: "bar"}.
                    foreach (var p in parameters)
                    {
                        if (p.Key != "id_token")
                            extensionParameters.Add(p.Key, p.Value);
                    }
                    return new AccessTokenResult<IOpenIdAccessToken>.Success(new MutableOpenIdAccessToken
                                                                             {
                                                                                 AccessToken = accessToken.AccessToken,
                                                                                 Error = accessToken.Error,
                                                                                 ErrorDescription = accessToken.ErrorDescription,
                                                                                 ExpiresIn = accessToken.ExpiresIn,
                                                                                 RefreshToken = accessToken.RefreshToken,
                                                                                 Scopes = accessToken.Scopes,
                                                                                 TokenType = accessToken.TokenType,
                                                                                 IdToken = idToken
                                                                             },
                                                                             extensionParameters);

                // For an error response, only Error and ErrorDescription are carried over to the
                // OpenID token; no other field of the error token is copied.
                case AccessTokenResult<IAccessToken>.Error error:
                    var errorToken = error.ErrorAccessToken;
                    return new AccessTokenResult<IOpenIdAccessToken>.Error(new MutableOpenIdAccessToken
                    {
                        Error = errorToken.Error,
                        ErrorDescription = errorToken.ErrorDescription
                    });

                case AccessTokenResult<IAccessToken>.Failure failure:
                    // A null failure reason is replaced with "(no reason)" so the OpenID failure
                    // always has text.
                    return new AccessTokenResult<IOpenIdAccessToken>.Failure(failure.Reason ?? "(no reason)");

                default:
                    return new AccessTokenResult<IOpenIdAccessToken>.Failure("Code flow did not return a known response");
            }
        }

        /// <summary>
        /// Instantiates a new <see cref="OpenIdClientCodeFlow"/>
        /// </summary>
        public OpenIdClientCodeFlow()
        {
            // Each instance gets its own base code flow object.
            codeFlow = ClientCodeFlow.CreateAuthorizationFlow();
        }
    }
}
