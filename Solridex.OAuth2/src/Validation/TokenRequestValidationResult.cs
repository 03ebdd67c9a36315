/*
 * Result of validating a token request: Success with the client data and grant data, or Error
 * holding an OAuth2 error code and a separate message.
 */
namespace Solridex.OAuth2.Validation {
    public abstract class TokenRequestValidationResult<TClientData, TGrantData> {
        public class Success : TokenRequestValidationResult<TClientData, TGrantData> {
            public TClientData ClientData { get; }
            public TGrantData GrantData { get; }

            public Success(TClientData clientData, TGrantData grantData) {
                ClientData = clientData;
                GrantData = grantData;
            }
        }

        /// <summary>
        /// Both values are set once in the constructor and are read-only afterwards.
        /// </summary>
        public class Error : TokenRequestValidationResult<TClientData, TGrantData> {
            public Error(string errorCode, string internalMessage) {
                ErrorCode = errorCode;
                InternalMessage = internalMessage;
            }

            public string ErrorCode { get; }
            public string InternalMessage { get; }
        }
    }
}
