using System.Collections.Generic;

namespace Solridex.OAuth2.Flows.ClientCredential
{
    /// <summary>
    /// Grant data for the client-credential flow, holding only the scopes.
    /// </summary>
    public interface ICredentialGrantData
    {
        /// <summary>
        /// Scopes present in the original request. These should not change in the
        /// token request.
        /// </summary>
        List<string> Scopes
        {
            get;
        }
    }
}
