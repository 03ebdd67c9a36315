/*
 * Choices on a template change: none, overwrite, insert, keep or cancel.
 */
namespace Solridex.InScribe.Windows.TemplateChange
{
    public enum TemplateChangeAction
    {
        None,
        Overwrite,
        Insert,
        Keep,
        Cancel
    }
}
