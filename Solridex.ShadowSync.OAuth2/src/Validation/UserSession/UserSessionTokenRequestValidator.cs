/*
 * Validates a user-session token request by resolving the client and the session through the
 * caller's callback and checking both against the request. The steps run in a fixed order and stop
 * at the first failure: client lookup and id match, client authentication, grant type, session
 * lookup, scopes, then application parameters. Each failure is an Error result built by Fail. Fail
 * is also handed to the shared TokenRequestValidator assertions, so their failures come out as the
 * same result type. On success the result carries the client, the session and the intersection of
 * client and requested scopes.
 */
using Solridex.Core;
using Solridex.OAuth2;
using Solridex.OAuth2.Errors;
using Solridex.OAuth2.Validation;
using Solridex.ShadowSync.OAuth2.Flows.UserSession;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Solridex.ShadowSync.OAuth2.Validation.UserSession
{
    public static class UserSessionTokenRequestValidator
    {
        /// <summary>
        /// Validates a token request as specified in https://tools.ietf.org/html/rfc6749.
        /// </summary>
        /// <typeparam name="TRequest">The token request.</typeparam>
        /// <param name="tokenRequest">The token request.</param>
        /// <param name="callback">An asynchronous callback used to provide information on the validated client and session for the token request.</param>
        /// <returns>A <see cref="UserSessionTokenRequestValidationResult{TClientData, TSessionData, TData}"/> Validation result for the token request.</returns>
        public static async Task<UserSessionTokenRequestValidationResult<TClientData, TSessionData, UserSessionTokenRequestValidatedData>> ValidateTokenRequestAsync<TRequest, TClientData, TSessionData>(
                TRequest tokenRequest,
                IUserSessionTokenRequestValidatorCallback<TClientData, TSessionData> callback)
            where TRequest : IUserSessionAccessTokenRequest
            where TClientData : IUserSessionTokenRequestClientData
            where TSessionData : IUserSessionTokenRequestSessionData
        {

            if (tokenRequest == null)
            {
                throw new ArgumentNullException(nameof(tokenRequest));
            }

            if (callback == null)
            {
                throw new ArgumentNullException(nameof(callback));
            }

            var tokenRequestClientId = tokenRequest.ClientId;
            // The request's client id may be null here. The callback receives it as is and must
            // still return a client, or validation fails below.
            var clientData = await callback.GetClientAsync(tokenRequestClientId);

            if (clientData is null || clientData == null)
            {
                return Fail<TRequest, TClientData, TSessionData>(OAuthTokenError.InvalidRequest.GetErrorCode(), "Callback failed to provide client data");
            }

            // The callback's client id, not the request's, is used from here on, so it must be
            // non-null.
            var clientId = clientData.ClientId;

            if (clientId == null)
            {
                return Fail<TRequest, TClientData, TSessionData>(OAuthTokenError.InvalidRequest.GetErrorCode(), "Callback failed to provide client id");
            }

            // if clientId is not provided in the token request, do not check for its correctness.
            if (tokenRequestClientId != null && !string.Equals(tokenRequestClientId, clientId, StringComparison.Ordinal))
            {
                // The comparison is ordinal and case-sensitive, so "app" and "App" do not match.
                return Fail<TRequest, TClientData, TSessionData>(OAuthTokenError.InvalidRequest.GetErrorCode(), "Client id from the token request does not match the returned value");
            }

            // AssertClientAuth yields null when authentication passes and a result built by Fail
            // otherwise, which is returned unchanged.
            var authError = TokenRequestValidator.AssertClientAuth<TRequest, TClientData, UserSessionTokenRequestValidationResult<TClientData, TSessionData, UserSessionTokenRequestValidatedData>>(tokenRequest, clientData, Fail<TRequest, TClientData, TSessionData>);

            if (authError != null)
            {
                return authError;
            }

            // The grant type must be "user_session". This check runs only after client
            // authentication has succeeded.
            var grantTypeError = TokenRequestValidator.AssertGrantType<TRequest, UserSessionTokenRequestValidationResult<TClientData, TSessionData, UserSessionTokenRequestValidatedData>>(tokenRequest, "user_session", Fail<TRequest, TClientData, TSessionData>);

            if (grantTypeError != null)
            {
                return grantTypeError;
            }

            var tokenRequestSessionKey = tokenRequest.SessionKey;

            // The session key is required before the callback is asked for the session, so a
            // missing key never reaches GetSessionAsync.
            if(tokenRequestSessionKey == null)
            {
                return Fail<TRequest, TClientData, TSessionData>(OAuthTokenError.InvalidRequest.GetErrorCode(), "Must provide session_token for the requested token exchange.");
            }

            var sessionData = await callback.GetSessionAsync(tokenRequestSessionKey);

            if (sessionData is null || sessionData == null)
            {
                return Fail<TRequest, TClientData, TSessionData>(OAuthTokenError.InvalidRequest.GetErrorCode(), "Could not find session");
            }

            var tokenRequestScopes = tokenRequest.Scopes;

            // Both the requested and the registered scope lists must be non-empty before they are
            // intersected, and each gets its own message.
            if (tokenRequestScopes is null || tokenRequestScopes.Count == 0)
            {
                return Fail<TRequest, TClientData, TSessionData>(OAuthTokenError.InvalidRequest.GetErrorCode(), "Must provide scope for the requested token exchange.");
            }

            var clientScopes = clientData.Scopes;

            if (clientScopes is null || clientScopes.Count == 0)
            {
                return Fail<TRequest, TClientData, TSessionData>(OAuthTokenError.InvalidRequest.GetErrorCode(), "Client does not have any registered scopes");
            }

            // Intersect keeps the client's scope order and drops duplicates. For example, client
            // [shadowsync, profile, profile] and request [profile, email] give [profile].
            var validScopes = clientScopes.Intersect(tokenRequestScopes).ToList();

            if (validScopes.Count == 0)
            {
                // The failure uses the invalid-request code. Its message lists the requested and
                // permitted scopes, each list joined by the space-delimited injection, on two
                // lines.
                var validationMessage = $"None of the requested scopes are available: {((IInjection<List<string>, string>)SpaceDelimitedStringInjection.Instance).Apply(tokenRequestScopes)}\n";
                validationMessage += $"Permitted scopes: {((IInjection<List<string>, string>)SpaceDelimitedStringInjection.Instance).Apply(clientScopes)}";
                return Fail<TRequest, TClientData, TSessionData>(OAuthTokenError.InvalidRequest.GetErrorCode(), validationMessage);
            }
            // In the example above, [profile] lacks shadowsync, so the request fails with the
            // invalid-scope code. The client must register shadowsync and the request must ask for
            // it.
            if (!validScopes.Contains("shadowsync"))
            {
                return Fail<TRequest, TClientData, TSessionData>(OAuthTokenError.InvalidScope.GetErrorCode(), "ShadowSync Scope is missing");
            }

            // Validate application parameters
            if (!((IShadowSyncApplicationParameters)tokenRequest).IsApplicationValid(out string applicationValidationMessage))
            {
                // Reached only after every client, session and scope check has passed. The request
                // is cast explicitly to the parameters interface, which throws if its type lacks
                // it.
                return Fail<TRequest, TClientData, TSessionData>(OAuthTokenError.InvalidRequest.GetErrorCode(), applicationValidationMessage);
            }

            // ValidScopes holds only the intersection, so requested scopes the client lacks are
            // dropped without an error as long as shadowsync remains.
            var validatedData = new UserSessionTokenRequestValidatedData
            {
                ValidScopes = validScopes
            };
            return new UserSessionTokenRequestValidationResult<TClientData, TSessionData, UserSessionTokenRequestValidatedData>.Success(clientData, sessionData, validatedData);
        }

        /// <summary>
        /// Creates an Error result of the validator's return type. It is passed as a method group
        /// to AssertClientAuth and AssertGrantType, so their failures use the same type.
        /// </summary>
        internal static UserSessionTokenRequestValidationResult<TClientData, TSessionData, UserSessionTokenRequestValidatedData> Fail<TRequest, TClientData, TSessionData>(string error, string message)
            where TRequest : IUserSessionAccessTokenRequest
            where TClientData : IUserSessionTokenRequestClientData
            where TSessionData : IUserSessionTokenRequestSessionData
        {
            return new UserSessionTokenRequestValidationResult<TClientData, TSessionData, UserSessionTokenRequestValidatedData>.Error(error, message);
        }

    }
}
