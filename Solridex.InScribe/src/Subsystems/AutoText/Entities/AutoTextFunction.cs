/*
 * Describes one insertable function: a name, a usage description, and a snippet such as
 * ":default()" as Value.
 */
namespace Solridex.InScribe.Subsystems.AutoText.Entities
{
    public class AutoTextFunction
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Value { get; set; }
    }
}
