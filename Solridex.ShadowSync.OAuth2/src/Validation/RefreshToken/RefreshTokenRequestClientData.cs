using System.Collections.Generic;

namespace Solridex.ShadowSync.OAuth2.Validation.RefreshToken
{
    /// <summary>
    /// Client data for the refresh-token grant. Unlike the user-session type, it implements only
    /// the shared ITokenRequestClientData.
    /// </summary>
    public class RefreshTokenRequestClientData : Solridex.OAuth2.Validation.ITokenRequestClientData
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
