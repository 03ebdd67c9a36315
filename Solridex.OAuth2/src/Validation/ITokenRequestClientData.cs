namespace Solridex.OAuth2.Validation
{
    /// <summary>
    /// Client record used at the token endpoint, where the secret is checked.
    /// </summary>
    public interface ITokenRequestClientData
    {
        /// <summary>
        /// The authentication state of the client.
        /// 
        /// E.g. the client might provide authentication (user/pass) that would
        /// be checked against the client data.
        /// 
        /// Public clients do not have to provide authentication and authentication
        /// will default to false.
        /// </summary>
        bool IsAuthenticated
        {
            get;
        }

        /// <summary>
        /// Determines if the client can provide a secret. JS / Mobile apps would
        /// not count as confidental.
        /// </summary>
        bool IsConfidential
        {
            // Confidential clients are expected to authenticate with ClientSecret, while public
            // ones cannot keep a secret.
            get;
        }

        /// <summary>
        /// Returns the client ID that was issued.
        /// </summary>
        string ClientId
        {
            get;
        }

        /// <summary>
        /// Returns the client secret. This will not be possible for some clients.
        /// When possible, priotitize "client_secret_basic" as this should be the
        /// most secure way to transfer a secret.
        /// </summary>
        string ClientSecret
        {
            // Null for public clients, which hold no secret.
            get;
        }
    }
}
