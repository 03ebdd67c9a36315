/*
 * Server side of the OpenID Connect authorization code flow, wrapping one plain OAuth2 server code
 * flow that is static and so shared by every instance. An incoming authorization request is parsed
 * by the base flow and must use response_type=code. Its nonce, prompt, login_hint and display
 * parameters are then moved out of the extension parameters into the OpenID request. Authorization
 * responses and token requests pass through the base flow with little or no change. Token
 * responses are serialized with OpenIdAccessTokenSerializer so that a set id_token is included in
 * the returned JSON.
 */
using Solridex.Core.Json;
using Solridex.OAuth2.Flows;
using System.Threading.Tasks;

namespace Solridex.OAuth2.OpenId
{
    /// <summary>
    /// Represents an Open Id implementation of an <see cref="IServerCodeAuthorizationFlow{TAuthorizationRequest, TAuthorizationResponse, TAccessTokenRequest, TAccessToken}"/>
    /// </summary>
    public class OpenIdServerCodeFlow : IServerCodeAuthorizationFlow<IOpenIdCodeFlowAuthorizationRequest,
                                                                     IOpenIdCodeFlowAuthorizationResponse,
                                                                     IOpenIdCodeFlowAccessTokenRequest,
                                                                     IOpenIdAccessToken>
    {
        /// <summary>
        /// One base flow instance, created when the type is initialised and used by every
        /// OpenIdServerCodeFlow instance and call.
        /// </summary>
        private static readonly IServerCodeAuthorizationFlow<ICodeFlowAuthorizationRequest,
                                                             ICodeFlowAuthorizationResponse,
                                                             ICodeFlowAccessTokenRequest,
                                                             IAccessToken> serverCodeFlow
            = ServerCodeFlow.CreateAuthorizationFlow();

        /// <summary>
        /// Creates a new instance of an Open Id Server Code flow
        /// </summary>
        public static IServerCodeAuthorizationFlow<IOpenIdCodeFlowAuthorizationRequest,
                                                   IOpenIdCodeFlowAuthorizationResponse,
                                                   IOpenIdCodeFlowAccessTokenRequest,
                                                   IOpenIdAccessToken> CreateAuthorizationFlow()
            => new OpenIdServerCodeFlow();

        async Task<ChannelRequestResult<IOpenIdCodeFlowAuthorizationRequest>> IServerAuthorizationRequestFlow<IOpenIdCodeFlowAuthorizationRequest>.GetAuthorizationRequestAsync(IChannelRequest channelRequest)
        {
            // The base flow parses the standard OAuth2 parameters, and anything it does not
            // recognise comes back in ExtensionParameters.
            var codeFlowRequest = await serverCodeFlow.GetAuthorizationRequestAsync(channelRequest);

            // Failure reasons from the base flow are kept and prefixed. Any result that is neither
            // Failure nor Success is reported with a fixed message.
            if (codeFlowRequest is ChannelRequestResult<ICodeFlowAuthorizationRequest>.Failure failure)
                return new ChannelRequestResult<IOpenIdCodeFlowAuthorizationRequest>.Failure("Failure result when parsing code flow authorization request: " + failure.Reason);

            if (codeFlowRequest is not ChannelRequestResult<ICodeFlowAuthorizationRequest>.Success success)
                return new ChannelRequestResult<IOpenIdCodeFlowAuthorizationRequest>.Failure("Unexpected result when parsing code flow authorization request");

            // response_type must be exactly "code", so a null or any other value fails; the client
            // side, by contrast, accepts null.
            var request = success.Request;
            var parameters = success.ExtensionParameters;

            // verify response_type
            if (request.ResponseType != "code")
                return new ChannelRequestResult<IOpenIdCodeFlowAuthorizationRequest>.Failure("Open ID Authorization request must use response_type=code");

            // Standard fields are copied from the base request. The four OpenID fields start null
            // and are filled only if their parameter is found in the loop below.
            var oidRequest = new MutableOpenIdCodeFlowAuthorizationRequest
            {
                ClientId = request.ClientId,
                CodeChallenge = request.CodeChallenge,
                CodeChallengeMethod = request.CodeChallengeMethod,
                Endpoint = request.Endpoint,
                RedirectUri = request.RedirectUri,
                Scopes = request.Scopes,
                State = request.State,
                LoginHint = null,
                Nonce = null,
                Prompt = null,
                Display = null
            };

            // Collects the parameters left over once the OpenID ones are taken out. This
            // collection, not the base flow's, is returned as the extensions.
            var extensionParameters = new MutableChannelParameters();

            foreach (var (name, values) in parameters)
            {
                // A parameter whose value list is null is skipped entirely and appears neither on
                // the request nor in the extensions.
                if (values is not null)
                {
                    switch (name)
                    {
                        case "nonce":
                            // Each OpenID parameter must have exactly one value. Any other count,
                            // including zero, fails the whole request, so ?nonce=a&nonce=b is
                            // rejected.
                            if (values.Count != 1)
                                return new ChannelRequestResult<IOpenIdCodeFlowAuthorizationRequest>.Failure("Multiple values for nonce");
                            else
                                oidRequest.Nonce = values[0];
                            break;

                        case "prompt":
                            if (values.Count != 1)
                                return new ChannelRequestResult<IOpenIdCodeFlowAuthorizationRequest>.Failure("Multiple values for prompt");
                            else
                                oidRequest.Prompt = values[0];
                            break;

                        case "login_hint":
                            if (values.Count != 1)
                                return new ChannelRequestResult<IOpenIdCodeFlowAuthorizationRequest>.Failure("Multiple values for login_hint");
                            else
                                oidRequest.LoginHint = values[0];
                            break;

                        case "display":
                            if (values.Count != 1)
                                return new ChannelRequestResult<IOpenIdCodeFlowAuthorizationRequest>.Failure("Multiple values for display");
                            else
                                oidRequest.Display = values[0];
                            break;

                        default:
                            // Any other parameter is kept with all of its values. For example,
                            // ?nonce=a&foo=1&foo=2 gives Nonce "a" and extensions {foo: [1, 2]}.
                            extensionParameters.InsertAll(name, values);
                            break;
                    }
                }
            }

            return new ChannelRequestResult<IOpenIdCodeFlowAuthorizationRequest>.Success(oidRequest, extensionParameters);
        }

        /// <summary>
        /// The OpenID response is passed as a plain code flow response, so the base flow builds the
        /// channel request from its standard fields alone.
        /// </summary>
        async Task<IChannelRequest> IServerAuthorizationResponseFlow<IOpenIdCodeFlowAuthorizationResponse>.GetAuthorizationResponseAsync(IOpenIdCodeFlowAuthorizationResponse authorizationResponse)
            => await serverCodeFlow.GetAuthorizationResponseAsync(authorizationResponse);


        async Task<ChannelRequestResult<IOpenIdCodeFlowAccessTokenRequest>> IServerAccessTokenRequestFlow<IOpenIdCodeFlowAccessTokenRequest, IOpenIdAccessToken>.GetTokenRequestAsync(ITokenChannelRequest channelRequest)
        {
            // Token requests carry no OpenID-specific fields here, so the base result is copied
            // field by field into the OpenID request type.
            var codeFlowRequest = await serverCodeFlow.GetTokenRequestAsync(channelRequest);

            if (codeFlowRequest is ChannelRequestResult<ICodeFlowAccessTokenRequest>.Failure failure)
                return new ChannelRequestResult<IOpenIdCodeFlowAccessTokenRequest>.Failure("Failure result when parsing code flow token request: " + failure.Reason);

            if (codeFlowRequest is not ChannelRequestResult<ICodeFlowAccessTokenRequest>.Success success)
                return new ChannelRequestResult<IOpenIdCodeFlowAccessTokenRequest>.Failure("Unexpected result when parsing code flow token request");

            var request = success.Request;
            var parameters = success.ExtensionParameters;

            var oidRequest = new MutableOpenIdCodeFlowAccessTokenRequest
            {
                Endpoint = request.Endpoint,
                ClientId = request.ClientId,
                ClientSecret = request.ClientSecret,
                Code = request.Code,
                CodeVerifier = request.CodeVerifier,
                GrantType = request.GrantType,
                RedirectUri = request.RedirectUri,
            };

            // Unlike the authorization request, no extension parameters are consumed, so the base
            // collection is returned as it is.
            return new ChannelRequestResult<IOpenIdCodeFlowAccessTokenRequest>.Success(oidRequest, parameters);
        }

        async Task<BackChannelResponse> IServerAccessTokenRequestFlow<IOpenIdCodeFlowAccessTokenRequest, IOpenIdAccessToken>.GetTokenResponseAsync(IOpenIdAccessToken accessToken)
        {
            // The token is copied into a mutable one because the serializer works on
            // MutableOpenIdAccessToken. A new serializer is made per call, and it writes only the
            // fields that are set, id_token included.
            var mutableAccessToken = new MutableOpenIdAccessToken(accessToken);
            return new BackChannelResponse.Success(await new OpenIdAccessTokenSerializer().SerializeDocumentStringAsync(mutableAccessToken));
        }
    }
}
