/*
 * Merges client credentials into a token request, refusing when the request already names a
 * different client id.
 */
namespace Solridex.OAuth2
{
    public static class MutableAccessTokenRequestExtensions
    {
        /// <summary>
        /// Null credentials leave the request unchanged and succeed. A client id that is already
        /// set must equal the credential's id. When it matches or is absent, both the id and the
        /// secret are overwritten, so any earlier secret is replaced.
        /// </summary>
        public static bool TrySetCredentials(this MutableAccessTokenRequest tokenRequest, ClientCredentials credentials, out string failureMessage)
        {
            if (credentials != null)
            {
                var originalClientId = tokenRequest.ClientId;
                if (originalClientId != null && originalClientId != credentials.ClientId)
                {
                    failureMessage = "Form and Authorization header provided different values for client_id";
                    return false;
                }

                tokenRequest.ClientId = credentials.ClientId;
                tokenRequest.ClientSecret = credentials.ClientSecret;
            }

            failureMessage = null;
            return true;
        }
    }
}
