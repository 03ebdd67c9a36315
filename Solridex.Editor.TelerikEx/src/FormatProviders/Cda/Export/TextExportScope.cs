/*
 * Base text scope that sorts block content into child scopes: list paragraphs go to a level-0
 * ListExportScope, other paragraphs each get their own ParagraphExportScope, and tables get a
 * TableExportScope. BuildContent walks the children in order and turns each one into its CDA model
 * object. Other content scopes are flattened into their items, and items that are not scopes pass
 * through as they are. Section text, table cells and list items all build on this class.
 */
using System.Collections.Generic;
using System.Linq;


using Telerik.Windows.Documents.Model;


namespace Solridex.Editor.TelerikEx.FormatProviders.Cda.Export
{
    public class TextExportScope : ContentExportScope
    {
        public TextExportScope(RadDocumentVisitorBase parentScope) : base(parentScope)
        {
        }

        public override IEnumerable<object> BuildContent()
        {
            foreach (var item in this.Items)
            {
                // ParagraphExportScope is also a ContentExportScope, so it is checked first; this
                // makes it build a whole Paragraph instead of being flattened into loose inline
                // content.
                if (item is ParagraphExportScope paragraphScope)
                {
                    yield return paragraphScope.BuildParagraph();
                }
                else
                {
                    if (item is ListExportScope listScope)
                    {
                        yield return listScope.BuildList();
                    }
                    else
                    {
                        if (item is TableExportScope tableScope)
                        {
                            yield return tableScope.BuildTable();
                        }
                        else
                        {
                            var contentItemScope = item as ContentExportScope;
                            if (contentItemScope != null)
                            {
                                foreach (var contentItem in contentItemScope.BuildContent())
                                {
                                    yield return contentItem;
                                }
                            }
                            else
                            {
                                yield return item;
                            }
                        }
                    }
                }
            }

            yield break;
        }

        private RadDocumentVisitorBase GetCurrentScope()
        {
            return this.Items.LastOrDefault() as RadDocumentVisitorBase;
        }

        public override VisitorAction VisitParagraphStart(Paragraph paragraph)
        {
            if (paragraph.IsInList)
            {
                // Consecutive list paragraphs share one list because the last child is reused; a
                // paragraph or table in between ends that list, so the next list paragraph starts
                // a new level-0 list.
                var scope = this.GetCurrentScope() as ListExportScope;
                if (scope == null)
                {
                    scope = new ListExportScope(this, 0);
                    this.Items.Add(scope);
                }

                paragraph.Accept(scope);
                return VisitorAction.Skip;
            }

            var paragraphScope = new ParagraphExportScope(this);
            this.Items.Add(paragraphScope);

            paragraph.Accept(paragraphScope);

            return VisitorAction.Skip;
        }

        public override VisitorAction VisitTableStart(Table table)
        {
            var scope = new TableExportScope(this);
            this.Items.Add(scope);

            table.Accept(scope);

            return VisitorAction.Skip;
        }
    }
}
