/*
 * Validates an authorization-code token request by first running the library's code-grant
 * validation with the caller's callback, then adding checks on the result. A library error passes
 * through unchanged. A success must carry client and grant data of the concrete types used here,
 * pass application parameter validation and have a subject. Each failure comes back as an Error
 * result with an OAuth error code and a log message, while null arguments throw
 * ArgumentNullException.
 */
using Solridex.OAuth2.Errors;
using Solridex.OAuth2.Validation;
using Solridex.ShadowSync.OAuth2.Flows.CodeFlow;
using System;
using System.Threading.Tasks;
using static Solridex.OAuth2.Validation.TokenRequestValidationResult<Solridex.ShadowSync.OAuth2.Validation.CodeFlow.ShadowSyncTokenRequestClientData, Solridex.ShadowSync.OAuth2.Validation.CodeFlow.ShadowSyncCodeGrantData>;

namespace Solridex.ShadowSync.OAuth2.Validation.CodeFlow
{
    public static class ShadowSyncCodeFlowTokenRequestValidator
    {

        public async static Task<TokenRequestValidationResult<ShadowSyncTokenRequestClientData, ShadowSyncCodeGrantData>> ValidateCodeGrantAsync(
            ShadowSyncCodeFlowTokenRequest tokenRequest,
            ICodeGrantTokenRequestValidatorCallback<ShadowSyncTokenRequestClientData, ShadowSyncCodeGrantData> callback)
        {
            if (tokenRequest == null)
            {
                throw new ArgumentNullException(nameof(tokenRequest));
            }

            if (callback == null)
            {
                throw new ArgumentNullException(nameof(callback));
            }

            // The callback supplies the client and grant data, so its implementations decide the
            // runtime types cast below.
            var result = await TokenRequestValidator.ValidateCodeGrantAsync(tokenRequest, callback);
            ShadowSyncTokenRequestClientData clientData;
            ShadowSyncCodeGrantData codeGrantData;

            switch (result)
            {
                case Success success:
                    // These explicit casts throw InvalidCastException if the callback returned
                    // other implementations of the data interfaces.
                    clientData = (ShadowSyncTokenRequestClientData)success.ClientData;
                    codeGrantData = (ShadowSyncCodeGrantData)success.GrantData;
                    break;
                case Error error:
                    return Fail(error.ErrorCode, error.InternalMessage);
                default:
                    // Any result type other than Success or Error becomes an invalid-request
                    // failure rather than an exception.
                    return Fail(OAuthTokenError.InvalidRequest.GetErrorCode(), "Unknown Validation Result");
            }
            // Validate application parameters
            if (!((IShadowSyncApplicationParameters)tokenRequest).IsApplicationValid(out string applicationValidationMessage))
            {
                // Reached only after the library grant validation succeeded. The request is cast
                // explicitly to IShadowSyncApplicationParameters, which throws if its type lacks
                // that interface, and the returned message names the bad field.
                return Fail(OAuthTokenError.InvalidRequest.GetErrorCode(), applicationValidationMessage);
            }

            // Checked last, so a grant without a subject fails only after its application
            // parameters are valid.
            if (codeGrantData.Subject == null)
            {
                return Fail(OAuthTokenError.InvalidRequest.GetErrorCode(), "Invalid Subject");
            }

            return new Success(clientData, codeGrantData);
        }

        /// <summary>
        /// Wraps the code and message in an Error result; because it is internal, it can be reached
        /// only inside this assembly.
        /// </summary>
        internal static TokenRequestValidationResult<ShadowSyncTokenRequestClientData, ShadowSyncCodeGrantData> Fail(string error, string message)
        {
            return new Error(error, message);
        }
    }
}
