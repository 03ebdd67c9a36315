using System.Collections.Generic;

namespace Solridex.ShadowSync.OAuth2.Validation.UserSession
{
    /// <summary>
    /// Defines data validated after a token request has been
    /// validated.
    /// </summary>
    public class UserSessionTokenRequestValidatedData
    {

        /// <summary>
        /// Gets or sets the list of scopes that are permitted to the client
        /// for the token request.
        /// </summary>
        public List<string> ValidScopes { get; set; }
    }
}
