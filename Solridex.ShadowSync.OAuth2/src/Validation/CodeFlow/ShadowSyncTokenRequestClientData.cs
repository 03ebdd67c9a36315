/*
 * Settable client data for token requests: authentication and confidentiality flags, an optional
 * client id and secret, and integer ids for the authorization server and its client record. The
 * code-flow validator casts the callback's client data to this type.
 */
using Solridex.OAuth2.Validation;

namespace Solridex.ShadowSync.OAuth2.Validation.CodeFlow
{
    public class ShadowSyncTokenRequestClientData : ITokenRequestClientData
    {
        /// <inheritdoc />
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

    }
}
