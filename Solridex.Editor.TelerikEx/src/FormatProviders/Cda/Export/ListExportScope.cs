/*
 * Collects the list paragraphs of one nesting level into list item scopes and later turns them
 * into a CDA model List. A TextExportScope or ListItemExportScope creates it with a level and
 * hands it paragraphs. A paragraph at or above that level starts a new ListItemExportScope, while
 * a deeper paragraph goes to the last item, which nests it further.
 */
using System.Collections.Generic;
using System.Linq;


using Telerik.Windows.Documents.Model;

using List = Solridex.Editor.TelerikEx.FormatProviders.Cda.Model.List;


namespace Solridex.Editor.TelerikEx.FormatProviders.Cda.Export
{
    public class ListExportScope : RadDocumentVisitorBase
    {
        public ListExportScope(TextExportScope parentScope, int listLevel)
        {
            this.ParentScope = parentScope;
            this.ListLevel = listLevel;
        }

        protected TextExportScope ParentScope { get; }

        public int ListLevel { get; }

        private readonly List<ListItemExportScope> _listItems = new List<ListItemExportScope>();

        public Model.List BuildList()
        {
            var list = new List();
            foreach (var itemScope in this._listItems)
            {
                var item = itemScope.BuildListItem();

                list.Items.Add(item);
            }
            return list;
        }

        public override VisitorAction VisitParagraphStart(Paragraph paragraph)
        {
            if (paragraph.IsInList == false)
            {
                return VisitorAction.Continue;
            }

            // Example: with ListLevel 0, a level-1 paragraph joins the latest item so it nests
            // under it; if no item exists yet, an empty item is created to hold it.
            if (paragraph.ListLevel > this.ListLevel)
            {
                var scope = this._listItems.LastOrDefault();
                if (scope == null)
                {
                    scope = new ListItemExportScope(this);
                    this._listItems.Add(scope);
                }

                paragraph.Accept(scope);
            }
            else
            {
                var itemScope = new ListItemExportScope(this);
                this._listItems.Add(itemScope);

                paragraph.Accept(itemScope);
            }

            return VisitorAction.Skip;
        }
    }
}
