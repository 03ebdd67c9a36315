/*
 * Builds one CDA model Section from the paragraphs, spans and tables routed to it by
 * StructuredBodyExportScope or by a parent section. Spans between a SectionTitleRangeStart and its
 * end marker are appended to the title. Other content goes to the current scope, which is this
 * section's own TextExportScope until a subsection exists and the last subsection after that. A
 * title marker deeper than this section's own title opens or feeds a subsection, so sections nest
 * recursively, and BuildSection walks the same tree, copying the title marker's codes and building
 * the text and the subsections.
 */
using System.Collections.Generic;
using System.Linq;

using Solridex.Editor.TelerikEx.Cda;

using Telerik.Windows.Documents.Model;


namespace Solridex.Editor.TelerikEx.FormatProviders.Cda.Export
{
    public class SectionExportScope : RadDocumentVisitorBase
    {
        public SectionExportScope(RadDocumentVisitorBase parentScope)
        {
            this.ParentScope = parentScope;
            this._textScope = new TextExportScope(this);
        }

        /// <summary>
        /// Set by the title start marker and cleared by its end marker; while it is true, spans
        /// feed _title instead of the body.
        /// </summary>
        private bool _inTitleRange = false;

        private SectionTitleRangeStart _titleRange = null;

        private string _title;

        private readonly TextExportScope _textScope;

        protected RadDocumentVisitorBase ParentScope { get; }

        private readonly List<SectionExportScope> _subsectionScopes = new List<SectionExportScope>();

        public Model.Section BuildSection()
        {
            var section = new Model.Section();
            if (this._titleRange != null)
            {
                section.Code = new Model.SectionCode()
                {
                    Code = this._titleRange.Code,
                    CodeSystem = this._titleRange.CodeSystem,
                    CodeSystemName = this._titleRange.CodeSystemName,
                    SectionId = this._titleRange.SectionId,
                    SectionUniqueId = this._titleRange.SectionUniqueId
                };
            }
            section.Title = this._title;
            section.Text = new Model.Text();

            var textContent = this._textScope.BuildContent();
            section.Text.Items.AddRange(textContent);

            section.Subsections = new List<Model.Section>();
            foreach (var subsectionScope in this._subsectionScopes)
            {
                var subsection = subsectionScope.BuildSection();
                section.Subsections.Add(subsection);
            }

            return section;
        }

        /// <summary>
        /// Once a subsection exists, all later content belongs to it, so text after a subsection
        /// never returns to this section's own text.
        /// </summary>
        private RadDocumentVisitorBase GetCurrentScope()
        {
            if (this._subsectionScopes.Count > 0)
            {
                return this._subsectionScopes.Last();
            }

            return this._textScope;
        }

        public override VisitorAction VisitParagraphStart(Paragraph paragraph)
        {
            var titleRangeStart = paragraph.Inlines.OfType<SectionTitleRangeStart>().FirstOrDefault();
            if (titleRangeStart == null)
            {
                paragraph.Accept(this.GetCurrentScope());
                return VisitorAction.Skip;
            }

            // A fresh scope lets the paragraph's children be visited, so the paragraph's own title
            // start marker sets _titleRange and its spans fill _title.
            if (this._titleRange == null && this._textScope.HasContent == false && this._subsectionScopes.Count == 0)
            {
                // Initial scope, we encountered the first section start
                return VisitorAction.Continue;
            }

            if (this._titleRange != null)
            {
                // Example: inside a level-0 section, a level-1 title opens a new subsection when
                // none exists or when the last one is level 1 or deeper; a level-2 title instead
                // goes to the existing level-1 subsection, which nests it one step further.
                if (this._titleRange.SectionLevel < titleRangeStart.SectionLevel)
                {
                    var lastSubsection = this._subsectionScopes.LastOrDefault();
                    if (lastSubsection == null || lastSubsection._titleRange.SectionLevel >= titleRangeStart.SectionLevel)
                    {
                        this._subsectionScopes.Add(new SectionExportScope(this));
                    }

                    // A new subsection is empty, so it takes this title as its own; otherwise the
                    // latest, shallower subsection nests the title itself.
                    paragraph.Accept(this.GetCurrentScope());
                    return VisitorAction.Skip;
                }
            }

            return VisitorAction.Continue;
        }

        public override VisitorAction VisitSpan(Span span)
        {
            if (this._inTitleRange == true)
            {
                this._title += span.Text;
            }
            else
            {
                // Spans in a title paragraph that lie outside the title markers still count as
                // body content of the current scope.
                var scope = this.GetCurrentScope();
                span.Accept(scope);
            }

            return VisitorAction.Skip;
        }

        public override VisitorAction VisitTableStart(Table table)
        {
            var scope = this.GetCurrentScope();

            table.Accept(scope);

            return VisitorAction.Skip;
        }

        public override VisitorAction VisitSectionTitleRangeStart(SectionTitleRangeStart sectionTitleRangeStart)
        {
            this._inTitleRange = true;

            this._titleRange = sectionTitleRangeStart;

            return VisitorAction.Continue;
        }

        public override VisitorAction VisitSectionTitleRangeEnd(SectionTitleRangeEnd sectionTitleRangeEnd)
        {
            this._inTitleRange = false;

            return VisitorAction.Continue;
        }
    }
}
