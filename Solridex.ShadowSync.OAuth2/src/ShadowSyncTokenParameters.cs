/*
 * String names for the extra token request parameters: session key, workstation parameters and
 * user endpoint.
 */
namespace Solridex.ShadowSync.OAuth2
{
    public static class ShadowSyncTokenParameters
    {
        public const string SessionKey = "session_key";
        public const string WorkstationParameters = "workstation_parameters";
        public const string UserEndpoint = "user_endpoint";
    }
}
