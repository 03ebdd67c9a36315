/*
 * Holds the access token response fields as settable properties, plus a map of extra parameters
 * that IAccessToken does not declare.
 */
namespace Solridex.OAuth2
{
    using System.Collections.Generic;

    /// <summary>
    /// Mutable backing type for <see cref="IAccessToken"/>.
    /// </summary>
    public class MutableAccessToken : IAccessToken
    {
        public MutableAccessToken()
        {
        }

        /// <summary>
        /// Copies each interface field. Scopes ends up as the same list object, so a change to it
        /// shows in both tokens. ExtensionParameters is not part of IAccessToken and starts empty.
        /// </summary>
        public MutableAccessToken(IAccessToken accessToken)
        {
            TokenType = accessToken.TokenType;
            ExpiresIn = accessToken.ExpiresIn;
            RefreshToken = accessToken.RefreshToken;
            Scopes = accessToken.Scopes;
            Error = accessToken.Error;
            ErrorDescription = accessToken.ErrorDescription;
            AccessToken = accessToken.AccessToken;
        }

        public string TokenType { get; set; }

        public int? ExpiresIn { get; set; }

        public string RefreshToken { get; set; }

        public List<string> Scopes { get; set; }

        public string Error { get; set; }

        public string ErrorDescription { get; set; }

        public string AccessToken { get; set; }

        /// <summary>
        /// Initialised to an empty dictionary, so callers can add entries without a null check.
        /// </summary>
        public Dictionary<string, string> ExtensionParameters { get; set; } = new Dictionary<string, string>();
    }
}
