using System.Collections.Generic;
using System;

namespace Solridex.OAuth2.Validation
{
    /// <summary>
    /// Client record used when checking an authorization request.
    /// </summary>
    public interface IAuthorizationRequestClientData
    {
        /// <summary>
        /// The authentication state of the client.
        /// 
        /// E.g. the client might provide authentication (user/pass) that would
        /// be checked against the client data.
        /// 
        /// Public clients do not have to provide authentication and authentication
        /// will default to false.
        /// </summary>
        bool IsAuthenticated
        {
            // Stays false for public clients that present no credentials.
            get;
        }

        /// <summary>
        /// Determines if the client can provide a secret. JS / Mobile apps would
        /// not count as confidental.
        /// </summary>
        bool IsConfidential
        {
            get;
        }

        /// <summary>
        /// Returns the client ID that was issued.
        /// </summary>
        string ClientId
        {
            get;
        }

        /// <summary>
        /// Any redirects should come from this list of known redirects. The
        /// provided <seealso cref="Uri"/> can contain path, or sub-domains, but
        /// it could not be compared to the set <seealso cref="Uri"/>'s starting
        /// domain name. This should be compared for equals and all attributes.
        /// 
        /// i.e.  
        /// https://www.example.com/foo
        /// cannot be compared to 
        /// https://www.order.example.com/foo
        /// </summary>
        List<Uri> Redirects
        {
            get;
        }

        /// <summary>
        /// The client scopes that can be sent. Any scopes that were provided in
        /// the authorization, or token requests cannot be above these specified
        /// scopes.
        /// </summary>
        List<string> Scopes
        {
            // Requested scopes must be a subset of this list; a request cannot gain scopes beyond
            // it.
            get;
        }

        /// <summary>
        /// Only public clients are required to provide valid code challenge methods.
        /// Lookup "proof key for code exchange" or PKCE for more understanding.
        /// </summary>
        List<string> CodeChallengeMethods
        {
            // A public client must use a method from this list; an empty list leaves a public
            // client with no valid method.
            get;
        }

    }
}
