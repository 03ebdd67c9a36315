namespace Solridex.ShadowSync.OAuth2.Validation.UserSession
{
    /// <summary>
    /// Closed result type: callers test for Success or Error. The protected constructor keeps other
    /// code from adding outcomes beyond these nested classes.
    /// </summary>
    public abstract class UserSessionTokenRequestValidationResult<TClientData, TSessionData, TData>
    {
        protected UserSessionTokenRequestValidationResult()
        {
        }

        /// <summary>
        /// Built only after every check in UserSessionTokenRequestValidator has passed, so its data
        /// can be taken as validated.
        /// </summary>
        public class Success : UserSessionTokenRequestValidationResult<TClientData, TSessionData, TData>
        {
            /// <summary>
            /// Gets the validated client data.
            /// </summary>
            public TClientData ClientData { get; }

            /// <summary>
            /// Gets the validated session data.
            /// </summary>
            public TSessionData SessionData { get; }

            /// <summary>
            /// Gets the validated additional token request data.
            /// </summary>
            public TData ValidatedData { get; }

            /// <summary>
            /// Initializes a new instance of the <see cref="Success"/> class.
            /// </summary>
            /// <param name="clientData">The client data returned by the callback for the request.</param>
            /// <param name="sessionData">The session data returned by the callback for the request.</param>
            /// <param name="validatedData">The validated additional token request data.</param>
            public Success(TClientData clientData, TSessionData sessionData, TData validatedData)
            {
                // Values are stored as given and not checked for null here.
                this.ClientData = clientData;
                this.SessionData = sessionData;
                this.ValidatedData = validatedData;
            }
        }

        /// <summary>
        /// Represents an unsuccessful token request validation result containing an
        /// error code describing the issue and a log friendly message.
        /// </summary>
        public class Error : UserSessionTokenRequestValidationResult<TClientData, TSessionData, TData>
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="Error"/> class.
            /// </summary>
            /// <param name="errorCode">An error code from https://tools.ietf.org/html/rfc6749#section-5.2 describing the error.</param>
            /// <param name="internalMessage">The log friendly message describing the error.</param>
            public Error(string errorCode, string internalMessage)
            {
                // The error code is sent to the client, while InternalMessage is meant for logs.
                this.ErrorCode = errorCode;
                this.InternalMessage = internalMessage;
            }

            /// <summary>
            /// Gets a value containing an error code from https://tools.ietf.org/html/rfc6749#section-5.2 describing the error.
            /// </summary>
            public string ErrorCode { get; }

            /// <summary>
            /// Gets a value containing the log friendly message describing the error.
            /// </summary>
            public string InternalMessage { get; }
        }
    }
}
