using System.Collections.Generic;

namespace Solridex.Model.HeaderConfiguration.Searching
{
    /// <summary>
    /// A search request: which sources to scan, parameter values, the columns to return and the
    /// filters to apply.
    /// </summary>
    public class Query
    {
        /// <summary>
        /// List of Sources to examine.  Leave blank to use all registered Sources.
        /// </summary>
        public List<string> Sources { get; set; }
        /// <summary>
        /// Parameter values for the search, each applied with its own operator.
        /// </summary>
        public List<QueryParameterFieldData> Parameters { get; set; }
        public List<Field> Columns { get; set; }
        public List<FieldData> Filters { get; set; }
    }
}
