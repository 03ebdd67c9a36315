/*
 * Settable session record returned by the user-session callback: a GUID session key and optional
 * integer client and user ids.
 */
using System;

namespace Solridex.ShadowSync.OAuth2.Validation.UserSession
{
    public class UserSessionTokenRequestSessionData : IUserSessionTokenRequestSessionData
    {
        /// <inheritdoc />
        public Guid SessionKey { get; set; }

        /// <inheritdoc />
        public int? ClientId { get; set; }

        /// <inheritdoc />
        public int? UserId { get; set; }
    }
}
