/*
 * Holds one insertable field: a label, a bracketed placeholder as Value, and a "label: value"
 * description.
 */
namespace Solridex.InScribe.Subsystems.AutoText.Entities
{
    public class AutoTextField
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Value { get; set; }
    }
}
