/*
 * Checks an incoming OAuth2 authorization-code request against the client's registration and
 * returns one of three outcomes. Success carries the allowed scopes and PKCE data.
 * CallbackWithError carries an OAuth2 error code to send to a confirmed redirect URI. FatalError
 * is returned when no registered redirect can be used, or when the client's registration is
 * unusable. OAuth2Async runs its checks in a fixed order and confirms the redirect URI before it
 * reports any error through it. OpenIdAsync calls OAuth2Async, requires the openid scope in the
 * result, and copies each outcome into the OpenID result type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solridex.Core;
using Solridex.OAuth2.CodeChallenges;
using Solridex.OAuth2.Errors;
using Solridex.OAuth2.Flows;
using Solridex.OAuth2.OpenId;

namespace Solridex.OAuth2.Validation {
    /// <summary>
    /// Closed set of outcomes returned by the validators below; OpenIdAsync tells them apart with a
    /// type switch.
    /// </summary>
    public abstract class AuthorizationRequestValidationResult<TClientData, TData> {
        public class Success : AuthorizationRequestValidationResult<TClientData, TData> {
            public TClientData ClientData { get; }
            public TData Data { get; }

            public Success(TClientData clientData, TData data) {
                ClientData = clientData;
                Data = data;
            }
        }

        /// <summary>
        /// Returned only after Redirect has been matched to a registered URI, so the error can be
        /// sent back to the client through it.
        /// </summary>
        public sealed class CallbackWithError : AuthorizationRequestValidationResult<TClientData, TData> {
            public Uri Redirect { get; set; }
            public string ErrorCode { get; set; }
            public string ErrorDescription { get; set; }
        }

        /// <summary>
        /// Returned before a redirect URI is confirmed, or for problems in the client's
        /// registration; it carries no redirect.
        /// </summary>
        public sealed class FatalError : AuthorizationRequestValidationResult<TClientData, TData> {
            public string ErrorDescription { get; set; }
        }
    }

    public static class AuthorizationRequestValidator {

        public static async Task<AuthorizationRequestValidationResult<TClientData, ValidatedOAuth2RequestData>> OAuth2Async<TRequest, TClientData>(TRequest request, IAuthorizationRequestValidatorCallback<TClientData> callback)
            where TRequest : ICodeFlowAuthorizationRequest
            where TClientData : IAuthorizationRequestClientData {
            if (request == null) {
                throw new ArgumentNullException(nameof(request));
            }
            if (callback == null) {
                throw new ArgumentNullException(nameof(callback));
            }

            string requestClientId = request.ClientId;
            // The callback looks up registration data using the client id from the request, which
            // may be null.
            TClientData clientData = await callback.GetClientAsync(requestClientId);
            if (clientData == null || clientData == null) {
                return new AuthorizationRequestValidationResult<TClientData, ValidatedOAuth2RequestData>.FatalError { ErrorDescription = "Callback did not provide client data for client_id: " + (requestClientId ?? "(none)") };
            }

            string clientId = clientData.ClientId;
            if (clientId == null) {
                return new AuthorizationRequestValidationResult<TClientData, ValidatedOAuth2RequestData>.FatalError { ErrorDescription = "Callback did not provide client_id for client" };
            }

            // A null client id in the request is allowed, and the registered id is used instead; a
            // non-null id must match exactly.
            if (requestClientId != null && !string.Equals(requestClientId, clientId)) {
                return new AuthorizationRequestValidationResult<TClientData, ValidatedOAuth2RequestData>.FatalError { ErrorDescription = "Client id from the token request does not match the returned value" };
            }

            Uri redirectUri = request.RedirectUri;
            if (redirectUri == null) {
                return new AuthorizationRequestValidationResult<TClientData, ValidatedOAuth2RequestData>.FatalError { ErrorDescription = "Redirect url was not provided with the request" };
            }

            string redirectURLString = redirectUri.ToString();
            List<Uri> redirects = clientData.Redirects;
            if (redirects == null || redirects.Count == 0) {
                return new AuthorizationRequestValidationResult<TClientData, ValidatedOAuth2RequestData>.FatalError { ErrorDescription = "Client does not have any registered redirects" };
            }
            Uri redirectEndpoint = redirects.FirstOrDefault((Uri i) => string.Equals(i.ToString(), redirectURLString, StringComparison.Ordinal));
            if (redirectEndpoint == null) {
                return new AuthorizationRequestValidationResult<TClientData, ValidatedOAuth2RequestData>.FatalError { ErrorDescription = $"Unregistered redirect endpoint: {redirectUri}" };
            }
            // From this point on, request problems are sent back to the confirmed redirect. Only
            // the presence of response_type is checked, not its value.
            if (request.ResponseType == null) {
                return new AuthorizationRequestValidationResult<TClientData, ValidatedOAuth2RequestData>.CallbackWithError { Redirect = redirectEndpoint, ErrorCode = "invalid_request", ErrorDescription = "Request missing response_type parameter" };
            }

            List<string> requestScopes = request.Scopes;
            if (requestScopes == null || requestScopes.Count == 0) {
                return new AuthorizationRequestValidationResult<TClientData, ValidatedOAuth2RequestData>.CallbackWithError { Redirect = redirectEndpoint, ErrorCode = "invalid_request", ErrorDescription = "The requested scope is invalid, unknown, or malformed." };
            }

            // A client with no registered scopes is a problem in its registration, so this is
            // fatal rather than sent back to the redirect.
            List<string> clientDataScopes = clientData.Scopes;
            if (clientDataScopes == null || clientDataScopes.Count == 0) {
                return new AuthorizationRequestValidationResult<TClientData, ValidatedOAuth2RequestData>.FatalError { ErrorDescription = "Client does not have any registered scopes" };
            }

            // Intersect keeps the client's order and drops duplicates. For example, registered
            // [openid, profile, email] and requested [email, openid, admin] give [openid, email].
            // Requested scopes the client lacks are dropped without error as long as at least one
            // scope remains.
            List<string> validScopes = clientDataScopes.Intersect(requestScopes).ToList();
            if (validScopes.Count == 0) {
                string message = "None of the requested scopes are available: " + ((IInjection<List<string>, string>)SpaceDelimitedStringInjection.Instance).Apply(requestScopes) + "\n";
                message = message + "Permitted scopes: " + ((IInjection<List<string>, string>)SpaceDelimitedStringInjection.Instance).Apply(clientDataScopes);

                return new AuthorizationRequestValidationResult<TClientData, ValidatedOAuth2RequestData>.CallbackWithError { Redirect = redirectEndpoint, ErrorCode = "invalid_scope", ErrorDescription = message };
            }
            string codeChallengeMethod = request.CodeChallengeMethod;
            string codeChallenge = request.CodeChallenge;
            // && binds tighter than ||, so PKCE is enforced when the client is neither
            // authenticated nor confidential, or whenever a challenge is supplied. Otherwise any
            // challenge values in the request are cleared.
            if (!clientData.IsAuthenticated && !clientData.IsConfidential || !String.IsNullOrEmpty(codeChallenge)) {
                List<string> codeChallengeMethods = clientData.CodeChallengeMethods;
                // A client with no method list allows only S256; an empty list allows no method at
                // all.
                if (codeChallengeMethods == null) {
                    codeChallengeMethods = new List<string> {
                        "S256"
                    };
                }
                if (codeChallenge == null) {
                    return new AuthorizationRequestValidationResult<TClientData, ValidatedOAuth2RequestData>.CallbackWithError { Redirect = redirectEndpoint, ErrorCode = "invalid_request", ErrorDescription = "Code Challenge is missing" };
                }
                // The generator is looked up by the requested method name; an unknown name yields
                // null and an invalid_request error.
                ICodeChallengeGenerator codeChallengeGenerator = CodeChallengeFactory.CreateCodeChallengeGenerator(codeChallengeMethod);
                if (codeChallengeGenerator == null) {
                    return new AuthorizationRequestValidationResult<TClientData, ValidatedOAuth2RequestData>.CallbackWithError { Redirect = redirectEndpoint, ErrorCode = "invalid_request", ErrorDescription = "Code Challenge method is invalid: " + (codeChallengeMethod ?? "(empty)") };
                }
                // The stored method name is the generator's own, so the validated data holds the
                // generator's spelling rather than the raw request value.
                codeChallengeMethod = codeChallengeGenerator.CodeChallengeMethod;
                if (!codeChallengeMethods.Contains(codeChallengeMethod)) {
                    return new AuthorizationRequestValidationResult<TClientData, ValidatedOAuth2RequestData>.CallbackWithError { Redirect = redirectEndpoint, ErrorCode = "invalid_request", ErrorDescription = "Code Challenge method is not permitted: " + codeChallengeMethod };
                }
            } else {
                codeChallenge = null;
                codeChallengeMethod = null;
            }
            // codeChallengeMethod and codeChallenge are either both set by the PKCE branch or both
            // null.
            ValidatedOAuth2RequestData data = new ValidatedOAuth2RequestData(redirectEndpoint, validScopes, codeChallengeMethod, codeChallenge);
            return new AuthorizationRequestValidationResult<TClientData, ValidatedOAuth2RequestData>.Success(clientData, data);
        }

        public static async Task<AuthorizationRequestValidationResult<TClientData, ValidatedOpenIdRequestData>> OpenIdAsync<TRequest, TClientData>(TRequest request, IAuthorizationRequestValidatorCallback<TClientData> callback)
            where TRequest : IOpenIdCodeFlowAuthorizationRequest
            where TClientData : IAuthorizationRequestClientData {
            AuthorizationRequestValidationResult<TClientData, ValidatedOAuth2RequestData> oauth = await OAuth2Async<TRequest, TClientData>(request, callback);

            switch (oauth) {
                case AuthorizationRequestValidationResult<TClientData, ValidatedOAuth2RequestData>.Success oauthSuccess:
                ValidatedOAuth2RequestData oauthData = oauthSuccess.Data;
                TClientData clientData = oauthSuccess.ClientData;

                // The check runs on the scopes left after the intersection, so the client must
                // have openid registered as well as requesting it.
                if (!oauthData.ValidScopes.Contains("openid")) {
                    return new AuthorizationRequestValidationResult<TClientData, ValidatedOpenIdRequestData>.CallbackWithError {
                        Redirect = oauthData.Redirect,
                        ErrorCode = OpenIdAuthorizationError.InvalidScope.GetErrorCode(),
                        ErrorDescription = "Must include openid scope"
                    };
                }

                ValidatedOpenIdRequestData openIdData = new ValidatedOpenIdRequestData(
                    redirect: oauthData.Redirect,
                    validScopes: oauthData.ValidScopes,
                    codeChallengeMethod: oauthData.CodeChallengeMethod,
                    codeChallenge: oauthData.CodeChallenge
                );

                return new AuthorizationRequestValidationResult<TClientData, ValidatedOpenIdRequestData>.Success(clientData, openIdData);

                case AuthorizationRequestValidationResult<TClientData, ValidatedOAuth2RequestData>.CallbackWithError error:
                return new AuthorizationRequestValidationResult<TClientData, ValidatedOpenIdRequestData>.CallbackWithError {
                    Redirect = error.Redirect,
                    ErrorCode = error.ErrorCode,
                    ErrorDescription = error.ErrorDescription
                };

                case AuthorizationRequestValidationResult<TClientData, ValidatedOAuth2RequestData>.FatalError fatalError:
                return new AuthorizationRequestValidationResult<TClientData, ValidatedOpenIdRequestData>.FatalError {
                    ErrorDescription = fatalError.ErrorDescription
                };

                // Reached only if OAuth2Async returned null or a result subclass not handled
                // above.
                default:
                if (oauth == null) {
                    throw new InvalidOperationException("Null return from AuthorizationRequestValidator.OAuth2");
                }

                throw new InvalidOperationException("Unexpected type from AuthorizationRequestValidator.OAuth2: " + oauth.GetType().FullName);
            }
        }
    }
}
