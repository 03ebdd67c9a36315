using System;
using System.Collections.Generic;

namespace Solridex.ShadowSync.OAuth2.Validation.RefreshToken
{
    /// <summary>
    /// Stored refresh-token record returned by the callback. Subject must be non-null for
    /// validation to succeed.
    /// </summary>
    public class RefreshTokenRequestRefreshTokenGrantData : Solridex.OAuth2.Validation.IRefreshTokenGrantData
    {
        /// <summary>
        /// Gets or sets the refresh token.
        /// </summary>
        public string? RefreshToken { get; set; }

        /// <summary>
        /// Gets or sets the creation date of the refresh token.
        /// </summary>
        public DateTimeOffset CreatedDate { get; set; }

        /// <summary>
        /// Gets or sets the expiration date of the refresh token.
        /// </summary>
        public DateTimeOffset ExpirationDate { get; set; }

        /// <summary>
        /// Gets or sets the access token ID of the refresh token.
        /// </summary>
        public long TokenId { get; set; }

        /// <summary>
        /// Gets or sets the authorization subject.
        /// </summary>
        public string? Subject { get; set; }

        /// <summary>
        /// Gets or sets the list of scopes.
        /// </summary>
        public List<string>? Scopes { get; set; }

    }
}
