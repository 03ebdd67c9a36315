/*
 * Bundles lists of work item type and local work item Uris with an optional CorrectionItem.
 */
namespace Solridex.ShadowSync.Model
{
    public class Checkout
    {
        public List<Uri>? WorkItemTypes { get; set; }
        public List<Uri>? LocalWorkItems { get; set; }
        public CorrectionItem? CorrectionItem { get; set; }
    }
}
