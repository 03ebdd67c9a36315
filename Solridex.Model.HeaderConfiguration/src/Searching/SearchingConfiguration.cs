using System.Collections.Generic;

namespace Solridex.Model.HeaderConfiguration.Searching
{
    /// <summary>
    /// Setup for the search screen: which sources it uses, editable and read-only criteria, and the
    /// result columns.
    /// </summary>
    public class SearchingConfiguration
    {
        /// <summary>
        /// Sources to include in CCC.
        /// </summary>
        public List<string> Sources { get; set; }
        /// <summary>
        /// Name of the target source to use for editing search results.  This will typically be Order but can be any other source.
        /// </summary>
        public string Target { get; set; }
        /// <summary>
        /// Criteria the user can edit.
        /// </summary>
        public List<Criterion> Criteria { get; set; }
        /// <summary>
        /// Criteria shown but fixed, so the user cannot change them.
        /// </summary>
        public List<Criterion> ReadOnlyCriteria { get; set; }
        public List<Column> Columns { get; set; }
    }
}
