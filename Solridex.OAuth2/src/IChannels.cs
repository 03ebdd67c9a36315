namespace Solridex.OAuth2
{
    using System.Threading.Tasks;

    /// <summary>
    /// Front channel of the authorization step: sends a request to the user agent and receives the
    /// request that comes back.
    /// </summary>
    public interface IAuthorizationChannel
    {
        Task SendAsync(IChannelRequest request);

        Task<IChannelRequest> ReceiveAsync();
    }

    /// <summary>
    /// Server end of the token back channel: receives a token request and sends the response.
    /// </summary>
    public interface ITokenChannelServer
    {
        Task<ITokenChannelRequest> ReceiveAsync();

        Task SendAsync(BackChannelResponse response);
    }
}
