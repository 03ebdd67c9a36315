/*
 * Holds the content of one list item. Paragraphs at its level become ParagraphExportScope entries,
 * deeper paragraphs go to a nested ListExportScope one level down, and shallower ones are handed
 * back to the parent scope. BuildListItem then wraps the built content in a CDA model ListItem.
 */
using System.Collections.Generic;
using System.Linq;


using Telerik.Windows.Documents.Model;

using ListItem = Solridex.Editor.TelerikEx.FormatProviders.Cda.Model.ListItem;


namespace Solridex.Editor.TelerikEx.FormatProviders.Cda.Export
{
    internal class ListItemExportScope : TextExportScope
    {
        public ListItemExportScope(ListExportScope parentScope) : base(parentScope)
        {
            this.ListLevel = parentScope.ListLevel;
        }

        public RadDocumentVisitorBase GetCurrentScope()
        {
            return this.Items.LastOrDefault() as RadDocumentVisitorBase;
        }

        public int ListLevel { get; }

        public ListItem BuildListItem()
        {
            var item = new ListItem();
            var content = this.BuildContent();
            item.Items.AddRange(content);

            return item;
        }

        public override VisitorAction VisitParagraphStart(Paragraph paragraph)
        {
            if (paragraph.ListLevel > this.ListLevel)
            {
                // Only a nested list that is the last entry is reused, so a deeper paragraph after
                // plain paragraph content starts a new nested list; for example, a level-1
                // paragraph under a level-0 item gets a new level-1 ListExportScope.
                var scope = this.GetCurrentScope() as ListExportScope;
                if (scope == null)
                {
                    scope = new ListExportScope(this, this.ListLevel + 1);
                    this.Items.Add(scope);
                }

                paragraph.Accept(scope);

                return VisitorAction.Skip;
            }

            if (paragraph.ListLevel < this.ListLevel)
            {
                paragraph.Accept(this.ParentScope);

                return VisitorAction.Skip;
            }

            var itemScope = new ParagraphExportScope(this);
            this.Items.Add(itemScope);
            paragraph.Accept(itemScope);

            return VisitorAction.Skip;
        }
    }
}
