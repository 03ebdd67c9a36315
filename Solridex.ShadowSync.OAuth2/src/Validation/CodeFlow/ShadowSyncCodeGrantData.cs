using Solridex.OAuth2.Validation;
using System;
using System.Collections.Generic;

namespace Solridex.ShadowSync.OAuth2.Validation.CodeFlow
{
    /// <summary>
    /// Stored authorization code record returned by the callback. Subject must be non-null for the
    /// code flow to succeed.
    /// </summary>
    public class ShadowSyncCodeGrantData : ICodeGrantData
    {
        /// <summary>
        /// Gets or sets the expiration date for the code.
        /// </summary>
        public DateTimeOffset ExpirationDate { get; set; }

        /// <summary>
        /// Gets or sets the <c>code_challenge_method</c> for the associated code exchange.
        /// </summary>
        public string? CodeChallengeMethod { get; set; }

        /// <summary>
        /// Gets or sets the <c>code_challenge</c> for the associated code exchange.
        /// </summary>
        public string? CodeChallenge { get; set; }

        /// <summary>
        /// Gets or sets the authorization subject.
        /// </summary>
        public string? Subject { get; set; }

        /// <summary>
        /// Gets or sets the list of scopes the access token is permitted for.
        /// </summary>
        public List<string>? Scopes { get; set; }

        /// <summary>
        /// Gets or sets the redirect URI used in the original authorization request.
        /// </summary>
        public Uri? OriginalRedirectUri { get; set; }
    }
}
