using System.Threading.Tasks;

namespace Solridex.OAuth2.Validation
{
    /// <summary>
    /// Null from GetClientAsync is how an unknown client id would surface to the validator.
    /// </summary>
    public interface IAuthorizationRequestValidatorCallback<TClientData>
        where TClientData : IAuthorizationRequestClientData
    {
        /// <summary>
        /// Get the client data for the client ID provided in the
        /// authorization request.
        /// </summary>
        Task<TClientData> GetClientAsync(string requestClientId);
    }
}
