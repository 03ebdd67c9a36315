namespace Solridex.ShadowSync.Model
{
    /// <summary>
    /// One clinical-document section offered by CDAOptions, linked to its parent by ParentSectionId.
    /// </summary>
    public class CDASection
    {
        public string? Title { get; set; }
        public string? Code { get; set; }
        public string? CodeSystem { get; set; }
        public string? CodeSystemName { get; set; }
        public int? SectionId { get; set; }
        public int? ParentSectionId { get; set; }
    }
}
