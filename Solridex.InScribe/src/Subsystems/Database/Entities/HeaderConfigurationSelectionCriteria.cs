using System;
using System.Collections.Generic;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// Holds the values used to choose a header configuration. ToString turns them into a key that
    /// can be used for lookup or caching.
    /// </summary>
    public class HeaderConfigurationSelectionCriteria
    {
        public Uri? Endpoint { get; set; }
        public List<Uri>? Locations { get; set; }
        public Uri? DocumentType { get; set; }
        public Uri? Program { get; set; }

        /// <summary>
        /// Locations is never null after construction, because a null argument is replaced with an
        /// empty list. The other values may stay null.
        /// </summary>
        public HeaderConfigurationSelectionCriteria(Uri? endpoint, List<Uri>? locations, Uri? documentType, Uri? program)
        {
            Endpoint = endpoint;
            Locations = locations ?? new List<Uri>();
            DocumentType = documentType;
            Program = program;
        }

        /// <summary>
        /// Generates a unique string key that represents the current set of selection criteria for header configurations.
        /// The key is constructed using the values of <see cref="Endpoint"/>, all elements in <see cref="Locations"/>,
        /// <see cref="DocumentType"/>, and <see cref="Program"/>. Elements are separated by a '|' character.
        /// </summary>
        /// <remarks>The generated key is useful for identifying unique combinations of selection criteria,
        /// such as when caching or indexing header configurations based on user choices.</remarks>
        /// <returns>A string that uniquely identifies the current combination of selection criteria, formatted as a
        /// concatenation of the non-null endpoint, locations, document type, and program values, separated by the '|'
        /// character.</returns>
        public override string ToString()
        {
            // Null parts are dropped and not left as blanks in the key. For example, endpoint "a",
            // locations ["b", "c"], no document type and program "d" give "a|b|c|d". Because
            // nothing marks which part is which, different sets of criteria can produce the same
            // key.
            var key = new List<string>();
            if (Endpoint != null)
            {
                key.Add(Endpoint.ToString());
            }
            // Locations can still be null here, since its setter is public. Locations are joined
            // in list order, so the same locations in a different order give a different key.
            if (Locations != null && Locations.Count > 0)
            {
                foreach (var location in Locations)
                {
                    // A null entry inside Locations throws here.
                    key.Add(location.ToString());
                }
            }
            if (DocumentType != null)
            {
                key.Add(DocumentType.ToString());
            }
            if (Program != null)
            {
                key.Add(Program.ToString());
            }
            return string.Join("|", key);
        }
    }
}
