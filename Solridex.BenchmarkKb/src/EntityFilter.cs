using System;
using System.Text;

namespace Solridex.BenchmarkKb
{
    /// <summary>
    /// One search condition, serialized by property name; Value is an object so non-string values
    /// serialize with their own JSON type.
    /// </summary>
    public class EntityFilter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EntityFilter" /> class.
        /// </summary>
        /// <param name="Property">Property (required).</param>
        /// <param name="Value">Value.</param>
        public EntityFilter(string Property, object Value)
        {
            this.Property = Property;
            this.Value = Value;
        }

        /// <summary>
        /// Gets or Sets Property
        /// </summary>
        public string Property { get; set; }

        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // This text is for diagnostics only; it is not the wire format.
            var sb = new StringBuilder();
            sb.Append("class EntityFilter {\n");
            sb.Append("  Property: ").Append(Property).Append("\n");
            sb.Append("  Value: ").Append(Value).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
    }
}
