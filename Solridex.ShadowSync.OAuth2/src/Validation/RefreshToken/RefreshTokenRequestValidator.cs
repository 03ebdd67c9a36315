/*
 * Validates a refresh-token request on top of the library's refresh-token grant validation. After
 * a library success it requires the validated scopes to include "shadowsync", then valid
 * application parameters, then a non-null subject, and it stops at the first failure. Library
 * errors pass through with their code and message. The success result is rebuilt from the same
 * client, grant and validated data.
 */
using Solridex.OAuth2.Errors;
using Solridex.OAuth2.Validation;
using Solridex.ShadowSync.OAuth2.Flows.RefreshToken;
using System;
using System.Threading.Tasks;
using static Solridex.OAuth2.Validation.RefreshTokenRequestValidationResult<Solridex.ShadowSync.OAuth2.Validation.RefreshToken.RefreshTokenRequestClientData, Solridex.ShadowSync.OAuth2.Validation.RefreshToken.RefreshTokenRequestRefreshTokenGrantData, Solridex.OAuth2.Validation.RefreshTokenValidatedData>;

namespace Solridex.ShadowSync.OAuth2.Validation.RefreshToken
{
    public static class RefreshTokenRequestValidator
    {

        public async static Task<RefreshTokenRequestValidationResult<RefreshTokenRequestClientData, RefreshTokenRequestRefreshTokenGrantData, RefreshTokenValidatedData>> ValidateRefreshTokenGrantAsync(
            ShadowSyncRefreshTokenFlowTokenRequest tokenRequest,
            IRefreshTokenRequestValidatorCallback<RefreshTokenRequestClientData, RefreshTokenRequestRefreshTokenGrantData> callback)
        {
            if (tokenRequest == null)
            {
                throw new ArgumentNullException(nameof(tokenRequest));
            }

            if (callback == null)
            {
                throw new ArgumentNullException(nameof(callback));
            }


            // The callback resolves the client and refresh-token data. Their runtime types must
            // match the casts below, or InvalidCastException is thrown.
            var result = await TokenRequestValidator.ValidateRefreshTokenGrantAsync(tokenRequest, callback);
            RefreshTokenRequestClientData clientData;
            RefreshTokenRequestRefreshTokenGrantData refreshTokenGrantData;
            RefreshTokenValidatedData validatedData;

            switch (result)
            {
                case Success success:
                    clientData = (RefreshTokenRequestClientData)success.ClientData;
                    refreshTokenGrantData = (RefreshTokenRequestRefreshTokenGrantData)success.RefreshTokenGrantData;
                    // Data holds the scopes the library accepted. Only that list is checked below,
                    // not the grant's own Scopes.
                    validatedData = success.Data;
                    break;
                case Error error:
                    return Fail(error.ErrorCode, error.InternalMessage);
                default:
                    return Fail(OAuthTokenError.InvalidRequest.GetErrorCode(), "Unknown Validation Result");
            }

            // The scope is checked before the application parameters, so a request failing both
            // gets the invalid-scope code with the library's standard description.
            if (!validatedData.ValidScopes.Contains("shadowsync"))
            {
                return Fail(OAuthTokenError.InvalidScope.GetErrorCode(), OAuthTokenError.InvalidScope.GetDescription());
            }
            // Validate application parameters
            if (!((IShadowSyncApplicationParameters)tokenRequest).IsApplicationValid(out string applicationValidationMessage))
            {
                // Application validation casts the request explicitly, which throws if its type
                // lacks the parameters interface.
                return Fail(OAuthTokenError.InvalidRequest.GetErrorCode(), applicationValidationMessage);
            }

            // A grant without a subject is rejected here even though the library accepted it.
            if (refreshTokenGrantData.Subject == null)
            {
                return Fail(OAuthTokenError.InvalidRequest.GetErrorCode(), "Invalid Subject");
            }

            return new Success(clientData, refreshTokenGrantData, validatedData);
        }

        /// <summary>
        /// Creates an Error result of this validator's return type; because it is internal, it can
        /// be reached only inside this assembly.
        /// </summary>
        internal static RefreshTokenRequestValidationResult<RefreshTokenRequestClientData, RefreshTokenRequestRefreshTokenGrantData, RefreshTokenValidatedData> Fail(string error, string message)
        {
            return new Error(error, message);
        }
    }
}
