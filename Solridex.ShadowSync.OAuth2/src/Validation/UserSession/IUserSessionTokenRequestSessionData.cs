using System;

namespace Solridex.ShadowSync.OAuth2.Validation.UserSession
{
    /// <summary>
    /// Session data whose key is a Guid, while the access token request carries its SessionKey as a
    /// string.
    /// </summary>
    public interface IUserSessionTokenRequestSessionData
    {
        public Guid SessionKey { get; }
    }
}
