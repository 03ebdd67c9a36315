/*
 * Ties a folder configuration to client, document, location and user Uris, plus a stat flag.
 */
namespace Solridex.ShadowSync.Model
{
    public class DeviceFolderConfigurationOption
    {
        public Uri? ClientId { get; set; }

        public Uri? DocumentId { get; set; }

        public bool? IsStat { get; set; }

        public Uri? LocationId { get; set; }

        public Uri? UserId { get; set; }
    }
}
