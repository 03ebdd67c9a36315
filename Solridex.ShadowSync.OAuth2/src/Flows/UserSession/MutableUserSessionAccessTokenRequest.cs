/*
 * Mutable user_session token request. It holds the session key, scopes and endpoint together with
 * the ShadowSync application and workstation fields.
 */
using Solridex.OAuth2;
using System;
using System.Collections.Generic;

namespace Solridex.ShadowSync.OAuth2.Flows.UserSession
{
    public class MutableUserSessionAccessTokenRequest : MutableAccessTokenRequest, IUserSessionAccessTokenRequest, IShadowSyncTokenParameters, IShadowSyncApplicationParameters
    {
        /// <summary>
        /// GrantType is preset so both client flows and server parsing see "user_session" by
        /// default.
        /// </summary>
        public MutableUserSessionAccessTokenRequest()
        {
            GrantType = "user_session";
        }

        public Uri? Endpoint { get; set; }
        public string? SessionKey { get; set; }
        public List<string>? Scopes { get; set; }
        public string? Platform { get; set; }
        public string? Application { get; set; }
        public string? ApplicationVersion { get; set; }
        public string? Workstation { get; set; }
        public string? WorkstationParameters { get; set; }
    }
}
