using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solridex.OAuth2.Flows.ClientCredential
{
    /// <summary>
    /// The scopes returned here limit what a client-credential token may carry.
    /// </summary>
    public interface ICredentialTokenRequestValidatorCallback<TRequest, TClientData, TGrantData> 
        where TRequest : ICredentialAccessTokenRequest
        where TGrantData : ICredentialGrantData
    {
        /// <summary>
        /// Authenticate the client triggering the code grant request.
        /// </summary>
        Task<TClientData> GetClientAsync(string tokenRequestClientId);

        /// <summary>
        /// Return the scopes the client is allowed to request.
        /// </summary>
        Task<List<string>> GetScopesAsync(TClientData clientData, TRequest tokenRequest);
    }
}
