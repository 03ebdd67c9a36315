/*
 * One criterion entry: its label, its data type and the Field it names.
 */
using System;

namespace Solridex.Model.HeaderConfiguration.Searching
{
    public class Criterion
    {
        public string Label { get; set; }
        public FieldDataType Type { get; set; }
        public Field Field { get; set; }
    }
}
