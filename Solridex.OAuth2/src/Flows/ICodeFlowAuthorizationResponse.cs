using System;

namespace Solridex.OAuth2.Flows
{
   /// <summary>
    /// An interface that defines an authorization response data collection.
    /// 
    /// Implementations exist that represent aplication/x-www-form-urlencoded and
    /// application/json data.
    /// </summary>
    public interface ICodeFlowAuthorizationResponse : IAuthorizationResponse
    {
        /// <summary>
        /// The endpoint that would be called to get the authorization code.
        /// </summary>
        Uri Endpoint
        {
            get;
        }

        /// <summary>
        /// The authorization code.
        /// </summary>
        string Code
        {
            // Either Code or Error carries the outcome of the response, never both.
            get;
        }

        /// <summary>
        /// A state that was provided in the <seealso cref="ICodeFlowAuthorizationRequest"/>. 
        /// </summary>
        /// <preconditions>
        /// E.g. The <seealso cref="Code"/> is not <seealso cref="null"/>.
        /// </preconditions>
        string State
        {
            // The client compares this with the State it sent, to tie the callback to its own
            // request.
            get;
        }

        /// <summary>
        /// When an access code could not be provided, this specifies the error
        /// that occurred. <seealso cref="Code"/> will be unavailable when an error
        /// occurs.
        /// </summary>
        string Error
        {
            // Any value here means the request failed and Code should be ignored.
            get;
        }

        /// <summary>
        /// When an access code could not be provided, this specifies a more
        /// descriptive version of the <seealso cref="Error"/> given. This will
        /// always be unavailable when an access code is provided.
        /// </summary>
        string ErrorDescription
        {
            get;
        }
    }
}
