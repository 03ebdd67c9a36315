namespace Solridex.OAuth2.Validation
{
    using Microsoft.IdentityModel.Tokens;
    using System.Threading.Tasks;

    /// <summary>
    /// One again, allow the use of callbacks for aquiring specific information
    /// needed to validate tokens. This is always required as checking token
    /// signatures is always needed.
    /// </summary>
    public interface IOpenIdTokenValidatorCallback
    {
        /// <summary>
        /// The expected issuer of the tokens.
        /// </summary>
        string GetIssuer();

        /// <summary>
        /// The expected audience of the tokens.
        /// </summary>
        string GetAudience();

        /// <summary>
        /// The expected nonce contained within the ID token.
        /// </summary>
        string GetNonce();

        /// <summary>
        /// Allow the implementation the ability to return a 
        /// known public key based on the "kid" from a jwt. 
        /// </summary>
        Task<SecurityKey> GetPublicSigningKeyAsync(string kid);
    }
}
