using Telerik.Windows.Documents.Model;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// Called on the document after a template is loaded into it. No part holds rules or filters
    /// for transcription text, nor says what one would add, so there is nothing to apply yet.
    /// </summary>
    public static class RuleService
    {
        public static void AddRuleFilterToText(RadDocument document)
        {
        }
    }
}
