/*
 * Root visitor that splits the document into top-level CDA sections and builds the StructuredBody
 * from them. Each paragraph that holds a level-0 section title marker opens a new
 * SectionExportScope. Every paragraph and table is then handed to the latest section scope, which
 * sorts it into title, text or subsections.
 */
using System.Collections.Generic;
using System.Linq;

using Solridex.Editor.TelerikEx.Cda;

using Telerik.Windows.Documents.Model;


namespace Solridex.Editor.TelerikEx.FormatProviders.Cda.Export
{
    public class StructuredBodyExportScope : RadDocumentVisitorBase
    {
        public StructuredBodyExportScope()
        {
        }

        private readonly List<SectionExportScope> _sectionScopes = new List<SectionExportScope>();

        public Model.StructuredBody BuildStructuredBody()
        {
            var structuredBody = new Model.StructuredBody();
            structuredBody.Sections = new List<Model.Section>();
            foreach (var scope in this._sectionScopes)
            {
                var section = scope.BuildSection();
                structuredBody.Sections.Add(section);
            }

            return structuredBody;
        }

        private SectionExportScope EnsureSectionScope()
        {
            // Content that comes before the first level-0 title still needs a place, so an
            // untitled section is created for it on demand.
            if (this._sectionScopes.Count == 0)
            {
                this._sectionScopes.Add(new SectionExportScope(this));
            }

            return this._sectionScopes.Last();
        }

        public override VisitorAction VisitParagraphStart(Paragraph paragraph)
        {
            // Example: three level-0 titles yield three sections in document order, and
            // BuildStructuredBody emits them in that same order.
            if (paragraph.Inlines.OfType<SectionTitleRangeStart>().Any(s => s.SectionLevel == 0))
            {
                this._sectionScopes.Add(new SectionExportScope(this));
            }

            var scope = this.EnsureSectionScope();
            paragraph.Accept(scope);

            return VisitorAction.Skip;
        }

        public override VisitorAction VisitTableStart(Table table)
        {
            var scope = this.EnsureSectionScope();
            table.Accept(scope);

            return VisitorAction.Skip;
        }
    }
}
