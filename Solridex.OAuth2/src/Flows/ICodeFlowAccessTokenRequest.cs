using System;

namespace Solridex.OAuth2.Flows
{
    /// <summary>
    /// Token request that exchanges an authorization code (grant_type authorization_code).
    /// </summary>
    public interface ICodeFlowAccessTokenRequest : IAccessTokenRequest
    {
        /// <summary>
        /// The token endpoint the request is posted to.
        /// </summary>
        Uri Endpoint { get; }

        /// <summary>
        /// Must equal the redirect URI of the authorization request that issued the code.
        /// </summary>
        Uri RedirectUri { get; }

        string Code { get; }

        /// <summary>
        /// The PKCE verifier whose challenge was sent with the authorization request.
        /// </summary>
        string CodeVerifier { get; }
    }
}
