/*
 * Produces the result of an access token request asynchronously, as a success, an error or a
 * failure.
 */
namespace Solridex.OAuth2
{
    using System.Threading.Tasks;

    public interface IAccessTokenClient<TAccessToken>
        where TAccessToken : IAccessToken
    {
        Task<AccessTokenResult<TAccessToken>> Respond();
    }
}
