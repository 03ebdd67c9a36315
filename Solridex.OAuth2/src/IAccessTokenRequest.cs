namespace Solridex.OAuth2
{
    /// <summary>
    /// Declared interface for mutable Access Token Requests.
    /// </summary>
    /// <remarks>
    /// This interface provides explicit property declarations that are either
    /// required for ALL access token requests; including both authorization
    /// code grants and refresh grants.
    /// </remarks>
    /// <seealso href="https://tools.ietf.org/html/rfc6749#section-4">4. Obtaining Authorization</seealso>
    public interface IAccessTokenRequest
    {
        /// <summary>
        /// GrantType and ClientId are needed by every grant type, including refresh grants.
        /// </summary>
        string GrantType { get; }

        string ClientId { get; }

        /// <summary>
        /// Null for public clients and for clients that authenticate by other means.
        /// </summary>
        string ClientSecret { get; }
    }

    /// <summary>
    /// Mutable backing type for <see cref="IAccessTokenRequest"/>.
    /// </summary>
    public class MutableAccessTokenRequest : IAccessTokenRequest
    {
        public string GrantType { get; set; }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }
    }
}
