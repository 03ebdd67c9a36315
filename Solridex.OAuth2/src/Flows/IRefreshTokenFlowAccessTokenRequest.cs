using System;
using System.Collections.Generic;

namespace Solridex.OAuth2.Flows
{
    /// <summary>
    /// An interface that defines a refresh access token request.
    /// </summary>
    public interface IRefreshTokenFlowAccessTokenRequest : IAccessTokenRequest
    {
        /// <summary>
        /// The endpoint that would be called to request an access token.
        /// </summary>
        Uri Endpoint
        {
            // The refresh flow posts to the same kind of token endpoint as the other flows.
            get;
        }

        /// <summary>
        /// The refresh token <seealso cref="string"/> received from a previous
        /// <seealso cref="IAccessToken"/>.
        /// </summary>
        string RefreshToken 
        {
            // Looked up through IRefreshTokenRequestValidatorCallback together with the
            // authenticated client, so a token only resolves for the client that owns it.
            get;
        }

        /// <summary>
        /// The scope of the request.
        /// 
        /// This is optional unless an OpenId response, which requires an "offline_access" scope.
        /// </summary>
        List<string> Scopes
        {
            // Scopes kept with the refresh grant bound what may be asked for here.
            get;
        }
    }
}
