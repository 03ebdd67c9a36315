/*
 * Gathers the inline content of one paragraph through visiting inherited from ContentExportScope,
 * and BuildParagraph copies that built content into a new CDA model Paragraph.
 */
using System.Collections.Generic;

using Solridex.Editor.TelerikEx.FormatProviders.Cda.Model;

using Telerik.Windows.Documents.Model;


namespace Solridex.Editor.TelerikEx.FormatProviders.Cda.Export
{
    public class ParagraphExportScope : ContentExportScope
    {
        public ParagraphExportScope(TextExportScope parentScope) : base(parentScope)
        {
        }

        public Model.Paragraph BuildParagraph()
        {
            var content = this.BuildContent();
            var paragraph = new Model.Paragraph();
            paragraph.Items.AddRange(content);

            return paragraph;
        }
    }
}
