using System;
using System.Text;

namespace Solridex.BenchmarkKb
{
    /// <summary>
    /// One sort key; Direction is sent as given, for example "ASC", with no checking here.
    /// </summary>
    public class EntitySort
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EntitySort" /> class.
        /// </summary>
        /// <param name="Property">Property (required).</param>
        /// <param name="Direction">Direction (required).</param>
        public EntitySort(string Property, string Direction)
        {
            this.Property = Property;
            this.Direction = Direction;
        }

        /// <summary>
        /// Gets or Sets Property
        /// </summary>
        public string Property { get; set; }

        /// <summary>
        /// Gets or Sets Direction
        /// </summary>
        public string Direction { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // This text is for diagnostics only; it is not the wire format.
            var sb = new StringBuilder();
            sb.Append("class EntitySort {\n");
            sb.Append("  Property: ").Append(Property).Append("\n");
            sb.Append("  Direction: ").Append(Direction).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
    }
}
