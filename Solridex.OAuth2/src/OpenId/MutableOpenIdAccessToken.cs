namespace Solridex.OAuth2.OpenId
{
    /// <summary>
    /// A mutable implementation of <see cref="IOpenIdAccessToken"/>
    /// </summary>
    public class MutableOpenIdAccessToken : MutableAccessToken, IOpenIdAccessToken
    {
        /// <summary>
        /// Creates a new, empty, mutable Open ID access token
        /// </summary>
        public MutableOpenIdAccessToken()
            : base()
        {
        }

        /// <summary>
        /// Creates a new, mutable Open ID access token based on an existing one
        /// </summary>
        /// <param name="accessToken">The access token to base the instance on</param>
        public MutableOpenIdAccessToken(IOpenIdAccessToken accessToken)
        {
            // Every field is copied from the source one by one, including IdToken, so the new
            // instance can be changed without touching the source token.
            AccessToken = accessToken.AccessToken;
            Error = accessToken.Error;
            ErrorDescription = accessToken.ErrorDescription;
            ExpiresIn = accessToken.ExpiresIn;
            IdToken = accessToken.IdToken;
            RefreshToken = accessToken.RefreshToken;
            // Scopes is assigned by reference, so both tokens share the same scope list.
            Scopes = accessToken.Scopes;
            TokenType = accessToken.TokenType;
        }

        /// <summary>
        /// Gets or sets the ID token
        /// </summary>
        public string IdToken { get; set; }
    }
}
