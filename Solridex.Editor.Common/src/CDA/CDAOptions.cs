/*
 * Plain settings holder: a version number, a maximum section depth and the CDA sections on offer.
 */
using System.Collections.Generic;

namespace Solridex.Editor.Common.CDA
{
    public class CDAOptions
    {
        public int Version { get; set; }
        public int MaximumSectionDepth { get; set; }
        public IEnumerable<CDASection> AvailableSections { get; set; }
    }
}
