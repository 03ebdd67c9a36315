using System.Collections.Generic;

namespace Solridex.ShadowSync.OAuth2.Validation.UserSession
{
    /// <summary>
    /// Client data returned by the user-session callback. Scopes must be non-empty and include
    /// "shadowsync" for a request to succeed.
    /// </summary>
    public class UserSessionTokenRequestClientData : IUserSessionTokenRequestClientData, Solridex.OAuth2.Validation.ITokenRequestClientData
    {
        /// <summary>
        /// Gets or sets a value indicating whether or not client authentication has occurred.
        /// </summary>
        public bool IsAuthenticated { get; set; }

        /// <inheritdoc />
        public bool IsConfidential { get; set; }

        /// <inheritdoc />
        public string? ClientId { get; set; }

        /// <inheritdoc />
        public string? ClientSecret { get; set; }

        /// <inheritdoc />
        public int AuthorizationServerID { get; set; }

        /// <inheritdoc />
        public int AuthorizationServerClientID { get; set; }

        /// <inheritdoc />
        public List<string>? Scopes { get; set; }
    }
}
