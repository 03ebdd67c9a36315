/*
 * The choice made after an artifact type change: none, remove or keep.
 */
namespace Solridex.InScribe.Windows.ArtifactTypeChange
{
    public enum ArtifactTypeChangeAction
    {
        None,
        Remove,
        Keep
    }
}
