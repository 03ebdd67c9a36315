namespace Solridex.InScribe.TrainingProxy.Entities
{
    /// <summary>
    /// One section a CDA document may hold; nesting is given by ParentSectionId pointing at
    /// another section's SectionId.
    /// </summary>
    public class CDASection
    {
        public string Title { get; set; }
        public string Code { get; set; }
        public string CodeSystem { get; set; }
        public string CodeSystemName { get; set; }
        public System.Nullable<int> SectionId { get; set; }
        public System.Nullable<int> ParentSectionId { get; set; }
    }
}
