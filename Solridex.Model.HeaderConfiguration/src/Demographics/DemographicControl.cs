/*
 * Describes one demographic input: its label, the bound Field, the data type, required and
 * read-only flags, an optional maximum length and an optional choice list.
 */
using System.Collections.Generic;

namespace Solridex.Model.HeaderConfiguration.Demographics
{
    public class DemographicControl
    {
        public string Label { get; set; }
        public Field Field { get; set; }
        public FieldDataType DataType { get; set; }
        public bool IsRequired { get; set; }
        public bool IsReadOnly { get; set; }
        public int? MaximumLength { get; set; }
        public List<string> Choices { get; set; }
    }
}
