/*
 * Extends the access token contract with an ID token string for OpenID responses.
 */
namespace Solridex.OAuth2.OpenId
{
    public interface IOpenIdAccessToken : IAccessToken
    {
        string IdToken
        {
            get;
        }
    }
}
