/*
 * Annotation range start that marks a section title inside a Telerik RadDocument. It carries CDA
 * code data, section ids, a nesting level and a mapped flag as XAML-serialized properties. Copying
 * goes through CreateNewElementInstance plus CopyPropertiesFromOverride, which together clone
 * every property. The navigation methods walk the siblings of the marker's parent element,
 * backward or forward, and use GetSection on each sibling to find other markers, optionally
 * filtered.
 */
using System;
using Telerik.Windows.Documents.Model;

namespace Solridex.Editor.TelerikEx.Cda
{
    public class SectionTitleRangeStart : AnnotationRangeStart
    {
        public override bool IsCopyable => true;
        public override bool IsRangeDeletable => true;
        public override bool IsRangeEditable => false;
        public override bool SkipPositionsInRange => true;
        public override bool SkipPositionBefore => false;

        [XamlSerializable]
        public string CodeSystemName { get; set; }
        [XamlSerializable]
        public string CodeSystem { get; set; }
        [XamlSerializable]
        public string Code { get; set; }
        [XamlSerializable]
        public string SectionId { get; set; }
        [XamlSerializable]
        public string SectionUniqueId { get; set; }
        [XamlSerializable]
        public bool IsMapped { get; set; }
        [XamlSerializable]
        public int SectionLevel { get; set; }

        public SectionTitleRangeStart()
        { }
        protected override DocumentElement CreateNewElementInstance()
        {
            return new SectionTitleRangeStart();
        }
        /// <summary>
        /// Empty override: a copy takes only the properties below, no content.
        /// </summary>
        protected override void CopyContentFromOverride(DocumentElement fromElement)
        { }
        protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
        {
            base.CopyPropertiesFromOverride(fromElement);
            // The direct cast throws InvalidCastException if fromElement is not a
            // SectionTitleRangeStart.
            SectionTitleRangeStart? other = (SectionTitleRangeStart)fromElement;
            CodeSystemName = other.CodeSystemName;
            CodeSystem = other.CodeSystem;
            Code = other.Code;
            SectionLevel = other.SectionLevel;
            SectionId = other.SectionId;
            SectionUniqueId = other.SectionUniqueId;
            IsMapped = other.IsMapped;
        }
        /// <summary>
        /// Returns the nearest preceding section whose level is exactly one lower. For example, a
        /// level-2 section skips earlier level-2 or level-3 sections until it reaches a level-1
        /// one. Level 0 or below returns null without searching.
        /// </summary>
        public SectionTitleRangeStart GetParentSection()
        {
            if (SectionLevel > 0)
            {
                return GetPreviousSection(s => s.SectionLevel == this.SectionLevel - 1);
            }
            return null;
        }
        /// <summary>
        /// Scanning begins at the sibling before this marker's Parent, so markers inside the same
        /// parent are never examined. A null Parent returns null. The nearest match wins, and a
        /// null filter accepts the first section found.
        /// </summary>
        public SectionTitleRangeStart GetPreviousSection(Func<SectionTitleRangeStart, bool> filter = null)
        {
            for (DocumentElement el = this.Parent?.PreviousSibling; el != null; el = el.PreviousSibling)
            {
                SectionTitleRangeStart? n = el.GetSection();
                if (n != null)
                {
                    if (filter == null || filter(n))

                    {
                        return n;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Mirror of GetPreviousSection, walking forward from the sibling after Parent and
        /// returning the nearest section that passes the filter.
        /// </summary>
        public SectionTitleRangeStart GetNextSection(Func<SectionTitleRangeStart, bool> filter = null)
        {
            for (DocumentElement el = this.Parent?.NextSibling; el != null; el = el.NextSibling)
            {
                SectionTitleRangeStart? n = el.GetSection();
                if (n != null)
                {
                    if (filter == null || filter(n))
                    {
                        return n;
                    }
                }
            }
            return null;
        }
    }
}
