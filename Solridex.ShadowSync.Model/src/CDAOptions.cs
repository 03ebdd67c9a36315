/*
 * Groups a version number, a maximum depth and the list of available CDASection entries.
 */
namespace Solridex.ShadowSync.Model
{
    public class CDAOptions
    {
        public int? Version { get; set; }
        public int? MaximumDepth { get; set; }
        public List<CDASection>? AvailableSections { get; set; }
    }
}
