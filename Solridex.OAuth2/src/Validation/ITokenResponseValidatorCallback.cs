using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solridex.OAuth2.Validation
{
    public interface ITokenResponseValidatorCallback
    {
        /// <summary>
        /// Not all implementers may want scopes to be validated. Keep in
        /// mind however some libraries that may communicate as OAuth2 clients
        /// require the "offline_access" scope.
        /// </summary>
        bool ShouldRequireAllScopes
        {
            // When true, a response must carry every scope from GetScopesAsync, not just some of
            // them.
            get;
        }

        /// <summary>
        /// The scopes to enforce when validating a token response.
        /// </summary>
        Task<List<string>> GetScopesAsync();
    }
}
