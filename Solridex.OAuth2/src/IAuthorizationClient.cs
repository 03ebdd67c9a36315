/*
 * Builds, asynchronously, the channel request that an authorization client produces.
 */
namespace Solridex.OAuth2
{
    using System.Threading.Tasks;

    public interface IAuthorizationClient
    {
        Task<IChannelRequest> BuildAuthorizationChannelRequestAsync();
    }
}
