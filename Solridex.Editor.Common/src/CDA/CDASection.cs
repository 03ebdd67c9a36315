/*
 * Plain data holder for one CDA section: a title, three code strings, and integer id, parent id
 * and level properties, with no behaviour.
 */
namespace Solridex.Editor.Common.CDA
{
    public class CDASection
    {
        public string Title { get; set; }
        public string Code { get; set; }
        public string CodeSystem { get; set; }
        public string CodeSystemName { get; set; }
        public int SectionId { get; set; }
        public int ParentSectionId { get; set; }
        public int SectionLevel { get; set; }
    }
}
