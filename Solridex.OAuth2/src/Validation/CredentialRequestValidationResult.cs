/*
 * Holds the outcome of validating a client-credentials token request.
 * CredentialRequestValidationResult is either Success, carrying client data and validated data
 * such as CredentialGrantValidatedData, or Error, carrying an error code and an internal message;
 * callers tell them apart by type.
 */
using System.Collections.Generic;

namespace Solridex.OAuth2.Validation
{
    /// <summary>
    /// Scopes granted to a client-credentials token request.
    /// </summary>
    public class CredentialGrantValidatedData
    {
        public List<string> ValidScopes { get; }

        public CredentialGrantValidatedData(List<string> validScopes)
        {
            // The list reference is kept as given, so later changes by the caller show through
            // ValidScopes.
            ValidScopes = validScopes;
        }
    }

    /// <summary>
    /// The abstract base has no members of its own; all data lives in the two nested subclasses.
    /// </summary>
    public abstract class CredentialRequestValidationResult<TClientData, TData>
    {
        public class Success : CredentialRequestValidationResult<TClientData, TData>
        {
            public TClientData ClientData { get; }
            public TData Data { get; }

            public Success(TClientData clientData, TData data)
            {
                ClientData = clientData;
                Data = data;
            }
        }

        /// <summary>
        /// Holds only the two strings it was built with; no client data or validated data is
        /// carried on failure.
        /// </summary>
        public class Error : CredentialRequestValidationResult<TClientData, TData>
        {
            public Error(string errorCode, string internalMessage)
            {
                ErrorCode = errorCode;
                InternalMessage = internalMessage;
            }

            public string ErrorCode { get; }
            public string InternalMessage { get; }
        }
    }
}
