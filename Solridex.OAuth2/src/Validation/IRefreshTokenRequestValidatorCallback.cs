using System.Threading.Tasks;

namespace Solridex.OAuth2.Validation
{
    /// <summary>
    /// The returned grant is typed as the interface, not TRefreshTokenGrantData.
    /// </summary>
    public interface IRefreshTokenRequestValidatorCallback<TClientData, TRefreshTokenGrantData>
        where TRefreshTokenGrantData : IRefreshTokenGrantData
    {
        /// <summary>
        /// Authenticate the client triggering the refresh token request.
        /// </summary>
        Task<TClientData> GetClientAsync(string tokenRequestClientId);

        /// <summary>
        /// Get the grant information for the refresh token request.
        /// </summary>
        Task<IRefreshTokenGrantData> GetRefreshTokenGrantAsync(
            TClientData clientData,
            string refreshToken);
    }
}
