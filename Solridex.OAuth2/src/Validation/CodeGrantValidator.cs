/*
 * Interprets the authorization response that a client receives on its redirect in the code flow.
 * The result is Success with the code and state, Failure carrying an OAuth2 error code, or
 * FatalError for a response that cannot be interpreted. Validate checks, in order, for a provider
 * error, a description without an error, a missing code and then, if asked, a missing state. Any
 * exception is turned into FatalError.
 */
using System;
using Solridex.OAuth2.CodeChallenges;
using Solridex.OAuth2.Errors;
using Solridex.OAuth2.Flows;

namespace Solridex.OAuth2.Validation {
    /// <summary>
    /// Base type for the three outcomes; callers tell them apart by subclass.
    /// </summary>
    public class CodeGrantValidationResult {
        public class Success : CodeGrantValidationResult {
            public string Code { get; private set; }
            public string State { get; private set; }

            public Success(string code, string state) {
                Code = code;
                State = state;
            }
        }

        public class Failure : CodeGrantValidationResult {
            public string ErrorCode { get; private set; }
            public string ErrorDescription { get; private set; }
            public string State { get; set; }

            public Failure(string errorCode, string errorDescription, string state) {
                ErrorCode = errorCode;
                ErrorDescription = errorDescription;
                State = state;
            }
        }

        public class FatalError : CodeGrantValidationResult {
            public string ErrorDescription { get; private set; }

            public FatalError(string errorDescription) {
                ErrorDescription = errorDescription;
            }
        }
    }

    public static class CodeGrantValidator {
        public static CodeGrantValidationResult Validate(ICodeFlowAuthorizationResponse codeFlowAuthorizationResponse, bool shouldValidateState) {
            try {
                string error = codeFlowAuthorizationResponse.Error;
                // A provider error takes priority over every other check. It is passed on with its
                // description and the state, even if a code is also present.
                if (error != null) {
                    return new CodeGrantValidationResult.Failure(error, codeFlowAuthorizationResponse.ErrorDescription, codeFlowAuthorizationResponse.State);
                }
                string errorDescription = codeFlowAuthorizationResponse.ErrorDescription;
                // A description with no error code is treated as a malformed response, not as a
                // failure reported by the provider.
                if (errorDescription != null) {
                    return new CodeGrantValidationResult.FatalError("Exception during validation: missing error_code for error_description: " + errorDescription);
                }
                string code = codeFlowAuthorizationResponse.Code;
                // A missing code is reported as server_error, and the response state is kept so
                // the caller can still match the response to its request.
                if (code == null) {
                    string serverError = OAuthAuthorizationError.ServerError.GetErrorCode();
                    string description = "Unable to validate grant due to the following error: Code is missing";

                    return new CodeGrantValidationResult.Failure(serverError, description, codeFlowAuthorizationResponse.State);
                }
                string state = codeFlowAuthorizationResponse.State;
                // Only the presence of state is checked here; its value is returned in Success.
                // When shouldValidateState is false, a null state is accepted and Success.State is
                // null.
                if (state == null && shouldValidateState) {
                    string serverError = OAuthAuthorizationError.ServerError.GetErrorCode();
                    string description = "Unable to validate grant due to the following error: State is missing";

                    return new CodeGrantValidationResult.Failure(serverError, description, null);
                }

                return new CodeGrantValidationResult.Success(code, state);
            } catch (Exception ex) {
                return new CodeGrantValidationResult.FatalError($"Exception during validation: {ex}");
            }
        }
    }
}
