using System;
using System.Collections.Generic;

namespace Solridex.OAuth2.Flows
{
    /// <summary>
    /// An interface that defines an authorization request data collection.
    /// 
    /// Implementations exist that represent aplication/x-www-form-urlencoded and
    /// application/json data.
    /// </summary>
    public interface ICodeFlowAuthorizationRequest : IAuthorizationRequest
    {
        /// <summary>
        /// The endpoint that would be called to get the authorization code.
        /// </summary>
        Uri Endpoint
        {
            // The endpoint is only a target address for building the request; it is not part of
            // the request's own parameters.
            get;
        }

        /// <summary>
        /// The corresponding value MUST be "code".
        /// </summary>
        string ResponseType
        {
            // Both flows share this value, so an OpenId request built on this interface still
            // answers "code" here.
            get;
        }

        /// <summary>
        /// The identifier that was provided to the client when it was registered
        /// with the authorization server.
        /// </summary>
        string ClientId
        {
            get;
        }

        /// <summary>
        /// The redirection URI
        /// </summary>
        Uri RedirectUri
        {
            get;
        }

        /// <summary>
        /// The scopes to use in the entire OAuth flow.
        /// </summary>
        List<string> Scopes
        {
            // One list serves the whole flow; the token request is later checked against the
            // scopes stored from this request.
            get;
        }

        /// <summary>
        /// An opaque value used by the client to maintain state between the
        ///
        /// request and callback.  The authorization server includes this value when redirecting the user-agent back to the client.
        /// </summary>
        string State
        {
            get;
        }

        /// <summary>
        /// The method that was used to generate the <seealso cref="CodeChallenge"/>.
        /// </summary>
        string CodeChallengeMethod
        {
            // Read together with CodeChallenge; if either one is set, the other is needed for the
            // later token request to verify the verifier.
            get;
        }

        /// <summary>
        /// The base64-encoded representation of the code challenge
        /// derived from the original code verifier.
        /// </summary>
        string CodeChallenge
        {
            // Kept exactly as sent so the token step can compare it against the hash of the
            // verifier it then receives.
            get;
        }
    }
}
