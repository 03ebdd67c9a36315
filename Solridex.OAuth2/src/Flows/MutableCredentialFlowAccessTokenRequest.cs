/*
 * A credential-grant token request whose constructor presets GrantType to client_credentials,
 * adding a settable endpoint and scope list.
 */
namespace Solridex.OAuth2.Flows
{
    using System;
    using System.Collections.Generic;

    public class MutableCredentialFlowAccessTokenRequest : MutableAccessTokenRequest, ICredentialAccessTokenRequest
    {
        public MutableCredentialFlowAccessTokenRequest()
        {
            GrantType = "client_credentials";
        }

        public Uri? Endpoint { get; set; }

        public List<string>? Scopes { get; set; }
    }
}
