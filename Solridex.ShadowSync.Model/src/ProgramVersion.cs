/*
 * Tells whether an upgrade is required or available, with an info text and a version string.
 */
namespace Solridex.ShadowSync.Model
{
	public class ProgramVersion
	{
		public bool? IsUpgradeRequired { get; set; }
		public bool? IsUpgradeAvailable { get; set; }
		public string Info { get; set; }
        public string VersionNumber { get; set; }
    }
}
