using System;
using System.Collections.Generic;

namespace Solridex.OAuth2.Flows
{
    /// <summary>
    /// An interface that defines an API representation of requesting a client
    /// credential.
    /// </summary>
    /// <remarks>
    /// A client makes a request by sending an HTTP POST to the token endpoint.
    /// Additional parameters are added using the
    /// application/x-www-form-urlencoded format with parameters specified in
    /// this document encoded per HTTP clients, using UTF-8.
    /// 
    /// Remember that the client ID should be scoped to your entire application.
    /// It is expected that the client ID and secret will be shared amount authorization
    /// server instances.
    /// </remarks>
    public interface ICredentialAccessTokenRequest : IAccessTokenRequest
    {
        /// <summary>
        /// The endpoint that would be called to request an access token.
        /// </summary>
        Uri Endpoint
        {
            // Client-credential requests carry no code or refresh token; the client itself is the
            // grant.
            get;
        }

        /// <summary>
        /// The scope of the request.
        /// 
        /// This is optional unless an OpenId response, which requires an "offline_access" scope.
        /// </summary>
        List<string> Scopes
        {
            // This may be empty; the scopes actually granted come from the validator callback, not
            // from this list alone.
            get;
        }
    }
}
