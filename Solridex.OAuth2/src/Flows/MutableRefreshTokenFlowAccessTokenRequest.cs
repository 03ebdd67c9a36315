/*
 * Refresh token request preset to grant_type refresh_token, which ClientRefreshTokenFlow requires
 * before sending; its scopes become the scope parameter of the form.
 */
using System;
using System.Collections.Generic;

namespace Solridex.OAuth2.Flows
{
    public class MutableRefreshTokenFlowAccessTokenRequest :
        MutableAccessTokenRequest,
        IRefreshTokenFlowAccessTokenRequest
    {
        public MutableRefreshTokenFlowAccessTokenRequest()
        {
            GrantType = "refresh_token";
        }

        public Uri? Endpoint { get; set; }
        public string? RefreshToken { get; set; }
        public List<string>? Scopes { get; set; }
    }
}
