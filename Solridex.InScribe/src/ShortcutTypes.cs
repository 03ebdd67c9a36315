/*
 * Four shortcut schemes: Modified, Classic, ASREnhanced and Custom.
 */
namespace Solridex.InScribe
{
    public enum ShortcutTypes
    {
        Modified,
        Classic,
        ASREnhanced,
        Custom
    }
}
