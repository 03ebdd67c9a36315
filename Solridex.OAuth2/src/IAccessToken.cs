namespace Solridex.OAuth2
{
    using System.Collections.Generic;

    /// <summary>
    /// Declared interface for an Access Token Response.
    /// </summary>
    /// <remarks>
    /// This interface provides explicit property declarations for RFC 6749's
    /// access token response.
    /// 
    /// To support deserialization and serialization, it is expected that
    /// properties are configured with appropriate implementations of
    /// <see cref="IJsonSerializer{T}"/>.
    /// </remarks>
    public interface IAccessToken
    {
        string AccessToken { get; }

        string TokenType { get; }

        int? ExpiresIn { get; }

        string RefreshToken { get; }

        List<string> Scopes { get; }

        /// <summary>
        /// Error and ErrorDescription are filled for error replies; AccessToken is filled for
        /// successes.
        /// </summary>
        string Error { get; }

        string ErrorDescription { get; }
    }
}
