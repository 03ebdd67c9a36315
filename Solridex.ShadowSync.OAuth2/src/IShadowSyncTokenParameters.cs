/*
 * Extends the application parameters with a workstation parameters string.
 */
namespace Solridex.ShadowSync.OAuth2
{
    public interface IShadowSyncTokenParameters : IShadowSyncApplicationParameters
    {
        public string WorkstationParameters { get; }
    }
}
