using System;
using System.Threading.Tasks;

namespace Solridex.OAuth2.Validation
{
    /// <summary>
    /// Only a client that has already been resolved is passed to GetCodeGrantAsync, so a code is
    /// looked up for one client.
    /// </summary>
    public interface ICodeGrantTokenRequestValidatorCallback<TClientData, TCodeGrantData>
        where TCodeGrantData : ICodeGrantData
    {
        /// <summary>
        /// Authenticate the client triggering the code grant request.
        /// </summary>
        Task<TClientData> GetClientAsync(string tokenRequestClientId);

        /// <summary>
        /// Get the access code grant data (saved when the authorization request occured).
        /// </summary>
        Task<TCodeGrantData> GetCodeGrantAsync(TClientData clientData, Uri redirectUri, string accessCode);
    }
}
