using System;
using System.Collections.Generic;

namespace Solridex.Model.HeaderConfiguration.Searching
{
    /// <summary>
    /// One search hit, identified by Id, naming the source it came from and holding its field
    /// values.
    /// </summary>
    public class Row
    {
        /// <summary>
        /// Id of this result row
        /// </summary>
        public Uri Id { get; set; }
        /// <summary>
        /// The source this row was read from.
        /// </summary>
        public string Source { get; set; }
        public List<FieldData> Fields { get; set; }
    }
}
