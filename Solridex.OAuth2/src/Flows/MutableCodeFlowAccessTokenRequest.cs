/*
 * Authorization code token request preset to grant_type authorization_code; ClientCodeFlow sends
 * it, ServerCodeFlow fills it, and client id and secret are inherited.
 */
using System;

namespace Solridex.OAuth2.Flows
{
    public class MutableCodeFlowAccessTokenRequest :
        MutableAccessTokenRequest,
        ICodeFlowAccessTokenRequest
    {
        public MutableCodeFlowAccessTokenRequest()
        {
            GrantType = "authorization_code";
        }

        public Uri? Endpoint { get; set; }
        public Uri? RedirectUri { get; set; }
        public string? Code { get; set; }
        public string? CodeVerifier { get; set; }
    }
}
