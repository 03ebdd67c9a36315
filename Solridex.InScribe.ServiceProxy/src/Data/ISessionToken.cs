using System;

namespace Solridex.InScribe.ServiceProxy.Data
{
    /// <summary>
    /// Defines the types of session tokens supported for authorization.
    /// </summary>
    /// <remarks>Use this enumeration to specify the authentication scheme when making authorized requests to
    /// services. Solridex tokens are typically used for proprietary authentication, while Bearer tokens conform to OAuth 2.0
    /// standards for resource access.</remarks>
    public enum SessionTokenType
    {
        /// <summary>
        /// The numeric values are explicit, so code that stores or compares them as integers sees
        /// zero for Solridex and one for Bearer even if members are reordered.
        /// </summary>
        Solridex = 0,
        /// <summary>
        /// Bearer marks a token sent under the OAuth 2.0 bearer scheme; Solridex marks the
        /// proprietary scheme, so consumers pick the header scheme from this value.
        /// </summary>
        Bearer = 1
    }

    /// <summary>
    /// A session token representing credential identifiers and an associated user URL.
    /// </summary>
    public interface ISessionToken
    {
        /// <summary>
        /// The type of token to send in the Authorization header as specified in https://datatracker.ietf.org/doc/html/rfc6750#section-2.1.
        /// </summary>
        public SessionTokenType TokenType { get; }

        /// <summary>
        /// The token string to use as a raw access token in OAuth 2.0 as specified in https://datatracker.ietf.org/doc/html/rfc6750#section-2.1.
        /// </summary>
        public string Token { get; }

        /// <summary>
        /// The User URL which will be used to build the request URLs when making upload requests or receiving an authorization token in OAuth 2.0.
        /// </summary>
        public Uri UserURL { get; }
    }
}
