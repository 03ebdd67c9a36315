/*
 * Holds one section's name, joined text, document start and end positions, first and last timecode
 * values in milliseconds, and whether its timecodes passed.
 */
using Telerik.Windows.Documents;

namespace Solridex.Editor.TelerikEx
{
    public class TimeCodeValidationSection
    {
        public string SectionName { get; set; }

        public int SectionStartMilliSeconds { get; set; }

        public int SectionEndMilliSeconds { get; set; }

        public string SectionContent { get; set; }

        public DocumentPosition SectionStartPosition { get; set; }

        public DocumentPosition SectionEndPosition { get; set; }

        public bool SectionHasValidTimeStamps { get; set; }
    }
}
