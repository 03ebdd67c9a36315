/*
 * Describes a user-session access token request: an endpoint, a session key and scopes, plus the
 * inherited token and application parameters.
 */
using System.Collections.Generic;

namespace Solridex.ShadowSync.OAuth2.Flows.UserSession
{
    public interface IUserSessionAccessTokenRequest : Solridex.OAuth2.IAccessTokenRequest,
        IShadowSyncTokenParameters,
        IShadowSyncApplicationParameters
    {
        System.Uri Endpoint { get; }
        string SessionKey { get; }
        public List<string> Scopes { get; }

    }
}
