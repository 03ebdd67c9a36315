/*
 * Plain data holders for a template: a flag marking it as a document template and a tree of
 * sections, each carrying a title, content and a code with its code system, nested through
 * ChildSections.
 */
using System;
using System.Collections.Generic;

namespace Solridex.Editor.TelerikEx.FormatProviders.Cda
{
    public class CdaTemplate
    {
        public Boolean IsDocumentTemplate { get; set; }

        /// <summary>
        /// Created empty in the constructor and never replaced, so it is never null and sections
        /// are added to this list in place.
        /// </summary>
        public IList<CdaTemplateSection> Sections { get; private set; }

        public CdaTemplate()
        {
            Sections = new List<CdaTemplateSection>();
        }
    }

    public class CdaTemplateSection
    {
        public IList<CdaTemplateSection> ChildSections { get; private set; }

        public String Title { get; set; }

        public String Content { get; set; }

        public String Code { get; set; }

        public String CodeSystem { get; set; }

        public String CodeSystemName { get; set; }

        public CdaTemplateSection()
        {
            ChildSections = new List<CdaTemplateSection>();
        }
    }
}
