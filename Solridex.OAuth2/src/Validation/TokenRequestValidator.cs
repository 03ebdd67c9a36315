/*
 * Checks server-side token requests for three grants: authorization code, refresh token and client
 * credentials. Each Validate method runs the same order: argument null checks, client lookup
 * through the callback, client id agreement, client authentication through AssertClientAuth, grant
 * type through AssertGrantType, then grant-specific checks. The first failing check is returned as
 * an Error built by the matching GrantError helper. The Assert helpers return null when a check
 * passes, which is why each caller tests the result with "is object". Success carries the client
 * data plus either the grant record or the granted scopes.
 */
namespace Solridex.OAuth2.Validation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Solridex.Core;
    using Solridex.OAuth2.CodeChallenges;
    using Solridex.OAuth2.Flows;
    using Solridex.OAuth2.Flows.ClientCredential;

    public static class TokenRequestValidator
    {
        /// <summary>
        /// Validates an authorization_code exchange. The code and redirect_uri must be present, the
        /// callback must find an unexpired grant whose original redirect_uri matches, and a stored
        /// code challenge must be met by the request's code_verifier.
        /// </summary>
        public static async Task<TokenRequestValidationResult<TClientData, TGrantData>> ValidateCodeGrantAsync<TRequest, TClientData, TGrantData>(
            TRequest tokenRequest,
            ICodeGrantTokenRequestValidatorCallback<TClientData, TGrantData> callback)
            where TRequest : ICodeFlowAccessTokenRequest
            where TClientData : ITokenRequestClientData
            where TGrantData : ICodeGrantData
        {
            if (tokenRequest is null)
            {
                throw new ArgumentNullException(nameof(tokenRequest));
            }

            if (callback is null)
            {
                throw new ArgumentNullException(nameof(callback));
            }

            // The request's client id may be null; the callback is still asked with it, and only a
            // non-null request id is compared with the id the callback returns.
            var tokenRequestClientId = tokenRequest.ClientId;
            var clientData = await callback.GetClientAsync(tokenRequestClientId);
            if (clientData is null)
            {
                return CodeGrantError<TRequest, TClientData, TGrantData>("invalid_request", "Callback failed to provide client data");
            }

            var callbackClientId = clientData.ClientId;
            if (callbackClientId is null)
            {
                return CodeGrantError<TRequest, TClientData, TGrantData>("invalid_request", "Callback failed to provide client id");
            }

            // string.Equals with two strings compares ordinally, so "Client1" and "client1" do not
            // match.
            if (tokenRequestClientId is object && string.Equals(tokenRequestClientId, callbackClientId) == false)
            {
                return CodeGrantError<TRequest, TClientData, TGrantData>("invalid_request", "Client id from the token request does not match the returned value");
            }

            // Passing the error helper as a delegate lets the shared assertion build this method's
            // own result type; null means client authentication passed.
            var clientAuthResult = AssertClientAuth<TRequest, TClientData, TokenRequestValidationResult<TClientData, TGrantData>>(tokenRequest, clientData, CodeGrantError<TRequest, TClientData, TGrantData>);
            if (clientAuthResult is object)
            {
                return clientAuthResult;
            }

            var grantTypeResult = AssertGrantType<TRequest, TokenRequestValidationResult<TClientData, TGrantData>>(tokenRequest, "authorization_code", CodeGrantError<TRequest, TClientData, TGrantData>);
            if (grantTypeResult is object)
            {
                return grantTypeResult;
            }

            var code = tokenRequest.Code;
            if (code is null)
            {
                return CodeGrantError<TRequest, TClientData, TGrantData>("invalid_request", "Must provide code for the requested token exchange.");
            }

            var redirectUri = tokenRequest.RedirectUri;
            if (redirectUri is null)
            {
                return CodeGrantError<TRequest, TClientData, TGrantData>("invalid_request", "Must provide redirect_uri for the requested token exchange.");
            }

            // The client data, redirect_uri and code are passed together, so the callback can tie
            // the grant record to that client.
            var codeGrantData = await callback.GetCodeGrantAsync(clientData, redirectUri, code);
            if (codeGrantData is null)
            {
                return CodeGrantError<TRequest, TClientData, TGrantData>("invalid_grant", "Could not find grant record");
            }

            // DateTimeOffset comparison uses the UTC instant, so offsets do not matter; a grant
            // expiring exactly now still passes, because only strictly earlier dates fail.
            if (codeGrantData.ExpirationDate < DateTimeOffset.Now)
            {
                return CodeGrantError<TRequest, TClientData, TGrantData>("invalid_grant", "Grant expired");
            }

            var originalRedirectUri = codeGrantData.OriginalRedirectUri;
            if (originalRedirectUri is null)
            {
                return CodeGrantError<TRequest, TClientData, TGrantData>("invalid_request", "Callback must provide original redirect_uri from the authorization request.");
            }

            // Both URIs are compared by their ToString text with ordinal equality, so any textual
            // difference, such as a trailing slash, fails the match.
            if (!string.Equals(redirectUri.ToString(), originalRedirectUri.ToString()))
            {
                return CodeGrantError<TRequest, TClientData, TGrantData>("invalid_request", $"The redirect_uri from the grant did not match the original redirect_uri from the authorization request. Original: {originalRedirectUri}, Grant: {redirectUri}");
            }

            var codeChallenge = codeGrantData.CodeChallenge;
            // When the grant stored a challenge, the verifier is run through that method's
            // generator and compared ignoring case; when it stored none, only confidential clients
            // may continue.
            if (codeChallenge is object)
            {
                var codeVerifier = tokenRequest.CodeVerifier;
                if (codeVerifier is null)
                {
                    return CodeGrantError<TRequest, TClientData, TGrantData>("invalid_request", "Client did not provide a code_verifier verifier");
                }

                // A grant with no stored method defaults to plain; an unrecognised method gives a
                // null generator and an invalid_request error.
                var codeChallengeMethod = codeGrantData.CodeChallengeMethod ?? "plain";
                var codeChallengeGenerator = CodeChallengeFactory.CreateCodeChallengeGenerator(codeChallengeMethod);
                if (codeChallengeGenerator is null)
                {
                    return CodeGrantError<TRequest, TClientData, TGrantData>("invalid_request", $"Unsupported code_challenge_method: {codeChallengeMethod}");
                }

                var generatedCodeChallenge = codeChallengeGenerator.GenerateCodeChallenge(codeVerifier);
                if (!string.Equals(generatedCodeChallenge, codeChallenge, StringComparison.OrdinalIgnoreCase))
                {
                    return CodeGrantError<TRequest, TClientData, TGrantData>("invalid_request", "Invalid code_challenge");
                }
            }
            else if (clientData.IsConfidential == false)
            {
                return CodeGrantError<TRequest, TClientData, TGrantData>("invalid_request", "PKCE is required for non-authenticated clients");
            }

            return new TokenRequestValidationResult<TClientData, TGrantData>.Success(clientData, codeGrantData);
        }

        /// <summary>
        /// Validates a refresh_token exchange. After the client and grant-type checks, the callback
        /// must return an unexpired refresh grant that has at least one scope, and requested scopes
        /// may only narrow that set.
        /// </summary>
        public static async Task<RefreshTokenRequestValidationResult<TClientData, TRefreshTokenGrantData, RefreshTokenValidatedData>> ValidateRefreshTokenGrantAsync<TRequest, TClientData, TRefreshTokenGrantData>(
            TRequest tokenRequest,
            IRefreshTokenRequestValidatorCallback<TClientData, TRefreshTokenGrantData> callback)
            where TRequest : IRefreshTokenFlowAccessTokenRequest
            where TClientData : ITokenRequestClientData
            where TRefreshTokenGrantData : IRefreshTokenGrantData
        {
            if (tokenRequest is null)
            {
                throw new ArgumentNullException(nameof(tokenRequest));
            }

            if (callback is null)
            {
                throw new ArgumentNullException(nameof(callback));
            }

            var tokenRequestClientId = tokenRequest.ClientId;
            var clientData = await callback.GetClientAsync(tokenRequestClientId);
            if (clientData is null)
            {
                return RefreshTokenGrantError<TRequest, TClientData, TRefreshTokenGrantData>("invalid_request", "Callback failed to provide client data");
            }

            var callbackClientId = clientData.ClientId;
            if (callbackClientId is null)
            {
                return RefreshTokenGrantError<TRequest, TClientData, TRefreshTokenGrantData>("invalid_request", "Callback failed to provide client id");
            }

            // This comparison names Ordinal explicitly; like the code-grant check, it is
            // case-sensitive.
            if (tokenRequestClientId is object && string.Equals(tokenRequestClientId, callbackClientId, StringComparison.Ordinal) == false)
            {
                return RefreshTokenGrantError<TRequest, TClientData, TRefreshTokenGrantData>("invalid_request", "client_id from the token request does not match the returned value");
            }

            var clientAuthResult = AssertClientAuth<TRequest, TClientData, RefreshTokenRequestValidationResult<TClientData, TRefreshTokenGrantData, RefreshTokenValidatedData>>(tokenRequest, clientData, RefreshTokenGrantError<TRequest, TClientData, TRefreshTokenGrantData>);
            if (clientAuthResult is object)
            {
                return clientAuthResult;
            }

            var grantTypeResult = AssertGrantType<TRequest, RefreshTokenRequestValidationResult<TClientData, TRefreshTokenGrantData, RefreshTokenValidatedData>>(tokenRequest, "refresh_token", RefreshTokenGrantError<TRequest, TClientData, TRefreshTokenGrantData>);
            if (grantTypeResult is object)
            {
                return grantTypeResult;
            }

            var refreshToken = tokenRequest.RefreshToken;
            if (refreshToken is null)
            {
                return RefreshTokenGrantError<TRequest, TClientData, TRefreshTokenGrantData>("invalid_request", "Must provide refresh_token for the requested token exchange.");
            }

            // The type pattern also fails on null, so a missing grant record becomes
            // invalid_grant.
            if (await callback.GetRefreshTokenGrantAsync(clientData, refreshToken) is not TRefreshTokenGrantData refreshTokenGrantData)
            {
                return RefreshTokenGrantError<TRequest, TClientData, TRefreshTokenGrantData>("invalid_grant", "Could not find the refresh token grant record");
            }

            var expirationDate = refreshTokenGrantData.ExpirationDate;
            if (expirationDate < DateTimeOffset.Now)
            {
                return RefreshTokenGrantError<TRequest, TClientData, TRefreshTokenGrantData>("invalid_grant", "Refresh token grant is expired");
            }

            var originalScopes = refreshTokenGrantData.Scopes;
            // A null or empty original scope list rejects the refresh outright, since the subset
            // rule below could then grant nothing.
            if (originalScopes is null || originalScopes.Count == 0)
            {
                return RefreshTokenGrantError<TRequest, TClientData, TRefreshTokenGrantData>("invalid_scope", "No initial scopes");
            }

            List<string> grantedScopes;
            // Requested scopes must all appear in the original ones: with original [read, write],
            // a request for [read] grants [read], while [read, admin] fails with invalid_scope. A
            // null request keeps every original scope, and an empty request list passes the check
            // and grants an empty list.
            if (tokenRequest.Scopes is List<string> requestedScopes)
            {
                if (requestedScopes.All(i => originalScopes.Contains(i)) == false)
                {
                    // The message puts the requested and permitted scopes on separate lines, each
                    // space-delimited.
                    var message = $"The following scopes were requested: " + ((IInjection<List<string>, string>)SpaceDelimitedStringInjection.Instance).Apply(requestedScopes) + "\n";
                    message += $"Permitted scopes: " + ((IInjection<List<string>, string>)SpaceDelimitedStringInjection.Instance).Apply(originalScopes);
                    return RefreshTokenGrantError<TRequest, TClientData, TRefreshTokenGrantData>("invalid_scope", message);
                }

                grantedScopes = requestedScopes;
            }
            else
            {
                grantedScopes = originalScopes;
            }

            return new RefreshTokenRequestValidationResult<TClientData, TRefreshTokenGrantData, RefreshTokenValidatedData>.Success(clientData, refreshTokenGrantData, new RefreshTokenValidatedData(grantedScopes));
        }

        /// <summary>
        /// Validates a client_credentials request. After the client and grant-type checks, the
        /// callback supplies the scopes this client may use, and any scopes in the request must lie
        /// within them.
        /// </summary>
        public static async Task<CredentialRequestValidationResult<TClientData, CredentialGrantValidatedData>> ValidateCredentialGrantAsync<TRequest, TClientData, TGrantData>(
            TRequest tokenRequest,
            ICredentialTokenRequestValidatorCallback<TRequest, TClientData, TGrantData> callback)
            where TRequest : ICredentialAccessTokenRequest
            where TClientData : ITokenRequestClientData
            where TGrantData : ICredentialGrantData
        {
            if (tokenRequest is null)
            {
                throw new ArgumentNullException(nameof(tokenRequest));
            }

            if (callback is null)
            {
                throw new ArgumentNullException(nameof(callback));
            }

            var tokenRequestClientId = tokenRequest.ClientId;
            var clientData = await callback.GetClientAsync(tokenRequestClientId);
            if (clientData is null)
            {
                return CredentialGrantError<TRequest, TClientData, TGrantData>("invalid_request", "Callback failed to provide client data");
            }

            var callbackClientId = clientData.ClientId;
            if (callbackClientId is null)
            {
                return CredentialGrantError<TRequest, TClientData, TGrantData>("invalid_request", "Callback failed to provide client id");
            }

            if (tokenRequestClientId is object && string.Equals(tokenRequestClientId, callbackClientId) == false)
            {
                return CredentialGrantError<TRequest, TClientData, TGrantData>("invalid_request", "Client id from the token request does not match the returned value");
            }

            var clientAuthResult = AssertClientAuth<TRequest, TClientData, CredentialRequestValidationResult<TClientData, CredentialGrantValidatedData>>(tokenRequest, clientData, CredentialGrantError<TRequest, TClientData, TGrantData>);
            if (clientAuthResult is object)
            {
                return clientAuthResult;
            }

            var grantTypeResult = AssertGrantType<TRequest, CredentialRequestValidationResult<TClientData, CredentialGrantValidatedData>>(tokenRequest, "client_credentials", CredentialGrantError<TRequest, TClientData, TGrantData>);
            if (grantTypeResult is object)
            {
                return grantTypeResult;
            }

            // The callback receives the whole request as well as the client, so it can base the
            // allowed scopes on either; a null list counts as refusal.
            var foundValidScopes = await callback.GetScopesAsync(clientData, tokenRequest);
            if (foundValidScopes is not List<string> validScopes)
            {
                return CredentialGrantError<TRequest, TClientData, TGrantData>("invalid_request", "Server did not allow any scopes");
            }

            List<string> grantedScopes;
            // Same subset rule as the refresh path: with valid [a, b], a null request grants [a,
            // b] and a request for [c] fails with invalid_scope.
            if (tokenRequest.Scopes is List<string> requestedScopes)
            {
                if (requestedScopes.All(i => validScopes.Contains(i)) == false)
                {
                    var message = $"The following scopes were requested: " + ((IInjection<List<string>, string>)SpaceDelimitedStringInjection.Instance).Apply(requestedScopes) + "\n";
                    message += $"Permitted scopes: " + ((IInjection<List<string>, string>)SpaceDelimitedStringInjection.Instance).Apply(validScopes);
                    return CredentialGrantError<TRequest, TClientData, TGrantData>("invalid_scope", message);
                }

                grantedScopes = requestedScopes;
            }
            else
            {
                grantedScopes = validScopes;
            }

            // Unlike the refresh path, an empty result is rejected here, whether it came from an
            // empty request list or an empty valid list.
            if (grantedScopes.Count == 0)
            {
                return CredentialGrantError<TRequest, TClientData, TGrantData>("invalid_scope", "There are no scopes that this client is permitted to use");
            }

            var grantedOptions = new CredentialGrantValidatedData(grantedScopes);

            return new CredentialRequestValidationResult<TClientData, CredentialGrantValidatedData>.Success(clientData, grantedOptions);
        }

        /// <summary>
        /// Returns an error result, or null when client authentication passes. A client already
        /// authenticated by other means must not also send a secret. A confidential client must
        /// send a secret that equals the registered one ordinally. A client that is neither
        /// authenticated nor confidential passes without further checks.
        /// </summary>
        public static TError? AssertClientAuth<TRequest, TClientData, TError>(TRequest tokenRequest, TClientData clientData, Func<string, string, TError> createError)
            where TRequest : IAccessTokenRequest
            where TClientData : ITokenRequestClientData
            where TError : class
        {
            if (clientData.IsAuthenticated)
            {
                if (tokenRequest.ClientSecret is object)
                {
                    return createError("invalid_request", "Cannot use multiple forms of client authentication");
                }
            }
            else if (clientData.IsConfidential)
            {
                if (tokenRequest.ClientSecret is not string requestClientSecret)
                {
                    return createError("invalid_request", "Confidential client did not authenticate");
                }

                if (clientData.ClientSecret is not string callbackClientSecret)
                {
                    return createError("invalid_request", "Client does not have a registered secret");
                }

                if (string.Equals(requestClientSecret, callbackClientSecret, StringComparison.Ordinal) == false)
                {
                    return createError("invalid_request", "Client secret did not match");
                }
            }

            return default; // Null
        }

        /// <summary>
        /// Returns invalid_request for a missing grant_type and unsupported_grant_type for one that
        /// differs case-sensitively from expectedGrantType; otherwise returns null.
        /// </summary>
        public static TError? AssertGrantType<TRequest, TError>(TRequest tokenRequest, string expectedGrantType, Func<string, string, TError> createError)
            where TRequest : IAccessTokenRequest
            where TError : class
        {
            if (tokenRequest.GrantType is not string actualGrantType)
            {
                return createError("invalid_request", "Must provide grant_type for the requested token exchange.");
            }

            if (actualGrantType != expectedGrantType)
            {
                return createError("unsupported_grant_type", "Invalid grant_type for the requested token exchange: " + actualGrantType);
            }

            return default; // Null
        }

        /// <summary>
        /// Wraps an error code and message in the code grant's Error result; its (string, string)
        /// shape matches the createError delegate that the Assert helpers take.
        /// </summary>
        internal static TokenRequestValidationResult<TClientData, TGrantData> CodeGrantError<TRequest, TClientData, TGrantData>(string error, string message)
            where TRequest : ICodeFlowAccessTokenRequest
            where TClientData : ITokenRequestClientData
            where TGrantData : ICodeGrantData
        {
            return new TokenRequestValidationResult<TClientData, TGrantData>.Error(error, message);
        }

        /// <summary>
        /// Same wrapper for the refresh-token result type.
        /// </summary>
        internal static RefreshTokenRequestValidationResult<TClientData, TRefreshTokenGrantData, RefreshTokenValidatedData> RefreshTokenGrantError<TRequest, TClientData, TRefreshTokenGrantData>(string error, string message)
            where TRequest : IRefreshTokenFlowAccessTokenRequest
            where TClientData : ITokenRequestClientData
            where TRefreshTokenGrantData : IRefreshTokenGrantData
        {
            return new RefreshTokenRequestValidationResult<TClientData, TRefreshTokenGrantData, RefreshTokenValidatedData>.Error(error, message);
        }

        /// <summary>
        /// Same wrapper for the client-credentials result type.
        /// </summary>
        internal static CredentialRequestValidationResult<TClientData, CredentialGrantValidatedData> CredentialGrantError<TRequest, TClientData, TGrantData>(string error, string message)
            where TRequest : ICredentialAccessTokenRequest
            where TClientData : ITokenRequestClientData
            where TGrantData : ICredentialGrantData
        {
            return new CredentialRequestValidationResult<TClientData, CredentialGrantValidatedData>.Error(error, message);
        }
    }
}
