/*
 * Result types for validating a refresh-token request: Success with the client data, the
 * refresh-grant data and the validated data, or Error with an OAuth2 error code and a separate
 * message.
 */
using System.Collections.Generic;

namespace Solridex.OAuth2.Validation {
    /// <summary>
    /// The scopes granted for a refresh-token request, set once in the constructor.
    /// </summary>
    public class RefreshTokenValidatedData {
        public List<string> ValidScopes { get; }

        public RefreshTokenValidatedData(List<string> validScopes) {
            ValidScopes = validScopes;
        }
    }

    public abstract class RefreshTokenRequestValidationResult<TClientData, TRefreshTokenGrantData, TData> {
        public class Success : RefreshTokenRequestValidationResult<TClientData, TRefreshTokenGrantData, TData> {
            public TClientData ClientData { get; }
            /// <summary>
            /// Unlike the other two members, this property has a public setter, so it can be
            /// replaced after construction.
            /// </summary>
            public TRefreshTokenGrantData RefreshTokenGrantData { get; set; }
            public TData Data { get; }

            public Success(TClientData clientData, TRefreshTokenGrantData refreshTokenGrantData, TData data) {
                ClientData = clientData;
                RefreshTokenGrantData = refreshTokenGrantData;
                Data = data;
            }
        }

        public class Error : RefreshTokenRequestValidationResult<TClientData, TRefreshTokenGrantData, TData> {
            /// <summary>
            /// ErrorCode holds the OAuth2 error code; InternalMessage is a separate text stored
            /// unchanged.
            /// </summary>
            public Error(string errorCode, string internalMessage) {
                ErrorCode = errorCode;
                InternalMessage = internalMessage;
            }

            public string ErrorCode { get; }
            public string InternalMessage { get; }
        }
    }
}
