/*
 * Holds two nullable problem list options, automatic invalidation and automatic spell check, and
 * the constructor sets both to false.
 */
namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    public class ProblemListSettings
    {
        public ProblemListSettings()
        {
            AutomaticallyInvalidate = false;
            AutomaticallySpellCheck = false;
        }

        public bool? AutomaticallyInvalidate { get; set; }

        public bool? AutomaticallySpellCheck { get; set; }
    }
}
