/*
 * Declares the "user_session" grant type value as a constant.
 */
namespace Solridex.ShadowSync.OAuth2
{
    public static class ShadowSyncGrantTypes
    {
        public const string UserSession = "user_session";
    }
}
