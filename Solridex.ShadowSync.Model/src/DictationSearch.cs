/*
 * Wraps a DictationInfo used as search criteria together with a MatchAnyCriteria flag.
 */
namespace Solridex.ShadowSync.Model
{
    public class DictationSearch
    {
        public bool? MatchAnyCriteria { get; set; }
        public DictationInfo? Criteria { get; set; }
    }
}
