/*
 * Four string properties describing the caller: platform, application, application version and
 * workstation.
 */
namespace Solridex.ShadowSync.OAuth2
{
    public interface IShadowSyncApplicationParameters
    {
        public string Platform { get; }
        public string Application { get; }
        public string ApplicationVersion { get; }
        public string Workstation { get; }
    }
}
