using System;
using System.Collections.Generic;

namespace Solridex.OAuth2.Tokens
{
    /// <summary>
    /// Represents the parameters that may be used by a <see cref="TokenFactory"/> to generate <see cref="System.IdentityModel.Tokens.Jwt.JwtSecurityToken"/>s
    /// </summary>
    public class TokenParameters
    {
        /// <summary>
        /// Gets or sets the issuer
        /// </summary>
        public string? Issuer { get; set; }

        /// <summary>
        /// Gets or sets the subject
        /// </summary>
        public string? Subject { get; set; }

        /// <summary>
        /// Gets or sets the audience
        /// </summary>
        public string? Audience { get; set; }

        /// <summary>
        /// Gets or sets the expiration time
        /// </summary>
        public DateTimeOffset? ExpirationTime { get; set; }

        /// <summary>
        /// Gets or sets the authentication time
        /// </summary>
        public DateTimeOffset? AuthenticationTime { get; set; }

        /// <summary>
        /// Gets or sets the not before time
        /// </summary>
        public DateTimeOffset? NotBeforeTime { get; set; }

        /// <summary>
        /// Gets or sets the nonce
        /// </summary>
        public string? Nonce { get; set; }

        /// <summary>
        /// Gets or sets a unique identifier for the token
        /// </summary>
        public string? JwtId { get; set; }

        /// <summary>
        /// Gets a mutable collection of custom claims to add to the token
        /// </summary>
        public Dictionary<string, string> CustomClaims { get; private set; } = new Dictionary<string, string>();
    }
}
