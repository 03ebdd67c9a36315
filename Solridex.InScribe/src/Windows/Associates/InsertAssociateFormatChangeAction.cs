/*
 * Associate insert formats offered when the format changes, plus None and Cancel.
 */
namespace Solridex.InScribe.Windows.Associates
{
    public enum InsertAssociateFormatChangeAction
   {
        None,
        Basic,
        Last,
        Full,
        Letter,
        PrefixAddress,
        Cancel
   }
}
